// Stand-in for Outlook's automation interface (on the shared HostFiles core): its files keep their mail fields (From, To, Subject ...) (beside the file, in "<file>.fields") and the files they reference ("<file>.refs").
// A new mail (CreateItem) is a file of its drafts folder holding the body, its attachments being its references; Display shows it in a window.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Outlook
{
    public class OutlookApplication : HostFiles.HostApplication<MailItem>
    {
        protected override MailItem NewDocument(string sPath) => new MailItem(sPath);

        public MailItem CreateItem()
        {
            string sDrafts = Path.Combine(Path.GetTempPath(), "Outlook", "Drafts");
            Directory.CreateDirectory(sDrafts);
            return Add(Path.Combine(sDrafts, System.Guid.NewGuid().ToString("N") + ".msg"));
        }
    }

    public class MailItem : HostFiles.HostDocument
    {
        internal MailItem(string sPath) : base(sPath) { }

        public List<string> Attachments => References;

        public string Body
        {
            get { return File.ReadAllText(FullName); }
            set { File.WriteAllText(FullName, value ?? string.Empty); }
        }

        // The mail for the user to address and send: its fields, attachments and body.
        public void Display()
        {
            Form frmMail = new Form { Text = (Fields.ContainsKey("Subject") ? Fields["Subject"] : Name) + " - Message", Size = new Size(640, 480) };
            frmMail.Controls.Add(new TextBox
            {
                Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical,
                Text = string.Join("\r\n", Fields.Select(o => o.Key + ": " + o.Value)) + "\r\nAttachments: " + string.Join("; ", References.Select(Path.GetFileName)) +
                    "\r\n\r\n" + Body.Replace("\r\n", "\n").Replace("\n", "\r\n")
            });
            frmMail.Show();
        }
    }
}
