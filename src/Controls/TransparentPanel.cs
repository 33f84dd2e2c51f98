using System;
using System.Windows.Forms;
using System.Drawing;

using StartComp.Properties;

namespace StartComp.Controls
{
	/// <summary>
	/// Panel painted as a flat, semi-transparent colour overlay.
	/// </summary>
	public class TransparentPanel : Panel
	{
		#region Class Data Members

		int opacity = 0;
		Color brushColor;

		#endregion Class Data Members

		// Opacity must be in range [0;100].
		public TransparentPanel(int opacity, Color brushColor)
		{
			if (opacity < 0 || opacity > 100)
			{
				throw new ArgumentOutOfRangeException("opacity", "Opacity has to be in range from 0 to 100.");
			}

			// Calculate proper opacity.

			this.opacity = brushColor == Color.Transparent ? 0 : (opacity * 255) / 100;
			this.brushColor = brushColor;
		}

		// Called when the control needs to be drawn.
		protected override void OnPaint(PaintEventArgs e)
		{
			// Painting fills the whole client area with the alpha colour, replacing any background
			// drawing.
			Graphics localGraphics = e.Graphics;
			// Use Graphics instance from PaintEventArgs, because
			// it is optimized for drawing to control's surface; it stays the framework's to dispose.

			// Create new brush for drawing
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(opacity, brushColor)))
			{
				// Draw rectangle filling the entire area of the Panel.
				localGraphics.FillRectangle(brush, 0, 0, this.Width, this.Height);
			}
		}

		// Instead of drawing BackColor override the OnPaintBackground
		// method and leave it empty. This will prevent drawing the
		// background color and thus make the Panel transparent.

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
	}
}
