// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>Paints an editor or a cell from its view info.</summary>
    public class BaseEditPainter
    {
        public virtual void Draw(GraphicsCache cache, BaseEditViewInfo info)
        {
            DrawBackground(cache, info);
            DrawContent(cache, info);
            DrawBorder(cache, info);
        }

        protected virtual void DrawBackground(GraphicsCache cache, BaseEditViewInfo info)
        {
            var back = info.PaintAppearance.GetBackColor(info.IsCell ? Color.Empty : SystemColors.Window);
            if (!back.IsEmpty && back.A > 0)
            {
                cache.FillRectangle(back, info.Bounds);
            }
        }

        protected virtual void DrawContent(GraphicsCache cache, BaseEditViewInfo info)
        {
            if (info.OwnerEdit != null && info.OwnerEdit.HostsTextBox)
            {
                return;
            }
            StringPainter.Default.DrawString(cache, info.CalcText(cache.Graphics));
        }

        protected virtual void DrawBorder(GraphicsCache cache, BaseEditViewInfo info)
        {
            if (!info.IsCell && info.Item.BorderStyle != BorderStyles.NoBorder)
            {
                var r = info.Bounds;
                r.Width -= 1;
                r.Height -= 1;
                using (var pen = new Pen(info.PaintAppearance.Options.UseBorderColor ? info.PaintAppearance.BorderColor : SystemColors.ControlDark))
                {
                    cache.Graphics.DrawRectangle(pen, r);
                }
            }
        }
    }

    public class TextEditPainter : BaseEditPainter
    {
    }

    public class ImageComboBoxEditPainter : TextEditPainter
    {
        protected override void DrawContent(GraphicsCache cache, BaseEditViewInfo info)
        {
            var comboInfo = (ImageComboBoxEditViewInfo)info;
            var image = ImageCollection.GetImageListImage(comboInfo.Images, comboInfo.ImageIndex);
            if (image != null)
            {
                cache.Graphics.DrawImage(image, comboInfo.GlyphBounds);
            }
            base.DrawContent(cache, info);
        }
    }

    public class CheckEditPainter : BaseEditPainter
    {
        protected override void DrawContent(GraphicsCache cache, BaseEditViewInfo info)
        {
            var checkInfo = (CheckEditViewInfo)info;
            // The check is always a flat system check box in this stub; the suite draws the check
            // glyph of the current skin.
            ControlPaint.DrawCheckBox(cache.Graphics, checkInfo.CheckBounds, checkInfo.Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
            base.DrawContent(cache, info);
        }
    }

    public class ProgressBarPainter : BaseEditPainter
    {
        protected override void DrawContent(GraphicsCache cache, BaseEditViewInfo info)
        {
            var marquee = info as MarqueeProgressBarViewInfo;
            if (marquee == null)
            {
                return;
            }
            var block = Rectangle.Intersect(marquee.BlockBounds, marquee.ContentRect);
            if (block.Width > 0)
            {
                cache.FillRectangle(info.PaintAppearance.GetForeColor(SystemColors.Highlight), block);
            }
        }
    }
}
