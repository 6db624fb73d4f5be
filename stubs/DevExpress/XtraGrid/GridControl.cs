// Stands in for the vendor's control library (DevExpress.XtraGrid): the grid control, shown as a DataGridView filled by its main view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : EditorContainer
    {
        public const int InvalidRowHandle = int.MinValue;
        internal const int NewItemRowHandle = int.MinValue + 1;
        internal const int AutoFilterRowHandle = -999997;

        internal readonly DataGridView oDgv;
        internal readonly DataGridView oDetailDgv;
        internal readonly Panel oFilterRow = new Panel { Dock = DockStyle.Top, Height = 22, Visible = false };
        private readonly SplitContainer oSplit = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, Panel2Collapsed = true };
        private BaseView oMainView;
        private BaseView oFocusedView;
        private ColumnView oDetailView;
        private object oDataSource;
        private string sDataMember = "";
        private int iInit;
        private readonly BaseViewCollection oViews = new BaseViewCollection();
        private readonly GridLevelTree oLevelTree = new GridLevelTree();

        public GridControl()
        {
            oDgv = NewGrid();
            oDetailDgv = NewGrid();
            oSplit.Panel1.Controls.Add(oDgv);
            oSplit.Panel1.Controls.Add(oFilterRow);
            oSplit.Panel2.Controls.Add(oDetailDgv);
            Controls.Add(oSplit);
            oDgv.Enter += (s, e) => oFocusedView = null;
            oDetailDgv.Enter += (s, e) => oFocusedView = oDetailView;
        }

        // The main view shows in the upper grid; the focused master row's detail view, if its data has one, in the lower grid.
        private DataGridView NewGrid()
        {
            DataGridView oNewDgv = new EditorHostGrid();
            oNewDgv.Dock = DockStyle.Fill;
            oNewDgv.AutoGenerateColumns = false;
            oNewDgv.AllowUserToAddRows = false;
            oNewDgv.AllowUserToDeleteRows = false;
            oNewDgv.AllowUserToResizeRows = false;
            oNewDgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            oNewDgv.MultiSelect = false;
            oNewDgv.BackgroundColor = SystemColors.Window;
            oNewDgv.BorderStyle = BorderStyle.None;
            oNewDgv.RowTemplate.Height = 20;
            Func<ColumnView> fnView = () => oNewDgv == oDgv ? oMainView as ColumnView : oDetailView;
            Func<MouseEventArgs, MouseEventArgs> fnGridArgs = e => { Point p = ToGrid(oNewDgv, e.Location); return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta); };
            oNewDgv.CurrentCellChanged += (s, e) => fnView()?.OnDgvCurrentCellChanged();
            oNewDgv.SelectionChanged += (s, e) => fnView()?.OnDgvSelectionChanged();
            oNewDgv.DataBindingComplete += (s, e) => fnView()?.PushState();
            oNewDgv.RowValidating += (s, e) => fnView()?.OnDgvRowValidating(e);
            oNewDgv.CellMouseDown += (s, e) => fnView()?.OnDgvCellMouseDown(e);
            oNewDgv.ColumnHeaderMouseClick += (s, e) => fnView()?.OnDgvColumnHeaderMouseClick(e);
            oNewDgv.CellClick += (s, e) => fnView()?.OnDgvCellClick(e);
            oNewDgv.CellFormatting += (s, e) => fnView()?.OnDgvCellFormatting(e);
            oNewDgv.CellPainting += (s, e) => fnView()?.OnDgvCellPainting(e);
            oNewDgv.DataError += (s, e) => e.ThrowException = false;
            oNewDgv.SizeChanged += (s, e) => { fnView()?.FitColumns(); fnView()?.SyncFilterRow(); };
            oNewDgv.ColumnWidthChanged += (s, e) => fnView()?.SyncFilterRow();
            oNewDgv.Scroll += (s, e) => { fnView()?.CloseEditor(); fnView()?.SyncFilterRow(); };
            oNewDgv.Click += (s, e) => { fnView()?.RaiseClick(e); OnClick(e); };
            oNewDgv.DoubleClick += (s, e) => { fnView()?.RaiseDoubleClick(e); OnDoubleClick(e); };
            oNewDgv.MouseDown += (s, e) => { fnView()?.RaiseMouseDown(fnGridArgs(e)); OnMouseDown(fnGridArgs(e)); };
            oNewDgv.MouseUp += (s, e) => { fnView()?.RaiseMouseUp(fnGridArgs(e)); OnMouseUp(fnGridArgs(e)); };
            oNewDgv.MouseMove += (s, e) => { fnView()?.RaiseMouseMove(fnGridArgs(e)); OnMouseMove(fnGridArgs(e)); };
            oNewDgv.MouseClick += (s, e) => OnMouseClick(fnGridArgs(e));
            oNewDgv.KeyDown += (s, e) => { fnView()?.OnDgvKeyDown(e); fnView()?.RaiseKeyDown(e); if (!e.Handled) OnKeyDown(e); };
            oNewDgv.KeyUp += (s, e) => { fnView()?.RaiseKeyUp(e); if (!e.Handled) OnKeyUp(e); };
            oNewDgv.LostFocus += (s, e) => fnView()?.RaiseLostFocus(e);
            oNewDgv.DragEnter += (s, e) => OnDragEnter(e);
            oNewDgv.DragOver += (s, e) => OnDragOver(e);
            oNewDgv.DragDrop += (s, e) => OnDragDrop(e);
            return oNewDgv;
        }

        // Enter and Escape typed in an in-place editor reach the editor, which closes itself; the grid would take them as its own.
        private class EditorHostGrid : DataGridView
        {
            protected override bool ProcessDialogKey(Keys keyData)
            {
                Keys eKey = keyData & Keys.KeyCode;
                if ((eKey == Keys.Enter || eKey == Keys.Escape) && Controls.OfType<BaseEdit>().Any(c => c.ContainsFocus)) return false;
                return base.ProcessDialogKey(keyData);
            }
        }

        internal Point ToGrid(Control c, Point pt)
        {
            for (; c != null && c != this; c = c.Parent) pt.Offset(c.Left, c.Top);
            return pt;
        }

        internal Point FromGrid(Control c, Point pt)
        {
            Point oOrigin = ToGrid(c, Point.Empty);
            return new Point(pt.X - oOrigin.X, pt.Y - oOrigin.Y);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            oDgv.Focus();
        }

        public BaseView MainView
        {
            get { return oMainView; }
            set
            {
                if (oMainView == value) return;
                if (oMainView is ColumnView) ((ColumnView)oMainView).Attach(null);
                oMainView = value;
                if (value != null)
                {
                    if (!oViews.Contains(value)) oViews.Add(value);
                    value.SetGridControl(this);
                    if (value is ColumnView) ((ColumnView)value).Attach(oDgv);
                }
                Bind();
            }
        }

        // Shows the detail view of the main view's focused row below it, or hides the lower grid.
        internal void ShowDetail()
        {
            Views.Grid.GridView oMain = oMainView as Views.Grid.GridView;
            ColumnView oDetail = oMain == null ? null : oMain.GetFocusedDetailView();
            if (oDetail == oDetailView) return;
            if (oDetailView != null) oDetailView.Attach(null);
            if (oFocusedView == oDetailView) oFocusedView = null;
            oDetailView = oDetail;
            if (oDetail == null) { oSplit.Panel2Collapsed = true; return; }
            if (oSplit.Panel2Collapsed)
            {
                oSplit.Panel2Collapsed = false;
                int iDistance = Math.Max(oSplit.Height - Math.Min(oMain.DetailHeight, oSplit.Height / 2), 0);
                if (iDistance > oSplit.Panel1MinSize) oSplit.SplitterDistance = iDistance;
            }
            oDetail.Attach(oDetailDgv);
        }

        public BaseView DefaultView { get { return oMainView; } }

        public BaseView FocusedView
        {
            get { return oFocusedView ?? oMainView; }
            set
            {
                Views.Grid.GridView oDetail = value as Views.Grid.GridView;
                if (oDetail != null && oDetail.ParentView == oMainView && oDetail.MasterRow != null)
                    ((ColumnView)oMainView).FocusedRowHandle = ((ColumnView)oMainView).IndexOfRow(oDetail.MasterRow);
                oFocusedView = value == oMainView ? null : value;
            }
        }

        public object DataSource
        {
            get { return oDataSource; }
            set { oDataSource = value; Bind(); }
        }

        public string DataMember
        {
            get { return sDataMember; }
            set { sDataMember = value ?? ""; Bind(); }
        }

        public BaseViewCollection ViewCollection { get { return oViews; } }
        public GridLevelTree LevelTree { get { return oLevelTree; } }
        public bool ShowOnlyPredefinedDetails { get; set; }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            oDgv.ContextMenuStrip = ContextMenuStrip;
            oDetailDgv.ContextMenuStrip = ContextMenuStrip;
            base.OnContextMenuStripChanged(e);
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set { base.AllowDrop = value; oDgv.AllowDrop = value; oDetailDgv.AllowDrop = value; }
        }

        internal bool IsInitializing { get { return iInit > 0; } }

        public override void BeginInit() { iInit++; }

        public override void EndInit()
        {
            if (iInit > 0) iInit--;
            if (iInit == 0) Bind();
        }

        public void BeginUpdate() { iInit++; }
        public void EndUpdate() { EndInit(); }
        public void ForceInitialize() { Bind(); }

        public void RefreshDataSource()
        {
            oFocusedView = null;
            Bind();
        }

        public BaseView GetViewAt(Point pt)
        {
            if (!ClientRectangle.Contains(pt)) return null;
            if (oDetailView != null && !oSplit.Panel2Collapsed && new Rectangle(ToGrid(oDetailDgv, Point.Empty), oDetailDgv.Size).Contains(pt)) return oDetailView;
            return MainView;
        }

        public void ExportToXls(string sFilePath)
        {
            (oMainView as ColumnView)?.ExportToXls(sFilePath);
        }

        internal DataView ResolveSource()
        {
            return ResolveList(oDataSource, sDataMember);
        }

        /// <summary>
        /// Only a DataView, a DataTable, a DataSet or an IListSource whose list is a DataView
        /// resolves here. Any other list, such as a List&lt;T&gt; or an array, gives null, although
        /// the library binds any IList.
        /// </summary>
        internal static DataView ResolveList(object oSource, string sMember)
        {
            if (oSource == null) return null;
            if (oSource is DataView) return (DataView)oSource;
            if (oSource is DataTable) return ((DataTable)oSource).DefaultView;
            if (oSource is DataSet)
            {
                DataSet oDs = (DataSet)oSource;
                if (!string.IsNullOrEmpty(sMember) && oDs.Tables.Contains(sMember)) return oDs.Tables[sMember].DefaultView;
                return oDs.Tables.Count > 0 ? oDs.Tables[0].DefaultView : null;
            }
            if (oSource is IListSource) return ((IListSource)oSource).GetList() as DataView;
            return null;
        }

        private void Bind()
        {
            if (iInit > 0) return;
            ColumnView oView = oMainView as ColumnView;
            if (oView == null) return;
            DataView oSource = ResolveSource();
            if (oSource != null && oSource == oView.DataSource) oView.RefreshData();
            else oView.SetSource(oSource);
        }
    }

    public class BaseViewCollection : CollectionBase
    {
        public BaseView this[int index] { get { return (BaseView)List[index]; } }
        public int Add(BaseView oView) { return List.Add(oView); }
        public void AddRange(BaseView[] aViews) { foreach (BaseView oView in aViews) if (!List.Contains(oView)) List.Add(oView); }
        public bool Contains(BaseView oView) { return List.Contains(oView); }
        public void Remove(BaseView oView) { List.Remove(oView); }
    }

    public class GridLevelNode
    {
        private readonly GridLevelNodeCollection oNodes = new GridLevelNodeCollection();
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get { return oNodes; } }
    }

    public class GridLevelTree : GridLevelNode
    {
        internal GridLevelNode Find(string sRelationName)
        {
            foreach (GridLevelNode oNode in Nodes)
                if (oNode.RelationName == sRelationName) return oNode;
            return null;
        }
    }

    public class GridLevelNodeCollection : CollectionBase
    {
        public GridLevelNode this[int index] { get { return (GridLevelNode)List[index]; } }
        public int Add(GridLevelNode oNode) { return List.Add(oNode); }
        public void AddRange(GridLevelNode[] aNodes) { foreach (GridLevelNode oNode in aNodes) List.Add(oNode); }
    }

    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }

    public enum FormatConditionEnum { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }

    public class StyleFormatCondition
    {
        private readonly AppearanceObject oAppearance = new AppearanceObject();
        public StyleFormatCondition() { }
        public AppearanceObject Appearance { get { return oAppearance; } }
        public FormatConditionEnum Condition { get; set; }
        public object Value1 { get; set; }
        public GridColumn Column { get; set; }

        /// <summary>
        /// Only Equal and NotEqual are evaluated, and both compare the two values as strings. Every
        /// other condition, such as Between, Greater or Expression, never matches in this stub,
        /// while the library evaluates them.
        /// </summary>
        internal bool Matches(object oValue)
        {
            if (Condition == FormatConditionEnum.Equal) return oValue != null && Value1 != null && Convert.ToString(oValue) == Convert.ToString(Value1);
            if (Condition == FormatConditionEnum.NotEqual) return Convert.ToString(oValue) != Convert.ToString(Value1);
            return false;
        }
    }

    public class StyleFormatConditionCollection : CollectionBase
    {
        public StyleFormatCondition this[int index] { get { return (StyleFormatCondition)List[index]; } }
        public int Add(StyleFormatCondition oCondition) { return List.Add(oCondition); }
        public void AddRange(StyleFormatCondition[] aConditions) { foreach (StyleFormatCondition o in aConditions) List.Add(o); }
    }

    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        /// <summary>
        /// The summary type is dropped and there is no SummaryType property in this stub, while the
        /// library keeps the type on the item.
        /// </summary>
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            FieldName = fieldName;
            DisplayFormat = displayFormat;
        }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
    }

    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }
        /// <summary>
        /// showInColumn is also ignored here, while the library keeps it as the column that the
        /// group summary is shown under.
        /// </summary>
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInColumn, string displayFormat)
            : base(summaryType, fieldName, displayFormat) { }
    }

    public class GridGroupSummaryItemCollection : CollectionBase
    {
        public GridSummaryItem this[int index] { get { return (GridSummaryItem)List[index]; } }
        public int Add(GridSummaryItem oItem) { return List.Add(oItem); }
        public void AddRange(GridSummaryItem[] aItems) { foreach (GridSummaryItem o in aItems) List.Add(o); }
    }
}

