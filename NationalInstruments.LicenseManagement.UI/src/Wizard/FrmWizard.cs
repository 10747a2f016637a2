using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.UI.Controls;

namespace NationalInstruments.LicenseManagement.UI.Wizard
{
    /// <summary>
    /// The activation wizard's window; it shows one step (a WizardEmbView) at a time.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class FrmWizard : IxridexForm
    {
        public FrmWizard()
        {
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(950, 530);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmWizard";
            ResourceLookupString = "Global.IXRIDEXFullName";
            ShowInTaskbar = true;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Shows the step on its wizard art and hides the other steps.
        /// </summary>
        internal void ShowStep(WizardEmbView step)
        {
            step.SetParent(this);
            step.BackgroundImage = step.WizardBackgroundImage;
            step.BackgroundImageLayout = ImageLayout.Stretch;
            foreach (Control control in Controls)
            {
                if (control != step)
                {
                    control.Hide();
                }
            }

            step.Show();
            step.BringToFront();
        }
    }
}
