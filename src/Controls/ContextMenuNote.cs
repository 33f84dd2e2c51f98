/*
 * Builds an Add/Edit/Remove context menu for a list view, with each entry wired to a handler from
 * the caller. On each popup it enables every entry for a single selected row and only Add
 * otherwise.
 */
using System;
using System.Windows.Forms;

using StartComp.Properties;

namespace StartComp.Controls
{
	public sealed class ContextMenuNote : ContextMenuBase
	{
		#region Class Data Members

		private MenuItemEx menuItemAdd;
		private MenuItemEx menuItemEdit;
		private MenuItemEx menuItemRemove;

		#endregion Class Data Members

		public ContextMenuNote(ListView listView, EventHandler addHandler, EventHandler editHandler, EventHandler removeHandler) : base(listView)
		{
			this.MenuItems.Add(menuItemAdd = CreateMenuItem(Resources.addNote, Resources._16_plus, addHandler));
			this.MenuItems.Add(menuItemEdit = CreateMenuItem(Resources.editNote, Resources._16_write, editHandler));
			this.MenuItems.Add(menuItemRemove = CreateMenuItem(Resources.removeNote, Resources._16_minus, removeHandler));

			CreateMenuItemImages();
		}

		#region Class Methods

		protected override void OnPopup(EventArgs e)
		{
			// Unless exactly one item is selected, only enable the Add (0) menu item.
			if (1 == ParentListView.SelectedItems.Count)
			{
				// One selected row allows every action, so each entry is re-enabled here in case
				// an earlier popup disabled it.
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
					// Add sits at index 0, so with no selection or with several rows (say three),
					// Edit (1) and Remove (2) are disabled while Add stays enabled.
					if (menuItem != null) menuItem.Enabled = (this.MenuItems.IndexOf(menuItem) > 0 ? false : true);
				}
			}

			base.OnPopup(e);
		}

		#endregion Class Methods
	}
}
