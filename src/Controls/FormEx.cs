/*
 * Base form that intercepts window messages before the default handling. System-menu commands
 * carrying the custom ids are raised as events, and a move started from the system menu can be
 * blocked. Non-client clicks, menu popups, composition changes and hotkeys are routed to virtual
 * hooks that subclasses override. On load it wraps the window's system menu in a SystemMenu for
 * subclasses to extend, and it offers helpers for hotkeys, screen extents and bringing the window
 * forward.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;

using StartComp.Exceptions;

namespace StartComp.Controls
{
	public abstract class FormEx : Form
	{
		/// <summary>
		/// WndProc compares these ids with the whole WParam, so items appended to the system menu
		/// must use exactly these values to raise the events.
		/// </summary>
		protected const int InfoId = 256, HelpId = 257, HistoryId = 259, SettingsId = 260;

		private SystemMenu formSystemMenu;
		private bool isFormMoveable;

		#region Events

		public event EventHandler OnInfo;

		public event EventHandler OnHelp;

		public event EventHandler OnHistory;

		public event EventHandler OnSettings;

		#endregion Events

		#region Properties

		protected SystemMenu FormSystemMenu
		{
			get { return formSystemMenu; }
			set { formSystemMenu = value; }
		}

		protected bool IsFormMoveable
		{
			get { return isFormMoveable; }
			set { isFormMoveable = value; }
		}

		#endregion Properties

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			OnInitSystemMenu();
		}

		protected override void WndProc(ref Message m)
		{
			// System Menu item handler.
			if (NativeMethods.WM_SYSCOMMAND == m.Msg)
			{
				// The low four bits of an SC_* command are masked off before comparing. Returning
				// early skips base.WndProc, so the move never starts.
				if (!IsFormMoveable)
				{
					// Check if Move menu item is pressed; if so return.
					if (((int)m.WParam & 0xFFF0) == NativeMethods.SC_MOVE) return;
				}

				// When no handler is attached, the case breaks and the message still reaches
				// base.WndProc.
				switch ((int)m.WParam)
				{
					case InfoId:
						if (OnInfo != null) { OnInfo(this, new EventArgs()); return; }
						break;
					case HelpId:
						if (OnHelp != null) { OnHelp(this, new EventArgs()); return; }
						break;
					case HistoryId:
						if (OnHistory != null) { OnHistory(this, new EventArgs()); return; }
						break;
					case SettingsId:
						if (OnSettings != null) { OnSettings(this, new EventArgs()); return; }
						break;
				}
			}

			// A hook that returns true consumes its message, and base.WndProc is then skipped.
			if (NativeMethods.WM_NCLBUTTONDOWN == m.Msg && OnNclButtonDown(m)) return;

			if (NativeMethods.WM_NCRBUTTONDOWN == m.Msg && NativeMethods.HTCLOSE == (int)m.WParam && OnNcrButtonOnCloseDown(m)) return;

			if (NativeMethods.WM_INITMENUPOPUP == m.Msg && OnInitMenuPopup(m)) return;

			// These two messages only trigger the hook; the message still goes on to base.WndProc
			// afterwards.
			if (NativeMethods.WM_DWMCOMPOSITIONCHANGED == m.Msg || 0x0320 == m.Msg) OnDwmCompositionChanged();

			if (NativeMethods.WM_HOTKEY == m.Msg) OnHotkey();

			if (m.Msg == NativeMethods.WM_THISAPP_MAINFORM_CLOSE) Close();

			base.WndProc(ref m);
		}

		#region Class Methods

		protected virtual bool OnInitSystemMenu()
		{
			if ((formSystemMenu = new SystemMenu(this.Handle)) == null) return false;

			return true;
		}

		protected virtual bool OnNclButtonDown(Message message)
		{
			return false;
		}

		protected virtual bool OnNcrButtonOnCloseDown(Message message)
		{
			return false;
		}

		protected virtual bool OnInitMenuPopup(Message message)
		{
			return false;
		}

		protected virtual void OnDwmCompositionChanged()
		{
		}

		protected virtual void OnHotkey()
		{
		}

		/// <summary>
		/// Returns the summed working-area width of screens 0 through screenNumber, with that
		/// screen's working-area height. For example, screens 1920 and 1280 wide give a width of
		/// 3200 for screenNumber 1. A number past the last screen yields (0,0), while a negative
		/// one passes the check and throws on the array index.
		/// </summary>
		protected Point GetMonitorInfoEx(int screenNumber)
		{
			// Get the available screen bounds.
			if (screenNumber >= Screen.AllScreens.Count()) return new Point();
			int multimonitorWidth = 0;
			int multimonitorHeight = Screen.AllScreens[screenNumber].WorkingArea.Height;
			for (int i = 0; i <= screenNumber; ++i) multimonitorWidth += Screen.AllScreens[i].WorkingArea.Width;

			return new Point(multimonitorWidth, multimonitorHeight);
		}

		/// <summary>
		/// The hotkey id is this form's hash code, so UninstallHotKey must run on the same instance
		/// to unregister it. Presses arrive as WM_HOTKEY and reach OnHotkey.
		/// </summary>
		protected void InstallHotKey(Keys key, NativeMethods.MOD fsmodifiers)
		{
			// Register a hotkey.
			NativeMethods.RegisterHotKey(this.Handle, this.GetHashCode(), (uint)fsmodifiers, (uint)key);
		}

		protected void UninstallHotKey()
		{
			NativeMethods.UnregisterHotKey(this.Handle, this.GetHashCode());
		}

		protected void SetToForeground()
		{
			NativeMethods.SetForegroundWindow(this.Handle);
		}

		#endregion Class Methods
	}
}
