/*
 * Builds a bill of materials from the cross-reference data the form keeps in oDsXrefs, and fills
 * the XREFVIEW, FILES and GENEALOGY tables from a flat document structure. Create3DViewTable turns
 * table 0 of a structure DataSet into one root row plus one row per child in each table, and links
 * them by serial numbers. btnBuildBom_Click checks that child part numbers exist and runs
 * validation. It then opens a database transaction, links each part to its document revision and
 * asks CBom to build the BOM. Its finally block commits or rolls back. Both methods show
 * exceptions in a message box and write them to the error log.
 */
#region NAMESPACES
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using Shared;
using WBizLogics;
using CustomProperties;
using LevelManager;


using System.Collections.Generic;

using Lassalle.Flow;

using AppLink;

using DevExpress.XtraTreeList;
using System.Web;
using Microsoft.Win32;

using HtmlAgilityPack;

 
 
using AppLink;
using Microsoft.Win32;
using System.Web;
#endregion

namespace Document
{
    public partial class frmReferenceHandler : Form
    {
        #region EVENTS
        /// <summary>
        /// Every exit from the try block passes through the finally block before control reaches
        /// the EndFunction label, whether by goto, by a throw or by running to the end. The finally
        /// block chooses commit or rollback from iTransSuccess and eReturnCode.
        /// </summary>
        private void btnBuildBom_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            string messageInfo = string.Empty;
            string strMsg = string.Empty;
            int bomID = 0;
           
            string[] strFileParam;

            WBizLogics.CEnum.ReturnCodes eReturnCode = new WBizLogics.CEnum.ReturnCodes();
            int iTransSuccess = 0;
            string sErrDescription = String.Empty;
            int iError = 0;

            // oLT is used for the Preferences genokey lookup and oDT for the pre-build validation.
            // oBom does the part-document inserts and the BOM build.
            LevelTools oLT = new LevelTools(ref oTools);
            Custom oCustom = new Custom(ref oTools);
            DocumentTools oDT = new DocumentTools(ref oTools);
            CBom oBom = new CBom();

            Enumerators.BOM_Status eBomStatus = Enumerators.BOM_Status.Pending;

            try
            {
                // If oDsXrefs is null, has no tables or has no XREFVIEW rows, no work is done and
                // iTransSuccess still becomes 1. The finally block then decides only from
                // eReturnCode, which only the begin-transaction call changes.
                if (oDsXrefs != null && oDsXrefs.Tables.Count > 0)
                {
                    if (oDsXrefs.Tables.Contains("XREFVIEW") && oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                    {
                        // Counts non-root rows that have a part number. In the rows
                        // Create3DViewTable writes, IS_ROOT is 1 for the level-0 row and 0 for
                        // every child.
                        DataRow[] oDrArr = oDsXrefs.Tables["XREFVIEW"].Select("PART_NO IS NOT NULL AND PART_NO<>'' AND IS_ROOT=0");
                        if (oDrArr.Length == 0)
                        {
                            sMessage = "Please specify child part no's before building BOM" + messageInfo;
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // The goto leaves the try block, so the finally block runs before the
                            // EndFunction label is reached.
                            goto EndFunction;
                        }
                        oDrArr = null;
                        // Only when Application equals 4 are rows for files with the listed
                        // extensions removed from tables 1 and 2 of oDsXrefs before the BOM is
                        // built.
                        if (Application == 4)
                        {
                            DataSet oDsTemp = new DataSet();
                            // The loop walks a copy, so rows can be removed from oDsXrefs without
                            // changing the collection being enumerated, which would throw.
                            oDsTemp = oDsXrefs.Copy();
                            foreach (DataRow oDrTemp in oDsTemp.Tables[2].Rows)
                            {
                                // Extensions are upper-cased before the comparison, so the match
                                // ignores case: "bracket.pdf" gives ".PDF" and is removed.
                                if (Path.GetExtension(oDrTemp["FILE_NAME"].ToString()).ToUpper() == ".DRW" || Path.GetExtension(oDrTemp["FILE_NAME"].ToString()).ToUpper() == ".STP" ||
                                Path.GetExtension(oDrTemp["FILE_NAME"].ToString()).ToUpper() == ".IGS" || Path.GetExtension(oDrTemp["FILE_NAME"].ToString()).ToUpper() == ".JPEG" ||
                                Path.GetExtension(oDrTemp["FILE_NAME"].ToString()).ToUpper() == ".PDF" || Path.GetExtension(oDrTemp["FILE_NAME"].ToString()).ToUpper() == ".DWG"
                                || Path.GetExtension(oDrTemp["FILE_NAME"].ToString()).ToUpper() == ".JPG")
                                {
                                    // Select(...)[0] takes the first match. If table 1 has no row
                                    // whose CHILD_SL_NO equals this file's SL_NO, indexing the
                                    // empty array throws and the catch block handles it.
                                    oDsXrefs.Tables[1].Rows.Remove(oDsXrefs.Tables[1].Select("CHILD_SL_NO = '" + oDrTemp["SL_NO"].ToString() + "'")[0]);
                                    // Table 2's row is found by SL_NO, the same serial that table
                                    // 1's row carries as CHILD_SL_NO.
                                    oDsXrefs.Tables[2].Rows.Remove(oDsXrefs.Tables[2].Select("SL_NO = '" + oDrTemp["SL_NO"].ToString() + "'")[0]);
                                }
                                
                            }
                            
                        }
                        // Unlike the earlier check, this query keeps the root row, so the root's
                        // part is also linked to its document below.
                        oDrArr = oDsXrefs.Tables["XREFVIEW"].Select("PART_NO IS NOT NULL AND PART_NO<>''");
                        if (oDrArr.Length != 0)
                        {
                            
                            // Validation runs before the transaction is opened. A result other
                            // than 1 jumps out with sMessage still empty, and the details stay in
                            // messageInfo.
                            int iRetStat = oDT.BuildBOMValidations(oDsBomDtl, ref messageInfo);
                            if (iRetStat != 1)
                            {
                                
                                goto EndFunction;
                            }
                            // eReturnCode keeps the code returned by the begin call. The finally
                            // block commits or rolls back only when that code is Pending.
                            eReturnCode = CAccessGateway.DBTransaction("B",ref sErrDescription);
                            int iCurrentPartId = 0, iIDocID = 0, icurrentRevisionNumber = 0;
                            string[] oStrRevCons = new string[1];

                            // iIDocID and icurrentRevisionNumber are reset to 0 for each row and
                            // are only overwritten when the cell is non-empty. A row with a blank
                            // IDOC_ID is therefore not linked to any document.
                            foreach (DataRow oDr in oDrArr)
                            {
                                iIDocID = 0;
                                icurrentRevisionNumber = 0;
                                if (oDr["IDOC_ID"].ToString() != string.Empty)
                                    iIDocID = Convert.ToInt32(oDr["IDOC_ID"].ToString());
                                if (oDr["REVISION_NO"].ToString() != string.Empty)
                                    icurrentRevisionNumber = Convert.ToInt32(oDr["REVISION_NO"].ToString());
                                // PART_ID has no empty check, so an empty or non-numeric value
                                // makes Convert.ToInt32 throw. The exception reaches the catch
                                // block and then the rollback.
                                iCurrentPartId = Convert.ToInt32(oDr["PART_ID"].ToString());
                                // Rows whose PART_ID is 0 or less also get no document link.
                                if (iIDocID > 0 && iCurrentPartId > 0)
                                {
                                    // A failed insert records the message and leaves the try
                                    // block, so the transaction is rolled back.
                                    iRetStat = oBom.InsertPartDocuments(iCurrentPartId, iIDocID, icurrentRevisionNumber, ref messageInfo);
                                    if (iRetStat != 1)
                                    {
                                        sMessage = "Failed to Insert Part Documents. ERROR:" + messageInfo;
                                        goto EndFunction;
                                    }
                                }
                            }
                             // The MATERIAL table, with ITEM_ID and MATERIAL_NAME columns, is
                             // passed by reference to BuildBOM together with bomID.
                             DataSet oDsMaterial = new DataSet();
                            oDsMaterial.Tables.Add("MATERIAL");
                            oDsMaterial.Tables["MATERIAL"].Columns.Add("ITEM_ID", typeof(int));
                            oDsMaterial.Tables["MATERIAL"].Columns.Add("MATERIAL_NAME", typeof(string));
                            // A build failure sets sMessage and jumps out, so the finally block
                            // rolls back the part-document links inserted above.
                            iRetStat = oBom.BuildBOM(oDsBomDtl, oDsXrefs, ref oDsMaterial, ref bomID , ref messageInfo);
                            if (iRetStat!= 1)
                            {
                                sMessage = "Failed to Build Bom. ERROR:" + messageInfo;
                                goto EndFunction;
                            }
                            // The Preferences genokey is looked up only when BuildBOM returned at
                            // least one material row. An empty MATERIAL table goes straight to the
                            // success flag.
                            if (oDsMaterial != null && oDsMaterial.Tables.Count > 0 && oDsMaterial.Tables[0].Rows.Count > 0)
                            {
                                int preferenceId = -1;
                                int effectivenessId = -1;
                                DataSet customProp = new DataSet();
                                DataSet prefDs = new DataSet();
                                // The cast converts the local Preferences value to the Shared
                                // enumeration type that GetObjectGenokey takes. Only a return of
                                // -1 counts as failure.
                                if (oLT.GetObjectGenokey((Shared.Enumerators.Objects)Enumerators.Objects.Preferences,ref preferenceId,ref messageInfo )==-1)
                                {
                                    sMessage = "Failed to Insert Custom Prpperties. ERROR:" + messageInfo;
                                    // A failed lookup throws, so the catch block runs and the
                                    // finally block rolls back every part-document link inserted
                                    // above.
                                    throw new Exception(messageInfo);
                                }
                            }
                        }

                    }
                }
                // This line is reached only when no goto or exception left the try block earlier.
                // The flag it sets is what lets the finally block commit.
                iTransSuccess = 1;
            }
            catch (Exception excp)
            {
                // An exception with an empty message is still logged, but it is not shown.
                if (excp.Message!="")
                MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Logging has its own try block, so a failure while writing the log cannot escape
                // the catch block.
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, " Document");
                }
                catch (Exception excp2)
                {
                    excp.ToString();
                }
            }
            finally
            {
                // On commit, the handler shows the message stored under the M_423 key and closes
                // the form.
                if (iTransSuccess == 1 && eReturnCode == CEnum.ReturnCodes.Pending)
                {
                    eReturnCode = CAccessGateway.DBTransaction("C", ref sErrDescription);
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_423"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                }

                else if (iTransSuccess != 1 && eReturnCode == CEnum.ReturnCodes.Pending)
                {
                    // On rollback, sMessage holds the text set before the goto or throw. After a
                    // caught exception it is shown after the exception's own message.
                    eReturnCode = CAccessGateway.DBTransaction("R", ref sErrDescription);
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

        // Runs on every path after the finally block: it calls oTools.Msg and restores the default
        // cursor.
        EndFunction:
            oTools.Msg();
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        #endregion

       
        #region PRIVATE FUNCTIONS
        /// <summary>
        /// Returns 1 on success and -1 after showing and logging any exception. Only XREFVIEW is
        /// created here, so rDsChilds must already contain FILES and GENEALOGY tables. The
        /// structure table needs LEVEL, PARENT_SL_NO, CHILD_SL_NO, FILE_NAME, FILE_PATH, FILE_TYPE,
        /// PART_ID, PART_NO, QUANTITY, GENO_KEY and related columns.
        /// </summary>
        private int Create3DViewTable(DataSet roDsDocumentStructure, ref DataSet rDsChilds)
        {
            DataTable dtTemp = null;

            DataRow oDrDocStructure;

            // Both counters are incremented as rows are made, but each SL_NO they set is
            // overwritten right away. The stored serials therefore come from CHILD_SL_NO, or 1 for
            // the root.
            int iSerialRootNumber = 1;
            int iSerialChildNumber = 1;
            int booleantest = 0;
            try
            {
                AppLinkTools oAppLinkTools = new AppLinkTools();
                string sMessage = string.Empty;
                // MakeXrefDataSet works on the oDsXrefs field, not on rDsChilds. XREFVIEW is added
                // to rDsChilds only when the call returns 1, so otherwise the later steps need
                // that table to exist already. If rDsChilds already has an XREFVIEW table,
                // Tables.Add throws and the method returns -1.
                if (oAppLinkTools.MakeXrefDataSet(ref oDsXrefs, ref sMessage) == 1)
                {
                    dtTemp = rDsChilds.Tables.Add("XREFVIEW");
                    dtTemp.Columns.Add("SL_NO", typeof(int));
                    dtTemp.Columns.Add("PARENT_SL_NO", typeof(int));
                    dtTemp.Columns.Add("CHILD_SL_NO", typeof(int));
                    dtTemp.Columns.Add("READ_STATUS", typeof(int));
                    dtTemp.Columns.Add("FILE_NAME", typeof(string));
                    dtTemp.Columns.Add("FILE_PATH", typeof(string));
                    dtTemp.Columns.Add("PART_ID", typeof(int));
                    dtTemp.Columns.Add("PART_NO", typeof(string));
                    dtTemp.Columns.Add("GENO_NAME", typeof(string));
                    dtTemp.Columns.Add("GENO_KEY", typeof(int));
                    dtTemp.Columns.Add("DOC_NO", typeof(string));
                    dtTemp.Columns.Add("DOC_DESC", typeof(string));
                    dtTemp.Columns.Add("SHEET_NO", typeof(string));
                    dtTemp.Columns.Add("NO_OF_SHEETS", typeof(int));
                    dtTemp.Columns.Add("SHEET_SIZE", typeof(string));
                    dtTemp.Columns.Add("REV_SERIES_ID", typeof(int));
                    dtTemp.Columns.Add("QUANTITY", typeof(int));
                    dtTemp.Columns.Add("MATERIAL", typeof(string));
                    dtTemp.Columns.Add("IS_ROOT", typeof(int));
                    dtTemp.Columns.Add("IS_DEPENDENT", typeof(int));
                    dtTemp.Columns.Add("WRENCH_STATUS", typeof(int));
                    dtTemp.Columns.Add("IS_FIRST_LEVEL", typeof(int));
                    dtTemp.Columns.Add("MESSAGE", typeof(string));
                    dtTemp.Columns.Add("HAS_CHILD", typeof(int));
                    dtTemp.Columns.Add("IDOC_ID", typeof(int));
                    dtTemp.Columns.Add("REVISION_NO", typeof(int));
                    dtTemp.Columns.Add("REQUIRED", typeof(int));
                    dtTemp.Columns.Add("WF_TEAM_ID", typeof(int));
                    dtTemp.Columns.Add("WF_TEAM_NAME", typeof(string));
                    dtTemp.Columns.Add("COUT_BY", typeof(string));
                    dtTemp.Columns.Add("CIRCULAR_REF", typeof(int));
                    dtTemp.Columns.Add("IS_ASSEMBLY", typeof(int));
                    dtTemp.Columns.Add("LEVEL_NUMBER", typeof(int));
                    rDsChilds.AcceptChanges();
                }
                DataRow[] oDrArr = null;

                //  root row
                oDrArr = roDsDocumentStructure.Tables[0].Select(" LEVEL = 0 ");
                // Only the first LEVEL 0 row becomes the root. Any further level-0 rows are
                // dropped, because the child query below excludes level 0.
                if (oDrArr.Length != 0)
                {
                    oDrDocStructure = rDsChilds.Tables["XREFVIEW"].NewRow();
                    oDrDocStructure["SL_NO"] = iSerialRootNumber++;
                    oDrDocStructure["PARENT_SL_NO"] = 1;
                    oDrDocStructure["CHILD_SL_NO"] = 1;
                    // The root gets SL_NO, PARENT_SL_NO and CHILD_SL_NO of 1, so it points to
                    // itself. Structure rows whose PARENT_SL_NO is 1 are its children.
                    oDrDocStructure["SL_NO"] = oDrDocStructure["CHILD_SL_NO"];
                    oDrDocStructure["FILE_NAME"] = oDrArr[0]["FILE_NAME"].ToString();
                    oDrDocStructure["FILE_PATH"] = oDrArr[0]["FILE_PATH"].ToString();
                    oDrDocStructure["IS_ROOT"] = 1;
                    oDrDocStructure["WRENCH_STATUS"] = 1;
                    int.TryParse(oDrArr[0]["IS_DEPENDENT"].ToString(), out booleantest);
                    oDrDocStructure["IS_DEPENDENT"] = booleantest;
                    oDrDocStructure["LEVEL_NUMBER"] = 0;

                    oDrDocStructure["GENO_NAME"] = oDrArr[0]["GENEALOGY_STRING"].ToString();
                    // GENO_KEY is converted here without an empty check, so a blank value throws
                    // and the method returns -1. The guarded parse further down never sees that
                    // case.
                    oDrDocStructure["GENO_KEY"] = Convert.ToInt32(oDrArr[0]["GENO_KEY"].ToString());
                    oDrDocStructure["DOC_NO"] = oDrArr[0]["DOC_NO"].ToString();
                    oDrDocStructure["DOC_DESC"] = oDrArr[0]["DOC_DESCRIPTION"].ToString();
                    oDrDocStructure["SHEET_NO"] = oDrArr[0]["SHEET_NO"].ToString();
                    // IS_FIRST_LEVEL receives the raw LEVEL value, which is 0 for the root.
                    oDrDocStructure["IS_FIRST_LEVEL"] = Convert.ToInt32(oDrArr[0]["LEVEL"].ToString());
                    oDrDocStructure["MESSAGE"] = null;
                    oDrDocStructure["READ_STATUS"] = 1;
                    oDrDocStructure["HAS_CHILD"] = 1;
                    // The root's document id and revision come from the form fields iBOM_DOCID and
                    // iBOM_DocRevNo, not from the structure row. Children use X_IDOC_ID and
                    // REVISION_NO instead.
                    oDrDocStructure["IDOC_ID"] = iBOM_DOCID;
                    oDrDocStructure["REVISION_NO"] = iBOM_DocRevNo;
                    // PART_ID and QUANTITY stay DBNull when the source cell is empty.
                    if (oDrArr[0]["PART_ID"].ToString() != string.Empty) 
                        oDrDocStructure["PART_ID"] = Convert.ToInt32(oDrArr[0]["PART_ID"].ToString());
                    oDrDocStructure["PART_NO"] = oDrArr[0]["PART_NO"].ToString();
                    if (oDrArr[0]["QUANTITY"].ToString() != string.Empty) 
                        oDrDocStructure["QUANTITY"] = Convert.ToDouble(oDrArr[0]["QUANTITY"].ToString());
                    oDrDocStructure["REQUIRED"] = 1;
                    oDrDocStructure["CIRCULAR_REF"] = 0;
                    // FILE_TYPE is upper-cased before the comparison, so ".asm" and ".SldAsm" both
                    // mark an assembly.
                    if (oDrArr[0]["FILE_TYPE"].ToString().ToUpper() == ".ASM" || oDrArr[0]["FILE_TYPE"].ToString().ToUpper() == ".SLDASM")
                        oDrDocStructure["IS_ASSEMBLY"] = 1;
                    else
                        oDrDocStructure["IS_ASSEMBLY"] = 0;
                    oDrDocStructure["DOC_NO"] = oDrArr[0]["DOC_NO"].ToString();
                    oDrDocStructure["DOC_DESC"] = oDrArr[0]["DOC_DESCRIPTION"].ToString();
                    oDrDocStructure["GENO_NAME"] = oDrArr[0]["GENEALOGY_STRING"].ToString();
                    if (oDrArr[0]["GENO_KEY"].ToString() != null && oDrArr[0]["GENO_KEY"].ToString() != "")
                        oDrDocStructure["GENO_KEY"] = int.Parse(oDrArr[0]["GENO_KEY"].ToString());
                    if (oDrArr[0]["SHEET_NO"].ToString() != null && oDrArr[0]["SHEET_NO"].ToString() != "")
                        oDrDocStructure["SHEET_NO"] = oDrArr[0]["SHEET_NO"].ToString();
                    oDrDocStructure["NO_OF_SHEETS"] = 1;

                    // Each add is followed by AcceptChanges, so new rows are stored as Unchanged
                    // rather than Added.
                    rDsChilds.Tables["XREFVIEW"].Rows.Add(oDrDocStructure);
                    rDsChilds.AcceptChanges();
                    oDrDocStructure = null;

                    //  Files Table
                    oDrDocStructure = rDsChilds.Tables["FILES"].NewRow();
                    // The counter value is replaced by 1, so the FILES root shares SL_NO 1 with
                    // the XREFVIEW root. No parent or child serial is set on it.
                    oDrDocStructure["SL_NO"] = iSerialChildNumber++;
                    oDrDocStructure["SL_NO"] = 1;
                    oDrDocStructure["FILE_NAME"] = oDrArr[0]["FILE_NAME"].ToString();
                    oDrDocStructure["FILE_PATH"] = oDrArr[0]["FILE_PATH"].ToString();
                    oDrDocStructure["IS_ROOT"] = 1;
                    oDrDocStructure["WRENCH_STATUS"] = 1;
                    int.TryParse(oDrArr[0]["IS_DEPENDENT"].ToString(), out booleantest);
                    oDrDocStructure["IS_DEPENDENT"] = booleantest;
                    oDrDocStructure["IS_FIRST_LEVEL"] = Convert.ToInt32(oDrArr[0]["LEVEL"].ToString());
                    oDrDocStructure["MESSAGE"] = null;
                    oDrDocStructure["READ_STATUS"] = 1;
                    oDrDocStructure["HAS_CHILD"] = 1;
                    oDrDocStructure["IDOC_ID"] = iBOM_DOCID;
                    oDrDocStructure["REVISION_NO"] = iBOM_DocRevNo;
                    if (oDrArr[0]["PART_ID"].ToString() != string.Empty) 
                        oDrDocStructure["PART_ID"] = Convert.ToInt32(oDrArr[0]["PART_ID"].ToString());
                    oDrDocStructure["PART_NO"] = oDrArr[0]["PART_NO"].ToString();
                    if (oDrArr[0]["QUANTITY"].ToString() != string.Empty) 
                        oDrDocStructure["QUANTITY"] = Convert.ToDouble(oDrArr[0]["QUANTITY"].ToString());
                    oDrDocStructure["REQUIRED"] = 1;
                    if (oDrArr[0]["FILE_TYPE"].ToString().ToUpper() == ".ASM" || oDrArr[0]["FILE_TYPE"].ToString().ToUpper() == ".SLDASM")
                        oDrDocStructure["IS_ASSEMBLY"] = 1;
                    else
                        oDrDocStructure["IS_ASSEMBLY"] = 0;
                    rDsChilds.Tables["FILES"].Rows.Add(oDrDocStructure);
                    rDsChilds.AcceptChanges();
                }
                oDrArr = null;
                //  child rows
                oDrArr = roDsDocumentStructure.Tables[0].Select(" LEVEL <>0");
                int iLevel = 0;
                // When the structure has no rows with LEVEL other than 0, only the root rows exist
                // and the method still returns 1.
                if (oDrArr.Length != 0)
                {
                    // Children are processed in table order. Each one yields an XREFVIEW row, a
                    // FILES row and a GENEALOGY row, all keyed by its CHILD_SL_NO.
                    foreach (DataRow oDr in oDrArr)
                    {
                       
                            oDrDocStructure = rDsChilds.Tables["XREFVIEW"].NewRow();
                            oDrDocStructure["SL_NO"] = iSerialRootNumber++;
                            oDrDocStructure["PARENT_SL_NO"] = Convert.ToInt32(oDr["PARENT_SL_NO"].ToString());
                            oDrDocStructure["CHILD_SL_NO"] = Convert.ToInt32(oDr["CHILD_SL_NO"].ToString());
                            // SL_NO equals CHILD_SL_NO, so a structure row with CHILD_SL_NO 5
                            // becomes XREFVIEW row 5, whatever its position.
                            oDrDocStructure["SL_NO"] = oDrDocStructure["CHILD_SL_NO"];
                            oDrDocStructure["FILE_NAME"] = oDr["FILE_NAME"].ToString();
                            oDrDocStructure["FILE_PATH"] = oDr["FILE_PATH"].ToString();
                            oDrDocStructure["IS_ROOT"] = 0;
                            oDrDocStructure["WRENCH_STATUS"] = 1;
                            int.TryParse(oDr["IS_DEPENDENT"].ToString(), out booleantest);
                            oDrDocStructure["IS_DEPENDENT"] = booleantest;
                            // A LEVEL that does not parse leaves iLevel at 0. Both IS_FIRST_LEVEL
                            // and LEVEL_NUMBER receive the level number.
                            int.TryParse(oDr["LEVEL"].ToString(), out iLevel);
                            oDrDocStructure["IS_FIRST_LEVEL"] = iLevel;
                            oDrDocStructure["LEVEL_NUMBER"] = iLevel;
                            oDrDocStructure["MESSAGE"] = null;
                            oDrDocStructure["READ_STATUS"] = 1;
                            oDrDocStructure["GENO_NAME"] = oDr["GENEALOGY_STRING"].ToString();
                            oDrDocStructure["GENO_KEY"] = Convert.ToInt32(oDr["GENO_KEY"].ToString());
                            oDrDocStructure["DOC_NO"] = oDr["DOC_NO"].ToString();
                            oDrDocStructure["DOC_DESC"] = oDr["DOC_DESCRIPTION"].ToString();
                            oDrDocStructure["SHEET_NO"] = oDr["SHEET_NO"].ToString();
                           

                            DataRow[] oDrArrTemp = null;
                            // HAS_CHILD is 1 when any structure row names this row's CHILD_SL_NO
                            // as its parent. For example, a row with CHILD_SL_NO 3 gets 1 if
                            // another row has PARENT_SL_NO 3, and 0 otherwise. The query scans the
                            // whole table for each child.
                            oDrArrTemp = roDsDocumentStructure.Tables[0].Select("PARENT_SL_NO = " + Convert.ToInt32(oDr["CHILD_SL_NO"].ToString()).ToString());
                            if (oDrArrTemp.Length != 0)
                                oDrDocStructure["HAS_CHILD"] = 1;
                            else
                                oDrDocStructure["HAS_CHILD"] = 0;
                            // X_IDOC_ID and REVISION_NO are converted without empty checks, so a
                            // child with a blank value in either makes the method return -1.
                            oDrDocStructure["IDOC_ID"] = Convert.ToInt32(oDr["X_IDOC_ID"].ToString());
                            oDrDocStructure["REVISION_NO"] = Convert.ToInt32(oDr["REVISION_NO"].ToString());
                            if (oDr["PART_ID"].ToString() != string.Empty) 
                                oDrDocStructure["PART_ID"] = Convert.ToInt32(oDr["PART_ID"].ToString());
                            oDrDocStructure["PART_NO"] = oDr["PART_NO"].ToString();
                            if (oDr["QUANTITY"].ToString() != string.Empty) 
                                oDrDocStructure["QUANTITY"] = Convert.ToDouble(oDr["QUANTITY"].ToString());
                            oDrDocStructure["REQUIRED"] = 1;
                            if (oDr["FILE_TYPE"].ToString().ToUpper() == ".ASM" || oDr["FILE_TYPE"].ToString().ToUpper() == ".SLDASM")
                                oDrDocStructure["IS_ASSEMBLY"] = 1;
                            else
                                oDrDocStructure["IS_ASSEMBLY"] = 0;
                            oDrDocStructure["CIRCULAR_REF"] = 0;

                            oDrDocStructure["DOC_NO"] = oDr["DOC_NO"].ToString();
                            oDrDocStructure["DOC_DESC"] = oDr["DOC_DESCRIPTION"].ToString();
                            oDrDocStructure["GENO_NAME"] = oDr["GENEALOGY_STRING"].ToString();
                            if (oDr["GENO_KEY"].ToString() != null && oDr["GENO_KEY"].ToString() != "")
                                oDrDocStructure["GENO_KEY"] = int.Parse(oDr["GENO_KEY"].ToString());
                            if (oDr["SHEET_NO"].ToString() != null && oDr["SHEET_NO"].ToString() != "")
                                oDrDocStructure["SHEET_NO"] = oDr["SHEET_NO"].ToString();

                            rDsChilds.Tables["XREFVIEW"].Rows.Add(oDrDocStructure);
                            rDsChilds.AcceptChanges();
                            oDrDocStructure = null;

                            //  Files Table
                            oDrDocStructure = rDsChilds.Tables["FILES"].NewRow();
                            // As in XREFVIEW, the counter is overwritten and SL_NO equals
                            // CHILD_SL_NO, so a file's FILES and XREFVIEW rows share one serial.
                            oDrDocStructure["SL_NO"] = iSerialChildNumber++;
                            oDrDocStructure["SL_NO"] = Convert.ToInt32(oDr["CHILD_SL_NO"].ToString());
                            oDrDocStructure["FILE_NAME"] = oDr["FILE_NAME"].ToString();
                            oDrDocStructure["FILE_PATH"] = oDr["FILE_PATH"].ToString();
                            oDrDocStructure["IS_ROOT"] = 0;
                            int.TryParse(oDr["IS_DEPENDENT"].ToString(), out booleantest);
                            oDrDocStructure["IS_DEPENDENT"] = booleantest;
                            oDrDocStructure["WRENCH_STATUS"] = 1;
                            // Here a non-numeric LEVEL throws, unlike the TryParse used for the
                            // XREFVIEW row, which falls back to 0.
                            oDrDocStructure["IS_FIRST_LEVEL"] = Convert.ToInt32(oDr["LEVEL"].ToString());
                            oDrDocStructure["MESSAGE"] = null;
                            oDrDocStructure["READ_STATUS"] = 1;

                            oDrArrTemp = null;
                            // This repeats the HAS_CHILD query for the FILES row.
                            oDrArrTemp = roDsDocumentStructure.Tables[0].Select("PARENT_SL_NO = " + Convert.ToInt32(oDr["CHILD_SL_NO"].ToString()).ToString());
                            if (oDrArrTemp.Length != 0)
                                oDrDocStructure["HAS_CHILD"] = 1;
                            else
                                oDrDocStructure["HAS_CHILD"] = 0;

                            oDrDocStructure["IDOC_ID"] = Convert.ToInt32(oDr["X_IDOC_ID"].ToString());
                            oDrDocStructure["REVISION_NO"] = Convert.ToInt32(oDr["REVISION_NO"].ToString());
                            if (oDr["PART_ID"].ToString() != string.Empty) 
                                oDrDocStructure["PART_ID"] = Convert.ToInt32(oDr["PART_ID"].ToString());
                            oDrDocStructure["PART_NO"] = oDr["PART_NO"].ToString();
                            if (oDr["QUANTITY"].ToString() != string.Empty) 
                                oDrDocStructure["QUANTITY"] = Convert.ToDouble(oDr["QUANTITY"].ToString());
                            oDrDocStructure["REQUIRED"] = 1;
                            // The FILES row also counts .IAM as an assembly and the XREFVIEW row
                            // does not, so IS_ASSEMBLY can differ between the two tables for such
                            // a file.
                            if (oDr["FILE_TYPE"].ToString().ToUpper() == ".ASM" || oDr["FILE_TYPE"].ToString().ToUpper() == ".SLDASM" || oDr["FILE_TYPE"].ToString().ToUpper() == ".IAM")
                                oDrDocStructure["IS_ASSEMBLY"] = 1;
                            else
                                oDrDocStructure["IS_ASSEMBLY"] = 0;
                            rDsChilds.Tables["FILES"].Rows.Add(oDrDocStructure);
                            rDsChilds.AcceptChanges();
                            oDrDocStructure = null;

                            // The GENEALOGY row is created from rDsChilds' table but added to the
                            // oDsXrefs table. DataRowCollection.Add accepts only rows made by that
                            // same table, so this step needs rDsChilds and oDsXrefs to be the same
                            // DataSet; otherwise it throws and the method returns -1.
                            oDrDocStructure = rDsChilds.Tables["GENEALOGY"].NewRow();
                            oDrDocStructure["PARENT_SL_NO"] = Convert.ToInt32(oDr["PARENT_SL_NO"].ToString());
                            oDrDocStructure["CHILD_SL_NO"] = Convert.ToInt32(oDr["CHILD_SL_NO"].ToString());
                            oDsXrefs.Tables["GENEALOGY"].Rows.Add(oDrDocStructure);
                            oDsXrefs.Tables["GENEALOGY"].AcceptChanges();
                      


                    }
                }
                // Rows added before an exception were already accepted, so they stay in the tables
                // when -1 is returned.
                return 1;
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, " Document");
                }
                catch (Exception excp2)
                {
                    excp.ToString();
                }
                return -1;
            }
        }
        #endregion 
    }
}
