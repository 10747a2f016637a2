namespace NationalInstruments.Internal
{
    internal class NIAssemblyInfo
    {
        public const string Version = "25.0.0.0";
        public const string ReadableFileVersion = "25.8.0f620";
        public const string FileVersion = "25.8.0.49772";
        public const string ProductVersion = "2025 Q4";
        /// <summary>
        /// Only FileVersion and ReadableFileVersion carry the build number; Version keeps zero
        /// minor parts.
        /// </summary>
        public const int FileBuildYear = 2025;
    }
}
