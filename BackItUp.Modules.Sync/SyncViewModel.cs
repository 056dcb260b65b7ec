using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows.Data;
using BackItUp.Common;
using BackItUp.Infrastructure.Models;

namespace BackItUp.Modules.Sync
{
    /// <summary>
    /// The sync job list: the sync jobs' rows of UIJobController, which keeps them in step with
    /// the job manager.
    /// </summary>
    [Export]
    public class SyncViewModel : ViewModelBase, IDisposable
    {
        private readonly ListCollectionView syncJobs;

        public SyncViewModel()
        {
            syncJobs = new ListCollectionView(UIJobController.Instance.UiJobs);
            syncJobs.Filter = item => item is UISyncJobItem;
        }

        public ICollectionView SyncJobs
        {
            get { return syncJobs; }
        }

        public void Dispose()
        {
            syncJobs.DetachFromSourceCollection();
        }
    }
}
