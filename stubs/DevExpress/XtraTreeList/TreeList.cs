// Stands in for the vendor control library's DevExpress.XtraTreeList.TreeList: a drawn multi-column tree over a data source or appended nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeList : EditorContainer
    {
        private const int iIndent = 16;
        private object oDataSource;
        private DataView oView;
        private bool bDirty;
        private bool bBuilding;
        private int iUpdate;
        private int iNextId;
        private TreeListNode oFocusedNode;
        private TreeListColumn oFocusedColumn;
        private TreeListNode oAnchorNode;
        private readonly Dictionary<DataRow, TreeListNode> oRowNodes = new Dictionary<DataRow, TreeListNode>();
        private readonly VScrollBar oVScroll = new VScrollBar { Dock = DockStyle.Right, Visible = false };
        private readonly HScrollBar oHScroll = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
        private List<TreeListNode> aVisible = new List<TreeListNode>();
        private TreeListNode oEditNode;
        private TreeListColumn oEditColumn;

        public TreeList()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Nodes = new TreeListNodes(this, null);
            Columns = new TreeListColumnCollection(this);
            Selection = new TreeListMultiSelection(this);
            Controls.Add(oVScroll);
            Controls.Add(oHScroll);
            oVScroll.ValueChanged += (s, e) => { CloseEditor(); Invalidate(); };
            oHScroll.ValueChanged += (s, e) => { CloseEditor(); Invalidate(); };
            Size = new Size(200, 150);
        }

        private TreeListNodes oNodes;
        public TreeListNodes Nodes { get { EnsureNodes(); return oNodes; } private set { oNodes = value; } }
        public TreeListColumnCollection Columns { get; }
        public TreeListMultiSelection Selection { get; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsLayout OptionsLayout { get; } = new TreeListOptionsLayout();
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public object RootValue { get; set; } = 0;
        public string ImageIndexFieldName { get; set; } = "";
        public object SelectImageList { get; set; }
        public BaseEdit ActiveEditor { get; private set; }
        private int RowHeight => Math.Max(Font.Height + 4, 18);

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event NodeEventHandler AfterFocusNode;
        public event EventHandler SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event NodeEventHandler AfterExpand;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event EventHandler ShownEditor;
        public event NodeChangedEventHandler NodeChanged;

        // ---- data ----
        public object DataSource
        {
            get { return oDataSource; }
            set
            {
                CloseEditor();
                if (oView != null) oView.ListChanged -= View_ListChanged;
                oDataSource = value;
                object o = value;
                if (o is DataSet ds) o = ds.Tables.Count > 0 ? ds.Tables[0] : null;
                if (o is DataTable t) o = t.DefaultView;
                oView = o as DataView;
                if (oView != null)
                {
                    oView.ListChanged += View_ListChanged;
                    if (Columns.Count == 0) PopulateColumns();
                }
                TreeListNode oOld = oFocusedNode;
                oRowNodes.Clear();
                oNodes.List.Clear();
                Selection.ClearSilent();
                oFocusedNode = null;
                bDirty = true;
                bSilentFocus = true;
                try { EnsureNodes(); } finally { bSilentFocus = false; }
                TreeListNode oFirst = oFocusedNode;
                oFocusedNode = oOld;
                if (oFirst != null) FocusedNode = oFirst;
                else if (oOld != null) { oFocusedNode = null; OnFocusedNodeSet(oOld); }
                Invalidate();
            }
        }

        private void View_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (bBuilding) return;
            bDirty = true;
            if (iUpdate == 0) Invalidate();
        }

        private void PopulateColumns()
        {
            if (oView == null) return;
            var aNew = new List<TreeListColumn>();
            int i = 0;
            foreach (DataColumn c in oView.Table.Columns)
            {
                bool bService = string.Equals(c.ColumnName, KeyFieldName, StringComparison.OrdinalIgnoreCase) || string.Equals(c.ColumnName, ParentFieldName, StringComparison.OrdinalIgnoreCase);
                if (bService && !OptionsBehavior.PopulateServiceColumns) continue;
                var col = new TreeListColumn { FieldName = c.ColumnName, Caption = c.ColumnName, Name = "col" + c.ColumnName };
                col.RawVisibleIndex = i++;
                aNew.Add(col);
            }
            Columns.AddRange(aNew.ToArray());
            foreach (var c in aNew) c.Visible = true;
        }

        public void RefreshDataSource() { bDirty = true; EnsureNodes(); Invalidate(); }
        public override void Refresh() { bDirty = oView != null; EnsureNodes(); base.Refresh(); }

        // Builds the nodes from the data view: KeyFieldName/ParentFieldName make the hierarchy; node objects of rows are kept.
        private void EnsureNodes()
        {
            if (!bDirty || bBuilding || oView == null) { bDirty = false; return; }
            bBuilding = true;
            try
            {
                bDirty = false;
                DataTable t = oView.Table;
                bool bHier = !string.IsNullOrEmpty(KeyFieldName) && !string.IsNullOrEmpty(ParentFieldName) && t.Columns.Contains(KeyFieldName) && t.Columns.Contains(ParentFieldName);
                var oKeys = new Dictionary<string, TreeListNode>();
                var aRows = new List<TreeListNode>();
                var oOld = new Dictionary<DataRow, TreeListNode>(oRowNodes);
                oRowNodes.Clear();
                for (int i = 0; i < oView.Count; i++)
                {
                    DataRow r = oView[i].Row;
                    if (!oOld.TryGetValue(r, out TreeListNode n)) n = new TreeListNode(i, oNodes) { oRow = r };
                    n.Id = t.Rows.IndexOf(r) >= 0 ? t.Rows.IndexOf(r) : i;
                    n.Nodes.List.Clear();
                    oRowNodes[r] = n;
                    aRows.Add(n);
                    if (bHier) { string k = Convert.ToString(r[KeyFieldName]); if (!oKeys.ContainsKey(k)) oKeys[k] = n; }
                    if (!string.IsNullOrEmpty(ImageIndexFieldName) && t.Columns.Contains(ImageIndexFieldName) && int.TryParse(Convert.ToString(r[ImageIndexFieldName]), out int iImg)) n.ImageIndex = iImg;
                }
                oNodes.List.Clear();
                string sRoot = Convert.ToString(RootValue);
                foreach (TreeListNode n in aRows)
                {
                    TreeListNode p = null;
                    if (bHier)
                    {
                        object v = n.oRow[ParentFieldName];
                        string s = Convert.ToString(v);
                        if (v != DBNull.Value && s != sRoot && oKeys.TryGetValue(s, out TreeListNode q) && q != n && !q.IsChildOf(n)) p = q;
                    }
                    if (p == null) oNodes.AddInternal(n); else p.Nodes.AddInternal(n);
                }
                foreach (TreeListNode n in oOld.Values)
                    if (!oRowNodes.ContainsKey(n.oRow)) { Selection.RemoveSilent(n); if (oFocusedNode == n) oFocusedNode = null; }
                ApplySort(oNodes);
            }
            finally { bBuilding = false; }
            if (oFocusedNode == null && oNodes.Count > 0)
            {
                oFocusedNode = oNodes.FirstNode;
                if (bSilentFocus) return;
                if (Selection.Count == 0) Selection.Add(oFocusedNode);
                OnFocusedNodeSet(null);
            }
        }
        private bool bSilentFocus;

        public object GetDataRecordByNode(TreeListNode oNode)
        {
            if (oNode?.oRow == null || oView == null) return null;
            for (int i = 0; i < oView.Count; i++) if (oView[i].Row == oNode.oRow) return oView[i];
            return null;
        }

        // Adds a node from an array of values (one per column) or a data row; in a bound tree it adds the row to the table.
        public TreeListNode AppendNode(object oNodeData, TreeListNode oParentNode)
        {
            if (oView != null)
            {
                DataRow r = oNodeData as DataRow;
                if (r == null || r.Table != oView.Table)
                {
                    DataRow rNew = oView.Table.NewRow();
                    CopyValues(oNodeData, (c, v) => { if (oView.Table.Columns.Contains(c.FieldName)) rNew[c.FieldName] = v ?? DBNull.Value; });
                    if (r != null) foreach (DataColumn c in oView.Table.Columns) if (r.Table.Columns.Contains(c.ColumnName)) rNew[c] = r[c.ColumnName];
                    r = rNew;
                }
                if (oParentNode != null && !string.IsNullOrEmpty(ParentFieldName) && !string.IsNullOrEmpty(KeyFieldName) && oView.Table.Columns.Contains(ParentFieldName) && oView.Table.Columns.Contains(KeyFieldName)) r[ParentFieldName] = oParentNode.GetValue(KeyFieldName) ?? DBNull.Value;
                if (r.RowState == DataRowState.Detached) oView.Table.Rows.Add(r);
                bDirty = true;
                EnsureNodes();
                oRowNodes.TryGetValue(r, out TreeListNode nb);
                Invalidate();
                return nb;
            }
            TreeListNodes oOwner = oParentNode == null ? oNodes : oParentNode.Nodes;
            var n = new TreeListNode(iNextId++, oOwner);
            CopyValues(oNodeData, (c, v) => n.oValues[c] = v);
            oOwner.AddInternal(n);
            if (oFocusedNode == null && iUpdate == 0) FocusedNode = n;
            NodeChanged?.Invoke(this, new NodeChangedEventArgs(n));
            if (iUpdate == 0) Invalidate();
            return n;
        }

        private void CopyValues(object oNodeData, Action<TreeListColumn, object> aSet)
        {
            if (oNodeData is object[] a) { for (int i = 0; i < a.Length && i < Columns.Count; i++) aSet(Columns[i], a[i]); }
            else if (oNodeData is DataRow r) { foreach (TreeListColumn c in Columns) if (r.Table.Columns.Contains(c.FieldName)) aSet(c, r[c.FieldName]); }
            else if (oNodeData is IList l) { for (int i = 0; i < l.Count && i < Columns.Count; i++) aSet(Columns[i], l[i]); }
        }

        public void DeleteNode(TreeListNode oNode)
        {
            if (oNode == null) return;
            CloseEditor();
            foreach (TreeListNode c in oNode.Nodes.List.ToArray()) DeleteNode(c);
            if (oNode.oRow != null && oNode.oRow.RowState != DataRowState.Detached && oNode.oRow.RowState != DataRowState.Deleted)
            {
                oRowNodes.Remove(oNode.oRow);
                oNode.oRow.Delete();
            }
            oNode.owner.RemoveInternal(oNode);
            Selection.RemoveSilent(oNode);
            if (oFocusedNode == oNode) { oFocusedNode = null; FocusedNode = oNodes.FirstNode; }
            NodeChanged?.Invoke(this, new NodeChangedEventArgs(oNode));
            Invalidate();
        }

        public void ClearNodes()
        {
            CloseEditor();
            oNodes.List.Clear();
            // the ids are the indexes of the node records, so a rebuilt tree numbers its nodes afresh
            iNextId = 0;
            oRowNodes.Clear();
            Selection.ClearSilent();
            TreeListNode oOld = oFocusedNode;
            oFocusedNode = null;
            if (oOld != null) FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(null));
            Invalidate();
        }

        public TreeListNode FindNodeByID(int iId) => AllNodes().FirstOrDefault(n => n.Id == iId);
        public TreeListNode FindNodeByFieldValue(string sFieldName, object oValue)
        {
            string s = Convert.ToString(oValue);
            return AllNodes().FirstOrDefault(n => { object v = n.GetValue(sFieldName); return Equals(v, oValue) || Convert.ToString(v) == s; });
        }

        internal IEnumerable<TreeListNode> AllNodes()
        {
            EnsureNodes();
            var aStack = new Stack<TreeListNode>(oNodes.List.AsEnumerable().Reverse());
            while (aStack.Count > 0)
            {
                TreeListNode n = aStack.Pop();
                yield return n;
                for (int i = n.Nodes.Count - 1; i >= 0; i--) aStack.Push(n.Nodes[i]);
            }
        }


        internal TreeListColumn ResolveColumn(object oColumnId)
        {
            if (oColumnId is TreeListColumn c) return c;
            if (oColumnId is string s) return Columns[s];
            if (oColumnId is int i) return i >= 0 && i < Columns.Count ? Columns[i] : null;
            return null;
        }

        internal void OnNodeValueSet(TreeListNode oNode, TreeListColumn oColumn, object oValue)
        {
            if (oColumn != null) CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(oNode, oColumn, oValue));
            if (iUpdate == 0) Invalidate();
        }

        internal void OnNodeExpandedChanged(TreeListNode oNode)
        {
            // Expanding raises AfterExpand, but collapsing raises only NodeChanged, because this
            // stub has no collapse event. DevExpress also raises AfterCollapse when a node
            // collapses.
            if (oNode.Expanded) AfterExpand?.Invoke(this, new NodeEventArgs(oNode));
            NodeChanged?.Invoke(this, new NodeChangedEventArgs(oNode));
            if (iUpdate == 0) { CloseEditor(); Invalidate(); }
        }

        internal void OnSelectionChanged() { SelectionChanged?.Invoke(this, EventArgs.Empty); Invalidate(); }
        internal void OnColumnsChanged() { if (iUpdate == 0) Invalidate(); }

        internal void OnSortChanged(TreeListColumn oColumn)
        {
            // Setting one column's SortOrder here clears every other column's order, so at most
            // one column sorts at a time. In DevExpress each column keeps its own SortOrder, and
            // nodes are sorted by several columns at once.
            if (oColumn.SortOrder != SortOrder.None)
                foreach (TreeListColumn c in Columns) if (c != oColumn) c.SetSortSilent(SortOrder.None);
            ApplySort(oNodes);
            Invalidate();
        }

        public void ClearSorting() { foreach (TreeListColumn c in Columns) c.SetSortSilent(SortOrder.None); bDirty = oView != null; EnsureNodes(); Invalidate(); }

        private void ApplySort(TreeListNodes oOwner)
        {
            TreeListColumn oSort = null;
            foreach (TreeListColumn c in Columns) if (c.SortOrder != SortOrder.None) { oSort = c; break; }
            if (oSort != null)
            {
                var aSorted = oOwner.List.OrderBy(n => n.GetValue(oSort), new ValueComparer()).ToList();
                if (oSort.SortOrder == SortOrder.Descending) aSorted.Reverse();
                oOwner.List.Clear();
                oOwner.List.AddRange(aSorted);
            }
            foreach (TreeListNode n in oOwner.List) ApplySort(n.Nodes);
        }

        private class ValueComparer : IComparer<object>
        {
            public int Compare(object a, object b)
            {
                if (a == DBNull.Value) a = null;
                if (b == DBNull.Value) b = null;
                if (a == null) return b == null ? 0 : -1;
                if (b == null) return 1;
                if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
                return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
            }
        }

        // ---- focus and selection ----
        public TreeListNode FocusedNode
        {
            get { EnsureNodes(); return oFocusedNode; }
            set { SetFocusedNodeCore(value, false, false); }
        }

        public void SetFocusedNode(TreeListNode oNode) { FocusedNode = oNode; }

        private void SetFocusedNodeCore(TreeListNode oNode, bool bCtrl, bool bShift)
        {
            TreeListNode oOld = oFocusedNode;
            if (oNode != oOld)
            {
                // The args here have no way to refuse the change, so focus always moves once this
                // handler returns. DevExpress's BeforeFocusNodeEventArgs has CanFocus, which a
                // handler can clear to keep the old node focused.
                BeforeFocusNode?.Invoke(this, new BeforeFocusNodeEventArgs(oNode));
                CloseEditor();
                oFocusedNode = oNode;
            }
            if (OptionsSelection.MultiSelect && bCtrl) { if (oNode != null) { if (Selection.Contains(oNode)) Selection.Remove(oNode); else Selection.Add(oNode); } }
            else if (OptionsSelection.MultiSelect && bShift && oAnchorNode != null && oNode != null)
            {
                var aList = VisibleNodesList();
                int iAnchor = aList.IndexOf(oAnchorNode), iNode = aList.IndexOf(oNode);
                if (iAnchor >= 0 && iNode >= 0) { Selection.ClearSilent(); Selection.Add(aList.GetRange(Math.Min(iAnchor, iNode), Math.Abs(iNode - iAnchor) + 1)); }
            }
            else if (!(Selection.Count == 1 && Selection[0] == oNode)) Selection.Set(oNode);
            if (!bShift) oAnchorNode = oNode;
            if (oNode != oOld) OnFocusedNodeSet(oOld);
            MakeNodeVisible(oNode);
            Invalidate();
        }

        private void OnFocusedNodeSet(TreeListNode oOld)
        {
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(oFocusedNode));
            AfterFocusNode?.Invoke(this, new NodeEventArgs(oFocusedNode));
        }

        /// <summary>
        /// FocusedColumn is private in this stub, so code outside the control can't read or set it;
        /// only a click on a focusable column changes it. In DevExpress, TreeList.FocusedColumn is
        /// public.
        /// </summary>
        private TreeListColumn FocusedColumn
        {
            get { return oFocusedColumn; }
            set
            {
                if (oFocusedColumn == value) return;
                CloseEditor();
                oFocusedColumn = value;
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(value));
                Invalidate();
            }
        }

        public void MoveFirst() { FocusedNode = VisibleNodesList().FirstOrDefault(); }
        public void ExpandAll() { BeginUpdate(); foreach (TreeListNode n in AllNodes().ToList()) n.Expanded = true; EndUpdate(); }
        public void CollapseAll() { BeginUpdate(); foreach (TreeListNode n in AllNodes().ToList()) n.Expanded = false; EndUpdate(); }

        public void MakeNodeVisible(TreeListNode oNode)
        {
            if (oNode == null) return;
            bool bChanged = false;
            for (TreeListNode p = oNode.ParentNode; p != null; p = p.ParentNode) if (!p.Expanded) { p.SetExpandedSilent(true); bChanged = true; }
            if (bChanged) Invalidate();
            UpdateScroll();
            int i = aVisible.IndexOf(oNode);
            if (i < 0) return;
            int iRows = Math.Max(1, (DataArea.Height) / RowHeight);
            if (i < oVScroll.Value) oVScroll.Value = i;
            else if (i >= oVScroll.Value + iRows) oVScroll.Value = Math.Min(Math.Max(0, oVScroll.Maximum), i - iRows + 1);
        }

        public void BeginUpdate() { iUpdate++; }
        public void EndUpdate() { if (iUpdate > 0) iUpdate--; if (iUpdate == 0) { EnsureNodes(); Invalidate(); } }

        // ---- editing ----
        private void ShowEditor()
        {
            // ShowEditor is private in this stub, so an editor opens only from a mouse click or
            // from F2 or Enter. In DevExpress, TreeList.ShowEditor is public.
            CloseEditor();
            TreeListNode n = oFocusedNode;
            TreeListColumn c = oFocusedColumn ?? VisibleColumns().FirstOrDefault();
            if (n == null || c == null || !CanEdit(c)) return;
            Rectangle r = CellBounds(n, c);
            if (r.IsEmpty) return;
            RepositoryItem oItem = c.ColumnEdit ?? new RepositoryItemTextEdit();
            BaseEdit oEdit = oItem.CreateEditor();
            oEdit.Bounds = r;
            oEdit.EditValue = n.GetValue(c);
            oEdit.EditValueChanged += (s, a) =>
            {
                if (oEditNode == null) return;
                var ev = new CellValueChangedEventArgs(oEditNode, oEditColumn, ((BaseEdit)s).EditValue);
                CellValueChanging?.Invoke(this, ev);
            };
            oEdit.KeyDown += Editor_KeyDown;
            oEdit.Leave += (s, a) => { if (ActiveEditor == s) { PostEditor(); CloseEditor(); } };
            oEditNode = n; oEditColumn = c;
            ActiveEditor = oEdit;
            Controls.Add(oEdit);
            oEdit.BringToFront();
            oEdit.Focus();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { PostEditor(); CloseEditor(); Focus(); e.Handled = true; }
            else if (e.KeyCode == Keys.Escape) { CancelCurrentEdit(); e.Handled = true; }
        }

        private bool CanEdit(TreeListColumn c) => OptionsBehavior.Editable && c.OptionsColumn.AllowEdit;

        public bool PostEditor()
        {
            if (ActiveEditor == null || oEditNode == null) return true;
            if (!ActiveEditor.DoValidate()) return false;
            object v = ActiveEditor.EditValue;
            if (!ActiveEditor.Properties.ReadOnly && !oEditColumn.OptionsColumn.ReadOnly && !Equals(v, oEditNode.GetValue(oEditColumn)))
                oEditNode.SetValue(oEditColumn, v);
            return true;
        }

        public void CloseEditor()
        {
            if (ActiveEditor == null) return;
            BaseEdit o = ActiveEditor;
            ActiveEditor = null;
            oEditNode = null; oEditColumn = null;
            Controls.Remove(o);
            o.Dispose();
            Invalidate();
        }

        /// <summary>
        /// CancelCurrentEdit is private here, so outside code can only post or close the editor;
        /// inside, Escape calls it. In DevExpress, TreeList.CancelCurrentEdit is public.
        /// </summary>
        private void CancelCurrentEdit() { if (ActiveEditor != null) { oEditNode = null; CloseEditor(); Focus(); } }
        public bool EndCurrentEdit() { bool b = PostEditor(); CloseEditor(); return b; }

        // ---- layout and painting ----
        private int HeaderHeight => OptionsView.ShowColumns ? RowHeight + 2 : 0;
        // made once, not left to the finalizer by every paint
        private Font oIndicatorFont;
        private int IndicatorWidth => OptionsView.ShowIndicator ? 14 : 0;
        private Rectangle DataArea
        {
            get
            {
                Rectangle r = ClientRectangle;
                if (oVScroll.Visible) r.Width -= oVScroll.Width;
                if (oHScroll.Visible) r.Height -= oHScroll.Height;
                r.Y += HeaderHeight; r.Height -= HeaderHeight;
                return r;
            }
        }

        internal int VisibleColumnCount => Columns.Cast<TreeListColumn>().Count(c => c.Visible);
        internal List<TreeListColumn> VisibleColumns() => Columns.Cast<TreeListColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ThenBy(c => c.AbsoluteIndex).ToList();
        internal bool IsFirstVisible(TreeListColumn c) => VisibleColumns().FirstOrDefault() == c;

        internal List<TreeListNode> VisibleNodesList()
        {
            EnsureNodes();
            var a = new List<TreeListNode>();
            AddVisible(oNodes, a);
            return a;
        }
        private static void AddVisible(TreeListNodes oOwner, List<TreeListNode> a)
        {
            foreach (TreeListNode n in oOwner.List) { if (!n.Visible) continue; a.Add(n); if (n.Expanded) AddVisible(n.Nodes, a); }
        }

        internal int IndentOf(TreeListNode n)
        {
            int i = n.Level * iIndent + (OptionsView.ShowRoot ? iIndent : 0);
            if (SelectImageList is ImageList il && il.Images.Count > 0) i += il.ImageSize.Width + 2;
            return i;
        }

        private int[] ColumnWidths(List<TreeListColumn> aCols, int iAvail)
        {
            var a = aCols.Select(c => Math.Max(20, c.Width)).ToArray();
            if (OptionsView.AutoWidth && a.Length > 0)
            {
                int iTotal = a.Sum();
                int iFixed = aCols.Where(c => c.OptionsColumn.FixedWidth).Sum(c => c.Width);
                int iFree = Math.Max(1, iTotal - iFixed);
                int iRest = Math.Max(0, iAvail - iFixed);
                for (int i = 0; i < a.Length; i++) if (!aCols[i].OptionsColumn.FixedWidth) a[i] = Math.Max(10, a[i] * iRest / iFree);
            }
            return a;
        }

        private void UpdateScroll()
        {
            aVisible = VisibleNodesList();
            int iRows = Math.Max(1, (ClientSize.Height - HeaderHeight - (oHScroll.Visible ? oHScroll.Height : 0)) / RowHeight);
            bool bV = aVisible.Count > iRows;
            if (oVScroll.Visible != bV) oVScroll.Visible = bV;
            oVScroll.Maximum = Math.Max(0, aVisible.Count - 1);
            oVScroll.LargeChange = iRows;
            if (!bV && oVScroll.Value != 0) oVScroll.Value = 0;
            int iWidth = IndicatorWidth + VisibleColumns().Sum(c => Math.Max(20, c.Width));
            int iClient = ClientSize.Width - (bV ? oVScroll.Width : 0);
            bool bH = !OptionsView.AutoWidth && iWidth > iClient;
            if (oHScroll.Visible != bH) oHScroll.Visible = bH;
            oHScroll.Maximum = Math.Max(0, iWidth);
            oHScroll.LargeChange = Math.Max(1, iClient);
        }

        private Rectangle CellBounds(TreeListNode n, TreeListColumn c)
        {
            UpdateScroll();
            int i = aVisible.IndexOf(n);
            if (i < 0) return Rectangle.Empty;
            Rectangle rData = DataArea;
            int y = rData.Top + (i - oVScroll.Value) * RowHeight;
            var aCols = VisibleColumns();
            int[] aW = ColumnWidths(aCols, rData.Width - IndicatorWidth);
            int x = rData.Left + IndicatorWidth - (oHScroll.Visible ? oHScroll.Value : 0);
            for (int k = 0; k < aCols.Count; k++)
            {
                if (aCols[k] == c)
                {
                    int iInd = k == 0 ? IndentOf(n) : 0;
                    return new Rectangle(x + iInd, y, Math.Max(10, aW[k] - iInd), RowHeight);
                }
                x += aW[k];
            }
            return Rectangle.Empty;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            EnsureNodes();
            UpdateScroll();
            Graphics g = pe.Graphics;
            g.Clear(BackColor);
            var aCols = VisibleColumns();
            Rectangle rData = DataArea;
            int[] aW = ColumnWidths(aCols, rData.Width - IndicatorWidth);
            int xStart = rData.Left + IndicatorWidth - (oHScroll.Visible ? oHScroll.Value : 0);
            Font oHeaderFont = Appearance.HeaderPanel.Options.UseFont ? Appearance.HeaderPanel.Font : Font;

            if (OptionsView.ShowColumns)
            {
                var rHead = new Rectangle(0, 0, rData.Width, HeaderHeight);
                g.FillRectangle(SystemBrushes.Control, rHead);
                int x = xStart;
                for (int k = 0; k < aCols.Count; k++)
                {
                    var r = new Rectangle(x, 0, aW[k], HeaderHeight);
                    ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner);
                    Font f = aCols[k].AppearanceHeader.Options.UseFont ? aCols[k].AppearanceHeader.Font : oHeaderFont;
                    string s = aCols[k].Caption + (aCols[k].SortOrder == SortOrder.Ascending ? " \u25B2" : aCols[k].SortOrder == SortOrder.Descending ? " \u25BC" : "");
                    TextRenderer.DrawText(g, s, f, Rectangle.Inflate(r, -3, 0), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                    x += aW[k];
                }
            }

            g.SetClip(rData);
            for (int i = oVScroll.Value; i < aVisible.Count; i++)
            {
                int y = rData.Top + (i - oVScroll.Value) * RowHeight;
                if (y > rData.Bottom) break;
                TreeListNode n = aVisible[i];
                bool bSel = Selection.Contains(n);
                bool bFocused = n == oFocusedNode;
                var rRow = new Rectangle(rData.Left, y, rData.Width, RowHeight);
                if (OptionsView.ShowIndicator)
                {
                    g.FillRectangle(SystemBrushes.Control, rRow.Left, y, IndicatorWidth, RowHeight);
                    if (bFocused) TextRenderer.DrawText(g, "\u25B6", oIndicatorFont ?? (oIndicatorFont = new Font(Font.FontFamily, 6f)), new Rectangle(rRow.Left, y, IndicatorWidth, RowHeight), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                }
                int x = xStart;
                for (int k = 0; k < aCols.Count; k++)
                {
                    TreeListColumn c = aCols[k];
                    var rCell = new Rectangle(x, y, aW[k], RowHeight);
                    var oApp = new AppearanceObject();
                    oApp.Assign(c.AppearanceCell);
                    AppearanceObject oRowApp = i % 2 == 0 ? Appearance.EvenRow : Appearance.OddRow;
                    if (oRowApp.Options.UseBackColor || oRowApp.Options.UseForeColor) { if (!oRowApp.BackColor.IsEmpty) oApp.BackColor = oRowApp.BackColor; if (!oRowApp.ForeColor.IsEmpty) oApp.ForeColor = oRowApp.ForeColor; }
                    NodeCellStyle?.Invoke(this, new GetCustomNodeCellStyleEventArgs(n, oApp));
                    Color cBack = oApp.BackColor.IsEmpty ? BackColor : oApp.BackColor;
                    Color cFore = oApp.ForeColor.IsEmpty ? ForeColor : oApp.ForeColor;
                    if (bSel && (bFocused ? OptionsSelection.EnableAppearanceFocusedRow : true) && !(bFocused && c == oFocusedColumn && !OptionsSelection.EnableAppearanceFocusedCell))
                    { cBack = Focused || ContainsFocus ? SystemColors.Highlight : SystemColors.ControlLight; cFore = Focused || ContainsFocus ? SystemColors.HighlightText : SystemColors.ControlText; }
                    int iInd = k == 0 ? IndentOf(n) : 0;
                    using (var b = new SolidBrush(cBack)) g.FillRectangle(b, new Rectangle(rCell.X + iInd, rCell.Y, rCell.Width - iInd, rCell.Height));
                    if (k == 0) DrawTreePart(g, n, rCell);
                    var rText = new Rectangle(rCell.X + iInd + 2, rCell.Y, Math.Max(0, rCell.Width - iInd - 4), rCell.Height);
                    object oValue = n.GetValue(c);
                    if (c.ColumnEdit is RepositoryItemCheckEdit ce)
                    {
                        var eState = ce.GetCheckState(oValue);
                        int iSize = Math.Min(13, RowHeight - 4);
                        ControlPaint.DrawCheckBox(g, new Rectangle(rText.X + Math.Max(0, (rText.Width - iSize) / 2), y + (RowHeight - iSize) / 2, iSize, iSize), eState == CheckState.Checked ? ButtonState.Checked : eState == CheckState.Indeterminate ? ButtonState.Inactive : ButtonState.Normal);
                    }
                    else
                    {
                        var eFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;
                        HorzAlignment h = oApp.TextOptions.HAlignment;
                        eFlags |= h == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : h == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
                        Font f = oApp.Options.UseFont ? oApp.Font : Font;
                        TextRenderer.DrawText(g, c.GetDisplayText(oValue), f, rText, cFore, eFlags);
                    }
                    g.DrawLine(SystemPens.ControlLight, rCell.Right - 1, y, rCell.Right - 1, y + RowHeight - 1);
                    if (bFocused && c == oFocusedColumn && OptionsView.ShowFocusedFrame && ContainsFocus) ControlPaint.DrawFocusRectangle(g, rText);
                    x += aW[k];
                }
                if (OptionsView.ShowHorzLines) g.DrawLine(SystemPens.ControlLight, rRow.Left, y + RowHeight - 1, x, y + RowHeight - 1);
            }
            g.ResetClip();
            ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        private void DrawTreePart(Graphics g, TreeListNode n, Rectangle rCell)
        {
            int x = rCell.X + n.Level * iIndent;
            int yMid = rCell.Y + rCell.Height / 2;
            if (OptionsView.ShowRoot || n.Level > 0)
            {
                if (n.HasChildren)
                {
                    var r = new Rectangle(x + 3, yMid - 5, 9, 9);
                    g.FillRectangle(SystemBrushes.Window, r);
                    g.DrawRectangle(SystemPens.ControlDark, r);
                    g.DrawLine(SystemPens.ControlText, r.X + 2, yMid, r.Right - 2, yMid);
                    if (!n.Expanded) g.DrawLine(SystemPens.ControlText, r.X + 4, r.Y + 2, r.X + 4, r.Bottom - 2);
                }
                x += iIndent;
            }
            if (SelectImageList is ImageList il && il.Images.Count > 0)
            {
                int iImg = n.ImageIndex;
                if (iImg >= 0 && iImg < il.Images.Count) g.DrawImage(il.Images[iImg], x, yMid - il.ImageSize.Height / 2, il.ImageSize.Width, il.ImageSize.Height);
            }
        }

        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            UpdateScroll();
            var h = new TreeListHitInfo();
            Rectangle rData = DataArea;
            var aCols = VisibleColumns();
            int[] aW = ColumnWidths(aCols, rData.Width - IndicatorWidth);
            int xStart = rData.Left + IndicatorWidth - (oHScroll.Visible ? oHScroll.Value : 0);
            if (oVScroll.Visible && oVScroll.Bounds.Contains(pt)) { h.HitInfoType = HitInfoType.VScrollBar; return h; }
            if (oHScroll.Visible && oHScroll.Bounds.Contains(pt)) { h.HitInfoType = HitInfoType.HScrollBar; return h; }
            TreeListColumn oCol = null;
            int xCol = xStart;
            for (int k = 0; k < aCols.Count; k++) { if (pt.X >= xCol && pt.X < xCol + aW[k]) { oCol = aCols[k]; break; } xCol += aW[k]; }
            if (pt.Y < rData.Top)
            {
                h.Column = oCol;
                h.HitInfoType = oCol != null ? HitInfoType.Column : HitInfoType.ColumnPanel;
                return h;
            }
            int i = (pt.Y - rData.Top) / RowHeight + oVScroll.Value;
            if (i < 0 || i >= aVisible.Count) { h.HitInfoType = HitInfoType.Empty; return h; }
            TreeListNode n = aVisible[i];
            h.Node = n;
            if (pt.X < rData.Left + IndicatorWidth) { h.HitInfoType = HitInfoType.RowIndicator; return h; }
            if (oCol == null) { h.HitInfoType = HitInfoType.Row; return h; }
            h.Column = oCol;
            if (oCol == aCols[0])
            {
                int x = xStart + n.Level * iIndent;
                if (OptionsView.ShowRoot || n.Level > 0) { if (pt.X < x + iIndent) { h.HitInfoType = n.HasChildren ? HitInfoType.Button : HitInfoType.Row; return h; } x += iIndent; }
                if (pt.X < xStart + IndentOf(n)) { h.HitInfoType = HitInfoType.SelectImage; return h; }
            }
            h.HitInfoType = HitInfoType.Cell;
            return h;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused && !ContainsFocus) Focus();
            TreeListHitInfo h = CalcHitInfo(e.Location);
            base.OnMouseDown(e);
            if (DXMouseEventArgs.GetMouseArgs(e).Handled) return;
            if (h.Node == null) return;
            if (h.HitInfoType == HitInfoType.Button && e.Button == MouseButtons.Left) { h.Node.Expanded = !h.Node.Expanded; return; }
            bool bWasFocused = h.Node == oFocusedNode && h.Column == oFocusedColumn;
            if (e.Button == MouseButtons.Right && Selection.Contains(h.Node) && OptionsSelection.MultiSelect) { oFocusedColumn = h.Column ?? oFocusedColumn; return; }
            SetFocusedNodeCore(h.Node, (ModifierKeys & Keys.Control) != 0, (ModifierKeys & Keys.Shift) != 0);
            if (h.Column != null && h.Column.OptionsColumn.AllowFocus) FocusedColumn = h.Column;
            if (e.Button == MouseButtons.Left && h.HitInfoType == HitInfoType.Cell && h.Column != null && oFocusedNode == h.Node && CanEdit(h.Column)
                && (bWasFocused || OptionsBehavior.ImmediateEditor || h.Column.ColumnEdit is RepositoryItemCheckEdit))
            {
                ShowEditor();
                if (ActiveEditor is CheckEdit ce && !ce.Properties.ReadOnly) ce.Checked = !ce.Checked;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!oVScroll.Visible) return;
            int v = oVScroll.Value - Math.Sign(e.Delta) * 3;
            oVScroll.Value = Math.Max(0, Math.Min(oVScroll.Maximum - oVScroll.LargeChange + 1, v));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode) { case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown: return true; }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            var a = VisibleNodesList();
            int i = a.IndexOf(oFocusedNode);
            int iPage = Math.Max(1, DataArea.Height / RowHeight);
            bool bCtrl = e.Control, bShift = e.Shift;
            TreeListNode oTarget = null;
            switch (e.KeyCode)
            {
                case Keys.Up: if (i > 0) oTarget = a[i - 1]; break;
                case Keys.Down: if (i + 1 < a.Count) oTarget = a[i + 1]; break;
                case Keys.Home: oTarget = a.FirstOrDefault(); break;
                case Keys.End: oTarget = a.LastOrDefault(); break;
                case Keys.PageUp: if (a.Count > 0) oTarget = a[Math.Max(0, i - iPage)]; break;
                case Keys.PageDown: if (a.Count > 0) oTarget = a[Math.Min(a.Count - 1, i + iPage)]; break;
                case Keys.Left: if (oFocusedNode != null) { if (oFocusedNode.Expanded && oFocusedNode.HasChildren) oFocusedNode.Expanded = false; else if (oFocusedNode.ParentNode != null) oTarget = oFocusedNode.ParentNode; } break;
                case Keys.Right: if (oFocusedNode != null && oFocusedNode.HasChildren) { if (!oFocusedNode.Expanded) oFocusedNode.Expanded = true; else oTarget = oFocusedNode.Nodes.FirstNode; } break;
                case Keys.Add: if (oFocusedNode != null) oFocusedNode.Expanded = true; break;
                case Keys.Subtract: if (oFocusedNode != null) oFocusedNode.Expanded = false; break;
                case Keys.F2: case Keys.Enter: ShowEditor(); break;
            }
            if (oTarget != null) { SetFocusedNodeCore(oTarget, false, bShift); e.Handled = true; }
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
        protected override void OnResize(EventArgs e) { CloseEditor(); base.OnResize(e); Invalidate(); }
    }
}
