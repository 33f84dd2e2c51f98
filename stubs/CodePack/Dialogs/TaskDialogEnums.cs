// Stand-in for the Windows API Code Pack task dialog enumerations: icons, buttons, results and
// where the dialog opens.
using System;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
	/// <summary>
	/// The icon shown beside the instruction text.
	/// </summary>
	public enum TaskDialogStandardIcon
	{
		None = 0,
		Warning,
		Error,
		Information,
		Shield
	}

	/// <summary>
	/// The buttons a task dialog offers; any combination.
	/// </summary>
	[Flags]
	public enum TaskDialogStandardButtons
	{
		None = 0,
		Ok = 1,
		Yes = 2,
		No = 4,
		Cancel = 8,
		Retry = 0x10,
		Close = 0x20
	}

	/// <summary>
	/// The button that closed a task dialog.
	/// </summary>
	public enum TaskDialogResult
	{
		None = 0,
		Ok = 1,
		Yes = 2,
		No = 4,
		Cancel = 8,
		Retry = 0x10,
		Close = 0x20
	}

	/// <summary>
	/// Where a task dialog opens.
	/// </summary>
	public enum TaskDialogStartupLocation
	{
		CenterScreen,
		CenterOwner
	}
}
