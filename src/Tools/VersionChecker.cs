namespace StartComp.Tools
{
	using System;
	using System.Diagnostics;
	using System.Net;

	using Microsoft.WindowsAPICodePack.Dialogs;

	using StartComp.Properties;

	/// <summary>
	/// Asks whether to download a newer version when the version file at an address names one.
	/// </summary>
	public static class VersionChecker
	{
		/// <summary>
		/// Returns true when a newer version is reported and the user starts its download; an
		/// address that can't be read counts as no newer version.
		/// </summary>
		public static bool CheckForUpdates(Uri versionUri)
		{
			string versionText;
			Version newVersion;

			try
			{
				using (WebClient webClient = new WebClient())
				{
					versionText = webClient.DownloadString(versionUri);
				}
			}
			catch (WebException)
			{
				return false;
			}

			if (!Version.TryParse(versionText.Trim(), out newVersion) || newVersion <= typeof(VersionChecker).Assembly.GetName().Version)
			{
				return false;
			}

			using (TaskDialog taskDialog = new TaskDialog(true))
			{
				taskDialog.Icon = TaskDialogStandardIcon.Information;
				taskDialog.Caption = Resources.updateCaption;
				taskDialog.InstructionText = Resources.updateInstruction;
				taskDialog.Text = string.Format(Resources.updateText, newVersion);
				taskDialog.FooterText = Resources.updateFooter;
				taskDialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
				taskDialog.StartupLocation = TaskDialogStartupLocation.CenterScreen;

				if (taskDialog.Show() != TaskDialogResult.Yes)
				{
					return false;
				}
			}

			// The download lies in the folder of the version file.
			Process.Start(new Uri(versionUri, ".").ToString());
			return true;
		}
	}
}
