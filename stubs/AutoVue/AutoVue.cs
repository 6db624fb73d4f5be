// Stand-in for the AutoVue viewer control: shows the name and path of the file it is given, with the watermark it is set.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AutoVueX
{
    public class AvViewer : UserControl
    {
        private readonly Label lblFile = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label lblWatermark = new Label { Dock = DockStyle.Bottom, TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.Gray };
        private string sSrc = string.Empty;

        public AvViewer()
        {
            BackColor = Color.White;
            Controls.Add(lblFile);
            Controls.Add(lblWatermark);
        }

        /// <summary>The file shown.</summary>
        public string SRC
        {
            get { return sSrc; }
            set { sSrc = value ?? string.Empty; lblFile.Text = Path.GetFileName(sSrc) + "\n" + sSrc; }
        }

        public string Watermark
        {
            get { return lblWatermark.Text; }
            set { lblWatermark.Text = value ?? string.Empty; }
        }
    }
}
