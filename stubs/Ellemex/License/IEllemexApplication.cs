// Stand-in for the vendor licence library (Ellemex.License): the application licence dialog interface.
using System;
using System.Globalization;

namespace Ellemex.License
{
    /// <summary>
    /// Licence checks and dialogs bound to the running application.
    /// </summary>
    public interface IEllemexApplication : IDisposable
    {
        /// <summary>
        /// Checks the licence and shows the licence dialog; true means the application may go on.
        /// </summary>
        bool CheckAndDisplayApplication(EllemexApplicationId applicationId, IntPtr ownerWindow, string caption, string message, WebLinkId webLink);

        /// <summary>
        /// Checks whether the application may start.
        /// </summary>
        OnAppStart_Status OnAppStart(EllemexApplicationId applicationId, EllemexApplicationFlags applicationFlags, LicenseInitFlags initFlags, IntPtr ownerWindow, CultureInfo culture);

        /// <summary>
        /// Called when the licence main window closes; true means success.
        /// </summary>
        bool OnCloseMainWindow(IntPtr ownerWindow);

        /// <summary>
        /// Shows the licence main window; true means the licence is valid afterwards.
        /// </summary>
        bool OnShowMainWindow(IntPtr ownerWindow);
    }
}
