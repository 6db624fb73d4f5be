// Stands in for the vendor's control library (DevExpress.XtraGrid.Views.BandedGrid / Views.Card): banded grid columns and bands, and the card view, shown as a row grid.
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn { }

    public class GridBand : Component
    {
        public string Name { get; set; }
        public string Caption { get; set; } = "";
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardView : ColumnView
    {
        public int FocusedCardTopFieldIndex { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
    }
}
