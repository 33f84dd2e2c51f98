/*
 * Runs the application's main window: a command pane of groups, a search box, and one list view
 * whose content is replaced on each view switch. Every switch goes through SwitchView, which
 * starts a background worker to read the items through SCDataProvider, the feed providers or Bing.
 * ViewWorkerRunWorkerCompleted then passes the items to PrepareUIForViewMode on the UI thread and
 * drops results from any switch that a newer one has replaced. Handlers that add, edit and remove
 * items, notes and feed providers write through SCDataProvider, then switch to the same view again
 * to reload it. The hot key toggles the form, and a settings change rereads the configuration and
 * rebuilds the pane.
 */
namespace StartComp.Forms
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;

	using Microsoft.WindowsAPICodePack.Dialogs;

	using StartComp.BingApi;
	using StartComp.Controls;
	using StartComp.Data;
	using StartComp.Data.Base;
	using StartComp.Data.Interfaces;
	using StartComp.Data.RepositoryItems;
	using StartComp.Properties;
	using StartComp.Tools;
	using StartComp.UserInterface;

	/// <summary>
	/// The main window: the groups on the left, the chosen group's items on the right and the
	/// search box above them. It stands at the bottom right corner of the configured screen.
	/// </summary>
	public sealed class SCMainForm : FormEx
	{
		/// <summary>
		/// Lower bounds passed to SCConfiguration and SettingsForm. ApplyConfiguration also keeps
		/// the form at least as large as the configuration's minimums.
		/// </summary>
		private const int MinWidth = 400;
		private const int MinHeight = 300;
		/// <summary>
		/// Number of results requested per Bing source. Search asks four sources, so it requests
		/// ten of each.
		/// </summary>
		private const uint SearchResultCount = 10;

		private SCConfiguration configuration;
		private CommandPane commandPane;
		private SearchBox searchBox = new SearchBox();
		private AllListView allListView = new AllListView();
		private ImageList imageList = new ImageList();
		private ContextMenuStd contextMenuStd;
		private ContextMenuNote contextMenuNote;
		private ContextMenuFeed contextMenuFeed;
		/// <summary>
		/// There is one sorter per column layout. PrepareUIForViewMode picks one, resets it and
		/// attaches it on each fill.
		/// </summary>
		private AllListViewColumnSorterStd sorterStd = new AllListViewColumnSorterStd();
		private AllListViewColumnSorterDevices sorterDevices = new AllListViewColumnSorterDevices();
		private AllListViewColumnSorterNotes sorterNotes = new AllListViewColumnSorterNotes();

		/// <summary>
		/// The view on show, the user group it belongs to (for Repository.Custom), and the tag of
		/// the latest view switch: a worker that ends after a newer switch is ignored.
		/// </summary>
		private Repository currentViewMode;
		private Guid currentUsrGroup;
		private UIThreadTag currentViewTag;

		/// <summary>
		/// The feed provider just added or edited, whose headlines the next read takes afresh.
		/// </summary>
		private Guid refreshedFeedProvider;
		/// <summary>
		/// The latest query from the search box, or null while the box is empty. SwitchView hands
		/// it to every worker as its argument, but only the BingSearch case reads it.
		/// </summary>
		private BingSearchEventArgs currentSearch;
		/// <summary>
		/// Holds a form only while the feed wait dialog is open, so the progress and completion
		/// handlers check it for null.
		/// </summary>
		private WaitForm waitForm;
		/// <summary>
		/// True while PrepareUIForViewMode fills the list, so the ItemChecked events raised by
		/// adding checked items are not treated as user changes.
		/// </summary>
		private bool isFillingList;
		/// <summary>
		/// Set on MouseDown when the click count is above one and cleared on MouseUp.
		/// AllListViewItemChecked reads it to undo a check change.
		/// </summary>
		private bool isDoubleClick;

		public SCMainForm()
		{
			Text = Resources.appText;
			Icon = Resources.app;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;

			commandPane = new CommandPane(this);
			commandPane.Dock = DockStyle.Left;
			commandPane.Width = 200;
			commandPane.AutoScroll = true;

			searchBox.Dock = DockStyle.Top;
			searchBox.CueBannerText = Resources.searchText;
			searchBox.TextChanged += SearchBoxTextChanged;
			commandPane.RegisterControlToSkip(searchBox);

			// PrepareUIForViewMode gives the keys docText, docFeed and docNetwork to notes,
			// headlines and search results. Every other view gets an empty key.
			imageList.ImageSize = new Size(32, 32);
			imageList.ColorDepth = ColorDepth.Depth32Bit;
			imageList.Images.Add("docText", Resources._32_docText);
			imageList.Images.Add("docFeed", Resources._32_docFeed);
			imageList.Images.Add("docNetwork", Resources._32_docNetwork);

			allListView.Dock = DockStyle.Fill;
			allListView.View = View.Details;
			allListView.FullRowSelect = true;
			allListView.MultiSelect = false;
			allListView.HideSelection = false;
			allListView.SmallImageList = imageList;
			allListView.DoubleClick += delegate { OpenSelectedItem(); };
			allListView.KeyDown += AllListViewKeyDown;
			allListView.ColumnClick += AllListViewColumnClick;
			allListView.ItemChecked += AllListViewItemChecked;
			// A double-click opens an item and leaves its favorite box as it was.
			allListView.MouseDown += delegate(object sender, MouseEventArgs e) { isDoubleClick = e.Clicks > 1; };
			allListView.MouseUp += delegate { isDoubleClick = false; };

			contextMenuStd = new ContextMenuStd(allListView, AddItemClick, EditItemClick, RemoveItemClick);
			contextMenuNote = new ContextMenuNote(allListView, AddNoteClick, EditNoteClick, RemoveNoteClick);
			// The feed menu's extra action switches to Feeds with forceReload set, so ReadFeeds
			// passes true as the refresh flag for every provider.
			contextMenuFeed = new ContextMenuFeed(allListView, AddFeedClick, EditFeedClick, RemoveFeedClick, delegate { SwitchView(Repository.Feeds, UIPart.ListView, true); });

			// Docking lays out the last added control first: the pane takes the left edge, the
			// search box takes the top of the rest, and the list fills what remains.
			Controls.Add(allListView);
			Controls.Add(searchBox);
			Controls.Add(commandPane);

			OnInfo += delegate { new TextForm(Resources.info, Resources._256_app, Resources.appText + Environment.NewLine + Application.ProductVersion, false).Show(this); };
			OnHelp += delegate { new TextForm(Resources.help, null, Resources.helprtf, true).Show(this); };
			OnHistory += delegate { new TextForm(Resources.history, null, Resources.historytxt, false).Show(this); };
			OnSettings += SettingsClick;
		}

		#region Public methods

		/// <summary>
		/// Showing fades the form in only when it is hidden, but always brings it to the
		/// foreground. Hiding fades it out only when it is visible.
		/// </summary>
		public void ShowHideForm(bool show)
		{
			if (show)
			{
				if (!Visible)
				{
					// The fade starts from transparent; it shows the form on its first step.
					Opacity = 0;
					WindowAnimation.FadeFormIn(this);
				}

				SetToForeground();
			}
			else if (Visible)
			{
				WindowAnimation.FadeFormOut(this);
			}
		}

		public void ShowCriticalMessageAndExit(IntPtr messageParentHandle, string message)
		{
			// Control.FromHandle returns null for a handle that is not a control of this process,
			// and the message box then has no owner.
			MessageBox.Show(Control.FromHandle(messageParentHandle), message, Resources.appCriticalErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			Application.Exit();
			// A context menu's or a dialog's own message loop may take the quit message, and the
			// main loop would go on without a window.
			Environment.Exit(1);
		}

		#endregion Public methods

		#region FormEx overrides

		/// <summary>
		/// The configuration must be read before the first switch, because SwitchView, the worker
		/// and the command pane all read it.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ApplyConfiguration();
			SwitchView(configuration.StartupRepository, UIPart.CommandPane | UIPart.ListView, false);
		}

		/// <summary>
		/// When the base class cannot set up the system menu, none of the extra items are added.
		/// </summary>
		protected override bool OnInitSystemMenu()
		{
			if (!base.OnInitSystemMenu()) return false;

			FormSystemMenu.AppendSeparator();
			AddSystemMenuItem(InfoId, Resources.info, Resources._16_info);
			AddSystemMenuItem(HelpId, Resources.help, Resources._16_light);
			AddSystemMenuItem(HistoryId, Resources.history, Resources._16_clock);
			AddSystemMenuItem(SettingsId, Resources.settings, Resources._16_tool);
			return true;
		}

		protected override void OnHotkey()
		{
			ShowHideForm(!Visible);
		}

		/// <summary>
		/// The hot key is removed before the base close handling runs.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			UninstallHotKey();
			base.OnFormClosed(e);
		}

		#endregion FormEx overrides

		#region Configuration

		private void AddSystemMenuItem(int id, string text, Bitmap image)
		{
			FormSystemMenu.AppendMenu((uint)id, text);
			FormSystemMenu.SetMenuItemBitmap((uint)id, image, true);
		}

		/// <summary>
		/// Reads the configuration afresh and takes its size, place and hot key.
		/// </summary>
		private void ApplyConfiguration()
		{
			// A new SCConfiguration replaces the old one on each call. The standard groups are
			// written before the stored configuration is read into it.
			configuration = new SCConfiguration(MinWidth, MinHeight);
			SCDataProvider.WriteStdGroups();
			SCDataProvider.ReadConfiguration(configuration, SCConfigState.CurrentUser);

			// Each side is the larger of the stored size and the minimum: a stored width of 300
			// with a minimum of 400 gives 400.
			Size = new Size(Math.Max(configuration.Width, configuration.MinWidth), Math.Max(configuration.Height, configuration.MinHeight));
			Point corner = GetMonitorInfoEx(configuration.ScreenToShow);
			// The form sits Width plus HorDistance left of the screen's corner point and Height
			// plus VerDistance above it. A corner of (1920, 1040), a 400 x 300 form and distances
			// of 10 give a location of (1510, 730).
			Location = new Point(corner.X - Width - configuration.HorDistance, corner.Y - Height - configuration.VerDistance);

			// The current hot key is removed before the new one is installed, so applying the
			// configuration again replaces it.
			UninstallHotKey();
			InstallHotKey(configuration.HotKey, configuration.HotKeyModifier1 | configuration.HotKeyModifier2);
		}

		private void SettingsClick(object sender, EventArgs e)
		{
			using (SettingsForm settingsForm = new SettingsForm(MinWidth, MinHeight))
			{
				// OK writes the configuration and Wipe (Abort) deletes it: either way the form takes it anew.
				if (settingsForm.ShowDialog(this) != DialogResult.Cancel)
				{
					ApplyConfiguration();
					// A removed user group can't stay on show.
					bool isGroupRemoved = currentViewMode == Repository.Custom && !configuration.UsrGroups.ContainsKey(currentUsrGroup);
					// Any other view, including a user group that still exists, is shown again
					// with the pane rebuilt.
					SwitchView(isGroupRemoved ? configuration.StartupRepository : currentViewMode, UIPart.CommandPane | UIPart.ListView, false);
				}
			}
		}

		/// <summary>
		/// The visible standard groups with dividers before the special groups and the
		/// categories, then the visible user groups.
		/// </summary>
		private void FillCommandPane()
		{
			// The pane is cleared first, because every completed switch that asks for the command
			// pane rebuilds it from scratch.
			commandPane.Clear();
			foreach (KeyValuePair<Guid, Repository> group in RepositoryInfo.StdRepositoriesDictGE)
			{
				// Dividers are added whether or not the group after them is visible.
				if (group.Value == Repository.SpecialFolders || group.Value == Repository.Utilities)
				{
					commandPane.AddDivider();
				}

				// A standard group's stored visibility is read directly. A value of zero hides the
				// group.
				if (configuration.StdGroupsVisibility[group.Key] != 0)
				{
					commandPane.AddCmdLnk(group.Key, CommandLinkClick);
				}
			}

			foreach (KeyValuePair<Guid, AllListViewItem> group in configuration.UsrGroups)
			{
				int visibility;
				// A user group with no stored visibility counts as visible.
				if (!configuration.UsrGroupsVisibility.TryGetValue(group.Key, out visibility) || visibility != 0)
				{
					commandPane.AddUsrCmdLnk(group.Key, group.Value.Text, ExtractIcon.GetBitmapIndexedMedium(group.Value.ImageLink), CommandLinkClick);
				}
			}
		}

		private void CommandLinkClick(object sender, EventArgs e)
		{
			// A standard group's link carries its Guid as the tag, and a user group's link carries
			// a string.
			object tag = ((Control)sender).Tag;
			if (tag is Guid)
			{
				SwitchView(RepositoryInfo.StdRepositoriesDictGE[(Guid)tag], UIPart.ListView, false);
			}
			else
			{
				// A user group's tag is "<Custom guid>\<group guid>".
				string path = (string)tag;
				// Only the text after the last backslash is parsed. A tag with no backslash is
				// parsed whole, since LastIndexOf then returns -1. The field is set before the
				// switch, so the worker reads this group.
				currentUsrGroup = new Guid(path.Substring(path.LastIndexOf('\\') + 1));
				SwitchView(Repository.Custom, UIPart.ListView, false);
			}
		}

		#endregion Configuration

		#region View switch

		/// <summary>
		/// Reads the group's items off the UI thread, then shows them.
		/// </summary>
		private void SwitchView(Repository toViewMode, UIPart userInterfaceParts, bool forceReload)
		{
			BackgroundWorkerEx worker = new BackgroundWorkerEx();
			// A new tag per switch is what lets the completion handler tell this worker's result
			// apart from older ones.
			UIThreadTag tag = new UIThreadTag(toViewMode, userInterfaceParts, forceReload);
			worker.Tag = tag;
			worker.WorkerReportsProgress = true;
			worker.DoWork += ViewWorkerDoWork;
			worker.ProgressChanged += ViewWorkerProgressChanged;
			worker.RunWorkerCompleted += ViewWorkerRunWorkerCompleted;
			// Both fields are set before the worker starts. Any earlier worker finishing later
			// then sees a different tag, and the edit handlers already act on the new view.
			currentViewTag = tag;
			currentViewMode = toViewMode;

			if (toViewMode == Repository.BingSearch && currentSearch != null)
			{
				// While a query is pending, the list shows a single retrieving line until the
				// worker's results replace it.
				PrepareUIForViewMode(toViewMode, new[] { new AllListViewItem(Resources.searchRetrieveText) });
			}
			else if (toViewMode == Repository.Feeds)
			{
				// The cached headlines on show are put into new list groups by the worker.
				allListView.Items.Clear();
				allListView.Groups.Clear();
			}

			// The query is handed over at start, so typing more while the worker runs does not
			// change what this worker searches for.
			worker.RunWorkerAsync(currentSearch);

			if (toViewMode == Repository.Feeds)
			{
				// The worker is started before ShowDialog because the modal dialog blocks here
				// until the completion handler closes it. The dialog's message loop still delivers
				// the worker's progress and completion events.
				using (waitForm = new WaitForm())
				{
					waitForm.Text = Resources.waitFormFeedsTitle;
					waitForm.ShowDialog(this);
				}
				// Cleared once the dialog has closed, so any later progress or completion event
				// skips it.
				waitForm = null;
			}
		}

		private void ViewWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorkerEx worker = (BackgroundWorkerEx)sender;
			UIThreadTag tag = (UIThreadTag)worker.Tag;

			// Runs on the worker thread. The category groups fall to the default case, which maps
			// the view to its group Guid.
			switch (tag.ToViewMode)
			{
				case Repository.Favorites:
					e.Result = ReadFavorites();
					break;
				case Repository.Devices:
					e.Result = SCDataProvider.ReadDevices();
					break;
				case Repository.SpecialFolders:
					AllListViewItem[] folders = SCDataProvider.ReadSpecialFolders();
					// GroupDescriptor indexes this array, so it must be 0, 1 or 2: current user,
					// public or system.
					ListViewGroup[] groups = { new ListViewGroup(Resources.grCurrentUser), new ListViewGroup(Resources.grPublic), new ListViewGroup(Resources.grSystem) };
					foreach (AllListViewItem item in folders)
					{
						item.Group = groups[((RepositoryItemSpecialFolders)item.Tag).GroupDescriptor];
					}
					e.Result = folders;
					break;
				case Repository.WinTools:
					e.Result = SCDataProvider.ReadWinTools();
					break;
				case Repository.Notes:
					e.Result = SCDataProvider.ReadNotes();
					break;
				case Repository.Feeds:
					e.Result = ReadFeeds(worker, tag.ForceReload);
					break;
				case Repository.BingSearch:
					// A null query gives an empty array, which empties the list.
					e.Result = Search((BingSearchEventArgs)e.Argument);
					break;
				case Repository.Custom:
					// Reads currentUsrGroup when the worker runs, so a click on another user group
					// before then changes which items are read.
					e.Result = SCDataProvider.ReadUsrGroupItems(currentUsrGroup);
					break;
				default:
					e.Result = SCDataProvider.ReadStdGroupItems(RepositoryInfo.StdRepositoriesDictEG[tag.ToViewMode]);
					break;
			}
		}

		private void ViewWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Only ReadFeeds reports progress, so UserState is always a FeedUserState. Provider 2
			// of 5 sets Maximum to 5 and Value to 2.
			FeedUserState state = (FeedUserState)e.UserState;
			if (waitForm != null)
			{
				waitForm.Content = string.Format(Resources.waitFormFeedsContent, state.CurrentFeedName, state.CurrentFeedNum, state.MaxFeeds);
				waitForm.ProgressBar.Maximum = state.MaxFeeds;
				waitForm.ProgressBar.Value = state.CurrentFeedNum;
			}
		}

		private void ViewWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			BackgroundWorkerEx worker = (BackgroundWorkerEx)sender;
			UIThreadTag tag = (UIThreadTag)worker.Tag;
			// The worker is disposed before the stale check, so superseded workers are released
			// too.
			worker.Dispose();

			// The wait dialog is closed before the stale check, so a superseded feed read still
			// ends the modal dialog its SwitchView is blocked on.
			if (waitForm != null && tag.ToViewMode == Repository.Feeds)
			{
				waitForm.CloseWait();
			}

			if (tag != currentViewTag)
			{
				return;
			}

			// The pane is rebuilt even when the worker failed, so the groups stay usable.
			if (tag.IsPartToLoad(UIPart.CommandPane))
			{
				FillCommandPane();
			}

			if (e.Error != null)
			{
				// A failure becomes a single list line with a message for the feeds, the search,
				// or any other view.
				string message = tag.ToViewMode == Repository.Feeds ? Resources.errorFeedsWorkerThread : tag.ToViewMode == Repository.BingSearch ? Resources.errorBingWorkerThread : Resources.errorPrepareUIForViewMode;
				PrepareUIForViewMode(tag.ToViewMode, new[] { new AllListViewItem(string.Format(message, e.Error.Message)) });
			}
			else
			{
				PrepareUIForViewMode(tag.ToViewMode, (AllListViewItem[])e.Result);
			}
		}

		/// <summary>
		/// Sets the list's columns, sorter, context menu and check boxes for the view and fills it.
		/// </summary>
		private void PrepareUIForViewMode(Repository viewMode, AllListViewItem[] items)
		{
			// The category groups are Utilities and the values above it.
			bool isItemGroup = viewMode == Repository.Custom || viewMode == Repository.Favorites || viewMode >= Repository.Utilities;

			// BeginUpdate and EndUpdate wrap the whole refill so the list redraws once.
			isFillingList = true;
			allListView.BeginUpdate();
			allListView.Items.Clear();
			allListView.Groups.Clear();
			allListView.Columns.Clear();
			// The sorter is detached before the fill and attached after it, since setting a sorter
			// sorts the list.
			allListView.ListViewItemSorter = null;
			allListView.CheckBoxes = isItemGroup;
			allListView.ShowGroups = viewMode == Repository.SpecialFolders || viewMode == Repository.Feeds || viewMode == Repository.BingSearch;
			// Category and user groups get the item menu, Notes and Feeds get their own menus, and
			// Favorites and every other view get none.
			allListView.ContextMenu = isItemGroup && viewMode != Repository.Favorites ? contextMenuStd : viewMode == Repository.Notes ? (ContextMenu)contextMenuNote : viewMode == Repository.Feeds ? contextMenuFeed : null;

			// For Custom, currentUsrGroup must still be a key of configuration.UsrGroups. This is
			// why SettingsClick switches away from a removed group.
			string caption = viewMode == Repository.Custom ? configuration.UsrGroups[currentUsrGroup].Text : RepositoryInfo.RepositoryText(viewMode);
			allListView.Columns.Add(caption, 200);
			AllListViewColumnSorterBase sorter = sorterStd;
			if (viewMode == Repository.Devices)
			{
				allListView.Columns.Add("Free space", 90);
				allListView.Columns.Add("Total size", 90);
				sorter = sorterDevices;
			}
			else if (viewMode == Repository.Notes)
			{
				allListView.Columns.Add(Resources.creationTime, 110);
				allListView.Columns.Add(Resources.modifiedTime, 110);
				sorter = sorterNotes;
			}

			// An item only shows under a group that is in the list's Groups collection, so each
			// distinct group the worker set is added first.
			foreach (ListViewGroup group in items.Select(item => item.Group).Where(group => group != null).Distinct())
			{
				allListView.Groups.Add(group);
			}

			foreach (AllListViewItem item in items)
			{
				item.ImageKey = viewMode == Repository.Notes ? "docText" : viewMode == Repository.Feeds ? "docFeed" : viewMode == Repository.BingSearch ? "docNetwork" : string.Empty;
			}
			allListView.Items.AddRange(items);

			// Feeds and search results keep the order the worker produced, with no sorter
			// attached.
			if (viewMode != Repository.Feeds && viewMode != Repository.BingSearch)
			{
				sorter.Reset();
				allListView.ListViewItemSorter = sorter;
			}
			allListView.EndUpdate();
			isFillingList = false;
		}

		private void AllListViewColumnClick(object sender, ColumnClickEventArgs e)
		{
			AllListViewColumnSorterBase sorter = allListView.ListViewItemSorter as AllListViewColumnSorterBase;
			// Views without a sorter, which are Feeds and search, ignore column clicks.
			if (sorter == null) return;

			// Clicking the sorted column again flips its order. Clicking another column sorts that
			// column ascending.
			if (sorter.ColumnToSort == e.Column)
			{
				sorter.OrderOfSort = sorter.OrderOfSort == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			}
			else
			{
				sorter.ColumnToSort = e.Column;
				sorter.OrderOfSort = SortOrder.Ascending;
			}
			allListView.Sort();
		}

		#endregion View switch

		#region Reading

		/// <summary>
		/// Every item of the category and user groups whose favorite flag is set.
		/// </summary>
		private AllListViewItem[] ReadFavorites()
		{
			List<AllListViewItem> favorites = new List<AllListViewItem>();
			// Walks every standard group, not only the categories, and skips any group that
			// returns null.
			foreach (Guid group in RepositoryInfo.StdRepositoriesDictGE.Keys)
			{
				AllListViewItem[] items = SCDataProvider.ReadStdGroupItems(group);
				if (items != null)
				{
					// An item's check box stands for its favorite flag.
					favorites.AddRange(items.Where(item => item.Checked));
				}
			}

			foreach (Guid group in configuration.UsrGroups.Keys)
			{
				favorites.AddRange(SCDataProvider.ReadUsrGroupItems(group).Where(item => item.Checked));
			}
			return favorites.ToArray();
		}

		/// <summary>
		/// Each provider's headlines in a list group of its own, reporting which provider is read.
		/// </summary>
		private AllListViewItem[] ReadFeeds(BackgroundWorkerEx worker, bool refreshCache)
		{
			List<AllListViewItem> headlines = new List<AllListViewItem>();
			// Copied to an array so the total is known for the progress report.
			KeyValuePair<Guid, IRepositoryItem>[] providers = SCDataProvider.ReadFeedProvider().ToArray();
			for (int i = 0; i < providers.Length; i++)
			{
				// Progress is reported before each read and counts from 1, so the first provider
				// shows as 1 of n.
				worker.ReportProgress(0, new FeedUserState(providers[i].Value.Text, i + 1, providers.Length));
				ListViewGroup group = new ListViewGroup(providers[i].Value.Text) { Tag = providers[i].Value };
				AllListViewItem[] items;
				try
				{
					// A provider is read afresh when the whole view is forced or when it is the
					// provider just added or edited.
					items = SCDataProvider.ReadFeedItems(providers[i].Key, refreshCache || providers[i].Key == refreshedFeedProvider);
				}
				catch (Exception ex)
				{
					// A provider that can't be read keeps its group, so it can be edited or removed.
					items = new[] { new AllListViewItem(string.Format(Resources.errorFeedsWorkerThread, ex.Message)) };
				}

				foreach (AllListViewItem item in items)
				{
					item.Group = group;
					headlines.Add(item);
				}
			}
			// Cleared only after all providers are read, so the single-provider refresh applies to
			// one read.
			refreshedFeedProvider = Guid.Empty;
			return headlines.ToArray();
		}

		/// <summary>
		/// Asks Bing for news, videos, phone book entries and images; one list group per source.
		/// </summary>
		private static AllListViewItem[] Search(BingSearchEventArgs search)
		{
			if (search == null) return new AllListViewItem[0];

			SearchResponse response;
			// The service proxy is disposed as soon as the response arrives.
			using (BingService bingService = new BingService())
			{
				response = bingService.Search(new SearchRequest()
				{
					Query = search.SearchText,
					Market = search.Market,
					Sources = new[] { SourceType.News, SourceType.Video, SourceType.Phonebook, SourceType.Image },
					News = new NewsRequest() { Count = search.ResultCount },
					Video = new VideoRequest() { Count = search.ResultCount, CountSpecified = true },
					Phonebook = new PhonebookRequest() { Count = search.ResultCount, CountSpecified = true },
					Image = new ImageRequest() { Count = search.ResultCount, CountSpecified = true }
				});
			}

			List<AllListViewItem> results = new List<AllListViewItem>();
			// A source with no response or no results adds no list group. A result address that
			// new Uri cannot parse throws, and the worker then ends with an error.
			if (response.News != null && response.News.Results != null)
				AddSearchResults(results, SourceType.News, response.News.Results.Select(r => new AllListViewItem(new RepositoryItem(r.Title, new Uri(r.Url)))));
			if (response.Video != null && response.Video.Results != null)
				AddSearchResults(results, SourceType.Video, response.Video.Results.Select(r => new AllListViewItem(new RepositoryItem(r.Title, new Uri(r.PlayUrl)))));
			if (response.Phonebook != null && response.Phonebook.Results != null)
				AddSearchResults(results, SourceType.Phonebook, response.Phonebook.Results.Select(r => new AllListViewItem(new RepositoryItem(r.Title, new Uri(r.Url)))));
			if (response.Image != null && response.Image.Results != null)
				AddSearchResults(results, SourceType.Image, response.Image.Results.Select(r => new AllListViewItem(new RepositoryItem(r.Title, new Uri(r.MediaUrl))) { ImageLink = r.Thumbnail == null ? null : r.Thumbnail.Url }));

			// With no results from any source, the list shows one "no items found" line instead of
			// staying empty.
			if (results.Count == 0)
			{
				results.Add(new AllListViewItem(Resources.searchNoItemsFound));
			}
			return results.ToArray();
		}

		private static void AddSearchResults(List<AllListViewItem> results, SourceType source, IEnumerable<AllListViewItem> items)
		{
			// The group is captioned with the enum name, for example News.
			ListViewGroup group = new ListViewGroup(source.ToString());
			foreach (AllListViewItem item in items)
			{
				item.Group = group;
				results.Add(item);
			}
		}

		private void SearchBoxTextChanged(object sender, EventArgs e)
		{
			// Each change starts a new switch, and the completion handler drops superseded ones.
			// Empty text clears the query, and the culture name serves as the market.
			currentSearch = searchBox.Text.Length == 0 ? null : new BingSearchEventArgs(searchBox.Text, CultureInfo.CurrentCulture.Name, SearchResultCount);
			SwitchView(Repository.BingSearch, UIPart.ListView, false);
		}

		#endregion Reading

		#region Opening

		private void AllListViewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				OpenSelectedItem();
			}
		}

		/// <summary>
		/// Starts the selected item's file, tool or address and hides the form.
		/// </summary>
		private void OpenSelectedItem()
		{
			// Does nothing unless exactly one row is selected and its tag is a repository item.
			if (allListView.SelectedItems.Count != 1) return;
			IRepositoryItem item = allListView.SelectedItems[0].Tag as IRepositoryItem;
			if (item == null) return;

			// A Windows tool starts with its arguments. Otherwise the file link is tried first,
			// then the address.
			RepositoryItemWinTools tool = item as RepositoryItemWinTools;
			ProcessStartInfo startInfo;
			if (tool != null)
				startInfo = new ProcessStartInfo(tool.ItemLink.FullName, tool.ItemLinkArguments);
			else if (item.ItemLink != null)
				startInfo = new ProcessStartInfo(item.ItemLink.FullName);
			else if (item.ItemUri != null)
				startInfo = new ProcessStartInfo(item.ItemUri.ToString());
			else
				return;

			try
			{
				Process.Start(startInfo);
				// The form hides only after a successful start.
				ShowHideForm(false);
			}
			catch (Win32Exception ex)
			{
				// Only a Win32Exception is shown in a task dialog. The message includes the file
				// name and the system's error text.
				ShowTaskDialog(Resources.procStartErrorMessageCaption, Resources.procStartErrorMessageInstruction, string.Format(Resources.procStartErrorMessageText, startInfo.FileName) + Environment.NewLine + ex.Message,
					Resources.procStartErrorMessageFooter, TaskDialogStandardIcon.Error, TaskDialogStandardButtons.Ok);
			}
		}

		private TaskDialogResult ShowTaskDialog(string caption, string instruction, string text, string footer, TaskDialogStandardIcon icon, TaskDialogStandardButtons buttons)
		{
			using (TaskDialog taskDialog = new TaskDialog(true))
			{
				taskDialog.Icon = icon;
				taskDialog.Caption = caption;
				taskDialog.InstructionText = instruction;
				taskDialog.Text = text;
				taskDialog.FooterText = footer;
				taskDialog.StandardButtons = buttons;
				// With an owner handle, the dialog is modal to this form and centered on it.
				taskDialog.OwnerWindowHandle = Handle;
				taskDialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
				return taskDialog.Show();
			}
		}

		private bool AskRemove(string name)
		{
			// Only the Yes button counts as consent.
			return ShowTaskDialog(Resources.removeItem, Resources.removeItemInstruction, string.Format(Resources.removeItemContent, name), Resources.removeItemWarning,
				TaskDialogStandardIcon.Warning, TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No) == TaskDialogResult.Yes;
		}

		#endregion Opening

		#region Group items

		private RepositoryItem SelectedItem
		{
			// Null unless exactly one row is selected and its tag is a RepositoryItem.
			get { return allListView.SelectedItems.Count == 1 ? allListView.SelectedItems[0].Tag as RepositoryItem : null; }
		}

		/// <summary>
		/// Writes an item to its own group: a standard group or a user group.
		/// </summary>
		private static void WriteGroupItem(RepositoryItem item)
		{
			// An item whose Guid is a key of the standard group dictionary goes to that group. Any
			// other item is written as a user group item.
			if (RepositoryInfo.StdRepositoriesDictGE.ContainsKey(item.RepositoryGuid))
				SCDataProvider.WriteStdGroupItem(item.RepositoryGuid, new AllListViewItem(item));
			else
				SCDataProvider.WriteUsrGroupItem(item.RepositoryGuid, new AllListViewItem(item));
		}

		private Guid CurrentGroupGuid
		{
			// Every view other than Custom must have an entry in StdRepositoriesDictEG.
			get { return currentViewMode == Repository.Custom ? currentUsrGroup : RepositoryInfo.StdRepositoriesDictEG[currentViewMode]; }
		}

		/// <summary>
		/// Shows the item dialog; a chosen shortcut is stored as its target.
		/// </summary>
		private void EditItem(string caption, RepositoryItem item)
		{
			using (ItemDialog itemDialog = new ItemDialog(caption, Resources.lbl_path, Resources.openApplicationExe, false))
			{
				itemDialog.ItemName = item.Text;
				itemDialog.ItemValue = item.ItemLink == null ? string.Empty : item.ItemLink.FullName;
				// Cancelling or leaving the path empty writes nothing.
				if (itemDialog.ShowDialog(this) != DialogResult.OK || itemDialog.ItemValue.Length == 0) return;

				string path = itemDialog.ItemValue;
				if (string.Equals(Path.GetExtension(path), ".lnk", StringComparison.OrdinalIgnoreCase))
				{
					// The extension test ignores case, so both .lnk and .LNK shortcuts are stored
					// as their target.
					path = ShellObjectHelper.GetTargetLocationFromLnk(path);
				}
				item.Text = itemDialog.ItemName;
				item.ItemLink = new FileInfo(path);
			}
			// The item is written after the dialog is disposed, then the view reloads to show the
			// change.
			WriteGroupItem(item);
			SwitchView(currentViewMode, UIPart.ListView, false);
		}

		private void AddItemClick(object sender, EventArgs e)
		{
			// A new item with a new Guid in the current group is saved only if the dialog returns
			// OK with a path.
			EditItem(Resources.addItem, new RepositoryItem(string.Empty, Guid.NewGuid(), CurrentGroupGuid, null, false));
		}

		private void EditItemClick(object sender, EventArgs e)
		{
			if (SelectedItem != null) EditItem(Resources.editItem, SelectedItem);
		}

		private void RemoveItemClick(object sender, EventArgs e)
		{
			RepositoryItem item = SelectedItem;
			if (item == null || !AskRemove(item.Text)) return;

			// User group items are deleted from the current user group, and all other items from
			// the current standard group.
			if (currentViewMode == Repository.Custom)
				SCDataProvider.DeleteUsrGroupItem(currentUsrGroup, allListView.SelectedItems[0]);
			else
				SCDataProvider.DeleteStdGroupItem(CurrentGroupGuid, allListView.SelectedItems[0]);
			SwitchView(currentViewMode, UIPart.ListView, false);
		}

		private void AllListViewItemChecked(object sender, ItemCheckedEventArgs e)
		{
			RepositoryItem item = e.Item.Tag as RepositoryItem;
			// Events during a fill, rows without a RepositoryItem, and unchanged states are
			// ignored.
			if (isFillingList || item == null || item.IsFavorite == e.Item.Checked) return;
			if (isDoubleClick)
			{
				// Restoring the box raises ItemChecked again, which then stops at the equality
				// check above.
				e.Item.Checked = item.IsFavorite;
				return;
			}

			item.IsFavorite = e.Item.Checked;
			WriteGroupItem(item);
		}

		#endregion Group items

		#region Notes

		private void EditNote(string caption, RepositoryItemNotes note)
		{
			using (ItemDialog itemDialog = new ItemDialog(caption, string.Empty, null, true))
			{
				itemDialog.ItemName = note.Text;
				itemDialog.ItemValue = note.Content;
				// A note may be saved with empty text. Only Cancel stops the write.
				if (itemDialog.ShowDialog(this) != DialogResult.OK) return;

				note.Text = itemDialog.ItemName;
				note.Content = itemDialog.ItemValue;
				note.ModifiedTime = DateTime.Now;
			}
			SCDataProvider.WriteNote(new AllListViewItem(note));
			SwitchView(Repository.Notes, UIPart.ListView, false);
		}

		private void AddNoteClick(object sender, EventArgs e)
		{
			// The creation and modified times both start at the moment of adding.
			EditNote(Resources.addNote, new RepositoryItemNotes(string.Empty, Guid.NewGuid(), DateTime.Now, DateTime.Now, string.Empty));
		}

		private void EditNoteClick(object sender, EventArgs e)
		{
			RepositoryItemNotes note = SelectedItem as RepositoryItemNotes;
			if (note != null) EditNote(Resources.editNote, note);
		}

		private void RemoveNoteClick(object sender, EventArgs e)
		{
			RepositoryItemNotes note = SelectedItem as RepositoryItemNotes;
			if (note == null || !AskRemove(note.Text)) return;

			SCDataProvider.DeleteNote(allListView.SelectedItems[0]);
			SwitchView(Repository.Notes, UIPart.ListView, false);
		}

		#endregion Notes

		#region Feeds

		/// <summary>
		/// The provider whose list group holds the selected headline.
		/// </summary>
		private IRepositoryItem SelectedProvider
		{
			// The provider comes from the tag ReadFeeds put on each list group, so a provider's
			// error line selects it too.
			get { return allListView.SelectedItems.Count == 1 && allListView.SelectedItems[0].Group != null ? allListView.SelectedItems[0].Group.Tag as IRepositoryItem : null; }
		}

		private void EditFeed(string caption, string name, Guid providerGuid, Uri uri)
		{
			using (ItemDialog itemDialog = new ItemDialog(caption, Resources.lbl_url, null, false))
			{
				itemDialog.ItemName = name;
				itemDialog.ItemValue = uri == null ? string.Empty : uri.ToString();
				// An empty address is a provider without one; any other must be an absolute URI.
				Uri address;
				// An empty address passes with a null address. Text that is not an absolute URI,
				// such as "feed", returns without writing.
				if (itemDialog.ShowDialog(this) != DialogResult.OK || (!Uri.TryCreate(itemDialog.ItemValue, UriKind.Absolute, out address) && itemDialog.ItemValue.Length > 0)) return;

				// Editing keeps the provider's Guid, so the same provider is rewritten.
				SCDataProvider.WriteFeedProvider(new RepositoryItem(itemDialog.ItemName, providerGuid, address));
			}
			// The provider's cached headlines may come from its old address.
			refreshedFeedProvider = providerGuid;
			SwitchView(Repository.Feeds, UIPart.ListView, false);
		}

		private void AddFeedClick(object sender, EventArgs e)
		{
			EditFeed(Resources.addFeed, string.Empty, Guid.NewGuid(), null);
		}

		private void EditFeedClick(object sender, EventArgs e)
		{
			IRepositoryItem provider = SelectedProvider;
			// Editing reuses the provider's RepositoryGuid as the Guid passed to
			// WriteFeedProvider.
			if (provider != null) EditFeed(Resources.editFeed, provider.Text, provider.RepositoryGuid, provider.ItemUri);
		}

		private void RemoveFeedClick(object sender, EventArgs e)
		{
			IRepositoryItem provider = SelectedProvider;
			if (provider == null || !AskRemove(provider.Text)) return;

			// After the provider is deleted, the feed view reloads without its group.
			SCDataProvider.DeleteFeedProvider(provider);
			SwitchView(Repository.Feeds, UIPart.ListView, false);
		}

		#endregion Feeds
	}
}
