/*
 * Identifies one cached list by a group and a descriptor GUID. It carries the mutable flag and
 * timestamp that track whether a load for that list is running and when it last began; LastUpdate
 * stays DateTime.MinValue until first set.
 */
namespace StartComp.Data
{
    using System;

    public class CacheTag
    {
        private Group cacheGroup;
        private Guid cacheDescriptor;

        private bool isCachingActive;
        private DateTime lastUpdate;

        /// <summary>
        /// Leaves the descriptor as Guid.Empty, so all tags made this way for one group share the
        /// same group-and-descriptor pair.
        /// </summary>
        public CacheTag(Group cacheGroup)
        {
            this.cacheGroup = cacheGroup;
            this.cacheDescriptor = Guid.Empty;
            this.isCachingActive = false;
        }

        public CacheTag(Group cacheGroup, Guid cacheDescriptor)
        {
            this.cacheGroup = cacheGroup;
            this.cacheDescriptor = cacheDescriptor;
        }

        public Group CacheGroup
        {
            get { return this.cacheGroup; }
        }

        public Guid CacheDescriptor
        {
            get { return this.cacheDescriptor; }
        }

        public bool IsCachingActive
        {
            get { return this.isCachingActive; }
            set { this.isCachingActive = value; }
        }

        public DateTime LastUpdate
        {
            get { return this.lastUpdate; }
            set { this.lastUpdate = value; }
        }
    }
}
