using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BIUCore;
using BIUCore.Models;
using BackItUp.NLogger;

namespace BackItUp.Infrastructure.Models
{
    /// <summary>
    /// The rows of all jobs of the job manager, kept in step with it on the UI thread as jobs are
    /// added, updated and deleted.
    /// </summary>
    public class UIJobController
    {
        private static readonly Lazy<UIJobController> instance = new Lazy<UIJobController>(() => new UIJobController());

        public static UIJobController Instance
        {
            get { return instance.Value; }
        }

        public ObservableCollection<UIJobItem> UiJobs { get; private set; }

        private UIJobController()
        {
            UIJobManager jobManager = DataManager.UIJobManagerInstance;
            UiJobs = new ObservableCollection<UIJobItem>();
            foreach (Job job in jobManager.BackupJobList.Cast<Job>().Concat(jobManager.SyncJobList).Concat(jobManager.MobileBackupJobList))
            {
                AddRow(job, UiJobs.Count);
            }
            jobManager.JobListChanged += OnJobListChanged;
        }

        private void OnJobListChanged(object sender, JobListChangedEventArgs e)
        {
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new EventHandler<JobListChangedEventArgs>(OnJobListChanged), sender, e);
                return;
            }

            UIJobItem row = UiJobs.FirstOrDefault(item => item.InnerJobUtility == e.Job);
            int index = row == null ? UiJobs.Count : UiJobs.IndexOf(row);
            if (row != null)
            {
                UiJobs.Remove(row);
                row.Dispose();
            }
            if (e.Change != JobListChange.Removed)
            {
                AddRow(e.Job, index);
            }
        }

        /// <summary>
        /// A job that gets no row (an unknown type, or an online job whose account is not found)
        /// is left out and logged.
        /// </summary>
        private void AddRow(Job job, int index)
        {
            try
            {
                UIJobItem row = UIJobFactory.CreateUIJobItem(job);
                if (row != null)
                {
                    UiJobs.Insert(index, row);
                }
            }
            catch (Exception ex)
            {
                LogHelper.UILogger.Error("UIJobController: no row for " + job, ex);
            }
        }
    }
}
