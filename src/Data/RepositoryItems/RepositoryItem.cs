/*
 * Holds one entry of any repository: display text, an optional file-system link or URI, two GUIDs,
 * timestamps and a favorite flag. Each constructor fills a different subset of fields, and the
 * rest keep their initializer defaults. Subclasses call a base constructor and then replace
 * RepositoryGuid through its protected setter.
 */
using System;
using System.IO;

namespace StartComp.Data.RepositoryItems
{
    public class RepositoryItem : Interfaces.IRepositoryItem
    {
        private FileSystemInfo itemLink;
        private Uri itemUri;
        /// <summary>
        /// Random per instance until a constructor or a subclass assigns a real repository GUID.
        /// </summary>
        private Guid repositoryGuid = Guid.NewGuid();
        /// <summary>
        /// Random per instance unless passed in. Only the two constructors that take an itemGuid
        /// keep a stable identity across reloads.
        /// </summary>
        private Guid itemGuid = Guid.NewGuid();
        private string text = string.Empty;
        /// <summary>
        /// Both timestamps default to the local time at construction. Only the constructor that
        /// takes times overrides them.
        /// </summary>
        private DateTime creationTime = DateTime.Now;
        private DateTime modifiedTime = DateTime.Now;
        private bool isFavorite;

        public RepositoryItem(string text)
        {
            this.text = text;
        }

        public RepositoryItem(string text, FileSystemInfo itemLink)
        {
            this.text = text;
            this.itemLink = itemLink;
        }

        public RepositoryItem(string text, Uri itemUri)
        {
            this.text = text;
            this.itemUri = itemUri;
        }

        public RepositoryItem(string text, Guid repositoryGuid, Uri itemUri)
        {
            this.text = text;
            this.repositoryGuid = repositoryGuid;
            this.itemUri = itemUri;
        }

        /// <summary>
        /// The full form used by RepositoryStandard when it rebuilds an item from its registry
        /// values.
        /// </summary>
        public RepositoryItem(string text, Guid itemGuid, Guid repositoryGuid, FileSystemInfo itemLink, bool isFavorite)
        {
            this.text = text;
            this.itemGuid = itemGuid;
            this.repositoryGuid = repositoryGuid;
            this.itemLink = itemLink;
            this.isFavorite = isFavorite;
        }

        public RepositoryItem(string text, Guid itemGuid, DateTime creationTime, DateTime modifiedTime)
        {
            this.text = text;
            this.itemGuid = itemGuid;
            this.creationTime = creationTime;
            this.modifiedTime = modifiedTime;
        }

        public Guid RepositoryGuid
        {
            get
            {
                return repositoryGuid;
            }

            // Protected, so only subclasses can retag an item. Each one sets its fixed repository
            // GUID after the base constructor has assigned a random one.
            protected set
            {
                repositoryGuid = value;
            }
        }

        /// <summary>
        /// No setter exists, so the identity is fixed after construction. RepositoryStandard uses
        /// it as the registry subkey name.
        /// </summary>
        public Guid ItemGuid
        {
            get
            {
                return itemGuid;
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        /// <summary>
        /// An item may carry ItemLink, ItemUri, both or neither. Nothing here requires either one.
        /// </summary>
        public FileSystemInfo ItemLink
        {
            get
            {
                return itemLink;
            }
            set
            {
                itemLink = value;
            }
        }

        public Uri ItemUri
        {
            get
            {
                return itemUri;
            }
            set
            {
                itemUri = value;
            }
        }

        public DateTime CreationTime
        {
            get
            {
                return creationTime;
            }
            set
            {
                creationTime = value;
            }
        }

        /// <summary>
        /// No other setter updates this value, so callers must change it themselves when the item
        /// changes.
        /// </summary>
        public DateTime ModifiedTime
        {
            get
            {
                return modifiedTime;
            }
            set
            {
                modifiedTime = value;
            }
        }

        public bool IsFavorite
        {
            get
            {
                return isFavorite;
            }
            set
            {
                isFavorite = value;
            }
        }
    }
}
