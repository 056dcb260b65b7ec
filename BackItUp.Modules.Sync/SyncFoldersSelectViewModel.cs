/*
 * View model for the wizard step that picks a left folder, a right folder and a sync type. Each
 * folder setter re-raises both error texts, refreshes the swap command and CanGoForward, and sends
 * context tracking. On Loaded it publishes itself and fills its fields from the SyncNaviInfo in
 * the navigation parameters, so OnNavigatedTo must have stored those parameters first. Going
 * forward writes the choices back into that SyncNaviInfo's temp job and navigates MainRegion to
 * SyncOptionView with the same parameter object, so both steps share one job.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using BackItUp.Common;
using BackItUp.Infrastructure;
using BackItUp.Infrastructure.Events;
using BackItUp.Infrastructure.Interface;
using BackItUp.Infrastructure.Navigation;
using BackItUp.Infrastructure.EllemexAPIWrapper;
using BackItUp.NLogger;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Utilities.Common;
using StringConstant = Utilities.Common.StringConstant;
using System.Windows.Input;
using BIUCore.Models;

namespace BackItUp.Modules.Sync
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SyncFoldersSelectViewModel : ViewModelBase, IViewInfo, IEllemexGuideTracking, INavigationAware, INavigationExtension, ICleanup
    {
        /// <summary>
        /// Captured in OnNavigatedTo and null before that; OnGoBack falls back to the home view
        /// when it is null.
        /// </summary>
        private IRegionNavigationJournal navigationJournal;
        #region properties
        [Import]
        public IRegionManager RegionManager { get; set; }
        /// <summary>
        /// Set from the importing constructor rather than by its own import.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        private string _leftFolder = String.Empty;
        public string LeftFolder
        {
            get { return _leftFolder; }
            set
            {
                _leftFolder = value;
                RaisePropertyChanged("LeftFolder");
                // Each error text depends on both folders, so changing either folder must re-raise
                // both.
                RaisePropertyChanged("LeftErrorText");
                RaisePropertyChanged("RightErrorText");
                // The swap command's availability depends on whether either folder is non-empty,
                // so it is re-queried on every change.
                var command = SyncIconCommand as DelegateCommand<object>;
                if (command != null)
                {
                    command.RaiseCanExecuteChanged();
                }
                // refresh can go next
                CheckCanGoForward();
                // A folder change sends tracking with an empty extra message and level-three value
                // 2, while a sync-type change sends 1 with the type name.
                extraMessage = string.Empty;
                contextOperationLevelThree = 2;
                EllemexGuideHelper.SendEllemexGuideTracking(this);
            }
        }

        /// <summary>
        /// Returns an empty string when the left folder is valid, which CheckCanGoForward requires
        /// from both sides. Checks run in order: empty or non-existent path, then paths comparing
        /// equal, then PathHelper.IsSubDir with the right folder first. For example, both set to
        /// the same existing folder gives the different-path message.
        /// </summary>
        public string LeftErrorText
        {
            get
            {
                var selectPath = LeftFolder;
                if (string.IsNullOrEmpty(selectPath) || !Directory.Exists(selectPath))
                {
                    return ResourceProvider.LoadString("IDS_SYNC_SELECT_RIGHT_PATH");
                }
                else if (string.Compare(LeftFolder, RightFolder) == 0)
                {
                    return ResourceProvider.LoadString("IDS_SYNC_SELECT_DIFF_PATH");
                }
                else if (PathHelper.IsSubDir(RightFolder, LeftFolder))
                {
                    return ResourceProvider.LoadString("IDS_SYNC_SELECT_DIFF_PATH");
                }
                return string.Empty;
            }
        }

        private string _rightFolder = String.Empty;
        public string RightFolder
        {
            get { return _rightFolder; }
            set
            {
                _rightFolder = value;
                RaisePropertyChanged("RightFolder");
                RaisePropertyChanged("LeftErrorText");
                RaisePropertyChanged("RightErrorText");
                var command = SyncIconCommand as DelegateCommand<object>;
                if (command != null)
                {
                    command.RaiseCanExecuteChanged();
                }
                // refresh can go next
                CheckCanGoForward();
                extraMessage = string.Empty;
                contextOperationLevelThree = 2;
                EllemexGuideHelper.SendEllemexGuideTracking(this);
            }
        }

        /// <summary>
        /// Mirrors LeftErrorText but tests the right path's existence and passes the folders to
        /// PathHelper.IsSubDir in the opposite order.
        /// </summary>
        public string RightErrorText
        {
            get
            {
                var selectPath = RightFolder;
                if (string.IsNullOrEmpty(selectPath) || !Directory.Exists(selectPath))
                {
                    return ResourceProvider.LoadString("IDS_SYNC_SELECT_RIGHT_PATH");
                }
                else if (string.Compare(LeftFolder, RightFolder) == 0)
                {
                    return ResourceProvider.LoadString("IDS_SYNC_SELECT_DIFF_PATH");
                }
                else if (PathHelper.IsSubDir(LeftFolder, RightFolder))
                {
                    return ResourceProvider.LoadString("IDS_SYNC_SELECT_DIFF_PATH");
                }
                return string.Empty;
            }
        }

        private string _errorText = string.Empty;
        public string ErrorText
        {
            get { return _errorText; }
            set
            {
                _errorText = value;
                RaisePropertyChanged("ErrorText");
            }
        }
        /// <summary>
        /// The focus flags raise change notification only when the value actually differs.
        /// </summary>
        private bool _isLeftFolderFocused = false;
        public bool IsLeftFolderFocused
        {
            get { return _isLeftFolderFocused; }
            set
            {
                if (_isLeftFolderFocused != value)
                {
                    _isLeftFolderFocused = value;
                    RaisePropertyChanged("IsLeftFolderFocused");
                }
            }
        }
        private bool _isRightFolderFocused = false;
        public bool IsRightFolderFocused
        {
            get { return _isRightFolderFocused; }
            set
            {
                if (_isRightFolderFocused != value)
                {
                    _isRightFolderFocused = value;
                    RaisePropertyChanged("IsRightFolderFocused");
                }
            }
        }

        private bool _IsJobNameFocused = false;
        public bool IsJobNameFocused
        {
            get { return _IsJobNameFocused; }
            set
            {
                if (_IsJobNameFocused != value)
                {
                    _IsJobNameFocused = value;
                    RaisePropertyChanged("IsJobNameFocused");
                }
            }
        }

        /// <summary>
        /// Defaults to CompareBothSides; an unchanged assignment sends no notification and no
        /// tracking.
        /// </summary>
        private SyncType _selectSyncType = SyncType.CompareBothSides;
        public SyncType SelectSyncType
        {
            get { return _selectSyncType; }
            set
            {
                if (_selectSyncType != value)
                {
                    _selectSyncType = value;
                    RaisePropertyChanged("SelectSyncType");
                    //Context information
                    extraMessage = _selectSyncType.ToString();
                    contextOperationLevelThree = 1;
                    EllemexGuideHelper.SendEllemexGuideTracking(this);
                }
            }
        }

        /// <summary>
        /// Both descriptions are read from resources on every get and never raise change
        /// notification.
        /// </summary>
        public string Sync11Description
        {
            get { return ResourceProvider.LoadString("IDS_MAKE_BOTH_FOLDERS_IDENTICAL"); }
        }

        public string SyncToRightDescription
        {
            get { return ResourceProvider.LoadString("IDS_COPY_NEW_AND_CHANGED_FOLDER"); }
        }

        private string navigationBarMainContent = String.Empty;
        public string NavigationBarMainContent
        {
            get { return navigationBarMainContent; }
            set
            {
                navigationBarMainContent = value;
                RaisePropertyChanged("NavigationBarMainContent");
            }
        }

        private bool isLoadingStatusBarData = false;
        public bool IsLoadingStatusBarData
        {
            get { return isLoadingStatusBarData; }
            set
            {
                isLoadingStatusBarData = value;
                RaisePropertyChanged("IsLoadingStatusBarData");
            }
        }
        #endregion

        #region commands
        public ICommand BrowseLeftCommand { get; set; }
        public ICommand BrowseRightCommand { get; set; }
        public ICommand SyncIconCommand { get; set; }
        public ICommand GoBackCommand { get; set; }
        public ICommand GoForwardCommand { get; set; }
        #endregion

        #region constructor
        /// <summary>
        /// Commands are created here, so folder setters run later (from Loaded) always find
        /// SyncIconCommand in place.
        /// </summary>
        [ImportingConstructor]
        public SyncFoldersSelectViewModel(IEventAggregator eventAggregator)
        {
            if (eventAggregator == null)
            {
                throw new System.ArgumentNullException("eventAggregator");
            }

            this.EventAggregator = eventAggregator;
            InitCommands();
        }
        #endregion

        #region overrides
        /// <summary>
        /// The view model is published before the folders are filled; UpdateDataFromSyncJob then
        /// drives the setters, which recompute CanGoForward and replace the journal-based value set
        /// in OnNavigatedTo.
        /// </summary>
        public override void Loaded(object sender, RoutedEventArgs e)
        {
            base.Loaded(sender, e);
            this.EventAggregator.GetEvent<CurrentViewUpdatedEvent>().Publish(this);
            UpdateDataFromSyncJob();
        }

        public override void Unloaded(object sender, RoutedEventArgs e)
        {
            base.Unloaded(sender, e);
        }
        #endregion

        #region commands action
        /// <summary>
        /// The browse and navigation commands share CanExcute; only the swap command has its own
        /// predicate, refreshed by the folder setters.
        /// </summary>
        private void InitCommands()
        {
            BrowseLeftCommand = new DelegateCommand<object>(OnBrowseLeft, CanExcute);
            BrowseRightCommand = new DelegateCommand<object>(OnBrowseRight, CanExcute);
            SyncIconCommand = new DelegateCommand<object>(OnSyncIcon, CanSyncIcon);
            GoBackCommand = new DelegateCommand<object>(OnGoBack, CanExcute);
            GoForwardCommand = new DelegateCommand<object>(OnGoForward, CanExcute);
        }

        /// <summary>
        /// Uses the journal when it can go back; otherwise, or when no journal was captured, it
        /// goes to the home view, logging the null case.
        /// </summary>
        private void OnGoBack(object obj)
        {
            if (navigationJournal != null)
            {
                if (navigationJournal.CanGoBack)
                    navigationJournal.GoBack();
                else
                    ViewController.Instance.GotoHomeView();
            }
            else
            {
                LogHelper.UILogger.Debug("navigationJournal is NULL");
                ViewController.Instance.GotoHomeView();
            }
        }

        /// <summary>
        /// SaveData must run first so the next view, and this view when it is reached again, see
        /// the current choices. The same parameter object is passed on, keeping the shared
        /// SyncNaviInfo.
        /// </summary>
        private void OnGoForward(object obj)
        {
            SaveData();
            ViewController.Instance.AddView("MainRegion", "SyncOptionView", typeof(SyncOptionView));
            var uriOfNextView = new Uri("SyncOptionView", UriKind.Relative);
            var currentParam = this.ComplexParamObject;
            RegionManager.Regions["MainRegion"].RequestNavigate(uriOfNextView, currentParam);
        }

        /// <summary>
        /// Requires the parameters to hold a SyncNaviInfo under the job-utility key; otherwise info
        /// is null and the next line throws. Setting IsCachedSourcePage makes UpdateDataFromSyncJob
        /// read the temp job on return.
        /// </summary>
        private void SaveData()
        {
            var info = this.ComplexParamObject[StringConstant.PARAM_KEY_BACKUP_JOBUTILITY] as SyncNaviInfo;
            info.IsCachedSourcePage = true;
            // A SyncOption is created when missing so that the SyncType assignment below has a
            // target.
            if (info.TempJob.SyncOption == null)
            {
                info.TempJob.SyncOption = new SyncOption();
            }
            // The analytics action labels are URL-encoded, with %20 standing for a space.
            var eventAction = (SelectSyncType == SyncType.CompareBothSides) ? "Sync%20folder%201:1" : "Sync%20folder%20left%20to%20right";
            AnalyticsHelper.TrackEvent("SyncJob", eventAction);

            info.TempJob.LeftPath = LeftFolder;
            info.TempJob.RightPath = RightFolder;
            info.TempJob.SyncOption.SyncType = SelectSyncType;
        }

        /// <summary>
        /// Swaps through the setters. After the first assignment both folders briefly hold the old
        /// right path, and each assignment sends its own tracking call. Example: left "A" and right
        /// "B" become left "B", right "B", then left "B", right "A".
        /// </summary>
        private void OnSyncIcon(object obj)
        {
            var rightStr = RightFolder;
            var leftStr = LeftFolder;
            LeftFolder = rightStr;
            RightFolder = leftStr;
            RaisePropertyChanged("LeftErrorText");
        }

        /// <summary>
        /// Enabled when at least one folder is set; with only the right folder filled, a swap moves
        /// that path to the left and empties the right.
        /// </summary>
        private bool CanSyncIcon(object obj)
        {
            return !string.IsNullOrEmpty(LeftFolder) || !string.IsNullOrEmpty(RightFolder);
        }

        /// <summary>
        /// The dialog starts at the current left folder; a null or empty result leaves the folder
        /// unchanged.
        /// </summary>
        private void OnBrowseLeft(object obj)
        {
            var newPath = PathHelper.BrowseFolder(ResourceProvider.LoadString("IDS_CHOOSE_LEFT_FOLDER"), LeftFolder);
            if (!string.IsNullOrEmpty(newPath))
                LeftFolder = newPath;
        }

        /// <summary>
        /// Same as the left browse, but for the right folder.
        /// </summary>
        private void OnBrowseRight(object obj)
        {
            var newPath = PathHelper.BrowseFolder(ResourceProvider.LoadString("IDS_CHOOSE_RIGHT_FOLDER"), RightFolder);
            if (!string.IsNullOrEmpty(newPath))
                RightFolder = newPath;
        }

        /// <summary>
        /// Its effect is on CanGoForward, true only when both error texts are empty; the return
        /// value is always true and callers ignore it.
        /// </summary>
        private bool CheckCanGoForward()
        {
            if (String.IsNullOrEmpty(LeftErrorText) && String.IsNullOrEmpty(RightErrorText))
            {
                CanGoForward = true;
            }
            else
            {
                CanGoForward = false;
            }

            return true;
        }
        #endregion

        #region IViewInfo
        public string ViewName
        {
            get { return "BackupSourcesView"; }
        }

        public string ViewDescripton
        {
            get
            {
                return ResourceProvider.LoadString("IDS_SELECT_SYNC_FOLDERS");
            }
        }

        public System.Windows.Media.ImageSource Icon
        {
            get
            {
                return ResourceProvider.LoadImageSource("IMG_BACKUP_STEPSYNC");
            }
        }
        #endregion
        #region IEllemexGuideTracking
        /// <summary>
        /// Levels one and two, screen and error are fixed; only level three and the extra message
        /// change with user actions.
        /// </summary>
        public int ContextOperationLevelOne
        {
            get { return (int)OperationInOneWindow.SyncJob; }
        }
        public int ContextOperationLevelTwo
        {
            get { return (int)OperationInSyncJob.SyncSettings; }
        }
        /// <summary>
        /// Stays 0 until a folder or sync-type setter runs.
        /// </summary>
        private int contextOperationLevelThree = 0;
        public int ContextOperationLevelThree
        {
            get { return contextOperationLevelThree; }
        }
        public int ContextOperationLevelFour
        {
            get { return 0; }
        }
        public int ContextScreen
        {
            get { return (int)ScreenInfo.General; }
        }
        public int ContextError
        {
            get { return 0; }
        }

        private string extraMessage = string.Empty;
        public string ExtraMessage
        {
            get { return extraMessage; }
        }
        public string ErrorMessage
        {
            get { return string.Empty; }
        }
        #endregion

        #region INavigationAware
        /// <summary>
        /// Returning true lets any navigation request for this view reuse the existing instance.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        /// <summary>
        /// The parameters stored here are read by UpdateDataFromSyncJob on Loaded and by SaveData.
        /// Going back is always enabled; forward starts from the journal and is recomputed once the
        /// folders are set.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            ComplexParamObject = navigationContext.GetNavigationParameters();
            navigationJournal = navigationContext.NavigationService.Journal;
            this.CanGoBack = true;
            this.CanGoForward = navigationJournal != null && navigationJournal.CanGoForward;
        }
        private bool canGoBack = false;
        public bool CanGoBack
        {
            get { return canGoBack; }
            set
            {
                canGoBack = value;
                RaisePropertyChanged("CanGoBack");
            }
        }
        private bool canGoForward = false;
        public bool CanGoForward
        {
            get { return canGoForward; }
            set
            {
                canGoForward = value;
                RaisePropertyChanged("CanGoForward");
            }
        }
        #endregion

        /// <summary>
        /// A cached page restores from the temp job and assumes its SyncOption exists, as SaveData
        /// guarantees. Otherwise it reads the original job, whose SyncOption may be null, in which
        /// case the current sync type is kept. Setting the left folder first makes the error texts
        /// briefly compare the new left path with the old right one; they are correct after both
        /// assignments.
        /// </summary>
        private void UpdateDataFromSyncJob()
        {
            var naviInfo = this.ComplexParamObject[StringConstant.PARAM_KEY_BACKUP_JOBUTILITY] as SyncNaviInfo;
            if (naviInfo.IsCachedSourcePage)
            {
                LeftFolder = naviInfo.TempJob.LeftPath;
                RightFolder = naviInfo.TempJob.RightPath;
                SelectSyncType = naviInfo.TempJob.SyncOption.SyncType;
            }
            else
            {
                LeftFolder = naviInfo.OriginalJob.LeftPath;
                RightFolder = naviInfo.OriginalJob.RightPath;
                if (naviInfo.OriginalJob.SyncOption != null)
                {
                    SelectSyncType = naviInfo.OriginalJob.SyncOption.SyncType;
                }
            }
        }
        #region cleanup
        public void Cleanup()
        {
            Cleanup(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The view model holds nothing to release here; the flag only makes later calls return
        /// early.
        /// </summary>
        protected virtual void Cleanup(bool isCleanup)
        {
            if (_alreadyDisposed)
            {
                return;
            }
            _alreadyDisposed = true;
        }
        ~SyncFoldersSelectViewModel()
        {
            Cleanup(false);
        }
        private bool _alreadyDisposed = false;
        #endregion
    }
}
