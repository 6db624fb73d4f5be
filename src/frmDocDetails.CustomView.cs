/*
 * Builds the field list shown in the document-details property grid from a grid DataSet whose
 * first table holds one row per field. The customisation methods copy stored group and field
 * labels in several languages onto matching rows, keep only the fields the customisation lists,
 * and append one row per custom characteristic fetched through a CustomProperties.Custom instance.
 * PropertiesShowBasedOnGroupCaption runs last, so the letter prefixes it puts on group names (A.,
 * B., ...) reflect the final set of groups. These methods read form fields such as oTools,
 * oDsProperties, iGenoKey, iDocID, iDocRevNo and iViewType, and they overwrite the oCM and
 * oDsCustomChars fields.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using CustomProperties;
using WMsg;

namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        #region CustomView
        
        /// <summary>
        /// Applies the first table of oDsCustomizeColms to the grid and then appends
        /// custom-property rows. oDsGridData may be replaced by a new DataSet, which is why it is
        /// passed by ref. Returns 1 when no exception occurs. Any exception is logged and rethrown
        /// as an ApplicationException carrying only the message, so callers never receive -1.
        /// </summary>
        private int CustomizeBasicView(ref DataSet oDsGridData, DataSet oDsCustomizeColms)
        {
            int iRet = -1;
            string sCustomPropGroup = string.Empty;
            DataSet oDsMergedTable = null;
            string sDocGroup = string.Empty;
			DataRow oRow;
            DataRow[] oRows=null; //REV 1.1
            try
            {
                // When there are no customisation rows, the grid is left exactly as passed in and
                // the method still returns 1.
                if (oDsCustomizeColms != null && oDsCustomizeColms.Tables.Count > 0 && oDsCustomizeColms.Tables[0].Rows.Count > 0)
                {

                    // Clone copies only the schema, so the merged set starts empty and ends up
                    // holding only the fields that the customisation lists.
                    oDsMergedTable = oDsGridData.Clone();
                    //to add only available columns, other than inserted items
                    try
                    {
                        // Rows are visited in customisation order. That order decides the order in
                        // which matching grid rows reach the merged set.
                        for (int i = 0; i < oDsCustomizeColms.Tables[0].Rows.Count; i++)
                        {
                            //REV 1.1: Start                            
                            oRows = oDsGridData.Tables[0].Select("FIELD_NAME='" + oDsCustomizeColms.Tables[0].Rows[i]["FIELD_NAME"].ToString() +"'");
                            //REV 1.1: End
                            if (oRows.Length > 0)
                            {
                                // Group captions for each language column come from the matching
                                // GROUP_DESCRIPTION columns. They are written onto the existing
                                // grid row in place before it is merged.
                                oRows[0]["GROUP_NAME"] = oDsCustomizeColms.Tables[0].Rows[i]["GROUP_DESCRIPTION"];
                                oRows[0]["GROUP_NAME_ES"] = oDsCustomizeColms.Tables[0].Rows[i]["GROUP_DESCRIPTION_ES"];
                                oRows[0]["GROUP_NAME_JA"] = oDsCustomizeColms.Tables[0].Rows[i]["GROUP_DESCRIPTION_JA"];
                                oRows[0]["GROUP_NAME_RU"] = oDsCustomizeColms.Tables[0].Rows[i]["GROUP_DESCRIPTION_RU"];
                                oRows[0]["GROUP_NAME_PT"] = oDsCustomizeColms.Tables[0].Rows[i]["GROUP_DESCRIPTION_PT"];
                                oRows[0]["GROUP_NAME_DE"] = oDsCustomizeColms.Tables[0].Rows[i]["GROUP_DESCRIPTION_DE"];
                                oRows[0]["GROUP_NAME_FR"] = oDsCustomizeColms.Tables[0].Rows[i]["GROUP_DESCRIPTION_FR"];
                                oRows[0]["GROUP_NAME_HI"] = oDsCustomizeColms.Tables[0].Rows[i]["GROUP_DESCRIPTION_HI"];
                                oRows[0]["GROUP_NAME_ZH_CN"] = oDsCustomizeColms.Tables[0].Rows[i]["GROUP_DESCRIPTION_ZH_CN"];
                                oRows[0]["FIELD_DESC"] = oDsCustomizeColms.Tables[0].Rows[i]["FIELD_DESCRIPTION"];
                                //Multiple Languages
                                oRows[0]["FIELD_DESC_ES"] = oDsCustomizeColms.Tables[0].Rows[i]["FIELD_DESCRIPTION_ES"];
                                oRows[0]["FIELD_DESC_JA"] = oDsCustomizeColms.Tables[0].Rows[i]["FIELD_DESCRIPTION_JA"];
                                oRows[0]["FIELD_DESC_RU"] = oDsCustomizeColms.Tables[0].Rows[i]["FIELD_DESCRIPTION_RU"];
                                oRows[0]["FIELD_DESC_PT"] = oDsCustomizeColms.Tables[0].Rows[i]["FIELD_DESCRIPTION_PT"];
                                oRows[0]["FIELD_DESC_DE"] = oDsCustomizeColms.Tables[0].Rows[i]["FIELD_DESCRIPTION_DE"];
                                oRows[0]["FIELD_DESC_FR"] = oDsCustomizeColms.Tables[0].Rows[i]["FIELD_DESCRIPTION_FR"];
                                oRows[0]["FIELD_DESC_HI"] = oDsCustomizeColms.Tables[0].Rows[i]["FIELD_DESCRIPTION_HI"];
                                oRows[0]["FIELD_DESC_ZH_CN"] = oDsCustomizeColms.Tables[0].Rows[i]["FIELD_DESCRIPTION_ZH_CN"];
                                // GROUP_SEQUENCE takes the customisation GROUP_ID. Its maximum
                                // later sets the group number given to the appended custom rows.
                                oRows[0]["GROUP_SEQUENCE"] = oDsCustomizeColms.Tables[0].Rows[i]["GROUP_ID"];//REV 1.1
                                // Merges the edited row into the empty clone. Because the clone
                                // has the same schema, the row's values, including the labels just
                                // set, are carried over.
                                oDsMergedTable.Merge(oRows);
                            }
                        }
                    }
                    catch
                    {
                    }
                    //Added
                    if (oDsMergedTable != null && oDsMergedTable.Tables.Count > 0 && oDsMergedTable.Tables[0].Rows.Count > 0)
                    {
                        // The grid is replaced only when at least one field matched. If nothing
                        // matched, the original rows, with no labels changed, stay in place.
                        oDsGridData = new DataSet();
                        oDsGridData.Merge(oDsMergedTable);
                    }
                        // Marks every row as unchanged, so the label edits and merged rows do not
                        // show as pending changes.
                        oDsGridData.Tables[0].AcceptChanges();
                        // A new Custom instance replaces whatever oCM held before, so settings
                        // from an earlier call do not carry over.
                        oCM = new CustomProperties.Custom(ref oTools);
                        //Create the custom object
                        oCM.OpenShowDialogue = false;
                        int iOrderID = 0;
                        try
                        {
                            // Reads the order id from the KEY_FIELD of the ORDER_ID row in
                            // oDsProperties. If there is no such row, the value does not parse, or
                            // any exception occurs, iOrderID stays 0.
                            DataRow[] drows = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                            if (drows.Length > 0)
                            {
                                int.TryParse(drows[0]["KEY_FIELD"].ToString(), out iOrderID);
                            }
                        }
                        catch
                        {
                        }
                        oCM.iOrderID = iOrderID;
                        // The custom values are written into the oDsCustomChars field by ref. Rows
                        // are appended only when the call returns 1. Any other result leaves the
                        // grid with just the customised fields.
                        if (oCM.ShowCustomCharValues(iGenoKey, iDocID, 0, iDocRevNo, ref oDsCustomChars, 1, 1, false, ref sDocGroup, false, false) == 1)
                        {

                            // Starts at -1, so the check below always computes the next free group
                            // number from the grid.
                            int iCustomMaxGroup = -1;
                            if (oDsCustomChars != null && oDsCustomChars.Tables.Count > 0 && oDsCustomChars.Tables[0].Rows.Count > 0)
                            {
                                int iIndex = -1;
                                // Finds where the new rows' SEQUENCE values continue from. With an
                                // empty table, MAX yields DBNull, whose text is empty, so TryParse
                                // fails and sets iIndex to 0, and the first custom row gets
                                // SEQUENCE 1.
                                int.TryParse(oDsGridData.Tables[0].Compute("MAX(SEQUENCE)", "").ToString(), out iIndex);
                                if (iCustomMaxGroup <= 0)
                                {
                                    // One past the highest GROUP_SEQUENCE. For example, a maximum
                                    // of 4 puts every custom row in group 5, after all the
                                    // customised groups.
                                    int.TryParse(oDsGridData.Tables[0].Compute("MAX(GROUP_SEQUENCE)", "").ToString(), out iCustomMaxGroup);
                                    iCustomMaxGroup++;
                                }
                                for (int i = 0; i < oDsCustomChars.Tables[0].Rows.Count; i++)
                                {
                                    // Appends one row per custom characteristic without checking
                                    // whether that FIELD_NAME is already in the grid.
                                    // GetDefaultCustomizeCustomChars does check for that.
                                    oRow = oDsGridData.Tables[0].NewRow();
                                    oRow["IS_CUSTOM_PROPERTY"] = "1";
                                    oRow["CLASS_ID"] = oDsCustomChars.Tables[0].Rows[i]["CLASS_ID"];
                                    oRow["CHAR_ID"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_ID"];
                                    oRow["FIELD_NAME"] = oDsCustomChars.Tables[0].Rows[i]["FIELD_NAME"];
                                    // A mandatory characteristic, where IS_MANDATORY is "1", gets
                                    // "*" appended to its name. Every language column gets the
                                    // same untranslated CHAR_NAME.
                                    if ((oDsCustomChars.Tables[0].Rows[i]["IS_MANDATORY"].ToString().Length > 0) && (oDsCustomChars.Tables[0].Rows[i]["IS_MANDATORY"].ToString() == "1"))
                                    {
                                        oRow["FIELD_DESC"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                        oRow["FIELD_DESC_ES"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                        oRow["FIELD_DESC_JA"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                        oRow["FIELD_DESC_RU"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                        oRow["FIELD_DESC_PT"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                        oRow["FIELD_DESC_DE"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                        oRow["FIELD_DESC_FR"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                        oRow["FIELD_DESC_HI"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                        oRow["FIELD_DESC_ZH_CN"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                        
                                    }
                                    else
                                    {
                                        oRow["FIELD_DESC"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                        oRow["FIELD_DESC_ES"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                        oRow["FIELD_DESC_JA"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                        oRow["FIELD_DESC_RU"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                        oRow["FIELD_DESC_PT"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                        oRow["FIELD_DESC_DE"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                        oRow["FIELD_DESC_FR"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                        oRow["FIELD_DESC_HI"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                        oRow["FIELD_DESC_ZH_CN"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];

                                    }
                                     // Every language column gets the same caption from MsgManager
                                     // for this key, so all custom rows fall under one group name.
                                     oRow["GROUP_NAME"]=WMsg.MsgManager.GetCaptions("M_547");
                                    oRow["GROUP_NAME_ES"] = WMsg.MsgManager.GetCaptions("M_547");//"Custom Properties";
                                    oRow["GROUP_NAME_JA"] = WMsg.MsgManager.GetCaptions("M_547");
                                    oRow["GROUP_NAME_RU"] = WMsg.MsgManager.GetCaptions("M_547");
                                    oRow["GROUP_NAME_PT"] = WMsg.MsgManager.GetCaptions("M_547");
                                    oRow["GROUP_NAME_DE"] = WMsg.MsgManager.GetCaptions("M_547");
                                    oRow["GROUP_NAME_FR"] = WMsg.MsgManager.GetCaptions("M_547");
                                    oRow["GROUP_NAME_HI"] = WMsg.MsgManager.GetCaptions("M_547");
                                    oRow["GROUP_NAME_ZH_CN"] = WMsg.MsgManager.GetCaptions("M_547");

                                    oRow["DATA_TYPE"] = oDsCustomChars.Tables[0].Rows[i]["DATA_TYPE"];
                                    oRow["DATA_SIZE"] = oDsCustomChars.Tables[0].Rows[i]["FIELD_SIZE"];
                                    oRow["IS_LOV"] = oDsCustomChars.Tables[0].Rows[i]["LOV_TYPE"];
                                    // IS_EDITABLE is filled from the DATA_TYPE column, not from a
                                    // separate editability column.
                                    oRow["IS_EDITABLE"] = oDsCustomChars.Tables[0].Rows[i]["DATA_TYPE"];
                                    oRow["IS_VISIBLE"] = "1";
                                    // Pre-increment continues the numbering. With a current
                                    // maximum of 12, the custom rows get 13, 14 and so on in
                                    // fetched order.
                                    oRow["SEQUENCE"] = ++iIndex;
                                    oRow["IS_FOR_CORRESPONDENCE"] = "1";
                                    oRow["GROUP_SEQUENCE"] = iCustomMaxGroup;
                                    // Rows whose DATA_TYPE converts to 3 have their value parsed
                                    // with DateTime.TryParse and reformatted in the local format.
                                    // An empty or DBNull value leaves VALUE unset for those rows.
                                    if (oTools.ConvertToInt(oDsCustomChars.Tables[0].Rows[i]["DATA_TYPE"].ToString()) == 3)
                                    {
                                        if (oDsCustomChars.Tables[0].Rows[i]["CHAR_VALUE"] != DBNull.Value && oDsCustomChars.Tables[0].Rows[i]["CHAR_VALUE"].ToString().Length > 0)
                                        {
                                            DateTime dt = new DateTime();
                                            // If the text does not parse, TryParse leaves dt at
                                            // DateTime.MinValue, and that value is what gets
                                            // formatted.
                                            DateTime.TryParse(oDsCustomChars.Tables[0].Rows[i]["CHAR_VALUE"].ToString(), out dt);
                                            oRow["VALUE"] = dt.ToString(oTools.sLocalDateTimeFormat);
                                        }
                                    }
                                    else
                                        oRow["VALUE"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_VALUE"];
                                    // KEY_FIELD "1" is set on every appended custom row.
                                    oRow["KEY_FIELD"] = "1";
                                    oDsGridData.Tables[0].Rows.Add(oRow);
                                }

                            }
                        }
                   //REV 1.1 Start 
                        PropertiesShowBasedOnGroupCaption(ref oDsGridData, iViewID);

                    //REV 1.1: End
                    
                }
               
                // Reached both when customisation is applied and when there is nothing to apply.
                iRet = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    // The logging call is wrapped on its own, so a logging failure cannot hide the
                    // original exception, which is rethrown next.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, "Document");
                }
                catch { }
                throw new ApplicationException(ex.Message);
            }
            return iRet;
        }


        /// <summary>
        /// Applies the second table of oDsCustomizeColms for the view iView_id and the form's
        /// iViewType. It keeps only the non-custom fields listed for that view, with their order,
        /// groups and labels, and then adds custom characteristics. Returns 1 unless an exception
        /// occurs. Exceptions are logged and rethrown as ApplicationException.
        /// </summary>
        private int CustomizeColumns(ref DataSet oDsGridData, DataSet oDsCustomizeColms, int iView_id, ref string sErr)
        {
            int iRet = -1;
            string sCustomPropGroup = string.Empty;
            DataSet oDsMergedTable = null;
            try
            {
                // This method needs at least two tables and reads Tables[1]. When that table is
                // missing or empty, the grid is unchanged and 1 is returned.
                if (oDsCustomizeColms != null && oDsCustomizeColms.Tables.Count > 1 && oDsCustomizeColms.Tables[1].Rows.Count > 0)
                {
                    DataRow[] oColRows = null; //REV 1.1
                    oDsMergedTable = oDsGridData.Clone();
                    //to add only available columns, other than inserted items
                    try
                    {
                        // Only rows with IS_CUSTOM=0 that belong to this view id and view type set
                        // which standard fields stay. Custom rows in the same table are handled
                        // below.
                        oColRows = oDsCustomizeColms.Tables[1].Select("IS_CUSTOM=0 AND VIEW_ID=" + iView_id.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());

                        for (int i = 0; i < oColRows.Length; i++)
                        {
                            DataRow[] oRow = oDsGridData.Tables[0].Select("FIELD_NAME='" + oColRows[i]["FIELD_NAME"].ToString() + "'");
                            if(oRow.Length > 0)
                            {
                                    // SEQUENCE comes from the customisation SL_NO, so the grid's
                                    // row order follows the saved column order for this view.
                                    oRow[0]["SEQUENCE"] = oColRows[i]["SL_NO"];
                                    oRow[0]["GROUP_NAME"] = oColRows[i]["GROUP_DESCRIPTION"];
                                    oRow[0]["GROUP_NAME_ES"] = oColRows[i]["GROUP_DESCRIPTION_ES"];
                                    oRow[0]["GROUP_NAME_JA"] = oColRows[i]["GROUP_DESCRIPTION_JA"];
                                    oRow[0]["GROUP_NAME_RU"] = oColRows[i]["GROUP_DESCRIPTION_RU"];
                                    oRow[0]["GROUP_NAME_PT"] = oColRows[i]["GROUP_DESCRIPTION_PT"];
                                    oRow[0]["GROUP_NAME_DE"] = oColRows[i]["GROUP_DESCRIPTION_DE"];
                                    oRow[0]["GROUP_NAME_FR"] = oColRows[i]["GROUP_DESCRIPTION_FR"];
                                    oRow[0]["GROUP_NAME_HI"] = oColRows[i]["GROUP_DESCRIPTION_HI"];
                                    oRow[0]["GROUP_NAME_ZH_CN"] = oColRows[i]["GROUP_DESCRIPTION_ZH_CN"];

                                    oRow[0]["FIELD_DESC"] = oColRows[i]["FIELD_DESCRIPTION"];
                                    //Multiple Langauges
                                    oRow[0]["FIELD_DESC_ES"] = oColRows[i]["FIELD_DESCRIPTION_ES"];
                                    oRow[0]["FIELD_DESC_JA"] = oColRows[i]["FIELD_DESCRIPTION_JA"];
                                    oRow[0]["FIELD_DESC_RU"] = oColRows[i]["FIELD_DESCRIPTION_RU"];
                                    oRow[0]["FIELD_DESC_PT"] = oColRows[i]["FIELD_DESCRIPTION_PT"];
                                    oRow[0]["FIELD_DESC_DE"] = oColRows[i]["FIELD_DESCRIPTION_DE"];
                                    oRow[0]["FIELD_DESC_FR"] = oColRows[i]["FIELD_DESCRIPTION_FR"];
                                    oRow[0]["FIELD_DESC_HI"] = oColRows[i]["FIELD_DESCRIPTION_HI"];
                                    oRow[0]["FIELD_DESC_ZH_CN"] = oColRows[i]["FIELD_DESCRIPTION_ZH_CN"];

                                    oRow[0]["GROUP_SEQUENCE"] = oColRows[i]["GROUP_ID"];//REV 1.1
                                    // ImportRow copies the edited row, with its values, into the
                                    // clone's table. The original grid row stays in the old
                                    // DataSet.
                                    oDsMergedTable.Tables[0].ImportRow(oRow[0]);
                            }
                        }

                        
                    }
                    catch
                    {
                    }
                    //Added
                    if (oDsMergedTable != null && oDsMergedTable.Tables.Count > 0 && oDsMergedTable.Tables[0].Rows.Count > 0)
                    {
                        // Replaced only when at least one listed field matched. Otherwise the grid
                        // keeps all its original rows.
                        oDsGridData = new DataSet();
                        oDsGridData = oDsMergedTable.Copy();
                    }
                        oDsGridData.Tables[0].AcceptChanges();


                        #region 1.2
                        DataTable dtDocCustomizeColumns = new DataTable();
                        // The RowFilter stays on Tables[1].DefaultView after this call. Other code
                        // that reads that default view will see only this view's rows.
                        oDsCustomizeColms.Tables[1].DefaultView.RowFilter = "VIEW_ID=" + iView_id.ToString() + " AND VIEW_TYPE=" + iViewType.ToString();
                        // ToTable makes a separate table holding both custom and non-custom rows
                        // for this view.
                        dtDocCustomizeColumns = oDsCustomizeColms.Tables[1].DefaultView.ToTable();
                        if ( dtDocCustomizeColumns != null && dtDocCustomizeColumns.Rows.Count > 0)
                        {
                            GetCustomizeCustomChars(ref oDsGridData, dtDocCustomizeColumns, ref sErr);
                                // Group letters are reassigned after the characteristic rows have
                                // been added, so any new groups get a letter too.
                                PropertiesShowBasedOnGroupCaption(ref oDsGridData, iViewID);
                        }
                        //REV 1.4 - Start -  Gettting Document Custom Field Values.
                        if (iView_id < 3 && iViewType < 2)
                        {
                                // Only for view ids below 3 with a view type below 2 are the
                                // document's custom values added as well. Rows whose FIELD_NAME is
                                // already present are skipped.
                                GetDefaultCustomizeCustomChars(ref oDsGridData, ref sErr);
                                // Running the lettering a second time does not double the
                                // prefixes, because names that already start with the right letter
                                // are skipped and other lettered names are relettered.
                                PropertiesShowBasedOnGroupCaption(ref oDsGridData, iViewID);                                
                        }
                        //REV 1.4 - End
                        #endregion 1.2
                }
               
                // Returned only if none of the steps above threw.
                iRet = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, "Document");
                }
                catch { }
                throw new ApplicationException(ex.Message);
            }
            return iRet;
        }

        /// <summary>
        /// Sets Document custom char columns values at runtime in a Grid
        /// </summary>
        /// <param name="oDsGridData"></param>
        /// <param name="sErr"></param>
        /// <returns> -1 for Failure and 1 for Success</returns>
        private int GetDefaultCustomizeCustomChars(ref DataSet oDsGridData, ref string sErr)
        {
            int iRet = -1;
            // The default group caption comes from MsgManager. It is replaced below when the grid
            // already contains custom-field rows.
            string sCustomPropGroup = WMsg.MsgManager.GetCaptions("M_547");
            int iCustomMaxGroup = 0;
            try
            {
                if (oDsGridData != null && oDsGridData.Tables.Count > 0)
                {
                    // Rows whose FIELD_NAME begins with CHAR_ are taken as existing custom-field
                    // rows. New rows join the group of the first one found.
                    DataRow[] drows = oDsGridData.Tables[0].Select("FIELD_NAME LIKE 'CHAR_%'");
                    if (drows.Length > 0)
                    {
                        sCustomPropGroup = drows[0]["GROUP_NAME"].ToString();
                        // For example, an existing CHAR_ row in group "C. Custom" with
                        // GROUP_SEQUENCE 3 makes every added row use that name and 3. A
                        // non-numeric value leaves 0, and 0 triggers the max-plus-one rule below.
                        int.TryParse(drows[0]["GROUP_SEQUENCE"].ToString(), out iCustomMaxGroup);
                    }

                    // Overwrites the oCM field with a fresh instance, as CustomizeBasicView does.
                    oCM = new CustomProperties.Custom(ref oTools);
                    //Create the custom object
                    oCM.OpenShowDialogue = false;
                    int iOrderID = 0;
                    try
                    {
                        // Same order-id lookup as in CustomizeBasicView. A missing row, an
                        // unparsable value or any exception leaves 0.
                        DataRow[] drowsordId = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                        if (drowsordId.Length > 0)
                        {
                            int.TryParse(drowsordId[0]["KEY_FIELD"].ToString(), out iOrderID);
                        }
                    }
                    catch
                    {
                    }
                    // The custom values are loaded into the oDsCustomChars field. sErr is passed
                    // by ref in the slot where CustomizeBasicView passes sDocGroup.
                    oCM.iOrderID = iOrderID;
                    //To Show CUstom Properties also
                    if (oCM.ShowCustomCharValues(iGenoKey, iDocID, 0, iDocRevNo, ref oDsCustomChars, 1, 1, false, ref sErr, false, false) == 1)
                    {
                        
                            if (oDsCustomChars != null && oDsCustomChars.Tables.Count > 0 && oDsCustomChars.Tables[0].Rows.Count > 0)
                            {
                                int iIndex = -1;
                                // An empty table makes MAX return DBNull, TryParse fails and sets
                                // 0, and numbering starts at 1.
                                int.TryParse(oDsGridData.Tables[0].Compute("MAX(SEQUENCE)", "").ToString(), out iIndex);
                                // A new group number is needed only when no usable CHAR_ group
                                // sequence was found, for example a maximum of 6 gives 7.
                                if (iCustomMaxGroup <= 0)
                                {
                                    int.TryParse(oDsGridData.Tables[0].Compute("MAX(GROUP_SEQUENCE)", "").ToString(), out iCustomMaxGroup);
                                    iCustomMaxGroup++;
                                }
                                for (int i = 0; i < oDsCustomChars.Tables[0].Rows.Count; i++)
                                {
                                    // Only characteristics whose FIELD_NAME is not yet in the grid
                                    // are added, so repeated calls do not duplicate rows.
                                    DataRow[] drow = oDsGridData.Tables[0].Select("FIELD_NAME='" + oDsCustomChars.Tables[0].Rows[i]["FIELD_NAME"].ToString() + "'");
                                    //Add the custom properties which are not added during basic view.
                                    if (drow.Length == 0)
                                    {
                                        DataRow oRow = oDsGridData.Tables[0].NewRow();
                                        oRow["FIELD_NAME"] = oDsCustomChars.Tables[0].Rows[i]["FIELD_NAME"];
                                        // Mandatory characteristics get "*" appended, and the same
                                        // CHAR_NAME text goes into every language column.
                                        if ((oDsCustomChars.Tables[0].Rows[i]["IS_MANDATORY"].ToString().Length > 0) && (oDsCustomChars.Tables[0].Rows[i]["IS_MANDATORY"].ToString() == "1"))
                                        {
                                            oRow["FIELD_DESC"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                            oRow["FIELD_DESC_ES"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                            oRow["FIELD_DESC_JA"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                            oRow["FIELD_DESC_RU"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                            oRow["FIELD_DESC_PT"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                            oRow["FIELD_DESC_DE"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                            oRow["FIELD_DESC_FR"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                            oRow["FIELD_DESC_HI"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                            oRow["FIELD_DESC_ZH_CN"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"].ToString() + "*";
                                            
                                        }
                                        else
                                        {
                                            oRow["FIELD_DESC"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                            oRow["FIELD_DESC_ES"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                            oRow["FIELD_DESC_JA"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                            oRow["FIELD_DESC_RU"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                            oRow["FIELD_DESC_PT"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                            oRow["FIELD_DESC_DE"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                            oRow["FIELD_DESC_FR"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                            oRow["FIELD_DESC_HI"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                            oRow["FIELD_DESC_ZH_CN"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_NAME"];
                                            
                                        }

                                        // IS_CUSTOM_PROPERTY is set to the integer 1 here, where
                                        // CustomizeBasicView assigns the string "1".
                                        oRow["IS_CUSTOM_PROPERTY"] = 1;
                                        oRow["CLASS_ID"] = oDsCustomChars.Tables[0].Rows[i]["CLASS_ID"];
                                        oRow["CHAR_ID"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_ID"];
                                        // Each language column gets the single caption chosen
                                        // above, either the existing CHAR_ row's GROUP_NAME or the
                                        // MsgManager caption.
                                        oRow["GROUP_NAME"] = sCustomPropGroup;
                                        oRow["GROUP_NAME_ES"] = sCustomPropGroup;
                                        oRow["GROUP_NAME_JA"] = sCustomPropGroup;
                                        oRow["GROUP_NAME_RU"] = sCustomPropGroup;
                                        oRow["GROUP_NAME_PT"] = sCustomPropGroup;
                                        oRow["GROUP_NAME_DE"] = sCustomPropGroup;
                                        oRow["GROUP_NAME_FR"] = sCustomPropGroup;
                                        oRow["GROUP_NAME_HI"] = sCustomPropGroup;
                                        oRow["GROUP_NAME_ZH_CN"] = sCustomPropGroup;

                                        oRow["DATA_TYPE"] = oDsCustomChars.Tables[0].Rows[i]["DATA_TYPE"];
                                        oRow["DATA_SIZE"] = oDsCustomChars.Tables[0].Rows[i]["FIELD_SIZE"];
                                        oRow["IS_LOV"] = oDsCustomChars.Tables[0].Rows[i]["LOV_TYPE"];
                                        oRow["IS_EDITABLE"] = oDsCustomChars.Tables[0].Rows[i]["DATA_TYPE"];
                                        oRow["IS_VISIBLE"] = "1";
                                        // SEQUENCE increases only for rows actually added, so
                                        // skipped duplicates leave no gaps.
                                        oRow["SEQUENCE"] = ++iIndex;
                                        oRow["IS_FOR_CORRESPONDENCE"] = "1";
                                        oRow["GROUP_SEQUENCE"] = iCustomMaxGroup;
                                        // A DATA_TYPE of 3 gets the same date parsing and local
                                        // formatting as in CustomizeBasicView. An empty value
                                        // leaves VALUE unset.
                                        if (oTools.ConvertToInt(oDsCustomChars.Tables[0].Rows[i]["DATA_TYPE"].ToString()) == 3)
                                        {
                                            if (oDsCustomChars.Tables[0].Rows[i]["CHAR_VALUE"] != DBNull.Value && oDsCustomChars.Tables[0].Rows[i]["CHAR_VALUE"].ToString().Length > 0)
                                            {
                                                DateTime dt = new DateTime();
                                                // If the text does not parse, dt stays
                                                // DateTime.MinValue, which is then formatted.
                                                DateTime.TryParse(oDsCustomChars.Tables[0].Rows[i]["CHAR_VALUE"].ToString(), out dt);
                                                oRow["VALUE"] = dt.ToString(oTools.sLocalDateTimeFormat);
                                            }
                                        }
                                        else
                                            oRow["VALUE"] = oDsCustomChars.Tables[0].Rows[i]["CHAR_VALUE"];
                                        oRow["KEY_FIELD"] = "1";
                                        oDsGridData.Tables[0].Rows.Add(oRow);
                                    }
                                }
                            }
                         
                    }
                }
              
                // Reached when the grid was null or had no tables, and when ShowCustomCharValues
                // did not return 1.
                iRet = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    // The log call is guarded so that the original exception is still rethrown.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, "Document");
                }
                catch { }
                throw new ApplicationException(ex.Message);
            }
            return iRet;
        }
        #endregion

		#region Show Properties Based On GroupCaption
        /// <summary>
        /// Prefixes each distinct group name with a letter in order of first appearance by
        /// SEQUENCE: A for the first group, B for the next, and so on. The same prefix goes onto
        /// each language column of the rows concerned. Errors are logged and not rethrown, so a
        /// failure leaves group names partly lettered. iSelectedView is not read.
        /// </summary>
        private void PropertiesShowBasedOnGroupCaption(ref DataSet oDsGridData, int iSelectedView)
        {
            DataTable dtGroups = null;
            DataRow[] drows = null;
            int iCnt = 0;
            string sAlphabet = string.Empty;
            string sSetValue = string.Empty;
            string sComStr = string.Empty;
            DataTable dt;
            try
            {
                // Sorting the default view by SEQUENCE makes ToTable below list the groups in
                // display order. The sort stays on the table's default view.
                oDsGridData.Tables[0].DefaultView.Sort = "SEQUENCE";
                if (oDsGridData != null && oDsGridData.Tables.Count > 0 && oDsGridData.Tables[0].Rows.Count > 0)
                {
                    dt = oDsGridData.Tables[0].DefaultView.ToTable();
                    dtGroups = new DataTable();
                    // ToTable with distinct=true keeps one row per GROUP_NAME, in the sorted
                    // order. The index in this list decides each group's letter.
                    dtGroups = oDsGridData.Tables[0].DefaultView.ToTable(true, new string[] { "GROUP_NAME" });
                }
                if (dtGroups != null && dtGroups.Rows.Count > 0)
                {

                    // Group names are read from the distinct snapshot, so renaming rows in the
                    // live table inside this loop does not change which groups are visited.
                    for (int iRow = 0; iRow < dtGroups.Rows.Count; iRow++)
                    {
                        iCnt++;
                        // iCnt starts at 1, so the first group gets "A". The letter is written
                        // into sAlphabet, and sErr is a form field used for the error text.
                        ConVertValuetoStrig(iCnt, ref sAlphabet, ref sErr);
                        //REV 1.1: proper filter
                        drows = oDsGridData.Tables[0].DefaultView.Table.Select("GROUP_NAME ='" + oTools.CompileSQL(dtGroups.Rows[iRow]["GROUP_NAME"].ToString()) + "' AND IS_VISIBLE=1");
                        // drows holds only the rows with IS_VISIBLE=1 for this group. Hidden rows
                        // keep their name with no letter.
                        for (int iDRow = 0; iDRow < drows.Length; iDRow++)
                        {
                            // Rows that already start with this letter and a dot are left as they
                            // are, which makes repeated calls harmless.
                            if (!(drows[iDRow]["GROUP_NAME"].ToString().StartsWith(sAlphabet + ".")))
                            {

                                // A dot at index 1 means the name already carries a single-letter
                                // prefix. That letter is swapped out rather than a second prefix
                                // being added.
                                if (drows[iDRow]["GROUP_NAME"].ToString().IndexOf('.') == 1)
                                {
                                    // Keeps everything after the dot. For example, "C. General"
                                    // gives " General", which becomes "A. General" with the new
                                    // letter "A".
                                    sComStr = drows[iDRow]["GROUP_NAME"].ToString().Substring(drows[iDRow]["GROUP_NAME"].ToString().IndexOf(".") + 1, drows[iDRow]["GROUP_NAME"].ToString().Length - 1 - drows[iDRow]["GROUP_NAME"].ToString().IndexOf("."));
                                    drows[iDRow]["GROUP_NAME"] = sAlphabet + "." + sComStr;
                                    // The language columns are relettered on their own contents
                                    // with the same rule, so each keeps its own translated text.
                                    drows[iDRow]["GROUP_NAME_ES"] = ReletterGroupName(drows[iDRow]["GROUP_NAME_ES"].ToString(), sAlphabet);
                                    drows[iDRow]["GROUP_NAME_JA"] = ReletterGroupName(drows[iDRow]["GROUP_NAME_JA"].ToString(), sAlphabet);
                                    drows[iDRow]["GROUP_NAME_RU"] = ReletterGroupName(drows[iDRow]["GROUP_NAME_RU"].ToString(), sAlphabet);
                                    drows[iDRow]["GROUP_NAME_PT"] = ReletterGroupName(drows[iDRow]["GROUP_NAME_PT"].ToString(), sAlphabet);
                                    drows[iDRow]["GROUP_NAME_DE"] = ReletterGroupName(drows[iDRow]["GROUP_NAME_DE"].ToString(), sAlphabet);
                                    drows[iDRow]["GROUP_NAME_FR"] = ReletterGroupName(drows[iDRow]["GROUP_NAME_FR"].ToString(), sAlphabet);
                                    drows[iDRow]["GROUP_NAME_HI"] = ReletterGroupName(drows[iDRow]["GROUP_NAME_HI"].ToString(), sAlphabet);
                                    drows[iDRow]["GROUP_NAME_ZH_CN"] = ReletterGroupName(drows[iDRow]["GROUP_NAME_ZH_CN"].ToString(), sAlphabet);
                                }
                                else
                                {
                                    // Names with no prefix get the letter, a dot and a space, for
                                    // example "General" becomes "A. General".
                                    drows[iDRow]["GROUP_NAME"] = sAlphabet + ". " + drows[iDRow]["GROUP_NAME"].ToString();
                                    drows[iDRow]["GROUP_NAME_ES"] = sAlphabet + ". " + drows[iDRow]["GROUP_NAME_ES"].ToString();
                                    drows[iDRow]["GROUP_NAME_JA"] = sAlphabet + ". " + drows[iDRow]["GROUP_NAME_JA"].ToString();
                                    drows[iDRow]["GROUP_NAME_RU"] = sAlphabet + ". " + drows[iDRow]["GROUP_NAME_RU"].ToString();
                                    drows[iDRow]["GROUP_NAME_PT"] = sAlphabet + ". " + drows[iDRow]["GROUP_NAME_PT"].ToString();
                                    drows[iDRow]["GROUP_NAME_DE"] = sAlphabet + ". " + drows[iDRow]["GROUP_NAME_DE"].ToString();
                                    drows[iDRow]["GROUP_NAME_FR"] = sAlphabet + ". " + drows[iDRow]["GROUP_NAME_FR"].ToString();
                                    drows[iDRow]["GROUP_NAME_HI"] = sAlphabet + ". " + drows[iDRow]["GROUP_NAME_HI"].ToString();
                                    drows[iDRow]["GROUP_NAME_ZH_CN"] = sAlphabet + ". " + drows[iDRow]["GROUP_NAME_ZH_CN"].ToString();                                    
                                }
                            }
                        }
                    }
                }
                #region REV 1.1 :Finally
            }
            catch (Exception ex)
            {
                try
                {
                    // Unlike the customisation methods, this one logs and carries on without
                    // rethrowing.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowBasedOnGroupCaption", Name, "Document");
                }
                catch { }
            }
            finally
            { 
                // Clears the local references once the relettering has finished or failed.
                dtGroups = null;
                drows = null;
                dt = null;
            }
                #endregion
		
        }

        /// <summary>
        /// Applies one group letter to a single caption. A name with a dot at index 1, such as "C.
        /// Notes", keeps everything from index 1 and becomes "A. Notes". Any other name, such as
        /// "Notes", becomes "A. Notes".
        /// </summary>
        private string ReletterGroupName(string sName, string sAlphabet)
        {
            if (sName.IndexOf('.') == 1)
                return sAlphabet + sName.Substring(1);
            return sAlphabet + ". " + sName;
        }

        /// <summary>
        /// Moves a single-letter prefix back by one letter, for example "C. Notes" becomes "B.
        /// Notes". sOutStr is left unchanged when there is no dot at index 1 or the first character
        /// is not above 'A'. Always returns 1.
        /// </summary>
        private int ReplaceWithPrevletter(string sInStr, ref string sOutStr)
        {
            if (sInStr.Contains(".") && sInStr.IndexOf('.') == 1)
            {
                // The first character's code is compared with 65, the code of 'A', so "A." names
                // are not shifted.
                int ivalue = sInStr[0];
                if (ivalue > 65)
                {
                    ivalue = ivalue - 1;
                    sOutStr = new string((char)ivalue, 1) + sInStr.Substring(1);
                }
            }
            return 1;
        }

        /// <summary>
        /// Turns a 1-based group count into a single letter through character codes. 1 gives 65
        /// ('A') and 2 gives 66 ('B'). A count of 27 gives code 91, the character after 'Z'.
        /// Returns 1, or -1 after logging if an exception occurs.
        /// </summary>
        private int ConVertValuetoStrig(int iCount, ref string sValue, ref string rsErr)
        {
            int iValue = 0;

            try
            {
                // Both branches produce the same code for a count of 1, since 1 + 64 is also 65.
                if (iCount == 1)
                    iValue = 65;
                else
                    iValue = iCount + 64;

                // Writes the one-character string into sValue through the ref parameter.
                sValue = new string((char)iValue, 1);
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ConVertValuetoStrig", Name, "Document");
                }
                catch { }
                // On failure sValue keeps its previous value, so the caller reuses the last letter
                // it had.
                return -1;
            }
            finally
            {
            }
        }

        #endregion Show Properties Based On GroupCaption
    }
}
