/*
 * A list of transparent panels that, when disposed, hides each non-null panel and then empties
 * itself. The panels are hidden rather than disposed, and the finalizer path does nothing.
 */
using System;
using System.Collections.Generic;

namespace StartComp.Controls
{
	public class TransparentPanelCollection<T> : List<T>, IDisposable where T : TransparentPanel
	{
		~TransparentPanelCollection()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				for (int i = 0; i < this.Count; ++i)
				{
					TransparentPanel panel = this[i];
					if (panel != null)
					{
						panel.Visible = false;
						panel = null;
					}
				}

				this.Clear();
			}
		}
	}
}
