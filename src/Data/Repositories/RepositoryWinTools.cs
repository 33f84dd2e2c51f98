/*
 * Offers a fixed list of Control Panel items, each launched through control.exe in the system
 * directory with a "/name" argument. Every read builds new RepositoryItemWinTools objects that all
 * share one FileInfo for control.exe and differ in display text and argument. The list is the same
 * on every machine: nothing here checks that a named panel exists on the running system. Nothing
 * is stored, so the write, delete and count members leave the list unchanged.
 */
using System;
using System.IO;

namespace StartComp.Data.Repositories
{
    public sealed class RepositoryWinTools : Interfaces.IRepository
    {
        /// <summary>
        /// Same constant that each RepositoryItemWinTools stamps on itself, so the repository and
        /// its items agree.
        /// </summary>
        private Guid repositoryGuid = Base.RepositoryInfo.GuidWinTools;

        public Guid RepositoryGuid
        {
            get
            {
                return repositoryGuid;
            }
        }

        /// <summary>
        /// Returns new objects on each call. Their constructor supplies no item GUID, so each item
        /// gets a random ItemGuid that differs between calls.
        /// </summary>
        public Interfaces.IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            System.Collections.Generic.List<Interfaces.IRepositoryItem> items = new System.Collections.Generic.List<Interfaces.IRepositoryItem>();
            // Building a FileInfo does not touch the disk, so the list is produced even when
            // control.exe is absent. This single instance is referenced by all items; replacing
            // one item's ItemLink through its setter does not affect the others.
            FileInfo ctlFile = new FileInfo(Environment.SystemDirectory + "\\control.exe");
            // The block adds 60 entries, ordered alphabetically by display name without regard to
            // case. Each argument is "/name" followed by a canonical "Microsoft." name.
            if (ctlFile != null)
            {
                // ************************************ ROOT ************************************
                items.Add(new RepositoryItems.RepositoryItemWinTools("Action Center", ctlFile, "/name Microsoft.ActionCenter"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Administrative Tools", ctlFile, "/name Microsoft.AdministrativeTools"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("AutoPlay", ctlFile, "/name Microsoft.AutoPlay"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Backup and Restore", ctlFile, "/name Microsoft.BackupAndRestore"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Biometric Devices", ctlFile, "/name Microsoft.BiometricDevices"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("BitLocker Drive Encryption", ctlFile, "/name Microsoft.BitLockerDriveEncryption"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Color Management", ctlFile, "/name Microsoft.ColorManagement"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Credential Manager", ctlFile, "/name Microsoft.CredentialManager"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Date and Time", ctlFile, "/name Microsoft.DateAndTime"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Default Location", ctlFile, "/name Microsoft.DefaultLocation"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Default Programs", ctlFile, "/name Microsoft.DefaultPrograms"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Desktop Gadgets", ctlFile, "/name Microsoft.DesktopGadgets"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Device Manager", ctlFile, "/name Microsoft.DeviceManager"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Devices and Printers", ctlFile, "/name Microsoft.DevicesAndPrinters"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Display", ctlFile, "/name Microsoft.Display"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Ease of Access Center", ctlFile, "/name Microsoft.EaseOfAccessCenter"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Folder Options", ctlFile, "/name Microsoft.FolderOptions"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Fonts", ctlFile, "/name Microsoft.Fonts"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Game Controllers", ctlFile, "/name Microsoft.GameControllers"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Get Programs", ctlFile, "/name Microsoft.GetPrograms"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Getting Started", ctlFile, "/name Microsoft.GettingStarted"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("HomeGroup", ctlFile, "/name Microsoft.HomeGroup"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Indexing Options", ctlFile, "/name Microsoft.IndexingOptions"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Infrared", ctlFile, "/name Microsoft.Infrared"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Internet Options", ctlFile, "/name Microsoft.InternetOptions"));
                // The lower-case first letter is kept in both the label and the argument. The
                // entry sits after "Internet Options" because the order ignores case.
                items.Add(new RepositoryItems.RepositoryItemWinTools("iSCSI Initiator", ctlFile, "/name Microsoft.iSCSIInitiator"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Keyboard", ctlFile, "/name Microsoft.Keyboard"));
                // The label writes "other" in lower case while the canonical name capitalizes it,
                // so labels are not always a case-exact source for arguments.
                items.Add(new RepositoryItems.RepositoryItemWinTools("Location and other Sensors", ctlFile, "/name Microsoft.LocationAndOtherSensors"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Mouse", ctlFile, "/name Microsoft.Mouse"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Network and Sharing Center", ctlFile, "/name Microsoft.NetworkAndSharingCenter"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Notification Area Icons", ctlFile, "/name Microsoft.NotificationAreaIcons"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Offline Files", ctlFile, "/name Microsoft.OfflineFiles"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Parental Controls", ctlFile, "/name Microsoft.ParentalControls"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Pen and Touch", ctlFile, "/name Microsoft.PenAndTouch"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("People Near Me", ctlFile, "/name Microsoft.PeopleNearMe"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Performance Information and Tools", ctlFile, "/name Microsoft.PerformanceInformationAndTools"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Personalization", ctlFile, "/name Microsoft.Personalization"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Phone and Modem", ctlFile, "/name Microsoft.PhoneAndModem"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Power Options", ctlFile, "/name Microsoft.PowerOptions"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Programs and Features", ctlFile, "/name Microsoft.ProgramsAndFeatures"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Recovery", ctlFile, "/name Microsoft.Recovery"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Region and Language", ctlFile, "/name Microsoft.RegionAndLanguage"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("RemoteApp and Desktop Connections", ctlFile, "/name Microsoft.RemoteAppAndDesktopConnections"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Scanners and Cameras", ctlFile, "/name Microsoft.ScannersAndCameras"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Sound", ctlFile, "/name Microsoft.Sound"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Speech Recognition", ctlFile, "/name Microsoft.SpeechRecognition"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Sync Center", ctlFile, "/name Microsoft.SyncCenter"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("System", ctlFile, "/name Microsoft.System"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Tablet PC Settings", ctlFile, "/name Microsoft.TabletPCSettings"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Taskbar and Start Menu", ctlFile, "/name Microsoft.TaskbarAndStartMenu"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Text to Speech", ctlFile, "/name Microsoft.TextToSpeech"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Troubleshooting", ctlFile, "/name Microsoft.Troubleshooting"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("User Accounts", ctlFile, "/name Microsoft.UserAccounts"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Windows Anytime Upgrade", ctlFile, "/name Microsoft.WindowsAnytimeUpgrade"));
                // The canonical name drops the "Windows" prefix of the label. Here the argument
                // cannot be derived by removing spaces from the display text.
                items.Add(new RepositoryItems.RepositoryItemWinTools("Windows CardSpace", ctlFile, "/name Microsoft.CardSpace"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Windows Defender", ctlFile, "/name Microsoft.WindowsDefender"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Windows Firewall", ctlFile, "/name Microsoft.WindowsFirewall"));
                // As with CardSpace, the canonical name omits the "Windows" prefix.
                items.Add(new RepositoryItems.RepositoryItemWinTools("Windows Mobility Center", ctlFile, "/name Microsoft.MobilityCenter"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Windows SideShow", ctlFile, "/name Microsoft.WindowsSideShow"));
                items.Add(new RepositoryItems.RepositoryItemWinTools("Windows Update", ctlFile, "/name Microsoft.WindowsUpdate"));
            }

            return items.ToArray();
        }

        /// <summary>
        /// Write and delete do nothing, because the list is rebuilt on every read and no state is
        /// kept.
        /// </summary>
        public void WriteRepositoryItem(Interfaces.IRepositoryItem repositoryItem)
        { }

        public void DeleteRepositoryItem(Interfaces.IRepositoryItem repositoryItem)
        { }

        /// <summary>
        /// Returns 0 without building the list, so it does not equal the 60 entries that
        /// ReadRepositoryItems returns.
        /// </summary>
        public int ReadRepositoryItemCount()
        {
            return 0;
        }
    }
}
