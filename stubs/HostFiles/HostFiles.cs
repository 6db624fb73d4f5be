// What the desktop-application stand-ins share: an application that opens, saves and closes files, keeping each file's fields (beside the file, in "<file>.fields") and the files it references ("<file>.refs").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace HostFiles
{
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

        public void Close(bool bSave)
        {
            if (bSave && !Saved) Save();
            OnClose?.Invoke();
        }
    }
}
