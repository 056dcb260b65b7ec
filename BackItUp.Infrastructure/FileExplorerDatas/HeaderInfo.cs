/*
 * Holds the header part of a backup's JSON data; JsonHeader wraps it and exposes the source root.
 */
namespace BackItUp.Infrastructure.FileExplorerDatas
{
    public class HeaderInfo
    {
        public string Product;
        public int Major;
        public string Minor = string.Empty;
        public string SrcRoot;
        public string Guid;
        public string JobGuid;
        public string BackupGuid;
    }

    public class JsonHeader
    {
        public HeaderInfo Header;
        /// <summary>
        /// Never returns null: a missing header or a missing SrcRoot gives an empty string.
        /// </summary>
        public string RootPath
        {
            get
            {
                if (Header == null)
                    return string.Empty;
                else if (Header.SrcRoot == null)
                    return string.Empty;
                else
                    return Header.SrcRoot;
            }
        }
    }
}
