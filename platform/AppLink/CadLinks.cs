/*
 * Wraps five CAD applications (AutoCAD, MicroStation, Solid Edge, SolidWorks, Inventor) in classes
 * that each hold one application object in oApp; callers start or connect first, then open, query,
 * close and quit. The operations that take rsErr go through CadFiles.Run, which turns a missing
 * application or any thrown exception into -1 with the message in rsErr and success into 1, cast
 * to the class's own ReturnCodes. Reference lookups open a file in a separate, fresh application
 * instance and quit it afterwards, so they do not disturb oApp. CadFiles.Xrefs turns a root file
 * and a reference function into the FILES and GENEALOGY dataset through AppLinkTools. The
 * MicroStation and Solid Edge classes keep a static oRunning, so a later instance can connect to
 * the application an earlier one started.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Shared;

namespace AppLink
{
    // Drives AutoCAD: start, open, save, close and quit, external references, purge and audit.
    public class WrenchAutoCADLink
    {
        /// <summary>
        /// Success, RETURN_OK and SUCCESS all equal 1, so a test against any of them matches the
        /// others, and casting CadFiles.Run's 1 or -1 always lands on a named member.
        /// </summary>
        public enum ReturnCodes { Success = 1, RETURN_OK = 1, SUCCESS = 1, Failed = -1 }
        /// <summary>
        /// Only Show and Visible make AutoCAD visible in StartAutoCAD; the other modes leave it
        /// hidden.
        /// </summary>
        public enum ShowMode { Show, Visible, Background, SCHidden, SHOW_NONE }
        /// <summary>
        /// Every mode but NOSAVE saves the drawing when it is closed.
        /// </summary>
        public enum SaveMode { SAVE_CHANGES, Save, Yes, NOSAVE }

        private Tools oTools;
        /// <summary>
        /// Null until StartAutoCAD and again after QuitApplication; while it is null, Run fails
        /// with "AutoCAD is not started.".
        /// </summary>
        private AutoCAD.AcadApplication oApp;

        public WrenchAutoCADLink() { }
        public WrenchAutoCADLink(ref Tools roTools) { oTools = roTools; }

        /// <summary>The drawing open in AutoCAD (null when none).</summary>
        public AutoCAD.AcadDocument ActiveDocument => oApp?.ActiveDocument;

        /// <summary>
        /// The int from CadFiles.Run is either 1 or -1, which become Success or Failed here.
        /// </summary>
        private ReturnCodes Run(Action aWork, ref string rsErr) { return (ReturnCodes)CadFiles.Run(oApp, "AutoCAD", aWork, ref rsErr); }

        public ReturnCodes StartAutoCAD(ShowMode eMode, ref string rsErr)
        {
            // An application that is already started is reused, so calling this again only changes
            // its visibility.
            if (oApp == null) oApp = new AutoCAD.AcadApplication();
            oApp.Visible = eMode == ShowMode.Show || eMode == ShowMode.Visible;
            return ReturnCodes.Success;
        }

        public ReturnCodes OpenFile(string sPath, ref string rsErr) { return Run(() => oApp.Open(sPath), ref rsErr); }

        public ReturnCodes NewFile(string sPath, ref object roDocument, ref string rsErr)
        {
            object oDoc = null;
            // A ref parameter cannot be captured by a lambda, so the document goes through a local
            // and is copied out afterwards; on failure roDocument is set to null.
            ReturnCodes e = Run(() => oDoc = oApp.Add(sPath), ref rsErr);
            roDocument = oDoc;
            return e;
        }

        // Saves the active drawing, as sPath when one is given.
        public ReturnCodes SaveDocument(string sPath, ref string rsErr)
        {
            // A null or empty sPath saves the drawing in place.
            return Run(() => { if (string.IsNullOrEmpty(sPath)) oApp.ActiveDocument.Save(); else oApp.ActiveDocument.SaveAs(sPath); }, ref rsErr);
        }

        public ReturnCodes CloseDocument(SaveMode eMode, ref string rsErr)
        {
            // With no drawing open, the null-conditional call closes nothing and the result is
            // still Success.
            return Run(() => oApp.ActiveDocument?.Close(eMode != SaveMode.NOSAVE), ref rsErr);
        }

        public ReturnCodes QuitApplication(ref string rsErr)
        {
            // Whether or not Quit throws, the reference is dropped afterwards, so the next
            // StartAutoCAD creates a new application.
            ReturnCodes e = Run(() => oApp.Quit(), ref rsErr);
            oApp = null;
            return e;
        }

        // RETURN_OK when the active drawing has external references.
        public ReturnCodes HasXrefs(ref string rsErr)
        {
            int iCount = 0;
            // Failed covers both an error and a drawing with no references; only the error sets
            // rsErr.
            ReturnCodes e = Run(() => iCount = oApp.ActiveDocument.References.Count, ref rsErr);
            return e == ReturnCodes.Success && iCount > 0 ? ReturnCodes.RETURN_OK : ReturnCodes.Failed;
        }

        // riIsXref: 1 when sFile has external references, else 0.
        public ReturnCodes HasXref(string sFile, ref int riIsXref, ref string rsErr)
        {
            try
            {
                // Needs no started AutoCAD, because References opens the file on its own; on an
                // exception riIsXref keeps its old value.
                riIsXref = References(sFile).Count > 0 ? 1 : 0;
                return ReturnCodes.Success;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return ReturnCodes.Failed;
            }
        }

        // The FILES and GENEALOGY tables (AppLinkTools.MakeXrefDataSet) of sFile and its external references, each file once.
        public int CollectXrefPath(ref DataSet roDsXrefs, string sFile, ref string rsErr, int iWFTeamId, string sWFTeamName)
        {
            try
            {
                // Any result but 1 from MakeXrefDataSet stops here with -1, leaving rsErr as that
                // call set it.
                if (new AppLinkTools().MakeXrefDataSet(ref roDsXrefs, ref rsErr) != 1) return -1;
                // References is passed as the function that lists each file's references, along
                // with the caller's team; CadFiles.Xrefs passes -1 and an empty name instead.
                AppLinkTools.AddXrefs(roDsXrefs, sFile, 0, References, iWFTeamId, sWFTeamName, 0);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        // A drawing's (DWG, DXF) references are read from the file by the CAD file library, those of other files through AutoCAD.
        private static List<string> References(string sFile)
        {
            // Upper-casing lets ".dwg" match; a file with no extension gives an empty string and
            // goes through AutoCAD.
            string sExt = Path.GetExtension(sFile).ToUpperInvariant();
            if (sExt == ".DWG" || sExt == ".DXF") return WW.Cad.IO.DwgReader.Read(sFile).Blocks.ConvertAll(o => o.ExternalReference);
            // A new AutoCAD instance is opened for each call and quit in CadFiles.References, so
            // this works without StartAutoCAD.
            return CadFiles.References(new AutoCAD.AcadApplication(), sFile);
        }

        /// <summary>
        /// Only checks that AutoCAD is started and a drawing is open; nothing else is done to the
        /// drawing.
        /// </summary>
        public ReturnCodes PurgeAll(ref string rsErr) { return Run(() => { if (oApp.ActiveDocument == null) throw new InvalidOperationException("No drawing is open."); }, ref rsErr); }

        /// <summary>
        /// bFixErrors is not used; the result is that of PurgeAll.
        /// </summary>
        public ReturnCodes Audit(bool bFixErrors, ref string rsErr) { return PurgeAll(ref rsErr); }
    }

    // Drives MicroStation: connect or start, open, references, close and quit.
    public class WrenchMicrostationLink
    {
        public enum ReturnCodes { Success = 1, RETURN_OK = 1, Failed = -1 }
        public enum ShowMode { Show, Quiet, SHOW_NONE }
        public enum SaveMode { SAVE_CHANGES, Discard }

        /// <summary>
        /// Shared by all instances: StartMStation sets it, and QuitApplication clears it only when
        /// it quits that same application.
        /// </summary>
        private static MicroStation.MstnApplication oRunning;
        private MicroStation.MstnApplication oApp;

        // Attaches to the MicroStation this program started earlier; Failed when there is none.
        public ReturnCodes ConnectToMStation(ShowMode eMode, ref string rsErr)
        {
            // Fails unless some instance in this process has started MicroStation and not quit it.
            if (oRunning == null) { rsErr = "MicroStation is not running."; return ReturnCodes.Failed; }
            oApp = oRunning;
            oApp.Visible = eMode == ShowMode.Show;
            return ReturnCodes.Success;
        }

        public ReturnCodes StartMStation(ShowMode eMode, ref string rsErr)
        {
            // The new application becomes both this instance's and the shared one, replacing any
            // earlier oRunning.
            oApp = oRunning = new MicroStation.MstnApplication { Visible = eMode == ShowMode.Show };
            return ReturnCodes.Success;
        }

        private ReturnCodes Run(Action aWork, ref string rsErr) { return (ReturnCodes)CadFiles.Run(oApp, "MicroStation", aWork, ref rsErr); }

        public ReturnCodes OpenFile(string sPath, ref string rsErr) { return Run(() => oApp.Open(sPath), ref rsErr); }

        public ReturnCodes HasXrefs(ref string rsErr)
        {
            int iCount = 0;
            ReturnCodes e = Run(() => iCount = oApp.ActiveDocument.References.Count, ref rsErr);
            return e == ReturnCodes.Success && iCount > 0 ? ReturnCodes.RETURN_OK : ReturnCodes.Failed;
        }

        // The FILES and GENEALOGY tables of the active design file and its references.
        public ReturnCodes GetXrefs(ref DataSet roDsXrefs, ref string rsErr)
        {
            DataSet oDs = null;
            // The active design file's full name is the root of the dataset; its references are
            // read through a fresh MicroStation instance.
            ReturnCodes e = Run(() => oDs = CadFiles.Xrefs(oApp.ActiveDocument.FullName, References), ref rsErr);
            roDsXrefs = oDs;
            return e;
        }

        private static List<string> References(string sFile) { return CadFiles.References(new MicroStation.MstnApplication(), sFile); }

        /// <summary>
        /// Only SAVE_CHANGES saves; Discard closes without saving.
        /// </summary>
        public ReturnCodes CloseDocument(SaveMode eMode, ref string rsErr) { return Run(() => oApp.ActiveDocument?.Close(eMode == SaveMode.SAVE_CHANGES), ref rsErr); }

        public ReturnCodes QuitApplication(ref string rsErr)
        {
            ReturnCodes e = Run(() => oApp.Quit(), ref rsErr);
            // Another instance may have started a newer application, so the shared one is cleared
            // only when it is the one being quit.
            if (oRunning == oApp) oRunning = null;
            oApp = null;
            return e;
        }
    }

    // Drives Solid Edge: connect or start, open, part files, template, close and quit.
    public class WrenchSolidEdgeLink
    {
        /// <summary>
        /// OK, RETURN_OK and SUCCESS are all 1, so HasPartFiles' test against OK also matches
        /// RETURN_OK.
        /// </summary>
        public enum ReturnCodes { OK = 1, RETURN_OK = 1, SUCCESS = 1, Failed = -1 }
        public enum ShowMode { VisibleApp, SHOW_NONE }
        public enum SaveMode { SAVE_CHANGES, Yes, DONOTSAVE }

        /// <summary>
        /// Set by StartSolidEdge and read by ConnectToSolidEdge in any instance; cleared by
        /// QuitApplication.
        /// </summary>
        private static SolidEdge.SeApplication oRunning;
        private SolidEdge.SeApplication oApp;

        public ReturnCodes ConnectToSolidEdge(ShowMode eMode, ref string rsErr)
        {
            // Fails unless some instance in this process has started Solid Edge and not quit it.
            if (oRunning == null) { rsErr = "Solid Edge is not running."; return ReturnCodes.Failed; }
            oApp = oRunning;
            oApp.Visible = eMode == ShowMode.VisibleApp;
            return ReturnCodes.OK;
        }

        public ReturnCodes StartSolidEdge(ShowMode eMode, ref string rsErr)
        {
            oApp = oRunning = new SolidEdge.SeApplication { Visible = eMode == ShowMode.VisibleApp };
            return ReturnCodes.OK;
        }

        private ReturnCodes Run(Action aWork, ref string rsErr) { return (ReturnCodes)CadFiles.Run(oApp, "Solid Edge", aWork, ref rsErr); }

        public ReturnCodes OpenFile(string sPath, ref string rsErr) { return Run(() => oApp.Open(sPath), ref rsErr); }

        public ReturnCodes HasPartFiles(ref string rsErr)
        {
            int iCount = 0;
            ReturnCodes e = Run(() => iCount = oApp.ActiveDocument.References.Count, ref rsErr);
            return e == ReturnCodes.OK && iCount > 0 ? ReturnCodes.RETURN_OK : ReturnCodes.Failed;
        }

        // The FILES and GENEALOGY tables of the active assembly and its part files.
        public ReturnCodes GetSEPartFiles(ref DataSet roDsParts, ref string rsErr)
        {
            DataSet oDs = null;
            ReturnCodes e = Run(() => oDs = CadFiles.Xrefs(oApp.ActiveDocument.FullName, References), ref rsErr);
            roDsParts = oDs;
            return e;
        }

        private static List<string> References(string sFile) { return CadFiles.References(new SolidEdge.SeApplication(), sFile); }

        // The template the file was made from (its TEMPLATE property), else the file's own name.
        public ReturnCodes GetTemplateName(string sFile, ref string rsName, ref string rsErr)
        {
            string sName = null;
            ReturnCodes e = Run(() =>
            {
                // Opens sFile in the running application, where it stays open after this call.
                SolidEdge.SeDocument oDoc = oApp.Open(sFile);
                // The TEMPLATE field wins; without it the document's name is returned, so the
                // method returns a name even when no template is recorded.
                sName = oDoc.Fields.ContainsKey("TEMPLATE") ? oDoc.Fields["TEMPLATE"] : oDoc.Name;
            }, ref rsErr);
            // rsName keeps its old value when the work failed before a name was read.
            if (sName != null) rsName = sName;
            return e;
        }

        /// <summary>
        /// Only DONOTSAVE closes without saving; SAVE_CHANGES and Yes both save.
        /// </summary>
        public ReturnCodes CloseDocument(SaveMode eMode, ref string rsErr) { return Run(() => oApp.ActiveDocument?.Close(eMode != SaveMode.DONOTSAVE), ref rsErr); }

        public ReturnCodes QuitApplication(ref string rsErr)
        {
            ReturnCodes e = Run(() => oApp.Quit(), ref rsErr);
            if (oRunning == oApp) oRunning = null;
            oApp = null;
            return e;
        }
    }

    // Drives SolidWorks: start, open, part files, template, close and quit.
    public class WrenchSolidWorksLink
    {
        public enum ReturnCodes { SUCCESS = 1, RETURN_OK = 1, Success = 1, Failed = -1 }
        public enum ShowMode { Show, Minimized, NOTSHOW, SHOW_NONE }

        private Tools oTools;
        /// <summary>
        /// Null until StartSolidWorks and after QuitApplication; Run fails while it is null.
        /// </summary>
        private SolidWorks.SldWorks oApp;

        /// <summary>The assembly whose part files HasPartFiles and GetSWPartFiles read.</summary>
        public string sParentFile { get; set; }

        public WrenchSolidWorksLink() { }
        public WrenchSolidWorksLink(ref Tools roTools) { oTools = roTools; }

        private ReturnCodes Run(Action aWork, ref string rsErr) { return (ReturnCodes)CadFiles.Run(oApp, "SolidWorks", aWork, ref rsErr); }

        public ReturnCodes StartSolidWorks(ShowMode eMode, ref string rsErr)
        {
            // Minimized also counts as visible; NOTSHOW and SHOW_NONE leave SolidWorks hidden.
            if (oApp == null) oApp = new SolidWorks.SldWorks();
            oApp.Visible = eMode == ShowMode.Show || eMode == ShowMode.Minimized;
            return ReturnCodes.SUCCESS;
        }

        public ReturnCodes OpenFile(string sPath, ref string rsErr) { return Run(() => oApp.Open(sPath), ref rsErr); }

        private SolidWorks.ModelDoc Parent()
        {
            // An unset sParentFile falls back to the active document, which then must exist or the
            // call throws inside Run.
            string sFile = string.IsNullOrEmpty(sParentFile) ? oApp.ActiveDocument.FullName : sParentFile;
            // Open documents are matched by full path ignoring case, with sFile resolved by
            // Path.GetFullPath, so a relative path is resolved against the current directory; the
            // file is opened only when it is not already open.
            return oApp.Documents.Find(d => string.Equals(d.FullName, Path.GetFullPath(sFile), StringComparison.OrdinalIgnoreCase)) ?? oApp.Open(sFile);
        }

        public ReturnCodes HasPartFiles(ref string rsErr)
        {
            int iCount = 0;
            // Parent may open the assembly as a side effect, and it stays open.
            ReturnCodes e = Run(() => iCount = Parent().References.Count, ref rsErr);
            return e == ReturnCodes.SUCCESS && iCount > 0 ? ReturnCodes.RETURN_OK : ReturnCodes.Failed;
        }

        public ReturnCodes GetSWPartFiles(ref DataSet roDsParts, ref string rsErr)
        {
            DataSet oDs = null;
            // The dataset's root is the parent's full name, so relative sParentFile values are
            // stored as the opened document reports them.
            ReturnCodes e = Run(() => oDs = CadFiles.Xrefs(Parent().FullName, References), ref rsErr);
            roDsParts = oDs;
            return e;
        }

        private static List<string> References(string sFile) { return CadFiles.References(new SolidWorks.SldWorks(), sFile); }

        // The template of the active document (its TEMPLATE property), else its own name.
        public ReturnCodes GetTemplateName(ref string rsName, ref string rsErr)
        {
            string sName = null;
            ReturnCodes e = Run(() =>
            {
                SolidWorks.ModelDoc oDoc = oApp.ActiveDocument;
                // The TEMPLATE field wins, else the document's name; with no active document the
                // call throws and returns Failed.
                sName = oDoc.Fields.ContainsKey("TEMPLATE") ? oDoc.Fields["TEMPLATE"] : oDoc.Name;
            }, ref rsErr);
            if (sName != null) rsName = sName;
            return e;
        }

        public ReturnCodes CloseDocument(string sPath, ref string rsErr)
        {
            // Closes the open document whose path matches sPath, ignoring case, without saving;
            // when none matches nothing is closed and the result is still SUCCESS.
            return Run(() => oApp.Documents.Find(d => string.Equals(d.FullName, Path.GetFullPath(sPath), StringComparison.OrdinalIgnoreCase))?.Close(false), ref rsErr);
        }

        public ReturnCodes QuitApplication(ref string rsErr)
        {
            ReturnCodes e = Run(() => oApp.Quit(), ref rsErr);
            oApp = null;
            return e;
        }
    }

    // Drives Inventor: start, open, part files, template, close and quit.
    public class WrenchInventorLink
    {
        public enum ReturnCodes { RETURN_OK = 1, SUCCESS = 1, Failed = -1 }
        /// <summary>
        /// StartInventor takes a mode but never sets visibility from it.
        /// </summary>
        public enum ShowMode { NOTSHOW, SHOW_NONE }

        private Inventor.InventorApplication oApp;

        private ReturnCodes Run(Action aWork, ref string rsErr) { return (ReturnCodes)CadFiles.Run(oApp, "Inventor", aWork, ref rsErr); }

        public ReturnCodes StartInventor(ShowMode eMode, ref string rsErr)
        {
            // Reuses an existing application; no window state is set.
            if (oApp == null) oApp = new Inventor.InventorApplication();
            return ReturnCodes.SUCCESS;
        }

        public ReturnCodes OpenFile(string sPath, ref string rsErr) { return Run(() => oApp.Open(sPath), ref rsErr); }

        public ReturnCodes HasPartFiles(ref string rsErr)
        {
            int iCount = 0;
            ReturnCodes e = Run(() => iCount = oApp.ActiveDocument.References.Count, ref rsErr);
            return e == ReturnCodes.SUCCESS && iCount > 0 ? ReturnCodes.RETURN_OK : ReturnCodes.Failed;
        }

        public ReturnCodes GetTemplateName(ref string rsName, ref string rsErr)
        {
            string sName = null;
            ReturnCodes e = Run(() =>
            {
                Inventor.InventorDocument oDoc = oApp.ActiveDocument;
                // Throwing here gives a clear message in rsErr instead of a null-reference error.
                if (oDoc == null) throw new InvalidOperationException("No document is open.");
                sName = oDoc.Fields.ContainsKey("TEMPLATE") ? oDoc.Fields["TEMPLATE"] : oDoc.Name;
            }, ref rsErr);
            if (sName != null) rsName = sName;
            return e;
        }

        /// <summary>
        /// Always discards changes; with no active document it does nothing and returns SUCCESS.
        /// </summary>
        public ReturnCodes CloseDocument(ref string rsErr) { return Run(() => oApp.ActiveDocument?.Close(false), ref rsErr); }

        public ReturnCodes QuitApplication(ref string rsErr)
        {
            ReturnCodes e = Run(() => oApp.Quit(), ref rsErr);
            oApp = null;
            return e;
        }
    }

    // Inventor as the reference handler uses it: open a drawing or assembly, purge, audit and save it read-only, close it and quit.
    public class InventorAppLinkInterface
    {
        private Inventor.InventorApplication oApp;

        public FileExtension fileType { get; set; }

        public int StartCADApplication(InventorInteractionMode eMode, bool bVisible, ref string rsErr)
        {
            if (oApp == null) oApp = new Inventor.InventorApplication();
            // Interactive mode shows Inventor even when bVisible is false.
            oApp.Visible = bVisible || eMode == InventorInteractionMode.Interactive;
            return 1;
        }

        public int OpenFile(string sPath)
        {
            // Any exception, including an application that was never started, gives -1 without a
            // message.
            try { oApp.Open(sPath); return 1; }
            catch { return -1; }
        }

        /// <summary>
        /// Returns 1 only when Inventor is started and a document is open; the document itself is
        /// left unchanged.
        /// </summary>
        public int PurgeAll() { return oApp?.ActiveDocument == null ? -1 : 1; }

        public int Audit() { return PurgeAll(); }

        /// <summary>
        /// Example: saving twice to the same sPath works, because the read-only flag set the first
        /// time is cleared before SaveAs.
        /// </summary>
        public int SaveCurrentDocumentAsReadOnly(string sPath)
        {
            Inventor.InventorDocument oDoc = oApp?.ActiveDocument;
            if (oDoc == null) return -1;
            // An earlier copy saved by this method is read-only, so the flag is cleared first or
            // SaveAs could not overwrite it.
            if (File.Exists(sPath)) File.SetAttributes(sPath, FileAttributes.Normal);
            oDoc.SaveAs(sPath);
            // Replaces all attributes with ReadOnly once the save has succeeded; if SaveAs throws,
            // the exception reaches the caller.
            File.SetAttributes(sPath, FileAttributes.ReadOnly);
            return 1;
        }

        public int CloseDocument()
        {
            Inventor.InventorDocument oDoc = oApp?.ActiveDocument;
            if (oDoc == null) return -1;
            // Closes without saving.
            oDoc.Close(false);
            return 1;
        }

        public int QuitCADApplication()
        {
            // -1 when Inventor was never started or has already been quit.
            if (oApp == null) return -1;
            oApp.Quit();
            oApp = null;
            return 1;
        }
    }

    // What the CAD links share: running a piece of work on the started application, and a file's references.
    internal static class CadFiles
    {
        internal static int Run(object oApp, string sApplication, Action aWork, ref string rsErr)
        {
            try
            {
                // The check sits inside the try so that "not started" also reaches the caller as
                // rsErr with -1.
                if (oApp == null) throw new InvalidOperationException(sApplication + " is not started.");
                // Anything the work throws is caught below; only its message is kept.
                aWork();
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        internal static List<string> References<TDocument>(HostFiles.HostApplication<TDocument> oReader, string sFile) where TDocument : HostFiles.HostDocument
        {
            // The references are copied into a new list before the reader quits, and the finally
            // quits it even when Open throws.
            try { return new List<string>(oReader.Open(sFile).References); }
            finally { oReader.Quit(); }
        }

        // The FILES and GENEALOGY tables (AppLinkTools.MakeXrefDataSet) of sFile and its references.
        internal static DataSet Xrefs(string sFile, Func<string, List<string>> fReferences)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            // The dataset error is thrown so the caller's Run turns it into rsErr and -1.
            if (new AppLinkTools().MakeXrefDataSet(ref oDs, ref sErr) != 1) throw new Exception(sErr);
            // No workflow team is given: -1 and an empty name.
            AppLinkTools.AddXrefs(oDs, sFile, 0, fReferences, -1, string.Empty, 0);
            return oDs;
        }
    }
}
