using System;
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
		public static void Run(Action body)
		{
			ResetRegistry();
			Exception failure = null;
			Thread thread = new Thread(() =>
			{
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
				try { body(); }
				catch (Exception ex) { failure = ex; }
				finally
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Dispose();
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (failure != null) throw new Exception(failure.Message, failure);
		}

		/// <summary>
		/// An empty StartComp tree and the Run key that every Windows account has.
		/// </summary>
		public static void ResetRegistry()
		{
			Registry.CurrentUser.DeleteSubKeyTree("Software\\StartComp", false);
			Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run").Close();
		}

		public static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!condition())
			{
				if (DateTime.Now > end) throw new TimeoutException("UI state not reached");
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

		public static T Find<T>(Control parent, string name = null) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				if (control is T && (name == null || control.Name == name)) return (T)control;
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
}
