/*
 * Writes property values edited in the document-properties grid into the KEY_FIELD column, and
 * sometimes the VALUE column, of property rows, and runs the OK-button save. Each saver posts the
 * active editor and commits oDsProperties. It then copies the focused row of grdDocProperties'
 * focused view into a one-row scratch table and reads fields such as IS_LOV, DATA_TYPE and VALUE
 * from that copy. The key it derives goes into every row selected in grdviewDoc or into named rows
 * of oDsProperties, after which the saver normally commits again and refreshes grdviewDoc. The
 * combo saver sets and reads form flags across its two revision-number branches, so the order in
 * which REV_NO_VALUE and USER_REV_NO_VALUE are edited changes the outcome. btnOk_Click runs the
 * security and approval steps only while their flags are false, then acts on the code returned by
 * UpdateDocumentProperties.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;

using Shared;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;

using WMsg;

#region USING APIs

using GridCtrl = DevExpress.XtraGrid.GridControl;
using columView = DevExpress.XtraGrid.Views.Base;


using System.Data.SqlClient;

#endregion

namespace Document
{
    /// <summary>
    /// Summary description for frmDocDetails.
    /// </summary>
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        #region Save Date value
        /// <summary>
        /// Handles two date cases. When the focused property's FIELD_NAME starts with CHAR_, it
        /// reformats every custom date property in oDsProperties in place. Otherwise, for a
        /// non-list property (IS_LOV 0) with DATA_TYPE 2, it copies the focused date into KEY_FIELD
        /// of every row selected in grdviewDoc. Any exception, including a FormatException from a
        /// non-numeric IS_LOV or DATA_TYPE, is shown in a warning box.
        /// </summary>
        private void SaveDateValue()
        {
            DataTable dt = new DataTable();
            try
            {
                // Posting the editor first moves the text still being typed into the bound row;
                // without it the copy taken below would hold the previous value.
                grdDocProperties.MainView.PostEditor();
                // AcceptChanges marks every row of oDsProperties as Unchanged, so the posted edit
                // counts as committed rather than pending.
                oDsProperties.AcceptChanges();

                DataRow[] arrDate;
                // ToTable copies the focused view's schema and rows into a new table. Clearing it
                // and importing only the focused row leaves dt as a detached one-row copy of the
                // property being edited, so reading dt never touches the grid's data.
                dt = ((DataView)((GridCtrl)grdDocProperties).FocusedView.DataSource).ToTable();
                dt.AcceptChanges();
                dt.Rows.Clear();
                DateTime dateValue = new DateTime();
                dt.ImportRow(((columView.ColumnView)((GridCtrl)grdDocProperties).FocusedView).GetDataRow(((columView.ColumnView)((GridCtrl)grdDocProperties).FocusedView).FocusedRowHandle));
                if (dt == null)
                    return;
                // When no row was imported the count is 0 and nothing is written; the method goes
                // straight to the final commit and refresh.
                if (dt.Rows.Count > 0)
                {
                    // An empty IS_LOV, which includes DBNull because its ToString is empty, leaves
                    // every row untouched.
                    if (dt.Rows[0]["IS_LOV"].ToString() != string.Empty)
                    {
                        // This branch never reads the focused row's value. Whatever CHAR_ property
                        // is focused, it normalises all custom date properties at once.
                        if (dt.Rows[0]["FIELD_NAME"].ToString().StartsWith("CHAR_"))
                        {
                            // Only rows with IS_CUSTOM_PROPERTY = 1 and DATA_TYPE = 3 are
                            // reformatted; other rows keep their text as typed.
                            arrDate = this.oDsProperties.Tables[0].Select("IS_CUSTOM_PROPERTY = 1 and DATA_TYPE = 3");
                            if (arrDate != null && arrDate.Length != 0)
                            {
                                for (int j = 0; j < arrDate.Length; j++)
                                {
                                    dateValue = new DateTime();
                                    if (arrDate[j]["VALUE"].ToString() != string.Empty)
                                    {
                                        // TryParse uses the current culture, so the same text can
                                        // parse differently on machines with other regional
                                        // settings. Text that does not parse is left exactly as it
                                        // was.
                                        if (DateTime.TryParse(arrDate[j]["VALUE"].ToString(), out dateValue))
                                        {
                                            // VALUE gets the display form from
                                            // oTools.sLocalDateTimeFormat, while KEY_FIELD gets a
                                            // culture-fixed sortable form. For 5 March 2024 at
                                            // 14:07, KEY_FIELD becomes 2024/03/05 14:07 whatever
                                            // the local format is.
                                            arrDate[j]["VALUE"] = dateValue.ToString(oTools.sLocalDateTimeFormat);
                                            arrDate[j]["KEY_FIELD"] = dateValue.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                        }
                                    }
                                }
                            }
                        }
                        else if (Convert.ToInt32(dt.Rows[0]["IS_LOV"].ToString()) == 0)
                        {
                            // This branch is reached only for IS_LOV 0. Here only DATA_TYPE 2 is
                            // handled as a date, whereas the CHAR_ branch above selects custom
                            // dates by DATA_TYPE 3.
                            if (Convert.ToInt32(dt.Rows[0]["DATA_TYPE"].ToString()) == 2)
                            {
                                // The focused value goes to every row selected in grdviewDoc, so a
                                // multi-row selection receives the same date.
                                foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                {
                                    DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                    // A non-empty focused value sets only KEY_FIELD on the
                                    // selected rows; their VALUE column is not changed in this
                                    // branch.
                                    if (dt.Rows[0]["VALUE"].ToString() != string.Empty)
                                    {
                                        try
                                        {
                                            string DateToCheck = string.Empty;
                                            DateToCheck = dt.Rows[0]["VALUE"].ToString();
                                            // Text that does not parse leaves KEY_FIELD as it was.
                                            // Any exception raised while formatting is ignored,
                                            // and the loop moves on to the next selected row.
                                            if (DateTime.TryParse(DateToCheck, out dateValue))
                                            {
                                                dr["KEY_FIELD"] = dateValue.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    else
                                    {
                                        // An empty focused value sets both VALUE and KEY_FIELD of
                                        // each selected row to an empty string, so clearing a date
                                        // also clears its key.
                                        dr["VALUE"] = dt.Rows[0]["VALUE"].ToString();
                                        dr["KEY_FIELD"] = dt.Rows[0]["VALUE"].ToString();
                                    }
                                }
                            }
                        }
                    }
                }
                // Commits the rows changed above so they read as Unchanged, then posts and
                // refreshes grdviewDoc so the grid shows the new keys.
                oDsProperties.AcceptChanges();
                grdviewDoc.PostEditor();
                grdviewDoc.RefreshData();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {

            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Saves a plain-text property whenever the text editor loses focus.
        /// </summary>
        private void rpiText_Leave(object sender, EventArgs e)
        {
            SaveTextValueChange();
        }

        /// <summary>
        /// Copies the focused text into KEY_FIELD of every selected row, but only for properties
        /// with IS_LOV 0 and DATA_TYPE 0. VALUE on those rows is not set here, and empty text
        /// writes an empty KEY_FIELD.
        /// </summary>
        private void SaveTextValueChange()
        {
            DataTable dt = new DataTable();
            try
            {
                grdDocProperties.MainView.PostEditor();
                oDsProperties.AcceptChanges();

                dt = ((DataView)((GridCtrl)grdDocProperties).FocusedView.DataSource).ToTable();
                dt.AcceptChanges();
                dt.Rows.Clear();
                dt.ImportRow(((columView.ColumnView)((GridCtrl)grdDocProperties).FocusedView).GetDataRow(((columView.ColumnView)((GridCtrl)grdDocProperties).FocusedView).FocusedRowHandle));
                if (dt == null)
                    return;
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["IS_LOV"].ToString() != string.Empty)
                    {
                        // Convert.ToInt32 throws for non-numeric IS_LOV or DATA_TYPE text; the
                        // catch below shows that as a warning and nothing is written.
                        if (Convert.ToInt32(dt.Rows[0]["IS_LOV"].ToString()) == 0)
                        {
                            int IDataType = 0;
                            IDataType = Convert.ToInt32(dt.Rows[0]["DATA_TYPE"].ToString());
                            if (IDataType == 0)
                            {
                                foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                {
                                    DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                    // Rows whose FIELD_NAME is DOC_ORIGIN_TYPE are skipped, so a
                                    // text edit never overwrites the key that SaveComboValue
                                    // stores for the origin type.
                                    if (dr["FIELD_NAME"].ToString().Equals("DOC_ORIGIN_TYPE"))
                                    {
                                        continue;
                                    }
                                    // The value is stored as its string form, and DBNull becomes
                                    // an empty string.
                                    dr["KEY_FIELD"] = dt.Rows[0]["VALUE"].ToString();
                                }
                            }
                        }
                    }
                }
                oDsProperties.AcceptChanges();
                grdviewDoc.PostEditor();
                grdviewDoc.RefreshData();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
            }
        }

        /// <summary>
        /// This handler does nothing. Numeric keys are written by rpiNumeric_Leave or
        /// SaveNumericValue instead.
        /// </summary>
        private void rpiNumeric_EditValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Follows the same flow as SaveTextValueChange but for IS_LOV 0 with DATA_TYPE 1. It
        /// copies the value into KEY_FIELD as text, with no numeric parsing and no DOC_ORIGIN_TYPE
        /// exclusion.
        /// </summary>
        private void SaveNumericValue()
        {
            DataTable dt = new DataTable();
            try
            {
                grdDocProperties.MainView.PostEditor();
                oDsProperties.AcceptChanges();

                dt = ((DataView)((GridCtrl)grdDocProperties).FocusedView.DataSource).ToTable();
                dt.AcceptChanges();
                dt.Rows.Clear();
                dt.ImportRow(((columView.ColumnView)((GridCtrl)grdDocProperties).FocusedView).GetDataRow(((columView.ColumnView)((GridCtrl)grdDocProperties).FocusedView).FocusedRowHandle));
                if (dt == null)
                    return;
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["IS_LOV"].ToString() != string.Empty)
                    {
                        if (Convert.ToInt32(dt.Rows[0]["IS_LOV"].ToString()) == 0)
                        {
                            int IDataType = 0;
                            IDataType = Convert.ToInt32(dt.Rows[0]["DATA_TYPE"].ToString());
                            if (IDataType == 1)
                            {
                                foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                {
                                    DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                    dr["KEY_FIELD"] = dt.Rows[0]["VALUE"].ToString();
                                }
                            }
                        }
                    }
                }
                oDsProperties.AcceptChanges();
                grdviewDoc.PostEditor();
                grdviewDoc.RefreshData();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Runs the list-based saver each time the combo's selected value changes.
        /// </summary>
        private void rpiCombo_SelectedValueChanged(object sender, EventArgs e)
        {
            SaveComboValue();
        }

        /// <summary>
        /// Resolves the text chosen in a list editor into its key. IS_LOV 2 looks the text up in a
        /// revision series, the sheet sizes or a fixed AutoCAD space list. IS_LOV 4 maps
        /// MAIL_DIRECTION, and IS_LOV 1 maps DOC_ORIGIN_TYPE through the origin master. It branches
        /// on the form field sPropertyFieldName rather than on the copied row's FIELD_NAME, so that
        /// field must already name the property being edited.
        /// </summary>
        private void SaveComboValue()
        {
            DataTable dt = new DataTable();
            DataRow[] DefaultLOVS = null;
            try
            {
                grdDocProperties.MainView.PostEditor();
                oDsProperties.AcceptChanges();

                dt = ((DataView)((GridCtrl)grdDocProperties).FocusedView.DataSource).ToTable();
                dt.Rows.Clear();
                dt.ImportRow(((columView.ColumnView)((GridCtrl)grdDocProperties).FocusedView).GetDataRow(((columView.ColumnView)((GridCtrl)grdDocProperties).FocusedView).FocusedRowHandle));
                if (dt == null)
                    return;
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["IS_LOV"].ToString() != string.Empty)
                    {
                        if (Convert.ToInt32(dt.Rows[0]["IS_LOV"].ToString()) == 2)//For dropdown
                        {
                            // Choosing a revision number sets KEY_FIELD of the selected rows to
                            // the matching INTERNAL_REV_NO. Where allowed, it also keeps the
                            // USER_REV_NO_VALUE property row in step with it.
                            if (sPropertyFieldName == "REV_NO_VALUE")
                            {
                                if (dt.Rows[0]["VALUE"].ToString() != string.Empty)
                                {
                                    if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                    {
                                        // Only the first matching series row is used. With no
                                        // match nothing is written at all, so the selected rows
                                        // keep their previous key.
                                        DefaultLOVS = oDsDocRevSeries.Tables[0].Select("EXTERNAL_REV_NO ='" + dt.Rows[0]["VALUE"].ToString() + "'");
                                        if (DefaultLOVS.Length != 0)
                                        {
                                            foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                            {
                                                DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                                // INTERNAL_REV_NO is converted to int, so a
                                                // non-numeric value throws; the error goes to the
                                                // log and nothing below it runs.
                                                dr["KEY_FIELD"] = Convert.ToInt32(DefaultLOVS[0]["INTERNAL_REV_NO"].ToString());
                                            }

                                            //User REV NO is around only for non-LCS revision numbers
                                            //If Document is LCS just update REV_NO and give the Revision Series Configured in LCS
                                            //for user Rev No property also. Check document properties form data for USER_REV_SERIES_NAME for value.
                                            if (oDocDetails.Tables[0].Rows[0]["LCS_CODE"].ToString() == string.Empty)
                                            {
                                                // Without LCS, the user revision number follows the
                                                // revision only when bIsURN_OverRdn is false and
                                                // USER_REV_NO_STATUS, after trimming, is not 1.
                                                if (!bIsURN_OverRdn && oDocDetails.Tables[0].Rows[0]["USER_REV_NO_STATUS"].ToString().Trim() != "1")
                                                {
                                                    DataRow[] URowLOVS = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                                                    if (URowLOVS.Length != 0)
                                                    {
                                                        // bIsURN_OverRdnCopy is set by the USER_REV_NO_VALUE
                                                        // branch when the user picks a user revision that
                                                        // differs from the stored one. While the flag is
                                                        // set, the user row is copied only if it already
                                                        // equals the new external number, and the flag is
                                                        // then cleared. For example, with the flag false,
                                                        // picking B writes B and its internal number into
                                                        // the user row.
                                                        if (bIsURN_OverRdnCopy == false || URowLOVS[0]["VALUE"].ToString() == DefaultLOVS[0]["EXTERNAL_REV_NO"].ToString())
                                                        {
                                                            if (URowLOVS.Length != 0)
                                                            {
                                                                // Both columns are written to the oDsProperties row
                                                                // itself, not to the rows selected in the grid.
                                                                URowLOVS[0]["VALUE"] = DefaultLOVS[0]["EXTERNAL_REV_NO"];
                                                                URowLOVS[0]["KEY_FIELD"] = DefaultLOVS[0]["INTERNAL_REV_NO"];
                                                            }
                                                            if (bIsURN_OverRdnCopy == true)
                                                                bIsURN_OverRdnCopy = false;
                                                        }
                                                        else if (bIsURN_OverRdnCopy == true && URowLOVS[0]["VALUE"].ToString() == DefaultLOVS[0]["EXTERNAL_REV_NO"].ToString())
                                                        {
                                                            bIsURN_OverRdnCopy = false;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // For an LCS document, the user row is synced only
                                                // when USER_REV_SERIES_ID is present and not greater
                                                // than 0. An empty ID skips the sync, and a
                                                // non-numeric ID throws.
                                                if (oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString() != string.Empty)
                                                {
                                                    if (!(Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString()) > 0))
                                                    {
                                                        // If the stored user revision already differs from
                                                        // the stored revision (for example, user B and
                                                        // revision A), the method returns and leaves the
                                                        // user row alone. This return also skips the final
                                                        // AcceptChanges and grid refresh, although KEY_FIELD
                                                        // on the selected rows was already written.
                                                        if (oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString() != string.Empty)
                                                        {
                                                            if (oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString() != oDocDetails.Tables[0].Rows[0]["REV_NO_VALUE"].ToString())
                                                            {
                                                                return;
                                                            }
                                                        }

                                                        // Copies the chosen external and internal numbers
                                                        // into the USER_REV_NO_VALUE property row when that
                                                        // row exists.
                                                        DataRow[] oDataRow = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                                                        if (oDataRow.Length != 0)
                                                        {
                                                            oDataRow[0]["VALUE"] = DefaultLOVS[0]["EXTERNAL_REV_NO"];
                                                            oDataRow[0]["KEY_FIELD"] = DefaultLOVS[0]["INTERNAL_REV_NO"];
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (sPropertyFieldName == "USER_REV_NO_VALUE")
                            {
                                // An empty user revision choice changes nothing.
                                if (dt.Rows[0]["VALUE"].ToString() != string.Empty)
                                {
                                    // The series searched depends on LCS_CODE: oDsDocRevSeries
                                    // when it is empty, and oDsLCSDocRevSeries otherwise.
                                    if (oDocDetails.Tables[0].Rows[0]["LCS_CODE"].ToString() == string.Empty)
                                    {
                                        if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                        {
                                            DefaultLOVS = oDsDocRevSeries.Tables[0].Select("EXTERNAL_REV_NO ='" + oTools.CompileSQL(dt.Rows[0]["VALUE"].ToString()) + "'");
                                            if (DefaultLOVS.Length != 0)
                                            {
                                                // A match sets bIsURN_Selected and writes the
                                                // internal number into KEY_FIELD of each selected
                                                // row.
                                                bIsURN_Selected = true;
                                                foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                                {
                                                    DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                                    dr["KEY_FIELD"] = Convert.ToInt32(DefaultLOVS[0]["INTERNAL_REV_NO"].ToString());
                                                }

                                                DataRow[] URowLOVS = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");

                                                if (!bIsURN_OverRdn && oDocDetails.Tables[0].Rows[0]["USER_REV_NO_STATUS"].ToString().Trim() != "1")
                                                {
                                                }

                                                // The choice is compared with the stored
                                                // USER_REV_NO_VALUE, and this runs only when
                                                // bIsURN_OverRdn is false. A different choice sets
                                                // bIsURN_OverRdnCopy, and going back to the stored
                                                // value clears it. The REV_NO_VALUE branch reads
                                                // this flag to decide whether to overwrite the user
                                                // row.
                                                if (oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString() != dt.Rows[0]["VALUE"].ToString())
                                                {
                                                    if (!bIsURN_OverRdn)
                                                    {
                                                        bIsURN_OverRdnCopy = true;
                                                    }
                                                }
                                                else
                                                {
                                                    if (!bIsURN_OverRdn)
                                                    {
                                                        bIsURN_OverRdnCopy = false;
                                                    }
                                                }
                                            }

                                            // Text that is not among the combo's items is treated
                                            // as a manual entry: each selected row's KEY_FIELD
                                            // becomes -1 and bIsLcsRevNoOverriden is set. This
                                            // check runs after the lookup, so a value found in the
                                            // series but missing from the items still ends with
                                            // -1.
                                            if (!this.rpiCombo.Items.Contains(dt.Rows[0]["VALUE"].ToString()))
                                            {
                                                foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                                {
                                                    DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                                    dr["KEY_FIELD"] = -1;
                                                }
                                                bIsLcsRevNoOverriden = true;
                                            }
                                        }
                                        else if (oDocDetails.Tables[0].Rows[0]["USER_REV_NO_STATUS"].ToString() != string.Empty)
                                        {
                                            // When the series is empty, the user number becomes
                                            // manual (-1) only when USER_REV_NO_STATUS is 1. An
                                            // empty status leaves the keys alone, and non-numeric
                                            // status text throws.
                                            if (Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["USER_REV_NO_STATUS"].ToString()) == 1)
                                            {
                                                foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                                {
                                                    DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                                    dr["KEY_FIELD"] = -1;
                                                }
                                                bIsLcsRevNoOverriden = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Mirrors the non-LCS branch against oDsLCSDocRevSeries,
                                        // except that a match clears bIsLcsRevNoOverriden and the
                                        // override-copy flag is not touched.
                                        if (oDsLCSDocRevSeries != null && oDsLCSDocRevSeries.Tables.Count > 0 && oDsLCSDocRevSeries.Tables[0].Rows.Count > 0)
                                        {
                                            DefaultLOVS = oDsLCSDocRevSeries.Tables[0].Select("EXTERNAL_REV_NO ='" + oTools.CompileSQL(dt.Rows[0]["VALUE"].ToString()) + "'");
                                            if (DefaultLOVS.Length != 0)
                                            {
                                                bIsURN_Selected = true;
                                                foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                                {
                                                    DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                                    dr["KEY_FIELD"] = Convert.ToInt32(DefaultLOVS[0]["INTERNAL_REV_NO"].ToString());
                                                }
                                                bIsLcsRevNoOverriden = false;
                                            }

                                            // As above, text outside the combo items forces
                                            // KEY_FIELD to -1 and sets bIsLcsRevNoOverriden, even
                                            // right after a match cleared it.
                                            if (!this.rpiCombo.Items.Contains(dt.Rows[0]["VALUE"].ToString()))
                                            {
                                                foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                                {
                                                    DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                                    dr["KEY_FIELD"] = -1;
                                                }
                                                bIsLcsRevNoOverriden = true;
                                            }

                                            if (oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString() != string.Empty)
                                            {
                                                if (!(Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString()) > 0))
                                                {
                                                    DataRow[] oDataRow = oDsProperties.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'");
                                                    if (oDataRow.Length != 0)
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                        else if (oDocDetails.Tables[0].Rows[0]["USER_REV_NO_STATUS"].ToString() != string.Empty)
                                        {
                                            // Same status rule as the non-LCS case: only a
                                            // USER_REV_NO_STATUS of 1 marks the selected rows as
                                            // manual with -1.
                                            if (Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["USER_REV_NO_STATUS"].ToString()) == 1)
                                            {
                                                foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                                {
                                                    DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                                    dr["KEY_FIELD"] = -1;
                                                }
                                                bIsLcsRevNoOverriden = true;
                                            }
                                        }
                                    }
                                }
                            }
                            else 
                            {
                                // A sheet description resolves to its integer SHT_SIZE from
                                // oDsShtSize. A description with no match leaves the keys
                                // unchanged.
                                if (sPropertyFieldName == "SHT_DESC")
                                {
                                    if (dt.Rows[0]["VALUE"].ToString().Length > 0)
                                    {
                                        if (oDsShtSize != null && oDsShtSize.Tables.Count > 0 && oDsShtSize.Tables[0].Rows.Count > 0)
                                        {
                                            DefaultLOVS = oDsShtSize.Tables[0].Select("SHT_DESC ='" + oTools.CompileSQL(dt.Rows[0]["VALUE"].ToString()) + "'");
                                            if (DefaultLOVS.Length != 0)
                                            {
                                                foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                                {
                                                    DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                                    dr["KEY_FIELD"] = Convert.ToInt32(DefaultLOVS[0]["SHT_SIZE"].ToString());
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Clearing the sheet description sets KEY_FIELD to DBNull,
                                        // not to an empty string as the date and text savers do.
                                        foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                        {
                                            DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                            dr["KEY_FIELD"] = DBNull.Value;
                                        }

                                    }

                                }
                                else if (sPropertyFieldName == "AUTOCAD_SPACE")
                                {
                                    // Only the four exact labels map, to keys 0 to 3. Any other
                                    // text, including a label with different casing, leaves
                                    // KEY_FIELD as it was because the switch compares strings
                                    // exactly.
                                    if (dt.Rows[0]["VALUE"].ToString() != string.Empty)
                                    {
                                        foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                                        {
                                            DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                                            switch (dt.Rows[0]["VALUE"].ToString())
                                            {
                                                case "Model Space":
                                                    dr["KEY_FIELD"] = 0;
                                                    break;
                                                case "All Spaces":
                                                    dr["KEY_FIELD"] = 1;
                                                    break;
                                                case "First Paper Space":
                                                    dr["KEY_FIELD"] = 2;
                                                    break;
                                                case "Model Space & First Paper Space":
                                                    dr["KEY_FIELD"] = 3;
                                                    break;
                                            }
                                        }
                                    }

                                }

                            }
                        }

                        // The IS_LOV tests are separate if statements, but each compares the same
                        // number with a different constant, so at most one of them acts.
                        if (Convert.ToInt32(dt.Rows[0]["IS_LOV"].ToString()) == 4)//For Radio buttons
                        {
                            // Only the exact texts Incoming and Outgoing are mapped, to keys 0 and
                            // 1. They are written to the MAIL_DIRECTION row of oDsProperties, not
                            // to the selected grid rows.
                            if (sPropertyFieldName == "MAIL_DIRECTION")
                            {
                                if (dt.Rows[0]["VALUE"].ToString() != string.Empty)
                                {
                                    DataRow[] oDataRow = oDsProperties.Tables[0].Select("FIELD_NAME='MAIL_DIRECTION'");
                                    if (dt.Rows[0]["VALUE"].ToString() == "Incoming")
                                    {
                                        if (oDataRow.Length != 0)
                                        {
                                            oDataRow[0]["VALUE"] = dt.Rows[0]["VALUE"];
                                            oDataRow[0]["KEY_FIELD"] = 0;
                                        }
                                    }

                                    if (dt.Rows[0]["VALUE"].ToString() == "Outgoing")
                                    {
                                        if (oDataRow.Length != 0)
                                        {
                                            oDataRow[0]["VALUE"] = dt.Rows[0]["VALUE"];
                                            oDataRow[0]["KEY_FIELD"] = 1;
                                        }
                                    }
                                }
                            }
                        }
                        if (oTools.ConvertToInt(dt.Rows[0]["IS_LOV"].ToString()) == 1)//For filter type
                        {
                            // For the filter editor, choosing an origin type stores the origin
                            // master's DESCR and ID on the DOC_ORIGIN_TYPE property row.
                            if (sPropertyFieldName == "DOC_ORIGIN_TYPE")
                            {
                                if (dt.Rows[0]["VALUE"].ToString() != "")
                                {
                                    DataRow[] oDataRow = oDsProperties.Tables[0].Select("FIELD_NAME='DOC_ORIGIN_TYPE'");
                                    DataRow[] oDataRowOrigin = oDsProperties.Tables[0].Select("FIELD_NAME='DOC_ORIGIN'");
                                    if (oDataRow.Length != 0)
                                    {
                                        if ((oDsOriginMaster != null && oDsOriginMaster.Tables.Count > 0 && oDsOriginMaster.Tables[0].Rows.Count > 0))
                                        {
                                            // Only the first row whose DESCR matches is used, and
                                            // its ID is stored as a string.
                                            DataRow[] selProject = oDsOriginMaster.Tables[0].Select("DESCR='" + oTools.CompileSQL(dt.Rows[0]["VALUE"].ToString()) + "'");
                                            if (selProject != null && selProject.Length != 0)
                                            {
                                                oDataRow[0]["VALUE"] = selProject[0]["DESCR"].ToString();
                                                oDataRow[0]["KEY_FIELD"] = selProject[0]["ID"].ToString();
                                            }
                                            // The DOC_ORIGIN row is emptied whenever the origin
                                            // master has rows, even when no description matched,
                                            // so an origin chosen under the previous type is
                                            // dropped.
                                            if (oDataRowOrigin.Length != 0)
                                            {
                                                oDataRowOrigin[0]["VALUE"] = string.Empty;
                                                oDataRowOrigin[0]["KEY_FIELD"] = string.Empty;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                oDsProperties.AcceptChanges();
                grdviewDoc.PostEditor();
                grdviewDoc.RefreshData();
            }
            catch (Exception exp)
            {
                // Errors are logged instead of shown. Logging failures are swallowed, so this
                // catch block itself cannot throw back into the editor event.
                try{
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", Name, " Document Properties");
                }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// When the numeric editor loses focus, copies the focused VALUE into KEY_FIELD of every
        /// selected row without checking IS_LOV or DATA_TYPE. An empty value leaves the keys as
        /// they were, unlike the date saver, which clears them.
        /// </summary>
        private void rpiNumeric_Leave(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            try
            {
                grdDocProperties.MainView.PostEditor();
                oDsProperties.AcceptChanges();

                dt = ((DataView)((GridCtrl)grdDocProperties).FocusedView.DataSource).ToTable();
                dt.AcceptChanges();
                dt.Rows.Clear();
                dt.ImportRow(((columView.ColumnView)((GridCtrl)grdDocProperties).FocusedView).GetDataRow(((columView.ColumnView)((GridCtrl)grdDocProperties).FocusedView).FocusedRowHandle));
                if (dt == null)
                    return;
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["VALUE"].ToString() != string.Empty)
                    {
                        foreach (int i in ((columView.ColumnView)grdviewDoc).GetSelectedRows())
                        {
                            DataRow dr = (((columView.ColumnView)grdviewDoc).GetDataRow(i));
                            dr["KEY_FIELD"] = dt.Rows[0]["VALUE"].ToString();
                        }
                    }
                }
                oDsProperties.AcceptChanges();
                grdviewDoc.PostEditor();
                grdviewDoc.RefreshData();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {

            }
        }

        #endregion

        /// <summary>
        /// Saves the form. The security check and approval-status update run only while
        /// bCheckedSecurity and bUpdateApprovalStatusCode are false, and both share sMessage with
        /// the save call. The code returned by UpdateDocumentProperties picks the outcome: 1 closes
        /// the form, 2 warns and keeps it open, 3 does nothing, and any other code becomes an
        /// exception.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            #region Local Variables

            string sMessage = string.Empty;
            int iReturn = 0;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            Workflow.cWorkFlow oWFlow = new Workflow.cWorkFlow(ref oTools);

            #endregion

            try
            {
                if (bCheckedSecurity == false)
                    GetSecurityForDocument(ref sMessage);
                if (bUpdateApprovalStatusCode == false)
                    UpdateApprovalStatusCode();

                iReturn = UpdateDocumentProperties(ref sMessage);

                if (iReturn == 1)//Success
                {
                    // The confirmation appears when oShowMessage is 1 or iEnableApply was already
                    // 1, and only in that case is oDtSelectedLOVs cleared.
                    SaveSelectedView();
                    if ((int)oShowMessage == 1)
                    {
                        iEnableApply = 1;
                    }
                    if (iEnableApply == 1)
                    {
                        oDtSelectedLOVs.Clear();
                        MessageBox.Show(MsgManager.GetMessage("M_823"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // The explorer is refreshed only when the form was opened from it, and this
                    // happens before the form closes.
                    if (bCalledFromExplorer)
                        UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.RefreshExplorer);
                    Close();
                }
                else if (iReturn == 2)//Failed
                {
                    // On failure the form stays open; the warning shows sMessage, and
                    // ShowCustomChar(1, false) runs after it.
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ShowCustomChar(1, false);
                }
                else if (iReturn != 3)
                {
                    // Any code other than 1, 2 or 3 becomes an exception so the catch below shows
                    // it. The exact text File does not exists. is replaced by a message asking the
                    // user to replicate the file.
                    if (sMessage == "File does not exists.")
                    {
                        throw new Exception("Latest file is not available in the logged in server. Please replicate the file and try again.");
                    }
                    else
                        throw new Exception(sMessage);
                }
            }
            catch (Exception exp)
            {
                // An empty message shows nothing. For example, a code of 0 with sMessage still
                // empty throws an exception whose Message is empty, so the click ends silently
                // with the form still open.
                if (exp.Message != string.Empty)
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
