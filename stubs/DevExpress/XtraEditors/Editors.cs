// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// An editor: its settings (Properties) and view info are made from the registration of its
    /// EditorTypeName, so custom registered editors get their own types; it shows EditValue.
    /// </summary>
    public class BaseEdit : BaseControl
    {
        private readonly RepositoryItem properties;
        private BaseEditViewInfo viewInfo;
        private object editValue;
        private Timer animationTimer;
        private int animationFrame;

        public BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            properties.PropertiesChanged += (sender, e) => OnPropertiesChanged();
        }

        public event EventHandler EditValueChanged;

        [Browsable(false)]
        public virtual string EditorTypeName
        {
            get { return "TextEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties
        {
            get { return properties; }
        }

        [Browsable(false)]
        public BaseEditViewInfo ViewInfo
        {
            get { return viewInfo ?? (viewInfo = properties.CreateViewInfo()); }
        }

        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value))
                {
                    return;
                }
                editValue = value;
                OnEditValueChanged();
            }
        }

        /// <summary>True for editors that type into a hosted text box.</summary>
        internal virtual bool HostsTextBox
        {
            get { return false; }
        }

        public StyleController StyleController { get; set; }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        protected virtual void OnPropertiesChanged()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var info = ViewInfo;
            info.EditValue = EditValue;
            info.Bounds = ClientRectangle;
            info.PaintAppearance.Assign(properties.Appearance);
            if (!info.PaintAppearance.Options.UseFont)
            {
                info.PaintAppearance.Font = Font;
            }
            if (!info.PaintAppearance.Options.UseForeColor)
            {
                info.PaintAppearance.ForeColor = Enabled ? ForeColor : SystemColors.GrayText;
            }
            info.CalcViewInfo(e.Graphics);
            using (var cache = new GraphicsCache(e.Graphics))
            {
                properties.Painter.Draw(cache, info);
            }
            base.OnPaint(e);
            UpdateAnimation();
        }

        protected override string GetToolTipText(Point point)
        {
            var own = base.GetToolTipText(point);
            if (string.IsNullOrEmpty(own) && ViewInfo.AllowTextToolTip && ViewInfo.TextRect.Contains(point))
            {
                using (var graphics = CreateGraphics())
                {
                    if (ViewInfo.CalcText(graphics).Bounds.Width > ViewInfo.TextRect.Width)
                    {
                        return ViewInfo.DisplayText;
                    }
                }
            }
            return own;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && animationTimer != null)
            {
                animationTimer.Dispose();
                animationTimer = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>Runs the frames of a view info that animates (an animated image) while it is shown.</summary>
        private void UpdateAnimation()
        {
            var item = ViewInfo as IAnimatedItem;
            bool animate = item != null && item.IsAnimated && Visible;
            if (animate && animationTimer == null)
            {
                animationFrame = 0;
                animationTimer = new Timer { Interval = Math.Max(10, item.GetAnimationInterval(0)) };
                animationTimer.Tick += (sender, e) =>
                {
                    var current = ViewInfo as IAnimatedItem;
                    if (current == null || !current.IsAnimated)
                    {
                        return;
                    }
                    animationFrame = (animationFrame + 1) % Math.Max(1, current.FramesCount);
                    current.UpdateAnimation(new BaseAnimationInfo(animationFrame, current.FramesCount));
                    animationTimer.Interval = Math.Max(10, current.GetAnimationInterval(animationFrame));
                    Invalidate(current.AnimationBounds);
                };
                item.OnStart();
                animationTimer.Start();
            }
            else if (!animate && animationTimer != null)
            {
                animationTimer.Dispose();
                animationTimer = null;
                if (item != null)
                {
                    item.OnStop();
                }
            }
        }

        private RepositoryItem CreateRepositoryItem()
        {
            var info = Registrator.EditorRegistrationInfo.Default.Editors[EditorTypeName];
            return info != null ? info.CreateRepositoryItem() : new RepositoryItemTextEdit();
        }
    }

    /// <summary>A one-line text editor on a hosted text box (unless the text editor is hidden).</summary>
    public class TextEdit : BaseEdit
    {
        private readonly TextBox textBox = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None };
        private bool syncing;

        public TextEdit()
        {
            textBox.TextChanged += (sender, e) =>
            {
                if (!syncing && HostsTextBox)
                {
                    base.EditValue = textBox.Text;
                }
                OnTextChanged(e);
            };
            textBox.KeyDown += (sender, e) => OnKeyDown(e);
            textBox.KeyPress += (sender, e) => OnKeyPress(e);
            textBox.KeyUp += (sender, e) => OnKeyUp(e);
            var menu = new ContextMenuStrip();
            menu.Opening += (sender, e) => FillTextMenu(menu);
            textBox.ContextMenuStrip = menu;
            Controls.Add(textBox);
            UpdateTextBox();
        }

        public override string EditorTypeName
        {
            get { return "TextEdit"; }
        }

        public new RepositoryItemTextEdit Properties
        {
            get { return (RepositoryItemTextEdit)base.Properties; }
        }

        internal override bool HostsTextBox
        {
            get { return Properties.TextEditStyle != TextEditStyles.HideTextEditor; }
        }

        [Browsable(true)]
        public override string Text
        {
            get { return HostsTextBox ? textBox.Text : Properties.GetDisplayText(EditValue); }
            set { EditValue = value; }
        }

        protected TextBox InnerTextBox
        {
            get { return textBox; }
        }

        protected override void OnEditValueChanged()
        {
            string text = Properties.GetDisplayText(EditValue);
            if (textBox.Text != text)
            {
                syncing = true;
                textBox.Text = text;
                syncing = false;
            }
            base.OnEditValueChanged();
        }

        protected override void OnPropertiesChanged()
        {
            UpdateTextBox();
            base.OnPropertiesChanged();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            UpdateTextBox();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            textBox.Font = Font;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (HostsTextBox)
            {
                textBox.Focus();
            }
        }

        /// <summary>The edit commands of the text box, with the localizer's texts.</summary>
        private void FillTextMenu(ContextMenuStrip menu)
        {
            var localizer = DevExpress.XtraEditors.Controls.Localizer.Active;
            bool editable = !textBox.ReadOnly;
            bool selected = textBox.SelectionLength > 0;
            menu.Items.Clear();
            menu.Items.Add(new ToolStripMenuItem(localizer.GetLocalizedString(StringId.TextEditMenuUndo), null, (s, e) => textBox.Undo()) { Enabled = editable && textBox.CanUndo });
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(new ToolStripMenuItem(localizer.GetLocalizedString(StringId.TextEditMenuCut), null, (s, e) => textBox.Cut()) { Enabled = editable && selected });
            menu.Items.Add(new ToolStripMenuItem(localizer.GetLocalizedString(StringId.TextEditMenuCopy), null, (s, e) => textBox.Copy()) { Enabled = selected });
            menu.Items.Add(new ToolStripMenuItem(localizer.GetLocalizedString(StringId.TextEditMenuPaste), null, (s, e) => textBox.Paste()) { Enabled = editable && Clipboard.ContainsText() });
            menu.Items.Add(new ToolStripMenuItem(localizer.GetLocalizedString(StringId.TextEditMenuDelete), null, (s, e) => textBox.SelectedText = string.Empty) { Enabled = editable && selected });
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(new ToolStripMenuItem(localizer.GetLocalizedString(StringId.TextEditMenuSelectAll), null, (s, e) => textBox.SelectAll()) { Enabled = textBox.TextLength > 0 });
        }

        private void UpdateTextBox()
        {
            textBox.Visible = HostsTextBox;
            textBox.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle == TextEditStyles.DisableTextEditor;
            var r = ClientRectangle;
            r.Inflate(-3, -2);
            textBox.Multiline = this is MemoEdit;
            textBox.Bounds = textBox.Multiline ? r : new Rectangle(r.X, r.Y + Math.Max(0, (r.Height - textBox.PreferredHeight) / 2), r.Width, Math.Min(r.Height, textBox.PreferredHeight));
        }
    }

    /// <summary>A text editor of several lines.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            InnerTextBox.ScrollBars = ScrollBars.Vertical;
            InnerTextBox.AcceptsReturn = true;
        }

        public override string EditorTypeName
        {
            get { return "MemoEdit"; }
        }

        public new RepositoryItemMemoEdit Properties
        {
            get { return (RepositoryItemMemoEdit)base.Properties; }
        }
    }

    public class ButtonEdit : TextEdit
    {
        /// <summary>
        /// This stub draws no buttons at the right and has no button clicks, which the suite's
        /// button edit shows and raises.
        /// </summary>
        public override string EditorTypeName
        {
            get { return "ButtonEdit"; }
        }

        public new RepositoryItemButtonEdit Properties
        {
            get { return (RepositoryItemButtonEdit)base.Properties; }
        }
    }

    /// <summary>Settings shared by editors: the look of their drop-down lists.</summary>
    public class StyleController : Component
    {
        /// <summary>
        /// In this stub, only AppearanceDropDown's font is read, and only by ComboBoxEdit's list.
        /// The suite's controller also sets the look, appearance and border of the editors that use
        /// it.
        /// </summary>
        public StyleController()
        {
            AppearanceDropDown = new AppearanceObject();
        }

        public AppearanceObject AppearanceDropDown { get; private set; }
    }

    /// <summary>An editor whose value is picked from a drop-down list of its items.</summary>
    public class ComboBoxEdit : ButtonEdit
    {
        public override string EditorTypeName
        {
            get { return "ComboBoxEdit"; }
        }

        public new RepositoryItemComboBox Properties
        {
            get { return (RepositoryItemComboBox)base.Properties; }
        }

        public int SelectedIndex
        {
            get { return Array.FindIndex(Properties.GetChoices(), choice => Equals(choice.Item1, EditValue)); }
            set
            {
                var choices = Properties.GetChoices();
                EditValue = value >= 0 && value < choices.Length ? choices[value].Item1 : null;
            }
        }

        public object SelectedItem
        {
            get { return EditValue; }
            set { EditValue = value; }
        }

        public event EventHandler SelectedIndexChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            // This stub raises this on every EditValue change, typed text included, even when the
            // index stays the same; the suite raises it when SelectedIndex changes.
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                ShowPopup();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
            {
                ShowPopup();
            }
        }

        /// <summary>Shows the items below the editor; picking one sets EditValue.</summary>
        public void ShowPopup()
        {
            if (Properties.ReadOnly || !Enabled)
            {
                return;
            }
            var menu = new ContextMenuStrip();
            var images = Properties is RepositoryItemImageComboBox ? ((RepositoryItemImageComboBox)Properties).SmallImages : null;
            foreach (var choice in Properties.GetChoices())
            {
                var value = choice.Item1;
                var item = new ToolStripMenuItem(choice.Item2, ImageCollection.GetImageListImage(images, choice.Item3), (sender, e) => EditValue = value)
                {
                    Checked = Equals(value, EditValue)
                };
                if (StyleController != null && StyleController.AppearanceDropDown.Options.UseFont)
                {
                    item.Font = StyleController.AppearanceDropDown.Font;
                }
                menu.Items.Add(item);
            }
            menu.Closed += (sender, e) => BeginInvoke(new Action(menu.Dispose));
            menu.MinimumSize = new Size(Width, 0);
            menu.Show(this, new Point(0, Height));
        }
    }

    /// <summary>Shows the value as the image and text of its item.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public override string EditorTypeName
        {
            get { return "ImageComboBoxEdit"; }
        }

        public new RepositoryItemImageComboBox Properties
        {
            get { return (RepositoryItemImageComboBox)base.Properties; }
        }

        internal override bool HostsTextBox
        {
            get { return false; }
        }

        public new ImageComboBoxEditViewInfo ViewInfo
        {
            get { return (ImageComboBoxEditViewInfo)base.ViewInfo; }
        }
    }

    /// <summary>A check box with a caption; a click toggles it.</summary>
    public class CheckEdit : BaseEdit
    {
        public CheckEdit()
        {
            EditValue = false;
        }

        public override string EditorTypeName
        {
            get { return "CheckEdit"; }
        }

        public new RepositoryItemCheckEdit Properties
        {
            get { return (RepositoryItemCheckEdit)base.Properties; }
        }

        public bool Checked
        {
            get { return EditValue is bool && (bool)EditValue; }
            set { EditValue = value; }
        }

        [Browsable(true)]
        public override string Text
        {
            get { return Properties.Caption ?? string.Empty; }
            set { Properties.Caption = value; Invalidate(); base.Text = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            if (!Properties.ReadOnly)
            {
                Checked = !Checked;
            }
            base.OnClick(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Space && !Properties.ReadOnly)
            {
                Checked = !Checked;
            }
        }
    }

    /// <summary>A progress bar that shows work going on by a running block.</summary>
    public class MarqueeProgressBarControl : BaseEdit
    {
        private readonly Timer timer = new Timer();

        public MarqueeProgressBarControl()
        {
            timer.Tick += (sender, e) =>
            {
                var info = ViewInfo as MarqueeProgressBarViewInfo;
                if (info != null)
                {
                    info.Step++;
                    Invalidate();
                }
            };
            UpdateTimer();
        }

        public override string EditorTypeName
        {
            get { return "MarqueeProgressBarControl"; }
        }

        public new RepositoryItemMarqueeProgressBar Properties
        {
            get { return (RepositoryItemMarqueeProgressBar)base.Properties; }
        }

        protected override void OnPropertiesChanged()
        {
            UpdateTimer();
            base.OnPropertiesChanged();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            UpdateTimer();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateTimer();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void UpdateTimer()
        {
            timer.Interval = Properties.MarqueeAnimationSpeed;
            timer.Enabled = Visible && IsHandleCreated;
        }
    }
}
