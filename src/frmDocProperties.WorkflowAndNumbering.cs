/*
 * Supports a form that edits properties for several documents at once: it picks a workflow team,
 * generates document numbers, edits advanced properties and approval statuses, and sets the
 * document origin fields. Most dialog paths follow one pattern. They copy oDsInput or
 * oDsInputTemp, check that the rows agree on genealogy type, project or genealogy, open a modal
 * dialog on the copy, and write the copy back only if some row is flagged VALUE_CHANGED=1.
 * Database reads go through oTools.GetData, which takes a one-element SQL array and reports
 * success as 1. State is shared through form fields such as oDsInput, oDsInputTemp, oDsUpdateFlag
 * and eMode, and through the Tag values of the genealogy, order and origin text boxes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WBizLogics;
using Shared;
using WMsg;

namespace Document
{
    public partial class frmDocProperties : System.Windows.Forms.Form
    {
       /// <summary>
       /// Reads DOC_ORIGIN_CODE for one genealogy key and hands it back through iOriginType. When
       /// the key is not positive, the query does not return 1, or no row comes back, the caller's
       /// value is left unchanged. When a row exists but its code is empty or not numeric,
       /// int.TryParse still writes its out argument, so iOriginType becomes 0.
       /// </summary>
       private void CheckGenealogyOrigin(int iGenoKey,ref int iOriginType)
        {
            string [] sSql = new string [1];
            DataSet dsTmp = new DataSet();
            string sErr = string.Empty;
            int iRet = -1;
            try
            {
                // Keys of zero or below skip the query entirely.
                if (iGenoKey > 0)
                {
                    sSql[0] = "*, SELECT DOC_ORIGIN_CODE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey.ToString();

                    // Any return other than 1 is treated as no data, and no error reaches the
                    // caller.
                    iRet = oTools.GetData(oTools.Native, sSql, ref dsTmp, ref sErr);
                    if (iRet == 1)
                    {
                        if(dsTmp!=null && dsTmp.Tables.Count>0 && dsTmp.Tables[0].Rows.Count>0)
                        {
                            // Only the first returned row is read. A DBNull code turns into an
                            // empty string here, which parses to 0.
                            int.TryParse(dsTmp.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString(),out iOriginType);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // The inner try stops a failure in logging from escaping. The exception is
                // swallowed, so the caller sees only an unchanged or zeroed iOriginType.
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, " Document"); }
                catch { }
            }

        }
        /// <summary>
        /// Opens the workflow options dialog for the documents in roDs and reports the outcome as a
        /// return code. A start/flush permission check on the Documents table can end the call
        /// early with that check's code. Otherwise the result is 1 if roDs still holds Documents
        /// rows after the dialog. It is 0, with a message key placed in rsErr, if there are none.
        /// It stays at its earlier value on an exception, with the exception message placed in
        /// rsErr.
        /// </summary>
        private int Get_WFTeam(ref DataSet roDs, string sWorkName, int iWorkflowId, ref string rsErr)
        {
            // -1 is the result for an exception thrown before any step sets iRet.
            int iRet = -1;
            int iCorr = 0;
            bool bAskForOption=true;
            string strMessage = string.Empty;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                if (roDs != null)
                {
                    if (roDs.Tables.Contains("Documents"))
                    {
                        if (roDs.Tables["Documents"].Rows.Count > 0)
                        {
                            // The permission check may change bAskForOption and strMessage through
                            // their ref arguments, and those values decide the branches below.
                            iRet = oDocTools.AssignStartFlushPermission(roDs, ref bAskForOption, ref strMessage);
                            // On a failed check there are three cases. With a message and
                            // bAskForOption true, a warning is shown and the code is returned.
                            // With bAskForOption false, the code is returned silently. With
                            // bAskForOption true and an empty message, execution falls through and
                            // the dialog still opens.
                            if (iRet != 1)
                            {
                                if ((strMessage.Length > 0) && bAskForOption)
                                {
                                    System.Windows.Forms.MessageBox.Show(strMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return iRet;
                                }
                                else if (!bAskForOption)
                                {
                                    return iRet;
                                }
                            }
                            // A single row with GENO_TYPE 1 is enough to set iCorr to 1. Rows with
                            // an empty GENO_TYPE are skipped rather than converted.
                            foreach (DataRow dr in roDs.Tables["Documents"].Rows)
                            {
                                if (dr["GENO_TYPE"].ToString() != string.Empty)
                                {
                                    if (Convert.ToInt32(dr["GENO_TYPE"].ToString()) == 1)
                                        iCorr = 1;
                                }
                            }
                        }
                    }
                }
                ///
                /// ASK FOR WORKFLOW
                ///
                frmWorkflowOptions oWorkflow = new frmWorkflowOptions(ref oTools, ref roDs);
                oWorkflow.iTaskReleted = 0;
                // Explicit arguments win only when both are given: a non-empty name and a non-zero
                // id.
                if (sWorkName != string.Empty && iWorkflowId != 0)
                {
                    oWorkflow.iWorkflowId = iWorkflowId;
                    oWorkflow.sWorkflowName = sWorkName;
                }
                else
                {
                    // The fallback reads the first table, not the table named Documents. TryParse
                    // overwrites the iWorkflowId parameter, and sets it to 0 when WF_TEAM_ID is
                    // not numeric.
                    if (roDs != null && roDs.Tables.Count > 0 && roDs.Tables[0].Rows.Count > 0)
                    {
                        if (int.TryParse(roDs.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWorkflowId))
                        {
                            // Pre-fills only when every row shares the first row's team. For
                            // example, with three rows of WF_TEAM_ID 5 the filter returns 3, which
                            // equals 3, so the team is pre-filled. If one row holds 6, the filter
                            // returns 2, and nothing is pre-filled.
                            if (roDs.Tables[0].Select("WF_TEAM_ID=" + iWorkflowId.ToString()).Length == roDs.Tables[0].Rows.Count)
                            {
                                sWorkName = roDs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                                // A shared team id of 0 or below is not passed on, so the dialog
                                // opens without a preset team.
                                if (iWorkflowId > 0)
                                {
                                    oWorkflow.iWorkflowId = iWorkflowId;
                                    oWorkflow.sWorkflowName = sWorkName;
                                }
                            }
                        }
                    }
                }

                // Only in Add mode is the genealogy key from txtGenealogy.Tag passed on. TryParse
                // writes 0 into the dialog field when the tag is not numeric.
                if (eMode == CEnum.MultipleDocumentOperationMode.Add)
                {
                    if (txtGenealogy.Tag != null && txtGenealogy.Tag.ToString().Length > 0)
                    {
                        int.TryParse(txtGenealogy.Tag.ToString(), out oWorkflow.iGenoKeyforBulkAdd);
                    }
                }

                oWorkflow.CalledForCorrespondence = iCorr;

                oWorkflow.bFromRelTransDocAdd = bFromRelTransDocAdd;
                // The dialog works on roDs by reference. The outcome is judged from the rows left
                // in roDs afterwards, not from a dialog result.
                oWorkflow.ShowDialog();
                oWorkflow.Close();
                oWorkflow = null;

                // A non-null dataset counts as success here, before the row check below gets a
                // chance to downgrade it to 0.
                if (roDs != null)
                {
                    iRet = 1;
                }

                // An emptied Documents table, or a dataset with no tables, turns the result into 0
                // and fills rsErr from the message manager.
                if (roDs == null || roDs.Tables.Count < 1 || roDs.Tables["Documents"].Rows.Count < 1)
                {
                    iRet = 0;
                    rsErr = MsgManager.GetMessage("M_6366");
                }
                return iRet;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                // The caller receives the exception text in rsErr together with whatever iRet held
                // when the failure occurred.
                rsErr = ex.Message;
                return iRet;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Looks up the workflow team and two start options for a genealogy key, joining
        /// DP_LEVEL_DOC to WF_TEAM_MST on the workflow team id. Because the join is a LEFT JOIN, a
        /// genealogy without a team still yields a row, with empty team columns. The result is 1
        /// when a row is found. It is -1 when no row comes back, or when GetData reports less than
        /// 1, which is thrown as an exception and then logged.
        /// </summary>
        private int Get_WF_Name(int iDoc_Gen, ref string srWF_Name,ref int iWF_id,ref int iAddAsReleased,ref int iStartWF)
        {
            int iRes = -1;
            DataSet dtSet = new DataSet();
            try
            {
                string sErr=string.Empty;
                string [] sSql = new string[1];
                sSql[0] ="*, SELECT WF_TEAM_NAME,WM.WF_TEAM_ID,ADD_AS_RELEASED,START_WORKFLOW FROM DP_LEVEL_DOC DP LEFT JOIN "
                    + "  WF_TEAM_MST WM ON WM.WF_TEAM_ID=DP.WORK_FLOW_TEAM_ID  WHERE GENO_KEY =" +  iDoc_Gen.ToString();
                // A GetData result below 1 is turned into an exception so that one catch block
                // handles both database and conversion errors.
                if (oTools.GetData(oTools.Native, sSql, ref dtSet, ref sErr) < 1) throw new Exception(sErr);
                if (dtSet != null)
                {
                    if (dtSet.Tables.Count > 0)
                    {
                        if (dtSet.Tables[0].Rows.Count > 0)
                        {
                            // The name is always assigned from the first row, so a genealogy with
                            // no team yields an empty string.
                            srWF_Name = dtSet.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                            // The numeric outputs are overwritten only when their column is
                            // non-empty. Otherwise the caller's value is kept, for example when
                            // the genealogy has no team.
                            if (dtSet.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != string.Empty)
                            {
                                iWF_id =Convert.ToInt32( dtSet.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());
                            }
                            if (dtSet.Tables[0].Rows[0]["ADD_AS_RELEASED"].ToString() != string.Empty)
                            {
                                iAddAsReleased = Convert.ToInt32(dtSet.Tables[0].Rows[0]["ADD_AS_RELEASED"].ToString());
                            }
                            // START_WORKFLOW is tested for DBNull as well as for length before
                            // conversion.
                            if (dtSet.Tables[0].Rows[0]["START_WORKFLOW"] != DBNull.Value && dtSet.Tables[0].Rows[0]["START_WORKFLOW"].ToString().Length > 0)
                            {
                                iStartWF = Convert.ToInt32(dtSet.Tables[0].Rows[0]["START_WORKFLOW"].ToString());
                            }
                            iRes = 1;
                        }
                    }
                }
                return iRes;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                return iRes;
            }
            finally
            {
                // Clearing the local reference in finally does not affect the value already chosen
                // for return.
                dtSet = null;
            }     
        }
        /// <summary>
        /// Runs document number generation for the rows of oDsInput. It first checks, on a copy,
        /// that there are rows, that they share one genealogy type, and that a genealogy is chosen.
        /// It then stamps the current form fields onto each row and opens
        /// frmDocumentNumberGeneration on the copy. Afterwards it appends the dialog's update-flag
        /// tables to oDsUpdateFlag with fresh IDs and merges rows marked VALUE_CHANGED back into
        /// oDsInput.
        /// </summary>
        private void NumberGeneration()
        {
            DataSet oDsInputTmp = new DataSet();
            int ires = -1;
            string sErr = string.Empty;
            int iGenoType = -1;
            DataRow[] drSelectGeno = null;
            try
            {
                // Working on a copy leaves oDsInput untouched until the merge at the end, so a
                // validation stop or a failure keeps the original rows.
                oDsInputTmp = oDsInput.Copy();
                // With no rows there is nothing to number, so a message is shown and the method
                // returns.
                if (!(oDsInputTmp.Tables[0].Rows.Count > 0))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2163"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (oDsInputTmp.Tables[0].Rows[0]["GENO_TYPE"].ToString() != string.Empty)
                {
                    iGenoType = Convert.ToInt32(oDsInputTmp.Tables[0].Rows[0]["GENO_TYPE"].ToString());
                    // A first-row type of -1 skips the check. Otherwise any row whose type differs
                    // stops the run. For example, a first row of type 2 and another row of type 1
                    // make the filter return one row, so a message is shown.
                    if (!(iGenoType == -1))
                    {
                        drSelectGeno = oDsInputTmp.Tables[0].Select("GENO_TYPE <>" + iGenoType.ToString());
                        if (drSelectGeno.Length != 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_4546"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                }
                // A genealogy needs both visible text and a Tag, and the Tag carries the genealogy
                // id written into DOCUMENT_GENEALOGYID.
                if (!(txtGenealogy.Text != null && txtGenealogy.Text != "" && txtGenealogy.Tag != null))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_9547"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                foreach (DataRow row in oDsInputTmp.Tables[0].Rows)
                {
                    // Order values are copied only when txtOrder has non-blank text, and
                    // PROJECT_ID additionally needs a non-empty Tag. Each write checks that the
                    // column exists, so a table without the column is skipped instead of throwing.
                    if (txtOrder.Text.Trim().Length != 0)
                    {
                        if (oDsInputTmp.Tables[0].Columns.Contains("PROJECT_NO")) row["PROJECT_NO"] = txtOrder.Text;
                        if (oDsInputTmp.Tables[0].Columns.Contains("PROJECT_ID") && txtOrder.Tag != null && txtOrder.Tag.ToString().Length > 0) row["PROJECT_ID"] = txtOrder.Tag;
                        if (oDsInputTmp.Tables[0].Columns.Contains("PROJECT_DESC")) row["PROJECT_DESC"] = sProDesc;
                    }
                    // Empty text boxes leave the row's existing values in place rather than
                    // blanking them.
                    if (oDsInputTmp.Tables[0].Columns.Contains("DOCUMENT_GENEALOGY") && txtGenealogy.Text != null && txtGenealogy.Text != "") row["DOCUMENT_GENEALOGY"] = txtGenealogy.Text;
                    if (oDsInputTmp.Tables[0].Columns.Contains("DOCUMENT_GENEALOGYID") && txtGenealogy.Text != null && txtGenealogy.Text != "") row["DOCUMENT_GENEALOGYID"] = txtGenealogy.Tag;
                    if (oDsInputTmp.Tables[0].Columns.Contains("SHEET_NO") && txtSheetNo.Text != null && txtSheetNo.Text != "") row["SHEET_NO"] = txtSheetNo.Text;
                    if (oDsInputTmp.Tables[0].Columns.Contains("SYSTEM_CODE") && txtSystemCode.Text != null && txtSystemCode.Text != "") row["SYSTEM_CODE"] = txtSystemCode.Text;
                    if (oDsInputTmp.Tables[0].Columns.Contains("ORDER_SYSTEM_DESCRIPTION") && txtSystemDesc.Text != null && txtSystemDesc.Text != "") row["ORDER_SYSTEM_DESCRIPTION"] = txtSystemDesc.Text;
                }
                frmDocumentNumberGeneration odocumentnumbergeneration = new frmDocumentNumberGeneration(ref oTools, ref oDsInputTmp);
                odocumentnumbergeneration.StartPosition = FormStartPosition.CenterScreen;
                odocumentnumbergeneration.bFromDocProps = true;
                // Earlier system update flags are handed to the dialog only when they contain
                // rows.
                if (oDsUpdateFlagTemp != null && oDsUpdateFlagTemp.Tables.Count > 0 && oDsUpdateFlagTemp.Tables[0].Rows.Count > 0)
                {
                    odocumentnumbergeneration.DsSysUpdateFlag = oDsUpdateFlagTemp;
                }
                odocumentnumbergeneration.ShowDialog();
                DataSet oDsUpdateFlag1 = new DataSet();
                // The dialog's outputs are read after ShowDialog returns, and the form is closed
                // only once they have been taken.
                oDsUpdateFlag1 = odocumentnumbergeneration.DsUpdateFlag;
                oDsRevMapping = odocumentnumbergeneration.DsRevMapping;
                #region SAVE THE DETAILS OF ADVANCED DIALOG AT THE TIME OF NUMBER GENERATION
                try
                {
                    // On the first run the whole result is adopted as is. Later runs append to the
                    // existing tables below.
                    if (oDsUpdateFlag == null || oDsUpdateFlag.Tables.Count == 0)
                    {
                        oDsUpdateFlag = oDsUpdateFlag1.Copy();
                    }
                    else
                    {
                        // Holds the first ID used when appending to table 0, so the rows appended
                        // to table 2 reuse the same IDs and stay paired with them.
                        Int32? iNextID = null;
                        if (oDsUpdateFlag1 != null && oDsUpdateFlag1.Tables.Count > 0 && oDsUpdateFlag1.Tables[0].Rows.Count > 0)
                        {
                            if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 0 && oDsUpdateFlag.Tables[0].Rows.Count > 0)
                            {
                                // Numbering continues from the last row. For example, with 4
                                // existing rows whose last ID is 7, iSLNO becomes 3, row 3 gives
                                // ID 7, then iSLNO becomes 5 and iID 8. New rows therefore get ID
                                // 8 and SLNO 5, 6, and so on.
                                Int32 iSLNO = oDsUpdateFlag.Tables[0].Rows.Count;
                                iSLNO -= 1;
                                Int32 iID = Convert.ToInt32(oDsUpdateFlag.Tables[0].Rows[iSLNO]["ID"].ToString());
                                iSLNO += 2;
                                iID += 1;
                                iNextID = iID;
                                if (oDsUpdateFlag1.Tables.Count > 1 && oDsUpdateFlag1.Tables[1].Rows.Count > 0)
                                {
                                    // Each table 1 row picks its matching table 0 rows by ID, and
                                    // those rows are re-keyed to the next free ID. iID advances
                                    // for every table 1 row even when nothing matches, so the
                                    // numbering stays in step with the same walk over table 2.
                                    foreach (DataRow dr2 in oDsUpdateFlag1.Tables[1].Rows)
                                    {
                                        DataRow[] drArst2 = oDsUpdateFlag1.Tables[0].Select("ID=" + Convert.ToInt32(dr2["ID"].ToString()).ToString());
                                        if (drArst2.Length > 0)
                                        {
                                            DataTable dt1 = new DataTable();
                                            // Clone copies only the schema, and ImportRow copies
                                            // the rows. Renumbering therefore changes these copies
                                            // and not the dialog's own tables.
                                            dt1 = oDsUpdateFlag1.Tables[0].Clone();
                                            foreach (DataRow dr in drArst2)
                                            {
                                                dt1.ImportRow(dr);
                                            }
                                            foreach (DataRow dr1 in dt1.Rows)
                                            {
                                                dr1["ID"] = iID;
                                                dr1["SLNO"] = iSLNO;
                                                oDsUpdateFlag.Tables[0].ImportRow(dr1);
                                                iSLNO += 1;
                                            }
                                        }
                                        iID += 1;
                                    }
                                }
                            }
                        }
                        // When the existing table has no rows, nothing is appended to it here. The
                        // same holds for tables 0 and 2.
                        if (oDsUpdateFlag1 != null && oDsUpdateFlag1.Tables.Count > 1 && oDsUpdateFlag1.Tables[1].Rows.Count > 0)
                        {
                            if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                            {
                                // New IDs continue from the existing row count, not from the
                                // largest ID. For example, 3 existing rows mean the new rows get
                                // IDs 4, 5 and onward.
                                Int32 ID1 = oDsUpdateFlag.Tables[1].Rows.Count + 1;
                                // The intermediate table keeps only these five columns, so any
                                // other columns of the dialog's table 1 are not carried over.
                                DataTable dt2 = new DataTable();
                                dt2.Columns.Add("ID", typeof(int));
                                dt2.Columns.Add("PROJECT_ID", typeof(int));
                                dt2.Columns.Add("TEMPLATE_ID", typeof(int));
                                dt2.Columns.Add("GENERATED_NO", typeof(string));
                                dt2.Columns.Add("ASSIGNED", typeof(int));
                                foreach (DataRow dr2 in oDsUpdateFlag1.Tables[1].Rows)
                                {
                                    DataRow drNew2 = dt2.NewRow();
                                    drNew2["ID"] = dr2["ID"];
                                    drNew2["PROJECT_ID"] = dr2["PROJECT_ID"];
                                    drNew2["TEMPLATE_ID"] = dr2["TEMPLATE_ID"];
                                    drNew2["GENERATED_NO"] = dr2["GENERATED_NO"];
                                    drNew2["ASSIGNED"] = dr2["ASSIGNED"];
                                    dt2.Rows.Add(drNew2);
                                }
                                dt2.AcceptChanges();
                                if (dt2 != null && dt2.Rows.Count > 0)
                                {
                                    foreach (DataRow dr3 in dt2.Rows)
                                    {
                                        dr3["ID"] = ID1;
                                        oDsUpdateFlag.Tables[1].ImportRow(dr3);
                                        ID1 += 1;
                                    }
                                }
                                oDsUpdateFlag.AcceptChanges();
                            }
                        }
                        if (oDsUpdateFlag1 != null && oDsUpdateFlag1.Tables.Count > 2 && oDsUpdateFlag1.Tables[2].Rows.Count > 0)
                        {
                            if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 2 && oDsUpdateFlag.Tables[2].Rows.Count > 0)
                            {
                                // Table 2 is numbered like table 0, but it switches to iNextID
                                // when table 0 was renumbered. For example, if iNextID is 8 and
                                // table 2 ends at ID 5, the query rows start at 8, matching their
                                // table 0 rows.
                                Int32 iSLNO = oDsUpdateFlag.Tables[2].Rows.Count;
                                iSLNO -= 1;
                                Int32 iID = Convert.ToInt32(oDsUpdateFlag.Tables[2].Rows[iSLNO]["ID"].ToString());
                                iSLNO += 2;
                                iID += 1;
                                if (iNextID.HasValue) iID = iNextID.Value;
                                // The walk again follows table 1 order and advances iID once per
                                // table 1 row, mirroring the table 0 loop so that IDs line up.
                                if (oDsUpdateFlag1.Tables.Count > 1 && oDsUpdateFlag1.Tables[1].Rows.Count > 0)
                                {
                                    foreach (DataRow dr2 in oDsUpdateFlag1.Tables[1].Rows)
                                    {
                                        DataRow[] drArst2 = oDsUpdateFlag1.Tables[2].Select("ID=" + Convert.ToInt32(dr2["ID"].ToString()).ToString());
                                        if (drArst2.Length > 0)
                                        {
                                            DataTable dt1 = new DataTable();
                                            dt1.Columns.Add("ID", typeof(int));
                                            dt1.Columns.Add("SLNO", typeof(int));
                                            dt1.Columns.Add("QUERY", typeof(string));
                                            foreach (DataRow dr in drArst2)
                                            {
                                                DataRow drNew1 = dt1.NewRow();
                                                drNew1["ID"] = dr["ID"];
                                                drNew1["SLNO"] = dr["SLNO"];
                                                drNew1["QUERY"] = dr["QUERY"];
                                                dt1.Rows.Add(drNew1);
                                            }
                                            dt1.AcceptChanges();

                                            foreach (DataRow dr1 in dt1.Rows)
                                            {
                                                dr1["ID"] = iID;
                                                dr1["SLNO"] = iSLNO;
                                                oDsUpdateFlag.Tables[2].ImportRow(dr1);
                                                iSLNO += 1;
                                            }
                                        }
                                        iID += 1;
                                    }
                                }
                            }                       
                        }
                    }
                }
                catch
                {
                }
                #endregion
                // Accepting here makes the appended rows count as unchanged.
                oDsUpdateFlag.AcceptChanges();
                // Only rows that the dialog left with VALUE_CHANGED=1 take part in the revision
                // check and the merge back.
                DataRow[] drArst = oDsInputTmp.Tables[0].Select("VALUE_CHANGED=1");
                foreach (DataRow dr in drArst)
                {
                    if (cboRevisionSeriesMap.DataSource != null)
                    {
                        // The combo's data source is used as a DataView. A REV_NO that does not
                        // appear in its EXTERNAL_REV_NO column is cleared.
                        if (((DataView)cboRevisionSeriesMap.DataSource).Table.Select("EXTERNAL_REV_NO = '" + dr["REV_NO"].ToString() + "'").Length < 1)
                            dr["REV_NO"] = string.Empty;
                    }
                }
                if (drArst.Length > 0)
                {
                    // With SRLNO as the primary key, Merge matches rows by serial number and
                    // updates them instead of appending duplicates.
                    if (oDsInputTmp.Tables.Contains("Documents")) { oDsInputTmp.Tables["Documents"].PrimaryKey = new DataColumn[] { oDsInputTmp.Tables["Documents"].Columns["SRLNO"] }; }
                    if (oDsInputTmp.Tables.Contains("WUF_TEAM_USERS")) { oDsInputTmp.Tables["WUF_TEAM_USERS"].PrimaryKey = new DataColumn[] { oDsInputTmp.Tables["WUF_TEAM_USERS"].Columns["SRLNO"] }; }

                    oDsInput.Merge(oDsInputTmp);
                    // Setting a primary key makes its column refuse nulls. So after the merge the
                    // key is removed and SRLNO is made nullable again, letting the table take rows
                    // without a serial number.
                    if (oDsInput.Tables.Contains("Documents")) { oDsInput.Tables["Documents"].PrimaryKey = null; oDsInput.Tables["Documents"].Columns["SRLNO"].AllowDBNull = true; }
                    if (oDsInput.Tables.Contains("WUF_TEAM_USERS")) { oDsInput.Tables["WUF_TEAM_USERS"].PrimaryKey = null; oDsInput.Tables["WUF_TEAM_USERS"].Columns["SRLNO"].AllowDBNull = true; }

                    oDsInput.AcceptChanges();
                }
                odocumentnumbergeneration.Close();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                // Any failure outside the inner merge block is logged and then reported with one
                // generic message.
                MessageBox.Show(MsgManager.GetMessage("M_4276"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oDsInputTmp = null;
            }
        }
        /// <summary>
        /// Opens the advanced document properties dialog on a copy of oDsInputTemp, but only after
        /// checking that all non-empty PROJECT_ID values agree. If any row comes back with
        /// VALUE_CHANGED=1, the copy replaces oDsInputTemp. Unlike the approval status link,
        /// nothing here copies the result into oDsInput.
        /// </summary>
        private void GetAdvancedDocProperties()
        {
            DataSet oDsInputTmp = new DataSet();
            int ires = -1;
            int iprojectid = -1;
            DataRow[] drSelect = null;
            try
            {
                string sErr = string.Empty;
                oDsInputTmp = oDsInputTemp.Copy();
                if (oDsInputTmp != null && oDsInputTmp.Tables.Count != 0 && oDsInputTmp.Tables[0].Rows.Count > 0)
                {
                    int iproID = 0;
                    foreach (DataRow dr in oDsInputTmp.Tables[0].Rows)
                    {
                        // The first non-empty PROJECT_ID becomes the reference, and empty ones are
                        // skipped anywhere in the list. For example, rows "", 4, 4 pass. Rows 4,
                        // "", 9 stop at the third row with a message.
                        if (iproID == 0)
                        {
                            if (dr["PROJECT_ID"].ToString() != string.Empty)
                            {
                                iproID = Convert.ToInt32(dr["PROJECT_ID"].ToString());
                            }

                        }
                        else
                        {
                            if (dr["PROJECT_ID"].ToString() != string.Empty)
                            {
                                if (Convert.ToInt32(dr["PROJECT_ID"].ToString()) != iproID)
                                {
                                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3909"), 708000, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                        }
                    }
                    frmAdvancedDocProperties oDocProps = new frmAdvancedDocProperties(ref oTools, ref oDsInputTmp);
                    oDocProps.StartPosition = FormStartPosition.CenterScreen;
                    oDocProps.sFromDocProp = "Yes";
                    oDocProps.ShowDialog();
                  
                    // Changes count only when the dialog flagged at least one row. Otherwise
                    // oDsInputTemp keeps its own data.
                    DataRow[] drSelectQry = oDsInputTmp.Tables[0].Select("VALUE_CHANGED=1");
                    if (drSelectQry.Length > 0)
                    {
                        if (oDsInputTemp != null && oDsInputTemp.Tables.Count > 0 && oDsInputTemp.Tables[0].Rows.Count > 0)
                        {
                            oDsInputTemp = oDsInputTmp.Copy();
                        }
                    }
                    // Accepted whether or not it was replaced, so its rows carry no pending
                    // changes.
                    oDsInputTemp.AcceptChanges();
                }
            }
            catch (Exception exp)
            {
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "frmBulkDocumentUpdate", this.Name, "Document"); }
                catch { }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Opens the approval status dialog for the rows of oDsInputTemp after a series of checks.
        /// No row may have GENO_TYPE 1, all rows must share the first row's PROJECT_ID and
        /// DOCUMENT_GENEALOGYID, and approval codes must exist for the project or, failing that,
        /// for the genealogy. Each failed check shows a message and returns with oDsInputTemp
        /// unchanged. Exceptions are dropped without a log entry or a message.
        /// </summary>
        private void GetUpdateApprovalStatusCode()
        {
            DataSet oDsInputTmp = new DataSet();
            int ires = -1;
            int igenid = -1;
            int iprojectid = -1;
            int iIsAtLeastOneApprovalStsExists = -1;
            DataRow[] drSelect = null;
            try
            {
                string sErr = string.Empty;
                int iGenoType = 0;
                oDsInputTmp = oDsInputTemp.Copy();
                if (oDsInputTmp != null && oDsInputTmp.Tables.Count != 0 && oDsInputTmp.Tables[0].Rows.Count > 0)
                {
                    if (oDsInputTmp.Tables[0].Rows[0]["GENO_TYPE"].ToString() != string.Empty)
                    {
                        // The value is forced to 1, so the test is whether any row has type 1, not
                        // whether the rows match the first one. It runs only when the first row's
                        // GENO_TYPE is non-empty.
                        iGenoType = 1;
                        drSelect = oDsInputTmp.Tables[0].Select("GENO_TYPE =" + iGenoType.ToString());
                        if (drSelect.Length > 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_4550"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    if (oDsInputTmp.Tables[0].Rows[0]["PROJECT_ID"].ToString() != string.Empty)
                    {
                        iprojectid = Convert.ToInt32(oDsInputTmp.Tables[0].Rows[0]["PROJECT_ID"].ToString());
                        // The inequality filter finds any row whose project differs from the first
                        // row's.
                        drSelect = oDsInputTmp.Tables[0].Select("PROJECT_ID <>" + iprojectid.ToString());
                        if (drSelect.Length > 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_3909"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    // A project id of 0 or -1 is folded into -2, which marks no project. That
                    // skips the project lookup and leaves the approval flag at -1.
                    if (iprojectid == -1 || iprojectid == 0)
                    {
                        iprojectid = -2;
                    }
                    if (iprojectid != -2)
                    {
                        Utilities.OrderTools oOrdTools = new Utilities.OrderTools(ref oTools);
                        DataSet oDsStatus = new DataSet();
                        // Only the returned rows decide the flag, and ires is not consulted. No
                        // rows gives 0, which sends the check on to the genealogy below.
                        ires = oOrdTools.Get_ApprovalCodes(iprojectid, ref oDsStatus, ref sErr);
                        if (oDsStatus != null && oDsStatus.Tables.Count != 0 && oDsStatus.Tables[0].Rows.Count != 0)
                        {
                            iIsAtLeastOneApprovalStsExists = 1;
                        }
                        else
                            iIsAtLeastOneApprovalStsExists = 0;
                    }
                    if (oDsInputTmp.Tables[0].Rows[0]["DOCUMENT_GENEALOGYID"].ToString() != string.Empty)
                    {
                        igenid = Convert.ToInt32(oDsInputTmp.Tables[0].Rows[0]["DOCUMENT_GENEALOGYID"].ToString());
                        drSelect = oDsInputTmp.Tables[0].Select("DOCUMENT_GENEALOGYID <>" + igenid.ToString());
                        if (drSelect.Length > 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_3908"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        // The genealogy lookup runs when there is no project (flag -1) or when the
                        // project has no codes (flag 0). A project with codes skips it.
                        if (iIsAtLeastOneApprovalStsExists != 1)
                        {

                            //Check whether atleast one approval status is mapped for the genealogy
                            DataSet oDsStatus1 = new DataSet();
                            Utilities.OrderTools oOrdTools = new Utilities.OrderTools(ref oTools); 
                            ires = oOrdTools.Get_ApprovalCodesFromGenealogy(igenid,ref oDsStatus1,1,ref sErr);
                            if (oDsStatus1 == null || oDsStatus1.Tables.Count == 0 || oDsStatus1.Tables[0].Rows.Count == 0)
                            {
                                // No approval status at either the project or the genealogy level
                                // stops the dialog from opening.
                                MessageBox.Show(MsgManager.GetMessage("M_17258"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                    }
                    // The dialog receives -1 as GenoKey when the first row has no genealogy, and
                    // -2 as OrderID when there is no project.
                    WorkspaceCustomer.frmCustomerWS oApprovalStatus = new WorkspaceCustomer.frmCustomerWS(ref oTools, ref oDsInputTmp);
                    oApprovalStatus.CallForBulkUpdate = 1;
                    oApprovalStatus.GenoKey = igenid;
                    oApprovalStatus.OrderID = iprojectid;
                    oApprovalStatus.CalledForDocument = 1;
                    oApprovalStatus.ShowDialog(); oApprovalStatus.Dispose();

                    // As in the advanced path, the copy replaces oDsInputTemp only when the dialog
                    // flagged a row as changed.
                    DataRow[] drSelectQry = oDsInputTmp.Tables[0].Select("VALUE_CHANGED=1");
                    if (drSelectQry.Length > 0)
                    {
                        if (oDsInputTemp != null && oDsInputTemp.Tables.Count > 0 && oDsInputTemp.Tables[0].Rows.Count > 0)
                        {
                            oDsInputTemp = oDsInputTmp.Copy();
                        }
                    }
                    oDsInputTemp.AcceptChanges();
                }
            }
            catch (Exception exp)
            {
            }
            finally
            {
                oDsInputTmp = null;
            }
        }
        /// <summary>
        /// Runs the approval status path, then rebuilds oDsInput from oDsInputTemp. Clear empties
        /// the rows while keeping the schema, so after the merge oDsInput mirrors oDsInputTemp even
        /// when validation stopped early. Exceptions are swallowed.
        /// </summary>
        private void lnkApprovalStatusDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                GetUpdateApprovalStatusCode();
                oDsInput.Clear();
                oDsInput.Merge(oDsInputTemp);
            }
            catch (Exception exp)
            {
            }
        }
        /// <summary>
        /// The advanced path keeps its result in oDsInputTemp only, and exceptions are swallowed
        /// here.
        /// </summary>
        private void lnkAdvancedDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                GetAdvancedDocProperties();
            }
            catch (Exception exp)
            {
            }
        }
        /// <summary>
        /// Lets the user pick an origin for the selected non-negative origin type. The returned
        /// name and code go to txtOriginName, and its Tag holds the code. They are then written to
        /// every row of oDsInput's first table, and the changes are accepted so that they are not
        /// left pending.
        /// </summary>
        private void btnSelectOriginName_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmbOriginType.SelectedValue != null && Convert.ToInt32(cmbOriginType.SelectedValue) >= 0)
                {
                    int iDocOriginType = oTools.ConvertToInt(cmbOriginType.SelectedValue.ToString());
                    string sOriginCode = string.Empty;
                    string sOriginName = string.Empty;
                    // The name and code come back through ref arguments. Whatever strings are
                    // present afterwards, including the initial empty ones if the call leaves them
                    // unset, are written to all rows.
                    oTools.oIShowObj.SelectOriginName(iDocOriginType, ref sOriginName, ref sOriginCode);
                    txtOriginName.Text = sOriginName;
                    txtOriginName.Tag = sOriginCode;
                    int i;
                    for (i = 0; i < oDsInput.Tables[0].Rows.Count; i++)
                    {
                        oDsInput.Tables[0].Rows[i]["DOC_ORIGIN"] = sOriginCode;
                        oDsInput.Tables[0].Rows[i]["DOC_ORIGIN_NAME"] = sOriginName;
                    }
                    oDsInput.Tables[0].AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnSelectOriginName_Click", this.Name, "Document"); }
                catch { }
            }
        }
        /// <summary>
        /// Clears the origin name and code from the text box and from every row of oDsInput's first
        /// table, then accepts the change, mirroring the select handler.
        /// </summary>
        private void btnClearOriginName_Click(object sender, EventArgs e)
        {
            try
            {
                txtOriginName.Text = string.Empty;
                txtOriginName.Tag = string.Empty;
                int i;
                for (i = 0; i < oDsInput.Tables[0].Rows.Count; i++)
                {
                    oDsInput.Tables[0].Rows[i]["DOC_ORIGIN"] = string.Empty;
                    oDsInput.Tables[0].Rows[i]["DOC_ORIGIN_NAME"] = string.Empty;
                }
                oDsInput.Tables[0].AcceptChanges(); 
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnClearOriginName_Click", this.Name, "Document"); }
                catch { }
            }
        }
        /// <summary>
        /// Fills in the origin details when the form loads its rows. DefaultView.ToTable with
        /// distinct=true counts the different origin types, and then the different origins. Only
        /// when both counts are exactly one is the first row's origin copied into
        /// txtOriginName.Tag. For example, origins A, A, B give two distinct values, so the Tag is
        /// left as it was. The counts come from DefaultView, so any filter set on it limits the
        /// rows considered.
        /// </summary>
        private void LoadAndEnableOriginDetails()
        {
            DataTable dtTmp = null;
            try
            {
                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                {
                    dtTmp = oDsInput.Tables[0].DefaultView.ToTable(true, "DOC_ORIGIN_TYPE");
                    if (dtTmp != null && dtTmp.Rows.Count == 1)
                    {
                        dtTmp = oDsInput.Tables[0].DefaultView.ToTable(true, "DOC_ORIGIN");
                        if (dtTmp != null && dtTmp .Rows.Count == 1)
                        {
                            txtOriginName.Tag = oDsInput.Tables[0].Rows[0]["DOC_ORIGIN"].ToString();
                        }
                    }
                }
              
                // With no origin type chosen, or a negative one, the type is derived from the
                // genealogy, which happens only in Add mode.
                if ((cmbOriginType.SelectedValue == null || Convert.ToInt32(cmbOriginType.SelectedValue) < 0))
                {
                    SetGenealogyOriginType();
                }
                // The enable state is refreshed on every path, whatever the mode.
                EnableDisableOrginNameUpdate();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "LoadAndEnableOriginDetails", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                dtTmp = null;
            }
        }
        /// <summary>
        /// In Add mode, sets the origin type from the genealogy chosen in txtGenealogy, through
        /// DocumentTools.GetDocOriginType. If the combo already held a different non-negative type,
        /// the origin name is cleared first, since it was picked for that other type. For a
        /// non-positive genealogy key only the type is cleared. With no genealogy at all, the name
        /// is cleared too and the combo is set to 0. Other modes do nothing.
        /// </summary>
        private void SetGenealogyOriginType()
        {
            int iOriginType = -1;
            string sOriginType = string.Empty;
            DocumentTools oDocTools = null;
            try
            {
                if (eMode == CEnum.MultipleDocumentOperationMode.Add)
                {
                    if (txtGenealogy.Text.Trim().Length > 0 && txtGenealogy.Tag != null && txtGenealogy.Tag.ToString().Length > 0)
                    {
                        int iGenoKey = oTools.ConvertToInt(txtGenealogy.Tag.ToString());
                        if (iGenoKey > 0)
                        {
                            oDocTools = new DocumentTools(ref oTools);
                            oDocTools.GetDocOriginType(iGenoKey, ref iOriginType, ref sOriginType);
                            // For example, with the combo on 3 and the genealogy giving 5, the
                            // name is cleared. With the combo already on 5, it is kept.
                            if (cmbOriginType.SelectedValue != null && (Convert.ToInt32(cmbOriginType.SelectedValue) >= 0) && oTools.ConvertToInt(cmbOriginType.SelectedValue.ToString()) != iOriginType)
                            {
                                txtOriginName.Text = string.Empty;
                                txtOriginName.Tag = string.Empty;
                            }
                            txtOriginType.Text = sOriginType;
                            txtOriginType.Tag = iOriginType;
                            // Setting SelectedValue raises the combo's change events, so any
                            // handlers attached to it run at this point.
                            cmbOriginType.SelectedValue = iOriginType;
                        }
                        else
                        {
                            txtOriginType.Text = string.Empty;
                            txtOriginType.Tag = string.Empty;
                            cmbOriginType.SelectedValue = 0;

                        }
                    }
                    else
                    {
                        txtOriginType.Text = string.Empty;
                        txtOriginType.Tag = string.Empty;
                        txtOriginName.Text = string.Empty;
                        txtOriginName.Tag = string.Empty;
                        cmbOriginType.SelectedValue = 0;
                    }
                    // Re-run after the type changes so that the origin name controls follow the
                    // new type.
                    EnableDisableOrginNameUpdate();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnClearOriginName_Click", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }
        }
    }
}
