using System;
using System.Collections.Generic;
using System.Drawing;
using StartComp.Properties;

namespace StartComp.Data
{
	/// <summary>
	/// Holds the fixed launcher categories. Each has a GUID string constant, an entry in stdGroups,
	/// and entries in four lookup maps, and all of them must stay in step.
	/// </summary>
	static public class GroupGuids
	{
		/// <summary>
		/// Static field initializers run in textual order, so this array must stay above the
		/// dictionaries that index into it. If it moved below them, stdGroups would still be null
		/// when they are built and type initialization would throw. The entry at index n is the
		/// enum name of the category tagged Map [n], for example stdGroups[3] is "WinTools".
		/// </summary>
		static readonly string[] stdGroups = 
		{
			Group.Favorites.ToString(),     //! Map [0]
			Group.Devices.ToString(),       //! Map [1]

			Group.SpecialFolders.ToString(),//! Map [2]
			Group.WinTools.ToString(),      //! Map [3]
			Group.Feeds.ToString(),         //! Map [4]
			Group.BingSearch.ToString(),    //! Map [5]
			Group.Notes.ToString(),         //! Map [6]
			Group.Custom.ToString(),        //! Map [7]

			Group.Utilities.ToString(),     //! Map [8]
			Group.Development.ToString(),   //! Map [9]
			Group.Games.ToString(),         //! Map [10]
			Group.Internet.ToString(),      //! Map [11]
			Group.Multimedia.ToString(),    //! Map [12]
			Group.Office.ToString()         //! Map [13]
		};

		//! Map [0]
		//! {404af1de-ce6e-48a3-bf6f-0228fba677f1}: Win10 Start Menu "Favorites	(According To A Win10 Start Menu)"
		//! "Favorites (According To Win10 Start Menu)"
		public const string Favorites = "404af1de-ce6e-48a3-bf6f-0228fba677f1";

		//! Map [1]
		//! {b96ae401-3fdf-404d-a798-7e8821dde11c}: Win10 Start Menu "Devices	(According To A Win10 Start Menu)"
		//! "Devices (According To Win10 Start Menu)"
		public const string Devices = "b96ae401-3fdf-404d-a798-7e8821dde11c";
		
		//! Map [2]
		//! {da34fb50-2cc8-4fc9-b477-bb242e151605}: "Special Folders"
		public const string SpecialFolders = "da34fb50-2cc8-4fc9-b477-bb242e151605";

		//! Map [3]
		//! {674ed0dc-05db-4ec5-beb7-419cc4b78cd0}: Win Tools That Are Actually In Your Sys32 Folder (Win 10)	"Tools" + "In Sys32" + "In Win10"
		//! "Windows Tools (In Windows 10)"
		public const string WinTools = "674ed0dc-05db-4ec5-beb7-419cc4b78cd0";
		
		//! Map [4]
		//! {d82689f4-d56e-4f0d-aeb3-7014e7b729be}: "Feeds"
		public const string Feeds = "d82689f4-d56e-4f0d-aeb3-7014e7b729be";

		//! Map [5]
		//! {d93d2577-ecd3-4a0f-917d-44fdffc8f0c5}: Searches That Send You To The Bing Search Engine	"Bing" + "Search"
		//! "Misc Searches (Using Bing Search Engine)"
		public const string BingSearch = "d93d2577-ecd3-4a0f-917d-44fdffc8f0c5";
		
		//! Map [6]
		//! {cc25d4a0-d4fa-40a6-9bb1-e0ed44011776}: "Notes"
		public const string Notes = "cc25d4a0-d4fa-40a6-9bb1-e0ed44011776";

		//! Map [7]
		//! {0b766110-b80a-43f0-8a6a-5f6d9832b845}: "Custom"
		public const string Custom = "0b766110-b80a-43f0-8a6a-5f6d9832b845";
			
		
		//! Map [8]
		//! {b0de3fbd-4e43-416c-8488-068c137a69a7}: "Utilities"
		public const string Utilities = "b0de3fbd-4e43-416c-8488-068c137a69a7";

		//! Map [9]
		//! {d8a038ad-6e2f-4496-a43a-24bcfe3e0df4}: "Development"
		public const string Development = "d8a038ad-6e2f-4496-a43a-24bcfe3e0df4";

		//! Map [10]
		//! {8cffb0a2-51cb-4d0d-954b-6e1df584efb6}: "Games"
		public const string Games = "8cffb0a2-51cb-4d0d-954b-6e1df584efb6";

		//! Map [11]
		//! {3a1b9079-e969-47a2-9d7f-45bba84eacc6}: "Internet"
		public const string Internet = "3a1b9079-e969-47a2-9d7f-45bba84eacc6";

		//! Map [12]
		//! {502b565c-9e05-459d-84da-e1e4da375cfe}: "Multimedia"
		public const string Multimedia = "502b565c-9e05-459d-84da-e1e4da375cfe";

		//! Map [13]
		//! {94f98557-828d-4102-bbee-54cb075a152c}: "Office"
		public const string Office = "94f98557-828d-4102-bbee-54cb075a152c";


		#region Group string to guid mappings StdGroupsDictSG.

		/// <summary>
		/// Maps each enum name string to its GUID. Guid.Parse runs once for every constant while
		/// the type initializes, so a malformed constant fails the whole class on first use. Keys
		/// are case-sensitive, and looking up a name that is not in the table throws
		/// KeyNotFoundException.
		/// </summary>
		static readonly Dictionary<string, Guid> stdGroupsDictSG = new Dictionary<string, Guid>
		{								                        
			{ stdGroups[0], Guid.Parse( Favorites       )}, //! Favorites
			{ stdGroups[1], Guid.Parse( Devices         )}, //! Devices
            
			{ stdGroups[2], Guid.Parse( SpecialFolders  )}, //! Special Folders
			{ stdGroups[3], Guid.Parse( WinTools        )}, //! Win Tools
			{ stdGroups[4], Guid.Parse( Feeds           )}, //! Feeds
			{ stdGroups[5], Guid.Parse( BingSearch      )}, //! Bing Search
			{ stdGroups[6], Guid.Parse( Notes           )}, //! Notes
			{ stdGroups[7], Guid.Parse( Custom          )}, //! Custom

			{ stdGroups[8], Guid.Parse( Utilities       )}, //! Utilities
			{ stdGroups[9], Guid.Parse( Development     )}, //! Development
			{ stdGroups[10],Guid.Parse( Games           )}, //! Games
			{ stdGroups[11],Guid.Parse( Internet        )}, //! Internet
			{ stdGroups[12],Guid.Parse( Multimedia      )}, //! Multimedia
			{ stdGroups[13],Guid.Parse( Office          )}  //! Office
		};

		/// <summary>
		/// Hands out the same dictionary instance on every call, so any change a caller makes is
		/// seen by every other user.
		/// </summary>
		public static Dictionary<string, Guid> StdGroupsDictSG => stdGroupsDictSG;
        #endregion

        #region Group guid to string mappings

        /// <summary>
        /// This is the inverse of stdGroupsDictSG and must list exactly the same pairs. Two equal
        /// GUIDs would throw an ArgumentException here while the type initializes.
        /// </summary>
        static readonly Dictionary<Guid, string> stdGroupsDictGS = new Dictionary<Guid, string>
		{								                       
			{ Guid.Parse( Favorites       ), stdGroups[0] }, //! Favorites
			{ Guid.Parse( Devices         ), stdGroups[1] }, //! Devices

			{ Guid.Parse( SpecialFolders  ), stdGroups[2] }, //! Special Folders
			{ Guid.Parse( WinTools        ), stdGroups[3] }, //! Win tools
			{ Guid.Parse( Feeds           ), stdGroups[4] }, //! Feeds
			{ Guid.Parse( BingSearch      ), stdGroups[5] }, //! Bing Search
			{ Guid.Parse( Notes           ), stdGroups[6] }, //! Notes
			{ Guid.Parse( Custom          ), stdGroups[7] }, //! Custom

			{ Guid.Parse( Utilities       ), stdGroups[8] }, //! Utilities
			{ Guid.Parse( Development     ), stdGroups[9] }, //! Development
			{ Guid.Parse( Games           ),stdGroups[10] }, //! Games
			{ Guid.Parse( Internet        ),stdGroups[11] }, //! Internet
			{ Guid.Parse( Multimedia      ),stdGroups[12] }, //! Multimedia
			{ Guid.Parse( Office          ),stdGroups[13] }, //! Office			
		};

		/// <summary>
		/// Hands out the same dictionary instance on every call, so any change a caller makes is
		/// seen by every other user.
		/// </summary>
		public static Dictionary<Guid, string> StdGroupsDictGS => stdGroupsDictGS;

        #endregion


        #region Group mappings as stated in relation to Enum mapping for the Groups

        /// <summary>
        /// Maps each category GUID to its Group value. The hex comments repeat the enum's values,
        /// so they have to be updated together with Group.Enums.cs. Group.Unknown has no entry
        /// here.
        /// </summary>
        static readonly Dictionary<Guid, Group> stdGroupsDictGE = new Dictionary<Guid, Group>
		{
			{ Guid.Parse( Favorites      ), Group.Favorites       }, // 0x00000001
			{ Guid.Parse( Devices        ), Group.Devices         }, // 0x00000002
																			
			{ Guid.Parse( SpecialFolders ), Group.SpecialFolders  }, // 0x00000004
			{ Guid.Parse( WinTools       ), Group.WinTools        }, // 0x00000008
			{ Guid.Parse( Feeds          ), Group.Feeds           }, // 0x00000010
			{ Guid.Parse( BingSearch     ), Group.BingSearch      }, // 0x00000020
			{ Guid.Parse( Notes          ), Group.Notes           }, // 0x00000040
			{ Guid.Parse( Custom         ), Group.Custom          }, // 0x00000080
																			
			{ Guid.Parse( Utilities      ), Group.Utilities       }, // 0x00000100
			{ Guid.Parse( Development    ), Group.Development     }, // 0x00000200
			{ Guid.Parse( Games          ), Group.Games           }, // 0x00000400
			{ Guid.Parse( Internet       ), Group.Internet        }, // 0x00000800
			{ Guid.Parse( Multimedia     ), Group.Multimedia      }, // 0x00001000
			{ Guid.Parse( Office         ), Group.Office          }  // 0x00002000
		};

		/// <summary>
		/// Hands out the same dictionary instance on every call. GroupImage(Guid) depends on it.
		/// </summary>
		public static Dictionary<Guid, Group> StdGroupsDictGE => stdGroupsDictGE;
		
        #endregion


        #region Group mappings as stated in relation to Enum mapping for the Groups

        /// <summary>
        /// This is the inverse of stdGroupsDictGE. Indexing with Group.Unknown, or with any number
        /// that is not a named member, throws KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<Group, Guid> stdGroupsDictEG = new Dictionary<Group, Guid>
		{
			{ Group.Favorites       ,Guid.Parse( Favorites      ) }, // 0x00000001
			{ Group.Devices         ,Guid.Parse( Devices        ) }, // 0x00000002
            
			{ Group.SpecialFolders  ,Guid.Parse( SpecialFolders ) }, // 0x00000004
			{ Group.WinTools        ,Guid.Parse( WinTools       ) }, // 0x00000008
			{ Group.Feeds           ,Guid.Parse( Feeds          ) }, // 0x00000010
			{ Group.BingSearch      ,Guid.Parse( BingSearch     ) }, // 0x00000020
			{ Group.Notes           ,Guid.Parse( Notes          ) }, // 0x00000040
			{ Group.Custom          ,Guid.Parse( Custom         ) }, // 0x00000080

			{ Group.Utilities       ,Guid.Parse( Utilities      ) }, // 0x00000100
			{ Group.Development     ,Guid.Parse( Development    ) }, // 0x00000200
			{ Group.Games           ,Guid.Parse( Games          ) }, // 0x00000400
			{ Group.Internet        ,Guid.Parse( Internet       ) }, // 0x00000800
			{ Group.Multimedia      ,Guid.Parse( Multimedia     ) }, // 0x00001000
			{ Group.Office          ,Guid.Parse( Office         ) }  // 0x00002000
		};

		/// <summary>
		/// Hands out the same dictionary instance on every call, so any change a caller makes is
		/// seen by every other user.
		/// </summary>
		public static Dictionary<Group, Guid> StdGroupsDictEG => stdGroupsDictEG;

        #endregion


        #region Group images

        /// <summary>
        /// Returns a group Bitmap
        /// </summary>
        /// <param name="group">Guid representing the group</param>
        /// <returns></returns>
        public static Bitmap GroupImage(Guid group)
		{
			// An unknown GUID throws KeyNotFoundException here instead of returning null.
			return GroupImage(StdGroupsDictGE[group]);
		}

		/// <summary>
		/// Returns a group Bitmap
		/// </summary>
		/// <param name="group">Group enum representing the group</param>
		/// <returns></returns>
		public static Bitmap GroupImage(Group group)
		{
			// Returns a 24-pixel icon. Any value without a case, including Custom and Unknown,
			// falls to default and returns null, so callers must check for null.
			switch (group)
			{
				case Group.Favorites:
					return Resources._24_catFavorites;
				case Group.Devices:
					return Resources._24_catDevices;
				case Group.SpecialFolders:
					return Resources._24_catSpecialFolders;
				case Group.WinTools:
					return Resources._24_catWinTools;
				case Group.Feeds:
					return Resources._24_catFeeds;
				case Group.BingSearch:
					return Resources._24_catBingSearch;
				case Group.Notes:
					return Resources._24_catNotes;

				case Group.Utilities:
					return Resources._24_catUtilities;
				case Group.Development:
					return Resources._24_catDevelopment;
				case Group.Games:
					return Resources._24_catGames;
				case Group.Internet:
					// The Internet category uses the resource named Network.
					return Resources._24_catNetwork;
				case Group.Multimedia:
					return Resources._24_catMultimedia;
				case Group.Office:
					return Resources._24_catOffice;
				// This branch is reached for Custom, Unknown and any unnamed number.
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns a group Bitmap
		/// </summary>
		/// <param name="group">Group enum representing the group</param>
		/// <returns></returns>
		public static Bitmap GroupImageBigTransparent(Group group)
		{
			// Returns the 256-pixel variant with the _30 suffix. It uses the same case set as
			// GroupImage, so Custom and Unknown also return null here.
			switch (group)
			{
				case Group.Favorites:
					return Resources._256_catFavorites_30;
				case Group.Devices:
					return Resources._256_catDevices_30;
				case Group.SpecialFolders:
					return Resources._256_catSpecialFolders_30;
				case Group.WinTools:
					return Resources._256_catWinTools_30;
				case Group.Feeds:
					return Resources._256_catFeeds_30;
				case Group.BingSearch:
					return Resources._256_catBingSearch_30;
				case Group.Notes:
					return Resources._256_catNotes_30;

				case Group.Utilities:
					return Resources._256_catUtilities_30;
				case Group.Development:
					return Resources._256_catDevelopment_30;
				case Group.Games:
					return Resources._256_catGames_30;
				case Group.Internet:
					// The Internet category uses the resource named Network, the same as the small
					// icon.
					return Resources._256_catNetwork_30;
				case Group.Multimedia:
					return Resources._256_catMultimedia_30;
				case Group.Office:
					return Resources._256_catOffice_30;
				default:
					return null;
			}
		}
        #endregion


        #region Group Texts

        /// <summary>
        /// Returns a group Text
        /// </summary>
        /// <param name="group">Group enum representing the group</param>
        /// <returns></returns>
        public static string GroupText(Group group)
		{
			// Returns localized display text from the resources. Custom and Unknown have no case
			// and return null, unlike the GUID maps, which do include Custom.
			switch (group)
			{
				case Group.Favorites:
					return Resources.groupTxtFavorites;
				case Group.Devices:
					return Resources.groupTxtDevices;
				case Group.SpecialFolders:
					return Resources.groupTxtSpecialFolders;
				case Group.WinTools:
					return Resources.groupTxtWinTools;
				case Group.Feeds:
					return Resources.groupTxtFeeds;
				case Group.BingSearch:
					return Resources.groupTxtBingSearch;
				case Group.Notes:
					return Resources.groupTxtNotes;

				case Group.Utilities:
					return Resources.groupTxtUtilities;
				case Group.Development:
					return Resources.groupTxtDevelopment;
				case Group.Games:
					return Resources.groupTxtGames;
				case Group.Internet:
					return Resources.groupTxtInternet;
				case Group.Multimedia:
					return Resources.groupTxtMultimedia;
				case Group.Office:
					return Resources.groupTxtOffice;
				default:
					return null;
			}
		}
        #endregion
    }
}
