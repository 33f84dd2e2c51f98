/*
 * Bundles a Repository, a set of UIPart flags and a reload flag into one object. IsPartToLoad
 * tests the flags, so one tag can request several parts at once.
 */
namespace StartComp.UserInterface
{
    using StartComp.Data.Base;

    /// <summary>
    ///   Holds meta information for updating <c>start comp</c>.
    /// </summary>  
    public sealed class UIThreadTag
    {
        private Repository toViewMode;
        private UIPart userInterfaceParts;
        private bool forceReload;

        /// <summary>
        /// With this overload, ForceReload keeps its default value of false.
        /// </summary>
        public UIThreadTag(Repository toViewMode, UIPart userInterfaceParts)
        {
            this.toViewMode = toViewMode;
            this.userInterfaceParts = userInterfaceParts;
        }

        public UIThreadTag(Repository toViewMode, UIPart userInterfaceParts, bool forceReload)
        {
            this.toViewMode = toViewMode;
            this.userInterfaceParts = userInterfaceParts;
            this.forceReload = forceReload;
        }

        public Repository ToViewMode 
        {
            get
            {
                return this.toViewMode;
            }

            set
            {
                this.toViewMode = value;
            }
        }

        public UIPart UserInterfaceParts 
        {
            get
            {
                return this.userInterfaceParts;
            }

            set
            {
                this.userInterfaceParts = value;
            }
        }

        public bool ForceReload
        {
            get
            {
                return this.forceReload;
            }

            set
            {
                this.forceReload = value;
            }
        }

        /// <summary>
        /// A part counts as requested only when all of its bits are set. If the tag holds A|B,
        /// asking for A or for B gives true, while asking for A|C gives false. A value of zero
        /// always gives true, since x &amp; 0 is 0.
        /// </summary>
        public bool IsPartToLoad(UIPart userInterfacePart)
        {
            if ((this.UserInterfaceParts & userInterfacePart) == userInterfacePart)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
