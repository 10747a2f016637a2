/*
 * Image combo box that DevExpress builds with the nested repository item and a view info that can
 * animate the glyph of the shown item. The static constructors of the editor and of the repository
 * item both call Register. Register adds an EditorClassInfo that binds the editor's type name to
 * the editor, repository item and view info types and a stock ImageComboBoxEditPainter. The view
 * info meets IAnimatedItem by forwarding to one AnimatedImageHelper, which is pointed at the
 * current image-list image each time it is read.
 */
#region Using Directives

using DevExpress.Utils;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

#endregion Using Directives

namespace NationalInstruments.LicenseManagement.LicenseManager.Controls
{
    /// <summary>
    /// Defines a wrapper around an DevExpress image combo box.
    /// </summary>
    [ToolboxItem(true)]
    [ExcludeFromCodeCoverage]
    internal class IxridexImageComboBoxEdit : ImageComboBoxEdit
    {
        static IxridexImageComboBoxEdit()
        {
            IxridexRepositoryItemImageComboBox.Register();
        }

        public IxridexImageComboBoxEdit()
        {
            ViewInfo.AllowTextToolTip = true;
        }

        /// <summary>
        /// Must match the name given to EditorClassInfo in Register, which ties this editor to its
        /// repository item and view info.
        /// </summary>
        public override string EditorTypeName => typeof(IxridexImageComboBoxEdit).Name;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new IxridexRepositoryItemImageComboBox Properties => base.Properties as IxridexRepositoryItemImageComboBox;

        [UserRepositoryItem(nameof(IxridexRepositoryItemImageComboBox.Register))]
        internal class IxridexRepositoryItemImageComboBox : RepositoryItemImageComboBox
        {
            static IxridexRepositoryItemImageComboBox()
            {
                Register();
            }

            /// <summary>
            /// Returns the editor's name, not its own, so the repository item resolves to the same
            /// registration as the editor.
            /// </summary>
            public override string EditorTypeName => typeof(IxridexImageComboBoxEdit).Name;

            public static void Register()
            {
                EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
                    typeof(IxridexImageComboBoxEdit).Name,
                    typeof(IxridexImageComboBoxEdit),
                    typeof(IxridexRepositoryItemImageComboBox),
                    typeof(IxridexImageComboBoxEditViewInfo),
                    new ImageComboBoxEditPainter(),
                    true));
            }
        }

        internal class IxridexImageComboBoxEditViewInfo : ImageComboBoxEditViewInfo, IAnimatedItem
        {
            /// <summary>
            /// Starts with no image; the AnimatedImageHelper property fills it in before every use.
            /// </summary>
            private readonly AnimatedImageHelper animatedImageHelperInternal = new AnimatedImageHelper(null);

            public IxridexImageComboBoxEditViewInfo(RepositoryItem item) : base(item)
            {
            }

            /// <summary>
            /// Animation frames are drawn over the glyph rectangle, so only the item image
            /// animates, not the text.
            /// </summary>
            Rectangle IAnimatedItem.AnimationBounds => base.GlyphBounds;
            int IAnimatedItem.AnimationInterval => AnimatedImageHelper.AnimationInterval;
            int[] IAnimatedItem.AnimationIntervals => AnimatedImageHelper.AnimationIntervals;
            AnimationType IAnimatedItem.AnimationType => AnimatedImageHelper.AnimationType;
            int IAnimatedItem.FramesCount => AnimatedImageHelper.FramesCount;
            bool IAnimatedItem.IsAnimated => AnimatedImageHelper.IsAnimated;
            object IAnimatedItem.Owner => base.OwnerEdit;

            private AnimatedImageHelper AnimatedImageHelper
            {
                get
                {
                    // Read again on every access so the helper follows changes to Images or
                    // ImageIndex without any event wiring.
                    animatedImageHelperInternal.Image = ImageCollection.GetImageListImage(Images, ImageIndex);
                    return animatedImageHelperInternal;
                }
            }

            void IAnimatedItem.UpdateAnimation(BaseAnimationInfo info)
            {
                AnimatedImageHelper.UpdateAnimation(info);
            }
            int IAnimatedItem.GetAnimationInterval(int frameIndex)
            {
                return AnimatedImageHelper.GetAnimationInterval(frameIndex);
            }
            /// <summary>
            /// OnStart and OnStop have empty bodies; only UpdateAnimation and GetAnimationInterval
            /// do work.
            /// </summary>
            void IAnimatedItem.OnStart()
            { }
            void IAnimatedItem.OnStop()
            { }
        }
    }
}
