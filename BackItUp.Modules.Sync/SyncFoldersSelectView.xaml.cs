/*
 * Code-behind for a WPF user control, exported through MEF as a new instance per import, whose
 * DataContext holds the imported view model. The constructor builds the XAML and sets the
 * browse-button tooltips. The Loaded and Unloaded handlers record a page view and forward to the
 * view model. Cleanup runs its body once, cleaning up the view model on the explicit path.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using BackItUp.Common;
using BackItUp.Infrastructure.Interface;
using BackItUp.Theme;
using BackItUp.Theme.CustomControl;
using Utilities.Common;

namespace BackItUp.Modules.Sync
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SyncFoldersSelectView : UserControl, ICleanup
    {
        #region constructor
        public SyncFoldersSelectView()
        {
            InitializeComponent();
            LoadToolTips();
        }
        /// <summary>
        /// Stored in DataContext so XAML bindings resolve against it; the getter returns null if
        /// DataContext holds any other type.
        /// </summary>
        [Import]
        public SyncFoldersSelectViewModel ViewModel
        {
            get { return this.DataContext as SyncFoldersSelectViewModel; }
            set { this.DataContext = value; }
        }
        #endregion

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            AnalyticsHelper.TrackPageView(AnalyticsHelper.Screens.SyncFolderSelection);
            ViewModel.Loaded(sender, e);
        }
        private void UserControl_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.Unloaded(sender, e);
        }
        private void LoadToolTips()
        {
            buttonFolderA.ToolTip = ToolTipHelper.CreateTooltip(new ToolTipData("IDS_TOOLTIP_BROWSE_FOR_LEFT_FOLDER"));
            buttonFolderB.ToolTip = ToolTipHelper.CreateTooltip(new ToolTipData("IDS_TOOLTIP_BROWSE_FOR_RIGHT_FOLDER"));
        }

        #region cleanup
        public void Cleanup()
        {
            Cleanup(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The flag makes repeat calls no-ops; only the explicit path (true) touches the view
        /// model, because the finalizer path passes false.
        /// </summary>
        protected virtual void Cleanup(bool isCleanup)
        {
            if (_alreadyDisposed)
            {
                return;
            }
            if (isCleanup)
            {
                if (ViewModel != null)
                {
                    ViewModel.Cleanup();
                }
            }
            _alreadyDisposed = true;
        }
        ~SyncFoldersSelectView()
        {
            Cleanup(false);
        }
        private bool _alreadyDisposed = false;
        #endregion
    }
}
