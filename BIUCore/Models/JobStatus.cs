using System;
using System.ComponentModel;

namespace BIUCore.Models
{
    /// <summary>
    /// The live status of a job. The job manager sets it while the job runs; each change raises
    /// PropertyChanged on the thread that runs the job.
    /// </summary>
    public class JobStatus : INotifyPropertyChanged
    {
        private JobState runningState = JobState.JobState_Idle;
        private UIJobState uiState = UIJobState.UI_JOB_STATE_IDLE;
        private int totalCount;
        private int finishedCount;
        private int progress;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<JobStatusChangedEventArgs> JobStartEventHandler;

        public event EventHandler<JobStatusChangedEventArgs> JobEndEventHandler;

        public JobState RunningState
        {
            get { return runningState; }
            internal set { runningState = value; OnPropertyChanged("RunningState"); }
        }

        public UIJobState UIState
        {
            get { return uiState; }
            internal set { uiState = value; OnPropertyChanged("UIState"); }
        }

        public int TotalCount
        {
            get { return totalCount; }
            internal set { totalCount = value; OnPropertyChanged("TotalCount"); }
        }

        public int FinishedCount
        {
            get { return finishedCount; }
            internal set { finishedCount = value; OnPropertyChanged("FinishedCount"); }
        }

        /// <summary>
        /// Percent done, 0 to 100.
        /// </summary>
        public int Progress
        {
            get { return progress; }
            internal set { progress = value; OnPropertyChanged("Progress"); }
        }

        /// <summary>
        /// Step, phase and phase progress of a backup to an optical disc.
        /// </summary>
        public ODDBackupStep ODDBackupStep { get; internal set; }

        public string BurningPhase { get; internal set; }

        public int BurningPhaseProgress { get; internal set; }

        /// <summary>
        /// Asks the rows to show the state again, e.g. when the date changed and "today" moved.
        /// </summary>
        public void RefreshState()
        {
            OnPropertyChanged("UIState");
        }

        internal void RaiseJobStart()
        {
            Raise(JobStartEventHandler);
        }

        internal void RaiseJobEnd()
        {
            Raise(JobEndEventHandler);
        }

        private void Raise(EventHandler<JobStatusChangedEventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, new JobStatusChangedEventArgs());
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class JobStatusChangedEventArgs : EventArgs
    {
    }
}
