/*
 * Drives the main form the way a user would, one scenario per test. Each test runs on the shared
 * UI thread through Ui.Run, which starts from an empty StartComp registry tree and disposes every
 * open form afterwards. Scenarios seed registry items with WriteItem, build the form with
 * StartForm, switch group with Open, and reach context menus, protected handlers and the window
 * procedure through reflection. Any dialog is answered by a timer registered with Ui.Answer before
 * the click that opens it, because the click blocks inside the dialog's modal loop. Results are
 * read back from the list view and the registry.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using StartComp.Controls;
using StartComp.Data.Base;
using StartComp.Data.RepositoryItems;
using StartComp.Forms;
using StartComp.Properties;
using StartComp.Tools;
using StartComp.UserInterface;
using Xunit;

namespace StartComp.Tests
{
	/// <summary>
	/// What a user does through the main form, built as Program builds it.
	/// </summary>
	public class MainFormTests
	{
		/// <summary>
		/// Registry path under HKEY_CURRENT_USER holding one subkey per group, each with one subkey
		/// per item named by its GUID.
		/// </summary>
		private const string GroupsKey = "Software\\StartComp\\Groups\\";

		/// <summary>
		/// Stores an item directly in the registry, not through the form, and returns its new GUID
		/// key name so tests can reopen that key.
		/// </summary>
		private static string WriteItem(string group, string name, string link)
		{
			string guid = Guid.NewGuid().ToString();
			// CreateSubKey also creates the missing group and Groups keys, which Ui.ResetRegistry
			// has deleted before each test.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(GroupsKey + group + "\\" + guid))
			{
				key.SetValue("name", name);
				key.SetValue("link", link);
				// Every seeded item starts as not a favourite; the favourites test flips this to 1
				// through the list's check box.
				key.SetValue("isFavorite", 0);
			}
			return guid;
		}

		/// <summary>
		/// Builds and shows the form, then returns once the command pane holds controls, meaning
		/// the group links have been built.
		/// </summary>
		private static SCMainForm StartForm()
		{
			SCMainForm form = new SCMainForm();
			form.Show();
			Ui.WaitFor(() => Ui.Find<CommandPane>(form).Controls.Count > 0);
			return form;
		}

		/// <summary>
		/// Switches the form to the group whose command link has the given text and returns the
		/// list view once it shows that group.
		/// </summary>
		private static AllListView Open(SCMainForm form, string groupText)
		{
			AllListView list = Ui.Find<AllListView>(form);
			// Items and columns are cleared first so the wait below only passes once the new group
			// has filled in its columns. Without the clear, the previous group's columns would end
			// the wait at once.
			list.Items.Clear();
			list.Columns.Clear();
			// First throws if no link has that text, so a hidden or renamed group fails the test
			// here.
			Ui.Find<CommandPane>(form).Controls.OfType<CommandLink>().First(link => link.Text == groupText).PerformClick();
			Ui.WaitFor(() => list.Columns.Count > 0);
			return list;
		}

		private static void Click(AllListView list, string menuText)
		{
			// Clicks the list's context menu entry with this text; if that opens a modal dialog,
			// this call returns only after the dialog has been answered.
			list.ContextMenu.MenuItems.Cast<MenuItem>().First(item => item.Text == menuText).PerformClick();
		}

		private static void Select(AllListView list, string text)
		{
			// Selects the first item with this text without clearing earlier selections.
			list.Items.Cast<ListViewItem>().First(item => item.Text == text).Selected = true;
		}

		/// <summary>
		/// Fills in and accepts the next ItemDialog that shows. It must be called before the click
		/// that opens the dialog.
		/// </summary>
		private static void AnswerItemDialog(string name, string value)
		{
			Ui.Answer<ItemDialog>(dialog => { dialog.ItemName = name; dialog.ItemValue = value; dialog.DialogResult = DialogResult.OK; });
		}

		private static void SendMessage(Form form, int msg, int wParam)
		{
			// Builds the message by hand and calls the form's WndProc directly, so it is handled
			// at once on this thread instead of going through the message queue.
			Message message = Message.Create(form.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
			// The method is looked up on FormEx, so the form passed in must derive from FormEx or
			// Invoke throws; virtual dispatch still reaches any override.
			typeof(FormEx).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { message });
		}

		[Fact]
		public void StartShowsTheStartupGroupsItems()
		{
			Ui.Run(() =>
			{
				// GetTempFileName creates the file, so this item's link exists; the "Gone" item's
				// link does not.
				WriteItem(RepositoryInfo.Games, "Chess", Path.GetTempFileName());
				WriteItem(RepositoryInfo.Games, "Gone", "/nonexistent/game");
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings"))
				{
					key.SetValue("startupRepository", (int)Repository.Games);
					key.SetValue("width", 500);
					key.SetValue("height", 100);
				}

				SCMainForm form = StartForm();
				AllListView list = Ui.Find<AllListView>(form);
				// Only one item is expected, so items whose link is missing are left out of the
				// list.
				Ui.WaitFor(() => list.Items.Count == 1);

				Assert.Equal("Chess", list.Items[0].Text);
				// The stored width of 500 is kept, while the height the test expects is 300 rather
				// than the stored 100.
				Assert.Equal(new System.Drawing.Size(500, 300), form.Size);
				// The form sits against the bottom of the first screen's working area; with a
				// working area 1040 high, Top must be 740.
				Assert.Equal(Screen.AllScreens[0].WorkingArea.Height - 300, form.Top);
				Assert.Contains(Ui.Find<CommandPane>(form).Controls.OfType<CommandLink>(), link => link.Text == Resources.groupTxtGames);
			});
		}

		[Fact]
		public void ResetWipesTheSettingsAfterTheQuestion()
		{
			Ui.Run(() =>
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings\\Group Visibility"))
				{
					key.SetValue(RepositoryInfo.Games, 0);
				}
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Settings"))
				{
					key.SetValue("width", 900);
				}
				string[] captions = new string[2];
				int answered = 0;
				// This answer stops after the first visible form, the question box, and answers
				// Yes; its caption goes into captions[0].
				Ui.Answer<Form>(box => { captions[answered++] = box.Text; box.DialogResult = DialogResult.Yes; });

				// A second timer waits for the box captioned with the success text, which opens
				// only after the question has been answered.
				System.Windows.Forms.Timer second = new System.Windows.Forms.Timer() { Interval = 50 };
				second.Tick += delegate
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == Resources.success);
					if (box == null) return;
					second.Stop();
					captions[answered++] = box.Text;
					box.DialogResult = DialogResult.OK;
				};
				second.Start();

				// Main is not public, so it is called through reflection with the "reset"
				// argument; it returns after both boxes have been closed.
				typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { "reset" } });

				Assert.Equal(new[] { Resources.wipeUserAndConfiguration, Resources.success }, captions);
				// All values directly under Settings are gone, but the Group Visibility subkey and
				// its value survive the reset.
				Assert.Empty(Registry.CurrentUser.OpenSubKey("Software\\StartComp\\Settings").GetValueNames());
				Assert.Equal(0, Registry.CurrentUser.OpenSubKey("Software\\StartComp\\Settings\\Group Visibility").GetValue(RepositoryInfo.Games));
			});
		}

		[Fact]
		public void DevicesListSizesAndSortsByTotalSize()
		{
			Ui.Run(() =>
			{
				SCMainForm form = StartForm();
				AllListView list = Open(form, Resources.groupTxtDevices);
				Ui.WaitFor(() => list.Items.Count > 0);
				Assert.Equal(3, list.Columns.Count);

				// OnColumnClick is protected, so it is invoked through reflection to act as a
				// click on the header of the third column, the total size.
				MethodInfo columnClick = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic);
				columnClick.Invoke(list, new object[] { new ColumnClickEventArgs(2) });
				// Sizes are parsed back from their display text so the order can be checked
				// numerically, not as strings.
				long[] ascending = list.Items.Cast<ListViewItem>().Select(item => SizeString.GetSizeLong(item.SubItems[2].Text)).ToArray();
				// A second click on the same column reverses the order.
				columnClick.Invoke(list, new object[] { new ColumnClickEventArgs(2) });
				long[] descending = list.Items.Cast<ListViewItem>().Select(item => SizeString.GetSizeLong(item.SubItems[2].Text)).ToArray();

				Assert.Equal(ascending.OrderBy(size => size), ascending);
				Assert.Equal(ascending.OrderByDescending(size => size), descending);
			});
		}

		[Fact]
		public void SpecialFoldersListThreeGroupsAlsoWhereAFolderIsUndefined()
		{
			Ui.Run(() =>
			{
				SCMainForm form = StartForm();
				AllListView list = Open(form, Resources.groupTxtSpecialFolders);
				Ui.WaitFor(() => list.Items.Count > 0);

				// Under Mono the shared and system folders are "": they are listed without a link.
				Assert.Equal(new[] { Resources.grCurrentUser, Resources.grPublic, Resources.grSystem }, list.Groups.Cast<ListViewGroup>().Select(g => g.Header));
				// The list and the container both hold 15 items, so entries for undefined folders
				// are still listed.
				Assert.Equal(15, list.Items.Count);
				Assert.Equal(15, new StartComp.Data.Container.ContainerSpecialFolders().ReadContainerItems().Length);
			});
		}

		[Fact]
		public void OpeningAnItemStartsItAndHidesTheFormAndAFailedStartShowsTheError()
		{
			Ui.Run(() =>
			{
				string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
				Directory.CreateDirectory(folder);
				string script = Path.Combine(folder, "run.sh");
				// The script only touches a "ran" file in the folder, which gives the test a
				// visible sign that it was started.
				File.WriteAllText(script, "#!/bin/sh\ntouch \"" + folder + "/ran\"\n");
				// The script must be executable before the item can start it.
				Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
				string gone = Path.Combine(folder, "gone.sh");
				File.WriteAllText(gone, string.Empty);
				WriteItem(RepositoryInfo.Office, "Script", script);
				WriteItem(RepositoryInfo.Office, "Gone", gone);

				SCMainForm form = StartForm();
				AllListView list = Open(form, Resources.groupTxtOffice);
				Ui.WaitFor(() => list.Items.Count == 2);
				// Deleted only after the list has shown it, so the item is listed but fails to
				// start.
				File.Delete(gone);

				string caption = null;
				// The start error shows in a task dialog; its caption is recorded and its OK
				// button pressed.
				Ui.Answer<Microsoft.WindowsAPICodePack.Dialogs.TaskDialogForm>(dialog => { caption = dialog.Text; Ui.Find<Button>(dialog, "buttonOk").PerformClick(); });
				Select(list, "Gone");
				// OnDoubleClick is protected and invoked through reflection to open the selected
				// item.
				list.GetType().GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
				Assert.Equal(Resources.procStartErrorMessageCaption, caption);
				// A failed start leaves the form visible.
				Assert.True(form.Visible);

				Select(list, "Script");
				// Enter on the selected item also starts it; the wait below needs both the
				// script's file and the form hidden.
				list.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new KeyEventArgs(Keys.Enter) });
				Ui.WaitFor(() => File.Exists(Path.Combine(folder, "ran")) && !form.Visible);
			});
		}

		[Fact]
		public void GroupItemsAreAddedEditedMarkedAndRemoved()
		{
			Ui.Run(() =>
			{
				string first = Path.GetTempFileName();
				string second = Path.GetTempFileName();
				SCMainForm form = StartForm();
				AllListView list = Open(form, Resources.groupTxtOffice);

				// An empty path stores nothing.
				AnswerItemDialog("Nothing", string.Empty);
				Click(list, Resources.addItem);
				// The group key has no subkeys yet, so the item with an empty path was not stored.
				Assert.Equal(0, Registry.CurrentUser.OpenSubKey(GroupsKey + RepositoryInfo.Office).SubKeyCount);

				AnswerItemDialog("Writer", first);
				Click(list, Resources.addItem);
				Ui.WaitFor(() => list.Items.Count == 1);
				AnswerItemDialog("Sheets", second);
				Click(list, Resources.addItem);
				Ui.WaitFor(() => list.Items.Count == 2);

				Select(list, "Writer");
				// The item's GUID is read from its tag so its registry key can be checked after
				// the edit.
				Guid writerGuid = ((RepositoryItem)list.SelectedItems[0].Tag).ItemGuid;
				AnswerItemDialog("Word processor", first);
				Click(list, Resources.editItem);
				Ui.WaitFor(() => list.Items.Cast<ListViewItem>().Any(item => item.Text == "Word processor"));
				// Edits keep the same GUID key, so the renamed item is found under the old key
				// name.
				RegistryKey stored = Registry.CurrentUser.OpenSubKey(GroupsKey + RepositoryInfo.Office + "\\" + writerGuid);
				Assert.Equal("Word processor", stored.GetValue("name"));

				// Checking an item marks it as a favourite, and the registry value is written at
				// once.
				list.Items.Cast<ListViewItem>().First(item => item.Text == "Word processor").Checked = true;
				Assert.Equal(1, Registry.CurrentUser.OpenSubKey(GroupsKey + RepositoryInfo.Office + "\\" + writerGuid).GetValue("isFavorite"));
				AllListView favorites = Open(form, Resources.groupTxtFavorites);
				Ui.WaitFor(() => favorites.Items.Count == 1);
				Assert.Equal("Word processor", favorites.Items[0].Text);

				// Open may return the same list view as before, so list is fetched again after
				// coming back from Favourites.
				list = Open(form, Resources.groupTxtOffice);
				Ui.WaitFor(() => list.Items.Count == 2);
				Select(list, "Sheets");
				// The remove command asks first; this answers its task dialog with Yes.
				Ui.AnswerTaskDialog("Yes");
				Click(list, Resources.removeItem);
				Ui.WaitFor(() => list.Items.Count == 1);
				Assert.Equal(1, Registry.CurrentUser.OpenSubKey(GroupsKey + RepositoryInfo.Office).SubKeyCount);
			});
		}

		[Fact]
		public void NotesAreAddedEditedAndRemoved()
		{
			Ui.Run(() =>
			{
				SCMainForm form = StartForm();
				AllListView list = Open(form, Resources.groupTxtNotes);
				AnswerItemDialog("Shopping", "milk");
				Click(list, Resources.addNote);
				Ui.WaitFor(() => list.Items.Count == 1);
				RepositoryItemNotes note = (RepositoryItemNotes)list.Items[0].Tag;
				// Tick counts taken before the edit: the creation time must stay equal and the
				// modified time must grow.
				long created = note.CreationTime.Ticks, modified = note.ModifiedTime.Ticks;

				Select(list, "Shopping");
				AnswerItemDialog("Shopping list", "milk, bread");
				Click(list, Resources.editNote);
				Ui.WaitFor(() => list.Items.Count == 1 && list.Items[0].Text == "Shopping list");
				RegistryKey stored = Registry.CurrentUser.OpenSubKey(GroupsKey + RepositoryInfo.Notes + "\\" + note.ItemGuid);
				Assert.Equal("milk, bread", stored.GetValue("content"));
				Assert.Equal(created, stored.GetValue("creationTime"));
				// Strictly greater, so the edit must write a new modified time, not the old one.
				Assert.True((long)stored.GetValue("modifiedTime") > modified);

				Select(list, "Shopping list");
				Ui.AnswerTaskDialog("Yes");
				Click(list, Resources.removeNote);
				Ui.WaitFor(() => list.Items.Count == 0);
				Assert.Equal(0, Registry.CurrentUser.OpenSubKey(GroupsKey + RepositoryInfo.Notes).SubKeyCount);
			});
		}

		[Fact]
		public void FeedsShowEachProvidersHeadlinesAndProgress()
		{
			Ui.Run(() =>
			{
				SCMainForm form = StartForm();
				AllListView list = Open(form, Resources.groupTxtFeeds);
				AnswerItemDialog("News", Feeds.ServeSlowly(Feeds.Rss("Release out")).ToString());
				string progress = null;
				// A 1 ms timer polls the wait form and keeps the last non-empty progress text it
				// shows while the feed loads.
				System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer() { Interval = 1 };
				watch.Tick += delegate { WaitForm wait = Application.OpenForms.OfType<WaitForm>().FirstOrDefault(); if (wait != null && wait.Content.Length > 0) progress = wait.Content; };
				watch.Start();
				Click(list, Resources.addFeed);
				Ui.WaitFor(() => list.Items.Count == 1);
				watch.Stop();

				Assert.Equal("Release out", list.Items[0].Text);
				Assert.Equal("News", list.Items[0].Group.Header);
				// With one provider the final progress text is formatted with the provider name
				// and 1 of 1.
				Assert.Equal(string.Format(Resources.waitFormFeedsContent, "News", 1, 1), progress);
				// The wait form is closed once loading ends.
				Assert.Empty(Application.OpenForms.OfType<WaitForm>());

				// Reloading while the cached headline is on show; an unreadable provider keeps its group.
				AnswerItemDialog("Gone", new Uri(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")).ToString());
				Click(list, Resources.addFeed);
				Ui.WaitFor(() => list.Groups.Count == 2);
				// The group headers are expected in alphabetical order, and the readable provider
				// keeps its cached headline.
				Assert.Equal(new[] { "Gone", "News" }, list.Groups.Cast<ListViewGroup>().Select(g => g.Header));
				// Only the start of the error text is checked, formatted with an empty argument,
				// since the detail after it varies.
				Assert.StartsWith(string.Format(Resources.errorFeedsWorkerThread, string.Empty), list.Groups[0].Items[0].Text);
				Assert.Equal("Release out", list.Groups[1].Items[0].Text);

				// A provider without an address shows the error item, a new address its headlines at once, and an
				// address that is no absolute URI is not taken.
				AnswerItemDialog("Empty", string.Empty);
				Click(list, Resources.addFeed);
				Ui.WaitFor(() => list.Groups.Count == 3);
				// The provider with no address sorts first and shows the provider error item.
				Assert.Equal(Resources.feedProviderErrorMessage, list.Groups[0].Items[0].Text);
				string atom = Path.GetTempFileName();
				File.WriteAllText(atom, Feeds.Atom("Alpha"));
				// Editing a feed works on the selected item, here the error item of the "Empty"
				// provider.
				list.Groups[0].Items[0].Selected = true;
				AnswerItemDialog("Empty", new Uri(atom).ToString());
				Click(list, Resources.editFeed);
				Ui.WaitFor(() => list.Groups.Count == 3 && list.Groups[0].Items[0].Text == "Alpha");
				AnswerItemDialog("Bad", "no address");
				Click(list, Resources.addFeed);
				// Still three provider keys: an address that is not an absolute URI is not stored.
				Assert.Equal(3, Registry.CurrentUser.OpenSubKey(GroupsKey + RepositoryInfo.Feeds).SubKeyCount);
			});
		}

		[Fact]
		public void TypingSearchesBingAndListsTheResultsBySource()
		{
			Ui.Run(() =>
			{
				// Every web request of the process goes through this local server until the proxy
				// is reset in the finally block.
				Process server = WebServer.Start();
				try
				{
					SCMainForm form = StartForm();
					AllListView list = Ui.Find<AllListView>(form);
					TextBox box = Ui.Find<TextBox>(Ui.Find<SearchBox>(form));

					box.Text = "windows";
					// Right after typing, the list shows the retrieving placeholder before any
					// results arrive.
					Assert.Equal(Resources.searchRetrieveText, list.Items[0].Text);
					Ui.WaitFor(() => list.Groups.Count > 1);
					// Results are grouped by source, in this order, each with one to ten items.
					Assert.Equal(new[] { "News", "Video", "Phonebook", "Image" }, list.Groups.Cast<ListViewGroup>().Select(g => g.Header));
					Assert.All(list.Groups.Cast<ListViewGroup>(), group => Assert.InRange(group.Items.Count, 1, 10));
					// The fourth group, images, carries an image link on every item.
					Assert.All(list.Groups[3].Items.Cast<AllListViewItem>(), item => Assert.NotNull(item.ImageLink));

					box.Text = "zebra";
					// A query with no results leaves the single no-items-found entry.
					Ui.WaitFor(() => list.Items.Count == 1 && list.Items[0].Text == Resources.searchNoItemsFound);
				}
				finally
				{
					// The server process is killed and the proxy cleared even when an assertion
					// fails, so later tests do not send requests to a dead proxy.
					server.Kill();
					WebRequest.DefaultWebProxy = null;
				}
			});
		}

		[Fact]
		public void SettingsReachTheRegistryAndTheGroupsPane()
		{
			Ui.Run(() =>
			{
				SCMainForm form = StartForm();
				// Answers the settings form inside its modal loop: sets a width, hides Games, adds
				// a custom group and accepts.
				Ui.Answer<SettingsForm>(settings =>
				{
					// Ui.Field reads the form's private fields through reflection, so these
					// strings must match the field names.
					Ui.Field<NumericUpDown>(settings, "widthBox").Value = 700;
					Ui.Field<WinLikeListView>(settings, "groupsList").Items.Cast<ListViewItem>().First(item => item.Text == Resources.groupTxtGames).Checked = false;
					Ui.Field<TextBox>(settings, "usrGroupNameBox").Text = "Tools";
					Ui.Field<TextBox>(settings, "usrGroupIconBox").Text = "/nonexistent/icons.dll,0";
					Ui.Find<Button>(settings, "Add group").PerformClick();
					settings.AcceptButton.PerformClick();
				});
				// The answer above is registered first, so its timer is already polling when the
				// form handles this system command.
				SendMessage(form, NativeMethods.WM_SYSCOMMAND, 260);

				Assert.Equal(700, Registry.CurrentUser.OpenSubKey("Software\\StartComp\\Settings").GetValue("width"));
				Assert.Equal(700, form.Width);
				Ui.WaitFor(() => Ui.Find<CommandPane>(form).Controls.OfType<CommandLink>().Any(link => link.Text == "Tools"));
				string[] links = Ui.Find<CommandPane>(form).Controls.OfType<CommandLink>().Select(link => link.Text).ToArray();
				Assert.DoesNotContain(Resources.groupTxtGames, links);
				// The custom group was stored as one key, even though its icon file does not
				// exist.
				Assert.Equal(1, Registry.CurrentUser.OpenSubKey(GroupsKey + RepositoryInfo.Custom).SubKeyCount);

				// An icon the groups pane can't read is not taken; after Wipe the form takes the defaults at once.
				bool badIconListed = true;
				Ui.Answer<SettingsForm>(settings =>
				{
					Ui.Field<TextBox>(settings, "usrGroupNameBox").Text = "Bad icon";
					Ui.Field<TextBox>(settings, "usrGroupIconBox").Text = "shell32.dll,x";
					Ui.Find<Button>(settings, "Add group").PerformClick();
					// Read before Wipe so the check covers the add attempt itself: an unreadable
					// icon entry is never listed.
					badIconListed = Ui.Field<WinLikeListView>(settings, "groupsList").Items.Cast<ListViewItem>().Any(item => item.Text == "Bad icon");
					// Wipe asks for confirmation through a task dialog, answered with Yes.
					Ui.AnswerTaskDialog("Yes");
					Ui.Find<Button>(settings, Resources.wipeUserAndConfiguration).PerformClick();
				});
				SendMessage(form, NativeMethods.WM_SYSCOMMAND, 260);

				Assert.False(badIconListed);
				// After Wipe the form takes the default width at once, and the removed group and
				// its links go with it.
				Assert.Equal(640, form.Width);
				Ui.WaitFor(() => Ui.Find<CommandPane>(form).Controls.OfType<CommandLink>().Any(link => link.Text == Resources.groupTxtGames));
				Assert.DoesNotContain(Ui.Find<CommandPane>(form).Controls.OfType<CommandLink>(), link => link.Text == "Tools");
			});
		}

		[Fact]
		public void InfoHelpAndHistoryShowTheirTexts()
		{
			Ui.Run(() =>
			{
				SCMainForm form = StartForm();
				SendMessage(form, NativeMethods.WM_SYSCOMMAND, 256);
				SendMessage(form, NativeMethods.WM_SYSCOMMAND, 257);
				SendMessage(form, NativeMethods.WM_SYSCOMMAND, 259);

				// Each of the three commands opens an owned window; their texts are read in the
				// order the windows were opened.
				string[] texts = form.OwnedForms.Select(window => Ui.Find<RichTextBox>(window).Text).ToArray();
				Assert.Equal(3, texts.Length);
				Assert.StartsWith(Resources.appText, texts[0]);
				Assert.Contains("1.0.0", texts[0]);
				Assert.NotNull(Ui.Find<PictureBox>(form.OwnedForms[0]).Image);
				Assert.Contains("hot key", texts[1]);
				// Carriage returns are removed on both sides so only line breaks that differ in
				// form do not fail the comparison.
				Assert.Equal(Resources.historytxt.Replace("\r", string.Empty), texts[2].Replace("\r", string.Empty));
			});
		}

		[Fact]
		public void HotKeyHidesAndShowsTheForm()
		{
			Ui.Run(() =>
			{
				SCMainForm form = StartForm();
				SendMessage(form, NativeMethods.WM_HOTKEY, 0);
				// The first hot key message hides the form.
				Ui.WaitFor(() => !form.Visible);
				SendMessage(form, NativeMethods.WM_HOTKEY, 0);
				// The second shows it again; the wait lasts until opacity has reached full.
				Ui.WaitFor(() => form.Visible && form.Opacity >= 1.0);

				SendMessage(form, NativeMethods.WM_THISAPP_MAINFORM_CLOSE, 0);
				// The close message may either dispose the form or only hide it; both are
				// accepted.
				Assert.True(form.IsDisposed || !form.Visible);
			});
		}
	}
}
