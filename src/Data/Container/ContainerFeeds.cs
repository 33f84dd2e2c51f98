/*
 * Keeps the list of feed subscriptions in the registry and downloads one feed's entries on demand.
 * ReadContainer lists the subscriptions; each subkey under the feeds key is named by a feed Guid
 * and holds "name" and "url". ReadContainerItems takes one of those Guids, reads its url and
 * parses the document as RSS 2.0 or Atom 1.0 into items. A subscription's identity travels in the
 * item's ContainerGuid, which is the key WriteContainerItem and DeleteContainerItem use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Xml;

namespace StartComp.Data.Container
{
    public class ContainerFeeds : Interfaces.IContainer
    {
        #region Fields (1) 

        private Guid containerGuid = Containers.GuidFeeds;

        #endregion Fields 

        #region Properties (1) 

        public Guid ContainerGuid { get { return containerGuid; } }

        #endregion Properties 

        #region Methods (5) 

        // Public Methods (5) 

        public IOrderedEnumerable<KeyValuePair<Guid, Interfaces.IContainerItem>> ReadContainer()
        {
            string[] container_keyNames;
            Dictionary<Guid, Interfaces.IContainerItem> containerItems = new Dictionary<Guid, Interfaces.IContainerItem>();
            // Feeds sit directly under this key, one level shallower than custom-group items.
            string containerKeyName = string.Format(@"Software\StartComp\Groups\{0}", Containers.Feeds);

            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(containerKeyName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree))
            {
                container_keyNames = key.GetSubKeyNames();
            }

            for (int i = 0; i < container_keyNames.Count(); i++)
            {
                string itemKeyName = containerKeyName + @"\" + container_keyNames[i];
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(itemKeyName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree))
                {
                    string itemText = (string)key.GetValue("name", string.Empty);
                    // A subkey with no "url" value reaches new Uri with an empty string, which
                    // throws UriFormatException and ends the whole read.
                    Uri itemUri = new Uri((string)key.GetValue("url", string.Empty));

                    // The feed's Guid is passed as the item's ContainerGuid, and its ItemGuid
                    // stays random, because Write and Delete pick the key by ContainerGuid.
                    containerItems.Add(new Guid(container_keyNames[i]), new ContainerItem.ContainerItem(itemText, new Guid(container_keyNames[i]), itemUri));
                }
            }

            // Sorted by display name; OrderBy is deferred, so the ordering runs when the caller
            // enumerates the result.
            return containerItems.OrderBy(itm => itm.Value.Text);
        }        

        /// <summary>
        /// containerGuid here is the feed's Guid as returned by ReadContainer, not this container's
        /// own Guid.
        /// </summary>
        public Interfaces.IContainerItem[] ReadContainerItems(Guid? containerGuid = null)
        {
            // The current-user key's string form is its name, so the path starts with
            // "HKEY_CURRENT_USER\", the full form that the static Registry.GetValue needs.
            string containerKeyName = Microsoft.Win32.Registry.CurrentUser + @"\" + string.Format(@"Software\StartComp\Groups\{0}\{1}", Containers.Feeds, containerGuid);
            // A feed id without a key gives null, not the default.
            string containerItemURL = (string)Microsoft.Win32.Registry.GetValue(containerKeyName, "url", string.Empty) ?? string.Empty;

            if (containerItemURL == string.Empty)
                return new Interfaces.IContainerItem[] { new ContainerItem.ContainerItem(Properties.Resources.feedProviderErrorMessage) };

            // XmlReader.Create loads the document from the stored address; an error raised while
            // opening it is not caught here.
            using (XmlReader reader = XmlReader.Create(containerItemURL))
            {
                SyndicationFeedFormatter feedFormatter = null;

                    try
                    {
                        // RSS 2.0 is tried first, and any exception from it moves on to Atom 1.0.
                        feedFormatter = new Rss20FeedFormatter();
                        feedFormatter.ReadFrom(reader);
                    }
                    catch
                    {
                        try
                        {
                            feedFormatter = new Atom10FeedFormatter();
                            feedFormatter.ReadFrom(reader);
                        }
                        catch
                        {
                            
                        }
                    }


                // A feed that parsed but has no entries also falls through to the error item.
                if (feedFormatter.Feed != null && feedFormatter.Feed.Items != null && feedFormatter.Feed.Items.Count() > 0)
                {
                    List<Interfaces.IContainerItem> items = new List<Interfaces.IContainerItem>();

                    for (int i = 0; i < feedFormatter.Feed.Items.Count(); i++)
                    {
                        var itm = feedFormatter.Feed.Items.ElementAt(i);
                        // An entry without a link has no address, one without a title an empty text.
                        if (itm != null)
                            items.Add(new ContainerItem.ContainerItem(itm.Title == null ? string.Empty : itm.Title.Text, containerGuid.Value, itm.Links.Count == 0 ? null : itm.Links[0].Uri));
                    }
                    return items.ToArray();
                }
            }

            // Reached when neither format produced a feed with entries; the caller gets one item
            // carrying the error message instead of an empty array.
            return new Interfaces.IContainerItem[] { new ContainerItem.ContainerItem(Properties.Resources.feedProviderErrorMessage) };
        }

        public void WriteContainerItem(Interfaces.IContainerItem containerItem)
        {
            // The key is named by ContainerGuid, which holds the feed's Guid for items built by
            // ReadContainer, so rewriting such an item overwrites its subscription.
            string keyName = string.Format(@"Software\StartComp\Groups\{0}\{1}", Containers.Feeds, containerItem.ContainerGuid);
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName))
            {
                key.SetValue("name", containerItem.Text);
                // The Uri object is stored in string form, which ReadContainer reads back as a
                // string and parses again.
                key.SetValue("url", containerItem.ItemUri);
            }
        }

        public void DeleteContainerItem(Interfaces.IContainerItem containerItem)
        {
            string keyName = string.Format(@"Software\StartComp\Groups\{0}\{1}", Containers.Feeds, containerItem.ContainerGuid);
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(keyName);
        }

        public int ReadContainerItemCount()
        {
            // Always 0; the number of stored feeds is not counted here.
            return 0;
        }

        #endregion Methods 
    }
}
