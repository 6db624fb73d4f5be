// Stands in for the vendor control library's DevExpress.XtraEditors.Controls types (buttons, items, event args).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Ellipsis, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Delete, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, DropDown, Search, Clear, Separator, CloseInline }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum StyleIndeterminate { Unchecked, Grayed, Inactive }
    public enum CheckStyles { Standard, Radio, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16, UserDefined }
    public enum EditValueChangedFiringMode { Default, Buffered }
    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines eKind) { Kind = eKind; }
        public EditorButton(ButtonPredefines eKind, string sCaption, int iWidth, bool bEnabled, bool bVisible, bool bIsLeft, ImageLocation eImageLocation, Image oImage, KeyShortcut oShortcut, AppearanceObject oAppearance, string sToolTip, object oTag, SuperToolTip oSuperTip)
            : this(eKind, sCaption, iWidth, bEnabled, bVisible, bIsLeft, eImageLocation, oImage, oShortcut, oAppearance, sToolTip, oTag, oSuperTip, false) { }
        public EditorButton(ButtonPredefines eKind, string sCaption, int iWidth, bool bEnabled, bool bVisible, bool bIsLeft, ImageLocation eImageLocation, Image oImage, KeyShortcut oShortcut, AppearanceObject oAppearance, string sToolTip, object oTag, SuperToolTip oSuperTip, bool bIsDefault)
        {
            Kind = eKind; Caption = sCaption; Width = iWidth; Enabled = bEnabled; Visible = bVisible; IsLeft = bIsLeft;
            ImageLocation = eImageLocation; Image = oImage; Shortcut = oShortcut; ToolTip = sToolTip; Tag = oTag; SuperTip = oSuperTip; IsDefaultButton = bIsDefault;
            if (oAppearance != null) Appearance.Assign(oAppearance);
        }

        internal EditorButtonCollection Collection;
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; } = "";
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool IsLeft { get; set; }
        public ImageLocation ImageLocation { get; set; }
        public Image Image { get; set; }
        public KeyShortcut Shortcut { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public string ToolTip { get; set; } = "";
        public object Tag { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool IsDefaultButton { get; set; }
        public int Index => Collection == null ? -1 : Collection.IndexOf(this);

        // What the button shows when drawn by a stand-in editor.
        public string DisplayText
        {
            get
            {
                if (!string.IsNullOrEmpty(Caption)) return Caption;
                switch (Kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: return "\u25BE";
                    case ButtonPredefines.Close: case ButtonPredefines.CloseInline: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "x";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.Right: return ">";
                    case ButtonPredefines.Left: return "<";
                    case ButtonPredefines.Up: return "^";
                    case ButtonPredefines.OK: return "OK";
                    case ButtonPredefines.Glyph: return "";
                    default: return "...";
                }
            }
        }
    }

    public class EditorButtonCollection : CollectionBase
    {
        public event EventHandler CollectionChanged;
        public EditorButton this[int i] => (EditorButton)List[i];
        public int Add(EditorButton oButton) { oButton.Collection = this; return List.Add(oButton); }
        public void AddRange(EditorButton[] aButtons) { foreach (var b in aButtons) Add(b); }
        public void Insert(int i, EditorButton oButton) { oButton.Collection = this; List.Insert(i, oButton); }
        public void Remove(EditorButton oButton) { List.Remove(oButton); }
        public int IndexOf(EditorButton oButton) => List.IndexOf(oButton);
        public bool Contains(EditorButton oButton) => List.Contains(oButton);
        public int VisibleCount { get { int n = 0; foreach (EditorButton b in List) if (b.Visible) n++; return n; } }
        protected override void OnInsertComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnRemoveComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnClearComplete() { CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton oButton) { Button = oButton; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oOldValue, object oNewValue) { OldValue = oOldValue; NewValue = oNewValue; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object oValue) { Value = oValue; }
        public object Value { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

    public class QueryDisplayTextEventArgs : EventArgs
    {
        public QueryDisplayTextEventArgs(object oEditValue, string sDisplayText) { EditValue = oEditValue; DisplayText = sDisplayText; }
        public object EditValue { get; }
        public string DisplayText { get; set; }
    }
    public delegate void QueryDisplayTextEventHandler(object sender, QueryDisplayTextEventArgs e);

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode eMode) { CloseMode = eMode; }
        public PopupCloseMode CloseMode { get; }
    }
    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object oValue) { Value = oValue; Description = oValue?.ToString() ?? ""; }
        public ImageComboBoxItem(string sDescription, object oValue) { Description = sDescription; Value = oValue; }
        public ImageComboBoxItem(string sDescription, int iImageIndex) { Description = sDescription; Value = sDescription; ImageIndex = iImageIndex; }
        public ImageComboBoxItem(string sDescription, object oValue, int iImageIndex) { Description = sDescription; Value = oValue; ImageIndex = iImageIndex; }
        public string Description { get; set; } = "";
        public object Value { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() => Description;
    }

    public class ComboBoxItemCollection : CollectionBase
    {
        public event EventHandler CollectionChanged;
        public object this[int i] { get => List[i]; set => List[i] = value; }
        public int Add(object oItem) => List.Add(oItem);
        public void AddRange(object[] aItems) { foreach (var o in aItems) List.Add(o); }
        public void AddRange(ICollection aItems) { foreach (var o in aItems) List.Add(o); }
        public void Insert(int i, object oItem) { List.Insert(i, oItem); }
        public void Remove(object oItem) { List.Remove(oItem); }
        public bool Contains(object oItem) => List.Contains(oItem);
        public int IndexOf(object oItem) => List.IndexOf(oItem);
        public void BeginUpdate() { }
        public void EndUpdate() { }
        protected override void OnInsertComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnRemoveComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnClearComplete() { CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int i] { get => (ImageComboBoxItem)List[i]; set => List[i] = value; }
        public int Add(ImageComboBoxItem oItem) => List.Add(oItem);
        public void AddRange(ImageComboBoxItem[] aItems) { foreach (var o in aItems) List.Add(o); }
        public ImageComboBoxItem GetItem(object oValue)
        {
            foreach (ImageComboBoxItem o in List) if (Equals(o.Value, oValue) || (o.Value != null && oValue != null && o.Value.ToString() == oValue.ToString())) return o;
            return null;
        }
        public string GetDescription(object oValue) => GetItem(oValue)?.Description ?? (oValue?.ToString() ?? "");
    }

    public class CheckedListBoxItem
    {
        public CheckedListBoxItem() { }
        public CheckedListBoxItem(object oValue) { Value = oValue; }
        public CheckedListBoxItem(object oValue, bool bChecked) { Value = oValue; CheckState = bChecked ? CheckState.Checked : CheckState.Unchecked; }
        public CheckedListBoxItem(object oValue, string sDescription) { Value = oValue; Description = sDescription; }
        public CheckedListBoxItem(object oValue, CheckState eState) { Value = oValue; CheckState = eState; }
        public CheckedListBoxItem(object oValue, string sDescription, CheckState eState) { Value = oValue; Description = sDescription; CheckState = eState; }
        public CheckedListBoxItem(object oValue, string sDescription, CheckState eState, bool bEnabled) { Value = oValue; Description = sDescription; CheckState = eState; Enabled = bEnabled; }
        public object Value { get; set; }
        public string Description { get; set; }
        public CheckState CheckState { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public override string ToString() => string.IsNullOrEmpty(Description) ? (Value?.ToString() ?? "") : Description;
    }

    public class CheckedListBoxItemCollection : CollectionBase
    {
        public event EventHandler CollectionChanged;
        public CheckedListBoxItem this[int i] => (CheckedListBoxItem)List[i];
        public CheckedListBoxItem this[object oValue] { get { foreach (CheckedListBoxItem o in List) if (Equals(o.Value, oValue)) return o; return null; } }
        public int Add(CheckedListBoxItem oItem) { int i = List.Add(oItem); return i; }
        public int Add(object oValue) => Add(new CheckedListBoxItem(oValue));
        public int Add(object oValue, bool bChecked) => Add(new CheckedListBoxItem(oValue, bChecked));
        public int Add(object oValue, string sDescription) => Add(new CheckedListBoxItem(oValue, sDescription));
        public int Add(object oValue, string sDescription, CheckState eState, bool bEnabled) => Add(new CheckedListBoxItem(oValue, sDescription, eState, bEnabled));
        public void AddRange(CheckedListBoxItem[] aItems) { foreach (var o in aItems) List.Add(o); }
        public void Remove(CheckedListBoxItem oItem) { List.Remove(oItem); }
        public int IndexOf(CheckedListBoxItem oItem) => List.IndexOf(oItem);
        public void BeginUpdate() { }
        public void EndUpdate() { }
        protected override void OnInsertComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnRemoveComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnClearComplete() { CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string sFieldName) { FieldName = sFieldName; Caption = sFieldName; }
        public LookUpColumnInfo(string sFieldName, string sCaption) { FieldName = sFieldName; Caption = sCaption; }
        public LookUpColumnInfo(string sFieldName, string sCaption, int iWidth) : this(sFieldName, sCaption) { Width = iWidth; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 20;
        public bool Visible { get; set; } = true;
    }

    public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] aColumns) { base.AddRange(aColumns); }
        public LookUpColumnInfo this[string sFieldName] => Find(c => c.FieldName == sFieldName);
    }
}
