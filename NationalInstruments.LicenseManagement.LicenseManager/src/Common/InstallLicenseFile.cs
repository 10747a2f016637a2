/*
 * Lets the user pick a license file and hands it to the licensing engine, or removes an installed
 * one by name. The public Install shows an open-file dialog filtered to .lc and .lic files and
 * passes the chosen path to the private Install. That method rejects invalid files with a popup
 * and asks before replacing a file whose name is already installed. Cancelling the dialog or
 * declining the prompt installs nothing.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicenseManager.View;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.LicenseManager.Common
{
    internal static class InstallLicenseFile
    {
        public static void Install(FrmMain owner)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = Localizer.GetString("InstallLicenseFile.SelectLicenseFileDialog.Title");
                openFileDialog.Filter = CreateFileFilter(Localizer.GetString("InstallLicenseFile.SelectLicenseFileDialog.FilterDescription"), licenseExtensions);
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    Install(owner, openFileDialog.FileName);
                }
            }
        }

        public static void Uninstall(string licenseFileName)
        {
            LicensingEngine.UninstallLicenseFile(licenseFileName);
        }

        private static void Install(FrmMain owner, string licenseFile)
        {
            if (!LicensingEngine.IsLicenseFileValid(licenseFile))
            {
                PopupManager.PopupInformation(owner, "Global.ErrorMessageCaption", "FrmMain.ErrorInvalidLicenseFile");
                return;
            }

            // Only the file name is checked, so a same-named file from any folder counts as a
            // replacement. The prompt appears only in that case, and any answer but Yes cancels.
            if (LicensingEngine.LicenseFileExists(Path.GetFileName(licenseFile)) && PopupManager.PopupConfirmation(owner, "Global.IXRIDEXFullName", "FrmMain.ReplaceLicenseFilePrompt") != DialogResult.Yes)
            {
                return;
            }

            LicensingEngine.InstallLicenseFile(licenseFile);
        }

        private static string CreateFileFilter(string description, IEnumerable<string> extensionList)
        {
            string filterString = string.Empty;
            foreach (var extension in extensionList)
            {
                if (!string.IsNullOrEmpty(filterString))
                {
                    filterString += "; ";
                }

                // Path.ChangeExtension("*.", ".lc") yields "*.lc", so the two extensions build
                // "*.lc; *.lic".
                filterString += Path.ChangeExtension("*.", extension);
            }

            // Produces "description (*.lc; *.lic)|*.lc; *.lic". The text before the bar is what
            // the dialog shows, and the pattern after it is the filter.
            return description + $" ({filterString})" + $"|{filterString}";
        }

        private static readonly string[] licenseExtensions = new string[] { ".lc", ".lic" };
    }
}
