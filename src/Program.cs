/*
 * Starts the application in one of two modes chosen by the command line. With no arguments it
 * checks the OS and a remote version file, then runs the main form as a single instance. With the
 * single argument reset it asks for confirmation and wipes stored settings; any other arguments
 * make Main return without doing anything. Unhandled UI-thread exceptions go to a handler that
 * reports them and exits, and a second launch tells the running instance to show its main form.
 */
using System;
using System.Windows.Forms;
using StartComp.Forms;
using System.Threading;
using StartComp.Data;
using StartComp.Exceptions;
using StartComp.Tools;
using Microsoft.VisualBasic.ApplicationServices;

namespace StartComp
{
	public static class Program
	{
		/// <summary>
		/// Finds the main form instance.
		/// </summary>
		public static SCMainForm FindMainForm()
		{
			// Returns the first open SCMainForm, or null when none is open, for example before
			// SingleInstanceApp.Run creates it.
			foreach (Form frm in Application.OpenForms)
				if (frm is SCMainForm)
					return (SCMainForm)frm;

			return null;
		}

		/// <summary>
		/// Finds the main form handle.
		/// </summary>
		public static IntPtr FindMainFormHandle()
		{
			SCMainForm frm = FindMainForm();
			// With no main form this returns IntPtr.Zero, which callers pass on as the message
			// parent.
			if (frm != null)
				return frm.Handle;

			return IntPtr.Zero;
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Subscribed before any form runs so that UI-thread exceptions reach
			// ApplicationThreadException.
			Application.ThreadException += new ThreadExceptionEventHandler(ApplicationThreadException);

			if (args.Length == 0)
			{
				if (OSSupport.IsVistaOrBetter)
				{
					// When this check returns true the main form is never created, and only the
					// close message below is sent.
					if (!VersionChecker.CheckForUpdates(new Uri("http://downloads.example/StartComp/version.txt")))
					{
						SingleInstanceApp.Run(new SCMainForm(), StartupNextInstanceHandler);
					}
					else
					{
						NativeMethods.SendMessage(new IntPtr(0xFFFF), NativeMethods.WM_THISAPP_MAINFORM_CLOSE, IntPtr.Zero, IntPtr.Zero);
					}
				}
				else
				{
					MessageBox.Show(string.Format(Properties.Resources.runningOnWinXPErrorMessage, Environment.NewLine), Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				}
			}
			else if (args.Length == 1 && args[0].ToUpperInvariant() == "reset".ToUpperInvariant())
			{
				if (MessageBox.Show(Properties.Resources.wipeConfigurationInstruction, Properties.Resources.wipeUserAndConfiguration, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					try
					{
						SCDataProvider.WipeStartCompSettings();
					}
					catch (Exception ex)
					{
						MessageBox.Show(string.Format(Properties.Resources.errorOccured, ex.Message), Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
						// Returning here skips the success message after a failed wipe.
						return;
					}

					MessageBox.Show(Properties.Resources.wipeConfigurationSuccess, Properties.Resources.success, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
			}
		}

		/// <summary>
		/// Application generic thread exception handler.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Threading.ThreadExceptionEventArgs"/> instance containing the event data.</param>
		static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
		{
			IntPtr messageParentHandle = IntPtr.Zero;
			string message = string.Empty;

			// UnrecoverableStateException supplies its own description and parent window handle;
			// any other exception shows only its message, parented on the main form.
			UnrecoverableStateException ex = e.Exception as UnrecoverableStateException;
			if (ex != null)
			{
				message = string.Format("{0}{1}{2}{3}", Environment.NewLine, ex.Description, Environment.NewLine, ex.Message);
				messageParentHandle = ex.TopWindowHandle;
			}
			else
			{
				message = string.Format("{0}{1}", Environment.NewLine, e.Exception.Message);
				messageParentHandle = FindMainFormHandle();
			}

			// An open main form shows the message and exits through its own method; otherwise a
			// plain message box is shown and Application.Exit runs.
			SCMainForm mainForm = FindMainForm();
			if (mainForm != null)
				mainForm.ShowCriticalMessageAndExit(messageParentHandle, message);
			else
			{
				MessageBox.Show(message, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				Application.Exit();
			}
		}

		/// <summary>
		/// Application single instance next instance event handler.
		/// Shows current instance app.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs"/> instance containing the event data.</param>
		static void StartupNextInstanceHandler(object sender, StartupNextInstanceEventArgs e)
		{
			// Runs in the first instance when another launch occurs, and does nothing if the main
			// form is not open.
			SCMainForm mainForm = FindMainForm();
			if (mainForm != null)
				mainForm.ShowHideForm(true);
		}
	}
}
