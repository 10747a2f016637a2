using System.Reflection;

namespace NationalInstruments.LicenseManagement.UI.Common
{
    /// <summary>
    /// Loads assemblies from a file path.
    /// </summary>
    public interface IAssemblyLoader
    {
        Assembly LoadAssembly(string assemblyFilePath);
    }
}
