// Stand-in for the AddFlow diagram control (Lassalle.Flow): a panel that keeps its nodes and links and draws them as boxes and lines.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Lassalle.Flow
{
    public class Zoom
    {
        public float X { get; set; }
        public float Y { get; set; }
        public Zoom(float fX, float fY) { X = fX; Y = fY; }
    }

    public class Node
    {
        public RectangleF Rect { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public List<Link> OutLinks { get; } = new List<Link>();
        public List<Link> InLinks { get; } = new List<Link>();
        public Node(float fLeft, float fTop, float fWidth, float fHeight, string sText) { Rect = new RectangleF(fLeft, fTop, fWidth, fHeight); Text = sText; }
    }

    public class Link
    {
        public Node Org { get; private set; }
        public Node Dst { get; private set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public Link(Node oOrg, Node oDst, string sText) { Org = oOrg; Dst = oDst; Text = sText; }
    }

    public class AddFlow : Panel
    {
        public List<Node> Nodes { get; } = new List<Node>();
        public List<Link> Links { get; } = new List<Link>();
        public Zoom Zoom { get; set; } = new Zoom(1, 1);
        public GraphicsUnit PageUnit { get; set; } = GraphicsUnit.Pixel;
        /// <summary>
        /// These flags are only stored; this stub has no mouse editing at all, so none of them
        /// changes what the user can do, whereas AddFlow lets the user draw, move, size and relink
        /// nodes and links as they allow.
        /// </summary>
        public bool CanChangeDst { get; set; } = true;
        public bool CanChangeOrg { get; set; } = true;
        public bool CanDrawLink { get; set; } = true;
        public bool CanDrawNode { get; set; } = true;
        public bool CanLabelEdit { get; set; } = true;
        public bool CanMoveNode { get; set; } = true;
        public bool CanMultiLink { get; set; } = true;
        public bool CanReflexLink { get; set; } = true;
        public bool CanSizeNode { get; set; } = true;
        public bool CanStretchLink { get; set; } = true;
        public bool MultiSel { get; set; } = true;

        public AddFlow() { DoubleBuffered = true; AutoScroll = true; }

        public Node AddNode(Node oNode) { Nodes.Add(oNode); Invalidate(); return oNode; }

        public Link AddLink(Link oLink)
        {
            Links.Add(oLink);
            oLink.Org.OutLinks.Add(oLink);
            oLink.Dst.InLinks.Add(oLink);
            Invalidate();
            return oLink;
        }

        public void Clear() { Links.Clear(); Nodes.Clear(); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.ScaleTransform(Zoom.X, Zoom.Y);
            foreach (Link oLink in Links)
                e.Graphics.DrawLine(Pens.Black, Center(oLink.Org.Rect), Center(oLink.Dst.Rect));
            foreach (Node oNode in Nodes)
            {
                e.Graphics.FillRectangle(Brushes.White, oNode.Rect);
                e.Graphics.DrawRectangle(Pens.Black, oNode.Rect.X, oNode.Rect.Y, oNode.Rect.Width, oNode.Rect.Height);
                e.Graphics.DrawString(oNode.Text ?? "", Font, Brushes.Black, oNode.Rect);
            }
        }

        private static PointF Center(RectangleF r) { return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2); }
    }
}
