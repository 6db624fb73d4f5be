/*
 * A rich text box of separated names with an autocomplete list. Each text change takes the name
 * being typed, from the last separator before the caret up to the caret, and fills a list box with
 * rows of the two tables whose display text starts with it, placed just below the box in the host
 * control. Up, Down and Escape move in or close the list, while a hooked key or a click replaces
 * the typed name with the chosen one followed by the separator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CustomizedControls
{
    // A text box of names separated by KeySeparator: while a name is typed, a list under the box offers the
    // matching rows (DisplayMember) of SuggestionData and SuggestionUserData; a hooked key or a click takes the first or clicked one.
    public class WRichTextBox : RichTextBox
    {
        private List<Keys> lstHookedKeys = new List<Keys>();
        private readonly ListBox lstSuggestions = new ListBox();
        public string KeySeparator = ";";
        public string DisplayMember = string.Empty;
        public string ValueMember = string.Empty;
        public DataTable SuggestionData;
        public DataTable SuggestionUserData;
        public int SuggestionBoxLeft;
        public int SuggestionBoxWidth;
        public Control ParentControl;

        public List<Keys> HookedKeys
        {
            get { return lstHookedKeys; }
            // A null list is replaced by an empty one, so ProcessCmdKey can always call Contains.
            set { lstHookedKeys = value ?? new List<Keys>(); }
        }

        public WRichTextBox()
        {
            Multiline = true;
            lstSuggestions.Visible = false;
            lstSuggestions.Height = 100;
            lstSuggestions.Click += (s, e) => TakeSuggestion();
        }

        private string CurrentPart(out int iStart)
        {
            string sBefore = Text.Substring(0, Math.Min(SelectionStart, Text.Length));
            // LastIndexOf plus one, then plus the separator's extra length, gives the index just
            // after the separator, or 0 when there is none: for "ab;cd" with the caret at the end,
            // iStart is 3 and the part is "cd"; with a separator of "; " at index 2 it would be 4.
            iStart = sBefore.LastIndexOf(KeySeparator, StringComparison.Ordinal) + 1;
            if (iStart > 0) iStart += KeySeparator.Length - 1;
            return sBefore.Substring(iStart).Trim();
        }

        private void AddMatches(DataTable oDt, string sPart)
        {
            if (oDt == null || DisplayMember.Length == 0 || !oDt.Columns.Contains(DisplayMember)) return;
            foreach (DataRow oRow in oDt.Rows)
            {
                string sName = Convert.ToString(oRow[DisplayMember]);
                // Matching ignores case, and a name found in both tables is listed once.
                if (sName.StartsWith(sPart, StringComparison.OrdinalIgnoreCase) && !lstSuggestions.Items.Contains(sName)) lstSuggestions.Items.Add(sName);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            int iStart;
            string sPart = CurrentPart(out iStart);
            lstSuggestions.Items.Clear();
            if (sPart.Length > 0) { AddMatches(SuggestionData, sPart); AddMatches(SuggestionUserData, sPart); }
            Control oHost = ParentControl ?? Parent;
            // The list is hidden when nothing matches or there is no host to put it on.
            if (lstSuggestions.Items.Count == 0 || oHost == null) { lstSuggestions.Visible = false; return; }
            if (lstSuggestions.Parent != oHost) oHost.Controls.Add(lstSuggestions);
            Point oAt = oHost.PointToClient(PointToScreen(new Point(0, Height)));
            // With ParentControl set, the list's left edge is SuggestionBoxLeft; otherwise it
            // lines up with the box. The width falls back to the box's own.
            lstSuggestions.SetBounds(ParentControl != null ? SuggestionBoxLeft : oAt.X, oAt.Y, SuggestionBoxWidth > 0 ? SuggestionBoxWidth : Width, lstSuggestions.Height);
            // The first match is selected so a hooked key takes it straight away.
            lstSuggestions.SelectedIndex = 0;
            lstSuggestions.Visible = true;
            lstSuggestions.BringToFront();
        }

        private void TakeSuggestion()
        {
            if (!lstSuggestions.Visible || lstSuggestions.SelectedItem == null) return;
            int iStart;
            CurrentPart(out iStart);
            string sAfter = Text.Substring(Math.Min(SelectionStart, Text.Length));
            string sName = lstSuggestions.SelectedItem.ToString() + KeySeparator;
            // Everything from the start of the typed name to the caret, including spaces after the
            // separator, is replaced.
            Text = Text.Substring(0, iStart) + sName + sAfter;
            SelectionStart = iStart + sName.Length;
            lstSuggestions.Visible = false;
            Focus();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (lstSuggestions.Visible)
            {
                // Down at the last item or Up at the first falls through to the normal key
                // handling.
                if (keyData == Keys.Down && lstSuggestions.SelectedIndex < lstSuggestions.Items.Count - 1) { lstSuggestions.SelectedIndex++; return true; }
                if (keyData == Keys.Up && lstSuggestions.SelectedIndex > 0) { lstSuggestions.SelectedIndex--; return true; }
                if (keyData == Keys.Escape) { lstSuggestions.Visible = false; return true; }
                if (lstHookedKeys.Contains(keyData)) { TakeSuggestion(); return true; }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnLeave(EventArgs e)
        {
            // When focus moves into the list itself, as on a click, the list stays open.
            if (!lstSuggestions.Focused) lstSuggestions.Visible = false;
            base.OnLeave(e);
        }
    }
}
