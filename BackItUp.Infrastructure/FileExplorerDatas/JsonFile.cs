using System;
using System.IO;

namespace BackItUp.Infrastructure.FileExplorerDatas
{
    /// <summary>
    /// represents the json data for file
    /// </summary>
    public class JsonFile
    {
        /// <summary>
        /// the name of this file
        /// </summary>
        public string Name;

        /// <summary>
        /// create date-time of this file
        /// </summary>
        public DateTime Create;

        /// <summary>
        /// last a-time of this file
        /// </summary>
        public DateTime LastA;

        /// <summary>
        /// last w-time of this file
        /// </summary>
        public DateTime LastW;

        /// <summary>
        /// size of this file
        /// </summary>
        public long Size;

        /// <summary>
        /// the attributes of this file
        /// 0x10: FILE_ATTRIBUTE_DIRECTORY
        /// </summary>
        public int Attr;

        /// <summary>
        /// this file item is folder or not
        /// </summary>
        public bool IsFolder
        {
            // Worked out from Attr on every read, so it follows later changes to Attr.
            get
            {
                return CheckIsFolder(Attr);
            }
        }

        /// <summary>
        /// check this item is folder or not by attribute
        /// </summary>
        public static bool CheckIsFolder(int attr)
        {
            // Only the directory bit (0x10) counts and other bits are ignored. For example, 0x11
            // is a folder and 0x20 is not.
            return (attr & (int)FileAttributes.Directory) == (int)FileAttributes.Directory;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
