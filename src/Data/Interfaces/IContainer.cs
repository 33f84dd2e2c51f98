/*
 * Declares a container that lists, writes, deletes and counts its items, and an item carrying its
 * container and own guid, text, a file or URI target, timestamps and a favorite flag.
 */
using System;
using System.IO;

namespace StartComp.Data.Interfaces
{
	public interface IContainer
	{
		Guid ContainerGuid { get; }

		IContainerItem[] ReadContainerItems(Guid? containerGuid = null);
		void WriteContainerItem(IContainerItem containerItem);
		void DeleteContainerItem(IContainerItem containerItem);
		int ReadContainerItemCount();
	}
	public interface IContainerItem
	{
		Guid ContainerGuid { get; }
		Guid ItemGuid { get; }
		string Text { get; set; }
		FileSystemInfo ItemLink { get; set; }
		Uri ItemUri { get; set; }
		DateTime CreationTime { get; set; }
		DateTime ModifiedTime { get; set; }
		bool IsFavorite { get; set; }
	}
}
