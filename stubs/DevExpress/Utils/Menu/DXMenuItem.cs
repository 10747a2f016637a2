// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>One command of a popup menu.</summary>
    public class DXMenuItem : IDisposable
    {
        public DXMenuItem()
            : this(string.Empty)
        {
        }

        public DXMenuItem(string caption)
        {
            Caption = caption;
            Appearance = new AppearanceObject();
            Enabled = true;
            Visible = true;
        }

        public event EventHandler Click;

        public string Caption { get; set; }

        public AppearanceObject Appearance { get; private set; }

        public Image Image { get; set; }

        public object Tag { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public bool IsDisposed { get; private set; }

        /// <summary>Runs the item's command as a click does.</summary>
        public void PerformClick()
        {
            if (Enabled)
            {
                Click?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            IsDisposed = true;
            Click = null;
        }
    }

    public class DXMenuItemCollection : Collection<DXMenuItem>
    {
    }

    /// <summary>A popup menu of items shown as a context menu.</summary>
    public class DXPopupMenu : DXMenuItem
    {
        public DXPopupMenu()
        {
            Items = new DXMenuItemCollection();
        }

        public DXMenuItemCollection Items { get; private set; }

        /// <summary>Shows the visible items at a point of the control; a chosen item runs its Click.</summary>
        public void ShowPopup(Control control, Point location)
        {
            var strip = new ContextMenuStrip();
            foreach (var item in Items)
            {
                if (!item.Visible)
                {
                    continue;
                }
                var stripItem = new ToolStripMenuItem(item.Caption, item.Image, (sender, e) => item.PerformClick())
                {
                    Enabled = item.Enabled
                };
                if (item.Appearance.Options.UseFont)
                {
                    stripItem.Font = item.Appearance.Font;
                }
                strip.Items.Add(stripItem);
            }
            if (strip.Items.Count == 0)
            {
                strip.Dispose();
                return;
            }
            strip.Closed += (sender, e) => control.BeginInvoke(new Action(strip.Dispose));
            strip.Show(control, location);
        }
    }
}
