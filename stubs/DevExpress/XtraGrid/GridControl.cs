// Stands in for the vendor's control library (DevExpress.XtraGrid): the grid control, shown as a DataGridView filled by its main view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : EditorContainer
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = -999997;

        internal readonly DataGridView oDgv;
        private BaseView oMainView;
        private BaseView oFocusedView;
        private object oDataSource;
        private string sDataMember = "";
        private int iInit;
        private readonly BaseViewCollection oViews = new BaseViewCollection();
        private readonly GridLevelTree oLevelTree = new GridLevelTree();

        public GridControl()
        {
            oDgv = new DataGridView();
            oDgv.Dock = DockStyle.Fill;
            oDgv.AutoGenerateColumns = false;
            oDgv.AllowUserToAddRows = false;
            oDgv.AllowUserToDeleteRows = false;
            oDgv.AllowUserToResizeRows = false;
            oDgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            oDgv.MultiSelect = false;
            oDgv.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            oDgv.BackgroundColor = SystemColors.Window;
            oDgv.BorderStyle = BorderStyle.None;
            oDgv.RowTemplate.Height = 20;
            Controls.Add(oDgv);
            oDgv.CurrentCellChanged += (s, e) => View?.OnDgvCurrentCellChanged();
            oDgv.SelectionChanged += (s, e) => View?.OnDgvSelectionChanged();
            oDgv.DataBindingComplete += (s, e) => View?.PushState();
            oDgv.RowValidating += (s, e) => View?.OnDgvRowValidating(e);
            oDgv.CellMouseDown += (s, e) => View?.OnDgvCellMouseDown(e);
            oDgv.CellClick += (s, e) => View?.OnDgvCellClick(e);
            oDgv.Scroll += (s, e) => View?.CloseEditor();
            oDgv.CellFormatting += (s, e) => View?.OnDgvCellFormatting(e);
            oDgv.CellPainting += (s, e) => View?.OnDgvCellPainting(e);
            oDgv.RowPrePaint += (s, e) => View?.OnDgvRowPrePaint(e);
            oDgv.DataError += (s, e) => e.ThrowException = false;
            oDgv.SizeChanged += (s, e) => View?.FitColumns();
            oDgv.Click += (s, e) => { View?.RaiseClick(e); OnClick(e); };
            oDgv.DoubleClick += (s, e) => { View?.RaiseDoubleClick(e); OnDoubleClick(e); };
            oDgv.MouseDown += (s, e) => { View?.RaiseMouseDown(e); OnMouseDown(e); };
            oDgv.MouseUp += (s, e) => { View?.RaiseMouseUp(e); OnMouseUp(e); };
            oDgv.MouseMove += (s, e) => { View?.RaiseMouseMove(e); OnMouseMove(e); };
            oDgv.MouseClick += (s, e) => OnMouseClick(e);
            oDgv.KeyDown += (s, e) => { View?.OnDgvKeyDown(e); View?.RaiseKeyDown(e); if (!e.Handled) OnKeyDown(e); };
            oDgv.KeyUp += (s, e) => { View?.RaiseKeyUp(e); if (!e.Handled) OnKeyUp(e); };
            oDgv.LostFocus += (s, e) => View?.RaiseLostFocus(e);
            oDgv.DragEnter += (s, e) => OnDragEnter(e);
            oDgv.DragOver += (s, e) => OnDragOver(e);
            oDgv.DragDrop += (s, e) => OnDragDrop(e);
        }

        private ColumnView View { get { return oMainView as ColumnView; } }

        public BaseView MainView
        {
            get { return oMainView; }
            set
            {
                if (oMainView == value) return;
                oMainView = value;
                if (value != null)
                {
                    if (!oViews.Contains(value)) oViews.Add(value);
                    value.SetGridControl(this);
                }
                Bind();
            }
        }

        public BaseView DefaultView { get { return oMainView; } }

        public BaseView FocusedView
        {
            get { return oFocusedView ?? oMainView; }
            set { oFocusedView = value == oMainView ? null : value; }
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
        public bool UseEmbeddedNavigator { get; set; }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            oDgv.ContextMenuStrip = ContextMenuStrip;
            base.OnContextMenuStripChanged(e);
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set { base.AllowDrop = value; oDgv.AllowDrop = value; }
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
            return ClientRectangle.Contains(pt) ? MainView : null;
        }

        public void ExportToXls(string sFilePath)
        {
            View?.ExportToXls(sFilePath);
        }

        internal DataView ResolveSource()
        {
            return ResolveList(oDataSource, sDataMember);
        }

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
            if (oMainView is ColumnView) ((ColumnView)oMainView).SetSource(ResolveSource());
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
        public object Value2 { get; set; }
        public GridColumn Column { get; set; }
        public bool ApplyToRow { get; set; }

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
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName;
            DisplayFormat = displayFormat;
        }
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
    }

    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInColumn, string displayFormat)
            : base(summaryType, fieldName, displayFormat)
        {
            ShowInGroupColumnFooter = showInColumn;
        }
        public GridColumn ShowInGroupColumnFooter { get; set; }
    }

    public class GridGroupSummaryItemCollection : CollectionBase
    {
        public GridSummaryItem this[int index] { get { return (GridSummaryItem)List[index]; } }
        public int Add(GridSummaryItem oItem) { return List.Add(oItem); }
        public void AddRange(GridSummaryItem[] aItems) { foreach (GridSummaryItem o in aItems) List.Add(o); }
    }
}

namespace DevExpress.XtraGrid.Registrator { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Scrolling { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Helpers { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Frozen { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.RepositoryItems { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Data { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Banded { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Base.ViewInfo { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Grid.Drawing { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Grid.Customization { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Layout { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Layout.ViewInfo { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Menu { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Columns.Frozen { internal static class NamespaceMarker { } }
