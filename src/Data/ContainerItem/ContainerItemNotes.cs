/*
 * Note item: adds a content text to the base item's name, Guid and timestamps, and fixes its
 * ContainerGuid to the notes group Guid.
 */
using System;

namespace StartComp.Data.ContainerItem
{
    public class ContainerItemNotes : ContainerItem
    {
        #region Fields (1) 

        private string content = string.Empty;

        #endregion Fields 

        #region Constructors (1) 

        public ContainerItemNotes(string text, Guid itemGuid, DateTime creationTime, DateTime modifiedTime, string content)
            : base(text, itemGuid, creationTime, modifiedTime)
        {
            // Replaces the random ContainerGuid from the base constructor with the notes group
            // Guid.
            this.containerGuid = Container.Containers.GuidNotes;
            this.content = content;
        }

        #endregion Constructors 

        #region Properties (1) 

        public string Content { get { return content; } set { content = value; } }

        #endregion Properties 
    }
}
