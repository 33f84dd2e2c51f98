/*
 * Builds a three-entry context menu for a list view, with Add, Edit and Remove wired to handlers
 * from the caller. Each popup enables all three when exactly one row is selected and leaves only
 * Add enabled otherwise.
 */
using System;
using System.Windows.Forms;

using StartComp.Properties;

namespace StartComp.Controls
{
	public sealed class ContextMenuStd : ContextMenuBase
	{
		#region Class Data Members

		private MenuItemEx menuItemAdd;
		private MenuItemEx menuItemEdit;
		private MenuItemEx menuItemRemove;

		#endregion Class Data Members

		public ContextMenuStd(ListView listView, EventHandler addHandler, EventHandler editHandler, EventHandler removeHandler) : base(listView)
		{
			this.MenuItems.Add(menuItemAdd = CreateMenuItem(Resources.addItem, Resources._16_plus, addHandler));
			this.MenuItems.Add(menuItemEdit = CreateMenuItem(Resources.editItem, Resources._16_write, editHandler));
			this.MenuItems.Add(menuItemRemove = CreateMenuItem(Resources.removeItem, Resources._16_minus, removeHandler));

			CreateMenuItemImages();
		}

		#region Class Methods

		protected override void OnPopup(EventArgs e)
		{
			// Unless exactly one item is selected, only enable the Add (0) menu item.
			if (1 == ParentListView.SelectedItems.Count)
			{
				// With a single selected row, every entry is switched back on, undoing any
				// disabling from an earlier popup.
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
					// Every entry past index 0 is disabled, so with zero or two selected rows only
					// Add can be clicked.
					if (menuItem != null) menuItem.Enabled = (this.MenuItems.IndexOf(menuItem) > 0 ? false : true);
				}
			}

			base.OnPopup(e);
		}

		#endregion Class Methods
	}
}
