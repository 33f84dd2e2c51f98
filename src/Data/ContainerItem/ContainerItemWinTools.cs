/*
 * Item with a launch argument string alongside its file link, its ContainerGuid fixed to the
 * WinTools group Guid.
 */
using System.IO;

namespace StartComp.Data.ContainerItem
{
    public class ContainerItemWinTools : ContainerItem
    {
        #region Fields (1) 

        private string itemLinkArguments = string.Empty;

        #endregion Fields 

        #region Constructors (1) 

        public ContainerItemWinTools(string text, FileSystemInfo itemLink, string itemLinkArguments)
            : base(text, itemLink)
        {
            // Replaces the random ContainerGuid from the base constructor so the item reports the
            // WinTools group.
            this.containerGuid = Container.Containers.GuidWinTools;
            this.itemLinkArguments = itemLinkArguments;
        }

        #endregion Constructors 

        #region Properties (1) 

        public string ItemLinkArguments { get { return itemLinkArguments; } set { itemLinkArguments = value; } }

        #endregion Properties 
    }
}
