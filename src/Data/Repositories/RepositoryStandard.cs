/*
 * Keeps user-defined items under HKEY_CURRENT_USER. Each repository GUID owns one key under
 * Software\StartComp\Groups, and each item is a subkey named by its ItemGuid with the values name,
 * link and isFavorite. WriteRepositoryItem and DeleteRepositoryItem add or remove one subkey.
 * ReadRepositoryItems rebuilds RepositoryItem objects from those subkeys and deletes entries whose
 * link no longer points to an existing file. A read can therefore change what is stored, and
 * ReadRepositoryItemCount reports the raw number of subkeys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace StartComp.Data.Repositories
{
    public sealed class RepositoryStandard : Interfaces.IRepository
    {
        /// <summary>
        /// Set once by the constructor. It selects which subkey under Groups every member reads and
        /// writes.
        /// </summary>
        private Guid repositoryGuid;

        public RepositoryStandard(Guid repositoryGuid)
        {
            this.repositoryGuid = repositoryGuid;
        }

        public Guid RepositoryGuid
        {
            get
            {
                return repositoryGuid;
            }
        }

        public Interfaces.IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            List<Interfaces.IRepositoryItem> items = new List<Interfaces.IRepositoryItem>();
            string[] subKeysName;
            string cKey;

            cKey = "Software\\StartComp\\Groups\\" + RepositoryGuid.ToString();
            // CreateSubKey creates the group key when it is missing. A group that was never
            // written therefore yields an empty name array instead of a missing key.
            using (RegistryKey storeKey = Registry.CurrentUser.CreateSubKey(cKey, RegistryKeyPermissionCheck.ReadSubTree))
            {
                subKeysName = storeKey.GetSubKeyNames();
            }

            string link, text;
            bool isFavorite;
            System.IO.FileInfo itemLink;
            Guid itemGuid;
            foreach (string item in subKeysName)
            {
                cKey = "Software\\StartComp\\Groups\\" + "\\" + RepositoryGuid.ToString() + "\\" + item;
                using (RegistryKey groupKey = Registry.CurrentUser.OpenSubKey(cKey, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    link = (string)groupKey.GetValue("link", string.Empty);
                    // File.Exists is false both for a missing path and for a directory. Any such
                    // entry, and any entry with no link, has its whole subkey tree deleted during
                    // this read.
                    if (link.Length != 0 && System.IO.File.Exists(link) == true)
                    {
                        text = (string)groupKey.GetValue("name", string.Empty);
                        itemLink = new System.IO.FileInfo(link);
                        // WriteRepositoryItem stores 1 or 0 as an integer value. Only 1 reads back
                        // as true, and any other number reads as false.
                        isFavorite = ((int)groupKey.GetValue("isFavorite", 0) == 1 ? true : false);
                        // The subkey name must parse as a GUID. new Guid throws FormatException
                        // otherwise, which ends the whole read.
                        itemGuid = new Guid(item);
                        items.Add(new RepositoryItems.RepositoryItem(text, itemGuid, RepositoryGuid, itemLink, isFavorite));
                    }
                    else
                    {
                        Registry.CurrentUser.DeleteSubKeyTree(cKey);
                    }
                }
            }

            return items.ToArray();
        }

        public void WriteRepositoryItem(Interfaces.IRepositoryItem repositoryItem)
        {
            // Uses the same key layout as the read path. CreateSubKey opens an existing key, so
            // writing an item whose ItemGuid is already stored overwrites its three values.
            string cKey = "Software\\StartComp\\Groups\\" + RepositoryGuid.ToString() + "\\" + repositoryItem.ItemGuid.ToString();
            using (RegistryKey groupsKey = Registry.CurrentUser.CreateSubKey(cKey))
            {
                groupsKey.SetValue("name", repositoryItem.Text);
                // ItemLink must be set. The stored link is the full path that the read path later
                // checks with File.Exists.
                groupsKey.SetValue("link", repositoryItem.ItemLink.FullName);
                groupsKey.SetValue("isFavorite", (repositoryItem.IsFavorite == true ? 1 : 0));
            }
        }

        public void DeleteRepositoryItem(Interfaces.IRepositoryItem repositoryItem)
        {
            string cKey = "Software\\StartComp\\Groups\\" + RepositoryGuid.ToString() + "\\" + repositoryItem.ItemGuid.ToString();
            // The one-argument DeleteSubKeyTree throws ArgumentException when the key is absent,
            // so deleting the same item a second time fails.
            Registry.CurrentUser.DeleteSubKeyTree(cKey);
        }

        public int ReadRepositoryItemCount()
        {
            int count = 0;
            string cKey = "Software\\StartComp\\Groups\\" + RepositoryGuid.ToString();
            using (RegistryKey storeKey = Registry.CurrentUser.CreateSubKey(cKey, RegistryKeyPermissionCheck.ReadSubTree))
            {
                // Counts every stored subkey, including entries with stale links that
                // ReadRepositoryItems would delete. The count can exceed the length of the array a
                // read returns, until a read has pruned those entries.
                count = storeKey.SubKeyCount;
            }

            return count;
        }
    }
}
