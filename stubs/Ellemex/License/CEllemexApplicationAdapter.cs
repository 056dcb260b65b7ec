// Stand-in for the vendor licence library (Ellemex.License): always refuses, no licence is found.
using System;
using System.Globalization;

namespace Ellemex.License
{
    /// <summary>
    /// Application licence adapter. Without a licence every check refuses.
    /// </summary>
    public class CEllemexApplicationAdapter : IEllemexApplication
    {
        /// <summary>
        /// Refuses: no licence is found.
        /// </summary>
        public bool CheckAndDisplayApplication(EllemexApplicationId applicationId, IntPtr ownerWindow, string caption, string message, WebLinkId webLink)
        {
            return false;
        }

        /// <summary>
        /// Refuses the start: always OnAppStart_Invalid.
        /// </summary>
        public OnAppStart_Status OnAppStart(EllemexApplicationId applicationId, EllemexApplicationFlags applicationFlags, LicenseInitFlags initFlags, IntPtr ownerWindow, CultureInfo culture)
        {
            return OnAppStart_Status.OnAppStart_Invalid;
        }

        /// <summary>
        /// Refuses: always false.
        /// </summary>
        public bool OnCloseMainWindow(IntPtr ownerWindow)
        {
            return false;
        }

        /// <summary>
        /// Refuses: always false.
        /// </summary>
        public bool OnShowMainWindow(IntPtr ownerWindow)
        {
            return false;
        }

        /// <summary>
        /// Releases nothing; the adapter holds no resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
