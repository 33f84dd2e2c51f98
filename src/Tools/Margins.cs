namespace StartComp.Tools
{
    using System.Runtime.InteropServices;

    /// <summary>
    ///   The frame thickness handed to DwmExtendFrameIntoClientArea (MARGINS).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Margins
    {
        public int Left;
        public int Right;
        public int Top;
        public int Bottom;

        /// <summary>
        ///   All -1: the glass covers the whole window.
        /// </summary>
        public bool IsMarginless
        {
            get { return this.Left == -1 && this.Right == -1 && this.Top == -1 && this.Bottom == -1; }
        }
    }
}
