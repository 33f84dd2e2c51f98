/*
 * Lists the machine's logical drives as items for display and stores nothing. Write and delete do
 * nothing, and the count is always 0. For a ready drive, the text is its volume label (or "Local
 * Drive" when the label is empty) followed by its root, with free and total sizes formatted by
 * SizeString. A drive that is not ready gets "Local Drive" and "0 Bytes" for both sizes.
 */
using System;
using System.Linq;
using System.ServiceModel.Syndication;
using System.IO;

using StartComp.Tools;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Data.RepositoryItems;

namespace StartComp.Data.Repositories
{
    public sealed class RepositoryDevices : IRepository
    {
        private Guid repositoryGuid = RepositoryInfo.GuidDevices;

        #region IRepository Members

        public Guid RepositoryGuid
        {
            get { return this.repositoryGuid; }
        }

        public IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            DriveInfo dInfo;
            string[] drives = System.Environment.GetLogicalDrives();
            string dText;
            string dFreeS;
            string dTotalS;
            // One slot per drive, filled in the order GetLogicalDrives returns them, so every slot
            // gets an item.
            IRepositoryItem[] rItems = new RepositoryItemDevices[drives.Count()];

            for (int i = 0; i < drives.Count(); i++)
            {
                dInfo = new DriveInfo(drives[i]);
                // For a drive that is not ready, reading VolumeLabel or the sizes throws
                // IOException, so those drives take the fallback branch.
                if (dInfo != null && dInfo.IsReady)
                {
                    // For example, an empty label with root C:\ gives "Local Drive (C:\)".
                    dText = String.Format("{0} ({1})", (String.IsNullOrEmpty(dInfo.VolumeLabel) ? "Local Drive" : dInfo.VolumeLabel), dInfo.RootDirectory);
                    dFreeS = SizeString.GetSizeString(dInfo.TotalFreeSpace);
                    dTotalS = SizeString.GetSizeString(dInfo.TotalSize);
                }
                else
                {
                    dText = String.Format("{0} ({1})", "Local Drive", dInfo.RootDirectory);
                    dFreeS = "0 Bytes";
                    dTotalS = "0 Bytes";
                }
                // The drive's root directory is passed as a FileInfo.
                rItems[i] = new RepositoryItemDevices(dText, new FileInfo(dInfo.RootDirectory.FullName), dInfo.DriveType, dFreeS, dTotalS);
            }
            return rItems;
        }

        public void WriteRepositoryItem(IRepositoryItem repositoryItem)
        {
        }

        public void DeleteRepositoryItem(IRepositoryItem repositoryItem)
        {
        }

        public int ReadRepositoryItemCount()
        {
            // Returns 0 however many drives exist, because nothing is stored for this repository.
            return 0;
        }

        #endregion

    }
}
