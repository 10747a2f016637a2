/*
 * A DevExpress FlyoutPanel subclass, shown in the designer toolbox, that adds no members.
 */
namespace NationalInstruments.LicenseManagement.UI.Controls
{
    using DevExpress.Utils;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    [ToolboxItem(true)]
    [ExcludeFromCodeCoverage]
    public class IxridexFlyoutPanel : FlyoutPanel
    {
    }
}
