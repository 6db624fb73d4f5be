// Stands in for the vendor's control library (DevExpress.XtraGrid.Views.BandedGrid / Views.Card): banded and card views, shown as row grids.
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridView : GridView { }

    public class AdvBandedGridView : BandedGridView { }

    public class BandedGridColumn : GridColumn { }

    public class GridBand : Component
    {
        public string Name { get; set; }
        public string Caption { get; set; } = "";
        public int Width { get; set; }
        public int VisibleIndex { get; set; }
        public bool Visible { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardView : ColumnView
    {
        public int FocusedCardTopFieldIndex { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public string CardCaptionFormat { get; set; }
    }
}
