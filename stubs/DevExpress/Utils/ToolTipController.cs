// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Text;

namespace DevExpress.Utils
{
    public enum ToolTipType
    {
        Default,
        Standard,
        SuperTip
    }

    /// <summary>What a tooltip shows for an object under the mouse.</summary>
    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text)
        {
            Object = obj;
            Text = text;
        }

        public object Object { get; private set; }

        public string Text { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point controlMousePosition, ToolTipControlInfo info)
        {
            SelectedControl = control;
            ControlMousePosition = controlMousePosition;
            Info = info;
        }

        public Control SelectedControl { get; private set; }

        public Point ControlMousePosition { get; private set; }

        /// <summary>The tooltip to show; null shows none.</summary>
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>
    /// Shows tooltips for the controls of this suite: on a mouse move the control reports the point,
    /// handlers of GetActiveObjectInfo may set the tooltip, and a changed tooltip is shown.
    /// </summary>
    public class ToolTipController : IDisposable
    {
        [ThreadStatic]
        private static ToolTipController defaultController;
        private readonly ToolTip toolTip = new ToolTip();
        private object activeObject;
        private Control activeControl;
        private string activeText;

        public ToolTipController()
        {
            AutoPopDelay = 5000;
        }

        /// <summary>The controller of the current UI thread's controls.</summary>
        public static ToolTipController DefaultController
        {
            get { return defaultController ?? (defaultController = new ToolTipController()); }
        }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public ToolTipType ToolTipType { get; set; }

        /// <summary>Milliseconds a tooltip stays open.</summary>
        public int AutoPopDelay
        {
            get { return toolTip.AutoPopDelay; }
            set { toolTip.AutoPopDelay = value; }
        }

        /// <summary>Whether tooltip texts may hold markup (shown as their plain text).</summary>
        public bool AllowHtmlText { get; set; }

        /// <summary>Called by a control on a mouse move; shows, changes or hides its tooltip.</summary>
        public void ProcessMouseMove(Control control, Point point, string ownToolTip)
        {
            var info = string.IsNullOrEmpty(ownToolTip) ? null : new ToolTipControlInfo(control, ownToolTip);
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, point, info);
            GetActiveObjectInfo?.Invoke(this, args);
            var text = args.Info == null ? null : args.Info.Text;
            if (AllowHtmlText && text != null)
            {
                text = StringPainter.Default.RemoveFormat(text);
            }
            var obj = args.Info == null ? null : args.Info.Object;
            if (control == activeControl && Equals(obj, activeObject) && text == activeText)
            {
                return;
            }
            HideHint();
            activeControl = control;
            activeObject = obj;
            activeText = text;
            if (!string.IsNullOrEmpty(text))
            {
                toolTip.Show(text, control, point.X + 12, point.Y + 18, AutoPopDelay);
            }
        }

        public void HideHint()
        {
            if (activeControl != null && !activeControl.IsDisposed)
            {
                toolTip.Hide(activeControl);
            }
            activeControl = null;
            activeObject = null;
            activeText = null;
        }

        public void Dispose()
        {
            toolTip.Dispose();
        }
    }
}
