using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.UI.Common
{
    /// <summary>
    /// A localizable item that is not a control names the control its lookup keys derive from.
    /// </summary>
    public interface IResourceOwnerProvider
    {
        Control Owner { get; }

        /// <summary>The item's own name, the last part of its lookup keys.</summary>
        string Name { get; }
    }
}
