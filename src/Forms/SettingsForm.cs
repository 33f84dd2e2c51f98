/*
 * Reads the current user's settings into a new SCConfiguration and fills number boxes, drop-down
 * lists, a checkbox and a checked group list from them. Adding or removing a user group changes
 * the in-memory dictionaries at once. Groups that existed at load time and are removed are queued
 * in removedUsrGroups. OkClick copies every control back, deletes the queued groups and writes the
 * configuration. Cancel writes nothing, and Wipe wipes the data after confirmation and closes with
 * Abort without writing.
 */
namespace StartComp.Forms
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;

	using Microsoft.WindowsAPICodePack.Dialogs;

	using StartComp.Controls;
	using StartComp.Data;
	using StartComp.Data.Base;
	using StartComp.Properties;
	using StartComp.UserInterface;

	/// <summary>
	/// Edits a fresh copy of the stored configuration; OK writes it back.
	/// </summary>
	public sealed class SettingsForm : Form
	{
		/// <summary>
		/// Working copy filled at construction; controls change it only through the group buttons
		/// and OkClick.
		/// </summary>
		private SCConfiguration configuration;
		/// <summary>
		/// Ids of the user groups present when the form opened; they tell a stored group from one
		/// added in this session, which needs no deletion.
		/// </summary>
		private List<Guid> storedUsrGroups;
		/// <summary>
		/// Stored groups removed in this session; OkClick passes each to
		/// SCDataProvider.DeleteUsrGroup before writing.
		/// </summary>
		private List<Guid> removedUsrGroups = new List<Guid>();
		/// <summary>
		/// Two columns: each AddRow call adds a label and then its control, filling one row.
		/// </summary>
		private TableLayoutPanel table = new TableLayoutPanel();
		private NumericUpDown widthBox = new NumericUpDown();
		private NumericUpDown heightBox = new NumericUpDown();
		private NumericUpDown horDistanceBox = new NumericUpDown();
		private NumericUpDown verDistanceBox = new NumericUpDown();
		private NumericUpDown screenBox = new NumericUpDown();
		private ComboBox startupBox = new ComboBox();
		private ComboBox hotKeyBox = new ComboBox();
		private ComboBox modifier1Box = new ComboBox();
		private ComboBox modifier2Box = new ComboBox();
		private CheckBox autostartBox = new CheckBox();
		private WinLikeListView groupsList = new WinLikeListView();
		private TextBox usrGroupNameBox = new TextBox();
		private TextBox usrGroupIconBox = new TextBox();

		public SettingsForm(int minWidth, int minHeight)
		{
			configuration = new SCConfiguration(minWidth, minHeight);
			SCDataProvider.ReadConfiguration(configuration, SCConfigState.CurrentUser);
			// ToList copies the keys, so later adds and removes on UsrGroups leave this snapshot
			// unchanged.
			storedUsrGroups = configuration.UsrGroups.Keys.ToList();

			Text = Resources.settings;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			table.ColumnCount = 2;
			table.AutoSize = true;
			table.Padding = new Padding(8);
			Controls.Add(table);

			// minWidth and minHeight are lower bounds, so a smaller stored size is raised to them
			// by SetNumber.
			SetNumber(widthBox, minWidth, configuration.Width);
			SetNumber(heightBox, minHeight, configuration.Height);
			SetNumber(horDistanceBox, 0, configuration.HorDistance);
			SetNumber(verDistanceBox, 0, configuration.VerDistance);
			SetNumber(screenBox, 0, configuration.ScreenToShow);
			// Lowers Maximum from 10000 to the last screen index after Value is set; NumericUpDown
			// then pulls Value down, e.g. stored screen 2 with one screen shows 0.
			screenBox.Maximum = Screen.AllScreens.Length - 1;
			SetChoice(startupBox, RepositoryInfo.StdRepositoriesDictEG.Keys.Where(repository => repository != Repository.Custom), configuration.StartupRepository);
			// Offers the 26 letter keys from Keys.A and the 12 function keys from F1 to F12.
			SetChoice(hotKeyBox, Enumerable.Range((int)Keys.A, 26).Concat(Enumerable.Range((int)Keys.F1, 12)).Select(key => (Keys)key), configuration.HotKey);
			SetChoice(modifier1Box, Enum.GetValues(typeof(NativeMethods.MOD)).Cast<NativeMethods.MOD>(), configuration.HotKeyModifier1);
			SetChoice(modifier2Box, Enum.GetValues(typeof(NativeMethods.MOD)).Cast<NativeMethods.MOD>(), configuration.HotKeyModifier2);
			autostartBox.Checked = configuration.Autostart;

			AddRow("Width", widthBox);
			AddRow("Height", heightBox);
			AddRow("Horizontal distance", horDistanceBox);
			AddRow("Vertical distance", verDistanceBox);
			AddRow("Screen", screenBox);
			AddRow("Startup group", startupBox);
			AddRow("Hot key", hotKeyBox);
			AddRow("Modifier 1", modifier1Box);
			AddRow("Modifier 2", modifier2Box);
			AddRow("Autostart", autostartBox);

			// The Custom group stays hidden: only its user groups are listed.
			groupsList.View = View.List;
			groupsList.CheckBoxes = true;
			groupsList.Size = new System.Drawing.Size(360, 150);
			foreach (KeyValuePair<Guid, Repository> group in RepositoryInfo.StdRepositoriesDictGE.Where(group => group.Value != Repository.Custom))
			{
				// Reads visibility by indexer, so each listed standard group needs an entry; any
				// nonzero value shows the item checked.
				groupsList.Items.Add(new ListViewItem(RepositoryInfo.RepositoryText(group.Value)) { Tag = group.Key, Checked = configuration.StdGroupsVisibility[group.Key] != 0 });
			}
			foreach (KeyValuePair<Guid, AllListViewItem> group in configuration.UsrGroups)
			{
				int visibility;
				// A user group with no visibility entry is shown checked.
				AddUsrGroupItem(group.Key, group.Value.Text, !configuration.UsrGroupsVisibility.TryGetValue(group.Key, out visibility) || visibility != 0);
			}
			AddRow(string.Empty, groupsList);

			AddRow(Resources.lbl_name, usrGroupNameBox);
			AddRow("Icon (file,index)", usrGroupIconBox);
			AddRow(string.Empty, CreateButtons(new[] { "Add group", "Remove group" }, new EventHandler[] { AddUsrGroupClick, RemoveUsrGroupClick }));
			AddRow(string.Empty, CreateButtons(new[] { "Export", Resources.wipeUserAndConfiguration }, new EventHandler[] { delegate { SCDataProvider.Export(); }, WipeClick }));

			// Index 0 is OK and index 1 is Cancel, matching the casts below; Cancel only sets
			// DialogResult and writes nothing.
			FlowLayoutPanel buttons = CreateButtons(new[] { Resources.ok, Resources.cancel }, new EventHandler[] { OkClick, delegate { DialogResult = DialogResult.Cancel; } });
			AcceptButton = (Button)buttons.Controls[0];
			CancelButton = (Button)buttons.Controls[1];
			AddRow(string.Empty, buttons);
		}

		private static void SetNumber(NumericUpDown box, int minimum, int value)
		{
			// Maximum is set first so the value is clamped into the range minimum to 10000, e.g.
			// stored width 50 with minimum 200 shows 200.
			box.Maximum = 10000;
			box.Minimum = minimum;
			box.Value = Math.Max(minimum, Math.Min(box.Maximum, value));
		}

		private static void SetChoice<T>(ComboBox box, IEnumerable<T> choices, T value)
		{
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			box.Items.AddRange(choices.Cast<object>().ToArray());
			// Items are boxed, so SelectedItem finds the stored value by Equals among them.
			box.SelectedItem = value;
		}

		private void AddRow(string label, Control control)
		{
			table.Controls.Add(new Label() { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			table.Controls.Add(control);
		}

		private static FlowLayoutPanel CreateButtons(string[] texts, EventHandler[] handlers)
		{
			FlowLayoutPanel panel = new FlowLayoutPanel() { AutoSize = true };
			for (int i = 0; i < texts.Length; i++)
			{
				Button button = new Button() { Text = texts[i], AutoSize = true };
				button.Click += handlers[i];
				panel.Controls.Add(button);
			}
			return panel;
		}

		private void AddUsrGroupItem(Guid guid, string name, bool visible)
		{
			groupsList.Items.Add(new ListViewItem(name) { Tag = guid, Checked = visible });
		}

		private void AddUsrGroupClick(object sender, EventArgs e)
		{
			// The groups pane reads the icon as "file,index" with a number, or no icon at all.
			string[] icon = usrGroupIconBox.Text.Split(new[] { ',' }, 2);
			int index;
			// Silently ignores an empty name; an empty icon is allowed, otherwise text after the
			// first comma must be an integer, e.g. "shell32.dll,4" passes while "shell32.dll" or
			// "x,a" do not.
			if (usrGroupNameBox.Text.Length == 0 || (usrGroupIconBox.Text.Length > 0 && (icon.Length != 2 || !int.TryParse(icon[1], out index)))) return;

			Guid guid = Guid.NewGuid();
			// The new group enters the configuration at once with visibility 1; it is not in
			// storedUsrGroups, so removing it later queues no deletion.
			configuration.UsrGroups.Add(guid, new AllListViewItem(usrGroupNameBox.Text) { ImageLink = usrGroupIconBox.Text });
			configuration.UsrGroupsVisibility.Add(guid, 1);
			AddUsrGroupItem(guid, usrGroupNameBox.Text, true);
			usrGroupNameBox.Clear();
			usrGroupIconBox.Clear();
		}

		/// <summary>
		/// Removes the selected user group; a stored one is deleted when OK is pressed.
		/// </summary>
		private void RemoveUsrGroupClick(object sender, EventArgs e)
		{
			if (groupsList.SelectedItems.Count != 1) return;
			Guid guid = (Guid)groupsList.SelectedItems[0].Tag;
			// Standard groups share the list but are not in UsrGroups, so selecting one removes
			// nothing.
			if (!configuration.UsrGroups.ContainsKey(guid)) return;

			configuration.UsrGroups.Remove(guid);
			configuration.UsrGroupsVisibility.Remove(guid);
			// Only groups that existed at load time need deleting from storage.
			if (storedUsrGroups.Contains(guid))
			{
				removedUsrGroups.Add(guid);
			}
			// The item goes last, after its Tag has been read.
			groupsList.SelectedItems[0].Remove();
		}

		private void WipeClick(object sender, EventArgs e)
		{
			using (TaskDialog taskDialog = new TaskDialog(true))
			{
				taskDialog.Icon = TaskDialogStandardIcon.Warning;
				taskDialog.Caption = Resources.wipeUserAndConfiguration;
				taskDialog.InstructionText = Resources.wipeUserAndConfigurationDataInstruction;
				taskDialog.Text = Resources.wipeUserAndConfigurationDataContent;
				taskDialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
				taskDialog.OwnerWindowHandle = Handle;
				taskDialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
				// Any answer but Yes, including closing the dialog, leaves data and form
				// untouched.
				if (taskDialog.Show() != TaskDialogResult.Yes) return;
			}

			// Nothing is written back after a wipe.
			SCDataProvider.Wipe();
			// Abort lets the caller tell a wipe apart from OK and Cancel.
			DialogResult = DialogResult.Abort;
		}

		private void OkClick(object sender, EventArgs e)
		{
			configuration.Width = (int)widthBox.Value;
			configuration.Height = (int)heightBox.Value;
			configuration.HorDistance = (int)horDistanceBox.Value;
			configuration.VerDistance = (int)verDistanceBox.Value;
			configuration.ScreenToShow = (int)screenBox.Value;
			configuration.StartupRepository = (Repository)startupBox.SelectedItem;
			configuration.HotKey = (Keys)hotKeyBox.SelectedItem;
			configuration.HotKeyModifier1 = (NativeMethods.MOD)modifier1Box.SelectedItem;
			configuration.HotKeyModifier2 = (NativeMethods.MOD)modifier2Box.SelectedItem;
			configuration.Autostart = autostartBox.Checked;
			foreach (ListViewItem item in groupsList.Items)
			{
				Guid guid = (Guid)item.Tag;
				// Removed user groups are no longer listed, so each item is either a remaining
				// user group or a standard one, chosen by UsrGroups membership; checked writes 1,
				// unchecked 0.
				Dictionary<Guid, int> visibility = configuration.UsrGroups.ContainsKey(guid) ? configuration.UsrGroupsVisibility : configuration.StdGroupsVisibility;
				visibility[guid] = item.Checked ? 1 : 0;
			}

			// Deletions run before WriteConfiguration saves the remaining groups.
			foreach (Guid guid in removedUsrGroups)
			{
				SCDataProvider.DeleteUsrGroup(guid);
			}
			SCDataProvider.WriteConfiguration(configuration, SCConfigState.CurrentUser);
			DialogResult = DialogResult.OK;
		}
	}
}
