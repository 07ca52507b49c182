namespace AT
{
    /// <summary>
    /// Holds major indices for the library.
    /// </summary>
    public class Version
    {
        /// <summary>
        /// The file version.
        /// </summary>
        public const string FileVersion = "3.0.1.0";
        /// <summary>
        /// The assembly version.
        /// </summary>
        public const string AssemblyVersion = FileVersion;
    }
}
