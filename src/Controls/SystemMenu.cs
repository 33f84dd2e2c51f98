using System;
using System.Drawing;

using StartComp.Exceptions;

namespace StartComp.Controls
{
	// This class wraps operations on the unmanaged system menu.

	public sealed class SystemMenu
	{
		#region Class Data Members

		private IntPtr hwndSysMenuOwner = IntPtr.Zero;
		private IntPtr sysMenu = IntPtr.Zero;

		#endregion Class Data Members

		#region Constructor

		/// <summary>
		/// Throws NoSystemMenuException when the window has no system menu.
		/// </summary>
		public SystemMenu(IntPtr hwnd)
		{
			hwndSysMenuOwner = hwnd;

			// WinUser.h: GetSystemMenu(hwnd, false) returns the system menu for modification,
			// GetSystemMenu(hwnd, true) restores the original one.
			sysMenu = NativeMethods.GetSystemMenu(hwnd, 0);

			if (sysMenu == IntPtr.Zero) throw new NoSystemMenuException();
		}

		#endregion Constructor

		#region Properties

		public IntPtr Handle
		{
			get { return sysMenu; }
		}

		#endregion Properties

		#region Class Methods

		// Restores the original SystemMenu.

		public void ResetSystemMenu()
		{
			// Passing 1 restores the default menu, so every item added or removed through this
			// wrapper is undone; that destroys the copy, so the wrapper takes the new one.
			NativeMethods.GetSystemMenu(hwndSysMenuOwner, 1);
			sysMenu = NativeMethods.GetSystemMenu(hwndSysMenuOwner, 0);
		}

		public bool AppendSeparator()
		{
			// Separators carry no id or text.
			return AppendMenu(NativeMethods.MF_SEPARATOR, 0, string.Empty);
		}

		public bool AppendMenu(uint id, string item)
		{
			return NativeMethods.AppendMenu(sysMenu, 0, id, item);
		}

		public bool AppendMenu(uint flags, uint id, string item)
		{
			return NativeMethods.AppendMenu(sysMenu, flags, id, item);
		}

		/* posIsCommand: determines if position is an identifier or a position. */

		public bool InsertSeparator(uint position, bool posIsCommand)
		{
			return InsertMenu(position, NativeMethods.MF_SEPARATOR, 0, string.Empty, posIsCommand);
		}

		public bool InsertMenu(uint position, uint id, string item, bool posIsCommand)
		{
			return InsertMenu(position, 0, id, item, posIsCommand);
		}

		public bool InsertMenu(uint position, uint flags, uint id, string item, bool posIsCommand)
		{
			// Without MF_BYPOSITION, position is read as a command id; with it, as a zero-based
			// index.
			return NativeMethods.InsertMenu(sysMenu, position, flags | (posIsCommand ? 0 : NativeMethods.MF_BYPOSITION), id, item);
		}

		public bool RemoveRestore()
		{
			// System items are removed by command id, so their position in the menu does not
			// matter.
			return RemoveMenu(NativeMethods.SC_RESTORE, true);
		}

		public bool RemoveMove()
		{
			return RemoveMenu(NativeMethods.SC_MOVE, true);
		}

		public bool RemoveSize()
		{
			return RemoveMenu(NativeMethods.SC_SIZE, true);
		}

		public bool RemoveMinimize()
		{
			return RemoveMenu(NativeMethods.SC_MINIMIZE, true);
		}

		public bool RemoveMaximize()
		{
			return RemoveMenu(NativeMethods.SC_MAXIMIZE, true);
		}

		public bool RemoveMenu(uint position, bool posIsCommand)
		{
			return RemoveMenu(position, 0, posIsCommand);
		}

		public bool RemoveMenu(uint position, uint flags, bool posIsCommand)
		{
			return NativeMethods.RemoveMenu(sysMenu, position, flags | (posIsCommand ? 0 : NativeMethods.MF_BYPOSITION));
		}

		public bool SetMenuItemBitmap(uint position, IntPtr hbitmapUnchecked, bool posIsCommand)
		{
			// Only the unchecked bitmap is set; a checked item shows the default check mark.
			return NativeMethods.SetMenuItemBitmaps(sysMenu, position, (posIsCommand ? 0 : NativeMethods.MF_BYPOSITION), hbitmapUnchecked, IntPtr.Zero);
		}

		public bool SetMenuItemBitmap(uint position, Bitmap bitmap, bool posIsCommand)
		{
			// The GDI bitmap handle is created here and passed to the menu.
			IntPtr hbitmapUnchecked = bitmap.GetHbitmap();
			return SetMenuItemBitmap(position, hbitmapUnchecked, posIsCommand);
		}

		public bool VerifyItemId(int id)
		{
			// Custom ids must lie below the system command range.
			return (id < 0xF000 && id > 0);
		}

		#endregion Class Methods
	}
}
