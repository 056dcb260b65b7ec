/*
 * Drives the schedule-options step of creating or editing a sync job. OnNavigatedTo stores the
 * navigation parameters and journal. Loaded then calls UpdateFromSyncJobData, which reads a
 * SyncNaviInfo from those parameters and fills the bound properties. Back and forward both call
 * SaveData first, which copies those properties onto the SyncNaviInfo's TempJob and marks the page
 * as cached, so a later visit reloads the edits rather than the stored job. Forward then either
 * opens the upgrade view, when a scheduled type is chosen while pro features are off, or copies
 * TempJob onto OriginalJob, adds or updates it, and starts it.
 */
using BackItUp.Common;
using BackItUp.Infrastructure;
using BackItUp.Infrastructure.CommonUtility;
using BackItUp.Infrastructure.Events;
using BackItUp.Infrastructure.Interface;
using BackItUp.Infrastructure.Models;
using BackItUp.Infrastructure.Navigation;
using BackItUp.Infrastructure.EllemexAPIWrapper;
using BackItUp.NLogger;
using BIUCore;
using BIUCore.Cloud;
using BIUCore.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Utilities.Common;
using Media = System.Windows.Media;

namespace BackItUp.Modules.Sync
{
    /// <summary>
    /// With Export and a NonShared creation policy, MEF gives each import its own instance, so this
    /// view model's state is never shared between imports.
    /// </summary>
    [Export]
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public class SyncOptionViewModel : ViewModelBase, IViewInfo, IEllemexGuideTracking, INavigationAware, INavigationExtension, ICleanup
    {
        /// <summary>
        /// Journal of the region this view was navigated in, captured in OnNavigatedTo. OnGoBack
        /// falls back to the home view when it is null or cannot go back.
        /// </summary>
        private IRegionNavigationJournal navigationJournal;

        [Import]
        public IRegionManager RegionManager { get; set; }

        /// <summary>
        /// Set once by the importing constructor. Loaded uses it to publish CurrentViewUpdatedEvent
        /// with this view model as the payload.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        public ICommand GoBackCommand { get; private set; }

        public ICommand GoForwardCommand { get; private set; }

        /// <summary>
        /// Bound to the schedule-type buttons. Its parameter must be a boxed JobScheduleType, and
        /// OnCheckedChangedCommand ignores anything else.
        /// </summary>
        public ICommand CheckedChangedCommand { get; private set; }

        #region Settings Properties
        private bool _isNewJob;
        /// <summary>
        /// Set from SyncNaviInfo.IsCreateNew in UpdateFromSyncJobData. It also raises RunNowPlease
        /// because that getter reads this flag.
        /// </summary>
        public bool IsNewJob
        {
            get { return _isNewJob; }
            set
            {
                _isNewJob = value;
                RaisePropertyChanged("IsNewJob");
                RaisePropertyChanged("RunNowPlease");
            }
        }

        private bool _runNowPlease;
        /// <summary>
        /// The getter ORs the stored flag with three derived conditions. It therefore reports true
        /// for any new job and for the Manually and ContinuousProtection types, even after being
        /// set to false. Only an existing job on a Monthly, Weekly or Daily schedule depends on the
        /// stored value.
        /// </summary>
        public bool RunNowPlease
        {
            get
            {
                return _runNowPlease || IsNewJob || SelectedScheduleType == JobScheduleType.Manually || SelectedScheduleType == JobScheduleType.ContinuousProtection;
            }
            set
            {
                _runNowPlease = value;
                RaisePropertyChanged("RunNowPlease");
            }
        }

        private bool _isShowUpgrade = true;
        /// <summary>
        /// Returns null for a valid name and a localized message otherwise. Leading and trailing
        /// spaces are trimmed before the check, so a name made only of spaces yields the empty-name
        /// message. IsLicenseLimited treats any non-null result as a reason to disable going
        /// forward.
        /// </summary>
        public string SyncJobNameErrorMessage
        {
            get
            {
                var name = string.IsNullOrEmpty(SyncJobName) ? null : SyncJobName.Trim();
                if (string.IsNullOrEmpty(name))
                {
                    return ResourceProvider.LoadString("IDS_JOB_NAME_EMPTY");
                }
                else if (Utility.ContainsInvalidCharacters(name))
                {
                    // The listed characters only go into the message text. The check itself is
                    // done by Utility.ContainsInvalidCharacters.
                    return string.Format(ResourceProvider.LoadString("IDS_BACKUP_NAME_INVALID_CHARACTER"), @"\, /, :, *, ?, "", <, >, |, $, .");
                }

                return null;
            }
        }

        /// <summary>
        /// These two flags switch the explanatory panels for the continuous and manual types. Both
        /// are re-raised by the SelectedScheduleType setter.
        /// </summary>
        public bool IsShowContiousDetails { get { return JobScheduleType.ContinuousProtection == SelectedScheduleType; } }

        public bool IsShowManuallyDetails { get { return JobScheduleType.Manually == SelectedScheduleType; } }

        public bool IsShowUpgrade
        {
            get { return _isShowUpgrade; }
            set
            {
                if (_isShowUpgrade != value)
                {
                    _isShowUpgrade = value;
                    RaisePropertyChanged("IsShowUpgrade");
                }
            }
        }

        /// <summary>
        /// Built once in LoadData. ScheduleItems holds one item for each of the five selectable
        /// schedule types, and the SelectedScheduleType setter looks values up in it.
        /// </summary>
        public ObservableCollection<PresentationSourceItem> ScheduleItems { get; private set; }

        public ObservableCollection<PresentationSourceItem> MonthlyTypeItems { get; private set; }

        public ObservableCollection<PresentationSourceItem> WeeklyTypeItems { get; private set; }

        public ObservableCollection<PresentationSourceItem> DayItems { get; private set; }

        private JobScheduleType _selectedScheduleType = JobScheduleType.Manually;
        /// <summary>
        /// The private setter accepts only a value that has an item in ScheduleItems; a type with
        /// no item, such as NotScheduled, leaves the selection unchanged and raises nothing. On a
        /// match it checks that item and stores the value. It then raises every dependent property,
        /// because those are computed getters without their own notifications. Finally it resets
        /// the third context level and passes this object to the guide-tracking helper.
        /// </summary>
        public JobScheduleType SelectedScheduleType
        {
            get { return _selectedScheduleType; }
            private set
            {
                var selected = ScheduleItems.FirstOrDefault(o => (JobScheduleType)o.ID == value);
                if (selected == null)
                {
                    return;
                }
                selected.IsChecked = true;
                _selectedScheduleType = value;
                RaisePropertyChanged("IsShowContiousDetails");
                RaisePropertyChanged("IsShowManuallyDetails");
                RaisePropertyChanged("IsChecked");
                RaisePropertyChanged("HasWeekNumber");
                RaisePropertyChanged("HasDayOfMonth");
                RaisePropertyChanged("HasDayOfWeek");
                RaisePropertyChanged("HasTimePicker");
                RaisePropertyChanged("IsShowUpgradeForSchedule");
                RaisePropertyChanged("IsLicenseLimited");
                RaisePropertyChanged("RunNowPlease");
                contextOperationLevelThree = 3;
                EllemexGuideHelper.SendEllemexGuideTracking(this);
            }
        }

        /// <summary>
        /// This default is overwritten in LoadData from the current date. UpdateFromSyncJobData
        /// overwrites it again for a monthly job stored by week of month.
        /// </summary>
        private WeekOfMonth _selectedMonthlyType = WeekOfMonth.First;
        public WeekOfMonth SelectedMonthlyType
        {
            get { return _selectedMonthlyType; }
            set
            {
                _selectedMonthlyType = value;
                RaisePropertyChanged("SelectedMonthlyType");
            }
        }

        /// <summary>
        /// Shared by the weekly schedule and the monthly week-of-month mode. SaveData writes it to
        /// whichever of the two is selected.
        /// </summary>
        private DayOfWeek _selectedWeeklyType = DayOfWeek.Monday;
        public DayOfWeek SelectedWeeklyType
        {
            get { return _selectedWeeklyType; }
            set
            {
                _selectedWeeklyType = value;
                RaisePropertyChanged("SelectedWeeklyType");
            }
        }

        /// <summary>
        /// Day of the month for the monthly day mode: 1 to 31, or -1 for the extra last-day entry
        /// that LoadData may add to DayItems.
        /// </summary>
        private int _selectDay = 1;
        public int SelectDay
        {
            get { return _selectDay; }
            set
            {
                _selectDay = value;
                RaisePropertyChanged("SelectDay");
            }
        }

        /// <summary>
        /// UpdateFromSyncJobData sets this flag and IsUseWeekDayInMonthly as opposites. SaveData
        /// checks this one first, so if both are true the day mode wins. If neither is true, only
        /// the start time is written for a monthly job.
        /// </summary>
        private bool _isUseDayInMonthly;
        public bool IsUseDayInMonthly
        {
            get { return _isUseDayInMonthly; }
            set
            {
                if (_isUseDayInMonthly != value)
                {
                    _isUseDayInMonthly = value;
                    RaisePropertyChanged("IsUseDayInMonthly");
                }
            }
        }

        private string _syncJobName = string.Empty;
        /// <summary>
        /// The setter raises IsLicenseLimited even when the value is unchanged. A binding that
        /// re-reads that property therefore recomputes CanGoForward from the current name every
        /// time the name is set.
        /// </summary>
        public string SyncJobName
        {
            get
            {
                return _syncJobName;
            }
            set
            {
                if (_syncJobName != value)
                {
                    _syncJobName = value;
                    RaisePropertyChanged("SyncJobName");
                    RaisePropertyChanged("SyncJobNameErrorMessage");
                }
                RaisePropertyChanged("IsLicenseLimited");
            }
        }

        /// <summary>
        /// Reset clears this flag each time the view is loaded.
        /// </summary>
        private bool _isNameReadOnly;
        public bool IsNameReadOnly
        {
            get { return _isNameReadOnly; }
            set
            {
                if (_isNameReadOnly != value) { _isNameReadOnly = value; RaisePropertyChanged("IsNameReadOnly"); }
            }
        }

        private bool _IsJobNameFocused;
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

        private bool _isUseWeekDayInMonthly = true;
        public bool IsUseWeekDayInMonthly
        {
            get { return _isUseWeekDayInMonthly; }
            set
            {
                if (_isUseWeekDayInMonthly != value)
                {
                    _isUseWeekDayInMonthly = value;
                    RaisePropertyChanged("IsUseWeekDayInMonthly");
                }
            }
        }

        /// <summary>
        /// Which detail controls apply follows from the type: Monthly uses day of month, week
        /// number, day of week and time; Weekly uses day of week and time; Daily uses time only;
        /// Manually and ContinuousProtection use none. SaveData also uses HasTimePicker to decide
        /// whether DailyTime goes into the start time.
        /// </summary>
        public bool HasDayOfMonth { get { return SelectedScheduleType == JobScheduleType.Monthly; } }

        public bool HasWeekNumber { get { return SelectedScheduleType == JobScheduleType.Monthly; } }

        public bool HasDayOfWeek { get { return HasWeekNumber || SelectedScheduleType == JobScheduleType.Weekly; } }

        public bool HasTimePicker { get { return HasDayOfWeek || SelectedScheduleType == JobScheduleType.Daily; } }

        public TimeSpan _dailyTime;
        /// <summary>
        /// SaveData uses only the hours and minutes. Seconds loaded from a stored start time are
        /// dropped on save.
        /// </summary>
        public TimeSpan DailyTime
        {
            get { return _dailyTime; }
            set
            {
                _dailyTime = value;
                RaisePropertyChanged("DailyTime");
            }
        }

        bool isCloudAccountChanged = false;
        /// <summary>
        /// Set to true whenever the cloud raises a notification while this view is loaded. Nothing
        /// in this class sets it back to false.
        /// </summary>
        public bool IsCloudAccountChanged
        {
            get
            {
                return isCloudAccountChanged;
            }
            set
            {
                isCloudAccountChanged = value;
                RaisePropertyChanged("IsCloudAccountChanged");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Throws ArgumentNullException for a null aggregator. LoadData runs here, before any
        /// navigation, so the item collections exist when Loaded later selects a schedule type. The
        /// SelectedScheduleType setter calls FirstOrDefault on ScheduleItems, which would throw on
        /// a null collection.
        /// </summary>
        [ImportingConstructor]
        public SyncOptionViewModel(IEventAggregator eventAggregator)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            EventAggregator = eventAggregator;
            InitCommands();
            LoadData();
        }
        #endregion

        #region Events

        /// <summary>
        /// The subscription is paired with the removal in Unloaded, so the handler is attached only
        /// while the view is shown. UpdateFromSyncJobData runs after the event is published and
        /// expects OnNavigatedTo to have already stored a SyncNaviInfo under the job-utility key.
        /// </summary>
        public override void Loaded(object sender, RoutedEventArgs e)
        {
            //for update IsLicenseLimited property value
            DataManager.MyCloudInstance.Notify += new CloudNotifyEventHandler(_myCloud_Notify);
            base.Loaded(sender, e);
            EventAggregator.GetEvent<CurrentViewUpdatedEvent>().Publish(this);
            Reset();
            UpdateFromSyncJobData();
        }

        public override void Unloaded(object sender, RoutedEventArgs e)
        {
            DataManager.MyCloudInstance.Notify -= _myCloud_Notify;
            base.Unloaded(sender, e);
        }

        private void Reset()
        {
            IsNameReadOnly = false;
        }

        /// <summary>
        /// Notifications can arrive off the UI thread. In that case the handler re-posts itself to
        /// the dispatcher with the same arguments and does its work only on the UI thread. It
        /// returns at once when there is no current application.
        /// </summary>
        void _myCloud_Notify(object sender, CloudNotifyEventArgs e)
        {
            if (Application.Current == null)
            {
                return;   // happen when app is exiting...
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object, CloudNotifyEventArgs>(_myCloud_Notify), sender, e);
                return;
            }

            // Raising IsLicenseLimited makes bindings call its getter, which re-reads the
            // pro-feature flag and recomputes CanGoForward.
            RaisePropertyChanged("IsLicenseLimited");
            RaisePropertyChanged("IsShowUpgradeForSchedule");
            IsCloudAccountChanged = true;
            
        }
        #endregion

        #region Commands
        /// <summary>
        /// All three commands share CanExcute as their can-execute predicate.
        /// </summary>
        private void InitCommands()
        {
            GoBackCommand = new DelegateCommand<object>(OnGoBack, CanExcute);
            GoForwardCommand = new DelegateCommand<object>(OnGoForward, CanExcute);
            CheckedChangedCommand = new DelegateCommand<object>(OnCheckedChangedCommand, CanExcute);
        }

        /// <summary>
        /// Saves first so the edits are cached in TempJob and shown again if this page is
        /// revisited. Goes back through the journal when possible; otherwise, including when no
        /// journal was captured, it goes to the home view.
        /// </summary>
        private void OnGoBack(object obj)
        {
            SaveData();
            if (navigationJournal != null)
            {
                if (navigationJournal.CanGoBack)
                {
                    navigationJournal.GoBack();
                    return;
                }
            }
            else
            {
                LogHelper.UILogger.Debug("navigationJournal is NULL");
            }
            ViewController.Instance.GotoHomeView();
        }

        /// <summary>
        /// SaveData always runs first, so TempJob holds the current choices on either branch. The
        /// upgrade view receives the schedule type, and StartSync copies TempJob onto OriginalJob.
        /// Any exception from saving, starting or navigating is logged and shown in a dialog, and
        /// the view does not navigate.
        /// </summary>
        private void OnGoForward(object obj)
        {
            try
            {
                SaveData();
                var naviInfo = ComplexParamObject[StringConstant.PARAM_KEY_BACKUP_JOBUTILITY] as SyncNaviInfo;
                // Reading IsLicenseLimited also recomputes CanGoForward from the job name before
                // the branch is taken.
                if (IsLicenseLimited)
                {
                    var upgradeSettingInfo = new UpgradeSettingInfo()
                    {
                        EventName = "Upgrade%20via%20schedule",
                        Creator = UpgradeSettingInfo.JobCreator.Sync,
                        ScheduleType = SelectedScheduleType,
                    };
                    ViewController.Instance.GotoAccountUpgradeView(upgradeSettingInfo, true);
                }
                else
                {
                    StartSync();
                    // Navigates home with the original job, which StartSync has just updated from
                    // TempJob.
                    ViewController.Instance.GotoHomeView(naviInfo.OriginalJob);
                }
            }
            catch (Exception ex)
            {
                // The user stays on this page and is told why.
                LogHelper.UILogger.Error("OnGoForward failed", ex);
                BackItUp.Theme.TaskDialogHelper.ShowTaskDialog(ResourceProvider.LoadString("IDS_SELECT_SYNC_OPTIONS"),
                    ResourceProvider.LoadString("IDS_SYNC_JOB_SAVE_FAILED") + "\r\n\r\n" + ex.Message,
                    ResourceProvider.LoadString("IDS_OK"), null, null);
            }
        }

        /// <summary>
        /// Null and non-JobScheduleType parameters are ignored here. A type with no ScheduleItems
        /// entry is then ignored by the setter.
        /// </summary>
        private void OnCheckedChangedCommand(object parameter)
        {
            if (parameter != null && parameter is JobScheduleType)
            {
                SelectedScheduleType = (JobScheduleType)parameter;
            }
        }

        /// <summary>
        /// Besides returning the licence limit, the getter sets CanGoForward: false when the name
        /// has an error message or the raw field is empty, and true otherwise. Example: the name "
        /// " trims to empty, so the message is non-null and CanGoForward becomes false. The name
        /// "Photos" with Weekly selected and pro features off, assuming no invalid characters,
        /// makes both CanGoForward and the result true, so forward opens the upgrade view.
        /// </summary>
        public bool IsLicenseLimited
        {
            get
            {
                var isLimited = GetIsLicenseLimited();
                if (SyncJobNameErrorMessage != null)
                {
                    CanGoForward = false;
                }
                else if (string.IsNullOrEmpty(_syncJobName))
                {
                    CanGoForward = false;
                }
                else
                {
                    CanGoForward = true;
                }
                return isLimited;
            }
        }

        /// <summary>
        /// Limited means a type other than Manually is chosen while the cloud instance reports pro
        /// features disabled.
        /// </summary>
        private bool GetIsLicenseLimited()
        {
            return IsShowUpgradeForSchedule && !DataManager.MyCloudInstance.IsProFeatureEnable;
        }

        /// <summary>
        /// True for every type except Manually, including ContinuousProtection.
        /// </summary>
        public bool IsShowUpgradeForSchedule
        {
            get { return !(this.SelectedScheduleType == JobScheduleType.Manually); }
        }

        #endregion

        #region NavBar Status
        string navigationBarMainContent = string.Empty;
        /// <summary>
        /// These navigation-bar properties only store a value and notify; nothing in this class
        /// reads them.
        /// </summary>
        public string NavigationBarMainContent
        {
            get
            {
                return navigationBarMainContent;
            }
            set
            {
                navigationBarMainContent = value;
                RaisePropertyChanged("NavigationBarMainContent");
            }
        }

        bool isLoadingStatusBarData;
        public bool IsLoadingStatusBarData
        {
            get
            {
                return isLoadingStatusBarData;
            }
            set
            {
                isLoadingStatusBarData = value;
                RaisePropertyChanged("IsLoadingStatusBarData");
            }
        }
        #endregion

        #region Methods for Business

        #region Load Data
        /// <summary>
        /// Builds the bound option lists and seeds the week defaults from the current date. It runs
        /// once from the constructor, before any navigation data exists, so it selects no schedule
        /// type.
        /// </summary>
        private void LoadData()
        {
            #region For ScheduleItems
            ScheduleItems = new ObservableCollection<PresentationSourceItem>();
            // Only the Manually item sets IsProFeature to false explicitly; the other items leave
            // that property unset here.
            ScheduleItems.Add(new PresentationSourceItem(JobScheduleType.Manually)
            {
                Title = ResourceProvider.LoadString("IDS_MANUALLY"),
                Image = ResourceProvider.LoadResource("IMG_Manually_Normal") as Media.ImageSource,
                ImagePressed = ResourceProvider.LoadResource("IMG_Manually_Checked") as Media.ImageSource,
                IsEnable = true,
                IsProFeature = false
            });
            ScheduleItems.Add(new PresentationSourceItem(JobScheduleType.Monthly)
            {
                Title = ResourceProvider.LoadString("IDS_JOB_TYPE_MONTHLY"),
                Image = ResourceProvider.LoadResource("IMG_Monthly_Normal") as Media.ImageSource,
                ImagePressed = ResourceProvider.LoadResource("IMG_Monthly_Checked") as Media.ImageSource,
                IsEnable = true
            });
            ScheduleItems.Add(new PresentationSourceItem(JobScheduleType.Weekly)
            {
                Title = ResourceProvider.LoadString("IDS_JOB_TYPE_WEEKLY"),
                Image = ResourceProvider.LoadResource("IMG_Weekly_Normal") as Media.ImageSource,
                ImagePressed = ResourceProvider.LoadResource("IMG_Weekly_Checked") as Media.ImageSource,
                IsEnable = true
            });
            ScheduleItems.Add(new PresentationSourceItem(JobScheduleType.Daily)
            {
                Title = ResourceProvider.LoadString("IDS_JOB_TYPE_DAILY"),
                Image = ResourceProvider.LoadResource("IMG_Daily_Normal") as Media.ImageSource,
                ImagePressed = ResourceProvider.LoadResource("IMG_Daily_Checked") as Media.ImageSource,
                IsEnable = true
            });
            ScheduleItems.Add(new PresentationSourceItem(JobScheduleType.ContinuousProtection)
            {
                Title = ResourceProvider.LoadString("IDS_CONTINOUS"),
                Image = ResourceProvider.LoadResource("IMG_Continous_Normal") as Media.ImageSource,
                ImagePressed = ResourceProvider.LoadResource("IMG_Continous_Checked") as Media.ImageSource,
                IsEnable = true
            });
            #endregion

            #region For OccurItems
            MonthlyTypeItems = new ObservableCollection<PresentationSourceItem>();
            MonthlyTypeItems.Add(new PresentationSourceItem(WeekOfMonth.First)
            {
                Title = ResourceProvider.LoadString("IDS_MONTHLY_FIRST")
            });
            MonthlyTypeItems.Add(new PresentationSourceItem(WeekOfMonth.Second)
            {
                Title = ResourceProvider.LoadString("IDS_MONTHLY_SECOND")
            });
            MonthlyTypeItems.Add(new PresentationSourceItem(WeekOfMonth.Third)
            {
                Title = ResourceProvider.LoadString("IDS_MONTHLY_THIRD")
            });
            MonthlyTypeItems.Add(new PresentationSourceItem(WeekOfMonth.Forth)
            {
                Title = ResourceProvider.LoadString("IDS_MONTHLY_FORTH")
            });
            MonthlyTypeItems.Add(new PresentationSourceItem(WeekOfMonth.Last)
            {
                Title = ResourceProvider.LoadString("IDS_MONTHLY_LAST")
            });
            #endregion
            #region For WeekItems
            WeeklyTypeItems = new ObservableCollection<PresentationSourceItem>();
            WeeklyTypeItems.Add(new PresentationSourceItem(DayOfWeek.Monday, ResourceProvider.LoadString("IDS_MONDAY")));
            WeeklyTypeItems.Add(new PresentationSourceItem(DayOfWeek.Tuesday, ResourceProvider.LoadString("IDS_TUESDAY")));
            WeeklyTypeItems.Add(new PresentationSourceItem(DayOfWeek.Wednesday, ResourceProvider.LoadString("IDS_WEDNESDAY")));
            WeeklyTypeItems.Add(new PresentationSourceItem(DayOfWeek.Thursday, ResourceProvider.LoadString("IDS_THURSDAY")));
            WeeklyTypeItems.Add(new PresentationSourceItem(DayOfWeek.Friday, ResourceProvider.LoadString("IDS_FRIDAY")));
            WeeklyTypeItems.Add(new PresentationSourceItem(DayOfWeek.Saturday, ResourceProvider.LoadString("IDS_SATURDAY")));
            WeeklyTypeItems.Add(new PresentationSourceItem(DayOfWeek.Sunday, ResourceProvider.LoadString("IDS_SUNDAY")));
            // Defaults for a new weekly or monthly choice come from today: the current weekday,
            // and the week returned by Utility.GetWeekOfMonth shifted up by one before the cast to
            // WeekOfMonth.
            SelectedWeeklyType = DateTime.Now.DayOfWeek;
            SelectedMonthlyType = (WeekOfMonth)(Utility.GetWeekOfMonth(DateTime.Now) + 1);
            #endregion

            #region For DayItems
            DayItems = new ObservableCollection<PresentationSourceItem>();
            // Adds IDs 1 through 31, with their numbers as titles. The extra -1 last-day item is
            // added only when Utility.IsWindowsVistaLater returns true.
            for (int i = 1; i < 32; i++)
            {
                DayItems.Add(new PresentationSourceItem(i, i.ToString()));
            }
            if (Utility.IsWindowsVistaLater())
            {
                DayItems.Add(new PresentationSourceItem(-1, ResourceProvider.LoadString("IDS_LAST")));
            }
            #endregion

            RaisePropertyChanged("IsLicenseLimited");
        }

        /// <summary>
        /// Fills the bound properties from the SyncNaviInfo that navigation supplied. A cached
        /// page, one already saved by SaveData, reads TempJob's schedule and name. Otherwise the
        /// schedule comes from OriginalJob, and the name comes from OriginalJob for an edit or from
        /// GetUniqueJobName for a new job. A missing or NotScheduled option is replaced on TempJob
        /// with a new Manually option.
        /// </summary>
        private void UpdateFromSyncJobData()
        {
            var naviInfo = this.ComplexParamObject[StringConstant.PARAM_KEY_BACKUP_JOBUTILITY] as SyncNaviInfo;
            IsNewJob = naviInfo.IsCreateNew;
            // MaxValue marks that no stored time exists. Manually and ContinuousProtection leave
            // it unchanged, and the check after the switch replaces it with the current time.
            var startTime = DateTime.MaxValue;

            JobScheduleOption scheduleOption = null;
            if (naviInfo.IsCachedOptionPage)
            {
                scheduleOption = naviInfo.TempJob.JobScheduleOption;
            }
            else
            {
                scheduleOption = naviInfo.OriginalJob.JobScheduleOption;
            }
            if (scheduleOption == null || scheduleOption.ScheduleType == JobScheduleType.NotScheduled)
            {
                naviInfo.TempJob.JobScheduleOption = new JobScheduleOption();
                scheduleOption = naviInfo.TempJob.JobScheduleOption;
                scheduleOption.ScheduleType = JobScheduleType.Manually;
            }

            // The check state of ScheduleItems is set here and again by the SelectedScheduleType
            // setter after the switch.
            foreach (var item in ScheduleItems)
            {
                item.IsChecked = (JobScheduleType)item.ID == scheduleOption.ScheduleType;
            }

            switch (scheduleOption.ScheduleType)
            {
                case JobScheduleType.Daily:
                    startTime = scheduleOption.Daily.StartTime;
                    break;
                case JobScheduleType.Weekly:
                    startTime = scheduleOption.Weekly.StartTime;

                    SelectedWeeklyType = scheduleOption.Weekly.DayOfWeek;
                    foreach (var item in WeeklyTypeItems)
                    {
                        item.IsChecked = (DayOfWeek)item.ID == SelectedWeeklyType;
                    }
                    break;
                case JobScheduleType.Monthly:
                    startTime = scheduleOption.Monthly.StartTime;
                    // NthDayOfMonth mode checks the matching DayItems entry, including -1 for the
                    // last day. Every other mode is treated as week-of-month and checks both the
                    // week item and the weekday item.
                    if (scheduleOption.Monthly.MonthlyMode == BIUCore.Models.MonthlyMode.NthDayOfMonth)
                    {
                        IsUseDayInMonthly = true;
                        IsUseWeekDayInMonthly = false;
                        foreach (var item in DayItems)
                        {
                            item.IsChecked = (int)item.ID == scheduleOption.Monthly.NthDayOfMonth;
                        }
                        SelectDay = scheduleOption.Monthly.NthDayOfMonth;
                        if (scheduleOption.Monthly.NthDayOfMonth == -1)
                        {
                            SelectDay = -1;
                        }
                    }
                    else
                    {
                        IsUseDayInMonthly = false;
                        IsUseWeekDayInMonthly = true;
                        foreach (var item in MonthlyTypeItems)
                        {
                            item.IsChecked = (WeekOfMonth)item.ID == scheduleOption.Monthly.NthWeekOfMonth;
                        }
                        foreach (var item in WeeklyTypeItems)
                        {
                            item.IsChecked = (DayOfWeek)item.ID == scheduleOption.Monthly.DayOfWeek;
                        }
                        SelectedMonthlyType = scheduleOption.Monthly.NthWeekOfMonth;
                        SelectedWeeklyType = scheduleOption.Monthly.DayOfWeek;
                    }
                    break;

                case JobScheduleType.Manually:
                    break;

                case JobScheduleType.ContinuousProtection:
                    break;
            }

            // Assigned through the setter so that all dependent flags and RunNowPlease are
            // re-raised and tracking is sent.
            SelectedScheduleType = scheduleOption.ScheduleType;
            // Example: a daily job stored at 07:15:30 keeps that time, giving a DailyTime of
            // 07:15:30. A manual job leaves MaxValue, so DailyTime becomes the current time of
            // day.
            if (startTime <= DateTime.MinValue || startTime >= DateTime.MaxValue)
            {
                startTime = DateTime.Now;
            }

            DailyTime = new TimeSpan(startTime.Hour, startTime.Minute, startTime.Second);
            if (IsNewJob)
            {
                if (naviInfo.IsCachedOptionPage)
                {
                    SyncJobName = naviInfo.TempJob.JobName;
                }
                else
                {
                    SyncJobName = DataManager.UIJobManagerInstance.GetUniqueJobName(naviInfo.TempJob);
                }
            }
            else
            {
                if (naviInfo.IsCachedOptionPage)
                {
                    SyncJobName = naviInfo.TempJob.JobName;
                }
                else
                {
                    SyncJobName = naviInfo.OriginalJob.JobName;
                }
            }
        }

        /// <summary>
        /// Writes the view's state onto TempJob and sets IsCachedOptionPage, which
        /// UpdateFromSyncJobData later reads as the signal to use TempJob instead of OriginalJob.
        /// Each save replaces the schedule sub-object for the chosen type with a new one and leaves
        /// those of other types untouched. It also sends an analytics event naming the choice as
        /// manual or not.
        /// </summary>
        private void SaveData()
        {
            var naviInfo = this.ComplexParamObject[StringConstant.PARAM_KEY_BACKUP_JOBUTILITY] as SyncNaviInfo;
            naviInfo.IsCachedOptionPage = true;
            naviInfo.TempJob.JobName = SyncJobName;
            if (naviInfo.TempJob.JobScheduleOption == null)
            {
                naviInfo.TempJob.JobScheduleOption = new JobScheduleOption();
            }
            AnalyticsHelper.TrackEvent("SyncJob", SelectedScheduleType == JobScheduleType.Manually ? "Manual" : "NonManual");
            naviInfo.TempJob.JobScheduleOption.ScheduleType = SelectedScheduleType;
            var startTime = DateTime.Now;
            if (HasTimePicker)
            {
                // The start time is today's date with DailyTime's hours and minutes and zero
                // seconds; for example, a DailyTime of 14:30:45 becomes today at 14:30:00. For
                // Manually and ContinuousProtection it stays at the current moment, and no branch
                // below stores it.
                startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, DailyTime.Hours, DailyTime.Minutes, 0);
            }
            switch (SelectedScheduleType)
            {
                case JobScheduleType.Daily:
                    naviInfo.TempJob.JobScheduleOption.Daily = new ScheduleDaily();
                    naviInfo.TempJob.JobScheduleOption.Daily.StartTime = startTime;
                    break;
                case JobScheduleType.Weekly:
                    naviInfo.TempJob.JobScheduleOption.Weekly = new ScheduleWeekly();
                    naviInfo.TempJob.JobScheduleOption.Weekly.StartTime = startTime;
                    naviInfo.TempJob.JobScheduleOption.Weekly.DayOfWeek = SelectedWeeklyType;

                    break;
                case JobScheduleType.Monthly:
                    naviInfo.TempJob.JobScheduleOption.Monthly = new ScheduleMonthly();
                    naviInfo.TempJob.JobScheduleOption.Monthly.StartTime = startTime;
                    // The day flag is checked first. If neither flag is set, the new monthly
                    // object gets only its start time.
                    if (IsUseDayInMonthly)
                    {
                        naviInfo.TempJob.JobScheduleOption.Monthly.MonthlyMode = BIUCore.Models.MonthlyMode.NthDayOfMonth;
                        naviInfo.TempJob.JobScheduleOption.Monthly.NthDayOfMonth = SelectDay;
                    }
                    else if (IsUseWeekDayInMonthly)
                    {
                        naviInfo.TempJob.JobScheduleOption.Monthly.MonthlyMode = BIUCore.Models.MonthlyMode.NthWeekOfMonth;
                        naviInfo.TempJob.JobScheduleOption.Monthly.NthWeekOfMonth = SelectedMonthlyType;
                        naviInfo.TempJob.JobScheduleOption.Monthly.DayOfWeek = SelectedWeeklyType;
                    }
                    break;
                case JobScheduleType.Manually:
                    break;
                case JobScheduleType.ContinuousProtection:
                    break;
            }
        }

        /// <summary>
        /// Commits the edits by copying the schedule, both paths, the sync option and the name from
        /// TempJob onto OriginalJob. The job is then added if new, or updated if it already exists.
        /// Only on success is it activated, if not already active. It is then either handed to
        /// SetTempAbortJob when another job is running, or force-started, with guide tracking sent
        /// from the callback passed to ForceStart.
        /// </summary>
        private void StartSync()
        {
            var naviInfo = this.ComplexParamObject[StringConstant.PARAM_KEY_BACKUP_JOBUTILITY] as SyncNaviInfo;
            naviInfo.OriginalJob.JobScheduleOption = naviInfo.TempJob.JobScheduleOption;
            naviInfo.OriginalJob.LeftPath = naviInfo.TempJob.LeftPath;
            naviInfo.OriginalJob.RightPath = naviInfo.TempJob.RightPath;
            naviInfo.OriginalJob.SyncOption = naviInfo.TempJob.SyncOption;
            naviInfo.OriginalJob.JobName = naviInfo.TempJob.JobName;

            var resut = false;
            if (naviInfo.IsCreateNew)
            {
                LogHelper.UILogger.DebugFormat("Add Sync Job:{0}", naviInfo.OriginalJob);
                var errorCode = DataManager.UIJobManagerInstance.AddSyncJob(naviInfo.OriginalJob);
                // Adding counts as success only when the returned code is SUCCESSFUL. Any other
                // code skips activation and starting without raising an error here.
                if (errorCode == BIUCore.Error.ErrorCode.SUCCESSFUL)
                {
                    resut = true;
                }
            }
            else
            {
                resut = DataManager.UIJobManagerInstance.UpdateJob(naviInfo.OriginalJob);
            }

            if (resut)
            {
                if (!naviInfo.OriginalJob.IsActived)
                {
                    DataManager.UIJobManagerInstance.ActiveJob(naviInfo.OriginalJob);
                }
                if (DataManager.UIJobManagerInstance.RunningJob != null)
                {
                    DataManager.UIJobManagerInstance.SetTempAbortJob(naviInfo.OriginalJob);
                    LogHelper.UILogger.DebugFormat("StartSync, has Running job, set this job as SetTempAbortJob, Job:{0}", naviInfo.OriginalJob);
                }
                else
                {
                    DataManager.UIJobManagerInstance.ForceStart(naviInfo.OriginalJob, () =>
                        {
                            var parameters = JobUtility.JobTypeToEllemexGuideRunOperation(naviInfo.OriginalJob.Type);
                            EllemexGuideHelper.SendEllemexGuideTracking(new EllemexGuideTracking(parameters.Item1, parameters.Item2, parameters.Item3, parameters.Item4, 0, 0, string.Empty, string.Empty));
                        });
                }
            }
        }

        #endregion

        #endregion

        #region IViewInfo
        /// <summary>
        /// These IViewInfo members describe the step: a fixed view name, plus a localized title and
        /// an icon that are loaded from resources on each read.
        /// </summary>
        public string ViewName
        {
            get { return "BackupSourcesView"; }
        }

        public string ViewDescripton
        {
            get { return ResourceProvider.LoadString("IDS_SELECT_SYNC_OPTIONS"); }
        }

        public System.Windows.Media.ImageSource Icon
        {
            get { return ResourceProvider.LoadImageSource("IMG_BACKUP_STEPSYNC"); }
        }
        
        /// <summary>
        /// Third context level reported for guide tracking. The SelectedScheduleType setter sets it
        /// back to 3 before each tracking call.
        /// </summary>
        private int contextOperationLevelThree = 3;

        public int ContextOperationLevelOne
        {
            get { return (int)OperationInOneWindow.SyncJob; }
        }

        public int ContextOperationLevelTwo
        {
            get { return (int)OperationInSyncJob.SyncSettings; }
        }

        public int ContextOperationLevelThree
        {
            get { return this.contextOperationLevelThree; }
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

        /// <summary>
        /// Reports the name of the current schedule type, so tracking sent from the setter carries
        /// the newly chosen type.
        /// </summary>
        public string ExtraMessage
        {
            get { return SelectedScheduleType.ToString(); }
        }

        public string ErrorMessage
        {
            get { return string.Empty; }
        }

        #endregion

        #region INavigationAware
        /// <summary>
        /// Returns true for every navigation context, which lets Prism reuse an existing instance
        /// of this view for any request.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Stores the navigation parameters, which the data methods read under the job-utility key,
        /// and the journal used by OnGoBack, then enables both navigation buttons. CanGoForward is
        /// recomputed whenever IsLicenseLimited is read afterwards.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            this.ComplexParamObject = navigationContext.GetNavigationParameters();
            this.navigationJournal = navigationContext.NavigationService.Journal;

            CanGoBack = true;
            CanGoForward = true;
        }
        #endregion
        #region Navigation State
        private bool canGoBack = true;
        public bool CanGoBack
        {
            get
            {
                return canGoBack;
            }
            set
            {
                canGoBack = value;
                RaisePropertyChanged("CanGoBack");
            }
        }

        private bool canGoForward = true;
        public bool CanGoForward
        {
            get
            {
                return canGoForward;
            }
            set
            {
                canGoForward = value;
                RaisePropertyChanged("CanGoForward");
            }
        }
        #endregion
        #region ICleanup
        /// <summary>
        /// Cleanup only sets this flag, so calls after the first, including the finalizer's, do
        /// nothing. The cloud handler is removed by Unloaded, not here.
        /// </summary>
        bool _alreadyDisposed;

        /// <summary>
        /// Suppresses finalization after cleaning up, so the finalizer runs only for instances on
        /// which Cleanup was never called.
        /// </summary>
        public void Cleanup()
        {
            Cleanup(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Cleanup(bool isCleanup)
        {
            if (this._alreadyDisposed)
            {
                return;
            }
            _alreadyDisposed = true;
        }


        ~SyncOptionViewModel()
        {
            this.Cleanup(false);
        }
        #endregion
    }
}
