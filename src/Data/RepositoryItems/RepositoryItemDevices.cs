/*
 * Describes one drive: the base link, plus its DriveType and free and total sizes kept as
 * ready-made strings. Construction tags the item with the devices repository GUID.
 */
using System.IO;

namespace StartComp.Data.RepositoryItems
{
    public sealed class RepositoryItemDevices : RepositoryItem
    {
        private DriveType driveType;
        /// <summary>
        /// Both sizes are stored exactly as given. Nothing parses them, so their format is whatever
        /// the caller produced.
        /// </summary>
        private string freeSpace = string.Empty;
        private string totalSize = string.Empty;

        public RepositoryItemDevices(string text, FileSystemInfo itemLink, DriveType driveType, string freeSpace, string totalSize) : 
            base(text, itemLink)
        {
            // Replaces the random repository GUID that the base constructor assigned.
            RepositoryGuid = Base.RepositoryInfo.GuidDevices;
            this.driveType = driveType;
            this.freeSpace = freeSpace;
            this.totalSize = totalSize;
        }

        public DriveType DriveType
        {
            get
            {
                return driveType;
            }
            set
            {
                driveType = value;
            }
        }

        public string FreeSpace
        {
            get
            {
                return freeSpace;
            }
            set
            {
                freeSpace = value;
            }
        }

        public string TotalSize
        {
            get
            {
                return totalSize;
            }
            set
            {
                totalSize = value;
            }
        }
    }
}
