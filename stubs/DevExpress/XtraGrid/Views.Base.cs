// Stands in for the vendor's control library (DevExpress.XtraGrid.Views.Base): views that hold the rows of their data source in view order.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Auto, Always, Never }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class BaseView : Component, ISupportInitialize
    {
        protected GridControl oGrid;
        protected int iLock;

        public string Name { get; set; }
        public object Tag { get; set; }

        public GridControl GridControl
        {
            get { return oGrid; }
            set { SetGridControl(value); }
        }

        internal virtual void SetGridControl(GridControl oControl)
        {
            oGrid = oControl;
            if (oControl != null && !oControl.ViewCollection.Contains(this)) oControl.ViewCollection.Add(this);
        }

        public BaseView ParentView { get; internal set; }
        /// <summary>
        /// On this base class the property is always null in this stub. Only ColumnView overrides
        /// it here to return its DataView. The library's views report the data source they are
        /// bound to.
        /// </summary>
        public virtual object DataSource { get { return null; } }
        public virtual BaseEdit ActiveEditor { get { return null; } }
        public void Focus() { if (oGrid != null) oGrid.Focus(); }
        public virtual int DataRowCount { get { return 0; } }
        public virtual int RowCount { get { return 0; } }
        public virtual void PostEditor() { }
        public virtual void RefreshData() { }

        public void BeginInit() { iLock++; }
        public void EndInit() { if (iLock > 0) iLock--; if (iLock == 0) DataChanged(); }
        public void BeginUpdate() { iLock++; }
        public void EndUpdate() { EndInit(); }
        public void BeginSort() { BeginUpdate(); }
        public void EndSort() { EndUpdate(); }
        public void BeginDataUpdate() { BeginUpdate(); }
        public void EndDataUpdate() { EndUpdate(); }
        internal virtual void LayoutChanged() { }
        internal virtual void DataChanged() { LayoutChanged(); }

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event EventHandler LostFocus;

        internal void RaiseClick(EventArgs e) { Click?.Invoke(this, e); }
        internal void RaiseDoubleClick(EventArgs e) { DoubleClick?.Invoke(this, e); }
        internal void RaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
        internal void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }
        internal void RaiseMouseMove(MouseEventArgs e) { MouseMove?.Invoke(this, e); }
        internal void RaiseKeyDown(KeyEventArgs e) { KeyDown?.Invoke(this, e); }
        internal void RaiseKeyUp(KeyEventArgs e) { KeyUp?.Invoke(this, e); }
        internal void RaiseLostFocus(EventArgs e) { LostFocus?.Invoke(this, e); }
    }

    public class ColumnView : BaseView
    {
        private readonly GridColumnCollection oColumns;
        private readonly GridColumnSortInfoCollection oSortInfo;
        private readonly List<GridColumn> oSortedColumns = new List<GridColumn>();
        private readonly HashSet<DataRow> oSelected = new HashSet<DataRow>();
        private readonly Dictionary<GridColumn, string> oAutoFilter = new Dictionary<GridColumn, string>();
        private DataView oSource;
        private DataView oRows;
        private UiThreadRows oBound;
        private int iFocused = GridControl.InvalidRowHandle;
        private GridColumn oFocusedColumn;
        private bool bSync;
        private string sFilter = "";
        private bool bFilterEnabled = true;
        private BaseEdit oActiveEditor;
        private GridColumn oEditColumn;
        private int iEditRow = GridControl.InvalidRowHandle;
        private bool bRowModified;

        public ColumnView()
        {
            oColumns = new GridColumnCollection(this);
            oSortInfo = new GridColumnSortInfoCollection(this);
            OptionsFilter = CreateOptionsFilter();
        }

        public GridColumnCollection Columns { get { return oColumns; } }
        public GridColumnSortInfoCollection SortInfo { get { return oSortInfo; } }
        public ColumnViewOptionsFilter OptionsFilter { get; private set; }
        internal virtual ColumnViewOptionsFilter CreateOptionsFilter() { return new ColumnViewOptionsFilter(); }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public override object DataSource { get { return oSource; } }
        internal DataView Rows { get { return oRows; } }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CancelEventHandler ShowingEditor;
        public event ValidateRowEventHandler ValidateRow;

        // ---- data ----

        internal void SetSource(DataView oView)
        {
            if (oSource != null) oSource.ListChanged -= Source_ListChanged;
            oSource = oView;
            if (oSource != null)
            {
                oSource.ListChanged += Source_ListChanged;
                if (oColumns.Count == 0 && AutoPopulate) PopulateColumns();
            }
            oSelected.Clear();
            iFocused = GridControl.InvalidRowHandle;
            SourceChanged();
            Rebuild();
            if (IsMultiSelect) RaiseSelectionChanged(CollectionChangeAction.Refresh, -1);
        }

        internal virtual bool AutoPopulate { get { return true; } }
        internal virtual void SourceChanged() { }

        private void PopulateColumns()
        {
            if (oSource == null) return;
            iLock++;
            foreach (DataColumn oCol in oSource.Table.Columns)
            {
                GridColumn oColumn = oColumns.AddField(oCol.ColumnName);
                oColumn.Caption = oCol.Caption;
                oColumn.VisibleIndex = oColumns.Count - 1;
            }
            iLock--;
        }

        private void Source_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.Reset) return;
            // a change made by a background worker is shown on the grid's own thread
            if (oGrid != null && oGrid.IsHandleCreated && oGrid.InvokeRequired) { oGrid.BeginInvoke((Action)Rebuild); return; }
            Rebuild();
        }

        internal void Rebuild()
        {
            HideEditor();
            int iOldFocus = iFocused;
            DataRow oOldRow = GetDataRow(iFocused);
            oRows = null;
            if (oSource != null)
            {
                string sRowFilter = BuildFilter();
                try { oRows = new DataView(oSource.Table, sRowFilter, BuildSort(), oSource.RowStateFilter); }
                catch (Exception) { oRows = new DataView(oSource.Table, oSource.RowFilter, oSource.Sort, oSource.RowStateFilter); }
            }
            HashSet<DataRow> oShown = new HashSet<DataRow>();
            for (int i = 0; i < RowCount; i++) oShown.Add(oRows[i].Row);
            oSelected.RemoveWhere(r => !oShown.Contains(r));
            int iNew = oOldRow == null ? -1 : IndexOfRow(oOldRow);
            if (iNew < 0) iNew = RowCount > 0 ? 0 : GridControl.InvalidRowHandle;
            iFocused = iNew;
            if (IsMultiSelect && oSelected.Count == 0 && IsDataRow(iFocused)) oSelected.Add(GetDataRow(iFocused));
            ShowInGrid();
            if (iOldFocus != iFocused) RaiseFocusedRowChanged(iOldFocus, iFocused);
            else if (IsMainShown) oGrid.ShowDetail();
        }

        private string BuildFilter()
        {
            List<string> aParts = new List<string>();
            if (!string.IsNullOrEmpty(oSource.RowFilter)) aParts.Add("(" + oSource.RowFilter + ")");
            if (bFilterEnabled && sFilter.Length > 0) aParts.Add("(" + ToRowFilter(sFilter) + ")");
            foreach (KeyValuePair<GridColumn, string> oPair in oAutoFilter)
            {
                if (string.IsNullOrEmpty(oPair.Value) || !oSource.Table.Columns.Contains(oPair.Key.FieldName)) continue;
                string sValue = oPair.Value.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
                string sField = "Convert([" + oPair.Key.FieldName + "], 'System.String')";
                AutoFilterCondition eCondition = oPair.Key.OptionsFilter.AutoFilterCondition;
                if (eCondition == AutoFilterCondition.Equals) aParts.Add(sField + " = '" + oPair.Value.Replace("'", "''") + "'");
                else aParts.Add(sField + " LIKE '" + (eCondition == AutoFilterCondition.Contains ? "*" : "") + sValue + "*'");
            }
            return string.Join(" AND ", aParts);
        }

        /// <summary>
        /// This stub rewrites only part of the library's criteria language into DataView RowFilter
        /// syntax. It handles Contains, StartsWith and EndsWith on a bracketed field with a
        /// single-quoted literal, "Is Null" after a bracketed field, and the == and != operators.
        /// Any other criteria text reaches the DataView unchanged. If the DataView rejects the
        /// combined filter, Rebuild falls back to the source's own RowFilter and Sort, so the
        /// active filter and the auto filter row stop applying. The library parses its full
        /// criteria language.
        /// </summary>
        internal static string ToRowFilter(string sCriteria)
        {
            string s = Regex.Replace(sCriteria, @"Contains\(\s*(\[[^\]]+\])\s*,\s*'([^']*)'\s*\)", "$1 LIKE '*$2*'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"StartsWith\(\s*(\[[^\]]+\])\s*,\s*'([^']*)'\s*\)", "$1 LIKE '$2*'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"EndsWith\(\s*(\[[^\]]+\])\s*,\s*'([^']*)'\s*\)", "$1 LIKE '*$2'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"(\[[^\]]+\])\s+Is\s+Null", "$1 IS NULL", RegexOptions.IgnoreCase);
            return s.Replace("==", "=").Replace("!=", "<>");
        }

        private string BuildSort()
        {
            List<string> aParts = new List<string>();
            // Grouped columns, in GroupIndex order, only come first among the sort keys here. The
            // stub builds no group rows, so every row handle is a data row and RowCount equals
            // DataRowCount. In the library, grouping adds group rows with their own negative
            // handles.
            List<GridColumn> aKeys = oColumns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList();
            foreach (GridColumn oColumn in oSortedColumns) if (!aKeys.Contains(oColumn)) aKeys.Add(oColumn);
            foreach (GridColumn oColumn in aKeys)
            {
                if (!oSource.Table.Columns.Contains(oColumn.FieldName)) continue;
                aParts.Add("[" + oColumn.FieldName + "]" + (oColumn.SortOrder == ColumnSortOrder.Descending ? " DESC" : " ASC"));
            }
            return aParts.Count > 0 ? string.Join(", ", aParts) : oSource.Sort;
        }

        internal void SetSortColumn(GridColumn oColumn, bool bSorted)
        {
            oSortedColumns.Remove(oColumn);
            if (bSorted) oSortedColumns.Add(oColumn);
            oSortInfo.Sync(oSortedColumns);
            SortChanged();
        }

        internal void ClearSorting()
        {
            foreach (GridColumn oColumn in oSortedColumns.ToArray()) oColumn.SortOrder = ColumnSortOrder.None;
        }

        internal void SortChanged()
        {
            if (iLock == 0 && oSource != null) Rebuild();
        }

        internal int IndexOfRow(DataRow oRow)
        {
            if (oRows == null) return -1;
            for (int i = 0; i < oRows.Count; i++) if (oRows[i].Row == oRow) return i;
            return -1;
        }

        public override int RowCount { get { return oRows == null ? 0 : oRows.Count; } }
        public override int DataRowCount { get { return RowCount; } }

        public bool IsDataRow(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }

        public DataRow GetDataRow(int rowHandle)
        {
            return IsDataRow(rowHandle) ? oRows[rowHandle].Row : null;
        }

        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }

        public int GetRowHandle(int dataSourceIndex)
        {
            if (oSource == null || dataSourceIndex < 0 || dataSourceIndex >= oSource.Count) return GridControl.InvalidRowHandle;
            int i = IndexOfRow(oSource[dataSourceIndex].Row);
            return i < 0 ? GridControl.InvalidRowHandle : i;
        }

        private string FieldOf(GridColumn oColumn) { return oColumn == null ? null : oColumn.FieldName; }

        public object GetRowCellValue(int rowHandle, GridColumn column) { return GetRowCellValue(rowHandle, FieldOf(column)); }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            if (!IsDataRow(rowHandle) || fieldName == null || !oRows.Table.Columns.Contains(fieldName)) return null;
            return oRows[rowHandle][fieldName];
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return FormatValue(column, GetRowCellValue(rowHandle, column));
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName)
        {
            return GetRowCellDisplayText(rowHandle, oColumns[fieldName] ?? new GridColumn { FieldName = fieldName });
        }

        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(FocusedRowHandle, column); }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }
        public string GetFocusedRowCellDisplayText(GridColumn column) { return GetRowCellDisplayText(FocusedRowHandle, column); }
        public string GetFocusedRowCellDisplayText(string fieldName) { return GetRowCellDisplayText(FocusedRowHandle, fieldName); }

        public object FocusedValue
        {
            get { return oFocusedColumn == null ? null : GetRowCellValue(FocusedRowHandle, oFocusedColumn); }
        }

        internal static string FormatValue(GridColumn oColumn, object oValue)
        {
            if (oValue == null || oValue == DBNull.Value) return "";
            string sFormat = oColumn == null ? "" : oColumn.DisplayFormat.FormatString;
            if (string.IsNullOrEmpty(sFormat) && oColumn != null && oColumn.ColumnEdit != null && !(oColumn.ColumnEdit is RepositoryItemCheckEdit)) return oColumn.ColumnEdit.GetDisplayText(oValue);
            if (string.IsNullOrEmpty(sFormat)) return Convert.ToString(oValue);
            try { return sFormat.Contains("{0") ? string.Format(sFormat, oValue) : string.Format("{0:" + sFormat + "}", oValue); }
            catch (FormatException) { return Convert.ToString(oValue); }
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (rowHandle == GridControl.AutoFilterRowHandle)
            {
                if (column == null) return;
                oAutoFilter[column] = value == null ? "" : Convert.ToString(value);
                Rebuild();
                return;
            }
            if (!IsDataRow(rowHandle) || column == null || !oRows.Table.Columns.Contains(column.FieldName)) return;
            DataRowView oRowView = oRows[rowHandle];
            oRowView[column.FieldName] = value ?? DBNull.Value;
            oRowView.EndEdit();
            RefreshGrid();
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }
        public void SetFocusedRowCellValue(string fieldName, object value) { SetRowCellValue(FocusedRowHandle, fieldName, value); }

        public void RefreshEditor(bool show)
        {
            if (oActiveEditor == null || !show) return;
            object oValue = GetRowCellValue(iEditRow, oEditColumn);
            oActiveEditor.EditValue = oValue == DBNull.Value ? null : oValue;
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            SetRowCellValue(rowHandle, oColumns[fieldName] ?? new GridColumn { FieldName = fieldName }, value);
        }

        public void DeleteRow(int rowHandle)
        {
            if (!IsDataRow(rowHandle)) return;
            DataRow oRow = GetDataRow(rowHandle);
            oSelected.Remove(oRow);
            oRow.Delete();
            AfterDelete();
        }

        public void DeleteSelectedRows()
        {
            List<DataRow> aRows = GetSelectedRows().Select(h => GetDataRow(h)).ToList();
            foreach (DataRow oRow in aRows) { oSelected.Remove(oRow); oRow.Delete(); }
            AfterDelete();
        }

        private void AfterDelete()
        {
            int iOld = iFocused;
            if (iFocused >= RowCount) iFocused = RowCount > 0 ? RowCount - 1 : GridControl.InvalidRowHandle;
            if (IsMultiSelect && oSelected.Count == 0 && IsDataRow(iFocused)) oSelected.Add(GetDataRow(iFocused));
            PushState();
            if (iOld != iFocused) RaiseFocusedRowChanged(iOld, iFocused);
        }

        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            for (int i = Math.Max(0, startRowHandle); i < RowCount; i++)
                if (GetRowCellDisplayText(i, column) == text) return i;
            return GridControl.InvalidRowHandle;
        }

        public override void RefreshData()
        {
            if (oSource == null) return;
            Rebuild();
            if (IsMultiSelect) RaiseSelectionChanged(CollectionChangeAction.Refresh, -1);
        }

        // ---- filter ----

        public string ActiveFilterString
        {
            get { return sFilter; }
            set { sFilter = value ?? ""; if (oSource != null) Rebuild(); }
        }

        public bool ActiveFilterEnabled
        {
            get { return bFilterEnabled; }
            set { bFilterEnabled = value; if (oSource != null) Rebuild(); }
        }

        public string FilterPanelText
        {
            get
            {
                List<string> aParts = new List<string>();
                if (sFilter.Length > 0) aParts.Add(sFilter);
                foreach (KeyValuePair<GridColumn, string> oPair in oAutoFilter)
                    if (!string.IsNullOrEmpty(oPair.Value)) aParts.Add("StartsWith([" + oPair.Key.FieldName + "], '" + oPair.Value + "')");
                return string.Join(" And ", aParts);
            }
        }

        // ---- focus and selection ----

        internal virtual bool IsMultiSelect { get { return false; } }
        internal virtual bool IsCellSelect { get { return false; } }

        public int FocusedRowHandle
        {
            get { return IsDataRow(iFocused) ? iFocused : GridControl.InvalidRowHandle; }
            set
            {
                if (!IsDataRow(value)) return;
                int iOld = iFocused;
                iFocused = value;
                if (oFocusedColumn == null) oFocusedColumn = VisibleColumnList().FirstOrDefault();
                if (IsMultiSelect)
                {
                    oSelected.Clear();
                    oSelected.Add(GetDataRow(value));
                }
                PushState();
                if (iOld != value) RaiseFocusedRowChanged(iOld, value);
                if (IsMultiSelect) RaiseSelectionChanged(CollectionChangeAction.Refresh, -1);
            }
        }

        public GridColumn FocusedColumn
        {
            get { return oFocusedColumn ?? VisibleColumnList().FirstOrDefault(); }
            set
            {
                if (value == oFocusedColumn) return;
                GridColumn oOld = oFocusedColumn;
                oFocusedColumn = value;
                PushState();
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(oOld, value));
            }
        }

        public bool IsLastRow { get { return RowCount > 0 && FocusedRowHandle == RowCount - 1; } }

        public void MoveFirst() { FocusedRowHandle = 0; }

        public void MoveBy(int delta)
        {
            if (RowCount == 0) return;
            FocusedRowHandle = Math.Max(0, Math.Min(RowCount - 1, FocusedRowHandle + delta));
        }

        public int[] GetSelectedRows()
        {
            if (!IsMultiSelect) return IsDataRow(iFocused) ? new int[] { iFocused } : new int[0];
            List<int> aHandles = new List<int>();
            for (int i = 0; i < RowCount; i++) if (oSelected.Contains(oRows[i].Row)) aHandles.Add(i);
            return aHandles.ToArray();
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public bool IsRowSelected(int rowHandle)
        {
            if (!IsMultiSelect) return IsDataRow(rowHandle) && rowHandle == iFocused;
            return IsDataRow(rowHandle) && oSelected.Contains(oRows[rowHandle].Row);
        }

        public void SelectRow(int rowHandle)
        {
            if (!IsMultiSelect || !IsDataRow(rowHandle) || !oSelected.Add(GetDataRow(rowHandle))) return;
            PushState();
            RaiseSelectionChanged(CollectionChangeAction.Add, rowHandle);
        }

        // Selects one cell where the view selects cells, else its row.
        public void SelectCell(int rowHandle, GridColumn column)
        {
            if (!IsCellSelect || !IsShown || !IsDataRow(rowHandle)) { SelectRow(rowHandle); return; }
            foreach (DataGridViewColumn oCol in Dgv.Columns)
                if (oCol.Tag == column && rowHandle < Dgv.Rows.Count) Dgv[oCol.Index, rowHandle].Selected = true;
        }

        public void UnselectRow(int rowHandle)
        {
            if (!IsMultiSelect || !IsDataRow(rowHandle) || !oSelected.Remove(GetDataRow(rowHandle))) return;
            PushState();
            RaiseSelectionChanged(CollectionChangeAction.Remove, rowHandle);
        }

        public void SelectAll()
        {
            if (!IsMultiSelect) return;
            for (int i = 0; i < RowCount; i++) oSelected.Add(GetDataRow(i));
            PushState();
            RaiseSelectionChanged(CollectionChangeAction.Refresh, -1);
        }

        public void ClearSelection()
        {
            if (oSelected.Count == 0) return;
            oSelected.Clear();
            PushState();
            RaiseSelectionChanged(CollectionChangeAction.Refresh, -1);
        }

        public GridCell[] GetSelectedCells()
        {
            List<GridCell> aCells = new List<GridCell>();
            if (IsCellSelect && IsShown)
            {
                foreach (DataGridViewCell oCell in Dgv.SelectedCells)
                    aCells.Add(new GridCell(oCell.RowIndex, Dgv.Columns[oCell.ColumnIndex].Tag as GridColumn));
                return aCells.OrderBy(c => c.RowHandle).ThenBy(c => c.Column == null ? 0 : c.Column.VisibleIndex).ToArray();
            }
            foreach (int h in GetSelectedRows())
            {
                if (IsCellSelect) { aCells.Add(new GridCell(h, oFocusedColumn)); continue; }
                foreach (GridColumn oColumn in VisibleColumnList()) aCells.Add(new GridCell(h, oColumn));
            }
            return aCells.ToArray();
        }

        private void RaiseFocusedRowChanged(int iOld, int iNew)
        {
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(iOld, iNew));
            if (IsMainShown) oGrid.ShowDetail();
        }

        private void RaiseSelectionChanged(CollectionChangeAction eAction, int iRow)
        {
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(eAction, iRow));
        }

        // ---- editing ----

        public override BaseEdit ActiveEditor { get { return oActiveEditor; } }

        // Opens the column's repository editor over the focused cell, as the grid does on a click in an editable cell.
        internal void ShowEditor()
        {
            CloseEditor();
            int iRow = FocusedRowHandle;
            GridColumn oColumn = oFocusedColumn ?? VisibleColumnList().FirstOrDefault();
            if (!IsShown || !IsDataRow(iRow) || oColumn == null || !IsColumnEditable(oColumn) || IsCheckColumn(oColumn)) return;
            DataGridViewColumn oCol = DgvColumnOf(oColumn);
            if (oCol == null || iRow >= Dgv.Rows.Count) return;
            CancelEventArgs oArgs = new CancelEventArgs();
            ShowingEditor?.Invoke(this, oArgs);
            if (oArgs.Cancel) return;
            Rectangle oBounds = Dgv.GetCellDisplayRectangle(oCol.Index, iRow, false);
            if (oBounds.IsEmpty) return;
            RepositoryItem oItem = oColumn.ColumnEdit ?? new RepositoryItemTextEdit();
            BaseEdit oEdit = oItem.CreateEditor();
            oEdit.Bounds = oBounds;
            object oValue = GetRowCellValue(iRow, oColumn);
            oEdit.EditValue = oValue == DBNull.Value ? null : oValue;
            oEdit.EditValueChanged += (s, e) =>
            {
                if (oActiveEditor == s) CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(iEditRow, oEditColumn, oActiveEditor.EditValue));
            };
            oEdit.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { CloseEditor(); Dgv.Focus(); e.Handled = true; }
                else if (e.KeyCode == Keys.Escape) { HideEditor(); Dgv.Focus(); e.Handled = true; }
            };
            oEdit.Leave += (s, e) => { if (oActiveEditor == s) CloseEditor(); };
            iEditRow = iRow;
            oEditColumn = oColumn;
            oActiveEditor = oEdit;
            Dgv.Controls.Add(oEdit);
            oEdit.BringToFront();
            oEdit.Focus();
        }

        public override void PostEditor()
        {
            if (oActiveEditor == null || !IsDataRow(iEditRow)) return;
            if (!oActiveEditor.DoValidate()) return;
            object oValue = oActiveEditor.EditValue ?? DBNull.Value;
            if (oActiveEditor.Properties.ReadOnly || object.Equals(oValue, GetRowCellValue(iEditRow, oEditColumn))) return;
            bRowModified = true;
            SetRowCellValue(iEditRow, oEditColumn, oValue);
        }

        internal void CloseEditor()
        {
            PostEditor();
            HideEditor();
        }

        internal void HideEditor()
        {
            if (oActiveEditor == null) return;
            BaseEdit oEdit = oActiveEditor;
            oActiveEditor = null;
            oEditColumn = null;
            iEditRow = GridControl.InvalidRowHandle;
            if (oEdit.Parent != null) oEdit.Parent.Controls.Remove(oEdit);
            oEdit.Dispose();
        }

        private bool IsCheckColumn(GridColumn oColumn)
        {
            if (oColumn.ColumnEdit is RepositoryItemCheckEdit) return true;
            return oRows != null && oRows.Table.Columns.Contains(oColumn.FieldName) && oRows.Table.Columns[oColumn.FieldName].DataType == typeof(bool);
        }

        private DataGridViewColumn DgvColumnOf(GridColumn oColumn)
        {
            if (!IsShown) return null;
            foreach (DataGridViewColumn oCol in Dgv.Columns) if (oCol.Tag == oColumn) return oCol;
            return null;
        }

        private void EndRowEdit(int iRow)
        {
            if (IsDataRow(iRow) && oRows[iRow].IsEdit) oRows[iRow].EndEdit();
        }

        // ---- layout ----

        internal int NextVisibleIndex()
        {
            int iMax = -1;
            foreach (GridColumn oColumn in oColumns) if (oColumn.VisibleIndex > iMax) iMax = oColumn.VisibleIndex;
            return iMax + 1;
        }

        internal List<GridColumn> VisibleColumnList()
        {
            List<GridColumn> aColumns = oColumns.Cast<GridColumn>().Where(c => c.Visible).ToList();
            return aColumns.OrderBy(c => c.VisibleIndex).ThenBy(c => aColumns.IndexOf(c)).ToList();
        }

        public GridColumnReadOnlyCollection VisibleColumns { get { return new GridColumnReadOnlyCollection(VisibleColumnList()); } }

        public GridColumnReadOnlyCollection GroupedColumns
        {
            get { return new GridColumnReadOnlyCollection(oColumns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex)); }
        }

        private int iDesignGroupCount;

        public int GroupCount
        {
            get { return oColumns.Cast<GridColumn>().Count(c => c.GroupIndex >= 0); }
            set
            {
                iDesignGroupCount = value;
                foreach (GridColumn oColumn in oColumns) if (oColumn.GroupIndex >= value) oColumn.GroupIndex = -1;
            }
        }

        internal int DesignGroupCount { get { return iDesignGroupCount; } }

        internal override void LayoutChanged()
        {
            if (iLock == 0) ShowInGrid();
        }

        internal override void DataChanged()
        {
            if (oSource != null) Rebuild(); else ShowInGrid();
        }

        internal void BestFitColumn(GridColumn oColumn)
        {
            if (!IsShown) return;
            foreach (DataGridViewColumn oCol in Dgv.Columns)
                if (oCol.Tag == oColumn) oCol.Width = oCol.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
        }

        public void MakeRowVisible(int rowHandle, bool invalidate)
        {
            if (!IsShown || !IsDataRow(rowHandle) || rowHandle >= Dgv.Rows.Count) return;
            try { Dgv.FirstDisplayedScrollingRowIndex = rowHandle; } catch (InvalidOperationException) { }
        }

        // ---- the grid on screen ----

        private DataGridView oShownIn;
        internal DataGridView Dgv { get { return oShownIn; } }
        private bool IsShown { get { return oShownIn != null && oGrid != null; } }
        private bool IsMainShown { get { return IsShown && oShownIn == oGrid.oDgv; } }

        internal void Attach(DataGridView oDgv)
        {
            if (oShownIn == oDgv) return;
            HideEditor();
            oShownIn = oDgv;
            ShowInGrid();
        }

        private bool IsDgvBound
        {
            get { return IsShown && oRows != null && oBound != null && Dgv.DataSource == oBound && oBound.DataSource == oRows && Dgv.Rows.Count == oRows.Count; }
        }

        internal virtual void ConfigureGrid(DataGridView oDgv) { }
        internal virtual bool ShowsAutoFilterRow { get { return false; } }

        // The auto filter row: a box over each shown column; what is typed there filters the rows on that column.
        internal void SyncFilterRow()
        {
            if (!IsMainShown) return;
            Panel oRow = oGrid.oFilterRow;
            DataGridView oDgv = Dgv;
            oRow.Visible = ShowsAutoFilterRow;
            if (!oRow.Visible) return;
            List<GridColumn> aColumns = oDgv.Columns.Cast<DataGridViewColumn>().Select(c => (GridColumn)c.Tag).ToList();
            if (!oRow.Controls.Cast<Control>().Select(c => (GridColumn)c.Tag).SequenceEqual(aColumns))
            {
                oRow.Controls.Clear();
                foreach (GridColumn oColumn in aColumns)
                {
                    string sValue;
                    TextBox oBox = new TextBox { Tag = oColumn, BorderStyle = BorderStyle.FixedSingle };
                    oBox.Text = oAutoFilter.TryGetValue(oColumn, out sValue) ? sValue : "";
                    oBox.Enabled = oColumn.OptionsFilter.AllowAutoFilter && oColumn.OptionsFilter.AllowFilter;
                    oBox.TextChanged += (s, e) => SetRowCellValue(GridControl.AutoFilterRowHandle, (GridColumn)((Control)s).Tag, ((Control)s).Text);
                    oRow.Controls.Add(oBox);
                }
            }
            foreach (TextBox oBox in oRow.Controls)
            {
                Rectangle oRect = oDgv.GetColumnDisplayRectangle(aColumns.IndexOf((GridColumn)oBox.Tag), false);
                oBox.Bounds = new Rectangle(oRect.X, 0, oRect.Width, oRow.Height);
                oBox.Visible = oRect.Width > 0;
            }
        }
        internal virtual bool IsColumnAutoWidth { get { return false; } }

        // Spreads the grid's width over the shown columns in proportion to their widths, as the column auto width option does.
        internal void FitColumns()
        {
            if (!IsShown || !IsColumnAutoWidth || Dgv.Columns.Count == 0) return;
            DataGridView oDgv = Dgv;
            int iSpace = oDgv.ClientSize.Width - (oDgv.RowHeadersVisible ? oDgv.RowHeadersWidth : 0) - 3;
            if (oDgv.Controls.OfType<VScrollBar>().Any(v => v.Visible)) iSpace -= SystemInformation.VerticalScrollBarWidth;
            int iTotal = 0;
            foreach (DataGridViewColumn oCol in oDgv.Columns) iTotal += Math.Max(((GridColumn)oCol.Tag).Width, 20);
            if (iSpace <= oDgv.Columns.Count * 20 || iTotal == 0) return;
            int iUsed = 0;
            for (int i = 0; i < oDgv.Columns.Count; i++)
            {
                int iWidth = i == oDgv.Columns.Count - 1 ? iSpace - iUsed : iSpace * Math.Max(((GridColumn)oDgv.Columns[i].Tag).Width, 20) / iTotal;
                oDgv.Columns[i].Width = Math.Max(iWidth, 20);
                iUsed += oDgv.Columns[i].Width;
            }
        }

        private void SyncSelectionMode(DataGridView oDgv)
        {
            DataGridViewSelectionMode eMode = IsCellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            if (oDgv.SelectionMode != eMode) oDgv.SelectionMode = eMode;
            if (oDgv.MultiSelect != IsMultiSelect) oDgv.MultiSelect = IsMultiSelect;
        }

        private void ShowInGrid()
        {
            if (!IsShown || oGrid.IsInitializing) return;
            // the grid still uses its cell indexes after its current-cell event: a rebuild asked for in a handler waits for it
            if (bInCellChange && Dgv.IsHandleCreated)
            {
                if (!bShowPosted) { bShowPosted = true; Dgv.BeginInvoke((Action)(() => { bShowPosted = false; ShowInGrid(); })); }
                return;
            }
            DataGridView oDgv = Dgv;
            bSync = true;
            try
            {
                ConfigureGrid(oDgv);
                oDgv.DataSource = null;
                oDgv.Columns.Clear();
                DataTable oTable = oRows == null ? null : oRows.Table;
                foreach (GridColumn oColumn in VisibleColumnList())
                {
                    DataColumn oDataCol = oTable != null && oTable.Columns.Contains(oColumn.FieldName) ? oTable.Columns[oColumn.FieldName] : null;
                    DataGridViewColumn oCol;
                    RepositoryItemCheckEdit oCheck = oColumn.ColumnEdit as RepositoryItemCheckEdit;
                    if (oCheck != null || (oDataCol != null && oDataCol.DataType == typeof(bool)))
                    {
                        oCol = new DataGridViewCheckBoxColumn();
                    }
                    else oCol = new DataGridViewTextBoxColumn();
                    oCol.DataPropertyName = oColumn.FieldName;
                    oCol.HeaderText = oColumn.OptionsColumn.ShowCaption ? oColumn.ToString() : "";
                    oCol.Name = string.IsNullOrEmpty(oColumn.Name) ? oColumn.FieldName : oColumn.Name;
                    oCol.Width = Math.Max(oColumn.Width, 20);
                    oCol.Tag = oColumn;
                    oCol.ReadOnly = true;
                    oCol.SortMode = DataGridViewColumnSortMode.Programmatic;
                    oCol.DefaultCellStyle.Alignment = ToAlignment(oColumn.AppearanceCell.TextOptions.HAlignment);
                    oDgv.Columns.Add(oCol);
                }
                oDgv.DataSource = oBound = new UiThreadRows(oRows, oDgv);
                foreach (DataGridViewColumn oCol in oDgv.Columns)
                {
                    ColumnSortOrder eOrder = ((GridColumn)oCol.Tag).SortOrder;
                    oCol.HeaderCell.SortGlyphDirection = eOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : eOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
                }
                FitColumns();
            }
            finally { bSync = false; }
            SyncFilterRow();
            PushState();
        }

        internal virtual bool IsViewEditable { get { return true; } }

        private bool IsColumnEditable(GridColumn oColumn)
        {
            return IsViewEditable && oColumn.OptionsColumn.AllowEdit && !oColumn.OptionsColumn.ReadOnly;
        }

        private static DataGridViewContentAlignment ToAlignment(DevExpress.Utils.HorzAlignment eAlign)
        {
            if (eAlign == DevExpress.Utils.HorzAlignment.Center) return DataGridViewContentAlignment.MiddleCenter;
            if (eAlign == DevExpress.Utils.HorzAlignment.Far) return DataGridViewContentAlignment.MiddleRight;
            return DataGridViewContentAlignment.MiddleLeft;
        }

        private void RefreshGrid()
        {
            if (IsShown) Dgv.Invalidate();
        }

        internal void PushState()
        {
            if (!IsDgvBound) return;
            DataGridView oDgv = Dgv;
            bool bOld = bSync;
            bSync = true;
            try
            {
                SyncSelectionMode(oDgv);
                if (IsMainShown && oGrid.oFilterRow.Visible != ShowsAutoFilterRow) SyncFilterRow();
                if (IsDataRow(iFocused) && oDgv.Columns.Count > 0)
                {
                    int iCol = 0;
                    foreach (DataGridViewColumn oCol in oDgv.Columns) if (oCol.Tag == oFocusedColumn && oFocusedColumn != null) iCol = oCol.Index;
                    if (oDgv.CurrentCell == null || oDgv.CurrentCell.RowIndex != iFocused || oDgv.CurrentCell.ColumnIndex != iCol)
                        oDgv.CurrentCell = oDgv.Rows[iFocused].Cells[iCol];
                }
                if (!IsCellSelect)
                    for (int i = 0; i < oDgv.Rows.Count; i++)
                    {
                        bool bSel = IsRowSelected(i);
                        if (oDgv.Rows[i].Selected != bSel) oDgv.Rows[i].Selected = bSel;
                    }
            }
            catch (InvalidOperationException) { }
            finally { bSync = bOld; }
        }

        private bool bInCellChange, bShowPosted;

        internal void OnDgvCurrentCellChanged()
        {
            if (bSync || !IsDgvBound) return;
            bInCellChange = true;
            try { OnDgvCurrentCellChangedCore(); }
            finally { bInCellChange = false; }
        }

        private void OnDgvCurrentCellChangedCore()
        {
            DataGridViewCell oCell = Dgv.CurrentCell;
            int iNew = oCell == null ? GridControl.InvalidRowHandle : oCell.RowIndex;
            GridColumn oNewColumn = oCell == null ? null : Dgv.Columns[oCell.ColumnIndex].Tag as GridColumn;
            if (oNewColumn != null && oNewColumn != oFocusedColumn)
            {
                GridColumn oOld = oFocusedColumn;
                oFocusedColumn = oNewColumn;
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(oOld, oNewColumn));
            }
            if (iNew != iFocused && oCell != null)
            {
                int iOld = iFocused;
                EndRowEdit(iOld);
                CloseEditor();
                iFocused = iNew;
                RaiseFocusedRowChanged(iOld, iNew);
            }
        }

        internal void OnDgvSelectionChanged()
        {
            if (bSync || !IsDgvBound) return;
            oSelected.Clear();
            if (IsCellSelect)
                foreach (DataGridViewCell oCell in Dgv.SelectedCells) oSelected.Add(GetDataRow(oCell.RowIndex));
            else
                foreach (DataGridViewRow oRow in Dgv.SelectedRows) if (IsDataRow(oRow.Index)) oSelected.Add(GetDataRow(oRow.Index));
            RaiseSelectionChanged(CollectionChangeAction.Refresh, -1);
        }

        // A click on a check cell flips the row's value between the editor's checked and unchecked values.
        private void ToggleCheck(int iRow, GridColumn oColumn)
        {
            CloseEditor();
            RepositoryItemCheckEdit oCheck = oColumn.ColumnEdit as RepositoryItemCheckEdit;
            object oCurrent = GetRowCellValue(iRow, oColumn);
            bool bChecked = oCheck != null ? oCheck.GetCheckState(oCurrent) == CheckState.Checked : oCurrent is bool && (bool)oCurrent;
            object oValue = oCheck == null ? !bChecked : oCheck.GetEditValue(!bChecked);
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(iRow, oColumn, oValue));
            bRowModified = true;
            SetRowCellValue(iRow, oColumn, oValue);
            if (oCheck == null) return;
            BaseEdit oEdit = oCheck.CreateEditor();
            oCheck.RaiseEditValueChanged(oEdit, EventArgs.Empty);
            oCheck.RaiseCheckedChanged(oEdit, EventArgs.Empty);
            oCheck.RaiseCheckStateChanged(oEdit, EventArgs.Empty);
            oEdit.Dispose();
        }

        internal virtual bool IsSortAllowed { get { return true; } }

        // A click on a column header sorts by that column alone, flipping the order on a second click.
        internal void OnDgvColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (!IsDgvBound || e.Button != MouseButtons.Left || e.ColumnIndex < 0 || !IsSortAllowed) return;
            GridColumn oColumn = Dgv.Columns[e.ColumnIndex].Tag as GridColumn;
            if (oColumn == null || oColumn.OptionsColumn.AllowSort == DevExpress.Utils.DefaultBoolean.False) return;
            ColumnSortOrder eOrder = oColumn.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            iLock++;
            foreach (GridColumn oOther in oSortedColumns.ToArray()) if (oOther != oColumn && oOther.GroupIndex < 0) oOther.SortOrder = ColumnSortOrder.None;
            oColumn.SortOrder = eOrder;
            iLock--;
            Rebuild();
        }

        private bool bClickOnCurrent;

        internal void OnDgvCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            DataGridViewCell oCell = IsShown ? Dgv.CurrentCell : null;
            bClickOnCurrent = oCell != null && oCell.RowIndex == e.RowIndex && oCell.ColumnIndex == e.ColumnIndex && e.Button == MouseButtons.Left;
        }

        internal void OnDgvCellClick(DataGridViewCellEventArgs e)
        {
            if (bSync || !IsDgvBound || e.RowIndex < 0 || e.ColumnIndex < 0 || Control.ModifierKeys != Keys.None) return;
            GridColumn oColumn = Dgv.Columns[e.ColumnIndex].Tag as GridColumn;
            if (oColumn == null || e.RowIndex != FocusedRowHandle || !IsColumnEditable(oColumn)) return;
            if (IsCheckColumn(oColumn)) ToggleCheck(e.RowIndex, oColumn);
            else if (bClickOnCurrent) ShowEditor();
        }

        internal void OnDgvKeyDown(KeyEventArgs e)
        {
            if (oActiveEditor != null || !IsDataRow(FocusedRowHandle) || oFocusedColumn == null || !IsColumnEditable(oFocusedColumn)) return;
            if (e.KeyCode == Keys.F2 && !IsCheckColumn(oFocusedColumn)) { ShowEditor(); e.Handled = true; }
            else if (e.KeyCode == Keys.Space && IsCheckColumn(oFocusedColumn)) { ToggleCheck(FocusedRowHandle, oFocusedColumn); e.Handled = true; }
        }

        internal void OnDgvRowValidating(DataGridViewCellCancelEventArgs e)
        {
            if (bSync || !IsDgvBound || !bRowModified || ValidateRow == null || !IsDataRow(e.RowIndex)) return;
            ValidateRowEventArgs oArgs = new ValidateRowEventArgs(e.RowIndex, oRows[e.RowIndex]);
            ValidateRow(this, oArgs);
            if (oArgs.Valid) bRowModified = false;
            else e.Cancel = true;
        }

        internal virtual void OnDgvCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            GridColumn oColumn = Dgv.Columns[e.ColumnIndex].Tag as GridColumn;
            if (Dgv.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) return;
            if (oColumn != null && (!string.IsNullOrEmpty(oColumn.DisplayFormat.FormatString) || oColumn.ColumnEdit != null) && e.Value != null && e.Value != DBNull.Value)
            {
                e.Value = FormatValue(oColumn, e.Value);
                e.FormattingApplied = true;
            }
        }

        // Mono's check box cell paints only bool values, so a check editor's own values are painted here.
        internal virtual void OnDgvCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(Dgv.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)) return;
            GridColumn oColumn = Dgv.Columns[e.ColumnIndex].Tag as GridColumn;
            RepositoryItemCheckEdit oCheck = oColumn == null ? null : oColumn.ColumnEdit as RepositoryItemCheckEdit;
            bool bChecked = oCheck != null ? oCheck.GetCheckState(e.Value) == CheckState.Checked : e.Value is bool && (bool)e.Value;
            bool bSelected = (e.State & DataGridViewElementStates.Selected) != 0 || Dgv.Rows[e.RowIndex].Selected;
            using (SolidBrush oBrush = new SolidBrush(bSelected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor)) e.Graphics.FillRectangle(oBrush, e.CellBounds);
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
            Point oAt = new Point(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2);
            CheckBoxRenderer.DrawCheckBox(e.Graphics, oAt, bChecked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
            e.Handled = true;
        }

        // ---- export ----

        // The visible rows as text lines on A4 pages of a plain PDF (Helvetica, 8 pt).
        public void ExportToPdf(string filePath)
        {
            List<GridColumn> aColumns = VisibleColumnList();
            List<string> aLines = new List<string> { string.Join(" | ", aColumns.Select(c => c.ToString())) };
            for (int i = 0; i < RowCount; i++) aLines.Add(string.Join(" | ", aColumns.Select(c => GetRowCellDisplayText(i, c))));
            const int iPerPage = 70;
            int iPages = Math.Max(1, (aLines.Count + iPerPage - 1) / iPerPage);
            List<string> aObjects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            List<string> aKids = new List<string>();
            for (int p = 0; p < iPages; p++)
            {
                StringBuilder oText = new StringBuilder("BT /F1 8 Tf 10 TL 30 810 Td\n");
                foreach (string sLine in aLines.Skip(p * iPerPage).Take(iPerPage))
                    oText.Append("(" + sLine.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*\n");
                oText.Append("ET");
                aObjects.Add("<< /Length " + Encoding.ASCII.GetByteCount(oText.ToString()) + " >>\nstream\n" + oText + "\nendstream");
                aObjects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + aObjects.Count + " 0 R >>");
                aKids.Add(aObjects.Count + " 0 R");
            }
            aObjects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", aKids) + "] /Count " + iPages + " >>";
            StringBuilder oPdf = new StringBuilder("%PDF-1.4\n");
            List<int> aOffsets = new List<int>();
            for (int i = 0; i < aObjects.Count; i++)
            {
                aOffsets.Add(Encoding.ASCII.GetByteCount(oPdf.ToString()));
                oPdf.Append((i + 1) + " 0 obj\n" + aObjects[i] + "\nendobj\n");
            }
            int iXref = Encoding.ASCII.GetByteCount(oPdf.ToString());
            oPdf.Append("xref\n0 " + (aObjects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int iOffset in aOffsets) oPdf.Append(iOffset.ToString("D10") + " 00000 n \n");
            oPdf.Append("trailer\n<< /Size " + (aObjects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + iXref + "\n%%EOF\n");
            File.WriteAllText(filePath, oPdf.ToString(), Encoding.ASCII);
        }

        /// <summary>
        /// This stub writes an XML Spreadsheet 2003 text file, not the binary XLS workbook the
        /// library writes. It has one sheet named Sheet1, a caption row and every visible row.
        /// Every cell is typed as String and holds the cell's display text, so numbers and dates
        /// arrive in the workbook as text.
        /// </summary>
        public void ExportToXls(string filePath)
        {
            List<GridColumn> aColumns = VisibleColumnList();
            StringBuilder oXml = new StringBuilder();
            oXml.AppendLine("<?xml version=\"1.0\"?>");
            oXml.AppendLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">");
            oXml.AppendLine("<Worksheet ss:Name=\"Sheet1\"><Table>");
            oXml.Append("<Row>");
            foreach (GridColumn oColumn in aColumns) oXml.Append("<Cell><Data ss:Type=\"String\">" + SecurityElement.Escape(oColumn.ToString()) + "</Data></Cell>");
            oXml.AppendLine("</Row>");
            for (int i = 0; i < RowCount; i++)
            {
                oXml.Append("<Row>");
                foreach (GridColumn oColumn in aColumns) oXml.Append("<Cell><Data ss:Type=\"String\">" + SecurityElement.Escape(GetRowCellDisplayText(i, oColumn)) + "</Data></Cell>");
                oXml.AppendLine("</Row>");
            }
            oXml.AppendLine("</Table></Worksheet></Workbook>");
            File.WriteAllText(filePath, oXml.ToString(), Encoding.UTF8);
        }

    }

    public class ColumnViewOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
    }

    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }
        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn)
        {
            PrevFocusedColumn = prevFocusedColumn;
            FocusedColumn = focusedColumn;
        }
        public GridColumn PrevFocusedColumn { get; private set; }
        public GridColumn FocusedColumn { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);

    public class ValidateRowEventArgs : EventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row)
        {
            RowHandle = rowHandle;
            Row = row;
            Valid = true;
        }
        public int RowHandle { get; private set; }
        public object Row { get; private set; }
        public bool Valid { get; set; }
    }

    public delegate void DragObjectDropEventHandler(object sender, DragObjectDropEventArgs e);

    public class DragObjectDropEventArgs : EventArgs
    {
        public DragObjectDropEventArgs(object dragObject) { DragObject = dragObject; }
        public object DragObject { get; private set; }
    }

    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        public RowObjectCustomDrawEventArgs(Graphics graphics, int rowHandle, object info)
        {
            Graphics = graphics;
            RowHandle = rowHandle;
            Info = info;
        }
        public Graphics Graphics { get; private set; }
        public int RowHandle { get; private set; }
        public object Info { get; private set; }
        public bool Handled { get; set; }
    }


    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            RepositoryItem = repositoryItem;
        }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    // The rows as the grid shows them: a change that a background worker makes to them reaches the grid on its own thread.
    // Mono's BindingSource clears the view's RowFilter when it takes the view; the filter is given back through it.
    internal class UiThreadRows : BindingSource
    {
        private readonly Control oOwner;

        public UiThreadRows(DataView oRows, Control roOwner) : this(oRows, oRows == null ? null : oRows.RowFilter, roOwner) { }

        private UiThreadRows(DataView oRows, string sRowFilter, Control roOwner) : base(oRows, "")
        {
            oOwner = roOwner;
            if (!string.IsNullOrEmpty(sRowFilter)) Filter = sRowFilter;
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            if (oOwner != null && oOwner.IsHandleCreated && oOwner.InvokeRequired) { oOwner.BeginInvoke((Action)(() => base.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1)))); return; }
            base.OnListChanged(e);
        }
    }
}
