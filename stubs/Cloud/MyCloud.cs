// Stand-in for the cloud-account (sign-in) service, which is not rebuilt: the account is
// signed out, has no user and no subscription, and has no pro features (unpaid).
using BackItUp.OnlineService;

namespace BIUCore.Cloud
{
    public class MyCloud : IMyCloud
    {
        /// <summary>
        /// The account never signs in or out here, so nothing is ever told.
        /// </summary>
        public event CloudNotifyEventHandler Notify
        {
            add { }
            remove { }
        }

        public CloudStorageProvider CloudProvider
        {
            get { return CloudStorageProvider.Ellemex; }
        }

        public bool IsSignedIn
        {
            get { return false; }
        }

        public bool IsProFeatureEnable
        {
            get { return false; }
        }

        public CloudAccountUser User
        {
            get { return null; }
        }

        public CloudAccountUser CachedUser
        {
            get { return null; }
        }

        public CloudSubscription Subscription
        {
            get { return null; }
        }

        public CloudSubscription CachedSubscription
        {
            get { return null; }
        }

        public bool IsLogedIn()
        {
            return false;
        }

        public string GetEmail()
        {
            return string.Empty;
        }

        public string GetDisplayname()
        {
            return string.Empty;
        }

        public long GetUsedSpace()
        {
            return 0;
        }

        public long GetTotalSpace()
        {
            return 0;
        }
    }
}
