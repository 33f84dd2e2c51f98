// Stand-in for the window the Windows task dialog opens: a small modal WinForms form with the
// icon, the instruction (bold), the text, one button per standard button and the footer.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
	/// <summary>
	/// The form a <see cref="TaskDialog"/> shows. Its buttons are named "button" plus the
	/// <see cref="TaskDialogResult"/> name (e.g. "buttonOk"); <see cref="Result"/> holds the
	/// button that closed it.
	/// </summary>
	public class TaskDialogForm : Form
	{
		private static readonly TaskDialogStandardButtons[] buttonOrder =
		{
			TaskDialogStandardButtons.Ok,
			TaskDialogStandardButtons.Yes,
			TaskDialogStandardButtons.No,
			TaskDialogStandardButtons.Retry,
			TaskDialogStandardButtons.Cancel,
			TaskDialogStandardButtons.Close
		};

		private readonly bool cancelable;

		internal TaskDialogForm(TaskDialog dialog)
		{
			this.cancelable = dialog.Cancelable;
			// When not cancelable, closing the form by its title bar X or Alt+F4 returns Close. In
			// this stub that is always possible, whereas the Windows task dialog without
			// cancellation and without a Cancel button disables those ways of closing.
			this.Result = dialog.Cancelable ? TaskDialogResult.Cancel : TaskDialogResult.Close;

			this.Text = dialog.Caption ?? string.Empty;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;

			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.FlowDirection = FlowDirection.TopDown;
			panel.AutoSize = true;
			panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			panel.Padding = new Padding(8);

			FlowLayoutPanel header = new FlowLayoutPanel();
			header.FlowDirection = FlowDirection.LeftToRight;
			header.WrapContents = false;
			header.AutoSize = true;
			header.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Icon icon = GetSystemIcon(dialog.Icon);
			if (icon != null)
			{
				PictureBox picture = new PictureBox();
				picture.Name = "iconPicture";
				picture.SizeMode = PictureBoxSizeMode.AutoSize;
				picture.Image = icon.ToBitmap();
				header.Controls.Add(picture);
			}

			Label instruction = CreateLabel("instructionLabel", dialog.InstructionText);
			instruction.Font = new Font(this.Font, FontStyle.Bold);
			header.Controls.Add(instruction);
			panel.Controls.Add(header);

			panel.Controls.Add(CreateLabel("textLabel", dialog.Text));

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.FlowDirection = FlowDirection.LeftToRight;
			buttons.WrapContents = false;
			buttons.AutoSize = true;
			buttons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			TaskDialogStandardButtons standardButtons = dialog.StandardButtons;
			if (standardButtons == TaskDialogStandardButtons.None)
			{
				standardButtons = TaskDialogStandardButtons.Ok;
			}

			foreach (TaskDialogStandardButtons standardButton in buttonOrder)
			{
				if ((standardButtons & standardButton) != 0)
				{
					Button button = CreateButton((TaskDialogResult)standardButton);
					buttons.Controls.Add(button);
					if (this.AcceptButton == null)
					{
						this.AcceptButton = button;
					}

					if (standardButton == TaskDialogStandardButtons.Cancel)
					{
						this.CancelButton = button;
					}
				}
			}

			panel.Controls.Add(buttons);
			panel.Controls.Add(CreateLabel("footerLabel", dialog.FooterText));
			this.Controls.Add(panel);
		}

		/// <summary>
		/// The button that closed the form; Cancel (when cancelable) or Close when the form was
		/// closed without one.
		/// </summary>
		public TaskDialogResult Result { get; private set; }

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape && this.CancelButton == null && this.cancelable)
			{
				this.Answer(TaskDialogResult.Cancel);
				return true;
			}

			return base.ProcessDialogKey(keyData);
		}

		private static Icon GetSystemIcon(TaskDialogStandardIcon icon)
		{
			switch (icon)
			{
				case TaskDialogStandardIcon.Warning:
					return SystemIcons.Warning;
				case TaskDialogStandardIcon.Error:
					return SystemIcons.Error;
				case TaskDialogStandardIcon.Information:
					return SystemIcons.Information;
				case TaskDialogStandardIcon.Shield:
					return SystemIcons.Shield;
				default:
					return null;
			}
		}

		private static Label CreateLabel(string name, string text)
		{
			Label label = new Label();
			label.Name = name;
			label.Text = text ?? string.Empty;
			label.AutoSize = true;
			label.MaximumSize = new Size(400, 0);
			label.Visible = label.Text.Length != 0;
			return label;
		}

		private static DialogResult ToDialogResult(TaskDialogResult result)
		{
			switch (result)
			{
				case TaskDialogResult.Ok:
					return DialogResult.OK;
				case TaskDialogResult.Yes:
					return DialogResult.Yes;
				case TaskDialogResult.No:
					return DialogResult.No;
				case TaskDialogResult.Retry:
					return DialogResult.Retry;
				case TaskDialogResult.Cancel:
					return DialogResult.Cancel;
				default:
					return DialogResult.Abort;
			}
		}

		private Button CreateButton(TaskDialogResult result)
		{
			Button button = new Button();
			button.Name = "button" + result;
			// Button captions are fixed English enum names, unlike the Windows task dialog, which
			// shows the system's localized captions.
			button.Text = result == TaskDialogResult.Ok ? "OK" : result.ToString();
			button.Click += (sender, e) => this.Answer(result);
			return button;
		}

		private void Answer(TaskDialogResult result)
		{
			this.Result = result;
			this.DialogResult = ToDialogResult(result);
		}
	}
}
