/*
 * Builds the input rows that describe a new document from the add-document form's fields, and
 * fills the companion tables that go with them. It fills the INPUT_MAIN table and, for
 * correspondence, the INPUT_DOC_CORRESPONDENCE table in the caller's dataset, which is passed by
 * reference. It also edits the form-level oDsDocumentSchema dataset: custom property values, the
 * ADDITIONAL_VALUES row, a lifecycle history row, and copies of the Outlook mail tables. The
 * method runs as one pass over state already gathered by the form, such as revision numbers,
 * template choices, dates and the mail dataset. Parts of that state, including sDate, iTEMPLATEID,
 * sDOCDESCRIPTION and iAGEINGDAYSPRIORITY, are overwritten as it goes. Success is reported as 1
 * and any caught failure as -1, with the message in rsErr.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Win32;
using static Shared.Enumerators.Document;
using static Shared.Enumerators.Workflow;
using static Shared.Enumerators.WrenchServices;
using Image = System.Drawing.Image;
using WMsg;

namespace Document
{
    public partial class frmAddDocument : Form
    {
        /// <summary>
        /// Returns 1 after all sections have run, or -1 when the common property set is empty or
        /// any step throws; in the failure case rsErr receives the exception message. The
        /// INPUT_MAIN section only runs when the passed dataset has that table. The later history
        /// section writes into INPUT_MAIN row 0, so it relies on that row having been added first;
        /// otherwise the resulting exception ends in the -1 path.
        /// </summary>
        private int MappDocumentPropertiestoNucleus(ref DataSet oDsNucleus_DocumentSchema, ref string rsErr)
        {
            string sSQL = string.Empty;
            string strErr = string.Empty;
            int iDocCheckStatus = 0;
            int iSelectedNode = -1;
            int iIsUserRevNoSectionChanged = 0;
            int iIsNewRevNoUserEntered = 0;
            string sIsNewRevNoUserEnteredBy = string.Empty;
            string sIsNewRevNoUserEnteredDate = string.Empty;
            string sUploadedDate = string.Empty;
            string sReleasedBy = string.Empty;
            string sReleasedDate = string.Empty;
            DateTime oEndOflifeDate = DateTime.Now;
            DateTime oNowDate = DateTime.Now;
            DataTable oDtOldUserRevNos;
            DataTable dtOldTeamStatus;
            try
            {
               
                // Without at least one common property row there is nothing to map, so the method
                // returns -1 at once and leaves rsErr untouched.
                if (null == oDsDOCpropCommon || oDsDOCpropCommon.Tables.Count == 0 || oDsDOCpropCommon.Tables[0].Rows.Count == 0)
                    return -1;
                // Everything up to the row insert at the end of this block only runs when the
                // caller supplied a dataset holding an INPUT_MAIN table.
                if ((oDsNucleus_DocumentSchema != null) && (oDsNucleus_DocumentSchema.Tables.Contains("INPUT_MAIN")))
                {
                    int IsCheckInWorkProgress = 0;
                    try
                    {
                        // GetDate is expected to return 1 and fill the form-level sDate; any other
                        // result is turned into an exception so that it lands in the local catch
                        // below.
                        iSelectedNode = oTools.GetDate(ref sDate, ref strErr);
                        if (!(iSelectedNode == 1))
                        {
                            throw new Exception(strErr);
                        }
                        // Normalises the date to "yyyy/MM/dd HH:mm" with en-US formatting, so
                        // seconds are dropped: 14:05:37 becomes 14:05. The same pattern is used
                        // for every date written by this method.
                        sDate = Convert.ToDateTime(sDate).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                    }
                    catch (Exception ex)
                    {
                        // A failure to fetch the date is only logged; sDate keeps whatever value
                        // it held before, and mapping continues. Errors raised by the logger
                        // itself are swallowed.
                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, "MappDocumentPropertiestoNuclues", this.Name, "Document");
                        }
                        catch
                        {
                            //----Do Nothing
                        }
                    }
                    // When the document is added as released, the release user and date are taken
                    // from the login and the date just fetched. The check-in status then depends
                    // on bWorkInProgress. Unreleased documents always get the work-in-progress
                    // status and the literal "NULL" as release date.
                    if (chkAddAsReleased.Checked == true)
                    {
                        sReleasedBy = oTools.LoginName;
                        sReleasedDate = sDate;
                        if (bWorkInProgress == true)
                            IsCheckInWorkProgress = (int)CheckInStatus.WorkInProgress;
                        else
                            IsCheckInWorkProgress = (int)CheckInStatus.Active;
                    }
                    else
                    {
                        IsCheckInWorkProgress = (int)CheckInStatus.WorkInProgress;
                        sReleasedDate = "NULL";
                    }

                    // Correspondence takes precedence over the association type. Type 10 maps to
                    // transmittal, type 11 to Outlook mail, and anything else stays a plain
                    // document; the result is written to DOC_TYPE further down.
                    DocumentBrand Doc_Brand = DocumentBrand.DOCUMENT;
                    if (iCalledForCorrespondence == 1)
                    {
                        Doc_Brand = DocumentBrand.CORRESPONDENCE;
                    }
                    else if (iAssociationType == 10)
                    {
                        Doc_Brand = DocumentBrand.TRANSMITTAL;
                    }
                    else if (iAssociationType == 11)
                    {
                        Doc_Brand = DocumentBrand.OUTLOOK_MAIL;
                    }

                    // Refreshes iTEMPLATEID from the selected template row. If the stored text is
                    // not an integer, TryParse sets iTEMPLATEID to 0, so no TEMPLATE_ID is written
                    // later.
                    if (SelectedOption == FileOptions.WrenchTemplates)
                        if (oDrSelectedTemplateInfo != null && oDrSelectedTemplateInfo.Table.Rows.Count > 0)
                            if (oDrSelectedTemplateInfo["TEMPLATE_ID"].ToString().Length > 0)
                                int.TryParse(oDrSelectedTemplateInfo["TEMPLATE_ID"].ToString(), out iTEMPLATEID);
                    // Reads the source file's last write time and reformats it to the same
                    // minute-precision pattern. File.GetLastWriteTime does not throw for a missing
                    // file but returns a fixed placeholder time instead.
                    string Upload_Last_write_Date = string.Empty;
                    if (sSOURRCELOCATION.Length > 0)
                    {
                        Upload_Last_write_Date = File.GetLastWriteTime(sSOURRCELOCATION).ToString();
                        if (Upload_Last_write_Date.Length > 0)
                        {
                            Upload_Last_write_Date = Convert.ToDateTime(Upload_Last_write_Date).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        }
                    }
                    // A user revision number that differs from the internal one marks the user
                    // revision as changed. It is then looked up to decide whether the user typed a
                    // brand-new value; a new value records the current login as the one who
                    // entered it.
                    if (sUSERREVNUMBER.Length > 0)
                    {
                        if (sREVNUMBER != sUSERREVNUMBER)
                        {
                            DataRow[] selectedrows = null;
                            iIsUserRevNoSectionChanged = 1;
                            if (!(iUSER_REV_SERICES_ID > 0))
                            {
                                if (null != oDsDocRevSeries && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                {
                                    // Without a user revision series id, the value is searched
                                    // among the external revision numbers of the document's
                                    // revision series. The value passes through oTools.CompileSQL
                                    // before it is embedded in the quoted filter. If the series
                                    // table is empty, the flag stays 0.
                                    selectedrows = oDsDocRevSeries.Tables[0].Select("EXTERNAL_REV_NO ='" + oTools.CompileSQL(sUSERREVNUMBER) + "'");
                                    if (null == selectedrows || selectedrows.Length == 0)
                                    {
                                        iIsNewRevNoUserEntered = 1;
                                        sIsNewRevNoUserEnteredBy = oTools.LoginName;
                                    }
                                }
                            }
                            else
                            {
                                // With a user series selected, the same search runs against the
                                // user revision mapping table instead.
                                if (null != oDsUserRevMapping && oDsUserRevMapping.Tables.Count > 0 && oDsUserRevMapping.Tables[0].Rows.Count > 0)
                                {
                                    selectedrows = oDsUserRevMapping.Tables[0].Select("EXTERNAL_REV_NO ='" + oTools.CompileSQL(sUSERREVNUMBER) + "'");
                                    if (null == selectedrows || selectedrows.Length == 0)
                                    {
                                        iIsNewRevNoUserEntered = 1;
                                        sIsNewRevNoUserEnteredBy = oTools.LoginName;
                                    }
                                }
                            }
                        }
                    }
                    // bSendMail is reset on every call. It only becomes true when an end-of-life
                    // date is set and its date part lies before the current date, for example an
                    // end of life one day before today. In that case the check-in status is also
                    // forced to active. Convert.ToDateTime throws on an unparsable value, which
                    // ends in the outer catch.
                    bSendMail = false;
                    if (sENDOFLIFE.Length > 0 && (sENDOFLIFE != "NULL"))
                    {
                        oEndOflifeDate = Convert.ToDateTime(sENDOFLIFE);
                        oNowDate = Convert.ToDateTime(sDate);
                        if (oEndOflifeDate.Date < oNowDate.Date)
                        {
                            IsCheckInWorkProgress = (int)CheckInStatus.Active;
                            bSendMail = true;
                        }
                    }
                    
                    // ORIGINAL_F_NAME and UNIQUE_ID are assigned below but may be absent from the
                    // supplied schema, so they are added first; assigning to a missing column
                    // would throw.
                    if (!(oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Columns.Contains("ORIGINAL_F_NAME")))
                    {
                        oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Columns.Add("ORIGINAL_F_NAME", typeof(string));
                    }
                    if (!(oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Columns.Contains("UNIQUE_ID")))
                    {
                        oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Columns.Add("UNIQUE_ID", typeof(int));
                    }
                    // Exactly one INPUT_MAIN row is built per call, always with process id 1 and
                    // unique id 1.
                    DataRow oDrNucleusSchema = oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].NewRow();
                    oDrNucleusSchema["PROCESS_ID"] = 1;
                    oDrNucleusSchema["UNIQUE_ID"] = 1;
                    // Document numbers longer than 100 characters are cut to their first 100; a
                    // 130-character number keeps characters 0 to 99.
                    if (sDOCNUMBER.Length > 100)
                    {
                        string strdocno = sDOCNUMBER.Substring(0, 100);
                        oDrNucleusSchema["DOC_NO"] = strdocno;
                    }
                    else
                    {
                        oDrNucleusSchema["DOC_NO"] = sDOCNUMBER;
                    }
                    // For a task document on the first tab that is not correspondence and has no
                    // description yet, the default description of view 1 is used. That default is
                    // only kept when the document level's DOC_DESCRIPTION_EQUALS_TASK_NAME setting
                    // is non-zero.
                    if (iDOC_GENO_Key > 0 && iTaskDocument == 1 && iSelectedIndex == 0 && iCalledForCorrespondence != 1 &&  sDOCDESCRIPTION.Length == 0)
                    {
                        if (null != oDsDOCpropCommon && oDsDOCpropCommon.Tables.Count > 0 && oDsDOCpropCommon.Tables[0].Rows.Count > 0)
                        {
                            DataRow[] oRSTASKCUSTOMPROP = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_DESCRIPTION' AND VIEW_ID=1");
                            if (oRSTASKCUSTOMPROP.Length > 0)
                            {
                                sDOCDESCRIPTION = oRSTASKCUSTOMPROP[0]["DEFAULT_VALUE"].ToString();

                                if (sDOCDESCRIPTION.Length > 0)
                                {
                                    string strVal = string.Empty;
                                    // The level setting is read with a direct query keyed on the
                                    // integer generation key.
                                    string strCheckVal = string.Format(" SELECT DOC_DESCRIPTION_EQUALS_TASK_NAME FROM DP_LEVEL_DOC WHERE GENO_KEY={0}", iDOC_GENO_Key);
                                    oTools.GetFieldValue(strCheckVal, ref strVal, ref strErr);
                                    // A missing or non-numeric flag value is passed through
                                    // ConvertToInt and compared with 0, which clears the default
                                    // description again.
                                    if (oTools.ConvertToInt(strVal) == 0)
                                    {
                                        sDOCDESCRIPTION = string.Empty;
                                    }
                                }
                            }
                        }
                    } 
                    oDrNucleusSchema["DOC_DESCRIPTION"] = sDOCDESC;

                    // NO_OF_SHEETS, SHEET_SIZE, END_OF_LIFE and similar optional columns are only
                    // assigned when they carry a value; otherwise the new row keeps the column
                    // default.
                    if (iNUMBEROFSHEETS > 0)
                        oDrNucleusSchema["NO_OF_SHEETS"] = iNUMBEROFSHEETS;
                    oDrNucleusSchema["SHEET_NO"] = sSHEETNO;
                    // Task documents on the first tab use iOrderID. Otherwise a non-positive
                    // iORDERID is sent as -2 and a positive one as is: 0 becomes -2, while 57
                    // stays 57.
                    if (iTaskDocument == 1 && iSelectedIndex == 0)
                        oDrNucleusSchema["ORDER_ID"] = iOrderID;
                    else if (!(iORDERID > 0))
                        oDrNucleusSchema["ORDER_ID"] = -2;
                    else
                        oDrNucleusSchema["ORDER_ID"] = iORDERID;
                    if (iSHEETSIZE > 0)
                        oDrNucleusSchema["SHEET_SIZE"] = iSHEETSIZE;
                    // The literal string "NULL" marks an unset date throughout this form, so it is
                    // filtered out just like an empty string.
                    if (sENDOFLIFE.Length > 0 && (sENDOFLIFE != "NULL"))
                        oDrNucleusSchema["END_OF_LIFE"] = sENDOFLIFE;
                    oDrNucleusSchema["REV_SERIES_ID"] = iREVID;
                    if (sUSERREVNUMBER.Length > 0)
                    {
                        oDrNucleusSchema["USER_REV_NO_VALUE"] = sUSERREVNUMBER;
                        // Series id and index are written when they are zero or above, so only
                        // negative values leave the columns at their defaults.
                        if (!(iUSER_REV_SERICES_ID < 0))
                            oDrNucleusSchema["USER_REV_SERIES_ID"] = iUSER_REV_SERICES_ID;
                        if (!(iUSER_INT_REV_NO < 0))
                            oDrNucleusSchema["USER_REV_NO_INDEX"] = iUSER_INT_REV_NO;
                    }
                    oDrNucleusSchema["CLIENT_DOC_NO"] = sCLIENTDOCNUMBER;
                    oDrNucleusSchema["VENDOR_DOC_NO"] = sVENDERDOCNUMBER;
                    if (SelectedOption == FileOptions.WrenchTemplates)
                    {
                        // The template naming logic column is added on demand, because the
                        // supplied schema may lack it.
                        if (!(oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Columns.Contains("TEMPLATE_FILE_NAME_LOGIC")))
                        {
                            oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Columns.Add("TEMPLATE_FILE_NAME_LOGIC", typeof(string));
                        }
                        if (sFILENAME.Length > 0) oDrNucleusSchema["TEMPLATE_FILE_NAME"] = sFILENAME;
                        oDrNucleusSchema["TEMPLATE_FILE_NAME_LOGIC"] = iSelectedTemplateLogic ;
                    }
                    if (SelectedOption == FileOptions.WrenchDocuments)
                    {
                        oDrNucleusSchema["WRENCH_DOC_ID"] = iWrenchDocumentID;
                    }
                    if ((SelectedOption == FileOptions.Selectfileorfolder) || (SelectedOption == FileOptions.OutlooksMails))
                    {
                        // Only the file part of the typed path is kept. Illegal characters are
                        // removed and GetFileName is applied again to the cleaned name before it
                        // is stored as the original file name.
                        string strActualFileNamewithpath = Path.GetFileName(txtFN.Text.Trim());
                        strActualFileNamewithpath = oTools.RemoveIllegalCharacters_In_FileNames(strActualFileNamewithpath);

                        oDrNucleusSchema["ORIGINAL_F_NAME"] = Path.GetFileName(strActualFileNamewithpath);
                    }

                    // Stores the numeric value of the brand chosen above.
                    oDrNucleusSchema["DOC_TYPE"] = (int)Doc_Brand;
                    if (SelectedOption == FileOptions.WrenchTemplates)
                    {
                        // A template id of 0, including the case where parsing failed, leaves
                        // TEMPLATE_ID unset.
                        if (iTEMPLATEID > 0)
                            oDrNucleusSchema["TEMPLATE_ID"] = iTEMPLATEID;
                    }
                    oDrNucleusSchema["FILE_COMPOSITION"] = iDocObjectType;
                    oDrNucleusSchema["REV_NO_INDEX"] = iINTREVNO;
                    oDrNucleusSchema["GENO_KEY"] = iDOC_GENO_Key;
                    if (sEXTERNALAGENCYTRANSNO.ToString().Length > 0)
                    {
                        oDrNucleusSchema["EXT_AGENCY_TRN_NO"] = sEXTERNALAGENCYTRANSNO;
                    }
                    if (sEXTERNALAGENCYTRANSDATE.Length > 0 && (sEXTERNALAGENCYTRANSDATE != "NULL"))
                    {
                        oDrNucleusSchema["EXT_AGENCY_TRN_RCPT_DATE"] = sEXTERNALAGENCYTRANSDATE;
                    }
                    oDrNucleusSchema["DOC_ORIGIN_TYPE"] = ORGIN_TYPE;
                    oDrNucleusSchema["DOC_ORIGIN"] = ORGINNAMECODE;
                    // A positive area code id is stored; any other value is written as DBNull so
                    // the column is explicitly empty.
                    if (iAREACODE_ID > 0)
                    {
                        oDrNucleusSchema["AREACODE_ID"] = iAREACODE_ID;
                    }
                    else if (!(iAREACODE_ID > 0))
                    {
                        oDrNucleusSchema["AREACODE_ID"] = DBNull.Value;
                    }

                    if (iSYSTEMCODE_ID > 0)
                    {
                        oDrNucleusSchema["SYSTEM_ID"] = iSYSTEMCODE_ID;
                    }
                    else if (!(iAREACODE_ID > 0))
                    {
                        oDrNucleusSchema["SYSTEM_ID"] = DBNull.Value;
                    }

                    if (sSTATUSCODE.Length > 0)
                        oDrNucleusSchema["LCS_CODE"] = sSTATUSCODE.ToString();
                    if (sAppRequirementCode.Length > 0)
                        oDrNucleusSchema["APR_REQ_CODE"] = sAppRequirementCode.ToString();
                    if (iWFTEAMID > 0)
                        oDrNucleusSchema["DOC_WF_TEAM_ID"] = iWFTEAMID;
                    oDrNucleusSchema["FETCH_MODE"] = iFetch_Mode;
                    oDrNucleusSchema["FETCH_OPTION"] = iFetch_Option;
                    // IS_RELEASED mirrors the release checkbox as 1 or 0.
                    if (chkAddAsReleased.Checked)
                        oDrNucleusSchema["IS_RELEASED"] = 1;
                    else
                        oDrNucleusSchema["IS_RELEASED"] = 0;

                    DocumentTools oDoctools = new DocumentTools(ref oTools);
                    // If the user revision does not belong to the chosen user series, the series
                    // id and index just written are cleared and USER_REV_NO_STATUS is set to 1.
                    // That replaces the values stored a few lines earlier.
                    if (iUSER_REV_SERICES_ID > 0 && sUSERREVNUMBER.Length > 0 && !oDoctools.CheckRevNoBelongsToSeries(sUSERREVNUMBER, iUSER_REV_SERICES_ID))
                    {
                        oDrNucleusSchema["USER_REV_SERIES_ID"] = DBNull.Value;
                        oDrNucleusSchema["USER_REV_NO_INDEX"] = DBNull.Value;
                        oDrNucleusSchema["USER_REV_NO_STATUS"] = 1;
                    }
                    // AcceptChanges marks the new row as unchanged. Later edits to INPUT_MAIN row
                    // 0 in the history section therefore leave it in the modified state.
                    oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows.Add(oDrNucleusSchema);
                    oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].AcceptChanges();
                }
                // The correspondence row is only built when the form was opened for correspondence
                // and the caller's dataset contains the correspondence table.
                if (iCalledForCorrespondence == 1)
                {
                    if ((oDsNucleus_DocumentSchema != null) && (oDsNucleus_DocumentSchema.Tables.Contains("INPUT_DOC_CORRESPONDENCE")))
                    {
                        DataRow oCorrespondenceRow = oDsNucleus_DocumentSchema.Tables["INPUT_DOC_CORRESPONDENCE"].NewRow();
                        oCorrespondenceRow["PROCESS_ID"] = 1;
                        oCorrespondenceRow["IS_READ"] = 0;
                        oCorrespondenceRow["MAIL_DIRECTION"] = iMAILDIRECTION;
                        // A reply-required value of -1 is stored as 0; other values are passed
                        // through unchanged.
                        if (iREPLYREQUIRED == -1)
                            oCorrespondenceRow["REPLY_REQUIRED"] = 0;
                        else
                            oCorrespondenceRow["REPLY_REQUIRED"] = iREPLYREQUIRED;
                        // Negative ageing priorities are clamped to 0 on the form field itself, so
                        // the clamped value persists after this call.
                        if (iAGEINGDAYSPRIORITY < 0)
                            iAGEINGDAYSPRIORITY = 0;
                        // Reply dates and the related people are only filled when a reply is
                        // required (value 1). Dates go through the shared minute-precision format,
                        // and names through CompileSQL.
                        if (iREPLYREQUIRED == 1)
                        {
                            if (sREVBACKDATE.Length > 0 && (sREVBACKDATE != "NULL"))
                                oCorrespondenceRow["EXPECTED_REPLY_RECEIPT_DATE"] = Convert.ToDateTime(sREVBACKDATE).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            oCorrespondenceRow["REPLY_RECEIVED_BY"] = oTools.CompileSQL(sREPLIEDRECEIVEDBY);
                            oCorrespondenceRow["REPLAY_EXPECTED_FROM"] = oTools.CompileSQL(sREPLYEXPECTEDFROM);
                            if (sEXPTREPLYDATE.Length > 0 && (sEXPTREPLYDATE != "NULL"))
                                oCorrespondenceRow["EXPECTED_REPLY_DATE"] = Convert.ToDateTime(sEXPTREPLYDATE).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            if (sTOBEREPLIEDBY.Length > 0)
                                oCorrespondenceRow["TO_BE_REPLIED_BY"] = oTools.CompileSQL(sTOBEREPLIEDBY);
                        }
                        if (sLETTERDATE.Length > 0 && (sLETTERDATE != "NULL"))
                            oCorrespondenceRow["LETTER_DATE"] = Convert.ToDateTime(sLETTERDATE).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                        if (sISSUERECEDATE.Length > 0 && (sISSUERECEDATE != "NULL"))
                            oCorrespondenceRow["CORR_ISSUE_DATE"] = Convert.ToDateTime(sISSUERECEDATE).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        if (sRECEIPTDATE.Length > 0 && (sRECEIPTDATE != "NULL"))
                            oCorrespondenceRow["CORR_RECEIPT_DATE"] = Convert.ToDateTime(sRECEIPTDATE).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                        // The presence check looks at the "MailDetails" table, while the values
                        // are read from row 0 of the first table in the mail dataset.
                        if (null != oDsOutlookMail && oDsOutlookMail.Tables.Count > 0 && oDsOutlookMail.Tables["MailDetails"].Rows.Count > 0)
                        {
                            string strMailTo = oDsOutlookMail.Tables[0].Rows[0]["To"].ToString();
                            // Mail fields are cut to fixed lengths before being stored: 200
                            // characters for To and CC, 1000 for the subject and 5000 for the
                            // body. A 250-character recipient list keeps its first 200 characters.
                            if (strMailTo.Length > 200)
                                strMailTo = strMailTo.Substring(0, 200);
                            string strMailCC = oDsOutlookMail.Tables[0].Rows[0]["CC"].ToString();
                            if (strMailCC.Length > 200)
                                strMailCC = strMailCC.Substring(0, 200);
                            string strMailSubject = oDsOutlookMail.Tables[0].Rows[0]["Subject"].ToString();
                            if (strMailSubject.Length > 1000)
                                strMailSubject = strMailSubject.Substring(0, 1000);
                            string strMailBody = oDsOutlookMail.Tables[0].Rows[0]["Body"].ToString();
                            if (strMailBody.Length > 5000)
                                strMailBody = strMailBody.Substring(0, 5000);
                            string strMailReceivedDate = oDsOutlookMail.Tables[0].Rows[0]["ReceivedTime"].ToString();
                            string strMailSender = oDsOutlookMail.Tables[0].Rows[0]["SenderName"].ToString();

                            oCorrespondenceRow["MAIL_FROM"] = oTools.CompileSQL(strMailSender);
                            oCorrespondenceRow["MAIL_TO"] = oTools.CompileSQL(strMailTo);
                            oCorrespondenceRow["MAIL_CC"] = oTools.CompileSQL(strMailCC);
                            if (strMailReceivedDate.Length > 0)
                                oCorrespondenceRow["MAIL_RECEIPT_DATE"] = Convert.ToDateTime(strMailReceivedDate).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            oCorrespondenceRow["MAIL_SUBJECT"] = oTools.CompileSQL(strMailSubject);
                            oCorrespondenceRow["MAIL_BODY"] = oTools.CompileSQL(strMailBody);

                        }
                        // An empty subject, whether because no mail was present or its subject was
                        // blank, falls back to the document description already written to the
                        // INPUT_MAIN row.
                        if (oCorrespondenceRow["MAIL_SUBJECT"].ToString().Trim() == string.Empty)
                        {
                            if (oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows.Count > 0)
                                oCorrespondenceRow["MAIL_SUBJECT"] = oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows[0]["DOC_DESCRIPTION"].ToString();
                        }
                        oCorrespondenceRow["AGEING_DAYS_PRIORITY"] = iAGEINGDAYSPRIORITY;
                        // FETCH_MODE is only set when the correspondence schema carries that
                        // column, so older schemas without it are still accepted.
                        if(oDsNucleus_DocumentSchema.Tables["INPUT_DOC_CORRESPONDENCE"].Columns.Contains("FETCH_MODE"))
                            oCorrespondenceRow["FETCH_MODE"] = 1;
                        oDsNucleus_DocumentSchema.Tables["INPUT_DOC_CORRESPONDENCE"].Rows.Add(oCorrespondenceRow);
                        oDsNucleus_DocumentSchema.Tables["INPUT_DOC_CORRESPONDENCE"].AcceptChanges();
                    }
                }
                // Custom property defaults are copied into oDsCustom when the form's own schema,
                // not the parameter, has the custom details table.
                if ((oDsDocumentSchema != null) && (oDsDocumentSchema.Tables.Contains("CUSTOM_OBJECT_CHAR_DETAILS")))
                {
                    DataRow[] DR = null;
                    // LOV_ID is added on demand, because default internal values are written into
                    // it below.
                    if (!oDsCustom.Tables[0].Columns.Contains("LOV_ID"))
                        oDsCustom.Tables[0].Columns.Add("LOV_ID", typeof(string));
                    // Selects the custom properties of the current view id and view type; their
                    // DEFAULT_VALUE holds what the user entered.
                    DataRow[] DRS = oDsDOCpropCommon.Tables[0].Select("IS_CUSTOM=1 AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (null != DRS && DRS.Length > 0)
                    {
                        DataRow[] selectedrows = null;
                        if (null != oDsCustomLov && oDsCustomLov.Tables.Count > 0 && oDsCustomLov.Tables[0].Rows.Count > 0)
                        {
                            // LOV_DISPLAY is always recreated empty. Any text left from an earlier
                            // call is dropped before it is rebuilt for the current display style.
                            if (!oDsCustomLov.Tables[0].Columns.Contains("LOV_DISPLAY"))
                                oDsCustomLov.Tables[0].Columns.Add("LOV_DISPLAY", typeof(string));
                            else
                            {
                                oDsCustomLov.Tables[0].Columns.Remove("LOV_DISPLAY");
                                oDsCustomLov.Tables[0].Columns.Add("LOV_DISPLAY", typeof(string));
                            }
                            if (oDsCustomLov.Tables[0].Columns.Contains("LOV_VALUE"))
                            {
                                for (int i = 0; i < oDsCustomLov.Tables[0].Rows.Count; i++)
                                {
                                    // Builds the display text the way the value list shows it. For
                                    // value "A" and description "Alpha", style 0 gives "A", style
                                    // 1 gives "Alpha", style 2 gives "A(Alpha)" and style 3 gives
                                    // "Alpha(A)". Any other style leaves the display empty.
                                    switch (oTools.iCustomLOVDisplayStyle)
                                    {
                                        case 0:
                                            oDsCustomLov.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLov.Tables[0].Rows[i]["LOV_VALUE"].ToString();
                                            break;
                                        case 2:
                                            oDsCustomLov.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLov.Tables[0].Rows[i]["LOV_VALUE"]?.ToString() + "(" + oDsCustomLov.Tables[0].Rows[i]["LOV_DESCRIPTION"]?.ToString() + ")";
                                            break;
                                        case 1:
                                            oDsCustomLov.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLov.Tables[0].Rows[i]["LOV_DESCRIPTION"].ToString();
                                            break;
                                        case 3:
                                            oDsCustomLov.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLov.Tables[0].Rows[i]["LOV_DESCRIPTION"]?.ToString() + "(" + oDsCustomLov.Tables[0].Rows[i]["LOV_VALUE"]?.ToString() + ")";
                                            break;
                                    }
                                }
                            }
                        }
                        // Each selected property is matched by field name to its row in oDsCustom.
                        // Only the first match is updated, and properties without a match are
                        // skipped.
                        for (int i = 0; i < DRS.Length; i++)
                        {
                            DR = oDsCustom.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(DRS[i]["FIELD_NAME"].ToString()) + "'");
                            if (null != DR && DR.Length > 0)
                            {
                                // Data type "3" is a date-time: a non-empty default is reformatted
                                // to the shared minute-precision pattern, while an empty default
                                // leaves CHAR_VALUE as it was.
                                if (DR[0]["DATA_TYPE"].ToString() == "3")//Date Time
                                {
                                    try
                                    {
                                        if(DRS[i]["DEFAULT_VALUE"].ToString().Length>0)
                                            DR[0]["CHAR_VALUE"] = Convert.ToDateTime(DRS[i]["DEFAULT_VALUE"].ToString()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                    }
                                    catch (Exception DT)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(DT.ToString(), DT.Message, "MappDocumentPropertiestoNuclues", this.Name, "Document");
                                        }
                                        catch
                                        {
                                            //Do nothing
                                        }
                                        // If the default cannot be parsed as a date, the error is
                                        // logged and the raw text is stored instead, so mapping
                                        // goes on.
                                        DR[0]["CHAR_VALUE"] = DRS[i]["DEFAULT_VALUE"].ToString();
                                    }
                                }
                                else
                                {
                                    // For a value-list property (LOV type "1"), the entered
                                    // default is looked up by display text. On a match, the
                                    // display text stored in the list is used; otherwise the
                                    // default is stored after CompileSQL.
                                    if (DR[0]["LOV_TYPE"].ToString() == "1")
                                    {
                                        if (null != oDsCustomLov && oDsCustomLov.Tables.Count > 0 && oDsCustomLov.Tables[0].Rows.Count > 0)
                                        {
                                            selectedrows = oDsCustomLov.Tables[0].Select("LOV_DISPLAY = '" + oTools.CompileSQL(DRS[i]["DEFAULT_VALUE"].ToString()) + "'");
                                            if (selectedrows.Length > 0)
                                                DR[0]["CHAR_VALUE"] = selectedrows[0]["LOV_DISPLAY"].ToString();
                                            else
                                                DR[0]["CHAR_VALUE"] = oTools.CompileSQL(DRS[i]["DEFAULT_VALUE"].ToString());
                                            // Whenever a non-empty internal default exists, it is
                                            // copied to LOV_ID in every branch, independent of
                                            // whether a list match was found.
                                            if (DRS[i]["DEFAULT_VALUE_INTERNAL"].ToString() != "")
                                                DR[0]["LOV_ID"] = DRS[i]["DEFAULT_VALUE_INTERNAL"].ToString();
                                        }
                                        else
                                        {
                                            DR[0]["CHAR_VALUE"] = oTools.CompileSQL(DRS[i]["DEFAULT_VALUE"].ToString());
                                            if (DRS[i]["DEFAULT_VALUE_INTERNAL"].ToString() != "")
                                                DR[0]["LOV_ID"] = DRS[i]["DEFAULT_VALUE_INTERNAL"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        DR[0]["CHAR_VALUE"] = oTools.CompileSQL(DRS[i]["DEFAULT_VALUE"].ToString());
                                        if (DRS[i]["DEFAULT_VALUE_INTERNAL"].ToString() != "")
                                            DR[0]["LOV_ID"] = DRS[i]["DEFAULT_VALUE_INTERNAL"].ToString();
                                    }
                                }
                            }
                        }
                        // The temporary display column is removed again, so the value list leaves
                        // this method with the columns it came in with.
                        if (null != oDsCustomLov && oDsCustomLov.Tables.Count > 0 && oDsCustomLov.Tables[0].Rows.Count > 0)
                        {
                            if (oDsCustomLov.Tables[0].Columns.Contains("LOV_DISPLAY"))
                                oDsCustomLov.Tables[0].Columns.Remove("LOV_DISPLAY");
                        }
                        // Commits the edits to oDsCustom, so its rows read as unchanged
                        // afterwards.
                        oDsCustom.AcceptChanges();
                    }
                }
                // ADDITIONAL_VALUES is expected to already hold a row 0; only that row is updated.
                if ((oDsDocumentSchema != null) && (oDsDocumentSchema.Tables.Contains("ADDITIONAL_VALUES")))
                {
                    // Correspondence always selects tab 2. Orders get flag 1 and an order id,
                    // using -2 for a non-positive id, while other correspondence records the task
                    // id instead.
                    if (iCalledForCorrespondence == 1)
                    {
                        oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["IS_SELECTED_TAB"] = 2;
                        if (iCalledForOrder == 1)
                        {
                            oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["CALLFOR_ORDER"] = 1;
                            if (!(iORDERID > 0))
                                oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["CORRESPONDENCE_ORDER_ID"] = -2;
                            else
                                oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["CORRESPONDENCE_ORDER_ID"] = iORDERID;
                        }
                        else
                        {
                            oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["TASK_ID"] = iTaksID;
                        }
                    }
                    else
                    {
                        oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["CALLFOR_ORDER"] = 0;
                        // Outside correspondence, the tab number follows the source option:
                        // templates 4, file or folder 1, documents 3 and Outlook mails 2. Any
                        // other option leaves IS_SELECTED_TAB unchanged.
                        if (SelectedOption == FileOptions.WrenchTemplates)
                            oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["IS_SELECTED_TAB"] = 4;
                        else if (SelectedOption == FileOptions.Selectfileorfolder)
                            oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["IS_SELECTED_TAB"] = 1;
                        else if (SelectedOption == FileOptions.WrenchDocuments)
                            oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["IS_SELECTED_TAB"] = 3;
                        else if (SelectedOption == FileOptions.OutlooksMails)
                            oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["IS_SELECTED_TAB"] = 2;

                    }
                    // The correspondence reference number is written in every case, including for
                    // non-correspondence documents.
                    oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["CORRESPONDENCE_REF_NO"] = sCORRESPONDENCEREFNUMBER;
                    oDsDocumentSchema.AcceptChanges();
                }
                // A lifecycle history row is only added when a status code was chosen. The same
                // user revision values are also written back into INPUT_MAIN row 0, overriding
                // what was set there earlier.
                if ((oDsDocumentSchema != null) && (oDsDocumentSchema.Tables.Contains("DOC_LCS_HISTORY")))
                {
                    if (sSTATUSCODE.Length > 0)
                    {
                        DataRow kRow = oDsDocumentSchema.Tables["DOC_LCS_HISTORY"].NewRow();
                        // A positive user series id is used; otherwise the internal revision
                        // series id stands in as the user series.
                        if (iUSER_REV_SERICES_ID > 0)
                        {
                            oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows[0]["USER_REV_SERIES_ID"] = iUSER_REV_SERICES_ID;
                            kRow["USER_REV_SERIES_ID"] = iUSER_REV_SERICES_ID;
                        }
                        else
                        {
                            oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows[0]["USER_REV_SERIES_ID"] = iREVID;
                            kRow["USER_REV_SERIES_ID"] = iREVID;
                        }
                        // Only -1 counts as having no user revision index, and then the internal
                        // index is used. Other negative values are still written as they are.
                        if (!(iUSER_INT_REV_NO == -1))
                        {
                            oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_INDEX"] = iUSER_INT_REV_NO;
                            kRow["USER_REV_NO_INDEX"] = iUSER_INT_REV_NO;
                        }
                        else
                        {
                            oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_INDEX"] = iINTREVNO;
                            kRow["USER_REV_NO_INDEX"] = iINTREVNO;
                        }

                        // Without a user revision number, the internal revision number is used.
                        // The history row gets the trimmed value after CompileSQL, while
                        // INPUT_MAIN gets the raw value.
                        if (sUSERREVNUMBER.Length > 0)
                        {
                            oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_VALUE"] = sUSERREVNUMBER;
                            kRow["USER_REV_NO_VALUE"] = oTools.CompileSQL(sUSERREVNUMBER.Trim());
                        }
                        else
                        {
                            oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_VALUE"] = sREVNUMBER;
                            kRow["USER_REV_NO_VALUE"] = oTools.CompileSQL(sREVNUMBER.Trim());
                        }
                        DocumentTools oDoctools = new DocumentTools(ref oTools);
                        // Repeats the series membership check, because the writes above have just
                        // restored the series id and index on INPUT_MAIN. Only INPUT_MAIN is
                        // cleared here; the history row keeps its values.
                        if (iUSER_REV_SERICES_ID > 0 && sUSERREVNUMBER.Length > 0 && !oDoctools.CheckRevNoBelongsToSeries(sUSERREVNUMBER, iUSER_REV_SERICES_ID))
                        {
                            oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows[0]["USER_REV_SERIES_ID"] = DBNull.Value;
                            oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_INDEX"] = DBNull.Value;
                            oDsNucleus_DocumentSchema.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_STATUS"] = 1;
                        }
                        // The history row is added and committed on the form's schema, not on the
                        // caller's dataset.
                        oDsDocumentSchema.Tables["DOC_LCS_HISTORY"].Rows.Add(kRow);
                        oDsDocumentSchema.Tables["DOC_LCS_HISTORY"].AcceptChanges();
                    }
                }
                // For correspondence, the mail details and attachment tables are handed over when
                // the mail dataset has more than one table.
                if (iCalledForCorrespondence == 1)
                {
                    DataTable dtMailDetails = new DataTable("MAILDETAILS");
                    DataTable dtMailAttachments = new DataTable("ATTACHMENTS");
                    if (null != oDsOutlookMail && oDsOutlookMail.Tables.Count > 1)
                    {
                        // Copies are needed because a DataTable can belong to only one DataSet;
                        // adding the original mail tables would throw.
                        dtMailDetails = oDsOutlookMail.Tables["Maildetails"].Copy();
                        dtMailAttachments = oDsOutlookMail.Tables["Attachments"].Copy();
                        // Any table of the same name from an earlier call is removed first, since
                        // adding a duplicate table name throws. The name lookup ignores case, so
                        // "Maildetails" and "MAILDETAILS" match.
                        if (oDsDocumentSchema.Tables.Contains("MAILDETAILS"))
                            oDsDocumentSchema.Tables.Remove("MAILDETAILS");
                        oDsDocumentSchema.Tables.Add(dtMailDetails);
                        if (oDsDocumentSchema.Tables.Contains("ATTACHMENTS"))
                            oDsDocumentSchema.Tables.Remove("ATTACHMENTS");
                        oDsDocumentSchema.Tables.Add(dtMailAttachments);
                        oDsDocumentSchema.AcceptChanges();
                    }
                }
                // Reaching this point means every applicable section completed.
                return 1;
            }
            catch (Exception exg)
            {
                // Any exception from the sections above ends here. Its message goes back through
                // rsErr, the full text is logged, and the method returns -1. Rows already added to
                // the datasets before the failure stay in place.
                rsErr = exg.Message;
                try
                {
                    oTools.ErrorLog(exg.ToString(), exg.Message, "MappDocumentPropertiestoNuclues", this.Name, "Document");
                }
                catch
                {
                    //Do nothing---//
                }
                return -1;
            }
            finally
            {
                // Both local tables are only ever set to null here.
                oDtOldUserRevNos = null;
                dtOldTeamStatus = null;
            }
        }
    }
}
