/*
 * Builds the reference tree for a SolidWorks source document and fills the form's datasets that
 * back it. GetSolidWorksFiles reads the source path and order from oDsDocDetials, starts
 * SolidWorks, opens the file, and collects the referenced files into the FILES and GENEALOGY
 * tables of the caller's dataset. It then fills sheet numbers, genealogy, revision, document and
 * part data for each row, taking them from copied xref data, existing database documents, BOM or
 * document details, numbering configuration and defaults, in that order. The rows are then copied
 * into oDsXrefs for numbering, and the XREFVIEW table is bound to the xtlXrefs tree list. Every
 * exit, including the exception path, goes through lblReturn, which closes the document and quits
 * SolidWorks only if the file was opened.
 */
namespace Document
{
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;
    using AppLink;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using LevelManager;
    using WMsg;
    using Microsoft.Win32;
    // using Nucleus.FileTools;
    // using Nucleus.MacroManager;
    // using Nucleus.Revisions;
    using Shared;
    using WSecurity;

    public partial class frmReferenceHandler : System.Windows.Forms.Form
    {
        #region SolidWorks Methods

        /// <summary>
        /// Returns 1 only when the tree list was bound at the end, otherwise -1. oDsSolidWorks is
        /// filled by the SolidWorks link and then edited in place, so the caller sees every change.
        /// It relies on form fields (oDsDocDetials, oDsXrefsCopy, oDsBomDtl, oDsXrefs,
        /// txtMainFilename) being loaded before the call.
        /// </summary>
        private int GetSolidWorksFiles(ref DataSet oDsSolidWorks)
        {
            string sFilename = string.Empty;
            string sFile = string.Empty;
            string sPath = string.Empty;
            string sGeno = string.Empty;
            string[] sSQL = new string[2];
            int iRetVal = -1;
            string sErrorMsg = string.Empty;
            // Becomes true only after OpenFile succeeds; the cleanup at lblReturn closes and quits
            // SolidWorks only when it is true, so a failed start or open leaves nothing to close.
            bool bOpen = false;
            WrenchSolidWorksLink oSW = new WrenchSolidWorksLink(ref oTools);
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            int iOrderId = -1;
            int iGenoKey = -1;
            int iSheetSize = -1;
            int iSts = -1;
            System.Data.DataTable odtGenoSize = new DataTable();
            string sSWErrorMsg = string.Empty;
            // The method's only success signal; it stays -1 through every goto and the catch
            // block.
            int iWReturn = -1;
            string sOrderNo = string.Empty;

            try
            {
                // The whole body runs only when SOURCE_DATA and CREATION_DATA both have a row;
                // otherwise control falls through to the cleanup and -1 is returned.
                if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables["SOURCE_DATA"].Rows.Count > 0 && oDsDocDetials.Tables["CREATION_DATA"].Rows.Count > 0)
                {
                    // Get the filename from the Documents.  
                    if (!oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString().Equals(""))
                    {
                        sPath = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString();
                        // For a path such as C:\Work\A100.SLDASM this gives ".SLDASM", and sFile
                        // gives "A100.SLDASM"; when SOURCE_FILE is empty, sPath stays empty and
                        // the later OpenFile call receives an empty path.
                        sFilename = System.IO.Path.GetExtension(sPath);
                        sFile = System.IO.Path.GetFileName(sPath);
                    }
                    // An empty or non-numeric IORDER_ID throws here, and the catch block shows and
                    // logs it.
                    iOrderId = Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IORDER_ID"].ToString());

                    System.Data.DataSet dsOrder = new System.Data.DataSet();
                    string[] sSQLsArr = new string[1];
                    // The order id is a parsed integer, so it is concatenated directly; the query
                    // uses the same "*,"-prefixed form as every other GetData call in this method.
                    sSQLsArr[0] = "*,SELECT ORDER_NO FROM ORDER_MASTER WHERE ORDER_ID=" + iOrderId;

                    // This call treats any result of zero or less as failure and throws so the
                    // catch block reports sErrorMsg; the later GetData calls instead demand
                    // exactly 1.
                    if (oTools.GetData(oTools.Native, sSQLsArr, ref dsOrder, ref sErrorMsg) <= 0)
                    {
                        throw new Exception(sErrorMsg);
                    }

                    // With no matching order row sOrderNo stays empty, and rows later given this
                    // order number stay empty.
                    if (dsOrder != null && dsOrder.Tables.Count > 0 && dsOrder.Tables[0].Rows.Count > 0)
                    {
                        sOrderNo = dsOrder.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    }

                    // Start SolidWorks application.
                    if (oSW.StartSolidWorks(WrenchSolidWorksLink.ShowMode.Minimized, ref sSWErrorMsg) != WrenchSolidWorksLink.ReturnCodes.SUCCESS)
                    {
                        // The SolidWorks error text is appended to message M_6156; bOpen is still
                        // false, so the jump skips the close and quit.
                        sErrorMsg = WMsg.MsgManager.GetMessage("M_6156") + sSWErrorMsg;
                        System.Windows.Forms.MessageBox.Show(sErrorMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        goto lblReturn;

                    }

                    // Open the filename in SolidWorks.
                    if (oSW.OpenFile(sPath, ref sSWErrorMsg) != WrenchSolidWorksLink.ReturnCodes.SUCCESS)
                    {
                        // Same pattern as the start failure, with message M_6040; SolidWorks was
                        // started but bOpen is false, so lblReturn does not quit it.
                        sErrorMsg = WMsg.MsgManager.GetMessage("M_6040") + sSWErrorMsg;
                        System.Windows.Forms.MessageBox.Show(sErrorMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        goto lblReturn;
                    }
                    oSW.sParentFile = sPath;
                    // Set immediately after the open so every later exit, whether by goto or by
                    // exception, reaches the close and quit at lblReturn.
                    bOpen = true;

                    // Get all referenced files
                    if (oSW.GetSWPartFiles(ref oDsSolidWorks, ref sSWErrorMsg) != WrenchSolidWorksLink.ReturnCodes.SUCCESS)
                    {
                        // An empty error text from the link selects message M_6012 alone; any text
                        // is appended to M_6013 instead.
                        if (sSWErrorMsg.Equals(""))
                        {
                            sErrorMsg = WMsg.MsgManager.GetMessage("M_6012");
                        }
                        else
                        {
                            sErrorMsg = WMsg.MsgManager.GetMessage("M_6013") + sSWErrorMsg;
                        }
                        System.Windows.Forms.MessageBox.Show(sErrorMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        goto lblReturn;
                    }
                    // The processing below needs at least one FILES row; an empty result goes to
                    // the else branch at the end, which may remove the document's external links.
                    if (oDsSolidWorks != null && oDsSolidWorks.Tables.Count != 0 && oDsSolidWorks.Tables["FILES"].Rows.Count != 0)
                    {
                        System.Data.DataSet oDsExistingDocs = new System.Data.DataSet();

                        // Add Sheet No as one, if drawing file does not have 
                        System.Data.DataRow[] Drows = oDsSolidWorks.Tables["FILES"].Select("IS_ROOT=0");
                        // If every row is a root, the file has no references; message M_2145 is
                        // shown and the method exits with -1.
                        if (Drows.Length == 0)
                        {
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2145"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            goto lblReturn;
                        }

                        // Sheet numbers depend on whether a row is a parent in GENEALOGY. A
                        // childless drawing gets sheet 1 of 2, a childless part or assembly gets 1
                        // of 1, and any parent gets 2 of 2 with HAS_CHILD set. The root row is
                        // also visited here and is then overwritten below.
                        foreach (DataRow drCurRow in oDsSolidWorks.Tables["FILES"].Rows)
                        {
                            // The round trip through Convert.ToInt32 turns SL_NO into plain
                            // integer text for the filter, for example "PARENT_SL_NO = 7"; a
                            // non-numeric SL_NO throws.
                            Drows = oDsSolidWorks.Tables["GENEALOGY"].Select("PARENT_SL_NO = " + Convert.ToInt32(drCurRow["SL_NO"].ToString()).ToString());
                            if (Drows.Length == 0)
                            {
                                // The name is upper-cased first, so "a.slddrw" and "A.SLDDRW" are
                                // both treated as drawings.
                                if (drCurRow["FILE_NAME"].ToString().ToUpper().Contains(".SLDDRW"))
                                {
                                    drCurRow["SHEET_NO"] = 1;
                                    drCurRow["NO_OF_SHEETS"] = 2;
                                    // AcceptChanges after each edit leaves every row in the
                                    // Unchanged state, so the dataset never holds pending
                                    // modifications from this step.
                                    drCurRow.AcceptChanges();
                                }
                                else
                                {
                                    drCurRow["SHEET_NO"] = 1;
                                    drCurRow["NO_OF_SHEETS"] = 1;
                                    drCurRow.AcceptChanges();
                                }
                            }
                            else
                            {
                                drCurRow["SHEET_NO"] = 2;
                                drCurRow["NO_OF_SHEETS"] = 2;
                                drCurRow["HAS_CHILD"] = 1;
                                drCurRow.AcceptChanges();
                            }
                        }

                        // Only the first root row, Drows[0], is updated below; any further root
                        // rows keep the values from the loop above.
                        Drows = oDsSolidWorks.Tables["FILES"].Select("IS_ROOT=1");

                        // if the main file is of SLDASM type then try to assign 
                        // SHEET_NO for drawing(1) & Part(2) only if drawing exists
                        // otherwise set only drawing SHEET_NO to 1

                        if (Drows.Length != 0)
                        {
                            // First-level drawings decide the root's sheet numbers: when any
                            // exist, the root becomes sheet 2 of 2 in both branches below.
                            System.Data.DataRow[] sPartDrows = oDsSolidWorks.Tables["FILES"].Select("FILE_NAME LIKE '%.SLDDRW' AND IS_FIRST_LEVEL=1");
                            // When copied xref data exists, its first FILES row supplies the
                            // root's genealogy, document number, description and revision instead
                            // of the document details.
                            if (oDsXrefsCopy != null && oDsXrefsCopy.Tables.Count > 0 && oDsXrefsCopy.Tables[0].Rows.Count > 0)
                            {
                                Drows[0]["GENO_NAME"] = oDsXrefsCopy.Tables["FILES"].Rows[0]["GENO_NAME"];
                                Drows[0]["GENO_KEY"] = oDsXrefsCopy.Tables["FILES"].Rows[0]["GENO_KEY"];
                                Drows[0]["DOC_NO"] = oDsXrefsCopy.Tables["FILES"].Rows[0]["DOC_NO"];
                                Drows[0]["DOC_DESC"] = oDsXrefsCopy.Tables["FILES"].Rows[0]["DOC_DESC"];

                                if (sPartDrows.Length != 0)
                                {
                                    Drows[0]["SHEET_NO"] = 2;
                                    Drows[0]["NO_OF_SHEETS"] = 2;
                                }
                                else
                                {
                                    // Without a first-level drawing, the sheet values are copied
                                    // from the xref row as they are, including DBNull.
                                    Drows[0]["SHEET_NO"] = oDsXrefsCopy.Tables["FILES"].Rows[0]["SHEET_NO"];
                                    Drows[0]["NO_OF_SHEETS"] = oDsXrefsCopy.Tables["FILES"].Rows[0]["NO_OF_SHEETS"];
                                }

                                // A sheet size already present on the root row is kept; only an
                                // empty one takes the xref value.
                                if (Drows[0]["SHEET_SIZE"] == DBNull.Value) Drows[0]["SHEET_SIZE"] = oDsXrefsCopy.Tables["FILES"].Rows[0]["SHEET_SIZE"];
                                Drows[0]["REV_SERIES_ID"] = oDsXrefsCopy.Tables["FILES"].Rows[0]["REV_SERIES_ID"];
                                Drows[0]["REVISION_NO"] = oDsXrefsCopy.Tables["FILES"].Rows[0]["REVISION_NO"];
                                Drows[0]["HAS_CHILD"] = 1;
                                oDsSolidWorks.Tables["FILES"].AcceptChanges();
                            }
                            else
                            {
                                // Get the geno details
								Int32.TryParse(oDsDocDetials.Tables[0].Rows[0]["GENOKEY"].ToString(), out iGenoKey);
								// TryParse leaves 0 when GENOKEY is empty or non-numeric, and that
								// 0 is still stored in iSelectedGENO_ID and passed to
								// Get_Genealogy_String.
								iSelectedGENO_ID = iGenoKey;
                                LevelManager.LevelTools oLvlTools = new LevelTools(ref oTools);
                                iSts = oLvlTools.Get_Genealogy_String(Shared.Enumerators.Objects.Project, iGenoKey, ref sGeno, ref sErrorMsg);
                                // The genealogy name and key, and the sheet-size call, are applied
                                // only when a genealogy string came back; otherwise the root keeps
                                // the values it already had.
                                if (sGeno.Length > 0)
                                {
                                    Drows[0]["GENO_NAME"] = sGeno;
                                    Drows[0]["GENO_KEY"] = iGenoKey;
									ShowGenealogySheetSize(iGenoKey, true);
                                }
                                Drows[0]["DOC_NO"] = oDsDocDetials.Tables[0].Rows[0]["DOC_NO"].ToString();
                                Drows[0]["DOC_DESC"] = oDsDocDetials.Tables[0].Rows[0]["DOC_DESC"].ToString();
                                // iRevId and iRevNo are read right after ShowRevSeries, so this
                                // order keeps whatever those fields hold once that call returns.
                                ShowRevSeries();
                                Drows[0]["REV_SERIES_ID"] = iRevId;
                                Drows[0]["REVISION_NO"] = iRevNo;

                                if (sPartDrows.Length != 0)
                                {
                                    Drows[0]["SHEET_NO"] = 2;
                                    Drows[0]["NO_OF_SHEETS"] = 2;
                                }
                                else
                                {
                                    // Without a first-level drawing, the root is a single sheet, 1
                                    // of 1.
                                    Drows[0]["SHEET_NO"] = 1;
                                    Drows[0]["NO_OF_SHEETS"] = 1;
                                }
                                Drows[0]["HAS_CHILD"] = 1;
                                oDsSolidWorks.Tables["FILES"].AcceptChanges();
                            }
                        }
                        oDsSolidWorks.Tables["FILES"].AcceptChanges();
                        // All sheet and root assignments are committed before the database lookup,
                        // which edits the same rows again.
                        oDsSolidWorks.AcceptChanges();

                        // Check whether the drawing exixts in the database for the particular filename 
                        // and update the wrench status column
                        string sqlQuery = string.Empty;
                        // MODE 1 searches every file including the root; any other mode searches
                        // only non-root rows and writes each name as an N'' Unicode literal. With
                        // files A.SLDPRT and B.SLDDRW in order 42 the filter reads (
                        // ORIGINAL_F_NAME ='A.SLDPRT' AND ORDER_ID =42 ) OR ( ORIGINAL_F_NAME
                        // ='B.SLDDRW' AND ORDER_ID =42 ).
                        if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1)
                        {
                            foreach (DataRow drow in oDsSolidWorks.Tables["FILES"].Rows)
                            {
                                // Rows with an empty FILE_NAME add no clause, so sqlQuery stays
                                // empty when every name is empty.
                                if (!drow["FILE_NAME"].ToString().Equals(""))
                                {
                                    if (sqlQuery.Equals(""))
                                    {
                                        sqlQuery = " ( ORIGINAL_F_NAME ='" + oTools.CompileSQL(drow["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId + " )";
                                    }
                                    else
                                    {
                                        sqlQuery = sqlQuery + " OR ( ORIGINAL_F_NAME ='" + oTools.CompileSQL(drow["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId + " )";
                                    }
                                }
                            }
                        }
                        else
                        {
                            Drows = oDsSolidWorks.Tables["FILES"].Select("IS_ROOT=0");
                            foreach (DataRow drow in Drows)
                            {
                                if (!drow["FILE_NAME"].ToString().Equals(""))
                                {
                                    if (sqlQuery.Equals(""))
                                    {
                                        sqlQuery = " ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(drow["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId + " )";
                                    }
                                    else
                                    {
                                        sqlQuery = sqlQuery + " OR ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(drow["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId + " )";
                                    }
                                }
                            }
                        }

                        // No names means no lookup: every row keeps WRENCH_STATUS as it was and
                        // processing continues with the part numbers.
                        if (!sqlQuery.Equals(""))
                        {
                            sSQL[0] = "";
                            sSQL[1] = "";
                            // The left joins to part and link tables can return several rows for
                            // one document, for example one row for each linked part; the matching
                            // loop below handles these repeats.
                            sSQL[0] = "*,SELECT FI.ORIGINAL_F_NAME,DI.IDOC_ID,DI.INT_REV_NO as REVISION_NO,FI.COUT_BY,DI.DOC_NO,DI.DOC_DESCRIPTION as DOC_DESC, DI.GENO_KEY,DI.REV_SERIES_ID,DI.SHEET_NO,DSM.SHT_DESC AS SHEET_SIZE,DI.NO_OF_SHEETS,PM.PART_NO, PM.PART_ID,DIL.QUANTITY,GN.GENEALOGY_STRING as GENO_NAME,IS_DEPENDENT FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID " +
                                " LEFT OUTER JOIN PART_DOCUMENTS PD ON PD.IDOC_ID=DI.IDOC_ID LEFT OUTER JOIN PART_MASTER PM ON PM.PART_ID=PD.PART_ID " +
                                " LEFT OUTER JOIN DOC_INFO_LINKS DIL ON DIL.X_IDOC_ID=DI.IDOC_ID LEFT OUTER JOIN DOC_SIZE_MSTR DSM ON DSM.SHT_SIZE=DI.SHEET_SIZE LEFT OUTER JOIN GENEALOGY GN ON DI.GENO_KEY = GN.GENO_KEY WHERE " + sqlQuery;

                            iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDsExistingDocs, ref sErrorMsg);
                            // Any result other than 1 ends the method with -1 and the tree is not
                            // shown.
                            if (iRetVal != 1)
                            {
                                goto lblReturn;
                            }
                            if (oDsExistingDocs == null || oDsExistingDocs.Tables.Count == 0) goto lblReturn;

                            foreach (DataRow drDocCurRow in oDsExistingDocs.Tables[0].Rows)
                            {
                                // Only rows still at WRENCH_STATUS 0 are matched. The first result
                                // row for a file name marks it 1, so later repeat rows for that
                                // name from the joins find nothing and cannot overwrite it.
                                Drows = oDsSolidWorks.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(drDocCurRow["ORIGINAL_F_NAME"].ToString()) + "' AND WRENCH_STATUS=0");
                                if (Drows.Length != 0)
                                {
                                    foreach (DataRow drFile in Drows)
                                    {
                                        drFile["WRENCH_STATUS"] = 1; // File Exist in DataBase
                                        drFile["IDOC_ID"] = drDocCurRow["IDOC_ID"];
                                        drFile["REVISION_NO"] = drDocCurRow["REVISION_NO"];
                                        drFile["DOC_NO"] = drDocCurRow["DOC_NO"];
                                        drFile["DOC_DESC"] = drDocCurRow["DOC_DESC"];
                                        drFile["REV_SERIES_ID"] = drDocCurRow["REV_SERIES_ID"];
                                        // A size already read from the file is kept when the
                                        // database has none.
                                        if (drDocCurRow["SHEET_SIZE"] != DBNull.Value) drFile["SHEET_SIZE"] = drDocCurRow["SHEET_SIZE"];
                                        drFile["GENO_NAME"] = drDocCurRow["GENO_NAME"];
                                        drFile["GENO_KEY"] = drDocCurRow["GENO_KEY"];
                                        // DBNull turns into an empty string here, so the part
                                        // fields are copied only when the document is linked to a
                                        // part.
                                        if (drDocCurRow["PART_ID"].ToString().Length > 0)
                                        {
                                            drFile["PART_ID"] = Convert.ToInt32(drDocCurRow["PART_ID"]);
                                            drFile["PART_NO"] = drDocCurRow["PART_NO"];
                                        }
                                        drFile["IS_DEPENDENT"] = drDocCurRow["IS_DEPENDENT"];
                                        // An empty checked-out-by value leaves COUT_BY as it was.
                                        if (drDocCurRow["COUT_BY"].ToString().Length > 0)
                                            drFile["COUT_BY"] = drDocCurRow["COUT_BY"].ToString();

                                    }
                                }
                            }
                            oDsSolidWorks.AcceptChanges();
                        }

                        // Add Part No
                        if (oDsBomDtl != null && oDsBomDtl.Tables.Count > 0 && oDsBomDtl.Tables[0].Rows.Count > 0)
                        {
                            if (oDsSolidWorks != null && oDsSolidWorks.Tables.Count > 0 && oDsSolidWorks.Tables["FILES"].Rows.Count > 0)
                            {
                                foreach (DataRow drCurRow in oDsBomDtl.Tables[0].Rows)
                                {
                                    // The same main-file row is selected for every BOM row, so
                                    // each BOM row overwrites the previous one; with BOM rows P1
                                    // then P2, the main row ends with P2 and that row's
                                    // CHILD_PART_ID.
                                    Drows = oDsSolidWorks.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(Path.GetFileName(this.txtMainFilename.Text)) + "'");
                                    if (Drows.Length != 0)
                                    {
                                        Drows[0]["PART_NO"] = drCurRow["PART_NO"];
                                        Drows[0]["PART_ID"] = drCurRow["CHILD_PART_ID"];
                                        Drows[0].AcceptChanges();
                                    }
                                }
                            }
                        }
                        else if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0)
                        {
                            // This branch needs a PART_ID column and a non-empty PART_NO in the
                            // first document-detail row.
                            if (oDsDocDetials.Tables[0].Columns.Contains("PART_ID") && oDsDocDetials.Tables[0].Rows[0]["PART_NO"].ToString() != string.Empty)
                            {
                                if (oDsSolidWorks != null && oDsSolidWorks.Tables.Count > 0 && oDsSolidWorks.Tables["FILES"].Rows.Count > 0)
                                {
                                    foreach (DataRow drCurRow in oDsDocDetials.Tables[0].Rows)
                                    {
                                        Drows = oDsSolidWorks.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(Path.GetFileName(this.txtMainFilename.Text)) + "'");
                                        if (Drows.Length != 0)
                                        {
                                            Drows[0]["PART_NO"] = drCurRow["PART_NO"];
                                            Drows[0]["PART_ID"] = drCurRow["PART_ID"];
                                            Drows[0].AcceptChanges();
                                        }
                                    }
                                }
                            }


                        }

                        // Runs whether or not the BOM branch ran, and gives the first drawing
                        // whose PARENT_FILE equals the trimmed main-file text the document's part;
                        // PARENT_FILE is compared with the whole text, not just the file name as
                        // above.
                        if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0)
                        {
                            if (oDsDocDetials.Tables[0].Columns.Contains("PART_ID") && oDsDocDetials.Tables[0].Rows[0]["PART_NO"].ToString() != string.Empty)
                            {
                                if (oDsSolidWorks != null && oDsSolidWorks.Tables.Count > 0 && oDsSolidWorks.Tables["FILES"].Rows.Count > 0)
                                {
                                    foreach (DataRow drCurRow in oDsDocDetials.Tables[0].Rows)
                                    {
                                        Drows = oDsSolidWorks.Tables["FILES"].Select("PARENT_FILE ='" + oTools.CompileSQL(this.txtMainFilename.Text.Trim()) + "' AND FILE_NAME LIKE '%.SLDDRW'");
                                        if (Drows.Length != 0)
                                        {
                                            Drows[0]["PART_NO"] = drCurRow["PART_NO"];
                                            Drows[0]["PART_ID"] = drCurRow["PART_ID"];
                                            Drows[0].AcceptChanges();
                                        }
                                    }
                                }
                            }
                        }


                        // Assign PART_NO,PART_ID for all the drawings which have parts and also assign the Same to opened filename
                        string sDrawingName = null;
                        // Each row with a part passes it to the drawing of the same base name
                        // under it; the block depends on the same document-detail test as the two
                        // blocks before it.
                        if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0)
                        {
                            if (oDsDocDetials.Tables[0].Columns.Contains("PART_ID") && oDsDocDetials.Tables[0].Rows[0]["PART_NO"].ToString() != string.Empty)
                            {
                                if (oDsSolidWorks != null && oDsSolidWorks.Tables.Count > 0 && oDsSolidWorks.Tables["FILES"].Rows.Count > 0)
                                {
                                    DataRow[] rows = null;
                                    // ISNULL turns a missing PART_ID into 0, so only rows with a
                                    // positive part id are visited.
                                    rows = oDsSolidWorks.Tables["FILES"].Select("ISNULL(PART_ID,0) > 0");
                                    foreach (DataRow drCurRow in rows)
                                    {
                                        if (Path.GetExtension(drCurRow["FILE_NAME"].ToString()).ToUpper() != ".SLDDRW")
                                        {
                                            // For a part row named Bracket.SLDPRT this gives
                                            // Bracket.SLDDRW; the drawing must also have the
                                            // part's FILE_PATH as its PARENT_FILE.
                                            sDrawingName = Path.GetFileNameWithoutExtension(Path.GetFileName(drCurRow["FILE_NAME"].ToString())) + ".SLDDRW";
                                            Drows = oDsSolidWorks.Tables["FILES"].Select("PARENT_FILE ='" + drCurRow["FILE_PATH"].ToString() + "' AND FILE_NAME= '" + sDrawingName.ToString() + "'");
                                            if (Drows.Length != 0)
                                            {
                                                foreach (DataRow drRow in Drows)
                                                {
                                                    drRow["PART_NO"] = drCurRow["PART_NO"];
                                                    drRow["PART_ID"] = drCurRow["PART_ID"];
                                                    drRow.AcceptChanges();
                                                }
                                            }
                                        }
                                    }

                                }
                            }

                        }



                        // Assign Genealogy details taken from Data Table
                        GetDefaultDetails(ref odtGenoSize);
                        foreach (System.Data.DataRow drCurRow in oDsSolidWorks.Tables["FILES"].Rows)
                        {
                            if (odtGenoSize != null && odtGenoSize.Rows.Count > 0)
                            {
                                if (Convert.ToInt32(drCurRow["IS_ROOT"].ToString()) != 1 && Convert.ToInt32(drCurRow["WRENCH_STATUS"].ToString()) != 1)
                                {
                                    drCurRow["GENO_NAME"] = odtGenoSize.Rows[0]["GENEALOGY_STRING"];
                                    drCurRow["GENO_KEY"] = odtGenoSize.Rows[0]["GENO_KEY"];

                                    // Sheet size and size id are filled only when empty, and the
                                    // size id only when the FILES table has that column.
                                    if (drCurRow["SHEET_SIZE"] == DBNull.Value)

                                        drCurRow["SHEET_SIZE"] = odtGenoSize.Rows[0]["SHT_DESC"];

                                    if (oDsSolidWorks.Tables["FILES"].Columns.Contains("SHEET_SIZE_ID"))

                                        if (drCurRow["SHEET_SIZE_ID"] == DBNull.Value) drCurRow["SHEET_SIZE_ID"] = odtGenoSize.Rows[0]["SHT_SIZE"];

                                    // This is the field iOrderID, not the local iOrderId. When it
                                    // is positive, a non-empty revision series in the copied xref
                                    // data takes priority over the defaults.
                                    if (iOrderID > 0)
                                    {

                                        if (oDsXrefsCopy.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                        {
                                            drCurRow["REV_SERIES_ID"] = oDsXrefsCopy.Tables[0].Rows[0]["REV_SERIES_ID"];
                                            drCurRow["REVISION_NO"] = oDsXrefsCopy.Tables[0].Rows[0]["REVISION_NO"];
                                        }
                                        else
                                        {
                                            drCurRow["REV_SERIES_ID"] = odtGenoSize.Rows[0]["REV_SERIES_ID"];
                                            drCurRow["REVISION_NO"] = odtGenoSize.Rows[0]["INTERNAL_REV_NO"];
                                        }
                                    }
                                    else
                                    {
                                        drCurRow["REV_SERIES_ID"] = odtGenoSize.Rows[0]["REV_SERIES_ID"];
                                        drCurRow["REVISION_NO"] = odtGenoSize.Rows[0]["INTERNAL_REV_NO"];
                                    }
                                }
                            }


                            // Committed after each row, so no row is left modified when the loop
                            // ends.
                            oDsSolidWorks.AcceptChanges();
                        }
                        if (oDsSolidWorks != null && oDsSolidWorks.Tables.Count > 0 && oDsSolidWorks.Tables["FILES"].Rows.Count > 0)
                        {
                            string sqlQ = string.Empty;
                            System.Data.DataRow[] drrPartRows = null;
                            System.Data.DataSet dsNumOpt = new System.Data.DataSet();
                            // Rows whose PART_NO is empty or DBNull fail this filter, so only real
                            // part numbers go into the query.
                            drrPartRows = oDsSolidWorks.Tables["FILES"].Select("PART_NO <> ''");
                            foreach (DataRow drCurRow in drrPartRows)
                            {
                                if (!drCurRow["PART_NO"].ToString().Equals(""))
                                {
                                    if (sqlQ.Equals(""))
                                    {
                                        // Each part number becomes an N'' literal joined by OR,
                                        // for example ( PART_NO =N'P100') OR ( PART_NO =N'P200').
                                        sqlQ = " ( PART_NO =N'" + oTools.CompileSQL(drCurRow["PART_NO"].ToString()) + "')";
                                    }
                                    else
                                    {
                                        sqlQ = sqlQ + " OR ( PART_NO =N'" + oTools.CompileSQL(drCurRow["PART_NO"].ToString()) + "')";
                                    }
                                }
                            }
                            if (!sqlQ.Equals(""))
                            {
                                sSQL = new string[3];
                                string strLevelCode = string.Empty;
                                int Geno_Key = 0;
								// TryParse leaves 0 when the GENO_KEY of the second FILES row is
								// empty or non-numeric, and that 0 is then used in the level-code
								// query.
								int.TryParse(oDsSolidWorks.Tables["FILES"].Rows[1]["GENO_KEY"].ToString(), out Geno_Key);
                                sSQL[0] = "";
                                sSQL[1] = "";
                                sSQL[2] = "";
                                // The three queries are sent in one batch and read back by
                                // position: table 0 holds the parts, table 1 the numbering
                                // configuration and table 2 the level code.
                                sSQL[0] = "*,SELECT PM.PART_ID,PM.PART_NO,PM.PART_DESC,PTM.PART_TYPE_CODE FROM PART_MASTER PM INNER JOIN PART_TYPE_MASTER PTM ON PM.PART_TYPE_ID = PTM.PART_TYPE_ID WHERE " + sqlQ;
                                sSQL[1] = "*, SELECT DOC_NO_EQLTO_PART_NO, DOC_NO_EQLTO_PART_NO_PART_TYPE,DOC_NO_EQLTO_PART_NO_GENO_CODE FROM CONFIG_PART";
                                sSQL[2] = "*,SELECT LEVEL_CODE FROM GENEALOGY WHERE GENO_KEY =" + Geno_Key;
                                iRetVal = oTools.GetData(oTools.Native, sSQL, ref dsNumOpt, ref sErrorMsg);
                                if (iRetVal != 1)
                                {
                                    goto lblReturn;
                                }
                                if (dsNumOpt == null || dsNumOpt.Tables.Count == 0) goto lblReturn;
                                // With no configuration row, the three numbering fields keep
                                // whatever values they held before this call.
                                if (dsNumOpt != null && dsNumOpt.Tables.Count > 1 && dsNumOpt.Tables[1].Rows.Count > 0)
                                {
									Int32.TryParse(dsNumOpt.Tables[1].Rows[0]["DOC_NO_EQLTO_PART_NO"].ToString(), out iDocNoEqualPartNo);
									Int32.TryParse(dsNumOpt.Tables[1].Rows[0]["DOC_NO_EQLTO_PART_NO_PART_TYPE"].ToString(), out iDocNoEqualPartNoPartType);
									Int32.TryParse(dsNumOpt.Tables[1].Rows[0]["DOC_NO_EQLTO_PART_NO_GENO_CODE"].ToString(), out iDocNoEqualPartNoGenoCode);
                                }
                                if (dsNumOpt != null && dsNumOpt.Tables.Count > 2 && dsNumOpt.Tables[2].Rows.Count > 0)
                                {
                                    strLevelCode = dsNumOpt.Tables[2].Rows[0]["LEVEL_CODE"].ToString();
                                }
                                // Every FILES row is compared with every part row returned. The
                                // first configuration flag that is set decides the document
                                // number: for part P100 with type code D and level code L2 the
                                // options give P100, P100D or P100L2. With no flag set, only
                                // PART_ID is filled.
                                foreach (DataRow drCurRow in oDsSolidWorks.Tables["FILES"].Rows)
                                {
                                    foreach (DataRow drDsRows in dsNumOpt.Tables[0].Rows)
                                    {
                                        if (drCurRow["PART_NO"].ToString() == drDsRows["PART_NO"].ToString())
                                        {
                                            drCurRow["PART_ID"] = Convert.ToInt32(drDsRows["PART_ID"].ToString());
                                            if (iDocNoEqualPartNo == 1)
                                            {

                                                drCurRow["DOC_NO"] = drDsRows["PART_NO"].ToString();
                                                drCurRow["DOC_DESC"] = drDsRows["PART_DESC"].ToString();

                                            }
                                            else if (iDocNoEqualPartNoPartType == 1)
                                            {
                                                drCurRow["DOC_NO"] = drDsRows["PART_NO"].ToString() + drDsRows["PART_TYPE_CODE"].ToString();
                                                drCurRow["DOC_DESC"] = drDsRows["PART_DESC"].ToString();
                                            }
                                            else if (iDocNoEqualPartNoGenoCode == 1)
                                            {
                                                drCurRow["DOC_NO"] = drDsRows["PART_NO"].ToString() + strLevelCode;
                                                drCurRow["DOC_DESC"] = drDsRows["PART_DESC"].ToString();
                                            }
                                        }
                                    }
                                    // A row whose PART_ID is still 0 after matching has its part
                                    // number cleared, so a part number missing from PART_MASTER is
                                    // not shown.
                                    if (Convert.ToInt32(drCurRow["PART_ID"].ToString()) == 0) drCurRow["PART_NO"] = string.Empty;

                                }
                                oDsSolidWorks.AcceptChanges();
                            }
                        }
                        //Flush old temp table and Add the entries from dataset to table for WRENCH_FILES files
                        AddDocumentDetailsToDataset(ref oDsXrefs);

                        // Get default values for Genealogy
                        System.Data.DataSet oDsDefault = GetDefaultGenealogy();
                        // The default genealogy is taken from table 2 first. If that gives no
                        // positive key and there are two or more tables, table 0 is used, then
                        // table 1; a single table falls back to table 0. For example, with table 2
                        // empty and key 15 in table 0, the key becomes 15.
                        int iDefGenoKey = -1;
                        string sDefGenoName = "";
                        if (oDsDefault != null)
                        {
                            if (oDsDefault.Tables.Count > 2 && oDsDefault.Tables[2].Rows.Count > 0)
                            {
                                Int32.TryParse(oDsDefault.Tables[2].Rows[0]["GENO_KEY"].ToString(), out iDefGenoKey);
                                sDefGenoName = oDsDefault.Tables[2].Rows[0]["GENO_NAME"].ToString();
                            }
                            if (oDsDefault.Tables.Count > 1 && iDefGenoKey < 1)
                            {
                                if (oDsDefault.Tables[0].Rows.Count > 0)
                                {
                                    Int32.TryParse(oDsDefault.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iDefGenoKey);
                                    sDefGenoName = oDsDefault.Tables[0].Rows[0]["GENO_NAME"].ToString();
                                }
                                else if (oDsDefault.Tables[1].Rows.Count > 0)
                                {
                                    Int32.TryParse(oDsDefault.Tables[1].Rows[0]["GENO_KEY"].ToString(), out iDefGenoKey);
                                    sDefGenoName = oDsDefault.Tables[1].Rows[0]["GENO_NAME"].ToString();
                                }
                            }
                            else if (oDsDefault.Tables.Count == 1 && oDsDefault.Tables[0].Rows.Count > 0 && iDefGenoKey < 1)
                            {
                                Int32.TryParse(oDsDefault.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iDefGenoKey);
                                sDefGenoName = oDsDefault.Tables[0].Rows[0]["GENO_NAME"].ToString();
                            }
                        }
                        // Numbering options are loaded only for a positive default key; otherwise
                        // oDsNumOptions keeps its current contents.
                        if (iDefGenoKey > 0)
                        {
                            Get_NumberingOptions(iDefGenoKey, ref oDsNumOptions, ref sErrorMsg);
                        }


                        // Index of the current row in oDsXrefs FILES, so the previous row can be
                        // read for sheet numbering; it is advanced for every row, root rows
                        // included.
                        int iNoRow = 0;
                        foreach (DataRow drCurRow in oDsXrefs.Tables["FILES"].Rows)
                        {
                            if (drCurRow["IS_ROOT"].ToString() != "1")
                            {
                                // Blank order numbers take the one looked up at the start, which
                                // is itself empty when no order row was found.
                                if (drCurRow["ORDER_NO"].ToString() == null || drCurRow["ORDER_NO"].ToString() == "") drCurRow["ORDER_NO"] = sOrderNo;
                                // Counts rows with the same base name and any extension. For
                                // FILE_PATH C:\W\A100.SLDDRW and FILE_NAME A100.SLDDRW, the
                                // combined path without extension is A100 and the pattern A100.%
                                // matches A100.SLDPRT and A100.SLDDRW, giving 2.
                                drCurRow["NO_OF_SHEETS"] = oDsXrefs.Tables["FILES"].Select("FILE_NAME LIKE '" + Path.GetFileNameWithoutExtension(Path.GetDirectoryName(drCurRow["FILE_PATH"].ToString()) + "\\" + oTools.CompileSQL(drCurRow["FILE_NAME"].ToString())) + ".%'").Length;
                                if (drCurRow["IS_ROOT"].ToString() == "1") drCurRow["SHEET_NO"] = 1;
                                // A multi-sheet row with no SHEET_NO continues the previous row's
                                // numbering when the two DOC_NO values match ignoring case: after
                                // D-1 sheet 1, a row d-1 gets sheet 2, otherwise it gets 1. A
                                // single-sheet row is set to 1 whatever it held.
                                if (int.Parse(drCurRow["NO_OF_SHEETS"].ToString()) > 1)
                                {
                                    if (drCurRow["SHEET_NO"].ToString() == null || drCurRow["SHEET_NO"].ToString().Trim() == "")
                                    {
                                        // DOC_NO is compared as it stands at this point; empty
                                        // numbers are filled only by the naming step further down,
                                        // after the sheet number is set.
                                        if (drCurRow["DOC_NO"].ToString().ToUpper() == oDsXrefs.Tables["FILES"].Rows[iNoRow - 1]["DOC_NO"].ToString().ToUpper())
                                        {
                                            int iSheetNo = 0;
											int.TryParse(oDsXrefs.Tables["FILES"].Rows[iNoRow - 1]["SHEET_NO"].ToString(), out iSheetNo);
											drCurRow["SHEET_NO"] = iSheetNo + 1;
                                        }
                                        else drCurRow["SHEET_NO"] = 1;
                                    }
                                }
                                else drCurRow["SHEET_NO"] = 1;

                                // When oDsDefault has any table, an empty genealogy takes the
                                // default even if no key was found, leaving GENO_KEY -1 and the
                                // name empty.
                                if (drCurRow["GENO_NAME"].ToString() == null || drCurRow["GENO_NAME"].ToString() == "")
                                {
                                    if (oDsDefault != null && oDsDefault.Tables.Count > 0)
                                    {
                                        drCurRow["GENO_NAME"] = sDefGenoName;
                                        drCurRow["GENO_KEY"] = iDefGenoKey;
                                    }
                                    else
                                    {
                                        drCurRow["GENO_NAME"] = "";
                                        drCurRow["GENO_KEY"] = "";
                                    }
                                }

                                if (drCurRow["DOC_NO"].ToString() == null || drCurRow["DOC_NO"].ToString() == "")
                                {
                                    //Generate Drawin number from Naming Convention
                                    System.Data.DataRow Drow = drCurRow;          // Naming convention will work only on a data row
                                    // Drow refers to the same DataRow object as drCurRow, so the
                                    // naming convention edits the row directly.
                                    GenerateDocumentPropertiesBasedonFile(ref Drow, ref sErrorMsg);
                                    // If the convention gives no number, the file name up to its
                                    // last dot is used, so A100.SLDPRT becomes A100.
                                    if (Drow["DOC_NO"].ToString() != string.Empty) drCurRow["DOC_NO"] = Drow["DOC_NO"];
                                    else if (Drow["DOC_NO"].ToString() == string.Empty) drCurRow["DOC_NO"] = drCurRow["FILE_NAME"].ToString().Substring(0, drCurRow["FILE_NAME"].ToString().LastIndexOf('.'));
                                }
                            }
                            iNoRow++;
                        }
                        // Commits all numbering and default changes to oDsXrefs before the tree is
                        // built.
                        oDsXrefs.AcceptChanges();

                        //Show the file sturcture in a tree format.
                        xtlXrefs.ClearNodes();
                        // The tree is bound only when CreateXrefViewTable returns 1. The key and
                        // parent fields link rows by serial number, which builds the hierarchy,
                        // and this is the only place iWReturn becomes 1.
                        if (CreateXrefViewTable(ref oDsSolidWorks) == 1)
                        {
                            xtlXrefs.DataSource = oDsSolidWorks.Tables["XREFVIEW"].DefaultView;
                            xtlXrefs.KeyFieldName = "SL_No";
                            xtlXrefs.ParentFieldName = "PARENT_SL_No";
                            // In MODE 1 the check-in column is shown and the first node is
                            // checked; other modes hide both the check-in and replace columns.
                            if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1)
                            {
                                xtlXrefs.Columns["CHECK_IN"].Visible = true;
                                xtlXrefs.Nodes[0]["CHECK_IN"] = 1;
                            }
                            else
                            {
                                xtlXrefs.Columns["CHECK_IN"].Visible = false;
                                xtlXrefs.Columns["REPLACE"].Visible = false;
                            }
                            xtlXrefs.ExpandAll();
                            iWReturn = 1;
                        }
                    }
                    else
                    {
                        if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1)
                        {
                            // With no referenced files in MODE 1, the external links recorded for
                            // this document and revision are removed before exiting with -1.
                            oDocTools.RemoveExternalLinks(Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IDOC_ID"].ToString()), Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IREV_NO"].ToString()));
                        }
                        goto lblReturn;
                    }
                }
            }
            catch (Exception Ex)
            {
                // An exception with a message is shown first and then logged; a failure inside
                // logging is ignored, so control still reaches the cleanup.
                if (Ex.Message != "") System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
        // Every exit arrives here, whether by goto, after the catch block, or at the normal end.
        // The close and quit results are ignored, and the cursor is reset whatever the outcome.
        lblReturn:

            if (bOpen)
            {
                if (oSW.CloseDocument(sPath, ref sSWErrorMsg) != WrenchSolidWorksLink.ReturnCodes.SUCCESS)
                {
                }
                if (oSW.QuitApplication(ref sSWErrorMsg) != WrenchSolidWorksLink.ReturnCodes.SUCCESS)
                {
                }
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            return iWReturn;
        }

        #endregion
    }
}
