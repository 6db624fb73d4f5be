/*
 * These DocumentTools members cover correspondence documents and the gathering of
 * Specter-associated files for a set of selected documents. All of them reach the database and
 * error log through the shared oTools instance, and report failure through a negative return value
 * or an Error result together with a message string. The title-block update checks that the
 * document exists and is not checked out, then synchronizes it with its template into the target
 * path and overwrites the stored correspondence file from there. The Specter lookup queries
 * associations for the selected revisions and for all revisions, and keeps the latest version of
 * each document. It asks the user about documents whose files exist only in other revisions or not
 * at all, then merges the chosen association rows back into the caller's dataset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;

using Shared;
using FileManager; using Nucleus_GateWay;
using Utilities;
using System.Linq;
using System.ServiceProcess;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// It's used to Update the Title Block of the Correspondence document from its Template and overwrite the stored file
        /// </summary>
        public int UpdateTitleBlockForCorrespondence(int iDocID, string sTargetPath, ref bool sMapping, ref string rsErr)
        {
            bool bExist = false;
            DataSet oDs = new DataSet();
            string sFileoriginalname = string.Empty;
            int iResult = -1;
            int iFileId = -1;
            WBizLogics.cDocument oDocument = new WBizLogics.cDocument();
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            try
            {
                //Validating whether the given Document No Exist or not
                if (IsDocumentExists(iDocID, ref bExist, ref rsErr) < 1)
                    throw new Exception("Failed to update template." + rsErr);
                // IsDocumentExists can succeed and still report that the document is gone, so
                // bExist is checked separately from the call's return value.
                if (!bExist)
                    throw new Exception(oTools.GetMessage("Failed to update template. Selected document seems to be deleted from 'WRENCH'", 700059, true));

                //Getting Details of the Documnet
                if (Get_DocumentDetails(iDocID, ref oDs, ref rsErr) < 1)
                    throw new Exception("Failed to update template." + rsErr);              

                // An empty COUT_BY is taken to mean nobody has the document checked out; only then
                // is the title block updated, otherwise the else branch fails the call.
                if (oDs.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(string.Empty))
                {
                    // iFileId stays -1 when FILE_ID is empty, and that value is still passed to
                    // OverwriteCorrespondence below.
                    if (oDs.Tables[0].Rows[0]["FILE_ID"].ToString() != string.Empty)
                        iFileId = Convert.ToInt32(oDs.Tables[0].Rows[0]["FILE_ID"].ToString());
                    sFileoriginalname = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    sFileoriginalname = oTools.RemoveIllegalCharacters_In_FileNames(sFileoriginalname);

                    DataSet oDsMapAttributesByTempIdAndDocId = new DataSet();
                    // The helper gets this instance's bulk-update and attachment-from-disk
                    // settings before synchronizing, so it behaves the same way this instance was
                    // configured.
                    oDocTools.FromBulkUpdate = iFromBulkUpdate;
                    oDocTools.AttFileFromDisk = sAttFileFromDisk;

                    // Only a result of exactly 1 counts as success; any other value, including
                    // positive ones, fails the update. sMapping is passed through by reference so
                    // the caller sees whatever the synchronization reports.
                    iResult = oDocTools.Synchronize_With_DocumentTemplate(iDocID, sTargetPath, true, "UPDATE_TITILE_BLOCK", oDsMapAttributesByTempIdAndDocId, ref sMapping, ref rsErr, false);
                    if (iResult != 1)
                    {
                        throw new Exception("Failed to update template." + rsErr);
                    }
                    // The stored correspondence file is replaced with the file written to
                    // sTargetPath only after synchronization succeeded, so a failed
                    // synchronization leaves the stored file as it was.
                    FileManager.FileManager objFileManager = new FileManager.FileManager(ref oTools);
                    if (objFileManager.OverwriteCorrespondence(iFileId, sTargetPath, ref rsErr) < 1)
                        throw new Exception(rsErr);
                }
                else
                {
                    throw new Exception("Failed to update template. Selected document is already checked out.");
                }                

                return 1;
            }
            catch (Exception er)
            {
                rsErr = er.Message;
                // Logging sits in its own try so that a failure while logging cannot replace the
                // original error or stop the -1 from being returned.
                try
                {
                    oTools.ErrorLog(er.ToString(), er.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// It's used To Check Whether the User is in CC Users or Not
        /// </summary>
        public bool CheckUserinToCcUsers(int iObjId, string sLoginName)
        {
            // False is returned both when the user is not a recipient and when the query fails,
            // because the catch only logs the error.
            bool bRetVal = false;
            try
            {
                string[] sSQL = new string[1];
                DataSet oDsTemp = new DataSet();
                string ssErr = string.Empty;
                // The login name is inserted as a Unicode literal with each single quote doubled,
                // and a null name becomes an empty string, so the query text always stays well
                // formed. The join limits recipients to the correspondence record of the given
                // document.
                sSQL[0] = "*,SELECT 1 FROM CORRESPONDENCE_RECIPIENTS CR INNER JOIN DOC_CORRESPONDENCE DC ON CR.CORR_ID=DC.CORR_ID WHERE DC.IDOC_ID=" + iObjId.ToString() + " AND CR.RECIPIENTS= N'" + (sLoginName ?? string.Empty).Replace("'", "''") + "'";
                if (oTools.GetData(oTools.Native, sSQL, ref oDsTemp, ref ssErr) <= 0)
                    throw new Exception(ssErr);
                if ((oDsTemp != null) && (oDsTemp.Tables.Count > 0) && oDsTemp.Tables[0].Rows.Count > 0)
                {
                    int iTemp = 0;
                    // The query selects the constant 1 for each matching recipient row, so a
                    // parsed value above zero on the first row means at least one match was found.
                    int.TryParse(oDsTemp.Tables[0].Rows[0][0].ToString(), out iTemp);
                    if (iTemp > 0)
                        bRetVal = true;
                }
            }
            catch (Exception er)
            {
                try
                {
                    oTools.ErrorLog(er.Message.ToString(), er.Message.ToString(), "", "DocumentTools", "Document");
                }
                catch
                {
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// It's used to Get the Correspondence Staus
        /// </summary>
        public int CheckCorresSentForReview(int iObjId, ref bool bSendForReview, ref string sErr)
        {   
            try
            {
                // The result is the CORR_STATUS value, 0 when no correspondence row exists or the
                // value does not parse as an integer, and -1 on failure with sErr holding the
                // message.
                int iCorresStatus = 0;
                DataSet oDsTemp = new DataSet();
                string[] sSqlTemp = new string[1];
                int iRetVal = 0;
                sSqlTemp[0] = "*,SELECT CORR_STATUS FROM DOC_CORRESPONDENCE WHERE IDOC_ID=" + iObjId.ToString();
                iRetVal = oTools.GetData(oTools.Native, sSqlTemp, ref oDsTemp, ref sErr);
                // GetData returning zero or less is treated as failure and becomes -1 through the
                // catch.
                if (iRetVal <= 0)
                    throw new Exception(sErr);

                if ((oDsTemp != null) && (oDsTemp.Tables.Count > 0) && oDsTemp.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsTemp.Tables[0].Rows[0]["CORR_STATUS"].ToString(), out iCorresStatus);
                }

                return iCorresStatus;
            }
            catch (Exception er)
            {
                sErr = er.Message;
                return -1;
            }
        }

        /// <summary>
        /// To get the documents having Specter from the input selected document dataset
        /// </summary>
        /// <param name="oDsSelectedSpecDoc">Input Selected dataset</param>
        public DocumentTools.ActionReturn GetDocumenHavingSpectreCount(ref DataSet oDsSelectedSpecDoc, ref string sErr)
        {
            // iFilesCount is reused throughout: first as a row count, then as a loop index whose
            // final value becomes the number of distinct documents found.
            int iFilesCount = 0;
            int intCount = 0;
            int iDocId = -1;
            int iIntRevNo = -1;
            int iMaxVerNo = 0;
            string[] sSQL = new string[1];
            StringBuilder sbQuery = new StringBuilder();
            List<string> listQueries;
            DataRow[] drValues = null;
            DataTable dtLatestSpecRevNo = new DataTable();
            DataTable dtOtherRevisions = new DataTable();
            DataSet oDsDisplayLatest = new DataSet();
            DataSet oDsDisplay = new DataSet();
            DocumentTools.ActionReturn eResult = DocumentTools.ActionReturn.Error;
            try
            {
                //Step 1 - Query and Fetch the Documents with Specter Files (DIST To EXPORT)
                listQueries = new List<string>();
                #region Queries
                // The first query counts Specter associations matching the exact document ID and
                // internal revision of each selected row, grouped so that every version and
                // associated document gets its own row.
                sbQuery.Append("*, SELECT LINK_OBJECT_ID,DOC_ID_ASSO,LINK_OBJECT_INT_REV_NO,LINK_OBJECT_VER_NO,COUNT(LINK_OBJECT_ID) CNT FROM DOC_INFO_ASSO");
                // The opening -999 condition gives the bracketed filter a first term, so each
                // selected row can be appended as an OR clause and the text stays valid even when
                // no rows are selected.
                sbQuery.Append(" WHERE (LINK_OBJECT_ID = -999 AND LINK_OBJECT_INT_REV_NO =-999 ");
                for (int iCount = 0; iCount < oDsSelectedSpecDoc.Tables[0].Rows.Count; iCount++)
                {
                    iDocId = -1;
                    iIntRevNo = -1;
                    int.TryParse(oDsSelectedSpecDoc.Tables[0].Rows[iCount]["IDOC_ID"].ToString(), out iDocId);
                    int.TryParse(oDsSelectedSpecDoc.Tables[0].Rows[iCount]["INT_REV_NO"].ToString(), out iIntRevNo);
                    sbQuery.Append(" OR LINK_OBJECT_ID =" + iDocId.ToString() + " AND LINK_OBJECT_INT_REV_NO =" + iIntRevNo.ToString());
                }
                sbQuery.Append(") AND ASSOCIATION_TYPE=" + (int)AssociationType.SPECTER_ASSOCIATION + "");
                sbQuery.Append(" GROUP BY LINK_OBJECT_ID,LINK_OBJECT_INT_REV_NO,LINK_OBJECT_VER_NO,DOC_ID_ASSO ");
                listQueries.Add(sbQuery.ToString());
                sbQuery.Clear();

                //Get the Specter Files of all the revisions of the selected records
                sbQuery.Append("*, SELECT LINK_OBJECT_ID,DOC_ID_ASSO,LINK_OBJECT_INT_REV_NO,LINK_OBJECT_VER_NO,COUNT(LINK_OBJECT_ID) CNT FROM DOC_INFO_ASSO");
                sbQuery.Append(" WHERE (LINK_OBJECT_ID = -999 AND LINK_OBJECT_INT_REV_NO =-999 ");
                for (int iCount = 0; iCount < oDsSelectedSpecDoc.Tables[0].Rows.Count; iCount++)
                {
                    iDocId = -1;
                    int.TryParse(oDsSelectedSpecDoc.Tables[0].Rows[iCount]["IDOC_ID"].ToString(), out iDocId);
                    sbQuery.Append(" OR LINK_OBJECT_ID =" + iDocId.ToString());
                }
                sbQuery.Append(") AND ASSOCIATION_TYPE=" + (int)AssociationType.SPECTER_ASSOCIATION + "");
                sbQuery.Append(" GROUP BY LINK_OBJECT_ID,LINK_OBJECT_INT_REV_NO,LINK_OBJECT_VER_NO,DOC_ID_ASSO ");
                listQueries.Add(sbQuery.ToString());
                sbQuery.Clear();
                #endregion Queries

                sSQL = new string[listQueries.Count];
                listQueries.CopyTo(sSQL);

                // Both queries run in one GetData call; a result of -1 returns Error, with sErr as
                // filled in by GetData.
                intCount = oTools.GetData(oTools.Native, sSQL, ref oDsDisplay, ref sErr);
                if (intCount == -1)
                {
                    return eResult;
                }
                else if (oDsDisplay == null || oDsDisplay.Tables.Count == 0 || (oDsDisplay.Tables[0].Rows.Count == 0 && oDsDisplay.Tables[1].Rows.Count == 0))
                {
                    sErr = WMsg.MsgManager.GetMessage("M_7120");
                    return DocumentTools.ActionReturn.Error;
                }
                if (oDsDisplay.Tables[0].Rows.Count > 0)
                {
                    iFilesCount = oDsDisplay.Tables[0].Rows.Count;
                }

                // Field<int> requires LINK_OBJECT_ID to be a non-null integer column; a null value
                // throws and ends in the catch as Error.
                List<int> SpecterDocIds = oDsDisplay.Tables[0].AsEnumerable().Select(row => row.Field<int>("LINK_OBJECT_ID")).Distinct().ToList();
                //From the query strored in oDsDisplay.Tables[0] filter the latest version of each document
                if (SpecterDocIds != null && SpecterDocIds.Count > 0)
                {
                    iMaxVerNo = 0;
                    // Clone copies only the schema, so oDsDisplayLatest starts with matching empty
                    // tables into which the chosen rows are imported.
                    oDsDisplayLatest = oDsDisplay.Clone();
                    for (iFilesCount = 0; iFilesCount < SpecterDocIds.Count; iFilesCount++)
                    {
                        drValues = oDsDisplay.Tables[0].Select("LINK_OBJECT_ID=" + SpecterDocIds[iFilesCount].ToString());
                        if (drValues != null && drValues.Length > 0)
                        {
                            dtLatestSpecRevNo = drValues.CopyToDataTable();
                            if (dtLatestSpecRevNo != null && dtLatestSpecRevNo.Rows.Count > 0)
                            {
                                // For each document the highest LINK_OBJECT_VER_NO within the
                                // selected revision is found, and only the first row with that
                                // version is imported. For example, versions 1, 2 and 2 give max
                                // 2, and only the first row with version 2 is kept.
                                iMaxVerNo = dtLatestSpecRevNo.AsEnumerable().Select(row => row.Field<int>("LINK_OBJECT_VER_NO")).Max();
                                drValues = dtLatestSpecRevNo.Select("LINK_OBJECT_ID=" + SpecterDocIds[iFilesCount].ToString() + "  and LINK_OBJECT_VER_NO =" + iMaxVerNo.ToString());
                                if (drValues != null && drValues.Length > 0)
                                {
                                    oDsDisplayLatest.Tables[0].ImportRow(drValues[0]);
                                    oDsDisplayLatest.AcceptChanges();
                                }
                            }
                        }
                    }
                }

                // After the loop iFilesCount equals the number of distinct documents with Specter
                // files in their selected revision, or 0 if none. For example, with three selected
                // documents and two found, 2 < 3, so the remaining document is looked for in other
                // revisions.
                if (iFilesCount < oDsSelectedSpecDoc.Tables[0].Rows.Count)
                {
                    //Documents having Specter Files only in other revisions
                    string sIds = string.Empty;
                    // sIds lists the documents already resolved from the selected revisions;
                    // repeated IDs do not change the result of the NOT IN filter below.
                    sIds = string.Join(",", oDsDisplay.Tables[0].AsEnumerable().Select(r => r.Field<int>("LINK_OBJECT_ID")));
                    if (oDsDisplay != null && oDsDisplay.Tables.Count > 0 && oDsDisplay.Tables[1].Rows.Count > 0)
                    {
                        if (sIds != null && sIds.Length > 0)
                        {
                            // Leaving out documents already resolved leaves only those whose
                            // Specter files exist solely in other revisions; when nothing was
                            // resolved, all of Tables[1] is used instead.
                            drValues = oDsDisplay.Tables[1].Select(" LINK_OBJECT_ID not in (" + sIds + ")", "LINK_OBJECT_ID ASC");
                            if (drValues != null && drValues.Length > 0)
                                dtOtherRevisions = drValues.CopyToDataTable();
                        }
                        else
                        {
                            dtOtherRevisions = oDsDisplay.Tables[1].Copy();
                        }
                    }

                    if (dtOtherRevisions != null && dtOtherRevisions.Rows.Count > 0)
                    {
                        DataSet dsdocList = new DataSet();
                        DataTable dtt = new DataTable();
                        drValues = null;
                        sIds = string.Join(",", dtOtherRevisions.AsEnumerable().Select(r => r.Field<int>("LINK_OBJECT_ID")));
                        // The caller's rows for these documents are looked up so the dialog can
                        // show document number, genealogy and revision instead of internal IDs.
                        drValues = oDsSelectedSpecDoc.Tables[0].Select(" IDOC_ID  in (" + sIds + ") ");
                        if (drValues != null && drValues.Length > 0)
                        {
                            dtt = drValues.CopyToDataTable();

                            if (dtt == null || dtt.Rows.Count == 0)
                            {
                                return eResult;
                            }

                            dsdocList.Tables.Add(dtt);
                            // ToTable with distinct set to true keeps one row for each unique
                            // combination of the three display columns, dropping duplicates before
                            // the columns get user-facing names.
                            dtt = dsdocList.Tables[0].DefaultView.ToTable(true, "DOC_NO", "GENEALOGY_STRING", "REV_NO_VALUE");

                            dsdocList = new DataSet();
                            dsdocList.Tables.Add(dtt);

                            if (dsdocList.Tables[0].Columns.Contains("DOC_NO"))
                                dsdocList.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";

                            if (dsdocList.Tables[0].Columns.Contains("GENEALOGY_STRING"))
                                dsdocList.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";

                            if (dsdocList.Tables[0].Columns.Contains("REV_NO_VALUE"))
                                dsdocList.Tables[0].Columns["REV_NO_VALUE"].ColumnName = "Internal Revision Number";
                        }

                        // The dialog shows these documents and asks whether to go on using files
                        // from other revisions; if no caller rows matched, dsdocList is an empty
                        // DataSet.
                        frmMessageDetails oMessage = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);

                        oMessage.sShowMessage = WMsg.MsgManager.GetMessage("M_9156") + "\r\n" + WMsg.MsgManager.GetMessage("M_9179");

                        oMessage.UIFrom = "Documents with specter";
                        oMessage.oDsValues = dsdocList;
                        oMessage.BringToFront();
                        oMessage.ShowDialog();

                        // Choosing No stops the whole operation with DoNotProceed and message
                        // M_9011, and nothing is merged into the caller's dataset.
                        if (oMessage.bNoclick)
                        {
                            eResult = DocumentTools.ActionReturn.DoNotProceed;
                            sErr = WMsg.MsgManager.GetMessage("M_9011");
                            return eResult;
                        }

                        if (!oMessage.DialogResult.Equals("OK"))
                        {
                            eResult = DocumentTools.ActionReturn.DoNotProceed;
                            sErr = WMsg.MsgManager.GetMessage("M_9011");
                            return eResult;
                        }

                        // After accepting, the latest revision and then the latest version within
                        // that revision are taken from the other revisions.
                        if (oMessage.DialogResult.Equals("OK"))
                        {
                            // Accepting marks the result as Proceed before rows from other
                            // revisions are collected.
                            eResult = DocumentTools.ActionReturn.Proceed;
                            //Take the latest revision and version of the other revisions having Specter Files
                            List<int> OtherRevDocIds = dtOtherRevisions.AsEnumerable().Select(row => row.Field<int>("LINK_OBJECT_ID")).Distinct().ToList();
                            if (OtherRevDocIds != null && OtherRevDocIds.Count > 0)
                            {
                                iMaxVerNo = 0;
                                int iMaxRevNo = 0;
                                // oDsDisplayLatest has no tables when no document matched in its
                                // selected revision, so the schema is cloned here before any rows
                                // are imported.
                                if ((oDsDisplayLatest == null || oDsDisplayLatest.Tables.Count == 0) && oDsDisplay.Tables.Count > 0)
                                    oDsDisplayLatest = oDsDisplay.Clone();
                                for (iFilesCount = 0; iFilesCount < OtherRevDocIds.Count; iFilesCount++)
                                {
                                    drValues = dtOtherRevisions.Select("LINK_OBJECT_ID=" + OtherRevDocIds[iFilesCount].ToString());
                                    if (drValues != null && drValues.Length > 0)
                                    {
                                        dtLatestSpecRevNo = drValues.CopyToDataTable();
                                        if (dtLatestSpecRevNo != null && dtLatestSpecRevNo.Rows.Count > 0)
                                        {
                                            // The latest revision is picked first and then the
                                            // latest version within it. For example, rows (rev 1,
                                            // ver 3), (rev 2, ver 1) and (rev 2, ver 2) give rev 2
                                            // and ver 2, so version 3 of rev 1 is passed over.
                                            iMaxRevNo = dtLatestSpecRevNo.AsEnumerable().Select(row => row.Field<int>("LINK_OBJECT_INT_REV_NO")).Max();
                                            iMaxVerNo = dtLatestSpecRevNo.AsEnumerable().Where(row => row.Field<int>("LINK_OBJECT_INT_REV_NO") == iMaxRevNo).Select(row => row.Field<int>("LINK_OBJECT_VER_NO")).Max();
                                            drValues = dtOtherRevisions.Select("LINK_OBJECT_ID=" + OtherRevDocIds[iFilesCount].ToString() + "  and LINK_OBJECT_INT_REV_NO=" + iMaxRevNo.ToString() + " and LINK_OBJECT_VER_NO =" + iMaxVerNo.ToString());
                                            if (drValues != null && drValues.Length > 0)
                                            {
                                                oDsDisplayLatest.Tables[0].ImportRow(drValues[0]);
                                                oDsDisplayLatest.AcceptChanges();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // With no rows collected the current result is returned, which is still Error
                    // unless the dialog above was accepted.
                    if (oDsDisplayLatest == null || oDsDisplayLatest.Tables.Count == 0 || oDsDisplayLatest.Tables[0].Rows.Count == 0)
                    {
                        return eResult;
                    }
                    if (oDsDisplayLatest.Tables[0].Rows.Count > 0)
                    {
                        // iFilesCount now counts the rows collected from both the selected
                        // revisions and other revisions, one per document.
                        iFilesCount = oDsDisplayLatest.Tables[0].Rows.Count;
                    }

                    //Documents having no Specter Files at all
                    if (iFilesCount < oDsSelectedSpecDoc.Tables[0].Rows.Count)
                    {
                        DataSet ods1 = new DataSet();
                        DataTable odt1 = new DataTable();
                        drValues = null;
                        sIds = string.Join(",", oDsDisplayLatest.Tables[0].AsEnumerable().Select(r => r.Field<int>("LINK_OBJECT_ID")));
                        // NOT IN against the collected IDs finds the selected rows left without a
                        // Specter association.
                        drValues = oDsSelectedSpecDoc.Tables[0].Select(" IDOC_ID not in (" + sIds + ") ");
                        if (drValues != null && drValues.Length > 0)
                        {
                            odt1 = drValues.CopyToDataTable();
                            if (odt1 == null || odt1.Rows.Count == 0)
                            {
                                return eResult;
                            }

                            ods1.Tables.Add(odt1);
                            odt1 = ods1.Tables[0].DefaultView.ToTable(true, "DOC_NO", "GENEALOGY_STRING", "REV_NO_VALUE");
                            ods1 = new DataSet();
                            ods1.Tables.Add(odt1);

                            if (ods1.Tables[0].Columns.Contains("DOC_NO"))
                                ods1.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";

                            if (ods1.Tables[0].Columns.Contains("GENEALOGY_STRING"))
                                ods1.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";

                            if (ods1.Tables[0].Columns.Contains("REV_NO_VALUE"))
                                ods1.Tables[0].Columns["REV_NO_VALUE"].ColumnName = "Internal Revision Number";

                            if (!ods1.Tables[0].Columns.Contains("REASON_FOR_FAILURE"))
                                ods1.Tables[0].Columns.Add("REASON_FOR_FAILURE", typeof(string), ("'The document do not have any specter files attached to it.'"));

                            if (ods1.Tables[0].Columns.Contains("REASON_FOR_FAILURE"))
                                ods1.Tables[0].Columns["REASON_FOR_FAILURE"].ColumnName = "Reason for Failure";
                        }

                        frmMessageDetails oMessage1 = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                        oMessage1.sShowMessage = WMsg.MsgManager.GetMessage("M_3545");
                        oMessage1.UIFrom = "Documents with specter";
                        oMessage1.oDsValues = ods1;
                        oMessage1.BringToFront();
                        oMessage1.ShowDialog();
                        // Choosing No here returns DoNotProceed without a message; any other
                        // answer lets the documents that were found go ahead as Proceed.
                        if (oMessage1.bNoclick)
                        {
                            eResult = DocumentTools.ActionReturn.DoNotProceed;
                            return eResult;
                        }
                        eResult = DocumentTools.ActionReturn.Proceed;
                    }
                    else
                    {
                        eResult = DocumentTools.ActionReturn.Proceed;
                    }
                }
                else
                {
                    // Every selected document had Specter files in its selected revision, so the
                    // method goes ahead without asking the user.
                    eResult = DocumentTools.ActionReturn.Proceed;
                }

                if (oDsDisplayLatest != null && oDsDisplayLatest.Tables.Count > 0)
                {
                    if (oDsDisplayLatest.Tables[0].Columns.Contains("LINK_OBJECT_ID"))
                    {
                        // Renaming LINK_OBJECT_ID to IDOC_ID and making it the key lets Merge
                        // match collected rows to the caller's rows by document ID.
                        oDsDisplayLatest.Tables[0].Columns["LINK_OBJECT_ID"].ColumnName = "IDOC_ID";
                        oDsDisplayLatest.Tables[0].PrimaryKey = new DataColumn[] { oDsDisplayLatest.Tables[0].Columns["IDOC_ID"] };
                    }
                }
                //To Get the Document Information such as Document Number, Genealogy and Internal Revision Number
                if (oDsSelectedSpecDoc != null && oDsSelectedSpecDoc.Tables.Count > 0)
                {
                    if (oDsDisplayLatest.Tables[0].Columns.Contains("IDOC_ID"))
                    {
                        // Setting IDOC_ID as the caller's primary key throws if two selected rows
                        // share an ID; that exception ends in the catch as Error.
                        oDsSelectedSpecDoc.Tables[0].PrimaryKey = new DataColumn[] { oDsSelectedSpecDoc.Tables[0].Columns["IDOC_ID"] };
                    }
                    // Merge updates matching caller rows by key and adds the association columns,
                    // such as DOC_ID_ASSO and the version number, to the caller's table. Through
                    // the ref parameter this is the data the caller goes on to use.
                    oDsSelectedSpecDoc.Tables[0].Merge(oDsDisplayLatest.Tables[0]);
                }
            }
            catch (Exception ex)
            {
                // Any exception gives Error, with its message in sErr and the full exception
                // logged; a failure while logging is ignored.
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
                eResult = DocumentTools.ActionReturn.Error;
                return eResult;
            }

            // Reaching here returns the Proceed set by the branch taken above.
            return eResult;
        }
    }
}
