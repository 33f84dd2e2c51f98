// Implements click sorting of list views on column clicks

namespace StartComp.UserInterface
{
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    /// Base comparer for ListView.ListViewItemSorter. Subclasses supply the per-column comparison
    /// in DoCompare, and the base class applies the sort direction.
    /// </summary>
    public abstract class AllListViewColumnSorterBase : IComparer
    {
        #region Private members
        private int columnToSort;
        private SortOrder orderOfSort;
        /// <summary>
        /// InvariantCulture keeps text ordering independent of the user's locale.
        /// </summary>
        private CaseInsensitiveComparer objectCompare;
        #endregion
        
        /// <summary>
        ///   Initializes a new instance of the <see cref="AllListViewColumnSorterBase"/> class.
        /// </summary>
        public AllListViewColumnSorterBase()
        {
            // Initialize the colum to 0:
            this.columnToSort = 0;
            // Initialize the sort order to 'none'
            this.orderOfSort = SortOrder.None;
            // Initialize the comparer that will be used to perform case-insensitive string comparisons
            this.objectCompare = new CaseInsensitiveComparer(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///   Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
        /// </summary>
        public int ColumnToSort
        {
            get
            {
                return this.columnToSort;
            }

            set
            {
                this.columnToSort = value;
            }
        }

        /// <summary>
        ///   Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
        /// </summary>
        public SortOrder OrderOfSort
        {
            get
            {
                return this.orderOfSort;
            }

            set
            {
                this.orderOfSort = value;
            }
        }

        protected CaseInsensitiveComparer ObjectCompare
        {
            get
            {
                return this.objectCompare;
            }
        }

        #region Public methods
        /// <summary>
        /// This method is inherited from the IComparer interface. It compares the two objects passed using a case 
        /// insensitive comparison.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if <c>listviewX</c> is less than <c>listviewY</c>,
        ///   positive if <c>listviewX</c> is greater than <c>listviewY</c></returns>
        public virtual int Compare(object x, object y)
        {
            int compareResult = 0;
            // Items must be AllListViewItem instances. Any other item throws InvalidCastException.
            AllListViewItem listviewX = (AllListViewItem)x;
            AllListViewItem listviewY = (AllListViewItem)y;
            
            compareResult = this.DoCompare(listviewX, listviewY);
                
            // Analyze the result
            if (this.orderOfSort == SortOrder.Ascending)
            {
                // Ascending sort is selected, return normal result of compare operation
                return compareResult;
            }
            else if (this.orderOfSort == SortOrder.Descending)
            {
                // Descending sort is selected, return negative result of compare operation
                return -compareResult;
            }
            else
            {
                // Return '0' to indicate they are equal
                return 0;
            }
        }

        /// <summary>
        ///   Resets the sorter to default values.
        /// </summary>
        public virtual void Reset()
        {
            // Reset sorts ascending, whereas the constructor starts with no sorting.
            this.columnToSort = 0;
            this.orderOfSort = SortOrder.Ascending;
        }
        #endregion

        /// <summary>
        ///   Compares the two specified items.
        /// </summary>
        /// <param name="listviewX">The first item.</param>
        /// <param name="listviewY">The second item.</param>
        /// <returns>
        ///   <b>A 32-bit signed integer.</b><para>
        ///    less than 0 if listviewX is less than listviewY.
        ///   </para><para>
        ///    Zero if listviewX is equal to listviewY.
        ///   </para><para>
        ///    Greater than 0 if listviewX is greater than listviewY.
        ///   </para></returns>
        protected virtual int DoCompare(AllListViewItem listviewX, AllListViewItem listviewY)
        {
            // Zero is the fallback for columns that a subclass does not handle.
            return 0;
        }
    }
}
