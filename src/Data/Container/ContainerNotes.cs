/*
 * Keeps notes in the registry, one subkey per note named by its Guid, holding a name, a content
 * text and two timestamps stored as ticks. ReadContainerItems rebuilds every note as a
 * ContainerItemNotes sorted newest first. WriteContainerItem stores only ContainerItemNotes
 * instances, and DeleteContainerItem removes a note's subkey by ItemGuid.
 */
using System;
using System.Collections.Generic;
using StartComp.Data.ContainerItem;
using StartComp.Data.Interfaces;
using System.Linq;

namespace StartComp.Data.Container
{
    public class ContainerNotes : IContainer
    {
        #region Fields (1) 

        private Guid containerGuid = Containers.GuidNotes;

        #endregion Fields 

        #region Properties (1) 

        public Guid ContainerGuid { get { return containerGuid; } }

        #endregion Properties 

        #region Methods (4) 

        // Public Methods (4) 

        public IContainerItem[] ReadContainerItems(Guid? containerGuid = null)
        {
            List<IContainerItem> items = new List<IContainerItem>();
            string keyNameBase = string.Format(@"Software\StartComp\Groups\{0}", Containers.Notes);
            string[] items_keyNames;

            // CreateSubKey makes the notes key on the first read, so a user with no notes gets an
            // empty array.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyNameBase))
                items_keyNames = key.GetSubKeyNames();

            foreach (string item_keyName in items_keyNames)
            {
                string keyName =  keyNameBase + @"\" + item_keyName;
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName))
                {
                    string text = (string)key.GetValue("name", string.Empty);
                    string content = (string)key.GetValue("content", string.Empty);                  
                    // The timestamps are QWORD values and read back as long; a missing value gives
                    // 0 ticks, which is DateTime.MinValue, and a value stored with another kind
                    // makes the cast throw.
                    DateTime creationTime = new DateTime((long)key.GetValue("creationTime", 0L));
                    DateTime modifiedTime = new DateTime((long)key.GetValue("modifiedTime", 0L));

                    // The subkey name must parse as a Guid, otherwise new Guid throws and ends the
                    // read.
                    items.Add(new ContainerItemNotes(text, new Guid(item_keyName), creationTime, modifiedTime, content));
                }
            }

            // Sorted by creation time, newest first, so notes with missing timestamps
            // (DateTime.MinValue) come last.
            return items.OrderByDescending(itm => itm.CreationTime).ToArray();
        }

        public void WriteContainerItem(IContainerItem containerItem)
        {
            // Items that are not ContainerItemNotes are ignored without error, since only notes
            // have content to store.
            ContainerItemNotes noteItem = containerItem as ContainerItemNotes;
            if (noteItem != null)
            {
                string keyName = string.Format(@"Software\StartComp\Groups\{0}\{1}", Containers.Notes, noteItem.ItemGuid);
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName))
                {
                    key.SetValue("name", noteItem.Text);
                    key.SetValue("content", noteItem.Content);
                    // Ticks are written explicitly as QWORD so the long cast in ReadContainerItems
                    // reads them back.
                    key.SetValue("creationTime", noteItem.CreationTime.Ticks, Microsoft.Win32.RegistryValueKind.QWord);
                    key.SetValue("modifiedTime", noteItem.ModifiedTime.Ticks, Microsoft.Win32.RegistryValueKind.QWord);
                }
            }
        }

        public void DeleteContainerItem(IContainerItem containerItem)
        {
            string keyName = string.Format(@"Software\StartComp\Groups\{0}\{1}", Containers.Notes, containerItem.ItemGuid);
            // Removes the note by ItemGuid, the same key WriteContainerItem uses.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(keyName);
        }

        public int ReadContainerItemCount()
        {
            // Always 0; notes are not counted here.
            return 0;
        }

        #endregion Methods 
    }
}
