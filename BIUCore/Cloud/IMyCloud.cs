using System;
using BackItUp.OnlineService;

namespace BIUCore.Cloud
{
    public enum CloudOperationType
    {
        Login,
        Logout,
        RevokeToken
    }

    public class CloudNotifyEventArgs : EventArgs
    {
        public CloudNotifyEventArgs(CloudOperationType optType)
        {
            OptType = optType;
        }

        public CloudOperationType OptType { get; private set; }
    }

    public delegate void CloudNotifyEventHandler(object sender, CloudNotifyEventArgs e);

    /// <summary>
    /// The user of a cloud account.
    /// </summary>
    public class CloudAccountUser
    {
        public string Email { get; set; }

        public string Firstname { get; set; }

        public string Lastname { get; set; }
    }

    /// <summary>
    /// The space of a cloud account's subscription, in bytes.
    /// </summary>
    public class CloudSubscription
    {
        public long? UsedSpace { get; set; }

        public long? TotalSpace { get; set; }
    }

    /// <summary>
    /// A cloud storage account. User and Subscription are the live values, the Cached ones the
    /// last known; Notify tells of sign-in changes.
    /// </summary>
    public interface IMyCloud
    {
        event CloudNotifyEventHandler Notify;

        CloudStorageProvider CloudProvider { get; }

        bool IsSignedIn { get; }

        bool IsProFeatureEnable { get; }

        CloudAccountUser User { get; }

        CloudAccountUser CachedUser { get; }

        CloudSubscription Subscription { get; }

        CloudSubscription CachedSubscription { get; }

        bool IsLogedIn();

        string GetEmail();

        string GetDisplayname();

        long GetUsedSpace();

        long GetTotalSpace();
    }

    public static class CloudExtension
    {
        public static string GetEmail(this IMyCloud cloud)
        {
            return cloud.GetEmail();
        }
    }
}
