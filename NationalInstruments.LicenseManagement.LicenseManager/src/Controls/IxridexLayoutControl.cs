#region Using Directives

using DevExpress.XtraLayout;
using NationalInstruments.LicenseManagement.UI.Common;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

#endregion Using Directives

namespace NationalInstruments.LicenseManagement.LicenseManager.Controls
{
    /// <summary>
    /// Layout container whose groups, items and empty space items are created as the Ixridex types,
    /// with end-user customization and auto scroll turned off by default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class IxridexLayoutControl : LayoutControl
    {
        /// <summary>
        /// These constants feed both the constructor and the DefaultValue attributes. They must
        /// stay equal, or the designer serializes the wrong values.
        /// </summary>
        private const bool DefaultAllowCustomization = false;
        private const bool DefaultAutoScroll = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="IxridexLayoutControl"/> class.
        /// </summary>
        public IxridexLayoutControl()
            : base()
        {
            AllowCustomization = DefaultAllowCustomization;
            AutoScroll = DefaultAutoScroll;
        }

        /// <summary>
        /// A property to re expose the <see cref="LayoutControl.AllowCustomization"/> property.
        /// </summary>
        [DefaultValue(DefaultAllowCustomization)]
        public new bool AllowCustomization
        {
            get
            {
                return base.AllowCustomization;
            }
            set
            {
                base.AllowCustomization = value;
            }
        }

        /// <summary>
        /// A property to re expose the <see cref="LayoutControl.AutoScroll"/> property.
        /// </summary>
        [DefaultValue(DefaultAutoScroll)]
        public new bool AutoScroll
        {
            get
            {
                return base.AutoScroll;
            }
            set
            {
                base.AutoScroll = value;
            }
        }

        /// <summary>
        /// Overridden to create our custom version of the layout control implementor.
        /// </summary>
        protected override LayoutControlImplementor CreateILayoutControlImplementorCore()
        {
            return new IxridexLayoutControlImplementor(this);
        }

        /// <summary>
        /// Custom implementor for the layout control to create the appropriate object graph for the layout system to use
        /// </summary>
        internal class IxridexLayoutControlImplementor : LayoutControlImplementor
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="IxridexLayoutControlImplementor"/> class.
            /// </summary>
            public IxridexLayoutControlImplementor(ILayoutControlOwner owner)
                : base(owner)
            {
            }

            /// <summary>
            /// Overridden to create our custom version of the Layout Group
            /// </summary>
            public override LayoutGroup CreateLayoutGroup(LayoutGroup parent)
            {
                return new IxridexLayoutControlGroup(parent);
            }

            /// <summary>
            /// Overridden to create our custom version of the Layout Item
            /// </summary>
            public override BaseLayoutItem CreateLayoutItem(LayoutGroup parent)
            {
                // The layout system passes a LayoutControlGroup here, and a plain LayoutGroup
                // makes this cast throw.
                return new IxridexLayoutControlItem((LayoutControlGroup)parent);
            }

            /// <summary>
            /// Overridden to create our custom version of the empty space item
            /// </summary>
            public override EmptySpaceItem CreateEmptySpaceItem(LayoutGroup parent)
            {
                return new IxridexEmptySpaceItem((LayoutControlGroup)parent);
            }
        }

        /// <summary>
        /// Our version of the Devexpress layout group
        /// </summary>
        internal class IxridexLayoutControlGroup : LayoutControlGroup
        {
            /// <summary>
            /// Groups are borderless by default. This constant must match the constructor and the
            /// DefaultValue attribute.
            /// </summary>
            private const bool DefaultGroupBordersVisible = false;

            /// <summary>
            /// Initializes a new instance of the <see cref="IxridexLayoutControlGroup"/> class.
            /// </summary>
            public IxridexLayoutControlGroup()
                : this(null)
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="IxridexLayoutControlGroup"/> class.
            /// </summary>
            public IxridexLayoutControlGroup(LayoutGroup parent)
                : base(parent)
            {
                GroupBordersVisible = DefaultGroupBordersVisible;
            }

            /// <summary>
            /// A re-expose of the <see cref="LayoutControlGroup.GroupBordersVisible"/> property.
            /// </summary>
            [DefaultValue(DefaultGroupBordersVisible)]
            public new bool GroupBordersVisible
            {
                get
                {
                    return base.GroupBordersVisible;
                }
                set
                {
                    base.GroupBordersVisible = value;
                }
            }
        }

        /// <summary>
        /// Our version of the Devexpress layout control item
        /// </summary>
        internal class IxridexLayoutControlItem : LayoutControlItem
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="IxridexLayoutControlItem"/> class.
            /// </summary>
            public IxridexLayoutControlItem()
                : this(null)
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="IxridexLayoutControlItem"/> class.
            /// </summary>
            public IxridexLayoutControlItem(LayoutControlGroup parent)
                : base(parent, false)
            {
            }
        }

        /// <summary>
        /// Internal item for layout control. Used to prevent the AllowHotTrack property from appearing in the designer.
        /// </summary>
        internal class IxridexEmptySpaceItem : EmptySpaceItem
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="IxridexEmptySpaceItem"/> class.
            /// </summary>
            public IxridexEmptySpaceItem()
                : this(null)
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="IxridexEmptySpaceItem"/> class.
            /// </summary>
            public IxridexEmptySpaceItem(LayoutControlGroup parent)
                : base(parent)
            {
            }

            /// <summary>
            /// Hide the AllowHotTrack property from the designer.
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public new bool AllowHotTrack
            {
                // Hidden from serialization, so values set here are not kept in the designer file.
                get
                {
                    return base.AllowHotTrack;
                }

                set
                {
                    base.AllowHotTrack = value;
                }
            }
        }

        /// <summary>
        /// Internal item for layout control. Used to prevent the AllowHotTrack property from appearing in the designer.
        /// </summary>
        internal class IxridexSimpleSeparator : SimpleSeparator
        {
            /// <summary>
            /// Hide the AllowHotTrack property from the designer.
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public new bool AllowHotTrack
            {
                get
                {
                    return base.AllowHotTrack;
                }

                set
                {
                    base.AllowHotTrack = value;
                }
            }
        }
    }
}
