/*
 * Sorts note list items. Column 0 compares case-insensitive text, column 1 compares creation time
 * and column 2 compares modified time, both read from the RepositoryItemNotes in each item's Tag.
 * Equal times, and items whose Tag is not a note, fall through to the base comparison, which
 * returns 0.
 */
namespace StartComp.UserInterface
{
    using System.Windows.Forms;

    using StartComp.Data.RepositoryItems;

    public sealed class AllListViewColumnSorterNotes : AllListViewColumnSorterBase
    {
        /// <summary>
        /// Defaults to column 1 descending, so the most recently created notes come first, instead
        /// of the base default of column 0 ascending.
        /// </summary>
        public override void Reset()
        {
            this.ColumnToSort = 1;
            this.OrderOfSort = SortOrder.Descending;
        }

        protected override int DoCompare(AllListViewItem listviewX, AllListViewItem listviewY)
        {
            switch (this.ColumnToSort)
            {
                case 0:
                    return this.ObjectCompare.Compare(
                                listviewX.SubItems[this.ColumnToSort].Text,
                                listviewY.SubItems[this.ColumnToSort].Text);
                case 1:
                    RepositoryItemNotes itemX = listviewX.Tag as RepositoryItemNotes;
                    RepositoryItemNotes itemY = listviewY.Tag as RepositoryItemNotes;

                    // If either Tag is not a RepositoryItemNotes, the pair counts as equal, so
                    // such items get no defined position relative to notes.
                    if (itemX != null && itemY != null)
                    {
                        if (itemX.CreationTime < itemY.CreationTime)
                        {
                            return -1;
                        }
                        else if (itemX.CreationTime > itemY.CreationTime)
                        {
                            return 1;
                        }
                    }
                    
                    // Using break rather than return sends equal times and missing notes on to the
                    // base call after the switch.
                    break;
                case 2:
                    RepositoryItemNotes modItemX = listviewX.Tag as RepositoryItemNotes;
                    RepositoryItemNotes modItemY = listviewY.Tag as RepositoryItemNotes;

                    if (modItemX != null && modItemY != null)
                    {
                        if (modItemX.ModifiedTime < modItemY.ModifiedTime)
                        {
                            return -1;
                        }
                        else if (modItemX.ModifiedTime > modItemY.ModifiedTime)
                        {
                            return 1;
                        }
                    }

                    break;
            }
            
            return base.DoCompare(listviewX, listviewY);
        }
    }
}
