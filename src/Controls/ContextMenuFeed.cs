/*
 * Builds a list-view context menu with Add, Edit and Remove entries, a separator and a Refresh
 * entry, each wired to a handler passed in by the caller. Each time the menu pops up, it enables
 * or disables entries according to how many rows are selected in the parent list view.
 */
using System;
using System.Windows.Forms;

using StartComp.Properties;

namespace StartComp.Controls
{
	public sealed class ContextMenuFeed : ContextMenuBase
	{
		#region Class Data Members

		private MenuItemEx menuItemAdd;
		private MenuItemEx menuItemEdit;
		private MenuItemEx menuItemRemove;
		private MenuItemEx menuItemRefresh;

		#endregion Class Data Members

		/// <summary>
		/// Entry order matters because OnPopup finds Edit and Remove only by their positions 1 and
		/// 2. Inserting an entry before them would change which items get disabled.
		/// </summary>
		public ContextMenuFeed(ListView listView,
				EventHandler addHandler,
				EventHandler editHandler,
				EventHandler removeHandler,
				EventHandler refreshHandler) : base(listView)
		{
			this.MenuItems.Add(menuItemAdd = CreateMenuItem(Resources.addFeed, Resources._16_plus, addHandler));
			this.MenuItems.Add(menuItemEdit = CreateMenuItem(Resources.editFeed, Resources._16_write, editHandler));
			this.MenuItems.Add(menuItemRemove = CreateMenuItem(Resources.removeFeed, Resources._16_minus, removeHandler));

			// The separator is a plain MenuItem, so the 'as MenuItemEx' casts in OnPopup skip it.
			// Refresh lands at index 4 and stays enabled for any selection.
			this.MenuItems.Add(new MenuItem("-"));
			this.MenuItems.Add(menuItemRefresh = CreateMenuItem(Resources.refreshFeeds, Resources._16_refresh, refreshHandler));

			CreateMenuItemImages();
		}

		#region Class Methods

		protected override void OnPopup(EventArgs e)
		{
			// Unless exactly one item is selected, disable the Edit (1) and Remove (2) menu items.
			if (1 == ParentListView.SelectedItems.Count)
			{
				for (int i = 0; i < this.MenuItems.Count; ++i)
				{
					MenuItemEx menuItem = this.MenuItems[i] as MenuItemEx;
					if (menuItem != null) menuItem.Enabled = true;
				}
			}
			else
			{
				for (int i = 0; i < this.MenuItems.Count; ++i)
				{
					MenuItemEx menuItem = this.MenuItems[i] as MenuItemEx;
					if (menuItem != null)
					{
						menuItem.Enabled = (this.MenuItems.IndexOf(menuItem) > 0 && this.MenuItems.IndexOf(menuItem) < 3 ? false : true);
					}
				}
			}

			base.OnPopup(e);
		}

		#endregion Class Methods
	}
}
