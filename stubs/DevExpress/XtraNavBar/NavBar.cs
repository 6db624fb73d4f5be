// Stands in for the vendor control library's DevExpress.XtraNavBar: a drawn panel of groups with their item links or control containers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar
{
    [Flags]
    public enum NavBarDragDrop { None = 0, Default = 1, AllowDrag = 2, AllowDrop = 4, AllowOuterDrop = 8 }
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }
    public enum NavPaneState { Expanded, Collapsed }

    public class ComponentCollectionItem : Component
    {
        private string sCaption = "";
        public string Name { get; set; } = "";
        public event EventHandler ItemChanged;
        internal NavBarControl NavBar { get; set; }
        public string Caption { get { return sCaption; } set { sCaption = value ?? ""; Changed(); } }
        protected void Changed() { ItemChanged?.Invoke(this, EventArgs.Empty); NavBar?.LayoutGroups(); }
    }

    public class NavElement : ComponentCollectionItem
    {
        private bool bVisible = true;
        private Image oSmallImage, oLargeImage;
        public bool Visible { get { return bVisible; } set { bVisible = value; Changed(); } }
        public string Hint { get; set; } = "";
        public Image SmallImage { get { return oSmallImage; } set { oSmallImage = value; Changed(); } }
        public Image LargeImage { get { return oLargeImage; } set { oLargeImage = value; Changed(); } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class NavBarItem : NavElement
    {
        private bool bEnabled = true;
        public bool Enabled { get { return bEnabled; } set { bEnabled = value; Changed(); } }
        public bool CanDrag { get; set; } = true;
        public event NavBarLinkEventHandler LinkClicked;
        internal void RaiseLinkClicked(NavBarItemLink oLink) => LinkClicked?.Invoke(this, new NavBarLinkEventArgs(oLink));
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem oItem) { Item = oItem; }
        public NavBarItem Item { get; }
        internal NavBarGroup Group { get; set; }
        internal NavBarControl NavBar => Group?.NavBar;
        public string Caption => Item.Caption;
        public bool Visible => Item.Visible;
        public bool Enabled => Item.Enabled;
        internal Rectangle Bounds { get; set; }
        internal void PerformClick()
        {
            if (!Enabled) return;
            Item.RaiseLinkClicked(this);
            NavBar?.RaiseLinkClicked(this);
        }
    }

    public class NavLinkCollection : CollectionBase
    {
        private readonly NavBarGroup oGroup;
        public NavLinkCollection(NavBarGroup oGroup) { this.oGroup = oGroup; }
        public void AddRange(NavBarItemLink[] aLinks) { foreach (var l in aLinks) { l.Group = oGroup; List.Add(l); } oGroup.NavBar?.LayoutGroups(); }
        protected override void OnClearComplete() { oGroup.NavBar?.LayoutGroups(); }
    }

    public class NavBarGroup : NavElement
    {
        private bool bExpanded;
        private NavBarGroupStyle eStyle;
        private int iClientHeight = 100;
        private NavBarGroupControlContainer oContainer;

        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
        public NavLinkCollection ItemLinks { get; }
        public List<NavBarItemLink> VisibleItemLinks => ItemLinks.Cast<NavBarItemLink>().Where(l => l.Visible).ToList();
        public NavBarGroupStyle GroupStyle
        {
            get { return eStyle; }
            set
            {
                eStyle = value;
                if (eStyle == NavBarGroupStyle.ControlContainer && oContainer == null) oContainer = new NavBarGroupControlContainer();
                Changed();
            }
        }
        public int GroupClientHeight { get { return iClientHeight; } set { iClientHeight = value; Changed(); } }
        public NavBarDragDrop DragDropFlags { get; set; }
        public bool NavigationPaneVisible { get; set; } = true;
        internal Rectangle CaptionBounds { get; set; }

        public NavBarGroupControlContainer ControlContainer
        {
            get { return oContainer; }
            set { oContainer = value; Changed(); }
        }

        public bool Expanded
        {
            get { return bExpanded; }
            set
            {
                if (bExpanded == value) return;
                bExpanded = value;
                Changed();
                NavBar?.RaiseGroupExpandedChanged(this);
            }
        }
    }

    public class NavBarGroupControlContainer : Panel
    {
        public NavBarGroupControlContainer() { BackColor = SystemColors.Window; }
    }

    public class NavBarGroupCollection : CollectionBase
    {
        private readonly NavBarControl oNavBar;
        public NavBarGroupCollection(NavBarControl oNavBar) { this.oNavBar = oNavBar; }
        internal NavBarGroup this[int i] => (NavBarGroup)List[i];
        public int Add(NavBarGroup g) { g.NavBar = oNavBar; int i = List.Add(g); oNavBar.LayoutGroups(); return i; }
        public void AddRange(NavBarGroup[] aGroups) { foreach (var g in aGroups) { g.NavBar = oNavBar; List.Add(g); } oNavBar.LayoutGroups(); }
        protected override void OnClearComplete() { oNavBar.LayoutGroups(); }
    }

    public class NavItemCollection : CollectionBase
    {
        private readonly NavBarControl oNavBar;
        public NavItemCollection(NavBarControl oNavBar) { this.oNavBar = oNavBar; }
        public int Add(NavBarItem o) { o.NavBar = oNavBar; return List.Add(o); }
        public void AddRange(NavBarItem[] aItems) { foreach (var o in aItems) Add(o); }
    }

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink oLink) { Link = oLink; }
        public NavBarItemLink Link { get; }
    }
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarGroupEventArgs : EventArgs
    {
        public NavBarGroupEventArgs(NavBarGroup oGroup) { Group = oGroup; }
        public NavBarGroup Group { get; }
    }
    public delegate void NavBarGroupEventHandler(object sender, NavBarGroupEventArgs e);

    public class OptionsNavPane
    {
        private readonly NavBarControl oNavBar;
        private NavPaneState eState;
        public OptionsNavPane(NavBarControl oNavBar) { this.oNavBar = oNavBar; }
        public int ExpandedWidth { get; set; }
        /// <summary>
        /// ShowSplitter, ShowOverflowPanel and ShowExpandButton are only stored. The stub paints no
        /// splitter, overflow panel or expand button for the navigation pane, and collapsing works
        /// only through the NavPaneState setter below. DevExpress draws these parts when they are
        /// enabled.
        /// </summary>
        public bool ShowSplitter { get; set; } = true;
        public bool ShowOverflowPanel { get; set; } = true;
        public bool ShowExpandButton { get; set; } = true;
        public NavPaneState NavPaneState
        {
            get { return eState; }
            set
            {
                if (eState == value) return;
                eState = value;
                if (value == NavPaneState.Collapsed) { if (oNavBar.Width > 40) ExpandedWidth = oNavBar.Width; oNavBar.Width = 32; }
                else if (ExpandedWidth > 0) oNavBar.Width = ExpandedWidth;
                oNavBar.LayoutGroups();
            }
        }
    }

    public class NavBarHitInfo
    {
        public NavBarGroup Group { get; internal set; }
        public NavBarItemLink Link { get; internal set; }
        public bool InGroupButton { get; internal set; }
        public bool InGroupCaption { get; internal set; }
        public bool InLink { get; internal set; }
    }

    // Groups are drawn one under the other: a caption with an expand button, then the item links or the group's control container.
    public class NavBarControl : Panel, ISupportInitialize
    {
        private NavBarGroup oActiveGroup;
        private int iInit;
        private NavBarItemLink oHotLink;
        private BaseViewInfoRegistrator oView = new ExplorerBarViewInfoRegistrator();

        public NavBarControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Groups = new NavBarGroupCollection(this);
            Items = new NavItemCollection(this);
            OptionsNavPane = new OptionsNavPane(this);
            AutoScroll = true;
            BackColor = SystemColors.ControlLight;
        }

        public NavBarGroupCollection Groups { get; }
        public NavItemCollection Items { get; }
        public OptionsNavPane OptionsNavPane { get; }
        public string ContentButtonHint { get; set; }
        public bool AllowSelectedLink { get; set; }
        private NavBarItemLink SelectedLink { get; set; }
        /// <summary>
        /// This value is only stored. The stub handles no dragging or dropping of links, unlike
        /// DevExpress, where these flags (and the matching ones on groups and CanDrag on items)
        /// turn on drag and drop of links between groups.
        /// </summary>
        public NavBarDragDrop DragDropFlags { get; set; }
        /// <summary>
        /// This property is kept but never read by this stub, which draws only each item's or
        /// group's own SmallImage. DevExpress can take link images from the image list assigned
        /// here.
        /// </summary>
        public object SmallImages { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BaseViewInfoRegistrator View { get { return oView; } set { oView = value ?? new ExplorerBarViewInfoRegistrator(); LayoutGroups(); } }
        private bool IsNavigationPane => oView is NavigationPaneViewInfoRegistrator;
        private int GroupCaptionHeight => Font.Height + 10;
        private int LinkHeight => Math.Max(Font.Height + 6, 20);

        public event NavBarGroupEventHandler GroupExpanded;
        public event NavBarGroupEventHandler GroupCollapsed;
        public event NavBarGroupEventHandler ActiveGroupChanged;
        public event NavBarLinkEventHandler LinkClicked;

        public NavBarGroup ActiveGroup
        {
            get { return oActiveGroup ?? (Groups.Count > 0 ? Groups[0] : null); }
            set
            {
                if (oActiveGroup == value) return;
                oActiveGroup = value;
                LayoutGroups();
                if (iInit == 0) ActiveGroupChanged?.Invoke(this, new NavBarGroupEventArgs(value));
            }
        }

        public void BeginInit() { iInit++; }
        public void EndInit() { if (iInit > 0) iInit--; LayoutGroups(); }

        internal void RaiseLinkClicked(NavBarItemLink oLink)
        {
            if (AllowSelectedLink) SelectedLink = oLink;
            LinkClicked?.Invoke(this, new NavBarLinkEventArgs(oLink));
            Invalidate();
        }

        internal void RaiseGroupExpandedChanged(NavBarGroup g)
        {
            if (iInit > 0) return;
            if (g.Expanded) GroupExpanded?.Invoke(this, new NavBarGroupEventArgs(g)); else GroupCollapsed?.Invoke(this, new NavBarGroupEventArgs(g));
        }

        private bool ShowsContent(NavBarGroup g) => IsNavigationPane ? g == ActiveGroup && OptionsNavPane.NavPaneState == NavPaneState.Expanded : g.Expanded;

        // Places the group captions, links and control containers.
        internal void LayoutGroups()
        {
            if (iInit > 0 || IsDisposed) return;
            Point ptScroll = AutoScrollPosition;
            int y = 0;
            int iWidth = ClientSize.Width;
            int iCaption = GroupCaptionHeight;
            var aGroups = Groups.Cast<NavBarGroup>().Where(g => g.Visible).ToList();
            int iPaneContent = Math.Max(40, ClientSize.Height - aGroups.Count * iCaption);
            foreach (NavBarGroup g in Groups) if (g.ControlContainer != null && !aGroups.Contains(g)) g.ControlContainer.Visible = false;
            foreach (NavBarGroup g in aGroups)
            {
                g.CaptionBounds = new Rectangle(0, y, iWidth, iCaption);
                y += iCaption;
                bool bShow = ShowsContent(g);
                if (g.GroupStyle == NavBarGroupStyle.ControlContainer && g.ControlContainer != null)
                {
                    NavBarGroupControlContainer c = g.ControlContainer;
                    if (c.Parent != this) Controls.Add(c);
                    c.Visible = bShow;
                    if (bShow)
                    {
                        int h = IsNavigationPane ? iPaneContent : g.GroupClientHeight;
                        c.Bounds = new Rectangle(2 + ptScroll.X, y + ptScroll.Y, Math.Max(10, iWidth - 4), h);
                        y += h + 2;
                    }
                }
                else if (bShow)
                {
                    int yStart = y;
                    foreach (NavBarItemLink l in g.ItemLinks)
                    {
                        if (!l.Visible) { l.Bounds = Rectangle.Empty; continue; }
                        l.Bounds = new Rectangle(4, y + 2, iWidth - 8, LinkHeight);
                        y += LinkHeight + 2;
                    }
                    y += 4;
                    if (IsNavigationPane) y = Math.Max(y, yStart + iPaneContent);
                }
                else foreach (NavBarItemLink l in g.ItemLinks) l.Bounds = Rectangle.Empty;
                y += 2;
            }
            AutoScrollMinSize = new Size(0, y);
            Invalidate();
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); LayoutGroups(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); LayoutGroups(); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); LayoutGroups(); }
        protected override void OnScroll(ScrollEventArgs se) { base.OnScroll(se); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            Font oFont = Appearance.Options.UseFont ? Appearance.Font : Font;
            using (var oBold = new Font(oFont, FontStyle.Bold))
            using (var oUnder = new Font(oFont, FontStyle.Underline))
            {
                foreach (NavBarGroup grp in Groups)
                {
                    if (!grp.Visible) continue;
                    Rectangle r = grp.CaptionBounds;
                    using (var b = new System.Drawing.Drawing2D.LinearGradientBrush(r.IsEmpty ? new Rectangle(0, 0, 1, 1) : r, SystemColors.ControlLightLight, SystemColors.ControlDark, 90f)) g.FillRectangle(b, r);
                    g.DrawRectangle(SystemPens.ControlDarkDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                    int x = r.X + 6;
                    if (grp.SmallImage != null) { g.DrawImage(grp.SmallImage, x, r.Y + (r.Height - 16) / 2, 16, 16); x += 20; }
                    TextRenderer.DrawText(g, grp.Caption, grp.Appearance.Options.UseFont ? grp.Appearance.Font : oBold, new Rectangle(x, r.Y, r.Width - x - 20, r.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                    if (!IsNavigationPane) TextRenderer.DrawText(g, grp.Expanded ? "\u25B2" : "\u25BC", oFont, GroupButtonBounds(grp), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                    if (!ShowsContent(grp) || grp.GroupStyle == NavBarGroupStyle.ControlContainer) continue;
                    foreach (NavBarItemLink l in grp.ItemLinks)
                    {
                        if (l.Bounds.IsEmpty) continue;
                        int xl = l.Bounds.X + 4;
                        if (l.Item.SmallImage != null) { g.DrawImage(l.Item.SmallImage, xl, l.Bounds.Y + (l.Bounds.Height - 16) / 2, 16, 16); xl += 20; }
                        if (AllowSelectedLink && l == SelectedLink) g.FillRectangle(SystemBrushes.ControlLight, l.Bounds);
                        Color c = !l.Enabled ? SystemColors.GrayText : (l == oHotLink ? SystemColors.HotTrack : SystemColors.ControlText);
                        TextRenderer.DrawText(g, l.Caption, l == oHotLink && l.Enabled ? oUnder : oFont, new Rectangle(xl, l.Bounds.Y, l.Bounds.Right - xl, l.Bounds.Height), c, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                    }
                }
            }
        }

        private static Rectangle GroupButtonBounds(NavBarGroup g) => new Rectangle(g.CaptionBounds.Right - 20, g.CaptionBounds.Y, 18, g.CaptionBounds.Height);

        public NavBarHitInfo CalcHitInfo(Point pt)
        {
            var h = new NavBarHitInfo();
            Point p = new Point(pt.X - AutoScrollPosition.X, pt.Y - AutoScrollPosition.Y);
            foreach (NavBarGroup g in Groups)
            {
                if (!g.Visible) continue;
                if (g.CaptionBounds.Contains(p)) { h.Group = g; h.InGroupCaption = true; h.InGroupButton = !IsNavigationPane && GroupButtonBounds(g).Contains(p); return h; }
                foreach (NavBarItemLink l in g.ItemLinks)
                    if (!l.Bounds.IsEmpty && l.Bounds.Contains(p)) { h.Group = g; h.Link = l; h.InLink = true; return h; }
            }
            return h;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            NavBarItemLink l = CalcHitInfo(e.Location).Link;
            if (l == oHotLink) return;
            oHotLink = l;
            Cursor = l != null && l.Enabled ? Cursors.Hand : Cursors.Default;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); if (oHotLink != null) { oHotLink = null; Invalidate(); } }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left) return;
            NavBarHitInfo h = CalcHitInfo(e.Location);
            if (h.InLink) { h.Link.PerformClick(); return; }
            if (h.InGroupButton) h.Group.Expanded = !h.Group.Expanded;
            else if (h.InGroupCaption && IsNavigationPane) ActiveGroup = h.Group;
        }
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    /// <summary>
    /// These view classes carry no painting logic in this stub. NavBarControl only checks whether
    /// the view is a NavigationPaneViewInfoRegistrator and draws every other view with the same
    /// captions and links. In DevExpress, each registrator selects its own look, so XP, Adv and
    /// plain explorer bars differ there.
    /// </summary>
    public class BaseViewInfoRegistrator { }
    public class ExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator { }
    public class XPExplorerBarViewInfoRegistrator : ExplorerBarViewInfoRegistrator { }
    public class AdvExplorerBarViewInfoRegistrator : ExplorerBarViewInfoRegistrator { }
    public class NavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator { }
}
