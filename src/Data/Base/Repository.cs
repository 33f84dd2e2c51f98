namespace StartComp.Data.Base
{
    /// <summary>
    /// The groups of RepositoryInfo; the same values as Group, so a stored startup group reads
    /// back under either name.
    /// </summary>
    public enum Repository : int
    {
        Unknown = 0x0,
        Favorites = 0x00000001,
        Devices = 0x00000002,
        SpecialFolders = 0x00000004,
        WinTools = 0x00000008,
        Feeds = 0x00000010,
        BingSearch = 0x00000020,
        Notes = 0x00000040,
        Custom = 0x00000080,

        Utilities = 0x00000100,
        Development = 0x00000200,
        Games = 0x00000400,
        Internet = 0x00000800,
        Multimedia = 0x00001000,
        Office = 0x00002000
    };
}
