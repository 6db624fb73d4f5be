/*
 * Saves the edited properties of an open document and then runs the follow-up work that depends on
 * the save. Editor values are flushed first. The rows of oDsProperties are then turned into a
 * one-row table, oDsUpdateDetails, whose columns are the field names and whose cells hold each
 * field's KEY_FIELD. After the dates are checked, an update dataset is filled: a main row, a
 * correspondence row for correspondence documents, and custom-property rows. That dataset goes to
 * cDocument.UpdateDocument. After the update come revision counting, number-generation
 * bookkeeping, workflow and mail notices, publishing mail, the associated-documents refresh and
 * the title-block update, all driven by form fields shared with the rest of the class.
 */
using System;
using System.Text;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Linq;

using Utilities;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraEditors.Repository;
using WSecurity;
using NG = Nucleus_GateWay;
using MailLibrary = Shared.Enumerators.Mail;
namespace Document
{
    /// <summary>
    /// This is the UI which is used to create a new document
    /// It is also used for modifying the document
    /// </summary>
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        #region Update Data

        /// <summary>
        /// Returns the Successful or Failed code as an int. Any exception inside the try is caught,
        /// its message goes into sErr, and Failed is returned. A failed date check also returns
        /// Failed, but it shows a message box and leaves sErr untouched. Callers should therefore
        /// not count on sErr being filled whenever Failed comes back.
        /// </summary>
        private int UpdateDocumentProperties(ref string sErr)
        {
            // The wait cursor is reset in the finally block, so every return path restores it,
            // including the early returns from the date checks.
            Cursor.Current = Cursors.WaitCursor;
            StringBuilder sbErr;
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            DocumentTools oDocTools1 = new DocumentTools(ref oTools);
            // oDocTool is the instance used further down to send the communication mail for the
            // saved document.
            Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
            WSecurity.Tools oSecurityTools = new WSecurity.Tools(ref oTools);
            System.Data.DataSet oDsGeneral = new DataSet();
            DataSet oDs = new DataSet();
            int nRet = 0;
            // Holds the return code of SendMail. It stays -1 when no mail is attempted.
            int iShowSMTPMessage = -1;
            string[] sSql;
            // iMail is never changed here, so GenerateRequestOnPublish always receives 0 from this
            // method.
            int iMail = 0;
            string sViewFrom = string.Empty;
            string sViewSubject = string.Empty;
            string sOriginalDocNo = string.Empty;
            string sViewBody = string.Empty;
            string sViewCc = string.Empty;
            string sViewSentDate = string.Empty;
            string sNotificationCaption = string.Empty;
            string sCommSettings = string.Empty;
            // The generation key resolved for this save, later formatted into the custom-property
            // queries and compared with the document's stored GENO_KEY. It stays -1 when
            // iSelectedGenoKey is 1 or less and the update table has no usable GENO_KEY value.
            int iGenoKeyTemp = -1;
            int iDocLcsId = -1;
            string sEncodedMailBody = string.Empty;
            DataSet oDsDocTrans = new DataSet();
            DataSet oDsParent = new DataSet();
            DataTable dtOriginal = null;
            DataRow[] dr;
            DataRow drow = null;
            Shared.NucleusEnumerators.Document.Operations enumOperations = Shared.NucleusEnumerators.Document.Operations.Update;
            string trnsfrComment = string.Empty;

            // One cDocument instance serves two roles: it supplies the empty update schema and it
            // performs the final UpdateDocument call.
            Nucleus_GateWay.cDocument oTempDoc = new Nucleus_GateWay.cDocument(ref oTools);
            string sExcelPath = string.Empty;
            int iDocStatus = -1;

            #region Save the Data
            try
            {
                // The five Save* calls run before oDsProperties is read anywhere below, so
                // anything they store there is what the rest of the method sees.
                SaveComboValue();

                SaveDateValue();

                SaveNumericValue();

                SaveTextValueChange();

                SaveYesNoValue();
                // The security lookup runs only once per form. Its return code is not examined
                // here, and any message it writes into sErr can be overwritten later.
                if (!bCheckedSecurity)
                    GetSecurityForDocument(ref sErr);
                #endregion

                // The approval status code is refreshed only while bUpdateApprovalStatusCode is
                // false.
                if (!bUpdateApprovalStatusCode)
                    UpdateApprovalStatusCode();

                UpdateRecieptDetails();

                #region Get data for level key identification

                // GetData takes an array of statements, and each one produces a table in
                // oDsGeneral. A non-success return turns into an exception, which the outer catch
                // converts into Failed with the same message.
                sSql = new string[] 
                {
					"*,select LEVEL_FIELD_NAME,LEVEL_NUMBER from LEVEL_MASTER where OBJECT=0 and LEVEL_NUMBER>=0"
				};

                nRet = oTools.GetData(oTools.Native, sSql, ref oDsGeneral, ref sErr);
                if (nRet != (int)WBizLogics.Enumerators.ReturnCode.Successful)
                    throw new Exception(sErr);

                int nLevelRecord = oDsGeneral.Tables[0].Rows.Count;
                //Update Document Security for Transmitted document
                if (iCalledFromTransmittal == 1)
                {
                    // For a document opened from a transmittal, a DOC_STATUS of 0 limits the
                    // permitted security to Read. A DOC_STATUS that is empty or not numeric makes
                    // Convert.ToInt32 throw, and the method returns Failed.
                    if (Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == 0)
                    {
                        iPermittedDocSecurity = (int)WSecurity.Enumerators.Security.Read;
                    }
                }
                #region Revision Series
                DocumentTools tools = new DocumentTools(ref oTools);
                // Loads the details of the document's current revision series into the form field
                // oDsRevisionSeries. The LCS branch further down replaces this data with another
                // series.
                nRet = tools.GetRevisionSeriesDetailsForDocument(iOldRevId, ref oDsRevisionSeries, ref sErr);
                if (nRet != (int)WBizLogics.Enumerators.ReturnCode.Successful)
                    throw new Exception(sErr);
                // Commits pending edits so that every property row is Unchanged before it is
                // copied. Select calls below still see the current values.
                oDsProperties.AcceptChanges();
                #endregion
                #endregion

                sbErr = new StringBuilder();

                #region Populate update datatable
                // Declare a dataset to which all data to be updated
                oDsUpdateDetails = new DataSet();
                // Each property row becomes one column of a single-row table, named by its trimmed
                // FIELD_NAME and filled with its KEY_FIELD. For example, rows (DOC_NO, key
                // "A-100") and (SHEET_NO, key "3") give columns DOC_NO and SHEET_NO holding
                // "A-100" and "3". A repeated FIELD_NAME makes Columns.Add throw a
                // DuplicateNameException. The cell is written through the untrimmed name, so
                // FIELD_NAME values must not carry surrounding spaces.
                oDsUpdateDetails.Tables.Add();
                DataRow dRow = oDsUpdateDetails.Tables[0].NewRow();

                for (int i = 0; i < oDsProperties.Tables[0].Rows.Count; i++)
                {
                    oDsUpdateDetails.Tables[0].Columns.Add(oDsProperties.Tables[0].Rows[i]["FIELD_NAME"].ToString().Trim());
                    oDsUpdateDetails.AcceptChanges();
                    // The row is created once before the loop but added to the table only on the
                    // first pass. Later passes write into that same row.
                    if (oDsUpdateDetails.Tables[0].Rows.Count == 0)
                    {
                        dRow[oDsProperties.Tables[0].Rows[i]["FIELD_NAME"].ToString()] = oDsProperties.Tables[0].Rows[i]["KEY_FIELD"];
                        oDsUpdateDetails.Tables[0].Rows.Add(dRow);
                    }
                    else
                    {
                        oDsUpdateDetails.Tables[0].Rows[0][oDsProperties.Tables[0].Rows[i]["FIELD_NAME"].ToString()] = oDsProperties.Tables[0].Rows[i]["KEY_FIELD"];
                    }
                    // Accepting after each column and value keeps the single row in the Unchanged
                    // state.
                    oDsUpdateDetails.AcceptChanges();
                }
                #endregion

                #region Set GenoKey to change the Custom Properties
                // oCM is created lazily and reused across saves. Its flags are reset on every
                // call, so HasGenoChanged always reflects the current pair iSelectedGenoKey and
                // iGenoKey.
                if (oCM == null)
                    oCM = new CustomProperties.Custom(ref oTools);

                oCM.OpenShowDialogue = false;
                if (iSelectedGenoKey != iGenoKey)
                {
                    oCM.HasGenoChanged = true;
                }
                else
                    oCM.HasGenoChanged = false;
                #endregion

                #region Order ID
                dr = null;
                int iOrderIDLocal = 0;
                try
                {
                    // Reads the ORDER_ID row's KEY_FIELD as an integer. A missing row, non-numeric
                    // text or any exception leaves iOrderIDLocal at 0, because the catch is empty.
                    dr = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");

                    if (dr.Length > 0)
                    {
                        int.TryParse(dr[0]["KEY_FIELD"].ToString(), out iOrderIDLocal);
                    }
                }
                catch
                {
                    
                }

                #endregion

                #region Check for Date Validations
                // A date field that holds an empty value is skipped, and so is any field whose
                // name starts with CHAR_. Every other non-custom date field must parse and fall in
                // year 1800 or later.
                for (int i = 0; i < oDsProperties.Tables[0].Rows.Count; i++)
                {
                    int iDataType = -1;
                    int isCustomProperty = -1;

                    DateTime dtDate = new DateTime();

                    string sFieldName = string.Empty;
                    string sFieldDesc = string.Empty;

                    // Process only those fields which are date fields.
                    if (oDsProperties.Tables[0].Columns.Contains("DATA_TYPE"))
                    {
                        // int.TryParse writes 0 when it fails. A non-numeric DATA_TYPE therefore
                        // becomes 0 rather than -1. A blank IS_CUSTOM_PROPERTY becomes 0 as well,
                        // which counts as not custom. When the DATA_TYPE column is missing, both
                        // values stay -1 and no row is checked.
                        int.TryParse(oDsProperties.Tables[0].Rows[i]["DATA_TYPE"].ToString(), out iDataType);
                        int.TryParse(oDsProperties.Tables[0].Rows[i]["IS_CUSTOM_PROPERTY"].ToString(), out isCustomProperty);
                    }

                    // Only DATA_TYPE 2 is handled as a date here, and only for fields that are not
                    // custom properties. Custom date values are checked separately through
                    // oDsCustomCharValues below.
                    if (iDataType == 2
                        && (isCustomProperty != 1))
                    {
                        sFieldName = oDsProperties.Tables[0].Rows[i]["FIELD_NAME"].ToString();
                        sFieldDesc = oDsProperties.Tables[0].Rows[i]["FIELD_DESC"].ToString();

                        if (oDsUpdateDetails.Tables[0].Columns.Contains(sFieldName))
                        {

                            // If empty DATE value is given and The field name is not
                            // REVOKE Comment or OBSOLETE Comment  , then 
                            // do not proceed                                

                            if (
                                   (                            
                                     (oDsUpdateDetails.Tables[0].Rows[0][sFieldName].ToString() == string.Empty) &&
                                     sFieldName != "Revoke Comments" && sFieldName != "Obsolete Comments"
                                   )
                                   ||

                                   (
                                      sFieldName.StartsWith("CHAR_")
                                   )
                               )
                            {
                                continue;
                            }
                            else
                                dtDate = System.Convert.ToDateTime(oDsUpdateDetails.Tables[0].Rows[0][sFieldName].ToString());
                        }

                        // if the year part is 1, then it has been set to minimum 
                        if (dtDate.Year < 1800)
                        {
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2998") + sFieldDesc + " .", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            return (int)WBizLogics.Enumerators.ReturnCode.Failed;
                        }

                    }
                }

                // Custom values are checked only when oDsCustomCharValues holds at least one row.
                // DATA_TYPE is converted with Convert.ToInt32, so an empty or non-numeric
                // DATA_TYPE throws and the save fails.
                if (oDsCustomCharValues != null && oDsCustomCharValues.Tables.Count > 0 && oDsCustomCharValues.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsCustomCharValues.Tables[0].Rows.Count; i++)
                    {
                        DateTime dtDate = new DateTime();
                        if (System.Convert.ToInt32(oDsCustomCharValues.Tables[0].Rows[i]["DATA_TYPE"].ToString()) == (int)WBizLogics.Enumerators.Document.DataTypes.DateTime)
                        {
                            // An empty CHAR_VALUE is allowed. Only a value that is present must
                            // parse and reach year 1800.
                            if (oDsCustomCharValues.Tables[0].Rows[i]["CHAR_VALUE"].ToString().Length > 0)
                            {
                                dtDate = System.Convert.ToDateTime(oDsCustomCharValues.Tables[0].Rows[i]["CHAR_VALUE"].ToString());

                                // if the year part is 1, then it has been set to minimum 
                                if (dtDate.Year < 1800)
                                {
                                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2998") + oDsCustomCharValues.Tables[0].Rows[i]["CHAR_NAME"].ToString() + " .", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    return (int)WBizLogics.Enumerators.ReturnCode.Failed;
                                }
                            }
                        }
                    }
                }

                #endregion

                #region Consolidate Rev No
                string sOldRevValue = string.Empty;
                string sOldRevIndex = string.Empty;
                // Fills oDs with the update schema. The code below indexes the tables INPUT_MAIN,
                // INPUT_DOC_CORRESPONDENCE and DOCUMENT_CUSTOM_PROPERTY by name, so it needs those
                // tables to be present.
                if ((int)oTempDoc.GetSchemaUpdateDocument(ref oDs, ref sErr) == (int)WBizLogics.Enumerators.ReturnCode.Failed)
                    throw new Exception(sErr);

                // dRow is reused here as the main input row. Its earlier role as the staging row
                // ended once that row was added to oDsUpdateDetails.
                dRow = oDs.Tables["INPUT_MAIN"].NewRow();

                // PROCESS_ID and IDOC_ID both carry the document id. The correspondence and
                // custom-property rows below use the same id as PROCESS_ID, which ties all rows of
                // one update together.
                dRow["PROCESS_ID"] = iDocID;
                dRow["IDOC_ID"] = iDocID;

                // Convert each datarow of newly obtained details to insert into 
                // the required Table's column

                // 1
                if (oDsUpdateDetails.Tables[0].Columns.Contains("DOC_NO"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["DOC_NO"].ToString().Trim().Length > 0)
                        dRow["DOC_NO"] = oDsUpdateDetails.Tables[0].Rows[0]["DOC_NO"];
                    else
                        dRow["DOC_NO"] = string.Empty;
                // The number kept here is compared with sTempDocNo and used for number generation
                // after the update. When DOC_NO was never written, a DBNull cell gives an empty
                // string through ToString.
                sOriginalDocNo = dRow["DOC_NO"].ToString();

                DataRow[] drTemp;

                // AREA_CODE is taken from the property's KEY_FIELD. A positive id such as 12 is
                // stored as is, while 0, a negative number, a blank or non-numeric text all store
                // an empty string.
                drTemp = oDsProperties.Tables[0].Select("FIELD_NAME='AREA_CODE'");
                if (drTemp != null && drTemp.Length != 0)
                {
                    int iArea = -1;
                    int.TryParse(drTemp[0]["KEY_FIELD"].ToString(), out iArea);
                    if (iArea > 0)
                        dRow["AREACODE_ID"] = iArea;
                    else
                        dRow["AREACODE_ID"] = string.Empty;

                }

                // A system id is written only when the key is positive and the display VALUE is
                // not empty. A key of 7 with a blank VALUE, for example, stores an empty string.
                drTemp = oDsProperties.Tables[0].Select("FIELD_NAME='SYSTEM_CODE'");
                if (drTemp != null && drTemp.Length != 0)
                {
                    int iSystem = -1;
                    string sSystemTemp = string.Empty;

                    int.TryParse(drTemp[0]["KEY_FIELD"].ToString(), out iSystem);
                    sSystemTemp = drTemp[0]["VALUE"].ToString();
                    if (iSystem > 0 && sSystemTemp.Length > 0)
                        dRow["SYSTEM_ID"] = iSystem;
                    else
                        dRow["SYSTEM_ID"] = string.Empty;

                }

                // The system revision comes from the REV_NO_VALUE property: VALUE holds the label
                // and KEY_FIELD holds the index. Correspondence documents skip it entirely. If
                // oDocDetails has no DOC_TYPE column or the value is not numeric, Convert.ToInt32
                // throws.
                drTemp = oDsProperties.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'");
                if (drTemp.Length != 0)
                {
                    if (Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) != (int)WBizLogics.Enumerators.Document.DocumentType.Correspondence)
                    {
                        // When CompileSQL of the VALUE is empty, the revision columns are not
                        // written and sOldRevValue and sOldRevIndex stay empty. That affects the
                        // user-revision comparison further down.
                        if (oTools.CompileSQL(drTemp[0]["VALUE"].ToString()) != string.Empty)
                        {
                            dRow["REV_NO_VALUE"] = oTools.CompileSQL(drTemp[0]["VALUE"].ToString());
                            sOldRevValue = oTools.CompileSQL(drTemp[0]["VALUE"].ToString());
                            dRow["REV_NO_INDEX"] = oTools.CompileSQL(drTemp[0]["KEY_FIELD"].ToString());
                            sOldRevIndex = oTools.CompileSQL(drTemp[0]["KEY_FIELD"].ToString());
                        }
                        // Update internalrevision no here
                        if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0 &&
                            oDocDetails.Tables[0].Columns.Contains("INT_REV_NO"))
                        {
                            dRow["INT_REV_NO"] = oDocDetails.Tables[0].Rows[0]["INT_REV_NO"];
                        }
                        else
                        {
                            dRow["INT_REV_NO"] = oTools.ConvertToInt(sOldRevIndex);
                        }
                    }


                }
                else
                {
                    // Without a REV_NO_VALUE property, both revision columns are sent as DBNull.
                    dRow["REV_NO_VALUE"] = DBNull.Value;
                    dRow["REV_NO_INDEX"] = DBNull.Value;

                }
                
                // A newly chosen revision series, with an id above 0, takes priority over the
                // document's existing series.
                if (iNewRevSeriesID > 0)
                    dRow["REV_SERIES_ID"] = iNewRevSeriesID;
                else
                    dRow["REV_SERIES_ID"] = iOldRevId;

                int iUserRevisionSeriesId = -1;
                // A DBNull or empty value leaves -1. Non-numeric text becomes 0 through TryParse,
                // and 0 then counts as a real id in the checks against -1 below.
                if (oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"] != DBNull.Value && oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString().Length > 0)
                    int.TryParse(oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iUserRevisionSeriesId);

                drTemp = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                if (drTemp.Length != 0 && drTemp[0]["KEY_FIELD"].ToString().Length > 0)
                {
                    // When the user revision matches the system revision and neither an LCS series
                    // nor a user series applies, all three user-revision columns go out as DBNull.
                    // For example, with REV_NO_VALUE "B" at index "2" and USER_REV_NO_VALUE "B" at
                    // index "2", the user revision is cleared.
                    if (sOldRevValue.ToString() == drTemp[0]["VALUE"].ToString()
                        && sOldRevIndex.ToString() == drTemp[0]["KEY_FIELD"].ToString()
                        && iLcsRevSeriesId <= 0 && iUserRevisionSeriesId <= 0)
                    {
                        dRow["USER_REV_NO_VALUE"] = DBNull.Value;
                        dRow["USER_REV_NO_INDEX"] = DBNull.Value;
                        dRow["USER_REV_SERIES_ID"] = DBNull.Value;
                    }
                    else
                    {
                        if (oTools.CompileSQL(drTemp[0]["VALUE"].ToString()).Length > 0)
                        {
                            // When an LCS revision series is set, the user series id becomes that
                            // series. Its details are reloaded into oDsRevisionSeries, replacing
                            // the series loaded earlier.
                            if (iLcsRevSeriesId > 0)
                            {
                                //LCS revision series 
                                dRow["USER_REV_SERIES_ID"] = iLcsRevSeriesId;
                                oDsRevisionSeries = new DataSet();
                                nRet = tools.GetRevisionSeriesDetailsForDocument(iLcsRevSeriesId, ref oDsRevisionSeries, ref sErr);
                                if (nRet != (int)WBizLogics.Enumerators.ReturnCode.Successful)
                                    throw new Exception(sErr);

                                if (oDsRevisionSeries != null && oDsRevisionSeries.Tables.Count > 0 && oDsRevisionSeries.Tables[0].Rows.Count > 0)
                                {
                                    DataRow[] revRows = null;
                                    // Looks up the entered label among the series' external
                                    // revision numbers. A match supplies that entry's
                                    // INTERNAL_REV_NO as the index. No match stores the label with
                                    // index -1. An empty series leaves value and index unwritten,
                                    // even though the series id is already set.
                                    revRows = oDsRevisionSeries.Tables[0].Select("EXTERNAL_REV_NO ='" + oTools.CompileSQL(drTemp[0]["VALUE"].ToString()) + "'");
                                    if (revRows != null && revRows.Length > 0)
                                    {
                                        dRow["USER_REV_NO_VALUE"] = revRows[0]["EXTERNAL_REV_NO"].ToString();
                                        dRow["USER_REV_NO_INDEX"] = revRows[0]["INTERNAL_REV_NO"].ToString();
                                    }
                                    else
                                    {
                                        dRow["USER_REV_NO_VALUE"] = drTemp[0]["VALUE"].ToString();
                                        dRow["USER_REV_NO_INDEX"] = -1;

                                    }

                                }
                            }
                            else
                            {
                                // Outside an LCS series, the label and index come straight from
                                // the property row. The series id follows this order: the
                                // document's own user series when parsed as anything but -1, then
                                // a new series id above 0, then the old series. For example, with
                                // user series -1 and new series 0, iOldRevId is used.
                                dRow["USER_REV_NO_VALUE"] = drTemp[0]["VALUE"].ToString();
                                dRow["USER_REV_NO_INDEX"] = drTemp[0]["KEY_FIELD"].ToString();
                                if (iNewRevSeriesID > 0)
                                {
                                    //Update revision no
                                    if (iUserRevisionSeriesId != -1)
                                    {
                                        dRow["USER_REV_SERIES_ID"] = iUserRevisionSeriesId;
                                    }
                                    else
                                    {
                                        dRow["USER_REV_SERIES_ID"] = iNewRevSeriesID;
                                    }
                                }
                                else
                                {
                                    if (iUserRevisionSeriesId != -1)
                                    {
                                        dRow["USER_REV_SERIES_ID"] = iUserRevisionSeriesId;
                                    }
                                    else
                                    {
                                        dRow["USER_REV_SERIES_ID"] = iOldRevId;
                                    }

                                }
                            }

                            // If the user value, index and series all match the loaded document,
                            // compared as strings, all three are sent as DBNull, the same as when
                            // there is no user revision. Any exception, for example a missing
                            // column in oDocDetails, is swallowed and the computed values stay.
                            try
                            {
                                // User rev series is not changed then make the USER_RE_SERIES column as it is.
                                if (oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString() == dRow["USER_REV_NO_VALUE"].ToString()
                                    && oDocDetails.Tables[0].Rows[0]["USER_REV_NO_INDEX"].ToString() == dRow["USER_REV_NO_INDEX"].ToString()
                                    && oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString() == dRow["USER_REV_SERIES_ID"].ToString())
                                {
                                    dRow["USER_REV_NO_VALUE"] = DBNull.Value;
                                    dRow["USER_REV_NO_INDEX"] = DBNull.Value;
                                    dRow["USER_REV_SERIES_ID"] = DBNull.Value;
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // An entered label whose CompileSQL form is empty is sent as empty
                            // strings, not DBNull. This difference matters for the revision-number
                            // check below, which runs for any value except DBNull.
                            dRow["USER_REV_NO_VALUE"] = string.Empty;
                            dRow["USER_REV_NO_INDEX"] = string.Empty;
                            dRow["USER_REV_SERIES_ID"] = string.Empty;
                        }
                    }
                }
                else
                {
                    // Lcs revision series 
                    // Reset the user revision label  to null. then refreshed the value based on lcs revision series changes
                    dRow["USER_REV_NO_VALUE"] = DBNull.Value;
                    dRow["USER_REV_NO_INDEX"] = DBNull.Value;
                    dRow["USER_REV_SERIES_ID"] = DBNull.Value;
                }

                // iDocStatus receives the document's DOC_STATUS only when the text is not blank.
                // Otherwise it keeps -1.
                if (oDocDetails.Tables[0].Columns.Contains("DOC_STATUS"))
                    if (oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString().Trim().Length > 0)
                        int.TryParse(oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out iDocStatus);

                #region Changes related to doc No increament, if user revision no is modified
                if (iCalledForOldRev == false)
                {
                    // This runs only for the current revision, and only when a user revision is
                    // actually being sent, meaning anything but DBNull. The check returns 1 when
                    // the system revision has to move forward. A result of 0 or below counts as an
                    // error only if sErr also holds text.
                    if (dRow["USER_REV_NO_VALUE"] != DBNull.Value)
                    {
                        string newURN = string.Empty;
                        int iURN = tools.CheckAndGetRevisionNoOnURNChange(iDocID, oTools.ConvertToInt(dRow["REV_NO_INDEX"].ToString()),
                        dRow["REV_NO_VALUE"].ToString().Trim(),
                        dRow["USER_REV_NO_VALUE"].ToString(),
                        ref newURN,
                        ref sErr);

                        if (iURN <= 0 && sErr.Length > 0)
                            throw new Exception(sErr);

                        // On a result of 1, the system label becomes newURN and the index goes up
                        // by one. For example, index "3" becomes 4.
                        if (iURN == 1)
                        {
                            dRow["REV_NO_VALUE"] = newURN;
                            dRow["REV_NO_INDEX"] = oTools.ConvertToInt(dRow["REV_NO_INDEX"].ToString()) + 1;
                        }
                    }
                }
                #endregion


                // 2
                if (oDsUpdateDetails.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString().Trim().Length > 0)
                        dRow["DOC_DESCRIPTION"] = oDsUpdateDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"];
                    else
                        dRow["DOC_DESCRIPTION"] = string.Empty;


                // 3
                if (oDsUpdateDetails.Tables[0].Columns.Contains("SHEET_NO"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["SHEET_NO"].ToString().Trim().Length > 0)
                        dRow["SHEET_NO"] = oDsUpdateDetails.Tables[0].Rows[0]["SHEET_NO"];
                    else
                        dRow["SHEET_NO"] = string.Empty;

                // 4

                if (oDsUpdateDetails.Tables[0].Columns.Contains("SHT_DESC"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["SHT_DESC"].ToString().Length > 0)
                        dRow["SHEET_SIZE"] = oDsUpdateDetails.Tables[0].Rows[0]["SHT_DESC"];
                    else
                        dRow["SHEET_SIZE"] = string.Empty;

                // 5
                if (oDsUpdateDetails.Tables[0].Columns.Contains("NO_OF_SHEETS"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["NO_OF_SHEETS"].ToString().Trim().Length > 0)
                        dRow["NO_OF_SHEETS"] = oDsUpdateDetails.Tables[0].Rows[0]["NO_OF_SHEETS"];
                    else
                        dRow["NO_OF_SHEETS"] = string.Empty;

                // 6
                if (oDsUpdateDetails.Tables[0].Columns.Contains("ORDER_ID"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["ORDER_ID"].ToString().Trim().Length > 0)
                        dRow["ORDER_ID"] = oDsUpdateDetails.Tables[0].Rows[0]["ORDER_ID"];
                    else
                        dRow["ORDER_ID"] = string.Empty;

                // 7
                if (oDsUpdateDetails.Tables[0].Columns.Contains("TEMPLATE_NAME"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["TEMPLATE_NAME"].ToString().Trim().Length > 0)
                        dRow["TEMPLATE_ID"] = oDsUpdateDetails.Tables[0].Rows[0]["TEMPLATE_NAME"];
                    else
                        dRow["TEMPLATE_ID"] = string.Empty;

                // 8
                if (oDsUpdateDetails.Tables[0].Columns.Contains("REV_REQ"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["REV_REQ"].ToString().Trim().Length > 0)
                        dRow["REV_REQ"] = oDsUpdateDetails.Tables[0].Rows[0]["REV_REQ"];
                    else
                        dRow["REV_REQ"] = string.Empty;

                // 9
                if (oDsUpdateDetails.Tables[0].Columns.Contains("APP_STAT_CODE"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["APP_STAT_CODE"].ToString().Trim().Length > 0)
                        dRow["APP_STAT_CODE"] = oDsUpdateDetails.Tables[0].Rows[0]["APP_STAT_CODE"];
                    else
                        dRow["APP_STAT_CODE"] = string.Empty;

                // 10
                if (oDsUpdateDetails.Tables[0].Columns.Contains("CLIENT_REF"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["CLIENT_REF"].ToString().Trim().Length > 0)
                        dRow["CLIENT_REF"] = oDsUpdateDetails.Tables[0].Rows[0]["CLIENT_REF"];
                    else
                        dRow["CLIENT_REF"] = string.Empty;

                // 11
                if (oDsUpdateDetails.Tables[0].Columns.Contains("RECIVE_BACK_ON"))
                {
                    // Date columns are parsed with the current culture and sent as text in the
                    // fixed pattern yyyy/MM/dd HH:mm under en-US. The stored string therefore does
                    // not depend on the user's locale. Seconds are dropped in the process.
                    if (oDsUpdateDetails.Tables[0].Rows[0]["RECIVE_BACK_ON"].ToString().Trim().Length > 0)
                        dRow["RECIVE_BACK_ON"] = Convert.ToDateTime(oDsUpdateDetails.Tables[0].Rows[0]["RECIVE_BACK_ON"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                    else
                        dRow["RECIVE_BACK_ON"] = string.Empty;
                }

                // 12
                if (oDsUpdateDetails.Tables[0].Columns.Contains("APR_REQ_DESC"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["APR_REQ_DESC"].ToString().Trim().Length > 0)
                        dRow["APR_REQ_CODE"] = oDsUpdateDetails.Tables[0].Rows[0]["APR_REQ_DESC"];
                    else
                        dRow["APR_REQ_CODE"] = string.Empty;


                // 13
                if (oDsUpdateDetails.Tables[0].Columns.Contains("STATUS_DESC"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["STATUS_DESC"].ToString().Trim().Length > 0)
                        dRow["LCS_CODE"] = oDsUpdateDetails.Tables[0].Rows[0]["STATUS_DESC"].ToString();
                    else
                        dRow["LCS_CODE"] = string.Empty;

                // A selected generation key above 1 is written to the row and used for the
                // custom-property queries. A value of 1 or less leaves GENO_KEY unwritten, and the
                // document's own GENO_KEY from the update table is used only for those queries.
                if (iSelectedGenoKey > 1)
                {
                    dRow["GENO_KEY"] = iSelectedGenoKey;
                    iGenoKeyTemp = iSelectedGenoKey;
                }
                else
                {
                    if (oDsUpdateDetails.Tables[0].Columns.Contains("GENO_KEY"))
                        if (oDsUpdateDetails.Tables[0].Rows[0]["GENO_KEY"].ToString().Trim().Length > 0)
                            iGenoKeyTemp = oTools.ConvertToInt(oDsUpdateDetails.Tables[0].Rows[0]["GENO_KEY"].ToString());
                }

                // 14
                if (oDsUpdateDetails.Tables[0].Columns.Contains("CLIENT_DOC_NO"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString().Trim().Length > 0)
                        dRow["CLIENT_DOC_NO"] = oDsUpdateDetails.Tables[0].Rows[0]["CLIENT_DOC_NO"];
                    else
                        dRow["CLIENT_DOC_NO"] = string.Empty;


                // 15
                if (oDsUpdateDetails.Tables[0].Columns.Contains("VENDOR_DOC_NO"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString().Trim().Length > 0)
                        dRow["VENDOR_DOC_NO"] = oDsUpdateDetails.Tables[0].Rows[0]["VENDOR_DOC_NO"];
                    else
                        dRow["VENDOR_DOC_NO"] = string.Empty;

                // 17
                if (oDsUpdateDetails.Tables[0].Columns.Contains("INT_APPR_STATUS_CODE"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["INT_APPR_STATUS_CODE"].ToString().Trim().Length > 0)
                        dRow["INT_APPR_STATUS_CODE"] = oDsUpdateDetails.Tables[0].Rows[0]["INT_APPR_STATUS_CODE"];
                    else
                        dRow["INT_APPR_STATUS_CODE"] = string.Empty;

                // 18
                if (oDsUpdateDetails.Tables[0].Columns.Contains("EXPECTED_RCPT_DATE"))
                {
                    if (oDsUpdateDetails.Tables[0].Rows[0]["EXPECTED_RCPT_DATE"].ToString().Trim().Length > 0)
                        dRow["EXPECTED_RCPT_DATE"] = Convert.ToDateTime(oDsUpdateDetails.Tables[0].Rows[0]["EXPECTED_RCPT_DATE"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                    else
                        dRow["EXPECTED_RCPT_DATE"] = string.Empty;
                }
                // 19
                if (oDsUpdateDetails.Tables[0].Columns.Contains("EXT_AGENCY_TRN_NO"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["EXT_AGENCY_TRN_NO"].ToString().Trim().Length > 0)
                        dRow["EXT_AGENCY_TRN_NO"] = oDsUpdateDetails.Tables[0].Rows[0]["EXT_AGENCY_TRN_NO"];
                    else
                        dRow["EXT_AGENCY_TRN_NO"] = string.Empty;

                // 20
                if (oDsUpdateDetails.Tables[0].Columns.Contains("EXT_AGENCY_TRN_RCPT_DATE"))
                {
                    if (oDsUpdateDetails.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString().Trim().Length > 0)
                        dRow["EXT_AGENCY_TRN_RCPT_DATE"] = Convert.ToDateTime(oDsUpdateDetails.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                    else
                        dRow["EXT_AGENCY_TRN_RCPT_DATE"] = string.Empty;
                }

                // An overridden LCS revision records status OVERRIDEN together with the login
                // name. An assigned user revision records ASSIGNED. With neither flag set, the
                // status and overrider columns are not written.
                if (bIsLcsRevNoOverriden)
                {
                    dRow["USER_REV_NO_STATUS"] = (int)NG.Revision_Status.OVERRIDEN; //1-Overridden                
                    dRow["OVERRIDEN_BY"] = oTools.CompileSQL(oTools.LoginName);
                }
                else if (bIsURN_Selected)
                {
                    dRow["USER_REV_NO_STATUS"] = (int)NG.Revision_Status.ASSIGNED; //2-Assigned
                }
                // Both origin columns are copied as stored, even when blank, unlike the numbered
                // fields above.
                if (oDsUpdateDetails.Tables[0].Columns.Contains("DOC_ORIGIN_TYPE"))
                    dRow["DOC_ORIGIN_TYPE"] = oDsUpdateDetails.Tables[0].Rows[0]["DOC_ORIGIN_TYPE"];
                if (oDsUpdateDetails.Tables[0].Columns.Contains("DOC_ORIGIN"))
                    dRow["DOC_ORIGIN"] = oDsUpdateDetails.Tables[0].Rows[0]["DOC_ORIGIN"];

                // 14
                if (oDsUpdateDetails.Tables[0].Columns.Contains("IS_PUBLISHED"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["IS_PUBLISHED"].ToString().Trim().Length > 0)
                        dRow["IS_PUBLISHED"] = oDsUpdateDetails.Tables[0].Rows[0]["IS_PUBLISHED"];
                    else
                        dRow["IS_PUBLISHED"] = string.Empty;


                // 15
                if (oDsUpdateDetails.Tables[0].Columns.Contains("END_OF_LIFE"))
                {
                    if (oDsUpdateDetails.Tables[0].Rows[0]["END_OF_LIFE"].ToString().Trim().Length > 0)
                        dRow["END_OF_LIFE"] = Convert.ToDateTime(oDsUpdateDetails.Tables[0].Rows[0]["END_OF_LIFE"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                    else
                        dRow["END_OF_LIFE"] = string.Empty;
                }

                // 16
                if (oDsUpdateDetails.Tables[0].Columns.Contains("REV_REQ_INTERNAL"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["REV_REQ_INTERNAL"].ToString().Trim().Length > 0)
                        dRow["REV_REQ_INTERNAL"] = oDsUpdateDetails.Tables[0].Rows[0]["REV_REQ_INTERNAL"];
                    else
                        dRow["REV_REQ_INTERNAL"] = string.Empty;

                // 17
                if (oDsUpdateDetails.Tables[0].Columns.Contains("AUTOCAD_SPACE"))
                    if (oDsUpdateDetails.Tables[0].Rows[0]["AUTOCAD_SPACE"].ToString().Trim().Length > 0)
                        dRow["AUTOCAD_SPACE"] = oDsUpdateDetails.Tables[0].Rows[0]["AUTOCAD_SPACE"];
                    else
                        dRow["AUTOCAD_SPACE"] = string.Empty;

                // The main row is added only after all of its columns are set. After this point
                // dRow is free to be reused for the correspondence row.
                oDs.Tables["INPUT_MAIN"].Rows.Add(dRow);

                // Update correspondence related data
                // if this is a correspondence, add correspondence data also
                if (
                       Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) ==
                            (int)WBizLogics.Enumerators.Document.DocumentType.Correspondence
                    )
                {
                    int iMailDirection = (int)WBizLogics.Enumerators.Document.MailDirection.In;

                    int iReplyYesNo = -1;

                    string strOutOrIn = string.Empty;
                    // Without a REPLY_REQUIRED column the reply flag stays -1. Text that TryParse
                    // cannot read gives 0.
                    if (oDsUpdateDetails.Tables[0].Columns.Contains("REPLY_REQUIRED"))
                        int.TryParse(oDsUpdateDetails.Tables[0].Rows[0]["REPLY_REQUIRED"].ToString(), out iReplyYesNo);

                    // Mail direction defaults to In only while the column exists; unreadable text
                    // becomes 0. Without the column the direction is -1. In that case neither
                    // branch below runs, and the direction-specific columns keep their schema
                    // defaults.
                    if (oDsUpdateDetails.Tables[0].Columns.Contains("MAIL_DIRECTION"))
                        int.TryParse(oDsUpdateDetails.Tables[0].Rows[0]["MAIL_DIRECTION"].ToString(), out iMailDirection);
                    else
                        iMailDirection = -1;

                    dRow = null;
                    dRow = oDs.Tables["INPUT_DOC_CORRESPONDENCE"].NewRow();
                    dRow["PROCESS_ID"] = iDocID;
                    dRow["IDOC_ID"] = iDocID;

                    // The mail header and body columns are always sent as DBNull. This method
                    // never takes them from the editor.
                    dRow["MAIL_FROM"] = DBNull.Value;
                    dRow["MAIL_TO"] = DBNull.Value;
                    dRow["MAIL_CC"] = DBNull.Value;
                    dRow["MAIL_RECEIPT_DATE"] = DBNull.Value;
                    dRow["MAIL_SUBJECT"] = DBNull.Value;
                    dRow["MAIL_BODY"] = DBNull.Value;

                    // For incoming mail, the outgoing-reply fields and the issue date are blanked.
                    // The reply deadline fields are filled only when a reply is required.
                    if (iMailDirection == (int)WBizLogics.Enumerators.Document.MailDirection.In)
                    {
                        dRow["EXPECTED_REPLY_RECEIPT_DATE"] = string.Empty;
                        dRow["REPLAY_EXPECTED_FROM"] = string.Empty;
                        dRow["REPLY_RECEIVED_BY"] = string.Empty;
                        dRow["CORR_ISSUE_DATE"] = string.Empty;

                        if (iReplyYesNo == (int)WBizLogics.Enumerators.Generic.YesNo.No)
                        {
                            dRow["TO_BE_REPLIED_BY"] = string.Empty;
                            dRow["EXPECTED_REPLY_DATE"] = string.Empty;
                        }
                        else
                        {
                            if (oDsUpdateDetails.Tables[0].Columns.Contains("EXPECTED_REPLY_DATE"))
                            {
                                if (oDsUpdateDetails.Tables[0].Rows[0]["EXPECTED_REPLY_DATE"] != DBNull.Value && !oDsUpdateDetails.Tables[0].Rows[0]["EXPECTED_REPLY_DATE"].ToString().Equals(string.Empty))
                                {
                                    dRow["EXPECTED_REPLY_DATE"] = Convert.ToDateTime(oDsUpdateDetails.Tables[0].Rows[0]["EXPECTED_REPLY_DATE"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                }
                                else dRow["EXPECTED_REPLY_DATE"] = string.Empty;
                            }

                            if (oDsUpdateDetails.Tables[0].Columns.Contains("TO_BE_REPLIED_BY"))
                            {
                                if (oDsUpdateDetails.Tables[0].Rows[0]["TO_BE_REPLIED_BY"] != DBNull.Value && !oDsUpdateDetails.Tables[0].Rows[0]["TO_BE_REPLIED_BY"].ToString().Equals(string.Empty))
                                {
                                    dRow["TO_BE_REPLIED_BY"] = oTools.CompileSQL(oDsUpdateDetails.Tables[0].Rows[0]["TO_BE_REPLIED_BY"].ToString());
                                }
                                else dRow["TO_BE_REPLIED_BY"] = string.Empty;
                            }

                        }
                        // The receipt date is checked whether or not a reply is required. When
                        // present, it is sent in the fixed pattern with one space appended.
                        if (oDsUpdateDetails.Tables[0].Columns.Contains("CORR_RECEIPT_DATE"))
                            {
                                if (oDsUpdateDetails.Tables[0].Rows[0]["CORR_RECEIPT_DATE"] != DBNull.Value
                                    && !oDsUpdateDetails.Tables[0].Rows[0]["CORR_RECEIPT_DATE"].ToString().Equals(string.Empty))
                                {
                                    dRow["CORR_RECEIPT_DATE"] = Convert.ToDateTime(oDsUpdateDetails.Tables[0].Rows[0]["CORR_RECEIPT_DATE"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + " ";
                                }
                                else
                                {
                                    dRow["CORR_RECEIPT_DATE"] = string.Empty;
                                }

                        }
                    }
                    else if (iMailDirection == (int)WBizLogics.Enumerators.Document.MailDirection.Out)
                    {

                        strOutOrIn += ",CORR_RECEIPT_DATE =NULL ";

                        dRow["TO_BE_REPLIED_BY"] = string.Empty;
                        dRow["EXPECTED_REPLY_DATE"] = string.Empty;
                        dRow["CORR_RECEIPT_DATE"] = string.Empty;

                        if (iReplyYesNo == (int)WBizLogics.Enumerators.Generic.YesNo.No)
                        {
                            dRow["TO_BE_REPLIED_BY"] = string.Empty;
                            dRow["REPLAY_EXPECTED_FROM"] = string.Empty;
                            dRow["REPLY_RECEIVED_BY"] = string.Empty;
                        }
                        else
                        {
                            if ((oDsUpdateDetails.Tables[0].Columns.Contains("EXPECTED_REPLY_RECEIPT_DATE"))
                                && (oDsUpdateDetails.Tables[0].Rows[0]["EXPECTED_REPLY_RECEIPT_DATE"] != DBNull.Value && !oDsUpdateDetails.Tables[0].Rows[0]["EXPECTED_REPLY_RECEIPT_DATE"].ToString().Equals(string.Empty)))
                            {
                                dRow["EXPECTED_REPLY_RECEIPT_DATE"] = Convert.ToDateTime(oDsUpdateDetails.Tables[0].Rows[0]["EXPECTED_REPLY_RECEIPT_DATE"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                            }
                            else
                            {
                                dRow["EXPECTED_REPLY_RECEIPT_DATE"] = string.Empty;
                            }

                            if ((oDsUpdateDetails.Tables[0].Columns.Contains("REPLY_RECEIVED_BY")) && ( oDsUpdateDetails.Tables[0].Rows[0]["REPLY_RECEIVED_BY"] != DBNull.Value && !oDsUpdateDetails.Tables[0].Rows[0]["REPLY_RECEIVED_BY"].ToString().Equals(string.Empty)))
                            {
                                dRow["REPLY_RECEIVED_BY"] = oTools.CompileSQL(oDsUpdateDetails.Tables[0].Rows[0]["REPLY_RECEIVED_BY"].ToString());
                            }
                            else dRow["REPLY_RECEIVED_BY"] = string.Empty;

                            if ((oDsUpdateDetails.Tables[0].Columns.Contains("REPLAY_EXPECTED_FROM"))
                                 && (oDsUpdateDetails.Tables[0].Rows[0]["REPLAY_EXPECTED_FROM"] != DBNull.Value && !oDsUpdateDetails.Tables[0].Rows[0]["REPLAY_EXPECTED_FROM"].ToString().Equals(string.Empty)))
                            {
                                dRow["REPLAY_EXPECTED_FROM"] = oDsUpdateDetails.Tables[0].Rows[0]["REPLAY_EXPECTED_FROM"].ToString();
                            }

                            else dRow["REPLAY_EXPECTED_FROM"] = string.Empty;
                        }

                        if (oDsUpdateDetails.Tables[0].Columns.Contains("CORR_ISSUE_DATE")
                            && (oDsUpdateDetails.Tables[0].Rows[0]["CORR_ISSUE_DATE"] != DBNull.Value && !oDsUpdateDetails.Tables[0].Rows[0]["CORR_ISSUE_DATE"].ToString().Equals(string.Empty)))
                        {
                            dRow["CORR_ISSUE_DATE"] = Convert.ToDateTime(oDsUpdateDetails.Tables[0].Rows[0]["CORR_ISSUE_DATE"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                        }
                        else
                        {
                            dRow["CORR_ISSUE_DATE"] = string.Empty;                            
                        }
                    }

                    // Direction and reply flag are stored as computed, so -1 or 0 can reach the
                    // update when the editor had no usable value.
                    dRow["MAIL_DIRECTION"] = iMailDirection;

                    dRow["REPLY_REQUIRED"] = iReplyYesNo;
                    dRow["HAS_ATTACHMENT"] = DBNull.Value;

                    dRow["REPLY_STATUS"] = DBNull.Value;
                    dRow["GROUP_CAPTION"] = DBNull.Value;

                    // A missing letter date is sent as an empty string, while a missing reply
                    // receipt date is sent as DBNull. The two are not handled the same way.
                    if (oDsUpdateDetails.Tables[0].Columns.Contains("LETTER_DATE") && oDsUpdateDetails.Tables[0].Rows[0]["LETTER_DATE"] != DBNull.Value && !oDsUpdateDetails.Tables[0].Rows[0]["LETTER_DATE"].ToString().Equals(string.Empty))
                        dRow["LETTER_DATE"] = Convert.ToDateTime(oDsUpdateDetails.Tables[0].Rows[0]["LETTER_DATE"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                    else dRow["LETTER_DATE"] = string.Empty;
                    if (oDsUpdateDetails.Tables[0].Columns.Contains("REPLAY_RECEIPT_DATE") && oDsUpdateDetails.Tables[0].Rows[0]["REPLAY_RECEIPT_DATE"] != DBNull.Value && !oDsUpdateDetails.Tables[0].Rows[0]["REPLAY_RECEIPT_DATE"].ToString().Equals(string.Empty))
                    {
                        dRow["REPLAY_RECEIPT_DATE"] = Convert.ToDateTime(oDsUpdateDetails.Tables[0].Rows[0]["REPLAY_RECEIPT_DATE"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                    }
                    else dRow["REPLAY_RECEIPT_DATE"] = DBNull.Value;


                    oDs.Tables["INPUT_DOC_CORRESPONDENCE"].Rows.Add(dRow);
                }
                #endregion

                #region Custom properties

                // Custom properties are processed only when some property row has
                // IS_CUSTOM_PROPERTY=1. Three tables are then loaded for the resolved generation
                // key. Table 0 holds the list values linked to project order iOrderID, table 1
                // holds every list value of the key, and table 2 holds the class and
                // characteristic definitions with their mandatory flag, LOV type and data type.
                oDsParent = new DataSet();
                #region Get custom property details

                sSql = new string[3];
                dr = oDsProperties.Tables[0].Select("  IS_CUSTOM_PROPERTY=1");
                if (dr.Length > 0)
                {
                    sSql[0] = string.Format(
@"*,  SELECT CLM.LOV_ID,CCM.CLASS_ID,CLM.CHAR_ID, CPV.ORDER_ID,CLM.LOV_VALUE, CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY
                                FROM CUSTOM_LOV_MSTR CLM 
                                INNER JOIN CUSTOM_CHAR_MSTR CM  ON CM.CHAR_ID=CLM.CHAR_ID  
                                INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID AND  CCM.CHAR_ID=CLM.CHAR_ID  
                                INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CCL ON CCL.CLASS_ID=CCM.CLASS_ID AND CCL.OBJ_TYPE=0 AND OBJ_TYPE_ID={0} 
                                INNER JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID AND CPV.ORDER_ID={1}
                                WHERE CM.LOV_TYPE=1", iGenoKeyTemp, iOrderID);
                    sSql[1] = string.Format(
@"*,SELECT   CLM.LOV_ID,CCM.CLASS_ID,CLM.CHAR_ID,CLM.LOV_VALUE, CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY
                                 FROM CUSTOM_LOV_MSTR CLM 
                                INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=CLM.CHAR_ID 
                                INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID AND CCM.CHAR_ID=CM.CHAR_ID
                                INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CCL ON CCL.CLASS_ID=CCM.CLASS_ID AND CCL.OBJ_TYPE=0  AND OBJ_TYPE_ID={0}
                                WHERE CM.LOV_TYPE=1", iGenoKeyTemp);
                    sSql[2] = string.Format(
@"*,SELECT  CCM.CLASS_ID,CM.CHAR_ID,CCM.IS_MANDATORY,CM.LOV_TYPE,CM.DATA_TYPE,CM.CHAR_NAME 
                                FROM CUSTOM_OBJ_TYPE_CLASS_LINK CCL	
                                INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM  ON CCM.CLASS_ID=CCL.CLASS_ID
                                INNER JOIN CUSTOM_CHAR_MSTR CM ON  CCM.CHAR_ID=CM.CHAR_ID
                                WHERE OBJ_TYPE_ID={0}  AND CCL.OBJ_TYPE=0  
                                ORDER BY CCM.CLASS_ID,CM.CHAR_ID
                                ", iGenoKeyTemp);
                    // A failed load with a blank sErr gets a generic message before it is thrown.
                    if (oTools.GetData(oTools.Native, sSql, ref oDsParent, ref sErr) != (int)WBizLogics.Enumerators.ReturnCode.Successful)
                    {
                        if (sErr.Trim().Length == 0)
                        {
                            sErr = "Failed to retrieve custom property details";
                        }
                        throw new Exception(sErr);
                    }

                    // Rows are built only when exactly three tables came back. Any other count
                    // skips custom properties without raising an error.
                    if (oDsParent != null && oDsParent.Tables.Count == 3)
                    {
                        #region Declarations
                        string sCustomCharName = string.Empty;
                        string sValue1 = string.Empty;
                        string sValue2 = string.Empty;
                        string sFieldName = string.Empty;
                        int iClassID = 0;
                        int iCharID = 0;
                        int nIsMandatory = 0;
                        int nIsUserDesigned = 0;
                        int nDataType = 0;
                        string[] sValue1Array = null;
                        DataRow[] drOut = null;
                        DataRow[] drOut1 = null;
                        DataRow[] drOut2 = null;
                        DataRow drNewRow = null;
                        int iOrderIdGiven = -1;
                        bool bDefaultUse = false;
                        string coErr = string.Empty;
                        int iEffectiveOrderId = -1;
                        // iEffectiveOrderId is filled from the document's INT_REV_NO and
                        // iOrderIdGiven from its stored GENO_KEY. Both stay -1 when oDocDetails
                        // has no row.
                        if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                        {
                            iEffectiveOrderId = oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                            iOrderIdGiven = oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString());
                        }
                        #endregion
                        Nucleus_GateWay.cCustomProperties Cp = new Nucleus_GateWay.cCustomProperties(ref oTools);
                        DataSet dsLocalCustom = new DataSet();
                        // Loads the values stored for this document at that internal revision into
                        // dsLocalCustom. A changed value can then be told apart from one that is
                        // unchanged.
                        if (Cp.GetCustomProperties((int)Shared.NucleusEnumerators.Nucleus_Objects.Document, iDocID, 
                            iEffectiveOrderId, ref dsLocalCustom, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                        {
                            throw new Exception(sErr);
                        }
                        for (int i = 0; i < dr.Length; i++)
                        {

                            // Every per-property variable is reset at the top of each pass, so
                            // nothing from the previous property leaks into the next one.
                            sCustomCharName = string.Empty;
                            sValue1 = string.Empty;
                            sValue2 = string.Empty;
                            iClassID = 0;
                            iCharID = 0;
                            nIsMandatory = 0;
                            nIsUserDesigned = 0;
                            nDataType = 0;
                            sValue1Array = null;
                            drOut = null;
                            drOut1 = null;
                            drOut2 = null;
                            drNewRow = null;
                            bDefaultUse = false;



                            iCharID = oTools.ConvertToInt(dr[i]["CHAR_ID"].ToString());
                            iClassID = oTools.ConvertToInt(dr[i]["CLASS_ID"].ToString());
                            // Every custom property must have a definition in table 2 for its
                            // characteristic and class. A missing definition aborts the whole
                            // save.
                            drOut = oDsParent.Tables[2].Select(" CHAR_ID = " + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString());
                            if (drOut.Length > 0)
                            {
                                nIsMandatory = oTools.ConvertToInt(drOut[0]["IS_MANDATORY"].ToString());
                                nIsUserDesigned = oTools.ConvertToInt(drOut[0]["LOV_TYPE"].ToString());
                                nDataType = oTools.ConvertToInt(drOut[0]["DATA_TYPE"].ToString());
                                sCustomCharName = drOut[0]["CHAR_NAME"].ToString();
                            }
                            else
                            {
                                sErr = "Failed to retrieve custom property details";
                                throw new Exception(sErr);
                            }
                            sFieldName = dr[i]["FIELD_NAME"].ToString();
                            sValue1 = dr[i]["VALUE"].ToString();
                            sValue2 = string.Empty;
                            bDefaultUse = false;
                            // A mandatory property with a blank value writes no row and sets
                            // coErr. This is an assignment, so any invalid-value text collected so
                            // far is replaced. The error is raised after the loop.
                            if (nIsMandatory == 1 && sValue1.Trim().Length == 0)
                            {
                                //Mandatory custom property but no value is given.
                                coErr = WMsg.MsgManager.GetMessage("M_9550");
                            }
                            else
                            {                  
                                if (dsLocalCustom != null && dsLocalCustom.Tables.Count > 0 && dsLocalCustom.Tables[0].Rows.Count > 0)
                                {
                                    // The stored value is matched by FIELD_NAME, and the first
                                    // match wins. With no stored values, sValue2 stays empty.
                                    DataRow[] drTemp2 = dsLocalCustom.Tables[0].Select("FIELD_NAME='" + sFieldName + "'");
                                    if (drTemp2.Length > 0)
                                    {
                                        sValue2 = drTemp2[0]["CHAR_VALUE"].ToString();
                                    }
                                }
                                // When the generation key has not changed, a property that is not
                                // a list and not a date is skipped if its value is unchanged. For
                                // example, stored "ABC" and entered "ABC" write no row. Date
                                // properties and list properties are always written again.
                                if (iOrderIdGiven == iGenoKeyTemp)
                                {
                                    if (nDataType != (int)WBizLogics.Enumerators.Document.DataTypes.DateTime)
                                    {
                                        if (sValue2 == sValue1 && nIsUserDesigned != 1) continue;
                                    }
                                }
                                if (nIsUserDesigned == 1) //Do for user Designed Values.
                                {
                                    // A list property left blank is reset with a single row whose
                                    // CHAR_VALUE is empty.
                                    if (sValue1.Trim().Length == 0) //NULL value Given, Reset Value
                                    {
                                        drNewRow = oDs.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                        drNewRow["PROCESS_ID"] = iDocID;
                                        drNewRow["OBJECT_ID"] = iDocID;
                                        drNewRow["OBJECT_TYPE"] = (int)WBizLogics.Enumerators.Generic.Objects.DOCUMENT;
                                        drNewRow["CHAR_FIELD"] = sFieldName;
                                        drNewRow["CHAR_VALUE"] = string.Empty;
                                        oDs.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(drNewRow);
                                    }
                                    else
                                    {
                                        sValue1Array = sValue1.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                        // The LOVs currently selected for this characteristic come
                                        // from oDtSelectedLOVs. With none selected for a non-blank
                                        // value, no row is written and no error is raised.
                                        drOut1 = oDtSelectedLOVs.Select(" CHAR_ID = " + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString());
                                        if (drOut1.Length > 0)
                                        {
                                            // bDefaultUse is set when the project order has list
                                            // values of its own for this characteristic. Only in
                                            // that case are fallback lookups taken from table 0
                                            // instead of table 1.
                                            if (iOrderID > 0)
                                            {
                                                if (oDsParent != null && oDsParent.Tables.Count <= 3 && oDsParent.Tables[0].Rows.Count > 0)
                                                    drOut2 = oDsParent.Tables[0].Select(" CHAR_ID = " + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND ORDER_ID=" + iOrderID.ToString());
                                                if (drOut2 != null && drOut2.Length != 0)
                                                    bDefaultUse = true;
                                            }

                                            // One row is written per selected LOV, so a property
                                            // with several values produces several rows under the
                                            // same CHAR_FIELD. The column name lOV_ID resolves
                                            // because DataTable column lookup ignores case when
                                            // the match is unique.
                                            for (int j = 0; j < drOut1.Length; j++)
                                            {
                                                drOut2 = null;
                                                if (oDtSelectedLOVs != null && oDtSelectedLOVs.Rows.Count > 0)
                                                {
                                                    drOut2 = oDtSelectedLOVs.Select(" CHAR_ID = " + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND LOV_ID='" + oTools.CompileSQL(drOut1[j]["lOV_ID"].ToString()) + "'");
                                                }
                                                if (drOut2 == null || drOut2.Length == 0)
                                                {
                                                    // the for loop groomes only LOVs as per the user selections.
                                                    if (bDefaultUse)
                                                    {
                                                        drOut2 = oDsParent.Tables[0].Select(" CHAR_ID = " + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() +
                                                        " AND ORDER_ID=" + iOrderID.ToString() + "  AND LOV_ID='" +
                                                        oTools.CompileSQL(drOut1[j]["lOV_ID"].ToString()) + "'");
                                                    }
                                                    else
                                                    {
                                                        // the custom is not yet loded, need to load from actual lov master table.
                                                        drOut2 = oDsParent.Tables[1].Select(" CHAR_ID = " + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() +
                                                            "  AND LOV_ID='" +
                                                            oTools.CompileSQL(drOut1[j]["lOV_ID"].ToString()) + "'");
                                                    }
                                                }

                                                // The stored text is the LOV_DISPLAY of the matched
                                                // entry, together with its LOV_ID.
                                                if (drOut2.Length > 0)
                                                {
                                                    drNewRow = oDs.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                                    drNewRow["PROCESS_ID"] = iDocID;
                                                    drNewRow["OBJECT_ID"] = iDocID;
                                                    drNewRow["OBJECT_TYPE"] = (int)WBizLogics.Enumerators.Generic.Objects.DOCUMENT;
                                                    drNewRow["CHAR_FIELD"] = sFieldName;
                                                    drNewRow["CHAR_VALUE"] = drOut2[0]["LOV_DISPLAY"];
                                                    drNewRow["LOV_ID"] = drOut2[0]["LOV_ID"];
                                                    oDs.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(drNewRow);
                                                }
                                                else
                                                {
                                                    // An unmatched LOV appends a message and stops
                                                    // processing that property, while the other
                                                    // properties continue. Because coErr is thrown
                                                    // before UpdateDocument, none of the rows built so
                                                    // far are saved.
                                                    coErr = coErr + "Invalid LOV given for " + sCustomCharName + ". ";
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else //Do for non user designed Values.
                                {
                                    // A non-list property always writes one row. A blank value is
                                    // stored as an empty string, a date is stored in the fixed
                                    // pattern, and anything else is stored exactly as entered.
                                    drNewRow = oDs.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                    drNewRow["PROCESS_ID"] = iDocID;
                                    drNewRow["OBJECT_ID"] = iDocID;
                                    drNewRow["OBJECT_TYPE"] = (int)WBizLogics.Enumerators.Generic.Objects.DOCUMENT;
                                    drNewRow["CHAR_FIELD"] = sFieldName;
                                    if (sValue1.Trim().Length == 0)
                                    {
                                        drNewRow["CHAR_VALUE"] = string.Empty;                                   
                                    }
                                    else if (nDataType == (int)WBizLogics.Enumerators.Document.DataTypes.DateTime)
                                    {
                                        // ValidateDate may rewrite sValue1 through the ref
                                        // parameter. Text that Convert.ToDateTime then cannot
                                        // parse throws, and the save fails.
                                        oTools.ValidateDate(ref sValue1, sCustomCharName, ref sErr);
                                        drNewRow["CHAR_VALUE"] = Convert.ToDateTime(sValue1).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                    }
                                    else
                                    {
                                        drNewRow["CHAR_VALUE"] = sValue1;
                                    }
                                    oDs.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(drNewRow);
                                }
                            }
                        }

                        // Mandatory and invalid-LOV problems are gathered across every custom
                        // property before the save is aborted.
                        if (coErr.Length > 0)
                        {
                            throw new Exception(coErr);
                        }
                    }
                }
                #endregion
                #endregion

                // This is the single write of all the rows built above. Only the Failed code
                // aborts it. From here on, an exception still returns Failed even though the
                // update has already been stored.
                if ((int)oTempDoc.UpdateDocument(ref oDs, ref sErr, iCalledForOldRev) == (int)WBizLogics.Enumerators.ReturnCode.Failed)
                    throw new Exception(sErr);

                #region Revision Series

                // If any row of the AFFECTIVITY_DETAILS table in oDs has the Revise value, the
                // form's revision counter goes up by exactly one, however many such rows there
                // are.
                if (oDs.Tables.Contains("AFFECTIVITY_DETAILS") && oDs.Tables["AFFECTIVITY_DETAILS"].Rows.Count > 0)
                {
                    if (oDs.Tables["AFFECTIVITY_DETAILS"].Select("AFFECTIVITY=" + (int)WSecurity.Enumerators.GeneralSecurity.Revise).Length > 0)
                        iDocRevNo = iDocRevNo + 1;
                }
                #endregion

                #region Update (new) generation status

                NumberGenerator.NumberGen nGen = new NumberGenerator.NumberGen(ref oTools);

                // sOriginalDocNo is the number being saved. This branch runs when it is the
                // number generated last, or when both are blank.
                if (sTempDocNo.Trim().Equals(sOriginalDocNo))
                {
                    #region Get Identify if old auto numbering is not initialized then we shuld considered as New Autonumbering
                    // Every QUERY in the second table of oDsUpdateFlag runs as one batch. Each
                    // result table with no rows shows the message for key M_7868. After a
                    // successful batch, sTempDocNo is cleared.
                    if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                    {
                        string[] strquery = new string[oDsUpdateFlag.Tables[1].Rows.Count];

                        DataSet dschk = null;
                        int icmpt = 0;
                        foreach (DataRow dr1 in oDsUpdateFlag.Tables[1].Rows)
                        {
                            strquery[icmpt++] = dr1["QUERY"].ToString();
                        }

                        int iTabCount = oTools.GetData(oTools.Native, strquery, ref dschk, ref sErr);

                        if (iTabCount == (int)WBizLogics.Enumerators.ReturnCode.Successful)
                        {


                            if (dschk != null && dschk.Tables.Count > 0)
                            {
                                foreach (DataTable dt in dschk.Tables)
                                {
                                    if (dt.Rows.Count == 0)
                                    {
                                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_7868"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        sTempDocNo = string.Empty;
                                    }

                                }
                            }
                            sTempDocNo = string.Empty;

                        }


                    }
                    #endregion

                    // Update_Status runs whenever this branch is taken, whether or not the queries
                    // above ran or found rows.
                    nGen.Update_Status(oDsUpdateFlag);
                }

                #endregion

                #region Update Document Number Generation Table
                // The saved number is linked to its numbering template only when a template id is
                // pending. A failure is logged, not raised, and even the logging errors are
                // swallowed.
                if (iDocNumberTemplateId > 0)
                {
                    // this code to be kept only if the dialogs wants to get 
                    // updated only after the main transaction is done.
                    int nTemplateID = iDocNumberTemplateId;
                    int nObjectID = iDocID;
                    string sDocNo = sOriginalDocNo.Trim();

                    if (nGen.Update_ObjectInfo(nTemplateID, sDocNo, nObjectID, Shared.NucleusEnumerators.Nucleus_Objects.Document) != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                    {
                        try
                        {
                            oTools.ErrorLog("Failed to Update Number Generation Table.",
                                 "Failed to Update Number Generation Table.", "frmDocDetails", Name, "Document");
                        }
                        catch
                        {
                        }
                    }

                    // Resetting the template id means a second save from this form does not link
                    // the number again.
                    iDocNumberTemplateId = 0;
                }

                nGen = null;
                #endregion

                // Workflow notification is skipped when an old revision is being saved.
                if (!iCalledForOldRev)
                {
                    #region Workflow
                    if (oDsUpdateDetails.Tables[0].Columns.Contains("APP_STAT_CODE"))
                    {
                        // The notification fires only when the approval status code text has
                        // changed.
                        if (!oDocDetails.Tables[0].Rows[0]["APP_STAT_CODE"].ToString().Trim().Equals(oDsUpdateDetails.Tables[0].Rows[0]["APP_STAT_CODE"].ToString().Trim()))
                        {
                            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);

                            DataTable dtSelectedDocs = new DataTable();
                            dtSelectedDocs.Columns.Add("OBJECT_ID", typeof(int));
                            DataRow dRowTemp = dtSelectedDocs.NewRow();
                            dRowTemp["OBJECT_ID"] = iDocID;
                            dtSelectedDocs.Rows.Add(dRowTemp);
                            dtSelectedDocs.AcceptChanges();
                            nRet = oWorkFlow.SendClientCommNotification((int)WSecurity.Enumerators.ReceiverType.Users
                                                                        , true, dtSelectedDocs, ref sErr);
                            oWorkFlow = null;
                            dtSelectedDocs = null;
                            dRowTemp = null;
                        }
                    }
                    #endregion
                }

                #region Doc Transmittal code
                // A SendCommNotification value in AFFECTIVITY_DETAILS triggers the document mail.
                // A mail failure only shows sErr, when it has text, and does not change the result
                // of the save.
                if (oDs != null && oDs.Tables.Contains("AFFECTIVITY_DETAILS") && oDs.Tables["AFFECTIVITY_DETAILS"].Rows.Count > 0)
                {
                    DataRow[] drAffectivity = null;

                    drAffectivity = oDs.Tables["AFFECTIVITY_DETAILS"].Select(
                        "AFFECTIVITY=" + (int)WSecurity.Enumerators.GeneralSecurity.SendCommNotification + " ");

                    if (drAffectivity != null && drAffectivity.Length > 0)
                    {
                        // User has selected some one to whom the doc is to be sent to
                        // so Send the mail.
                        iShowSMTPMessage = oDocTool.SendMail(iDocID, 0, true, ref sErr);
                        if (iShowSMTPMessage != (int)WBizLogics.Enumerators.ReturnCode.Successful)
                        {
                            if (sErr.Length > 0)
                            {
                                System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }
                        }
                    }
                }
                #region Document Publish
                // Publishing mail runs only when publishing is enabled, the form's ipublished
                // value is 0 and the new IS_PUBLISHED equals Yes. A blank IS_PUBLISHED makes
                // Convert.ToInt32 throw, so the method returns Failed after the document is
                // already updated.
                if (oTools.DocumentPublishing == (int)WBizLogics.Enumerators.Generic.YesNo.Yes)
                {
                    if (oDsUpdateDetails.Tables[0].Columns.Contains("IS_PUBLISHED"))
                    {
                        if (ipublished == 0 && Convert.ToInt32(oDsUpdateDetails.Tables[0].Rows[0]["IS_PUBLISHED"].ToString()) == (int)WBizLogics.Enumerators.Generic.YesNo.Yes)
                        {
                            tools.GenerateRequestOnPublish(iDocID, iMail);

                            string strReplyTo = string.Empty;
                            string strMailSubject = string.Empty;
                            string strMailBody = string.Empty;
                            // The subject and body prefer the values just entered and fall back to
                            // the loaded document. Genealogy and order are read from the property
                            // VALUE, not the KEY_FIELD used elsewhere.
                            if (oDsUpdateDetails.Tables[0].Columns.Contains("DOC_NO"))
                                strMailSubject = WMsg.MsgManager.GetMessage("M_5046") + oDsUpdateDetails.Tables[0].Rows[0]["DOC_NO"].ToString() + WMsg.MsgManager.GetMessage("M_9074");
                            else
                            {
                                if (oDocDetails.Tables[0].Columns.Contains("DOC_NO"))
                                    strMailSubject = WMsg.MsgManager.GetMessage("M_5046") + oDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString() + WMsg.MsgManager.GetMessage("M_9074");
                            }

                            string strGeno = string.Empty;
                            string strOrderID = string.Empty;

                            DataRow[] dr1 = oDsProperties.Tables[0].Select("FIELD_NAME='GENEALOGY_STRING'");

                            if (dr1.Length > 0)
                            {
                                strGeno = dr1[0]["VALUE"].ToString();
                            }
                            else
                            {
                                if (oDocDetails.Tables[0].Columns.Contains("GENEALOGY_STRING"))
                                    strGeno = oDocDetails.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                            }
                            dr1 = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                            if (dr1.Length > 0)
                            {
                                strOrderID = dr1[0]["VALUE"].ToString();
                            }
                            else
                            {
                                if (oDocDetails.Tables[0].Columns.Contains("ORDER_ID"))
                                    strOrderID = oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString();
                            }
                            string sDocNo = string.Empty;
                            string sDocDesc = string.Empty;
                            if (oDsUpdateDetails.Tables[0].Columns.Contains("DOC_NO"))
                                sDocNo = oDsUpdateDetails.Tables[0].Rows[0]["DOC_NO"].ToString();
                            else if (oDocDetails.Tables[0].Columns.Contains("DOC_NO"))
                                sDocNo = oDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString();
                            if (oDsUpdateDetails.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                                sDocDesc = oDsUpdateDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                            else if (oDocDetails.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                                sDocDesc = oDocDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                            // The body strings the document number, description, original file
                            // name, genealogy and order together, joined by the texts of several
                            // message keys.
                            strMailBody = WMsg.MsgManager.GetMessage("M_5046") + sDocNo + WMsg.MsgManager.GetMessage("M_9075") + sDocDesc + WMsg.MsgManager.GetMessage("M_9076") + oDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString() + WMsg.MsgManager.GetMessage("M_9077") + strGeno + WMsg.MsgManager.GetMessage("M_9078") + strOrderID;
                            // for workspace portal
                            tools.SendMailOnPublishing(strReplyTo, strMailSubject, strMailBody, 0, "DOC", iDocID, Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString()), MailLibrary.ExternalMailList.WorkspacePortalMail, ref sErr);

                        }
                    }
                }
                #endregion
                #endregion

                // The associated documents view is refreshed only after a successful update. Any
                // exception it throws still returns Failed.
                ShowAssociatedDocuments();

                // When a template file from disk is set, the title block is rewritten from it. A
                // failure is shown to the user but does not fail the save.
                if (sTemplateFileFromDisk != string.Empty)
                {
                    bool vvv = true;
                    DocumentTools tool = new DocumentTools(ref oTools);
                    tool.AttFileFromDisk = sTemplateFileFromDisk;
                    nRet = tool.UpdateTitleBlock(iDocID, ref vvv, ref sErr, false);
                    if (nRet != (int)WBizLogics.Enumerators.ReturnCode.Successful)
                    {
                        if (!sErr.Trim().Equals(string.Empty))
                            System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }


                // Reached only after the update and every follow-up step have finished without an
                // exception.
                return (int)WBizLogics.Enumerators.ReturnCode.Successful;
            }
            catch (Exception exp)
            {
                // Every exception, including those raised deliberately with sErr above, ends here.
                // Its message becomes the caller's error text.
                sErr = exp.Message;
                return (int)WBizLogics.Enumerators.ReturnCode.Failed;
            }
            #region Memory Clearance
            finally
            {
                // Runs on every exit, including the early returns from the date checks. It
                // restores the cursor and drops the local references.
                Cursor.Current = Cursors.Default;
                oDocTools = null;
                oDocTools1 = null;
                oDocTool = null;
                oSecurityTools = null;
                oDsGeneral = null;
                sSql = null;
                oDs = null;
                dr = null;
                drow = null;
                oDsDocTrans = null;
                oDsParent = null;
                if (oTempDoc != null)
                    oTempDoc = null;
            }
            #endregion
        }

        #endregion
    }
}
