using NationalInstruments.LicenseManagement.UI.Common;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    /// <summary>
    /// Borderless window with the product image, shown while the engine starts and the main form
    /// is built. Only one is shown at a time.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class FrmSplashScreen : Form
    {
        private static FrmSplashScreen splashScreen;

        private FrmSplashScreen()
        {
            Bitmap image = new ImageLocalizer().GetImage("About");
            Name = "FrmSplashScreen";
            Text = Localizer.GetString("Global.IXRIDEXFullName");
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackgroundImage = image;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = image != null ? image.Size : new Size(578, 383);
            Controls.Add(new Label
            {
                BackColor = Color.Transparent,
                Dock = DockStyle.Bottom,
                Font = new Font("Segoe UI", 12F),
                ForeColor = Color.White,
                Height = 60,
                Text = Text,
                TextAlign = ContentAlignment.MiddleCenter,
            });
        }

        /// <summary>
        /// Shows the splash screen and paints it at once, since the message loop starts only with
        /// the main form. A second call while one is shown does nothing.
        /// </summary>
        public static void ShowSplashScreen()
        {
            if (splashScreen != null)
            {
                return;
            }

            splashScreen = new FrmSplashScreen();
            splashScreen.Show();
            splashScreen.Refresh();
        }

        /// <summary>
        /// Closes the splash screen if one is shown; safe to call more than once.
        /// </summary>
        public static void HideSplashScreen()
        {
            if (splashScreen == null)
            {
                return;
            }

            splashScreen.Close();
            splashScreen.Dispose();
            splashScreen = null;
        }
    }
}
