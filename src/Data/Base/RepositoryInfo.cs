/*
 * Maps each of the fixed standard repositories between its Guid string constant, its parsed Guid
 * and its Repository enum member, and from the enum member to a small image, a large "_30" image
 * and a group caption taken from the resources. Two dictionaries hold the Guid/enum pairing in
 * both directions. Each Guid overload of a lookup first translates through the Guid-to-enum
 * dictionary and then calls the enum overload, so both overloads give the same answer for a
 * standard repository. The string constants are also used as registry subkey names in the
 * repository classes that store data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using StartComp.Properties;

namespace StartComp.Data.Base
{
    public static class RepositoryInfo
    {
        #region public static fields

        /// <summary>
        /// Each constant must parse as a Guid, because the readonly fields below parse them during
        /// type initialization; a malformed one makes the first use of this class throw a
        /// TypeInitializationException.
        /// </summary>
        public const string Favorites = "404af1de-ce6e-48a3-bf6f-0228fba677f1";

        public const string Devices = "b96ae401-3fdf-404d-a798-7e8821dde11c";

        public const string SpecialFolders = "da34fb50-2cc8-4fc9-b477-bb242e151605";

        public const string WinTools = "674ed0dc-05db-4ec5-beb7-419cc4b78cd0";

        public const string Feeds = "d82689f4-d56e-4f0d-aeb3-7014e7b729be";

        public const string BingSearch = "d93d2577-ecd3-4a0f-917d-44fdffc8f0c5";

        public const string Notes = "cc25d4a0-d4fa-40a6-9bb1-e0ed44011776";

        public const string Custom = "0b766110-b80a-43f0-8a6a-5f6d9832b845";

        public const string Utilities = "b0de3fbd-4e43-416c-8488-068c137a69a7";

        public const string Development = "d8a038ad-6e2f-4496-a43a-24bcfe3e0df4";

        public const string Games = "8cffb0a2-51cb-4d0d-954b-6e1df584efb6";

        public const string Internet = "3a1b9079-e969-47a2-9d7f-45bba84eacc6";

        public const string Multimedia = "502b565c-9e05-459d-84da-e1e4da375cfe";

        public const string Office = "94f98557-828d-4102-bbee-54cb075a152c";

        #endregion

        #region public static readonly fields

        /// <summary>
        /// Parsed once when the type is initialized. Guid compares by value, so any Guid equal to
        /// one of these also finds its entry in the dictionaries.
        /// </summary>
        public static readonly Guid GuidFavorites = new Guid(Favorites);

        public static readonly Guid GuidDevices = new Guid(Devices);

        public static readonly Guid GuidSpecialFolders = new Guid(SpecialFolders);

        public static readonly Guid GuidWinTools = new Guid(WinTools);

        public static readonly Guid GuidFeeds = new Guid(Feeds);

        public static readonly Guid GuidBingSearch = new Guid(BingSearch);

        public static readonly Guid GuidNotes = new Guid(Notes);

        public static readonly Guid GuidCustom = new Guid(Custom);

        public static readonly Guid GuidUtilities = new Guid(Utilities);

        public static readonly Guid GuidDevelopment = new Guid(Development);

        public static readonly Guid GuidGames = new Guid(Games);

        public static readonly Guid GuidInternet = new Guid(Internet);

        public static readonly Guid GuidMultimedia = new Guid(Multimedia);

        public static readonly Guid GuidOffice = new Guid(Office);

        #endregion

        #region private static readonly fields

        /// <summary>
        /// Static field initializers run in textual order, so the Guid fields above are already set
        /// when this dictionary is built. If it were moved above them, every key would still be
        /// Guid.Empty and the second Add would throw a duplicate-key exception.
        /// </summary>
        private static readonly Dictionary<Guid, Repository> stdRepositoriesDictGE = new Dictionary<Guid, Repository>()
        {
            {GuidFavorites, Repository.Favorites },
            {GuidDevices, Repository.Devices },
            {GuidSpecialFolders, Repository.SpecialFolders },
            {GuidWinTools, Repository.WinTools },
            {GuidFeeds, Repository.Feeds },
            {GuidBingSearch, Repository.BingSearch },
            {GuidNotes, Repository.Notes },
            {GuidCustom, Repository.Custom },
            {GuidUtilities, Repository.Utilities },
            {GuidDevelopment, Repository.Development },
            {GuidGames, Repository.Games },
            {GuidInternet, Repository.Internet },
            {GuidMultimedia, Repository.Multimedia },
            {GuidOffice, Repository.Office }
        };

        /// <summary>
        /// Reverse of the dictionary above. A new repository has to be added to both dictionaries
        /// and to each switch below, or lookups in one direction fail.
        /// </summary>
        private static readonly Dictionary<Repository, Guid> stdRepositoriesDictEG = new Dictionary<Repository, Guid>()
        {
            {Repository.Favorites, GuidFavorites },
            {Repository.Devices, GuidDevices },
            {Repository.SpecialFolders, GuidSpecialFolders },
            {Repository.WinTools, GuidWinTools },
            {Repository.Feeds, GuidFeeds },
            {Repository.BingSearch, GuidBingSearch },
            {Repository.Notes, GuidNotes },
            {Repository.Custom, GuidCustom },
            {Repository.Utilities, GuidUtilities },
            {Repository.Development, GuidDevelopment },
            {Repository.Games, GuidGames },
            {Repository.Internet, GuidInternet },
            {Repository.Multimedia, GuidMultimedia },
            {Repository.Office, GuidOffice }
        };

        #endregion

        #region public static functions

        /// <summary>
        /// Returns the same dictionary instance on every call, so any change made through it is
        /// also seen by the Guid overloads below.
        /// </summary>
        public static Dictionary<Guid, Repository> StdRepositoriesDictGE
        {
            get { return stdRepositoriesDictGE; }
        }

        public static Dictionary<Repository, Guid> StdRepositoriesDictEG
        {
            get { return stdRepositoriesDictEG; }
        }

        public static Bitmap RepositoryImage(Guid repositoryGuid)
        {
            // The indexer throws KeyNotFoundException for a Guid outside the standard set, such as
            // the Guid of one user-defined repository. The enum overload returns null instead.
            return RepositoryImage(stdRepositoriesDictGE[repositoryGuid]);
        }

        public static Bitmap RepositoryImage(Repository repository)
        {
            // Repository.Custom has no case here, so it reaches default and returns null, as does
            // any enum value not listed. Internet returns the Network image.
            switch (repository)
            {
                case Repository.Favorites:
                    return Resources._24_catFavorites;
                case Repository.Devices:
                    return Resources._24_catDevices;
                case Repository.SpecialFolders:
                    return Resources._24_catSpecialFolders;
                case Repository.WinTools:
                    return Resources._24_catWinTools;
                case Repository.Feeds:
                    return Resources._24_catFeeds;
                case Repository.BingSearch:
                    return Resources._24_catBingSearch;
                case Repository.Notes:
                    return Resources._24_catNotes;
                case Repository.Utilities:
                    return Resources._24_catUtilities;
                case Repository.Development:
                    return Resources._24_catDevelopment;
                case Repository.Games:
                    return Resources._24_catGames;
                case Repository.Internet:
                    return Resources._24_catNetwork;
                case Repository.Multimedia:
                    return Resources._24_catMultimedia;
                case Repository.Office:
                    return Resources._24_catOffice;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a non-standard Guid, the same as the small-image
        /// overload.
        /// </summary>
        public static Bitmap RepositoryImageBigTransparent(Guid repositoryGuid)
        {
            return RepositoryImageBigTransparent(stdRepositoriesDictGE[repositoryGuid]);
        }

        public static Bitmap RepositoryImageBigTransparent(Repository repository)
        {
            // Follows the same mapping as the small-image switch: Custom and unlisted values
            // return null, and Internet returns the Network image.
            switch (repository)
            {
                case Repository.Favorites:
                    return Resources._256_catFavorites_30;
                case Repository.Devices:
                    return Resources._256_catDevices_30;
                case Repository.SpecialFolders:
                    return Resources._256_catSpecialFolders_30;
                case Repository.WinTools:
                    return Resources._256_catWinTools_30;
                case Repository.Feeds:
                    return Resources._256_catFeeds_30;
                case Repository.BingSearch:
                    return Resources._256_catBingSearch_30;
                case Repository.Notes:
                    return Resources._256_catNotes_30;
                case Repository.Utilities:
                    return Resources._256_catUtilities_30;
                case Repository.Development:
                    return Resources._256_catDevelopment_30;
                case Repository.Games:
                    return Resources._256_catGames_30;
                case Repository.Internet:
                    return Resources._256_catNetwork_30;
                case Repository.Multimedia:
                    return Resources._256_catMultimedia_30;
                case Repository.Office:
                    return Resources._256_catOffice_30;
                default:
                    return null;
            }
        }

        public static string RepositoryText(Guid repositoryGuid)
        {
            // Throws KeyNotFoundException for a non-standard Guid.
            return RepositoryText(stdRepositoriesDictGE[repositoryGuid]);
        }

        public static string RepositoryText(Repository repository)
        {
            // Returns a caption for each listed member. Custom and unlisted values return null, so
            // a caller that shows the text has to handle null.
            switch (repository)
            {
                case Repository.Favorites:
                    return Resources.groupTxtFavorites;
                case Repository.Devices:
                    return Resources.groupTxtDevices;
                case Repository.SpecialFolders:
                    return Resources.groupTxtSpecialFolders;
                case Repository.WinTools:
                    return Resources.groupTxtWinTools;
                case Repository.Feeds:
                    return Resources.groupTxtFeeds;
                case Repository.BingSearch:
                    return Resources.groupTxtBingSearch;
                case Repository.Notes:
                    return Resources.groupTxtNotes;
                case Repository.Utilities:
                    return Resources.groupTxtUtilities;
                case Repository.Development:
                    return Resources.groupTxtDevelopment;
                case Repository.Games:
                    return Resources.groupTxtGames;
                case Repository.Internet:
                    return Resources.groupTxtInternet;
                case Repository.Multimedia:
                    return Resources.groupTxtMultimedia;
                case Repository.Office:
                    return Resources.groupTxtOffice;
                default:
                    return null;
            }
        }

        #endregion
    }
}
