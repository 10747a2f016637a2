// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>A column placed in a band, on a line (RowIndex) of the row, spanning RowCount lines.</summary>
    public class BandedGridColumn : GridColumn
    {
        private int rowCount = 1;

        public int RowIndex { get; set; }

        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = Math.Max(1, value); }
        }
    }

    /// <summary>A group of columns under one header.</summary>
    public class GridBand
    {
        private int width = 75;

        public GridBand()
        {
            Columns = new Collection<BandedGridColumn>();
            OptionsBand = new OptionsBand();
        }

        public string Name { get; set; }

        public string Caption { get; set; }

        public Collection<BandedGridColumn> Columns { get; private set; }

        public OptionsBand OptionsBand { get; private set; }

        public int VisibleIndex { get; set; }

        public int Width
        {
            get { return width; }
            set { width = Math.Max(0, value); }
        }
    }

    public class GridBandCollection : Collection<GridBand>
    {
        public void AddRange(GridBand[] bands)
        {
            foreach (var band in bands)
            {
                Add(band);
            }
        }
    }

    /// <summary>A grid whose columns are grouped into bands side by side.</summary>
    public class BandedGridView : GridView
    {
        public BandedGridView()
            : this(null)
        {
        }

        public BandedGridView(GridControl grid)
            : base(grid)
        {
            Bands = new GridBandCollection();
        }

        public GridBandCollection Bands { get; private set; }

        public new BandedGridOptionsView OptionsView
        {
            get { return (BandedGridOptionsView)base.OptionsView; }
        }

        protected internal override string ViewName
        {
            get { return "BandedGridView"; }
        }

        protected override ColumnViewOptionsView CreateOptionsView()
        {
            return new BandedGridOptionsView();
        }
    }

    /// <summary>A banded grid whose columns may sit on several lines of a row.</summary>
    public class AdvBandedGridView : BandedGridView
    {
        public AdvBandedGridView()
            : this(null)
        {
        }

        public AdvBandedGridView(GridControl grid)
            : base(grid)
        {
        }

        protected internal override string ViewName
        {
            get { return "AdvBandedGridView"; }
        }
    }

    /// <summary>Lays out bands side by side; inside a band each line shares the band width between the columns on it.</summary>
    public class BandedGridViewInfo : GridViewInfo
    {
        private readonly List<Tuple<GridBand, int, int>> bandBounds = new List<Tuple<GridBand, int, int>>();

        public BandedGridViewInfo(BandedGridView view)
            : base(view)
        {
        }

        public new BandedGridView View
        {
            get { return (BandedGridView)base.View; }
        }

        protected override int CalcSlots(int left, int width, Dictionary<GridColumn, Rectangle> columnSlots)
        {
            var bands = View.Bands.Select((band, index) => new { band, index })
                .OrderBy(item => item.band.VisibleIndex).ThenBy(item => item.index)
                .Select(item => item.band).ToList();
            var bandWidths = FitWidths(bands.Select(band => Tuple.Create(band.Width, 0, band.OptionsBand.FixedWidth)).ToList(), width);
            bandBounds.Clear();
            int lines = 1;
            int x = left;
            for (int i = 0; i < bands.Count; i++)
            {
                bandBounds.Add(Tuple.Create(bands[i], x, bandWidths[i]));
                var columns = bands[i].Columns.Where(column => column.Visible && View.Columns.Contains(column)).ToList();
                int bandLines = columns.Count > 0 ? columns.Max(column => column.RowIndex + column.RowCount) : 1;
                lines = Math.Max(lines, bandLines);
                for (int line = 0; line < bandLines; line++)
                {
                    // Columns reaching down from an earlier line keep their place at the band's left.
                    int spanned = columns.Where(column => column.RowIndex < line && column.RowIndex + column.RowCount > line).Sum(column => columnSlots[column].Width);
                    var onLine = columns.Where(column => column.RowIndex == line).ToList();
                    var widths = FitWidths(onLine.Select(column => Tuple.Create(column.Width, column.MinWidth, column.OptionsColumn.FixedWidth)).ToList(), bandWidths[i] - spanned);
                    int columnX = x + spanned;
                    for (int c = 0; c < onLine.Count; c++)
                    {
                        columnSlots[onLine[c]] = new Rectangle(columnX, line, widths[c], onLine[c].RowCount);
                        columnX += widths[c];
                    }
                }
                x += bandWidths[i];
            }
            return lines;
        }

        protected override int CalcHeaders(int left, int width, int y, int lines)
        {
            if (View.OptionsView.ShowBands)
            {
                foreach (var band in bandBounds)
                {
                    Headers.Add(new HeaderInfo(new Rectangle(band.Item2, y, band.Item3, LineHeight + 2), band.Item1.Caption, null));
                }
                y += LineHeight + 2;
            }
            return base.CalcHeaders(left, width, y, lines);
        }
    }
}
