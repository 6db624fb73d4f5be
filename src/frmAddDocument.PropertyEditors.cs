/*
 * Keeps the property grid's DEFAULT_VALUE column in step with the definition of the property being
 * edited, which is named by sPropertyFieldName. CustomPropertyColumnCreation reads that property's
 * row from oDsCustom, loads any list of values, and attaches a combo, numeric, text or date editor
 * with limits taken from its size fields. SaveComboValue runs after a value is picked: it looks
 * the display text up in a reference table and writes the matching internal code into
 * DEFAULT_VALUE_INTERNAL, and for some revision rows also into DEFAULT_VALUE_INTERNAL_ID. Both
 * methods log exceptions through oTools.ErrorLog and do not rethrow.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Shared;
using Utilities;
using FileManager;
using DevExpress;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Mask;
using System.Data.OleDb;
using Workflow;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.LookAndFeel;
using Nucleus_GateWay;
using DevExpress.XtraTreeList;
using DevExpress.XtraTab;
using Drawing = System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace Document
{
    public partial class frmAddDocument : Form
    {
        #region private_methods

        /// <summary>
        /// Turns the display text in the focused row's DEFAULT_VALUE into an internal code and
        /// stores it in DEFAULT_VALUE_INTERNAL. The lookup table depends on sPropertyFieldName, and
        /// only four field names are handled. bCalledFromValueChange only matters for
        /// AGEING_DAYS_PRIORITY, where it also triggers SetDateForCorrespondance.
        /// </summary>
        private void SaveComboValue(bool bCalledFromValueChange)
        {
            DataTable dtSelected = new DataTable();
            DataRow[] sfilter = null;
            try
            {
                // PostEditor commits the value still held by the in-place editor into the data
                // row, so the snapshot taken below reads the value just picked rather than the
                // previous one.
                grdviewDoc.PostEditor();
                grdviewDoc.RefreshData();
                oDsDOCpropCommon.AcceptChanges();
                // Copies the focused view's schema, clears it, and imports only the focused row,
                // which leaves a one-row snapshot whose DEFAULT_VALUE drives every branch below.
                dtSelected = ((DataView)grdDocProperties.FocusedView.DataSource).ToTable();
                dtSelected.Rows.Clear();
                dtSelected.ImportRow((grdDocProperties.FocusedView as ColumnView).GetDataRow((grdDocProperties.FocusedView as ColumnView).FocusedRowHandle));
                if (dtSelected == null)
                    return;

                if (dtSelected.Rows.Count > 0)
                {
                    // An empty DEFAULT_VALUE in any branch leaves the internal columns unchanged.
                    if (sPropertyFieldName == "INT_REV_NO")
                    {
                        if (dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Length > 0)
                        {
                            if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                            {
                                // Single quotes are doubled so a value such as O'B stays a valid
                                // DataTable filter literal. When several rows match, only the
                                // first one is used.
                                sfilter = oDsDocRevSeries.Tables[0].Select("EXTERNAL_REV_NO ='" + dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Replace("'", "''") + "'");
                                if (sfilter != null && sfilter.Length != 0)
                                {
                                    // Unlike the other branches, this one does not touch the
                                    // selected grid rows. It updates the INT_REV_NO row in
                                    // oDsDOCpropCommon that matches the current view id and view
                                    // type.
                                    DataRow[] sTagpropfilter = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='INT_REV_NO'" + "AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                    if (sTagpropfilter != null && sTagpropfilter.Length != 0)
                                    {
                                        // An empty INTERNAL_REV_NO leaves the old internal value.
                                        // Text that is not an integer makes Convert.ToInt32 throw,
                                        // and the catch below logs it.
                                        if (sfilter[0]["INTERNAL_REV_NO"].ToString().Length > 0)
                                            sTagpropfilter[0]["DEFAULT_VALUE_INTERNAL"] = Convert.ToInt32(sfilter[0]["INTERNAL_REV_NO"].ToString());
                                    }
                                }
                                // Commits the edit so the row is not left marked as modified.
                                oDsDOCpropCommon.AcceptChanges();
                            }
                        }
                    }
                    else if (sPropertyFieldName == "REV_NO_VALUE")
                    {
                        if (dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Length > 0)
                        {
                            // oDsUserRevMapping takes priority over oDsDocRevSeries. The series
                            // table is only consulted when the mapping table is null or empty. If
                            // the mapping table has rows but none match, nothing is written.
                            if (oDsUserRevMapping != null && oDsUserRevMapping.Tables.Count > 0 && oDsUserRevMapping.Tables[0].Rows.Count > 0)
                            {
                                sfilter = oDsUserRevMapping.Tables[0].Select("EXTERNAL_REV_NO ='" + dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Replace("'", "''") + "'");
                                if (sfilter != null && sfilter.Length != 0)
                                {
                                    // Every selected grid row receives the same internal number,
                                    // so a multi-row selection is updated in one pass.
                                    foreach (int r in grdviewDoc.GetSelectedRows())
                                    {
                                        DataRow drProps = grdviewDoc.GetDataRow(r);
                                        if (drProps != null && sfilter[0]["INTERNAL_REV_NO"].ToString().Length > 0)
                                            drProps["DEFAULT_VALUE_INTERNAL"] = Convert.ToInt32(sfilter[0]["INTERNAL_REV_NO"].ToString());
                                    }
                                }
                            }
                            else if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                            {
                                sfilter = oDsDocRevSeries.Tables[0].Select("EXTERNAL_REV_NO ='" + dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Replace("'", "''") + "'");
                                if (sfilter != null && sfilter.Length != 0)
                                {
                                    foreach (int r in grdviewDoc.GetSelectedRows())
                                    {
                                        DataRow drProps = grdviewDoc.GetDataRow(r);
                                        if (drProps != null && sfilter[0]["INTERNAL_REV_NO"].ToString().Length > 0)
                                            drProps["DEFAULT_VALUE_INTERNAL"] = Convert.ToInt32(sfilter[0]["INTERNAL_REV_NO"].ToString());

                                        // Takes the series id from REV_SERIES_ID when that column
                                        // exists and only otherwise from REVISION_SERIES_ID. For
                                        // example, a match with REV_SERIES_ID 4 stores 4 in
                                        // DEFAULT_VALUE_INTERNAL_ID.
                                        if (sfilter[0].Table.Columns.Contains("REV_SERIES_ID"))
                                        {
                                            if (drProps != null && sfilter[0]["REV_SERIES_ID"].ToString().Length > 0)
                                                drProps["DEFAULT_VALUE_INTERNAL_ID"] = Convert.ToInt32(sfilter[0]["REV_SERIES_ID"].ToString());
                                        }
                                        else if (sfilter[0].Table.Columns.Contains("REVISION_SERIES_ID"))
                                        {
                                            if (drProps != null && sfilter[0]["REVISION_SERIES_ID"].ToString().Length > 0)
                                                drProps["DEFAULT_VALUE_INTERNAL_ID"] = Convert.ToInt32(sfilter[0]["REVISION_SERIES_ID"].ToString());
                                        }
                                    }
                                }
                            }
                            
                        }
                    }
                    else if (sPropertyFieldName == "SHEET_SIZE")
                    {
                        if (dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Length > 0)
                        {
                            if (oDsStartupData != null && oDsStartupData.Tables.Count > 0 && oDsStartupData.Tables[0].Rows.Count > 0)
                            {
                                // Sheet sizes are matched by their description (SHT_DESC), and the
                                // numeric SHT_SIZE of the first match becomes the internal value.
                                sfilter = oDsStartupData.Tables[0].Select("SHT_DESC ='" + dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Replace("'", "''") + "'");
                                if (sfilter != null && sfilter.Length != 0)
                                {
                                    foreach (int r in grdviewDoc.GetSelectedRows())
                                    {
                                        DataRow drProps = grdviewDoc.GetDataRow(r);
                                        if (drProps != null && sfilter[0]["SHT_SIZE"].ToString().Length > 0)
                                            drProps["DEFAULT_VALUE_INTERNAL"] = Convert.ToInt32(sfilter[0]["SHT_SIZE"].ToString());
                                    }
                                }
                            }

                        }
                    }
                    else if (sPropertyFieldName == "AGEING_DAYS_PRIORITY")
                    {
                        if (dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Length > 0)
                        {
                            // The codes are fixed: ERegistration 1, EInitiated 2, EWorkedUpon 3,
                            // ENone 0.
                            DataRow drProps = null;
                            foreach (int r in grdviewDoc.GetSelectedRows())
                            {
                                drProps = grdviewDoc.GetDataRow(r);
                                if (drProps != null)
                                {
                                    // Compares against the enum member names with an exact,
                                    // case-sensitive Equals. Text that matches no name leaves
                                    // DEFAULT_VALUE_INTERNAL as it was.
                                    if (dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Equals(Enumerators.eAgeingDaysPriority.ERegistration.ToString()))
                                        drProps["DEFAULT_VALUE_INTERNAL"] = 1;
                                    else if (dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Equals(Enumerators.eAgeingDaysPriority.EInitiated.ToString()))
                                        drProps["DEFAULT_VALUE_INTERNAL"] = 2;
                                    else if (dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Equals(Enumerators.eAgeingDaysPriority.EWorkedUpon.ToString()))
                                        drProps["DEFAULT_VALUE_INTERNAL"] = 3;
                                    else if (dtSelected.Rows[0]["DEFAULT_VALUE"].ToString().Equals(Enumerators.eAgeingDaysPriority.ENone.ToString()))
                                        drProps["DEFAULT_VALUE_INTERNAL"] = 0;

                                    // This sits inside the loop, so SetDateForCorrespondance runs
                                    // once for each non-null selected row.
                                    if (bCalledFromValueChange)
                                        SetDateForCorrespondance();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // If ErrorLog itself fails, that failure is swallowed. Rows updated before the
                // exception keep their new values.
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "SaveComboValue", this.Name, "Document");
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
        /// Chooses and configures the editor for the DEFAULT_VALUE column of the focused property,
        /// based on its row in oDsCustom. It first fills the oDsWrenchLOVLoad cache for every
        /// LOV_TYPE 2 property. It then picks a combo for LOV_TYPE 1 or 2, or an editor by
        /// DATA_TYPE otherwise. Editing is allowed only when CAN_ADD is 1 and IS_OBSOLETE is not 1.
        /// The repository items are shared fields, so each call overwrites the settings left by the
        /// previous property.
        /// </summary>
        private void CustomPropertyColumnCreation()
        {
            int iCanAdd = 0;
            int iCanView = 0;
            int iIsObsolete = 0;
            DataRow[] dr = null;
            int iDataType = -1;   
            int iFieldSize = -1;
            int iDecimalSize = -1;
            int iClassID = -1;
            int iCharID = -1;
            string sApplyTo = string.Empty;
            CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
            DataSet dsLOV = new DataSet();
            string sFilter = string.Empty;
            try
            {
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    DataRow[] drr = null;
                    int iChaID = -1;
                    int iCLaID = -1;

                    //LOV Creation phase
                    drr = oDsCustom.Tables[0].Select("LOV_TYPE = 2");
                    // Loads lists for all LOV_TYPE 2 properties, not just the focused one, into
                    // oDsWrenchLOVLoad, where each list is a table named by its field name.
                    if (drr != null && drr.Length != 0)
                    {
                        for (int ir = 0; ir < drr.Length; ir++)
                        {
                            // dsLOV is renewed on each pass. For a field already cached it stays
                            // empty and nothing is added, which avoids the DuplicateNameException
                            // that DataSet.Tables.Add throws for a repeated table name.
                            dsLOV = new DataSet();
                            // int.TryParse sets the out value to 0 when parsing fails, so an empty
                            // CLASS_ID or CHAR_ID becomes 0, not -1.
                            int.TryParse(drr[ir]["CLASS_ID"].ToString(), out iCLaID);
                            int.TryParse(drr[ir]["CHAR_ID"].ToString(), out iChaID);
                            sFilter = drr[ir]["FIELD_NAME"].ToString();

                            if (!oDsWrenchLOVLoad.Tables.Contains(sFilter))
                            {
                                oCustom.LoadWrenchLov(iCLaID, iChaID, ref dsLOV, ref sApplyTo);
                            }

                            if (dsLOV != null && dsLOV.Tables.Count > 0 && dsLOV.Tables[0].Rows.Count > 0)
                            {
                                // Renaming before the copy gives the cached table the field name
                                // that the Contains check above looks for.
                                dsLOV.Tables[0].TableName = sFilter;
                                DataTable dt = new DataTable();
                                dt = dsLOV.Tables[0].Copy();
                                oDsWrenchLOVLoad.Tables.Add(dt);
                                oDsWrenchLOVLoad.AcceptChanges();
                            }
                        }
                    }
                }

                rpiComboAuto.DropDownItemHeight = 0;
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    // Looks up the focused property's definition. When there is no match, or
                    // LOV_TYPE is empty, the column keeps whatever editor it had before.
                    dr = oDsCustom.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sPropertyFieldName) + "'");
                    if (dr != null && dr.Length != 0)
                    {
                        // iCanAdd and iIsObsolete decide AllowEdit in every branch below. A
                        // missing or non-numeric flag parses to 0, which makes the column
                        // read-only.
                        int.TryParse(dr[0]["CAN_ADD"].ToString(), out iCanAdd);
                        int.TryParse(dr[0]["CAN_VIEW"].ToString(), out iCanView);
                        int.TryParse(dr[0]["IS_OBSOLETE"].ToString(), out iIsObsolete);
                        if (dr[0]["LOV_TYPE"].ToString().Length > 0)
                        {
                            // An LOV_TYPE that is not an integer makes Convert.ToInt32 throw, and
                            // the catch below logs it.
                            if (Convert.ToInt32(dr[0]["LOV_TYPE"].ToString()) == 1)
                            {
                                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                                {
                                    dr = oDsCustom.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sPropertyFieldName) + "'");
                                    if (dr != null && dr.Length != 0)
                                    {
                                        int.TryParse(dr[0]["CLASS_ID"].ToString(), out iClassID);
                                        int.TryParse(dr[0]["CHAR_ID"].ToString(), out iCharID);
                                    }
                                }

                                // LOV_TYPE 1 loads its list through LoadLov and shows it in
                                // rpiComboAuto.
                                LoadLov(iClassID, iCharID, false, ref sApplyTo);
                                // Hides the second button of rpiButton and makes rpiButton
                                // read-only while a list editor is in use.
                                rpiButton.Buttons[1].Visible = false;
                                rpiButton.ReadOnly = true;
                                // AllowEdit is first forced off and then set from the CAN_ADD and
                                // IS_OBSOLETE flags once the combo is attached.
                                grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = false;
                                grdviewDoc.Columns["DEFAULT_VALUE"].ColumnEdit = rpiComboAuto;
                                if (iCanAdd == 1 && iIsObsolete != 1)
                                    grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                                else
                                    grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = false;
                            }
                            else if (Convert.ToInt32(dr[0]["LOV_TYPE"].ToString()) == 2)
                            {
                                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                                {
                                    dr = oDsCustom.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sPropertyFieldName) + "'");
                                    if (dr != null && dr.Length != 0)
                                    {
                                        int.TryParse(dr[0]["CLASS_ID"].ToString(), out iClassID);
                                        int.TryParse(dr[0]["CHAR_ID"].ToString(), out iCharID);
                                    }
                                }
                                // LOV_TYPE 2 loads through LoadWrenchLov with the field name and
                                // shows the list in rpiComboWrench.
                                LoadWrenchLov(sPropertyFieldName, iClassID, iCharID, false, ref sApplyTo);
                                rpiButton.Buttons[1].Visible = false;
                                rpiButton.ReadOnly = true;
                                grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = false;
                                grdviewDoc.Columns["DEFAULT_VALUE"].ColumnEdit = rpiComboWrench;
                                if (iCanAdd == 1 && iIsObsolete != 1)
                                    grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                                else
                                    grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = false;
                            }
                            else
                            {
                                // Any other LOV_TYPE picks the editor by DATA_TYPE: 0 integer, 1
                                // text, 2 decimal, 3 date. An empty FIELD_SIZE or DECIMAL_SIZE
                                // keeps -1.
                                if (dr[0]["DATA_TYPE"].ToString().Length > 0)
                                {
                                    int.TryParse(dr[0]["DATA_TYPE"].ToString(), out iDataType);
                                    if (dr[0]["FIELD_SIZE"].ToString().Length > 0)
                                    {
                                        int.TryParse(dr[0]["FIELD_SIZE"].ToString(), out iFieldSize);
                                    }
                                    if (dr[0]["DECIMAL_SIZE"].ToString().Length > 0)
                                    {
                                        int.TryParse(dr[0]["DECIMAL_SIZE"].ToString(), out iDecimalSize);
                                    }

                                    if (iDataType == 0)//int
                                    {
                                        // The upper limit allows FIELD_SIZE digits, while the
                                        // lower limit allows one digit fewer. For example,
                                        // FIELD_SIZE 5 gives MaxValue 99999 and MinValue -9999.
                                        rpiNumeric.MaxValue = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iFieldSize)) - 1);
                                        rpiNumeric.MinValue = Decimal.Zero - Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iFieldSize - 1)) - 1);
                                        // Only a DECIMAL_SIZE of exactly 0 turns off float values,
                                        // so an empty DECIMAL_SIZE (-1) still allows them.
                                        if (iDecimalSize == 0)
                                            rpiNumeric.IsFloatValue = false;
                                        else
                                            rpiNumeric.IsFloatValue = true;
                                        rpiNumeric.Mask.EditMask = "";

                                        string sEdit = string.Empty;

                                        if (iFieldSize > 0)
                                        {
                                            // Builds a display mask of FIELD_SIZE - DECIMAL_SIZE -
                                            // 1 '#' characters followed by '0'. For example, size
                                            // 5 with 0 decimals gives "####0". A FIELD_SIZE of 0
                                            // or less keeps the empty mask.
                                            for (int i = 0; i < iFieldSize - iDecimalSize - 1; i++)
                                            {
                                                sEdit += "#";
                                            }
                                            sEdit += "0";
                                        }

                                        if (sEdit.Length > 0)
                                        {
                                            rpiNumeric.Mask.EditMask = sEdit;
                                        }

                                        grdviewDoc.Columns["DEFAULT_VALUE"].ColumnEdit = rpiNumeric;
                                        if (iCanAdd == 1 && iIsObsolete != 1)
                                            grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                                        else
                                            grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = false;

                                    }
                                    else if (iDataType == 1)//char
                                    {
                                        // The text editor's length limit is FIELD_SIZE, or -1 when
                                        // that column is empty.
                                        rpiText.MaxLength = iFieldSize;
                                        grdviewDoc.Columns["DEFAULT_VALUE"].ColumnEdit = rpiText;
                                        if (iCanAdd == 1 && iIsObsolete != 1)
                                            grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                                        else
                                            grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = false;
                                    }
                                    else if (iDataType == 2)//real
                                    {
                                        // These limits are temporary and are replaced at the end
                                        // of the branch by the value parsed from sMaskEdit.
                                        rpiNumeric.MaxValue = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iFieldSize)) - 1);
                                        rpiNumeric.MinValue = Decimal.Zero - Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iFieldSize - 1)) - 1);
                                        // For this type, float entry depends on FIELD_SIZE rather
                                        // than DECIMAL_SIZE.
                                        if (iFieldSize == 0)
                                            rpiNumeric.IsFloatValue = false;
                                        else
                                            rpiNumeric.IsFloatValue = true;
                                        rpiNumeric.Mask.MaskType = MaskType.Numeric;
                                        string sEdit = string.Empty;
                                        string sMaskEdit = string.Empty;

                                        if (iFieldSize > 0)
                                        {
                                            // FIELD_SIZE counts all digits, including decimals.
                                            // For example, size 6 with 2 decimals leaves 4 integer
                                            // places: sEdit "###0" and sMaskEdit "9999". After the
                                            // fraction part is added below, these become "###0.##"
                                            // and "9999.99".
                                            for (int i = 0; i < iFieldSize - iDecimalSize; i++)
                                            {
                                                if (i != iFieldSize - iDecimalSize - 1)
                                                    sEdit += "#";
                                                sMaskEdit += "9";
                                            }
                                            sEdit += "0";
                                        }
                                        if (iDecimalSize > 0)
                                        {
                                            sEdit += ".";
                                            sMaskEdit += ".";
                                            for (int i = 0; i < iDecimalSize; i++)
                                            {
                                                sEdit += "#";
                                                sMaskEdit += "9";
                                            }
                                        }
                                        rpiNumeric.Mask.EditMask = sEdit;
                                        // The all-nines string parses with the invariant culture
                                        // so '.' is always the decimal point. In the example, the
                                        // range becomes -9999.99 to 9999.99. When sMaskEdit is
                                        // empty, the parse throws, and the catch below logs it
                                        // before the column editor is assigned.
                                        rpiNumeric.MaxValue = Convert.ToDecimal(sMaskEdit, System.Globalization.CultureInfo.InvariantCulture);
                                        rpiNumeric.MinValue = Decimal.Zero - Convert.ToDecimal(sMaskEdit, System.Globalization.CultureInfo.InvariantCulture);
                                        grdviewDoc.Columns["DEFAULT_VALUE"].ColumnEdit = rpiNumeric;
                                        if (iCanAdd == 1 && iIsObsolete != 1)
                                            grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                                        else
                                            grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = false;
                                    }
                                    else if (iDataType == 3)//date
                                    {
                                        // Dates get rpiDate with no size limits. Only the
                                        // editability flags apply.
                                        grdviewDoc.Columns["DEFAULT_VALUE"].ColumnEdit = rpiDate;
                                        if (iCanAdd == 1 && iIsObsolete != 1)
                                            grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                                        else
                                            grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // If ErrorLog itself fails, that failure is swallowed. Settings applied before the
                // exception stay in place.
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "CustomPropertyColumnCreation", this.Name, "Document");
                }
                catch
                {

                }
            }
            finally
            {

            }
        }
        #endregion
    }
}
