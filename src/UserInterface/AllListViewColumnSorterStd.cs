// Implements click sorting of list views on column clicks

namespace StartComp.UserInterface
{
    using System.Windows.Forms;

    /// <summary>
    /// Class for comparing ListView item columns for sorting
    /// </summary>
    public sealed class AllListViewColumnSorterStd : AllListViewColumnSorterBase
    {
        /// <summary>
        /// Only the first column sorts. Every other column compares equal.
        /// </summary>
        protected override int DoCompare(AllListViewItem listviewX, AllListViewItem listviewY)
        {
            switch (this.ColumnToSort)
            {
                case 0:
                    return this.ObjectCompare.Compare(
                                listviewX.SubItems[this.ColumnToSort].Text, 
                                listviewY.SubItems[this.ColumnToSort].Text);
                default:
                    return base.DoCompare(listviewX, listviewY);
            }
        }
    }
}
