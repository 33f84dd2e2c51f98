/*
 * Stores notes in HKEY_CURRENT_USER under the Notes group key. Each note is a subkey named by its
 * Guid, with name, content, creationTime and modifiedTime values; the times are stored as tick
 * counts. Reading returns every note, newest creation time first. Writing accepts only
 * RepositoryItemNotes and ignores any other item. Deleting removes the note's subkey, and the
 * count is always 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

using StartComp.Tools;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Data.RepositoryItems;

namespace StartComp.Data.Repositories
{
    public sealed class RepositoryNotes : IRepository
    {
        private Guid repositoryGuid = RepositoryInfo.GuidNotes;

        #region IRepository Members

        public Guid RepositoryGuid
        {
            get { return this.repositoryGuid; }
        }

        public IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            List<IRepositoryItem> itmList = new List<IRepositoryItem>();
            string[] entries;

            string keyName = String.Format("{0}{1}", RegistryFunctions.startCompKeyGroups, RepositoryInfo.Notes);
            // Opens the group key writable, creating it on the first read so that an empty store
            // gives an empty array.
            using (RegistryKey rootKey = Registry.CurrentUser.CreateSubKey(keyName))
            {
                entries = rootKey.GetSubKeyNames();
            }
            foreach (String id in entries)
            {
                string itemKeyName = String.Format("{0}\\{1}", keyName, id);
                using (RegistryKey itemKey = Registry.CurrentUser.OpenSubKey(itemKeyName))
                {
                    String txt = (String)itemKey.GetValue("name", String.Empty);
                    string txtContent = (string)itemKey.GetValue("content", String.Empty);
                    // The casts need QWORD values, which WriteRepositoryItem writes. A missing
                    // time reads as 0 ticks, which is DateTime.MinValue. The DateTime built from
                    // ticks has Kind Unspecified, so a Local or Utc kind on the saved value is not
                    // restored.
                    DateTime cTime = new DateTime((long)itemKey.GetValue("creationTime", (long)0));
                    DateTime mTime = new DateTime((long)itemKey.GetValue("modifiedTime", (long)0));
                    itmList.Add(new RepositoryItemNotes(txt, new Guid(id), cTime, mTime, txtContent));
                }
            }
            // Sorted by creation time, newest first, so a note with no stored creation time
            // (DateTime.MinValue) comes last.
            return (itmList.OrderByDescending(itm => itm.CreationTime).ToArray());
        }

        public void WriteRepositoryItem(IRepositoryItem repositoryItem)
        {
            // Any item that is not a RepositoryItemNotes is ignored here, and nothing is written.
            RepositoryItemNotes itm = repositoryItem as RepositoryItemNotes;
            if (itm != null)
            {
                string keyName = String.Format("{0}{1}\\{2}", RegistryFunctions.startCompKeyGroups, RepositoryInfo.Notes, itm.ItemGuid);
                using (RegistryKey rootKey = Registry.CurrentUser.CreateSubKey(keyName))
                {
                    rootKey.SetValue("name", itm.Text);
                    rootKey.SetValue("content", itm.Content);
                    // The value kind is set to QWord because the read side casts these values to
                    // long, which only works for a stored 64-bit integer.
                    rootKey.SetValue("creationTime", itm.CreationTime.Ticks, RegistryValueKind.QWord);
                    rootKey.SetValue("modifiedTime", itm.ModifiedTime.Ticks, RegistryValueKind.QWord);
                }
            }
        }

        public void DeleteRepositoryItem(IRepositoryItem repositoryItem)
        {
            string keyName = String.Format("{0}{1}\\{2}", RegistryFunctions.startCompKeyGroups, RepositoryInfo.Notes, repositoryItem.ItemGuid);
            // Throws ArgumentException when the note's subkey does not exist. Unlike the write,
            // this accepts any item and uses its ItemGuid.
            Registry.CurrentUser.DeleteSubKeyTree(keyName);
        }

        public int ReadRepositoryItemCount()
        {
            // Returns 0 whatever the number of stored notes.
            return 0;
        }

        #endregion
    }
}
