/*
 * Item for one logical drive: the base item's name and link plus the drive type and free and total
 * size as ready-to-show strings. Its ContainerGuid is always the devices group Guid, set after the
 * base constructor has given it a random one.
 */
using System.IO;

namespace StartComp.Data.ContainerItem
{
    public class ContainerItemDevices : ContainerItem
    {
        #region Fields (3) 

        private DriveType driveType;
        private string freeSpace = string.Empty;
        private string totalSize = string.Empty;

        #endregion Fields 

        #region Constructors (1) 

        public ContainerItemDevices(string text, FileSystemInfo itemLink, DriveType driveType, string freeSpace, string totalSize)
            : base(text, itemLink)
        {
            // Overrides the random ContainerGuid set by the base class, so every drive item
            // reports the devices group.
            this.containerGuid = Container.Containers.GuidDevices;
            this.driveType = driveType;
            this.freeSpace = freeSpace;
            this.totalSize = totalSize;
        }

        #endregion Constructors 

        #region Properties (3) 

        public DriveType DriveType { get { return driveType; } set { driveType = value; } }

        /// <summary>
        /// Sizes are kept as already formatted text, such as "0 Bytes" for a drive that is not
        /// ready, not as numbers.
        /// </summary>
        public string FreeSpace { get { return freeSpace; } set { freeSpace = value; } }

        public string TotalSize { get { return totalSize; } set { totalSize = value; } }

        #endregion Properties 
    }
}
