// Stands in for the vendor control library's DevExpress.Utils appearance, format and tooltip types.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public IFormatProvider Format { get; set; }

        public string GetDisplayText(object oValue)
        {
            if (oValue == null || oValue == DBNull.Value) return "";
            if (!string.IsNullOrEmpty(FormatString) && oValue is IFormattable f)
            {
                if (FormatString.Contains("{")) return string.Format(Format, FormatString, oValue);
                return f.ToString(FormatString, Format);
            }
            return oValue.ToString();
        }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
    }

    public class AppearanceObject
    {
        private Font oFont;
        public Font Font { get { return oFont ?? Control.DefaultFont; } set { oFont = value; Options.UseFont = value != null; } }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public TextOptions TextOptions { get; } = new TextOptions();
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public void Assign(AppearanceObject oSource)
        {
            if (oSource == null) return;
            oFont = oSource.oFont; BackColor = oSource.BackColor; BackColor2 = oSource.BackColor2;
            ForeColor = oSource.ForeColor;
            TextOptions.HAlignment = oSource.TextOptions.HAlignment;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class KeyShortcut
    {
        public KeyShortcut(Keys eKey) { Key = eKey; }
        public Keys Key { get; }
    }

    public class SuperToolTip
    {
        /// <summary>
        /// Empty here, with no items, whereas the DevExpress SuperToolTip holds its title and
        /// content items in an Items collection.
        /// </summary>
        public SuperToolTip() { }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object oObject, string sText) { Object = oObject; Text = sText; }
        public object Object { get; set; }
        public string Text { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control oControl, Point ptMouse) { SelectedControl = oControl; ControlMousePosition = ptMouse; }
        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    // Shows a WinForms tooltip for the controls it is attached to, asking GetActiveObjectInfo for the text.
    public class ToolTipController : Component
    {
        private readonly ToolTip oTip = new ToolTip();
        private object oLastObject;

        public ToolTipController() { }
        public ToolTipController(IContainer oContainer) { oContainer?.Add(this); }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        /// <summary>
        /// Rounded and ShowBeak are only stored; the tip is a plain WinForms ToolTip that neither
        /// changes, whereas DevExpress draws rounded corners and a beak when they are set.
        /// </summary>
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }

        internal void Attach(Control oControl)
        {
            oControl.MouseMove += (s, e) => QueryTip(oControl, e.Location);
            oControl.MouseLeave += (s, e) => { oTip.Hide(oControl); oLastObject = null; };
        }

        private void QueryTip(Control oControl, Point pt)
        {
            if (GetActiveObjectInfo == null) return;
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs(oControl, pt);
            GetActiveObjectInfo(this, e);
            if (e.Info == null) { if (oLastObject != null) oTip.Hide(oControl); oLastObject = null; return; }
            if (Equals(e.Info.Object, oLastObject)) return;
            oLastObject = e.Info.Object;
            oTip.Show(e.Info.Text ?? "", oControl, pt.X + 12, pt.Y + 18, oTip.AutoPopDelay);
        }

        protected override void Dispose(bool bDisposing) { if (bDisposing) oTip.Dispose(); base.Dispose(bDisposing); }
    }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons eButtons, int iClicks, int iX, int iY, int iDelta) : base(eButtons, iClicks, iX, iY, iDelta) { }
        public bool Handled { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }
    }
}
