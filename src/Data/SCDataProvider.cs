/*
 * Persists the program's settings and group definitions under HKEY_CURRENT_USER\Software\StartComp
 * and turns repository items into list-view items for the UI. ReadConfiguration and
 * WriteConfiguration mirror each other. They cover window size, offsets, screen, startup
 * repository and hot key under Settings, the Run-key autostart value, per-group visibility in two
 * subkeys, and then user group names and images under Groups\<custom guid>. Group item reads and
 * writes create a fresh repository object per call, while feed items are kept in a static cache
 * between calls. Export hands the whole tree to regedit, and Wipe and WipeStartCompSettings remove
 * stored data.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Dialogs;
using StartComp.Data.Interfaces;
using StartComp.Data.Repositories;
using StartComp.Data.RepositoryItems;
using StartComp.Data.Base;
using StartComp.Properties;
using StartComp.UserInterface;

#endregion

namespace StartComp.Data
{
    public static class SCDataProvider
    {
        #region Constants

        /// <summary>
        /// Root of all stored data; Export passes it, without the trailing backslash, to regedit,
        /// so everything below it is exported together.
        /// </summary>
        private const string strgCompRegistryLocationVersion = "Software\\StartComp\\";
        /// <summary>
        /// Settings holds plain values, and the two visibility keys below are its subkeys.
        /// WipeStartCompSettings, which clears values only, leaves them, while Wipe deletes the
        /// whole Settings tree.
        /// </summary>
        private const string strgCompUserSettingsRegistryLocation = "Software\\StartComp\\Settings\\";
        private const string strgCompStdGroupsVisibilityRegistryLocation = "Software\\StartComp\\Settings\\Group Visibility\\";
        private const string strgCompUsrGroupsVisibilityRegistryLocation = "Software\\StartComp\\Settings\\User Group Visibility\\";
        /// <summary>
        /// WriteStdGroups gives each standard group an empty subkey here; user groups live one
        /// level deeper, under the subkey named by RepositoryInfo.GuidCustom.
        /// </summary>
        private const string strgCompGroupsRegistryLocation = "Software\\StartComp\\Groups\\";
        /// <summary>
        /// Per-user Run key, opened from HKEY_CURRENT_USER; its "StartComp" value decides
        /// Autostart.
        /// </summary>
        private const string strgCompRegistryAutostartLocation = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
        private const string strgBackSlash = "\\";
        /// <summary>
        /// Pieces of the regedit command line built in ExportKey: "/e", then the quoted file name,
        /// a space and the quoted key name.
        /// </summary>
        private const string strgBatchExportRegistryArgument = "/e ";
        private const string strgBatchWSpace = " ";
        private const string strgCommonEmpty = "";

        #endregion

        #region Public methods

            #region Configuration

        /// <summary>
        /// Fills configuration from the registry, and a missing value yields its default: 640x480,
        /// zero offsets, screen 0, Favorites, Win+C. Only CurrentUser is handled, so any other
        /// state leaves configuration untouched. The visibility dictionaries and UsrGroups are
        /// filled with Add, so they must not already hold those keys or Add throws.
        /// </summary>
        public static void ReadConfiguration(SCConfiguration configuration, SCConfigState state)
        {
            if (state != SCConfigState.CurrentUser)
                return;
            // CreateSubKey creates the key if absent, so a first run reads defaults instead of
            // getting a null key.
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(strgCompUserSettingsRegistryLocation, RegistryKeyPermissionCheck.ReadSubTree))
            {
                configuration.Width = (int)registryKey.GetValue("width", 640);
                configuration.Height = (int)registryKey.GetValue("height", 480);
                configuration.HorDistance = (int)registryKey.GetValue("horDistance", 0);
                configuration.VerDistance = (int)registryKey.GetValue("verDistance", 0);
                configuration.ScreenToShow = (int)registryKey.GetValue("screenToShow", 0);
                // WriteConfiguration stores the enum values as int, which these casts read back.
                configuration.StartupRepository = (Repository)(int)registryKey.GetValue("startupRepository", Repository.Favorites);
                configuration.HotKey = (Keys)registryKey.GetValue("hotKey", Keys.C);
                configuration.HotKeyModifier1 = (NativeMethods.MOD)registryKey.GetValue("hotKeyModifier1", NativeMethods.MOD.WIN);
                configuration.HotKeyModifier2 = (NativeMethods.MOD)registryKey.GetValue("hotKeyModifier2", NativeMethods.MOD.NONE);
            }
            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(strgCompRegistryAutostartLocation, RegistryKeyPermissionCheck.ReadSubTree))
            {
                // Autostart is true for any non-empty "StartComp" value; a missing value reads as
                // string.Empty and gives false.
                configuration.Autostart = ((string)registryKey.GetValue("StartComp", string.Empty)).Length != 0;
            }
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(strgCompStdGroupsVisibilityRegistryLocation, RegistryKeyPermissionCheck.ReadSubTree))
            {
                foreach (Guid s in RepositoryInfo.StdRepositoriesDictGE.Keys)
                {
                    // The custom group is forced hidden (0) whatever the registry holds; every
                    // other standard group defaults to visible (1).
                    if (s == RepositoryInfo.GuidCustom)
                        configuration.StdGroupsVisibility.Add(s, 0);
                    else
                        configuration.StdGroupsVisibility.Add(s, (int)registryKey.GetValue(s.ToString(), 1));
                }
            }
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(strgCompUsrGroupsVisibilityRegistryLocation, RegistryKeyPermissionCheck.ReadSubTree))
            {
                string[] valueNames = registryKey.GetValueNames();
                // Each value name must parse as a Guid, or new Guid throws FormatException.
                foreach (string name in valueNames)
                {
                    configuration.UsrGroupsVisibility.Add(new Guid(name), (int)registryKey.GetValue(name, 1));
                }
            }
            // Read last, after visibility, into configuration.UsrGroups sorted by group name.
            ReadUsrGroups(configuration.UsrGroups);
        }

        /// <summary>
        /// Inverse of ReadConfiguration, again only for CurrentUser. Enums are written as int so
        /// that ReadConfiguration's casts restore them.
        /// </summary>
        public static void WriteConfiguration(SCConfiguration configuration, SCConfigState state)
        {
            if (state != SCConfigState.CurrentUser)
                return;
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(strgCompUserSettingsRegistryLocation))
            {
                registryKey.SetValue("width", configuration.Width);
                registryKey.SetValue("height", configuration.Height);
                registryKey.SetValue("horDistance", configuration.HorDistance);
                registryKey.SetValue("verDistance", configuration.VerDistance);
                registryKey.SetValue("screenToShow", configuration.ScreenToShow);
                registryKey.SetValue("startupRepository", (int)configuration.StartupRepository);
                registryKey.SetValue("hotKey", (int)configuration.HotKey);
                registryKey.SetValue("hotKeyModifier1", (int)configuration.HotKeyModifier1);
                registryKey.SetValue("hotKeyModifier2", (int)configuration.HotKeyModifier2);
            }
            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(strgCompRegistryAutostartLocation, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                // Enabling stores the quoted executable path under the Run key. Disabling deletes
                // the value with throwOnMissingValue false, so an already absent value is not an
                // error.
                if (configuration.Autostart == true)
                    registryKey.SetValue("StartComp", "\"" + Application.ExecutablePath + "\"");
                else
                    registryKey.DeleteValue("StartComp", false);
            }
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(strgCompStdGroupsVisibilityRegistryLocation))
            {
                // Indexes StdGroupsVisibility for every standard Guid, so the dictionary needs an
                // entry for each, as ReadConfiguration adds them; a missing one throws
                // KeyNotFoundException.
                foreach (Guid s in RepositoryInfo.StdRepositoriesDictGE.Keys)
                {
                    registryKey.SetValue(s.ToString(), configuration.StdGroupsVisibility[s]);
                }
            }
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(strgCompUsrGroupsVisibilityRegistryLocation))
            {
                // Only current entries are written; values of deleted groups are removed by
                // DeleteUsrGroup, not here.
                foreach (Guid s in configuration.UsrGroupsVisibility.Keys)
                {
                    registryKey.SetValue(s.ToString(), configuration.UsrGroupsVisibility[s]);
                }
            }
            WriteUsrGroups(configuration.UsrGroups);
        }

            #endregion

            #region Groups

        /// <summary>
        /// Creates an empty subkey under Groups for every standard group Guid, including the custom
        /// one that parents user groups. CreateSubKey opens existing keys, so repeated calls keep
        /// their contents.
        /// </summary>
        public static void WriteStdGroups()
        {
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(strgCompGroupsRegistryLocation))
            {
                foreach (Guid s in RepositoryInfo.StdRepositoriesDictGE.Keys)
                {
                    registryKey.CreateSubKey(s.ToString());
                }
            }
        }

            #region User

        /// <summary>
        /// Counts user groups as the subkeys of Groups\&lt;custom guid&gt;. OpenSubKey returns null
        /// for a missing key, so the key is expected to exist already, for example after
        /// WriteStdGroups or ReadUsrGroups has created it.
        /// </summary>
        public static int ReadUsrGroupsCount()
        {
            int subKeyCount = 0;
            string groupsRegistryLocation = strgCompGroupsRegistryLocation + RepositoryInfo.GuidCustom;
            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(groupsRegistryLocation))
            {
                    //Read number of keys in the group
                subKeyCount = registryKey.SubKeyCount;
            }
            return subKeyCount;
        }

        public static void ReadUsrGroups(Dictionary<Guid, AllListViewItem> usrGroupsDict)
        {
            string[] subKeys;
            string groupsRegistryLocation = strgCompGroupsRegistryLocation + RepositoryInfo.GuidCustom;
            // CreateSubKey makes the parent exist even before any user group was saved; subKeys is
            // then empty and the dictionary stays unchanged.
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(groupsRegistryLocation))
            {
                subKeys = registryKey.GetSubKeyNames();
            }

            for(int i = 0; i < subKeys.Count(); i++)
            {
                AllListViewItem item = null;
                string groupItemsRegistryLocation = groupsRegistryLocation + "\\" + subKeys[i];
                // Each subkey was just listed, so it can be opened; a missing name or img value
                // reads as string.Empty.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(groupItemsRegistryLocation))
                {
                   item= new AllListViewItem((string)key.GetValue("name", string.Empty)) ;
                   item.ImageLink = (string)key.GetValue("img", string.Empty);
                }
                // Subkey names are group Guids. A name that does not parse throws FormatException,
                // and a Guid already in the dictionary makes Add throw.
                usrGroupsDict.Add(new Guid(subKeys[i]), item);
            }

            // Sorts by display text: a copy is taken, ordered is a lazy query over that copy, and
            // the original is cleared and refilled in ascending Text order. The copy must stay
            // filled until the loop ends, because each Count() and ElementAt() re-runs the query,
            // so dict.Clear() comes last. Example: "Work", "Games", "Music" are re-added as Games,
            // Music, Work.
            var dict = new Dictionary<Guid, AllListViewItem>(usrGroupsDict);
            var ordered = dict.OrderBy(item => item.Value.Text);
            usrGroupsDict.Clear();
            for (int i = 0; i < ordered.Count(); i++)
            {
                usrGroupsDict.Add(ordered.ElementAt(i).Key, ordered.ElementAt(i).Value);
            }
            dict.Clear();
        }

        /// <summary>
        /// Creates or reopens the subkey of every group and overwrites its name and img. Groups no
        /// longer in the dictionary keep their subkeys until DeleteUsrGroup removes them.
        /// </summary>
        public static void WriteUsrGroups(Dictionary<Guid, AllListViewItem> usrGroupsDict)
        {
            string groupsRegistryLocation = strgCompGroupsRegistryLocation + RepositoryInfo.GuidCustom;
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(groupsRegistryLocation))
            {
                foreach (Guid s in usrGroupsDict.Keys)
                {
                    using (RegistryKey key = registryKey.CreateSubKey(s.ToString()))
                    {
                        key.SetValue("name", usrGroupsDict[s].Text);
                        // A null ImageLink is stored as an empty string, because
                        // RegistryKey.SetValue does not accept null; ReadUsrGroups reads it back
                        // as empty.
                        key.SetValue("img", usrGroupsDict[s].ImageLink == null ? string.Empty : usrGroupsDict[s].ImageLink );
                    }
                }

            }
        }

        /// <summary>
        /// Removes both records of a user group: its visibility value, with no error if absent, and
        /// its subkey tree with every item under it. The single-argument DeleteSubKeyTree throws
        /// ArgumentException when that subkey does not exist.
        /// </summary>
        public static void DeleteUsrGroup(Guid repositoryGuid)
        {
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(strgCompUsrGroupsVisibilityRegistryLocation))
            {
                registryKey.DeleteValue(repositoryGuid.ToString(), false);
            }
            string subKeyName = strgCompGroupsRegistryLocation + RepositoryInfo.GuidCustom + strgBackSlash + repositoryGuid;
            Registry.CurrentUser.DeleteSubKeyTree(subKeyName);

        }

            #endregion User

            #region Standard

        /// <summary>
        /// Item count for a standard group, taken from a fresh RepositoryStandard for that Guid.
        /// </summary>
        public static int ReadStdGroupItemsCount(Guid repositoryGuid)
        {
            IRepository repository = new RepositoryStandard(repositoryGuid);
            return repository.ReadRepositoryItemCount();
        }

        public static AllListViewItem[] ReadStdGroupItems(Guid repositoryGuid)
        {
            // Throws KeyNotFoundException for a Guid that is not a standard group.
            Repository repositoryEnum = RepositoryInfo.StdRepositoriesDictGE[repositoryGuid];

            // These groups are not read through RepositoryStandard here; callers get null and must
            // handle it.
            if (repositoryEnum == Repository.Favorites ||
                repositoryEnum == Repository.Devices ||
                repositoryEnum == Repository.SpecialFolders ||
                repositoryEnum == Repository.WinTools ||
                repositoryEnum == Repository.Feeds ||
                repositoryEnum == Repository.BingSearch ||
                repositoryEnum == Repository.Notes ||
                repositoryEnum == Repository.Custom)
            {
                return null;
            }

            IRepository repository = new RepositoryStandard(repositoryGuid);
            IRepositoryItem[] repositoryItemArr = repository.ReadRepositoryItems(null);
            AllListViewItem[] allListViewItemArr = new AllListViewItem[repositoryItemArr.Length];
            for (int i = 0; i < repositoryItemArr.Length; i++)
            {
                // Each item is wrapped for the list view, with its check box mirroring IsFavorite.
                AllListViewItem allListView = new AllListViewItem(repositoryItemArr[i]);
                allListView.Checked = repositoryItemArr[i].IsFavorite;
                allListViewItemArr[i] = allListView;
            }
            return allListViewItemArr;
        }

        /// <summary>
        /// Writes the RepositoryItem held in item.Tag to the standard group. The as cast yields
        /// null for a missing or differently typed Tag, and such items are skipped without error.
        /// </summary>
        public static void WriteStdGroupItem(Guid repositoryGuid, ListViewItem item)
        {
            IRepository repository = new RepositoryStandard(repositoryGuid);
            RepositoryItem repositoryItem = item.Tag as RepositoryItem;
            if (repositoryItem != null)
            {
                repository.WriteRepositoryItem(repositoryItem);
            }
        }

        /// <summary>
        /// Same Tag rule as WriteStdGroupItem, deleting instead of writing.
        /// </summary>
        public static void DeleteStdGroupItem(Guid repositoryGuid, ListViewItem item)
        {
            IRepository repository = new RepositoryStandard(repositoryGuid);
            RepositoryItem repositoryItem = item.Tag as RepositoryItem;
            if (repositoryItem != null)
            {
                repository.DeleteRepositoryItem(repositoryItem);
            }
        }

            #endregion Standard

            #region Custom

        /// <summary>
        /// Same as ReadStdGroupItemsCount, but through RepositoryCustom for a user group Guid.
        /// </summary>
        public static int ReadUsrGroupItemsCount(Guid repositoryGuid)
        {
            IRepository repository = new RepositoryCustom(repositoryGuid);
            return repository.ReadRepositoryItemCount();
        }

        /// <summary>
        /// Unlike ReadStdGroupItems there is no excluded set, so this always builds an array;
        /// Checked again mirrors IsFavorite.
        /// </summary>
        public static AllListViewItem[] ReadUsrGroupItems(Guid repositoryGuid)
        {
            IRepository repository = new RepositoryCustom(repositoryGuid);
            IRepositoryItem[] repositoryItemArr = repository.ReadRepositoryItems(null);
            AllListViewItem[] allListViewItemArr = new AllListViewItem[repositoryItemArr.Length];
            for (int i = 0; i < repositoryItemArr.Length; i++)
            {
                AllListViewItem allListView = new AllListViewItem(repositoryItemArr[i]);
                allListView.Checked = repositoryItemArr[i].IsFavorite;
                allListViewItemArr[i] = allListView;
            }
            return allListViewItemArr;
        }

        /// <summary>
        /// Tag must be a RepositoryItem, and anything else is skipped silently.
        /// </summary>
        public static void WriteUsrGroupItem(Guid repositoryGuid, ListViewItem item)
        {
            IRepository repository = new RepositoryCustom(repositoryGuid);
            RepositoryItem repositoryItem = item.Tag as RepositoryItem;
            if (repositoryItem != null)
                repository.WriteRepositoryItem(repositoryItem);
        }

        /// <summary>
        /// Deletes the Tag's RepositoryItem from the user group; other Tag values are ignored.
        /// </summary>
        public static void DeleteUsrGroupItem(Guid repositoryGuid, ListViewItem item)
        {
            IRepository repository = new RepositoryCustom(repositoryGuid);
            RepositoryItem repositoryItem = item.Tag as RepositoryItem;
            if (repositoryItem != null)
                repository.DeleteRepositoryItem(repositoryItem);
        }

            #endregion Custom

            #region Feeds

        /// <summary>
        /// Feed providers keyed by Guid, in the order RepositoryFeeds.ReadRepository gives them.
        /// </summary>
        public static IOrderedEnumerable<KeyValuePair<Guid, IRepositoryItem>> ReadFeedProvider()
        {
            RepositoryFeeds repositoryFeeds = new RepositoryFeeds();
            return repositoryFeeds.ReadRepository();
        }

        /// <summary>
        /// Unlike the list-item writers, the repository item is passed straight through with no Tag
        /// check.
        /// </summary>
        public static void WriteFeedProvider(IRepositoryItem repositoryItem)
        {
            IRepository repository = new RepositoryFeeds();
            repository.WriteRepositoryItem(repositoryItem);
        }

        public static void DeleteFeedProvider(IRepositoryItem repositoryItem)
        {
            IRepository repository = new RepositoryFeeds();
            repository.DeleteRepositoryItem(repositoryItem);
        }

        /// <summary>
        /// Bold font that marks feed items not seen as read in the previous cached read.
        /// </summary>
        private static readonly Font SegoeUIBold = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        /// <summary>
        /// Feed items per provider Guid; static, so it lasts for the process and is shared by every
        /// ReadFeedItems call.
        /// </summary>
        private static Dictionary<Guid, AllListViewItem[]> cacheDict = new Dictionary<Guid,AllListViewItem[]>();

        /// <summary>
        /// Returns cached items, reading RepositoryFeeds only when the provider is absent or
        /// refreshCache is true. On a refresh an item stays regular only if the old array held a
        /// regular item with the same Text; all others get SegoeUIBold. Example: old A (regular)
        /// and B (bold), refresh returns A, B, C, so A stays regular and B and C are bold. A first
        /// read has no old array, so every item is bold.
        /// </summary>
        public static AllListViewItem[] ReadFeedItems(Guid providerGuid, bool refreshCache)
        {
            bool currentInCache = (cacheDict.ContainsKey(providerGuid) == true);
            if (currentInCache == false || refreshCache == true)
            {
                AllListViewItem[] oldArray = null;
                if (currentInCache == true)
                {
                    oldArray = cacheDict[providerGuid];
                    // The old entry is removed before the later Add, since Dictionary.Add throws
                    // on a present key; oldArray keeps it for comparison.
                    cacheDict.Remove(providerGuid);
                }
                IRepository repository = new RepositoryFeeds();
                IRepositoryItem[] repositoryItemArr = repository.ReadRepositoryItems(providerGuid);
                AllListViewItem[] allListViewItemArr = new AllListViewItem[repositoryItemArr.Length];
                for (int i = 0; i < repositoryItemArr.Length; i++)
                {
                    AllListViewItem allListView = new AllListViewItem(repositoryItemArr[i]);
                    bool isNewItem = true;
                    if (oldArray != null)
                    {
                        // The scan does not stop at the first match; any single regular match with
                        // equal Text sets isNewItem false.
                        foreach (AllListViewItem oldItem in oldArray)
                        {
                            if (oldItem.Text == allListView.Text && oldItem.Font.Bold != true)
                            {
                                isNewItem = false;
                            }
                        }
                    }
                    if (isNewItem == true)
                        allListView.Font = SegoeUIBold;

                    allListViewItemArr[i] = allListView;
                }
                cacheDict.Add(providerGuid, allListViewItemArr);
            }
            // The same array instance is returned on every cache hit, so font changes a caller
            // makes to its items are what the next refresh compares against.
            return cacheDict[providerGuid];
        }

            #region Notes

        /// <summary>
        /// Adds two columns, creation and modified time, each as short date plus short time in the
        /// current culture.
        /// </summary>
        public static AllListViewItem[] ReadNotes()
        {
            IRepository repository = new RepositoryNotes();
            IRepositoryItem[] repositoryItemArr = repository.ReadRepositoryItems(null);
            AllListViewItem[] allListViewItemArr = new AllListViewItem[repositoryItemArr.Length];
            for (int i = 0; i < repositoryItemArr.Length; i++)
            {
                AllListViewItem allListView = new AllListViewItem(repositoryItemArr[i]);
                allListView.SubItems.Add(repositoryItemArr[i].CreationTime.ToShortDateString() + " " + repositoryItemArr[i].CreationTime.ToShortTimeString());
                allListView.SubItems.Add(repositoryItemArr[i].ModifiedTime.ToShortDateString() + " " + repositoryItemArr[i].ModifiedTime.ToShortTimeString());
                allListViewItemArr[i] = allListView;
            }
            return allListViewItemArr;
        }

        /// <summary>
        /// Only a RepositoryItemNotes in Tag is written; other Tags are ignored, as in DeleteNote.
        /// </summary>
        public static void WriteNote(ListViewItem item)
        {
            IRepository repository = new RepositoryNotes();
            RepositoryItemNotes repositoryItem = item.Tag as RepositoryItemNotes;
            if (repositoryItem != null)
                repository.WriteRepositoryItem(repositoryItem);
        }

        public static void DeleteNote(ListViewItem item)
        {
            IRepository repository = new RepositoryNotes();
            RepositoryItemNotes repositoryItem = item.Tag as RepositoryItemNotes;
            if (repositoryItem != null)
                repository.DeleteRepositoryItem(repositoryItem);
        }

            #endregion Notes

            #endregion Feeds

            #region Fixed Nodes

        /// <summary>
        /// Adds FreeSpace and TotalSize columns. Every item is cast to RepositoryItemDevices, so
        /// any other type throws InvalidCastException.
        /// </summary>
        public static AllListViewItem[] ReadDevices()
        {
            IRepository repository = new RepositoryDevices();
            IRepositoryItem[] repositoryItemArr = repository.ReadRepositoryItems(null);
            AllListViewItem[] allListViewItemArr = new AllListViewItem[repositoryItemArr.Length];
            for (int i = 0; i < repositoryItemArr.Length; i++)
            {
                AllListViewItem allListView = new AllListViewItem(repositoryItemArr[i]);
                allListView.SubItems.Add(((RepositoryItemDevices)repositoryItemArr[i]).FreeSpace);
                allListView.SubItems.Add(((RepositoryItemDevices)repositoryItemArr[i]).TotalSize);
                allListViewItemArr[i] = allListView;
            }
            return allListViewItemArr;
        }

        /// <summary>
        /// Items are wrapped without extra columns or check state, as in ReadWinTools.
        /// </summary>
        public static AllListViewItem[] ReadSpecialFolders()
        {
            IRepository repository = new RepositorySpecialFolders();
            IRepositoryItem[] repositoryItemArr = repository.ReadRepositoryItems(null);
            AllListViewItem[] allListViewItemArr = new AllListViewItem[repositoryItemArr.Length];
            for (int i = 0; i < repositoryItemArr.Length; i++)
            {
                allListViewItemArr[i] = new AllListViewItem(repositoryItemArr[i]);
            }
            return allListViewItemArr;
        }

        public static AllListViewItem[] ReadWinTools()
        {
            IRepository repository = new RepositoryWinTools();
            IRepositoryItem[] repositoryItemArr = repository.ReadRepositoryItems(null);
            AllListViewItem[] allListViewItemArr = new AllListViewItem[repositoryItemArr.Length];
            for (int i = 0; i < repositoryItemArr.Length; i++)
                allListViewItemArr[i] = new AllListViewItem(repositoryItemArr[i]);
            return allListViewItemArr;
        }

            #endregion Fixed Nodes

            #endregion Groups

            #region Export / Wipe

        public static void Export()
        {
            // Exports the whole StartComp tree, settings and groups together; OpenSubKey returns
            // null when nothing was ever saved.
            // Without the trailing backslash, which Mono keeps in the key's name, where it would
            // escape the closing quote of regedit's argument.
            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(strgCompRegistryLocationVersion.TrimEnd('\\')))
            {
                ExportKey(registryKey);
            }
        }

        /// <summary>
        /// Asks for a target file, then runs regedit with "/e" to write regKey and its subkeys
        /// there, for example /e "C:\out.reg" "HKEY_CURRENT_USER\Software\StartComp". Cancelling
        /// the dialog does nothing.
        /// </summary>
        public static void ExportKey(RegistryKey regKey)
        {
            try
            {
                using (SaveFileDialog saveFileDialogReg = new SaveFileDialog())
                {
                    saveFileDialogReg.Filter = Properties.Resources.registryFilesFilter;
                    saveFileDialogReg.FilterIndex = 1;
                    saveFileDialogReg.RestoreDirectory = true;
                    if (saveFileDialogReg.ShowDialog() == DialogResult.OK)
                    {
                        // FileInfo turns the chosen name into an absolute path, and the quotes
                        // keep paths with spaces as one argument.
                        string quoteFileName = "\"" + new FileInfo(saveFileDialogReg.FileName).FullName + "\"";
                        string keyName = "\"" + regKey.Name + "\"";
                        string argument = strgBatchExportRegistryArgument + quoteFileName + strgBatchWSpace + keyName + strgCommonEmpty;
                        using (Process process = new Process())
                        {
                            process.StartInfo.FileName = "regedit.exe";
                            // Started through the shell, which asks for the elevation that regedit
                            // needs under UAC; the wait blocks the UI thread until the export ends.
                            process.StartInfo.UseShellExecute = true;
                            process.StartInfo.Arguments = argument;
                            process.Start();
                            process.WaitForExit();
                        }
                    }
                }
            }
            catch (Win32Exception e)
            {
                // A Win32Exception from Process.Start, such as a declined elevation prompt, is
                // shown with its message and code, centred on the main form; other exceptions
                // propagate.
                using (TaskDialog taskDialog = new TaskDialog(true))
                {
                    taskDialog.Icon = TaskDialogStandardIcon.Error;
                    taskDialog.Caption = Properties.Resources.error;
                    taskDialog.InstructionText = e.Message;
                    taskDialog.Text = Properties.Resources.insufficientRightsInstruction + " (" + Properties.Resources.error + ": " + e.ErrorCode + ")";
                    taskDialog.StandardButtons = TaskDialogStandardButtons.Ok;
                    taskDialog.OwnerWindowHandle = Program.FindMainFormHandle();
                    taskDialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
                    taskDialog.Cancelable = true;
                    taskDialog.Show();
                }
            }
        }

        /// <summary>
        /// Deletes the Groups tree and the whole Settings tree, visibility subkeys included. The
        /// single-argument DeleteSubKeyTree throws ArgumentException if a tree is missing, and a
        /// failure on the first call leaves Settings in place.
        /// </summary>
        public static void Wipe()
        {
            Registry.CurrentUser.DeleteSubKeyTree(strgCompGroupsRegistryLocation);
            Registry.CurrentUser.DeleteSubKeyTree(strgCompUserSettingsRegistryLocation);
        }

        /// <summary>
        /// Removes only the values directly under Settings, so the next ReadConfiguration falls
        /// back to its defaults; the visibility subkeys and all groups stay.
        /// </summary>
        public static void WipeStartCompSettings()
        {
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(strgCompUserSettingsRegistryLocation, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                string[] valueNames = registryKey.GetValueNames();
                foreach (string name in valueNames)
                {
                    registryKey.DeleteValue(name, false);
                }
            }
        }


        #endregion Export / Wipe

        #endregion Public methods
    }
}
