/*
 * Holds the application's settings in memory: window size and its minimum, two distance values, a
 * screen index, the startup repository, a hot key with two modifiers, an autostart flag, and
 * per-group maps. Only the minimum size comes through the constructor; every other value starts at
 * its type default until assigned. The setters store values as given, and no property checks
 * another.
 */
using System;
using System.Collections.Generic;

namespace StartComp.Data
{
    public sealed class SCConfiguration
    {
        /// <summary>
        /// Width and Height are not compared with MinWidth and MinHeight here; a value below the
        /// minimum is kept as is.
        /// </summary>
        private int width;
        private int height;
        private int minWidth;
        private int minHeight;
        private int horDistance;
        private int verDistance;
        /// <summary>
        /// A plain integer with no range check against the screens actually present.
        /// </summary>
        private int screenToShow;
        private Base.Repository startupRepository;
        private System.Windows.Forms.Keys hotKey;
        /// <summary>
        /// Two separate modifier slots, each holding one NativeMethods.MOD value alongside the
        /// HotKey key.
        /// </summary>
        private NativeMethods.MOD hotKeyModifier1;
        private NativeMethods.MOD hotKeyModifier2;
        private bool autostart;
        /// <summary>
        /// Created once per instance and exposed without setters. Callers change the contents, not
        /// the dictionary, and all of them see the same object. Keys are group GUIDs; a GUID can
        /// appear only once per map.
        /// </summary>
        private Dictionary<Guid, int> stdGroupsVisibility = new Dictionary<Guid, int>();
        private Dictionary<Guid, int> usrGroupsVisibility = new Dictionary<Guid, int>();
        /// <summary>
        /// Maps each user group's GUID to its AllListViewItem.
        /// </summary>
        private Dictionary<Guid, UserInterface.AllListViewItem> usrGroups = new Dictionary<Guid, UserInterface.AllListViewItem>();

        /// <summary>
        /// Sets only the minimum size. Width, Height and the other numbers start at 0,
        /// StartupRepository at its default, and Autostart at false.
        /// </summary>
        public SCConfiguration(int minWidth, int minHeight)
        {
            this.minWidth = minWidth;
            this.minHeight = minHeight;
        }

        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }

        public int MinWidth
        {
            get
            {
                return minWidth;
            }
            set
            {
                minWidth = value;
            }
        }

        public int MinHeight
        {
            get
            {
                return minHeight;
            }
            set
            {
                minHeight = value;
            }
        }

        public int HorDistance
        {
            get
            {
                return horDistance;
            }
            set
            {
                horDistance = value;
            }
        }

        public int VerDistance
        {
            get
            {
                return verDistance;
            }
            set
            {
                verDistance = value;
            }
        }

        public int ScreenToShow
        {
            get
            {
                return screenToShow;
            }
            set
            {
                screenToShow = value;
            }
        }

        public Base.Repository StartupRepository
        {
            get
            {
                return startupRepository;
            }
            set
            {
                startupRepository = value;
            }
        }

        public System.Windows.Forms.Keys HotKey
        {
            get
            {
                return hotKey;
            }
            set
            {
                hotKey = value;
            }
        }

        public NativeMethods.MOD HotKeyModifier1
        {
            get
            {
                return hotKeyModifier1;
            }
            set
            {
                hotKeyModifier1 = value;
            }
        }

        public NativeMethods.MOD HotKeyModifier2
        {
            get
            {
                return hotKeyModifier2;
            }
            set
            {
                hotKeyModifier2 = value;
            }
        }

        public bool Autostart
        {
            get
            {
                return autostart;
            }
            set
            {
                autostart = value;
            }
        }

        /// <summary>
        /// Returns the live dictionary, so adding or removing entries through it changes this
        /// configuration directly.
        /// </summary>
        public Dictionary<Guid, int> StdGroupsVisibility
        {
            get
            {
                return stdGroupsVisibility;
            }
        }

        public Dictionary<Guid, int> UsrGroupsVisibility
        {
            get
            {
                return usrGroupsVisibility;
            }
        }

        public Dictionary<Guid, UserInterface.AllListViewItem> UsrGroups
        {
            get
            {
                return usrGroups;
            }
        }
    }
}
