// Stands in for the vendor control library's check editor view info and painter (DevExpress.XtraEditors.ViewInfo/Drawing, DevExpress.Utils.Drawing).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(RepositoryItem oItem) { Item = oItem; }
        public RepositoryItem Item { get; }
        public object EditValue { get; set; }
        public Rectangle Bounds { get; set; }
        public AppearanceObject Appearance { get; set; } = new AppearanceObject();
        /// <summary>
        /// CalcViewInfo does nothing in this stub, while the library's editors work out their
        /// layout in it; only CheckEditViewInfo overrides it here.
        /// </summary>
        public virtual void CalcViewInfo(Graphics g) { }
    }

    public class CheckEditViewInfo : BaseEditViewInfo
    {
        public CheckEditViewInfo(RepositoryItemCheckEdit oItem) : base(oItem) { }
        public Rectangle CheckBounds { get; private set; }
        public Rectangle CaptionBounds { get; private set; }
        public override void CalcViewInfo(Graphics g)
        {
            var oItem = (RepositoryItemCheckEdit)Item;
            int iSize = Math.Min(13, Math.Max(0, Bounds.Height - 2));
            int iTop = Bounds.Top + (Bounds.Height - iSize) / 2;
            int iTextWidth = string.IsNullOrEmpty(oItem.Caption) ? 0 : (int)g.MeasureString(oItem.Caption, Appearance.Font).Width + 2;
            int iLeft = Bounds.Left + 2;
            if (oItem.GlyphAlignment == HorzAlignment.Center) iLeft = Bounds.Left + Math.Max(2, (Bounds.Width - iSize - iTextWidth) / 2);
            else if (oItem.GlyphAlignment == HorzAlignment.Far) iLeft = Bounds.Right - iSize - 2;
            CheckBounds = new Rectangle(iLeft, iTop, iSize, iSize);
            CaptionBounds = oItem.GlyphAlignment == HorzAlignment.Far
                ? new Rectangle(Bounds.Left + 2, Bounds.Top, Math.Max(0, Bounds.Width - iSize - 6), Bounds.Height)
                : new Rectangle(iLeft + iSize + 2, Bounds.Top, Math.Max(0, Bounds.Right - iLeft - iSize - 2), Bounds.Height);
        }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors.ViewInfo;

    public class BaseEditPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs oArgs) { }
    }

    public class CheckEditPainter : BaseEditPainter
    {
        public override void Draw(ControlGraphicsInfoArgs oArgs)
        {
            var oInfo = (CheckEditViewInfo)oArgs.ViewInfo;
            var oItem = (RepositoryItemCheckEdit)oInfo.Item;
            var g = oArgs.Cache.Graphics;
            var eState = oItem.GetCheckState(oInfo.EditValue);
            // The box is drawn with the system ControlPaint glyph rather than the library's
            // skinned one, and an indeterminate value is drawn as an inactive box.
            ControlPaint.DrawCheckBox(g, oInfo.CheckBounds, eState == CheckState.Checked ? ButtonState.Checked : (eState == CheckState.Indeterminate ? ButtonState.Inactive : ButtonState.Normal));
            if (!string.IsNullOrEmpty(oItem.Caption))
                TextRenderer.DrawText(g, oItem.Caption, oInfo.Appearance.Font, oInfo.CaptionBounds, oInfo.Appearance.ForeColor.IsEmpty ? SystemColors.ControlText : oInfo.Appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public Graphics Graphics { get; }
        /// <summary>
        /// Dispose does nothing here, while the library's GraphicsCache frees the pens and brushes
        /// it has cached.
        /// </summary>
        public void Dispose() { }
    }

    public class ObjectInfoArgs
    {
        public GraphicsCache Cache { get; set; }
        public Rectangle Bounds { get; set; }
    }

    public class ControlGraphicsInfoArgs : ObjectInfoArgs
    {
        public ControlGraphicsInfoArgs(DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo oViewInfo, GraphicsCache oCache, Rectangle rBounds) { ViewInfo = oViewInfo; Cache = oCache; Bounds = rBounds; }
        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo ViewInfo { get; }
    }
}
