// Stand-in for PDFNet (pdftron): opens a PDF, carries its annotations as XFDF (kept beside the file, in "<file>.xfdf") and saves it.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace pdftron
{
    public static class PDFNet
    {
        public static void Initialize() { }
        public static void Terminate() { }
    }
}

namespace pdftron.SDF
{
    public class SDFDoc
    {
        public enum SaveOptions { e_incremental = 1, e_remove_unused = 2, e_linearized = 4 }
    }
}

namespace pdftron.FDF
{
    public class FDFDoc : IDisposable
    {
        internal XDocument oXfdf;

        internal FDFDoc(XDocument oDoc) { oXfdf = oDoc; }
        public FDFDoc(FDFDoc oOther) { oXfdf = new XDocument(oOther.oXfdf); }

        internal static XNamespace Ns = "http://ns.adobe.com/xfdf/";
        internal static XDocument Empty() { return new XDocument(new XElement(Ns + "xfdf", new XElement(Ns + "annots"))); }

        // The XFDF file sXfdf (or XFDF text).
        public static FDFDoc CreateFromXFDF(string sXfdf)
        {
            return new FDFDoc(sXfdf.TrimStart().StartsWith("<") ? XDocument.Parse(sXfdf) : XDocument.Load(sXfdf));
        }

        public void SaveAsXFDF(string sPath) { oXfdf.Save(sPath); }
        public string SaveAsXFDF() { return oXfdf.ToString(); }
        public void Close() { }
        public void Dispose() { }
    }
}

namespace pdftron.PDF
{
    public class PDFDoc : IDisposable
    {
        public enum ExtractFlag { e_forms_only, e_annots_only, e_both }

        private byte[] abContent;
        private XDocument oAnnots;

        public PDFDoc(string sPath)
        {
            abContent = File.ReadAllBytes(sPath);
            // Annotations are read from a side file here, and Save writes them back to it, not
            // into the PDF as PDFNet does; without a side file the list starts empty.
            oAnnots = File.Exists(sPath + ".xfdf") ? XDocument.Load(sPath + ".xfdf") : FDF.FDFDoc.Empty();
        }

        public bool InitSecurityHandler() { return true; }

        /// <summary>
        /// eFlag is ignored and every annotation is copied; PDFNet extracts only forms or only
        /// annotations for the first two flags.
        /// </summary>
        public FDF.FDFDoc FDFExtract(ExtractFlag eFlag) { return new FDF.FDFDoc(new XDocument(oAnnots)); }

        // Adds the annotations of oFdf to the document's.
        public void FDFMerge(FDF.FDFDoc oFdf)
        {
            XElement oTarget = oAnnots.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "annots");
            if (oTarget == null) oAnnots.Root.Add(oTarget = new XElement(FDF.FDFDoc.Ns + "annots"));
            foreach (XElement oList in oFdf.oXfdf.Root.Elements().Where(e => e.Name.LocalName == "annots"))
                oTarget.Add(oList.Elements());
        }

        public void Save(string sPath, SDF.SDFDoc.SaveOptions eOptions)
        {
            File.WriteAllBytes(sPath, abContent);
            oAnnots.Save(sPath + ".xfdf");
        }

        public void Close() { }
        public void Dispose() { }
    }
}
