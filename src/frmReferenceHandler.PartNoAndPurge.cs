/*
 * Assigns part numbers to entries of the reference tree xtlXrefs and runs purge and audit actions
 * on the files those entries point to. Picking a part copies its PART_NO and PART_ID onto the
 * selected node and onto related rows of the XREFVIEW table in oDsXrefs. It may also rebuild
 * DOC_NO from CONFIG_PART settings before copying it on. The login's purge and audit choices are
 * loaded from and written back to USER_MSTR through chkPurgeAll and chkAudit, while the purge and
 * audit menu items pass the selected node's FILE_PATH to PurgeAudit, which drives a CAD
 * application through the AppLink types and ends in a shared cleanup block. Queries go to
 * oTools.GetData or CAccessGateway.GetData as arrays of SQL strings, and the code reads each
 * result table by the position of the query that produced it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Text;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using Shared;
using WBizLogics;
using CEnum = WBizLogics.CEnum;

using WMsg;

namespace Document
{
	public partial class frmReferenceHandler : System.Windows.Forms.Form
	{
        /// <summary>
        /// Lets the user pick a part for the first selected reference node and spreads that choice
        /// through XREFVIEW. The search result's first row is the chosen part. With no result, the
        /// node gets its old PART_NO and PART_ID back and nothing else changes. With a result,
        /// DOC_NO may be rebuilt from CONFIG_PART flags, and rows for the same file receive the
        /// part. Model and drawing rows linked by SL_NO and PARENT_SL_NO are updated in both
        /// directions. Errors are shown and logged, and the cursor is reset at ExitTry.
        /// </summary>
        private void rpiPartNo_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Receives the return value of the CONFIG_PART and GENEALOGY query; only 1 lets the
            // document-number step go on.
            int inthasAttributes = -1;
            int iGetConfPartsWidth = 0;
            string sTokenValue = string.Empty;
            // Holds the node's PART_NO from before the search so it can be written back when the
            // search returns nothing.
            string sSelRowFileName = string.Empty;
            DataRow dr = null;
            int iStatus = 0;
            string sTokenData = string.Empty;
            DataSet dsSearchPartNo = null;
            string sChildPartNo = string.Empty;
            // Stays -1 when the node's PART_ID cell is empty; that -1 is what the node gets back
            // if the search then returns nothing.
            int ichildPartID = -1;
            CBom objBom = new CBom();
            int iReleased = 0;
            int iPreliminary = 0;
            DataRow[] drw = null;
            // Stays 0 when GENO_KEY is empty, so the LEVEL_CODE query then asks for GENO_KEY =0.
            int iParentGenoKey = 0;
            // Filled with two tables: the CONFIG_PART flags first, then the LEVEL_CODE row.
            DataSet objDsDocNoEqualPartNo = new DataSet();
            string[] sSQL = null;
            DataRow[] drType = null;

            try
            {
                iReleased = System.Convert.ToInt32(Shared.Enumerators.Part_Status.Released);
                iPreliminary = System.Convert.ToInt32(Shared.Enumerators.Part_Status.Preliminary);
                // Search filter: leaves out PART_ID 1 and keeps only parts whose status is
                // Released or Preliminary, using the integer values of those enum members.
                sTokenValue = " PART_MASTER.PART_ID!= 1 AND (PART_MASTER.PART_STATUS = " + iReleased.ToString() + " OR PART_MASTER.PART_STATUS = " + iPreliminary.ToString() + ")";
                // Only the first selected node is used; every read and write below goes through
                // Selection[0].
                sSelRowFileName = xtlXrefs.Selection[0]["PART_NO"].ToString();
                if (xtlXrefs.Selection[0]["PART_ID"].ToString() != string.Empty)
                    ichildPartID = Convert.ToInt32(xtlXrefs.Selection[0]["PART_ID"].ToString());

                if (xtlXrefs.Selection[0]["GENO_KEY"].ToString() != string.Empty)
                    iParentGenoKey = Convert.ToInt32(xtlXrefs.Selection[0]["GENO_KEY"].ToString());

                // ShowRelatedPart fills dsSearchPartNo through the ref argument. The rest of the
                // method treats row 0 of table 0 as the chosen part, and a null or empty result as
                // no choice.
                oTools.ShowRelatedPart(sTokenValue, 1, ref dsSearchPartNo);

                if (dsSearchPartNo != null && dsSearchPartNo.Tables.Count > 0 && dsSearchPartNo.Tables[0].Rows.Count > 0)
                {
                    // Copy the chosen part onto the node; PART_ID is written here as text.
                    xtlXrefs.Selection[0]["PART_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString();
                    xtlXrefs.Selection[0]["PART_ID"] = dsSearchPartNo.Tables[0].Rows[0]["PART_ID"].ToString();
                }
                else
                {
                    // No choice: write back the saved values. If PART_ID was empty before the
                    // search, it now becomes -1.
                    xtlXrefs.Selection[0]["PART_NO"] = sSelRowFileName;
                    xtlXrefs.Selection[0]["PART_ID"] = System.Convert.ToInt32(ichildPartID);
                }

                // Everything that rebuilds DOC_NO depends on a part having been chosen.
                if (dsSearchPartNo != null && dsSearchPartNo.Tables.Count > 0)
                {
                    if (dsSearchPartNo.Tables[0].Rows.Count > 0)
                    {
                        // sSQL[0] becomes result table 0 and sSQL[1] becomes table 1; the code
                        // below reads them by those positions.
                        sSQL = new string[2];
                        sSQL[0] = "*, SELECT DOC_NO_EQLTO_PART_NO, DOC_NO_EQLTO_PART_NO_PART_TYPE,DOC_NO_EQLTO_PART_NO_GENO_CODE FROM CONFIG_PART";
                        sSQL[1] = "*,SELECT LEVEL_CODE FROM GENEALOGY WHERE GENO_KEY ="+ iParentGenoKey.ToString();
                        inthasAttributes = oTools.GetData(oTools.Native, sSQL, ref objDsDocNoEqualPartNo, ref sTokenData);
                        // On any return other than 1, the jump to ExitTry skips every later step,
                        // including the row updates and MakeNodeVisible, but oTools.Msg and the
                        // cursor reset still run.
                        if (inthasAttributes != 1)
                            goto ExitTry;
                        if (objDsDocNoEqualPartNo != null && objDsDocNoEqualPartNo.Tables.Count > 0 && objDsDocNoEqualPartNo.Tables[0].Rows.Count > 0)
                        {
                            // The flags are class members set from row 0 of CONFIG_PART.
                            // int.TryParse writes 0 when the text is empty or not a number, so a
                            // blank flag counts as off.
                            int.TryParse(objDsDocNoEqualPartNo.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO"].ToString(), out iDocNoEqualPartNo);
                            int.TryParse(objDsDocNoEqualPartNo.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_PART_TYPE"].ToString(), out iDocNoEqualPartNoPartType);
                            int.TryParse(objDsDocNoEqualPartNo.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_GENO_CODE"].ToString(), out iDocNoEqualPartNoGenoCode);
                        }


                        // This block and each block below run only when XREFVIEW exists in
                        // oDsXrefs and holds rows.
                        if (oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                        {
                            // With a configuration name, only rows of the same file and
                            // configuration match. Without one, every row of that file matches,
                            // whatever its configuration.
                            if (xtlXrefs.Selection[0]["CONFIGURATION_NAME"].ToString() != "")
                                drw = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME ='" + xtlXrefs.Selection[0]["FILE_NAME"].ToString() + "' AND CONFIGURATION_NAME ='" + xtlXrefs.Selection[0]["CONFIGURATION_NAME"].ToString() + "'");
                            else
                                drw = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME ='" + xtlXrefs.Selection[0]["FILE_NAME"].ToString() + "'");

                            if (drw.Length > 0)
                            {
                                foreach (DataRow rowxref in drw)
                                {
                                    // The flags are tested in order, and the first one equal to 1
                                    // wins. Example: flags 0, 1, 1 with PART_NO "P100" and
                                    // PART_TYPE_CODE "A" give DOC_NO "P100A", and the geno-code
                                    // branch is never reached. When all three are 0, DOC_NO and
                                    // DOC_DESC stay as they were.
                                    if (iDocNoEqualPartNo == 1)
                                    {                                        
                                        rowxref["DOC_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString();
                                        rowxref["DOC_DESC"] = dsSearchPartNo.Tables[0].Rows[0]["PART_DESC"].ToString();
                                        // The selected node gets the same values on each pass of
                                        // the loop, so it ends with the DOC_NO the matched rows
                                        // received.
                                        xtlXrefs.Selection[0]["DOC_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString();
                                        xtlXrefs.Selection[0]["DOC_DESC"] = dsSearchPartNo.Tables[0].Rows[0]["PART_DESC"].ToString();
                                    }
                                    else if (iDocNoEqualPartNoPartType == 1)
                                    {
                                        //Check for PartType
                                        rowxref["DOC_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString() + dsSearchPartNo.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString();
                                        rowxref["DOC_DESC"] = dsSearchPartNo.Tables[0].Rows[0]["PART_DESC"].ToString();
                                        xtlXrefs.Selection[0]["DOC_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString() + dsSearchPartNo.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString();
                                        xtlXrefs.Selection[0]["DOC_DESC"] = dsSearchPartNo.Tables[0].Rows[0]["PART_DESC"].ToString();

                                    }
                                    else if (iDocNoEqualPartNoGenoCode == 1 && objDsDocNoEqualPartNo.Tables.Count > 1 && objDsDocNoEqualPartNo.Tables[1].Rows.Count > 0)
                                    {
                                        //Check for GenoCode
                                        rowxref["DOC_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString() + objDsDocNoEqualPartNo.Tables[1].Rows[0]["LEVEL_CODE"].ToString();
                                        // Appends LEVEL_CODE from the GENEALOGY row of the node's
                                        // GENO_KEY; for example, "P100" and "L2" give "P100L2".
                                        // This branch needs the second result table to have a row;
                                        // otherwise DOC_NO is left unchanged.
                                        rowxref["DOC_DESC"] = dsSearchPartNo.Tables[0].Rows[0]["PART_DESC"].ToString();
                                        xtlXrefs.Selection[0]["DOC_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString() + objDsDocNoEqualPartNo.Tables[1].Rows[0]["LEVEL_CODE"].ToString();
                                        xtlXrefs.Selection[0]["DOC_DESC"] = dsSearchPartNo.Tables[0].Rows[0]["PART_DESC"].ToString();
                                    }
                                }
                            }
                        }
                    }
                }

                // Second pass: copy the chosen part onto every XREFVIEW row of the same file (and
                // configuration, when one is set), whether or not DOC_NO was rebuilt above.
                if (dsSearchPartNo != null && dsSearchPartNo.Tables.Count > 0)
                {
                    if (dsSearchPartNo.Tables[0].Rows.Count > 0)
                    {
                        if (oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                        {
                            if (xtlXrefs.Selection[0]["CONFIGURATION_NAME"].ToString() != "")
                                drw = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME ='" + xtlXrefs.Selection[0]["FILE_NAME"].ToString() + "' AND CONFIGURATION_NAME ='" + xtlXrefs.Selection[0]["CONFIGURATION_NAME"].ToString() + "'");
                            else
                                drw = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME ='" + xtlXrefs.Selection[0]["FILE_NAME"].ToString() + "'");

                            // Runs only when more than one row matches; with exactly one match,
                            // nothing is written in this pass.
                            if (drw.Length > 1)
                            {
                                foreach (DataRow rowxref in drw)
                                {
                                    rowxref["PART_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString();
                                    rowxref["PART_ID"] = System.Convert.ToInt32(dsSearchPartNo.Tables[0].Rows[0]["PART_ID"].ToString());

                                    // Only rows whose WRENCH_STATUS is 0 take the node's DOC_NO
                                    // and DOC_DESC; others keep their own. An empty or non-numeric
                                    // WRENCH_STATUS makes Convert.ToInt32 throw, which lands in
                                    // the catch below.
                                    if (System.Convert.ToInt32(rowxref["WRENCH_STATUS"].ToString()) == 0)
                                    {
                                        rowxref["DOC_NO"] = xtlXrefs.Selection[0]["DOC_NO"].ToString();
                                        rowxref["DOC_DESC"] = xtlXrefs.Selection[0]["DOC_DESC"].ToString();
                                    }
                                }
                            }

                            // AcceptChanges marks the edited rows Unchanged, so these edits no
                            // longer appear as pending changes of the table.
                            oDsXrefs.Tables["XREFVIEW"].AcceptChanges();
                        }
                    }
                }

                // Model files: .par and .asm are matched case-sensitively, while .SLDPRT and
                // .SLDASM are matched in any case. For these, the drawing rows under the node
                // inherit the part.
                if (xtlXrefs.Selection[0]["FILE_NAME"].ToString().EndsWith(".par") || xtlXrefs.Selection[0]["FILE_NAME"].ToString().EndsWith(".asm") || xtlXrefs.Selection[0]["FILE_NAME"].ToString().ToUpper().EndsWith(".SLDPRT") || xtlXrefs.Selection[0]["FILE_NAME"].ToString().ToUpper().EndsWith(".SLDASM"))
                {
                    if (dsSearchPartNo != null && dsSearchPartNo.Tables.Count > 0)
                    {
                        if (dsSearchPartNo.Tables[0].Rows.Count > 0)
                        {
                            if (oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                            {
                                // Children of the selected node are the rows whose PARENT_SL_NO
                                // equals its SL_NO.
                                drw = oDsXrefs.Tables["XREFVIEW"].Select("PARENT_SL_NO ='" + xtlXrefs.Selection[0]["SL_NO"].ToString() + "'");
                                if (drw.Length > 0)
                                {
                                    foreach (DataRow rowxref in drw)
                                    {
                                        // Only drawing children (.dft in lower case, .SLDDRW in
                                        // any case) are changed; other children are left alone.
                                        if (rowxref["FILE_NAME"].ToString().EndsWith(".dft") || rowxref["FILE_NAME"].ToString().ToUpper().EndsWith(".SLDDRW"))
                                        {
                                            rowxref["PART_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString();
                                            rowxref["PART_ID"] = System.Convert.ToInt32(dsSearchPartNo.Tables[0].Rows[0]["PART_ID"].ToString());

                                            if (System.Convert.ToInt32(rowxref["WRENCH_STATUS"].ToString()) == 0)
                                            {
                                                rowxref["DOC_NO"] = xtlXrefs.Selection[0]["DOC_NO"].ToString();
                                                rowxref["DOC_DESC"] = xtlXrefs.Selection[0]["DOC_DESC"].ToString();
                                            }

                                            // Every row of that drawing file (and configuration,
                                            // when the selected node has one) gets the same part.
                                            // Which filter is used depends on the selected node,
                                            // while the filter values come from the drawing row.
                                            if (xtlXrefs.Selection[0]["CONFIGURATION_NAME"].ToString() != "")
                                                drType = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME ='" + rowxref["FILE_NAME"].ToString() + "' AND CONFIGURATION_NAME ='" + rowxref["CONFIGURATION_NAME"].ToString() + "'");
                                            else
                                                drType = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME ='" + rowxref["FILE_NAME"].ToString() + "'");

                                            if (drType.Length > 0)
                                            {
                                                foreach (DataRow rowxrefView in drType)
                                                {
                                                    rowxrefView["PART_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString();
                                                    rowxrefView["PART_ID"] = System.Convert.ToInt32(dsSearchPartNo.Tables[0].Rows[0]["PART_ID"].ToString());
                                                    // Same WRENCH_STATUS rule as above: only rows with
                                                    // status 0 take the node's document number and
                                                    // description.
                                                    if (System.Convert.ToInt32(rowxrefView["WRENCH_STATUS"].ToString()) == 0)
                                                    {
                                                        rowxrefView["DOC_NO"] = xtlXrefs.Selection[0]["DOC_NO"].ToString();
                                                        rowxrefView["DOC_DESC"] = xtlXrefs.Selection[0]["DOC_DESC"].ToString();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Accepts the edits of this branch, as in the pass above.
                                oDsXrefs.Tables["XREFVIEW"].AcceptChanges();
                            }
                        }
                    }
                }
                else if (xtlXrefs.Selection[0]["FILE_NAME"].ToString().EndsWith(".dft") || xtlXrefs.Selection[0]["FILE_NAME"].ToString().EndsWith(".asm") || xtlXrefs.Selection[0]["FILE_NAME"].ToString().ToUpper().EndsWith(".SLDDRW"))
                {
                    // Drawing side: when the selected file is a drawing, the parent row it hangs
                    // under receives the part if that parent is a model file.
                    if (dsSearchPartNo != null && dsSearchPartNo.Tables.Count > 0)
                    {
                        if (dsSearchPartNo.Tables[0].Rows.Count > 0)
                        {
                            if (oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                            {
                                // The parent is the row whose SL_NO equals the node's
                                // PARENT_SL_NO; a node without a parent yields no match, and
                                // nothing changes.
                                drw = oDsXrefs.Tables["XREFVIEW"].Select("SL_NO ='" + xtlXrefs.Selection[0]["PARENT_SL_NO"].ToString() + "'");
                                if (drw.Length > 0)
                                {
                                    foreach (DataRow rowxref in drw)
                                    {
                                        // Same model-extension test as for the selected file
                                        // above; a parent of any other type is left alone.
                                        if (rowxref["FILE_NAME"].ToString().EndsWith(".par") || rowxref["FILE_NAME"].ToString().EndsWith(".asm") || rowxref["FILE_NAME"].ToString().ToUpper().EndsWith(".SLDPRT") || rowxref["FILE_NAME"].ToString().ToUpper().EndsWith(".SLDASM"))
                                        {
                                            rowxref["PART_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString();
                                            rowxref["PART_ID"] = System.Convert.ToInt32(dsSearchPartNo.Tables[0].Rows[0]["PART_ID"].ToString());

                                            if (System.Convert.ToInt32(rowxref["WRENCH_STATUS"].ToString()) == 0)
                                            {
                                                rowxref["DOC_NO"] = xtlXrefs.Selection[0]["DOC_NO"].ToString();
                                                rowxref["DOC_DESC"] = xtlXrefs.Selection[0]["DOC_DESC"].ToString();
                                            }
                                        }
                                    }
                                }

                                // Accepts the edits of this branch.
                                oDsXrefs.Tables["XREFVIEW"].AcceptChanges();
                            }
                        }
                    }
                }


                // A separate check, not part of the chain above, so a name ending in ".asm" goes
                // through both. Extensions are compared in upper case here, so ".prt" and ".PRT"
                // both match.
                if (xtlXrefs.Selection[0]["FILE_NAME"].ToString().ToUpper().EndsWith(".PRT") || xtlXrefs.Selection[0]["FILE_NAME"].ToString().ToUpper().EndsWith(".ASM"))
                {
                    if (dsSearchPartNo != null && dsSearchPartNo.Tables.Count > 0)
                    {
                        if (dsSearchPartNo.Tables[0].Rows.Count > 0)
                        {
                            if (oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                            {
                                // Example: "bracket.prt" gives "bracket". The filter then matches
                                // rows such as "bracket.drw" and skips "bracket.asm" and
                                // "bracket.prt". Because of the trailing %, it also skips names
                                // that continue after those extensions.
                                string sNameWithoutExt = System.IO.Path.GetFileNameWithoutExtension(xtlXrefs.Selection[0]["FILE_NAME"].ToString());

                                drw = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME LIKE '" + sNameWithoutExt + ".%' AND FILE_NAME NOT LIKE '" + sNameWithoutExt + ".ASM%' AND FILE_NAME NOT LIKE '" + sNameWithoutExt + ".PRT%'");
                                if (drw.Length > 0)
                                {
                                    foreach (DataRow rowxref in drw)
                                    {
                                        // Same-named files get only PART_NO and PART_ID; their
                                        // DOC_NO is not touched, and this branch does not call
                                        // AcceptChanges.
                                        rowxref["PART_NO"] = dsSearchPartNo.Tables[0].Rows[0]["PART_NO"].ToString();
                                        rowxref["PART_ID"] = System.Convert.ToInt32(dsSearchPartNo.Tables[0].Rows[0]["PART_ID"].ToString());
                                    }
                                }
                            }
                        }
                    }
                }

                // Brings the edited node into view in the tree.
                if (xtlXrefs.Selection[0] != null)
                    xtlXrefs.MakeNodeVisible(xtlXrefs.Selection[0]);

                // ToTable builds a new table from the bound view, so dr is a row of that copy,
                // picked by the node's Id.
                dr = ((DataView)xtlXrefs.Selection[0].TreeList.DataSource).ToTable().Rows[xtlXrefs.Selection[0].Id];
            }
            catch (Exception exp)
            {
                // An exception with an empty message is logged but not shown.
                if (exp.Message != "")
                    System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                try
                {
                    // A failure while logging is swallowed, so it cannot replace the original
                    // error.
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }

        // Reached after normal completion, after a caught exception and by the jump when the
        // config query fails; oTools.Msg runs on each of these paths.
        ExitTry:
            oTools.Msg();
            // Resets the cursor on every exit path.
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Loads the partial-search width from CONFIG_PART into iParialSearchWidth. An empty column
        /// leaves the field as it was, and a result of 0 falls back to 3. A query failure throws
        /// with the gateway's error text, and every exception goes to the caller.
        /// </summary>
        private void GetPartialSearchWidth()
        {
            try
            {
                string sErr = null;
                DataSet ods_partial_search = new DataSet();
                CEnum.ReturnCodes rc = CEnum.ReturnCodes.Failure;
                string[] sSQL = new string[1];

                sSQL[0] = "*,SELECT * FROM CONFIG_PART";
                // Uses CAccessGateway and its ReturnCodes, not the oTools integer result used
                // elsewhere in this file; only Failure counts as an error here.
                rc = CAccessGateway.GetData(sSQL, ref ods_partial_search, ref sErr);
                if (rc == CEnum.ReturnCodes.Failure)
                {
                    throw new Exception(sErr);
                }
                if (ods_partial_search != null && ods_partial_search.Tables.Count > 0 && ods_partial_search.Tables[0].Rows.Count > 0)
                {
                    // A NULL column gives an empty string through ToString, so it is skipped
                    // rather than converted; non-numeric text makes Convert.ToInt32 throw.
                    if (ods_partial_search.Tables[0].Rows[0]["PART_PARTIAL_SEARCH_WIDTH"].ToString() != string.Empty)
                    {
                        iParialSearchWidth = Convert.ToInt32(ods_partial_search.Tables[0].Rows[0]["PART_PARTIAL_SEARCH_WIDTH"].ToString());
                    }
                }

                // Example: the column is NULL and the field was never set, so it is still 0 and
                // becomes 3. A stored value of 0 also ends as 3.
                if (iParialSearchWidth == 0)
                {
                    iParialSearchWidth = 3;
                }
            }
            catch (System.Exception)
            {
                // Rethrows with the original stack trace; the caller must handle failures.
                throw;
            }
        }
        private void rpiPartNo_Leave(object sender, System.EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Sets chkPurgeAll and chkAudit from the current login's USER_MSTR row. A value of exactly
        /// "1" checks a box, while 0, NULL or any other text clears it. If the query does not
        /// return 1 or finds no row, both boxes keep their current state. Errors are only logged,
        /// never shown.
        /// </summary>
        private void SetPurgeCheckBox()
        {
            string[] sSQL = new string[1];
            int iDataRetVal = -1;
            DataSet odsPurge = null;
            string sTokenData = string.Empty;

            try
            {
                // Doubling single quotes keeps a name such as ab'cd inside the literal as ab''cd.
                // A null LoginName becomes an empty string, and the N prefix makes the value a
                // Unicode literal.
                sSQL[0] = "*,SELECT PURGE_XREF,AUDIT_XREF FROM USER_MSTR WHERE LOGIN_NAME =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                iDataRetVal = oTools.GetData(oTools.Native, sSQL, ref odsPurge, ref sTokenData);

                if (iDataRetVal == 1)
                {
                    if (odsPurge != null && odsPurge.Tables.Count > 0 && odsPurge.Tables[0].Rows.Count > 0)
                    {
                        // Columns are read by position, so index 0 is PURGE_XREF and index 1 is
                        // AUDIT_XREF only while the SELECT keeps that order.
                        if (odsPurge.Tables[0].Rows[0][0].ToString() == "1")
                        {
                            chkPurgeAll.Checked = true;
                        }
                        else
                        {
                            chkPurgeAll.Checked = false;
                        }
                        if (odsPurge.Tables[0].Rows[0][1].ToString() == "1")
                        {
                            chkAudit.Checked = true;
                        }
                        else
                        {
                            chkAudit.Checked = false;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    // Failures are logged without a message box, so the boxes simply stay as they
                    // were.
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document");
                }
                catch
                {}
            }
            finally
            {
                odsPurge = null;
            }
        }

        /// <summary>
        /// Writes the state of chkPurgeAll and chkAudit back to the current login's USER_MSTR row,
        /// as 1 for checked and 0 for cleared. The four branches cover every combination, so
        /// sSQLArr[0] is always set before the statement runs. Any failure is logged and not shown.
        /// </summary>
        private void UpdatePurgevalueInUserMstr()
        {
            string[] sSQLArr = new string[1];
            string[] sOutColumnsArr = new string[1];
            int iRetVal = -1;
            string sTokenData = string.Empty;
            try
            {
                // Example: purge checked and audit cleared produce PURGE_XREF =1,AUDIT_XREF =0.
                if (chkPurgeAll.Checked)
                {
                    if (chkAudit.Checked)
                    {
                        sSQLArr[0] = "UPDATE USER_MSTR SET PURGE_XREF =1,AUDIT_XREF =1 WHERE LOGIN_NAME =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                    }
                    else if (!chkAudit.Checked)
                    {
                        sSQLArr[0] = "UPDATE USER_MSTR SET PURGE_XREF =1,AUDIT_XREF =0 WHERE LOGIN_NAME =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                    }
                }
                else if (!chkPurgeAll.Checked)
                {
                    if (chkAudit.Checked)
                    {
                        sSQLArr[0] = "UPDATE USER_MSTR SET PURGE_XREF =0,AUDIT_XREF =1 WHERE LOGIN_NAME =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                    }
                    else if (!chkAudit.Checked)
                    {
                        sSQLArr[0] = "UPDATE USER_MSTR SET PURGE_XREF =0,AUDIT_XREF =0 WHERE LOGIN_NAME =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                    }
                }

                // A return of 1 is success; any other value raises an exception carrying
                // sTokenData, which the catch logs.
                iRetVal = oTools.ExecuteSQL(oTools.Native, sSQLArr, ref sOutColumnsArr, ref sTokenData);
                if (iRetVal != 1)
                {
                    throw new Exception(sTokenData);
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document");
                }
                catch
                {}
            }
        }

        /// <summary>
        /// Looks up the associated application for a file extension and returns the integer
        /// ASSOCIATED_APPLICATION of the first matching row. The query runs as one batch. When
        /// iOrderID names an existing order, link types come from that order's configuration;
        /// otherwise they come from DOC_LINK_TYPES alone. Returns -1 when the query does not return
        /// 1 or finds no row, and 0 when the column text is not a number.
        /// </summary>
        private int GetApplicationType(string sFileType)
        {
            string sErr = string.Empty;
            DataSet oDs = null;
            int iApplicationType = -1;
            string[] sSQL = new string[1];

            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("*,IF EXISTS(SELECT * FROM ORDER_MASTER WHERE ORDER_ID =  N'" + iOrderID.ToString() + "') ");//if exits order id we need to fetch from order link types
                sb.Append(" BEGIN ");
                sb.Append(" SELECT ");
                sb.Append(" DLT.LINK_TYPE_ID,  ");
                sb.Append(" DLT.EXTENSION,  ");
                sb.Append(" DLT.ASSOCIATED_APPLICATION,  ");
                sb.Append(" DLT.FILE_TYPE,  ");
                sb.Append(" DLT.FETCH_MODE,  ");
                sb.Append(" DLT.CONSIDER_DEPENDENT,  ");
                sb.Append(" ODLT.ALLOW_LINKING, ");
                sb.Append(" ODLT.IS_XREF_MANDATORY, ");
                sb.Append(" ODLT.PROCESS_XREF_AUTOMATICALLY ");
                sb.Append(" FROM  ");
                sb.Append(" DOC_LINK_TYPES DLT ");
                sb.Append(" INNER JOIN ORDER_DOC_LINK_TYPES ODLT ON DLT.LINK_TYPE_ID = ODLT.LINK_TYPE_ID ");
                sb.Append(" WHERE  ");
                sb.Append(" ODLT.ORDER_ID =  N'" + iOrderID.ToString() + "' ");
                // The extension goes through oTools.CompileSQL in both halves of the batch, so
                // both compare the same text.
                sb.Append(" AND DLT.EXTENSION =  N'" + oTools.CompileSQL(sFileType) + "'");
                sb.Append(" END ");
                sb.Append(" ELSE ");
                sb.Append(" BEGIN ");
                sb.Append(" SELECT * ");
                sb.Append(" FROM DOC_LINK_TYPES  ");
                sb.Append(" WHERE EXTENSION =  N'" + oTools.CompileSQL(sFileType) + "'");
                sb.Append(" END    ");

                sSQL[0] = sb.ToString();

                if (oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr) == 1)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // int.TryParse sets iApplicationType to 0 when it fails, replacing the -1
                        // default.
                        int.TryParse(oDs.Tables[0].Rows[0]["ASSOCIATED_APPLICATION"].ToString(), out iApplicationType);
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows to the caller unchanged.
                throw;
            }

            return iApplicationType;
        }

        /// <summary>
        /// Routine to Purge and Audit a given drawing.
        /// 0 : Only Purge
        /// 1 : Only Audit
        /// 2 : Purge and Audit
        /// </summary>
        /// <param name="sPath">Complete path of the drawing</param>
        private int PurgeAudit(int iOperation, string sPath)
        {
            // Returns 1 when the requested operation finishes and -1 otherwise, including for an
            // empty path.
            int functionReturnValue = -1;
            string sFileExt = string.Empty;
            string sFileName = string.Empty;
            string sErrMsg = string.Empty;
            string[] sSQL = new string[2];
            int iDataRetVal = -1;
            string sTokenData = string.Empty;
            bool bDocOpen = false;
            bool bAppConnected = false;

            // Both link objects are created before the branch because the cleanup at ExitTry calls
            // into both on every path.
            AppLink.WrenchAutoCADLink oNative = new AppLink.WrenchAutoCADLink();
            var oCADInterface = new AppLink.InventorAppLinkInterface();
            string sMsg = string.Empty;

            // Files with .IDW and .IAM extensions are opened from this folder under the roaming
            // application data directory, not from sPath's own folder.
            string sInventorFilesPath = @System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\AttributesLinkInsights";


            try
            {
                // An empty path skips all work; the method still runs the cleanup and returns -1.
                if (sPath != string.Empty)
                {
                    // GetExtension keeps the dot, and ToUpper makes the comparisons below ignore
                    // case, so ".iam" and ".IAM" both take the first branch.
                    sFileExt = Path.GetExtension(sPath);
                    sFileName = Path.GetFileName(sPath);

                    if(sFileExt.ToUpper() == ".IDW" || sFileExt.ToUpper() == ".IAM")
                    {
                        // The mode text on oTools equal to "Background" selects background mode;
                        // any other value, including null, selects interactive mode.
                        var invInteractionMode = (oTools.InventorMode == "Background" ? AppLink.InventorInteractionMode.Background : AppLink.InventorInteractionMode.Interactive);
                        oCADInterface.StartCADApplication(invInteractionMode, false, ref sErrMsg);

                        // fileType is set before OpenFile is called.
                        if (sFileExt.ToUpper() == ".IDW")
                            oCADInterface.fileType = AppLink.FileExtension.IDW;
                        else if (sFileExt.ToUpper() == ".IAM")
                            oCADInterface.fileType = AppLink.FileExtension.IAM;

                        if (!(Directory.Exists(sInventorFilesPath)))
                            Directory.CreateDirectory(sInventorFilesPath);

                        // Only the file name of sPath is kept. For example, "C:\work\frame.iam"
                        // becomes the AttributesLinkInsights folder plus "\frame.iam", so the file
                        // must already be in that folder.
                        sPath = sInventorFilesPath + @"\" + sFileName;
                        oCADInterface.OpenFile(sPath);

                        // iOperation 0 purges, 1 audits, and 2 does both in that order; each step
                        // is followed by SaveCurrentDocumentAsReadOnly on the same path. Any other
                        // value runs neither step but still returns 1 here.
                        if (iOperation == 0 || iOperation == 2)
                        {
                            oCADInterface.PurgeAll();
                            oCADInterface.SaveCurrentDocumentAsReadOnly(sPath);
                        }
                        if (iOperation == 1 || iOperation == 2)
                        {
                            oCADInterface.Audit();
                            oCADInterface.SaveCurrentDocumentAsReadOnly(sPath);
                        }

                        // In this branch, success means none of the calls above threw an
                        // exception.
                        functionReturnValue = 1;
                    }
                    else
                    {
                        // Every other extension goes through oNative in background mode. A failed
                        // start shows a message and jumps to ExitTry with bDocOpen still false.
                        if (oNative.StartAutoCAD(AppLink.WrenchAutoCADLink.ShowMode.Background, ref sErrMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.Success)
                        {
                            sMsg = WMsg.MsgManager.GetMessage("M_4191");

                            try
                            {
                                oTools.ErrorLog(sErrMsg, "Failed initialize the native application. This operation requires the drawing to be opened in the native application.", "GetAutoCadFiles", "", "Document");
                            }
                            catch
                            { }

                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            goto ExitTry;
                        }

                        // A failed open jumps to ExitTry before bDocOpen is set, so the cleanup
                        // does not try to close a document.
                        if (oNative.OpenFile(sPath, ref sErrMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.Success)
                        {
                            sMsg = WMsg.MsgManager.GetMessage("M_7296");
                            try
                            {
                                oTools.ErrorLog(sErrMsg, "Unable to read the external references of the drawing. This may be due to error while opening the file in native application.", "GetAutocadFiles", "", "Document");
                            }
                            catch
                            {
                           }
                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            goto ExitTry;
                        }

                        // From here on, the cleanup closes the document with SaveMode.Yes.
                        bDocOpen = true;

                        // Each step is saved right after it runs, so when the audit later fails,
                        // the purge before it has already been saved.
                        if (iOperation == 0 || iOperation == 2)
                        {

                            //Purge the CAD Document
                            if (oNative.PurgeAll(ref sMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.Success)
                            {
                                try
                                {
                                    oTools.ErrorLog(sMsg, "Unable to Purge drawing.", "GetAutocadFiles", "", "Document");
                                }
                                catch
                                {
                                }
                                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                goto ExitTry;
                            }

                            // A failed save stops the method before the audit step, and the result
                            // stays -1.
                            if (oNative.SaveDocument(string.Empty, ref sMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.Success)
                            {
                                try
                                {
                                    oTools.ErrorLog(sMsg, "While Saving after purging.", "GetAutocadFiles", "", "Document");
                                }
                                catch
                                {
                                }
                                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                goto ExitTry;
                            }
                        }

                        // For iOperation 2, the audit runs only after the purge and its save have
                        // both succeeded.
                        if (iOperation == 1 || iOperation == 2)
                        {
                            //Audits the CAD Document
                            if (oNative.Audit(true, ref sMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.Success)
                            {
                                try
                                {
                                    oTools.ErrorLog(sMsg, "Unable to Audit drawing.", "GetAutocadFiles", "", "Document");
                                }
                                catch
                                {
                                }
                                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                goto ExitTry;
                            }

                            if (oNative.SaveDocument(string.Empty, ref sMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.Success)
                            {
                                try
                                {
                                    oTools.ErrorLog(sMsg, "While saving after auditing.", "GetAutocadFiles", "", "Document");
                                }
                                catch
                                {
                                }
                                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                goto ExitTry;
                            }
                        }

                        // Reached only when every requested step and its save succeeded.
                        functionReturnValue = 1;
                    }
                }

            }
            catch (Exception exp)
            {
                // An exception with an empty message skips the message box but is still logged.
                if (exp.Message != "")
                    System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }

        // Every path ends here: after success, after a failure jump and after a caught exception.
        // Return codes from closing and quitting are not reported.
        ExitTry:
            if (bDocOpen)
            {

                if (oNative.CloseDocument(AppLink.WrenchAutoCADLink.SaveMode.Yes, ref sErrMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.Success)
                {

                }
            }
            if (!bAppConnected)
            {
                if (oNative.QuitApplication(ref sErrMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.Success)
                {

                }
            }
            // Inventor, when the Inventor branch started it, is closed with its document.
            oCADInterface.CloseDocument();
            oCADInterface.QuitCADApplication();

            Cursor.Current = Cursors.Default;
            // Still -1 unless one of the branches set it to 1.
            return functionReturnValue;
        }

        /// <summary>
        /// Purges the file of the first selected node by calling PurgeAudit with operation 0. An
        /// empty tree or no selection raises an exception, whose message the catch shows and logs.
        /// The completion message appears only when PurgeAudit returns 1; on failure, PurgeAudit
        /// shows its own message.
        /// </summary>
        private void mnuPurge_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (xtlXrefs.Nodes.Count == 0)
                    throw new Exception("No file is selected to create a document in WRENCH");

                if (xtlXrefs.Selection.Count == 0)
                    throw new Exception("Please select a file to create a document in WRENCH");

                // An empty FILE_PATH makes PurgeAudit return -1 without a message, so the user
                // then sees nothing.
                string sxrefPath = xtlXrefs.Selection[0]["FILE_PATH"].ToString();

                if (PurgeAudit(0, sxrefPath) == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3096"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same flow as mnuPurge_Click, but with operation 1, which audits without purging, and a
        /// different completion message.
        /// </summary>
        private void mnuAudit_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (xtlXrefs.Nodes.Count == 0)
                    throw new Exception("No file is selected to create a document in WRENCH");

                if (xtlXrefs.Selection.Count == 0)
                    throw new Exception("Please select a file to create a document in WRENCH");

                string sxrefpath = xtlXrefs.Selection[0]["FILE_PATH"].ToString();

                if (PurgeAudit(1, sxrefpath) == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_407"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        private void mnuCheckInXref_Click(object sender, System.EventArgs e)
        {
            // Calls CheckInXref directly; this handler adds no error handling of its own.
            CheckInXref();
        }

        /// <summary>
        /// Fills the COUT_BY column of every row in oDt from FILE_INDEX, joined through DOC_INFO on
        /// FILE_ID and matched by each row's IDOC_ID. Rows are changed in place, and no exception
        /// leaves the method; failures are reported only through sErr, which the caller must check.
        /// </summary>
        private void UpdateCOUTBy(ref DataTable oDt, ref string sErr)
        {
            string[] sSQL;
            DataSet ods = new DataSet();

            try
            {
                if (oDt != null && oDt.Rows.Count > 0)
                {
                    // One query per row, so result table idx belongs to row idx. Example: three
                    // rows give three queries and three tables.
                    sSQL = new string[oDt.Rows.Count];

                    for (int idx = 0; idx < oDt.Rows.Count; idx++)
                    {
                        // Convert.ToInt32 throws if IDOC_ID is empty or not a number; the catch
                        // turns that into sErr before any query runs.
                        sSQL[idx] = "*,SELECT FILE_INDEX.COUT_BY FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID WHERE IDOC_ID = " + Convert.ToInt32(oDt.Rows[idx]["IDOC_ID"].ToString());
                    }

                    // Only a negative return counts as failure here, unlike the checks against 1
                    // elsewhere in this file.
                    if (oTools.GetData(oTools.Native, sSQL, ref ods, ref sErr) < 0)
                        throw new Exception();

                    for (int idx = 0; idx < oDt.Rows.Count; idx++)
                    {
                        // A row with no matching document gets an empty COUT_BY. With a match, the
                        // first result row's value is copied as it is.
                        if (ods.Tables[idx].Rows.Count > 0)
                            oDt.Rows[idx]["COUT_BY"] = ods.Tables[idx].Rows[0]["COUT_BY"];
                        else
                            oDt.Rows[idx]["COUT_BY"] = "";
                    }
                }
            }
            catch (Exception exp)
            {
                // Rows updated before the failure keep their new values.
                sErr = exp.Message;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Runs AddWrenchDocument; any exception is shown with its message and logged, and a
        /// failure while logging is ignored.
        /// </summary>
        private void navBarAddFromWrench_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                AddWrenchDocument();
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same pattern for SelectFileFromLocal: the exception message is shown, the error is
        /// logged, and a failure while logging is ignored.
        /// </summary>
        private void navBarAddFromDisk_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                SelectFileFromLocal();
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
	}
}
