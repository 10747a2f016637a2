using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// Plain popup form: white, with a title strip of fixed height above the docked content.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class IxridexSimpleForm : IxridexForm
    {
        /// <summary>
        /// Height of the strip where the (undocked) title label sits.
        /// </summary>
        private const int TitleHeight = 32;

        public IxridexSimpleForm()
        {
            BackColor = Color.White;
            ForeColor = ControlUtils.NIGrayCool36;
            Padding = new Padding(0, TitleHeight, 0, 0);
        }
    }
}
