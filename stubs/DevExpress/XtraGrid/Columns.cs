// Stands in for the vendor's control library (DevExpress.XtraGrid.Columns): grid columns, their options and collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// Only four of the library's auto-filter conditions exist in this stub; others, such as
    /// BeginsWith, are not defined.
    /// </summary>
    public enum AutoFilterCondition { Default, Like, Equals, Contains }

    public class GridColumn : Component
    {
        private string sFieldName = "";
        private string sCaption = "";
        private int iVisibleIndex = -1;
        private int iWidth = 75;
        private int iGroupIndex = -1;
        private ColumnSortOrder eSortOrder = ColumnSortOrder.None;
        private readonly OptionsColumn oOptionsColumn = new OptionsColumn();
        private readonly OptionsColumnFilter oOptionsFilter = new OptionsColumnFilter();
        private readonly AppearanceObject oAppearanceCell = new AppearanceObject();
        private readonly AppearanceObject oAppearanceHeader = new AppearanceObject();
        private readonly FormatInfo oDisplayFormat = new FormatInfo();
        private RepositoryItem oColumnEdit;

        internal ColumnView oView;

        public GridColumn() { }

        public string Name { get; set; }
        public string FieldName { get { return sFieldName; } set { sFieldName = value ?? ""; Changed(); } }
        public string Caption { get { return sCaption; } set { sCaption = value ?? ""; Changed(); } }
        public int Width { get { return iWidth; } set { iWidth = value; Changed(); } }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public object Tag { get; set; }
        public ColumnGroupInterval GroupInterval { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public OptionsColumn OptionsColumn { get { return oOptionsColumn; } }
        public OptionsColumnFilter OptionsFilter { get { return oOptionsFilter; } }
        public AppearanceObject AppearanceCell { get { return oAppearanceCell; } }
        public AppearanceObject AppearanceHeader { get { return oAppearanceHeader; } }
        public FormatInfo DisplayFormat { get { return oDisplayFormat; } }
        public RepositoryItem ColumnEdit { get { return oColumnEdit; } set { oColumnEdit = value; Changed(); } }
        public string ColumnEditName { get { return oColumnEdit == null ? "" : oColumnEdit.Name; } }

        public bool Visible
        {
            get { return iVisibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                iVisibleIndex = value ? (oView == null ? 0 : oView.NextVisibleIndex()) : -1;
                Changed();
            }
        }

        public int VisibleIndex
        {
            get { return iVisibleIndex; }
            set { iVisibleIndex = value < 0 ? -1 : value; Changed(); }
        }

        public int GroupIndex
        {
            get { return iGroupIndex; }
            set { iGroupIndex = value; if (oView != null) oView.SortChanged(); }
        }

        public ColumnSortOrder SortOrder
        {
            get { return eSortOrder; }
            set
            {
                eSortOrder = value;
                if (oView != null) oView.SetSortColumn(this, value != ColumnSortOrder.None);
            }
        }

        public Type ColumnType
        {
            get
            {
                System.Data.DataView oRows = oView == null ? null : oView.Rows;
                if (oRows != null && oRows.Table.Columns.Contains(sFieldName)) return oRows.Table.Columns[sFieldName].DataType;
                return typeof(object);
            }
        }

        public void Group()
        {
            if (oView != null && iGroupIndex < 0) GroupIndex = oView.GroupCount;
        }

        public void BestFit()
        {
            if (oView != null) oView.BestFitColumn(this);
        }

        public override string ToString()
        {
            return sCaption.Length > 0 ? sCaption : sFieldName;
        }

        private void Changed()
        {
            if (oView != null) oView.LayoutChanged();
        }
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool TabStop { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowMerge { get; set; } = DefaultBoolean.Default;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
        public AutoFilterCondition AutoFilterCondition { get; set; }
    }

    public class GridColumnReadOnlyCollection : IEnumerable
    {
        protected readonly List<GridColumn> oList = new List<GridColumn>();

        internal GridColumnReadOnlyCollection() { }
        internal GridColumnReadOnlyCollection(IEnumerable<GridColumn> oColumns) { oList.AddRange(oColumns); }

        public int Count { get { return oList.Count; } }
        public GridColumn this[int index] { get { return oList[index]; } }
        public int IndexOf(GridColumn oColumn) { return oList.IndexOf(oColumn); }
        public bool Contains(GridColumn oColumn) { return oList.Contains(oColumn); }
        public IEnumerator GetEnumerator() { return oList.GetEnumerator(); }
    }

    public class GridColumnCollection : GridColumnReadOnlyCollection
    {
        private readonly ColumnView oView;

        internal GridColumnCollection(ColumnView oOwner) { oView = oOwner; }

        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn oColumn in oList) if (oColumn.FieldName == fieldName) return oColumn;
            foreach (GridColumn oColumn in oList) if (string.Equals(oColumn.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return oColumn;
            return null;
        }

        public GridColumn ColumnByName(string columnName)
        {
            foreach (GridColumn oColumn in oList) if (oColumn.Name == columnName) return oColumn;
            return null;
        }

        public void Add(GridColumn oColumn)
        {
            if (oList.Contains(oColumn)) return;
            oColumn.oView = oView;
            oList.Add(oColumn);
            oView.LayoutChanged();
        }

        public void AddRange(GridColumn[] aColumns)
        {
            foreach (GridColumn oColumn in aColumns) { oColumn.oView = oView; if (!oList.Contains(oColumn)) oList.Add(oColumn); }
            oView.LayoutChanged();
        }

        internal GridColumn AddField(string fieldName)
        {
            GridColumn oColumn = new GridColumn();
            oColumn.FieldName = fieldName;
            oColumn.Name = "col" + fieldName;
            Add(oColumn);
            return oColumn;
        }

        public void Remove(GridColumn oColumn)
        {
            if (oList.Remove(oColumn)) { oColumn.oView = null; oView.LayoutChanged(); }
        }

        public void Clear()
        {
            foreach (GridColumn oColumn in oList) oColumn.oView = null;
            oList.Clear();
            oView.LayoutChanged();
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo() { }
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }
        public GridColumn Column { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
    }

    public class GridColumnSortInfoCollection : CollectionBase
    {
        private readonly ColumnView oView;

        internal GridColumnSortInfoCollection(ColumnView oOwner) { oView = oOwner; }

        public GridColumnSortInfo this[int index] { get { return (GridColumnSortInfo)List[index]; } }

        public void AddRange(GridColumnSortInfo[] aInfos)
        {
            int iGroups = oView.DesignGroupCount;
            for (int i = 0; i < aInfos.Length; i++)
            {
                GridColumnSortInfo oInfo = aInfos[i];
                if (oInfo.Column == null) continue;
                if (i < iGroups && oInfo.Column.GroupIndex < 0) oInfo.Column.GroupIndex = i;
                oInfo.Column.SortOrder = oInfo.SortOrder;
            }
        }

        public int Add(GridColumnSortInfo oInfo)
        {
            AddRange(new GridColumnSortInfo[] { oInfo });
            return Count - 1;
        }

        internal void Sync(IEnumerable<GridColumn> oSorted)
        {
            InnerList.Clear();
            foreach (GridColumn oColumn in oSorted) InnerList.Add(new GridColumnSortInfo(oColumn, oColumn.SortOrder));
        }

        public new void Clear()
        {
            oView.ClearSorting();
        }

        public void Remove(GridColumn column)
        {
            if (column != null) column.SortOrder = ColumnSortOrder.None;
        }
    }
}
