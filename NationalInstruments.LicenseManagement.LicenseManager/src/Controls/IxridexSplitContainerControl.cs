#region Using Directives
using DevExpress.XtraEditors;
using NationalInstruments.LicenseManagement.LicenseManager.Properties;
using System;
using System.ComponentModel;
using System.Configuration;
#endregion Using Directives

namespace NationalInstruments.LicenseManagement.LicenseManager.Controls
{
    /// <summary>
    /// Split container that can keep its splitter position in the program's settings, under the
    /// name of its view, its own name and "SplitterPosition" (for example
    /// EmbMainProductViewsplitContainerControlSplitterPosition).
    /// </summary>
    [ToolboxItem(true)]
    internal class IxridexSplitContainerControl : SplitContainerControl
    {
        private string settingName;

        public IxridexSplitContainerControl()
        {
            SplitterPositionChanged += IxridexSplitContainerControl_SplitterPositionChanged;
        }

        /// <summary>
        /// Largest splitter position the user can drag to; zero or less means no limit.
        /// </summary>
        [DefaultValue(0)]
        public int FixedPanelMaxSize { get; set; }

        /// <summary>
        /// Ties the splitter position to the setting named after the owning view and this control.
        /// With restoreSize, a stored position is applied now; from then on every move is saved.
        /// </summary>
        public void RestorePosition(bool restoreSize)
        {
            settingName = (Parent?.Name ?? string.Empty) + Name + "SplitterPosition";
            if (Settings.Default.Properties[settingName] == null)
            {
                settingName = null;
                return;
            }

            if (restoreSize && Settings.Default[settingName] is int position && position > 0)
            {
                SplitterPosition = position;
            }
        }

        private void IxridexSplitContainerControl_SplitterPositionChanged(object sender, EventArgs e)
        {
            if (FixedPanelMaxSize > 0 && SplitterPosition > FixedPanelMaxSize)
            {
                SplitterPosition = FixedPanelMaxSize;
                return;
            }

            if (settingName != null && SplitterPosition > 0)
            {
                try
                {
                    Settings.Default[settingName] = SplitterPosition;
                    Settings.Default.Save();
                }
                catch (ConfigurationException ex)
                {
                    Engine.Logger.LogException("The splitter position could not be saved: {0}", ex);
                }
            }
        }
    }
}
