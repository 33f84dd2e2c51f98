/*
 * Stores a group's items under the current user's registry, one subkey per item named by its GUID
 * beneath the group's GUID key, holding the values name, link and isFavorite. WriteContainerItem
 * creates or overwrites such a subkey and DeleteContainerItem removes it. ReadContainerItems turns
 * each subkey back into a ContainerItem and deletes any whose link is empty or whose target file
 * no longer exists. ReadContainerItemCount counts subkeys directly, so before a read has pruned
 * stale entries it can exceed the number of items a read returns.
 */
namespace StartComp.Data.Container
{
    using Microsoft.Win32;

    using StartComp.Data.Interfaces;
    using StartComp.UserInterface;

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    public class ContainerStandard : IContainer
    {
        private Guid containerGuid;

        public ContainerStandard(Guid containerGuid)
        {
            this.containerGuid = containerGuid;
        }

        public Guid ContainerGuid
        {
            get { return this.containerGuid; }
        }

        /// <summary>
        /// The group key is opened with CreateSubKey, so a group with no key gets an empty one and
        /// the result is an empty array rather than a failure.
        /// </summary>
        public IContainerItem[] ReadContainerItems(Guid? containerGuid = default(Guid?))
        {
            var items = new List<IContainerItem>();
            String[] subKeys;
            String relSubKey = @"Software\StartComp\Groups\" + this.ContainerGuid;
            using (var registryKey = Registry.CurrentUser.CreateSubKey(relSubKey, RegistryKeyPermissionCheck.ReadSubTree))
            {
                subKeys = registryKey.GetSubKeyNames();
            }
            foreach (var subKey in subKeys)
            {
                relSubKey = @"Software\StartComp\Groups\" + @"\" + this.ContainerGuid + @"\" + subKey;
                using (var registryKey = Registry.CurrentUser.OpenSubKey(
                    relSubKey,
                    RegistryKeyPermissionCheck.ReadSubTree))
                {
                    var link = (string)registryKey.GetValue("link", string.Empty);
                    if (link != string.Empty && File.Exists(link))
                    {
                        var text = (string)registryKey.GetValue("name", string.Empty);
                        var systemInfo = new FileInfo(link);
                        // WriteContainerItem stores isFavorite as an int, which the registry keeps
                        // as a DWORD; 1 maps to true, and any other number or a missing value maps
                        // to false.
                        var fav = ((int)registryKey.GetValue("isFavorite", 0) == 1) ? true : false;
                        // The subkey name is parsed back into the item GUID, so a subkey whose
                        // name is not a GUID makes new Guid throw.
                        items.Add(
                            new ContainerItem.ContainerItem(
                                text,
                                new Guid(subKey),
                                this.ContainerGuid,
                                systemInfo,
                                fav));
                    }
                    else
                    {
                        Registry.CurrentUser.DeleteSubKeyTree(relSubKey);
                    }
                }
            }
            return items.ToArray();
        }

        public void WriteContainerItem(IContainerItem containerItem)
        {
            var relSubKey = @"Software\StartComp\Groups\" + this.ContainerGuid + @"\" + containerItem.ItemGuid;
            // CreateSubKey opens the key if it already exists, so writing an item with a known
            // GUID replaces its three values.
            using (var registryKey = Registry.CurrentUser.CreateSubKey(relSubKey))
            {
                registryKey.SetValue("name", containerItem.Text);
                registryKey.SetValue("link", containerItem.ItemLink.FullName);
                registryKey.SetValue("isFavorite", containerItem.IsFavorite ? 1 : 0);
            }
        }

        public void DeleteContainerItem(IContainerItem containerItem)
        {
            var relSubKey = @"Software\StartComp\Groups\" + this.ContainerGuid + @"\" + containerItem.ItemGuid;
            Registry.CurrentUser.DeleteSubKeyTree(relSubKey);
        }

        public int ReadContainerItemCount()
        {
            int subKeyCount = 0;
            String relSubKey = @"Software\StartComp\Groups\" + this.ContainerGuid;
            using (var registryKey = Registry.CurrentUser.CreateSubKey(relSubKey, RegistryKeyPermissionCheck.ReadSubTree))
            {
                subKeyCount = registryKey.SubKeyCount;
            }
            return subKeyCount;
        }
    }
}
