namespace StartComp.Data
{
    /// <summary>
    /// Each named value is a distinct single bit, and the hex comments in GroupGuids repeat these
    /// numbers.
    /// </summary>
    public enum Group: int
    {
        /// <summary>
        /// Unknown is zero and has no GUID, image or text mapping. Every GroupGuids lookup either
        /// throws or returns null for it.
        /// </summary>
        Unknown = 0x0,
        Favorites = 0x00000001,		// 0x00000001
        Devices = 0x00000002,		// 0x00000002
        SpecialFolders = 0x00000004,// 0x00000004
        WinTools = 0x00000008,		// 0x00000008
        Feeds = 0x00000010,			// 0x00000010
        BingSearch = 0x00000020,	// 0x00000020
        Notes = 0x00000040,			// 0x00000040
        Custom = 0x00000080,		// 0x00000080
		
        Utilities = 0x00000100,		// 0x00000100
        Development = 0x00000200,	// 0x00000200
        Games = 0x00000400,			// 0x00000400
        Internet = 0x00000800,		// 0x00000800
        Multimedia = 0x00001000,	// 0x00001000
        Office = 0x00002000			// 0x00002000
    };
}
