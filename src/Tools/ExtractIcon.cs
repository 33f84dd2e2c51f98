namespace StartComp.Tools
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Static helpers that turn shell icons into managed Icon objects. Each returned Icon is a
    /// clone, so the native handle can be destroyed right after.
    /// </summary>
    public static class ExtractIcon
    {
        /// <summary>
        ///   Extracts an <see cref="Icon"/> with the large size (32x32).
        /// </summary>
        /// <param name="fileSystemInfo">
        ///   A <see cref="FileInfo"/> or <see cref="DirectoryInfo"/> object to
        ///   extract the icon of.
        /// </param>
        /// <returns>The <see cref="Icon"/> for <paramref name="fileSystemInfo"/>.</returns>
        /// <remarks>
        ///   Icons which are larger than 32*32 pixels will be stretched/bend.
        /// </remarks>
        public static Icon GetIconLarge(FileSystemInfo fileSystemInfo)
        {
            Icon extractedIcon = null;
            NativeMethods.SHFILEINFO fileInfo = new NativeMethods.SHFILEINFO();

            // SHGetFileInfo returns zero on failure, and in that case fileInfo.hIcon is not valid
            // and must not be used.
            IntPtr hResult = NativeMethods.SHGetFileInfo(
                fileSystemInfo.FullName,
                0,
                ref fileInfo,
                (uint)Marshal.SizeOf(typeof(NativeMethods.SHFILEINFO)),
                (uint)NativeMethods.SHGFI.GetIcon);

            if (hResult != IntPtr.Zero)
            {
                try
                {
                    // The icon is cloned before DestroyIcon because an Icon made by FromHandle
                    // does not own its handle. Without the clone, the Icon would point at a
                    // destroyed handle.
                    extractedIcon = (Icon)Icon.FromHandle(fileInfo.hIcon).Clone();

                    // Directly after cloning the icon, free the COM resources.
                    NativeMethods.DestroyIcon(fileInfo.hIcon);
                }
                catch (ArgumentException)
                {
                    // Icon.FromHandle failed
                    extractedIcon = null;
                }
            }

            return extractedIcon;
        }

        /// <summary>
        ///   Extracts an <see cref="Icon"/> with the medium size (24x24).
        /// </summary>
        /// <param name="fileSystemInfo">
        ///   A <see cref="FileInfo"/> or <see cref="DirectoryInfo"/> object to
        ///   extract the icon of.
        /// </param>
        /// <returns>The <see cref="Icon"/> for <paramref name="fileSystemInfo"/>.</returns>
        /// <remarks>
        ///   Icons which are larger than 24*24 pixels will be stretched/bend.
        /// </remarks>
        public static Icon GetIconMedium(FileSystemInfo fileSystemInfo)
        {
            Icon extractedIcon = null;
            NativeMethods.SHFILEINFO fileInfo = new NativeMethods.SHFILEINFO();

            // This is the same large-icon lookup as GetIconLarge. The 24 pixel size comes only
            // from the resize step below.
            IntPtr hResult = NativeMethods.SHGetFileInfo(
                fileSystemInfo.FullName,
                0,
                ref fileInfo,
                (uint)Marshal.SizeOf(typeof(NativeMethods.SHFILEINFO)),
                (uint)NativeMethods.SHGFI.GetIcon);

            if (hResult != IntPtr.Zero)
            {
                try
                {
                    extractedIcon = (Icon)Icon.FromHandle(fileInfo.hIcon).Clone();

                    // Directly after cloning the icon, free the COM resources.
                    NativeMethods.DestroyIcon(fileInfo.hIcon);
                }
                catch (ArgumentException)
                {
                    // Icon.FromHandle failed
                    extractedIcon = null;
                }
            }

            // When extraction fails this returns null instead of passing null into MakeIcon.
            if (extractedIcon == null)
            {
                return null;
            }

            // The 32x32 shell icon is scaled down into a 24x24 square, keeping its aspect ratio.
            using (extractedIcon)
            using (Bitmap extractedBitmap = extractedIcon.ToBitmap())
            {
                return MakeIcon(extractedBitmap, 24, true);
            }
        }

        /// <summary>
        ///   Extracts an <see cref="Icon"/> with the small size (16X16).
        /// </summary>
        /// <param name="fileSystemInfo">
        ///   A <see cref="FileInfo"/> or <see cref="DirectoryInfo"/> object to
        ///   extract the icon of.
        /// </param>
        /// <returns>The <see cref="Icon"/> for <paramref name="fileSystemInfo"/>.</returns>
        /// <remarks>
        ///   Icons which are larger than 16*16 pixels will be stretched/bend.
        /// </remarks>
        public static Icon GetIconSmall(FileSystemInfo fileSystemInfo)
        {
            Icon extractedIcon = null;
            NativeMethods.SHFILEINFO fileInfo = new NativeMethods.SHFILEINFO();

            IntPtr hResult = NativeMethods.SHGetFileInfo(
                fileSystemInfo.FullName,
                0,
                ref fileInfo,
                (uint)Marshal.SizeOf(typeof(NativeMethods.SHFILEINFO)),
                Convert.ToUInt32(NativeMethods.SHGFI.GetIcon | NativeMethods.SHGFI.SmallIcon));

            if (hResult != IntPtr.Zero)
            {
                try
                {
                    extractedIcon = (Icon)Icon.FromHandle(fileInfo.hIcon).Clone();

                    // Directly after cloning the icon, free the COM resources.
                    NativeMethods.DestroyIcon(fileInfo.hIcon);
                }
                catch (ArgumentException)
                {
                    // Icon.FromHandle failed
                    extractedIcon = null;
                }
            }

            return extractedIcon;
        }

        /// <summary>
        ///   Extracts a <see cref="Bitmap"/> with the medium size (24x24).
        /// </summary>
        /// <param name="fileNameWithIndex">
        ///   A <see cref="String"/> containing a fileName in the style
        ///   filename,index. An index of -1 can also be used to get 
        ///    icons nested in on the resource file. Other negative 
        ///   values are used to extract the icon with a specific resource id.
        /// </param>
        /// <returns>
        ///   The <see cref="Bitmap"/> for the icon located at <paramref name="fileNameWithIndex"/>.
        /// </returns>
        public static Bitmap GetBitmapIndexedMedium(string fileNameWithIndex)
        {
            Bitmap icon = null;

            // This returns null when the "file,index" string yields no icon.
            Icon smallIcon = ExtractIcon.GetIconIndexedMedium(fileNameWithIndex);

            if (smallIcon != null)
            {
                icon = smallIcon.ToBitmap();
            }

            return icon;
        }

        /// <summary>
        ///   Extracts an <see cref="Icon"/> with the medium size (24x24).
        /// </summary>
        /// <param name="fileNameWithIndex">
        ///   A <see cref="String"/> containing a fileName in the style
        ///   filename,index. An index of -1 can also be used to get 
        ///    icons nested in on the resource file. Other negative 
        ///   values are used to extract the icon with a specific resource id.
        /// </param>
        /// <returns>The <see cref="Icon"/> with the <paramref name="fileNameWithIndex"/>.</returns>
        public static Icon GetIconIndexedMedium(string fileNameWithIndex)
        {
            // The icon is extracted at its small size and then redrawn into 24x24, so it is scaled
            // up, not taken from a 24 pixel resource.
            Icon icon = ExtractIcon.GetIconFromFileWithIndex(fileNameWithIndex);

            if (icon != null)
            {
                using (Icon smallIcon = icon)
                using (Bitmap smallBitmap = smallIcon.ToBitmap())
                {
                    icon = ExtractIcon.MakeIcon(smallBitmap, 24, true);
                }
            }

            return icon;
        }

        /// <summary>
        ///   Extracts an <see cref="Icon"/> for a given file
        ///   with index in filename.
        /// </summary>
        /// <param name="fileNameWithIndex">
        ///   A <see cref="String"/> containing a fileName in the style
        ///   filename,index. An index of -1 can also be used to get 
        ///    icons nested in on the resource file. Other negative 
        ///   values are used to extract the icon with a specific resource id.
        /// </param>
        /// <returns>The <see cref="Icon"/> with the <paramref name="fileNameWithIndex"/>.</returns>
        public static Icon GetIconFromFileWithIndex(string fileNameWithIndex)
        {
            // The input is split on the first comma only, so "lib.dll,5" gives "lib.dll" and 5. A
            // string with no comma returns null. A non-numeric index throws FormatException from
            // Convert.ToInt32, which is not caught.
            Icon extractedIcon = null;
            // These are one-element arrays because ExtractIconEx fills caller-provided arrays.
            // Starting at IntPtr.Zero lets the finally block tell which handles were really
            // filled.
            IntPtr[] largeIconPtr = { IntPtr.Zero };
            IntPtr[] smallIconPtr = { IntPtr.Zero };

            // Seperate filename and index
            string[] values = fileNameWithIndex.Split(new char[] { ',' }, 2);
            int index;

            if (values.Length == 2)
            {
                // File name is first value
                string filename = values[0];

                // Index is second value
                index = Convert.ToInt32(values[1]);

                try
                {
                    // Only one icon is requested. Its small variant is the one kept.
                    uint icons = NativeMethods.ExtractIconEx(
                        filename, index, smallIconPtr, largeIconPtr, 1);

                    if (icons > 0 && smallIconPtr.Length == 1)
                    {
                        // The handle is cloned before the finally block destroys both native
                        // handles, so the returned Icon survives that cleanup.
                        extractedIcon = (Icon)Icon.FromHandle(smallIconPtr[0]).Clone();
                    }
                }
                catch (ArgumentException)
                {
                    // Icon.FromHandle failed
                    extractedIcon = null;
                }
                finally
                {
                    // Release the COM resources
                    foreach (IntPtr ptr in largeIconPtr)
                    {
                        // DestroyIcon runs only on handles that ExtractIconEx actually set.
                        if (ptr != IntPtr.Zero)
                        {
                            NativeMethods.DestroyIcon(ptr);
                        }
                    }

                    foreach (IntPtr ptr in smallIconPtr)
                    {
                        if (ptr != IntPtr.Zero)
                        {
                            NativeMethods.DestroyIcon(ptr);
                        }
                    }

                    // The arrays are cleared after destruction so no stale handle values stay
                    // behind.
                    Array.Clear(largeIconPtr, 0, largeIconPtr.Length);
                    Array.Clear(smallIconPtr, 0, smallIconPtr.Length);
                }
            }

            return extractedIcon;
        }

        /// <summary>
        ///   Resize an image into an icon.
        /// </summary>
        /// <param name="img">The <see cref="Image"/> to resize.</param>
        /// <param name="size">The maximum size of the icon image.</param>
        /// <param name="keepAspectRatio">
        ///   Set to true to keep image aspect ratio.
        /// </param>
        /// <returns>The resized icon.</returns>
        public static Icon MakeIcon(Image img, int size, bool keepAspectRatio)
        {
            // The target is always a size-by-size square. With keepAspectRatio, the image is
            // letterboxed and centered, and the unused area stays transparent.
            Bitmap square = new Bitmap(size, size);
            Graphics graphic = Graphics.FromImage(square);

            int thumbHeight, thumbWidth, thumbStartX, thumbStartY;

            if (!keepAspectRatio || img.Height == img.Width)
            {
                // Use whole square
                thumbStartX = thumbStartY = 0;
                thumbWidth = thumbHeight = size;
            }
            else
            {
                // Example: a 64x32 image with size 24 gives a ratio of 2, so it is drawn 24 wide,
                // 12 high, at Y = 6.
                float fThumbRatio = (float)img.Width / img.Height;

                if (fThumbRatio > 1.0)
                {
                    // Width bigger than height
                    thumbWidth = size;
                    // Integer truncation can leave the centered image one pixel off-center.
                    thumbHeight = (int)(size / fThumbRatio);
                    thumbStartX = 0;
                    thumbStartY = (size - thumbHeight) / 2;
                }
                else
                {
                    // Height bigger than width
                    thumbWidth = (int)(size * fThumbRatio);
                    thumbHeight = size;
                    thumbStartX = (size - thumbWidth) / 2;
                    thumbStartY = 0;
                }
            }

            graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphic.DrawImage(img, thumbStartX, thumbStartY, thumbWidth, thumbHeight);
            graphic.Flush();

            // The icon is cloned from the native handle that GetHicon creates, which is then
            // destroyed with the Graphics and the Bitmap.
            IntPtr hIcon = square.GetHicon();
            Icon icon = (Icon)Icon.FromHandle(hIcon).Clone();
            NativeMethods.DestroyIcon(hIcon);
            graphic.Dispose();
            square.Dispose();
            return icon;
        }
    }
}
