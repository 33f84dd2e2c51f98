/*
 * A borderless search field made of a text box and a clickable search icon inside one control.
 * Focus events from the outer control and the inner text box both end in SetActive, which swaps
 * between active and inactive colours; the box stays active while it holds text. Typing swaps the
 * icon and the font style, and clicking the icon or pressing Esc clears the text. The cue banner
 * is sent to the native text box whenever its text or focus setting changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

using StartComp.Properties;

namespace StartComp.Controls
{
	public sealed class SearchBox : Control
	{
		#region Class Data Members

		/// <summary>
		/// True while the active colours and blue border are shown; only SetActive changes it.
		/// </summary>
		private bool active;

		private string cueBannerText = string.Empty;

		// Color of the button when the mouse is over it.
		Color hoverButtonColor = SystemColors.GradientInactiveCaption;

		#endregion Class Data Members

		#region Custom Controls

		private TextBox searchTextbox;
		private PictureBox searchImage;

		#endregion Custom Controls

		#region Events

		/// <summary>
		/// Subscribers attach directly to the inner text box, so they are notified of each edit
		/// made there.
		/// </summary>
		public new event EventHandler TextChanged
		{
			add { searchTextbox.TextChanged += value; }
			remove { searchTextbox.TextChanged -= value; }
		}

		#endregion Events

		#region Properties

		/// <summary>
		/// The searched text lives in the inner text box, and this property reads and writes it
		/// there.
		/// </summary>
		public new string Text
		{
			get { return searchTextbox.Text; }
			set { searchTextbox.Text = value; }
		}

		public bool Multiline
		{
			get { return searchTextbox.Multiline; }
		}

		public Color HoverButtonColor
		{
			get { return hoverButtonColor; }
			set { hoverButtonColor = value; }
		}

		// Color of the text when SearchBox has focus.
		private Color activeForeColor = Color.Black;
		public Color ActiveForeColor
		{
			get { return activeForeColor; }
			set { activeForeColor = value; }
		}

		// Color of the background when SearchBox has focus.
		private Color activeBackColor = Color.White;
		public Color ActiveBackColor
		{
			get { return activeBackColor; }
			set { activeBackColor = value; }
		}

		// Color of the text when SearhcBox does not have focus.
		private Color inactiveForeColor = SystemColors.InactiveCaptionText;
		public Color InactiveForeColor
		{
			get { return inactiveForeColor; }
			set { inactiveForeColor = value; }
		}

		// Color of the background when SearchBox does not have focus.
		private Color inactiveBackColor = SystemColors.InactiveBorder;
		public Color InactiveBackColor
		{
			get { return inactiveBackColor; }
			set { inactiveBackColor = value; }
		}

		// Text to display as hint in the TextBox.
		public string CueBannerText
		{
			get { return cueBannerText; }
			set
			{
				// Setting either cue property pushes the banner to the native text box straight
				// away.
				cueBannerText = value;
				SetCueText();
			}
		}

		// Whether to show the cue banner text even when the TextBox has focus.
		private bool showCueFocused = false;
		public bool ShowCueFocused
		{
			get { return showCueFocused; }
			set
			{
				showCueFocused = value;
				SetCueText();
			}
		}

		/// <summary>
		/// Drops the window border and client edge because OnPaint draws its own one-pixel border.
		/// It also marks the control as a container so keyboard navigation can reach the child text
		/// box.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.Style &= ~0x00800000;	// WS_BORDER
				cp.ExStyle |= 0x00010000;	// WS_EX_CONTROLPARENT
				cp.ExStyle &= ~0x00000200;	// WS_EX_CLIENTEDGE
				return cp;
			}
		}

		/// <summary>
		/// Both null and empty text count as nothing entered.
		/// </summary>
		private bool TextEntered
		{
			get { return !string.IsNullOrEmpty(searchTextbox.Text); }
		}

		#endregion Properties

		#region Constructor

		public SearchBox()
		{
			// Set control properties to their defaults.
			CreateControls();
			this.BackColor = this.InactiveBackColor;
			this.ForeColor = this.InactiveForeColor;
		}

		#endregion Constructor

		#region Class Methods

		/// <summary>
		/// Does nothing if the box is already empty. After clearing, OnLostFocus lets the colours
		/// return to inactive, but only if the inner text box no longer holds focus.
		/// </summary>
		public void Reset()
		{
			if (TextEntered)
			{
				this.searchTextbox.ResetText();
				OnLostFocus(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Each child's handlers are detached before that child is disposed and its field cleared,
		/// then the Controls collection is emptied.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (searchTextbox != null)
				{
					searchTextbox.LostFocus -= SearchTextLostFocus;
					searchTextbox.GotFocus -= SearchTextGotFocus;
					searchTextbox.TextChanged -= SearchTextTextChanged;
					searchTextbox.KeyUp -= SearchTextKeyUp;
					searchTextbox.Dispose();
					searchTextbox = null;
				}

				if (searchImage != null)
				{
					searchImage.MouseMove -= SearchImageMouseMove;
					searchImage.Click -= SearchImageClick;
					searchImage.Dispose();
					searchImage = null;
				}

				this.Controls.Clear();

				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Focus that lands on the outer control is passed to the text box. base.OnGotFocus is not
		/// called, so the outer GotFocus event is not raised here.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			SetActive(true);
			searchTextbox.Focus();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			// Focus moving from the outer control into its own text box is not a real loss, so the
			// active state is kept.
			if (searchTextbox.Focused) return;

			SetActive(false);
			base.OnLostFocus(e);
		}

		protected override void OnClick(EventArgs e)
		{
			// Select gives focus to this control, and OnGotFocus then hands it on to the text box.
			this.Select();
			base.OnClick(e);
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			// Colours set by SetActive reach the text box through this override and the BackColor
			// one below.
			searchTextbox.ForeColor = this.ForeColor;
			base.OnForeColorChanged(e);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			searchTextbox.BackColor = this.BackColor;
			base.OnBackColorChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// A blue border marks the active state and a grey one the inactive state, drawn around
			// the client rectangle.
			if (active) ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.FromArgb(0, 128, 192), ButtonBorderStyle.Solid);
			else ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.FromArgb(130, 135, 144), ButtonBorderStyle.Solid);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// Runs on each edit of the inner text via SearchTextTextChanged. For example, typing
			// the first letter switches to the active icon and a regular font, and clearing
			// switches back to the inactive icon and italics.
			searchImage.Image = this.TextEntered ? Resources._24_searchActive : Resources._24_searchInactive;
			// Italic font marks an empty box showing the hint, and regular font is used once text
			// is typed.
			// The font it replaces was made here too, and is disposed.
			Font previousFont = searchTextbox.Font;
			searchTextbox.Font = this.TextEntered ? new Font(searchTextbox.Font, FontStyle.Regular) : new Font(searchTextbox.Font, FontStyle.Italic);
			previousFont.Dispose();

			base.OnTextChanged(e);
		}

		private void CreateControls()
		{
			this.searchTextbox = new TextBox();
			this.searchImage = new PictureBox();

			((System.ComponentModel.ISupportInitialize)searchImage).BeginInit();
			// Layout is suspended while the children are configured and resumed only after both
			// are added.
			this.SuspendLayout();

			// Update the textbox.
			this.searchTextbox.Font = new Font("Segoe UI", 9.25F, FontStyle.Italic, GraphicsUnit.Point, (byte)0);
			this.searchTextbox.BackColor = this.BackColor;
			this.searchTextbox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
			this.searchTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.searchTextbox.Location = new System.Drawing.Point(2, 3);
			this.searchTextbox.Margin = new System.Windows.Forms.Padding(0);
			this.searchTextbox.Name = "searchTextbox";
			this.searchTextbox.Size = new System.Drawing.Size(125, 13);
			this.searchTextbox.TabIndex = 0;
			this.searchTextbox.TabStop = false;
			this.searchTextbox.TextChanged += SearchTextTextChanged;
			this.searchTextbox.GotFocus += SearchTextGotFocus;
			this.searchTextbox.LostFocus += SearchTextLostFocus;
			this.searchTextbox.KeyUp += SearchTextKeyUp;

			// Update the picturebox.
			this.searchImage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.searchImage.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right)));
			this.searchImage.Cursor = Cursors.Arrow;
			this.searchImage.Image = Resources._24_searchInactive;
			this.searchImage.Location = new System.Drawing.Point(127, 1);
			this.searchImage.Margin = new System.Windows.Forms.Padding(0);
			this.searchImage.Name = "searchImage";
			this.searchImage.Size = new System.Drawing.Size(22, 18);
			this.searchImage.TabIndex = 1;
			this.searchImage.TabStop = false;
			this.searchImage.Click += SearchImageClick;
			this.searchImage.MouseMove += SearchImageMouseMove;

			// Update the SearchBox control.
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.searchTextbox);
			this.Controls.Add(this.searchImage);
			this.Cursor = Cursors.IBeam;
			// In the 150 by 20 control, the text box spans x 2 to 127 and the icon x 127 to 149.
			// Their anchors keep that arrangement when the control is resized.
			this.Size = new Size(150, 20);

			((System.ComponentModel.ISupportInitialize)searchImage).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void SetActive(bool value)
		{
			// Any entered text forces the active state, so leaving the box with a query still
			// typed keeps it highlighted.
			if (TextEntered) value = true;

			// An unchanged state returns early, so the colours are not reassigned and the
			// colour-changed overrides do not run again.
			if (active == value) return;

			this.BackColor = value ? ActiveBackColor : InactiveBackColor;
			this.ForeColor = value ? ActiveForeColor : InactiveForeColor;

			active = value;
		}

		private void SearchImageMouseMove(object sender, MouseEventArgs e)
		{
			// A point outside the icon's bounds ends the hover: capture is released and the
			// highlight is cleared.
			if (e.X < 0 || e.X > this.searchImage.Width ||
				e.Y < 0 || e.Y > this.searchImage.Height)
			{
				NativeMethods.ReleaseCapture();
				searchImage.BackColor = Color.Empty;
				return;
			}

			// Capturing the mouse keeps MouseMove arriving after the pointer leaves the icon,
			// which is what lets the bounds check above run.
			NativeMethods.SetCapture(this.searchImage.Handle);

			// The icon is highlighted only when there is text for a click to clear.
			if (TextEntered) searchImage.BackColor = HoverButtonColor;
		}

		private void SearchImageClick(object sender, EventArgs e)
		{
			Reset();
		}

		private void SearchTextTextChanged(object sender, EventArgs e)
		{
			OnTextChanged(e);
		}

		private void SearchTextLostFocus(object sender, EventArgs e)
		{
			OnLostFocus(e);
		}

		private void SearchTextGotFocus(object sender, EventArgs e)
		{
			OnGotFocus(e);
		}

		private void SearchTextKeyUp(object sender, KeyEventArgs e)
		{
			// Handle the Esc key.
			if (e.KeyCode == Keys.Escape)
			{
				Reset();
				// Moving focus to the parent takes it away from the text box, so the cleared box
				// returns to its inactive colours.
				this.Parent.Select();
			}
		}

		private void SetCueText()
		{
			// A wParam of 1 keeps the hint visible while the text box has focus, and 0 hides it
			// once focused. Reading searchTextbox.Handle creates the native box if it does not
			// exist yet.
			NativeMethods.SendMessage(searchTextbox.Handle, NativeMethods.EM_SETCUEBANNER, this.ShowCueFocused ? new IntPtr(1) : IntPtr.Zero, this.cueBannerText);
		}

		#endregion Class Methods
	}
}
