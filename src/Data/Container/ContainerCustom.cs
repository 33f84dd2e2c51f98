/*
 * Maps each custom group to a registry key under the current user, with one subkey per item named
 * by the item's Guid that holds a display name, a file path and a favorite flag.
 * ReadContainerItems turns each subkey into a ContainerItem and deletes subkeys whose file is
 * gone. WriteContainerItem and DeleteContainerItem create, overwrite or remove one item subkey.
 * ReadContainerItemCount counts subkeys without reading them. The group's Guid, fixed at
 * construction, picks the registry key every method uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using StartComp.Data.ContainerItem;
using StartComp.Data.Interfaces;

namespace StartComp.Data.Container
{
    public class ContainerCustom : IContainer
    {
        #region Fields (3) 

        /// <summary>
        /// Set only by the constructor, so all reads and writes of one instance go to the same
        /// registry key.
        /// </summary>
        private Guid containerGuid;
        private string imageLink;
        private bool isVisible = true;

        #endregion Fields 

        #region Constructors (1) 

        public ContainerCustom(Guid containerGuid)
        {
            this.containerGuid = containerGuid;
        }

        #endregion Constructors 

        #region Properties (3) 

        public Guid ContainerGuid { get { return containerGuid; } }

        public bool IsVisible { get { return isVisible; } set { isVisible = value; } }

        public string ImageLink { get { return imageLink; } set { imageLink = value; } }

        #endregion Properties 

        #region Methods (4) 

        // Public Methods (4) 

        public IContainerItem[] ReadContainerItems(Guid? containerGuid = null)
        {
            List<IContainerItem> items = new List<IContainerItem>();
            string keyNameBase = string.Format(@"Software\StartComp\Groups\{0}\{1}", Containers.Custom, ContainerGuid);
            string[] items_keyNames;

            // CreateSubKey makes the group key if it is absent, so a group with no stored items
            // returns an empty array instead of failing on a missing key.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyNameBase, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree))
                items_keyNames = key.GetSubKeyNames();

            foreach (string item_keyName in items_keyNames)
            {
                // Example: item subkey "Software\StartComp\Groups\<Custom>\<group guid>\<item
                // guid>", holding the values "name", "link" and "isFavorite".
                string keyName = string.Format(@"Software\StartComp\Groups\{0}\{1}\{2}", Containers.Custom, ContainerGuid, item_keyName);
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree))
                {
                    string itemLink = (string)key.GetValue("link", string.Empty);

                    // An item whose link is empty or whose file no longer exists has its whole
                    // subkey deleted, so a read also prunes stale entries.
                    if (itemLink != string.Empty && File.Exists(itemLink))
                    {
                        string text = (string)key.GetValue("name", string.Empty);
                        FileInfo itemLinkInfo = new FileInfo(itemLink);
                        // The cast to int matches the DWORD that WriteContainerItem stores; a
                        // missing value defaults to 0, which reads as not a favorite.
                        bool isfavorite = ((int)key.GetValue("isFavorite", 0) == 1);
                        // The subkey name is parsed as the item's Guid, so a subkey whose name is
                        // not a Guid makes new Guid throw a FormatException and ends the read.
                        items.Add(new ContainerItem.ContainerItem(text, new Guid(item_keyName), ContainerGuid, itemLinkInfo, isfavorite));
                    }
                    else
                        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(keyName);                    
                }                
            }

            return items.ToArray();
        }

        public void WriteContainerItem(IContainerItem containerItem)
        {
            string keyName = string.Format(@"Software\StartComp\Groups\{0}\{1}\{2}", Containers.Custom, ContainerGuid, containerItem.ItemGuid);
            // CreateSubKey opens the key if it already exists, so writing an item with the same
            // ItemGuid overwrites its values rather than adding a second entry.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName))
            {
                key.SetValue("name", containerItem.Text);
                key.SetValue("link", containerItem.ItemLink.FullName);
                // The flag is stored as 1 or 0; an int passed to SetValue is stored as a DWORD.
                key.SetValue("isFavorite", (containerItem.IsFavorite ? 1 : 0));
            }
        }

        public void DeleteContainerItem(IContainerItem containerItem)
        {
            string keyName = string.Format(@"Software\StartComp\Groups\{0}\{1}\{2}", Containers.Custom, ContainerGuid, containerItem.ItemGuid);
            // Removes the item subkey and everything under it; the key is chosen by ItemGuid, as
            // in WriteContainerItem.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(keyName);
        }

        public int ReadContainerItemCount()
        {
            int itemCount = 0;
            string keyName = string.Format(@"Software\StartComp\Groups\{0}\{1}", Containers.Custom, ContainerGuid);

            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree))
                itemCount = key.SubKeyCount;

            return itemCount;
        }

        #endregion Methods 
    }
}
