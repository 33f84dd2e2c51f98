/*
 * Keeps feed subscriptions in HKEY_CURRENT_USER under the Feeds group key. Each subscription is a
 * subkey named by its Guid, with name and url values. ReadRepository lists the subscriptions.
 * ReadRepositoryItems downloads one subscription's feed, reads it as RSS 2.0 or else Atom 1.0, and
 * turns its entries into headline items. WriteRepositoryItem and DeleteRepositoryItem save and
 * remove a subscription, using the item's RepositoryGuid as the subkey name. A feed's Guid is
 * therefore both its registry key and the RepositoryGuid of its headlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Xml;
using System.ServiceModel.Syndication;

using StartComp.Tools;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Data.RepositoryItems;
using StartComp.Properties;

namespace StartComp.Data.Repositories
{
    public sealed class RepositoryFeeds : IRepository
    {
        private Guid repositoryGuid = RepositoryInfo.GuidFeeds;

        #region IRepository Members

        public Guid RepositoryGuid
        {
            get { return this.repositoryGuid; }
        }

        #endregion

        /// <summary>
        /// Lists all subscriptions sorted by name; an empty URL is a subscription without an address.
        /// A non-GUID subkey name or a malformed URL makes the constructors throw for the whole list.
        /// </summary>
        public IOrderedEnumerable<KeyValuePair<Guid, IRepositoryItem>> ReadRepository() 
        {
            Dictionary<Guid, IRepositoryItem> feeds = new Dictionary<Guid, IRepositoryItem>();

            string keyName = String.Format("{0}{1}", RegistryFunctions.startCompKeyGroups, RepositoryInfo.Feeds);
            string[] repoEntryNames;
            // CreateSubKey creates the Feeds group key on the first read, so the list is empty
            // instead of failing.
            using (RegistryKey rootKey = Registry.CurrentUser.CreateSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree))
            {
                repoEntryNames = rootKey.GetSubKeyNames();
            }
            for (int j = 0; j < repoEntryNames.Count(); j++)
            {
                string itemKeyName = keyName + @"\" + repoEntryNames[j];
                using (RegistryKey itemKey = Registry.CurrentUser.OpenSubKey(itemKeyName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    String txt = (String)itemKey.GetValue("name", String.Empty);
                    String url = (String)itemKey.GetValue("url", String.Empty);
                    // new Uri accepts only an absolute URI; a relative or malformed stored value
                    // throws UriFormatException.
                    Uri feedUri = url.Length == 0 ? null : new Uri(url);
                    feeds.Add(new Guid(repoEntryNames[j]), new RepositoryItem(txt, new Guid(repoEntryNames[j]), feedUri));
                }
            }
            // The dictionary is filled right away, but OrderBy is deferred, so the sort by text
            // runs again each time the result is enumerated. Entries with equal names keep their
            // dictionary order.
            return feeds.OrderBy(itm => itm.Value.Text) ;
        }

        #region IRepository Members

        /// <summary>
        /// Here the parameter is the feed's own GUID and selects which subscription to fetch. A
        /// missing URL or subscription returns a single item carrying the error message instead of
        /// throwing.
        /// </summary>
        public IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            
            // Registry.GetValue takes a full key name that starts with the hive name. Formatting
            // Registry.CurrentUser gives that hive name, which is why this path has a leading
            // segment the other paths in this class leave out.
            string keyName = String.Format(@"{0}\{1}{2}\{3}", Registry.CurrentUser, RegistryFunctions.startCompKeyGroups, RepositoryInfo.Feeds, repositoryGuid);

            // GetValue gives null, not the default, when the subscription's key is gone.
            string uri = (String)Registry.GetValue(keyName, "url", String.Empty) ?? String.Empty;

            if (uri.Length == 0) {
                return (new RepositoryItem[] { new RepositoryItem(Resources.feedProviderErrorMessage) });
            }

            // XmlReader.Create fetches the feed from the URL. Network, I/O and URI errors are not
            // caught in this method and reach the caller.
            using (XmlReader reader = XmlReader.Create(uri))
            {
                SyndicationFeedFormatter formatter = null;
                try
                {
                    // RSS 2.0 is tried first. An XmlException, such as a root element that is not
                    // rss, leads to a second try as Atom 1.0. An XmlException from that second try
                    // is ignored.
                    formatter = new Rss20FeedFormatter();
                    formatter.ReadFrom(reader);
                }
                catch (XmlException)
                {
                    try
                    {
                        formatter = new Atom10FeedFormatter();
                        formatter.ReadFrom(reader);
                    }
                    catch (XmlException)
                    {
                    }
                }
                // Headlines are built only for a non-null feed with at least one item. Otherwise
                // the method continues to the same error item used for a missing URL.
                if (formatter.Feed != null && formatter.Feed.Items != null && formatter.Feed.Items.Count() > 0)
                {
                    List<IRepositoryItem> rItems = new List<IRepositoryItem>();
                    for (int i = 0; i < formatter.Feed.Items.Count(); i++)
                    {
                        SyndicationItem itm = formatter.Feed.Items.ElementAt(i);
                        if (itm != null)
                        {
                            // Each headline links to its first link only; an item without links has
                            // no address, one without a title an empty text.
                            rItems.Add(new RepositoryItem(itm.Title == null ? String.Empty : itm.Title.Text, (Guid)repositoryGuid, itm.Links.Count == 0 ? null : itm.Links[0].Uri));
                        }
                    }
                    return rItems.ToArray();
                }
            }
            return (new RepositoryItem[] { new RepositoryItem(Resources.feedProviderErrorMessage) });
        }


        public void WriteRepositoryItem(IRepositoryItem repositoryItem)
        {
            // The subkey is named by the item's RepositoryGuid, so the item passed in must carry
            // the subscription's Guid there. Saving with the same Guid again overwrites its name
            // and url.
            string keyName = String.Format("{0}{1}\\{2}", RegistryFunctions.startCompKeyGroups, RepositoryInfo.Feeds, repositoryItem.RepositoryGuid);
            using (RegistryKey rootKey = Registry.CurrentUser.CreateSubKey(keyName))
            {
                rootKey.SetValue("name", repositoryItem.Text);
                // A Uri is stored as its string form. A null Uri is stored as an empty string,
                // which ReadRepository reads back as a null Uri and ReadRepositoryItems answers
                // with the error item.
                rootKey.SetValue("url", (object)repositoryItem.ItemUri ?? String.Empty);
            }
        }

        public void DeleteRepositoryItem(IRepositoryItem repositoryItem)
        {
            string keyName = String.Format("{0}{1}\\{2}", RegistryFunctions.startCompKeyGroups, RepositoryInfo.Feeds, repositoryItem.RepositoryGuid);
            // Throws ArgumentException when the subscription's subkey does not exist.
            Registry.CurrentUser.DeleteSubKeyTree(keyName);
        }

        public int ReadRepositoryItemCount()
        {
            // Always 0; this method does not count the subscriptions.
            return 0;
        }

        #endregion

    }
}
