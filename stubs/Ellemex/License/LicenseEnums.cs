// Stand-in for the vendor licence library (Ellemex.License): the enumerations it exposes, with only the members the program uses.
namespace Ellemex.License
{
    /// <summary>
    /// Identifies a vendor application.
    /// </summary>
    public enum EllemexApplicationId
    {
        /// <summary>The backup application.</summary>
        EllemexApplicationId_BackItUp = 0,
    }

    /// <summary>
    /// Variant of a vendor application.
    /// </summary>
    public enum EllemexApplicationVariant
    {
        /// <summary>The default variant.</summary>
        EllemexApplicationVariant_Default = 0,

        /// <summary>The variant with disc burning.</summary>
        EllemexApplicationVariant_Burning = 1,
    }

    /// <summary>
    /// Identifies a licensed product.
    /// </summary>
    public enum EllemexProductId
    {
        /// <summary>The slim backup product.</summary>
        EllemexProductId_BackItUpSlim = 0,
    }

    /// <summary>
    /// Identifies a group of licensed products.
    /// </summary>
    public enum EllemexProductGroupId
    {
        /// <summary>The slim backup product group.</summary>
        EllemexProductGroupId_BackItUpSlim = 0,
    }

    /// <summary>
    /// Identifies a vendor web link. Other links are given as cast integers.
    /// </summary>
    public enum WebLinkId
    {
        /// <summary>The product validation page.</summary>
        WebLink_Product_Validation = 0,
    }

    /// <summary>
    /// Identifies a licensed feature limit.
    /// </summary>
    public enum LicenseLimitationId
    {
        /// <summary>Burning discs with a red laser drive.</summary>
        LicenseLimitationId_BackItUpSlim_BurningLaserRed_DCBurning = 0,

        /// <summary>Burning discs with a blue laser drive.</summary>
        LicenseLimitationId_BackItUpSlim_BurningLaserBlue_DCBurning = 1,

        /// <summary>Third-party cloud storage.</summary>
        LicenseLimitationId_BackItUpSlim_ThirdPartyCloud = 2,

        /// <summary>Volume licence marker.</summary>
        LicenseLimitationId_BackItUpSlim_VL = 3,

        /// <summary>The button for backup to an optical disc.</summary>
        LicenseLimitationId_DiskBackup_DisplayButton_BackupToODD = 4,
    }

    /// <summary>
    /// Identifies a company related text.
    /// </summary>
    public enum EllemexCompanyStringID
    {
        /// <summary>The trademark disclaimer.</summary>
        CompanyString_TrademarkDisclaimer = 0,
    }

    /// <summary>
    /// Outcome of the application start check. The zero value refuses the start.
    /// </summary>
    public enum OnAppStart_Status
    {
        /// <summary>The licence does not allow the application to start.</summary>
        OnAppStart_Invalid = 0,

        /// <summary>The application may start.</summary>
        OnAppStart_Valid = 1,

        /// <summary>The licence requires another user interface language.</summary>
        OnAppStart_OtherLanguageNeeded = 2,
    }

    /// <summary>
    /// Options for the application start check.
    /// </summary>
    public enum EllemexApplicationFlags
    {
        /// <summary>No options.</summary>
        App_None = 0,
    }

    /// <summary>
    /// Options for licence initialisation.
    /// </summary>
    public enum LicenseInitFlags
    {
        /// <summary>No options.</summary>
        LicenseInit_None = 0,
    }

    /// <summary>
    /// State of a licensed feature limit.
    /// </summary>
    public enum EnumLicenseLimitationState
    {
        /// <summary>No state reported.</summary>
        LicenseLimitationState_Empty = 0,

        /// <summary>The licence period has ended.</summary>
        LicenseLimitationState_ExpiredTimeOut = 1,

        /// <summary>The feature exists but is not activated.</summary>
        LicenseLimitationState_FeatureNotActivated = 2,

        /// <summary>The feature is not available.</summary>
        LicenseLimitationState_FeatureNotAvailable = 3,
    }

    /// <summary>
    /// How a limitation query treats the session counter.
    /// </summary>
    public enum GetLimitation_Flag
    {
        /// <summary>Count the query against the session.</summary>
        LimitationCheck_UpdateSessionCounter = 0,

        /// <summary>Respect the per-session limit of the application.</summary>
        LimitationCheck_ObeyAppSessionLimit = 1,
    }

    /// <summary>
    /// How several limitations are combined into one value.
    /// </summary>
    public enum MultipleLimitationCombination_Flag
    {
        /// <summary>All limitations must allow the feature.</summary>
        MultipleLimitationCombination_And = 0,
    }

    /// <summary>
    /// Mode of an advertising session.
    /// </summary>
    public enum EllemexAdverSessionMode
    {
        /// <summary>The session reads limitation attributes.</summary>
        EllemexAdverSessionMode_GetLimitationAttributes = 0,
    }

    /// <summary>
    /// Outcome of showing advertising messages.
    /// </summary>
    public enum DisplayMessagesResult
    {
        /// <summary>Nothing was shown and no feature was activated.</summary>
        DisplayMessagesResult_None = 0,

        /// <summary>The user closed the feature activation.</summary>
        DisplayMessagesResult_FeatureActivationCancelled = 1,
    }
}
