// Stand-in for the Windows API Code Pack ShellObject: a file system item known by its path.
using System;
using System.IO;

namespace Microsoft.WindowsAPICodePack.Shell
{
	/// <summary>
	/// A file or folder of the file system.
	/// </summary>
	public class ShellObject : IShellItem2, IDisposable
	{
		protected ShellObject(string parsingName)
		{
			this.ParsingName = parsingName;
		}

		/// <summary>
		/// The full path of the item.
		/// </summary>
		public string ParsingName { get; private set; }

		/// <summary>
		/// The native shell item behind this object.
		/// </summary>
		public IShellItem2 NativeShellItem2
		{
			get { return this; }
		}

		/// <summary>
		/// Creates the shell object for a file or folder path.
		/// </summary>
		/// <exception cref="ArgumentException">The name is null or empty.</exception>
		/// <exception cref="FileNotFoundException">No file or folder has that path.</exception>
		public static ShellObject FromParsingName(string parsingName)
		{
			if (string.IsNullOrEmpty(parsingName))
			{
				throw new ArgumentException("A parsing name is required.", "parsingName");
			}

			string fullPath = Path.GetFullPath(parsingName);
			if (!File.Exists(fullPath) && !Directory.Exists(fullPath))
			{
				throw new FileNotFoundException("No shell item has this name.", fullPath);
			}

			return new ShellObject(fullPath);
		}

		/// <summary>
		/// Releases the shell item; the stand-in holds only the path, so there is nothing to free.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
