namespace NationalInstruments.LicenseManagement.LicenseManager
{
    /// <summary>
    /// Adapter of System.IO.File.
    /// Used by unit tests to mock File
    /// </summary>
    internal interface IFileAdapter
    {
        /// <summary>
        /// Determines whether the specified file exists.
        /// </summary>
        /// <param name="path">The file to check</param>
        /// <returns>True if the caller has the required permissions and path contains the name of an existing file; otherwise, false. </returns>
        bool Exists(string path);

        /// <summary>
        /// Deletes the specified file.
        /// </summary>
        /// <param name="path">The name of the file to be deleted. Wildcard characters are not supported.</param>
        void Delete(string path);
    }
}
