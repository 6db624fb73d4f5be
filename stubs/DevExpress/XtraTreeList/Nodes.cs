// Stands in for the vendor control library's DevExpress.XtraTreeList nodes, columns, options and event args.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    // A node: a data row (bound tree) or the values appended by code, with its child nodes.
    public class TreeListNode
    {
        internal readonly Dictionary<TreeListColumn, object> oValues = new Dictionary<TreeListColumn, object>();
        internal DataRow oRow;
        private bool bExpanded;
        private CheckState eCheckState;

        public TreeListNode(int iId, TreeListNodes oOwner)
        {
            Id = iId;
            owner = oOwner;
            Nodes = new TreeListNodes(oOwner.TreeList, this);
        }

        internal TreeListNodes owner;
        public int Id { get; internal set; }
        public TreeList TreeList => owner.TreeList;
        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode => owner.ParentNode;
        public TreeListNodes Owner => owner;
        public bool HasChildren => Nodes.Count > 0;
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public int ImageIndex { get; set; } = -1;
        public int SelectImageIndex { get; set; } = -1;
        public int StateImageIndex { get; set; } = -1;
        public int Index => owner.IndexOf(this);
        public TreeListNode FirstNode => Nodes.FirstNode;
        public TreeListNode LastNode => Nodes.LastNode;
        public TreeListNode NextNode { get { int i = Index; return i >= 0 && i + 1 < owner.Count ? owner[i + 1] : null; } }
        public TreeListNode PrevNode { get { int i = Index; return i > 0 ? owner[i - 1] : null; } }
        public DataRow Row => oRow;

        public bool Expanded
        {
            get { return bExpanded; }
            set
            {
                if (bExpanded == value) return;
                if (TreeList != null && !TreeList.RaiseBeforeExpandCollapse(this, value)) return;
                bExpanded = value;
                TreeList?.OnNodeExpandedChanged(this);
            }
        }
        internal void SetExpandedSilent(bool b) { bExpanded = b; }

        public bool Selected
        {
            get { return TreeList != null && TreeList.Selection.Contains(this); }
            set
            {
                if (TreeList == null) return;
                if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this);
            }
        }

        public bool Focused => TreeList != null && TreeList.FocusedNode == this;

        public CheckState CheckState
        {
            get { return eCheckState; }
            set { if (eCheckState == value) return; eCheckState = value; TreeList?.OnNodeCheckChanged(this); }
        }
        public bool Checked { get { return CheckState == CheckState.Checked; } set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; } }

        public object this[object oColumnId] { get { return GetValue(oColumnId); } set { SetValue(oColumnId, value); } }

        public object GetValue(object oColumnId)
        {
            if (TreeList == null) return null;
            TreeListColumn oColumn = TreeList.ResolveColumn(oColumnId);
            string sField = oColumn != null ? oColumn.FieldName : oColumnId as string;
            if (oRow != null)
            {
                if (oRow.RowState == DataRowState.Deleted || oRow.RowState == DataRowState.Detached) return null;
                if (!string.IsNullOrEmpty(sField) && oRow.Table.Columns.Contains(sField)) return oRow[sField];
                return null;
            }
            if (oColumn != null && oValues.TryGetValue(oColumn, out object o)) return o;
            return null;
        }

        public void SetValue(object oColumnId, object oValue)
        {
            if (TreeList == null) return;
            TreeListColumn oColumn = TreeList.ResolveColumn(oColumnId);
            string sField = oColumn != null ? oColumn.FieldName : oColumnId as string;
            if (oRow != null && !string.IsNullOrEmpty(sField) && oRow.Table.Columns.Contains(sField))
                oRow[sField] = oValue ?? DBNull.Value;
            else if (oColumn != null)
                oValues[oColumn] = oValue;
            else return;
            TreeList.OnNodeValueSet(this, oColumn, oValue);
        }

        public string GetDisplayText(object oColumnId)
        {
            TreeListColumn oColumn = TreeList?.ResolveColumn(oColumnId);
            object oValue = GetValue(oColumnId);
            if (oColumn == null) return oValue == null || oValue == DBNull.Value ? "" : oValue.ToString();
            return oColumn.GetDisplayText(oValue);
        }

        public void ExpandAll()
        {
            Expanded = true;
            foreach (TreeListNode n in Nodes) n.ExpandAll();
        }
        public void Collapse() { Expanded = false; }
        public void Expand() { Expanded = true; }

        public bool IsChildOf(TreeListNode oNode)
        {
            for (TreeListNode p = ParentNode; p != null; p = p.ParentNode) if (p == oNode) return true;
            return false;
        }
    }

    public class TreeListNodes : IEnumerable
    {
        private readonly List<TreeListNode> aNodes = new List<TreeListNode>();

        public TreeListNodes(TreeList oTree) : this(oTree, null) { }
        public TreeListNodes(TreeList oTree, TreeListNode oParent) { TreeList = oTree; ParentNode = oParent; }

        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; }
        public int Count => aNodes.Count;
        public TreeListNode this[int i] => aNodes[i];
        public TreeListNode FirstNode => aNodes.Count > 0 ? aNodes[0] : null;
        public TreeListNode LastNode => aNodes.Count > 0 ? aNodes[aNodes.Count - 1] : null;
        public int IndexOf(TreeListNode oNode) => aNodes.IndexOf(oNode);
        public IEnumerator GetEnumerator() => aNodes.GetEnumerator();
        internal List<TreeListNode> List => aNodes;

        internal void AddInternal(TreeListNode oNode) { oNode.owner = this; aNodes.Add(oNode); }
        internal void RemoveInternal(TreeListNode oNode) { aNodes.Remove(oNode); }

        public TreeListNode Add(object oNodeData) => TreeList.AppendNode(oNodeData, ParentNode);

        public void Remove(TreeListNode oNode) { TreeList.DeleteNode(oNode); }

        public void Clear()
        {
            if (ParentNode == null) { TreeList.ClearNodes(); return; }
            foreach (TreeListNode n in aNodes.ToArray()) TreeList.DeleteNode(n);
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    // Visits every node of a tree.
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode oNode);
        public virtual bool NeedsVisitChildren(TreeListNode oNode) => true;
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    using DevExpress.XtraTreeList.Nodes;

    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
    }

    public class TreeListColumn : ISupportInitialize
    {
        private bool bVisible;
        private int iVisibleIndex = -1;
        private SortOrder eSortOrder = SortOrder.None;

        public TreeListColumn() { }

        public TreeList TreeList { get; internal set; }
        public string Name { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Caption { get; set; } = "";
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public object Tag { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public FormatInfo Format { get; } = new FormatInfo();
        public Type UnboundType { get; set; }
        public int AbsoluteIndex => TreeList == null ? -1 : TreeList.Columns.IndexOf(this);
        public int SortIndex { get; set; } = -1;
        public string ToolTip { get; set; } = "";
        public int ImageIndex { get; set; } = -1;

        public bool Visible
        {
            get { return bVisible; }
            set
            {
                if (bVisible == value) return;
                bVisible = value;
                if (!value) iVisibleIndex = -1;
                else if (iVisibleIndex < 0) iVisibleIndex = TreeList == null ? 0 : TreeList.VisibleColumnCount - 1;
                TreeList?.OnColumnsChanged();
            }
        }

        public int VisibleIndex
        {
            get { return bVisible ? iVisibleIndex : -1; }
            set
            {
                iVisibleIndex = value;
                bVisible = value >= 0;
                TreeList?.OnColumnsChanged();
            }
        }
        internal int RawVisibleIndex { get { return iVisibleIndex; } set { iVisibleIndex = value; } }

        public SortOrder SortOrder
        {
            get { return eSortOrder; }
            set { eSortOrder = value; TreeList?.OnSortChanged(this); }
        }
        internal void SetSortSilent(SortOrder e) { eSortOrder = e; }

        public string GetDisplayText(object oValue)
        {
            if (ColumnEdit != null && !(ColumnEdit is RepositoryItemCheckEdit)) return ColumnEdit.GetDisplayText(oValue);
            if (Format.FormatType != FormatType.None && !string.IsNullOrEmpty(Format.FormatString)) return Format.GetDisplayText(oValue);
            return oValue == null || oValue == DBNull.Value ? "" : oValue.ToString();
        }

        // Widens the column to its caption and cell texts.
        public void BestFit()
        {
            if (TreeList == null) return;
            using (Graphics g = TreeList.CreateGraphics())
            {
                float fWidth = g.MeasureString(Caption, TreeList.Font).Width + 12;
                foreach (TreeListNode n in TreeList.VisibleNodesList())
                    fWidth = Math.Max(fWidth, g.MeasureString(n.GetDisplayText(this), TreeList.Font).Width + 8 + (TreeList.IsFirstVisible(this) ? TreeList.IndentOf(n) : 0));
                Width = (int)fWidth;
            }
            TreeList.OnColumnsChanged();
        }

        public void BeginInit() { }
        public void EndInit() { }
        public override string ToString() => Caption;
    }

    public class TreeListColumnCollection : IEnumerable
    {
        private readonly List<TreeListColumn> aColumns = new List<TreeListColumn>();
        public TreeListColumnCollection(TreeList oTree) { TreeList = oTree; }
        public TreeList TreeList { get; }
        public int Count => aColumns.Count;
        public TreeListColumn this[int i] => aColumns[i];
        public TreeListColumn this[string sFieldName] => ColumnByFieldName(sFieldName) ?? aColumns.Find(c => c.Name == sFieldName);
        public TreeListColumn ColumnByFieldName(string sFieldName) => aColumns.Find(c => c.FieldName == sFieldName) ?? aColumns.Find(c => string.Equals(c.FieldName, sFieldName, StringComparison.OrdinalIgnoreCase));
        public TreeListColumn ColumnByName(string sName) => aColumns.Find(c => c.Name == sName);
        public int IndexOf(TreeListColumn c) => aColumns.IndexOf(c);
        public IEnumerator GetEnumerator() => aColumns.GetEnumerator();

        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
        public void Add(TreeListColumn c) { c.TreeList = TreeList; aColumns.Add(c); TreeList.OnColumnsChanged(); }
        public TreeListColumn AddField(string sFieldName) { var c = new TreeListColumn { FieldName = sFieldName, Caption = sFieldName, Name = "col" + sFieldName }; Add(c); return c; }
        public void AddRange(TreeListColumn[] aNew) { foreach (var c in aNew) { c.TreeList = TreeList; aColumns.Add(c); } TreeList.OnColumnsChanged(); }
        public void Remove(TreeListColumn c) { aColumns.Remove(c); TreeList.OnColumnsChanged(); }
        public void Clear() { aColumns.Clear(); TreeList.OnColumnsChanged(); }
    }
}

namespace DevExpress.XtraTreeList
{
    using DevExpress.XtraTreeList.Nodes;

    public enum HitInfoType { None, Empty, Cell, Column, ColumnEdge, Button, StateImage, SelectImage, RowIndicator, Row, NodeCheckBox, HScrollBar, VScrollBar, ColumnPanel }

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; } = HitInfoType.None;
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public Point MousePoint { get; internal set; }
    }

    public class TreeListOptionsView
    {
        public bool ShowRoot { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowSummaryFooter { get; set; }
        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowIndeterminateCheckState { get; set; }
        public bool AutoChangeParent { get; set; } = true;
        public bool ExpandNodesOnIncrementalSearch { get; set; }
        public bool ImmediateEditor { get; set; } = true;
        public bool KeepSelectedOnClick { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool EnableFiltering { get; set; }
        public bool DragNodes { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoNodeHeight { get; set; } = true;
        public bool CloseEditorOnLostFocus { get; set; } = true;
    }

    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; }
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    public class TreeListOptionsLayout
    {
        public bool AddNewColumns { get; set; } = true;
        public bool StoreAppearance { get; set; }
    }

    public class TreeListOptionsPrint
    {
        public bool AutoWidth { get; set; } = true;
        public bool PrintTree { get; set; } = true;
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject TreeLine { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
    }

    public class TreeListMultiSelection : IEnumerable
    {
        private readonly List<TreeListNode> aNodes = new List<TreeListNode>();
        private readonly TreeList oTree;
        public TreeListMultiSelection(TreeList oTree) { this.oTree = oTree; }
        public int Count => aNodes.Count;
        public TreeListNode this[int i] => aNodes[i];
        public bool Contains(TreeListNode n) => aNodes.Contains(n);
        public IEnumerator GetEnumerator() => aNodes.ToArray().GetEnumerator();
        public void Add(TreeListNode n) { if (n == null || aNodes.Contains(n)) return; aNodes.Add(n); oTree.OnSelectionChanged(); }
        public void Remove(TreeListNode n) { if (aNodes.Remove(n)) oTree.OnSelectionChanged(); }
        public void Clear() { if (aNodes.Count == 0) return; aNodes.Clear(); oTree.OnSelectionChanged(); }
        public void Set(TreeListNode n) { aNodes.Clear(); if (n != null) aNodes.Add(n); oTree.OnSelectionChanged(); }
        public void Add(IEnumerable aAdd) { foreach (TreeListNode n in aAdd) if (!aNodes.Contains(n)) aNodes.Add(n); oTree.OnSelectionChanged(); }
        internal void RemoveSilent(TreeListNode n) { aNodes.Remove(n); }
        internal void ClearSilent() { aNodes.Clear(); }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode oNode) { Node = oNode; }
        public TreeListNode Node { get; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oOldNode, TreeListNode oNode) : base(oNode) { OldNode = oOldNode; }
        public TreeListNode OldNode { get; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode oOldNode, TreeListNode oNode) : base(oNode) { OldNode = oOldNode; }
        public TreeListNode OldNode { get; }
        public bool CanFocus { get; set; } = true;
    }
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    public class BeforeExpandEventArgs : NodeEventArgs
    {
        public BeforeExpandEventArgs(TreeListNode oNode) : base(oNode) { }
        public bool CanExpand { get; set; } = true;
    }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode oNode) : base(oNode) { }
        public bool CanCollapse { get; set; } = true;
    }
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListNode oNode, TreeListColumn oColumn, object oValue) : base(oNode) { Column = oColumn; Value = oValue; }
        public TreeListColumn Column { get; }
        public object Value { get; set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(TreeListColumn oOld, TreeListColumn oColumn) { OldColumn = oOld; Column = oColumn; }
        public TreeListColumn OldColumn { get; }
        public TreeListColumn Column { get; }
    }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode oNode, TreeListColumn oColumn, AppearanceObject oAppearance) : base(oNode) { Column = oColumn; Appearance = oAppearance; }
        public TreeListColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public enum NodeChangeTypeEnum { Add, Remove, Expanded, Collapsed, CheckedState, Selected, Tag, ImageIndex, SelectImageIndex, StateImageIndex, ParentNode, User1 }

    public class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode oNode, NodeChangeTypeEnum eType) : base(oNode) { ChangeType = eType; }
        public NodeChangeTypeEnum ChangeType { get; }
    }
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
}
