using System;
using System.IO;

namespace StartComp.Data.Repositories
{
    /// <summary>
    /// Fixed list of Control Panel items, each opened through control.exe with its canonical name.
    /// Nothing is stored, so the write, delete and count members do nothing.
    /// </summary>
    public sealed class RepositoryWinTools : Interfaces.IRepository
    {
        private Guid repositoryGuid = Base.RepositoryInfo.GuidWinTools;

        public Guid RepositoryGuid
        {
            get
            {
                return repositoryGuid;
            }
        }

        /// <summary>
        /// The parameter is not read. Display texts are literal English strings rather than
        /// resources, and the entries follow the alphabetical order of those texts.
        /// </summary>
        public Interfaces.IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            System.Collections.Generic.List<Interfaces.IRepositoryItem> imem = new System.Collections.Generic.List<Interfaces.IRepositoryItem>();
            // SystemDirectory has no trailing separator, so the backslash is needed:
            // C:\Windows\system32 becomes C:\Windows\system32\control.exe.
            string tmpStr = Environment.SystemDirectory + "\\control.exe";
            FileInfo ctlFile = new FileInfo(tmpStr);
            // Constructing FileInfo does not touch the disk, so every entry is added even when
            // control.exe is absent at that path.
            if (ctlFile != null)
            {
                // ************************************ ROOT ************************************
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Action Center", ctlFile, "/name Microsoft.ActionCenter"));
                // All entries share this one FileInfo instance. Each argument is "/name" followed
                // by the item's canonical name, which control.exe uses to pick the item to open.
                // The name is written out per entry, not derived from the display text.
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Administrative Tools", ctlFile, "/name Microsoft.AdministrativeTools"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("AutoPlay", ctlFile, "/name Microsoft.AutoPlay"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Backup and Restore", ctlFile, "/name Microsoft.BackupAndRestore"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Biometric Devices", ctlFile, "/name Microsoft.BiometricDevices"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("BitLocker Drive Encryption", ctlFile, "/name Microsoft.BitLockerDriveEncryption"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Color Management", ctlFile, "/name Microsoft.ColorManagement"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Credential Manager", ctlFile, "/name Microsoft.CredentialManager"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Date and Time", ctlFile, "/name Microsoft.DateAndTime"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Default Location", ctlFile, "/name Microsoft.DefaultLocation"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Default Programs", ctlFile, "/name Microsoft.DefaultPrograms"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Desktop Gadgets", ctlFile, "/name Microsoft.DesktopGadgets"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Device Manager", ctlFile, "/name Microsoft.DeviceManager"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Devices and Printers", ctlFile, "/name Microsoft.DevicesAndPrinters"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Display", ctlFile, "/name Microsoft.Display"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Ease of Access Center", ctlFile, "/name Microsoft.EaseOfAccessCenter"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Folder Options", ctlFile, "/name Microsoft.FolderOptions"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Fonts", ctlFile, "/name Microsoft.Fonts"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Game Controllers", ctlFile, "/name Microsoft.GameControllers"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Get Programs", ctlFile, "/name Microsoft.GetPrograms"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Getting Started", ctlFile, "/name Microsoft.GettingStarted"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("HomeGroup", ctlFile, "/name Microsoft.HomeGroup"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Indexing Options", ctlFile, "/name Microsoft.IndexingOptions"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Infrared", ctlFile, "/name Microsoft.Infrared"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Internet Options", ctlFile, "/name Microsoft.InternetOptions"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("iSCSI Initiator", ctlFile, "/name Microsoft.iSCSIInitiator"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Keyboard", ctlFile, "/name Microsoft.Keyboard"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Location and other Sensors", ctlFile, "/name Microsoft.LocationAndOtherSensors"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Mouse", ctlFile, "/name Microsoft.Mouse"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Network and Sharing Center", ctlFile, "/name Microsoft.NetworkAndSharingCenter"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Notification Area Icons", ctlFile, "/name Microsoft.NotificationAreaIcons"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Offline Files", ctlFile, "/name Microsoft.OfflineFiles"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Parental Controls", ctlFile, "/name Microsoft.ParentalControls"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Pen and Touch", ctlFile, "/name Microsoft.PenAndTouch"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("People Near Me", ctlFile, "/name Microsoft.PeopleNearMe"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Performance Information and Tools", ctlFile, "/name Microsoft.PerformanceInformationAndTools"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Personalization", ctlFile, "/name Microsoft.Personalization"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Phone and Modem", ctlFile, "/name Microsoft.PhoneAndModem"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Power Options", ctlFile, "/name Microsoft.PowerOptions"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Programs and Features", ctlFile, "/name Microsoft.ProgramsAndFeatures"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Recovery", ctlFile, "/name Microsoft.Recovery"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Region and Language", ctlFile, "/name Microsoft.RegionAndLanguage"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("RemoteApp and Desktop Connections", ctlFile, "/name Microsoft.RemoteAppAndDesktopConnections"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Scanners and Cameras", ctlFile, "/name Microsoft.ScannersAndCameras"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Sound", ctlFile, "/name Microsoft.Sound"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Speech Recognition", ctlFile, "/name Microsoft.SpeechRecognition"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Sync Center", ctlFile, "/name Microsoft.SyncCenter"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("System", ctlFile, "/name Microsoft.System"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Tablet PC Settings", ctlFile, "/name Microsoft.TabletPCSettings"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Taskbar and Start Menu", ctlFile, "/name Microsoft.TaskbarAndStartMenu"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Text to Speech", ctlFile, "/name Microsoft.TextToSpeech"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Troubleshooting", ctlFile, "/name Microsoft.Troubleshooting"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("User Accounts", ctlFile, "/name Microsoft.UserAccounts"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Windows Anytime Upgrade", ctlFile, "/name Microsoft.WindowsAnytimeUpgrade"));
                // The canonical name can differ from the display text: "Windows CardSpace" maps to
                // Microsoft.CardSpace, not Microsoft.WindowsCardSpace.
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Windows CardSpace", ctlFile, "/name Microsoft.CardSpace"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Windows Defender", ctlFile, "/name Microsoft.WindowsDefender"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Windows Firewall", ctlFile, "/name Microsoft.WindowsFirewall"));
                // Likewise, "Windows Mobility Center" maps to Microsoft.MobilityCenter.
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Windows Mobility Center", ctlFile, "/name Microsoft.MobilityCenter"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Windows SideShow", ctlFile, "/name Microsoft.WindowsSideShow"));
                imem.Add(new RepositoryItems.RepositoryItemWinTools("Windows Update", ctlFile, "/name Microsoft.WindowsUpdate"));
            }

            return imem.ToArray();
        }

        public void WriteRepositoryItem(Interfaces.IRepositoryItem repositoryItem)
        { }

        public void DeleteRepositoryItem(Interfaces.IRepositoryItem repositoryItem)
        { }

        /// <summary>
        /// Returns 0 without building the list.
        /// </summary>
        public int ReadRepositoryItemCount()
        {
            return 0;
        }
    }
}
