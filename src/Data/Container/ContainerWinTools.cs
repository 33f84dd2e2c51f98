/*
 * Supplies a fixed list of Windows Control Panel applets as container items. Each item launches
 * control.exe with a /name argument that selects the applet by its canonical name.
 * ReadContainerItems builds the whole list anew on every call, with all items sharing one FileInfo
 * for control.exe, and nothing is read from or written to storage. The write and delete methods do
 * nothing and the count method returns zero, so the list cannot be edited or persisted through
 * this container.
 */
namespace StartComp.Data.Container
{
    using StartComp.Data.ContainerItem;
    using StartComp.Data.Interfaces;

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;

    /// <summary>
    /// Implements IContainer like ContainerStandard, so callers can read either one through the
    /// same interface.
    /// </summary>
    public class ContainerWinTools : IContainer
    {
        /// <summary>
        /// The GUID comes from Containers.GuidWinTools rather than from a constructor argument, so
        /// every instance reports the same container.
        /// </summary>
        private Guid containerGuid = Containers.GuidWinTools;

        public Guid ContainerGuid
        {
            get { return this.containerGuid; }
        }

        /// <summary>
        /// Returns 60 items ordered alphabetically by display text, in a new array of new item
        /// objects each time.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "Reviewed. Suppression is OK here.")]
        public IContainerItem[] ReadContainerItems(Guid? containerGuid = null)
        {
            var items = new List<IContainerItem>();
            // Environment.SystemDirectory has no trailing separator, so the backslash is added
            // here; a usual install gives a path such as C:\Windows\system32\control.exe.
            String containerItemPath = Environment.SystemDirectory + "\\control.exe";
            // FileInfo only wraps the path and does not check that the file exists, so the list is
            // built even where control.exe cannot be found.
            var fileInfo = new FileInfo(containerItemPath);

            if (fileInfo != null)
            {
                // The first argument is the display text and the third is the argument string
                // passed to control.exe. The two need not match word for word, so only the
                // canonical name after /name decides which applet opens.
                items.Add(new ContainerItemWinTools("Action Center", fileInfo, @"/name Microsoft.ActionCenter"));
                items.Add(new ContainerItemWinTools("Administrative Tools", fileInfo, @"/name Microsoft.AdministrativeTools"));
                items.Add(new ContainerItemWinTools("AutoPlay", fileInfo, @"/name Microsoft.AutoPlay"));
                items.Add(new ContainerItemWinTools("Backup and Restore", fileInfo, @"/name Microsoft.BackupAndRestore"));
                items.Add(new ContainerItemWinTools("Biometric Devices", fileInfo, @"/name Microsoft.BiometricDevices"));
                items.Add(new ContainerItemWinTools("BitLocker Drive Encryption", fileInfo, @"/name Microsoft.BitLockerDriveEncryption"));
                items.Add(new ContainerItemWinTools("Color Management", fileInfo, @"/name Microsoft.ColorManagement"));
                items.Add(new ContainerItemWinTools("Credential Manager", fileInfo, @"/name Microsoft.CredentialManager"));
                items.Add(new ContainerItemWinTools("Date and Time", fileInfo, @"/name Microsoft.DateAndTime"));
                items.Add(new ContainerItemWinTools("Default Location", fileInfo, @"/name Microsoft.DefaultLocation"));
                items.Add(new ContainerItemWinTools("Default Programs", fileInfo, @"/name Microsoft.DefaultPrograms"));
                // Some of these canonical names, such as Microsoft.DesktopGadgets and
                // Microsoft.CardSpace, exist only on certain Windows versions. The list includes
                // them regardless, and Windows, not this code, decides how control.exe handles a
                // name it does not know.
                items.Add(new ContainerItemWinTools("Desktop Gadgets", fileInfo, @"/name Microsoft.DesktopGadgets"));
                items.Add(new ContainerItemWinTools("Device Manager", fileInfo, @"/name Microsoft.DeviceManager"));
                items.Add(new ContainerItemWinTools("Devices and Printers", fileInfo, @"/name Microsoft.DevicesAndPrinters"));
                items.Add(new ContainerItemWinTools("Display", fileInfo, @"/name Microsoft.Display"));
                items.Add(new ContainerItemWinTools("Ease of Access Center", fileInfo, @"/name Microsoft.EaseOfAccessCenter"));
                items.Add(new ContainerItemWinTools("Folder Options", fileInfo, @"/name Microsoft.FolderOptions"));
                items.Add(new ContainerItemWinTools("Fonts", fileInfo, @"/name Microsoft.Fonts"));
                items.Add(new ContainerItemWinTools("Game Controllers", fileInfo, @"/name Microsoft.GameControllers"));
                items.Add(new ContainerItemWinTools("Get Programs", fileInfo, @"/name Microsoft.GetPrograms"));
                items.Add(new ContainerItemWinTools("Getting Started", fileInfo, @"/name Microsoft.GettingStarted"));
                items.Add(new ContainerItemWinTools("HomeGroup", fileInfo, @"/name Microsoft.HomeGroup"));
                items.Add(new ContainerItemWinTools("Indexing Options", fileInfo, @"/name Microsoft.IndexingOptions"));
                items.Add(new ContainerItemWinTools("Infrared", fileInfo, @"/name Microsoft.Infrared"));
                items.Add(new ContainerItemWinTools("Internet Options", fileInfo, @"/name Microsoft.InternetOptions"));
                items.Add(new ContainerItemWinTools("iSCSI Initiator", fileInfo, @"/name Microsoft.iSCSIInitiator"));
                items.Add(new ContainerItemWinTools("Keyboard", fileInfo, @"/name Microsoft.Keyboard"));
                items.Add(new ContainerItemWinTools("Location and other Sensors", fileInfo, @"/name Microsoft.LocationAndOtherSensors"));
                items.Add(new ContainerItemWinTools("Mouse", fileInfo, @"/name Microsoft.Mouse"));
                items.Add(new ContainerItemWinTools("Network and Sharing Center", fileInfo, @"/name Microsoft.NetworkAndSharingCenter"));
                items.Add(new ContainerItemWinTools("Notification Area Icons", fileInfo, @"/name Microsoft.NotificationAreaIcons"));
                items.Add(new ContainerItemWinTools("Offline Files", fileInfo, @"/name Microsoft.OfflineFiles"));
                items.Add(new ContainerItemWinTools("Parental Controls", fileInfo, @"/name Microsoft.ParentalControls"));
                items.Add(new ContainerItemWinTools("Pen and Touch", fileInfo, @"/name Microsoft.PenAndTouch"));
                items.Add(new ContainerItemWinTools("People Near Me", fileInfo, @"/name Microsoft.PeopleNearMe"));
                items.Add(new ContainerItemWinTools("Performance Information and Tools", fileInfo, @"/name Microsoft.PerformanceInformationAndTools"));
                items.Add(new ContainerItemWinTools("Personalization", fileInfo, @"/name Microsoft.Personalization"));
                items.Add(new ContainerItemWinTools("Phone and Modem", fileInfo, @"/name Microsoft.PhoneAndModem"));
                items.Add(new ContainerItemWinTools("Power Options", fileInfo, @"/name Microsoft.PowerOptions"));
                items.Add(new ContainerItemWinTools("Programs and Features", fileInfo, @"/name Microsoft.ProgramsAndFeatures"));
                items.Add(new ContainerItemWinTools("Recovery", fileInfo, @"/name Microsoft.Recovery"));
                items.Add(new ContainerItemWinTools("Region and Language", fileInfo, @"/name Microsoft.RegionAndLanguage"));
                items.Add(new ContainerItemWinTools("RemoteApp and Desktop Connections", fileInfo, @"/name Microsoft.RemoteAppAndDesktopConnections"));
                items.Add(new ContainerItemWinTools("Scanners and Cameras", fileInfo, @"/name Microsoft.ScannersAndCameras"));
                items.Add(new ContainerItemWinTools("Sound", fileInfo, @"/name Microsoft.Sound"));
                items.Add(new ContainerItemWinTools("Speech Recognition", fileInfo, @"/name Microsoft.SpeechRecognition"));
                items.Add(new ContainerItemWinTools("Sync Center", fileInfo, @"/name Microsoft.SyncCenter"));
                items.Add(new ContainerItemWinTools("System", fileInfo, @"/name Microsoft.System"));
                items.Add(new ContainerItemWinTools("Tablet PC Settings", fileInfo, @"/name Microsoft.TabletPCSettings"));
                items.Add(new ContainerItemWinTools("Taskbar and Start Menu", fileInfo, @"/name Microsoft.TaskbarAndStartMenu"));
                items.Add(new ContainerItemWinTools("Text to Speech", fileInfo, @"/name Microsoft.TextToSpeech"));
                items.Add(new ContainerItemWinTools("Troubleshooting", fileInfo, @"/name Microsoft.Troubleshooting"));
                items.Add(new ContainerItemWinTools("User Accounts", fileInfo, @"/name Microsoft.UserAccounts"));
                items.Add(new ContainerItemWinTools("Windows Anytime Upgrade", fileInfo, @"/name Microsoft.WindowsAnytimeUpgrade"));
                // The canonical name drops the Windows prefix here and for Windows Mobility
                // Center, so neither the text nor the argument can be derived mechanically from
                // the other.
                items.Add(new ContainerItemWinTools("Windows CardSpace", fileInfo, @"/name Microsoft.CardSpace"));
                items.Add(new ContainerItemWinTools("Windows Defender", fileInfo, @"/name Microsoft.WindowsDefender"));
                items.Add(new ContainerItemWinTools("Windows Firewall", fileInfo, @"/name Microsoft.WindowsFirewall"));
                items.Add(new ContainerItemWinTools("Windows Mobility Center", fileInfo, @"/name Microsoft.MobilityCenter"));
                items.Add(new ContainerItemWinTools("Windows SideShow", fileInfo, @"/name Microsoft.WindowsSideShow"));
                items.Add(new ContainerItemWinTools("Windows Update", fileInfo, @"/name Microsoft.WindowsUpdate"));
            }

            // ToArray copies the list, so each caller gets its own fixed-size array of the 60
            // items.
            return items.ToArray();
        }

        /// <summary>
        /// Does nothing, because the applet list is fixed in code and there is no storage to write
        /// an item to.
        /// </summary>
        public void WriteContainerItem(IContainerItem containerItem)
        {
        }

        /// <summary>
        /// Also does nothing, so a deleted item is returned again by the next ReadContainerItems
        /// call.
        /// </summary>
        public void DeleteContainerItem(IContainerItem containerItem)
        {
        }

        /// <summary>
        /// Returns zero regardless of the list ReadContainerItems builds, so a caller comparing
        /// this count with the read result will see the two differ.
        /// </summary>
        public int ReadContainerItemCount()
        {
            return 0;
        }
    }
}
