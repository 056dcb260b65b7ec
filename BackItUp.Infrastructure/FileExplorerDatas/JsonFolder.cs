using System.Collections.Generic;

namespace BackItUp.Infrastructure.FileExplorerDatas
{
    /// <summary>
    /// represents the json data for folder
    /// </summary>
    public class JsonFolder
    {
        /// <summary>
        /// the name of folder
        /// </summary>
        public string Name;

        /// <summary>
        /// items in this folder
        /// </summary>
        public IList<JsonFile> Items = new List<JsonFile>();

        /// <summary>
        /// description of this folder
        /// </summary>
        public override string ToString()
        {
            // Shows just the name, which is null when Name was never set; Items starts empty
            // rather than null.
            return Name;
        }
    }
}
