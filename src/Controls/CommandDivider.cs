/*
 * Draws a two-pixel horizontal rule from two stacked one-pixel labels of different colours, and
 * their widths follow the control's width. Hovering over the divider or either label makes its
 * Parent the form's active control, and leaving restores whatever was active before. Nothing
 * changes if the control active at entry is in the skip list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace StartComp.Controls
{
	public sealed class CommandDivider : Control
	{
		/// <summary>
		/// Row 0 of the rule; lowerLabel is row 1, and both start as wide as the width passed to
		/// the constructor.
		/// </summary>
		private Label upperLabel;
		private Label lowerLabel;
		/// <summary>
		/// Blocks a second enter, such as from a label and then the control itself, from
		/// overwriting lastActiveControl.
		/// </summary>
		private bool isMouseOver;
		private Form parentForm;
		private Control lastActiveControl;
		private List<Control> controlsToSkip;

		public CommandDivider(Form parentForm, int width)
		{
			base.TabStop = false;
			
			this.parentForm = parentForm;
			this.controlsToSkip = new List<Control>();

			this.upperLabel = new Label();
			this.upperLabel.BackColor = Color.FromArgb(171, 185, 199);
			this.upperLabel.Location = new Point(0, 0);
			this.upperLabel.Size = new Size(width, 1);
			this.upperLabel.TabIndex = 0;
			// Label mouse events are forwarded to the divider's own handlers, so the labels count
			// as part of its hover area.
			this.upperLabel.MouseEnter += new EventHandler(UpperLabelMouseEnter);
			this.upperLabel.MouseLeave += new EventHandler(UpperLabelMouseLeave);

			this.lowerLabel = new Label();
			this.lowerLabel.BackColor = Color.FromArgb(211, 225, 239);
			this.lowerLabel.Location = new Point(0, 1);
			this.lowerLabel.Size = new Size(width, 1);
			this.lowerLabel.TabIndex = 0;
			this.lowerLabel.MouseEnter += new EventHandler(LowerLabelMouseEnter);
			this.lowerLabel.MouseLeave += new EventHandler(LowerLabelMouseLeave);

			Controls.Add(this.upperLabel);
			Controls.Add(this.lowerLabel);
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

			// Focus moves only if the control can take focus, no hover is already in progress, and
			// the form's active control is not registered to skip.
			if (CanFocus && !this.isMouseOver && !this.controlsToSkip.Contains(this.parentForm.ActiveControl))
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
				// Restores the control saved on entry and then clears it, so a leave with no
				// matching enter changes nothing.
				this.parentForm.ActiveControl = this.lastActiveControl;
				this.lastActiveControl = null;
				this.isMouseOver = false;
			}
			
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Unhooks the label handlers before disposing the labels, and drops the form and skip-list
		/// references.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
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

				if (this.upperLabel != null)
				{
					this.upperLabel.MouseEnter -= new EventHandler(UpperLabelMouseEnter);
					this.upperLabel.MouseLeave -= new EventHandler(UpperLabelMouseLeave);
					this.upperLabel.Dispose();
					this.upperLabel = null;
				}

				if (this.lowerLabel != null)
				{
					this.lowerLabel.MouseEnter -= new EventHandler(LowerLabelMouseEnter);
					this.lowerLabel.MouseLeave -= new EventHandler(LowerLabelMouseLeave);
					this.lowerLabel.Dispose();
					this.lowerLabel = null;
				}

				base.Dispose(disposing);
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// Keeps both one-pixel rows as wide as the control.
			this.upperLabel.Width = Width;
			this.lowerLabel.Width = Width;
		}

		private void UpperLabelMouseEnter(object sender, EventArgs e)
		{
			OnMouseEnter(e);
		}

		private void UpperLabelMouseLeave(object sender, EventArgs e)
		{
			OnMouseLeave(e);
		}

		private void LowerLabelMouseEnter(object sender, EventArgs e)
		{
			OnMouseEnter(e);
		}

		private void LowerLabelMouseLeave(object sender, EventArgs e)
		{
			OnMouseLeave(e);
		}
	}
}
