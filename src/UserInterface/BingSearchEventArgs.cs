/*
 * Read-only event data holding a search text, a market string and a result count, all fixed when
 * the object is constructed.
 */
namespace StartComp.UserInterface
{
    using System;

    public sealed class BingSearchEventArgs : EventArgs
    {
        private string searchText;
        private string market;
        /// <summary>
        /// Being unsigned, the count can never be negative.
        /// </summary>
        private uint resultCount;

        /// <summary>
        /// Stores the arguments exactly as given, with no check for null or empty strings.
        /// </summary>
        public BingSearchEventArgs(string searchText, string market, uint resultCount)
        {
            this.searchText = searchText;
            this.market = market;
            this.resultCount = resultCount;
        }

        public string SearchText
        {
            get 
            {
                return this.searchText;
            }
        }

        public string Market
        {
            get
            {
                return this.market;
            }
        }

        public uint ResultCount
        {
            get
            {
                return this.resultCount;
            }
        }
    }
}
