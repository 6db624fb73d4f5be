/*
 * Manages the reference tree of this form. Two check-box handlers and two validators keep the
 * IS_DEPENDENT flag in step between the selected tree row and its FILES row, and refuse the flag
 * for the main file or for a file with several parents, either here or in the database.
 * GetProEFiles reads the reference list of an assembly or part source file into oDs, fills the
 * FILES rows from stored documents, numbers sheets, applies a default genealogy and part numbers,
 * then rebuilds XREFVIEW and binds the tree to it. MakeXrefDetails copies one file and its
 * sub-structure into a new set rooted at that file, and the closing handler removes temporary and
 * cancelled data.
 */
#region Using_Directives

using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;


using System.Drawing.Design;
using Lassalle.Flow;
using System.ServiceProcess;
using System.Reflection.Emit;

#endregion

namespace Document
{
    /// <summary>
    /// frmReferenceHandler
    /// </summary>
    public partial class frmReferenceHandler : System.Windows.Forms.Form
    {
        /// <summary>
        /// Flips IS_DEPENDENT of the first selected node, then checks it in two stages: first
        /// CheckRefHandleParentLinking against this structure, then, for rows already matched to a
        /// stored document (WRENCH_STATUS 1), GetParentDetails against the database. A result of 2
        /// shows the reason and resets the flag to 0. A result of 1 copies the tree value to the
        /// FILES row whose SL_NO equals the node's CHILD_SL_NO. A result of 0 is turned into an
        /// exception that is only logged.
        /// </summary>
        private void rpiDependent_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (xtlXrefs.Selection.Count > 0)
                {
                    // Any value other than 1 counts as unset, so the stored 0 or 1 swaps: 0
                    // becomes 1 and 1 becomes 0.
                    xtlXrefs.Selection[0]["IS_DEPENDENT"] = (Convert.ToInt32(xtlXrefs.Selection[0]["IS_DEPENDENT"].ToString()) == 1 ? 0 : 1);

                    // Commits the edit so that the bound DataRow read next already carries the
                    // flipped value that CheckRefHandleParentLinking tests.
                    xtlXrefs.EndCurrentEdit();

                    string sRetMsg = string.Empty;

                    // In GetProEFiles the tree is bound to the XREFVIEW default view, so the
                    // node's record is the DataRowView of an XREFVIEW row.
                    DataRowView drv1 = (DataRowView)xtlXrefs.GetDataRecordByNode(xtlXrefs.Selection[0]);
                    DataRow oDr = drv1.Row;

                    int iResult = CheckRefHandleParentLinking(oDr, ref sRetMsg);
                    if (iResult == 0)
                    {
                        throw new Exception(sRetMsg);
                    }
                    else if (iResult == 2)
                    {
                        // Rejected: the flag goes back to 0 in the tree and in FILES, and the
                        // method returns before the database check can run.
                        MessageBox.Show(sRetMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        xtlXrefs.Selection[0]["IS_DEPENDENT"] = 0;

                        // The tree row's CHILD_SL_NO is the SL_NO of the same file in FILES; text
                        // that does not parse leaves iSlno at 0.
                        string strChildSlno = xtlXrefs.Selection[0]["CHILD_SL_NO"].ToString();
                        int iSlno = 0;
                        int.TryParse(strChildSlno, out iSlno);

                        DataRow[] dr = oDsXrefs.Tables["FILES"].Select("SL_NO =" + iSlno.ToString());

                        dr[0]["IS_DEPENDENT"] = 0;
                        return;
                    }
                    else if (iResult == 1)
                    {
                        // Accepted: FILES receives the tree value, which is 1 or 0 depending on
                        // which way the toggle went.
                        string strChildSlno = xtlXrefs.Selection[0]["CHILD_SL_NO"].ToString();
                        int iSlno = 0;
                        int.TryParse(strChildSlno, out iSlno);
                        DataRow[] dr = oDsXrefs.Tables["FILES"].Select("SL_NO =" + iSlno.ToString());
                        dr[0]["IS_DEPENDENT"] = xtlXrefs.Selection[0]["IS_DEPENDENT"];
                    }
                    // Only a newly set flag on a file that GetProEFiles matched to a stored
                    // document (WRENCH_STATUS 1) is checked against the database; clearing the
                    // flag never is.
                    if (Convert.ToInt32(xtlXrefs.Selection[0]["IS_DEPENDENT"].ToString()) == 1 && Convert.ToInt32(xtlXrefs.Selection[0]["WRENCH_STATUS"].ToString()) == 1)
                    {
                        sRetMsg = string.Empty;
                        iResult = -1;
                        // GetParentDetails receives the full FILE_NAME but matches on its
                        // file-name part only.
                        iResult = GetParentDetails(xtlXrefs.Selection[0]["FILE_NAME"].ToString(), ref sRetMsg);

                        if (iResult == 0)
                        {
                            throw new Exception(sRetMsg);
                        }
                        else if (iResult == 1)
                        {                           
                            // Sets 1 again and mirrors it into FILES, so both copies agree after
                            // the database check.
                            xtlXrefs.Selection[0]["IS_DEPENDENT"] = 1;           

                            string strChildSlno = xtlXrefs.Selection[0]["CHILD_SL_NO"].ToString();
                            int iSlno = 0;
                            int.TryParse(strChildSlno, out iSlno);

                            DataRow[] dr = oDsXrefs.Tables["FILES"].Select("SL_NO =" + iSlno.ToString());

                            dr[0]["IS_DEPENDENT"] = xtlXrefs.Selection[0]["IS_DEPENDENT"];
                        }
                        else if (iResult == 2)
                        {
                            // Another stored document already refers to this file: warn the user
                            // and clear the flag in both the tree and FILES.
                            MessageBox.Show(sRetMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            xtlXrefs.Selection[0]["IS_DEPENDENT"] = 0;

                            string strChildSlno = xtlXrefs.Selection[0]["CHILD_SL_NO"].ToString();
                            int iSlno = 0;
                            int.TryParse(strChildSlno, out iSlno);

                            DataRow[] dr = oDsXrefs.Tables["FILES"].Select("SL_NO =" + iSlno.ToString());
                            dr[0]["IS_DEPENDENT"] = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                 try
                {
                    // Every error, including the one thrown for a result of 0, is only logged. The
                    // nested try keeps a failing logger from escaping the event handler.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiDependent_CheckStateChanged", this.Name, "Document");
                 }
                    catch { }
            }
        }

        /// <summary>
        /// The main file is never a dependent reference: a tick on the root row is taken back in
        /// the tree and in FILES.
        /// </summary>
        private void rpiDependent_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Acts only when the selected row is the root and has just become dependent. The
                // FILES row is found by IS_ROOT rather than by SL_NO.
                if (xtlXrefs.Selection.Count > 0 && xtlXrefs.Selection[0]["IS_ROOT"].ToString() == "1" && xtlXrefs.Selection[0]["IS_DEPENDENT"].ToString() == "1")
                {
                    xtlXrefs.Selection[0]["IS_DEPENDENT"] = 0;
                    // The length check keeps a FILES table that has no root row from throwing.
                    DataRow[] dr = oDsXrefs.Tables["FILES"].Select("IS_ROOT = 1");
                    if (dr.Length > 0)
                        dr[0]["IS_DEPENDENT"] = 0;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiDependent_CheckedChanged", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// A dependent reference belongs to one parent only. Returns 1 when the XREFVIEW row is not
        /// dependent or is linked under one parent, 2 (with the reason in rsErr) when it is the main
        /// file or several parents of this structure refer to it, 0 on an error.
        /// </summary>
        private int CheckRefHandleParentLinking(DataRow roDrXref, ref string rsErr)
        {
            try
            {
                // Clearing the flag needs no check, so any value other than "1" passes at once.
                if (roDrXref["IS_DEPENDENT"].ToString() != "1")
                    return 1;

                if (roDrXref["IS_ROOT"].ToString() == "1")
                {
                    rsErr = "The main file '" + roDrXref["FILE_NAME"].ToString() + "' can't be a dependent reference.";
                    return 2;
                }

                // Each XREFVIEW row is one parent-child link, so the rows sharing this CHILD_SL_NO
                // count the file's parents here. Example: a part used under two subassemblies
                // gives two rows, and the result is 2.
                DataRow[] oDrParents = oDsXrefs.Tables["XREFVIEW"].Select("CHILD_SL_NO = " + Convert.ToInt32(roDrXref["CHILD_SL_NO"]).ToString());
                if (oDrParents.Length > 1)
                {
                    rsErr = "'" + roDrXref["FILE_NAME"].ToString() + "' is referred to by " + oDrParents.Length.ToString() + " files here. A dependent reference can belong to one parent only.";
                    return 2;
                }
                return 1;
            }
            catch (Exception ex)
            {
                // rsErr carries the exception text so that the caller can raise it when it sees 0.
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CheckRefHandleParentLinking", this.Name, "Document");
                }
                catch { }
                return 0;
            }
        }

        /// <summary>
        /// Looks up the stored document of sFileName and the documents that already refer to it.
        /// Returns 1 when none other than this main document does (or the file is not stored), 2
        /// (with the parent's number in rsErr) when another document already refers to it, 0 on an
        /// error.
        /// </summary>
        private int GetParentDetails(string sFileName, ref string rsErr)
        {
            try
            {
                // The main document is left out of the parent search. Its id comes from the root
                // row's IDOC_ID; iBOM_DOCID is used instead when that value is missing, is not a
                // number, or is not positive.
                int iMainDocId = -1;
                DataRow[] oDrRoot = oDsXrefs.Tables["FILES"].Select("IS_ROOT = 1");
                if (oDrRoot.Length > 0)
                    Int32.TryParse(oDrRoot[0]["IDOC_ID"].ToString(), out iMainDocId);
                if (iMainDocId <= 0)
                    iMainDocId = iBOM_DOCID;

                DataTable oDtParents = new DataTable();
                // The query returns each distinct stored document that links to any document whose
                // file has this original name. Names are compared case-insensitively through the
                // citext cast, and links made from the main document itself are excluded. The
                // connection and command are disposed at the end of the block, before the result
                // table is read.
                using (Npgsql.NpgsqlConnection oConn = new Npgsql.NpgsqlConnection(oTools.ConnectionString))
                using (Npgsql.NpgsqlCommand oCmd = new Npgsql.NpgsqlCommand(
                    "SELECT DISTINCT P.IDOC_ID, P.DOC_NO FROM DOC_INFO_LINKS L INNER JOIN DOC_INFO P ON P.IDOC_ID = L.IDOC_ID " +
                    "WHERE L.X_IDOC_ID IN (SELECT D.IDOC_ID FROM DOC_INFO D INNER JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE F.ORIGINAL_F_NAME = CAST(@p0 AS citext)) " +
                    "AND L.IDOC_ID <> @p1", oConn))
                {
                    // Only the name part of sFileName is sent, so a folder in it plays no part in
                    // the match. Both values go in as parameters rather than in the SQL text.
                    oCmd.Parameters.Add(new Npgsql.NpgsqlParameter("p0", Path.GetFileName(sFileName)));
                    oCmd.Parameters.Add(new Npgsql.NpgsqlParameter("p1", iMainDocId));
                    oConn.Open();
                    using (Npgsql.NpgsqlDataAdapter oDa = new Npgsql.NpgsqlDataAdapter(oCmd))
                        oDa.Fill(oDtParents);
                }

                // Several parents can come back; only the DOC_NO of the first row is put into the
                // message.
                if (oDtParents.Rows.Count > 0)
                {
                    rsErr = "'" + Path.GetFileName(sFileName) + "' is already referred to by document " + oDtParents.Rows[0]["DOC_NO"].ToString() + ". A dependent reference can belong to one parent only.";
                    return 2;
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetParentDetails", this.Name, "Document");
                }
                catch { }
                return 0;
            }
        }

        /// <summary>
        /// On closing, the form first calls DeleteZipFile. When iReturn is not 1 and
        /// ValidateDeleteOnCancel returns true, it calls DeleteOnCancel. When iOperationCancelled
        /// is 1, the shared main-file name and the global xref table are cleared, but only if they
        /// belong to this form's main file.
        /// </summary>
        private void frmReferenceHandler_FormClosing(object sender, FormClosingEventArgs e)
        {
            DocumentTools oDocumentTools = null;
            try
            {
                // Runs first and on every close, whatever the outcome flags hold.
                DeleteZipFile();
                
                if(iReturn != 1)
                {
                    string sErrorMsg = string.Empty;
                    bool blstatus = false ;
                    blstatus = ValidateDeleteOnCancel(ref sErrorMsg);
                    if(blstatus) DeleteOnCancel();

                }
                if(iOperationCancelled == 1)
                {
                    // Compares only the file-name part of the text box value with
                    // Shared.Tools.sXrefMainFile, as an exact match, so a different main file
                    // recorded there is left alone.
                    if(Path.GetFileName(txtMainFilename.Text.Trim()).Equals(Shared.Tools.sXrefMainFile))
                    {
                        Shared.Tools.sXrefMainFile = string.Empty;
                        oDocumentTools = new DocumentTools(ref oTools);

                        oDocumentTools.ClearGlobalXrefTable();
                    }            
                }
               
                          }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmReferenceHandler_FormClosing", this.Name, "Document");
                }
                    catch { }
            }
            finally
            {
                oDocumentTools = null;
            }
          
        }
        /// <summary>
        /// GetProEFiles
        /// </summary>
        /// <param name="oDs"></param>
        /// <returns></returns>
        private int GetProEFiles(ref DataSet oDs) //Get ProE Files
        {            
            string sExtension = string.Empty;
            string sActiveNativeFileName = string.Empty;
            string sProEFileName = string.Empty;
            string sRefPath = string.Empty;
            string sSelect = string.Empty;
            string[] strToGet = new string[2];
            int iReturnValue = -1;
            int iOrderId = -1;
            // DocumentTools shares oTools with the form and does the file reading: it finds the
            // native type and reads the reference lists.
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            DataSet oGetDataDs = new DataSet();            
            DataRow[] arrDr = null;
           
            try
            {
                    // Nothing is read unless the document details hold at least one SOURCE_DATA
                    // row and one CREATION_DATA row; otherwise the method returns the initial -1.
                    if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 &&
                        oDsDocDetials.Tables["SOURCE_DATA"].Rows.Count > 0 &&
                        oDsDocDetials.Tables["CREATION_DATA"].Rows.Count > 0)
                    {
                        if (!oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString().Equals(""))
                        {
                            sRefPath = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString();
                            int iIsValidFileType = 0;
                            if (sRefPath != string.Empty)
                            {
                                // GetNativeApplication is asked only about a file that exists.
                                // Otherwise iIsValidFileType stays 0, no native extension is set,
                                // neither reader runs, and the -1 branch below hides the form.
                                if (File.Exists(sRefPath))
                                    iIsValidFileType = oDocumentTools.GetNativeApplication(sRefPath);
                            }
                            if (iIsValidFileType == 2)
                            {
                                sExtension = Path.GetExtension(sRefPath);
                                int i = 0;

                                // A numeric last extension is stripped to reach the real one.
                                // Example: 'gear.prt.3' gives '.3', so i = 3, sFilePath becomes
                                // 'gear.prt' and the native extension is '.prt'. A non-numeric
                                // extension is used as it is.
                                if (int.TryParse(sExtension.Replace(".", "").ToString(), out i))
                                {
                                    string sFilePath = sRefPath.Replace("." + i.ToString(), "");

                                    sActiveNativeFileName = Path.GetExtension(sFilePath);
                                    sProEFileName = Path.GetFileName(sFilePath);
                                }
                                else sActiveNativeFileName = sExtension;
                            }
                        }
                        // The comparison is upper-cased, so '.asm' and '.ASM' both pick the
                        // assembly reader. Any other extension leaves iReturnValue at -1.
                        if (sActiveNativeFileName.ToUpper() == ".ASM")
                            iReturnValue = oDocumentTools.ReadXrefsFromNotepad(ref oDs);
                        else if (sActiveNativeFileName.ToUpper() == ".PRT")
                            iReturnValue = oDocumentTools.GetPRTLinkFiles(ref oDs);

                        #region Condition Return 1
                        // Both readers fill oDs. A result of 1 means references were read; 0 and
                        // -1 are handled in the branches at the end of the method.
                        if (iReturnValue == 1)
                        {
                            AddDocumentDetailsToDataset(ref oDs);
                           
                            iOrderId = Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IORDER_ID"].ToString());
                            // In MODE 1 every FILES row, the root included, is looked up in the
                            // database; in any other mode only the non-root rows are. Each named
                            // row adds a term '( ORIGINAL_F_NAME = <upper-cased name> AND ORDER_ID
                            // = <order> )', and the terms are joined with OR. Rows with a blank
                            // name add nothing.
                            if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1)
                            {
                                foreach (DataRow dr in oDs.Tables["FILES"].Rows)
                                {
                                    if (!dr["FILE_NAME"].ToString().Equals(""))
                                    {
                                        if (sSelect.Equals(""))
                                        {
                                            sSelect = " ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(dr["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId.ToString() + " )";
                                        }
                                        else
                                        {
                                            sSelect = sSelect + " OR ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(dr["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId.ToString() + " )";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                arrDr = oDs.Tables["FILES"].Select("IS_ROOT=0");
                                foreach (DataRow dr in arrDr)
                                {
                                    if (!dr["FILE_NAME"].ToString().Equals(""))
                                    {
                                        if (sSelect.Equals(""))
                                        {
                                            sSelect = " ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(dr["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId.ToString() + " )";
                                        }
                                        else
                                        {
                                            sSelect = sSelect + " OR ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(dr["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId.ToString() + " )";
                                        }
                                    }
                                }
                            }
                            // With no named rows no query is made: iReturnValue stays 1 and the
                            // tree is not rebuilt.
                            if (!sSelect.Equals(""))
                            {
                                strToGet[0] = "";
                                strToGet[1] = "";

                                // The LEFT JOINs keep documents that have no part or no link,
                                // while the inner join on GENEALOGY drops documents without a
                                // genealogy entry. A document with several links or parts comes
                                // back on several rows.
                                strToGet[0] = "*,SELECT " +
                                                "FI.ORIGINAL_F_NAME," +
                                                "DI.IDOC_ID," +
                                                "DI.INT_REV_NO," +
                                                "FI.COUT_BY," +
                                                "PM.PART_NO," +
                                                "PM.PART_ID," +
                                                "DIL.QUANTITY," +
                                                "DI.DOC_NO," +
                                                "DI.DOC_DESCRIPTION as DOC_DESC ," +
                                                "DI.GENO_KEY," +
                                                "GEN.GENEALOGY_STRING as GENO_NAME," +
                                                "DI.SHEET_NO," +
                                                "DI.SHEET_SIZE," +
                                                "DI.NO_OF_SHEETS " +
                                                "FROM " +
                                                "DOC_INFO DI " +
                                                "INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID " +
                                                "LEFT OUTER JOIN PART_DOCUMENTS PD ON PD.IDOC_ID=DI.IDOC_ID " +
                                                "LEFT OUTER JOIN PART_MASTER PM ON PM.PART_ID=PD.PART_ID  " +
                                                "LEFT OUTER JOIN DOC_INFO_LINKS DIL ON DIL.X_IDOC_ID=DI.IDOC_ID " +
                                                "INNER JOIN GENEALOGY GEN ON DI.GENO_KEY = GEN.GENO_KEY " +
                                                "WHERE " + sSelect + "";


                                #region Condition if return - 1
                                // Any GetData result other than 1 is returned at once, before the
                                // tree rebuild. A result of 1 with no tables also returns at once.
                                iReturnValue = oTools.GetData(oTools.Native, strToGet, ref oGetDataDs, ref sErr);
                                if (iReturnValue == 1)
                                {
                                    if (oGetDataDs != null && oGetDataDs.Tables.Count > 0)
                                    {
                                        #region Loop thro each row in Dataset
                                        foreach (DataRow dr in oGetDataDs.Tables[0].Rows)
                                        {
                                            // Only a row not yet matched (WRENCH_STATUS 0) is
                                            // taken, so repeated result rows for one name fill the
                                            // FILES rows of that name in turn. Example: two
                                            // 'nut.prt' references and three result rows for it:
                                            // the first two result rows fill one reference each,
                                            // and the third finds nothing.
                                            arrDr = oDs.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(dr["ORIGINAL_F_NAME"].ToString()) + "' AND WRENCH_STATUS=0");
                                            if (arrDr.Length != 0)
                                            {
                                                // WRENCH_STATUS 1 marks the row as matched to a
                                                // stored document; the dependent handler above uses
                                                // it to decide on the database parent check.
                                                arrDr[0]["WRENCH_STATUS"] = 1;
                                                arrDr[0]["IDOC_ID"] = dr["IDOC_ID"];
                                                arrDr[0]["REVISION_NO"] = dr["INT_REV_NO"];
                                                // Part values are overwritten only by a non-blank
                                                // stored value, so a blank database value keeps what
                                                // the row already held.
                                                if (dr["PART_NO"] != System.DBNull.Value && dr["PART_NO"].ToString() != string.Empty && dr["PART_NO"].ToString().Trim() != "")
                                                    arrDr[0]["PART_NO"] = dr["PART_NO"];
                                                if (dr["PART_ID"] != System.DBNull.Value && dr["PART_ID"].ToString() != string.Empty && dr["PART_ID"].ToString().Trim() != "")
                                                    arrDr[0]["PART_ID"] = Convert.ToInt32(dr["PART_ID"]);
                                                if (dr["COUT_BY"].ToString().Length > 0) arrDr[0]["COUT_BY"] = dr["COUT_BY"].ToString();
                                                // The document fields of the root row are not taken
                                                // from the database here; its DOC_NO is set from
                                                // SOURCE_DATA further down.
                                                if (arrDr[0]["IS_ROOT"].ToString() != "1")
                                                {
                                                    if (dr["DOC_NO"].ToString() != null && dr["DOC_NO"].ToString() != "")
                                                    {
                                                        // Everything from the last dot on is cut off, so
                                                        // 'DOC-100.02' becomes 'DOC-100'.
                                                        if (dr["DOC_NO"].ToString().Contains("."))
                                                            arrDr[0]["DOC_NO"] = dr["DOC_NO"].ToString().Substring(0, dr["DOC_NO"].ToString().LastIndexOf('.'));
                                                        else
                                                            arrDr[0]["DOC_NO"] = dr["DOC_NO"].ToString();
                                                    }

                                                    if (dr["DOC_DESC"].ToString() != null && dr["DOC_DESC"].ToString() != "")
                                                        arrDr[0]["DOC_DESC"] = dr["DOC_DESC"].ToString();

                                                    if (dr["GENO_KEY"].ToString() != null && dr["GENO_KEY"].ToString() != "")
                                                        arrDr[0]["GENO_KEY"] = dr["GENO_KEY"].ToString();

                                                    if (dr["GENO_NAME"].ToString() != null && dr["GENO_NAME"].ToString() != "")
                                                        arrDr[0]["GENO_NAME"] = dr["GENO_NAME"].ToString();

                                                    if (dr["SHEET_NO"].ToString() != null && dr["SHEET_NO"].ToString() != "")
                                                        arrDr[0]["SHEET_NO"] = dr["SHEET_NO"].ToString();

                                                    if (dr["SHEET_SIZE"].ToString() != null && dr["SHEET_SIZE"].ToString() != "")
                                                        arrDr[0]["SHEET_SIZE"] = dr["SHEET_SIZE"].ToString();

                                                    if (dr["NO_OF_SHEETS"].ToString() != null && dr["NO_OF_SHEETS"].ToString() != "")
                                                        arrDr[0]["NO_OF_SHEETS"] = int.Parse(dr["NO_OF_SHEETS"].ToString());
                                                }

                                                // Accepting each row keeps these loaded values from
                                                // counting as pending edits in the row state.
                                                arrDr[0].AcceptChanges();
                                            }
                                        }
                                        #endregion
                                    }
                                    else return iReturnValue;
                                }
                                else return iReturnValue;
                                #endregion

                                oDs.AcceptChanges();

                                // The first FILES row takes the DOC_NO of the source document. The
                                // checks guard against a missing table or column, and the lines
                                // that follow give that row sheet 1 of 1.
                                if (oDs != null && oDsDocDetials != null && oDs.Tables.Contains("FILES") && oDsDocDetials.Tables.Contains("SOURCE_DATA") && oDs.Tables["FILES"].Columns.Contains("DOC_NO") && oDsDocDetials.Tables["SOURCE_DATA"].Columns.Contains("DOC_NO"))
                                    if (oDs.Tables["FILES"].Rows.Count > 0 && oDsDocDetials.Tables["SOURCE_DATA"].Rows.Count > 0)
                                        oDs.Tables["FILES"].Rows[0]["DOC_NO"] = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["DOC_NO"];

                                oDs.Tables["FILES"].Rows[0]["SHEET_NO"] = 1;
                                oDs.Tables["FILES"].Rows[0]["NO_OF_SHEETS"] = 1;

                                // The default genealogy is chosen as follows. The first row of
                                // table 2 is used when its key is 1 or more; failing that, the
                                // first row of table 0, else the first row of table 1; with a
                                // single table, its first row. A key that does not parse gives 0
                                // and counts as none. Example: three tables, table 2 empty and
                                // table 0 holding key 7, gives key 7.
                                DataSet oDsDefGenealogy = GetDefaultGenealogy();
                                int iDefGenoKey = -1;
                                string sDefGenoValue = string.Empty;

                                if (oDsDefGenealogy != null)
                                {
                                    if (oDsDefGenealogy.Tables.Count > 2 && oDsDefGenealogy.Tables[2].Rows.Count > 0)
                                    {
                                        int.TryParse(oDsDefGenealogy.Tables[2].Rows[0]["GENO_KEY"].ToString(), out iDefGenoKey);
                                        sDefGenoValue = oDsDefGenealogy.Tables[2].Rows[0]["GENO_NAME"].ToString().Trim();
                                    }

                                    if (oDsDefGenealogy.Tables.Count > 1 && iDefGenoKey < 1)
                                    {
                                        if (oDsDefGenealogy.Tables[0].Rows.Count > 0)
                                        {
                                            int.TryParse(oDsDefGenealogy.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iDefGenoKey);
                                            sDefGenoValue = oDsDefGenealogy.Tables[0].Rows[0]["GENO_NAME"].ToString().Trim();
                                        }
                                        else if (oDsDefGenealogy.Tables[1].Rows.Count > 0)
                                        {
                                            int.TryParse(oDsDefGenealogy.Tables[1].Rows[0]["GENO_KEY"].ToString(), out iDefGenoKey);
                                            sDefGenoValue = oDsDefGenealogy.Tables[1].Rows[0]["GENO_NAME"].ToString().Trim();
                                        }
                                    }
                                    else if (oDsDefGenealogy.Tables.Count == 1 && oDsDefGenealogy.Tables[0].Rows.Count > 0 && iDefGenoKey < 1)
                                    {
                                        int.TryParse(oDsDefGenealogy.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iDefGenoKey);
                                        sDefGenoValue = oDsDefGenealogy.Tables[0].Rows[0]["GENO_NAME"].ToString().Trim();
                                    }
                                }

                                if (iDefGenoKey > 0)
                                {
                                    // Numbering options are loaded into oDsNumOptions only when a
                                    // default key was found.
                                    Get_NumberingOptions(iDefGenoKey, ref oDsNumOptions, ref sErr);
                                }

                                // iRowIndex follows the position of dr, so that the previous row
                                // can be read for sheet numbering.
                                int iRowIndex = 0;

                                foreach (DataRow dr in oDs.Tables["FILES"].Rows)
                                {
                                    
                                if (dr["IS_ROOT"].ToString() != "1")
                                    {
                                        // Unmatched references fall back to names taken from the
                                        // file: 'pump.dft' gets DOC_NO 'pump' and DOC_DESC
                                        // 'pump.dft'.
                                        if (dr["DOC_NO"].ToString() == null || dr["DOC_NO"].ToString() == "")
                                            dr["DOC_NO"] = dr["FILE_NAME"].ToString().Substring(0, dr["FILE_NAME"].ToString().LastIndexOf('.'));

                                        if (dr["DOC_DESC"].ToString() == null || dr["DOC_DESC"].ToString() == "")
                                            dr["DOC_DESC"] = dr["FILE_NAME"].ToString();

                                        // NO_OF_SHEETS counts the rows in oDsXrefs.FILES, not in
                                        // oDs, whose FILE_NAME is this file's base name followed
                                        // by any extension; GetFileNameWithoutExtension removes
                                        // the folder that was joined on. Example: 'pump.dft'
                                        // matches 'pump.dft' and 'pump.drw', giving 2.
                                        dr["NO_OF_SHEETS"] = oDsXrefs.Tables["FILES"].Select("FILE_NAME LIKE '" + Path.GetFileNameWithoutExtension(Path.GetDirectoryName(dr["FILE_PATH"].ToString()) + "\\" + oTools.CompileSQL(dr["FILE_NAME"].ToString())) + ".%'").Length;

                                        if (dr["IS_ROOT"].ToString() == "1")
                                            dr["SHEET_NO"] = 1;

                                        // With more than one sheet and no stored SHEET_NO, a row
                                        // continues the previous row's numbering when their DOC_NO
                                        // values match case-insensitively, and starts at 1
                                        // otherwise. Two PUMP rows after a row with another DOC_NO
                                        // get sheets 1 and 2. A single-sheet row is always set to
                                        // sheet 1, whatever was stored.
                                        if (int.Parse(dr["NO_OF_SHEETS"].ToString()) > 1)
                                        {
                                            if (dr["SHEET_NO"].ToString() == null || dr["SHEET_NO"].ToString().Trim() == "")
                                            {
                                                if (dr["DOC_NO"].ToString().ToUpper() == oDs.Tables["FILES"].Rows[iRowIndex - 1]["DOC_NO"].ToString().ToUpper())
                                                {
                                                    int iSheetNo = 0;
                                                    int.TryParse(oDs.Tables["FILES"].Rows[iRowIndex - 1]["SHEET_NO"].ToString(), out iSheetNo);
                                                    dr["SHEET_NO"] = iSheetNo + 1;
                                                }
                                                else dr["SHEET_NO"] = 1;
                                            }
                                        }
                                        else dr["SHEET_NO"] = 1;

                                        // A blank genealogy takes the default chosen above. When
                                        // oDsDefGenealogy has tables but none of them gave a key,
                                        // that default is still -1 with an empty name.
                                        if (dr["GENO_NAME"].ToString() == null || dr["GENO_NAME"].ToString() == "")
                                        {
                                            if (oDsDefGenealogy != null && oDsDefGenealogy.Tables.Count > 0)
                                            {
                                                dr["GENO_NAME"] = sDefGenoValue;
                                                dr["GENO_KEY"] = iDefGenoKey;
                                            }
                                            else
                                            {
                                                dr["GENO_NAME"] = "";
                                                dr["GENO_KEY"] = "";
                                            }
                                        }
                                    }
                                    iRowIndex++;
                                }

                                oDs.AcceptChanges();
                                // The tree is emptied before CreateXrefViewTable rebuilds XREFVIEW
                                // from oDs. It is then rebound with SL_No as the key and
                                // PARENT_SL_No as the parent, so the nodes nest.
                                xtlXrefs.ClearNodes();
                                if (CreateXrefViewTable(ref oDs) == 1)
                                {
                                    xtlXrefs.DataSource = oDs.Tables["XREFVIEW"].DefaultView;
                                    xtlXrefs.KeyFieldName = "SL_No";
                                    xtlXrefs.ParentFieldName = "PARENT_SL_No";
                                    xtlXrefs.ExpandAll();
                                    iReturnValue = 1;
                                }
                            }

                            #region part no

                            //If Part exist the throgh Input popup fill with main file part details
                            if (oDsBomDtl != null && oDsBomDtl.Tables.Count > 0 && oDsBomDtl.Tables[0].Rows.Count > 0)
                            {
                                // Part details for the main-file row come from oDsBomDtl when it
                                // has rows. Otherwise they come from the first table of
                                // oDsDocDetials, when that table has a PART_ID column and a
                                // non-blank PART_NO in its first row. Each source row overwrites
                                // the same main-file row, so the last one wins.
                                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables["FILES"].Rows.Count > 0)
                                {
                                    foreach (DataRow dr in oDsBomDtl.Tables[0].Rows)
                                    {
                                        // The main-file row is found by the file-name part of the
                                        // text box value.
                                        arrDr = oDs.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(Path.GetFileName(txtMainFilename.Text)) + "'");
                                        if (arrDr.Length != 0)
                                        {
                                            arrDr[0]["PART_NO"] = dr["PART_NO"];
                                            arrDr[0]["PART_ID"] = dr["CHILD_PART_ID"];
                                            arrDr[0].AcceptChanges();
                                        }
                                    }
                                }
                            }
                            else if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0)
                            {
                                if (oDsDocDetials.Tables[0].Columns.Contains("PART_ID") && oDsDocDetials.Tables[0].Rows[0]["PART_NO"].ToString() != string.Empty)
                                {
                                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables["FILES"].Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in oDsDocDetials.Tables[0].Rows)
                                        {
                                            arrDr = oDs.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(Path.GetFileName(txtMainFilename.Text)) + "'");
                                            if (arrDr.Length != 0)
                                            {
                                                arrDr[0]["PART_NO"] = dr["PART_NO"];
                                                arrDr[0]["PART_ID"] = dr["PART_ID"];
                                                arrDr[0].AcceptChanges();
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region Part number set for dft

                            // The same document part number is also written to the first '.dft'
                            // row whose PARENT_FILE is the main file.
                            if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0)
                            {
                                if (oDsDocDetials.Tables[0].Columns.Contains("PART_ID") && oDsDocDetials.Tables[0].Rows[0]["PART_NO"].ToString() != string.Empty)
                                {
                                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables["FILES"].Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in oDsDocDetials.Tables[0].Rows)
                                        {
                                            arrDr = oDs.Tables["FILES"].Select("PARENT_FILE ='" + oTools.CompileSQL(Path.GetFileName(txtMainFilename.Text)) + "' AND FILE_NAME LIKE '%.dft'");
                                            if (arrDr.Length != 0)
                                            {
                                                arrDr[0]["PART_NO"] = dr["PART_NO"];
                                                arrDr[0]["PART_ID"] = dr["PART_ID"];
                                                arrDr[0].AcceptChanges();
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                        }
                        #endregion

                        #region Condition Return 0
                        else if (iReturnValue == 0)
                        {
                            // Result 0: the tree is rebuilt from whatever the reader left in oDs,
                            // without setting DataSource again, and 0 is returned.
                            xtlXrefs.ClearNodes();
                            if (CreateXrefViewTable(ref oDs) == 1)
                            {
                                xtlXrefs.ExpandAll();
                                iReturnValue = 0;
                            }
                        }
                        #endregion

                        #region Condition if return - 1
                        else if (iReturnValue == -1)
                        {
                            // Result -1, which is also reached when no reader ran: the form is
                            // hidden and -1 is returned.
                            this.Hide();
                            iReturnValue = -1;
                            return iReturnValue;
                        }
                        #endregion
                    }
            }
            catch (Exception ex)
            {
                // Any exception is shown after message M_969 and ends with -1; oDs keeps whatever
                // had been filled up to that point.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_969") + ex.Message);
                iReturnValue = -1;
            }

            return iReturnValue;
        }

        /// <summary>
        /// Builds roDsXrefDetails, a set with the same schema, holding the FILES and XREFVIEW rows
        /// of file iSlno renumbered as root SL_NO 1, followed by whatever CreateStructure adds
        /// under them. Returns 1 on success. Returns -1 with M_5968 in rsErr when a row is missing
        /// or CreateStructure fails, and -1 with rsErr untouched when voDsXrefs has fewer than
        /// three tables. Exceptions pass to the caller.
        /// </summary>
        private int MakeXrefDetails(DataSet voDsXrefs, int iSlno, ref DataSet roDsXrefDetails, ref string rsErr)
        { 
            int i = -1;
            DataRow[] arrDr = null;
            DataRow arrDR1 = null;
            DataSet oDset = new DataSet();
            // The copy is taken before the source rows are renumbered below, so CreateStructure
            // still sees the original SL_NO values.
            oDset = voDsXrefs.Copy();
           try
            {
                if (voDsXrefs != null && voDsXrefs.Tables.Count > 2)
	            {
		            roDsXrefDetails = new DataSet();
                    // Clone copies only the schema, so the result starts with empty tables.
                    roDsXrefDetails = voDsXrefs.Clone();
                    arrDr = voDsXrefs.Tables["FILES"].Select("SL_NO=" + iSlno.ToString());
                    if (arrDr.Length != 0)
                    {
                        arrDR1 = arrDr[0];
                        // These assignments change the row inside voDsXrefs itself; ImportRow then
                        // copies the row, with its new values, into the result.
                        arrDR1["SL_NO"] = 1;
                        arrDR1["IS_ROOT"] = 1;
                        arrDR1["IS_FIRST_LEVEL"] = 0;
                        roDsXrefDetails.Tables["FILES"].ImportRow(arrDR1);
                        roDsXrefDetails.Tables["FILES"].AcceptChanges();

                        arrDr = voDsXrefs.Tables["XREFVIEW"].Select("SL_NO=" + iSlno.ToString());
                        if (arrDr.Length != 0)
                        {
                            arrDR1 = arrDr[0];
                            arrDR1["SL_NO"] = 1;
                            arrDR1["IS_ROOT"] = 1;
                            arrDR1["IS_FIRST_LEVEL"] = 0;
                            // Parent and child numbers of 1 make the new root refer to itself in
                            // XREFVIEW.
                            arrDR1["PARENT_SL_NO"] = 1;
                            arrDR1["CHILD_SL_NO"] = 1;
                            roDsXrefDetails.Tables["XREFVIEW"].ImportRow(arrDR1);
                            roDsXrefDetails.Tables["XREFVIEW"].AcceptChanges();

                            // CreateStructure receives the untouched copy and the original number
                            // iSlno; only a result of 1 counts as success.
                            if (CreateStructure(oDset, iSlno, 1, 1, 1, 0, ref roDsXrefDetails, ref rsErr) != 1)
				            {
					            rsErr = WMsg.MsgManager.GetMessage("M_5968");
                                return i;
				            }
                        }
                        else
			            {
					        rsErr = WMsg.MsgManager.GetMessage("M_5968");
				            return i;
			            }
                    }
                    else
		            {
				            rsErr = WMsg.MsgManager.GetMessage("M_5968");
				            return i;
				   
			        }
			        // Reached only when both rows were found and CreateStructure succeeded.
			        i = 1;
	            }
            }

            finally
            {
                // The finally only drops local references; there is no catch, so exceptions still
                // reach the caller.
                arrDr = null;
                arrDR1 = null;
                oDset = null;
            }
            return i;
        }
    }
}
