// Stands in for the vendor control library's DevExpress.XtraEditors panels, popup container, track bars and form.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public PopupContainerControl PopupControl { get; set; }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;
    }

    public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar
    {
        public int Middle { get; set; }
        public ScrollThumbStyle ScrollThumbStyle { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form { }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { BorderStyle = BorderStyle.FixedSingle; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SplitterControl : Splitter { }

    // Holds the controls that a PopupContainerEdit drops down; hidden until then.
    public class PopupContainerControl : PanelControl
    {
        public PopupContainerControl() { Visible = false; BorderStyle = BorderStyle.FixedSingle; }
    }


    public class PopupContainerEdit : PopupBaseEdit
    {
        private ToolStripDropDown oDrop;
        public new RepositoryItemPopupContainerEdit Properties => (RepositoryItemPopupContainerEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupContainerEdit { TextEditStyle = TextEditStyles.DisableTextEditor };
        public event QueryDisplayTextEventHandler QueryDisplayText;

        protected override void ShowEditValue()
        {
            base.ShowEditValue();
            if (QueryDisplayText == null || oInner == null) return;
            var e = new QueryDisplayTextEventArgs(EditValue, oInner.Text);
            QueryDisplayText(this, e);
            bSyncing = true;
            try { oInner.Text = e.DisplayText ?? ""; } finally { bSyncing = false; }
        }

        private void RefreshDisplayText() { ShowEditValue(); }

        /// <summary>
        /// QueryPopUp is never raised before the popup opens in this stub, so a handler cannot stop
        /// it. In DevExpress, setting Cancel in QueryPopUp keeps the popup closed.
        /// </summary>
        protected override void ShowPopup()
        {
            PopupContainerControl oPopup = Properties.PopupControl;
            if (oPopup == null || IsPopupOpen) return;
            Size oSize = oPopup.Size;
            oPopup.Parent?.Controls.Remove(oPopup);
            oPopup.Visible = true;
            var oHost = new ToolStripControlHost(oPopup) { AutoSize = false, Size = oSize, Margin = Padding.Empty, Padding = Padding.Empty };
            oDrop = new ToolStripDropDown { Padding = Padding.Empty };
            oDrop.Items.Add(oHost);
            oDrop.Closed += (s, e) =>
            {
                IsPopupOpen = false;
                Properties.RaiseClosed(this, new ClosedEventArgs(PopupCloseMode.Normal));
                RefreshDisplayText();
            };
            IsPopupOpen = true;
            Properties.RaisePopup(this, EventArgs.Empty);
            oDrop.Show(this, new Point(0, Height));
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); RefreshDisplayText(); }
    }



    // A value on a WinForms TrackBar.
    public class TrackBarControl : BaseEdit
    {
        protected readonly TrackBar oBar = new TrackBar { Dock = DockStyle.Fill, TickStyle = TickStyle.None, AutoSize = false };

        public TrackBarControl()
        {
            Controls.Add(oBar);
            HookInner(oBar);
            oBar.ValueChanged += (s, e) => { if (bSyncing) return; bSyncing = true; try { EditValue = oBar.Value; } finally { bSyncing = false; } };
        }

        public new RepositoryItemTrackBar Properties => (RepositoryItemTrackBar)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTrackBar();
        public event EventHandler ValueChanged;

        public int Value { get { return oBar.Value; } set { EditValue = value; } }

        protected override void OnEditValueChanged() { base.OnEditValueChanged(); ValueChanged?.Invoke(this, EventArgs.Empty); }

        protected override void ShowEditValue()
        {
            ApplyRange();
            if (bSyncing) return;
            bSyncing = true;
            try { int i; if (EditValue != null && int.TryParse(EditValue.ToString(), out i)) oBar.Value = Math.Max(oBar.Minimum, Math.Min(oBar.Maximum, i)); } finally { bSyncing = false; }
        }

        private void ApplyRange()
        {
            int iMax = Math.Max(Properties.Minimum, Properties.Maximum);
            if (oBar.Minimum != Properties.Minimum || oBar.Maximum != iMax) { oBar.Minimum = Properties.Minimum; oBar.Maximum = iMax; }
        }
        protected override void OnPropertiesChanged() { ApplyRange(); }
    }

    public class ZoomTrackBarControl : TrackBarControl
    {
        public new RepositoryItemZoomTrackBar Properties => (RepositoryItemZoomTrackBar)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemZoomTrackBar();
    }
}
