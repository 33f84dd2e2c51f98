namespace StartComp.Tools
{
    using System;

    /// <summary>
    ///   Helper class indicating OS support for certain feature.
    /// </summary>
    public static class OSSupport
    {
        #region Constants

        /// <summary>
        ///   The major version atom mark of windows vista 
        ///   inside environment.osversion.version
        /// </summary>
        private const int VistaMajorVersion = 6;

        /// <summary>
        ///   The minor version atom mark of windows 7 (win 2008)
        ///   inside environement.osversion.version
        /// </summary>
        private const int SevenMinorVersion = 1;

        #endregion

        #region Public properties

        public static bool IsVistaOrBetter
        {
            get
            {
                // Windows reports major version 6 for Vista and later, so 6 is the lower bound.
                return Environment.OSVersion.Platform == PlatformID.Win32NT &&
                    Environment.OSVersion.Version.Major >= VistaMajorVersion;
            }
        }

        public static bool IsSevenOrBetter
        {
            get
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    return false;
                }

                if (Environment.OSVersion.Version.Major < VistaMajorVersion)
                {
                    return false;
                }

                // Any major version above 6 passes. Within major version 6, the minor version must
                // be at least 1, so 6.0 fails and 6.1 passes.
                return Environment.OSVersion.Version.Major != VistaMajorVersion ||
                    Environment.OSVersion.Version.Minor >= SevenMinorVersion;
            }
        }
        #endregion

        public static bool IsCompositionEnabled
        {
            get
            {
                bool result = false;
                // The returned HRESULT is ignored. If the call fails, result stays false, which
                // means no composition.
                NativeMethods.DwmIsCompositionEnabled(out result);
                return result;
            }
        }
    }
}
