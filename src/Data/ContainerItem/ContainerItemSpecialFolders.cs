/*
 * Special-folder item: adds a group number to the base name and link, and fixes ContainerGuid to
 * the special-folders group Guid.
 */
using System.IO;

namespace StartComp.Data.ContainerItem
{
    public class ContainerItemSpecialFolders : ContainerItem
    {
        #region Fields (1) 

        /// <summary>
        /// Stays -1 only until the constructor sets it; ContainerSpecialFolders passes 0, 1 or 2.
        /// </summary>
        private int groupDescriptor = -1;

        #endregion Fields 

        #region Constructors (1) 

        public ContainerItemSpecialFolders(string text, FileSystemInfo itemLink, int groupDescriptor)
            : base(text, itemLink)
        {           
            this.containerGuid = Container.Containers.GuidSpecialFolders;
            this.groupDescriptor = groupDescriptor;
        }

        #endregion Constructors 

        #region Properties (1) 

        public int GroupDescriptor { get { return groupDescriptor; } set { groupDescriptor = value; } }

        #endregion Properties 
    }
}
