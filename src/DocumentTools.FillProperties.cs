/*
 * Merges field definitions, custom fields, saved values and sheet-size defaults into the common
 * dataset's first table, which acts as the working field list. Tables[1] supplies per-field
 * templates, Tables[2] group descriptions and Tables[3] the document's sheet-size id. Custom
 * fields from the custom dataset are appended with a group and sequence number. The sheet-size
 * method fills display values from a sheet-size lookup. The saved-properties method copies
 * per-field values back onto the working rows by FIELD_NAME. The first two methods catch and log
 * their own exceptions; the saved-properties method lets exceptions reach its caller.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        private void FilleCustomProperties()
        {
            DataRow[] sRow = null;
            string sGroupName = string.Empty;
            int iGroupID = 0;
            int iGroup = 0;
            int IGroupCustomize = -1;
            int GetContextType = -1;
            try
            {
                if (GetContextType == 0) IGroupCustomize = 1;
                else if (GetContextType == 2) IGroupCustomize = 2;
                else if (GetContextType == 1) IGroupCustomize = 3;
                
                if (oDsCommon != null && oDsCommon.Tables.Count > 2 && oDsCommon.Tables[2].Rows.Count > 0)
                {
                    sRow = oDsCommon.Tables[2].Select("GROUP_DESCRIPTION = 'Custom Details' AND CUSTOMIZE_GROUP = " + IGroupCustomize.ToString());
                    if (sRow.Length > 0)
                        int.TryParse(sRow[0]["GROUP_ID"].ToString(), out iGroup);
                }
                // Each row of the custom dataset's first table becomes one new row in Tables[0],
                // unless its template cannot be resolved as described below.
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    DataRow odRow = null;
                    // New rows are numbered after the current highest SL_NO, for example MAX 12
                    // gives 13. If Tables[0] is empty, MAX returns DBNull and the cast throws, so
                    // the outer catch logs it and no custom rows are added.
                    int iSlNo = (int)oDsCommon.Tables[0].Compute("MAX(SL_NO)", "") + 1;
                    foreach (DataRow oDR in oDsCustom.Tables[0].Rows)
                    {
                        DataRow[] oList = oDsCommon.Tables[1].Select("FIELD_NAME='" + oDR["FIELD_NAME"].ToString() + "' AND IS_CUSTOM=1");
                        if (oList.Length > 0)
                        {
                            // When several custom templates share the name, only the one with
                            // VIEW_ID 0 is kept. If none has VIEW_ID 0, oList is empty and the
                            // field is skipped without adding a row.
                            if (oList.Length > 1)
                            {
                                oList = null;
                                oList = oDsCommon.Tables[1].Select("FIELD_NAME='" + oDR["FIELD_NAME"].ToString() + "' AND IS_CUSTOM=1 AND VIEW_ID =0 ");
                            }
                            // DataTable filters compare strings according to the table's
                            // CaseSensitive setting, while == is ordinal, so this branch runs only
                            // when the template name matches the custom name with the same casing.
                            if (oList.Length > 0 && oDR["FIELD_NAME"].ToString() == oList[0]["FIELD_NAME"].ToString())
                            {
                                // A failure while building one row is swallowed here, so the loop
                                // moves on to the next custom field.
                                try
                                {
                                    sRow = null;
                                    sGroupName = string.Empty;
                                    iGroupID = 0;
                                    if (oDsCommon.Tables.Count > 2 && oDsCommon.Tables[2].Rows.Count > 0)
                                    {
                                        // The template's GROUP_ID is used only when Tables[2] has
                                        // a description for it.
                                        int.TryParse(oList[0]["GROUP_ID"].ToString(), out iGroupID);
                                        sRow = oDsCommon.Tables[2].Select("GROUP_ID=" + iGroupID.ToString());
                                        if (sRow != null && sRow.Length > 0)
                                        {
                                            sGroupName = sRow[0]["GROUP_DESCRIPTION"].ToString();
                                        }
                                    }
                                    odRow = oDsCommon.Tables[0].NewRow();
                                    odRow["FIELD_NAME"] = oList[0]["FIELD_NAME"];
                                    odRow["FIELD_DESCRIPTION"] = oDR["CHAR_NAME"];
                                    odRow["DEFAULT_VALUE"] = oList[0]["DEFAULT_VALUE"];
                                    odRow["IS_MANDATORY"] = oList[0]["IS_MANDATORY"];
                                    // A matched field takes its SL_NO from the template, yet iSlNo
                                    // still advances below. With MAX 12, a matched field A
                                    // followed by an unmatched field B gives B the number 14.
                                    odRow["SL_NO"] = oList[0]["SL_NO"];
                                    odRow["IS_CUSTOM"] = 1;
                                    if (sGroupName.Length > 0)
                                    {
                                        odRow["GROUP_ID"] = iGroupID;
                                        odRow["GROUP_DESCRIPTION"] = sGroupName;
                                    }
                                    else
                                    {
                                        // If there is no group description, including when
                                        // Tables[2] is absent, the row falls back to group 4,
                                        // "Custom Details", the same group used for unmatched
                                        // fields.
                                        odRow["GROUP_ID"] = 4;
                                        odRow["GROUP_DESCRIPTION"] = "Custom Details";
                                    }
                                    oDsCommon.Tables[0].Rows.Add(odRow);
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            // A custom field with no template takes its default and mandatory flag
                            // from the custom row itself, plus the next sequence number.
                            odRow = oDsCommon.Tables[0].NewRow();
                            odRow["FIELD_NAME"] = oDR["FIELD_NAME"];
                            odRow["FIELD_DESCRIPTION"] = oDR["CHAR_NAME"];
                            odRow["DEFAULT_VALUE"] = oDR["DEFAULT_VALUE"];
                            odRow["IS_MANDATORY"] = oDR["IS_MANDATORY"];
                            odRow["IS_CUSTOM"] = 1;
                            odRow["GROUP_ID"] = 4;
                            odRow["SL_NO"] = iSlNo;
                            odRow["GROUP_DESCRIPTION"] = "Custom Details";
                            oDsCommon.Tables[0].Rows.Add(odRow);
                        }
                        iSlNo++;
                    }
                }
            }
            catch (Exception s1)
            {
                try
                {
                    oTools.ErrorLog(s1.ToString(), s1.Message, "", "DocumentTools", "LvlMgr");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// The caller receives the SHEET_SIZE template rows from Tables[1] through oRowObjechGeno.
        /// The array stays null if the first Select throws. sErr carries any message from the
        /// sheet-size lookup.
        /// </summary>
        private void FilllSheetSizeInfo(ref DataRow[] oRowObjechGeno, ref string sErr)
        {
            oRowObjechGeno = null;
            int iRet = -1;
            try
            {
                oRowObjechGeno = oDsCommon.Tables[1].Select("FIELD_NAME = 'SHEET_SIZE'");
                if (oRowObjechGeno.Length > 0)
                {
                    DataRow[] oRows = oDsCommon.Tables[0].Select("FIELD_NAME = 'SHEET_SIZE'");
                    // A template default that is non-blank wins, and nothing is changed. Only a
                    // blank default is replaced from the document's stored sheet-size id.
                    if (!(oRowObjechGeno[0]["DEFAULT_VALUE"].ToString().Trim().Length > 0))
                    {
                        if (oDsCommon.Tables[3].Rows[0]["SHEET_SIZE_ID"].ToString().Trim().Length > 0)
                        {
                            DataSet ods = new DataSet();
                            sErr = string.Empty;
                            Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                            // GetSheetSize returns 1 on success. Any other value is turned into an
                            // exception, which is caught below and logged.
                            iRet = oDocTool.GetSheetSize(ref ods, ref sErr);
                            if (iRet != 1) throw new Exception(sErr);
                            // The id is placed unquoted into the filter, so it is compared as a
                            // number against SHT_SIZE.
                            DataRow[] oShtSizeRow = ods.Tables[0].Select("SHT_SIZE=" + oDsCommon.Tables[3].Rows[0]["SHEET_SIZE_ID"].ToString());
                            if (oShtSizeRow.Length > 0)
                            {
                                // The visible description and the internal id are written
                                // together, so the displayed value and the stored key stay
                                // consistent. If Tables[0] has no SHEET_SIZE row, oRows[0] throws
                                // and the exception is logged.
                                oRows[0]["DEFAULT_VALUE"] = oShtSizeRow[0]["SHT_DESC"];
                                oRows[0]["DEFAULT_VALUE_INTERNAL"] = oDsCommon.Tables[3].Rows[0]["SHEET_SIZE_ID"].ToString();
                            }
                        }
                    }
                }
                else
                {
                    // Without a SHEET_SIZE template, the first entry of the sheet-size list
                    // becomes the default description. No internal id is set.
                    DataRow[] arrRows = oDsCommon.Tables[0].Select("FIELD_NAME = 'SHEET_SIZE'");
                    if (arrRows.Length > 0)
                    {
                        Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                        DataSet ods = new DataSet();
                        sErr = string.Empty;
                        iRet = oDocTool.GetSheetSize(ref ods, ref sErr);
                        if (iRet != 1)
                        {
                            // On lookup failure the user is shown the message and the method
                            // returns early, so SHEET_NO and NO_OF_SHEETS are left untouched.
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                        {
                            arrRows[0]["DEFAULT_VALUE"] = ods.Tables[0].Rows[0]["SHT_DESC"].ToString();
                        }
                    }
                    // Both sheet counters start at 1 only in the no-template case.
                    DataRow[] oRowSheet = oDsCommon.Tables[0].Select("FIELD_NAME = 'SHEET_NO'");
                    if (oRowSheet.Length > 0)
                    {
                        oRowSheet[0]["DEFAULT_VALUE"] = 1;
                    }
                    DataRow[] oRowNoSheet = oDsCommon.Tables[0].Select("FIELD_NAME = 'NO_OF_SHEETS'");
                    if (oRowNoSheet.Length > 0)
                    {
                        oRowNoSheet[0]["DEFAULT_VALUE"] = 1;
                    }
                }
            }
            catch (Exception s1)
            {
                try
                {
                    oTools.ErrorLog(s1.ToString(), s1.Message, "", "", "LvlMgr");
                }
                catch { }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Overlays saved per-field settings from Tables[1] onto each Tables[0] row and stamps
        /// every row with iGENO_KEY. There is no catch, so any exception propagates to the caller.
        /// </summary>
        private void FillSavedProperties(int iGENO_KEY)
        {
            string sGeno = string.Empty;           
            int iIsMandatory = -1;
            try
            {
                if (oDsCommon.Tables.Count > 0 && oDsCommon.Tables[1].Rows.Count > 0)
                {
                    // ToTable copies the rows visible through the table's default view, including
                    // any filter or sort set on it, and the lookups below run against that copy.
                    DataTable oSelectedtbl = oDsCommon.Tables[1].DefaultView.ToTable();
                    foreach (DataRow oRow in oDsCommon.Tables[0].Rows)
                    {
                        DataRow[] oSelDr = oSelectedtbl.Select("FIELD_NAME='" + oRow["FIELD_NAME"].ToString() + "'");
                        if (oSelDr.Length > 0)
                        {
                            oRow["ICHECK"] = oSelDr[0]["DISPLAY"];
                            oRow["SL_NO"] = oSelDr[0]["SL_NO"];
                            if (oSelDr[0]["FIELD_NAME"].ToString().Equals("GENO_KEY"))
                                oRow["DEFAULT_VALUE"] = sGeno;
                            else
                                oRow["DEFAULT_VALUE"] = oSelDr[0]["DEFAULT_VALUE"];
                            oRow["GROUP_ID"] = oSelDr[0]["GROUP_ID"];
                            // If Tables[2] has no row for the saved group, GROUP_DESCRIPTION is
                            // cleared to DBNull rather than keeping the old text.
                            if (oDsCommon.Tables[2].Select("GROUP_ID=" + oSelDr[0]["GROUP_ID"].ToString()).Length > 0)
                                oRow["GROUP_DESCRIPTION"] = oDsCommon.Tables[2].Select("GROUP_ID=" + oSelDr[0]["GROUP_ID"].ToString())[0]["GROUP_DESCRIPTION"].ToString();
                            else
                                oRow["GROUP_DESCRIPTION"] = DBNull.Value;
                            oRow["IS_MANDATORY"] = oSelDr[0]["IS_MANDATORY"];
                            // TryParse yields 0 when the value is not numeric, so only an
                            // IS_MANDATORY of exactly 1 forces the field checked. It overrides the
                            // DISPLAY value copied above.
                            int.TryParse(oRow["IS_MANDATORY"].ToString(), out iIsMandatory);
                            if (iIsMandatory == 1)
                                oRow["ICHECK"] = 1;
                            oRow["DEFAULT_VALUE_INTERNAL"] = oSelDr[0]["DEFAULT_VALUE_INTERNAL"];
                            oRow["DEFAULT_VALUE_INTERNAL_ID"] = oSelDr[0]["DEFAULT_VALUE_INTERNAL_ID"];
                            oRow["GENO_KEY"] = iGENO_KEY;
                        }
                        else
                        {
                            // Rows without saved settings keep their values but still get the key
                            // and the mandatory check.
                            oRow["GENO_KEY"] = iGENO_KEY;
                            int.TryParse(oRow["IS_MANDATORY"].ToString(), out iIsMandatory);
                            if (iIsMandatory == 1)
                                oRow["ICHECK"] = 1;
                        }
                    }
                    // Accepting changes marks every row in the dataset as unchanged, so these
                    // loaded values are not later seen as user edits.
                    oDsCommon.AcceptChanges();
                }
            }
            finally
            {
            }
        }
    }
}
