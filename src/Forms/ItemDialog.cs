/*
 * Builds a fixed-size modal form with a name box and a value box, laid out with absolute bounds.
 * Callers set ItemName and ItemValue, call ShowDialog, and read both back when it returns OK. The
 * multiline flag makes the form and the value box taller. A browse filter narrows the value box to
 * make room for a button that fills it from an open file dialog.
 */
namespace StartComp.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using StartComp.Properties;

	/// <summary>
	/// Asks for a name and one more value: an item's path, a feed's address or a note's content.
	/// </summary>
	public sealed class ItemDialog : Form
	{
		private TextBox nameTextBox = new TextBox();
		private TextBox valueTextBox = new TextBox();

		/// <summary>
		/// browseFilter, when given, adds a button that picks the value with an open file dialog.
		/// </summary>
		public ItemDialog(string caption, string valueCaption, string browseFilter, bool multiline)
		{
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			// Multiline adds 120 pixels of height, the same amount the value box grows from 20 to
			// 140, so the buttons keep their gap below it.
			ClientSize = new Size(400, multiline ? 230 : 110);

			Label nameLabel = new Label() { Text = Resources.lbl_name, Location = new Point(10, 12), AutoSize = true };
			Label valueLabel = new Label() { Text = valueCaption, Location = new Point(10, 42), AutoSize = true };
			nameTextBox.SetBounds(80, 10, 310, 20);
			// With a browse button the value box ends at 80 + 270 = 350, which leaves room for the
			// 35-pixel button placed at 355.
			valueTextBox.SetBounds(80, 40, browseFilter == null ? 310 : 270, multiline ? 140 : 20);
			valueTextBox.Multiline = multiline;
			valueTextBox.ScrollBars = multiline ? ScrollBars.Vertical : ScrollBars.None;
			valueTextBox.AcceptsReturn = multiline;

			Button okButton = new Button() { Text = Resources.ok, DialogResult = DialogResult.OK };
			Button cancelButton = new Button() { Text = Resources.cancel, DialogResult = DialogResult.Cancel };
			// Both buttons are placed from the final ClientSize, so they sit 32 pixels above the
			// bottom at either height. At a width of 400, OK spans 230 to 305 and Cancel spans 315
			// to 390.
			okButton.SetBounds(ClientSize.Width - 170, ClientSize.Height - 32, 75, 23);
			cancelButton.SetBounds(ClientSize.Width - 85, ClientSize.Height - 32, 75, 23);
			// Enter clicks OK and Escape clicks Cancel, and their DialogResult values close the
			// form without handlers. In a multiline box, AcceptsReturn makes Enter add a new line
			// instead.
			AcceptButton = okButton;
			CancelButton = cancelButton;

			Controls.AddRange(new Control[] { nameLabel, nameTextBox, valueLabel, valueTextBox, okButton, cancelButton });

			if (browseFilter != null)
			{
				Button browseButton = new Button() { Text = "...", Bounds = new Rectangle(355, 39, 35, 22) };
				browseButton.Click += delegate
				{
					// A new file dialog is made and disposed for each browse. Cancelling it leaves
					// the typed value as it was.
					using (OpenFileDialog openFileDialog = new OpenFileDialog())
					{
						openFileDialog.Filter = browseFilter;
						if (openFileDialog.ShowDialog(this) == DialogResult.OK)
						{
							valueTextBox.Text = openFileDialog.FileName;
						}
					}
				};
				Controls.Add(browseButton);
			}
		}

		public string ItemName
		{
			get { return nameTextBox.Text; }
			set { nameTextBox.Text = value; }
		}

		public string ItemValue
		{
			get { return valueTextBox.Text; }
			set { valueTextBox.Text = value; }
		}
	}
}
