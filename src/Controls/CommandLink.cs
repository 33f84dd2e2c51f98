/*
 * A Win32 command-link button: CreateParams adds the command-link style, and the note text, shield
 * and image are read and set through button messages sent to Handle. Image and shield exclude each
 * other, because setting Image clears ShieldIcon first. Hovering makes the Parent the form's
 * active control and leaving restores the earlier one, unless the control active at entry is in
 * the skip list. Clicks raise ClickHandler before Click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace StartComp.Controls
{
	public sealed class CommandLink : Button
	{
		/// <summary>
		/// Blocks a repeated enter from overwriting lastActiveControl until the matching leave
		/// clears it.
		/// </summary>
		private bool isMouseOver;
		private Form parentForm;
		private Control lastActiveControl;
		private List<Control> controlsToSkip;
		private bool shieldIconDisplayed;
		private Bitmap image;
		private IntPtr imageIcon;

		/// <summary>
		/// Raised in OnClick before base.OnClick, so its handlers run before those attached to
		/// Click.
		/// </summary>
		public event EventHandler ClickHandler;

		public CommandLink(Form parentForm)
		{
			// The System style lets the native button draw itself, which the command-link style
			// depends on.
			this.FlatStyle = FlatStyle.System;
			this.parentForm = parentForm;
			this.controlsToSkip = new List<Control>();
		}

		public string NoteText
		{
			get
			{
				return GetNote();
			}
			set
			{
				SetNote(value);
			}
		}

		public bool ShieldIcon
		{
			get
			{
				return this.shieldIconDisplayed;
			}
			set
			{
				// The field is stored first, because SetShieldIcon reads ShieldIcon to choose
				// between 1 and 0.
				this.shieldIconDisplayed = value;
				SetShieldIcon();
			}
		}

		public Bitmap Image
		{
			get
			{
				return this.image;
			}
			set
			{
				this.image = value;

				// Image and Shield icons are mutualy exclusive
				ShieldIcon = false;
				SetImage();
			}
		}

		protected override Size DefaultSize
		{
			get
			{
				return new Size(180, 60);
			}
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				createParams.Style = createParams.Style | 0x0E; // BS_COMMANDLINK
				return createParams;
			}
		}

		public void RegisterControlToSkip(Control ctrl)
		{
			this.controlsToSkip.Add(ctrl);
		}

		public void UnregisterControlToSkip(Control ctrl)
		{
			this.controlsToSkip.Remove(ctrl);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			
			// Focus moves only if the button can take focus, no hover is already in progress, and
			// the active control is not registered to skip.
			if (CanFocus  && !this.isMouseOver && !this.controlsToSkip.Contains(this.parentForm.ActiveControl))
			{
				this.isMouseOver = true;
				this.lastActiveControl = this.parentForm.ActiveControl;
				this.parentForm.ActiveControl = Parent;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (this.isMouseOver)
			{
				this.parentForm.ActiveControl = this.lastActiveControl;
				this.lastActiveControl = null;
				this.isMouseOver = false;
			}
			
			base.OnMouseLeave(e);
		}

		protected override void OnClick(EventArgs e)
		{
			if (ClickHandler != null)
			{
				ClickHandler(this, e);
			}
			
			base.OnClick(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Setting Image to null runs its setter, which clears the shield and destroys the
				// last icon handle made by SetImage.
				if (Image != null)
				{
					// Release unmanaged resources
					Image.Dispose();
					Image = null;
				}
				
				if (this.parentForm != null)
				{
					parentForm = null;
				}

				if (this.lastActiveControl != null)
				{
					lastActiveControl = null;
				}

				if (this.controlsToSkip != null)
				{
					this.controlsToSkip.Clear();
					this.controlsToSkip = null;
				}

				this.ClickHandler = null;
				
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Asks for the note length, adds one for the terminating null and reads into a buffer of
		/// that size; a four-character note uses a buffer of five.
		/// </summary>
		private string GetNote()
		{
			IntPtr noteLength = NativeMethods.SendMessage(Handle, NativeMethods.BM_GETNOTELENGTH, IntPtr.Zero, IntPtr.Zero);
			int length = (int)noteLength + 1;
			StringBuilder str = new StringBuilder(length);
			noteLength = NativeMethods.SendMessage(Handle, NativeMethods.BM_GETNOTE, ref length, str);

			return str.ToString();
		}

		private void SetNote(string text)
		{
			// Reading or writing the note goes through Handle, so the native button must exist or
			// is created by this access.
			NativeMethods.SendMessage(Handle, NativeMethods.BM_SETNOTE, 0, text);
		}

		private void SetShieldIcon()
		{
			// Sends 1 to show the shield and 0 to hide it, following the ShieldIcon value.
			NativeMethods.SendMessage(Handle, NativeMethods.BCM_SETSHIELD, IntPtr.Zero, (ShieldIcon ? (IntPtr)1 : (IntPtr)0));
		}

		private void SetImage()
		{
			// GetHicon creates a new icon handle on every call; the button shows it until the next
			// one is set, so the one before is destroyed then, and the last when Image is cleared.
			IntPtr previousIcon = imageIcon;
			imageIcon = Image != null ? Image.GetHicon() : IntPtr.Zero;
			NativeMethods.SendMessage(Handle, NativeMethods.BM_SETIMAGE, NativeMethods.IMAGE_ICON, (int)imageIcon);
			if (previousIcon != IntPtr.Zero) NativeMethods.DestroyIcon(previousIcon);
		}
	}
}
