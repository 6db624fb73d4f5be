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
    public enum ScrollThumbStyle { Default, ArrowDownRight, ArrowUpLeft }

    // Settings and events of an editor. A host (grid, tree, standalone editor) raises the events through the Raise* methods.
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool bReadOnly;
        public string Name { get; set; } = "";
        public bool ReadOnly { get { return bReadOnly; } set { bReadOnly = value; OnPropertiesChanged(); } }

        // Tells the editors showing this item that a setting they show has changed.
        public event EventHandler PropertiesChanged;
        protected void OnPropertiesChanged() { PropertiesChanged?.Invoke(this, EventArgs.Empty); }
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public object Tag { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public virtual string EditorTypeName => "TextEdit";
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event ConvertEditValueEventHandler ParseEditValue;
        public event ConvertEditValueEventHandler FormatEditValue;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event EventHandler Click;
        public event CancelEventHandler Validating;

        public void BeginInit() { }
        public void EndInit() { OnPropertiesChanged(); }
        public void BeginUpdate() { }
        public void EndUpdate() { OnPropertiesChanged(); }

        public virtual string GetDisplayText(object oEditValue) => DisplayFormat.GetDisplayText(oEditValue);

        // The editor that shows this item's settings, as a grid or tree list opens it in a cell.
        public virtual BaseEdit CreateEditor()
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
                case RepositoryItemSpinEdit _: oEdit = new SpinEdit(); break;
                case RepositoryItemTimeEdit _: oEdit = new TimeEdit(); break;
                case RepositoryItemButtonEdit _: oEdit = new ButtonEdit(); break;
                case RepositoryItemMemoEdit _: oEdit = new MemoEdit(); break;
                default: oEdit = new TextEdit(); break;
            }
            oEdit.InplaceMode = true;
            oEdit.SetProperties(this);
            return oEdit;
        }

        public void RaiseEditValueChanged(object oSender, EventArgs e) => EditValueChanged?.Invoke(oSender, e);
        public bool RaiseEditValueChanging(object oSender, ChangingEventArgs e) { EditValueChanging?.Invoke(oSender, e); return !e.Cancel; }
        public object RaiseParseEditValue(object oSender, object oValue) { var e = new ConvertEditValueEventArgs(oValue); ParseEditValue?.Invoke(oSender, e); return e.Value; }
        public object RaiseFormatEditValue(object oSender, object oValue) { var e = new ConvertEditValueEventArgs(oValue); FormatEditValue?.Invoke(oSender, e); return e.Value; }
        public void RaiseKeyDown(object oSender, KeyEventArgs e) => KeyDown?.Invoke(oSender, e);
        public void RaiseKeyUp(object oSender, KeyEventArgs e) => KeyUp?.Invoke(oSender, e);
        public void RaiseKeyPress(object oSender, KeyPressEventArgs e) => KeyPress?.Invoke(oSender, e);
        public void RaiseEnter(object oSender, EventArgs e) => Enter?.Invoke(oSender, e);
        public void RaiseLeave(object oSender, EventArgs e) => Leave?.Invoke(oSender, e);
        public void RaiseClick(object oSender, EventArgs e) => Click?.Invoke(oSender, e);
        public void RaiseValidating(object oSender, CancelEventArgs e) => Validating?.Invoke(oSender, e);
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public new void AddRange(IEnumerable<RepositoryItem> aItems) { base.AddRange(aItems); }
        public RepositoryItem this[string sName] => Find(r => r.Name == sName);
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int iMaxLength;
        public int MaxLength { get { return iMaxLength; } set { iMaxLength = value; OnPropertiesChanged(); } }
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
        public string NullText { get; set; } = "";
        public char PasswordChar { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public MaskProperties Mask { get; } = new MaskProperties();
        public bool UseSystemPasswordChar { get; set; }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName => "MemoEdit";
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        public int LinesCount { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { Buttons.Add(new EditorButton()); }
        public override string EditorTypeName => "ButtonEdit";
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        private TextEditStyles eTextEditStyle;
        public TextEditStyles TextEditStyle { get { return eTextEditStyle; } set { eTextEditStyle = value; OnPropertiesChanged(); } }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        public void RaiseButtonClick(object oSender, ButtonPressedEventArgs e) => ButtonClick?.Invoke(oSender, e);
        public void RaiseButtonPressed(object oSender, ButtonPressedEventArgs e) => ButtonPressed?.Invoke(oSender, e);
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public RepositoryItemPopupBase() { Buttons.Clear(); Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
        public ShowDropDown ShowDropDown { get; set; }
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool ShowPopupCloseButton { get; set; } = true;
        public event CancelEventHandler QueryPopUp;
        public event EventHandler Popup;
        public event ClosedEventHandler Closed;
        public event CancelEventHandler QueryCloseUp;
        public bool RaiseQueryPopUp(object oSender) { var e = new CancelEventArgs(); QueryPopUp?.Invoke(oSender, e); return !e.Cancel; }
        public void RaisePopup(object oSender, EventArgs e) => Popup?.Invoke(oSender, e);
        public void RaiseClosed(object oSender, ClosedEventArgs e) => Closed?.Invoke(oSender, e);
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "ComboBoxEdit";
        private ComboBoxItemCollection oItems;
        public ComboBoxItemCollection Items => oItems ?? (oItems = CreateItemCollection());
        protected virtual ComboBoxItemCollection CreateItemCollection() => new ComboBoxItemCollection();
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        public bool Sorted { get; set; }
        public bool ImmediatePopup { get; set; }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public void RaiseSelectedIndexChanged(object oSender, EventArgs e) => SelectedIndexChanged?.Invoke(oSender, e);
        public void RaiseSelectedValueChanged(object oSender, EventArgs e) => SelectedValueChanged?.Invoke(oSender, e);
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public override string EditorTypeName => "ImageComboBoxEdit";
        public new ImageComboBoxItemCollection Items => (ImageComboBoxItemCollection)base.Items;
        protected override ComboBoxItemCollection CreateItemCollection() => new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public override string GetDisplayText(object oEditValue)
        {
            var o = Items.GetItem(oEditValue);
            return o != null ? o.Description : base.GetDisplayText(oEditValue);
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit() { DisplayFormat.FormatType = FormatType.DateTime; DisplayFormat.FormatString = "d"; EditFormat.FormatType = FormatType.DateTime; EditFormat.FormatString = "d"; }
        public override string EditorTypeName => "DateEdit";
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
        public bool ShowToday { get; set; } = true;
        public bool ShowClear { get; set; } = true;
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MaxValue;
        public DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public DateTime NullDate { get; set; }
        public event EventHandler DateTimeChanged;
        public void RaiseDateTimeChanged(object oSender, EventArgs e) => DateTimeChanged?.Invoke(oSender, e);
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "TimeEdit";
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "SpinEdit";
        public bool IsFloatValue { get; set; } = true;
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Increment { get; set; } = 1;
    }

    public class RepositoryItemTimeSpanEdit : RepositoryItemSpinEdit
    {
        public override string EditorTypeName => "TimeSpanEdit";
    }

    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public RepositoryItemMemoExEdit() { Buttons.Clear(); Buttons.Add(new EditorButton(ButtonPredefines.DropDown)); }
        public override string EditorTypeName => "MemoExEdit";
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool ShowIcon { get; set; } = true;
        public bool WordWrap { get; set; } = true;
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "LookUpEdit";
        public object DataSource { get; set; }
        public string DisplayMember { get; set; } = "";
        public string ValueMember { get; set; } = "";
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public int DropDownRows { get; set; } = 7;

        // The display member's value of the row whose value member equals the value.
        public override string GetDisplayText(object oEditValue)
        {
            object oRow = FindRow(oEditValue);
            if (oRow != null && DisplayMember != "") return Convert.ToString(GetValue(oRow, DisplayMember));
            return base.GetDisplayText(oEditValue);
        }

        public object FindRow(object oValue)
        {
            if (oValue == null || ValueMember == "") return null;
            foreach (object oRow in Rows()) if (Equals(Convert.ToString(GetValue(oRow, ValueMember)), Convert.ToString(oValue))) return oRow;
            return null;
        }

        public System.Collections.IEnumerable Rows()
        {
            object oSource = DataSource;
            if (oSource is System.Data.DataTable t) oSource = t.DefaultView;
            if (oSource is System.Data.DataSet ds && ds.Tables.Count > 0) oSource = ds.Tables[0].DefaultView;
            return oSource as System.Collections.IEnumerable ?? new object[0];
        }

        public static object GetValue(object oRow, string sMember)
        {
            if (oRow is System.Data.DataRowView drv) return drv.Row.Table.Columns.Contains(sMember) ? drv[sMember] : null;
            var p = TypeDescriptor.GetProperties(oRow)[sMember];
            return p?.GetValue(oRow);
        }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "CheckedComboBoxEdit";
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public char SeparatorChar { get; set; } = ',';
        public object DataSource { get; set; }
        public string DisplayMember { get; set; } = "";
        public string ValueMember { get; set; } = "";
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public override string EditorTypeName => "CheckEdit";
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
        public void RaiseCheckedChanged(object oSender, EventArgs e) => CheckedChanged?.Invoke(oSender, e);
        public void RaiseCheckStateChanged(object oSender, EventArgs e) => CheckStateChanged?.Invoke(oSender, e);

        public CheckState GetCheckState(object oEditValue)
        {
            if (Equals(oEditValue, ValueChecked) || (oEditValue != null && ValueChecked != null && oEditValue.ToString() == ValueChecked.ToString())) return CheckState.Checked;
            if (Equals(oEditValue, ValueUnchecked) || (oEditValue != null && ValueUnchecked != null && oEditValue.ToString() == ValueUnchecked.ToString())) return CheckState.Unchecked;
            if (oEditValue is bool b) return b ? CheckState.Checked : CheckState.Unchecked;
            return AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }
        public object GetEditValue(bool bChecked) => bChecked ? ValueChecked : ValueUnchecked;

        public ViewInfo.CheckEditViewInfo CreateViewInfo() => new ViewInfo.CheckEditViewInfo(this);
        public Drawing.CheckEditPainter CreatePainter() => new Drawing.CheckEditPainter();
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public override string EditorTypeName => "ProgressBarControl";
        public bool ShowTitle { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
    }
}
