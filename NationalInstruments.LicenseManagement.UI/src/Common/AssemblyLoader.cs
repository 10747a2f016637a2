using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace NationalInstruments.LicenseManagement.UI.Common
{
  /// <summary>
  /// Implementation of the AssemblyLoader interface
  /// </summary>
  public class AssemblyLoader : IAssemblyLoader
  {
    /// <summary>
    /// Loads the assembly at the given filepath.
    /// </summary>
    /// <param name="assemblyFilePath">The path where the assembly is located.</param>
    /// <returns>The loaded assembly.</returns>
    [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Reflection.Assembly.LoadFile", Justification = "Needed to load assembly from a custom location.")]
    public Assembly LoadAssembly(string assemblyFilePath)
    {
      // LoadFile loads exactly the file at this path without probing, and it does not resolve that
      // assembly's dependencies from its folder.
      return Assembly.LoadFile(assemblyFilePath);
    }
  }
}
