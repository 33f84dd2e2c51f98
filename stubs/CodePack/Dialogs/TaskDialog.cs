// Stand-in for the Windows API Code Pack TaskDialog: shows a small modal WinForms dialog
// (TaskDialogForm) and returns the button that closed it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
	/// <summary>
	/// A message dialog with a caption, an instruction, a text, a footer and standard buttons.
	/// </summary>
	public sealed class TaskDialog : IDisposable
	{
		public TaskDialog()
		{
		}

		public TaskDialog(bool cancelable)
		{
			this.Cancelable = cancelable;
		}

		public TaskDialogStandardIcon Icon { get; set; }

		public string Caption { get; set; }

		public string InstructionText { get; set; }

		public string Text { get; set; }

		public string FooterText { get; set; }

		public TaskDialogStandardButtons StandardButtons { get; set; }

		public IntPtr OwnerWindowHandle { get; set; }

		public TaskDialogStartupLocation StartupLocation { get; set; }

		/// <summary>
		/// Whether closing the dialog without a button (title bar X, Escape) counts as Cancel;
		/// otherwise it counts as Close.
		/// </summary>
		public bool Cancelable { get; set; }

		/// <summary>
		/// Shows the dialog modally and returns the pressed button.
		/// </summary>
		public TaskDialogResult Show()
		{
			Form owner = null;
			if (this.OwnerWindowHandle != IntPtr.Zero)
			{
				Control control = Control.FromHandle(this.OwnerWindowHandle);
				if (control != null)
				{
					owner = control.FindForm();
				}
			}

			using (TaskDialogForm form = new TaskDialogForm(this))
			{
				if (owner != null && this.StartupLocation == TaskDialogStartupLocation.CenterOwner)
				{
					form.StartPosition = FormStartPosition.Manual;
					form.Load += (sender, e) => CenterOnOwner(form, owner);
				}
				else
				{
					form.StartPosition = FormStartPosition.CenterScreen;
				}

				if (owner != null)
				{
					form.ShowDialog(owner);
				}
				else
				{
					form.ShowDialog();
				}

				return form.Result;
			}
		}

		/// <summary>
		/// Centers the form over its owner, kept inside the owner's screen as Windows keeps it.
		/// </summary>
		private static void CenterOnOwner(Form form, Form owner)
		{
			Rectangle area = Screen.FromControl(owner).WorkingArea;
			int x = owner.Left + ((owner.Width - form.Width) / 2);
			int y = owner.Top + ((owner.Height - form.Height) / 2);
			x = Math.Max(area.Left, Math.Min(x, area.Right - form.Width));
			y = Math.Max(area.Top, Math.Min(y, area.Bottom - form.Height));
			form.Location = new Point(x, y);
		}

		public void Dispose()
		{
		}
	}
}
