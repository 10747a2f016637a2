using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Localization;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using NationalInstruments.LicenseManagement.UI;
using NationalInstruments.LicenseManagement.UI.Controls;
using NationalInstruments.LicenseManagement.Engine;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;

namespace NationalInstruments.LicenseManagement.UI.Common
{
  /// <summary>
  /// Helper methods used on Common UI control
  /// </summary>
  public static class ControlUtils
  {
    /// <summary>
    /// applicationInitialized is process-wide. threadInitialized is per thread, so each UI thread
    /// runs PerformUIThreadInitialization once.
    /// </summary>
    private static bool applicationInitialized;
    [ThreadStatic] private static bool threadInitialized;

    /// <summary>
    /// Stays false until MarkAsRuntime, so IsDesignTime reports true by default, which is the
    /// designer case.
    /// </summary>
    private static bool isRuntime;
    public static bool IsDesignTime { get { return !isRuntime; } }

    /// <summary>
    /// One painter per thread, because WinForms and DevExpress objects are tied to the thread that
    /// created them.
    /// </summary>
    [ThreadStatic]
    private static IxridexButtonEdit.IxridexRepositoryItemButtonEdit htmlPainter;

    public static Font DefaultSemiboldFont { get; private set; }

    public static Font SemiboldFontSize12
    {
      get
      {
        // DefaultSemiboldFont is null when the semibold face is not installed. The property then
        // returns null, so callers must check for it.
        if (DefaultSemiboldFont != null)
        {
          // Uses the semibold family at size 12. The Regular style keeps the face's own weight.
          return ResourceCache.DefaultCache.GetFont(DefaultSemiboldFont, 12, FontStyle.Regular);
        }

        return null;
      }
    }

    /// <summary>
    /// Alpha 128 out of 255 is about 50% opaque black.
    /// </summary>
    public static Color FiftyPercentBlack => Color.FromArgb(128, 0, 0, 0);
    public static Color SubscriptionPanelNoticeGreen => Color.FromArgb(205, 222, 200);
    public static Color NIHighlight => Color.FromArgb(67, 134, 185);
    public static Color NIButtonFillBrush => Color.FromArgb(230, 230, 230);
    public static Color NIGrayCool36 => Color.FromArgb(77, 83, 89);
    public static Color NIDropDownGray => Color.FromArgb(130, 135, 140);
    public static Color NIGrayCool68 => Color.FromArgb(168, 171, 174);
    public static Color NIGrayCool81 => Color.FromArgb(199, 204, 209);
    public static Color NIGrayCool92 => Color.FromArgb(233, 235, 236);
    public static Color NISuccess => Color.FromArgb(32, 178, 91);
    public static Color NIWarning => Color.FromArgb(255, 137, 0);
    public static Color NIError => Color.FromArgb(196, 33, 38);
    public static Color NIWhite => Color.FromArgb(235, 235, 235);
    public static Color NICoolWhite => Color.FromArgb(247, 247, 247);
    public static Color NIMediumGray => Color.FromArgb(87, 87, 87);
    public static Color BorderGray => Color.FromArgb(214, 214, 214);

    /// <summary>
    /// Repository item used to draw HTML formatted text
    /// </summary>
    public static RepositoryItem HtmlRepositoryItem
    {
      get
      {
        // Created lazily once per thread. The buttons are cleared and the editor is hidden so the
        // item only draws HTML-formatted text.
        if (htmlPainter == null)
        {
          htmlPainter = new IxridexButtonEdit.IxridexRepositoryItemButtonEdit();
          htmlPainter.Buttons.Clear();
          htmlPainter.AllowHtmlDraw = DefaultBoolean.True;
          htmlPainter.TextEditStyle = TextEditStyles.HideTextEditor;
        }

        return htmlPainter;
      }
    }

    /// <summary>
    /// Centers control inside its parent control
    /// </summary>
    /// <param name="control">Control to find center in parent for</param>
    public static void CenterInParent(this Control control)
    {
      if (control.Parent == null)
      {
        Logger.AssertMessage("Cannot center control [{0}] in parent because parent is null)", control.Name);
        return;
      }

      // Integer division. For example, a 300x75 control in an 800x600 parent lands at (250, 262).
      // A control larger than its parent gets negative coordinates.
      control.Location = new Point((control.Parent.Width - control.Width) / 2, (control.Parent.Height - control.Height) / 2);
    }

    /// <summary>
    /// performs initializations that need to be performed once for the application
    /// </summary>
    public static void PerformApplicationInitialization()
    {
      // Later calls do nothing, so fonts and skins are registered only once.
      if (!applicationInitialized)
      {
        //  set the look and feel manager
        SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxridexSkin).Assembly);

        // Default font doesn't reflect the windows default and is sometimes cut off
        // Set it to the windows default (might be different than "Microsoft Sans Serif" 8.25pt. It seems to be "Segoe UI" 9pt
        var font = new Font("Segoe UI", 9);
        // When a family is missing, GDI+ substitutes another one and Name then differs from
        // OriginalFontName. In that case the DevExpress default is kept.
        if (font.Name == font.OriginalFontName)
        {
          AppearanceObject.DefaultFont = font;
        }
        var semiboldFont = new Font("Segoe UI Semibold", 9);
        if (semiboldFont.Name == semiboldFont.OriginalFontName)
        {
          // Left null if the semibold face was substituted. SemiboldFontSize12 relies on this.
          DefaultSemiboldFont = semiboldFont;
        }

        applicationInitialized = true;
      }
    }

    /// <summary>
    /// performs initializations that need to be performed once per thread
    /// </summary>
    public static void PerformUIThreadInitialization()
    {
      if (!threadInitialized)
      {
        // Windows Forms UI threads need the single-threaded apartment.
        Logger.AssertTrue(Thread.CurrentThread.GetApartmentState() == ApartmentState.STA, "UI threads must be initialized as STA");

        //localize DevExpress
        DevExpress.XtraEditors.Controls.Localizer.Active = new IxridexEditorsLocalizer();

        //Set the skin
        UserLookAndFeel.Default.SkinName = "IxridexSkin";

        //enable hyperlinks in the tooltip
        ToolTipController.DefaultController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
        // The value is in milliseconds: 300000 ms is 5 minutes, so tooltips with links stay open
        // long enough to click.
        ToolTipController.DefaultController.AutoPopDelay = 300000;
        ToolTipController.DefaultController.AllowHtmlText = true;

        //Add a custom handler to show tooltips when needed
        DevExpress.Utils.ToolTipController.DefaultController.GetActiveObjectInfo += DefaultController_GetActiveObjectInfo;

        // Set last, so a failure above leaves the thread uninitialized and a later call retries.
        threadInitialized = true;
      }
    }

    /// <summary>
    /// Marks this as runtime.
    /// Must call before initializing any control, but within Main()
    /// </summary>
    public static void MarkAsRuntime()
    {
      // A second call only logs an assertion; the flag is set either way.
      Logger.AssertTrue(!isRuntime, "MarkAsRuntime should only be called once");

      isRuntime = true;
    }

    /// <summary>
    /// Converts from HTML to plain text
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string ConvertHtmlToPlainText(string input)
    {
      // Strips DevExpress markup tags, keeping only the visible text.
      return StringPainter.Default.RemoveFormat(input);
    }

    /// <summary>
    /// gets the resource owner name
    /// </summary>
    /// <param name="control">Control getting localized</param>
    /// <returns>The name of the enclosing control (either the user control, or the form), or null if neither exists</returns>
    public static string GetResourceOwnerName(Control control)
    {
      if (control != null)
      {
        //look for a user control
        for (var parentControl = control.Parent; parentControl != null; parentControl = parentControl.Parent)
        {
          if (parentControl is UserControl)
          {
            return parentControl.Name;
          }
        }

        //otherwise, use the form name
        if (control.FindForm() != null)
        {
          return control.FindForm().Name;
        }
      }
      return null;
    }

    private static void DefaultController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
    {

      if (e.SelectedControl is IxridexLabelControl)
      {
        var label = (e.SelectedControl as IxridexLabelControl);

        // Only a non-autosizing label can clip its text, so only those get an automatic tooltip.
        if (label.RealAutoSizeMode == LabelAutoSizeMode.None)
        {
          //the "Default" wordwrap is the same as nowrap, which is the only way this will behave well
          Logger.AssertTrue(label.Appearance.TextOptions.WordWrap != WordWrap.Wrap,
            "The non-autosizing label should not be wrapping (should be NoWrap or Default, which implies NoWrap)");

          // A label with its own ToolTip is left to the default tooltip handling.
          if (string.IsNullOrEmpty(label.ToolTip))
          {
            using (var graphics = label.CreateGraphics())
            {
              var sizeInfo = StringPainter.Default.Calculate(graphics, label.Appearance, label.Text, 0);
              // The text is wider than the label's text area, so it is clipped and the full plain
              // text is shown as the tooltip.
              if (sizeInfo.Bounds.Width > label.TextRectangleWidth)
              {
                //item is wider than the label, so show a tooltip
                e.Info = new ToolTipControlInfo(label, ConvertHtmlToPlainText(label.Text));
              }
            }
          }
        }
      }

      // Handled independently of the label case above. A tree-list hit can set e.Info as well.
      if (e.SelectedControl is IxridexTreeList)
      {
        var treeList = (e.SelectedControl as IxridexTreeList);
        var hitInfo = treeList.CalcHitInfo(e.ControlMousePosition);
        // Only hovering a node's image shows a tooltip. The text comes from the node's
        // "ImageTooltip" value and is null when that value is not a string.
        if (hitInfo.HitInfoType == HitInfoType.Image)
        {
          e.Info = new ToolTipControlInfo(hitInfo.Node, hitInfo.Node["ImageTooltip"] as string);
        }
      }
    }
  }
}
