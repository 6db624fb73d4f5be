/*
 * Sets up the editor for the detail grid's VALUE column when the selected property is a custom
 * characteristic, and merges those characteristics into the grid's data as extra rows.
 * GetCustomizeCustomChars fills the shared oDsCustomChars set and appends one grid row per
 * matching custom column. SelectCharEditor later looks up the selected row's FIELD_NAME in that
 * same set, so it can only find a characteristic after the set has been filled. Form fields such
 * as iUpdate, iClassID, iCharID and sPropertyFieldName are shared with other members and are
 * changed here as a side effect. SaveSelectedView stores the current view through DocumentTools.
 */
using System;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        #region " User Methods "
        /// <summary>
        /// Finds the characteristic definition for the first selected row and chooses an editor for
        /// VALUE from it: LOV_TYPE 1 gives the auto combo, LOV_TYPE 2 the wrench combo, and
        /// otherwise DATA_TYPE 0 or 2 gives the numeric editor, 1 the text editor and 3 the date
        /// editor. Any exception is caught and discarded, and -1 is returned on every path.
        /// </summary>
        private int SelectCharEditor(DataRow[] oSelectedRow, ref string sErr)
        {
            int retVal = -1;
            int canview = 0;
            int canedit = 0;

            int isobsolete = 0;
            // Holds the caller's iUpdate so that the field can be put back after this method uses
            // it for its own add-or-modify choice.
            int UpdateValue = 0;
            string charname = string.Empty;
            string strMask = string.Empty;
            int type = -1;
            int iLen = -1;
            int iDecimal = -1;

            try
            {
                // Clears read-only on the whole view so that the column-level AllowEdit and
                // ReadOnly flags set below decide whether VALUE can be edited.
                this.grdviewDoc.OptionsBehavior.ReadOnly = false;
                if (oSelectedRow == null || oSelectedRow.Length == 0 || oSelectedRow[0] == null) { return -1; }

                // Stored in a form field, which the LOV_TYPE 2 branch then passes to
                // LoadWrenchLov.
                sPropertyFieldName = oSelectedRow[0]["FIELD_NAME"].ToString();

                DataRow[] drCharRow = null;
                if (oDsCustomChars != null && oDsCustomChars.Tables.Count > 0 && oDsCustomChars.Tables[0].Rows.Count > 0)
                {
                    // The filter is built from the field name, so only an exact FIELD_NAME match
                    // in the first table of oDsCustomChars counts; with no match the method leaves
                    // the current editor unchanged.
                    drCharRow = oDsCustomChars.Tables[0].Select("FIELD_NAME='" + sPropertyFieldName + "'");
                    if (drCharRow == null || drCharRow.Length == 0) { return -1; }
                } //type
                type = System.Convert.ToInt32(drCharRow[0]["DATA_TYPE"].ToString().Trim());
                // FIELD_SIZE and DECIMAL_SIZE feed the numeric ranges and masks and the text
                // length limit below.
                iLen = System.Convert.ToInt32( drCharRow[0]["FIELD_SIZE"].ToString());
                 iDecimal= System.Convert.ToInt32(drCharRow[0]["DECIMAL_SIZE"].ToString());
                charname = drCharRow[0]["CHAR_NAME"].ToString();
                // The shared iUpdate field is overwritten for a moment and restored at the end of
                // the try block. If an exception is thrown before the end is reached, the restore
                // is skipped.
                UpdateValue = iUpdate;
                // A characteristic that already has a value counts as an update (1), and one
                // without a value counts as an add (0).
                if (drCharRow[0]["CHAR_VALUE"].ToString().Length > 0)
                {
                    iUpdate = 1;
                }
                else
                {
                    iUpdate = 0;
                }
                // Chooses the permission column by mode: CAN_MODIFY when a value exists, CAN_ADD
                // when it does not. If the matching column is blank, editing is allowed (1).
                if (drCharRow[0]["CAN_MODIFY"].ToString() != "" && iUpdate == 1)
                {
                    canedit = System.Convert.ToInt32(drCharRow[0]["CAN_MODIFY"].ToString());
                }
                else if (drCharRow[0]["CAN_ADD"].ToString() != "" && iUpdate == 0)
                {
                    canedit = System.Convert.ToInt32(drCharRow[0]["CAN_ADD"].ToString());
                }
                else
                {
                    canedit = 1;
                }
                // IS_OBSOLETE stays 0 when blank. A value of 1 keeps VALUE locked even when
                // editing is otherwise allowed.
                if (drCharRow[0]["IS_OBSOLETE"].ToString() != "")
                {
                    isobsolete = System.Convert.ToInt32(drCharRow[0]["IS_OBSOLETE"].ToString());
                }
                if (drCharRow[0]["CAN_VIEW"].ToString() != "")
                {
                    canview = System.Convert.ToInt32(drCharRow[0]["CAN_VIEW"].ToString());
                }
                else
                {
                    canview = 1;
                }
                // The LOV checks come before the data type checks, so a characteristic with a list
                // of values gets a combo whatever its DATA_TYPE.
                if (System.Convert.ToInt32(drCharRow[0]["LOV_TYPE"].ToString()) == 1)
                {
                    //if user has Lov then set it
                    this.rpiButton.ReadOnly = true;
                    // The button editor's first button is shown and its second hidden. The empty
                    // catch absorbs the index error when only one button exists.
                    rpiComboAuto.DropDownItemHeight = 0;
                    try
                    {
                        if (this.rpiButton.Buttons.Count > 0)
                        {
                            this.rpiButton.Buttons[0].Visible = true;
                            this.rpiButton.Buttons[1].Visible = false;
                        }
                    }
                    catch
                    {
                    }
                    // iClassID and iCharID are form fields and change only when the column is
                    // non-blank, so a blank value leaves the ID from an earlier selection in
                    // place.
                    if (drCharRow[0]["CLASS_ID"].ToString() != string.Empty)
                    {
                        iClassID = System.Convert.ToInt32(drCharRow[0]["CLASS_ID"].ToString());
                    }
                    if (drCharRow[0]["CHAR_ID"].ToString() != string.Empty)
                    {
                        iCharID = System.Convert.ToInt32(drCharRow[0]["CHAR_ID"].ToString());
                    }
                    // VALUE is locked first and unlocked only in the permission check below, so
                    // any case that fails the check ends up read-only.
                    this.grdviewDoc.Columns["VALUE"].ColumnEdit = this.rpiComboAuto;
                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                    // The list is loaded for the class and characteristic IDs just read, after the
                    // combo has been attached to the column.
                    LoadLov(iClassID, iCharID, false, ref sErr);
                    // Editing is allowed only when all three conditions hold: the characteristic
                    // permits it (canedit), the form permits it (IsUpdatable), and the
                    // characteristic is not obsolete.
                    if (canedit == 1 && IsUpdatable == 1)
                    {
                        if (isobsolete != 1)
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = false;
                        }
                        else
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                        }
                    }
                }
                else if (System.Convert.ToInt32(drCharRow[0]["LOV_TYPE"].ToString()) == 2)
                {
                    //if user has Lov then set it
                    this.rpiButton.ReadOnly = true;
                    // Follows the same steps as the LOV_TYPE 1 branch, but uses the wrench combo
                    // and its own loader.
                    rpiComboWrench.DropDownItemHeight = 0;
                    try
                    {
                        if (this.rpiButton.Buttons.Count > 0)
                        {
                            this.rpiButton.Buttons[0].Visible = true;
                            this.rpiButton.Buttons[1].Visible = false;
                        }
                    }
                    catch
                    {
                    }
                    if (drCharRow[0]["CLASS_ID"].ToString() != string.Empty)
                    {
                        iClassID = System.Convert.ToInt32(drCharRow[0]["CLASS_ID"].ToString());
                    }
                    if (drCharRow[0]["CHAR_ID"].ToString() != string.Empty)
                    {
                        iCharID = System.Convert.ToInt32(drCharRow[0]["CHAR_ID"].ToString());
                    }
                    this.grdviewDoc.Columns["VALUE"].ColumnEdit = this.rpiComboWrench;
                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                    // Unlike LoadLov, this loader also receives the property's field name.
                    LoadWrenchLov(sPropertyFieldName, iClassID, iCharID, false, ref sErr);

                    if (canedit == 1 && IsUpdatable == 1)
                    {
                        if (isobsolete != 1)
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = false;
                        }
                        else
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                        }
                    }
                }
                else if (type == 0)
                {
                    // Example: with FIELD_SIZE 5, MaxValue is 10^5-1 = 99999 and MinValue is
                    // -(10^4-1) = -9999, so the negative bound allows one digit fewer.
                    this.rpiNumeric.MaxValue = System.Convert.ToDecimal(System.Math.Pow((double)10, (double)iLen) - 1);
                    this.rpiNumeric.MinValue = decimal.Zero - System.Convert.ToDecimal(System.Math.Pow((double)10, (double)iLen - 1) - 1);
                    if (iDecimal == 0)
                        this.rpiNumeric.IsFloatValue = false;
                    else
                        this.rpiNumeric.IsFloatValue = true;
                    //MaskBox Length 
                    this.rpiNumeric.Mask.EditMask = "";
                    // Builds the integer-part mask: iLen-iDecimal-1 hash marks followed by a 0.
                    // For iLen 5 and iDecimal 0 this gives "####0", and for iLen 5 and iDecimal 2
                    // it gives "##0". When iLen is 0 or less the mask stays empty.
                    string EditMask = string.Empty;
                    if (iLen > 0)
                    {
                        for (int j = 0; j < iLen - iDecimal - 1; j++)
                        {
                            EditMask = EditMask + "#";
                        }
                        EditMask = EditMask + "0";
                    }
                    //Assign the Mask.
                    if (EditMask.Length > 0)
                    {
                        this.rpiNumeric.Mask.EditMask = EditMask;
                    }


                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                    this.grdviewDoc.Columns["VALUE"].ColumnEdit = this.rpiNumeric;
                    if (canedit == 1 && IsUpdatable == 1)
                    {
                        if (isobsolete != 1)
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = false;
                        }
                        else
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                        }
                    }
                }
                else if (type == 1)
                {
                    // Limits text input to FIELD_SIZE characters.
                    this.rpiText.MaxLength = iLen;
                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                    this.grdviewDoc.Columns["VALUE"].ColumnEdit = this.rpiText;
                    if (canedit == 1 && IsUpdatable == 1)
                    {
                        if (isobsolete != 1)
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = false;
                        }
                        else
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                        }
                    }
                }
                else if (type == 2)
                {
                    // These bounds are set again further down and then replaced by the bounds
                    // taken from MaskString, so the final range comes from the mask built below.
                    this.rpiNumeric.MaxValue = System.Convert.ToDecimal(System.Math.Pow((double)10, (double)iLen) - 1);
                    this.rpiNumeric.MinValue = decimal.Zero - System.Convert.ToDecimal(System.Math.Pow((double)10, (double)iLen - 1) - 1);
                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                    this.grdviewDoc.Columns["VALUE"].ColumnEdit = this.rpiNumeric;
                    if (canedit == 1 && IsUpdatable == 1)
                    {
                        if (isobsolete != 1)
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = false;
                        }
                        else
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                        }
                    }
                    this.rpiNumeric.MaxValue = System.Convert.ToDecimal(System.Math.Pow((double)10, (double)iLen) - 1);
                    this.rpiNumeric.MinValue = decimal.Zero - System.Convert.ToDecimal(System.Math.Pow((double)10, (double)iLen - 1) - 1);
                    if (iDecimal == 0)
                        this.rpiNumeric.IsFloatValue = false;
                    else
                        this.rpiNumeric.IsFloatValue = true;
                    // The decimal type uses a numeric mask type. The integer type (0) does not set
                    // the mask type here.
                    this.rpiNumeric.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    string EditMask = string.Empty;
                    string MaskString = string.Empty;
                    // Builds both the display mask and a string of nines, skipping the hash mark
                    // for the last integer position. Example: for iLen 5 and iDecimal 2 the loop
                    // runs for j = 0, 1, 2 and gives EditMask "##0" and MaskString "999". The
                    // decimal step below then makes them "##0.##" and "999.99".
                    if (iLen > 0)
                    {
                        for (int j = 0; j < iLen - iDecimal; j++)
                        {
                            if (j != iLen - iDecimal - 1)
                                EditMask = EditMask + "#";
                            MaskString = MaskString + "9";
                        }
                        EditMask = EditMask + "0";
                    }
                    if (iDecimal > 0)
                    {
                        EditMask = EditMask + ".";
                        MaskString = MaskString + ".";
                        for (int j = 0; j < iDecimal; j++)
                        {
                            EditMask = EditMask + "#";
                            MaskString = MaskString + "9";
                        }
                    }
                    this.rpiNumeric.Mask.EditMask = EditMask;
                    // Uses the string of nines as the bound. For the example above, MaxValue is
                    // 999.99 and MinValue is -999.99, so both signs now have the same magnitude.
                    this.rpiNumeric.MaxValue = System.Convert.ToDecimal(MaskString);
                    this.rpiNumeric.MinValue = decimal.Zero - System.Convert.ToDecimal(MaskString);
                    if (canedit == 1 && IsUpdatable == 1)
                    {
                        if (isobsolete != 1)
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = false;
                        }
                        else
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                        }
                    }
                }
                else if (type == 3)
                {
                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                    this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                    // Display format and edit mask both use the tool object's local date-time
                    // format, which matches how GetCustomizeCustomChars formats stored dates.
                    this.rpiDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;
                    this.rpiDate.Mask.EditMask = oTools.sLocalDateTimeFormat;
                    this.rpiDate.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
                    this.grdviewDoc.Columns["VALUE"].ColumnEdit = this.rpiDate;
                    if (canedit == 1 && IsUpdatable == 1)
                    {
                        if (isobsolete != 1)
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = false;
                        }
                        else
                        {
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                        }
                    }
                }
                // Puts back the iUpdate value the caller had before this method ran.
                iUpdate = UpdateValue;
            }
            catch{}
            return retVal;
        }


        /// <summary>
        /// Fetches the custom characteristic values for this document and revision into
        /// oDsCustomChars. For every IS_CUSTOM=1 column that has a matching characteristic, it
        /// appends a row to the first table of oDsGridData. Returns 1 when it finishes, even if no
        /// rows were added. On failure it logs the error and throws an ApplicationException
        /// carrying only the message.
        /// </summary>
        private int GetCustomizeCustomChars(ref DataSet oDsGridData, DataTable oDtCustomizeColms, ref string sErr)
        {
            int retVal = -1;
            try
            {
                if (oDtCustomizeColms != null && oDtCustomizeColms.Rows.Count > 0)
                {
                    // A new Custom object is created on each call and kept in the oCM field. Its
                    // dialog is switched off so that the values are fetched without showing a
                    // form.
                    oCM = new CustomProperties.Custom(ref oTools);
                    oCM.OpenShowDialogue = false;
                    int iOrderID = 0;
                    try
                    {
                        // The order ID is read from the KEY_FIELD of the ORDER_ID property row. It
                        // stays 0 if the row is missing, the value does not parse or the lookup
                        // throws.
                        DataRow[] drRow = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                        if (drRow.Length > 0)
                            int.TryParse(drRow[0]["KEY_FIELD"].ToString(), out iOrderID);
                    }
                    catch { }
                    oCM.iOrderID = iOrderID;
                    // Fills the shared oDsCustomChars set through ref. Rows are added only when
                    // this call returns 1.
                    if (oCM.ShowCustomCharValues(iGenoKey, iDocID, 0, iDocRevNo, ref oDsCustomChars, 1, 1, false, ref sErr, false, false) == 1)
                    {
                        DataRow[] drCustom = oDtCustomizeColms.Select("IS_CUSTOM=1");
                        if (drCustom != null && drCustom.Length > 0 && oDsCustomChars != null && oDsCustomChars.Tables.Count > 0 && oDsCustomChars.Tables[0].Rows.Count > 0)
                        {
                            int maxSequence = -1;
                            int newGrpByNum = -1;
                            // If the table is empty, MAX returns DBNull, its text is empty,
                            // TryParse fails and the result is 0.
                            int.TryParse(oDsGridData.Tables[0].Compute("MAX(SEQUENCE)", "").ToString(), out maxSequence);
                            if (newGrpByNum <= 0)
                            {
                                // All custom rows share one new group placed after the existing
                                // groups. For example, a current highest GROUP_SEQUENCE of 4 gives
                                // 5, and an empty table gives 0+1 = 1.
                                int.TryParse(oDsGridData.Tables[0].Compute("MAX(GROUP_SEQUENCE)", "").ToString(), out  newGrpByNum);
                                newGrpByNum++;
                            }
                            for (int i = 0; i < drCustom.Length; i++)
                            {

                                #region "WHAT: Charecters Group"
                                // A custom column without a matching characteristic row is skipped
                                // and adds nothing to the grid.
                                DataRow[] drCharRow = oDsCustomChars.Tables[0].Select("FIELD_NAME='" + drCustom[i]["FIELD_NAME"]?.ToString() + "'");
                                if (drCharRow.Length > 0)
                                {
                                    DataRow drResult = oDsGridData.Tables[0].NewRow();
                                    drResult["FIELD_NAME"] = drCustom[i]["FIELD_NAME"];
                                    // The characteristic name is copied into every language
                                    // description column, so custom rows show the same label in
                                    // every language.
                                    drResult["FIELD_DESC"] = drCharRow[0]["CHAR_NAME"];
                                    drResult["FIELD_DESC_ES"] = drCharRow[0]["CHAR_NAME"];
                                    drResult["FIELD_DESC_JA"] = drCharRow[0]["CHAR_NAME"];
                                    drResult["FIELD_DESC_RU"] = drCharRow[0]["CHAR_NAME"];
                                    drResult["FIELD_DESC_PT"] = drCharRow[0]["CHAR_NAME"];
                                    drResult["FIELD_DESC_DE"] = drCharRow[0]["CHAR_NAME"];
                                    drResult["FIELD_DESC_FR"] = drCharRow[0]["CHAR_NAME"];
                                    drResult["FIELD_DESC_HI"] = drCharRow[0]["CHAR_NAME"];
                                    drResult["FIELD_DESC_ZH_CN"] = drCharRow[0]["CHAR_NAME"];
                                    // Group names come from the customization column's own
                                    // per-language descriptions.
                                    drResult["GROUP_NAME"] = drCustom[i]["GROUP_DESCRIPTION"];
                                    drResult["GROUP_NAME_ES"] = drCustom[i]["GROUP_DESCRIPTION_ES"];
                                    drResult["GROUP_NAME_JA"] = drCustom[i]["GROUP_DESCRIPTION_JA"];
                                    drResult["GROUP_NAME_RU"] = drCustom[i]["GROUP_DESCRIPTION_RU"];
                                    drResult["GROUP_NAME_PT"] = drCustom[i]["GROUP_DESCRIPTION_PT"];
                                    drResult["GROUP_NAME_DE"] = drCustom[i]["GROUP_DESCRIPTION_DE"];
                                    drResult["GROUP_NAME_FR"] = drCustom[i]["GROUP_DESCRIPTION_FR"];
                                    drResult["GROUP_NAME_HI"] = drCustom[i]["GROUP_DESCRIPTION_HI"];
                                    drResult["GROUP_NAME_ZH_CN"] = drCustom[i]["GROUP_DESCRIPTION_ZH_CN"];
                                    drResult["DATA_TYPE"] = drCharRow[0]["DATA_TYPE"];
                                    drResult["DATA_SIZE"] = drCharRow[0]["FIELD_SIZE"];
                                    drResult["IS_LOV"] = drCharRow[0]["LOV_TYPE"];
                                    drResult["IS_EDITABLE"] = drCharRow[0]["DATA_TYPE"];
                                    drResult["IS_VISIBLE"] = "1";
                                    // The row's order within the new group comes from the
                                    // customization column's SL_NO.
                                    drResult["SEQUENCE"] = drCustom[i]["SL_NO"];
                                    drResult["IS_FOR_CORRESPONDENCE"] = "1";
                                    drResult["GROUP_SEQUENCE"] = newGrpByNum;
                                    drResult["CLASS_ID"] = drCharRow[0]["CLASS_ID"];
                                    drResult["CHAR_ID"] = drCharRow[0]["CHAR_ID"];
                                    // Dates (DATA_TYPE 3) are parsed and rewritten in the local
                                    // format. An empty date leaves VALUE unset. An unparsable date
                                    // becomes DateTime's default value, because TryParse sets its
                                    // output to that value when parsing fails.
                                    if (oTools.ConvertToInt(drCharRow[0]["DATA_TYPE"].ToString()) == 3)
                                    {
                                        if (drCharRow[0]["CHAR_VALUE"] != System.DBNull.Value && drCharRow[0]["CHAR_VALUE"].ToString().Length > 0)
                                        {
                                            DateTime dtTime = new DateTime();
                                            DateTime.TryParse(drCharRow[0]["CHAR_VALUE"].ToString(), out  dtTime);
                                            drResult["VALUE"] = dtTime.ToString(oTools.sLocalDateTimeFormat);
                                        }
                                    }
                                    else
                                        drResult["VALUE"] = drCharRow[0]["CHAR_VALUE"];
                                    // KEY_FIELD and IS_CUSTOM_PROPERTY are set to "1" on each row
                                    // added here, which marks it as a custom property row in the
                                    // grid data.
                                    drResult["KEY_FIELD"] = "1";
                                    drResult["IS_CUSTOM_PROPERTY"] = "1";
                                    oDsGridData.Tables[0].Rows.Add(drResult);
                                }

                                #endregion

                            }
                        }
                    }
                }
                retVal = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                { }
                // The logging is wrapped in its own try, so a logging failure does not hide the
                // original error, which is rethrown as an ApplicationException.
                throw new System.ApplicationException(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Saves the current view ID for this record under the login name. The result in
        /// iSavedForLater and any error text are not used. Exceptions are logged and swallowed, so
        /// callers never see a failure.
        /// </summary>
        private void SaveSelectedView()
        {
            string sErr = string.Empty;
            DocumentTools objgendoc = null;
            int iSavedForLater = -1;

            try
            {
                objgendoc = new DocumentTools(ref oTools);
                // The third argument is 1 when iViewType is 2 and 0 for every other view type. All
                // other arguments are the same in both calls.
                if (iViewType == 2)
                    iSavedForLater = objgendoc.SaveViewsforAddandUpdate(iGenoKey, 1, 1, this.iViewID, oTools.LoginName, ref sErr);
                else
                    iSavedForLater = objgendoc.SaveViewsforAddandUpdate(iGenoKey, 1, 0, this.iViewID, oTools.LoginName, ref sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddDocument", this.Name, "Documents");
                }
                catch
                { }
            }
            finally
            {
                objgendoc = null;
            }
        }
        #endregion
    }
}
