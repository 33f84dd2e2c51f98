/*
 * Sorts device list items. Column 0 compares case-insensitive text, and columns 1 and 2 compare
 * the byte counts that SizeString parses from texts such as "4 GB". Any other column compares as
 * equal.
 */
namespace StartComp.UserInterface
{
    using StartComp.Data.RepositoryItems;
    using StartComp.Tools;

    public sealed class AllListViewColumnSorterDevices : AllListViewColumnSorterBase
    {
        protected override int DoCompare(AllListViewItem listviewX, AllListViewItem listviewY)
        {
            switch (this.ColumnToSort)
            {
                case 0:
                    return this.ObjectCompare.Compare(
                                listviewX.SubItems[this.ColumnToSort].Text,
                                listviewY.SubItems[this.ColumnToSort].Text);
                case 1:
                    return this.DoNumeralCompare(listviewX, listviewY);
                case 2:
                    return this.DoNumeralCompare(listviewX, listviewY);
                default:
                    return base.DoCompare(listviewX, listviewY);
            }
        }

        /// <summary>
        /// Parses both cells back to bytes, so "900 MB" sorts below "2 GB", which a text compare
        /// would reverse. A number that fails to parse counts as 0. The result is only -1, 0 or 1,
        /// and the base class negates it for descending order.
        /// </summary>
        private int DoNumeralCompare(AllListViewItem listviewX, AllListViewItem listviewY)
        {
            int result = 0;
            long sizeX = SizeString.GetSizeLong(listviewX.SubItems[this.ColumnToSort].Text);
            long sizeY = SizeString.GetSizeLong(listviewY.SubItems[this.ColumnToSort].Text);

            if (sizeX < sizeY)
            {
                result = -1;
            }
            else if (sizeX > sizeY)
            {
                result = 1;
            }

            return result;
        }
    }
}
