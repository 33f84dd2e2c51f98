/*
 * Builds a fixed list of well-known Windows folders for display, resolving each path from the
 * running system on every read. Each entry becomes a RepositoryItemSpecialFolders that pairs a
 * resource string for its label with a FileInfo for its folder and a group number for its block.
 * The user, common and system blocks are added in that order, five entries each, so every read
 * returns 15 items. Nothing is stored, so the write, delete and count members do not touch any
 * storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace StartComp.Data.Repositories
{
    public sealed class RepositorySpecialFolders : Interfaces.IRepository
    {
        /// <summary>
        /// Same constant that each RepositoryItemSpecialFolders stamps on itself, so this
        /// repository and the items it returns carry the same GUID.
        /// </summary>
        private Guid repositoryGuid = Base.RepositoryInfo.GuidSpecialFolders;

        public Guid RepositoryGuid
        {
            get
            {
                return repositoryGuid;
            }
        }

        /// <summary>
        /// Creates new item objects on each call. Their constructor supplies no item GUID, so every
        /// item gets a fresh random ItemGuid, and the GUIDs from one call do not match those from
        /// the next. Items cannot be tracked across reads by ItemGuid.
        /// </summary>
        public Interfaces.IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            List<Interfaces.IRepositoryItem> items = new List<Interfaces.IRepositoryItem>();
            string tmpPath;

            // in ciò che segue, il parametro groupDescriptor ha i seguenti significati:
            // 0: file utenti corrente
            // 1: file utenti comuni
            // 2: file sistema

            // ************************************ ROOT: utente corrente ************************************

            // Desktop
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // FileInfo here wraps a folder path, and building it does not check the disk.
            // GetFolderPath returns an empty string for a folder the system does not define; such
            // an entry gets no link.
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfDesktop, 
                FolderLink(tmpPath), 0));

            // Documents
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfDocuments,
                FolderLink(tmpPath), 0));

            // Music
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfMusic,
                FolderLink(tmpPath), 0));

            // Pictures
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfPictures,
                FolderLink(tmpPath), 0));

            // Videos
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfVideos,
                FolderLink(tmpPath), 0));

            // ************************************ ROOT: utente comune ************************************

            // Desktop
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
            // The common block reuses the same label resources as the current-user block. Only the
            // group number 1 instead of 0 tells the common Desktop apart from the user's Desktop,
            // so a consumer must read GroupDescriptor to separate the two.
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfDesktop,
                FolderLink(tmpPath), 1));

            // Documents
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfDocuments,
                FolderLink(tmpPath), 1));

            // Music
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonMusic);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfMusic,
                FolderLink(tmpPath), 1));

            // Pictures
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonPictures);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfPictures,
                FolderLink(tmpPath), 1));

            // Videos
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonVideos);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfVideos,
                FolderLink(tmpPath), 1));

            // ************************************ ROOT: sistema ************************************

            // Programs
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            // The system block uses its own label resources. Every entry gets group number 2.
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfProgramFiles,
                FolderLink(tmpPath), 2));

            // ProgramsX86
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfProgramFilesX86,
                FolderLink(tmpPath), 2));

            // System
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfSystem,
                FolderLink(tmpPath), 2));

            // SystemX86
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.SystemX86);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfSystemX86,
                FolderLink(tmpPath), 2));

            // Windows
            tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            items.Add(new RepositoryItems.RepositoryItemSpecialFolders(Properties.Resources.sfWindows,
                FolderLink(tmpPath), 2));

            return items.ToArray();
        }

        /// <summary>
        /// Maps an empty path to a null link and any other path to a FileInfo. For example, ""
        /// gives null, and "C:\\Windows" gives a FileInfo whose FullName is that path. This relies
        /// on GetFolderPath returning an empty string rather than null, because Length is read
        /// before any other check.
        /// </summary>
        private static System.IO.FileInfo FolderLink(string folderPath)
        {
            return folderPath.Length == 0 ? null : new System.IO.FileInfo(folderPath);
        }

        /// <summary>
        /// Writes and deletes do nothing, because the list is rebuilt from the system on each read
        /// and no state is kept.
        /// </summary>
        public void WriteRepositoryItem(Interfaces.IRepositoryItem repositoryItem)
        { }

        public void DeleteRepositoryItem(Interfaces.IRepositoryItem repositoryItem)
        { }

        /// <summary>
        /// Returns 0 without resolving any folder, so it does not equal the 15 entries that
        /// ReadRepositoryItems returns.
        /// </summary>
        public int ReadRepositoryItemCount()
        {
            return 0;
        }
    }
}
