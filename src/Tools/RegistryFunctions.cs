namespace StartComp.Tools
{
    /// <summary>
    /// Registry locations shared by the repositories.
    /// </summary>
    public static class RegistryFunctions
    {
        public const string startCompKeyGroups = "Software\\StartComp\\Groups\\";
    }
}
