namespace StartComp.Data
{
    using StartComp.Controls;
    using StartComp.UserInterface;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Microsoft.Win32;
    using StartComp.Properties;
    using System.ServiceModel.Syndication;
    using System.Xml;

    /// <summary>
    /// Holds the loaded list view items per CacheTag. Only the Feeds group is filled, by a
    /// background worker.
    /// </summary>
    public class SCDataCache
    {
        private Dictionary<CacheTag, AllListViewItem[]> cacheDict = new Dictionary<CacheTag, AllListViewItem[]>();

        public SCDataCache()
        {
        }

        private Dictionary<CacheTag, AllListViewItem[]> CacheDict
        {
            get { return this.cacheDict; }
        }

        public AllListViewItem[] GetCachedGroup(CacheTag cacheTag, bool refreshCache)
        {
            // Works on a copy because a miss sets the ref to null, while InitCache below still
            // needs the caller's tag.
            var iterCacheTag = cacheTag;
            AllListViewItem[] cacheItms = null;
            if (this.GetInternalCacheTag(ref iterCacheTag, ref cacheItms))
            {
                // From here on, use the stored instance, since dictionary keys match by reference
                // only.
                cacheTag = iterCacheTag;
                // if there is currently a caching process ongoing
                if (iterCacheTag.IsCachingActive)
                {
                    // than return null to show only waiting image to the user
                    return null;
                }
                if (refreshCache)
                {
                    // A refresh drops the entry and falls through to InitCache, which adds it
                    // again and starts a new load; null tells the caller the data is still
                    // loading.
                    Array.Clear(cacheItms, 0, cacheItms.Length);
                    this.CacheDict.Remove(cacheTag);
                }
                else
                {
                    return cacheItms;
                }
            }
            this.InitCache(cacheTag);
            return null;
        }

        /// <summary>
        /// On a miss, both refs come back null.
        /// </summary>
        private bool GetInternalCacheTag(ref CacheTag cacheTag, ref AllListViewItem[] cacheItms)
        {
            if (this.IsGroupCached(ref cacheTag, ref cacheItms))
            {
                return true;
            }
            cacheTag = null;
            cacheItms = null;
            return false;
        }

        /// <summary>
        /// Scans linearly because keys compare by reference; a match on group and descriptor yields
        /// the stored tag and its items. An entry whose items are null or empty does not count as
        /// cached, unless its load is still running.
        /// </summary>
        private bool IsGroupCached(ref CacheTag cacheTag, ref AllListViewItem[] itms)
        {
            CacheTag entryKey = null;
            for (int i = 0; i < this.CacheDict.Count; i++)
            {
                KeyValuePair<CacheTag, AllListViewItem[]> entry = this.CacheDict.ElementAt(i);
                entryKey = entry.Key;
                if (entryKey.CacheGroup == cacheTag.CacheGroup
                    && entryKey.CacheDescriptor == cacheTag.CacheDescriptor)
                {
                    cacheTag = this.CacheDict.ElementAt(i).Key;
                    itms = this.CacheDict[entryKey];
                    if (cacheTag != null && (cacheTag.IsCachingActive || itms != null && itms.Count() > 0))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void InitCache(CacheTag cacheTag)
        {
            // The entry starts with null items, which IsGroupCached treats as cached only while the
            // load runs; a tag whose group has no loader is set again, not added twice.
            this.CacheDict[cacheTag] = null;
            this.CacheGroup(cacheTag);
        }

        private void SetCachingActive(CacheTag cacheTag, bool activate)
        {
            // LastUpdate is stamped only when a load starts; deactivating keeps the start time.
            cacheTag.LastUpdate = activate ? DateTime.Now : cacheTag.LastUpdate;
            cacheTag.IsCachingActive = activate;
        }

        /// <summary>
        /// This method sets up a background worker and initializes the asynchronous caching.
        /// </summary>
        /// <param name="cacheTag"></param>
        private void CacheGroup(CacheTag cacheTag)
        {
            var cacheGroup = cacheTag.CacheGroup;
            // Only Feeds has a loader; other groups keep their null entry.
            if (cacheGroup != Group.Feeds)
            {
                return;
            }
            using (var bw = new BackgroundWorkerEx())
            {
                this.SetCachingActive(cacheTag, true);
                bw.DoWork += this.FeedsWorkerDoWork;
                bw.RunWorkerCompleted += this.FeedsWorkerRunWorkerCompleted;
                bw.Tag = cacheTag;
                bw.RunWorkerAsync();
            }
        }

        private void FeedsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var cacheTag = ((BackgroundWorkerEx)sender).Tag as CacheTag;
            if (cacheTag != null)
            {
                // Registry.GetValue expects a full path that starts with the root name, which the
                // HKEY_CURRENT_USER key's ToString supplies.
                String registryKey = Registry.CurrentUser
                               + @"\"
                               + "Software\\StartComp\\Groups\\"
                               + GroupGuids.StdGroupsDictEG[cacheTag.CacheGroup]
                               + @"\"
                               + cacheTag.CacheDescriptor;

                // A missing key gives null, not the default.
                var link = (string)Registry.GetValue(registryKey, "url", string.Empty) ?? string.Empty;
                // With no url configured, the entry gets a single error item instead of staying
                // empty.
                if (link == string.Empty)
                {
                    e.Result = new[] { new AllListViewItem(Resources.feedProviderErrorMessage) };
                    return;
                }
                using (var feedReader = XmlReader.Create(link))
                {
                    SyndicationFeedFormatter selectedFormatter = null;
                    // Tries RSS 2.0 first and falls back to Atom 1.0; parse exceptions from either
                    // are swallowed.
                    try
                    {
                        selectedFormatter = new Rss20FeedFormatter();
                        selectedFormatter.ReadFrom(feedReader);
                    }
                    catch
                    {
                        try
                        {
                            selectedFormatter = new Atom10FeedFormatter();
                            selectedFormatter.ReadFrom(feedReader);
                        }
                        catch
                        {
                        }
                    }
                    if (selectedFormatter.Feed != null
                        && selectedFormatter.Feed.Items != null
                        && selectedFormatter.Feed.Items.Count() > 0)
                    {
                        var temp = new AllListViewItem[selectedFormatter.Feed.Items.Count()];
                        for (int i = 0; i < selectedFormatter.Feed.Items.Count(); i++)
                        {
                            var item = selectedFormatter.Feed.Items.ElementAt(i);
                            if (item != null)
                            {
                                // Each entry uses its title and its first link only, if it has them.
                                // A null feed item leaves its slot null.
                                temp[i] = new AllListViewItem(
                                    new Data.RepositoryItems.RepositoryItem(item.Title == null ? string.Empty : item.Title.Text, item.Links.Count == 0 ? null : item.Links[0].Uri));
                            }
                        }
                        e.Result = temp;
                        return;
                    }
                }
            }
            // Every path that did not store feed items ends here with the single error item.
            e.Result = new[] { new AllListViewItem(Resources.feedProviderErrorMessage) };
        }

        private void FeedsWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var cacheTag = (CacheTag)((BackgroundWorkerEx)sender).Tag;
            // The items are stored here, on the thread that reads the cache; a failed load stores
            // the error item.
            this.CacheDict[cacheTag] = e.Error == null ? (AllListViewItem[])e.Result : new[] { new AllListViewItem(Resources.feedProviderErrorMessage) };
            // Clears the flag set in CacheGroup; LastUpdate keeps the start time.
            this.SetCachingActive(cacheTag, false);
        }
    }
}
