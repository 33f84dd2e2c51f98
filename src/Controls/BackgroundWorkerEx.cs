/*
 * A BackgroundWorker that carries one caller-supplied object in Tag; nothing here reads it.
 */
using System.ComponentModel;

namespace StartComp.Controls
{
	public sealed class BackgroundWorkerEx : BackgroundWorker
	{
		public BackgroundWorkerEx() : base()
		{
		}

		private object tag;

		public object Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}
	}
}
