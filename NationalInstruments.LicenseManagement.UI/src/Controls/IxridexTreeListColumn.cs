/*
 * Defines the tree column type used by the custom tree, which carries a localization lookup key
 * and turns off column moving and sorting by default. The tree's CreateColumns override returns
 * the nested collection, so every column it creates is of this type. The tree's Localize method
 * reads ResourceLookupString to set the caption, and the owner provider gives the localizer the
 * tree control that contains the column.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    [ExcludeFromCodeCoverage]
    public sealed class IxridexTreeListColumn :
        TreeListColumn,
        ILocalizable,
        IResourceOwnerProvider
    {
        [DefaultValue("[Default]")]
        public string ResourceLookupString
        {
            // The key is not returned as stored: Localizer resolves it from the stored value
            // together with this column.
            get { return Localizer.GetLookupString(storedLookupString, this); }
            set { storedLookupString = value; }
        }

        #region IResourceOwnerProvider Members

        /// <summary>
        /// Reports the tree the column belongs to as its resource owner.
        /// </summary>
        Control IResourceOwnerProvider.Owner { get { return this.TreeList; } }

        #endregion

        private string storedLookupString;

        protected override TreeListOptionsColumn CreateOptionsColumn()
        {
            return new IxridexTreeListOptionsColumn();
        }

        internal class IxridexTreeListColumnCollection : TreeListColumnCollection
        {
            public IxridexTreeListColumnCollection(IxridexTreeList owner) : base(owner) { }

            /// <summary>
            /// Called by the base collection to create columns, so each new column gets this type
            /// and its options.
            /// </summary>
            protected override TreeListColumn CreateColumn()
            {
                return new IxridexTreeListColumn();
            }
        }

        internal class IxridexTreeListOptionsColumn : TreeListOptionsColumn
        {
            private const bool DefaultAllowMove = false;
            private const bool DefaultAllowSort = false;

            /// <summary>
            /// Sets the same values the DefaultValue attributes name, so the designer writes them
            /// only when they are changed.
            /// </summary>
            public IxridexTreeListOptionsColumn()
            {
                this.AllowMove = DefaultAllowMove;
                this.AllowSort = DefaultAllowSort;
            }

            [DefaultValue(DefaultAllowMove)]
            public new bool AllowMove
            {
                get
                {
                    return base.AllowMove;
                }

                set
                {
                    base.AllowMove = value;
                }
            }

            [DefaultValue(DefaultAllowSort)]
            public new bool AllowSort
            {
                get
                {
                    return base.AllowSort;
                }

                set
                {
                    base.AllowSort = value;
                }
            }
        }
    }
}
