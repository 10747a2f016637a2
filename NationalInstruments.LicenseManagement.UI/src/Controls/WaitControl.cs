using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.UI;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
  /// <summary>
  /// Progress user control that implements waiting with progress bar
  /// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public sealed class WaitControl : IxridexUserControl
  {
    /// <summary>
    /// Private constructor
    /// </summary>
    private WaitControl(string waitText)
    {
      InitializeComponent();
      // Set the same color as parent
      Appearance.BackColor = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default)
              .TranslateColor(SystemColors.Control);

      // Must run after InitializeComponent, because lblText only exists once that has run.
      SetWaitText(waitText);
    }

    /// <summary>
    /// Shows progress control with provided text over provided owner control
    /// </summary>
    /// <param name="ownerControl">Control progress should be shown on</param>
    /// <param name="waitText">Text to show</param>
    public static void ShowWaitControl(Control ownerControl, string waitText)
    {
      // At most one WaitControl may sit on an owner; SingleOrDefault throws if there are two, so
      // later calls reuse the one found instead of adding another.
      var existingWaitControl = ownerControl.Controls.OfType<WaitControl>().SingleOrDefault();
      if (existingWaitControl != null)
      {
        existingWaitControl.SetWaitText(waitText);
      }
      else
      {
        var waitControl = new WaitControl(waitText);
        ownerControl.Controls.Add(waitControl);
        // This should be called after adding to the controls 
        // because CenterInParent() uses Parent.
        waitControl.CenterInParent();
        // Keeps the control centred while the owner is resized.
        ownerControl.Resize += waitControl.OwnerResizeHandler;

        // Detaches the resize handler when this control is disposed, so the owner stops calling
        // into a disposed control.
        waitControl.CallOnDispose(() =>
        {
          ownerControl.Resize -= waitControl.OwnerResizeHandler;
        });
      }
    }

    /// <summary>
    /// Hide progress control from the owner control
    /// </summary>
    /// <param name="ownerControl">Owner control to hide the progress control from</param>
    public static void HideWaitControl(Control ownerControl)
    {
      var waitControl = ownerControl.Controls.OfType<WaitControl>().SingleOrDefault();

      // Calling this with no wait control shown does nothing, so repeated hides are harmless.
      if (waitControl == null) return;

      // Disposing a WinForms control also removes it from its parent's Controls, and it triggers
      // the handler detach registered in ShowWaitControl.
      waitControl.Dispose();
    }

    /// <summary>
    /// Sets wait text displayed.
    /// </summary>
    public void SetWaitText(string waitText)
    {
      // Wraps the text in a size markup tag three steps larger. It renders as markup only because
      // lblText has AllowHtmlString set.
      lblText.Text = Localizer.Format("<size=+3>{0}</size>", waitText);
    }

    /// <summary>
    /// On owner resize center itself
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Arguments</param>
    private void OwnerResizeHandler(object sender, EventArgs e)
    {
      this.CenterInParent();
    }

    /// <summary>
    /// Dispose all internal components
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component designer generated code

    private System.ComponentModel.IContainer components;
    private IxridexMarqueeProgressBarControl marqueeProgressBarControl;
    private IxridexLabelControl lblText;

    private void InitializeComponent()
    {
      this.marqueeProgressBarControl = new IxridexMarqueeProgressBarControl();
      this.lblText = new IxridexLabelControl();
      ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // marqueeProgressBarControl
      // 
      this.marqueeProgressBarControl.Dock = System.Windows.Forms.DockStyle.Top;
      this.marqueeProgressBarControl.Location = new System.Drawing.Point(12, 41);
      this.marqueeProgressBarControl.Name = "marqueeProgressBarControl";
      this.marqueeProgressBarControl.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.marqueeProgressBarControl.Size = new System.Drawing.Size(276, 4);
      this.marqueeProgressBarControl.TabIndex = 0;
      // 
      // lblText
      // 
      this.lblText.AllowHtmlString = true;
      this.lblText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.lblText.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblText.Location = new System.Drawing.Point(12, 12);
      this.lblText.Name = "lblText";
      this.lblText.Padding = new System.Windows.Forms.Padding(0, 0, 0, 14);
      this.lblText.Size = new System.Drawing.Size(276, 29);
      this.lblText.TabIndex = 1;
      this.lblText.Text = "lblText";
      // 
      // WaitControl
      // 
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Controls.Add(this.marqueeProgressBarControl);
      this.Controls.Add(this.lblText);
      this.Name = "WaitControl";
      this.Padding = new System.Windows.Forms.Padding(12);
      this.Size = new System.Drawing.Size(300, 75);
      ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl.Properties)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
