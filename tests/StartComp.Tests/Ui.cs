using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StartComp.Tests
{
	/// <summary>
	/// Runs a test body on a UI thread of its own, over an empty StartComp registry tree, and
	/// answers the dialogs it opens.
	/// </summary>
	public static class Ui
	{
		private static Exception uiFailure;

		/// <summary>
		/// One UI thread for all tests: Mono's WindowsFormsSynchronizationContext posts to the
		/// thread that first made one.
		/// </summary>
		private static readonly BlockingCollection<Action> uiQueue = new BlockingCollection<Action>();

		static Ui()
		{
			Thread thread = new Thread(() =>
			{
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
				Application.ThreadException += (sender, e) => uiFailure = uiFailure ?? e.Exception;
				while (true) uiQueue.Take()();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		public static void Run(Action body)
		{
			ResetRegistry();
			Exception failure = null;
			using (ManualResetEvent done = new ManualResetEvent(false))
			{
				uiQueue.Add(() =>
				{
					uiFailure = null;
					try
					{
						body();
						Application.DoEvents();
						if (uiFailure != null) throw new Exception("UI thread: " + uiFailure.Message, uiFailure);
					}
					catch (Exception ex) { failure = ex; }
					finally
					{
						foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Dispose();
						done.Set();
					}
				});
				done.WaitOne();
			}
			if (failure != null) throw new Exception(failure.Message, failure);
		}

		/// <summary>
		/// An empty StartComp tree and the Run key that every Windows account has.
		/// </summary>
		public static void ResetRegistry()
		{
			Registry.CurrentUser.DeleteSubKeyTree("Software\\StartComp", false);
			using (RegistryKey run = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run"))
			{
				run.DeleteValue("StartComp", false);
			}
		}

		public static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!condition())
			{
				if (DateTime.Now > end) throw new TimeoutException("UI state not reached");
				if (uiFailure != null) throw new Exception("UI thread: " + uiFailure.Message, uiFailure);
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Once a form of type T shows, hands it to answer (on the UI thread, inside its modal
		/// loop).
		/// </summary>
		public static void Answer<T>(Action<T> answer) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };
			timer.Tick += delegate
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null) return;
				timer.Stop();
				answer(form);
			};
			timer.Start();
		}

		/// <summary>
		/// Presses the task dialog's button for result ("Yes", "No", "Ok").
		/// </summary>
		public static void AnswerTaskDialog(string result)
		{
			Answer<Microsoft.WindowsAPICodePack.Dialogs.TaskDialogForm>(form => Find<Button>(form, "button" + result).PerformClick());
		}

		/// <summary>
		/// The first control of type T below parent whose Name or else Text is name.
		/// </summary>
		public static T Find<T>(Control parent, string name = null) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				if (control is T && (name == null || control.Name == name || control.Text == name)) return (T)control;
				T found = Find<T>(control, name);
				if (found != null) return found;
			}
			return null;
		}

		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}
	}

	/// <summary>
	/// The stand-in web server of stubs/, run from its build beside this test build, on loopback.
	/// </summary>
	public static class WebServer
	{
		public const int Port = 18787;

		public static System.Diagnostics.Process Start()
		{
			string testFolder = System.IO.Path.GetDirectoryName(typeof(WebServer).Assembly.Location);
			string configuration = new System.IO.DirectoryInfo(testFolder).Parent.Name;
			string exe = System.IO.Path.GetFullPath(System.IO.Path.Combine(testFolder, "..", "..", "..", "..", "..", "stubs", "WebServer", "bin", configuration, "net48", "WebServer.exe"));
			System.Diagnostics.Process server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " version.txt") { UseShellExecute = false, RedirectStandardOutput = true });
			System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:" + Port);
			Ui.WaitFor(() =>
			{
				try { using (new System.Net.Sockets.TcpClient("127.0.0.1", Port)) return true; }
				catch (System.Net.Sockets.SocketException) { return false; }
			});
			return server;
		}
	}
}
