/*
 * A MEF-exported control that gets a new instance per import, holds its injected view model as
 * DataContext, forwards load and unload events to it, and cleans the view model up once.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

using BackItUp.Common;
using BackItUp.Infrastructure.Interface;

namespace BackItUp.Modules.Sync
{
    /// <summary>
    /// Interaction logic for SyncOptionView.xaml
    /// </summary>
    [Export, PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class SyncOptionView : UserControl, ICleanup
    {
        public SyncOptionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ViewModel Provider
        /// </summary>
        [Import]
        public SyncOptionViewModel ViewModel
        {
            // Yields null when DataContext is not a SyncOptionViewModel; the load and unload
            // handlers assume the import has already set it.
            get { return DataContext as SyncOptionViewModel; }
            set { DataContext = value; }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            AnalyticsHelper.TrackPageView(AnalyticsHelper.Screens.SyncSchedule);
            ViewModel.Loaded(sender, e);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.Unloaded(sender, e);
        }

        private bool _alreadyDisposed = false;

        public void Cleanup()
        {
            Cleanup(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Cleanup(Boolean isCleanup)
        {
            // The flag makes repeated calls no-ops.
            if (_alreadyDisposed)
            {
                return;
            }

            // The finalizer passes false, so the view model is only cleaned up through the public
            // Cleanup call.
            if (isCleanup && ViewModel != null)
            {
                ViewModel.Cleanup();
            }
            _alreadyDisposed = true;
        }

        ~SyncOptionView()
        {
            Cleanup(false);
        }
    }
}
