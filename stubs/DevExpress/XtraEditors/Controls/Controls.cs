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
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Ellipsis, Close, Right, Down, Plus, Delete, Combo, DropDown, CloseInline }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum StyleIndeterminate { Unchecked, Grayed, Inactive }
    // A check edit with a RadioGroupIndex is drawn as a radio button whatever its style.
    public enum CheckStyles { Standard, Radio }
    public enum EditValueChangedFiringMode { Default, Buffered }
    public enum PopupCloseMode { Normal, Cancel }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines eKind) { Kind = eKind; }
        public EditorButton(ButtonPredefines eKind, string sCaption, int iWidth, bool bEnabled, bool bVisible, bool bIsLeft, ImageLocation eImageLocation, Image oImage, KeyShortcut oShortcut, AppearanceObject oAppearance, string sToolTip, object oTag, SuperToolTip oSuperTip)
            : this(eKind, sCaption, iWidth, bEnabled, bVisible, bIsLeft, eImageLocation, oImage, oShortcut, oAppearance, sToolTip, oTag, oSuperTip, false) { }
        public EditorButton(ButtonPredefines eKind, string sCaption, int iWidth, bool bEnabled, bool bVisible, bool bIsLeft, ImageLocation eImageLocation, Image oImage, KeyShortcut oShortcut, AppearanceObject oAppearance, string sToolTip, object oTag, SuperToolTip oSuperTip, bool bIsDefault)
        {
            Kind = eKind; Caption = sCaption; Width = iWidth; Enabled = bEnabled; Visible = bVisible;
            Image = oImage; ToolTip = sToolTip; Tag = oTag;
        }

        internal EditorButtonCollection Collection;
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; } = "";
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public Image Image { get; set; }
        public string ToolTip { get; set; } = "";
        public object Tag { get; set; }
        public int Index => Collection == null ? -1 : Collection.IndexOf(this);

        // What the button shows when drawn by a stand-in editor.
        internal string DisplayText
        {
            get
            {
                if (!string.IsNullOrEmpty(Caption)) return Caption;
                switch (Kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: return "\u25BE";
                    case ButtonPredefines.Close: case ButtonPredefines.CloseInline: case ButtonPredefines.Delete: return "x";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Right: return ">";
                    case ButtonPredefines.Glyph: return "";
                    default: return "...";
                }
            }
        }
    }

    public class EditorButtonCollection : CollectionBase
    {
        internal event EventHandler CollectionChanged;
        public EditorButton this[int i] => (EditorButton)List[i];
        public int Add(EditorButton oButton) { oButton.Collection = this; return List.Add(oButton); }
        public void AddRange(EditorButton[] aButtons) { foreach (var b in aButtons) Add(b); }
        internal int IndexOf(EditorButton oButton) => List.IndexOf(oButton);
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
        public ImageComboBoxItem(string sDescription, object oValue, int iImageIndex) { Description = sDescription; Value = oValue; ImageIndex = iImageIndex; }
        public string Description { get; set; } = "";
        public object Value { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() => Description;
    }

    public class ComboBoxItemCollection : CollectionBase
    {
        internal event EventHandler CollectionChanged;
        public int Add(object oItem) => List.Add(oItem);
        public void AddRange(object[] aItems) { foreach (var o in aItems) List.Add(o); }
        public void AddRange(ICollection aItems) { foreach (var o in aItems) List.Add(o); }
        public void Remove(object oItem) { List.Remove(oItem); }
        public bool Contains(object oItem) => List.Contains(oItem);
        protected override void OnInsertComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnRemoveComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnClearComplete() { CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public int Add(ImageComboBoxItem oItem) => List.Add(oItem);
        public void AddRange(ImageComboBoxItem[] aItems) { foreach (var o in aItems) List.Add(o); }
        internal ImageComboBoxItem GetItem(object oValue)
        {
            foreach (ImageComboBoxItem o in List) if (Equals(o.Value, oValue) || (o.Value != null && oValue != null && o.Value.ToString() == oValue.ToString())) return o;
            return null;
        }
    }

    public class CheckedListBoxItem
    {
        public CheckedListBoxItem(object oValue, string sDescription) { Value = oValue; Description = sDescription; }
        public CheckedListBoxItem(object oValue, string sDescription, CheckState eState) { Value = oValue; Description = sDescription; CheckState = eState; }
        public object Value { get; set; }
        public string Description { get; set; }
        public CheckState CheckState { get; set; }
        public override string ToString() => string.IsNullOrEmpty(Description) ? (Value?.ToString() ?? "") : Description;
    }

    public class CheckedListBoxItemCollection : CollectionBase
    {
        public void AddRange(CheckedListBoxItem[] aItems) { foreach (var o in aItems) List.Add(o); }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string sFieldName, string sCaption) { FieldName = sFieldName; Caption = sCaption; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
    }

    public class LookUpColumnInfoCollection : List<LookUpColumnInfo> { }
}
