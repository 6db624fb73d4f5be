/*
 * Builds and fills the tables that describe a file and the files it references. It also checks a
 * title-block template against a file's fields, and reads, writes and exports those fields through
 * the native application for the file's type. MakeXrefDataSet must run first, because AddXrefs
 * expects the FILES and GENEALOGY tables it creates; AddXrefs then walks the references depth
 * first through a reader the caller supplies. Validate, ReadFields and ExportPdf all end in
 * Fields, which picks an application by extension, creates a fresh instance for each call and
 * always quits it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Shared;

namespace AppLink
{
    public enum FileExtension { IAM, IDW }
    public enum InventorInteractionMode { Interactive, Background }

    public class AppLinkTools
    {
        // The tables a drawing's external references are collected in: FILES (one row per file, SL_NO) and GENEALOGY (parent and child SL_NO).
        public int MakeXrefDataSet(ref DataSet roDsXrefs, ref string rsErr)
        {
            try
            {
                // A new DataSet replaces whatever the caller passed in, so rows collected earlier
                // are never kept.
                roDsXrefs = new DataSet();
                DataTable oDt = roDsXrefs.Tables.Add("FILES");
                // Every int column, and below every string column, starts as DBNull; AddXrefs
                // fills only some of them, so readers must allow nulls in the rest.
                foreach (string sCol in new[] { "SL_NO", "IDOC_ID", "REVISION_NO", "NO_OF_SHEETS", "IS_ROOT", "WRENCH_STATUS", "IS_FIRST_LEVEL", "READ_STATUS", "HAS_CHILD",
                    "IS_DEPENDENT", "IS_ASSEMBLY", "GENO_KEY", "FILE_ID", "ORDER_ID", "SHEET_SIZE_ID", "WF_TEAM_ID", "PROCESS_ID", "LEVEL", "REV_SERIES_ID", "CIRCULAR_REF", "CHECK_IN" })
                    oDt.Columns.Add(sCol, typeof(int));
                foreach (string sCol in new[] { "FILE_NAME", "FILE_PATH", "PARENT_FILE", "PARENT_NO", "MESSAGE", "DOC_NO", "DOC_DESC", "SHEET_NO", "SHEET_SIZE", "GENO_NAME", "ORDER_NO",
                    "PART_NO", "PART_ID", "QUANTITY", "REQUIRED", "MATERIAL", "WF_TEAM_NAME", "COUT_BY" })
                    oDt.Columns.Add(sCol, typeof(string));
                DataTable oGen = roDsXrefs.Tables.Add("GENEALOGY");
                oGen.Columns.Add("PARENT_SL_NO", typeof(int));
                oGen.Columns.Add("CHILD_SL_NO", typeof(int));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                // On failure rsErr carries the exception message and the return is -1 rather than
                // 1.
                return -1;
            }
        }

        // Adds sFile and, depth first, the files it references (each once) to roDsXrefs; returns the file's SL_NO.
        internal static int AddXrefs(DataSet roDsXrefs, string sFile, int iParent, Func<string, List<string>> fReferences, int iWFTeamId, string sWFTeamName, int iLevel)
        {
            DataTable oDt = roDsXrefs.Tables["FILES"];
            // A path seen before, compared without regard to case, is not added again. A file's
            // row is added before its references are walked, so a circular reference ends here
            // instead of recursing forever.
            foreach (DataRow oKnown in oDt.Rows)
                if (string.Equals(Convert.ToString(oKnown["FILE_PATH"]), sFile, StringComparison.OrdinalIgnoreCase))
                {
                    if (iParent > 1) roDsXrefs.Tables["GENEALOGY"].Rows.Add(iParent, oKnown["SL_NO"]);
                    return (int)oKnown["SL_NO"];
                }
            // SL_NO is the row count plus one, so numbers run 1, 2, 3 in the order files are first
            // met; the root, added first into an empty table, gets 1.
            int iSlNo = oDt.Rows.Count + 1;
            DataRow oDr = oDt.NewRow();
            oDr["SL_NO"] = iSlNo;
            oDr["FILE_NAME"] = Path.GetFileName(sFile);
            oDr["FILE_PATH"] = sFile;
            // Only the call with iParent 0 marks a root; every file reached through a reference is
            // marked dependent below.
            oDr["IS_ROOT"] = iParent > 0 ? 0 : 1;
            // Callers start the root at level 0, so the files it names directly are level 1 and
            // marked first level, their references are level 2, and so on.
            oDr["IS_FIRST_LEVEL"] = iLevel == 1 ? 1 : 0;
            oDr["LEVEL"] = iLevel;
            oDr["WRENCH_STATUS"] = 0;
            oDr["READ_STATUS"] = 1;
            oDr["IDOC_ID"] = 0;
            oDr["REVISION_NO"] = 0;
            oDr["SHEET_NO"] = "1";
            oDr["NO_OF_SHEETS"] = 1;
            oDr["IS_DEPENDENT"] = iParent > 0 ? 1 : 0;
            oDr["REQUIRED"] = 1;
            // A missing file still gets a row with this message, but its references are not read
            // and HAS_CHILD stays 0.
            oDr["MESSAGE"] = File.Exists(sFile) ? "" : "The file can't be found.";
            oDr["WF_TEAM_ID"] = iWFTeamId;
            oDr["WF_TEAM_NAME"] = sWFTeamName;
            oDt.Rows.Add(oDr);
            if (iParent > 1) roDsXrefs.Tables["GENEALOGY"].Rows.Add(iParent, iSlNo);
            List<string> lstRefs = File.Exists(sFile) ? fReferences(sFile) : new List<string>();
            oDr["HAS_CHILD"] = lstRefs.Count > 0 ? 1 : 0;
            foreach (string sRef in lstRefs)
            {
                // A relative reference is resolved from the referencing file's folder: "sub\a.dwg"
                // named in "C:\x\top.dwg" becomes "C:\x\sub\a.dwg".
                string sRefPath = Path.IsPathRooted(sRef) ? sRef : Path.Combine(Path.GetDirectoryName(sFile), sRef);
                AddXrefs(roDsXrefs, sRefPath, iSlNo, fReferences, iWFTeamId, sWFTeamName, iLevel + 1);
            }
            return iSlNo;
        }

        // Checks a title-block template: every field of roDsTempDtl.Tables[0] and roDsTempDtlCustom.Tables[0] (BOOKMARK_MSG) must be a field of the file.
        // 1 when all are, 0 when one is missing (rsErr names it), -1 on error.
        public int Validate(string sFilePath, ref DataSet roDsTempDtl, ref DataSet roDsTempDtlCustom, ref Tools roTools, ref string rsErr)
        {
            try
            {
                // A missing file ends the check with -1 and a message looked up through the
                // message manager.
                if (!File.Exists(sFilePath))
                {
                    rsErr = WMsg.MsgManager.GetMessage("M_5807");
                    return -1;
                }
                // Fields come back in a case-insensitive dictionary, so a template naming "Title"
                // matches a field named "TITLE".
                Dictionary<string, string> dFields = ReadFields(sFilePath);
                foreach (DataSet oDs in new[] { roDsTempDtl, roDsTempDtlCustom })
                {
                    // A null set, a set without tables, or a set whose first table lacks
                    // BOOKMARK_MSG is skipped rather than treated as an error.
                    if (oDs == null || oDs.Tables.Count == 0 || !oDs.Tables[0].Columns.Contains("BOOKMARK_MSG")) continue;
                    foreach (DataRow oDr in oDs.Tables[0].Rows)
                    {
                        // Reading a deleted row's values throws, so such rows are passed over.
                        if (oDr.RowState == DataRowState.Deleted) continue;
                        string sField = Convert.ToString(oDr["BOOKMARK_MSG"]).Trim();
                        // Blank entries are ignored. The first missing name is the one reported,
                        // and roDsTempDtl is checked before roDsTempDtlCustom.
                        if (sField.Length > 0 && !dFields.ContainsKey(sField))
                        {
                            rsErr = sField;
                            return 0;
                        }
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                // Logging is wrapped so that a failure inside it cannot replace the -1 and the
                // message already set.
                try { roTools.ErrorLog(ex.ToString(), ex.Message, " ", "AppLinkTools", " AppLink"); } catch { }
                return -1;
            }
        }

        // The fields (title-block attributes, bookmarks) the native application keeps for sFile.
        internal static Dictionary<string, string> ReadFields(string sFile) { return Fields(sFile, null); }

        // The PDF rendition (sPdf) of sFile, exported by the application of its type.
        internal static void ExportPdf(string sFile, string sPdf) { Fields(sFile, null, sPdf); }

        // The fields of sFile through the application of its type; the values of dSet are written into them and saved first when given, and the file is exported as the PDF sPdf when named.
        internal static Dictionary<string, string> Fields(string sFile, IDictionary<string, string> dSet, string sPdf = null)
        {
            // Any extension not listed here, drawings included, goes to AutoCAD.
            switch (Path.GetExtension(sFile).ToUpperInvariant())
            {
                case ".DOC": case ".DOCX": case ".RTF": return Fields(new Word.WordApplication(), sFile, dSet, sPdf);
                case ".XLS": case ".XLSX": return Fields(new Excel.ExcelApplication(), sFile, dSet, sPdf);
                case ".PPT": case ".PPTX": return Fields(new PowerPoint.PowerPointApplication(), sFile, dSet, sPdf);
                case ".VSD": case ".VSDX": return Fields(new Visio.VisioApplication(), sFile, dSet, sPdf);
                case ".DGN": return Fields(new MicroStation.MstnApplication(), sFile, dSet, sPdf);
                default: return Fields(new AutoCAD.AcadApplication(), sFile, dSet, sPdf);
            }
        }

        private static Dictionary<string, string> Fields<TDocument>(HostFiles.HostApplication<TDocument> oApp, string sFile, IDictionary<string, string> dSet, string sPdf) where TDocument : HostFiles.HostDocument
        {
            // The finally block quits the instance created for this call even when opening, saving
            // or exporting throws.
            try
            {
                // Values are set and saved before the export, so the PDF shows the new values; the
                // fields returned are read last, after both steps.
                TDocument oDoc = oApp.Open(sFile);
                if (dSet != null)
                {
                    foreach (KeyValuePair<string, string> oField in dSet) oDoc.SetField(oField.Key, oField.Value);
                    oDoc.Save();
                }
                if (sPdf != null) oDoc.ExportAsFixedFormat(sPdf);
                // The returned dictionary is keyed case-insensitively, which Validate relies on
                // when it looks names up.
                return new Dictionary<string, string>(oDoc.Fields, StringComparer.OrdinalIgnoreCase);
            }
            finally { oApp.Quit(); }
        }
    }
}
