namespace StartComp.Tools
{
    using Microsoft.WindowsAPICodePack.Shell;

    /// <summary>
    /// Reads shortcut targets through the Windows API Code Pack shell objects.
    /// </summary>
    public static class ShellObjectHelper
    {
        /// <summary>
        ///   Gets the target location inside a <b>*.lnk</b> file.
        /// </summary>
        /// <param name="fileName">The name of a *.lnk shortcut file.</param>
        /// <returns>The target path of the shortcut.</returns>
        public static string GetTargetLocationFromLnk(string fileName)
        {
            using (ShellObject shellObj = ShellObject.FromParsingName(fileName))
            {
                if (shellObj != null)
                {
                    var link = new ShellLink(shellObj.NativeShellItem2);
                    if (link != null)
                    {
                        return link.TargetLocation;
                    }          
                }
            }

            // An empty string, not null, is returned when no shell object is obtained.
            return string.Empty;
        }
    }
}
