/*
 * Builds a fixed list of well-known system folders each time it is read, nothing stored. Each
 * entry gets a display name, the folder path from Environment.GetFolderPath and a group number: 0
 * for the current user's folders, 1 for the folders shared by all users, 2 for system folders.
 * Writing and deleting do nothing, and the count is always 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using StartComp.Data.ContainerItem;
using StartComp.Data.Interfaces;

namespace StartComp.Data.Container
{
    public class ContainerSpecialFolders : IContainer
    {
        #region Fields (1) 

        private Guid containerGuid = Containers.GuidSpecialFolders;

        #endregion Fields 

        #region Properties (1) 

        public Guid ContainerGuid { get { return containerGuid; } }

        #endregion Properties 

        #region Methods (4) 

        // Public Methods (4) 

        public IContainerItem[] ReadContainerItems(Guid? containerGuid = null)
        {
            List<IContainerItem> items = new List<IContainerItem>();
            string folderPath;

            // GetFolderPath returns an empty string for a folder not present on the system, such
            // as the x86 folders on a 32-bit system; the entry is still added, without a link.
            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // Group 0: the current user's Desktop, Documents, Music, Pictures and Videos.
            items.Add(new ContainerItemSpecialFolders("Desktop", FolderLink(folderPath), 0));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            items.Add(new ContainerItemSpecialFolders("Documents", FolderLink(folderPath), 0));            

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            items.Add(new ContainerItemSpecialFolders("Music", FolderLink(folderPath), 0));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            items.Add(new ContainerItemSpecialFolders("Pictures", FolderLink(folderPath), 0));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            items.Add(new ContainerItemSpecialFolders("Videos", FolderLink(folderPath), 0));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
            // The all-users folders repeat the same display names as group 0, so only the group
            // number 1 tells them apart.
            items.Add(new ContainerItemSpecialFolders("Desktop", FolderLink(folderPath), 1));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            items.Add(new ContainerItemSpecialFolders("Documents", FolderLink(folderPath), 1));
       
            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonMusic);
            items.Add(new ContainerItemSpecialFolders("Music", FolderLink(folderPath), 1));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonPictures);
            items.Add(new ContainerItemSpecialFolders("Pictures", FolderLink(folderPath), 1));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonVideos);
            items.Add(new ContainerItemSpecialFolders("Videos", FolderLink(folderPath), 1));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            // Group 2: program and system folders, including the x86 variants that may have no
            // path.
            items.Add(new ContainerItemSpecialFolders("Program Files", FolderLink(folderPath), 2));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            items.Add(new ContainerItemSpecialFolders("Program Files (x86)", FolderLink(folderPath), 2));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
            items.Add(new ContainerItemSpecialFolders("System", FolderLink(folderPath), 2));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.SystemX86);
            items.Add(new ContainerItemSpecialFolders("System (x86)", FolderLink(folderPath), 2));

            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            items.Add(new ContainerItemSpecialFolders("Windows", FolderLink(folderPath), 2));

            // The result always has 15 entries in this fixed order, 5 per group.
            return items.ToArray();
        }

        /// <summary>
        /// Wraps a folder path in a FileInfo to fit the item's FileSystemInfo link; an empty path
        /// gives null, so the entry has no link.
        /// </summary>
        private static FileInfo FolderLink(string folderPath)
        {
            return folderPath.Length == 0 ? null : new FileInfo(folderPath);
        }

        /// <summary>
        /// Special folders come from the system, so there is nothing to write or delete.
        /// </summary>
        public void WriteContainerItem(IContainerItem containerItem)
        {

        }

        public void DeleteContainerItem(IContainerItem containerItem)
        {

        }

        public int ReadContainerItemCount()
        {
            // Returns 0 even though ReadContainerItems always returns 15 entries.
            return 0;
        }

        #endregion Methods 
    }
}
