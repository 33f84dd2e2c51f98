/*
 * A launchable item: the base link names the program and ItemLinkArguments holds its command-line
 * arguments. It is tagged with the Windows-tools repository GUID.
 */
using System.IO;

namespace StartComp.Data.RepositoryItems
{
    public sealed class RepositoryItemWinTools : RepositoryItem
    {
        /// <summary>
        /// For example, RepositoryWinTools pairs a control.exe link with "/name Microsoft.Mouse".
        /// </summary>
        private string itemLinkArguments = string.Empty;

        public RepositoryItemWinTools(string text, FileSystemInfo itemLink, string itemLinkArguments) :
            base(text, itemLink)
        {
            RepositoryGuid = Base.RepositoryInfo.GuidWinTools;
            this.itemLinkArguments = itemLinkArguments;
        }

        public string ItemLinkArguments
        {
            get
            {
                return itemLinkArguments;
            }
            set
            {
                itemLinkArguments = value;
            }
        }
    }
}
