namespace StartComp.UserInterface
{
    using System;
    using System.Security.Permissions;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    using StartComp.Data.Interfaces;

    /// <summary>
    ///   Implements a serializable <see cref="ListViewItem"/> object 
    ///   which also contains the visibility status of the
    ///   <see cref="AllListView"/>.
    /// </summary>
    [Serializable]
    public sealed class AllListViewItem : ListViewItem, ICloneable
    {
        #region private members

        /// <summary>
        ///   The image link for Bing image previews.
        /// </summary>
        private string imageLink;

        /// <summary>
        ///   The current visibility of the all list view.
        /// </summary>
        private bool isVisible = true;
        #endregion

        #region public members

        /// <summary>
        ///   Initializes a new instance of the <see cref="AllListViewItem"/> class.
        /// </summary>
        public AllListViewItem()
        {
        }

        /// <summary>
        /// Creates an item with the given text and no Tag.
        /// </summary>
        public AllListViewItem(String text)
            : base(text)
        {
        }

        /// <summary>
        /// The repository item is stored in Tag, where the notes sorter reads it back.
        /// </summary>
        public AllListViewItem(IRepositoryItem repositoryItem)
            : base(repositoryItem.Text)
        {
            this.Tag = repositoryItem;
        }

        /// <summary>
        ///   Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                this.isVisible = value;
            }
        }

        public string ImageLink
        {
            get
            {
                return this.imageLink;
            }

            set
            {
                this.imageLink = value;
            }
        }
        #endregion

        /// <summary>
        ///   Clones this <see cref="AllListViewItem"/>.
        /// </summary>
        /// <returns>The cloned <see cref="AllListViewItem"/>.</returns>
        public override Object Clone()
        {
            // base.Clone does not copy the subclass fields, so they are copied by hand here.
            AllListViewItem item = (AllListViewItem)base.Clone();

            item.isVisible = this.isVisible;
            item.imageLink = this.imageLink;
            
            return item;
        }

        #region ISerializable members

        /// <summary>
        ///   Special constructor for serializing the <see cref="AllListViewItem"/>.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> needed.</param>
        /// <param name="context">
        ///   The <see cref="StreamingContext"/> to serialize to.
        /// </param>
        private AllListViewItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Read the isVisible value from the info argument.
            this.isVisible = info.GetBoolean("IsVisible");
            // The keys here must match those written in GetObjectData, or deserialization throws.
            this.imageLink = info.GetString("ImageLink");
        }

        /// <summary>
        ///   The serialization that ListViewItem's ISerializable calls: the base fields, then
        ///   those of <see cref="GetObjectData"/>.
        /// </summary>
        protected override void Serialize(SerializationInfo info, StreamingContext context)
        {
            base.Serialize(info, context);
            this.GetObjectData(info, context);
        }

        /// <summary>
        ///   Serializes the <see cref="AllListViewItem"/>.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> needed.</param>
        /// <param name="context">The <see cref="StreamingContext"/> to serialize to.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Write  the visibility value.
            info.AddValue("IsVisible", this.IsVisible);
            info.AddValue("ImageLink", this.ImageLink);
        }

        #endregion
    }
}
