/*
 * Wraps the license library for the whole program through one lazily created shared instance. Init
 * must run first: it loads the application license, checks that the license reports the same
 * application id, copies the product id, product name and variant from it, and starts the
 * application adapter. The license queries below dereference ApplicationLicense or
 * EllemexApplication, so they need a successful Init and no Uninit since. The window and
 * activation methods set IsLicenseWindowPopup around each library call that may show UI.
 * ShowLicenseWindow and IsApplicationLicenseValid refuse to start while that flag is set, and they
 * record their outcome in IsClosedByLicense.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Practices.Prism.ViewModel;
using Ellemex.Framework.Toolkit;
using Ellemex.License;
using BackItUp.NLogger;
using Utilities.Common;

namespace BackItUp.Infrastructure.EllemexAPIWrapper
{
    /// <summary>
    /// Derives from Prism's NotificationObject for RaisePropertyChanged. Only IsLicenseWindowPopup
    /// raises a change notification; every other setter here assigns silently.
    /// </summary>
    public class EllemexLicenseManager : NotificationObject
    {
        /// <summary>
        /// Topic id that EllemexKnowhowUrl casts to WebLinkId when it resolves the link.
        /// </summary>
        private const int TOPICID = 161998015;

        /// <summary>
        /// The application id passed to the license calls. Init rejects a license that reports a
        /// different id.
        /// </summary>
        private Ellemex.License.EllemexApplicationId applicationId = Ellemex.License.EllemexApplicationId.EllemexApplicationId_BackItUp;
        /// <summary>
        /// Replaced in Init by the variant that the license reports.
        /// </summary>
        private Ellemex.License.EllemexApplicationVariant applicationVariant = Ellemex.License.EllemexApplicationVariant.EllemexApplicationVariant_Burning;
        /// <summary>
        /// Starting product id. Init overwrites it with the license's product id, and
        /// IsAppVersionNotGenerationDependent compares against it.
        /// </summary>
        private Ellemex.License.EllemexProductId productId = Ellemex.License.EllemexProductId.EllemexProductId_BackItUpSlim;
        /// <summary>
        /// Stays empty until Init stores the product name from the license.
        /// </summary>
        private string productType = string.Empty;
        /// <summary>
        /// Never reassigned in this class, so GroupId always returns this initial value.
        /// </summary>
        private Ellemex.License.EllemexProductGroupId groupId = Ellemex.License.EllemexProductGroupId.EllemexProductGroupId_BackItUpSlim;
        /// <summary>
        /// Product ids treated as independent of generation; the list holds a single entry.
        /// </summary>
        private readonly IList<Ellemex.License.EllemexProductId> generationIndepentIDs = new List<EllemexProductId>() { EllemexProductId.EllemexProductId_BackItUpSlim };
        private Ellemex.License.IApplicationLicense applicationLicense;
        private Ellemex.License.IEllemexApplication ellemexApplication;
        /// <summary>
        /// OemID's setter is never called here, so the value stays 0.
        /// </summary>
        private int oemID;
        /// <summary>
        /// True while a library call that may show license UI is running. Inside this class it is
        /// written through SetIsLicenseWindowPopup.
        /// </summary>
        private bool isLicenseWindowPopup;
        /// <summary>
        /// Holds the negation of the last result of IsApplicationLicenseValid or ShowLicenseWindow.
        /// </summary>
        private bool isClosedByLicense;

        /// <summary>
        /// The private setter is never called here, so the property keeps the culture created when
        /// the object was built.
        /// </summary>
        public CultureInfo Language { get; private set; } = new CultureInfo(1033);

        /// <summary>
        /// Null until Init gets past loading the license. It is null again after Uninit or after an
        /// Init that throws.
        /// </summary>
        public IApplicationLicense ApplicationLicense
        {
            get
            {
                return this.applicationLicense;
            }
            private set
            {
                this.applicationLicense = value;
            }
        }

        public IEllemexApplication EllemexApplication
        {
            get
            {
                return this.ellemexApplication;
            }
            private set
            {
                this.ellemexApplication = value;
            }
        }

        public Ellemex.License.EllemexApplicationId ApplicationId
        {
            get
            {
                return this.applicationId;
            }
            private set
            {
                this.applicationId = value;
            }
        }

        public Ellemex.License.EllemexApplicationVariant ApplicationVariant
        {
            get
            {
                return this.applicationVariant;
            }
            private set
            {
                this.applicationVariant = value;
            }
        }

        public Ellemex.License.EllemexProductId ProductId
        {
            get { return this.productId; }
        }

        public string ProductType
        {
            get
            {
                return this.productType;
            }
            private set
            {
                this.productType = value;
            }
        }

        public EllemexProductGroupId GroupId
        {
            get { return this.groupId; }
        }

        public int OemID
        {
            get
            {
                return this.oemID;
            }
            private set
            {
                this.oemID = value;
            }
        }

        /// <summary>
        /// The setter is public and notifies bindings. Inside this class, writes go through
        /// SetIsLicenseWindowPopup under the lock.
        /// </summary>
        public bool IsLicenseWindowPopup
        {
            get
            {
                return this.isLicenseWindowPopup;
            }

            set
            {
                this.isLicenseWindowPopup = value;
                this.RaisePropertyChanged("IsLicenseWindowPopup");
            }
        }

        public bool IsClosedByLicense
        {
            get
            {
                return isClosedByLicense;
            }
            private set
            {
                this.isClosedByLicense = value;
            }
        }

        /// <summary>
        /// True before Init, and afterwards whenever the license reports BackItUpSlim, because that
        /// is the only id in the list.
        /// </summary>
        public bool IsAppVersionNotGenerationDependent
        {
            get
            {
                return this.generationIndepentIDs.Contains(this.ProductId);
            }
        }

        public string EllemexKnowhowUrl
        {
            get
            {
                // This fallback is returned when the adapter cannot be created or GetURL fails.
                string url = "http://www.vendor.example";
                try
                {
                    // The link is resolved again for the current thread's UI culture on every
                    // read; nothing is cached.
                    var webLinkAdapter = new CWebLinkAdapter((WebLinkId)TOPICID, Thread.CurrentThread.CurrentUICulture);
                    url = webLinkAdapter.GetURL();
                }
                catch (Exception exception)
                {
                    // A failure is only logged at debug level, and the fallback value is returned.
                    LogHelper.UILogger.Debug("EllemexKnowhowUrl exception:", exception);
                }

                return url;
            }
        }

        #region LazyInitialized Singleton
        /// <summary>
        /// The first read creates the single instance through Nested; every later read returns that
        /// same object.
        /// </summary>
        public static EllemexLicenseManager Instance
        {
            get
            {
                return Nested.instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain an object.
        /// </summary>
        private EllemexLicenseManager()
        {

        }
        /// <summary>
        /// The explicit static constructor stops the runtime from initializing instance early.
        /// Construction therefore waits until Instance is first read, and the runtime runs it only
        /// once.
        /// </summary>
        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly EllemexLicenseManager instance = new EllemexLicenseManager();
        }
        #endregion

        /// <summary>
        /// Initialization of all license objects
        /// </summary>
        /// <returns> true means to proceed, false means application should be stopped </returns>
        public bool Init()
        {
            // Every exception in this block is caught below and rethrown wrapped in
            // FrameworkException. That includes the ImmediateExitException thrown for an invalid
            // start status.
            try
            {
                // start with current language / requested language
                CultureInfo uiCultureInfo = Thread.CurrentThread.CurrentUICulture;

                // If this returns null, the GetApplicationId call on the next lines throws, and
                // control lands in the catch.
                ApplicationLicense = Global.CheckAndInitLicense(ApplicationId);

                // The license may overwrite both ref values. The variant starts at Burning, so it
                // keeps that value if the license leaves it unchanged.
                EllemexApplicationId application = ApplicationId;
                EllemexApplicationVariant applicationVariant = EllemexApplicationVariant.EllemexApplicationVariant_Burning;
                ApplicationLicense.GetApplicationId(ref application, ref applicationVariant);
                // A license for another application makes Init return false, which is its only
                // false result.
                if (application != ApplicationId)
                {
                    LogHelper.UILogger.Debug("ApplicationId is not equal to License app id");
                    return false;
                }
                // Product id, product name and variant are taken from the license only after the
                // id check passes.
                productId = ApplicationLicense.GetProductId();
                ProductType = ApplicationLicense.GetProductName();
                ApplicationVariant = applicationVariant;
                // Get adapter to the application.
                EllemexApplication = new CEllemexApplicationAdapter();

                // Both values are non-null at this point: the adapter was just created, and a null
                // license would already have thrown.
                if (null != EllemexApplication && null != ApplicationLicense)
                {
                    // Starts the application with no flags, a zero owner handle and the UI culture
                    // captured at the top of the method.
                    OnAppStart_Status status = EllemexApplication.OnAppStart((EllemexApplicationId)this.ApplicationId,
                        EllemexApplicationFlags.App_None,
                        LicenseInitFlags.LicenseInit_None,
                        new IntPtr(0),
                        uiCultureInfo);

                    // Only OnAppStart_Valid lets Init go on to return true; every other status
                    // throws.
                    switch (status)
                    {
                        case OnAppStart_Status.OnAppStart_Valid:
                            // SUCCES - do nothing, UI should be displayed
                            break;
                        case OnAppStart_Status.OnAppStart_Invalid:
                            // this means the application will be closed.
                            throw new Ellemex.Framework.Toolkit.ImmediateExitException("License doesn't allow application to start");
                        case OnAppStart_Status.OnAppStart_OtherLanguageNeeded:
                            {
                                LogHelper.UILogger.DebugFormat("License doesn't allow the language, uiCultureInfo: {0}", uiCultureInfo);
                                LogHelper.UILogger.Debug("This cannot happen (switched off in the license)");
                                throw new Ellemex.Framework.Toolkit.FrameworkException("Unsupported license response");
                            }
                        default:
                            throw new Ellemex.Framework.Toolkit.FrameworkException("Unknown license response");
                    }
                }
            }
            catch (Exception exception)
            {
                // Both objects are disposed and set to null before the wrapped rethrow. A failed
                // Init therefore leaves nulls, and a later Init or Uninit sees them.
                if (null != ApplicationLicense)
                {
                    ApplicationLicense.Dispose();
                    ApplicationLicense = null;
                }
                if (null != EllemexApplication)
                {
                    EllemexApplication.Dispose();
                    EllemexApplication = null;
                }

                throw new Ellemex.Framework.Toolkit.FrameworkException("License initialization failed", exception);
            }

            if (null == ApplicationLicense) { throw new Ellemex.Framework.Toolkit.FrameworkException("ApplicationLicense == NULL, return false"); }
            if (null == EllemexApplication) { throw new Ellemex.Framework.Toolkit.FrameworkException("EllemexApplication == NULL, return false"); }

            return true;
        }

        /// <summary>
        /// Disposes and clears both objects; a second call finds nulls and does nothing. After
        /// Uninit, the license queries below throw NullReferenceException until Init runs again.
        /// </summary>
        public void Uninit()
        {
            if (null != ApplicationLicense)
            {
                ApplicationLicense.Dispose();
                ApplicationLicense = null;
            }
            if (null != EllemexApplication)
            {
                EllemexApplication.Dispose();
                EllemexApplication = null;
            }
        }

        private void SetIsLicenseWindowPopup(bool isPopup)
        {
            // Takes the same lock as the popup checks in IsApplicationLicenseValid and
            // ShowLicenseWindow. The change notification for the flag is raised while the lock is
            // held.
            lock (this)
            {
                this.IsLicenseWindowPopup = isPopup;
            }
        }

        /// <summary>
        /// Is the application Expired according to the license
        /// When the result is true, the backup, burning Disc and backup to ODD should be disabled in UI. 
        /// </summary>
        /// <returns></returns>
        public bool IsApplicationExpired()
        {
            EnumLicenseLimitationState limitationState = EnumLicenseLimitationState.LicenseLimitationState_Empty;
            long pLongParam = 0;
            // Queries the default variant, not the variant that Init stored.
            this.ApplicationLicense.GetApplicationState(ApplicationId, EllemexApplicationVariant.EllemexApplicationVariant_Default, ref limitationState, ref pLongParam);
            LogHelper.UILogger.DebugFormat("IsApplicationExpired, limitationState is {0}", limitationState.ToString());
            // Only ExpiredTimeOut counts as expired; every other state, including Empty, returns
            // false.
            if (limitationState == EnumLicenseLimitationState.LicenseLimitationState_ExpiredTimeOut)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// To ensure the license validation.
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        public bool IsApplicationLicenseValid(Window owner)
        {
            // With a null owner nothing is shown and the result stays true, so IsClosedByLicense
            // becomes false.
            bool bRes = true;

            if (owner != null)
            {
                lock (this)
                {
                    // Returns false while another license window is open, and leaves
                    // IsClosedByLicense unchanged.
                    if (this.IsLicenseWindowPopup)
                    {
                        LogHelper.UILogger.Debug("Has License window popped up, do nothing");
                        return false;
                    }
                }

                this.IsClosedByLicense = false;//reset state

                // The owner window's native handle is passed to the library dialog; it is zero if
                // the window has no handle yet.
                var handle = new WindowInteropHelper(owner).Handle;

                // The flag stays set for the whole library call and is cleared once the call
                // returns.
                this.SetIsLicenseWindowPopup(true);
                bRes = this.EllemexApplication.CheckAndDisplayApplication(this.ApplicationId, handle, null, null, Ellemex.License.WebLinkId.WebLink_Product_Validation);
                this.SetIsLicenseWindowPopup(false);

                // A license that the library accepts still fails when the application state is
                // ExpiredTimeOut.
                if (bRes)
                {
                    bRes = !IsApplicationExpired();
                }
            }

            // Runs on every path except the early return taken while a popup is already open.
            this.IsClosedByLicense = !bRes;

            LogHelper.UILogger.DebugFormat("IsApplicationLicenseValid result: {0}", bRes);

            return bRes;
        }

        /// <summary>
        /// To show license window. There will be a popup window of forced registration
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        public bool ShowLicenseWindow(Window owner)
        {
            // With a null owner the library is not called, the result is true and
            // IsClosedByLicense becomes false.
            bool bRes = true;

            if (owner != null)
            {
                var handle = new WindowInteropHelper(owner).Handle;

                lock (this)
                {
                    if (this.IsLicenseWindowPopup)
                    {
                        LogHelper.UILogger.Debug("Has License window popped up, do nothing");
                        return false;
                    }
                }

                this.IsClosedByLicense = false;//reset state
                this.SetIsLicenseWindowPopup(true);
                // An exception from the library counts as a refused license. Because it is caught,
                // the flag below is always cleared.
                try
                {
                    bRes = this.EllemexApplication.OnShowMainWindow(handle);
                }
                catch (Exception exception)
                {
                    bRes = false;
                    LogHelper.UILogger.Debug("OnShowMainWindow exception", exception);
                }

                this.SetIsLicenseWindowPopup(false);
            }

            this.IsClosedByLicense = !bRes;

            LogHelper.UILogger.Debug("ShowLicenseWindow rel: " + bRes);

            return bRes;
        }

        /// <summary>
        ///  Used to Un-subscription the license.
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        public bool CloseLicenseWindow(Window owner)
        {
            // With a null owner the method returns true without calling the library.
            bool bRes = true;

            if (owner != null)
            {
                var handle = new WindowInteropHelper(owner).Handle;
                bRes = this.EllemexApplication.OnCloseMainWindow(handle);
            }

            // The popup flag is cleared after the library call returns, and also when owner is
            // null.
            this.SetIsLicenseWindowPopup(false);

            return bRes;
        }

        /// <summary>
        /// According to the license to calculate the status  ----PC and ODD are shared the same license
        /// GetBurningLimitationState is the license status of burning disk.
        /// This is for Disk to Disk Copy, used in rely on the DC of PC
        /// </summary>
        public EnumLicenseLimitationState GetBurningLimitationState()
        {
            // The limit values and dates are output only, and this method discards them.
            int pLimitationParam = -1, limitValue2Dummy = -1;
            long pLimitDate = -1, limitDate2Dummy = -1;

            EnumLicenseLimitationState pRedLaser_limitationState = this.ApplicationLicense.GetLimitationState(LicenseLimitationId.LicenseLimitationId_BackItUpSlim_BurningLaserRed_DCBurning, ref pLimitationParam, ref pLimitDate);
            EnumLicenseLimitationState blueLaser_limitationState = this.ApplicationLicense.GetLimitationState(LicenseLimitationId.LicenseLimitationId_BackItUpSlim_BurningLaserBlue_DCBurning, ref limitValue2Dummy, ref limitDate2Dummy);
            LogHelper.UILogger.DebugFormat("LicenseLim_RedLaser_burning state:{0}, LicenseLim_BlueLaser_burning state:{1}", pRedLaser_limitationState, blueLaser_limitationState);

            // The red and blue laser limitations must agree. For example, FeatureNotActivated for
            // both returns that state, while two different states throw EllemexLicenseUIException.
            if (pRedLaser_limitationState != blueLaser_limitationState)
            {
                throw new EllemexLicenseUIException("State of LicenseLim_RedLaser_burning is not equal to LicenseLim_BlueLaser_burning", EllemexLicenseUIExceptionType.Burning_Red_NotEqualTo_Blue);
            }

            return pRedLaser_limitationState;
        }

        /// <summary>
        /// Gets the license status of RescueNow_Backup.
        /// </summary>
        public EnumLicenseLimitationState GetBackupToODDLimitationState()
        {
            // The limit value and date are output only, and this method discards them.
            int limitationParamDummy = -1;
            long limitationDateDummy = -1;

            EnumLicenseLimitationState limitationState = this.ApplicationLicense.GetLimitationState(LicenseLimitationId.LicenseLimitationId_DiskBackup_DisplayButton_BackupToODD, ref limitationParamDummy, ref limitationDateDummy);
            LogHelper.UILogger.DebugFormat("LicenseLim_BackItUp_BackupToODD state:{0}", limitationState);
            return limitationState;
        }

        /// <summary>
        /// Show ODD restore UI
        /// </summary>
        /// <returns></returns>
        public bool IsVisibilityForODDUI()
        {
            bool isVisible = true;

            //Backup to ODD
            EnumLicenseLimitationState limitationStateBackUp = this.GetBackupToODDLimitationState();
            // Only NotActivated and NotAvailable hide the UI. Any other state, including
            // ExpiredTimeOut, leaves it visible.
            if (limitationStateBackUp == EnumLicenseLimitationState.LicenseLimitationState_FeatureNotActivated ||
                limitationStateBackUp == EnumLicenseLimitationState.LicenseLimitationState_FeatureNotAvailable)
            {
                isVisible = false;
            }

            return isVisible;
        }

        /// <summary>
        /// Check wether the NKH is valid or not
        /// </summary>
        /// <returns></returns>
        public bool IsValidForNKH()
        {
            // The result is simply the negation of IsVolumeLicense.
            if (this.IsVolumeLicense())
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Check wether the Feature is as VL license
        /// </summary>
        /// <returns></returns>
        public bool IsVolumeLicense()
        {
            // Reads the raw limitation value. Only 0 means a volume license; 1 or any other value
            // returns false.
            int limitationState = this.ApplicationLicense.GetLimitation(LicenseLimitationId.LicenseLimitationId_BackItUpSlim_VL);
            LogHelper.UILogger.DebugFormat("LicenseLim_EllemexIAM_Allowed value:{0}", limitationState);

            // 0 -> VL,  1 -> other normal verison
            if (limitationState == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check wether the license feature is OnlineStorageService visibility
        /// </summary>
        /// <returns></returns>
        public bool IsVisibilityForOnlineStorageFeature()
        {
            // When Utility.IsInDebugModel() is true, the license is not consulted.
            if (Utility.IsInDebugModel())
            {
                return true;
            }

            return !this.IsVolumeLicense();
        }

        /// <summary>
        /// Check wether the license feature is OnlineStorageService enable or not
        /// </summary>
        /// <returns></returns>
        public bool IsEnabledForOnlineStorageFeature()
        {
            bool isEnabled = true;

            if (Utility.IsInDebugModel())
            {
                return true;
            }

            int limitationParamDummy = -1;
            long limitationDateDummy = -1;

            EnumLicenseLimitationState limitationState = this.ApplicationLicense.
                GetLimitationState(LicenseLimitationId.LicenseLimitationId_BackItUpSlim_ThirdPartyCloud,
                    ref limitationParamDummy, ref limitationDateDummy);
            LogHelper.UILogger.DebugFormat("LicenseLim_BackItUp_3rdPartyCloud  state:{0}", limitationState);
            // Only FeatureNotActivated disables the feature; NotAvailable and every other state
            // leave it enabled.
            if (limitationState == EnumLicenseLimitationState.LicenseLimitationState_FeatureNotActivated)
            {
                isEnabled = false;
            }

            return isEnabled;
        }

        /// <summary>
        /// Simple check the feature in license, if the license is invalid, advertise the message window would not poped up. 
        /// This function is appropriate for the place where the advertise message is unnecessary.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public bool SimpleActivateLicenseLimitation(LicenseLimitationId id, GetLimitation_Flag flag = GetLimitation_Flag.LimitationCheck_UpdateSessionCounter)
        {
            try
            {
                // The flag is set for the duration of the query and cleared in finally, whether
                // the query succeeds, fails or throws.
                this.SetIsLicenseWindowPopup(true);

                // With the default flag the session counter is updated. A value of 1 or more means
                // allowed; 0 or a negative value means not allowed.
                int limitationValue = this.ApplicationLicense.GetLimitation(id, flag);

                if (limitationValue > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception exception)
            {
                // Any exception, not only a timeout, is logged and treated as not allowed.
                LogHelper.UILogger.DebugFormat("Timeout in SimpleActivateLicenseLimitation: {0}", exception.ToString());
                return false;
            }
            finally
            {
                this.SetIsLicenseWindowPopup(false);
            }
        }

        /// <summary>
        /// Simple check the feature in license, if the license is invalid, advertise the message window would not poped up. 
        /// This function is appropriate for the place where the advertise message is unnecessary.
        /// </summary>
        /// <param name="haeLimitationId"></param>
        /// <param name="eCombinationFlag"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public bool SimpleActivateLicenseMultipleLimitation(LicenseLimitationId[] haeLimitationId, MultipleLimitationCombination_Flag eCombinationFlag, GetLimitation_Flag flag = GetLimitation_Flag.LimitationCheck_UpdateSessionCounter)
        {
            try
            {
                this.SetIsLicenseWindowPopup(true);

                // One combined value comes back for all the ids, and the same rule applies:
                // greater than 0 means allowed.
                int limitationValue = this.ApplicationLicense.GetLimitation_MultipleLimitations(haeLimitationId, eCombinationFlag, flag);

                if (limitationValue > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception exception)
            {
                LogHelper.UILogger.DebugFormat("Timeout in SimpleActivateLicenseMultipleLimitation: {0}", exception.ToString());
                return false;
            }
            finally
            {
                this.SetIsLicenseWindowPopup(false);
            }
        }

        /// <summary>
        /// Check the feature in license, if the license is invalid, advertise the message window would poped up.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ActivateLicenseLimitation(Ellemex.License.LicenseLimitationId id)
        {
            try
            {
                // Returns true before the flag is set, but the finally block still runs and clears
                // it.
                if (Utility.IsInDebugModel())
                {
                    return true;
                }

                this.SetIsLicenseWindowPopup(true);

                // The advertising session is disposed when the block exits, whichever return is
                // taken.
                using (var session = new AdvertisingSessionWrapper(EllemexAdverSessionMode.EllemexAdverSessionMode_GetLimitationAttributes))
                {
                    // Uses ObeyAppSessionLimit, not the UpdateSessionCounter default of the Simple
                    // variants.
                    int limitationValue = this.ApplicationLicense.GetLimitation(id, GetLimitation_Flag.LimitationCheck_ObeyAppSessionLimit);

                    //pop advertising banner window
                    if(limitationValue <1)
                    {
                        DisplayMessagesResult result = session.DisplayMessages(string.Empty);

                        // Only a FeatureActivationCancelled result triggers a second query. For
                        // example, a first value of 0, a cancelled result and a second value of 1
                        // return true; any other result returns false without querying again.
                        if (DisplayMessagesResult.DisplayMessagesResult_FeatureActivationCancelled == result)
                        {
                            limitationValue = this.ApplicationLicense.GetLimitation(id, GetLimitation_Flag.LimitationCheck_ObeyAppSessionLimit);
                            if (limitationValue > 0)
                            {
                                return true;
                            }
                        }
                        return false;
                    }

                    return true;
                }
            }
            catch (TimeoutException exception)
            {
                // Only TimeoutException is caught here. Other exceptions propagate after finally
                // clears the flag.
                LogHelper.UILogger.DebugFormat("Timeout in AdvertisingSessionWrapper: {0}", exception.ToString());
                return false;
            }
            finally
            {
                this.SetIsLicenseWindowPopup(false);
            }
        }

        /// <summary>
        /// Check the feature in license, if the license is invalid, advertise the message window would poped up.
        /// </summary>
        /// <param name="haeLimitationId"></param>
        /// <param name="eCombinationFlag"></param>
        /// <returns></returns>
        public bool ActivateLicenseMultipleLimitation(LicenseLimitationId[] haeLimitationId, MultipleLimitationCombination_Flag eCombinationFlag)
        {
            try
            {
                if (Utility.IsInDebugModel())
                {
                    return true;
                }

                this.SetIsLicenseWindowPopup(true);

                using (var session = new AdvertisingSessionWrapper(EllemexAdverSessionMode.EllemexAdverSessionMode_GetLimitationAttributes))
                {
                    //pop advertising banner window
                    if (this.ApplicationLicense.GetLimitation_MultipleLimitations(haeLimitationId, eCombinationFlag, GetLimitation_Flag.LimitationCheck_ObeyAppSessionLimit) < 1)
                    {
                        DisplayMessagesResult result = session.DisplayMessages(string.Empty);

                        if (DisplayMessagesResult.DisplayMessagesResult_FeatureActivationCancelled == result)
                        {
                            if (this.ApplicationLicense.GetLimitation_MultipleLimitations(haeLimitationId, eCombinationFlag, GetLimitation_Flag.LimitationCheck_ObeyAppSessionLimit) > 0)
                                return true;
                        }
                        return false;
                    }

                    return true;
                }
            }
            catch (TimeoutException exception)
            {
                LogHelper.UILogger.DebugFormat("Timeout in AdvertisingSessionWrapper: {0}", exception.ToString());
                return false;
            }
            finally
            {
                this.SetIsLicenseWindowPopup(false);
            }
        }

        public string GetTrademarkDisclaimer(CultureInfo ci)
        {
            // Returns the company's trademark disclaimer string, looked up through
            // GetCompanyRelatedData.
            return this.GetCompanyRelatedData(EllemexCompanyStringID.CompanyString_TrademarkDisclaimer);
        }

        private string GetCompanyRelatedData(Ellemex.License.EllemexCompanyStringID id)
        {
            // A new company data adapter is created on every call.
            Ellemex.License.ICompanyData companyData = new Ellemex.License.CCompanyDataAdapter();
            var strresult = companyData.GetCompanyRelatedString(id);
            return strresult;
        }
    }
}
