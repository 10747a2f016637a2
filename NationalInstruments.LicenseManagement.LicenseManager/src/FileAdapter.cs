using System.IO;

namespace NationalInstruments.LicenseManagement.LicenseManager
{
    /// <summary>
    /// Each call goes straight to System.IO.File, so file access can be replaced through
    /// IFileAdapter.
    /// </summary>
    internal class FileAdapter : IFileAdapter
    {
        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public void Delete(string path)
        {
            File.Delete(path);
        }
    }
}
