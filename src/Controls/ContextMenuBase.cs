/*
 * An abstract context menu tied to a ListView that subclasses reach through ParentListView. It
 * builds MenuItemEx items with click handlers, adds their images on request, and disposes them
 * along with itself.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace StartComp.Controls
{
	public abstract class ContextMenuBase : ContextMenu
	{
		private ListView parentListView;


		protected ContextMenuBase(ListView parentListView)
		{
			this.parentListView = parentListView;
		}

		protected ListView ParentListView
		{
			get
			{
				return parentListView;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Release unmanaged resources
				for (int i = MenuItems.Count - 1; i >= 0; i--)
				{
					MenuItemEx menuItem = MenuItems[i] as MenuItemEx;
					
					if (menuItem != null)
					{
						menuItem.Dispose();
						menuItem = null;
					}
				}
				MenuItems.Clear();
				
				if (parentListView != null)
				{
					parentListView = null;
				}

				base.Dispose(disposing);
			}
		}

		protected MenuItemEx CreateMenuItem(string name, Bitmap image, System.EventHandler clickHandler)
		{
			MenuItemEx menuItem = new MenuItemEx();

			// Index is the current item count, but the item is not added here; the caller adds it.
			menuItem.Index = MenuItems.Count;
			menuItem.Text = name;
			menuItem.Name = name;
			menuItem.Image = image;
			menuItem.ClickHandler += clickHandler;

			return menuItem;
		}

		/// <summary>
		/// Calls AddImageToMenuItem on each MenuItemEx and skips all other menu items.
		/// </summary>
		protected void CreateMenuItemImages()
		{
			int menuItemCount = MenuItems.Count;

			for (int i = 0; i < menuItemCount; ++i)
			{
				MenuItemEx menuItem = MenuItems[i] as MenuItemEx;

				if (menuItem != null)
				{
					menuItem.AddImageToMenuItem();
				}
			}
		}
	}
}
