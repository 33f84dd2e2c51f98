// Stand-in for the Windows 7 process that starts a program: runs the given .exe in its own
// AppDomain where Environment.OSVersion reads Windows 7 SP1 (Win32NT 6.1.7601) for the program's
// start check and the per-user Run key exists, as on every Windows 7 account.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Win7Host
{
	public static class Launcher
	{
		private const string ExePathKey = "Win7Host.ExePath";
		private const string ArgsKey = "Win7Host.Args";
		private const string ExitCodeKey = "Win7Host.ExitCode";
		private const string RunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine("usage: mono Win7Host.exe PROGRAM.exe [arguments]");
				return 2;
			}

			string exePath = Path.GetFullPath(args[0]);
			if (!File.Exists(exePath))
			{
				Console.Error.WriteLine("Win7Host: no such program: " + exePath);
				return 2;
			}

			string[] programArgs = new string[args.Length - 1];
			Array.Copy(args, 1, programArgs, 0, programArgs.Length);

			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = Path.GetDirectoryName(exePath) + Path.DirectorySeparatorChar;
			string configFile = exePath + ".config";
			if (File.Exists(configFile))
			{
				setup.ConfigurationFile = configFile;
			}

			AppDomain domain = AppDomain.CreateDomain(Path.GetFileName(exePath), null, setup);

			// The program's folder does not hold this host, so the new domain is told where it is
			// before it runs RunProgram.
			Assembly host = typeof(Launcher).Assembly;
			AssemblyName hostName = host.GetName();
			hostName.CodeBase = new Uri(host.Location).AbsoluteUri;
			domain.Load(hostName);

			domain.SetData(ExePathKey, exePath);
			domain.SetData(ArgsKey, programArgs);
			domain.DoCallBack(RunProgram);
			return (int)domain.GetData(ExitCodeKey);
		}

		private static void RunProgram()
		{
			AppDomain domain = AppDomain.CurrentDomain;
			string exePath = (string)domain.GetData(ExePathKey);
			string[] args = (string[])domain.GetData(ArgsKey);

			// Touching WinForms first makes Mono choose its X11 driver in this domain.
			int menuHeight = SystemInformation.MenuHeight;

			FieldInfo osField = typeof(Environment).GetField("os", BindingFlags.NonPublic | BindingFlags.Static);
			if (osField == null)
			{
				throw new MissingFieldException("System.Environment", "os");
			}

			// Mono's WinForms asks Environment.OSVersion too, and on Win32NT it draws text through
			// Windows' GDI, which Mono lacks. So Windows 7 is reported only until the program first
			// reads its resources, which it does after its start check and before any window.
			OperatingSystem monoOs = Environment.OSVersion;
			osField.SetValue(null, new OperatingSystem(PlatformID.Win32NT, new Version(6, 1, 7601, 0)));
			domain.AssemblyLoad += (sender, e) =>
			{
				if (e.LoadedAssembly.GetName().Name == "System.Resources.Extensions")
				{
					osField.SetValue(null, monoOs);
				}
			};

			Registry.CurrentUser.CreateSubKey(RunKey).Close();

			domain.SetData(ExitCodeKey, domain.ExecuteAssembly(exePath, args));
		}
	}
}
