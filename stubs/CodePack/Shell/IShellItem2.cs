// Stand-in for the shell's IShellItem2 interface as the Windows API Code Pack hands it out
// (ShellObject.NativeShellItem2): here it only carries the item's file system path.
namespace Microsoft.WindowsAPICodePack.Shell
{
	/// <summary>
	/// A shell item, known by its parsing name (the full file system path).
	/// </summary>
	public interface IShellItem2
	{
		string ParsingName { get; }
	}
}
