/*
 * Handles the ellipsis buttons of the add-document property grid and keeps the dependent property
 * rows consistent with whatever the user picks or clears. Every property lives in table 0 of
 * oDsDOCpropCommon, one row per FIELD_NAME, VIEW_ID and VIEW_TYPE. The handler branches on
 * sPropertyFieldName and the button Tag, opens a search or runs a query through oTools.GetData,
 * and writes the result back into those rows. A project change cascades into lifecycle status,
 * revision fields, area, system, view selection, numbering template and correspondence dates.
 * Form-level fields such as iRevId, iOrderID, oDsUserRevMapping and oDsDocRevSeries carry state
 * from one click to the next. Small helpers find, set and clear one field's row, pick area, system
 * or custom list values, and recompute the expected reply date.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls ;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;

using Shared;



#endregion

namespace Document
{
    public partial class frmAddDocument : System.Windows.Forms.Form
	{

        #region Events for Document property tab
        /// <summary>
        /// Handles the ellipsis buttons of the document property grid for whichever field is being
        /// edited (sPropertyFieldName). A button Tag of 0 picks a value, and a Tag of 1 clears it.
        /// Every field keeps its shown text in DEFAULT_VALUE and its key in DEFAULT_VALUE_INTERNAL,
        /// on the row matched by FIELD_NAME, VIEW_ID and VIEW_TYPE. Any exception is logged and
        /// swallowed, so the form is never torn down by a failed lookup.
        /// </summary>
        private void rpiButton_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            //Default Value takes the values of the selected Order,Based on Property Field Name.
            int iCheckOut = -1;
            // Holds the REV_SERIES_ID of a default-series row or of a picked lifecycle status. It
            // stays -1 until one of those paths parses a value.
            int iRevSeriesId = -1;
            // ValidatingAreaCode fills this only when the form's AREA_CODE row has a key. It stays
            // -1 when the row is missing or its key is empty, and then the area check against the
            // new project is skipped.
            int iAreaId = -1;
            // This is filled the same way by ValidatingSystemCode from the SYSTEM_CODE row. A
            // value of -1 or 0 skips the ORDER_SYSTEM check.
            int iSystemId = -1;
            // Every lookup called in this handler receives this same string by ref. Branches that
            // show or throw it read whatever the latest call wrote.
            string strErrMsg = string.Empty;
            // This is reused as the result set of whichever search the branch opens: projects,
            // internal statuses, group users or approval requests. The finally block sets it to
            // null.
            DataSet oDsOrderId = null;
            DataSet dsInterStatus = new DataSet();

            // A single search object serves every branch. It receives oTools by ref, and the
            // finally block sets it to null.
            Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref oTools);
            // Provides the revision-series lookups and the document search used below. It is set
            // to null in finally.
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);

            // Receives the DOC_REV_SERIES_ID queries on ORDER_MASTER and, in the correspondence
            // branch, the picked document.
            DataSet DsDoc = null;
            // GetData takes an array of statements. This one-element array is refilled before each
            // project-series query.
            string[] strSql = new string[1];
            // This is parsed from INTERNAL_REV_NO of the first row of a revision series.
            // int.TryParse leaves 0 when that text is empty or not a number.
            int iInternalRevNo = -1;
            // This holds the new project's DOC_REV_SERIES_ID, which is compared against iRevId to
            // decide whether the revision fields must be rebuilt.
            int ichkRevSeriesId = -1;
            // This task id is handed to the document search for the correspondence reference. It
            // stays 0 when no task is set.
            int iCorrChecklistID = 0;
            // -2 stands for "no project" throughout this handler. It is also the value written
            // back to ORDER_ID when the project is cleared.
            int iNewOrderId = -2;
            string strNewDocNo = string.Empty;
            // The genealogy key is read from the GENO_KEY row after a project select or clear. If
            // it stays -1 or is not positive, the template reload at the end of the project branch
            // is skipped.
            int iGenoKeyforOrder = -1;
            DataRow[] orowGenoKey = null;
            int iOrderSelect = -1;
            string strGenoKey = string.Empty;

            DocumentTools oDocTools = new DocumentTools(ref oTools);
            DataSet ordDS = new DataSet();

            // Holds the ORDER_ID property row. The select path looks it up to write the new
            // project, and the clear path reads the old id from it before blanking it.
            DataRow[] DrNewOrderId = null;
            // The shown project number. It is passed to the document search in the correspondence
            // branch together with the numeric id.
            string strOrder = string.Empty;

            // All field branches share one catch that only logs and one finally that drops the
            // local search helpers. So a throw anywhere ends the click quietly, without the grid
            // refresh at the bottom.
            try
            {
                // The project field drives the most dependent state. Lifecycle status, revision
                // values, area, system, view selection and numbering template all follow the
                // chosen project.
                if (sPropertyFieldName == "ORDER_ID")
                {

                    // This flag is set only after both the select and the clear paths have run. It
                    // decides whether the correspondence dates are recomputed.
                    bool IsOrderIdChanged = false;
                    // The same variable is reused for the INT_REV_NO, REVISION_NO, DOC_NO and
                    // GENO_KEY rows in turn. Each Select overwrites the earlier match.
                    DataRow[] dr;

                    // Tag 0 means select. A Tag that is not numeric makes Convert.ToInt32 throw,
                    // which lands in the catch and only logs.
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                    {
                        // A fresh set is handed by ref to Get_Order, which fills it with the
                        // chosen project in its first row.
                        oDsOrderId = new DataSet();

                        // A document added for a release transmittal must stay in the
                        // transmittal's project. Without a positive transmittal project id, the
                        // search is never opened.
                        if (bNewDocForReleaseTransmittal)
                        {
                            // The search is told that it serves a release-transmittal document and
                            // is given that transmittal's project id before the id is checked
                            // below.
                            oCommonSearch.bFromRelTransDocAdd = true;
                            oCommonSearch.iRelTransOrderId = iOrderIdFromTransmittal;
                            if (iOrderIdFromTransmittal <= 0)
                            {
                                // The message text comes from the message manager by key. The
                                // handler then returns, and only the finally block runs.
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_9536"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;                                
                            }

                        }
                        // Get_Order returns 1 on success. Any other code shows its message and
                        // leaves every field unchanged.
                        int iReturnCode = oCommonSearch.Get_Order(ref oDsOrderId, false, ref strErrMsg,"",false);
                        if (iReturnCode != 1)
                        {
                            // Get_Order's error text is shown as an information message, and no
                            // property row has been touched at this point.
                            MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        else if (oDsOrderId != null && oDsOrderId.Tables.Count > 0 && oDsOrderId.Tables[0].Rows.Count > 0)
                        {
                            string[] arrGroupWise = new string[1];
                            DataSet oDSGroup = new DataSet();
                            // The project gateway is created per click with the shared oTools. It
                            // is used only to fetch the project's grouped lifecycle statuses.
                            Nucleus_GateWay.cProject oProject = new Nucleus_GateWay.cProject(ref oTools);
                            // The code starts at FinalReturnCode, so only an explicit Failure from
                            // the call below shows a message.
                            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = NucleusEnumerators.ReturnCode_Nucleus.FinalReturnCode;
                            string strNumberCode = string.Empty;
                            // Receives the lifecycle statuses grouped for the project. An empty
                            // table and a table without IS_EXISTS = 1 rows lead to different reset
                            // rules below.
                            DataSet Dsbook = new DataSet();
                            // This fetches the lifecycle statuses grouped for the picked project.
                            // The rows with IS_EXISTS = 1 are the ones the project actually
                            // allows.
                            eRetCode = oProject.GetGroupWiseLCSForProject(Convert.ToInt32(oDsOrderId.Tables[0].Rows[0]["ORDER_ID"].ToString()),oTools.LoginName,ref Dsbook, ref strErrMsg); 

                            // A failure is only reported here. Dsbook is still checked below, so
                            // the remaining steps run on whatever it holds.
                            if (eRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure)
                            {
                                // The failure text is shown, but the branch continues. If Dsbook
                                // holds no table, none of the lifecycle checks below match.
                                MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            // The project allows no lifecycle status at all. Any status already
                            // chosen is dropped, along with the user revision tied to it, and the
                            // cached revision mapping is discarded.
                            if (Dsbook != null && Dsbook.Tables.Count > 0 && Dsbook.Tables[0].Rows.Count == 0)
                            {
                                // Only the row of the current property view and view type is
                                // reset. Rows of the same field in other views keep their values.
                                DataRow[] dr1 = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='LCS_STATUS_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                if (dr1 != null && dr1.Length > 0)
                                {
                                    dr1[0]["DEFAULT_VALUE"] = string.Empty;
                                    dr1[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                                    // ActiveEditor is the project editor at this point. Setting it
                                    // to the blank status text shows empty in the cell being
                                    // edited, not in the status cell.
                                    grdviewDoc.ActiveEditor.Text = dr1[0]["DEFAULT_VALUE"].ToString();
                                }

                                // The user revision is cleared in all three of its columns. A
                                // DEFAULT_VALUE_INTERNAL_ID of 0 stands for no series.
                                dr1 = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='USER_REV_NO'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                if (dr1 != null && dr1.Length > 0)
                                {
                                    dr1[0]["DEFAULT_VALUE"] = string.Empty;
                                    dr1[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                                    dr1[0]["DEFAULT_VALUE_INTERNAL_ID"] = 0;
                                    
                                }
                                // The cached mapping is dropped. The lifecycle-status branch and
                                // the project branch of this handler refill it through
                                // GetRevisionSeriesDetailsForDocument.
                                oDsUserRevMapping = null;


                            }
                            else if (Dsbook != null && Dsbook.Tables.Count > 0 && Dsbook.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] drLCS = null;
                                // These are the statuses the project actually allows. If there are
                                // none, the branch further down instead compares against every
                                // status row in Dsbook.
                                drLCS = Dsbook.Tables[0].Select(" IS_EXISTS = 1");
                                if (drLCS != null && drLCS.Length > 0)
                                {
                                    DataRow[] drLCS2 = null;
                                    // This is the status currently on the form. Its code in
                                    // DEFAULT_VALUE_INTERNAL is used in the filter below.
                                    drLCS2 = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='LCS_STATUS_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    if (drLCS2 != null && drLCS2.Length > 0)
                                    {
                                        // This checks whether the status already on the form is
                                        // among those the new project allows. The comparison uses
                                        // the status code (DEFAULT_VALUE_INTERNAL), not the shown
                                        // description.
                                        DataRow[] LCRows = Dsbook.Tables[0].Select("STATUS_CODE = '" + drLCS2[0]["DEFAULT_VALUE_INTERNAL"].ToString() + "' AND IS_EXISTS  = 1");
                                        // The current status is not allowed in the new project, so
                                        // the status and its user revision are reset together.
                                        // That way no revision from the old series survives.
                                        if (LCRows != null && LCRows.Length == 0)
                                        {
                                            // This is the same row found just above, selected
                                            // again before it is reset.
                                            DataRow[] dr2 = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='LCS_STATUS_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                            if (dr2 != null && dr2.Length > 0)
                                            {
                                                dr2[0]["DEFAULT_VALUE"] = string.Empty;
                                                dr2[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                                                grdviewDoc.ActiveEditor.Text = dr2[0]["DEFAULT_VALUE"].ToString();
                                            }
                                            dr2 = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='USER_REV_NO'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                            if (dr2 != null && dr2.Length > 0)
                                            {
                                                dr2[0]["DEFAULT_VALUE"] = string.Empty;
                                                dr2[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                                                dr2[0]["DEFAULT_VALUE_INTERNAL_ID"] = 0;

                                            }
                                            oDsUserRevMapping = null;
                                        
                                        }
                                        else if (LCRows != null && LCRows.Length > 0)
                                        {
                                            
                                            // This is the still-valid status row. Its code is used
                                            // to look up the status master and see whether the
                                            // status brings its own revision series.
                                            DataRow[] DRLCS = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='LCS_STATUS_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                            
                                            string[] arrSq2 = new string[1];
                                            DataSet dslcs = new DataSet();
                                            if (DRLCS != null && DRLCS.Length > 0)
                                            {
                                                // Quotes in the status code are doubled so the
                                                // literal stays intact inside the N'...' SQL string.
                                                arrSq2[0] = "*,SELECT * FROM LIFECYCLE_STATUS_MASTER WHERE STATUS_CODE =  N'" + DRLCS[0]["DEFAULT_VALUE_INTERNAL"]?.ToString().Replace("'", "''") + "'";
                                                // GetData returns 1 on success. Only then, and with
                                                // at least one row, is the status master row used.
                                                iCheckOut = oTools.GetData(oTools.Native, arrSq2, ref dslcs, ref strErrMsg);
                                                if (iCheckOut == 1 && dslcs != null && dslcs.Tables.Count > 0 && dslcs.Tables[0].Rows.Count > 0)
                                                {
                                                    int iRevSeriesIsDefault = -1;
                                                    // int.TryParse writes 0 when the text is empty or
                                                    // not a number. So a status whose REV_SERIES_ID is
                                                    // empty also counts as using the default series
                                                    // below.
                                                    int.TryParse(dslcs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString().Trim(), out iRevSeriesIsDefault);

                                                    // REV_SERIES_ID of 0 marks a status without its own
                                                    // series. A status with its own series keeps its
                                                    // revision values untouched.
                                                    if (iRevSeriesIsDefault == 0) // default rev series
                                                    {
                                                        int iOrderId = -1;
                                                        // The project id is taken again from the search
                                                        // result. int.TryParse writes 0 on bad text, and 0
                                                        // skips the series lookup.
                                                        if (oDsOrderId != null && oDsOrderId.Tables.Count > 0 && oDsOrderId.Tables[0].Rows.Count > 0)
                                                            int.TryParse(oDsOrderId.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);

                                                        if (iOrderId > 0)
                                                        {
                                                            int iOrderRevSeriesId = -1;
                                                            // This reads the revision series that the chosen
                                                            // project assigns to its documents.
                                                            strSql[0] = "*,SELECT DOC_REV_SERIES_ID  FROM ORDER_MASTER WHERE ORDER_ID =" + iOrderId + "";
                                                            iCheckOut = oTools.GetData(oTools.Native, strSql, ref DsDoc, ref strErrMsg);
                                                            // If the project's series cannot be read, the rest
                                                            // of the project selection is abandoned. Area,
                                                            // system and view updates below are skipped as well.
                                                            if ((iCheckOut == -1 || DsDoc == null || DsDoc.Tables.Count == 0 || DsDoc.Tables[0].Rows.Count == 0)) { return; }
                                                            // This is the project's series id. int.TryParse
                                                            // leaves 0 when the column is empty.
                                                            int.TryParse(DsDoc.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString(), out iOrderRevSeriesId);

                                                            // The form-level mapping is overwritten by ref with
                                                            // the rows of that series. Later lifecycle-status
                                                            // picks compare the user's revision against it.
                                                            iCheckOut = oDocumentTools.GetRevisionSeriesDetailsForDocument(iOrderRevSeriesId, ref oDsUserRevMapping, ref strErrMsg);
                                                            if (iCheckOut == 1 && oDsUserRevMapping != null && oDsUserRevMapping.Tables.Count > 0 && oDsUserRevMapping.Tables[0].Rows.Count > 0)
                                                            {
                                                                // REV_NO_VALUE is the row that shows the revision
                                                                // the user works with. It is filled from the first
                                                                // row of the series.
                                                                DataRow[] drInt = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                                                if (drInt != null && drInt.Length > 0)
                                                                {
                                                                    // An empty EXTERNAL_REV_NO or INTERNAL_REV_NO leaves
                                                                    // the previous value in place rather than blanking
                                                                    // it. The first row of the series is taken as the
                                                                    // starting revision.
                                                                    if (oDsUserRevMapping.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString().Length > 0)
                                                                        drInt[0]["DEFAULT_VALUE"] = oDsUserRevMapping.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();

                                                                    if (oDsUserRevMapping.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString().Length > 0)
                                                                        drInt[0]["DEFAULT_VALUE_INTERNAL"] = Convert.ToInt32(oDsUserRevMapping.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString());

                                                                    // The series id is stored next to the revision
                                                                    // values so that the row records which series they
                                                                    // came from.
                                                                    drInt[0]["DEFAULT_VALUE_INTERNAL_ID"] = iOrderRevSeriesId;
                                                                    // iRevId records which series the revision fields
                                                                    // now belong to. The comparison after the area and
                                                                    // system checks uses it to decide whether the series
                                                                    // changed.
                                                                    iRevId = iOrderRevSeriesId;
                                                                }
                                                            }
                                                        }


                                                    }


                                                }
                                            }

                                        }
                                    }
                                }
                                else if (drLCS != null && drLCS.Length == 0)
                                {
                                    DataRow[] DRLCS = null;
                                    // This branch runs when the project has status rows but none
                                    // with IS_EXISTS = 1. The form's current status is looked up
                                    // among all of them.
                                    DRLCS = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='LCS_STATUS_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    if (DRLCS != null && DRLCS.Length > 0)
                                    {
                                        // This branch matches on DEFAULT_VALUE (the shown text),
                                        // while the IS_EXISTS branch matches on
                                        // DEFAULT_VALUE_INTERNAL (the code).
                                        DataRow[] LCRows = Dsbook.Tables[0].Select("STATUS_CODE = '" + DRLCS[0]["DEFAULT_VALUE"].ToString() + "'");
                                        // When no status row matches, the status and its user
                                        // revision are reset as in the other branches, and the
                                        // cached mapping is dropped.
                                        if (LCRows != null && LCRows.Length == 0)
                                        {
                                            DataRow[] dr2 = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='LCS_STATUS_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                            if (dr2 != null && dr2.Length > 0)
                                            {
                                                // Both the shown text and the code are blanked, so a
                                                // later save sees no status at all.
                                                dr2[0]["DEFAULT_VALUE"] = string.Empty;
                                                dr2[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                                                grdviewDoc.ActiveEditor.Text = dr2[0]["DEFAULT_VALUE"].ToString();
                                            }
                                            dr2 = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='USER_REV_NO'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                            if (dr2 != null && dr2.Length > 0)
                                            {
                                                dr2[0]["DEFAULT_VALUE"] = string.Empty;
                                                dr2[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                                                dr2[0]["DEFAULT_VALUE_INTERNAL_ID"] = 0;

                                            }
                                            oDsUserRevMapping = null;
                                            
                                        }
                                    }
                                }

                            }

                            // For the Area Stuff
                            ValidatingAreaCode(ref iAreaId);
                            // A value of 0 or less means no area is set, so there is nothing to
                            // validate.
                            if (iAreaId > 0)
                            {
                                string[] strChkSql = new string[1];
                                DataSet oDsChkAreaSystem = new DataSet();
                                // The new project id comes from the search result, not from the
                                // form. An area is kept only if ORDER_AREA links it to that
                                // project.
                                strChkSql[0] = "*,SELECT* FROM ORDER_AREA WHERE ORDER_ID = " + Convert.ToInt32(oDsOrderId.Tables[0].Rows[0]["ORDER_ID"].ToString()) + " AND ORD_AREA_ID = " + iAreaId + "";
                                iCheckOut = oTools.GetData(oTools.Native, strChkSql, ref oDsChkAreaSystem, ref strErrMsg);
                                // The area is cleared only when the query succeeded and returned
                                // no rows. A failed query keeps the area as it was.
                                if (iCheckOut == 1 && oDsChkAreaSystem != null && oDsChkAreaSystem.Tables.Count > 0 && oDsChkAreaSystem.Tables[0].Rows.Count == 0)
                                {
                                    DataRow[] drAreaCode = null;
                                    // AREA_CODE and AREA_DESCRIPTION are cleared as a pair, so the
                                    // code and its description cannot disagree.
                                    drAreaCode = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='AREA_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    if (drAreaCode != null && drAreaCode.Length > 0)
                                    {
                                        drAreaCode[0]["DEFAULT_VALUE"] = string.Empty;
                                        drAreaCode[0]["DEFAULT_VALUE_INTERNAL"] = null;
                                        // AcceptChanges marks the property rows unchanged, so
                                        // these resets are not tracked as edits.
                                        oDsDOCpropCommon.AcceptChanges();
                                    }

                                    DataRow[] drAreaDesc = null;
                                    // The description row is cleared in the same way.
                                    // AcceptChanges runs again after each row that is found.
                                    drAreaDesc = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='AREA_DESCRIPTION'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    if (drAreaDesc != null && drAreaDesc.Length > 0)
                                    {
                                        drAreaDesc[0]["DEFAULT_VALUE"] = string.Empty;
                                        drAreaDesc[0]["DEFAULT_VALUE_INTERNAL"] = null;
                                        oDsDOCpropCommon.AcceptChanges();
                                    }
                                }
                            }

                            // For the System Stuff
                            ValidatingSystemCode(ref iSystemId);
                            if (iSystemId > 0)
                            {
                                string[] strChkSql = new string[1];
                                DataSet oDsChkAreaSystem = new DataSet();
                                // This is the same test for the system: ORDER_SYSTEM must link the
                                // system id to the new project, or both system rows are cleared.
                                strChkSql[0] = "*,SELECT* FROM ORDER_SYSTEM WHERE ORDER_ID = " + Convert.ToInt32(oDsOrderId.Tables[0].Rows[0]["ORDER_ID"].ToString()) + " AND ORD_SYS_ID = " + iSystemId + "";
                                iCheckOut = oTools.GetData(oTools.Native, strChkSql, ref oDsChkAreaSystem, ref strErrMsg);
                                if (iCheckOut == 1 && oDsChkAreaSystem != null && oDsChkAreaSystem.Tables.Count > 0 && oDsChkAreaSystem.Tables[0].Rows.Count == 0)
                                {
                                    DataRow[] drSystemCode = null;
                                    // As with the area, a query that failed (iCheckOut other than
                                    // 1) keeps the system unchanged.
                                    drSystemCode = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='SYSTEM_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    if (drSystemCode != null && drSystemCode.Length > 0)
                                    {
                                        drSystemCode[0]["DEFAULT_VALUE"] = string.Empty;
                                        drSystemCode[0]["DEFAULT_VALUE_INTERNAL"] = null;
                                        oDsDOCpropCommon.AcceptChanges();
                                    }

                                    DataRow[] drSystemDesc = null;
                                    // The system description row is named
                                    // ORDER_SYSTEM_DESCRIPTION. It is cleared along with
                                    // SYSTEM_CODE.
                                    drSystemDesc = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_SYSTEM_DESCRIPTION'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    if (drSystemDesc != null && drSystemDesc.Length > 0)
                                    {
                                        drSystemDesc[0]["DEFAULT_VALUE"] = string.Empty;
                                        drSystemDesc[0]["DEFAULT_VALUE_INTERNAL"] = null;
                                        oDsDOCpropCommon.AcceptChanges();
                                    }
                                }
                            }

                            // oSelectedDataRows holds the focused property row. The project number
                            // is written back only when a row is focused.
                            if (oSelectedDataRows != null && oSelectedDataRows.Length > 0)
                            {
                                // This is the only place where the select path sets iNewOrderId.
                                // int.TryParse writes 0 for bad text, and 0 then counts as no
                                // project in the checks below.
                                int.TryParse(oDsOrderId.Tables[0].Rows[0]["ORDER_ID"].ToString().Trim(), out iNewOrderId);

                                // This collects the ids of every loaded view so that the
                                // project-view query can be limited to them.
                                string strViewIds = string.Empty;
                                if (oDsViewsCommon != null && oDsViewsCommon.Tables.Count > 0 && oDsViewsCommon.Tables[0].Rows.Count > 0)
                                {
                                    // Example: with views 3, 7 and 9 loaded, strViewIds becomes
                                    // "3,7,9" and is used in the IN list below. With no views
                                    // loaded it stays empty, and the query's IN () is invalid SQL.
                                    for (int nVCount = 0; nVCount < oDsViewsCommon.Tables[0].Rows.Count; nVCount++)
                                    {
                                        // The first id is taken bare and later ids get a leading
                                        // comma, so the list has no trailing comma.
                                        if (strViewIds == string.Empty)
                                            strViewIds = oDsViewsCommon.Tables[0].Rows[nVCount]["VIEW_ID"].ToString();
                                        else
                                            strViewIds = strViewIds + "," + oDsViewsCommon.Tables[0].Rows[nVCount]["VIEW_ID"].ToString();
                                    }
                                }

                                // The view switch is tried only for a real project id.
                                if (iNewOrderId > 0)
                                {
                                    string[] strAr = new string[1];
                                    DataSet dsViewName = new DataSet();
                                    // Joins the genealogy views with the views assigned to the new
                                    // project. Only views that are both loaded on the form and
                                    // linked to the project come back.
                                    strAr[0] = "*, SELECT OGV.VIEW_ID,OGV.VIEW_NAME FROM OBJECT_GENO_VIEWS OGV \n" +
                                                "INNER JOIN PROJECT_VIEW PV ON OGV.VIEW_ID=PV.VIEW_ID WHERE PV.ORDER_ID=" + iNewOrderId + " and PV.VIEW_ID IN (" + strViewIds + ")";

                                    // This test accepts any positive return code from GetData,
                                    // unlike most other calls here, which require exactly 1.
                                    if (oTools.GetData(oTools.Native, strAr, ref dsViewName, ref strErrMsg) > 0)
                                    {

                                        if (dsViewName != null && dsViewName.Tables.Count > 0 && dsViewName.Tables[0].Rows.Count > 0)
                                        {
                                            // Only the first view linked to the new project is
                                            // applied. It becomes the current view and project,
                                            // and its check box is ticked.
                                            if (Convert.ToInt32(dsViewName.Tables[0].Rows[0]["VIEW_ID"].ToString()) > 0)
                                            {
                                                // iViewID and iOrderID are form-level state. After
                                                // this the form works in the first linked view and
                                                // the new project.
                                                iViewID = Convert.ToInt32(dsViewName.Tables[0].Rows[0]["VIEW_ID"].ToString());
                                                iOrderID = iNewOrderId;
                                                // SelectCheckEdit receives the view id that was just
                                                // stored. It is called only when that id is
                                                // positive.
                                                SelectCheckEdit(Convert.ToInt32(dsViewName.Tables[0].Rows[0]["VIEW_ID"].ToString()));
                                            }
                                        }
                                    }
                                }



                                // The ORDER_ID row of the current property view receives the
                                // chosen project.
                                DrNewOrderId = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                if (DrNewOrderId != null && DrNewOrderId.Length > 0)
                                {
                                    // ORDER_NO is shown to the user, and ORDER_ID is kept as the
                                    // key that other handlers parse back with int.TryParse.
                                    DrNewOrderId[0]["DEFAULT_VALUE"] = oDsOrderId.Tables[0].Rows[0]["ORDER_NO"].ToString().Trim();
                                    DrNewOrderId[0]["DEFAULT_VALUE_INTERNAL"] = oDsOrderId.Tables[0].Rows[0]["ORDER_ID"].ToString().Trim();
                                    // The grid data source is refreshed after the row is written,
                                    // and only then is the editor text set to the project number.
                                    grdDocProperties.RefreshDataSource();
                                    // The open editor shows the project number, so the cell does
                                    // not fall back to old text when editing ends.
                                    grdviewDoc.ActiveEditor.Text = DrNewOrderId[0]["DEFAULT_VALUE"].ToString();

                                }

                                
                                

                            }



                            // iNewOrderId is still -2 when no property row was focused. The query
                            // then finds no project and the handler returns here.
                            strSql[0] = "*,SELECT DOC_REV_SERIES_ID  FROM ORDER_MASTER WHERE ORDER_ID =" + iNewOrderId + "";
                            // A failed read or an empty result ends the click here. The view, area
                            // and system changes made above remain in the rows.
                            iCheckOut = oTools.GetData(oTools.Native, strSql, ref DsDoc, ref strErrMsg);
                            if ((iCheckOut == -1 || DsDoc == null || DsDoc.Tables.Count == 0 || DsDoc.Tables[0].Rows.Count == 0)) { return; }
                            // int.TryParse writes 0 when DOC_REV_SERIES_ID is empty. Example:
                            // iRevId 4 and a project series of 0 still differ, so the rebuild
                            // below runs.
                            int.TryParse(DsDoc.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString(), out ichkRevSeriesId);

                            // The project's revision series differs from the one the revision
                            // fields were last filled from. The revision fields are rebuilt from
                            // that series, from the genealogy series, or from the default series,
                            // in that order.
                            if (ichkRevSeriesId != iRevId)
                            {
                                // The form-level oDsDocRevSeries is overwritten with the project's
                                // series rows. The unchanged-series branch further down also reads
                                // it.
                                iCheckOut = oDocumentTools.GetRevisionSeriesDetailsForDocument(ichkRevSeriesId, ref oDsDocRevSeries, ref strErrMsg);
                                if (iCheckOut == -1 || oDsDocRevSeries == null || oDsDocRevSeries.Tables.Count == 0 || oDsDocRevSeries.Tables[0].Rows.Count == 0)
                                {
                                    // The project's series has no details. The series tied to the
                                    // document's genealogy key is tried next, and ichkRevSeriesId
                                    // is overwritten with whatever series it returns.
                                    iCheckOut = oDocumentTools.GetGenealogyRevisionSeries(iDOC_GENO_Key, ref ichkRevSeriesId, ref oDsDocRevSeries, ref strErrMsg);
                                    // The genealogy series is used only if it returned rows.
                                    // Otherwise the default series is tried.
                                    if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                    {
                                        // INT_REV_NO takes the first revision of the genealogy
                                        // series, and iRevId records that series.
                                        dr = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='INT_REV_NO' AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                        if (dr != null && dr.Length > 0)
                                        {
                                            int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString(), out iInternalRevNo);
                                            dr[0]["DEFAULT_VALUE"] = oDsDocRevSeries.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                            dr[0]["DEFAULT_VALUE_INTERNAL"] = iInternalRevNo;
                                            dr[0]["DEFAULT_VALUE_INTERNAL_ID"] = ichkRevSeriesId;
                                            iRevId = ichkRevSeriesId;
                                        }
                                    }
                                    else
                                    {
                                        // Neither the project nor the genealogy gives a series, so
                                        // the default series is used. The current internal
                                        // revision number is kept if the default series contains
                                        // it.
                                        iCheckOut = oDocumentTools.DefaultRevisionSeries(ref oDsDocRevSeries);
                                        // An empty default series ends the click here, before the
                                        // GENO_KEY and template steps below.
                                        if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                        {
                                            int iCurrentRevVal = -1;
                                            // The current revision row supplies the internal
                                            // number to look up in the default series.
                                            dr = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REVISION_NO'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                            if (dr != null && dr.Length > 0)
                                            {
                                                // int.TryParse sets iCurrentRevVal to 0 when the
                                                // row's key is empty or not a number. The value
                                                // stays -1 only when no REVISION_NO row exists.
                                                int.TryParse(dr[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iCurrentRevVal);
                                            }
                                            // Example: if REVISION_NO holds internal value 2, the
                                            // default-series row with INTERNAL_REV_NO = 2 supplies
                                            // the external number and series id. If REVISION_NO is
                                            // empty, -1 is used and usually matches nothing,
                                            // leaving the field unchanged.
                                            DataRow[] drRevValues = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=" + iCurrentRevVal + "");
                                            // If no default-series row has that internal number,
                                            // REVISION_NO and iRevId keep their values.
                                            if (drRevValues != null && drRevValues.Length > 0)
                                            {

                                                // REV_SERIES_ID of the matching row becomes the
                                                // series id stored with the revision. int.TryParse
                                                // writes 0 if it is empty.
                                                int.TryParse(drRevValues[0]["REV_SERIES_ID"].ToString(), out iRevSeriesId);
                                                if (dr != null && dr.Length > 0)
                                                {
                                                    // The external and internal numbers are copied as
                                                    // raw column values, without the string and int
                                                    // conversions used elsewhere.
                                                    dr[0]["DEFAULT_VALUE"] = drRevValues[0]["EXTERNAL_REV_NO"];
                                                    dr[0]["DEFAULT_VALUE_INTERNAL"] = drRevValues[0]["INTERNAL_REV_NO"];
                                                    dr[0]["DEFAULT_VALUE_INTERNAL_ID"] = iRevSeriesId;
                                                    iRevId = iRevSeriesId;
                                                }
                                            }
                                        }
                                        else return;

                                    }
                                }
                                else
                                {
                                    //For Issue While selction of different order wrong revision selection is made.
                                    //This merely is to check wether the rev vales choosen continue to remain same for that revision series. Does not involve alteration of revision series for a renumbered doc                                
                                    DataRow[] drUsrRev = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    // REV_NO_VALUE is checked only when the row exists. Its shown
                                    // external revision is looked up in the series loaded above.
                                    if (drUsrRev != null && drUsrRev.Length > 0)
                                    {
                                        // The external revision is searched for by its exact text.
                                        // Example: a value of "B" is kept only if some series row
                                        // has EXTERNAL_REV_NO 'B'.
                                        DataRow[] droneObj = null;                                        
                                        // The series is unchanged, so only the user's chosen
                                        // external revision is checked. It is blanked when the
                                        // series has no such value, and kept otherwise.
                                        droneObj = oDsDocRevSeries.Tables[0].Select("EXTERNAL_REV_NO ='" + drUsrRev[0]["DEFAULT_VALUE"].ToString() + "'");
                                        // Only DEFAULT_VALUE is blanked. The internal number and
                                        // series id of REV_NO_VALUE stay as they were.
                                        if (droneObj != null && droneObj.Length == 0)
                                        {                                                                                        
                                            drUsrRev[0]["DEFAULT_VALUE"] = string.Empty;                           
                                        }
                                    }

                                    // INT_REV_NO is always reset to the first revision of the
                                    // series, even when the series did not change.
                                    dr = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='INT_REV_NO' AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    if (dr != null && dr.Length > 0)
                                    {
                                        // The first row of the unchanged series gives the internal
                                        // number. int.TryParse leaves 0 if that row's value is
                                        // empty.
                                        int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString(), out iInternalRevNo);
                                        dr[0]["DEFAULT_VALUE"] = oDsDocRevSeries.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                        dr[0]["DEFAULT_VALUE_INTERNAL"] = iInternalRevNo;
                                        dr[0]["DEFAULT_VALUE_INTERNAL_ID"] = ichkRevSeriesId;
                                        iRevId = ichkRevSeriesId;
                                    }


                                    
                                    
                                }
                            }
                            // AcceptChanges runs once after the whole project cascade, so the grid
                            // sees the rows as unchanged.
                            oDsDOCpropCommon.AcceptChanges();
                        }
                    }
                    else if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 1)
                    {


                        // The old project id starts at -2. It stays -2 when there is no ORDER_ID
                        // row, and in that case the numbering check below is skipped.
                        int iLastOrderID = -2;
                        DrNewOrderId = null;
                        // The clear path finds the project row by the same view filter that the
                        // select path used.
                        DrNewOrderId = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (DrNewOrderId != null && DrNewOrderId.Length > 0)
                        {
                            // The old project id is read before it is overwritten, because it
                            // decides below whether the document number has to be cleared.
                            int.TryParse(DrNewOrderId[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iLastOrderID);

                            // The shown project number is blanked. The key is written on the next
                            // line.
                            DrNewOrderId[0]["DEFAULT_VALUE"] = string.Empty;
                            // -2 is written instead of an empty string, so any code that parses
                            // this value still reads "no project".
                            DrNewOrderId[0]["DEFAULT_VALUE_INTERNAL"] = -2;
                            // The editor of the project cell is emptied, so the cleared value
                            // stays when editing ends.
                            grdviewDoc.ActiveEditor.Text = DrNewOrderId[0]["DEFAULT_VALUE"].ToString();



                        }

                        DataRow[] drArea = null;
                        // Area, area description, system and system description depend on the
                        // project, so all four are blanked with it.
                        drArea = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='AREA_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drArea != null && drArea.Length > 0)
                        {
                            drArea[0]["DEFAULT_VALUE"] = string.Empty;
                            // The key is set to null here, while ClearArea further down writes an
                            // empty string for the same column.
                            drArea[0]["DEFAULT_VALUE_INTERNAL"] = null;
                            // Every clear writes to ActiveEditor, which is the project editor.
                            // Only the last assignment is visible, and all of them are empty.
                            grdviewDoc.ActiveEditor.Text = drArea[0]["DEFAULT_VALUE"].ToString();

                        }

                        DataRow[] drAreaDesc = null;
                        drAreaDesc = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='AREA_DESCRIPTION'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drAreaDesc != null && drAreaDesc.Length > 0)
                        {
                            drAreaDesc[0]["DEFAULT_VALUE"] = string.Empty;
                            drAreaDesc[0]["DEFAULT_VALUE_INTERNAL"] = null;
                            grdviewDoc.ActiveEditor.Text = drAreaDesc[0]["DEFAULT_VALUE"].ToString();
                        }

                        DataRow[] drSystem = null;
                        drSystem = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='SYSTEM_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drSystem != null && drSystem.Length > 0)
                        {
                            drSystem[0]["DEFAULT_VALUE"] = string.Empty;
                            drSystem[0]["DEFAULT_VALUE_INTERNAL"] = null;
                            grdviewDoc.ActiveEditor.Text = drSystem[0]["DEFAULT_VALUE"].ToString();
                        }

                        DataRow[] drSysDesc = null;
                        drSysDesc = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_SYSTEM_DESCRIPTION'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drSysDesc != null && drSysDesc.Length > 0)
                        {
                            drSysDesc[0]["DEFAULT_VALUE"] = string.Empty;
                            drSysDesc[0]["DEFAULT_VALUE_INTERNAL"] = null;
                            grdviewDoc.ActiveEditor.Text = drSysDesc[0]["DEFAULT_VALUE"].ToString();
                        }
                        // The lifecycle status is cleared with the project, because status lists
                        // are filtered per project.
                        DataRow[] drLcs = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='LCS_STATUS_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drLcs != null && drLcs.Length > 0)
                        {
                            drLcs[0]["DEFAULT_VALUE"] = string.Empty;
                            drLcs[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                            grdviewDoc.ActiveEditor.Text = drLcs[0]["DEFAULT_VALUE"].ToString();
                        }

                        // The same variable now holds the USER_REV_NO row. Its series id is reset
                        // to 0 together with both values.
                        drLcs = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='USER_REV_NO'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drLcs != null && drLcs.Length > 0)
                        {
                            drLcs[0]["DEFAULT_VALUE"] = string.Empty;
                            drLcs[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                            drLcs[0]["DEFAULT_VALUE_INTERNAL_ID"] = 0;

                        }
                        // Without a project there is no cached revision mapping. It is rebuilt by
                        // the next project or status pick.
                        oDsUserRevMapping = null;
                        // The document number is blanked only when the old project uses a
                        // numbering template (PROJECT_NUM_TMPL_ID > 0) and does not allow changing
                        // the numbering logic. A number built from that template no longer fits
                        // once the project is gone.
                        if (iLastOrderID > 0)
                        {
                            strSql = null;
                            // A fresh one-element array replaces strSql before this query.
                            strSql = new string[1];
                            DataSet dscanChangeNumberingLogic = new DataSet();
                            int iCanChange = -1;
                            int iProTemplateID = -1;
                            // DP_LEVEL_PROJECT is joined through the old project's GENO_KEY to
                            // read its numbering rules.
                            strSql[0] = "*,SELECT CAN_CHANGE_NUM_LOGIC,PROJECT_NUM_TMPL_ID  from DP_LEVEL_PROJECT DLP INNER JOIN ORDER_master OM ON  DLP.GENO_KEY = OM.GENO_KEY  WHERE OM.ORDER_ID =" + iLastOrderID;
                            iCheckOut = oTools.GetData(oTools.Native, strSql, ref dscanChangeNumberingLogic, ref strErrMsg);
                            if (iCheckOut == 1 && dscanChangeNumberingLogic != null && dscanChangeNumberingLogic.Tables.Count > 0 && dscanChangeNumberingLogic.Tables[0].Rows.Count > 0)
                            {
                                // int.TryParse writes 0 for empty text, so a missing
                                // CAN_CHANGE_NUM_LOGIC counts as 0.
                                int.TryParse(dscanChangeNumberingLogic.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCanChange);
                                int.TryParse(dscanChangeNumberingLogic.Tables[0].Rows[0]["PROJECT_NUM_TMPL_ID"].ToString(), out iProTemplateID);
                                // Example: CAN_CHANGE_NUM_LOGIC 0 and PROJECT_NUM_TMPL_ID 5 blank
                                // DOC_NO. A value of 1, or a template id of 0, keeps the number.
                                if (iCanChange == 0 && iProTemplateID > 0)
                                {                                    
                                    dr = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_NO'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    if (dr != null && dr.Length > 0)
                                    {
                                        
                                        // Only the shown document number is blanked.
                                        // DEFAULT_VALUE_INTERNAL of DOC_NO is left as it was.
                                        dr[0]["DEFAULT_VALUE"] = string.Empty;
                                    }
                                }
                            }
                        }

                        // Without a project, revisions fall back to the genealogy series when a
                        // genealogy key is set (not -1). Otherwise no revision fields are reset
                        // here.
                        if (iDOC_GENO_Key != -1)
                        {
                            // GetGenealogyRevisionSeries writes the series id into this variable
                            // by ref.
                            int ichkRevId = -1;

                            iCheckOut = oDocumentTools.GetGenealogyRevisionSeries(iDOC_GENO_Key, ref ichkRevId, ref oDsDocRevSeries, ref strErrMsg);
                            if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                            {
                                dr = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='INT_REV_NO' AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                if (dr != null && dr.Length > 0)
                                {
                                    // INT_REV_NO takes the first revision of the genealogy series,
                                    // and iRevId records the series id returned by the call.
                                    int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString(), out iInternalRevNo);
                                    dr[0]["DEFAULT_VALUE"] = oDsDocRevSeries.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                    dr[0]["DEFAULT_VALUE_INTERNAL"] = iInternalRevNo;
                                    dr[0]["DEFAULT_VALUE_INTERNAL_ID"] = ichkRevId;
                                    iRevId = ichkRevId;
                                }


                                // The user revision row is looked up with a space before AND here.
                                // The filter means the same as elsewhere.
                                DataRow[] drUsrRev = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REV_NO_VALUE' AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                if (drUsrRev != null && drUsrRev.Length > 0)
                                {
                                    // The user's external revision belongs to the previous series,
                                    // so it is blanked once the genealogy series is applied.
                                    drUsrRev[0]["DEFAULT_VALUE"] = string.Empty;
                                }
                            }
                            else
                            {
                                // This branch runs when a genealogy key exists but yields no
                                // series. The default series is used, keeping the current internal
                                // revision if the series has it.
                                iCheckOut = oDocumentTools.DefaultRevisionSeries(ref oDsDocRevSeries);
                                // The default series is used only when it has rows. If it has
                                // none, nothing further changes in this path.
                                if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                {
                                    int iCurrentRevVal = -1;
                                    // As in the select path, the current REVISION_NO internal
                                    // value picks the matching default-series row.
                                    dr = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REVISION_NO'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    if (dr != null && dr.Length > 0)
                                    {
                                        int.TryParse(dr[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iCurrentRevVal);
                                    }
                                    DataRow[] drRevValues = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=" + iCurrentRevVal + "");
                                    if (drRevValues != null && drRevValues.Length > 0)
                                    {

                                        // The matching row's REV_SERIES_ID is stored with the
                                        // revision values, and iRevId follows it.
                                        int.TryParse(drRevValues[0]["REV_SERIES_ID"].ToString(), out iRevSeriesId);
                                        if (dr != null && dr.Length > 0)
                                        {
                                            dr[0]["DEFAULT_VALUE"] = drRevValues[0]["EXTERNAL_REV_NO"];
                                            dr[0]["DEFAULT_VALUE_INTERNAL"] = drRevValues[0]["INTERNAL_REV_NO"];
                                            dr[0]["DEFAULT_VALUE_INTERNAL_ID"] = iRevSeriesId;
                                            iRevId = iRevSeriesId;
                                        }
                                    }
                                }
                            } //if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)

                        }
                    }
                    // This selects by FIELD_NAME only, so the first GENO_KEY row in any view is
                    // used. The key is read from that row's GENO_KEY column, not from
                    // DEFAULT_VALUE.
                    dr = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='GENO_KEY'");

                    // No GENO_KEY row, or an unparseable key, leaves iGenoKeyforOrder at -1 or 0,
                    // and the template reload is skipped.
                    if (dr != null && dr.Length > 0)
                    {
                        // The key is parsed from the row's own GENO_KEY column.
                        int.TryParse(dr[0]["GENO_KEY"].ToString(), out iGenoKeyforOrder);
                    }

                    // A select that returned no new project (iNewOrderId <= 0 with Tag 0) is not
                    // treated as a change. A clear counts as a change whenever a project was set
                    // before.
                    if (iOrderID != iNewOrderId)
                    {
                        // Example: iOrderID 5 and a picked project 8 mark a change. A clear with
                        // iOrderID 5 also marks one, because iNewOrderId stays -2 in the clear
                        // path.
                        IsOrderIdChanged = true;
                        // Tag 0 with no new project is the case where no property row was focused.
                        // That is not counted as a change.
                        if (iNewOrderId <= 0 && (e.Button.Tag != null && oTools.ConvertToInt(e.Button.Tag.ToString()) == 0))
                            IsOrderIdChanged = false;
                    }

                    // The project id is taken over, and the templates are reloaded, only when the
                    // document has a positive genealogy key.
                    if(iGenoKeyforOrder > 0)
                    {
                        // The && binds before the ||. The current project is taken over on every
                        // clear, and on a select only when a real project was chosen.
                        if ((e.Button.Tag != null && (oTools.ConvertToInt(e.Button.Tag.ToString()) == 1 || oTools.ConvertToInt(e.Button.Tag.ToString()) == 0 && iNewOrderId > 0)))
                            iOrderID = iNewOrderId;
                        // The default template details are reloaded for the genealogy key even
                        // when the project did not change.
                        GetDefaultTemplateDtls(iGenoKeyforOrder, iNewOrderId);
                    }
                            

                    // Correspondence dates are recomputed only when the project actually changed.
                    if (IsOrderIdChanged)
                        SetDateForCorrespondance();
                    
                }
                else if (sPropertyFieldName == "DOC_NO")
                {
                    // Only the select button does anything for DOC_NO. The clear button falls
                    // through to the grid refresh.
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                    {
                        // A generated number is only displayed when the user has not typed one.
                        // Any error text from the generator stops the handler before the grid
                        // refresh.
                        if (sTypedDocumentNo.Length == 0)
                        {
                            // DisplayDocumentNumber reports problems through strErrMsg, which is
                            // empty at this point in this branch.
                            DisplayDocumentNumber(ref strErrMsg);
                            if (strErrMsg.Length > 0)
                            {
                                MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }

                }
                else if (sPropertyFieldName == "INT_APPR_STATUS_CODE")
                {
                    //Default Value takes the values of the selected Status,Based on Property Field Name.
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                    {
                        // The message is reset, and a fresh result set is created for the
                        // internal-status search.
                        strErrMsg = string.Empty;
                        oDsOrderId = new DataSet();
                        DataRow[] drIntStatus = null;
                        // Internal statuses are listed per project. -2 is passed when the grid has
                        // no project row, and a project value that does not parse leaves 0.
                        drIntStatus = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drIntStatus != null && drIntStatus.Length > 0)
                        {
                            // int.TryParse writes 0 when the project key is empty. Unlike the
                            // other branches, 0 is passed on unchanged here.
                            int.TryParse(drIntStatus[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iNewOrderId);
                        }
                        else
                        {
                            //Condition added for issue during renumbring without order
                            iNewOrderId = -2;
                        }
                        // The status search is limited to the project id worked out above.
                        iCheckOut = oCommonSearch.Get_InternalStatus(ref oDsOrderId, ref strErrMsg, iNewOrderId);
                        if (iCheckOut != 1)
                        {
                            // The exception goes to the catch below, which only logs it. The user
                            // sees no message for a failed status search.
                            throw new Exception(strErrMsg);
                        }
                        // An empty result leaves all status rows as they are and skips the grid
                        // refresh through the return at the end.
                        if (oDsOrderId != null && oDsOrderId.Tables.Count > 0 && oDsOrderId.Tables[0].Rows.Count > 0)
                        {

                            DataRow[] drStatus = null;
                            // The status code row of the current view receives the picked status.
                            drStatus = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='INT_APPR_STATUS_CODE' AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                            if (drStatus != null && drStatus.Length > 0)
                            {
                                // The status code is written as both the shown text and the key.
                                drStatus[0]["DEFAULT_VALUE"] = oDsOrderId.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString().Trim();
                                drStatus[0]["DEFAULT_VALUE_INTERNAL"] = oDsOrderId.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString().Trim();
                                grdviewDoc.ActiveEditor.Text = drStatus[0]["DEFAULT_VALUE"].ToString();
                            }

                            // The description and revision-required rows are selected without a
                            // view filter. The first matching row in any view is updated.
                            DataRow[] drIntStatusDesc = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='INTR_STAT_DESC'");
                            // The description row gets only its shown text. Its
                            // DEFAULT_VALUE_INTERNAL is not touched.
                            if (drIntStatusDesc.Length > 0)
                            {
                                drIntStatusDesc[0]["DEFAULT_VALUE"] = oDsOrderId.Tables[0].Rows[0]["INTR_STAT_DESC"].ToString().Trim();
                            }

                            DataRow[] drRevReq = null;
                            drRevReq = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REV_REQ_INTERNAL'");
                            if (drRevReq.Length > 0)
                            {
                                // Revision-required is set only when both the flag and the status
                                // code are present. A flag of 0 blanks the field, and any other
                                // number shows "Yes" and stores 1.
                                if (oDsOrderId.Tables[0].Rows[0]["REVISION_REQUIRED"].ToString() != string.Empty && oDsOrderId.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString() != string.Empty)
                                {
                                    // A non-numeric REVISION_REQUIRED makes Convert.ToInt32 throw,
                                    // and the catch only logs it.
                                    if (Convert.ToInt32(oDsOrderId.Tables[0].Rows[0]["REVISION_REQUIRED"].ToString()) == 0)
                                    {
                                        //Avoids showing a default entry in the rev req internal field of the property window
                                        drRevReq[0]["DEFAULT_VALUE"] = string.Empty;
                                        drRevReq[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                                    }
                                    else
                                    {
                                        // Example: REVISION_REQUIRED 2 also shows "Yes" and stores
                                        // 1. Any nonzero flag counts as required.
                                        drRevReq[0]["DEFAULT_VALUE"] = "Yes";
                                        drRevReq[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                                    }
                                }

                            }
                            // AcceptChanges commits the status, description and revision-required
                            // rows together.
                            oDsDOCpropCommon.AcceptChanges();
                        }
                        else return;
                    }
                    else
                    {
                        // This branch clears for any Tag other than 0, including a missing Tag.
                        DataRow[] drStatus = null;
                        drStatus = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='INT_APPR_STATUS_CODE' AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drStatus != null && drStatus.Length > 0)
                        {

                            // Only the shown status text is blanked. DEFAULT_VALUE_INTERNAL keeps
                            // the old status code.
                            drStatus[0]["DEFAULT_VALUE"] = string.Empty;
                            grdviewDoc.ActiveEditor.Text = drStatus[0]["DEFAULT_VALUE"].ToString();
                        }
                        // Here the description row is found through the view filter, while the
                        // select path updates the first INTR_STAT_DESC row of any view.
                        drStatus = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='INTR_STAT_DESC' AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drStatus != null && drStatus.Length > 0)
                        {
                            drStatus[0]["DEFAULT_VALUE"] = string.Empty;
                            grdviewDoc.ActiveEditor.Text = drStatus[0]["DEFAULT_VALUE"].ToString();
                        }

                        // The clear path blanks the REVISION_REQUIRED row, while the select path
                        // writes REV_REQ_INTERNAL.
                        drStatus = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REVISION_REQUIRED' AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drStatus != null && drStatus.Length > 0)
                        {
                            drStatus[0]["DEFAULT_VALUE"] = string.Empty;
                            // Each clear writes an empty string to the open editor. The last write
                            // leaves it empty.
                            grdviewDoc.ActiveEditor.Text = drStatus[0]["DEFAULT_VALUE"].ToString();
                        }
                    }
                }
                else if ((sPropertyFieldName == "REPLY_RECEIVED_BY") || (sPropertyFieldName == "REPLAY_EXPECTED_FROM") || (sPropertyFieldName == "TO_BE_REPLIED_BY"))
                {
                    // The three reply-user fields share one lookup. Only the target row differs,
                    // and the user name is shown while the login name is stored.
                    oDsOrderId = new DataSet();
                    DataRow[] drUser = null;
                    // Tag 0 opens the group user search. Any other Tag, including none, runs the
                    // clear below.
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                    {
                        // Get_GroupUsers fills the first row with the chosen user, which supplies
                        // USER_NAME and LOGIN_NAME.
                        iCheckOut = oCommonSearch.Get_GroupUsers(ref oDsOrderId, ref strErrMsg);                        
                        if (iCheckOut == 1 && oDsOrderId != null && oDsOrderId.Tables.Count > 0 && oDsOrderId.Tables[0].Rows.Count > 0)
                        {
                            // The target row depends on which of the three reply fields is being
                            // edited. If none matches, drUser stays null and nothing is written.
                            if (sPropertyFieldName == "REPLY_RECEIVED_BY")
                            {
                                drUser = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REPLY_RECEIVED_BY' AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                            }
                            else if (sPropertyFieldName == "REPLAY_EXPECTED_FROM")
                            {
                                drUser = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REPLAY_EXPECTED_FROM'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                            }
                            else if (sPropertyFieldName == "TO_BE_REPLIED_BY")
                            {
                                drUser = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='TO_BE_REPLIED_BY'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                            }
                            if (drUser != null && drUser.Length > 0)
                            {
                                // USER_NAME is shown, and LOGIN_NAME is kept as the key.
                                drUser[0]["DEFAULT_VALUE"] = oDsOrderId.Tables[0].Rows[0]["USER_NAME"].ToString();
                                drUser[0]["DEFAULT_VALUE_INTERNAL"] = oDsOrderId.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                                grdviewDoc.ActiveEditor.Text = drUser[0]["DEFAULT_VALUE"].ToString();
                            }

                        }
                    }
                    else
                    {
                        // The clear path selects the same three rows by field name and blanks both
                        // values.
                        if (sPropertyFieldName == "REPLY_RECEIVED_BY")
                        {
                            drUser = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REPLY_RECEIVED_BY'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        }
                        else if (sPropertyFieldName == "REPLAY_EXPECTED_FROM")
                        {
                            drUser = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REPLAY_EXPECTED_FROM'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        }
                        else if (sPropertyFieldName == "TO_BE_REPLIED_BY")
                        {
                            drUser = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='TO_BE_REPLIED_BY'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        }
                        if (drUser != null && drUser.Length > 0)
                        {
                            drUser[0]["DEFAULT_VALUE"] = string.Empty;
                            drUser[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                            grdviewDoc.ActiveEditor.Text = drUser[0]["DEFAULT_VALUE"].ToString();
                        }
                    }
                }
                else if (sPropertyFieldName == "CORRESPONDENCE_REF_NO")
                {
                    // Only Tag 0 opens the document search. Any other Tag clears the reference
                    // below.
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                    {
                        // iTaksID of -1 means no task, and 0 is passed to the search in its place.
                        if (iTaksID != -1)
                        {
                            // A task id other than -1 is passed to the search as is.
                            iCorrChecklistID = iTaksID;
                        }
                        else
                        {
                            iCorrChecklistID = 0;
                        }

                        DataRow[] drOrder = null;
                        // The document's current project decides which documents the search
                        // offers.
                        drOrder = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drOrder != null && drOrder.Length > 0)
                        {
                            // If there is no ORDER_ID row, iNewOrderId keeps its starting -2 and
                            // the search runs without a project.
                            int.TryParse(drOrder[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iNewOrderId);
                            // The shown project number is passed to the search alongside the
                            // numeric id.
                            strOrder = drOrder[0]["DEFAULT_VALUE"].ToString();
                            // A project value of 0 or empty is treated as no project (-2). The
                            // search is then given 0, so documents of any project can be picked.
                            if (iNewOrderId == 0)
                                iNewOrderId = -2;
                        }

                        // The second argument of 1 and the task id are passed the same way in both
                        // calls. Only the project argument differs.
                        if (iNewOrderId != -2)
                            iCheckOut = oDocumentTools.Get_Documents(ref DsDoc, 1, iNewOrderId, strOrder, iCorrChecklistID, ref strErrMsg);
                        else
                            iCheckOut = oDocumentTools.Get_Documents(ref DsDoc, 1, 0, strOrder, iCorrChecklistID, ref strErrMsg);

                        // Only the first returned row is used. An empty result leaves the
                        // reference unchanged.
                        if (DsDoc != null && DsDoc.Tables.Count > 0 && DsDoc.Tables[0].Rows.Count > 0)
                        {
                            if (iNewOrderId != -2)
                            {
                                // A document without an ORDER_ID is taken without asking about its
                                // project.
                                if (DsDoc.Tables[0].Rows[0]["ORDER_ID"].ToString().Length > 0)
                                {
                                    //Order Validation during document selection for correspondence ref no here doc selection of other project is not allowed only with same order document and default is allowed  

                                    if (Convert.ToInt32(DsDoc.Tables[0].Rows[0]["ORDER_ID"].ToString()) != iNewOrderId)
                                    {
                                        // The user is asked before a document from another project
                                        // is taken. The default button is the second one, and No
                                        // ends the click with nothing changed.
                                        if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3896"), 702000, true), oTools.ApplicationName
                                                            , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                        {
                                            return;
                                        }
                                        // Answering Yes moves the form to the picked document's
                                        // project, with its number shown and its id stored.
                                        if (drOrder != null && drOrder.Length > 0)
                                        {
                                            drOrder[0]["DEFAULT_VALUE"] = DsDoc.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                            // Convert.ToInt32 is used here, so an ORDER_ID that is
                                            // not numeric throws into the catch.
                                            drOrder[0]["DEFAULT_VALUE_INTERNAL"] = Convert.ToInt32(DsDoc.Tables[0].Rows[0]["ORDER_ID"].ToString());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no project set, the document's project is taken over only
                                // when both its id and its number are present.
                                if (DsDoc.Tables[0].Rows[0]["ORDER_ID"].ToString().Length > 0 &&
                                    DsDoc.Tables[0].Rows[0]["ORDER_NO"].ToString().Length > 0)
                                    if (drOrder != null && drOrder.Length > 0)
                                    {
                                        drOrder[0]["DEFAULT_VALUE"] = DsDoc.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                        drOrder[0]["DEFAULT_VALUE_INTERNAL"] = Convert.ToInt32(DsDoc.Tables[0].Rows[0]["ORDER_ID"].ToString());
                                    }
                            }

                            
                            DataRow[] drCorrDoc = null;
                          

                            // The reference row of the current view receives the picked document's
                            // number.
                            drCorrDoc = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='CORRESPONDENCE_REF_NO'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                            if (drCorrDoc != null && drCorrDoc.Length > 0)
                            {
                                // Only the document number is stored, shown and as the value.
                                // DEFAULT_VALUE_INTERNAL is left unchanged.
                                drCorrDoc[0]["DEFAULT_VALUE"] = DsDoc.Tables[0].Rows[0]["DOC_NO"].ToString();
                                grdviewDoc.ActiveEditor.Text = drCorrDoc[0]["DEFAULT_VALUE"].ToString();                               
                            }

                        }
                    }
                    else
                    {
                        DataRow[] drCorrDoc = null;
                        // The clear path blanks only the shown reference. DEFAULT_VALUE_INTERNAL
                        // was never written by the select path either.
                        drCorrDoc = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='CORRESPONDENCE_REF_NO'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drCorrDoc != null && drCorrDoc.Length > 0)
                        {
                            drCorrDoc[0]["DEFAULT_VALUE"] = string.Empty;                           
                            grdviewDoc.ActiveEditor.Text = drCorrDoc[0]["DEFAULT_VALUE"].ToString();
                            
                        }
                    }
                }
                else if (sPropertyFieldName == "LCS_STATUS_CODE")
                {

                    // Holds the result of the lifecycle-status search. Its first row is the picked
                    // status.
                    DataSet dsLcs = new DataSet();
                    DataRow[] drLCS = null;


                    // Tag 0 selects a status. Any other Tag, including none, clears the status and
                    // both revision rows.
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                    {
                        // Lifecycle statuses are filtered by the current project, and -2 lists
                        // them without a project.
                        iNewOrderId = -2;
                        // The project key of the current view filters the status list.
                        drLCS = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drLCS != null && drLCS.Length > 0)
                        {
                            // int.TryParse writes 0 for an empty key, and 0 is turned back into
                            // -2.
                            int.TryParse(drLCS[0]["DEFAULT_VALUE_INTERNAL"].ToString().Trim(), out iNewOrderId);
                            if (iNewOrderId == 0)
                                iNewOrderId = -2;
                        }

                        // The project id is the only value here that comes from the form. The
                        // other arguments are fixed.
                        iCheckOut = oCommonSearch.Get_LifeCycleStatus(-1, 1, iNewOrderId, ref dsLcs, ref strErrMsg, false);

                        // A failed or cancelled search leaves the status and revisions as they
                        // were.
                        if (iCheckOut != 1)
                            return;
                        if (dsLcs != null && dsLcs.Tables.Count > 0 && dsLcs.Tables[0].Rows.Count > 0)
                        {
                            // The status row of the current view receives the picked status.
                            DataRow[] dr1 = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='LCS_STATUS_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                            if (dr1 != null && dr1.Length > 0)
                            {
                                // The description is shown and the code is stored. That is why the
                                // project branch compares DEFAULT_VALUE_INTERNAL against
                                // STATUS_CODE.
                                dr1[0]["DEFAULT_VALUE"] = dsLcs.Tables[0].Rows[0]["STATUS_DESC"].ToString();
                                dr1[0]["DEFAULT_VALUE_INTERNAL"] = dsLcs.Tables[0].Rows[0]["STATUS_CODE"].ToString();
                                grdviewDoc.ActiveEditor.Text = dr1[0]["DEFAULT_VALUE"].ToString();
                            }



                            // A valid LCS is selected now we need to update the revision no field.

                            if (dsLcs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString().Length > 0 &&
                                int.TryParse(dsLcs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iRevSeriesId) && iRevSeriesId > 0)
                            {
                                // A status with its own positive series replaces the cached
                                // mapping with that series.
                                iCheckOut = oDocumentTools.GetRevisionSeriesDetailsForDocument(iRevSeriesId, ref oDsUserRevMapping, ref strErrMsg);
                                if (iCheckOut == 1 && oDsUserRevMapping != null && oDsUserRevMapping.Tables.Count > 0 && oDsUserRevMapping.Tables[0].Rows.Count > 0)
                                {
                                    // REV_NO_VALUE is the row brought in line with the status's
                                    // series.
                                    DataRow[] drInt = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    if (drInt != null && drInt.Length > 0)
                                    {
                                        DataRow[] oneObj = null;
                                        // The user's external revision is kept when the new series
                                        // contains it. The internal number is still reset to the
                                        // series' first row.
                                        oneObj = oDsUserRevMapping.Tables[0].Select("EXTERNAL_REV_NO = '" + drInt[0]["DEFAULT_VALUE"].ToString() + "'");
                                        // Example: the user had "B". If the new series contains
                                        // 'B', it is kept. If not, the first row's external value,
                                        // say "A", replaces it, provided that value is not empty.
                                        if (oneObj != null && oneObj.Length == 0)
                                        {
                                            if (oDsUserRevMapping.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString().Length > 0)
                                                drInt[0]["DEFAULT_VALUE"] = oDsUserRevMapping.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                        }

                                        // The internal number is always reset to the first row of
                                        // the series when that row has one.
                                        if (oDsUserRevMapping.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString().Length > 0)
                                            drInt[0]["DEFAULT_VALUE_INTERNAL"] = Convert.ToInt32(oDsUserRevMapping.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString());

                                        // The status's series id is stored with the revision, and
                                        // iRevId follows it.
                                        drInt[0]["DEFAULT_VALUE_INTERNAL_ID"] = iRevSeriesId;
                                        iRevId = iRevSeriesId;
                                    }
                                }
                            }
                            else if (iNewOrderId > 0)
                            {
                                // A status without its own series falls back to the project's
                                // document series when a project is set.
                                int iOrderRevSeriesId = -1;
                                // strSql was nulled only in the clear-project path of another
                                // field. In this branch it is still the one-element array created
                                // at the start.
                                strSql[0] = "*,SELECT DOC_REV_SERIES_ID  FROM ORDER_MASTER WHERE ORDER_ID =" + iNewOrderId + "";
                                // strSql is still the array created at the top here, because this
                                // branch never passes through the project clear path.
                                iCheckOut = oTools.GetData(oTools.Native, strSql, ref DsDoc, ref strErrMsg);
                                // A failed series read ends the click after the status row has
                                // already been set.
                                if ((iCheckOut == -1 || DsDoc == null || DsDoc.Tables.Count == 0 || DsDoc.Tables[0].Rows.Count == 0)) { return; }
                                int.TryParse(DsDoc.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString(), out iOrderRevSeriesId);

                                // The project's series replaces the cached mapping, and its first
                                // row fills the revision below.
                                iCheckOut = oDocumentTools.GetRevisionSeriesDetailsForDocument(iOrderRevSeriesId, ref oDsUserRevMapping, ref strErrMsg);
                                if (iCheckOut == 1 && oDsUserRevMapping != null && oDsUserRevMapping.Tables.Count > 0 && oDsUserRevMapping.Tables[0].Rows.Count > 0)
                                {
                                    DataRow[] drInt = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                    if (drInt != null && drInt.Length > 0)
                                    {
                                        // As in the project branch, empty first-row values leave
                                        // the old revision text or number in place.
                                        if (oDsUserRevMapping.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString().Length > 0)
                                            drInt[0]["DEFAULT_VALUE"] = oDsUserRevMapping.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();

                                        if (oDsUserRevMapping.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString().Length > 0)
                                            drInt[0]["DEFAULT_VALUE_INTERNAL"] = Convert.ToInt32(oDsUserRevMapping.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString());

                                        // The project series id is stored with the revision, so a
                                        // later project pick can tell whether the series changed.
                                        drInt[0]["DEFAULT_VALUE_INTERNAL_ID"] = iOrderRevSeriesId;
                                        iRevId = iOrderRevSeriesId;
                                    }
                                }
                            }
                            else
                            {

                                //Condition  for getting proper rev series in case order is no changed and revision no is made
                                if (iDOC_GENO_Key != -1)
                                {
                                    // GetGenealogyRevisionSeries fills iRevIdLcs by ref.
                                    // ichkRevIdLcs is read from the first returned row.
                                    int iRevIdLcs = -1;
                                    int ichkRevIdLcs = -1;
                                    iCheckOut = oDocumentTools.GetGenealogyRevisionSeries(iDOC_GENO_Key, ref iRevIdLcs, ref oDsDocRevSeries, ref strErrMsg);
                                    // This assumes the genealogy lookup returned at least one row.
                                    // An empty result throws, and the exception is only logged.
                                    int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out ichkRevIdLcs);
                                    // The mapping is fetched for the id returned by ref, and it
                                    // becomes the cached mapping for later checks.
                                    iCheckOut = oDocumentTools.GetRevisionSeriesDetailsForDocument(iRevIdLcs, ref oDsUserRevMapping, ref strErrMsg);
                                    if (iCheckOut == 1 && oDsUserRevMapping != null && oDsUserRevMapping.Tables.Count > 0 && oDsUserRevMapping.Tables[0].Rows.Count > 0)
                                    {
                                        DataRow[] drInt = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                                        if (drInt != null && drInt.Length > 0)
                                        {
                                            // The first revision of that series fills REV_NO_VALUE
                                            // when its values are not empty.
                                            if (oDsUserRevMapping.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString().Length > 0)
                                                drInt[0]["DEFAULT_VALUE"] = oDsUserRevMapping.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();

                                            if (oDsUserRevMapping.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString().Length > 0)
                                                drInt[0]["DEFAULT_VALUE_INTERNAL"] = Convert.ToInt32(oDsUserRevMapping.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString());

                                            // The id read from the REVISION_SERIES_ID column is
                                            // stored, while the mapping was fetched with
                                            // iRevIdLcs.
                                            drInt[0]["DEFAULT_VALUE_INTERNAL_ID"] = ichkRevIdLcs;
                                            iRevId = ichkRevIdLcs;
                                        }
                                    }

                                }

                            }

                        }

                    }
                    else
                    {
                        drLCS = null;
                        // The status is cleared in both its shown text and its code.
                        drLCS = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='LCS_STATUS_CODE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drLCS != null && drLCS.Length > 0)
                        {
                            drLCS[0]["DEFAULT_VALUE"] = string.Empty;
                            drLCS[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                            grdviewDoc.ActiveEditor.Text = drLCS[0]["DEFAULT_VALUE"].ToString();
                        }

                        // Only the shown text of REV_NO_VALUE is blanked. Its internal number and
                        // series id stay as they were.
                        drLCS = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drLCS != null && drLCS.Length > 0)
                        {
                            drLCS[0]["DEFAULT_VALUE"] = string.Empty;                            
                        }

                        // The user revision is cleared fully, and its series id is reset to 0.
                        drLCS = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='USER_REV_NO'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drLCS != null && drLCS.Length > 0)
                        {
                            drLCS[0]["DEFAULT_VALUE"] = string.Empty;
                            drLCS[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                            drLCS[0]["DEFAULT_VALUE_INTERNAL_ID"] = 0;

                        }

                        // With no status there is no series mapping to keep.
                        oDsUserRevMapping = null;

                    }



                }
                else if (sPropertyFieldName.Equals("DOC_ORIGIN"))
                {
                    // The origin is picked and cleared by two other form methods. Only Tag 0 and
                    // Tag 1 do anything here.
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                    {
                        SelectAndSetOriginName();
                    }
                    else if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 1)
                    {
                        ClearOriginName();
                        // The editor is emptied only when one is open, unlike most other branches,
                        // which write to it directly.
                        if (grdviewDoc.ActiveEditor != null)
                        {
                            grdviewDoc.ActiveEditor.Text = string.Empty;
                        }
                    }                    
                }
                else if (sPropertyFieldName.Equals("AREA_CODE"))
                {
                    // Picking an area needs a project. Tag 1 clears the area without checking the
                    // project.
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                    {
                        DataRow[] drOrder = null;
                        // The project key of the current view is read into the form-level
                        // iOrderID, which SelectArea passes to its search.
                        drOrder = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drOrder != null && drOrder.Length > 0)
                        {
                            // Area and system lookups need a project. The parsed id is stored in
                            // the form-level iOrderID, so choosing an area also changes the form's
                            // current project id.
                            int.TryParse(drOrder[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iOrderID);
                            if (iOrderID == 0)
                                iOrderID = -2;
                        }
                        else
                        {
                            // No project row means no project. The warning below is shown and
                            // nothing is picked.
                            iOrderID = -2;
                        }
                        // Example: a stored key of "7" opens SelectArea for project 7. An empty
                        // key parses to 0, becomes -2, and shows the warning.
                        if (iOrderID > 0)
                            SelectArea();
                        else if (iOrderID <= 0)
                        {
                            // The warning text is fixed here rather than taken from the message
                            // manager.
                            strErrMsg = "Please mention any project";
                            MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }
                    else if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 1)
                    {
                        // ClearArea blanks both area rows and resets iAREACODE_ID.
                        ClearArea();                        
                    }
                }
                else if (sPropertyFieldName.Equals("SYSTEM_CODE"))
                {
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                    {
                        DataRow[] drOrder = null;
                        // As for the area, the project key goes into iOrderID before the system
                        // search.
                        drOrder = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'AND VIEW_ID=" + iPropertyViewValue + " AND VIEW_TYPE=" + iViewType + "");
                        if (drOrder != null && drOrder.Length > 0)
                        {
                            int.TryParse(drOrder[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iOrderID);
                            if (iOrderID == 0)
                                iOrderID = -2;
                        }
                        else
                        {
                            iOrderID = -2;
                        }
                        // Only a positive project id opens SelectSystem. Anything else shows the
                        // same warning as the area branch.
                        if (iOrderID > 0)
                            SelectSystem();
                        else if (iOrderID <= 0)
                        {
                            strErrMsg = "Please mention any project";
                            MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }
                    else if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 1)
                    {
                        // ClearSystem blanks both system rows and resets iSYSTEMCODE_ID.
                        ClearSystem();
                    }
                }
                else if (sPropertyFieldName.Equals("APR_REQ_DESC"))
                {
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                    {
                        #region

                        strErrMsg = string.Empty;
                        oDsOrderId = new DataSet();
                        // The approval-request search fills the first row with the chosen request.
                        iCheckOut = oCommonSearch.Get_ApprovalRequest(ref oDsOrderId, ref strErrMsg);
                        if (iCheckOut != 1)
                        {
                            // A failed search is thrown into the catch, which only logs it.
                            throw new Exception(strErrMsg);
                        }
                        if (oDsOrderId != null && oDsOrderId.Tables.Count > 0 && oDsOrderId.Tables[0].Rows.Count > 0)
                        {
                            // The approval request is written to the focused row. This assumes
                            // oSelectedDataRows is set whenever this field's button is pressed.
                            oSelectedDataRows[0]["DEFAULT_VALUE"] = oDsOrderId.Tables[0].Rows[0]["APR_REQ_DESC"];

                            // FocusedView is cast straight to GridView, so any other view type
                            // throws here.
                            DevExpress.XtraGrid.Views.Grid.GridView grdVWdoc = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocProperties.FocusedView;
                            if (grdVWdoc != null)
                                grdVWdoc.ActiveEditor.Text = oSelectedDataRows[0]["DEFAULT_VALUE"].ToString();

                            // The request code is stored as the key after the editor has been
                            // given the description.
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = oDsOrderId.Tables[0].Rows[0]["APR_REQ_CODE"];
                        }
                        else return;

                        #endregion
                    }
                    else if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 1)
                    {
                        // ClearAppReqDesc also blanks the form-level sAppRequirementCode.
                        ClearAppReqDesc();
                    }
                }
                else
                {
                    // Any other field opens its list of values only when the field is custom
                    // (iIsCustom = 1).
                    if (iIsCustom == 1)
                    {
                        // ShowLovValues reads the focused row and the custom field definitions
                        // itself.
                        ShowLovValues();
                    }
                }
                // Several branches return early and skip this refresh, so their earlier row
                // changes show only on the next grid refresh.
                grdDocProperties.MainView.RefreshData();
            }
            catch (Exception exp)
            {
                // The logging is wrapped in its own try so that a failure to log cannot escape the
                // event handler.
                try
                {
                    // The current method name is passed to the log through reflection, together
                    // with the form name and the module name.
                    oTools.ErrorLog(exp.ToString(), exp.Message, System.Reflection.MethodInfo.GetCurrentMethod().Name, this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                // The shared result set and the helpers are dropped on every exit, including early
                // returns and logged exceptions.
                oDsOrderId = null;
                oCommonSearch = null;
                dsInterStatus = null;
                oDocumentTools = null;
            }
        }

        #endregion Events for Document property tab

        /// <summary>
        /// Value of a property of the current view, or its row when rsInternal is wanted.
        /// </summary>
        private DataRow GetPropertyRow(string sFieldName)
        {
            // Finds the first row for the field in the current property view and view type. It
            // returns null when there is none, so callers must check.
            DataRow[] oDr = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + sFieldName + "' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
            return oDr.Length > 0 ? oDr[0] : null;
        }

        /// <summary>
        /// Writes the shown value and the key of one field in the current view. If the row is
        /// missing, it does nothing.
        /// </summary>
        private void SetPropertyValue(string sFieldName, object oValue, object oInternal)
        {
            DataRow oDr = GetPropertyRow(sFieldName);
            if (oDr == null)
                return;
            oDr["DEFAULT_VALUE"] = oValue;
            oDr["DEFAULT_VALUE_INTERNAL"] = oInternal;
            // AcceptChanges runs on that row only, so other pending edits in the table stay as
            // they are.
            oDr.AcceptChanges();
        }

        /// <summary>
        /// The area of the project becomes the area of the document.
        /// </summary>
        private void SelectArea()
        {
            // The area id stays -1 if the search returns no row. If ORD_AREA_ID is not a number,
            // int.TryParse writes 0.
            int iOrdAreaId = -1;
            string sErr = string.Empty;
            DataSet oDsArea = new DataSet();
            try
            {
                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                // Get_ProjectArea must return 1. Any other code is thrown with its text and shown
                // as a warning by the catch below.
                if (oSearch.Get_ProjectArea(iOrderID, ref oDsArea, ref sErr, ref oTools) != 1)
                    throw new Exception(sErr);
                // An empty result returns without touching the area rows or iAREACODE_ID.
                if (!(oDsArea != null && oDsArea.Tables.Count > 0 && oDsArea.Tables[0].Rows.Count > 0))
                    return;
                Int32.TryParse(oDsArea.Tables[0].Rows[0]["ORD_AREA_ID"].ToString(), out iOrdAreaId);
                // The form-level area id follows the pick. ClearArea sets it back to -1.
                iAREACODE_ID = iOrdAreaId;
                // Both area rows store the area id as their key, so the project-change check can
                // read it back through ValidatingAreaCode.
                SetPropertyValue("AREA_CODE", oDsArea.Tables[0].Rows[0]["AREA_CODE"].ToString(), iOrdAreaId);
                SetPropertyValue("AREA_DESCRIPTION", oDsArea.Tables[0].Rows[0]["AREA_DESCRIPTION"].ToString(), iOrdAreaId);
                if (grdviewDoc.ActiveEditor != null)
                    grdviewDoc.ActiveEditor.Text = oDsArea.Tables[0].Rows[0]["AREA_CODE"].ToString();
            }
            catch (Exception e)
            {
                // Errors here are shown to the user, not logged like the errors of the button
                // handler.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The system of the project becomes the system of the document.
        /// </summary>
        private void SelectSystem()
        {
            int iOrdSysId = -1;
            // The search receives a copy of iOrderID by ref, so whatever the search writes back
            // does not change the form's project id.
            int iOrder = iOrderID;
            string sErr = string.Empty;
            DataSet oDsSystem = new DataSet();
            try
            {
                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                // Get_OrderStructure must return 1, or its error text is shown as a warning.
                if (oSearch.Get_OrderStructure(ref iOrder, ref oDsSystem, ref sErr, ref oTools) != 1)
                    throw new Exception(sErr);
                if (!(oDsSystem != null && oDsSystem.Tables.Count > 0 && oDsSystem.Tables[0].Rows.Count > 0))
                    return;
                Int32.TryParse(oDsSystem.Tables[0].Rows[0]["ORD_SYS_ID"].ToString(), out iOrdSysId);
                // The form-level system id follows the pick. ClearSystem sets it back to -1.
                iSYSTEMCODE_ID = iOrdSysId;
                SetPropertyValue("SYSTEM_CODE", oDsSystem.Tables[0].Rows[0]["SYSTEM_CODE"].ToString(), iOrdSysId);
                // The system description comes from GROUP_DESC, and both rows store the system id
                // as their key.
                SetPropertyValue("ORDER_SYSTEM_DESCRIPTION", oDsSystem.Tables[0].Rows[0]["GROUP_DESC"].ToString(), iOrdSysId);
                if (grdviewDoc.ActiveEditor != null)
                    grdviewDoc.ActiveEditor.Text = oDsSystem.Tables[0].Rows[0]["SYSTEM_CODE"].ToString();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ClearArea()
        {
            // The id is reset to -1, which matches the starting value SelectArea uses.
            iAREACODE_ID = -1;
            // The key becomes an empty string, so ValidatingAreaCode reads no area afterwards.
            SetPropertyValue("AREA_CODE", string.Empty, string.Empty);
            SetPropertyValue("AREA_DESCRIPTION", string.Empty, string.Empty);
        }

        private void ClearSystem()
        {
            // The system id is reset to -1, and both system rows get empty values and keys.
            iSYSTEMCODE_ID = -1;
            SetPropertyValue("SYSTEM_CODE", string.Empty, string.Empty);
            SetPropertyValue("ORDER_SYSTEM_DESCRIPTION", string.Empty, string.Empty);
        }

        private void ClearAppReqDesc()
        {
            // The form-level requirement code is cleared along with the approval-request row.
            sAppRequirementCode = string.Empty;
            SetPropertyValue("APR_REQ_DESC", string.Empty, string.Empty);
        }

        private void ValidatingAreaCode(ref int iArea_ID)
        {
            // The caller's value is changed only when the row exists and has a key. Example: key
            // "15" gives 15, while an empty key leaves the caller's -1.
            DataRow oDr = GetPropertyRow("AREA_CODE");
            if (oDr != null && oDr["DEFAULT_VALUE_INTERNAL"].ToString().Length > 0)
                Int32.TryParse(oDr["DEFAULT_VALUE_INTERNAL"].ToString(), out iArea_ID);
        }

        private void ValidatingSystemCode(ref int iSystem_ID)
        {
            // This works the same way for SYSTEM_CODE: a missing row or an empty key leaves the
            // caller's value unchanged.
            DataRow oDr = GetPropertyRow("SYSTEM_CODE");
            if (oDr != null && oDr["DEFAULT_VALUE_INTERNAL"].ToString().Length > 0)
                Int32.TryParse(oDr["DEFAULT_VALUE_INTERNAL"].ToString(), out iSystem_ID);
        }

        /// <summary>
        /// Lets the user pick the values of a custom property from its list; several picks are
        /// kept comma separated.
        /// </summary>
        private void ShowLovValues()
        {
            DataRow oDrCustom = null;
            DataRow oDrFocused = null;
            DataSet oDsLov = new DataSet();
            string sErr = string.Empty;
            try
            {
                // PostEditor commits any text still in the cell editor before the focused row is
                // read.
                grdviewDoc.PostEditor();
                // The focused grid row is the property being edited. Its current value decides
                // which items start checked.
                oDrFocused = grdviewDoc.GetFocusedDataRow();
                if (oDrFocused == null || oDsCustom == null || oDsCustom.Tables.Count == 0)
                    return;
                // The custom definition row of the field supplies CLASS_ID and CHAR_ID. Without it
                // no list is shown.
                DataRow[] oDrs = oDsCustom.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sPropertyFieldName) + "'");
                if (oDrs.Length == 0)
                    return;
                oDrCustom = oDrs[0];
                // The list of values is read with the class and character ids passed as parameters
                // and ordered by LOV_VALUE.
                oDsLov.Tables.Add(GetParamData("SELECT LOV_ID, LOV_VALUE, LOV_DISPLAY, LOV_DESCRIPTION FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = @p0 AND CHAR_ID = @p1 ORDER BY LOV_VALUE", oTools.ConvertToInt(oDrCustom["CLASS_ID"]), oTools.ConvertToInt(oDrCustom["CHAR_ID"])));
                // The dialog is built in code and disposed when the using block ends.
                using (Form oFrm = new Form())
                {
                    CheckedListBox oList = new CheckedListBox();
                    Button oOk = new Button();
                    // The dialog title is the field's description from the focused row.
                    oFrm.Text = oDrFocused["FIELD_DESCRIPTION"].ToString();
                    oList.Dock = DockStyle.Fill;
                    oList.CheckOnClick = true;
                    foreach (DataRow oDr in oDsLov.Tables[0].Rows)
                        oList.Items.Add(oDr["LOV_DISPLAY"].ToString(), ("," + oDrFocused["DEFAULT_VALUE"].ToString() + ",").Contains("," + oDr["LOV_DISPLAY"].ToString() + ","));
                    oOk.Text = "OK";
                    oOk.Dock = DockStyle.Bottom;
                    // The OK button closes the dialog with OK. Closing it any other way returns
                    // before the row is changed.
                    oOk.DialogResult = DialogResult.OK;
                    oFrm.Controls.Add(oList);
                    oFrm.Controls.Add(oOk);
                    oFrm.AcceptButton = oOk;
                    oFrm.StartPosition = FormStartPosition.CenterParent;
                    if (oFrm.ShowDialog(this) != DialogResult.OK)
                        return;
                    string sDisplay = string.Empty, sIds = string.Empty;
                    // Checked indices line up with table rows, because items were added in row
                    // order.
                    foreach (int iIndex in oList.CheckedIndices)
                    {
                        // Example: checking Red (id 4) and Blue (id 9) gives "Red,Blue" as the
                        // shown value and "4,9" as the key.
                        sDisplay += (sDisplay.Length > 0 ? "," : string.Empty) + oDsLov.Tables[0].Rows[iIndex]["LOV_DISPLAY"].ToString();
                        sIds += (sIds.Length > 0 ? "," : string.Empty) + oDsLov.Tables[0].Rows[iIndex]["LOV_ID"].ToString();
                    }
                    // The focused row gets the joined texts and ids. Checking nothing writes two
                    // empty strings.
                    oDrFocused["DEFAULT_VALUE"] = sDisplay;
                    oDrFocused["DEFAULT_VALUE_INTERNAL"] = sIds;
                    // AcceptChanges commits the new values at once, as the other property writes
                    // in this file do.
                    oDsDOCpropCommon.AcceptChanges();
                    if (grdviewDoc.ActiveEditor != null)
                        grdviewDoc.ActiveEditor.Text = sDisplay;
                }
            }
            catch (Exception ex)
            {
                // Logging failures are swallowed so that the warning below can still be shown.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ShowLovValues", this.Name, "Document"); }
                catch { }
                // A message is shown only if the exception has non-blank text.
                if (ex.Message.Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The expected reply date of a correspondence follows its letter date and the ageing
        /// days of its priority.
        /// </summary>
        private void SetDateForCorrespondance()
        {
            string sReplyDate = string.Empty;
            int iAgeingDays = 0;
            try
            {
                // The date is worked out only for correspondence (iCalledForCorrespondence 1) and
                // only once the property table is loaded.
                if (iCalledForCorrespondence != 1 || oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0)
                    return;
                DataRow oDrReply = GetPropertyRow("REPLY_REQUIRED");
                DataRow oDrAgeing = GetPropertyRow("AGEING_DAYS_PRIORITY");
                DataRow oDrExpected = GetPropertyRow("EXPECTED_REPLY_DATE");
                // The reply-required, ageing and expected-reply rows must all exist in the current
                // view, or nothing changes.
                if (oDrReply == null || oDrAgeing == null || oDrExpected == null)
                    return;
                // A reply counts as required when the key is "1" or the shown text is "Yes" in any
                // case.
                if (!oDrReply["DEFAULT_VALUE_INTERNAL"].ToString().Equals("1") && !oDrReply["DEFAULT_VALUE"].ToString().Equals("Yes", StringComparison.OrdinalIgnoreCase))
                    return;
                // int.TryParse writes 0 for an empty or non-numeric ageing value, and 0 ends the
                // method with the date unchanged.
                int.TryParse(oDrAgeing["DEFAULT_VALUE_INTERNAL"].ToString(), out iAgeingDays);
                if (iAgeingDays == 0)
                    return;
                DataRow oDrLetter = GetPropertyRow("LETTER_DATE");
                DataRow oDrIssue = GetPropertyRow("CORR_ISSUE_DATE");
                DataRow oDrDirection = GetPropertyRow("MAIL_DIRECTION");
                // A separate document tools object from the Utilities namespace computes the date.
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                // The mail direction is passed uppercased. Missing letter, issue or direction rows
                // are passed as empty strings.
                oDocTools.GetCorrespondanceReplyDate(iOrderID, iDOC_GENO_Key, oDrDirection == null ? string.Empty : oDrDirection["DEFAULT_VALUE"].ToString().ToUpper(), iAgeingDays,
                    oDrLetter == null ? string.Empty : oDrLetter["DEFAULT_VALUE"].ToString(), oDrIssue == null ? string.Empty : oDrIssue["DEFAULT_VALUE"].ToString(), ref sReplyDate);
                // An empty result leaves the expected reply date as it was.
                if (sReplyDate.Length > 0)
                {
                    oDrExpected["DEFAULT_VALUE"] = sReplyDate;
                    oDsDOCpropCommon.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. The user sees no message, and the date keeps its old
                // value.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "SetDateForCorrespondance", this.Name, "Document"); }
                catch { }
            }
        }
    }
}
