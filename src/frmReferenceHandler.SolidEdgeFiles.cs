/*
 * Builds the cross-reference view for the current source document by opening it in Solid Edge,
 * reading its part files and genealogy into a DataSet, enriching those rows from the database and
 * binding the result to the xtlXrefs tree list. Control runs in one pass: find the order number,
 * attach to or launch Solid Edge, open the file, read part files, mark parents, look up existing
 * document records, copy part numbers onto the root and its drawing, fill numbering defaults in
 * oDsXrefs and finally build the tree view. The method reads the form fields oDsDocDetials,
 * oDsBomDtl and txtMainFilename and writes oDsXrefs, oDsNumOptions and xtlXrefs. Every early exit
 * jumps to one cleanup label that closes the document, and quits Solid Edge when this method
 * launched it.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using System.Security.Cryptography;
using Shared;
using System.Runtime.CompilerServices;

namespace Document
{
    public partial class frmReferenceHandler : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills oDsSolidEdge with the tables Solid Edge reports for the source file. Returns 1
        /// only when the XREFVIEW table was built and bound; every other path returns -1, including
        /// a file with no references. Errors reach the user through message boxes, so callers only
        /// see the code.
        /// </summary>
        private int GetSolidEdgeFiles(ref DataSet oDsSolidEdge)
        {
            string strExtn = string.Empty;
            string strCurrentFile = string.Empty;
            string strFileName = string.Empty;
            string[] strSql = new string[2];
            int iRetVal = -1;
            string strSEError = string.Empty;
            // bDocOpen gates the close call in cleanup. bAppStarted is true only when an already
            // running Solid Edge was reached, and cleanup quits the application only when it is
            // false.
            bool bDocOpen = false;
            bool bAppStarted = false;
            AppLink.WrenchSolidEdgeLink oSolidEdge = new AppLink.WrenchSolidEdgeLink();
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            int iOrderId = -1;
            string strMsg = string.Empty;
            int iResult = -1;
            string strOrderNumber = string.Empty;
            try
            {
                // All work is skipped, and -1 returned, unless the document details hold a
                // SOURCE_DATA row and a CREATION_DATA row; only the first row of each is read
                // below.
                if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables["SOURCE_DATA"].Rows.Count > 0 && oDsDocDetials.Tables["CREATION_DATA"].Rows.Count > 0)
                {
                    // An empty SOURCE_FILE leaves strCurrentFile empty, and the OpenFile call
                    // further down then receives an empty path.
                    if (oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString() != "")
                    {
                        strCurrentFile = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString();
                        strExtn = Path.GetExtension(strCurrentFile);
                        strFileName = Path.GetFileName(strCurrentFile);
                    }
                    // IORDER_ID must hold integer text; otherwise Convert throws and the catch
                    // block reports it.
                    iOrderId = Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IORDER_ID"].ToString());
                    string[] strSql1 = new string[1];
                    DataSet oDsGenData = new DataSet();
                    // The order number found here becomes the default ORDER_NO for each non-root
                    // file row further down. If the query returns no row it stays empty.
                    strSql1[0] = "*,SELECT ORDER_NO FROM ORDER_MASTER WHERE ORDER_ID=" + iOrderId.ToString();
                    iResult = oTools.GetData(oTools.Native, strSql1, ref oDsGenData, ref strMsg);
                    // Here any positive result from GetData counts as success, whereas the later
                    // lookup accepts only exactly 1. A failure throws so that strMsg is shown and
                    // logged by the catch block.
                    if (!(iResult > 0))
                    {
                        throw new Exception(strMsg);
                    }
                    if (oDsGenData != null && oDsGenData.Tables.Count > 0 && oDsGenData.Tables[0].Rows.Count > 0)
                    {
                        strOrderNumber = oDsGenData.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    }

                    // Attaching to a running visible instance is tried first, and a new instance
                    // is started only if that fails. If starting also fails, M_6155 plus the
                    // link's error text is shown and cleanup runs with nothing to close.
                    if (!(oSolidEdge.ConnectToSolidEdge(AppLink.WrenchSolidEdgeLink.ShowMode.VisibleApp, ref strSEError) == AppLink.WrenchSolidEdgeLink.ReturnCodes.OK))
                    {
                        if (!(oSolidEdge.StartSolidEdge(AppLink.WrenchSolidEdgeLink.ShowMode.VisibleApp, ref strSEError) == AppLink.WrenchSolidEdgeLink.ReturnCodes.OK))
                        {
                            strMsg = WMsg.MsgManager.GetMessage("M_6155") + strSEError;
                            MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            goto EndSolidEdge;
                        }
                    }
                    else
                    {
                        bAppStarted = true;
                    }

                    // Failure to open shows M_6040 with the link's error text. bDocOpen stays
                    // false, so cleanup skips both the close and the quit.
                    if (!(oSolidEdge.OpenFile(strCurrentFile, ref strSEError) == AppLink.WrenchSolidEdgeLink.ReturnCodes.OK))
                    {
                        strMsg = WMsg.MsgManager.GetMessage("M_6040") + strSEError;
                        MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        goto EndSolidEdge;
                    }
                    bDocOpen = true;
                    // GetSEPartFiles fills the FILES and GENEALOGY tables used below. An empty
                    // error text selects the generic message M_6010; otherwise M_6011 is followed
                    // by the error text.
                    if (!(oSolidEdge.GetSEPartFiles(ref  oDsSolidEdge, ref strSEError) == AppLink.WrenchSolidEdgeLink.ReturnCodes.OK))
                    {
                        if (strSEError.Equals(""))
                            strMsg = WMsg.MsgManager.GetMessage("M_6010");
                        else
                            strMsg = WMsg.MsgManager.GetMessage("M_6011") + strSEError;
                        MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        goto EndSolidEdge;
                    }
                    else
                    {
                        // The empty branch lets the method go on only when a FILES table with at
                        // least one row came back.
                        if (oDsSolidEdge != null && oDsSolidEdge.Tables.Count != 0 && oDsSolidEdge.Tables["FILES"].Rows.Count != 0)
                        {

                        }
                        else
                        {
                            // With no files reported in MODE 1, the external links of the document
                            // and revision from SOURCE_DATA are removed before leaving, and the
                            // method returns -1.
                            if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1)
                            {
                                oDocTools.RemoveExternalLinks(Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IDOC_ID"].ToString()), Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IREV_NO"].ToString()));
                            }
                            goto EndSolidEdge;
                        }
                        DataRow[] oDrows = null;
                        string strSQLCondition = string.Empty;
                        DataSet oDsRetData = new DataSet();

                        // When every row is the root, the file has no references, so the user is
                        // told with M_2145 and nothing is bound.
                        oDrows = oDsSolidEdge.Tables["FILES"].Select("IS_ROOT=0");
                        if (oDrows.Length == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2145"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            goto EndSolidEdge;
                        }

                        #region SOLIDEDGE ADD PARENT_FILE COLUMN
                        // HAS_CHILD is set to 1 on each FILES row whose SL_NO appears as
                        // PARENT_SL_NO in GENEALOGY. For example, SL_NO 3 with a genealogy row
                        // whose PARENT_SL_NO is 3 is marked, while leaf rows keep their existing
                        // value. AcceptChanges marks each edit as unchanged, so these computed
                        // values do not show up as pending row changes.
                        foreach (DataRow oDr in oDsSolidEdge.Tables["FILES"].Rows)
                        {
                            oDrows = oDsSolidEdge.Tables["GENEALOGY"].Select("PARENT_SL_NO = " + Convert.ToInt32(oDr["SL_NO"].ToString()).ToString());
                            if (oDrows.Length != 0)
                            {
                                oDr["HAS_CHILD"] = 1;
                                oDr.AcceptChanges();
                            }
                        }

                        // Only the first IS_ROOT=1 row is touched, and it is marked as having
                        // children whether or not GENEALOGY lists any.
                        oDrows = oDsSolidEdge.Tables["FILES"].Select("IS_ROOT=1");
                        if (oDrows.Length != 0)
                        {
                            oDrows[0]["HAS_CHILD"] = 1;
                            oDsSolidEdge.Tables["FILES"].AcceptChanges();
                        }

                        oDsSolidEdge.Tables["FILES"].AcceptChanges();

                        oDsSolidEdge.AcceptChanges();
                        #endregion

                        // Both branches build an OR list from the upper-cased file names, skipping
                        // rows with an empty FILE_NAME. For names that oTools.CompileSQL leaves
                        // unchanged, files a.par and b.asm with order 7 give ( ORIGINAL_F_NAME =
                        // N'A.PAR' AND ORDER_ID =7 ) OR ( ORIGINAL_F_NAME = N'B.ASM' AND ORDER_ID
                        // =7 ). MODE 1 includes the root file, while other modes look up only the
                        // non-root files.
                        if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1) // In AutoCreate Mode
                        {
                            #region SOLIDEDGE : GET FILE_ID
                            foreach (DataRow oDr in oDsSolidEdge.Tables["FILES"].Rows)
                            {
                                if (!oDr["FILE_NAME"].ToString().Equals(""))
                                {
                                    if (strSQLCondition.Equals(""))
                                        strSQLCondition = " ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(oDr["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId.ToString() + " )";
                                    else
                                        strSQLCondition = strSQLCondition + " OR ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(oDr["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId.ToString() + " )";
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            oDrows = oDsSolidEdge.Tables["FILES"].Select("IS_ROOT=0");
                            foreach (DataRow oDr in oDrows)
                            {
                                if (!oDr["FILE_NAME"].ToString().Equals(""))
                                {
                                    if (strSQLCondition.Equals(""))
                                        strSQLCondition = " ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(oDr["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId.ToString() + " )";
                                    else
                                        strSQLCondition = strSQLCondition + " OR ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(oDr["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId.ToString() + " )";
                                }
                            }
                        }
                        // An empty condition, which happens when no row has a file name, skips the
                        // database lookup. The method still continues to the part-number and
                        // numbering steps.
                        if (!strSQLCondition.Equals(""))
                        {
                            strSql[0] = "";
                            strSql[1] = "";

                            #region SOLIDEDGE : GET MORE DETAILS
                            // The left joins keep documents that have no part or no link. One
                            // document can therefore come back on several rows, one per matching
                            // part or link row.
                            strSql[0] = "*,SELECT FI.ORIGINAL_F_NAME,DI.IDOC_ID,DI.INT_REV_NO,FI.COUT_BY,PM.PART_NO,PM.PART_ID,DIL.QUANTITY, IS_DEPENDENT FROM DOC_INFO DI " +
                                "  INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID " +
                                " LEFT OUTER JOIN PART_DOCUMENTS PD ON PD.IDOC_ID=DI.IDOC_ID LEFT OUTER JOIN PART_MASTER PM ON PM.PART_ID=PD.PART_ID " +
                                " LEFT OUTER JOIN DOC_INFO_LINKS DIL ON DIL.X_IDOC_ID=DI.IDOC_ID" +
                                " WHERE " + strSQLCondition;
                            #endregion

                            // Any result other than exactly 1, or an empty result set, ends the
                            // method with -1 before the tree is built.
                            iResult = oTools.GetData(oTools.Native, strSql, ref oDsRetData, ref strMsg);
                            if (!(iResult == 1))
                            {
                                goto EndSolidEdge;
                            }

                            if (oDsRetData == null || oDsRetData.Tables.Count == 0)
                                goto EndSolidEdge;

                            // Each result row claims the first FILES row with the same name that
                            // is still at WRENCH_STATUS 0, and sets it to 1. A name that comes
                            // back twice therefore fills two same-named file rows if two exist,
                            // and a surplus result row finds no match and is ignored.
                            foreach (DataRow oDr in oDsRetData.Tables[0].Rows)
                            {
                                oDrows = oDsSolidEdge.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(oDr["ORIGINAL_F_NAME"].ToString()) + "' AND WRENCH_STATUS=0");
                                if (oDrows.Length != 0)
                                {
                                    oDrows[0]["WRENCH_STATUS"] = 1;
                                    oDrows[0]["IDOC_ID"] = oDr["IDOC_ID"];
                                    oDrows[0]["REVISION_NO"] = oDr["INT_REV_NO"];
                                    #region SOLIDEDGE : GET MORE DETAILS
                                    oDrows[0]["PART_NO"] = oDr["PART_NO"];
                                    oDrows[0]["IS_DEPENDENT"] = oDr["IS_DEPENDENT"];
                                    // PART_ID and COUT_BY are copied only when the database has a
                                    // value, so null or empty columns leave the existing FILES
                                    // values in place.
                                    if (oDr["PART_ID"] != System.DBNull.Value)
                                        oDrows[0]["PART_ID"] = Convert.ToInt32(oDr["PART_ID"]);
                                    if (oDr["COUT_BY"].ToString().Length > 0)
                                        oDrows[0]["COUT_BY"] = oDr["COUT_BY"].ToString();
                                    oDrows[0].AcceptChanges();
                                    #endregion
                                }

                            }
                            oDsSolidEdge.AcceptChanges();
                        }

                        #region SOLIDEDGE - SET BOM DETAILS TO ROOT FILE
                        // BOM details take precedence: the document-details branch below runs only
                        // when oDsBomDtl has no rows.
                        if (oDsBomDtl != null && oDsBomDtl.Tables.Count > 0 && oDsBomDtl.Tables[0].Rows.Count > 0)
                        {
                            if (oDsSolidEdge != null && oDsSolidEdge.Tables.Count > 0 && oDsSolidEdge.Tables["FILES"].Rows.Count > 0)
                            {
                                // Each BOM row writes PART_NO and CHILD_PART_ID onto the same root
                                // row, the one whose FILE_NAME equals the file-name part of
                                // txtMainFilename. With several BOM rows, the last one's values
                                // remain.
                                foreach (DataRow oDr in oDsBomDtl.Tables[0].Rows)
                                {

                                    oDrows = oDsSolidEdge.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(Path.GetFileName(txtMainFilename.Text)) + "'");
                                    if (oDrows.Length != 0)
                                    {
                                        oDrows[0]["PART_NO"] = oDr["PART_NO"];
                                        oDrows[0]["PART_ID"] = oDr["CHILD_PART_ID"];
                                        oDrows[0].AcceptChanges();
                                    }
                                }
                            }

                        }
                        else if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0)
                        {
                            // Here the part comes from the document details instead. This happens
                            // only when their first table has a PART_ID column and a non-empty
                            // PART_NO in its first row; as with the BOM loop, the last row
                            // processed wins.
                            if (oDsDocDetials.Tables[0].Columns.Contains("PART_ID"))
                            {
                                if (oDsDocDetials.Tables[0].Rows[0]["PART_NO"].ToString() != string.Empty)
                                {
                                    if (oDsSolidEdge != null && oDsSolidEdge.Tables.Count > 0 && oDsSolidEdge.Tables["FILES"].Rows.Count > 0)
                                    {
                                        foreach (DataRow oDr in oDsDocDetials.Tables[0].Rows)
                                        {
                                            oDrows = oDsSolidEdge.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(Path.GetFileName(txtMainFilename.Text)) + "'");
                                            if (oDrows.Length != 0)
                                            {
                                                oDrows[0]["PART_NO"] = oDr["PART_NO"];
                                                oDrows[0]["PART_ID"] = oDr["PART_ID"];
                                                oDrows[0].AcceptChanges();
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // This step runs after either branch above and uses the same PART_ID and
                        // PART_NO check.
                        if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0)
                        {
                            if (oDsDocDetials.Tables[0].Columns.Contains("PART_ID"))
                            {
                                if (oDsDocDetials.Tables[0].Rows[0]["PART_NO"].ToString() != string.Empty)
                                {
                                    if (oDsSolidEdge != null && oDsSolidEdge.Tables.Count > 0 && oDsSolidEdge.Tables["FILES"].Rows.Count > 0)
                                    {
                                        foreach (DataRow oDr in oDsDocDetials.Tables[0].Rows)
                                        {
                                            // The first FILES row whose PARENT_FILE is the main
                                            // file and whose name ends in .dft receives the same
                                            // part number and id as the main file's document
                                            // details.
                                            oDrows = oDsSolidEdge.Tables["FILES"].Select("PARENT_FILE ='" + oTools.CompileSQL(Path.GetFileName(txtMainFilename.Text)) + "' AND FILE_NAME LIKE '%.dft'");
                                            if (oDrows.Length != 0)
                                            {
                                                oDrows[0]["PART_NO"] = oDr["PART_NO"];
                                                oDrows[0]["PART_ID"] = oDr["PART_ID"];
                                                oDrows[0].AcceptChanges();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        // The loop below walks oDsXrefs, not oDsSolidEdge, so it needs this call
                        // to have filled oDsXrefs.Tables["FILES"].
                        AddDocumentDetailsToDataset(ref oDsXrefs);

                        #region SOLIDEDGE - GET NUMBERING OPTIONS
                        DataSet oDsGenoKey;
                        oDsGenoKey = GetDefaultGenealogy();
                        int iGenoKey = -1;
                        string strGenoName = string.Empty;
                        if (oDsGenoKey != null)
                        {
                            // Table 2 is tried first. If it gives no key above 0, table 0 is used
                            // when it has rows, else table 1. For example, with three tables where
                            // table 2 is empty and table 0 holds GENO_KEY 5, iGenoKey ends as 5. A
                            // failed TryParse sets iGenoKey to 0, which still counts as not found
                            // for the later checks.
                            if (oDsGenoKey.Tables.Count > 2 && oDsGenoKey.Tables[2].Rows.Count > 0)
                            {
                                int.TryParse((oDsGenoKey.Tables[2].Rows[0]["GENO_KEY"].ToString()), out iGenoKey);
                                strGenoName = oDsGenoKey.Tables[2].Rows[0]["GENO_NAME"].ToString();
                            }
                            if (oDsGenoKey.Tables.Count > 1 && iGenoKey < 1)
                            {
                                if (oDsGenoKey.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse((oDsGenoKey.Tables[0].Rows[0]["GENO_KEY"].ToString()), out iGenoKey);
                                    strGenoName = oDsGenoKey.Tables[0].Rows[0]["GENO_NAME"].ToString();
                                }
                                else if (oDsGenoKey.Tables[1].Rows.Count > 0)
                                {
                                    int.TryParse((oDsGenoKey.Tables[1].Rows[0]["GENO_KEY"].ToString()), out iGenoKey);
                                    strGenoName = oDsGenoKey.Tables[1].Rows[0]["GENO_NAME"].ToString();
                                }
                            }
                            else if (oDsGenoKey.Tables.Count == 1 && oDsGenoKey.Tables[0].Rows.Count > 0 && iGenoKey < 1)
                            {
                                // A single-table result is read from table 0.
                                int.TryParse((oDsGenoKey.Tables[0].Rows[0]["GENO_KEY"].ToString()), out iGenoKey);
                                strGenoName = oDsGenoKey.Tables[0].Rows[0]["GENO_NAME"].ToString();
                            }
                        }

                        // Numbering options are loaded into oDsNumOptions only for a positive key;
                        // with no key the field is left as it was.
                        if (iGenoKey > 0)
                        {
                            Get_NumberingOptions(iGenoKey, ref oDsNumOptions, ref strMsg);
                        }                        
                        #endregion

                        // iPos tracks the index of oDrow in the FILES table so the previous row
                        // can be read for sheet numbering. It is advanced for root rows too.
                        int iPos = 0;
                        foreach (DataRow oDrow in oDsXrefs.Tables["FILES"].Rows)
                        {                            
                            // Root rows are left untouched. Each other row gets defaults only for
                            // columns that are still empty, so values loaded earlier are kept.
                            if (oDrow["IS_ROOT"].ToString() != "1")
                            {
                                #region SOLIDEDGE : GET ORDER_NO FROM ORDER
                                if (oDrow["ORDER_NO"].ToString() == null || oDrow["ORDER_NO"].ToString() == "")
                                    oDrow["ORDER_NO"] = strOrderNumber;
                                #endregion

                                #region SOLIDEDGE : GET DOC_DESC
                                // An empty description defaults to the file name including its
                                // extension.
                                if (oDrow["DOC_DESC"].ToString() == null || oDrow["DOC_DESC"].ToString() == "")
                                    oDrow["DOC_DESC"] = oDrow["FILE_NAME"].ToString();
                                #endregion

                                // NO_OF_SHEETS counts the FILES rows whose name is this file's
                                // name without extension followed by a dot. For example,
                                // bracket.par with bracket.dft present gives 2, counting the row
                                // itself.
                                oDrow["NO_OF_SHEETS"] = oDsXrefs.Tables["FILES"].Select("FILE_NAME LIKE '" + Path.GetFileNameWithoutExtension(Path.GetDirectoryName(oDrow["FILE_PATH"].ToString()) + "\\" + oTools.CompileSQL(oDrow["FILE_NAME"].ToString())) + ".%'").Length;

                                #region SOLIDEDGE : GET HASKIDS + SHEET_NO
                                if (oDrow["IS_ROOT"].ToString() == "1")
                                    oDrow["SHEET_NO"] = 1;

                                // With more than one such file, an empty SHEET_NO continues the
                                // previous row's numbering when both rows share a DOC_NO ignoring
                                // case; for example, previous sheet 2 gives 3. A different DOC_NO,
                                // or a single file, restarts at 1.
                                if (Int32.Parse(oDrow["NO_OF_SHEETS"].ToString()) > 1)
                                {
                                    if (oDrow["SHEET_NO"].ToString() == null || oDrow["SHEET_NO"].ToString().Trim() == "")
                                    {
                                        if (oDrow["DOC_NO"].ToString().ToUpper() == oDsXrefs.Tables["FILES"].Rows[iPos - 1]["DOC_NO"].ToString().ToUpper())
                                        {
                                            int iShtNo = 0;
                                            Int32.TryParse(oDsXrefs.Tables["FILES"].Rows[iPos - 1]["SHEET_NO"].ToString(), out iShtNo);
                                            oDrow["SHEET_NO"] = iShtNo + 1;
                                        }
                                        else
                                            oDrow["SHEET_NO"] = 1;
                                    }
                                }
                                else
                                    oDrow["SHEET_NO"] = 1;
                                #endregion

                                #region SOLIDEDGE : GET GENO_NAME
                                // The genealogy chosen above is copied into rows without one. When
                                // GetDefaultGenealogy returned null or no tables, both columns are
                                // set to empty strings instead. If tables exist but none gave a
                                // key, GENO_KEY receives -1 or 0.
                                if (oDrow["GENO_NAME"].ToString() == null || oDrow["GENO_NAME"].ToString() == "")
                                {
                                    if (oDsGenoKey != null && oDsGenoKey.Tables.Count > 0)
                                    {
                                        oDrow["GENO_NAME"] = strGenoName;
                                        oDrow["GENO_KEY"] = iGenoKey;
                                    }
                                    else
                                    {
                                        oDrow["GENO_NAME"] = "";
                                        oDrow["GENO_KEY"] = "";
                                    }
                                }
                                #endregion

                                #region SOLIDEDGE : TO DETERMINE NUMBERING SCHEME
                                // Dr refers to the same row as oDrow, so the generator's writes
                                // land on it directly. If DOC_NO is still empty, the file name up
                                // to its last dot is used: bracket.par becomes bracket. The name
                                // must therefore contain a dot.
                                if (oDrow["DOC_NO"].ToString() == null || oDrow["DOC_NO"].ToString() == "")
                                {
                                    DataRow Dr = oDrow;
                                    GenerateDocumentPropertiesBasedonFile(ref Dr, ref strMsg);
                                    if (Dr["DOC_NO"].ToString() != string.Empty)
                                        oDrow["DOC_NO"] = Dr["DOC_NO"];
                                    else if (Dr["DOC_NO"].ToString() == string.Empty)
                                        oDrow["DOC_NO"] = oDrow["FILE_NAME"].ToString().Substring(0, oDrow["FILE_NAME"].ToString().LastIndexOf('.'));
                                }
                                #endregion
                            }
                            iPos++;
                        }

                        // Edits are accepted before the tree is cleared and rebound.
                        oDsXrefs.AcceptChanges();
                        xtlXrefs.ClearNodes();
                        // The tree is bound only when CreateXrefViewTable returns 1, and iRetVal
                        // becomes 1 only here. SL_No and PARENT_SL_No link each node to its parent
                        // row in XREFVIEW.
                        if (CreateXrefViewTable(ref oDsSolidEdge) == 1)
                        {
                            xtlXrefs.DataSource = oDsSolidEdge.Tables["XREFVIEW"].DefaultView;
                            xtlXrefs.KeyFieldName = "SL_No";
                            xtlXrefs.ParentFieldName = "PARENT_SL_No";
                            xtlXrefs.ExpandAll();
                            iRetVal = 1;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception shows its message when non-empty and is then logged. A failure of
                // the logger itself is swallowed, so the cleanup below still runs.
                if (exc.Message != "")
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", Name, " Document");
                }
                catch { }
            }
            // Every goto and the end of the catch block lead here, so the document is closed with
            // saving on each path where it was opened.
            EndSolidEdge:
            if (bDocOpen)
            {
                // Close and quit results are not checked; the method returns the same code
                // whatever they report.
                if (!(oSolidEdge.CloseDocument(AppLink.WrenchSolidEdgeLink.SaveMode.Yes, ref strSEError) == AppLink.WrenchSolidEdgeLink.ReturnCodes.OK))
                {

                }
                // Quit runs only for an instance this method started, so a Solid Edge session the
                // user already had open keeps running.
                if (!bAppStarted)
                {
                    if (!(oSolidEdge.QuitApplication(ref strSEError) == AppLink.WrenchSolidEdgeLink.ReturnCodes.OK))
                    {

                    }
                }
            }
                // The cursor is reset on every path before returning.
                Cursor.Current = Cursors.Default;
            return iRetVal;
        }
    }
}
