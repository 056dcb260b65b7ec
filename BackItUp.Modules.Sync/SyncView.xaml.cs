using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BackItUp.Modules.Sync
{
    [Export]
    public partial class SyncView : UserControl, IDisposable
    {
        public SyncView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ViewModel Provider
        /// </summary>
        [Import]
        public SyncViewModel ViewModel
        {
            get { return this.DataContext as SyncViewModel; }
            set { this.DataContext = value; }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Loaded(sender, e);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.Unloaded(sender, e);
        }

        #region Property

        /// <summary>
        /// Defaults to false, so wheel input goes to the outer page unless scrolling is enabled.
        /// </summary>
        public static readonly DependencyProperty IsCanScrollProperty =
          DependencyProperty.Register("IsCanScroll", typeof(bool), typeof(SyncView), new UIPropertyMetadata(false));

        /// <summary>
        /// element 옵션에 스크롤을 셋팅 합니다.
        /// </summary>
        public Boolean IsCanScroll
        {
            get
            {
                return (Boolean)this.GetValue(SyncView.IsCanScrollProperty);
            }
            set
            {
                this.SetValue(SyncView.IsCanScrollProperty, value);
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// 스케줄안의 타입들을 조작시 스크롤을 막는다.
        /// </summary>
        private void syncJobsListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!IsCanScroll)
            {
                // Handling the preview stops the ListBox's own ScrollViewer from scrolling the job
                // list.
                e.Handled = true;

                // A fresh MouseWheel with the same delta, raised on the ListBox, bubbles to its
                // ancestors so the surrounding page scrolls by the same amount instead.
                MouseWheelEventArgs wheelArgs = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                // RaiseEvent requires RoutedEvent to be set on the args.
                wheelArgs.RoutedEvent = MouseWheelEvent;
                this.syncJobsListBox.RaiseEvent(wheelArgs);
            }
        }

        #endregion


        #region IDisposable Members

        bool _alreadyDisposed = false;

        public void Dispose()
        {
            Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            // Check to see if Dispose has already been called.
            if (_alreadyDisposed)
            {
                return;
            }

            // Only an explicit Dispose reaches the view model; the finalizer passes false and just
            // marks the view disposed.
            if (isDisposing && (null != this.ViewModel))
            {
                ViewModel.Dispose();
            }

            // Note disposing has been done.
            this._alreadyDisposed = true;
        }

        ~SyncView()
        {
            Dispose(false);
        }

        #endregion
    }
}
