/*
 * Menu item that carries its own bitmap and a second list of click handlers. Those handlers run
 * before the standard Click event, and disposal releases child items, the image and the handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using StartComp.Properties;

namespace StartComp.Controls
{
	public sealed class MenuItemEx : MenuItem
	{
		#region Class Data Members

		private Bitmap image;
		private EventHandler clickHandler;

		#endregion Class Data Members

		#region Properties

		public event EventHandler ClickHandler
		{
			add { clickHandler += value; }
			remove { clickHandler -= value; }
		}

		public Bitmap Image
		{
			get { return image; }
			set { image = value; }
		}

		#endregion Properties

		#region Class Methods

		/// <summary>
		/// Requires Image to be set and the item to already belong to a parent menu. Flag 0
		/// addresses the item by MenuID, and the same bitmap is used for both the checked and
		/// unchecked states.
		/// </summary>
		public bool AddImageToMenuItem()
		{
			IntPtr hbitmapUnchecked = Image.GetHbitmap();
			return NativeMethods.SetMenuItemBitmaps(this.Parent.Handle, (uint)this.MenuID, 0u, hbitmapUnchecked, hbitmapUnchecked);
		}

		protected override void Dispose(bool disposing)
		{
			// Child items are disposed from the last one backwards, and only then is the
			// collection cleared.
			if (disposing)
			{
				// Call Dispose for the associated objects.
				for (int i = this.MenuItems.Count - 1; i >= 0; --i)
				{
					MenuItemEx menuItem = this.MenuItems[i] as MenuItemEx;
					if (menuItem != null)
					{
						menuItem.Dispose();
						menuItem = null;
					}
				}

				this.MenuItems.Clear();

				// Dispose the image object.
				if (Image != null)
				{
					Image.Dispose();
					Image = null;
				}

				clickHandler = null;

				base.Dispose(disposing);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			if (clickHandler != null) clickHandler(this, e);

			// Call the base event firing.
			base.OnClick(e);
		}

		#endregion Class Methods
	}
}
