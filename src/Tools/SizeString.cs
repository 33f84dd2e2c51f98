/*
 * Converts byte counts to short strings such as "3 MB" and back, using powers of 1024. GetSizeLong
 * reads the format that GetSizeString writes, but GetSizeString truncates to whole units, so a
 * round trip loses the remainder.
 */
namespace StartComp.Tools
{
    using System;

    public static class SizeString
    {
        private const long Kilobyte = 1024;
        private const long Megabyte = 1024 * 1024;
        private const long Gigabyte = 1024 * 1024 * 1024;

        public static string GetSizeString(long sizeToFormat)
        {
            long size;
            string indicator;

            // Divides by the largest unit the value strictly exceeds, and integer division
            // truncates: 1536 gives "1 KB", while exactly 1024 gives "1024 B" because each test
            // uses > rather than >=.
            if (sizeToFormat > Gigabyte)
            {
                size = sizeToFormat / Gigabyte;
                indicator = "GB";
            }
            else if (sizeToFormat > Megabyte)
            {
                size = sizeToFormat / Megabyte;
                indicator = "MB";
            }
            else if (sizeToFormat > Kilobyte)
            {
                size = sizeToFormat / Kilobyte;
                indicator = "KB";
            }
            else
            {
                size = sizeToFormat;
                indicator = "B";
            }

            return String.Format("{0} {1}", size, indicator);
        }

        public static long GetSizeLong(string sizeToFormat)
        {
            long size;
            string indicator;

            // Expects the number and the unit separated by a space, as GetSizeString writes them;
            // the split stops at the first space and the second element is read below without a
            // check.
            string[] sizeValues = sizeToFormat.Split(" ".ToCharArray(), 2);
            
            // A number that fails to parse counts as 0. An unknown unit, including "B", leaves the
            // number unscaled, while "5 KB" becomes 5120.
            bool parseSuccess = Int64.TryParse(sizeValues[0], out size);
            if (!parseSuccess)
            {
                size = 0;
            }

            indicator = sizeValues[1];

            if (indicator == "GB")
            {
                size = size * Gigabyte;
            }
            else if (indicator == "MB")
            {
                size = size * Megabyte;
            }
            else if (indicator == "KB")
            {
                size = size * Kilobyte;
            }

            return size;
        }
    }
}
