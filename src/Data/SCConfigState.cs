namespace StartComp.Data
{
    /// <summary>
    /// Which stored configuration SCDataProvider reads or writes.
    /// </summary>
    public enum SCConfigState
    {
        CurrentUser
    };
}
