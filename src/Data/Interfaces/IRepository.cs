using System;
using System.IO;

namespace StartComp.Data.Interfaces
{
	/// <summary>
	/// A store of saved items such as links or notes, identified by RepositoryGuid.
	/// </summary>
	public interface IRepository
	{
		Guid RepositoryGuid { get; }

		/// <summary>
		/// repositoryGuid is optional and defaults to null. Handling null is up to each
		/// implementation.
		/// </summary>
		IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null);
		void WriteRepositoryItem(IRepositoryItem repositoryItem);
		void DeleteRepositoryItem(IRepositoryItem repositoryItem);
		int ReadRepositoryItemCount();
	}
	/// <summary>
	/// A single stored entry. RepositoryGuid and ItemGuid are get-only, so they are fixed by the
	/// implementation.
	/// </summary>
	public interface IRepositoryItem
	{
		Guid RepositoryGuid { get; }
		Guid ItemGuid { get; }
		string Text { get; set; }
		FileSystemInfo ItemLink { get; set; }
		Uri ItemUri { get; set; }
		DateTime CreationTime { get; set; }
		DateTime ModifiedTime { get; set; }
		bool IsFavorite { get; set; }
	}
}
