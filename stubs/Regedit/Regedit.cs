// Stand-in for Windows' regedit.exe, export only: "regedit /e FILE KEY" writes KEY with all its
// subkeys and values to FILE as a REGEDIT4 .reg file.
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace Regedit
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 3 || !IsExportSwitch(args[0]))
			{
				Console.Error.WriteLine("usage: regedit /e FILE KEY");
				return 1;
			}

			string fileName = Unquote(args[1]);
			string keyName = Unquote(args[2]).TrimEnd('\\');
			RegistryKey key = OpenKey(keyName);
			if (key == null)
			{
				Console.Error.WriteLine("regedit: cannot export " + fileName + ": the key " + keyName + " does not exist.");
				return 1;
			}

			StringBuilder text = new StringBuilder();
			// This stub writes REGEDIT4 text in the system code page for /e. Windows' regedit
			// writes a UTF-16 file headed "Windows Registry Editor Version 5.00" for /e and gives
			// REGEDIT4 output only for /a.
			text.Append("REGEDIT4\r\n\r\n");
			using (key)
			{
				WriteKey(text, key);
			}

			try
			{
				// REGEDIT4 files are in the system code page, without a byte order mark.
				File.WriteAllBytes(fileName, Encoding.Default.GetBytes(text.ToString()));
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
			{
				Console.Error.WriteLine("regedit: cannot export " + fileName + ": " + e.Message);
				return 1;
			}

			return 0;
		}

		private static bool IsExportSwitch(string argument)
		{
			return string.Equals(argument, "/e", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(argument, "-e", StringComparison.OrdinalIgnoreCase);
		}

		private static string Unquote(string argument)
		{
			if (argument.Length >= 2 && argument[0] == '"' && argument[argument.Length - 1] == '"')
			{
				return argument.Substring(1, argument.Length - 2);
			}

			return argument;
		}

		/// <summary>
		/// Opens a key named by its full path (root as HKEY_... or its short form); null when
		/// the root is unknown or the key is missing.
		/// </summary>
		private static RegistryKey OpenKey(string keyName)
		{
			int separator = keyName.IndexOf('\\');
			string rootName = separator < 0 ? keyName : keyName.Substring(0, separator);
			string subKeyName = separator < 0 ? string.Empty : keyName.Substring(separator + 1);
			RegistryKey root;
			switch (rootName.ToUpperInvariant())
			{
				case "HKEY_CURRENT_USER":
				case "HKCU":
					root = Registry.CurrentUser;
					break;
				case "HKEY_LOCAL_MACHINE":
				case "HKLM":
					root = Registry.LocalMachine;
					break;
				case "HKEY_CLASSES_ROOT":
				case "HKCR":
					root = Registry.ClassesRoot;
					break;
				case "HKEY_USERS":
				case "HKU":
					root = Registry.Users;
					break;
				case "HKEY_CURRENT_CONFIG":
				case "HKCC":
					root = Registry.CurrentConfig;
					break;
				default:
					return null;
			}

			return subKeyName.Length == 0 ? root : root.OpenSubKey(subKeyName);
		}

		private static void WriteKey(StringBuilder text, RegistryKey key)
		{
			text.Append('[').Append(key.Name).Append("]\r\n");
			foreach (string valueName in key.GetValueNames())
			{
				text.Append(valueName.Length == 0 ? "@" : Quote(valueName)).Append('=');
				text.Append(FormatValue(key, valueName)).Append("\r\n");
			}

			text.Append("\r\n");
			string[] subKeyNames = key.GetSubKeyNames();
			Array.Sort(subKeyNames, StringComparer.OrdinalIgnoreCase);
			foreach (string subKeyName in subKeyNames)
			{
				using (RegistryKey subKey = key.OpenSubKey(subKeyName))
				{
					if (subKey != null)
					{
						WriteKey(text, subKey);
					}
				}
			}
		}

		private static string FormatValue(RegistryKey key, string valueName)
		{
			object value = key.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
			switch (key.GetValueKind(valueName))
			{
				case RegistryValueKind.String:
					return Quote(Convert.ToString(value));
				case RegistryValueKind.DWord:
					return "dword:" + unchecked((uint)Convert.ToInt32(value)).ToString("x8");
				case RegistryValueKind.QWord:
					return "hex(b):" + Hex(BitConverter.GetBytes(Convert.ToInt64(value)));
				case RegistryValueKind.ExpandString:
					return "hex(2):" + Hex(Encoding.Default.GetBytes(Convert.ToString(value) + "\0"));
				case RegistryValueKind.MultiString:
					return "hex(7):" + Hex(Encoding.Default.GetBytes(string.Join("\0", (string[])value) + "\0\0"));
				default:
					return "hex:" + Hex(value as byte[] ?? new byte[0]);
			}
		}

		private static string Quote(string text)
		{
			return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}

		private static string Hex(byte[] bytes)
		{
			StringBuilder hex = new StringBuilder();
			foreach (byte b in bytes)
			{
				if (hex.Length != 0)
				{
					hex.Append(',');
				}

				hex.Append(b.ToString("x2"));
			}

			return hex.ToString();
		}
	}
}
