/*
 * A panel that stacks command links and dividers from top to bottom, placing each new child below
 * those already added by counting the links and dividers so far. Every paint resizes all children
 * to the panel's width less a margin, which grows when the vertical scroll bar shows. The skip
 * list is copied into each child at creation, so the pane and its children share it for hover
 * focus; controls registered later reach only children created afterwards. Clear and Dispose
 * dispose all children in reverse order, and Clear also resets the layout counts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using StartComp.Data.Base;
using StartComp.Tools;

namespace StartComp.Controls
{
	public sealed class CommandPane : Panel
	{
		/// <summary>
		/// Gap in pixels above each link and also the height given to each divider;
		/// CommandDividerSpacing is the vertical room reserved for each divider.
		/// </summary>
		private const int DistBetweenCtrls = 2;
		private const int CommandLinkWidth = 175;
		private const int CommandLinkHeight = 42;
		private const int CommandDividerWidth = 175;
		private const int CommandDividerSpacing = 4;
		/// <summary>
		/// These counts set the Y position of the next child and are reset only by Clear.
		/// </summary>
		private int commandLinkCount;
		private int commandDividerCount;
		private bool isMouseOver;
		private Form parentForm;
		private Control lastActiveControl;
		private List<Control> controlsToSkip;

		public CommandPane(Form parentForm)
		{
			this.DoubleBuffered = true;

			TabStop = false;
			this.parentForm = parentForm;
			this.controlsToSkip = new List<Control>();
		}

		public void RegisterControlToSkip(Control ctrl)
		{
			this.controlsToSkip.Add(ctrl);
		}

		/// <summary>
		/// Adds each control in the collection; the list keeps duplicates, and
		/// UnregisterControlToSkip removes one occurrence per call.
		/// </summary>
		public void RegisterControlsToSkip(Control.ControlCollection ctrls)
		{
			for (int i = 0; i < ctrls.Count; ++i)
			{
				this.controlsToSkip.Add(ctrls[i]);
			}
		}

		public void UnregisterControlToSkip(Control ctrl)
		{
			this.controlsToSkip.Remove(ctrl);
		}

		public void UnregisterControlsToSkip(Control.ControlCollection ctrls)
		{
			for (int i = 0; i < ctrls.Count; ++i)
			{
				this.controlsToSkip.Remove(ctrls[i]);
			}
		}

		public void AddCmdLnk(Guid guid, EventHandler clickHandler)
		{
			Controls.Add(CreateCmdLnk(guid, clickHandler));
			// Incremented after the add, so the position worked out for the new link counts only
			// the children before it.
			++this.commandLinkCount;
		}

		public void AddUsrCmdLnk(Guid guid, string name, Bitmap image, EventHandler clickHandler)
		{
			Controls.Add(CreateUsrCmdLnk(guid, name, image, clickHandler));
			++this.commandLinkCount;
		}

		public void AddDivider()
		{
			Controls.Add(CreateDivider());
			++this.commandDividerCount;
		}

		public void Clear()
		{
			// The counts are reset, so children added after Clear start again at the top.
			this.commandLinkCount = 0;
			this.commandDividerCount = 0;

			// Release unmanaged resources
			for (int i = Controls.Count - 1; i >= 0; i--)
			{
				Control control = Controls[i];
				control.Dispose();
				control = null;
			}

			Controls.Clear();
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x0F) // WM_PAINT
			{
				// Every paint resets all child widths, which replaces the fixed widths given at
				// creation.
				FixChildControlsWidth();
			}

			base.WndProc(ref m);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.parentForm != null)
				{
					this.parentForm = null;
				}

				if (this.lastActiveControl != null)
				{
					this.lastActiveControl = null;
				}

				if (this.controlsToSkip != null)
				{
					this.controlsToSkip.Clear();
					this.controlsToSkip = null;
				}

				// Release unmanaged resources
				for (int i = Controls.Count - 1; i >= 0; i--)
				{
					Control control = Controls[i];
					control.Dispose();
					control = null;
				}
				Controls.Clear();
				
				base.Dispose(disposing);
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			
			if (CanFocus && !this.isMouseOver && !this.controlsToSkip.Contains(this.parentForm.ActiveControl))
			{
				this.isMouseOver = true;
				this.lastActiveControl = this.parentForm.ActiveControl;
				// Unlike its children, the pane makes itself active, not its Parent.
				this.parentForm.ActiveControl = this;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (this.isMouseOver)
			{
				// Restores the control saved on entry, then clears it and the hover flag.
				this.parentForm.ActiveControl = this.lastActiveControl;
				this.lastActiveControl = null;
				this.isMouseOver = false;
			}

			base.OnMouseLeave(e);
		}

		private CommandLink CreateCmdLnk(Guid guid, EventHandler clickHandler)
		{
			CommandLink cmdLnk = new CommandLink(this.parentForm);
			cmdLnk.FlatStyle = FlatStyle.System;

			// Y = links * 2 + links * 42 + 2 + dividers * 4; with two links and one divider
			// already added, 4 + 84 + 2 + 4 = 94.
			cmdLnk.Location = new Point(
					3,
					(this.commandLinkCount * DistBetweenCtrls)
					+ (this.commandLinkCount * CommandLinkHeight)
					+ DistBetweenCtrls
					+ (this.commandDividerCount * CommandDividerSpacing)
					);

			// Image and text come from RepositoryInfo for the guid, and Name repeats the text.
			cmdLnk.Image = RepositoryInfo.RepositoryImage(guid);
			cmdLnk.Text = RepositoryInfo.RepositoryText(guid);
			cmdLnk.Name = RepositoryInfo.RepositoryText(guid);
			cmdLnk.Size = new Size(CommandLinkWidth, CommandLinkHeight);
			cmdLnk.TabIndex = 0;
			cmdLnk.TabStop = false;
			cmdLnk.UseVisualStyleBackColor = true;
			// Here Tag holds the Guid itself; user links get a string instead.
			cmdLnk.Tag = guid;
			cmdLnk.ClickHandler += clickHandler;

			// Copies the pane's current skip list into the new link.
			foreach (Control ctrl in this.controlsToSkip)
			{
				cmdLnk.RegisterControlToSkip(ctrl);
			}

			return cmdLnk;
		}


		private CommandLink CreateUsrCmdLnk(Guid guid, string name, Bitmap image, EventHandler clickHandler)
		{
			CommandLink cmdLnk = new CommandLink(this.parentForm);
			cmdLnk.FlatStyle = FlatStyle.System;

			cmdLnk.Location = new Point(
					3,
					(this.commandLinkCount * DistBetweenCtrls)
					+ (this.commandLinkCount * CommandLinkHeight)
					+ DistBetweenCtrls
					+ (this.commandDividerCount * CommandDividerSpacing)
					);

			cmdLnk.Image = image;
			cmdLnk.Text = name;
			cmdLnk.Name = name;
			cmdLnk.Size = new Size(CommandLinkWidth, CommandLinkHeight);
			cmdLnk.TabIndex = 0;
			cmdLnk.TabStop = false;
			cmdLnk.UseVisualStyleBackColor = true;
			// Tag is a string made of a fixed prefix, a backslash and the guid, unlike the Guid
			// Tag set in CreateCmdLnk.
			cmdLnk.Tag = "0b766110-b80a-43f0-8a6a-5f6d9832b845\\" + guid.ToString();
			cmdLnk.ClickHandler += clickHandler;

			foreach (Control ctrl in this.controlsToSkip)
			{
				cmdLnk.RegisterControlToSkip(ctrl);
			}

			return cmdLnk;
		}


		private CommandDivider CreateDivider()
		{
			CommandDivider divider = new CommandDivider(this.parentForm, CommandDividerWidth);

			divider.Location = new Point(
					3,
					(this.commandLinkCount * DistBetweenCtrls)
					+ (this.commandLinkCount * CommandLinkHeight)
					+ DistBetweenCtrls
					+ (this.commandDividerCount * CommandDividerSpacing)
					);

			// The divider is two pixels high, while the layout reserves four per divider.
			divider.Size = new Size(CommandDividerWidth, DistBetweenCtrls);

			foreach (Control ctrl in this.controlsToSkip)
			{
				divider.RegisterControlToSkip(ctrl);
			}

			return divider;
		}

		/// <summary>
		/// Example: Width 200 gives children 200 - 24 - 1 = 175 with the vertical scroll bar and
		/// 200 - 8 - 1 = 191 without it.
		/// </summary>
		private void FixChildControlsWidth()
		{
			int childWidth = 0;
			if (ScrollBarInfo.IsScrollBarVisible(Handle, NativeMethods.OBJID.OBJID_VSCROLL))
			{
				childWidth = Width - 24 - 1;
			}
			else
			{
				childWidth = Width - 8 - 1;
			}
			
			foreach (Control ctrl in Controls)
			{
				ctrl.Width = childWidth;
			}
		}
	}
}
