// Stands in for the vendor control library's DevExpress.XtraEditors.Repository items (editor settings shared by standalone and in-place editors).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public enum ScrollThumbStyle { Default, ArrowDownRight }

    // Settings and events of an editor. A host (grid, tree, standalone editor) raises the events through the Raise* methods.
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool bReadOnly;
        public string Name { get; set; } = "";
        public bool ReadOnly { get { return bReadOnly; } set { bReadOnly = value; OnPropertiesChanged(); } }

        // Tells the editors showing this item that a setting they show has changed.
        internal event EventHandler PropertiesChanged;
        protected void OnPropertiesChanged() { PropertiesChanged?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// In this stub, only ReadOnly, MaxLength, TextEditStyle, Caption and EndInit raise
        /// PropertiesChanged. Setting AutoHeight here, or any other plain property such as a track
        /// bar's Minimum or Maximum, tells no open editor. In DevExpress, changing a repository
        /// item's properties notifies the editors that use it.
        /// </summary>
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event ConvertEditValueEventHandler ParseEditValue;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event EventHandler Click;
        public event CancelEventHandler Validating;

        public void BeginInit() { }
        public void EndInit() { OnPropertiesChanged(); }

        internal virtual string GetDisplayText(object oEditValue) => DisplayFormat.GetDisplayText(oEditValue);

        // The editor that shows this item's settings, as a grid or tree list opens it in a cell.
        internal virtual BaseEdit CreateEditor()
        {
            BaseEdit oEdit;
            switch (this)
            {
                case RepositoryItemCheckEdit _: oEdit = new CheckEdit(); break;
                case RepositoryItemProgressBar _: oEdit = new ProgressBarControl(); break;
                case RepositoryItemZoomTrackBar _: oEdit = new ZoomTrackBarControl(); break;
                case RepositoryItemTrackBar _: oEdit = new TrackBarControl(); break;
                case RepositoryItemImageComboBox _: oEdit = new ImageComboBoxEdit(); break;
                case RepositoryItemComboBox _: oEdit = new ComboBoxEdit(); break;
                case RepositoryItemLookUpEdit _: oEdit = new LookUpEdit(); break;
                case RepositoryItemDateEdit _: oEdit = new DateEdit(); break;
                case RepositoryItemMemoExEdit _: oEdit = new MemoExEdit(); break;
                case RepositoryItemCheckedComboBoxEdit _: oEdit = new CheckedComboBoxEdit(); break;
                case RepositoryItemPopupContainerEdit _: oEdit = new PopupContainerEdit(); break;
                // RepositoryItemTimeSpanEdit derives from RepositoryItemSpinEdit, so it matches
                // this case and opens as a SpinEdit in this stub. In DevExpress, each item type
                // creates its own editor, a TimeSpanEdit for that one.
                case RepositoryItemSpinEdit _: oEdit = new SpinEdit(); break;
                case RepositoryItemTimeEdit _: oEdit = new TimeEdit(); break;
                case RepositoryItemButtonEdit _: oEdit = new ButtonEdit(); break;
                case RepositoryItemMemoEdit _: oEdit = new MemoEdit(); break;
                // Any item type not listed above opens as a plain TextEdit in this stub. In
                // DevExpress, the item's own registered editor class is created.
                default: oEdit = new TextEdit(); break;
            }
            oEdit.InplaceMode = true;
            oEdit.SetProperties(this);
            return oEdit;
        }

        internal void RaiseEditValueChanged(object oSender, EventArgs e) => EditValueChanged?.Invoke(oSender, e);
        internal bool RaiseEditValueChanging(object oSender, ChangingEventArgs e) { EditValueChanging?.Invoke(oSender, e); return !e.Cancel; }
        internal object RaiseParseEditValue(object oSender, object oValue) { var e = new ConvertEditValueEventArgs(oValue); ParseEditValue?.Invoke(oSender, e); return e.Value; }
        internal void RaiseKeyDown(object oSender, KeyEventArgs e) => KeyDown?.Invoke(oSender, e);
        internal void RaiseKeyUp(object oSender, KeyEventArgs e) => KeyUp?.Invoke(oSender, e);
        internal void RaiseKeyPress(object oSender, KeyPressEventArgs e) => KeyPress?.Invoke(oSender, e);
        internal void RaiseEnter(object oSender, EventArgs e) => Enter?.Invoke(oSender, e);
        internal void RaiseLeave(object oSender, EventArgs e) => Leave?.Invoke(oSender, e);
        internal void RaiseClick(object oSender, EventArgs e) => Click?.Invoke(oSender, e);
        internal void RaiseValidating(object oSender, CancelEventArgs e) => Validating?.Invoke(oSender, e);
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public new void AddRange(IEnumerable<RepositoryItem> aItems) { base.AddRange(aItems); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int iMaxLength;
        public int MaxLength { get { return iMaxLength; } set { iMaxLength = value; OnPropertiesChanged(); } }
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
        public MaskProperties Mask { get; } = new MaskProperties();
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { Buttons.Add(new EditorButton()); }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        private TextEditStyles eTextEditStyle;
        public TextEditStyles TextEditStyle { get { return eTextEditStyle; } set { eTextEditStyle = value; OnPropertiesChanged(); } }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        internal void RaiseButtonClick(object oSender, ButtonPressedEventArgs e) => ButtonClick?.Invoke(oSender, e);
        internal void RaiseButtonPressed(object oSender, ButtonPressedEventArgs e) => ButtonPressed?.Invoke(oSender, e);
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public RepositoryItemPopupBase() { Buttons.Clear(); Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
        public ShowDropDown ShowDropDown { get; set; }
        public Size PopupFormSize { get; set; }
        public event CancelEventHandler QueryPopUp;
        public event EventHandler Popup;
        public event ClosedEventHandler Closed;
        internal bool RaiseQueryPopUp(object oSender) { var e = new CancelEventArgs(); QueryPopUp?.Invoke(oSender, e); return !e.Cancel; }
        internal void RaisePopup(object oSender, EventArgs e) => Popup?.Invoke(oSender, e);
        internal void RaiseClosed(object oSender, ClosedEventArgs e) => Closed?.Invoke(oSender, e);
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        private ComboBoxItemCollection oItems;
        public ComboBoxItemCollection Items => oItems ?? (oItems = CreateItemCollection());
        protected virtual ComboBoxItemCollection CreateItemCollection() => new ComboBoxItemCollection();
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        public bool Sorted { get; set; }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        internal void RaiseSelectedIndexChanged(object oSender, EventArgs e) => SelectedIndexChanged?.Invoke(oSender, e);
        internal void RaiseSelectedValueChanged(object oSender, EventArgs e) => SelectedValueChanged?.Invoke(oSender, e);
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items => (ImageComboBoxItemCollection)base.Items;
        protected override ComboBoxItemCollection CreateItemCollection() => new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        internal override string GetDisplayText(object oEditValue)
        {
            var o = Items.GetItem(oEditValue);
            return o != null ? o.Description : base.GetDisplayText(oEditValue);
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit() { DisplayFormat.FormatType = FormatType.DateTime; DisplayFormat.FormatString = "d"; EditFormat.FormatType = FormatType.DateTime; EditFormat.FormatString = "d"; }
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
        public bool ShowToday { get; set; } = true;
        public event EventHandler DateTimeChanged;
        internal void RaiseDateTimeChanged(object oSender, EventArgs e) => DateTimeChanged?.Invoke(oSender, e);
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public bool IsFloatValue { get; set; } = true;
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
    }

    public class RepositoryItemTimeSpanEdit : RepositoryItemSpinEdit
    {
    }

    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public RepositoryItemMemoExEdit() { Buttons.Clear(); Buttons.Add(new EditorButton(ButtonPredefines.DropDown)); }
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool ShowIcon { get; set; } = true;
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; } = "";
        public string ValueMember { get; set; } = "";
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;

        // The display member's value of the row whose value member equals the value.
        internal override string GetDisplayText(object oEditValue)
        {
            object oRow = FindRow(oEditValue);
            if (oRow != null && DisplayMember != "") return Convert.ToString(GetValue(oRow, DisplayMember));
            return base.GetDisplayText(oEditValue);
        }

        internal object FindRow(object oValue)
        {
            if (oValue == null || ValueMember == "") return null;
            // This stub compares both sides as strings, so an edit value of 1 finds a row whose
            // value member holds "1". In DevExpress, the edit value's type must match the value
            // member's type, or no row is found.
            foreach (object oRow in Rows()) if (Equals(Convert.ToString(GetValue(oRow, ValueMember)), Convert.ToString(oValue))) return oRow;
            return null;
        }

        internal System.Collections.IEnumerable Rows()
        {
            object oSource = DataSource;
            if (oSource is System.Data.DataTable t) oSource = t.DefaultView;
            if (oSource is System.Data.DataSet ds && ds.Tables.Count > 0) oSource = ds.Tables[0].DefaultView;
            return oSource as System.Collections.IEnumerable ?? new object[0];
        }

        internal static object GetValue(object oRow, string sMember)
        {
            if (oRow is System.Data.DataRowView drv) return drv.Row.Table.Columns.Contains(sMember) ? drv[sMember] : null;
            var p = TypeDescriptor.GetProperties(oRow)[sMember];
            return p?.GetValue(oRow);
        }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        internal const char SeparatorChar = ',';
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string sCaption = "";
        public string Caption { get { return sCaption; } set { sCaption = value ?? ""; OnPropertiesChanged(); } }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public bool AllowGrayed { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        internal void RaiseCheckedChanged(object oSender, EventArgs e) => CheckedChanged?.Invoke(oSender, e);
        internal void RaiseCheckStateChanged(object oSender, EventArgs e) => CheckStateChanged?.Invoke(oSender, e);

        internal CheckState GetCheckState(object oEditValue)
        {
            if (Equals(oEditValue, ValueChecked) || (oEditValue != null && ValueChecked != null && oEditValue.ToString() == ValueChecked.ToString())) return CheckState.Checked;
            if (Equals(oEditValue, ValueUnchecked) || (oEditValue != null && ValueUnchecked != null && oEditValue.ToString() == ValueUnchecked.ToString())) return CheckState.Unchecked;
            if (oEditValue is bool b) return b ? CheckState.Checked : CheckState.Unchecked;
            return AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }
        internal object GetEditValue(bool bChecked) => bChecked ? ValueChecked : ValueUnchecked;

        public ViewInfo.CheckEditViewInfo CreateViewInfo() => new ViewInfo.CheckEditViewInfo(this);
        public Drawing.CheckEditPainter CreatePainter() => new Drawing.CheckEditPainter();
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
    }
}
