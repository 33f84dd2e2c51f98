namespace StartComp.Tools
{
    using System;
    using System.Runtime.InteropServices;

    using StartComp.Exceptions;

    /// <summary>
    /// Thin wrapper over GetScrollBarInfo.
    /// </summary>
    public static class ScrollBarInfo
    {
        /// <summary>
        ///   Checks whether a scrollbar is visible or not.
        /// </summary>
        /// <param name="handle">The window handle of the window to check.</param>
        /// <param name="scrollBar">
        ///   The kind of scrollbar to check. Can be any valid value of the <see cref="NativeMethods.OBJID"/>
        ///   enumeration.
        /// </param>
        /// <returns><b>true</b> if the scrollbar is visible, <b>false</b> otherwise.</returns>
        public static bool IsScrollBarVisible(IntPtr handle, NativeMethods.OBJID scrollBar)
        {
            NativeMethods.SCROLLBARINFO scrollBarInfo = new NativeMethods.SCROLLBARINFO();
            // cbSize must be set before the call, or the API rejects the structure.
            scrollBarInfo.cbSize = Marshal.SizeOf(scrollBarInfo);

            // Fetch the information about the scrollbar into scrollBarInfo.
            int result = NativeMethods.GetScrollBarInfo(handle, scrollBar, ref scrollBarInfo);

            // if the result equals 0, the scrollbarinfo retrieval failed.
            if (result == 0)
            {
                // A zero return means failure, and that is reported as an exception instead of
                // false.
                throw new ScrollBarInfoException();
            }
            else
            {
                // rgstate[0] describes the whole scrollbar. A value of zero means no invisible,
                // unavailable or offscreen flag is set.
                return scrollBarInfo.rgstate[0] == 0;
            }            
        }
    }
}
