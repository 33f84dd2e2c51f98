namespace StartComp.Forms
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A small window that shows a text, plain or rich, with an optional image: Info, Help and
	/// History.
	/// </summary>
	public sealed class TextForm : Form
	{
		private RichTextBox textBox = new RichTextBox();

		public TextForm(string caption, Image image, string text, bool richText)
		{
			Text = caption;
			ClientSize = new Size(480, 320);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			textBox.Dock = DockStyle.Fill;
			textBox.ReadOnly = true;
			textBox.BorderStyle = BorderStyle.None;
			if (richText)
			{
				textBox.Rtf = text;
			}
			else
			{
				textBox.Text = text;
			}
			Controls.Add(textBox);

			if (image != null)
			{
				PictureBox pictureBox = new PictureBox() { Image = image, Dock = DockStyle.Left, Width = 128, SizeMode = PictureBoxSizeMode.Zoom };
				Controls.Add(pictureBox);
			}
		}
	}
}
