using System.Windows.Forms;

namespace StartComp.Controls
{
	/// <summary>
	/// List view that uses the Explorer visual theme and draws double-buffered.
	/// </summary>
	public sealed class WinLikeListView : ListView
	{
		private bool initialized;

		#region Constructor

		public WinLikeListView()
		{
			DoubleBuffered = true;
		}

		#endregion Constructor

		#region Properties

		private bool Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}

		#endregion Properties

		#region Class Methods

		protected override void WndProc(ref Message m)
		{
			// WM_PAINT: apply the theme and extended styles.
			if (0x000F == m.Msg) SetExtendedStyle();

			// WM_LBUTTONUP: let the default window procedure handle it first.
			if (0x0202 == m.Msg) this.DefWndProc(ref m);

			base.WndProc(ref m);
		}

		private void SetExtendedStyle()
		{
			// Set the theming for the object letting the basic system shine through.
			if (!Initialized)
			{
				NativeMethods.SetWindowTheme(this.Handle, "explorer", null);
				Initialized = true;
			}

			// Extend the ListView by setting its styles.
			NativeMethods.SendMessage(this.Handle, NativeMethods.LVM_SETEXTENDEDLISTVIEWSTYLE, (uint)0x00010000, (uint)0x00010000);
		}

		#endregion Class Methods
	}
}
