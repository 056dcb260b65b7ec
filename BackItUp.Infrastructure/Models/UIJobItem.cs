/*
 * Keeps a job list row in step with its core job: status property changes refresh progress,
 * process text, the running flag and the warning flag, and the shared date event asks the job
 * status to refresh its state. Each time the menu open state is set, the running flag decides
 * whether the first entry is Run Now or Cancel and whether Edit and Delete are enabled. Run and
 * Cancel hand the work to the core job manager, then close the menu from a pool thread after a
 * short pause. Subclasses change icons, entries, process text, edit and delete through virtual
 * hooks, which the base constructor already calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Commands;
using BIUCore.Models;
using BIUCore.Extension;
using Microsoft.Practices.Prism.Events;
using CommonServiceLocator;
using BackItUp.Infrastructure.CommonUtility;
using System.ComponentModel.Composition;
using Utilities.Extensions;
using BackItUp.Infrastructure.Extensions;
using BackItUp.Infrastructure.EllemexAPIWrapper;
using BIUCore.Event;
using Utilities.Common;
using System.Windows.Media;
using BackItUp.Infrastructure.Events;

namespace BackItUp.Infrastructure.Models
{
    /// <summary>
    /// Base view model for one row of the job list. It wraps a core Job, mirrors its status into
    /// bindable progress, status text and warning flag, and builds the Run Now, Edit and Delete
    /// menu. The constructor hooks the job status and the shared date event. Dispose(bool) detaches
    /// the property-changed, start, end and date handlers.
    /// </summary>
    [Export]
    public class UIJobItem : NotificationObject, IDisposable
    {
        /// <summary>
        /// Matches the name of the CreationDate property.
        /// </summary>
        public const string SORT_KEY = "CreationDate";

        protected string id = string.Empty;
        /// <summary>
        /// Default icon size is 32 by 32; the Amazon S3 online row widens it to 48.
        /// </summary>
        protected double iconWidth = 32;
        protected double iconHeight = 32;
        protected string name = string.Empty;
        protected string processInfo = string.Empty;
        protected DateTime creationDate = DateTime.MinValue;
        /// <summary>
        /// Filled by InitCommands; the menu code finds entries by their Type, so only the first
        /// entry of each type is ever updated.
        /// </summary>
        protected IList<ActionCommandInfo> commands = new List<ActionCommandInfo>();

        protected Job innerJobUtility;
        public Job InnerJobUtility
        {
            get { return innerJobUtility; }
        }

        /// <summary>
        /// Read from the wrapped job on every access, not cached in the id field.
        /// </summary>
        public string ID
        {
            get { return InnerJobUtility.JobID; }
        }

        protected ImageSource icon;
        public ImageSource Icon
        {
            get
            {
                return icon;
            }
            protected set
            {
                icon = value;
                RaisePropertyChanged("Icon");
            }
        }        

        public double IconWidth
        {
            get 
            {
                return iconWidth;
            }
            set
            {
                iconWidth = value;
                RaisePropertyChanged("IconWidth");
            }
        }

        public double IconHeight
        {
            get
            {
                return iconHeight;
            }
            set
            {
                iconHeight = value;
                RaisePropertyChanged("IconHeight");
            }
        }

        public virtual string Name
        {
            get
            {
                return InnerJobUtility.JobName;
            }
        }

        public string ProcessInfo
        {
            get { return processInfo; }
            protected set
            {
                processInfo = value;
                RaisePropertyChanged("ProcessInfo");
            }
        }

        protected int progress;
        public int Progress
        {
            get { return progress; }
            protected set
            {
                progress = value;
                RaisePropertyChanged("Progress");
            }
        }

        /// <summary>
        /// Read straight from the job's CreatedTime on every access.
        /// </summary>
        public virtual DateTime CreationDate
        {
            get
            {
                return InnerJobUtility.CreatedTime;
            }
        }

        protected bool isNotificationExist;
        public bool IsNotificationExist
        {
            get 
            {
                return isNotificationExist;
            }
            protected set
            {
                isNotificationExist = value;
                RaisePropertyChanged("IsNotificationExist");
            }
        }

        protected bool isInProgress;
        public virtual bool IsInProgress
        {
            get
            {
                return isInProgress;
            }
            protected set
            {
                isInProgress = value;
                RaisePropertyChanged("IsInProgress");               
            }
        }

        protected bool isSelected;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public IList<ActionCommandInfo> Commands
        {
            get { return commands; }
            protected set
            {
                commands = value;
                RaisePropertyChanged("Commands");
            }
        }

        protected bool isOpenMenu;
        public virtual bool IsOpenMenu
        {
            get
            {
                return isOpenMenu;
            }

            // The entries are synced with IsInProgress on every set, whether the menu opens or
            // closes. For example, while the job runs the first entry gets CancelCommand and the
            // IDS_CANCEL text, and Edit and Delete are disabled; when idle it gets RunCommand with
            // the Run Now text and both are enabled.
            set
            {
                ActionCommandInfo actionCommandInfo = Commands.FirstOrDefault((f) =>
                {
                    return f.Type == ActionCommandType.ActionCommand;
                });

                // A menu without an entry of this type is left as it is.
                if (null != actionCommandInfo)
                {
                    if (IsInProgress)
                    {
                        actionCommandInfo.Command = CancelCommand;
                        actionCommandInfo.Name = ResourceProvider.LoadString("IDS_CANCEL");
                    }
                    else
                    {
                        actionCommandInfo.Command = RunCommand;
                        actionCommandInfo.Name = ResourceProvider.LoadString("IDS_JOBSMENU_RUNNOW");
                    }
                }

                ActionCommandInfo editCommandInfo = Commands.FirstOrDefault((f) =>
                {
                    return f.Type == ActionCommandType.EditCommand;
                });

                if (null != editCommandInfo)
                {
                    if (IsInProgress)
                    {
                        editCommandInfo.IsEnabled = false;
                    }
                    else
                    {
                        editCommandInfo.IsEnabled = true;
                    }
                }

                ActionCommandInfo deleteCommandInfo = Commands.FirstOrDefault((f) =>
                {
                    return f.Type == ActionCommandType.DeleteCommand;
                });

                if (null != deleteCommandInfo)
                {
                    if (IsInProgress)
                    {
                        deleteCommandInfo.IsEnabled = false;
                    }
                    else
                    {
                        deleteCommandInfo.IsEnabled = true;
                    }
                }

                // Stored only after the entries are updated, so a bound menu opens already showing
                // the current entries.
                isOpenMenu = value;
                RaisePropertyChanged("IsOpenMenu");

                NLogger.LogHelper.UILogger.DebugFormat("IsOpenMenu {0}", this.isOpenMenu.ToString());
            }
        }

        public ICommand OpenMenuCommand { get; protected set; }

        public ICommand RunCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand EditCommand { get; private set; }

        public ICommand DeleteCommand { get; private set; }

        private IEventAggregator eventAggregator;

        /// <summary>
        /// The job is stored first because InitCommands and the state getters all read it.
        /// InitCommands runs before any state is read, so a derived override has its entries in
        /// place. The service locator must be set up before any row is built.
        /// </summary>
        public UIJobItem(Job job)
        {            
            innerJobUtility = job;

            InitCommands();

            IsNotificationExist = GetIsNotificationIconExist();

            Progress = GetProgress();

            this.IsInProgress = GetIsInProgress();

            eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            if (null != InnerJobUtility)
            {
                InnerJobUtility.JobStatus.PropertyChanged += JobStatus_PropertyChanged;
            }

            InnerJobUtility.JobStatus.JobStartEventHandler += JobStatus_JobStartEventHandler;
            InnerJobUtility.JobStatus.JobEndEventHandler += JobStatus_JobEndEventHandler;

            // Paired with removeEventHandler in Dispose(true); a row that is never disposed stays
            // registered with the shared instance.
            DateEvent.SharedInstance.addEventHandler(this.DateEventHandler);
        }

        /// <summary>
        /// Virtual and called from the base constructor, before any derived constructor body runs.
        /// Appends Run Now, Edit and Delete in that order; an override can add entries before or
        /// after calling this, as the online row does.
        /// </summary>
        protected virtual void InitCommands()
        {
            OpenMenuCommand = new DelegateCommand(this.OnOpenMenu, this.CanExcute);

            RunCommand = new DelegateCommand(this.OnRun);

            CancelCommand = new DelegateCommand(this.OnCancel);

            EditCommand = new DelegateCommand(this.OnEdit);

            DeleteCommand = new DelegateCommand(this.OnDelete);

            Commands.Add(new ActionCommandInfo() { Type = ActionCommandType.ActionCommand, Name = ResourceProvider.LoadString("IDS_JOBSMENU_RUNNOW"), Command = RunCommand});
            Commands.Add(new ActionCommandInfo() { Type = ActionCommandType.EditCommand, Name = ResourceProvider.LoadString("IDS_EDIT"), Command = EditCommand});
            Commands.Add(new ActionCommandInfo() { Type = ActionCommandType.DeleteCommand, Name = ResourceProvider.LoadString("IDS_DELETE_STR"), Command = DeleteCommand});
        }

        /// <summary>
        /// With no entries it writes the field directly, skipping the setter, so no refresh or
        /// change notification happens. Otherwise the setter refreshes the entries and raises the
        /// change.
        /// </summary>
        protected void OnOpenMenu()
        {
            if (this.Commands.Count == 0)
            {
                this.isOpenMenu = false;

                return;
            }

            this.IsOpenMenu = true;
        }

        /// <summary>
        /// Called when the job starts: clears the warning flag and process text and sets progress
        /// to 0 before new status arrives.
        /// </summary>
        protected void ResetProgressProperties()
        {
            IsNotificationExist = false;
            ProcessInfo = string.Empty;
            Progress = 0;
        }

        /// <summary>
        /// Returns true when the job carries an error code other than SUCCESS, or its UI state is
        /// NET_CONTEXT_LOST or BROKEN_FILE_EXIST; otherwise false.
        /// </summary>
        protected virtual bool GetIsNotificationIconExist()
        {
            if (null != InnerJobUtility && null != InnerJobUtility.Error
                && InnerJobUtility.Error.ErrorCode != BIUCore.Error.ErrorCode.SUCCESS)
            {
                return true;
            }

            if (InnerJobUtility.JobStatus.UIState == UIJobState.NET_CONTEXT_LOST || InnerJobUtility.JobStatus.UIState == UIJobState.BROKEN_FILE_EXIST)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A missing job counts as not running; otherwise JobExtension.GetIsJobRealRunning decides.
        /// </summary>
        protected bool GetIsInProgress()
        {
            if (null == InnerJobUtility)
            {
                return false;
            }

            if (JobExtension.GetIsJobRealRunning(InnerJobUtility))
            {
                return true;
            }

            return false;
        }

        protected int GetProgress()
        {
            if (null == InnerJobUtility)
            {
                return 0;
            }

            return InnerJobUtility.JobStatus.Progress;
        }

        /// <summary>
        /// The base row shows no process text; the sync row overrides this.
        /// </summary>
        protected virtual string GetProcessInfo()
        {
            return string.Empty;
        }        

        protected bool CanExcute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Always true; this parameterless overload is the can-execute check for OpenMenuCommand.
        /// </summary>
        protected bool CanExcute()
        {
            return true;
        }

        protected void JobStatus_JobStartEventHandler(object sender, JobStatusChangedEventArgs e)
        {
            ResetProgressProperties();
        }

        protected void JobStatus_JobEndEventHandler(object sender, JobStatusChangedEventArgs e)
        {
        }

        private void DateEventHandler(object sender, EventArgs e)
        {
            NLogger.LogHelper.UILogger.DebugFormat("DateEventHandler");
            // Other event args types are ignored; only a DateEventArgs triggers RefreshState on
            // the job status.
            if (e is DateEventArgs)
            {
                if (null != InnerJobUtility)
                {
                    InnerJobUtility.JobStatus.RefreshState();
                }
            }
        }

        /// <summary>
        /// UIState changes always recompute the running and warning flags. Progress and process
        /// text, for UIState and every counter, size, time or progress change, are copied only
        /// while TotalCount is above 0. For example, with TotalCount 0 a status Progress of 40
        /// leaves the row's Progress at its last value. Other property names are ignored.
        /// </summary>
        protected virtual void JobStatus_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "UIState":
                    if (InnerJobUtility.JobStatus.TotalCount > 0)
                    {
                        Progress = GetProgress();
                        ProcessInfo = GetProcessInfo();
                    }

                    IsInProgress = GetIsInProgress();

                    IsNotificationExist = GetIsNotificationIconExist();

                    break;

                case "TotalCount":
                case "FinishedCount":
                case "TotalSize":                
                case "RemainingSize":
                case "RemainingTime":
                case "Progress":
                    if (InnerJobUtility.JobStatus.TotalCount > 0)
                    {
                        Progress = GetProgress();
                        ProcessInfo = GetProcessInfo();
                    }
                    break;
                default:
                    break;                
            }
        }

        /// <summary>
        /// Starts the job through JobUtility, then, without blocking this handler, closes the menu
        /// 200 ms later and publishes UIJobActionEvent with this row.
        /// </summary>
        protected virtual void OnRun()
        {
            if (null != InnerJobUtility)
            {
                JobUtility.StartOneJobCommand(InnerJobUtility);
            }

            Action action = () =>
                {
                    System.Threading.Thread.Sleep(200);
                    this.IsOpenMenu = false;
                    if (null != eventAggregator)
                    {
                        eventAggregator.GetEvent<UIJobActionEvent>().Publish(new UIJobActionEventArgs(this));
                    }
                };

            // BeginInvoke runs the delegate on a thread-pool thread; the callback's EndInvoke
            // completes the asynchronous call.
            action.BeginInvoke((ar) => { action.EndInvoke(ar); }, action);
        }

        protected virtual void OnCancel()
        {
            if (null != InnerJobUtility)
            {
                // Maps the job type to the four numbers of a tracking record; the record is built
                // now and sent from the callback passed to ForceStop.
                Tuple<int, int, int, int> operationTuple = JobUtility.JobTypeToEllemexGuideCancelOperation(InnerJobUtility.Type);
                EllemexGuideTracking tracking = new EllemexGuideTracking(operationTuple.Item1, operationTuple.Item2, operationTuple.Item3, operationTuple.Item4);
                BIUCore.DataManager.UIJobManagerInstance.ForceStop(InnerJobUtility, () =>
                {
                    EllemexGuideHelper.SendEllemexGuideTracking(tracking);
                });
            }

            // Closes the menu the same way as OnRun but publishes no event.
            Action action = () =>
            {
                System.Threading.Thread.Sleep(200);
                this.IsOpenMenu = false;
            };

            action.BeginInvoke((ar) => { action.EndInvoke(ar); }, action);
            
        }

        /// <summary>
        /// Does nothing in the base row; the sync row overrides it.
        /// </summary>
        protected virtual void OnEdit()
        {

        }

        protected virtual void OnDelete()
        {
        }

        /// <summary>
        /// Sends a fixed delete tracking record; the derived OnDelete methods call this before
        /// their confirm dialog, so it is sent even when the user cancels.
        /// </summary>
        protected void SendEllemexGuideTrackingForDelete()
        {
            EllemexGuideHelper.SendEllemexGuideTracking(new EllemexGuideTracking(2, 7, 0, 0));
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the handlers are already detached.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected so overrides of Dispose(bool) can check it first; only the base Dispose(bool)
        /// sets it.
        /// </summary>
        protected bool _alreadyDisposed = false; 

        /// <summary>
        /// Repeated calls return at once. From the finalizer (isDisposing false) no handlers are
        /// detached; only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (_alreadyDisposed)
            {
                return;
            }

            if (isDisposing)
            {
                InnerJobUtility.JobStatus.PropertyChanged -= this.JobStatus_PropertyChanged;
                InnerJobUtility.JobStatus.JobStartEventHandler -= this.JobStatus_JobStartEventHandler;
                InnerJobUtility.JobStatus.JobEndEventHandler -= this.JobStatus_JobEndEventHandler;

                DateEvent.SharedInstance.removeEventHandler(this.DateEventHandler);
            }

            _alreadyDisposed = true;
        }        

        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalization.
        /// </summary>
        ~UIJobItem()
        {
            Dispose(false);
        }
    }
}
