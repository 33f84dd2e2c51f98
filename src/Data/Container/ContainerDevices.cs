/*
 * Lists the machine's logical drives as ContainerItemDevices, built from the system on each
 * ReadContainerItems call with nothing stored. Writing and deleting do nothing, and the count is
 * always 0.
 */
using System;
using System.IO;
using System.Linq;
using StartComp.Data.ContainerItem;
using StartComp.Data.Interfaces;
using StartComp.Tools;

namespace StartComp.Data.Container
{
    public class ContainerDevices : IContainer
    {
        #region Fields (1) 

        private Guid containerGuid = Containers.GuidDevices;

        #endregion Fields 

        #region Properties (1) 

        public Guid ContainerGuid { get { return containerGuid; } }

        #endregion Properties 

        #region Methods (4) 

        // Public Methods (4) 

        public IContainerItem[] ReadContainerItems(Guid? containerGuid = null)
        {
            DriveInfo logicalDrive;
            string logicalDriveText, logicalDriveFreeSpace, logicalDriveTotalSize;
            string[] logicalDrives = Environment.GetLogicalDrives();
            // The array has one slot per drive root, and the loop fills every slot, including
            // drives that are not ready.
            IContainerItem[] items = new ContainerItemDevices[logicalDrives.Count()];

            for (int i = 0; i < logicalDrives.Count(); i++)
            {
                logicalDrive = new DriveInfo(logicalDrives[i]);

                // A drive that is not ready, such as an empty optical drive, skips the label and
                // size queries.
                if (logicalDrive != null && logicalDrive.IsReady)
                {
                    // Example: volume label "Data" on root "D:\" gives "Data (D:\)"; a blank label
                    // gives "Local Drive (D:\)".
                    logicalDriveText = string.Format("{0} ({1})", (string.IsNullOrEmpty(logicalDrive.VolumeLabel) ? "Local Drive" : logicalDrive.VolumeLabel), logicalDrive.RootDirectory);
                    logicalDriveFreeSpace = SizeString.GetSizeString(logicalDrive.TotalFreeSpace);
                    logicalDriveTotalSize = SizeString.GetSizeString(logicalDrive.TotalSize);
                }
                else
                {
                    logicalDriveText = string.Format("{0} ({1})", "Local Drive", logicalDrive.RootDirectory);
                    // Drives that are not ready show "0 Bytes" for both free space and total size
                    // instead of computed sizes.
                    logicalDriveFreeSpace = "0 Bytes";
                    logicalDriveTotalSize = "0 Bytes";
                }

                // The drive's root directory path becomes the item link, wrapped in a FileInfo.
                items[i] = new ContainerItemDevices(logicalDriveText, new FileInfo(logicalDrive.RootDirectory.FullName), logicalDrive.DriveType, logicalDriveFreeSpace, logicalDriveTotalSize);
            }

            return items;
        }

        public void WriteContainerItem(IContainerItem containerItem)
        {

        }

        public void DeleteContainerItem(IContainerItem containerItem)
        {

        }

        public int ReadContainerItemCount()
        {
            return 0;
        }

        #endregion Methods 
    }
}
