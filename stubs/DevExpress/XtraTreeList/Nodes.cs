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
        internal TreeListNodes owner;
        private bool bExpanded;

        internal TreeListNode(int iId, TreeListNodes oOwner)
        {
            Id = iId;
            owner = oOwner;
            Nodes = new TreeListNodes(oOwner.TreeList, this);
        }

        public int Id { get; internal set; }
        public TreeList TreeList => owner.TreeList;
        /// <summary>
        /// This child collection is internal in this stub. In DevExpress a node's Nodes collection
        /// is public.
        /// </summary>
        internal TreeListNodes Nodes { get; }
        public TreeListNode ParentNode => owner.ParentNode;
        public bool HasChildren => Nodes.Count > 0;
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public bool Visible { get; set; } = true;
        /// <summary>
        /// ImageIndex is internal here and is set only from ImageIndexFieldName while the tree is
        /// built. In DevExpress a node's ImageIndex is public and can be set directly.
        /// </summary>
        internal int ImageIndex { get; set; } = -1;

        public bool Expanded
        {
            get { return bExpanded; }
            set
            {
                if (bExpanded == value) return;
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

        /// <summary>
        /// SetValue is internal in this stub, so other code can write a value only through the
        /// indexer. In DevExpress, TreeListNode.SetValue is public.
        /// </summary>
        internal void SetValue(object oColumnId, object oValue)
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

        internal bool IsChildOf(TreeListNode oNode)
        {
            for (TreeListNode p = ParentNode; p != null; p = p.ParentNode) if (p == oNode) return true;
            return false;
        }
    }

    public class TreeListNodes : IEnumerable
    {
        private readonly List<TreeListNode> aNodes = new List<TreeListNode>();

        internal TreeListNodes(TreeList oTree, TreeListNode oParent) { TreeList = oTree; ParentNode = oParent; }

        internal TreeList TreeList { get; }
        internal TreeListNode ParentNode { get; }
        public int Count => aNodes.Count;
        public TreeListNode this[int i] => aNodes[i];
        public TreeListNode FirstNode => aNodes.Count > 0 ? aNodes[0] : null;
        public IEnumerator GetEnumerator() => aNodes.GetEnumerator();
        internal List<TreeListNode> List => aNodes;

        internal void AddInternal(TreeListNode oNode) { oNode.owner = this; aNodes.Add(oNode); }
        internal void RemoveInternal(TreeListNode oNode) { aNodes.Remove(oNode); }

        public void Remove(TreeListNode oNode) { TreeList.DeleteNode(oNode); }

        public void Clear()
        {
            if (ParentNode == null) { TreeList.ClearNodes(); return; }
            foreach (TreeListNode n in aNodes.ToArray()) TreeList.DeleteNode(n);
        }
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
    }

    public class TreeListColumn
    {
        private bool bVisible;
        private int iVisibleIndex = -1;
        private SortOrder eSortOrder = SortOrder.None;

        public TreeListColumn() { }

        internal TreeList TreeList { get; set; }
        public string Name { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Caption { get; set; } = "";
        public int Width { get; set; } = 75;
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public FormatInfo Format { get; } = new FormatInfo();
        internal int AbsoluteIndex => TreeList == null ? -1 : TreeList.Columns.IndexOf(this);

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

        internal string GetDisplayText(object oValue)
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

    }

    public class TreeListColumnCollection : IEnumerable
    {
        private readonly List<TreeListColumn> aColumns = new List<TreeListColumn>();
        internal TreeListColumnCollection(TreeList oTree) { TreeList = oTree; }
        private TreeList TreeList { get; }
        internal int Count => aColumns.Count;
        public TreeListColumn this[int i] => aColumns[i];
        public TreeListColumn this[string sFieldName] => ColumnByFieldName(sFieldName) ?? aColumns.Find(c => c.Name == sFieldName);
        internal TreeListColumn ColumnByFieldName(string sFieldName) => aColumns.Find(c => c.FieldName == sFieldName) ?? aColumns.Find(c => string.Equals(c.FieldName, sFieldName, StringComparison.OrdinalIgnoreCase));
        internal int IndexOf(TreeListColumn c) => aColumns.IndexOf(c);
        public IEnumerator GetEnumerator() => aColumns.GetEnumerator();

        public void AddRange(TreeListColumn[] aNew) { foreach (var c in aNew) { c.TreeList = TreeList; aColumns.Add(c); } TreeList.OnColumnsChanged(); }
    }
}

namespace DevExpress.XtraTreeList
{
    using DevExpress.XtraTreeList.Nodes;

    public enum HitInfoType { None, Empty, Cell, Column, Button, SelectImage, RowIndicator, Row, HScrollBar, VScrollBar, ColumnPanel }

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; } = HitInfoType.None;
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
    }

    public class TreeListOptionsView
    {
        public bool ShowRoot { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AllowIndeterminateCheckState { get; set; }
        public bool AutoChangeParent { get; set; } = true;
        public bool ExpandNodesOnIncrementalSearch { get; set; }
        public bool ImmediateEditor { get; set; } = true;
        public bool KeepSelectedOnClick { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    public class TreeListOptionsLayout
    {
        public bool AddNewColumns { get; set; } = true;
    }

    public class TreeListOptionsPrint
    {
        public bool AutoWidth { get; set; } = true;
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public class TreeListMultiSelection : IEnumerable
    {
        private readonly List<TreeListNode> aNodes = new List<TreeListNode>();
        private readonly TreeList oTree;
        internal TreeListMultiSelection(TreeList oTree) { this.oTree = oTree; }
        public int Count => aNodes.Count;
        public TreeListNode this[int i] => aNodes[i];
        internal bool Contains(TreeListNode n) => aNodes.Contains(n);
        public IEnumerator GetEnumerator() => aNodes.ToArray().GetEnumerator();
        /// <summary>
        /// Add and Remove are internal in this stub, so other code can change the selection only
        /// through a node's Selected property or through Clear. In DevExpress, Selection.Add and
        /// Selection.Remove are public.
        /// </summary>
        internal void Add(TreeListNode n) { if (n == null || aNodes.Contains(n)) return; aNodes.Add(n); oTree.OnSelectionChanged(); }
        internal void Remove(TreeListNode n) { if (aNodes.Remove(n)) oTree.OnSelectionChanged(); }
        public void Clear() { if (aNodes.Count == 0) return; aNodes.Clear(); oTree.OnSelectionChanged(); }
        internal void Set(TreeListNode n) { aNodes.Clear(); if (n != null) aNodes.Add(n); oTree.OnSelectionChanged(); }
        internal void Add(IEnumerable aAdd) { foreach (TreeListNode n in aAdd) if (!aNodes.Contains(n)) aNodes.Add(n); oTree.OnSelectionChanged(); }
        internal void RemoveSilent(TreeListNode n) { aNodes.Remove(n); }
        internal void ClearSilent() { aNodes.Clear(); }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode oNode) { Node = oNode; }
        public TreeListNode Node { get; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    /// <summary>
    /// These args carry only the new node here. DevExpress's FocusedNodeChangedEventArgs also gives
    /// the previously focused node as OldNode.
    /// </summary>
    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oNode) : base(oNode) { }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode oNode) : base(oNode) { }
    }
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListNode oNode, TreeListColumn oColumn, object oValue) : base(oNode) { Column = oColumn; Value = oValue; }
        public TreeListColumn Column { get; }
        public object Value { get; set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(TreeListColumn oColumn) { Column = oColumn; }
        public TreeListColumn Column { get; }
    }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    /// <summary>
    /// In this stub the args carry no column, so a NodeCellStyle handler can't tell which cell of
    /// the row it is styling, even though TreeList raises the event once per cell. In DevExpress
    /// these args also expose the cell's Column.
    /// </summary>
    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode oNode, AppearanceObject oAppearance) : base(oNode) { Appearance = oAppearance; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode oNode) : base(oNode) { }
    }
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
}
