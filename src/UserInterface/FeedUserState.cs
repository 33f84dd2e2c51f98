/*
 * A mutable holder of progress through a set of feeds: the name of the current feed, its number
 * and the total number of feeds.
 */
namespace StartComp.UserInterface
{
    public sealed class FeedUserState
    {
        private string currentFeedName;
        private int currentFeedNum;
        private int maxFeeds;

        /// <summary>
        /// feedCount becomes CurrentFeedNum and allFeedsCount becomes MaxFeeds. The values pass
        /// through setters that do no checking, so a number above the total, or a negative one, is
        /// stored as given.
        /// </summary>
        public FeedUserState(string name, int feedCount, int allFeedsCount)
        {
            this.CurrentFeedName = name;
            this.CurrentFeedNum = feedCount;
            this.MaxFeeds = allFeedsCount;
        }

        public string CurrentFeedName 
        {
            get
            {
                return this.currentFeedName;
            }

            set
            {
                this.currentFeedName = value;
            }
        }

        public int CurrentFeedNum 
        {
            get
            {
                return this.currentFeedNum;
            }

            set
            {
                this.currentFeedNum = value;
            }
        }

        public int MaxFeeds 
        {
            get
            {
                return this.maxFeeds;
            }

            set
            {
                this.maxFeeds = value;
            }
        }
    }
}
