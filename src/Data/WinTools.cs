/*
 * Builds absolute command strings for system tools by prefixing the system directory to each tool
 * name, then gathers them into one ordered array.
 */
using System;


namespace StartComp.Data
{
	class WinTools
	{
		/// <summary>
		/// Static initializers run in textual order, so these fields are set before winTools reads
		/// them; moving the array above them would fill it with nulls.
		/// </summary>
		public static string str0 = Environment.SystemDirectory + @"\winver.exe";
		public static string str1 = Environment.SystemDirectory + @"\UserAccountControlSettings.exe";
		public static string str2 = Environment.SystemDirectory + @"\wscui.cpl";
		/// <summary>
		/// This entry, like str8 and str10, has arguments after the executable, so it is a command
		/// line rather than a bare file path.
		/// </summary>
		public static string str3 = Environment.SystemDirectory + @"\control.exe /name Microsoft.Troubleshooting";
		public static string str4 = Environment.SystemDirectory + @"\compmgmt.msc";
		public static string str5 = Environment.SystemDirectory + @"\msinfo32.exe";
		public static string str6 = Environment.SystemDirectory + @"\eventvwr.exe";
		public static string str7 = Environment.SystemDirectory + @"\appwiz.cpl";
		public static string str8 = Environment.SystemDirectory + @"\control.exe system";
		public static string str9 = Environment.SystemDirectory + @"\inetcpl.cpl";
		public static string str10 = Environment.SystemDirectory + @"\cmd.exe /k %windir%\system32\ipconfig.exe";
		public static string str11 = Environment.SystemDirectory + @"\perfmon.exe";
		public static string str12 = Environment.SystemDirectory + @"\resmon.exe";
		public static string str13 = Environment.SystemDirectory + @"\taskmgr.exe";
		public static string str14 = Environment.SystemDirectory + @"\cmd.exe";
		public static string str15 = Environment.SystemDirectory + @"\regedt32.exe";
		public static string str16 = Environment.SystemDirectory + @"\msra.exe";
		public static string str17 = Environment.SystemDirectory + @"\rstrui.exe";

		/// <summary>
		/// Holds the values present at type initialization; reassigning a strN field later leaves
		/// its entry here unchanged.
		/// </summary>
		public static readonly string[] winTools = {
			str0,
			str1,
			str2,
			str3,
			str4,
			str5,
			str6,
			str7,
			str8,
			str9,
			str10,
			str11,
			str12,
			str13,
			str14,
			str15,
			str16,
			str17
			};
	}
}
