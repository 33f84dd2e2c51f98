/*
 * A ListView that, on every paint, applies the explorer theme once and sends its extended styles,
 * then stretches the first column to fill the width the other columns leave. While LockColumnSize
 * is true, column resizing is blocked in three places: the list's WndProc swallows one header
 * notification, OnKeyDown swallows Ctrl with the Add key, and the nested HeaderControl swallows
 * double-clicks and cursor changes on the header window. HeaderControl is hooked onto that window
 * in OnCreateControl. Group state and footers are set by sending LVM_SETGROUPINFO to the native
 * control on the UI thread. Selecting an item starts a two-second one-shot timer whose handler
 * resets a bold selected item to the list's font.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using StartComp.Tools;

namespace StartComp.Controls
{
	public sealed class AllListView : ListView
	{
		/// <summary>
		/// Pixels taken from the list width for the first column when the vertical scroll bar is
		/// visible; NormalWidh is taken instead when it is not.
		/// </summary>
		private const int ScrollbarWidth = 21;
		private const int NormalWidh = 4;
		/// <summary>
		/// Set after the first paint applies the explorer theme, so SetWindowTheme runs only once
		/// per instance.
		/// </summary>
		private bool initialized;
		/// <summary>
		/// One-shot at 2000 ms and restarted on every selection, so its handler runs two seconds
		/// after the last selection.
		/// </summary>
		private System.Timers.Timer changeSelectedItemFontTimer = new System.Timers.Timer(2000.0);
		/// <summary>
		/// True by default, so columns start locked until a caller clears it.
		/// </summary>
		private bool lockColumnSize = true;
		private HeaderControl headerControl;

		public AllListView()
		{
			ChangeSelectedItemFontTimer.AutoReset = false;
			ChangeSelectedItemFontTimer.Elapsed += new ElapsedEventHandler(ChangeSelectedItemFontTimerElapsed);
			// Elapsed is raised on this control's thread, so the handler can read SelectedItems
			// without Invoke.
			ChangeSelectedItemFontTimer.SynchronizingObject = this;

			DoubleBuffered = true;

			ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(AllListViewItemSelectionChanged);
		}

		protected override void Dispose(bool disposing)
		{
			// The timer would otherwise still fire, and call into the disposed list.
			if (disposing) ChangeSelectedItemFontTimer.Dispose();
			base.Dispose(disposing);
		}

		#region -------------------- Public Properties ---------------------

		public bool LockColumnSize
		{
			get
			{
				return lockColumnSize;
			}
			set
			{
				lockColumnSize = value;
			}
		}

		#endregion -------------------- Public Properties ---------------------

		#region -------------------- Private Properties ---------------------

		private System.Timers.Timer ChangeSelectedItemFontTimer
		{
			get
			{
				return changeSelectedItemFontTimer;
			}
		}

		private bool Initialized
		{
			get
			{
				return initialized;
			}
			set
			{
				initialized = value;
			}
		}

		#endregion -------------------- Private Properties ---------------------

		#region -------------------- Public Methods ---------------------

		/// <summary>
		/// Applies the same state to every group in Groups, one LVM_SETGROUPINFO message per group.
		/// </summary>
		public void SetGroupState(NativeMethods.ListViewGroupState state)
		{
			foreach (ListViewGroup grp in Groups)
			{
				SetGrpState(grp, state);
			}
		}

		public void SetGroupFooter(ListViewGroup lvg, string footerText)
		{
			SetGrpFooter(lvg, footerText);
		}

		#endregion -------------------- Public Methods ---------------------

		#region -------------------- Protected Methods ---------------------

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// Created here because the header window is found through Handle, which exists once
			// the control has been created.
			this.headerControl = new HeaderControl(this);
		}

		#endregion -------------------- Protected Methods ---------------------

		#region -------------------- Private Static Methods ---------------------

		/// <summary>
		/// Reads the non-public ID property of ListViewGroup by reflection and returns null if the
		/// property is absent or does not hold an int; callers then fall back to the group's index.
		/// </summary>
		private static int? GetGroupID(ListViewGroup lstvwgrp)
		{
			int? grpId = null;
			Type groupType = lstvwgrp.GetType();

			if (groupType != null)
			{
				// Get the protected ID property
				PropertyInfo propInfo = groupType.GetProperty("ID", BindingFlags.Instance | BindingFlags.NonPublic);

				if (propInfo != null)
				{
					object id = propInfo.GetValue(lstvwgrp, null);

					if (id != null)
					{
						grpId = id as int?;
					}
				}
			}

			return grpId;
		}

		private delegate void CallBackSetGroupState(ListViewGroup lstvwgrp, NativeMethods.ListViewGroupState state);

		private static void SetGrpState(ListViewGroup lstvwgrp, NativeMethods.ListViewGroupState state)
		{
			if (lstvwgrp == null || lstvwgrp.ListView == null)
			{
				return;
			}

			// Called from another thread, the method re-invokes itself on the list's thread and
			// returns, so the native message is always sent from there.
			if (lstvwgrp.ListView.InvokeRequired)
			{
				lstvwgrp.ListView.Invoke(new CallBackSetGroupState(SetGrpState), new object[] { lstvwgrp, state });
				return;
			}

			int? grpId = GetGroupID(lstvwgrp);
			int groupIndex = lstvwgrp.ListView.Groups.IndexOf(lstvwgrp);

			// The mask limits the message to the State member, so other group settings are left as
			// they are.
			NativeMethods.LVGROUP lvGrp = new NativeMethods.LVGROUP();
			lvGrp.CbSize = Marshal.SizeOf(lvGrp);
			lvGrp.State = state;
			lvGrp.Mask = NativeMethods.ListViewGroupMask.State;

			if (grpId != null)
			{
				lvGrp.IGroupId = grpId.Value;
				NativeMethods.SendMessage(lstvwgrp.ListView.Handle, NativeMethods.LVM_SETGROUPINFO, grpId.Value, ref lvGrp);
			}
			else
			{
				lvGrp.IGroupId = groupIndex;
				NativeMethods.SendMessage(lstvwgrp.ListView.Handle, NativeMethods.LVM_SETGROUPINFO, groupIndex, ref lvGrp);
			}

			// Repaints so the new group state shows at once.
			lstvwgrp.ListView.Refresh();
		}

		private delegate void CallbackSetGroupString(ListViewGroup lstvwgrp, string value);

		private static void SetGrpFooter(ListViewGroup lstvwgrp, string footer)
		{
			if (lstvwgrp == null || lstvwgrp.ListView == null)
			{
				return;
			}

			if (lstvwgrp.ListView.InvokeRequired)
			{
				lstvwgrp.ListView.Invoke(new CallbackSetGroupString(SetGrpFooter), new object[] { lstvwgrp, footer });
				return;
			}

			int? grpId = GetGroupID(lstvwgrp);
			int groupIndex = lstvwgrp.ListView.Groups.IndexOf(lstvwgrp);

			NativeMethods.LVGROUP lvGrp = new NativeMethods.LVGROUP();
			lvGrp.CbSize = Marshal.SizeOf(lvGrp);
			// Only the footer text is sent; unlike SetGrpState, no Refresh follows.
			lvGrp.Mask = NativeMethods.ListViewGroupMask.Footer;
			lvGrp.PszFooter = footer;

			if (grpId != null)
			{
				lvGrp.IGroupId = grpId.Value;
				int lResult = NativeMethods.SendMessage(lstvwgrp.ListView.Handle, NativeMethods.LVM_SETGROUPINFO, grpId.Value, ref lvGrp);
				
				if (lResult == -1)
				{
					return;
				}
			}
			else
			{
				lvGrp.IGroupId = groupIndex;
				NativeMethods.SendMessage(lstvwgrp.ListView.Handle, NativeMethods.LVM_SETGROUPINFO, groupIndex, ref lvGrp);
			}
		}

		#endregion -------------------- Private Static Methods ---------------------

		#region -------------------- Private Methods ---------------------

		private void SetExtendedStyle()
		{
			// The theme is applied once; the extended styles below are sent again on every paint.
			if (!Initialized)
			{
				int result = NativeMethods.SetWindowTheme(Handle, "explorer", null);
				Initialized = true;
			}

			// Enable double buffering
			// Enable transparent background and shadow text
			NativeMethods.SendMessage(Handle, NativeMethods.LVM_SETEXTENDEDLISTVIEWSTYLE, 0x00C10000, 0x00C10000);
		}

		/// <summary>
		/// Gives column 0 whatever width remains after the other columns. Example: Width 500 and
		/// columns 1 onward summing 200 give 500 - 21 - 200 = 279 with the vertical scroll bar
		/// visible, and 500 - 4 - 200 = 296 without it.
		/// </summary>
		private void FixColumnHeaderWidth()
		{
			if (Columns != null && Columns.Count > 0)
			{
				int sum = 0;
				// Starts at 1, so column 0, the one being resized, is left out of the sum.
				for (int i = 1; i < Columns.Count; ++i)
				{
					sum += Columns[i].Width;
				}

				if (ScrollBarInfo.IsScrollBarVisible(Handle, NativeMethods.OBJID.OBJID_VSCROLL))
				{
					Columns[0].Width = Width - AllListView.ScrollbarWidth - sum;
				}
				else
				{
					Columns[0].Width = Width - AllListView.NormalWidh - sum;
				}
			}
		}

		#endregion -------------------- Private Methods ---------------------
		
		#region -------------------- Protected Vitrual Methods ---------------------

		protected override void WndProc(ref Message m)
		{
			// PAINT
			if (m.Msg == 0x0F)
			{
				SetExtendedStyle();
				FixColumnHeaderWidth();
			}

			// NOTIFY
			if (m.Msg == 0x4E)
			{
				// With columns locked, this header notification is answered with 1 and never
				// reaches the base class.
				if (((NativeMethods.NMHDR)m.GetLParam(typeof(NativeMethods.NMHDR))).code == -326)
				{
					if (LockColumnSize)
					{
						m.Result = (IntPtr)1;
						return;
					}
				}
			}

			// Button-up goes to the default window procedure here and then also to base.WndProc
			// below.
			if (m.Msg == 0x0202) // WM_LBUTTONUP = 0x202
			{
				DefWndProc(ref m);
			}

			base.WndProc(ref m);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Ctrl with the Add key is swallowed while columns are locked; otherwise it goes on to
			// the base handler.
			if (e.KeyCode == System.Windows.Forms.Keys.Add && e.Modifiers == System.Windows.Forms.Keys.Control && LockColumnSize)
			{
				e.Handled = true;
				return;
			}

			base.OnKeyDown(e);
		}

		#endregion -------------------- Protected Vitrual Methods ---------------------

		#region -------------------- Inner Classes ---------------------

		/// <summary>
		/// Subclasses the list's header window, so its messages pass through the WndProc below
		/// before default handling.
		/// </summary>
		internal sealed class HeaderControl : NativeWindow
		{
			private AllListView parentListView;

			public HeaderControl(AllListView parentListView)
			{
				this.parentListView = parentListView;

				// LVM_GETHEADER returns the header's handle, and AssignHandle routes that window's
				// messages to this object.
				IntPtr hwnd = NativeMethods.SendMessage(this.parentListView.Handle, NativeMethods.LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
				this.AssignHandle(hwnd);
			}


			protected override void WndProc(ref Message m)
			{
				// While columns are locked, these two messages return 1 and skip default handling;
				// when unlocked, every message passes through.
				if (m.Msg == 0x203 || m.Msg == 0x20) // WM_LBUTTONDBLCLK = 0x203, WM_SETCURSOR = 0x20
				{
					if (parentListView.LockColumnSize)
					{
						m.Result = (IntPtr)1;
						return;
					}
				}

				base.WndProc(ref m);
			}
		}

		#endregion -------------------- Inner Classes ---------------------

		#region -------------------- Event Handlers ---------------------

		/// <summary>
		/// Only selections restart the timer; deselections leave it running.
		/// </summary>
		private void AllListViewItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			if (e.IsSelected)
			{
				if (ChangeSelectedItemFontTimer.Enabled)
				{
					// Stopping first makes Start begin a fresh two-second interval instead of
					// continuing the old one.
					ChangeSelectedItemFontTimer.Enabled = false;
					ChangeSelectedItemFontTimer.Stop();
				}

				ChangeSelectedItemFontTimer.Enabled = true;
				ChangeSelectedItemFontTimer.Start();
			}
		}

		private void ChangeSelectedItemFontTimerElapsed(object sender, ElapsedEventArgs e)
		{
			// Acts only when exactly one item is selected and its font is bold, and then sets that
			// item to the list's own font.
			if ((SelectedItems.Count == 1 && SelectedItems[0] != null) && SelectedItems[0].Font.Bold)
			{
				SelectedItems[0].Font = Font;
			}
		}

		#endregion -------------------- Event Handlers ---------------------
	}
}
