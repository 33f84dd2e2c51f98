/*
 * Base item used by every container: a display name plus an optional file link, web address,
 * timestamps and favorite flag. Each constructor fills only the fields its kind of item needs and
 * leaves the rest at their defaults. Subclasses fix containerGuid in their own constructors after
 * the base constructor runs.
 */
using System;
using System.IO;

namespace StartComp.Data.ContainerItem
{
    public class ContainerItem : Interfaces.IContainerItem
    {
        /// <summary>
        /// Both Guids default to a new random value per instance, so an item built without an
        /// ItemGuid gets a fresh registry key when ContainerCustom writes it.
        /// </summary>
        protected Guid containerGuid = Guid.NewGuid();
        protected Guid itemGuid = Guid.NewGuid();
        protected string text = string.Empty;
        protected FileSystemInfo itemLink;
        private Uri itemUri;
        /// <summary>
        /// Both timestamps default to the time the object is built, unless the constructor that
        /// takes them is used.
        /// </summary>
        private DateTime creationTime = DateTime.Now;
        private DateTime modifiedTime = DateTime.Now;
        private bool isFavorite;

        /// <summary>
        /// Used for message-only items, such as the feed error entry.
        /// </summary>
        public ContainerItem(string text)
        {
            this.text = text;
        }

        public ContainerItem(string text, FileSystemInfo itemLink)
        {
            this.text = text;
            this.itemLink = itemLink;
        }

        public ContainerItem(string text, Uri itemUri)
        {
            this.text = text;
            this.itemUri = itemUri;
        }

        /// <summary>
        /// Used for feeds: containerGuid carries the feed's Guid, which ContainerFeeds uses as the
        /// registry key.
        /// </summary>
        public ContainerItem(string text, Guid containerGuid, Uri itemUri)
        {
            this.text = text;
            this.containerGuid = containerGuid;
            this.itemUri = itemUri;
        }

        /// <summary>
        /// Used for custom-group items read from the registry, where both Guids come from key
        /// names.
        /// </summary>
        public ContainerItem(string text, Guid itemGuid, Guid containerGuid, FileSystemInfo itemLink, bool isFavorite)
        {
            this.text = text;
            this.itemGuid = itemGuid;
            this.containerGuid = containerGuid;
            this.itemLink = itemLink;
            this.isFavorite = isFavorite;
        }

        public ContainerItem(string text, Guid itemGuid, DateTime creationTime, DateTime modifiedTime)
        {
            this.text = text;
            this.itemGuid = itemGuid;
            this.creationTime = creationTime;
            this.modifiedTime = modifiedTime;
        }

        /// <summary>
        /// Read-only from outside; only constructors, including subclass constructors through the
        /// protected field, set the two Guids.
        /// </summary>
        public Guid ContainerGuid { get { return containerGuid; } }

        public Guid ItemGuid { get { return itemGuid; } }

        public string Text { get { return text; } set { text = value; } }

        public FileSystemInfo ItemLink { get { return itemLink; } set { itemLink = value; } }

        public Uri ItemUri { get { return itemUri; } set { itemUri = value; } }

        public DateTime CreationTime { get { return creationTime; } set { creationTime = value; } }

        public DateTime ModifiedTime { get { return modifiedTime; } set { modifiedTime = value; } }

        public bool IsFavorite { get { return isFavorite; } set { isFavorite = value; } }
    }
}
