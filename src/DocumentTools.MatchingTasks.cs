/*
 * Builds a matching-task request from the document rows and custom properties in oDsDocDetails,
 * asks cWorkBreakdownStructure which tasks match, and shows the result in frmMatchingTasks.
 * MatchingTasks first gets an empty request schema and fills it, then calls GetMatchingTasks. It
 * then fills DOCUMENT_NO, DOCUMENT_SHEET_NO, UNIQUE_ID and the ICHK tick on each returned task.
 * Where an earlier result was passed in, it carries over the earlier ticks. The class fields
 * oTools, bCalledFromBulkDocumentHandling and oDs_MatchingTasks are shared with the rest of the
 * partial class; the last one receives the dialog's output.
 */
#region
using System;
using Shared;
using System.Data;
using System.Linq;
using System.Windows;
using System.Security;
using DevExpress.Utils;
using Nucleus_GateWay;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
#endregion
namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        public int FillDocCustomDataForNucleus(ref DataSet oDsCustomDetails, int iGenoKey, int iOrderID, string sCharValue, string sCharName, ref DataTable oDtResult, ref string sErr)
        {
              
            try
            {
                return 1;
            }
            catch (Exception Ex)
            {
                return (int)NucleusEnumerators.ReturnCode_Nucleus.ReturnError;
            }
        }
        /// <summary>
        /// Returns the ReturnSuccess code, the ReturnError code on any exception, -2 when no task
        /// matched or none of the selected UNIQUE_IDs appear, and -3 when the dialog reports -3. On
        /// entry oDsNucleusRef may hold the earlier result, whose ticks are reused; on exit it
        /// holds the new result. oDSSelected is only read in bulk mode and is passed to the form.
        /// </summary>
        public int MatchingTasks(int iAllowCheck, DataSet oDsDocDetails, ref DataSet oDsNucleusRef, ref string sErr, DataSet oDSSelected = null)
        {
            // Receives the form's iRet after the dialog; it only changes the return value when it
            // equals -3.
            int iRet = (int)NucleusEnumerators.ReturnCode_Nucleus.ReturnError;
            // Counts the new tasks that were also in the earlier result. It is compared against
            // the earlier task count to decide whether earlier ticks are reused. It is reset to 0
            // only where counting starts.
            int iOkay = (int)NucleusEnumerators.ReturnCode_Nucleus.ReturnError;
            DataSet oDSTemp = new DataSet();
            DataRow oDrRow = null;
            DataRow oDrRow1 = null;
            DataRow[] oDrReturn = null;
            DataRow[] oDrreturn2 = null;
            DataRow[] oDrreturn3 = null;
            DataRow[] oDrreturn4 = null;
            DataRow[] dr = null;
            DataSet oDSTempMain = new DataSet();
            string SUniqueId = string.Empty;
            DataRow[] oDrReturn11 = null;
            // The helper is built on the same oTools instance, so queries go through the same
            // connection object.
            cWorkBreakdownStructure oWBS = new cWorkBreakdownStructure(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus oRet = NucleusEnumerators.ReturnCode_Nucleus.ReturnError;
            try
            {
                // Snapshot of the earlier result, taken before oDsNucleusRef is replaced further
                // down. Copy() keeps it unaffected by the later edits to the new result.
                if (oDsNucleusRef != null && oDsNucleusRef.Tables.Count > 0 && oDsNucleusRef.Tables[0].Rows.Count > 0)
                {
                    oDSTempMain = oDsNucleusRef.Copy();
                }
                // The schema must be fetched first, because the loops below add rows to its
                // INPUT_MAIN and DOCUMENT_CUSTOM_PROPERTY tables. A failure throws, so the catch
                // returns ReturnError with the helper's message left in sErr.
                if (!(oWBS.GetSchemaMatchingtasks(ref oDSTemp, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.ReturnSuccess))
                {
                    throw new Exception(sErr);
                }
                // The three columns are added only when the schema lacks them, because each copied
                // row writes all three.
                if (!oDSTemp.Tables["INPUT_MAIN"].Columns.Contains("UNIQUE_ID")) { oDSTemp.Tables["INPUT_MAIN"].Columns.Add("UNIQUE_ID", typeof(int)); }
                if (!oDSTemp.Tables["INPUT_MAIN"].Columns.Contains("REVISION_STATUS")) { oDSTemp.Tables["INPUT_MAIN"].Columns.Add("REVISION_STATUS", typeof(string)); }
                if (!oDSTemp.Tables["INPUT_MAIN"].Columns.Contains("REVISED_ON")) { oDSTemp.Tables["INPUT_MAIN"].Columns.Add("REVISED_ON", typeof(string)); }               
                //Main
                for (int i = 0; i < oDsDocDetails.Tables["INPUT_MAIN"].Rows.Count; i++)
                {
                    oDrRow = null;
                    // Every column read below except PARENT_TASK_ID must exist in the source
                    // INPUT_MAIN, or the indexer throws and the call returns ReturnError.
                    oDrRow = oDSTemp.Tables["INPUT_MAIN"].NewRow();
                    // PROCESS_ID and UNIQUE_ID go through ConvertToInt; the remaining identifying
                    // fields are copied as their string form.
                    oDrRow["PROCESS_ID"] = oTools.ConvertToInt(oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["PROCESS_ID"].ToString());
                    oDrRow["UNIQUE_ID"] = oTools.ConvertToInt(oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["UNIQUE_ID"].ToString());
                    oDrRow["DOC_NO"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["DOC_NO"].ToString();
                    oDrRow["DOC_DESCRIPTION"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["DOC_DESCRIPTION"].ToString();
                    oDrRow["GENO_KEY"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["GENO_KEY"].ToString();
                    oDrRow["SHEET_NO"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["SHEET_NO"].ToString();
                    oDrRow["ORDER_ID"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["ORDER_ID"].ToString();
                    // Optional fields are written only when non-empty, so a blank source leaves
                    // DBNull in the request rather than an empty string. DOC_WF_TEAM_ID uses
                    // Convert.ToInt32, so non-numeric text throws and fails the whole call.
                    if (oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["DOC_WF_TEAM_ID"].ToString() != "")
                        oDrRow["DOC_WF_TEAM_ID"] = Convert.ToInt32(oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["DOC_WF_TEAM_ID"].ToString());
                    oDrRow["CLIENT_DOC_NO"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["CLIENT_DOC_NO"].ToString();
                    oDrRow["VENDOR_DOC_NO"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["VENDOR_DOC_NO"].ToString();
                    if (oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["DOC_ORIGIN_TYPE"].ToString() != "")
                        oDrRow["DOC_ORIGIN_TYPE"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["DOC_ORIGIN_TYPE"].ToString();
                    if (oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["DOC_ORIGIN"].ToString() != "")
                        oDrRow["DOC_ORIGIN"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["DOC_ORIGIN"].ToString();
                    if (oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["AREACODE_ID"].ToString() != "")
                        oDrRow["AREACODE_ID"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["AREACODE_ID"].ToString();
                    if (oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["SYSTEM_ID"].ToString() != "")
                        oDrRow["SYSTEM_ID"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["SYSTEM_ID"].ToString();
                    // PARENT_TASK_ID is the only source column that may be absent; when it is, the
                    // request column stays DBNull.
                    if (oDsDocDetails.Tables["INPUT_MAIN"].Columns.Contains("PARENT_TASK_ID"))
                    {
                        if (oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["PARENT_TASK_ID"].ToString() != "")
                            oDrRow["PARENT_TASK_ID"] = oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["PARENT_TASK_ID"].ToString();
                    }
                    // "YES" in any letter case gives status 1. Otherwise DOC_INFO is counted for
                    // the same DOC_NO and SHEET_NO: a count above 0 gives 2 and a count of 0 gives
                    // 0. Example: "no", sheet "3" and one existing DOC_INFO row gives 2.
                    if (oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["REVISION_STATUS"].ToString().ToUpper() == "YES")
                    {
                        oDrRow["REVISION_STATUS"] = 1;
                    }
                    else
                    {
                        string[] sarrSqlQuery = new string[1];
                        int iReturn = -1;
                        DataSet oDSrevisioncount = new DataSet();
                        string sErr1 = string.Empty;
                        int iSheetNo;
                        // A SHEET_NO that is not an integer skips the query, so iReturn stays -1
                        // and the status falls to 2 below.
                        if (int.TryParse(oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["SHEET_NO"].ToString(), out iSheetNo))
                        {
                            // DOC_NO passes through oTools.CompileSQL before going into the N''
                            // literal. The sheet number is written as the parsed integer, not the
                            // raw text.
                            sarrSqlQuery[0] = "*, SELECT COUNT(*) AS ICOUNT FROM DOC_INFO DI WHERE DOC_NO =  N'" + oTools.CompileSQL(oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["DOC_NO"].ToString()) + "' AND SHEET_NO=" + iSheetNo.ToString();

                            // A return of 1 from GetData is treated as success. Any other value,
                            // or an empty result, sets status 2, the same as an existing document.
                            iReturn = oTools.GetData(oTools.Native, sarrSqlQuery, ref oDSrevisioncount, ref sErr1);
                        }
                        if (iReturn == 1)
                        {
                            if (oDSrevisioncount != null && oDSrevisioncount.Tables.Count > 0 && oDSrevisioncount.Tables[0].Rows.Count > 0)
                            {
                                if (Convert.ToInt32(oDSrevisioncount.Tables[0].Rows[0]["ICOUNT"]) > 0) oDrRow["REVISION_STATUS"] = 2; else oDrRow["REVISION_STATUS"] = 0;
                            }
                            else
                                oDrRow["REVISION_STATUS"] = 2;
                        }
                        else
                            oDrRow["REVISION_STATUS"] = 2;
                    }
                    // REVISED_ON must parse under the current culture, or Convert.ToDateTime
                    // throws and the call returns ReturnError. It is rewritten as yyyy/MM/dd HH:mm
                    // with en-US rules, so seconds are dropped and the separators are fixed.
                    string sRevisedOn = Convert.ToDateTime(oDsDocDetails.Tables["INPUT_MAIN"].Rows[i]["REVISED_ON"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                    oDrRow["REVISED_ON"] = sRevisedOn;
                    oDSTemp.Tables["INPUT_MAIN"].Rows.Add(oDrRow);
                    // Accepting after each add leaves every request row Unchanged before it is
                    // handed to GetMatchingTasks.
                    oDSTemp.Tables["INPUT_MAIN"].AcceptChanges();
                }
                //Child Custom Property
                for (int i = 0; i < oDsDocDetails.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Count; i++)
                {
                    oDrRow1 = null;
                    // Property values are copied as raw objects; only PROCESS_ID is converted. All
                    // six source columns are required.
                    oDrRow1 = oDSTemp.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                    oDrRow1["PROCESS_ID"] = oTools.ConvertToInt(oDsDocDetails.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows[i]["PROCESS_ID"].ToString());
                    oDrRow1["OBJECT_ID"] = oDsDocDetails.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows[i]["OBJECT_ID"];
                    oDrRow1["OBJECT_TYPE"] = oDsDocDetails.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows[i]["OBJECT_TYPE"];
                    oDrRow1["CHAR_FIELD"] = oDsDocDetails.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows[i]["CHAR_FIELD"];
                    oDrRow1["CHAR_VALUE"] = oDsDocDetails.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows[i]["CHAR_VALUE"];
                    oDrRow1["LOV_ID"] = oDsDocDetails.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows[i]["LOV_ID"];
                    oDSTemp.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(oDrRow1);
                    oDSTemp.Tables["DOCUMENT_CUSTOM_PROPERTY"].AcceptChanges();
                }

                // From here the caller's reference points at a new set, even if the call below
                // throws. The earlier result survives only in oDSTempMain.
                oDsNucleusRef = new DataSet();
                if (!(oWBS.GetMatchingTasks(oDSTemp, ref oDsNucleusRef, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.ReturnSuccess))
                {
                    throw new Exception(sErr);
                }

                // Tasks are annotated only when both MATCHING_TASKS and INPUT_MAIN come back with
                // rows. Otherwise the code skips straight to the later checks.
                if (oDsNucleusRef != null && oDsNucleusRef.Tables.Count > 0 && oDsNucleusRef.Tables["MATCHING_TASKS"].Rows.Count > 0 && oDsNucleusRef.Tables["INPUT_MAIN"].Rows.Count > 0)
                {
                    // These columns are added because the annotation below writes them and the
                    // form reads them.
                    if (!oDsNucleusRef.Tables["MATCHING_TASKS"].Columns.Contains("DOCUMENT_NO")) oDsNucleusRef.Tables["MATCHING_TASKS"].Columns.Add("DOCUMENT_NO", typeof(string));
                    if (!oDsNucleusRef.Tables["MATCHING_TASKS"].Columns.Contains("DOCUMENT_SHEET_NO")) oDsNucleusRef.Tables["MATCHING_TASKS"].Columns.Add("DOCUMENT_SHEET_NO", typeof(string));
                    if (!oDsNucleusRef.Tables["MATCHING_TASKS"].Columns.Contains("ICHK")) oDsNucleusRef.Tables["MATCHING_TASKS"].Columns.Add("ICHK", typeof(int));
                    if (!oDsNucleusRef.Tables["MATCHING_TASKS"].Columns.Contains("UNIQUE_ID")) oDsNucleusRef.Tables["MATCHING_TASKS"].Columns.Add("UNIQUE_ID", typeof(int));
                    // In single-document mode only the first INPUT_MAIN row is used for the
                    // process, number, sheet and unique id.
                    if (!bCalledFromBulkDocumentHandling)
                    {
                       
                        oDrReturn = null;
                        // Tasks are tied to the document by PROCESS_ID equality in a
                        // DataTable.Select filter.
                        oDrReturn = oDsNucleusRef.Tables["MATCHING_TASKS"].Select("PROCESS_ID =" + oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["PROCESS_ID"]);
                        if (oDrReturn != null && oDrReturn.Length > 0)
                        {
                            // Counting starts at 0 here, so iOkay ends up as the number of new
                            // tasks whose TASK_ID is in the earlier result.
                            iOkay = 0;
                            for (int j = 0; j < oDrReturn.Length; j++)
                            {
                                if (oDSTempMain != null && oDSTempMain.Tables.Count > 0 && oDSTempMain.Tables["MATCHING_TASKS"].Rows.Count > 0)
                                {
                                    // When the earlier result has exactly as many tasks as the new
                                    // match, only tasks also found in it by TASK_ID are annotated
                                    // and counted. Otherwise every task is annotated.
                                    if (oDrReturn.Length == oDSTempMain.Tables["MATCHING_TASKS"].Rows.Count)
                                    {
                                        oDrReturn11 = null;
                                        oDrReturn11 = oDSTempMain.Tables["MATCHING_TASKS"].Select("TASK_ID = " + oDrReturn[j]["TASK_ID"]);
                                        if (oDrReturn11 != null && oDrReturn11.Length > 0)
                                        {
                                            iOkay = iOkay + 1;
                                            // AUTO_TSK_LINK "1" ticks a task only when it is the
                                            // sole match; with three matches all get ICHK 0. "2"
                                            // ticks every match. Any other value leaves ICHK and
                                            // the document columns DBNull.
                                            if (oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["AUTO_TSK_LINK"].ToString() == "1")
                                            {
                                                if (oDrReturn.Length == 1) oDrReturn[j]["ICHK"] = 1; else oDrReturn[j]["ICHK"] = 0;
                                                oDrReturn[j]["DOCUMENT_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["DOC_NO"].ToString();
                                                oDrReturn[j]["DOCUMENT_SHEET_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["SHEET_NO"].ToString();
                                                oDrReturn[j]["UNIQUE_ID"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["UNIQUE_ID"].ToString();
                                            }
                                            else if (oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["AUTO_TSK_LINK"].ToString() == "2")
                                            {
                                                oDrReturn[j]["ICHK"] = 1;
                                                oDrReturn[j]["DOCUMENT_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["DOC_NO"].ToString();
                                                oDrReturn[j]["DOCUMENT_SHEET_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["SHEET_NO"].ToString();
                                                oDrReturn[j]["UNIQUE_ID"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["UNIQUE_ID"].ToString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The task counts differ here, so the earlier result is
                                        // not consulted and the task gets the default annotation.
                                        if (oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["AUTO_TSK_LINK"].ToString() == "1")
                                        {
                                            if (oDrReturn.Length == 1) oDrReturn[j]["ICHK"] = 1; else oDrReturn[j]["ICHK"] = 0;
                                            oDrReturn[j]["DOCUMENT_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["DOC_NO"].ToString();
                                            oDrReturn[j]["DOCUMENT_SHEET_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["SHEET_NO"].ToString();
                                            oDrReturn[j]["UNIQUE_ID"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["UNIQUE_ID"].ToString();
                                        }
                                        else if (oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["AUTO_TSK_LINK"].ToString() == "2")
                                        {
                                            oDrReturn[j]["ICHK"] = 1;
                                            oDrReturn[j]["DOCUMENT_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["DOC_NO"].ToString();
                                            oDrReturn[j]["DOCUMENT_SHEET_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["SHEET_NO"].ToString();
                                            oDrReturn[j]["UNIQUE_ID"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["UNIQUE_ID"].ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    // With no earlier result, every matching task gets the default
                                    // annotation from the first document row.
                                    if (oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["AUTO_TSK_LINK"].ToString() == "1")
                                    {
                                        if (oDrReturn.Length == 1) oDrReturn[j]["ICHK"] = 1; else oDrReturn[j]["ICHK"] = 0;
                                        oDrReturn[j]["DOCUMENT_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["DOC_NO"].ToString();
                                        oDrReturn[j]["DOCUMENT_SHEET_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["SHEET_NO"].ToString();
                                        oDrReturn[j]["UNIQUE_ID"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["UNIQUE_ID"].ToString();
                                    }
                                    else if (oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["AUTO_TSK_LINK"].ToString() == "2")
                                    {
                                        oDrReturn[j]["ICHK"] = 1;
                                        oDrReturn[j]["DOCUMENT_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["DOC_NO"].ToString();
                                        oDrReturn[j]["DOCUMENT_SHEET_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["SHEET_NO"].ToString();
                                        oDrReturn[j]["UNIQUE_ID"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["UNIQUE_ID"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // In bulk mode each document row annotates the tasks sharing its
                        // PROCESS_ID. When two documents share a process, the later row overwrites
                        // the earlier one's DOCUMENT_NO, sheet and UNIQUE_ID.
                        for (int i = 0; i < oDsNucleusRef.Tables["INPUT_MAIN"].Rows.Count; i++)
                        {
                            oDrReturn = null;
                            oDrReturn = oDsNucleusRef.Tables["MATCHING_TASKS"].Select("PROCESS_ID =" + oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["PROCESS_ID"]);
                            if (oDrReturn != null && oDrReturn.Length > 0)
                            {
                                for (int j = 0; j < oDrReturn.Length; j++)
                                {
                                    if (oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["AUTO_TSK_LINK"].ToString() == "1")
                                    {
                                        if (oDrReturn.Length == 1) oDrReturn[j]["ICHK"] = 1; else oDrReturn[j]["ICHK"] = 0;
                                        oDrReturn[j]["DOCUMENT_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["DOC_NO"].ToString();
                                        oDrReturn[j]["DOCUMENT_SHEET_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["SHEET_NO"].ToString();
                                        oDrReturn[j]["UNIQUE_ID"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["UNIQUE_ID"].ToString();
                                    }
                                    else if (oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["AUTO_TSK_LINK"].ToString() == "2")
                                    {
                                        oDrReturn[j]["ICHK"] = 1;
                                        oDrReturn[j]["DOCUMENT_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["DOC_NO"].ToString();
                                        oDrReturn[j]["DOCUMENT_SHEET_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["SHEET_NO"].ToString();
                                        oDrReturn[j]["UNIQUE_ID"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["UNIQUE_ID"].ToString();
                                    }
                                }
                                // Accepting per document leaves the annotated rows Unchanged
                                // before the earlier ticks are copied in.
                                oDsNucleusRef.Tables["MATCHING_TASKS"].AcceptChanges();
                            }
                        }
                        // Earlier ticks are restored per document. This happens only when the
                        // earlier result has rows for the same UNIQUE_ID and the same number of
                        // tasks for it. Example: two earlier tasks for id 7 ticked 1 and 0, and
                        // two new ones, so each new task takes the ICHK of the earlier row with
                        // the same TASK_ID.
                        if (oDSTempMain != null && oDSTempMain.Tables.Count > 0 && oDSTempMain.Tables["MATCHING_TASKS"].Rows.Count > 0)
                        {
                            for (int i = 0; i < oDsNucleusRef.Tables["INPUT_MAIN"].Rows.Count; i++)
                            {
                                oDrReturn11 = null;
                                // UNIQUE_ID on the new task rows was filled by the annotation loop
                                // above, so the filter finds only tasks annotated for this
                                // document.
                                oDrReturn11 = oDSTempMain.Tables["MATCHING_TASKS"].Select("UNIQUE_ID = " + oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["UNIQUE_ID"]);
                                if (oDrReturn11 != null && oDrReturn11.Length > 0)
                                {
                                    oDrreturn2 = null;
                                    oDrreturn2 = oDsNucleusRef.Tables["MATCHING_TASKS"].Select("UNIQUE_ID = " + oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["UNIQUE_ID"]);
                                    oDrreturn3 = oDsNucleusRef.Tables["MATCHING_TASKS"].Select("UNIQUE_ID = " + oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["UNIQUE_ID"]);
                                    if (oDrreturn2 != null && oDrreturn2.Length > 0)
                                    {
                                        if (oDrReturn11.Length == oDrreturn2.Length)
                                        {
                                            iOkay = 0;
                                            for (int j = 0; j < oDrreturn2.Length; j++)
                                            {
                                                oDrreturn4 = null;
                                                // A task is matched to its earlier row by both
                                                // UNIQUE_ID and TASK_ID. Only the first hit's ICHK
                                                // is copied.
                                                oDrreturn4 = oDSTempMain.Tables["MATCHING_TASKS"].Select("UNIQUE_ID = " + oDsNucleusRef.Tables["INPUT_MAIN"].Rows[i]["UNIQUE_ID"] + " AND TASK_ID = " + oDrreturn2[j]["TASK_ID"]);
                                                if (oDrreturn4!=null && oDrreturn4.Length>0)
                                                {
                                                    iOkay = iOkay + 1;
                                                    oDrreturn2[j]["ICHK"] = oDrreturn4[0]["ICHK"];
                                                }
                                            }
                                            if (iOkay == oDrReturn11.Length)
                                            {
                                            }
                                            else
                                            {
                                                oDrreturn2 = oDrreturn3;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                // Single-document mode decides here between reusing the earlier ticks and
                // re-applying the default ticks.
                if (!bCalledFromBulkDocumentHandling)
                {
                    if (oDSTempMain != null && oDSTempMain.Tables.Count > 0 && oDSTempMain.Tables["MATCHING_TASKS"].Rows.Count > 0)
                    {
                        // Equality means every earlier task reappeared in the new match with the
                        // same task count, as counted in the annotation loop above.
                        if (iOkay == oDSTempMain.Tables["MATCHING_TASKS"].Rows.Count)
                        {
                            if (oDsNucleusRef != null && oDsNucleusRef.Tables.Count > 0 && oDsNucleusRef.Tables[0].Rows.Count > 0 && oDsNucleusRef.Tables[0].Columns.Contains("ICHK"))
                            {
                                // Keying the first table by TASK_ID lets Merge update existing
                                // rows instead of appending. The distinct ICHK/TASK_ID pairs from
                                // the earlier result overwrite the default ticks.
                                oDsNucleusRef.Tables[0].PrimaryKey = new DataColumn[] { oDsNucleusRef.Tables[0].Columns["TASK_ID"] };
                                if (oDSTempMain != null && oDSTempMain.Tables.Count > 0 && oDSTempMain.Tables[0].Rows.Count > 0 && oDSTempMain.Tables[0].Columns.Contains("ICHK"))
                                    oDsNucleusRef.Tables[0].Merge(new DataView(oDSTempMain.Tables[0]).ToTable(true,"ICHK", "TASK_ID"));
                            }
                        }
                        else
                        {
                            // Otherwise all tasks for the first document's process are annotated
                            // again. This includes any skipped above because their TASK_ID was
                            // missing from the earlier result.
                            if (oDsNucleusRef != null && oDsNucleusRef.Tables.Count > 0 && oDsNucleusRef.Tables["MATCHING_TASKS"].Rows.Count > 0)
                            {
                                oDrReturn = null;
                                oDrReturn = oDsNucleusRef.Tables["MATCHING_TASKS"].Select("PROCESS_ID =" + oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["PROCESS_ID"]);
                                if (oDrReturn != null && oDrReturn.Length > 0)
                                {
                                    for (int j = 0; j < oDrReturn.Length; j++)
                                    {
                                        if (oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["AUTO_TSK_LINK"].ToString() == "1")
                                        {
                                            // Same tick rule as above: a lone match is ticked
                                            // under "1", every match under "2".
                                            if (oDrReturn.Length == 1) oDrReturn[j]["ICHK"] = 1; else oDrReturn[j]["ICHK"] = 0;
                                            oDrReturn[j]["DOCUMENT_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["DOC_NO"].ToString();
                                            oDrReturn[j]["DOCUMENT_SHEET_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["SHEET_NO"].ToString();
                                            oDrReturn[j]["UNIQUE_ID"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["UNIQUE_ID"].ToString();
                                        }
                                        else if (oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["AUTO_TSK_LINK"].ToString() == "2")
                                        {
                                            oDrReturn[j]["ICHK"] = 1;
                                            oDrReturn[j]["DOCUMENT_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["DOC_NO"].ToString();
                                            oDrReturn[j]["DOCUMENT_SHEET_NO"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["SHEET_NO"].ToString();
                                            oDrReturn[j]["UNIQUE_ID"] = oDsNucleusRef.Tables["INPUT_MAIN"].Rows[0]["UNIQUE_ID"].ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
                // The dialog opens only when at least one task matched; otherwise the method
                // returns -2 without showing it.
                if (oDsNucleusRef != null && oDsNucleusRef.Tables.Count > 0 && oDsNucleusRef.Tables["MATCHING_TASKS"].Rows.Count > 0)
                {
                    // Copy of the result as annotated, before the user edits it. A -3 from the
                    // dialog restores this copy.
                    oDSTempMain = oDsNucleusRef.Copy();
                    if (bCalledFromBulkDocumentHandling)
                    {
                        SUniqueId = string.Empty;
                        if (oDSSelected != null && oDSSelected.Tables.Count > 0 && oDSSelected.Tables[0].Rows.Count>0)
                        {
                            // Field<int> needs a non-null integer UNIQUE_ID in every selected row,
                            // or it throws and the call returns ReturnError. Example: ids 4 and 9
                            // give the filter "UNIQUE_ID IN (4,9)".
                            SUniqueId = string.Join(",", oDSSelected.Tables[0].AsEnumerable().Select(r => r.Field<int>("UNIQUE_ID")));
                            if (SUniqueId.Length > 0)
                            {
                                oDrReturn11 = null;
                                oDrReturn11 = oDsNucleusRef.Tables[0].Select("UNIQUE_ID IN (" + SUniqueId + ")");
                                // When none of the selected documents has a matching task, the
                                // method returns -2 without opening the dialog.
                                if (oDrReturn11 != null && oDrReturn11.Length == 0)
                                {
                                    return -2;
                                }
                            }
                        }
                    }
                    // The form receives the annotated result, the caller's iAllowCheck and the
                    // bulk selection.
                    frmMatchingTasks oCust = new frmMatchingTasks(ref oTools, oDsNucleusRef, iAllowCheck, oDSSelected);
                    if (bCalledFromBulkDocumentHandling)
                    {
                        // The bulk flag must be set before ShowDialog, because the dialog runs and
                        // closes within that call.
                        oCust.CalledFromBulkDocumentHandling = true;
                    }
                    // ShowDialog blocks until the form closes. Only then are its output dataset
                    // and code read back.
                    oCust.ShowDialog();
                    // The form's output becomes the class-level result even when the user cancels.
                    // The -3 branch below replaces it.
                    oDs_MatchingTasks = oCust.oDsDocDetailsRef;
                    iRet = oCust.iRet;
                    // For -3, both the class field and the caller's reference are set back to the
                    // pre-dialog copy.
                    if (iRet == -3)
                    {
                        oDs_MatchingTasks = oDSTempMain;
                        oDsNucleusRef = oDSTempMain;
                        return -3;
                    }

                }
                else
                    return -2;

                // Any dialog code other than -3 still returns ReturnSuccess.
                return (int)NucleusEnumerators.ReturnCode_Nucleus.ReturnSuccess;
            }
            catch (Exception Ex)
            {
                // Every exception ends here. sErr carries a message only when the throw came from
                // one of the two helper calls.
                return (int)NucleusEnumerators.ReturnCode_Nucleus.ReturnError;
            }
        }
    }
}
