/*
 * Bordered panel with a localized subscription message and a right-docked hyperlink, on a green
 * background unless the skin is High Contrast. A hyperlink click runs through
 * ViewSubscriptionsLinkClicked. It logs a CEIP event only when the link appears in the localized
 * hyperlink text, and it always asks ProcessUtilsAdapter to open the link. Any exception there is
 * caught and logged. The panel owns its CEIP logger and disposes it both when a new one is
 * assigned and when the panel is disposed.
 */
#region Using Directives

using DevExpress.Utils;
using DevExpress.XtraEditors;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.LicenseManager.Common;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion Using Directives

namespace NationalInstruments.LicenseManagement.LicenseManager.Controls
{
    [ToolboxItem(true)]
    [Localizer.DoNotLocalizeChildren]
    internal class SubscriptionNoticePanel : IxridexUserControl
    {
        private IContainer components;
        private IxridexLabelControl softwareSubscriptionMessage;
        private HyperlinkLabelControl viewSubscriptions;
        private IIxridexCeipEventLogger _ixridexCeipEventLogger = new IxridexCeipEventLogger();

        /// <summary>
        /// Internal and settable so another adapter can take the place of the default launcher.
        /// </summary>
        internal IProcessUtilsAdapter ProcessUtilsAdapter { get; set; } = new ProcessUtilsAdapter();

        public SubscriptionNoticePanel()
        {
            // Must come first: it creates the two labels whose Text the next lines replace.
            InitializeComponent();

            softwareSubscriptionMessage.Text = Localizer.GetString("SubscriptionNoticePanel.SubscriptionContractInformation");
            viewSubscriptions.Text = Localizer.GetString("SubscriptionNoticePanel.SubscriptionHyperlink");

            // There are special colors for high contrast, so let the default handle this case
            if (LookAndFeel.ActiveSkinName != "High Contrast")
            {
                Appearance.BackColor = ControlUtils.SubscriptionPanelNoticeGreen;
                Appearance.Options.UseBackColor = true;
            }
        }

        /// <summary>
        /// Passed as-is to the CEIP logger; stays null unless a caller sets it.
        /// </summary>
        public string CeipHyperlinkEventName { get; set; }

        public IIxridexCeipEventLogger IxridexCeipEventLogger
        {
            get
            {
                return _ixridexCeipEventLogger;
            }
            set
            {
                // The old logger is disposed before it is replaced, so a logger handed in here is
                // owned by the panel and disposed with it. Assigning null makes the next assignment
                // and Dispose throw; a click only logs the error.
                _ixridexCeipEventLogger.Dispose();
                _ixridexCeipEventLogger = value;
            }
        }

        internal void ViewSubscriptionsLinkClicked(string link)
        {
            try
            {
                // Checks whether the link is a substring of the localized hyperlink text. When
                // that text contains the clicked link, the event is logged and the link opened;
                // any other link is only opened.
                if (Localizer.GetString("SubscriptionNoticePanel.SubscriptionHyperlink").Contains(link))
                {
                    _ixridexCeipEventLogger.LogMyAccountLinkClickedEvent(CeipHyperlinkEventName);
                }
                ProcessUtilsAdapter.LaunchUrl(link);
            }
            catch (Exception e)
            {
                // Catching everything here keeps failures in the localizer, the logger or the
                // launch from leaving the click handler.
                Logger.LogException(FormattableString.Invariant($"The subscription hyperlink event handler for the {nameof(SubscriptionNoticePanel)} encountered error: {e}"));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // Disposed only on the disposing path, matching the ownership kept by the
                // IxridexCeipEventLogger setter.
                _ixridexCeipEventLogger.Dispose();
            }

            base.Dispose(disposing);
        }

        private void ViewSubscriptions_Clicked(object sender, HyperlinkClickEventArgs args)
        {
            // Only the link from the event args is used; the sender is ignored.
            ViewSubscriptionsLinkClicked(args.Link);
        }

        /// <summary>
        /// Designer layout. The "message" and "hyperlink" texts are placeholders that the
        /// constructor overwrites, and the HyperlinkClick handler is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            softwareSubscriptionMessage = new IxridexLabelControl();
            viewSubscriptions = new HyperlinkLabelControl();
            SuspendLayout();
            // 
            // softwareSubscriptionMessage
            // 
            softwareSubscriptionMessage.Appearance.Options.UseTextOptions = true;
            softwareSubscriptionMessage.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            softwareSubscriptionMessage.AutoSizeMode = LabelAutoSizeMode.Default;
            softwareSubscriptionMessage.Location = new Point(10, 5);
            softwareSubscriptionMessage.Name = "softwareSubscriptionMessage";
            softwareSubscriptionMessage.Size = new Size(750, 16);
            softwareSubscriptionMessage.TabIndex = 0;
            softwareSubscriptionMessage.Text = "message";
            // 
            // viewSubscriptions
            // 
            viewSubscriptions.Appearance.Image = NationalInstruments.LicenseManagement.UI.Properties.Resources.ExternalLink;
            viewSubscriptions.Appearance.Options.UseImage = true;
            viewSubscriptions.Appearance.Options.UseTextOptions = true;
            viewSubscriptions.Dock = DockStyle.Right;
            viewSubscriptions.ImageAlignToText = ImageAlignToText.RightCenter;
            viewSubscriptions.IndentBetweenImageAndText = 10;
            viewSubscriptions.Location = new Point(584, 5);
            viewSubscriptions.Name = "viewSubscriptions";
            viewSubscriptions.Size = new Size(78, 17);
            viewSubscriptions.TabIndex = 1;
            viewSubscriptions.Text = "hyperlink";
            viewSubscriptions.HyperlinkClick += new HyperlinkClickEventHandler(ViewSubscriptions_Clicked);
            // 
            // SubscriptionNoticePanel
            // 
            AutoSize = true;
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Controls.Add(softwareSubscriptionMessage);
            Controls.Add(viewSubscriptions);
            Margin = new Padding(5, 3, 5, 20);
            Name = "SubscriptionNoticePanel";
            Padding = new Padding(20, 5, 10, 5);
            Size = new Size(672, 55);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
