// Stands in for the vendor control library's DevExpress.XtraTab: a WinForms TabControl whose pages are XtraTabPages.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { }
        public XtraTabPage(string sText) : base(sText) { }
        public bool PageVisible { get; set; } = true;
        public bool PageEnabled { get { return Enabled; } set { Enabled = value; } }
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage oPrevPage, XtraTabPage oPage) { PrevPage = oPrevPage; Page = oPage; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangingEventArgs : CancelEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage oPrevPage, XtraTabPage oPage) { PrevPage = oPrevPage; Page = oPage; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class XtraTabPageCollection
    {
        private readonly XtraTabControl oTab;
        public XtraTabPageCollection(XtraTabControl oTab) { this.oTab = oTab; }
        public int Count => oTab.TabPagesBase.Count;
        public XtraTabPage this[int i] => (XtraTabPage)oTab.TabPagesBase[i];
        public void Add(XtraTabPage p) { oTab.TabPagesBase.Add(p); }
        public XtraTabPage Add(string sText) { var p = new XtraTabPage(sText); Add(p); return p; }
        public void AddRange(XtraTabPage[] aPages) { oTab.TabPagesBase.AddRange(aPages); }
        public void Remove(XtraTabPage p) { oTab.TabPagesBase.Remove(p); }
        public void Insert(int i, XtraTabPage p) { oTab.TabPagesBase.Insert(i, p); }
        public bool Contains(XtraTabPage p) => oTab.TabPagesBase.Contains(p);
        public int IndexOf(XtraTabPage p) => oTab.TabPagesBase.IndexOf(p);
        public void Clear() { oTab.TabPagesBase.Clear(); }
        public System.Collections.IEnumerator GetEnumerator() => oTab.TabPagesBase.GetEnumerator();
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage oPrevPage;

        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }

        internal TabPageCollection TabPagesBase => base.TabPages;
        public new XtraTabPageCollection TabPages { get; }
        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;

        public XtraTabPage SelectedTabPage { get { return (XtraTabPage)SelectedTab; } set { SelectedTab = value; } }
        public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            var a = new TabPageChangingEventArgs(SelectedTabPage, e.TabPage as XtraTabPage);
            SelectedPageChanging?.Invoke(this, a);
            e.Cancel = a.Cancel;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            XtraTabPage oPage = SelectedTabPage;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(oPrevPage, oPage));
            oPrevPage = oPage;
        }

        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (oPrevPage == null) oPrevPage = SelectedTabPage; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
