/*
 * Defines a DevExpress marquee progress bar control and its repository item, which sets the
 * marquee animation speed to 50 by default. The control's static constructor calls Register before
 * the first instance exists, so the editor registry has an entry for the control's type name. That
 * entry pairs the control with its repository item, MarqueeProgressBarViewInfo and a
 * ProgressBarPainter, and both types report that type name as EditorTypeName.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    [ToolboxItem(true)]
    [ExcludeFromCodeCoverage]
    internal class IxridexMarqueeProgressBarControl : MarqueeProgressBarControl
    {
        static IxridexMarqueeProgressBarControl()
        {
            IxridexRepositoryItemMarqueeProgressBar.Register();
        }

        /// <summary>
        /// This name must match the one Register passes to EditorClassInfo, or the registry entry
        /// would not be tied to this control.
        /// </summary>
        public override string EditorTypeName
        {
            get
            {
                return typeof(IxridexMarqueeProgressBarControl).Name;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new IxridexRepositoryItemMarqueeProgressBar Properties
        {
            // The as cast returns null if the base created a repository item of any other type.
            get { return base.Properties as IxridexRepositoryItemMarqueeProgressBar; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new object EditValue
        {
            get
            {
                return base.EditValue;
            }

            set
            {
                base.EditValue = value;
            }
        }

        [DevExpress.XtraEditors.Registrator.UserRepositoryItem("Register")]
        internal class IxridexRepositoryItemMarqueeProgressBar : RepositoryItemMarqueeProgressBar
        {
            private const int DefaultMarqueeAnimationSpeed = 50;

            static IxridexRepositoryItemMarqueeProgressBar()
            {
                Register();
            }

            public IxridexRepositoryItemMarqueeProgressBar() {
                // Sets the same constant that the DefaultValue attribute names, so the designer
                // writes the property only when it differs.
                this.MarqueeAnimationSpeed = DefaultMarqueeAnimationSpeed;
            }

            public override string EditorTypeName
            {
                get
                {
                    return typeof(IxridexMarqueeProgressBarControl).Name;
                }
            }

            [DefaultValue(DefaultMarqueeAnimationSpeed)]
            public new int MarqueeAnimationSpeed
            {
                get
                {
                    return base.MarqueeAnimationSpeed;
                }

                set
                {
                    base.MarqueeAnimationSpeed = value;
                }
            }

            /// <summary>
            /// Adds an editor entry keyed by the control's type name, which both EditorTypeName
            /// overrides return.
            /// </summary>
            public static void Register()
            {
                EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(typeof(IxridexMarqueeProgressBarControl).Name,
                    typeof(IxridexMarqueeProgressBarControl),
                    typeof(IxridexRepositoryItemMarqueeProgressBar),
                    typeof(MarqueeProgressBarViewInfo),
                    new ProgressBarPainter(),
                    true));
            }
        }
    }
}
