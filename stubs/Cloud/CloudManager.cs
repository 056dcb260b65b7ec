// Stand-in for the cloud-account (sign-in) service: no third-party account is signed in, so
// none is found.
using BIUCore.Models;

namespace BIUCore.Cloud
{
    public class CloudManager
    {
        private static readonly CloudManager instance = new CloudManager();

        public static CloudManager Instance
        {
            get { return instance; }
        }

        private CloudManager()
        {
        }

        public IMyCloud FindCloudByEmail(OnlineTarget onlineTarget, string email)
        {
            return null;
        }
    }
}
