// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.ObjectModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Data
{
    /// <summary>What a grid column and a tree column share: a field shown with a caption, an editor, a place and a width.</summary>
    public abstract class FieldColumn
    {
        private int width = 75;
        private int minWidth = 20;
        private bool visible;
        private int visibleIndex = -1;
        private string caption;
        private RepositoryItem columnEdit;

        public string Name { get; set; }

        public string FieldName { get; set; }

        public string Caption
        {
            get { return caption ?? FieldName; }
            set { caption = value; Changed(); }
        }

        /// <summary>The type of the bound field (or the unbound type's), known once data is bound.</summary>
        public Type ColumnType { get; internal set; }

        /// <summary>The repository item that shows the cells; null for plain text.</summary>
        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set { columnEdit = value; Changed(); }
        }

        public bool Visible
        {
            get
            {
                return visible;
            }

            set
            {
                visible = value;
                if (value && visibleIndex < 0)
                {
                    visibleIndex = FirstVisibleIndex;
                }
                Changed();
            }
        }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { visibleIndex = value; visible = value >= 0; Changed(); }
        }

        public int Width
        {
            get { return width; }
            set { width = Math.Max(value, 0); Changed(); }
        }

        public int MinWidth
        {
            get
            {
                return minWidth;
            }

            set
            {
                if (minWidth != value)
                {
                    minWidth = value;
                    Changed();
                }
            }
        }

        /// <summary>The index a column shown without one gets.</summary>
        protected abstract int FirstVisibleIndex { get; }

        /// <summary>Tells the control that holds the column to lay out again.</summary>
        protected abstract void Changed();
    }

    /// <summary>The columns of a control, found by field name and added by field.</summary>
    public abstract class FieldColumnCollection<TColumn> : Collection<TColumn> where TColumn : FieldColumn
    {
        /// <summary>The first column bound to the field (or named so), or null.</summary>
        public TColumn this[string fieldName]
        {
            get
            {
                foreach (var column in this)
                {
                    if (column.FieldName == fieldName)
                    {
                        return column;
                    }
                }
                return null;
            }
        }

        public void AddRange(TColumn[] columns)
        {
            foreach (var column in columns)
            {
                Add(column);
            }
        }

        /// <summary>Adds a visible column, of this collection's column type, for the field.</summary>
        public TColumn AddField(string fieldName)
        {
            var column = CreateColumn();
            column.FieldName = fieldName;
            column.Name = "col" + fieldName;
            Add(column);
            column.Visible = true;
            return column;
        }

        protected abstract TColumn CreateColumn();
    }
}
