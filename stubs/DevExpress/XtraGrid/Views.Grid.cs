// Stands in for the vendor's control library (DevExpress.XtraGrid.Views.Grid): the row grid view, its options, hit info and paint events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Provides the grid view, its option groups, hit info, header painting arguments and column
    /// chooser on top of a WinForms DataGridView. ConfigureGrid copies the view's options onto that
    /// grid. The cell formatting and cell painting handlers turn RowStyle, format conditions and
    /// CustomDrawColumnHeader into DataGridView cell styles and painting. CalcHitInfo maps
    /// DataGridView hit tests to GridHitInfo values. Detail views are built for each master DataRow
    /// and relation index, filtered by a DataView row filter, and cached until the view's source
    /// changes.
    /// </summary>
    public enum GridMultiSelectMode { RowSelect, CellSelect }
    public enum GroupDrawMode { Default, Standard, Office2003 }

    public class GridView : ColumnView
    {
        private readonly GridOptionsView oOptionsView = new GridOptionsView();
        private readonly GridOptionsBehavior oOptionsBehavior = new GridOptionsBehavior();
        private readonly GridOptionsSelection oOptionsSelection = new GridOptionsSelection();
        private readonly GridOptionsCustomization oOptionsCustomization = new GridOptionsCustomization();
        private readonly GridOptionsMenu oOptionsMenu = new GridOptionsMenu();
        private readonly GridOptionsDetail oOptionsDetail = new GridOptionsDetail();
        private readonly GridOptionsNavigation oOptionsNavigation = new GridOptionsNavigation();
        private readonly GridOptionsLayout oOptionsLayout = new GridOptionsLayout();
        private readonly GridOptionsPrint oOptionsPrint = new GridOptionsPrint();
        private readonly GridViewAppearances oAppearance = new GridViewAppearances();
        private readonly GridGroupSummaryItemCollection oGroupSummary = new GridGroupSummaryItemCollection();
        private readonly StyleFormatConditionCollection oFormatConditions = new StyleFormatConditionCollection();
        private readonly Dictionary<Tuple<DataRow, int>, GridView> oDetailViews = new Dictionary<Tuple<DataRow, int>, GridView>();
        private readonly HashSet<int> oExpandedMasterRows = new HashSet<int>();

        public GridView() { }
        public GridView(GridControl ownerGrid) { GridControl = ownerGrid; }

        public GridOptionsView OptionsView { get { return oOptionsView; } }
        public GridOptionsBehavior OptionsBehavior { get { return oOptionsBehavior; } }
        public GridOptionsSelection OptionsSelection { get { return oOptionsSelection; } }
        public GridOptionsCustomization OptionsCustomization { get { return oOptionsCustomization; } }
        public GridOptionsMenu OptionsMenu { get { return oOptionsMenu; } }
        public GridOptionsDetail OptionsDetail { get { return oOptionsDetail; } }
        public new GridOptionsFilter OptionsFilter { get { return (GridOptionsFilter)base.OptionsFilter; } }
        internal override ColumnViewOptionsFilter CreateOptionsFilter() { return new GridOptionsFilter(); }
        public GridOptionsNavigation OptionsNavigation { get { return oOptionsNavigation; } }
        public GridOptionsLayout OptionsLayout { get { return oOptionsLayout; } }
        public GridOptionsPrint OptionsPrint { get { return oOptionsPrint; } }
        public GridViewAppearances Appearance { get { return oAppearance; } }
        public GridGroupSummaryItemCollection GroupSummary { get { return oGroupSummary; } }
        public StyleFormatConditionCollection FormatConditions { get { return oFormatConditions; } }

        public string GroupFormat { get; set; } = "{0}: [#image]{1} {2}";
        public int RowHeight { get; set; } = -1;
        public int GroupRowHeight { get; set; } = -1;
        public int DetailHeight { get; set; } = 350;
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public object Images { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }

        public event RowStyleEventHandler RowStyle;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event DragObjectDropEventHandler DragObjectDrop;
        public event EventHandler ShowCustomizationForm;

        internal override bool IsMultiSelect { get { return oOptionsSelection.MultiSelect; } }
        internal override bool IsCellSelect { get { return oOptionsSelection.MultiSelect && oOptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect; } }
        internal override bool AutoPopulate { get { return oOptionsBehavior.AutoPopulateColumns; } }
        internal override bool ShowsAutoFilterRow { get { return oOptionsView.ShowAutoFilterRow; } }
        internal override bool IsSortAllowed { get { return oOptionsCustomization.AllowSort; } }
        internal override bool IsColumnAutoWidth { get { return oOptionsView.ColumnAutoWidth; } }
        internal override bool IsViewEditable { get { return oOptionsBehavior.Editable && !oOptionsBehavior.ReadOnly; } }

        internal override void ConfigureGrid(DataGridView oDgv)
        {
            oDgv.RowHeadersVisible = oOptionsView.ShowIndicator;
            oDgv.ColumnHeadersVisible = oOptionsView.ShowColumnHeaders;
            oDgv.AllowUserToOrderColumns = oOptionsCustomization.AllowColumnMoving;
            oDgv.AllowUserToResizeColumns = oOptionsCustomization.AllowColumnResizing;
            oDgv.CellBorderStyle = oOptionsView.ShowVertLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleHorizontal;
            if (RowHeight > 0) oDgv.RowTemplate.Height = RowHeight;
            if (oAppearance.Row.Options.UseFont) oDgv.DefaultCellStyle.Font = oAppearance.Row.Font;
            if (oAppearance.HeaderPanel.Options.UseFont) oDgv.ColumnHeadersDefaultCellStyle.Font = oAppearance.HeaderPanel.Font;
            bool bHorz = !oOptionsView.ColumnAutoWidth && HorzScrollVisibility != ScrollVisibility.Never;
            bool bVert = VertScrollVisibility != ScrollVisibility.Never;
            oDgv.ScrollBars = bHorz ? (bVert ? ScrollBars.Both : ScrollBars.Horizontal) : (bVert ? ScrollBars.Vertical : ScrollBars.None);
        }

        // ---- groups (rows are ordered by the grouped columns; no group rows are shown) ----

        public bool IsGroupRow(int rowHandle) { return rowHandle < 0 && rowHandle > GridControl.NewItemRowHandle && rowHandle != GridControl.AutoFilterRowHandle; }
        /// <summary>
        /// Expanding and collapsing groups does nothing in this stub, unlike DevExpress, which
        /// changes the expanded state of group rows.
        /// </summary>
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void SetRowExpanded(int rowHandle, bool expanded) { }
        public void ExpandGroupRow(int rowHandle, bool recursive) { }
        /// <summary>
        /// A group row's display text is always empty here, and its value on the next line is
        /// always null, unlike DevExpress, which returns the group's text and its grouping value.
        /// </summary>
        public string GetGroupRowDisplayText(int rowHandle) { return ""; }
        public object GetGroupRowValue(int rowHandle) { return null; }

        // ---- master-detail ----

        public BaseView GetDetailView(int rowHandle, int relationIndex)
        {
            DataRow oRow = GetDataRow(rowHandle);
            // In this stub a detail view is built and cached for any data row with that relation,
            // whether or not the master row is expanded, unlike DevExpress, where GetDetailView
            // gives null for a detail that is not open.
            if (oRow == null || relationIndex < 0 || relationIndex >= oRow.Table.ChildRelations.Count || oGrid == null) return null;
            Tuple<DataRow, int> oKey = Tuple.Create(oRow, relationIndex);
            GridView oDetail;
            if (oDetailViews.TryGetValue(oKey, out oDetail)) return oDetail;
            DataRelation oRelation = oRow.Table.ChildRelations[relationIndex];
            GridLevelNode oNode = oGrid.LevelTree.Find(oRelation.RelationName);
            GridView oTemplate = oNode == null ? null : oNode.LevelTemplate as GridView;
            oDetail = new GridView();
            oDetail.Name = oTemplate == null ? oRelation.RelationName : oTemplate.Name;
            oDetail.ParentView = this;
            oDetail.MasterRow = oRow;
            if (oTemplate != null)
            {
                oDetail.OptionsSelection.MultiSelect = oTemplate.OptionsSelection.MultiSelect;
                oDetail.OptionsBehavior.Editable = oTemplate.OptionsBehavior.Editable;
                foreach (GridColumn oColumn in oTemplate.Columns)
                    oDetail.Columns.Add(new GridColumn { Name = oColumn.Name, FieldName = oColumn.FieldName, Caption = oColumn.Caption, VisibleIndex = oColumn.VisibleIndex, Width = oColumn.Width, ColumnEdit = oColumn.ColumnEdit });
            }
            oDetail.oGrid = oGrid;
            oDetail.SetSource(new DataView(oRelation.ChildTable, ChildFilter(oRelation, oRow), "", DataViewRowState.CurrentRows));
            // the detail view raises the handlers the form gave its level template
            for (Type oType = typeof(GridView); oTemplate != null && oType != typeof(Component); oType = oType.BaseType)
                foreach (EventInfo oEvent in oType.GetEvents(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    FieldInfo oField = oType.GetField(oEvent.Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                    if (oField != null) oField.SetValue(oDetail, oField.GetValue(oTemplate));
                }
            oDetailViews[oKey] = oDetail;
            return oDetail;
        }

        // The rows of the relation's child table that belong to the master row, as a row filter.
        private static string ChildFilter(DataRelation oRelation, DataRow oRow)
        {
            List<string> aParts = new List<string>();
            for (int i = 0; i < oRelation.ChildColumns.Length; i++)
            {
                object oValue = oRow[oRelation.ParentColumns[i]];
                string sColumn = "[" + oRelation.ChildColumns[i].ColumnName.Replace("]", "\\]") + "]";
                if (oValue == DBNull.Value) aParts.Add(sColumn + " IS NULL");
                else if (oValue is string || oValue is Guid || oValue is char) aParts.Add(sColumn + " = '" + oValue.ToString().Replace("'", "''") + "'");
                else if (oValue is DateTime) aParts.Add(sColumn + " = #" + ((DateTime)oValue).ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "#");
                else if (oValue is bool) aParts.Add(sColumn + " = " + ((bool)oValue ? "true" : "false"));
                else aParts.Add(sColumn + " = " + Convert.ToString(oValue, System.Globalization.CultureInfo.InvariantCulture));
            }
            return string.Join(" AND ", aParts);
        }

        internal GridView GetFocusedDetailView()
        {
            DataRow oRow = GetDataRow(FocusedRowHandle);
            if (oRow == null || oRow.Table.ChildRelations.Count == 0) return null;
            // the first relation with a level that holds rows of the focused row, else the first with a level
            int iRelation = -1;
            for (int i = 0; i < oRow.Table.ChildRelations.Count; i++)
            {
                DataRelation oRelation = oRow.Table.ChildRelations[i];
                if (oGrid.LevelTree.Find(oRelation.RelationName) == null) continue;
                if (iRelation < 0) iRelation = i;
                if (oRow.GetChildRows(oRelation).Length > 0) { iRelation = i; break; }
            }
            if (iRelation < 0) iRelation = 0;
            return GetDetailView(FocusedRowHandle, iRelation) as GridView;
        }

        internal DataRow MasterRow { get; private set; }


        public void ExpandMasterRow(int rowHandle) { SetMasterRowExpanded(rowHandle, true); }
        public void CollapseMasterRow(int rowHandle) { SetMasterRowExpanded(rowHandle, false); }

        public void SetMasterRowExpanded(int rowHandle, bool expand)
        {
            if (!IsDataRow(rowHandle)) return;
            if (expand) oExpandedMasterRows.Add(rowHandle); else oExpandedMasterRows.Remove(rowHandle);
        }

        public bool GetMasterRowExpanded(int rowHandle) { return oExpandedMasterRows.Contains(rowHandle); }

        // The column chooser: a list of the view's columns whose checks show or hide them (CustomizationForm while it is open).
        public void ColumnsCustomization()
        {
            ShowCustomizationForm?.Invoke(this, EventArgs.Empty);
            using (Customization.CustomizationForm oForm = new Customization.CustomizationForm(this))
            {
                if (!CustomizationFormBounds.IsEmpty) oForm.Bounds = CustomizationFormBounds;
                CustomizationForm = oForm;
                try { oForm.ShowDialog(); }
                finally { CustomizationForm = null; }
                CustomizationFormBounds = oForm.Bounds;
            }
        }

        public Customization.CustomizationForm CustomizationForm { get; private set; }

        public void ClearGrouping()
        {
            BeginUpdate();
            try { foreach (GridColumn oColumn in Columns) if (oColumn.GroupIndex >= 0) oColumn.GroupIndex = -1; }
            finally { EndUpdate(); }
        }

        internal override void SourceChanged() { oDetailViews.Clear(); }

        // ---- hit test ----

        public GridHitInfo CalcHitInfo(Point pt)
        {
            GridHitInfo oInfo = new GridHitInfo();
            oInfo.HitPoint = pt;
            DataGridView oDgv = Dgv;
            if (oDgv == null) return oInfo;
            Point oAt = oGrid.FromGrid(oDgv, pt);
            DataGridView.HitTestInfo oHit = oDgv.HitTest(oAt.X, oAt.Y);
            if (oHit.ColumnIndex >= 0) oInfo.Column = oDgv.Columns[oHit.ColumnIndex].Tag as GridColumn;
            if (oHit.RowIndex >= 0) oInfo.RowHandle = oHit.RowIndex;
            if (oHit.Type == DataGridViewHitTestType.Cell) oInfo.HitTest = GridHitTest.RowCell;
            else if (oHit.Type == DataGridViewHitTestType.RowHeader) oInfo.HitTest = GridHitTest.RowIndicator;
            else if (oHit.Type == DataGridViewHitTestType.ColumnHeader) oInfo.HitTest = GridHitTest.Column;
            else if (oHit.Type == DataGridViewHitTestType.TopLeftHeader) oInfo.HitTest = GridHitTest.ColumnButton;
            else if (oDgv.ClientRectangle.Contains(oAt)) oInfo.HitTest = GridHitTest.EmptyRow;
            return oInfo;
        }

        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        // ---- layout persistence ----

        public void SaveLayoutToXml(string xmlFile)
        {
            // This writes only the view name, the active filter and each column's name, field,
            // caption, position, width, group index and sort order, in an element format of its
            // own. DevExpress instead serializes the full layout in its own schema, and
            // RestoreLayoutFromXml here reads only this stub's format.
            XElement oRoot = new XElement("Layout", new XAttribute("View", Name ?? ""), new XAttribute("Filter", ActiveFilterString));
            foreach (GridColumn oColumn in Columns)
                oRoot.Add(new XElement("Column",
                    new XAttribute("Name", oColumn.Name ?? ""), new XAttribute("FieldName", oColumn.FieldName),
                    new XAttribute("Caption", oColumn.Caption), new XAttribute("VisibleIndex", oColumn.VisibleIndex),
                    new XAttribute("Width", oColumn.Width), new XAttribute("GroupIndex", oColumn.GroupIndex),
                    new XAttribute("SortOrder", oColumn.SortOrder)));
            oRoot.Save(xmlFile);
        }

        public void RestoreLayoutFromXml(string xmlFile)
        {
            XElement oRoot = XElement.Load(xmlFile);
            BeginUpdate();
            try
            {
                foreach (XElement oEl in oRoot.Elements("Column"))
                {
                    GridColumn oColumn = Columns.ColumnByName((string)oEl.Attribute("Name")) ?? Columns[(string)oEl.Attribute("FieldName")];
                    if (oColumn == null) continue;
                    oColumn.VisibleIndex = (int)oEl.Attribute("VisibleIndex");
                    oColumn.Width = (int)oEl.Attribute("Width");
                    oColumn.GroupIndex = (int)oEl.Attribute("GroupIndex");
                    oColumn.SortOrder = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), (string)oEl.Attribute("SortOrder"));
                }
                if (oRoot.Attribute("Filter") != null) ActiveFilterString = (string)oRoot.Attribute("Filter");
            }
            finally { EndUpdate(); }
        }

        // ---- painting ----

        internal override void OnDgvCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnDgvCellFormatting(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (RowStyle != null)
            {
                RowStyleEventArgs oArgs = new RowStyleEventArgs(e.RowIndex, new AppearanceObject());
                RowStyle(this, oArgs);
                ApplyAppearance(e.CellStyle, oArgs.Appearance);
            }
            GridColumn oColumn = Dgv.Columns[e.ColumnIndex].Tag as GridColumn;
            foreach (StyleFormatCondition oCondition in oFormatConditions)
            {
                if (oCondition.Column != null && oCondition.Column != oColumn) continue;
                if (!oCondition.Matches(GetRowCellValue(e.RowIndex, oCondition.Column ?? oColumn))) continue;
                ApplyAppearance(e.CellStyle, oCondition.Appearance);
            }
        }

        private static void ApplyAppearance(DataGridViewCellStyle oStyle, AppearanceObject oAppearance)
        {
            if (oAppearance.BackColor != Color.Empty) oStyle.BackColor = oAppearance.BackColor;
            if (oAppearance.ForeColor != Color.Empty) oStyle.ForeColor = oAppearance.ForeColor;
            if (oAppearance.Options.UseFont) oStyle.Font = oAppearance.Font;
        }

        internal override void OnDgvCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnDgvCellPainting(e);
            if (CustomDrawColumnHeader == null || e.RowIndex != -1 || e.ColumnIndex < 0) return;
            GridColumn oColumn = Dgv.Columns[e.ColumnIndex].Tag as GridColumn;
            GridColumnInfoArgs oInfo = new GridColumnInfoArgs(e, oColumn);
            ColumnHeaderCustomDrawEventArgs oArgs = new ColumnHeaderCustomDrawEventArgs(e.Graphics, e.CellBounds, oColumn, oInfo, new AppearanceObject());
            CustomDrawColumnHeader(this, oArgs);
            e.Handled = oArgs.Handled;
        }
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public GroupDrawMode GroupDrawMode { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowChildrenInGroupPanel { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowVertLines { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowFooter { get; set; }
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoExpandAllGroups { get; set; }
        public bool AutoSelectAllInEditor { get; set; } = true;
        public EditorShowMode EditorShowMode { get; set; }
        public bool KeepGroupExpandedOnSorting { get; set; } = true;
        public bool CopyToClipboardWithColumnHeaders { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowRowSizing { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowGroupSummaryEditorItem { get; set; }
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool ShowDetailTabs { get; set; } = true;
        public bool EnableDetailToolTip { get; set; }
    }

    public class GridOptionsFilter : ColumnViewOptionsFilter
    {
        public bool ShowAllTableValuesInFilterPopup { get; set; }
    }

    public class GridOptionsNavigation
    {
        public bool AutoFocusNewRow { get; set; }
    }

    public class GridOptionsLayout
    {
        public bool AddNewColumns { get; set; } = true;
    }

    public class GridOptionsPrint
    {
        public bool AutoWidth { get; set; } = true;
    }

    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Appearance = appearance;
        }
        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(Graphics graphics, Rectangle bounds, GridColumn column, GridColumnInfoArgs info, AppearanceObject appearance)
        {
            Graphics = graphics;
            Bounds = bounds;
            Column = column;
            Info = info;
            Appearance = appearance;
            Painter = new GridColumnHeaderPainter();
        }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public GridColumn Column { get; private set; }
        public GridColumnInfoArgs Info { get; private set; }
        public GridColumnHeaderPainter Painter { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, RowCell, RowIndicator, Column, ColumnButton, EmptyRow, GroupPanel, RowDetail, Row }

    public class GridHitInfo
    {
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public GridHitTest HitTest { get; internal set; }
        public Point HitPoint { get; internal set; }
        public bool InRow { get { return RowHandle != GridControl.InvalidRowHandle && (HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator); } }
        public bool InColumn { get { return HitTest == GridHitTest.Column; } }
    }

    public class GridGroupRowInfo
    {
        public GridColumn Column { get; set; }
        public object EditValue { get; set; }
        public string GroupText { get; set; }
        public int RowHandle { get; set; }
    }
}

namespace DevExpress.XtraGrid.Drawing
{
    public class GridColumnInfoArgs
    {
        private readonly DataGridViewCellPaintingEventArgs oPaint;

        internal GridColumnInfoArgs(DataGridViewCellPaintingEventArgs paint, GridColumn column)
        {
            oPaint = paint;
            Column = column;
            InnerElements = new List<object> { "Caption", "SortGlyph" };
        }
        public GridColumn Column { get; private set; }
        public List<object> InnerElements { get; private set; }
        internal DataGridViewCellPaintingEventArgs Paint { get { return oPaint; } }
    }

    public class GridColumnHeaderPainter
    {
        public void DrawObject(GridColumnInfoArgs info)
        {
            DataGridViewPaintParts eParts = DataGridViewPaintParts.Background | DataGridViewPaintParts.Border;
            if (info.InnerElements.Count > 0) eParts = DataGridViewPaintParts.All;
            info.Paint.Paint(info.Paint.ClipBounds, eParts);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Customization
{
    public class CustomizationForm : Form
    {
        private readonly GridView oView;
        private readonly CheckedListBox oList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly List<GridColumn> aColumns = new List<GridColumn>();

        public CustomizationForm(GridView view)
        {
            oView = view;
            Text = "Customization";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(260, 360);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Controls.Add(oList);
            oList.ItemCheck += (s, e) => { aColumns[e.Index].Visible = e.NewValue == CheckState.Checked; };
            RefreshItems();
        }

        public void RefreshItems()
        {
            oList.Items.Clear();
            aColumns.Clear();
            foreach (GridColumn oColumn in oView.Columns) { aColumns.Add(oColumn); oList.Items.Add(oColumn.ToString(), oColumn.Visible); }
        }
    }
}
