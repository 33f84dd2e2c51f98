/*
 * Holds the fixed identifiers of the built-in item groups, each in two forms: a string constant
 * used inside registry key paths and a Guid used as a ContainerGuid value. Each pair must hold the
 * same text, since registry paths use the string form while items and containers compare against
 * the Guid form.
 */
using System;

namespace StartComp.Data.Container
{
    public static class Containers
    {
        #region Fields (28) 

        /// <summary>
        /// String forms, put into registry paths with string.Format, for example
        /// "Software\StartComp\Groups\" followed by Feeds.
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

        /// <summary>
        /// Guid forms parsed from the same text as the string constant of the same name, so
        /// GuidFeeds equals new Guid(Feeds); changing one without the other splits a group's stored
        /// data from its items.
        /// </summary>
        public static readonly Guid GuidFavorites = new Guid("404af1de-ce6e-48a3-bf6f-0228fba677f1");
        public static readonly Guid GuidDevices = new Guid("b96ae401-3fdf-404d-a798-7e8821dde11c");
        public static readonly Guid GuidSpecialFolders = new Guid("da34fb50-2cc8-4fc9-b477-bb242e151605");
        public static readonly Guid GuidWinTools = new Guid("674ed0dc-05db-4ec5-beb7-419cc4b78cd0");
        public static readonly Guid GuidFeeds = new Guid("d82689f4-d56e-4f0d-aeb3-7014e7b729be");
        public static readonly Guid GuidBingSearch = new Guid("d93d2577-ecd3-4a0f-917d-44fdffc8f0c5");
        public static readonly Guid GuidNotes = new Guid("cc25d4a0-d4fa-40a6-9bb1-e0ed44011776");
        public static readonly Guid GuidCustom = new Guid("0b766110-b80a-43f0-8a6a-5f6d9832b845");
        public static readonly Guid GuidUtilities = new Guid("b0de3fbd-4e43-416c-8488-068c137a69a7");
        public static readonly Guid GuidDevelopment = new Guid("d8a038ad-6e2f-4496-a43a-24bcfe3e0df4");
        public static readonly Guid GuidGames = new Guid("8cffb0a2-51cb-4d0d-954b-6e1df584efb6");
        public static readonly Guid GuidInternet = new Guid("3a1b9079-e969-47a2-9d7f-45bba84eacc6");
        public static readonly Guid GuidMultimedia = new Guid("502b565c-9e05-459d-84da-e1e4da375cfe");
        public static readonly Guid GuidOffice = new Guid("94f98557-828d-4102-bbee-54cb075a152c");
        #endregion Fields 
    }
}
