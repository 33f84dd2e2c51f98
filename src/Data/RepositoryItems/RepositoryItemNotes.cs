/*
 * A note item that keeps its given GUID and timestamps, adds a text content, and tags itself with
 * the notes repository GUID.
 */
using System;

namespace StartComp.Data.RepositoryItems
{
    public sealed class RepositoryItemNotes : RepositoryItem
    {
        private string content = string.Empty;

        /// <summary>
        /// Chains to the constructor that keeps a supplied ItemGuid and supplied times, so a
        /// reloaded note keeps its identity and dates.
        /// </summary>
        public RepositoryItemNotes(string text, Guid itemGuid, DateTime creationTime, DateTime modifiedTime, 
            string content) : 
            base(text, itemGuid, creationTime, modifiedTime)
        {
            RepositoryGuid = Base.RepositoryInfo.GuidNotes;
            this.content = content;
        }

        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }
    }
}
