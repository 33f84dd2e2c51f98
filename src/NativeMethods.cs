/*
 * Declares the user32, shell32, uxtheme and dwmapi entry points, the message numbers, the flag
 * enums and the marshalled structures that the program passes to Windows, in one static class with
 * no state of its own. Callers pair them: a message constant goes as msg into the SendMessage
 * overload whose wParam and lParam types fit it, such as LVM_SETGROUPINFO with ref LVGROUP. All
 * the SendMessage overloads bind the same SendMessageW export and differ only in marshalling. Icon
 * handles from SHGetFileInfo or ExtractIconEx belong to the caller, who must free them with
 * DestroyIcon.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using StartComp.Tools;

namespace StartComp
{
	/// <summary>
	/// The Windows API calls and constants that the controls, tools and data layer use.
	/// </summary>
	public static class NativeMethods
	{
		#region Messages and constants

		/// <summary>
		/// For WM_SYSCOMMAND, wParam carries an SC_ command, and Windows uses its low four bits
		/// itself, so compare wParam &amp; 0xFFF0 against the SC_ values.
		/// </summary>
		public const int WM_SYSCOMMAND = 0x0112;
		/// <summary>
		/// For these non-client clicks, wParam is the hit-test code, so HTCLOSE (20) means the
		/// click fell on the title bar's close button.
		/// </summary>
		public const int WM_NCLBUTTONDOWN = 0x00A1;
		public const int WM_NCRBUTTONDOWN = 0x00A4;
		public const int WM_INITMENUPOPUP = 0x0117;
		/// <summary>
		/// Arrives at the window given to RegisterHotKey, with wParam set to the id it was
		/// registered under.
		/// </summary>
		public const int WM_HOTKEY = 0x0312;
		/// <summary>
		/// Windows sends this when composition is turned on or off; extended glass has to be
		/// checked again with DwmIsCompositionEnabled and extended again.
		/// </summary>
		public const int WM_DWMCOMPOSITIONCHANGED = 0x031E;
		/// <summary>
		/// The program's own message (WM_APP + 1): the main form closes when it gets it.
		/// </summary>
		public const int WM_THISAPP_MAINFORM_CLOSE = 0x8001;
		public const int HTCLOSE = 20;

		/// <summary>
		/// Command ids that the program adds to the system menu must stay below 0xF000 so they
		/// don't clash with these SC_ values.
		/// </summary>
		public const uint SC_SIZE = 0xF000;
		public const uint SC_MOVE = 0xF010;
		public const uint SC_MINIMIZE = 0xF020;
		public const uint SC_MAXIMIZE = 0xF030;
		public const uint SC_RESTORE = 0xF120;
		public const uint MF_SEPARATOR = 0x0800;
		/// <summary>
		/// With MF_BYPOSITION, uPosition is a zero-based index; without it, InsertMenu and
		/// RemoveMenu read uPosition as a command id.
		/// </summary>
		public const uint MF_BYPOSITION = 0x0400;

		/// <summary>
		/// Sent through the string lParam overload; a nonzero wParam keeps the cue text visible
		/// while the box has focus.
		/// </summary>
		public const int EM_SETCUEBANNER = 0x1501;
		public const int BM_SETIMAGE = 0x00F7;
		public const int BCM_SETSHIELD = 0x160C;
		/// <summary>
		/// BM_GETNOTE goes through the ref int overload: wParam points to the buffer size in
		/// characters. BM_GETNOTELENGTH leaves out the terminator, so a 5-character note needs a
		/// buffer of 6.
		/// </summary>
		public const int BM_SETNOTE = 0x1609;
		public const int BM_GETNOTE = 0x160A;
		public const int BM_GETNOTELENGTH = 0x160B;
		public const int IMAGE_ICON = 1;

		public const int LVM_GETHEADER = 0x101F;
		public const int LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
		/// <summary>
		/// wParam is the group id and lParam the LVGROUP, so this message uses the ref LVGROUP
		/// overload.
		/// </summary>
		public const int LVM_SETGROUPINFO = 0x1093;

		/// <summary>
		/// Combined and cast to uint for RegisterHotKey's fsModifiers; for example CONTROL | ALT
		/// gives 0x3.
		/// </summary>
		[Flags]
		public enum MOD
		{
			NONE = 0x0,
			ALT = 0x1,
			CONTROL = 0x2,
			SHIFT = 0x4,
			WIN = 0x8
		}

		public enum OBJID
		{
			OBJID_VSCROLL = -5
		}

		/// <summary>
		/// GetIcon | SmallIcon (0x101) makes SHGetFileInfo fill hIcon with the small icon, which
		/// the caller must pass to DestroyIcon.
		/// </summary>
		[Flags]
		public enum SHGFI
		{
			SmallIcon = 0x1,
			GetIcon = 0x100
		}

		/// <summary>
		/// Mask names the LVGROUP fields that Windows reads, and StateMask names which bits of
		/// State count. To collapse a group, set Mask = State, StateMask = Collapsed and State =
		/// Collapsed.
		/// </summary>
		[Flags]
		public enum ListViewGroupMask
		{
			None = 0x0,
			Header = 0x1,
			Footer = 0x2,
			State = 0x4
		}

		[Flags]
		public enum ListViewGroupState
		{
			Normal = 0x0,
			Collapsed = 0x1,
			Hidden = 0x2,
			NoHeader = 0x4,
			Collapsible = 0x8
		}

		#endregion Messages and constants

		#region Structures

		[StructLayout(LayoutKind.Sequential)]
		public struct NMHDR
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
		}

		/// <summary>
		/// cbSize must hold Marshal.SizeOf of this struct before the call: 4 + 16 + 4 + 4 + 4 + 4 +
		/// 24 = 60 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SCROLLBARINFO
		{
			public int cbSize;
			/// <summary>
			/// These four ints take the place of the RECT that Windows writes.
			/// </summary>
			public int rcLeft, rcTop, rcRight, rcBottom;
			public int dxyLineButton;
			public int xyThumbTop;
			public int xyThumbBottom;
			public int reserved;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			public int[] rgstate;
		}

		/// <summary>
		/// 260 is MAX_PATH. The Unicode layout matches SHGetFileInfoW, and cbFileInfo must be
		/// Marshal.SizeOf of this struct.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}

		/// <summary>
		/// CbSize must hold Marshal.SizeOf of this struct, whose layout ends at UAlign. The header
		/// and footer strings marshal as Unicode pointers.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct LVGROUP
		{
			public int CbSize;
			public ListViewGroupMask Mask;
			public string PszHeader;
			public int CchHeader;
			public string PszFooter;
			public int CchFooter;
			public int IGroupId;
			public ListViewGroupState StateMask;
			public ListViewGroupState State;
			public int UAlign;
		}

		#endregion Structures

		#region user32

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, string lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, ref int wParam, StringBuilder lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		public static extern int SendMessage(IntPtr hWnd, int msg, uint wParam, uint lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref LVGROUP lParam);

		/// <summary>
		/// With bRevert 0, this returns the window's own system menu for editing; a nonzero value
		/// restores the default menu and returns no handle.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);

		[DllImport("user32.dll", EntryPoint = "AppendMenuW", CharSet = CharSet.Unicode)]
		public static extern bool AppendMenu(IntPtr hMenu, uint uFlags, uint uIDNewItem, string lpNewItem);

		[DllImport("user32.dll", EntryPoint = "InsertMenuW", CharSet = CharSet.Unicode)]
		public static extern bool InsertMenu(IntPtr hMenu, uint uPosition, uint uFlags, uint uIDNewItem, string lpNewItem);

		[DllImport("user32.dll")]
		public static extern bool RemoveMenu(IntPtr hMenu, uint uPosition, uint uFlags);

		[DllImport("user32.dll")]
		public static extern bool SetMenuItemBitmaps(IntPtr hMenu, uint uPosition, uint uFlags, IntPtr hBitmapUnchecked, IntPtr hBitmapChecked);

		[DllImport("user32.dll")]
		public static extern int GetScrollBarInfo(IntPtr hWnd, OBJID idObject, ref SCROLLBARINFO psbi);

		/// <summary>
		/// Fails when the key combination is already registered; the same window and id must later
		/// be passed to UnregisterHotKey.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

		[DllImport("user32.dll")]
		public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();

		[DllImport("user32.dll")]
		public static extern IntPtr SetCapture(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool DestroyIcon(IntPtr hIcon);

		#endregion user32

		#region shell32, uxtheme, dwmapi

		[DllImport("shell32.dll", EntryPoint = "SHGetFileInfoW", CharSet = CharSet.Unicode)]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

		/// <summary>
		/// Each array needs room for nIcons handles. The return value counts the icons extracted,
		/// and every handle must go to DestroyIcon.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "ExtractIconExW", CharSet = CharSet.Unicode)]
		public static extern uint ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, uint nIcons);

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);

		/// <summary>
		/// The HRESULT is 0 on success, and pfEnabled holds a meaningful value only then.
		/// </summary>
		[DllImport("dwmapi.dll")]
		public static extern int DwmIsCompositionEnabled(out bool pfEnabled);

		/// <summary>
		/// A Margins with all four sides at -1 (IsMarginless) spreads the glass over the whole
		/// client area.
		/// </summary>
		[DllImport("dwmapi.dll")]
		public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref Margins pMarInset);

		#endregion shell32, uxtheme, dwmapi
	}
}
