/*
 * Loads a document's custom characteristics into the details form and keeps them in step with the
 * property grid. ShowCustomChar is the entry point: it checks that the document exists and may be
 * read and settles the revision number. It then either loads values for display, expanding the
 * matching grid group or falling back to the modal editor in ShowCustomCharForm, or loads
 * definitions for the selected class key and rebuilds the grid rows through
 * ReplaceCustomProperties. The shared datasets oDsCustomCharValues, oDsProperties and
 * oDsCustomChars carry data between these methods, so oDsCustomCharValues must be filled before
 * either helper runs. PrepareAssociatedDisplayMode picks the associated-items tab and filter from
 * a mode number, and IsTaskDocument asks the database whether the document is linked to a task.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Nucleus_GateWay;
using Shared;
using WSecurity;

namespace Document
{
public partial class frmDocDetails : Form
{
/// <summary>
/// iDisplayForm 1 loads values for the grid and may open the editor dialog; any other value loads
/// definitions for iSelectedGenoKey and rebuilds the grid rows. bReloadedCustom forces that rebuild
/// even when the selected key equals the document's own key.
/// </summary>
private void ShowCustomChar(int iDisplayForm,bool bReloadedCustom = false)
{
    bool bDocExist = false;
    int iReturnCode = -1;
    string sError = "";
    oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
    Cursor.Current = Cursors.WaitCursor;
    // Stays true unless a mandatory field is found outside the chosen group; only then does it
    // steer the code to the dialog.
    bool bHasMandatory = true;
    try
    {
        DocumentTools oDocTools = new DocumentTools(ref oTools);
        // A return code other than 1 means the existence check itself failed, so sError is shown
        // and nothing else runs.
        iReturnCode = oDocTools.IsDocumentExists(iDocID, ref bDocExist, ref sError);
        if (iReturnCode != 1)
        {
            MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        if (!bDocExist)
        {
            // A document that no longer exists leaves the form with nothing to show, so the form
            // is closed as well as warned about.
            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6185"), 708100, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            this.Close();
            return;
        }

        if (iDocID == 0)
            return;

        oCM = new CustomProperties.Custom(ref oTools);

        // GENO_KEY and the status columns are read from the first row of the first table, so an
        // empty or missing details set stops here with a warning.
        if (!(oDocDetails != null && oDocDetails.Tables.Count > 0) || !(oDocDetails.Tables[0].Rows.Count > 0))
        {
            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1060"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        int iKey = Convert.ToInt32(oDocDetails.Tables[0].Rows[0][("GENO_KEY"), DataRowVersion.Default].ToString());

        // oCsecurity is set to null in the finally block, so every call builds a fresh security
        // object here.
        if (oCsecurity == null)
            oCsecurity = new CSecurity(ref oTools);
        bool bObjectAccess = false;

        bObjectAccess = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iDocID, oTools.LoginName, CSecurity.SecurityAccess.Read, ref sError);
        // Without read access the permitted security level drops to 0; ShowCustomCharForm later
        // passes it to the editor dialog, and iReturnCode 0 skips the status and revision block
        // below.
        if (!bObjectAccess)
        {
            iPermittedDocSecurity = 0;
            iReturnCode = 0;
        }

        // Still 1 only when the document exists and read access passed.
        if (iReturnCode == 1)
        {
            int iDocStatus = Convert.ToInt32(oDocDetails.Tables[0].Rows[0][("DOC_STATUS"), DataRowVersion.Default].ToString());
            // Status 1 or 3 clears the return code; the revision lookup below still runs in the
            // same pass.
            if (iDocStatus == 1 || iDocStatus == 3)
                iReturnCode = 0;
            // The revision number is taken only when both columns are non-empty and DOC_TYPE is 2;
            // otherwise iDocRevNo keeps its earlier value.
            if (oDocDetails.Tables[0].Rows[0][("DOC_TYPE"), DataRowVersion.Default].ToString() != string.Empty && oDocDetails.Tables[0].Rows[0][("INT_REV_NO"), DataRowVersion.Default].ToString() != string.Empty)
            {
                if (Convert.ToInt32(oDocDetails.Tables[0].Rows[0][("DOC_TYPE"), DataRowVersion.Default].ToString()) == 2)
                {
                    iDocRevNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0][("INT_REV_NO"), DataRowVersion.Default].ToString());
                }
            }
        }
        // Replaced on every call, so values from an earlier load never mix with the new ones.
        oDsCustomCharValues = new DataSet();
        if (iDisplayForm == 1)
        {


            // Stays 0 when there is no ORDER_ID row, its KEY_FIELD does not parse, or the lookup
            // throws.
            int iOrderID = 0;
            try
            {
                var fileKeyField = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                if (fileKeyField.Length > 0)
                {
                    int.TryParse(fileKeyField[0]["KEY_FIELD"].ToString(),out iOrderID);
                }
            }
            catch { }

            oCM.iOrderID = iOrderID;

            // When the user has picked a class key that differs from the document's stored one,
            // only that key's definitions are fetched; otherwise the stored values of this
            // document and revision are loaded without the class's own dialog.
            if (iSelectedGenoKey != Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["GENO_KEY"]))
            {
                iReturnCode = oCM.GetCustomChar(iSelectedGenoKey, 0, ref oDsCustomCharValues, ref sError);
            }
            else
            {
                oCM.OpenShowDialogue = false;
                iReturnCode = oCM.ShowCustomCharValues(iKey, iDocID, 0, iDocRevNo, ref oDsCustomCharValues, 1, 1, false, ref sError,false,false);
            }

            if (oDsCustomCharValues != null && oDsCustomCharValues.Tables.Count > 0 && oDsCustomCharValues.Tables[0].Rows.Count > 0)
            {
                string sMandatoryFirst = string.Empty;
                // Prefers viewable, non-obsolete mandatory fields; when there are none, every
                // viewable non-obsolete field takes their place.
                DataRow[] drMandatory = oDsCustomCharValues.Tables[0].Select("CAN_VIEW=1 AND IS_MANDATORY=1 AND IS_OBSOLETE<>1");
                if (drMandatory.Length == 0)
                    drMandatory = oDsCustomCharValues.Tables[0].Select("CAN_VIEW=1  AND IS_OBSOLETE<>1");
                if (drMandatory.Length > 0)
                {
                    // Takes the first viewable non-obsolete field from the full list, whether or
                    // not it is mandatory, so it can differ from the group field found below.
                    sMandatoryFirst = oDsCustomCharValues.Tables[0].Select("CAN_VIEW=1  AND IS_OBSOLETE<>1")[0]["FIELD_NAME"].ToString();
                    string sMandatoryGroupName = string.Empty;
                    string groupFirst = string.Empty;
                    // Finds the first candidate field that already has a grid row and takes that
                    // row's group; if none matches, the group name stays empty and the dialog is
                    // opened.
                    foreach (DataRow dr in drMandatory)
                    {
                        if (oDsProperties.Tables[0].Select("FIELD_NAME='" + dr["FIELD_NAME"] + "'").Length > 0)
                        {
                            groupFirst = dr["FIELD_NAME"].ToString();
                            sMandatoryGroupName = oDsProperties.Tables[0].Select("FIELD_NAME='" + dr["FIELD_NAME"] + "'")[0]["GROUP_NAME"].ToString();
                            break;
                        }

                    }

                    if (sMandatoryGroupName.Length <= 0)
                    {
                        ShowCustomCharForm();
                    }

                    else
                    {
                        DataRow[] dr_xctm = oDsProperties.Tables[0].Select("GROUP_NAME='" + sMandatoryGroupName + "'");
                        // A group with fewer rows than candidate fields cannot hold all of them,
                        // so the dialog is opened without checking names. Example: 5 candidates
                        // against a group of 3 rows goes straight to ShowCustomCharForm.
                        if (dr_xctm.Length < drMandatory.Length)
                        {
                            ShowCustomCharForm();
                        }
                        else
                        {
                            if (dr_xctm.Length > 0)
                            {
                                DataSet ds_xctm = new DataSet();
                                // Merging the selected rows gives a table of just that group, so
                                // each candidate name can be looked up inside it.
                                ds_xctm.Merge(dr_xctm);
                                foreach (DataRow dr in drMandatory)
                                {
                                    if (ds_xctm.Tables[0].Select("FIELD_NAME='" + dr["FIELD_NAME"] + "'").Length == 0)
                                    {
                                        bHasMandatory = false;
                                        break;
                                    }
                                }
                                if (!bHasMandatory)
                                {
                                    ShowCustomCharForm();

                                }
                                else
                                {
                                    // Every candidate field lives in that one group, so the grid
                                    // is opened at it instead of showing the dialog; the first
                                    // viewable field is expanded too when it is a different field.
                                    ExpandGroup(groupFirst);
                                    if (sMandatoryFirst != groupFirst)
                                        ExpandGroup(sMandatoryFirst);
                                }
                            }

                        }

                    }
                }

            }


        }
        else
        {

            string sErr = string.Empty;
            oDsCustomCharValues = new DataSet();
            // This path asks the gateway for property definitions of the selected class key for
            // object type DOCUMENT.
            Nucleus_GateWay.cCustomProperties cCustProper = new Nucleus_GateWay.cCustomProperties(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus Ret = (NucleusEnumerators.ReturnCode_Nucleus)(-1);
            Ret = cCustProper.GetCustomProperties((int)NucleusEnumerators.NucleusCore_ObjectTypes.DOCUMENT, iSelectedGenoKey, 0, ref oDsCustomCharValues, ref sErr);
            // A -1 result is turned into an exception so the catch block below shows and logs
            // sErr.
            if ((int)Ret == -1)
            {
                iReturnCode = -1;
                throw new Exception(sErr);
            }
            // The grid is rebuilt only when the class key changed or a reload was asked for;
            // otherwise its rows are left as they are.
            if (iKey != iSelectedGenoKey || bReloadedCustom)
            {
                ReplaceCustomProperties();
            }
        }
    }
    catch (Exception ex)
    {
        // Any failure above, including the -1 result thrown on purpose, ends here as a warning
        // plus an error-log entry; errors from logging itself are ignored.
        MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        try
        {
            oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
        }
        catch { }
        try
        {
            oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
        }
        catch { }
    }
    finally
    {
        // Runs on every exit, including the early returns, so the status message and wait cursor
        // set at the start are always cleared.
        oTools.Msg();
        Cursor.Current = Cursors.Default;
        oCsecurity = null;
    }
}
/// <summary>
/// Removes the custom-property rows from oDsProperties and appends one row per definition in
/// oDsCustomCharValues, filling values from this document's stored ones where a single match
/// exists. Grid updates are batched between BeginUpdate and EndUpdate so the view redraws once.
/// </summary>
private void ReplaceCustomProperties()        {            
         DataRow dr=null;
            grdviewDoc.BeginUpdate();            
            try            {

                DataSet ds_Details=new DataSet();

                // Loads this document's stored values for the selected class key and revision;
                // they are matched to each definition below by CLASS_ID and CHAR_ID.
                oCM.ShowCustomCharValues(iSelectedGenoKey, iDocID, 0, iDocRevNo, ref ds_Details, 1, 1, false, ref sErr, false, false);
                try
                {
                    // Deleting and then accepting changes removes the old custom rows from the
                    // table, so the new rows below do not sit beside them. A failure here is only
                    // logged and the rebuild goes on.
                    oDsProperties.Tables[0].Rows.Cast<System.Data.DataRow>().Where(r => r["IS_CUSTOM_PROPERTY"].ToString() == "1").ToList().ForEach(r => r.Delete());
                    oDsProperties.AcceptChanges();
                }
                catch (Exception ex)
                {

                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "ReplaceCustomProperties", this.Name, "Document");
                    }
                    catch { }

                }
                if (oDsCustomCharValues != null && oDsCustomCharValues.Tables.Count > 0 && oDsCustomCharValues.Tables[0].Rows.Count > 0)                
                {
                    int iGroupSeqMax = -1;
                    int iSequenceMax = -1;                    
                    // New rows continue the current numbering. Example: largest SEQUENCE 12 gives
                    // the new rows 13, 14 and so on; an empty table gives no number to parse, so
                    // TryParse leaves 0 and numbering starts at 1.
                    int.TryParse(oDsProperties.Tables[0].Compute("MAX(SEQUENCE)", "").ToString(), out iSequenceMax);                    
                    if (iGroupSeqMax <= 0)
                    {
                        // All new rows share one group sequence, one past the largest one present;
                        // with largest GROUP_SEQUENCE 4 they all get 5.
                        int.TryParse(oDsProperties.Tables[0].Compute("MAX(GROUP_SEQUENCE)", "").ToString(), out iGroupSeqMax);
                        iGroupSeqMax = iGroupSeqMax + 1;
                    }

                    for (int iRow = 0; iRow < oDsCustomCharValues.Tables[0].Rows.Count; iRow++)                    
                    {                        
                        dr = oDsProperties.Tables[0].NewRow();                        
                        // Marks the row so the next rebuild deletes it again.
                        dr["IS_CUSTOM_PROPERTY"] = "1";                        
                        dr["CLASS_ID"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CLASS_ID"];                        
                        dr["CHAR_ID"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_ID"];                        
                        dr["FIELD_NAME"] = oDsCustomCharValues.Tables[0].Rows[iRow]["FIELD_NAME"];                        
                        // A mandatory characteristic shows its name with a trailing asterisk in
                        // every language column; otherwise the plain name is copied.
                        if (oDsCustomCharValues.Tables[0].Rows[iRow]["IS_MANDATORY"].ToString().Length > 0 && oDsCustomCharValues.Tables[0].Rows[iRow]["IS_MANDATORY"].ToString() == "1")                        
                        {                            
                            dr["FIELD_DESC"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"].ToString() + "*";
                            dr["FIELD_DESC_ES"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"].ToString() + "*";
                            dr["FIELD_DESC_JA"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"].ToString() + "*";
                            dr["FIELD_DESC_RU"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"].ToString() + "*";
                            dr["FIELD_DESC_PT"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"].ToString() + "*";
                            dr["FIELD_DESC_DE"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"].ToString() + "*";
                            dr["FIELD_DESC_FR"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"].ToString() + "*";
                            dr["FIELD_DESC_HI"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"].ToString() + "*";
                            dr["FIELD_DESC_ZH_CN"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"].ToString() + "*";
                            
                        }                        
                        else                        
                        {             
                            dr["FIELD_DESC"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"];
                            dr["FIELD_DESC_ES"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"];
                            dr["FIELD_DESC_JA"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"];
                            dr["FIELD_DESC_RU"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"];
                            dr["FIELD_DESC_PT"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"];
                            dr["FIELD_DESC_DE"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"];
                            dr["FIELD_DESC_FR"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"];
                            dr["FIELD_DESC_HI"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"];
                            dr["FIELD_DESC_ZH_CN"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_NAME"];
                        }

                        // Every custom row goes under the single caption M_547, in every language
                        // column.
                        dr["GROUP_NAME"] = WMsg.MsgManager.GetCaptions("M_547");
                        dr["GROUP_NAME_ES"] = WMsg.MsgManager.GetCaptions("M_547");
                        dr["GROUP_NAME_JA"] = WMsg.MsgManager.GetCaptions("M_547");
                        dr["GROUP_NAME_RU"] = WMsg.MsgManager.GetCaptions("M_547");
                        dr["GROUP_NAME_PT"] = WMsg.MsgManager.GetCaptions("M_547");
                        dr["GROUP_NAME_DE"] = WMsg.MsgManager.GetCaptions("M_547");
                        dr["GROUP_NAME_FR"] = WMsg.MsgManager.GetCaptions("M_547");
                        dr["GROUP_NAME_HI"] = WMsg.MsgManager.GetCaptions("M_547");
                        dr["GROUP_NAME_ZH_CN"] = WMsg.MsgManager.GetCaptions("M_547");

                        dr["DATA_TYPE"] = oDsCustomCharValues.Tables[0].Rows[iRow]["DATA_TYPE"];                        
                        dr["DATA_SIZE"] = oDsCustomCharValues.Tables[0].Rows[iRow]["FIELD_SIZE"];                        
                        dr["IS_LOV"] = oDsCustomCharValues.Tables[0].Rows[iRow]["LOV_TYPE"];                        
                        dr["IS_EDITABLE"] = oDsCustomCharValues.Tables[0].Rows[iRow]["DATA_TYPE"];                        
                        dr["IS_VISIBLE"] = "1";                        
                        // Raises the running maximum and stores the new value, so each row gets
                        // the next number.
                        dr["SEQUENCE"] = (iSequenceMax = iSequenceMax + 1);
                        dr["IS_FOR_CORRESPONDENCE"] = "1";                        
                        // DATA_TYPE 3 marks a date characteristic, whose value is reformatted into
                        // the local date-time format.
                        dr["GROUP_SEQUENCE"] = iGroupSeqMax; 
                        //For Date char
                        if (oTools.ConvertToInt(oDsCustomCharValues.Tables[0].Rows[iRow]["DATA_TYPE"].ToString()) == 3)
                        {
                            if (ds_Details != null && ds_Details.Tables.Count > 0 && ds_Details.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] drfile_xctm = ds_Details.Tables[0].Select("CLASS_ID = " + oDsCustomCharValues.Tables[0].Rows[iRow]["CLASS_ID"] + " AND CHAR_ID =" + oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_ID"] + " ");
                                // A stored value is used only when exactly one row matches; zero
                                // or several matches fall back to the definition's own CHAR_VALUE.
                                if (drfile_xctm != null && drfile_xctm.Length == 1)
                                {
                                    // When the one matching stored value is null or empty, VALUE
                                    // is left unset and the definition's own value is not used.
                                    if (drfile_xctm[0]["CHAR_VALUE"] != DBNull.Value && drfile_xctm[0]["CHAR_VALUE"].ToString().Length > 0)
                                    {
                                        DateTime dtXctmDate = new DateTime();
                                        // If the text does not parse, dtXctmDate keeps
                                        // DateTime.MinValue and that is what gets formatted.
                                        DateTime.TryParse(drfile_xctm[0]["CHAR_VALUE"].ToString(), out dtXctmDate);
                                        dr["VALUE"] = dtXctmDate.ToString(oTools.sLocalDateTimeFormat);
                                        // The formatted value is written back to the definition
                                        // row too, so the copy into oDsCustomChars below carries
                                        // the same text as the grid.
                                        oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_VALUE"] = dtXctmDate.ToString(oTools.sLocalDateTimeFormat);
                                    }
                                }
                                else
                                {
                                    if (oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_VALUE"] != DBNull.Value && oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_VALUE"].ToString().Length > 0)
                                    {
                                        DateTime dtXctmDate = new DateTime();
                                        DateTime.TryParse(oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_VALUE"].ToString(), out dtXctmDate);
                                        dr["VALUE"] = dtXctmDate.ToString(oTools.sLocalDateTimeFormat);
                                    }
                                }
                            }
                            else
                            {
                                if (oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_VALUE"] != DBNull.Value && oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_VALUE"].ToString().Length > 0)
                                {
                                    DateTime dtXctmDate = new DateTime();
                                    DateTime.TryParse(oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_VALUE"].ToString(), out dtXctmDate);
                                    dr["VALUE"] = dtXctmDate.ToString(oTools.sLocalDateTimeFormat);
                                }
                            }
                        }
                        else
                        {
                            if (ds_Details != null && ds_Details.Tables.Count > 0 && ds_Details.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] drfile_xctm = ds_Details.Tables[0].Select("CLASS_ID = " + oDsCustomCharValues.Tables[0].Rows[iRow]["CLASS_ID"] + " AND CHAR_ID =" + oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_ID"] + " ");
                                // Non-date values are copied as they are; the stored value is also
                                // written back into the definition row.
                                if (drfile_xctm != null && drfile_xctm.Length == 1)
                                {
                                    dr["VALUE"] = drfile_xctm[0]["CHAR_VALUE"];
                                    oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_VALUE"] = drfile_xctm[0]["CHAR_VALUE"];
                                }
                                else
                                {
                                    dr["VALUE"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_VALUE"];
                                }
                            }
                            else
                            {
                                dr["VALUE"] = oDsCustomCharValues.Tables[0].Rows[iRow]["CHAR_VALUE"];
                            }
                        }
                        dr["KEY_FIELD"] = "1";
                        oDsProperties.Tables[0].Rows.Add(dr);
                    }
                    // Commits the added rows so the table holds no pending changes.
                    oDsProperties.AcceptChanges();
                }
                // oDsCustomChars is refreshed only when it already exists; it then gets a separate
                // copy of the definitions, including the values written back above.
                if (oDsCustomChars != null)
                {
                    oDsCustomChars.Clear();
                    oDsCustomChars = oDsCustomCharValues.Copy();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReplaceCustomProperties", this.Name, "Document");
                }
                catch { }
            }
            finally
            {                
                // Runs even after an error so the grid leaves batch mode and redraws.
                grdviewDoc.EndUpdate();
                dr = null;
            }
        }       

        /// <summary>
        /// Opens the modal editor on oDsCustomCharValues for this document and revision, passing
        /// the apply button, permitted security level and approval status code. After a successful
        /// save, it copies the edited values into the grid rows whose field name begins with CHAR_.
        /// </summary>
        private void ShowCustomCharForm()
        {
            try
            {
                oFrmCustom = new CustomProperties.frmCUstomCharValues(ref oTools, ref btnApply, iPermittedDocSecurity, iUpdateApprovalStatusCode);
                oFrmCustom.ObjectId=iDocID;
                oFrmCustom.RevisionNumber=iDocRevNo;
                // Object type 0 is the same document object type used by the WBS_OBJECTS lookup in
                // IsTaskDocument.
                oFrmCustom.ObjectType = 0;
                oFrmCustom.IsUpdatable=1;
                oFrmCustom.IsFromDocDetails = 0;
                oFrmCustom.Datasourse=oDsCustomCharValues;
                oFrmCustom.BringToFront();
                // ShowDialog blocks until the editor closes, so bSaveSucceed and Datasourse are
                // read only after the user has finished.
                oFrmCustom.ShowDialog();
                if (oFrmCustom.bSaveSucceed)
                {
                    DataSet ds_Custom = oFrmCustom.Datasourse;
                    if (ds_Custom != null && ds_Custom.Tables.Count > 0 && ds_Custom.Tables[0].Rows.Count > 0)
                    {
                        // Only grid rows whose FIELD_NAME begins with CHAR_ are updated; a row
                        // with no field of the same name in the saved data keeps its old value.
                        DataRow[] drArrayCustom = oDsProperties.Tables[0].Select("FIELD_NAME LIKE 'CHAR_%'");
                        DataRow[] drCustomCheck = null;
                        foreach (DataRow dr in drArrayCustom)
                        {
                            drCustomCheck = ds_Custom.Tables[0].Select("FIELD_NAME='" + dr["FIELD_NAME"] + "'");
                            if (drCustomCheck.Length > 0)
                            {
                                dr["VALUE"] = drCustomCheck[0]["CHAR_VALUE"];
                            }

                        }

                    }
                    // Called after every successful save, even when the saved dataset is empty.
                    getSelectedCustomChars();

                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged; no message is shown to the user.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }

        }
        /// <summary>
        /// Switches to the associated-items tab and sets the filter combo from
        /// iAssociatedDisplayMode; the all-revisions checkbox is shown only for the All_Revisions
        /// mode.
        /// </summary>
        private void PrepareAssociatedDisplayMode()
        {
            try
            {

                if (iAssociatedDisplayMode != (int)NucleusEnumerators.Nucleus_Form_Associated_Display_Modes.All_Revisions)
                    chkAllRevisions.Visible = false;

                tcDoc.SelectedTab = tpAtt;
                // Modes 0 to 6 each map to one filter index; a mode with no case leaves the combo
                // as it was. The All_Revisions value cannot be 0 to 6, since switch case labels
                // must differ.
                switch (iAssociatedDisplayMode)
                {
                    case 0:
                        cboATF.SelectedIndex = iADC_ShowAll;
                        break;
                    case 1:
                        cboATF.SelectedIndex = iADC_Show_Specter;
                        break;
                    case 2:
                        cboATF.SelectedIndex = iADC_Show_Attachments;
                        break;
                    case 3:
                        cboATF.SelectedIndex = iADC_Show_Comments;
                        break;
                    case 4:
                        cboATF.SelectedIndex = iADC_Show_Markups;
                        break;
                    case 5:
                        cboATF.SelectedIndex = iADC_Show_SquadCheckComments;
                        break;
                    case 6:
                        cboATF.SelectedIndex = iADC_Show_ClientComments;
                        break;
                    case (int)NucleusEnumerators.Nucleus_Form_Associated_Display_Modes.All_Revisions:
                        chkAllRevisions.Visible = true;
                        cboATF.SelectedIndex = iADC_Show_ReferenceDocs;
                        break;
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns true only when the WBS_OBJECTS query for this document succeeds and returns
        /// exactly one table with exactly one row. No row, several rows, a failed call or an
        /// exception all give false.
        /// </summary>
        private bool IsTaskDocument()
        {
            string sError = "";
            string[] SQLS = new string[1];
            DataSet dsTask = null;

            try
            {
                // OBJECT_TYPE=0 restricts the match to documents, and iDocID is joined into the
                // text as an integer.
                SQLS[0] = "*, SELECT TASK_ID FROM WBS_OBJECTS WHERE OBJECT_TYPE=0 AND OBJECT_ID = " + iDocID;

                if (oTools.GetData(oTools.Native, SQLS, ref dsTask, ref sError) == (int)NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    // Exactly one row is required, so a document linked to two tasks counts as not
                    // a task document.
                    if (dsTask != null && dsTask.Tables.Count == 1 && dsTask.Tables[0].Rows.Count == 1)
                        return true;
                    else
                        return false;
                }
                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                SQLS = null;
            }
        }
    }

}
