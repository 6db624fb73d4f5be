// Stands in for the vendor control library's DevExpress.XtraTab: a WinForms TabControl whose pages are XtraTabPages.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { }

    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage oPrevPage, XtraTabPage oPage) { PrevPage = oPrevPage; Page = oPage; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabPageCollection
    {
        private readonly XtraTabControl oTab;
        public XtraTabPageCollection(XtraTabControl oTab) { this.oTab = oTab; }
        public void AddRange(XtraTabPage[] aPages) { oTab.TabPagesBase.AddRange(aPages); }
        public System.Collections.IEnumerator GetEnumerator() => oTab.TabPagesBase.GetEnumerator();
    }

    /// <summary>
    /// This stub's control derives from the WinForms TabControl, and its pages derive from TabPage.
    /// In DevExpress neither class derives from these, so the WinForms tab members reachable here
    /// are not on the library classes.
    /// </summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage oPrevPage;

        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }

        internal TabPageCollection TabPagesBase => base.TabPages;
        public new XtraTabPageCollection TabPages { get; }
        public event TabPageChangedEventHandler SelectedPageChanged;

        public XtraTabPage SelectedTabPage { get { return (XtraTabPage)SelectedTab; } set { SelectedTab = value; } }
        public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }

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
