/*
 * Stores the items of one user-defined repository in HKEY_CURRENT_USER, under the Custom group
 * key. Each item is a subkey named by the item's Guid and holds name, link and isFavorite values.
 * The repository Guid passed to the constructor selects which subkey is used. Reading builds items
 * from the stored subkeys and deletes any item whose file is gone. Writing creates or overwrites
 * one item's values. IsVisible and ImageLink exist only in memory and are not written to the
 * registry here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using StartComp.Tools;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Data.RepositoryItems;

namespace StartComp.Data.Repositories
{
    public sealed class RepositoryCustom : IRepository
    {
        private Guid repositoryGuid;
        private string imageLink;
        private bool isVisible = true;

        public RepositoryCustom(Guid repositoryGuid)
        {
            this.repositoryGuid = repositoryGuid;
        }

        #region IRepository Members

        public Guid RepositoryGuid
        {
            get { return this.repositoryGuid; }
        }

        public bool IsVisible
        {
            get { return this.isVisible; }
            set { this.isVisible = value; }
        }

        public string ImageLink
        {
            get { return this.imageLink; }
            set { this.imageLink = value; }
        }

        public IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            List<IRepositoryItem> itmList = new List<IRepositoryItem>();
            string[] entries;

            // The prefix is joined to the Custom group Guid with no separator, and the repository
            // Guid follows after a backslash. Write and delete build the same path with the item
            // Guid added at the end.
            string keyName = String.Format("{0}{1}\\{2}", RegistryFunctions.startCompKeyGroups, RepositoryInfo.Custom, this.RepositoryGuid);
            // CreateSubKey makes sure the key exists, so a new repository reads as empty instead
            // of giving a null key. As a side effect, a read creates the key.
            using (RegistryKey rootKey = Registry.CurrentUser.CreateSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree))
            {
                entries = rootKey.GetSubKeyNames();
            }
            foreach (String id in entries)
            {
                keyName = String.Format("{0}{1}\\{2}\\{3}", RegistryFunctions.startCompKeyGroups, RepositoryInfo.Custom, this.RepositoryGuid, id);
                using (RegistryKey itemKey = Registry.CurrentUser.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    String txt = (String)itemKey.GetValue("name", String.Empty);
                    String lnk = (String)itemKey.GetValue("link", String.Empty);
                    // An item whose link is empty, or whose path is not an existing file, has its
                    // whole subkey deleted during the read. File.Exists returns false for
                    // directories, so an item linking to a folder is removed too.
                    if (lnk.Length != 0 && System.IO.File.Exists(lnk))
                    {
                        FileInfo fileInfo = new FileInfo(lnk);
                        // The stored value must be a DWORD, which WriteRepositoryItem produces. A
                        // missing value reads as 0, meaning not a favorite.
                        bool isFavorite = ((int)itemKey.GetValue("isFavorite", 0) == 1);
                        // new Guid(id) throws FormatException if a subkey under this repository is
                        // not named by a Guid, and that ends the whole read.
                        itmList.Add(new RepositoryItem(txt, new Guid(id), this.RepositoryGuid, fileInfo, isFavorite));
                    }
                    else
                        Registry.CurrentUser.DeleteSubKeyTree(keyName);
                }
            }
            return itmList.ToArray();
        }

        public void WriteRepositoryItem(IRepositoryItem repositoryItem)
        {
            string keyName = String.Format("{0}{1}\\{2}\\{3}", RegistryFunctions.startCompKeyGroups, RepositoryInfo.Custom, this.RepositoryGuid, repositoryItem.ItemGuid);
            // Writing an item that already exists overwrites its three values in place, because
            // the key path is the same one the read uses.
            using (RegistryKey rootKey = Registry.CurrentUser.CreateSubKey(keyName))
            {
                rootKey.SetValue("name", repositoryItem.Text);
                rootKey.SetValue("link", repositoryItem.ItemLink.FullName);
                // Written as an int, so the registry stores it as a DWORD, which matches the int
                // cast on read.
                rootKey.SetValue("isFavorite", (repositoryItem.IsFavorite ? 1 : 0));
            }
        }

        public void DeleteRepositoryItem(IRepositoryItem repositoryItem)
        {
            string keyName = String.Format("{0}{1}\\{2}\\{3}", RegistryFunctions.startCompKeyGroups, RepositoryInfo.Custom, this.RepositoryGuid, repositoryItem.ItemGuid);
            // The single-argument DeleteSubKeyTree throws ArgumentException when the item's subkey
            // does not exist.
            Registry.CurrentUser.DeleteSubKeyTree(keyName);
        }

        public int ReadRepositoryItemCount()
        {
            int cnt = 0;

            string keyName = String.Format("{0}{1}\\{2}", RegistryFunctions.startCompKeyGroups, RepositoryInfo.Custom, this.RepositoryGuid);
            using (RegistryKey rootKey = Registry.CurrentUser.CreateSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree))
            {
                // Counts every item subkey, including ones the next read would remove, so this
                // number can be larger than the length of the array ReadRepositoryItems returns.
                cnt = rootKey.SubKeyCount;
            }
            return cnt;
        }

        #endregion
    }
}
