// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    /// <summary>Base of the custom-draw arguments of the tree and the grid: set Handled to skip the default drawing, or call DefaultDraw first.</summary>
    public abstract class CustomDrawEventArgs : EventArgs
    {
        private readonly Action defaultDraw;
        private bool drawn;

        protected CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, Action defaultDraw)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
            this.defaultDraw = defaultDraw;
        }

        public GraphicsCache Cache { get; private set; }

        public Graphics Graphics
        {
            get { return Cache.Graphics; }
        }

        public Rectangle Bounds { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public bool Handled { get; set; }

        /// <summary>Draws the element the default way now (once).</summary>
        public void DefaultDraw()
        {
            if (!drawn)
            {
                drawn = true;
                defaultDraw();
            }
        }

        internal void DrawIfNotHandled()
        {
            if (!Handled)
            {
                DefaultDraw();
            }
        }
    }

    public enum ObjectState
    {
        Normal = 0,
        Hot = 1,
        Pressed = 2,
        Disabled = 4,
        Selected = 8
    }

    /// <summary>State of a painted element (a header, a button).</summary>
    public class ObjectInfoArgs
    {
        public ObjectState State { get; set; }
        public Rectangle Bounds { get; set; }
        public GraphicsCache Cache { get; set; }
    }

    /// <summary>A Graphics with the pens and brushes drawn with it.</summary>
    public class GraphicsCache : IDisposable
    {
        private readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();

        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }

        public Brush GetSolidBrush(Color color)
        {
            SolidBrush brush;
            if (!brushes.TryGetValue(color, out brush))
            {
                brush = new SolidBrush(color);
                brushes[color] = brush;
            }
            return brush;
        }

        public void FillRectangle(Color color, Rectangle bounds)
        {
            Graphics.FillRectangle(GetSolidBrush(color), bounds);
        }

        public void Dispose()
        {
            foreach (var brush in brushes.Values)
            {
                brush.Dispose();
            }
            brushes.Clear();
        }
    }

    /// <summary>Shares derived fonts so they are made once.</summary>
    public class ResourceCache
    {
        private readonly Dictionary<Tuple<string, float, FontStyle>, Font> fonts = new Dictionary<Tuple<string, float, FontStyle>, Font>();

        public static ResourceCache DefaultCache { get; } = new ResourceCache();

        public Font GetFont(Font font, FontStyle style)
        {
            return GetFont(font, font.Size, style);
        }

        public Font GetFont(Font font, float size, FontStyle style)
        {
            var key = Tuple.Create(font.FontFamily.Name, size, style);
            lock (fonts)
            {
                Font result;
                if (!fonts.TryGetValue(key, out result))
                {
                    result = new Font(font.FontFamily, size, style, font.Unit);
                    fonts[key] = result;
                }
                return result;
            }
        }
    }
}
