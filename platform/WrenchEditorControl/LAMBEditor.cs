using System;
using System.Drawing;
using System.Windows.Forms;

namespace WrenchEditorControl
{
    public enum FontSize { Size8 = 8, Size10 = 10, Size12 = 12, Size14 = 14, Size18 = 18, Size24 = 24 }

    // A text editor panel: DocumentText is its text (rich text when it starts with {\rtf), in the chosen colours and size; URI names the file it came from.
    public class LAMBEditor : UserControl
    {
        private readonly RichTextBox rtbEditor = new RichTextBox();
        private FontSize eFontSize = FontSize.Size10;
        public string URI;

        public LAMBEditor()
        {
            rtbEditor.Dock = DockStyle.Fill;
            rtbEditor.BorderStyle = BorderStyle.None;
            Controls.Add(rtbEditor);
        }

        public string DocumentText
        {
            get { return rtbEditor.Rtf != null && rtbEditor.Text.Length > 0 ? rtbEditor.Rtf : rtbEditor.Text; }
            set
            {
                string s = value ?? string.Empty;
                if (s.StartsWith(@"{\rtf", StringComparison.Ordinal)) rtbEditor.Rtf = s; else rtbEditor.Text = s;
            }
        }

        public Color EditorBackColor { get { return rtbEditor.BackColor; } set { rtbEditor.BackColor = value; } }
        public Color EditorForeColor { get { return rtbEditor.ForeColor; } set { rtbEditor.ForeColor = value; } }

        public FontSize FontSize
        {
            get { return eFontSize; }
            set { eFontSize = value; rtbEditor.Font = new Font(rtbEditor.Font.FontFamily, (float)value); }
        }
    }
}
