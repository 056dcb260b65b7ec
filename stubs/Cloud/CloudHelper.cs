// Stand-in for the cloud-account (sign-in) service: its web pages and the local folder that
// the cloud client keeps in step with the account.
using System.IO;
using Utilities.Common;

namespace BIUCore.Cloud
{
    public static class CloudHelper
    {
        public enum ShortenerUrlKeyword
        {
            IDs_CLOUD_STORAGE
        }

        /// <summary>
        /// The cloud client's local folder.
        /// </summary>
        public static string GetRootPath()
        {
            return Path.Combine(FolderDefine.UserDataFolder, "Cloud");
        }

        /// <summary>
        /// The web page of the keyword. No sign-in session exists here, so the page is the same
        /// whether the owner is signed in or not.
        /// </summary>
        public static string GetShortenerUrl(ShortenerUrlKeyword keyword, bool isOwnerSignedIn, bool isShortened)
        {
            return "https://cloud.backitup.example/storage";
        }
    }
}
