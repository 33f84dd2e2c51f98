// Stand-in for the Windows API Code Pack ShellLink: reads a shortcut's target path from the .lnk
// file's own bytes, laid out as in the Shell Link Binary File Format (MS-SHLLINK).
using System;
using System.IO;
using System.Text;

namespace Microsoft.WindowsAPICodePack.Shell
{
	/// <summary>
	/// A shortcut (.lnk) file.
	/// </summary>
	public class ShellLink
	{
		private const int HeaderSize = 0x4C;
		private const int HasLinkTargetIdList = 0x1;
		private const int HasLinkInfo = 0x2;
		private const int VolumeIdAndLocalBasePath = 0x1;
		private const int CommonNetworkRelativeLinkAndPathSuffix = 0x2;

		private static readonly Guid linkClsid = new Guid("00021401-0000-0000-C000-000000000046");

		private readonly string path;

		public ShellLink(IShellItem2 shellItem)
		{
			if (shellItem == null)
			{
				throw new ArgumentNullException("shellItem");
			}

			this.path = shellItem.ParsingName;
		}

		/// <summary>
		/// The path the shortcut points at (its LinkInfo's local base path, or network name, plus
		/// the common path suffix); null when the file is no shortcut or carries no such path.
		/// </summary>
		public string TargetLocation
		{
			get { return ReadTargetLocation(File.ReadAllBytes(this.path)); }
		}

		private static string ReadTargetLocation(byte[] data)
		{
			if (data.Length < HeaderSize || BitConverter.ToInt32(data, 0) != HeaderSize)
			{
				return null;
			}

			byte[] clsid = new byte[16];
			Array.Copy(data, 4, clsid, 0, 16);
			if (new Guid(clsid) != linkClsid)
			{
				return null;
			}

			int linkFlags = BitConverter.ToInt32(data, 0x14);
			int offset = HeaderSize;
			if ((linkFlags & HasLinkTargetIdList) != 0)
			{
				if (data.Length < offset + 2)
				{
					return null;
				}

				offset += 2 + BitConverter.ToUInt16(data, offset);
			}

			if ((linkFlags & HasLinkInfo) == 0 || data.Length < offset + 0x1C)
			{
				return null;
			}

			int infoSize = BitConverter.ToInt32(data, offset);
			int infoHeaderSize = BitConverter.ToInt32(data, offset + 0x04);
			int infoFlags = BitConverter.ToInt32(data, offset + 0x08);
			if (infoSize < infoHeaderSize || data.Length < offset + infoSize)
			{
				return null;
			}

			bool unicode = infoHeaderSize >= 0x24;
			string basePath;
			if ((infoFlags & VolumeIdAndLocalBasePath) != 0)
			{
				basePath = unicode
					? ReadUnicode(data, offset + BitConverter.ToInt32(data, offset + 0x1C))
					: ReadAnsi(data, offset + BitConverter.ToInt32(data, offset + 0x10));
			}
			else if ((infoFlags & CommonNetworkRelativeLinkAndPathSuffix) != 0)
			{
				basePath = ReadNetName(data, offset + BitConverter.ToInt32(data, offset + 0x14));
			}
			else
			{
				return null;
			}

			string suffix = unicode
				? ReadUnicode(data, offset + BitConverter.ToInt32(data, offset + 0x20))
				: ReadAnsi(data, offset + BitConverter.ToInt32(data, offset + 0x18));
			if (suffix.Length != 0 && (infoFlags & VolumeIdAndLocalBasePath) == 0 && !basePath.EndsWith("\\", StringComparison.Ordinal))
			{
				basePath += "\\";
			}

			return basePath + suffix;
		}

		private static string ReadNetName(byte[] data, int offset)
		{
			// CommonNetworkRelativeLink: NetNameOffset at 0x08; NetNameOffsetUnicode at 0x14 when
			// NetNameOffset is above 0x14.
			int netNameOffset = BitConverter.ToInt32(data, offset + 0x08);
			if (netNameOffset > 0x14)
			{
				return ReadUnicode(data, offset + BitConverter.ToInt32(data, offset + 0x14));
			}

			return ReadAnsi(data, offset + netNameOffset);
		}

		private static string ReadAnsi(byte[] data, int offset)
		{
			int end = offset;
			while (end < data.Length && data[end] != 0)
			{
				end++;
			}

			return Encoding.Default.GetString(data, offset, end - offset);
		}

		private static string ReadUnicode(byte[] data, int offset)
		{
			int end = offset;
			while (end + 1 < data.Length && (data[end] != 0 || data[end + 1] != 0))
			{
				end += 2;
			}

			return Encoding.Unicode.GetString(data, offset, end - offset);
		}
	}
}
