// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text.Internal;

namespace DevExpress.Utils.Text
{
    /// <summary>
    /// Lays out and draws text written in the simple markup of the controls: &lt;b&gt;, &lt;i&gt;, &lt;u&gt;,
    /// &lt;color=..&gt;, &lt;backcolor=..&gt;, &lt;size=..&gt;, &lt;href=..&gt; and &lt;br&gt; (a new line also breaks).
    /// </summary>
    public class StringPainter
    {
        internal static readonly Color LinkColor = Color.FromArgb(0, 102, 204);
        /// <summary>
        /// Image tags are not matched, so an &lt;image=...&gt; tag stays in the text as written,
        /// unlike the suite's own markup, which draws the image there.
        /// </summary>
        private static readonly Regex TagRegex = new Regex(@"<(?<close>/)?(?<name>b|i|u|s|color|backcolor|size|href|br)(\s*=\s*(?<value>[^>]*))?\s*/?>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex WordRegex = new Regex(@"\S+\s*|\s+", RegexOptions.Compiled);

        public static StringPainter Default { get; } = new StringPainter();

        /// <summary>True when the text holds no markup tag, so it is drawn as it is.</summary>
        public bool IsSimpleString(string text)
        {
            return string.IsNullOrEmpty(text) || !TagRegex.IsMatch(text);
        }

        /// <summary>The visible text with the markup tags taken out.</summary>
        public string RemoveFormat(string text)
        {
            if (IsSimpleString(text))
            {
                return text;
            }
            var builder = new StringBuilder();
            foreach (var block in Parse(text, SystemFonts.DefaultFont, true))
            {
                builder.Append(block.Type == StringBlockType.LineBreak ? "\n" : block.Text);
            }
            return builder.ToString();
        }

        /// <summary>Lays the text out from the origin; a positive maxWidth wraps it when the appearance wraps.</summary>
        public StringInfo Calculate(Graphics graphics, AppearanceObject appearance, string text, int maxWidth)
        {
            return Calculate(graphics, appearance, appearance.TextOptions, text, new Rectangle(0, 0, Math.Max(0, maxWidth), 0), true);
        }

        /// <summary>Draws the text inside the bounds with the given options.</summary>
        public void DrawString(GraphicsCache cache, AppearanceObject appearance, string text, Rectangle bounds, TextOptions options)
        {
            var info = Calculate(cache.Graphics, appearance, options, text, bounds, true);
            DrawString(cache, info);
        }

        /// <summary>Draws text laid out by Calculate.</summary>
        public void DrawString(GraphicsCache cache, StringInfo info)
        {
            var graphics = cache.Graphics;
            var clip = info.ClipBounds;
            using (var format = new StringFormat(StringFormat.GenericTypographic))
            {
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
                format.Trimming = info.Ellipsis ? StringTrimming.EllipsisCharacter : StringTrimming.None;
                foreach (var block in info.Blocks)
                {
                    if (block.Type == StringBlockType.LineBreak)
                    {
                        continue;
                    }
                    var bounds = block.Bounds;
                    if (clip.Width > 0 && bounds.Right > clip.Right)
                    {
                        bounds.Width = Math.Max(0, clip.Right - bounds.Left);
                    }
                    if (clip.Height > 0 && bounds.Top >= clip.Bottom)
                    {
                        continue;
                    }
                    if (!block.BackColor.IsEmpty)
                    {
                        cache.FillRectangle(block.BackColor, bounds);
                    }
                    var color = !block.ForeColor.IsEmpty ? block.ForeColor : info.ForeColor;
                    // The layout box is a little taller than the line so no glyph row is clipped away.
                    // Underlines are drawn as lines, which every GDI+ implementation paints alike.
                    var font = block.Font.Underline ? ResourceCache.DefaultCache.GetFont(block.Font, block.Font.Style & ~FontStyle.Underline) : block.Font;
                    var brush = cache.GetSolidBrush(color);
                    graphics.DrawString(block.Text, font, brush, new RectangleF(bounds.X, bounds.Y, bounds.Width + 1, bounds.Height + block.FontHeight / 2f), format);
                    if (block.Font.Underline)
                    {
                        int width = (int)Math.Ceiling(graphics.MeasureString(block.Text.TrimEnd(), font, PointF.Empty, format).Width);
                        graphics.FillRectangle(brush, bounds.X, bounds.Y + block.FontAscentHeight + 1, Math.Min(width, bounds.Width), Math.Max(1, block.FontHeight / 14));
                    }
                }
            }
        }

        internal StringInfo Calculate(Graphics graphics, AppearanceObject appearance, TextOptions options, string text, Rectangle bounds, bool allowHtml)
        {
            var info = new StringInfo
            {
                ForeColor = appearance.GetForeColor(SystemColors.ControlText),
                ClipBounds = bounds,
                Ellipsis = options.Trimming != Trimming.None && options.Trimming != Trimming.Character && options.Trimming != Trimming.Word
            };
            var blocks = Parse(text ?? string.Empty, appearance.Font, allowHtml);
            bool wrap = options.WordWrap == WordWrap.Wrap && bounds.Width > 0;
            var lines = new List<List<StringBlock>> { new List<StringBlock>() };
            int x = 0;
            using (var format = new StringFormat(StringFormat.GenericTypographic))
            {
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                foreach (var block in blocks)
                {
                    if (block.Type == StringBlockType.LineBreak)
                    {
                        block.SetBounds(new Rectangle(x, 0, 0, FontHeight(graphics, block.Font)));
                        lines.Last().Add(block);
                        lines.Add(new List<StringBlock>());
                        x = 0;
                        continue;
                    }
                    foreach (Match word in WordRegex.Matches(block.Text))
                    {
                        var piece = block.Copy(word.Value);
                        int width = (int)Math.Ceiling(graphics.MeasureString(piece.Text, piece.Font, PointF.Empty, format).Width);
                        if (wrap && x > 0 && x + width > bounds.Width && !string.IsNullOrWhiteSpace(piece.Text))
                        {
                            lines.Add(new List<StringBlock>());
                            x = 0;
                        }
                        piece.SetBounds(new Rectangle(x, 0, width, FontHeight(graphics, piece.Font)));
                        lines.Last().Add(piece);
                        x += width;
                    }
                }
            }

            // Place the lines: blocks share a baseline, lines are aligned in the bounds.
            int y = 0;
            var placed = new List<StringBlock>();
            foreach (var line in lines)
            {
                int ascent = line.Count == 0 ? 0 : line.Max(b => b.FontAscentHeight);
                int descent = line.Count == 0 ? 0 : line.Max(b => b.FontHeight - b.FontAscentHeight);
                if (line.Count == 0)
                {
                    ascent = FontHeight(graphics, appearance.Font);
                }
                int lineWidth = line.Count == 0 ? 0 : line.Last().Bounds.Right;
                int shift = 0;
                if (bounds.Width > 0 && options.HAlignment == HorzAlignment.Center)
                {
                    shift = (bounds.Width - lineWidth) / 2;
                }
                else if (bounds.Width > 0 && options.HAlignment == HorzAlignment.Far)
                {
                    shift = bounds.Width - lineWidth;
                }
                StringBlock previous = null;
                foreach (var block in line)
                {
                    var r = block.Bounds;
                    block.SetBounds(new Rectangle(r.X + shift, y + ascent - block.FontAscentHeight, r.Width, r.Height));
                    if (previous != null && previous.Origin != null && previous.Origin == block.Origin)
                    {
                        previous.Append(block);
                        continue;
                    }
                    placed.Add(block);
                    previous = block;
                }
                y += ascent + descent;
            }

            int vshift = 0;
            if (bounds.Height > 0 && (options.VAlignment == VertAlignment.Center || options.VAlignment == VertAlignment.Default))
            {
                vshift = Math.Max(0, (bounds.Height - y) / 2);
            }
            else if (bounds.Height > 0 && options.VAlignment == VertAlignment.Bottom)
            {
                vshift = Math.Max(0, bounds.Height - y);
            }
            var total = Rectangle.Empty;
            foreach (var block in placed)
            {
                var r = block.Bounds;
                r.Offset(bounds.X, bounds.Y + vshift);
                block.SetBounds(r);
                total = total.IsEmpty ? r : Rectangle.Union(total, r);
            }
            info.Blocks = placed;
            info.Bounds = total.IsEmpty ? new Rectangle(bounds.X, bounds.Y + vshift, 0, y) : total;
            return info;
        }

        private static int FontHeight(Graphics graphics, Font font)
        {
            return (int)Math.Ceiling(font.GetHeight(graphics));
        }

        private static List<StringBlock> Parse(string text, Font baseFont, bool allowHtml)
        {
            var result = new List<StringBlock>();
            var fontStyles = new Dictionary<string, int> { { "b", 0 }, { "i", 0 }, { "u", 0 }, { "s", 0 } };
            var colors = new Stack<Color>();
            var backColors = new Stack<Color>();
            var sizes = new Stack<float>();
            var links = new Stack<string>();
            int position = 0;

            Action<string> addText = segment =>
            {
                var parts = segment.Replace("\r\n", "\n").Split('\n');
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i > 0)
                    {
                        result.Add(new StringBlock(string.Empty, StringBlockType.LineBreak, baseFont));
                    }
                    if (parts[i].Length == 0)
                    {
                        continue;
                    }
                    var style = FontStyle.Regular;
                    style |= fontStyles["b"] > 0 ? FontStyle.Bold : 0;
                    style |= fontStyles["i"] > 0 ? FontStyle.Italic : 0;
                    style |= fontStyles["u"] > 0 || links.Count > 0 ? FontStyle.Underline : 0;
                    style |= fontStyles["s"] > 0 ? FontStyle.Strikeout : 0;
                    float size = sizes.Count > 0 ? sizes.Peek() : baseFont.Size;
                    var font = ResourceCache.DefaultCache.GetFont(baseFont, size, baseFont.Style | style);
                    var block = new StringBlock(parts[i], links.Count > 0 ? StringBlockType.Href : StringBlockType.Text, font)
                    {
                        ForeColor = colors.Count > 0 ? colors.Peek() : links.Count > 0 ? LinkColor : Color.Empty,
                        BackColor = backColors.Count > 0 ? backColors.Peek() : Color.Empty,
                        Link = links.Count > 0 ? (links.Peek() ?? parts[i]) : null
                    };
                    result.Add(block);
                }
            };

            if (allowHtml)
            {
                foreach (Match tag in TagRegex.Matches(text))
                {
                    addText(text.Substring(position, tag.Index - position));
                    position = tag.Index + tag.Length;
                    string name = tag.Groups["name"].Value.ToLowerInvariant();
                    bool close = tag.Groups["close"].Success;
                    string value = tag.Groups["value"].Success ? tag.Groups["value"].Value.Trim().Trim('"', '\'') : null;
                    switch (name)
                    {
                        case "br":
                            result.Add(new StringBlock(string.Empty, StringBlockType.LineBreak, baseFont));
                            break;
                        case "color":
                            PushOrPop(colors, close, () => ParseColor(value));
                            break;
                        case "backcolor":
                            PushOrPop(backColors, close, () => ParseColor(value));
                            break;
                        case "size":
                            PushOrPop(sizes, close, () => ParseSize(value, sizes.Count > 0 ? sizes.Peek() : baseFont.Size));
                            break;
                        case "href":
                            PushOrPop(links, close, () => value);
                            break;
                        default:
                            fontStyles[name] = Math.Max(0, fontStyles[name] + (close ? -1 : 1));
                            break;
                    }
                }
            }
            addText(text.Substring(position));
            return result;
        }

        private static void PushOrPop<T>(Stack<T> stack, bool close, Func<T> value)
        {
            if (close)
            {
                if (stack.Count > 0)
                {
                    stack.Pop();
                }
            }
            else
            {
                stack.Push(value());
            }
        }

        private static float ParseSize(string value, float current)
        {
            float number;
            if (string.IsNullOrEmpty(value) || !float.TryParse(value.TrimStart('+'), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return current;
            }
            float size = value.StartsWith("+", StringComparison.Ordinal) || value.StartsWith("-", StringComparison.Ordinal) ? current + number : number;
            return Math.Max(1, size);
        }

        internal static Color ParseColor(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Color.Empty;
            }
            if (value.StartsWith("#", StringComparison.Ordinal))
            {
                uint argb;
                string hex = value.Substring(1);
                if (uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
                {
                    return hex.Length <= 6 ? Color.FromArgb(255, Color.FromArgb((int)argb)) : Color.FromArgb((int)argb);
                }
                return Color.Empty;
            }
            var parts = value.Split(',');
            if (parts.Length >= 3)
            {
                var numbers = parts.Select(p => { int n; int.TryParse(p.Trim(), out n); return Math.Max(0, Math.Min(255, n)); }).ToArray();
                return numbers.Length == 4 ? Color.FromArgb(numbers[0], numbers[1], numbers[2], numbers[3]) : Color.FromArgb(numbers[0], numbers[1], numbers[2]);
            }
            var named = Color.FromName(value);
            return named.IsKnownColor ? named : Color.Empty;
        }
    }

    /// <summary>The laid-out blocks of one text.</summary>
    public class StringInfo
    {
        public StringInfo()
        {
            Blocks = new List<StringBlock>();
        }

        public Rectangle Bounds { get; internal set; }

        public List<StringBlock> Blocks { get; internal set; }

        internal Color ForeColor { get; set; }

        internal Rectangle ClipBounds { get; set; }

        /// <summary>Whether text cut at the right of the bounds ends with an ellipsis.</summary>
        internal bool Ellipsis { get; set; }

        internal void Offset(int dx, int dy)
        {
            foreach (var block in Blocks)
            {
                var r = block.Bounds;
                r.Offset(dx, dy);
                block.SetBounds(r);
            }
            var bounds = Bounds;
            bounds.Offset(dx, dy);
            Bounds = bounds;
        }

        /// <summary>The hyperlink block under the point, or null.</summary>
        public StringBlock GetLinkByPoint(Point point)
        {
            return Blocks.FirstOrDefault(block => block.Type == StringBlockType.Href && block.Bounds.Contains(point));
        }
    }
}
