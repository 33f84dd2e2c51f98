/*
 * Tests for the data layer behind the main form, run with xUnit. Most tests write settings, groups
 * or feed providers through SCDataProvider into the current user's registry under
 * Software\StartComp and read them back; others drive the cache, list item serialization, the list
 * sorters and the update check directly. Feed texts come from the Feeds helpers and are written to
 * temporary files reached through file URIs. The registry is state that all tests share, so most
 * tests that use it call Ui.ResetRegistry first, and the cache and update tests run their bodies
 * through Ui.Run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using StartComp.Data;
using StartComp.Data.Base;
using StartComp.Data.Container;
using StartComp.Data.RepositoryItems;
using StartComp.Properties;
using StartComp.Tools;
using StartComp.UserInterface;
using Xunit;

namespace StartComp.Tests
{
	/// <summary>
	/// RSS 2.0 and Atom 1.0 files for the feed tests.
	/// </summary>
	public static class Feeds
	{
		public static string Rss(params string[] titles)
		{
			// Titles are inserted without escaping, so a title must not contain characters that
			// XML treats as markup.
			return "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>t</title><link>http://example.com/</link><description>d</description>"
				+ string.Concat(titles.Select(title => "<item><title>" + title + "</title><link>http://example.com/" + title.Replace(' ', '-') + "</link></item>"))
				+ "</channel></rss>";
		}

		/// <summary>
		/// Serves body once over loopback HTTP, after a pause that lets the progress show.
		/// </summary>
		public static Uri ServeSlowly(string body)
		{
			// The prefix is fixed, so only one such server can be open at a time; a second Start
			// on the same prefix fails while the first listener is still open.
			System.Net.HttpListener listener = new System.Net.HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:18788/");
			listener.Start();
			// GetContext is called only once, so only the first request is answered, whatever its
			// path; the listener closes a second after the answer.
			new System.Threading.Thread(() =>
			{
				System.Net.HttpListenerContext context = listener.GetContext();
				System.Threading.Thread.Sleep(700);
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
				System.Threading.Thread.Sleep(1000);
				listener.Close();
			}).Start();
			// The feed.xml path is only for the caller's sake; the listener answers any path under
			// the prefix.
			return new Uri("http://127.0.0.1:18788/feed.xml");
		}

		public static string Atom(params string[] titles)
		{
			// Each entry gets an id urn: plus its hyphenated title and a link to example.com, as
			// in Rss, so both formats give matching addresses.
			return "<?xml version=\"1.0\"?><feed xmlns=\"http://www.w3.org/2005/Atom\"><title>t</title><id>urn:t</id><updated>2026-01-01T00:00:00Z</updated>"
				+ string.Concat(titles.Select(title => "<entry><title>" + title + "</title><id>urn:" + title.Replace(' ', '-') + "</id><updated>2026-01-01T00:00:00Z</updated><link href=\"http://example.com/" + title.Replace(' ', '-') + "\"/></entry>"))
				+ "</feed>";
		}
	}

	/// <summary>
	/// The rules the main form rests on: configuration, groups, feeds, sorting and the update check.
	/// </summary>
	public class DataTests
	{
		[Fact]
		public void ConfigurationDefaultsAndRoundTrip()
		{
			Ui.ResetRegistry();
			// An empty registry gives 640 by 480, not the 400 and 300 passed to this constructor,
			// as the next assertion shows.
			SCConfiguration configuration = new SCConfiguration(400, 300);
			SCDataProvider.ReadConfiguration(configuration, SCConfigState.CurrentUser);
			Assert.Equal(new[] { 640, 480, 0, 0, 0 }, new[] { configuration.Width, configuration.Height, configuration.HorDistance, configuration.VerDistance, configuration.ScreenToShow });
			Assert.Equal(Repository.Favorites, configuration.StartupRepository);
			Assert.Equal(Keys.C, configuration.HotKey);
			Assert.Equal(NativeMethods.MOD.WIN, configuration.HotKeyModifier1);
			Assert.False(configuration.Autostart);
			Assert.Equal(0, configuration.StdGroupsVisibility[RepositoryInfo.GuidCustom]);
			Assert.Equal(1, configuration.StdGroupsVisibility[RepositoryInfo.GuidGames]);

			// One value of each kind is changed (size, enum, hot key, second modifier, flag and a
			// dictionary entry), so the round trip covers each way a value is stored.
			configuration.Width = 800;
			configuration.StartupRepository = Repository.Notes;
			configuration.HotKey = Keys.F5;
			configuration.HotKeyModifier2 = NativeMethods.MOD.SHIFT;
			configuration.Autostart = true;
			configuration.StdGroupsVisibility[RepositoryInfo.GuidGames] = 0;
			SCDataProvider.WriteConfiguration(configuration, SCConfigState.CurrentUser);

			// A fresh object is read, so the asserted values can only have come from the registry.
			SCConfiguration read = new SCConfiguration(400, 300);
			SCDataProvider.ReadConfiguration(read, SCConfigState.CurrentUser);
			Assert.Equal(800, read.Width);
			Assert.Equal(Repository.Notes, read.StartupRepository);
			Assert.Equal(Keys.F5, read.HotKey);
			Assert.Equal(NativeMethods.MOD.SHIFT, read.HotKeyModifier2);
			Assert.True(read.Autostart);
			Assert.Equal(0, read.StdGroupsVisibility[RepositoryInfo.GuidGames]);
		}

		[Fact]
		public void StandardGroupReadPrunesDeadLinks()
		{
			Ui.ResetRegistry();
			// The first item points at this existing temporary file and the second at a path that
			// does not exist.
			string file = Path.GetTempFileName();
			SCDataProvider.WriteStdGroupItem(RepositoryInfo.GuidGames, new AllListViewItem(new RepositoryItem("Live", Guid.NewGuid(), RepositoryInfo.GuidGames, new FileInfo(file), true)));
			SCDataProvider.WriteStdGroupItem(RepositoryInfo.GuidGames, new AllListViewItem(new RepositoryItem("Dead", Guid.NewGuid(), RepositoryInfo.GuidGames, new FileInfo(file + ".gone"), false)));

			AllListViewItem[] items = SCDataProvider.ReadStdGroupItems(RepositoryInfo.GuidGames);

			Assert.Equal("Live", items.Single().Text);
			Assert.True(items.Single().Checked);
			// The count read after the list is 1, so the dead item is not only left out of the
			// returned list.
			Assert.Equal(1, SCDataProvider.ReadStdGroupItemsCount(RepositoryInfo.GuidGames));
			// A group with nothing written gives null rather than an empty array.
			Assert.Null(SCDataProvider.ReadStdGroupItems(RepositoryInfo.GuidNotes));
		}

		[Fact]
		public void UserGroupsReadInNameOrderAndDeleteRemovesVisibilityAndKey()
		{
			Ui.ResetRegistry();
			Guid zulu = Guid.NewGuid(), alpha = Guid.NewGuid();
			// Zulu is added to the dictionary first, so the read order below must come from the
			// names.
			SCDataProvider.WriteUsrGroups(new Dictionary<Guid, AllListViewItem>() { { zulu, new AllListViewItem("Zulu") }, { alpha, new AllListViewItem("Alpha") { ImageLink = "x.dll,1" } } });
			Dictionary<Guid, AllListViewItem> groups = new Dictionary<Guid, AllListViewItem>();
			SCDataProvider.ReadUsrGroups(groups);
			Assert.Equal(new[] { alpha, zulu }, groups.Keys);
			Assert.Equal("x.dll,1", groups[alpha].ImageLink);
			// A group written without an image link reads back as an empty string, not null.
			Assert.Equal(string.Empty, groups[zulu].ImageLink);

			SCConfiguration configuration = new SCConfiguration(400, 300);
			SCDataProvider.ReadConfiguration(configuration, SCConfigState.CurrentUser);
			configuration.UsrGroupsVisibility[zulu] = 1;
			SCDataProvider.WriteConfiguration(configuration, SCConfigState.CurrentUser);
			// The visibility entry is written first so that the delete can be seen to remove it
			// along with the group's key.
			SCDataProvider.DeleteUsrGroup(zulu);

			Assert.Null(Registry.CurrentUser.OpenSubKey("Software\\StartComp\\Settings\\User Group Visibility").GetValue(zulu.ToString()));
			Assert.Equal(new[] { alpha.ToString() }, Registry.CurrentUser.OpenSubKey("Software\\StartComp\\Groups\\" + RepositoryInfo.Custom).GetSubKeyNames());
		}

		[Fact]
		public void FeedsReadRssAndAtomAndMarkOnlyUnseenHeadlinesBold()
		{
			Ui.ResetRegistry();
			string rss = Path.GetTempFileName(), atom = Path.GetTempFileName();
			File.WriteAllText(rss, Feeds.Rss("One", "Two"));
			File.WriteAllText(atom, Feeds.Atom("Alpha"));
			Guid rssGuid = Guid.NewGuid(), atomGuid = Guid.NewGuid();
			SCDataProvider.WriteFeedProvider(new RepositoryItem("R", rssGuid, new Uri(rss)));
			SCDataProvider.WriteFeedProvider(new RepositoryItem("A", atomGuid, new Uri(atom)));

			// Providers come back sorted by name, A before R, whatever order they were written in.
			Assert.Equal(new[] { "A", "R" }, SCDataProvider.ReadFeedProvider().Select(provider => provider.Value.Text));
			Assert.Equal(new[] { "Alpha" }, SCDataProvider.ReadFeedItems(atomGuid, true).Select(item => item.Text));
			AllListViewItem[] first = SCDataProvider.ReadFeedItems(rssGuid, true);
			Assert.Equal(new[] { "One", "Two" }, first.Select(item => item.Text));
			// On a first read every headline counts as unseen and is bold.
			Assert.All(first, item => Assert.True(item.Font.Bold));

			// "One" was seen: the list view set it back to its own font.
			first[0].Font = new System.Drawing.Font("Segoe UI", 8.25f);
			// The file now has a new headline, Three, ahead of the two already read.
			File.WriteAllText(rss, Feeds.Rss("Three", "One", "Two"));
			// With false the cached array is returned as is, so the new headline does not show
			// until a read with true.
			Assert.Same(first, SCDataProvider.ReadFeedItems(rssGuid, false));
			AllListViewItem[] second = SCDataProvider.ReadFeedItems(rssGuid, true);

			// Three is new and bold, One is not bold because its font was reset above, and Two
			// stays bold because it was never seen.
			Assert.Equal(new[] { true, false, true }, second.Select(item => item.Font.Bold));
			// The link of Three is the one Feeds.Rss built from its title.
			Assert.Equal(new Uri("http://example.com/Three"), ((RepositoryItem)second[0].Tag).ItemUri);
		}

		[Fact]
		public void FeedProviderWithoutAddressOrFeedGivesTheErrorItem()
		{
			Ui.ResetRegistry();
			Guid empty = Guid.NewGuid(), notFeed = Guid.NewGuid();
			// This provider has a name value but no address.
			Registry.CurrentUser.CreateSubKey("Software\\StartComp\\Groups\\" + RepositoryInfo.Feeds + "\\" + empty).SetValue("name", "Empty");
			string text = Path.GetTempFileName();
			File.WriteAllText(text, "<html><body>no feed</body></html>");
			// This provider has an address, but the file holds HTML rather than a feed.
			SCDataProvider.WriteFeedProvider(new RepositoryItem("Page", notFeed, new Uri(text)));

			Assert.Equal(Resources.feedProviderErrorMessage, SCDataProvider.ReadFeedItems(empty, true).Single().Text);
			Assert.Equal(Resources.feedProviderErrorMessage, SCDataProvider.ReadFeedItems(notFeed, true).Single().Text);
		}

		[Fact]
		public void HeadlinesWithoutLinkOrTitleAreKept()
		{
			Ui.ResetRegistry();
			string rss = Path.GetTempFileName();
			// Two items are added by hand: one with a title but no link, and one with neither
			// title nor link.
			File.WriteAllText(rss, Feeds.Rss("Linked").Replace("</channel>", "<item><title>No link</title></item><item><description>d</description></item></channel>"));
			Guid provider = Guid.NewGuid();
			SCDataProvider.WriteFeedProvider(new RepositoryItem("R", provider, new Uri(rss)));

			AllListViewItem[] items = SCDataProvider.ReadFeedItems(provider, true);
			Assert.Equal(new[] { "Linked", "No link", string.Empty }, items.Select(item => item.Text));
			// A headline without a link is kept and its ItemUri is null.
			Assert.Null(((RepositoryItem)items[1].Tag).ItemUri);
			// ContainerFeeds reads the same provider into the same three texts.
			Assert.Equal(new[] { "Linked", "No link", string.Empty }, new ContainerFeeds().ReadContainerItems(provider).Select(item => item.Text));
		}

		[Fact]
		public void FeedCacheLoadsOnceAndStoresTheErrorItemForAnUnreadableFeed()
		{
			Ui.Run(() =>
			{
				string rss = Path.GetTempFileName();
				File.WriteAllText(rss, Feeds.Rss("One"));
				Guid feed = Guid.NewGuid(), gone = Guid.NewGuid();
				SCDataProvider.WriteFeedProvider(new RepositoryItem("R", feed, new Uri(rss)));
				SCDataProvider.WriteFeedProvider(new RepositoryItem("Gone", gone, new Uri(rss + ".gone")));
				SCDataCache cache = new SCDataCache();

				// The load ends on this thread, so it is still running at the second call.
				CacheTag loading = new CacheTag(Group.Feeds, feed);
				// The first call starts the load and, while nothing is cached yet, gives null.
				Assert.Null(cache.GetCachedGroup(loading, false));
				Assert.Null(cache.GetCachedGroup(loading, false));
				// The cached list can only be read once the tag shows its load is over.
				Ui.WaitFor(() => !loading.IsCachingActive);
				Assert.Equal("One", cache.GetCachedGroup(loading, false).Single().Text);

				CacheTag failing = new CacheTag(Group.Feeds, gone);
				Assert.Null(cache.GetCachedGroup(failing, false));
				Ui.WaitFor(() => !failing.IsCachingActive);
				// A feed that cannot be read is cached as the single error item, like the one
				// ReadFeedItems gives.
				Assert.Equal(Resources.feedProviderErrorMessage, cache.GetCachedGroup(failing, false).Single().Text);

				// A group without a loader stays uncached, and asking again does not fail.
				CacheTag unloaded = new CacheTag(Group.Notes);
				// Notes has no loader here, so both calls give null.
				Assert.Null(cache.GetCachedGroup(unloaded, false));
				Assert.Null(cache.GetCachedGroup(unloaded, false));
			});
		}

		/// <summary>
		/// The item must keep its image link and visibility through the binary formatter, not only
		/// its text.
		/// </summary>
		[Fact]
		public void ListItemsSerializeWithTheirImageLinkAndVisibility()
		{
			AllListViewItem item = new AllListViewItem("Picture") { ImageLink = "http://example.com/thumb.jpg", IsVisible = false };
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			using (MemoryStream stream = new MemoryStream())
			{
				formatter.Serialize(stream, item);
				stream.Position = 0;
				AllListViewItem copy = (AllListViewItem)formatter.Deserialize(stream);

				Assert.Equal("Picture", copy.Text);
				Assert.Equal(item.ImageLink, copy.ImageLink);
				Assert.False(copy.IsVisible);
			}
		}

		/// <summary>
		/// Each note gets a new Guid and an empty last argument; only its title and two times vary
		/// between notes.
		/// </summary>
		private static AllListViewItem Note(string title, DateTime created, DateTime modified)
		{
			return new AllListViewItem(new RepositoryItemNotes(title, Guid.NewGuid(), created, modified, string.Empty));
		}

		[Fact]
		public void NotesSorterOrdersByColumnAndTreatsEqualTimesAndOtherTagsAsEqual()
		{
			DateTime day = new DateTime(2026, 1, 1);
			AllListViewItem older = Note("b", day, day.AddDays(5)), newer = Note("a", day.AddDays(1), day.AddDays(2));
			AllListViewColumnSorterNotes sorter = new AllListViewColumnSorterNotes();
			sorter.Reset();
			// After Reset, newer (created day+1, modified day+2, title a) sorts before older
			// (created day, modified day+5, title b).
			Assert.True(sorter.Compare(newer, older) < 0);

			sorter.OrderOfSort = SortOrder.Ascending;
			sorter.ColumnToSort = 2;
			// Ascending on column 2 puts newer first, matching its earlier modified time (day+2
			// against day+5).
			Assert.True(sorter.Compare(newer, older) < 0);
			sorter.ColumnToSort = 0;
			// Ascending on column 0 puts title a before title b.
			Assert.True(sorter.Compare(newer, older) < 0);
			sorter.ColumnToSort = 1;
			// Column 1 compares the created time alone: both notes are created on day, so they
			// compare equal although their titles differ.
			Assert.Equal(0, sorter.Compare(older, Note("c", day, day)));
			// An item whose Tag is not a notes item compares equal to a note instead of failing.
			Assert.Equal(0, sorter.Compare(older, new AllListViewItem("plain")));
		}

		[Fact]
		public void DevicesSorterComparesSizesAcrossUnits()
		{
			// The size text is added as sub items 1 and 2, so sorting by column 2 reads it.
			Func<string, AllListViewItem> device = size => { AllListViewItem item = new AllListViewItem("d"); item.SubItems.Add(size); item.SubItems.Add(size); return item; };
			AllListViewColumnSorterDevices sorter = new AllListViewColumnSorterDevices();
			sorter.Reset();
			sorter.ColumnToSort = 2;

			Assert.True(sorter.Compare(device("900 MB"), device("2 GB")) < 0);
			// 1 KB counts as more than 1000 B, so units are not compared by their number alone.
			Assert.True(sorter.Compare(device("1 KB"), device("1000 B")) > 0);
			// Bytes and B are treated as the same unit.
			Assert.Equal(0, sorter.Compare(device("0 Bytes"), device("0 B")));
			// 1536 MB is 1.5 GB and shows as 1 GB: the fraction is dropped rather than rounded.
			Assert.Equal("1 GB", SizeString.GetSizeString(1536L * 1024 * 1024));
		}

		[Fact]
		public void UpdateCheckAsksOnlyForANewerReadableVersion()
		{
			Ui.Run(() =>
			{
				string version = Path.GetTempFileName();
				Uri address = new Uri(version);
				File.WriteAllText(version, "1.0.0");
				// The same version as the file gives false and asks nothing.
				Assert.False(VersionChecker.CheckForUpdates(address));
				// A version file that cannot be read gives false as well.
				Assert.False(VersionChecker.CheckForUpdates(new Uri(version + ".missing")));

				File.WriteAllText(version, "1.2.0\n");
				string question = null;
				// The handler given before the call reads the dialog's text and clicks No, so the
				// call below returns.
				Ui.Answer<Microsoft.WindowsAPICodePack.Dialogs.TaskDialogForm>(dialog => { question = Ui.Find<Label>(dialog, "textLabel").Text; Ui.Find<Button>(dialog, "buttonNo").PerformClick(); });
				Assert.False(VersionChecker.CheckForUpdates(address));
				// The version in the question is trimmed of the file's trailing newline.
				Assert.Equal(string.Format(Resources.updateText, "1.2.0"), question);
			});
		}
	}
}
