/*
 * A special-folder entry: the base link plus a group number, tagged with the special-folders
 * repository GUID.
 */
using System.IO;

namespace StartComp.Data.RepositoryItems
{
    public sealed class RepositoryItemSpecialFolders : RepositoryItem
    {
        /// <summary>
        /// The default -1 is always overwritten by the constructor. RepositorySpecialFolders passes
        /// 0, 1 or 2.
        /// </summary>
        private int groupDescriptor = -1;

        public RepositoryItemSpecialFolders(string text, FileSystemInfo itemLink, int groupDescriptor) : 
            base(text, itemLink)
        {
            RepositoryGuid = Base.RepositoryInfo.GuidSpecialFolders;
            this.groupDescriptor = groupDescriptor;
        }

        public int GroupDescriptor
        {
            get
            {
                return groupDescriptor;
            }
            set
            {
                groupDescriptor = value;
            }
        }
    }
}
