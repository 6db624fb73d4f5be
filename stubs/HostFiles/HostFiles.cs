// What the desktop-application stand-ins share: an application that opens, saves and closes files, keeping each file's fields (beside the file, in "<file>.fields") and the files it references ("<file>.refs"),
// and exports a file as a PDF: a plain one-page PDF naming the file and its fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace HostFiles
{
    /// <summary>
    /// Imitates a desktop application's document model. Open builds each document through the
    /// subclass's NewDocument, which loads fields and references from the side files. Open also
    /// wires OnClose so Close, after an optional Save, removes the document from Documents.
    /// ActiveDocument is just the last one opened.
    /// </summary>
    public abstract class HostApplication<TDocument> where TDocument : HostDocument
    {
        public bool Visible { get; set; }
        public List<TDocument> Documents { get; } = new List<TDocument>();
        public TDocument ActiveDocument => Documents.LastOrDefault();

        protected abstract TDocument NewDocument(string sPath);

        public TDocument Open(string sPath)
        {
            if (!File.Exists(sPath)) throw new FileNotFoundException("The file can't be found: " + sPath, sPath);
            TDocument oDoc = NewDocument(sPath);
            oDoc.OnClose = () => Documents.Remove(oDoc);
            Documents.Add(oDoc);
            return oDoc;
        }

        public TDocument Add(string sPath)
        {
            // Unlike the real Add, which makes an unsaved document from a template, this
            // overwrites the given path with an empty file and opens it.
            File.WriteAllBytes(sPath, new byte[0]);
            return Open(sPath);
        }

        public void Quit() { Documents.Clear(); Visible = false; }
    }

    public abstract class HostDocument
    {
        internal Action OnClose;
        public string FullName { get; private set; }
        public string Name => Path.GetFileName(FullName);
        public bool Saved { get; private set; } = true;
        public Dictionary<string, string> Fields { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<string> References { get; } = new List<string>();

        protected HostDocument(string sPath)
        {
            FullName = Path.GetFullPath(sPath);
            if (File.Exists(FullName + ".fields"))
                foreach (string sLine in File.ReadAllLines(FullName + ".fields"))
                    if (sLine.Contains("=")) Fields[sLine.Substring(0, sLine.IndexOf('='))] = sLine.Substring(sLine.IndexOf('=') + 1);
            if (File.Exists(FullName + ".refs"))
                References.AddRange(File.ReadAllLines(FullName + ".refs").Where(s => s.Trim().Length > 0));
        }

        public void SetField(string sName, string sValue) { Fields[sName] = sValue; Saved = false; }

        public void Save() { SaveAs(FullName); }

        public void SaveAs(string sPath)
        {
            sPath = Path.GetFullPath(sPath);
            if (!string.Equals(sPath, FullName, StringComparison.OrdinalIgnoreCase)) File.Copy(FullName, sPath, true);
            File.WriteAllLines(sPath + ".fields", Fields.Select(o => o.Key + "=" + o.Value));
            if (References.Count > 0) File.WriteAllLines(sPath + ".refs", References);
            FullName = sPath;
            Saved = true;
        }

        // The file exported as a PDF (ExportAsFixedFormat): one page that names the file and lists its fields.
        public void ExportAsFixedFormat(string sPath)
        {
            StringBuilder sbText = new StringBuilder("BT /F1 12 Tf 72 780 Td 16 TL");
            foreach (string sLine in new[] { Name }.Concat(Fields.Select(o => o.Key + ": " + o.Value)))
                sbText.Append(" (" + sLine.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '");
            sbText.Append(" ET");
            string[] asObjects = { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 5 0 R >> >> /Contents 4 0 R >>",
                "<< /Length " + sbText.Length + " >>\nstream\n" + sbText + "\nendstream", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            StringBuilder sbPdf = new StringBuilder("%PDF-1.4\n");
            List<int> aiOffsets = new List<int>();
            for (int i = 0; i < asObjects.Length; i++)
            {
                aiOffsets.Add(sbPdf.Length);
                sbPdf.Append((i + 1) + " 0 obj\n" + asObjects[i] + "\nendobj\n");
            }
            int iXref = sbPdf.Length;
            sbPdf.Append("xref\n0 " + (asObjects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (int iOffset in aiOffsets) sbPdf.Append(iOffset.ToString("D10") + " 00000 n \n");
            sbPdf.Append("trailer\n<< /Size " + (asObjects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + iXref + "\n%%EOF\n");
            // one byte a character (Latin-1), so the offsets counted above are byte offsets
            File.WriteAllBytes(sPath, Encoding.GetEncoding(28591).GetBytes(sbPdf.ToString()));
        }

        public void Close(bool bSave)
        {
            if (bSave && !Saved) Save();
            OnClose?.Invoke();
        }
    }
}
