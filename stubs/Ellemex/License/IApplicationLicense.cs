// Stand-in for the vendor licence library (Ellemex.License): the licence interface. Nothing in the stand-in implements it.
using System;

namespace Ellemex.License
{
    /// <summary>
    /// An initialised application licence.
    /// </summary>
    public interface IApplicationLicense : IDisposable
    {
        /// <summary>
        /// Reports the application and variant the licence belongs to.
        /// </summary>
        void GetApplicationId(ref EllemexApplicationId applicationId, ref EllemexApplicationVariant applicationVariant);

        /// <summary>
        /// Reports the licence state of an application and its limit date.
        /// </summary>
        void GetApplicationState(EllemexApplicationId applicationId, EllemexApplicationVariant applicationVariant, ref EnumLicenseLimitationState state, ref long limitDate);

        /// <summary>
        /// Returns the value of a limitation; a positive value grants the feature.
        /// </summary>
        int GetLimitation(LicenseLimitationId id, GetLimitation_Flag flag = GetLimitation_Flag.LimitationCheck_UpdateSessionCounter);

        /// <summary>
        /// Returns the state of a limitation with its value and limit date.
        /// </summary>
        EnumLicenseLimitationState GetLimitationState(LicenseLimitationId id, ref int limitationValue, ref long limitDate);

        /// <summary>
        /// Returns the combined value of several limitations.
        /// </summary>
        int GetLimitation_MultipleLimitations(LicenseLimitationId[] ids, MultipleLimitationCombination_Flag combination, GetLimitation_Flag flag);

        /// <summary>
        /// Returns the licensed product.
        /// </summary>
        EllemexProductId GetProductId();

        /// <summary>
        /// Returns the name of the licensed product.
        /// </summary>
        string GetProductName();
    }
}
