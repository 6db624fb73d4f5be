/*
 * Lets the user pick a main document for a new association and fills the new document's property
 * rows, the genealogy tree and the personal-folder choice to match. A document number, entered
 * with the browse button or with Return in the text box, is looked up by GetDocDetails through the
 * parameterised PostgreSQL helper GetParamData. It is then checked by ValidateAssoDocument and,
 * for association type 10, by CheckMultipleSquadCheck. Only then is the genealogy tree focused,
 * property rows in oDsDOCpropCommon table 0 are overwritten, and one row is appended to
 * oDsDocAsso. Property rows are found by FIELD_NAME, and most helpers also filter on the current
 * VIEW_ID (iPropertyViewValue) and VIEW_TYPE (iViewType). Form fields such as iMainDocID,
 * iMainDocIntRevNo, iDOC_GENO_Key, iDocGenKey, iViewID and FolderID carry results from one handler
 * to the next.
 */
using System;
using System.Windows.Forms;
using Shared;
using Nucleus_GateWay;
using System.Data;
using System.Globalization;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using System.ComponentModel.Design;
using DevExpress.XtraTreeList.Columns;
using FileManager;
using WMsg;
using Utilities;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;


namespace Document
{
    public partial class frmAddDocument : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles the grid date editor's parse step. A typed value that parses as a date is
        /// converted with the current culture. If odttime carries a time whose hour or minute is
        /// non-zero, it replaces the parsed value. Any exception is swallowed, so an
        /// unparseable entry keeps the editor's raw value.
        /// </summary>
        private void rpiDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime dtTemp;
                // The TryParse result is only a test; the value is then converted again with the
                // current culture's format info. A null value skips conversion and leaves e.Value
                // as entered.
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out dtTemp))
                {
                    //100622(28-30)
                    e.Value = System.Convert.ToDateTime(e.Value.ToString(), DateTimeFormatInfo.CurrentInfo);
                }
                //100622(34)
                if (odttime.Hour != 0 || odttime.Minute != 0)
                    e.Value = odttime;
            }
            catch
            { }
            finally
            {
                // Resetting to a default DateTime, whose hour and minute are both 0, means a
                // captured time replaces the parsed value for one parse only and is not carried
                // into the next edit.
                odttime = new DateTime();
            }
        }

        /// <summary>
        /// Copies the origin type of the current genealogy (iDOC_GENO_Key) into the DOC_ORIGIN_TYPE
        /// property row of the current view. If the type stored in the row differs from the new
        /// one, the DOC_ORIGIN row is cleared first so no origin name from the previous type is
        /// left behind. Only the first matching row is touched, and its changes are accepted so the
        /// write does not show as a user edit.
        /// </summary>
        private void SetGenoOriginType()
        {
            int iDocOriginType = -1;
            string sDocOriginType = string.Empty;
            string sDescriptionField = string.Empty;
            DataRow[] oFoundRows = null;
            DocumentTools ODocumentTools = new DocumentTools(ref oTools);
            try
            {
                // The locals start at -1 and an empty string, and those are the values written
                // below if the lookup does not set them.
                ODocumentTools.GetDocOriginType(iDOC_GENO_Key, ref iDocOriginType, ref sDocOriginType);
                oFoundRows = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_ORIGIN_TYPE' " +
                                                            "AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                // With no DOC_ORIGIN_TYPE row for this view and type, nothing is written and
                // DOC_ORIGIN is not cleared.
                if (oFoundRows != null && oFoundRows.Length != 0)
                {
                    //[SREQ-193] Doc. Origin Type & Doc. Origin dependency
                    if (oFoundRows[0]["DEFAULT_VALUE_INTERNAL"] != null &&
                        oFoundRows[0]["DEFAULT_VALUE_INTERNAL"].ToString() != iDocOriginType.ToString())
                    {
                        // The comparison is between strings, so a stored "5" and a new 5 count as
                        // equal. A DBNull stored value turns into an empty string, which differs
                        // from any number and therefore triggers the clear.
                        ClearOriginName();
                    }

                    // DEFAULT_VALUE holds the display text and DEFAULT_VALUE_INTERNAL holds the
                    // numeric id. The grid shows the first, and the second is the id the form
                    // works with.
                    oFoundRows[0]["DEFAULT_VALUE"] = sDocOriginType;
                    oFoundRows[0]["DEFAULT_VALUE_INTERNAL"] = iDocOriginType;
                    //141020(3)
                    oFoundRows[0].AcceptChanges();
                }
            }
            catch (System.Exception exc)
            {
                // A failure is both shown and logged, and any error from the logging call itself
                // is swallowed so the form keeps running.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "SetGenoOriginType", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                ODocumentTools = null;
                oFoundRows = null;
            }
        }

        /// <summary>
        /// Uses the current genealogy's origin type to obtain an origin name and internal value
        /// through oTools.oIShowObj.SelectOriginName, then stores them in the DOC_ORIGIN row of the
        /// current view. If the grid has a cell editor open, its text is set too, so the open cell
        /// shows the new name at once.
        /// </summary>
        private void SelectAndSetOriginName()
        {
            int iDocOriginType = -1;
            string sDocOriginType = string.Empty;
            string sOriginName = string.Empty;
            // Despite its prefix this is a string, and it is written unchanged into
            // DEFAULT_VALUE_INTERNAL.
            string iOriginInternal = string.Empty;
            DataRow[] oFoundRows = null;
            DocumentTools ODocumentTools = null;
            try
            {
                ODocumentTools = new DocumentTools(ref oTools);
                ODocumentTools.GetDocOriginType(iDOC_GENO_Key, ref iDocOriginType, ref sDocOriginType);

                // The origin type fetched just above decides which origin names SelectOriginName
                // works with, so both methods follow the same iDOC_GENO_Key.
                oTools.oIShowObj.SelectOriginName(iDocOriginType, ref sOriginName, ref iOriginInternal);

                // The name is trimmed before the check but the internal value is not. A name of
                // only spaces therefore counts as empty, while an internal value of only spaces
                // does not, and either empty result leaves every row unchanged.
                if (sOriginName.Trim().Equals(string.Empty) || iOriginInternal.Equals(string.Empty))
                {
                    return;
                }
                oFoundRows = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_ORIGIN' " +
                                                            "AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                if (oFoundRows != null && oFoundRows.Length != 0)
                {
                    oFoundRows[0]["DEFAULT_VALUE"] = sOriginName;
                    oFoundRows[0]["DEFAULT_VALUE_INTERNAL"] = iOriginInternal;
                    //141020(3)
                    oFoundRows[0].AcceptChanges();
                    // Without this, a cell currently being edited would keep showing its old text
                    // until the editor closed.
                    if (grdviewDoc.ActiveEditor != null)
                    {
                        grdviewDoc.ActiveEditor.Text = sOriginName;
                    }

                }
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "SelectAndSetOriginName", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oFoundRows = null;
                ODocumentTools = null;
            }
        }

        /// <summary>
        /// Empties DOC_ORIGIN in the current view. It is called from SetGenoOriginType when the
        /// origin type changes.
        /// </summary>
        private void ClearOriginName()
        {
            DataRow[] oFoundRows = null;
            try
            {
                // ISNULL(...,'') treats DBNull as empty, so only rows that still hold a name or an
                // internal value are selected. A row that is already empty is not matched and not
                // rewritten.
                oFoundRows = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_ORIGIN' AND ( ISNULL(DEFAULT_VALUE,'') <> '' OR ISNULL(DEFAULT_VALUE_INTERNAL,'') <> '' ) " +
                                                                " AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                if (oFoundRows != null && oFoundRows.Length != 0)
                {
                    // No AcceptChanges follows here, so a cleared row keeps a Modified row state,
                    // unlike the rows written by the two setters above.
                    oFoundRows[0]["DEFAULT_VALUE"] = string.Empty;
                    oFoundRows[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                }
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "ClearOriginName", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oFoundRows = null;
            }
        }

        /// <summary>
        /// Checks the view option box that belongs to the current view. When an order is set
        /// (iOrderID &gt; 0), GetProjectView first resolves that order's view into iViewID. For a
        /// task document (iTaskDocument == 1) with no sheet number yet, SetAutoSheetNo is also run.
        /// Every exception is swallowed, so a missing control leaves the options as they were.
        /// </summary>
        private void SelectCheckEdit()
        {
            try
            {
                // With no order the lookup is skipped and the existing iViewID is used as is.
                if (iOrderID > 0)
                {

                    GetProjectView(iOrderID, ref iViewID);
                    if (iTaskDocument == 1)
                    {
                        if (DocumentSheetNumber.Length < 1)
                        {
                            SetAutoSheetNo();

                        }
                       
                    }
                }

                // Controls.Find matches controls by Name and, with true, also searches nested
                // containers. This relies on each view's CheckEdit being named with its view id,
                // for example "7".
                if (navViewOptions.Controls.Find(iViewID.ToString(), true).Length != 0)
                {
                    // If the control found is not a CheckEdit, the cast throws and the empty catch
                    // leaves the options unchanged.
                    CheckEdit chkEdt = (CheckEdit)navViewOptions.Controls.Find(iViewID.ToString(), true)[0];
                    chkEdt.Checked = true;

                    
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Same selection as the overload above, but for a view given by the caller and with no
        /// order or sheet-number handling.
        /// </summary>
        private void SelectCheckEdit(int iView)
        {

            try
            {
                if (navViewOptions.Controls.Find(iView.ToString(), true).Length != 0)
                {
                    CheckEdit chkEdt = (CheckEdit)navViewOptions.Controls.Find(iView.ToString(), true)[0];
                    chkEdt.Checked = true;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Looks up the order id and order number for a view. If no row comes back or anything
        /// fails, both ref outputs keep what the caller passed in.
        /// </summary>
        private void GetViewProject(int iView, ref int iOrder_id, ref string sOrder)
        {
            string[] sSQL = new string[1];
            DataSet dsView = new DataSet();
            string sErrMsg = string.Empty;
            try
            {
                // The query filters on the form field iOrderID, not on iOrder_id, which only
                // receives the result. The line break and spaces inside the literal are plain
                // whitespace in the SQL text, and the leading "*," prefix is passed to
                // oTools.GetData as part of the statement.
                sSQL[0] = "*,SELECT PROJECT_VIEW.ORDER_ID ,ORDER_NO FROM PROJECT_VIEW INNER JOIN ORDER_MASTER \r\n                                    " +
                                    "ON ORDER_MASTER.ORDER_ID=PROJECT_VIEW.ORDER_ID  WHERE VIEW_ID=" + iView.ToString() + " AND PROJECT_VIEW.ORDER_ID=" + iOrderID.ToString();

                // A positive return from GetData is treated as success here, whereas
                // ValidateAssoDocument requires exactly 1.
                if (oTools.GetData(oTools.Native, sSQL, ref dsView, ref sErrMsg) > 0)
                {
                    if (dsView != null && dsView.Tables.Count > 0 && dsView.Tables[0].Rows.Count > 0)
                    {
                        iOrder_id = Convert.ToInt32(dsView.Tables[0].Rows[0]["ORDER_ID"].ToString());
                        sOrder = dsView.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Picks the view to use for an order. If the form's current iViewID is one of the order's
        /// views it is kept; otherwise the first VIEW_ID returned is used. For example, if the
        /// order has views 4 and 7 and iViewID is 7, it stays 7; if iViewID is 9, the first row
        /// returned (say 4) is taken. The query has no ORDER BY, so "first" is whatever order the
        /// database returns.
        /// </summary>
        private void GetProjectView(int iOrder_id, ref int iView)
        {
            string[] sSQL = new string[1];
            DataSet dsView = new DataSet();
            string sErrMsg = string.Empty;
            DataRow[] foundrows = null;
            try
            {
                sSQL[0] = "*,SELECT VIEW_ID FROM PROJECT_VIEW  WHERE ORDER_ID=" + iOrder_id.ToString();

                if (oTools.GetData(oTools.Native, sSQL, ref dsView, ref sErrMsg) > 0)
                {
                    if (dsView != null && dsView.Tables.Count > 0 && dsView.Tables[0].Rows.Count > 0)
                    {
                        // When iViewID is 0 or negative, foundrows stays null and the first row is
                        // used.
                        if (iViewID > 0)
                        {
                            foundrows = dsView.Tables[0].Select("VIEW_ID=" + iViewID.ToString());
                        }
                        // SelectCheckEdit passes iViewID itself as iView, so in that call both
                        // names refer to one variable.
                        if (foundrows != null && foundrows.Length != 0)
                            iView = oTools.ConvertToInt(foundrows[0]["VIEW_ID"].ToString());
                        else
                            iView = Convert.ToInt32(dsView.Tables[0].Rows[0]["VIEW_ID"].ToString());



                    }
                }


            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the user's personal-folder setting into iPFSetting, which the document lookups
        /// then pass to GetDocDetails. A failure is only logged, and iPFSetting keeps its earlier
        /// value.
        /// </summary>
        private void GetPFSettings()
        {
            try
            {
                string sOutMessage = string.Empty;
                string sResult = string.Empty;
                string sWhere = string.Empty;
                Shared.Enumerators.ReturnCodes iRCode = Shared.Enumerators.ReturnCodes.FAILURE;

                // Single quotes are doubled and the literal has the N prefix for Unicode text; for
                // example, the login a'b becomes N'a''b'. A null login name becomes an empty
                // string.
                sWhere = "LOGIN_NAME =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";

                iRCode = oTools.GetFieldValue("PERSONALFOLDER_SETTINGS", "USER_MSTR", sWhere, ref sResult, ref sOutMessage);

                // A non-success return code is turned into an exception so that the catch logs it.
                if (iRCode != Shared.Enumerators.ReturnCodes.SUCCESS)
                    throw new Exception(sOutMessage);

                iPFSetting = oTools.ConvertToInt(sResult);
            }
            catch (System.Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "GetPFSettings", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Resolves the typed document number and sheet into a main document and, when it passes
        /// validation, prepares the association. Return codes follow one pattern throughout: a
        /// negative value throws Exception, which is only logged; 0 throws ApplicationException,
        /// whose message is shown. txtMainDocNo_KeyDown repeats this flow for the Return key, with
        /// the differences noted there.
        /// </summary>
        private void btnBrowseDocNo_Click(object sender, EventArgs e)
        {
            int iRetVal;
            string sMainDocNo = string.Empty, sSheetNo = string.Empty;
            int iGeno_key = -1;
            TreeListNode oIntesectionNode;
            string sMessage = string.Empty, sOrderNo = string.Empty, sClientRefNo = string.Empty;
            DocumentTools ODocumentTools = new DocumentTools(ref oTools);
            int iGenoOrderKey = -1, iOrderKeyAssoDoc = -1;
            string sClientRefNoAssoDoc = string.Empty, sAssoDocNo = string.Empty, sAssoDocDescr = string.Empty;
            int iOrderIDAssoDoc = -1;
            string sSquadCheckDocNoSeq = string.Empty;
            int iSquadCheckDocNoSeq = -1;
            string sCurrentDate = string.Empty;
            string sSquadCheckDesc = string.Empty;

            try
            {
                sMainDocNo = txtMainDocNo.Text;
                sSheetNo = txtSheetNo.Text;

                // This flag is set only on the button path; the Return-key path leaves it as it
                // is.
                sMainClick = "Y";
                // iMainDocID and iMainDocIntRevNo are form fields passed by ref. They therefore
                // keep the found document even if a later check stops the flow.
                iRetVal = GetDocDetails(ref sMainDocNo, iPFSetting, ref sSheetNo, ref iMainDocID, ref iMainDocIntRevNo, ref iGeno_key, ref sOrderNo, ref iOrderIDAssoDoc, ref sClientRefNo, ref sMessage);
                if (iRetVal < 0)
                    throw new Exception(sMessage);
                else if (iRetVal == 0)
                    throw new ApplicationException(sMessage);
                else
                {
                    if (iMainDocID > 0)
                    {
                        // ValidateAssoDocument shows its own warning and returns -1 on failure, so
                        // this caller only returns.
                        iRetVal = ValidateAssoDocument(iMainDocID, iAssociationType);
                        if (iRetVal != 1)
                        {
                            return;
                        }

                        // For association type 10, a parent document that already has one such
                        // association is refused with a shown message.
                        if (iAssociationType == 10)
                        {
                            iRetVal = CheckMultipleSquadCheck(iMainDocID, ref sMessage);
                            if (iRetVal < 0)
                                throw new Exception(sMessage);
                            else if (iRetVal == 0)
                                throw new ApplicationException(sMessage);
                        }


                        // The text boxes are rewritten with the stored values. Because the lookup
                        // trims its input, typing " D-1 " leaves "D-1" in the box.
                        txtMainDocNo.Text = sMainDocNo;
                        txtSheetNo.Text = sSheetNo;
                        // A genealogy key of 0 or less stops here, so the tree, the property rows
                        // and oDsDocAsso are all left unchanged.
                        if (iGeno_key > 0)
                        {

                            // For types 11 and 10 a helper may supply a different genealogy key,
                            // and it replaces the document's own key only when it is positive.
                            if (iAssociationType == 11)
                            {
                                ODocumentTools.GetClientCommentGenealogy(iGeno_key, ref iGenoOrderKey);
                                if (iGenoOrderKey > 0)
                                    iGeno_key = iGenoOrderKey;
                            }
                            //rel020 - 1.0
                            else if (iAssociationType == 10)
                            {
                                ODocumentTools.GetSquadCheckCommGenealogy(iGeno_key, ref iGenoOrderKey);
                                if (iGenoOrderKey > 0)
                                    iGeno_key = iGenoOrderKey;

                            }
                            // iDocGenKey keeps the genealogy finally used, after any replacement
                            // by the helpers above.
                            iDocGenKey = iGeno_key;
                            // The selection is cleared and the tree is collapsed before the
                            // search. If no node has this GENO_KEY, the tree stays collapsed with
                            // nothing selected, and this path still goes on to fill the
                            // properties.
                            xtlGenealogy.Selection.Clear();
                            oIntesectionNode = xtlGenealogy.FindNodeByFieldValue("GENO_KEY", iGeno_key);
                            xtlGenealogy.CollapseAll();
                            if (oIntesectionNode != null)
                            {
                                xtlGenealogy.SetFocusedNode(oIntesectionNode);
                                oIntesectionNode.Selected = true;
                                xtlGenealogy.MakeNodeVisible(oIntesectionNode);

                                // ExpandAll opens the whole subtree under the focused node, not
                                // just its direct children.
                                if (xtlGenealogy.FocusedNode != null) xtlGenealogy.FocusedNode.ExpandAll();
                                xtlGenealogy_Checkparent();
                                ShowGenealogyLevel();
                                xtlGenealogy.Enabled = true;

                            }

                            // For type 11 the document number and description come from
                            // GetClientCommentDocNo, based on the main document's client reference
                            // and order number. Any result other than 1 is shown as a warning.
                            if (iAssociationType == 11)
                            {
                                iRetVal = ODocumentTools.GetClientCommentDocNo(sClientRefNo, sOrderNo,
                                                                            ref iOrderKeyAssoDoc, ref sAssoDocNo,
                                                                            ref sAssoDocDescr, ref sMessage);
                                if (iRetVal != 1)
                                    throw new ApplicationException(sMessage);

                                // The DOC_NO rows are matched without VIEW_ID or VIEW_TYPE, so
                                // every view's row is overwritten, unlike SetPropertyIfEmpty,
                                // which touches only the current view.
                                foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_NO'"))
                                    oRow["DEFAULT_VALUE"] = sAssoDocNo;
                                // A blank description leaves the existing DOC_DESCRIPTION value in
                                // place.
                                if (sAssoDocDescr.Trim().Length > 0)
                                {
                                    foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_DESCRIPTION'"))
                                        oRow["DEFAULT_VALUE"] = sAssoDocDescr;
                                }


                                // ORDER_ID is set only when both the order number and the order id
                                // are known. The row gets the number as display text and the id as
                                // its internal value.
                                if (sOrderNo.Length > 0 && iOrderIDAssoDoc > 0)
                                {
                                    foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'"))
                                    {
                                        oRow["DEFAULT_VALUE"] = sOrderNo;
                                        oRow["DEFAULT_VALUE_INTERNAL"] = iOrderIDAssoDoc;
                                    }

                                }

                                // Changes are accepted before the grid is rebound to the table's
                                // DefaultView and refreshed, so the filled values appear as
                                // defaults rather than as pending edits.
                                oDsDOCpropCommon.AcceptChanges();
                                oDsDOCpropCommon.Tables[0].AcceptChanges();
                                grdDocProperties.DataSource = oDsDOCpropCommon.Tables[0].DefaultView;
                                grdDocProperties.RefreshDataSource();
                                grdDocProperties.Refresh();

                                // A row handle of -1 is the first group row in the DevExpress
                                // grid, so this opens the first group.
                                grdviewDoc.SetRowExpanded(-1, true);
                            }

                            else if (iAssociationType == 10)
                            {
                                // The new document number is the order number plus "-ISC-" plus
                                // the sequence returned by CheckDocNumberAvailability. For
                                // example, order P100 with sequence 3 gives P100-ISC-3. A failed
                                // availability check is only logged.
                                sSquadCheckDocNoSeq = sOrderNo + "-ISC-";

                                iRetVal = ODocumentTools.CheckDocNumberAvailability(-1, sSquadCheckDocNoSeq, ref iSquadCheckDocNoSeq, ref sMessage);
                                if (iRetVal != 1)
                                    throw new Exception(sMessage);
                                sSquadCheckDocNoSeq += iSquadCheckDocNoSeq.ToString();


                                // If the server date cannot be read, its message is shown and
                                // sCurrentDate stays empty, so the description ends in "on ".
                                // Otherwise the date is formatted in en-US with a 12-hour clock
                                // and an AM/PM marker.
                                iRetVal = oTools.GetDate(ref sCurrentDate, ref sMessage);
                                if (iRetVal != 1)
                                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else
                                    sCurrentDate = Convert.ToDateTime(sCurrentDate).ToString("dd-MMM-yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                                sSquadCheckDesc = "Attached by " + oTools.LoginName + " on " + sCurrentDate;
                                foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_NO'"))
                                    oRow["DEFAULT_VALUE"] = sSquadCheckDocNoSeq;
                                // The description always starts with "Attached by", so this check
                                // always passes and DOC_DESCRIPTION is always replaced.
                                if (sSquadCheckDesc.Trim().Length > 0)
                                {
                                    foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_DESCRIPTION'"))
                                        oRow["DEFAULT_VALUE"] = sSquadCheckDesc;
                                }
                                // In this branch, accepting changes and refreshing happen inside
                                // the loop, once for each ORDER_ID row. The grid is not rebound
                                // and no group row is expanded here.
                                if (sOrderNo.Length > 0 && iOrderIDAssoDoc > 0)
                                {
                                    foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'"))
                                    {
                                        oRow["DEFAULT_VALUE"] = sOrderNo;
                                        oRow["DEFAULT_VALUE_INTERNAL"] = iOrderIDAssoDoc;
                                        oDsDOCpropCommon.AcceptChanges();
                                        oDsDOCpropCommon.Tables[0].AcceptChanges();
                                        grdDocProperties.RefreshDataSource();
                                        grdDocProperties.Refresh();
                                    }

                                }

                            }

                            // The return value of CreateDocAssoAddTemplate is not checked, and a
                            // row is added whenever oDsDocAsso has at least one table.
                            DocumentTools ODocumentTools1 = new DocumentTools(ref oTools);

                            iRetVal = ODocumentTools1.CreateDocAssoAddTemplate(ref oDsDocAsso, ref sMessage);

                            if (oDsDocAsso != null && oDsDocAsso.Tables.Count > 0)
                            {
                                DataRow oDrwTemp = null;
                                oDrwTemp = oDsDocAsso.Tables[0].NewRow();
                                oDrwTemp["GENO_KEY"] = iGeno_key;
                                oDrwTemp["ORDER_NO"] = sOrderNo;
                                oDrwTemp["ORDER_ID"] = iOrderIDAssoDoc;

                                // These two columns are filled only on the type 11 path; for type
                                // 10 they stay empty strings.
                                oDrwTemp["ASSO_DOC_NO"] = sAssoDocNo;
                                oDrwTemp["ASSO_DOC_DESC"] = sAssoDocDescr;

                                oDrwTemp["CLIENT_REF_NO"] = sClientRefNo;
                                oDrwTemp["PARENT_DOC_ID"] = iMainDocID;
                                oDrwTemp["PARENT_DOC_NO"] = sMainDocNo;
                                oDrwTemp["ASSOCATION_TYPE"] = iAssociationType;
                                oDsDocAsso.Tables[0].Rows.Add(oDrwTemp);
                            }
                        }
                    }
                }
            }
            catch (ApplicationException exc)
            {
                // This catch must come before the general one, because ApplicationException
                // derives from Exception; in the other order every failure would go only to the
                // log.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception exc)
            {
                try
                {
                    // Unexpected failures are logged under the "Framework" module and nothing is
                    // shown to the user.
                    oTools.ErrorLog(exc.ToString(), exc.Message, "btnBrowseDocNo_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// The Return-key version of btnBrowseDocNo_Click. It does not set sMainClick, and when the
        /// genealogy node cannot be found it warns and stops before touching the properties or
        /// oDsDocAsso.
        /// </summary>
        private void txtMainDocNo_KeyDown(object sender, KeyEventArgs e)
        {
            int iRetVal;
            string sMainDocNo = string.Empty, sSheetNo = string.Empty;
            int iGeno_key = -1;
            TreeListNode oIntesectionNode;
            string sMessage = string.Empty, sOrderNo = string.Empty, sClientRefNo = string.Empty;
            DocumentTools ODocumentTools = new DocumentTools(ref oTools);
            int iGenoOrderKey = -1, iOrderKeyAssoDoc = -1;
            string sClientRefNoAssoDoc = string.Empty, sAssoDocNo = string.Empty, sAssoDocDescr = string.Empty;

            int iOrderIDAssoDoc = -1;
            string sSquadCheckDocNoSeq = string.Empty;
            int iSquadCheckDocNoSeq = -1;
            string sCurrentDate = string.Empty;
            string sSquadCheckDesc = string.Empty;

            try
            {
                // Keys other than Return do nothing, so ordinary typing is not disturbed.
                if (e.KeyCode == Keys.Return)
                {
                    sMainDocNo = txtMainDocNo.Text;
                    sSheetNo = txtSheetNo.Text;

                    // Like the button path, this writes iMainDocID and iMainDocIntRevNo directly
                    // through ref before any validation.
                    iRetVal = GetDocDetails(ref sMainDocNo, iPFSetting, ref sSheetNo, ref iMainDocID, ref iMainDocIntRevNo, ref iGeno_key, ref sOrderNo, ref iOrderIDAssoDoc, ref sClientRefNo, ref sMessage);
                    if (iRetVal < 0)
                        throw new Exception(sMessage);
                    else if (iRetVal == 0)
                        throw new ApplicationException(sMessage);
                    else
                    {
                        if (iMainDocID > 0)
                        {
                            // A failed validation has already shown its message inside
                            // ValidateAssoDocument.
                            iRetVal = ValidateAssoDocument(iMainDocID, iAssociationType);
                            if (iRetVal != 1)
                            {
                                return;
                            }

                            if (iAssociationType == 10)
                            {
                                iRetVal = CheckMultipleSquadCheck(iMainDocID, ref sMessage);
                                if (iRetVal < 0)
                                    throw new Exception(sMessage);
                                else if (iRetVal == 0)
                                    throw new ApplicationException(sMessage);
                            }

                            txtMainDocNo.Text = sMainDocNo;
                            txtSheetNo.Text = sSheetNo;
                            // As in the button path, a genealogy key of 0 or less ends the handler
                            // without further changes.
                            if (iGeno_key > 0)
                            {
                                if (iAssociationType == 11)
                                {
                                    ODocumentTools.GetClientCommentGenealogy(iGeno_key, ref iGenoOrderKey);
                                    if (iGenoOrderKey > 0)
                                        iGeno_key = iGenoOrderKey;
                                }
                                //rel020 - 1.0
                                else if (iAssociationType == 10)
                                {
                                    ODocumentTools.GetSquadCheckCommGenealogy(iGeno_key, ref iGenoOrderKey);
                                    if (iGenoOrderKey > 0)
                                        iGeno_key = iGenoOrderKey;

                                }

                                iDocGenKey = iGeno_key;
                                xtlGenealogy.Selection.Clear();
                                // The node is looked up by GENO_KEY after any replacement from the
                                // genealogy helpers.
                                oIntesectionNode = xtlGenealogy.FindNodeByFieldValue("GENO_KEY", iGeno_key);
                                xtlGenealogy.CollapseAll();
                                if (oIntesectionNode != null)
                                {
                                    xtlGenealogy.SetFocusedNode(oIntesectionNode);
                                    oIntesectionNode.Selected = true;
                                    xtlGenealogy.MakeNodeVisible(oIntesectionNode);

                                    if (xtlGenealogy.FocusedNode != null) xtlGenealogy.FocusedNode.ExpandAll();
                                    xtlGenealogy_Checkparent();
                                    ShowGenealogyLevel();
                                    xtlGenealogy.Enabled = true;

                                }
                                else
                                {
                                    // Here a missing node ends the handler with the "M_17418"
                                    // message from WMsg, so no properties or association row are
                                    // written.
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17418"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }

                                // From here on the steps match the button handler: type 11 fills
                                // DOC_NO, DOC_DESCRIPTION and ORDER_ID in every view and rebinds
                                // the grid.
                                if (iAssociationType == 11)
                                {
                                    iRetVal = ODocumentTools.GetClientCommentDocNo(sClientRefNo, sOrderNo,
                                                                                ref iOrderKeyAssoDoc, ref sAssoDocNo,
                                                                                ref sAssoDocDescr, ref sMessage);
                                    if (iRetVal != 1)
                                        throw new ApplicationException(sMessage);

                                    foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_NO'"))
                                        oRow["DEFAULT_VALUE"] = sAssoDocNo;
                                    if (sAssoDocDescr.Trim().Length > 0)
                                    {
                                        foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_DESCRIPTION'"))
                                            oRow["DEFAULT_VALUE"] = sAssoDocDescr;
                                    }


                                    if (sOrderNo.Length > 0 && iOrderIDAssoDoc > 0)
                                    {
                                        foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'"))
                                        {
                                            oRow["DEFAULT_VALUE"] = sOrderNo;
                                            oRow["DEFAULT_VALUE_INTERNAL"] = iOrderIDAssoDoc;
                                        }

                                    }

                                    oDsDOCpropCommon.AcceptChanges();
                                    oDsDOCpropCommon.Tables[0].AcceptChanges();
                                    grdDocProperties.DataSource = oDsDOCpropCommon.Tables[0].DefaultView;
                                    grdDocProperties.RefreshDataSource();
                                    grdDocProperties.Refresh();

                                    grdviewDoc.SetRowExpanded(-1, true);
                                }


                                //rel020 - 1.0
                                else if (iAssociationType == 10)
                                {
                                    // The generated number follows the same order number, "-ISC-",
                                    // sequence pattern as in the button handler.
                                    sSquadCheckDocNoSeq = sOrderNo + "-ISC-";

                                    iRetVal = ODocumentTools.CheckDocNumberAvailability(-1, sSquadCheckDocNoSeq, ref iSquadCheckDocNoSeq, ref sMessage);
                                    if (iRetVal != 1)
                                        throw new Exception(sMessage);
                                    sSquadCheckDocNoSeq += iSquadCheckDocNoSeq.ToString();


                                    iRetVal = oTools.GetDate(ref sCurrentDate, ref sMessage);
                                    if (iRetVal != 1)
                                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        sCurrentDate = Convert.ToDateTime(sCurrentDate).ToString("dd-MMM-yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                                    sSquadCheckDesc = "Attached by " + oTools.LoginName + " on " + sCurrentDate;
                                    foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_NO'"))
                                        oRow["DEFAULT_VALUE"] = sSquadCheckDocNoSeq;
                                    if (sSquadCheckDesc.Trim().Length > 0)
                                    {
                                        foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_DESCRIPTION'"))
                                            oRow["DEFAULT_VALUE"] = sSquadCheckDesc;
                                    }
                                    if (sOrderNo.Length > 0 && iOrderIDAssoDoc > 0)
                                    {
                                        foreach (System.Data.DataRow oRow in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'"))
                                        {
                                            oRow["DEFAULT_VALUE"] = sOrderNo;
                                            oRow["DEFAULT_VALUE_INTERNAL"] = iOrderIDAssoDoc;
                                            oDsDOCpropCommon.AcceptChanges();
                                            oDsDOCpropCommon.Tables[0].AcceptChanges();
                                            grdDocProperties.RefreshDataSource();
                                            grdDocProperties.Refresh();
                                        }

                                    }

                                }

                                // One association row is appended to oDsDocAsso, built from the
                                // looked-up values and the main document.
                                DocumentTools ODocumentTools1 = new DocumentTools(ref oTools);
                                iRetVal = ODocumentTools1.CreateDocAssoAddTemplate(ref oDsDocAsso, ref sMessage);

                                if (oDsDocAsso != null && oDsDocAsso.Tables.Count > 0)
                                {
                                    DataRow oDrwTemp = null;
                                    oDrwTemp = oDsDocAsso.Tables[0].NewRow();
                                    oDrwTemp["GENO_KEY"] = iGeno_key;
                                    oDrwTemp["ORDER_NO"] = sOrderNo;
                                    oDrwTemp["ORDER_ID"] = iOrderIDAssoDoc;

                                    oDrwTemp["ASSO_DOC_NO"] = sAssoDocNo;
                                    oDrwTemp["ASSO_DOC_DESC"] = sAssoDocDescr;

                                    oDrwTemp["CLIENT_REF_NO"] = sClientRefNo;
                                    oDrwTemp["PARENT_DOC_ID"] = iMainDocID;
                                    oDrwTemp["PARENT_DOC_NO"] = sMainDocNo;
                                    oDrwTemp["ASSOCATION_TYPE"] = iAssociationType;
                                    oDsDocAsso.Tables[0].Rows.Add(oDrwTemp);
                                }
                            }
                        }
                    }
                }
            }
            catch (ApplicationException exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception exc)
            {
                try
                {
                    // Logged under "Framework" with this handler's name, so log entries show which
                    // of the two entry points failed.
                    oTools.ErrorLog(exc.ToString(), exc.Message, "txtMainDocNo_KeyDown", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns 1 when the main document may take an association of the given type, and -1 after
        /// showing a warning otherwise. It reads the main document's latest stored revision number.
        /// It then builds cDocument's input schema with one INPUT_MAIN row and one
        /// INPUT_DOC_ATTACHMENTS row, linked by PROCESS_ID 1, and passes them to
        /// ValidateAddAssoDocument.
        /// </summary>
        private int ValidateAssoDocument(int iMainDocID, int iAssociationType)
        {
            try
            {
                cDocument oCDocument = new cDocument(ref oTools);
                string sMessage = string.Empty;
                DataSet dsInput = null;

                int iRev_No = 0;
                string[] sSQL = new string[1];
                string sErrMSg = string.Empty;
                int iRetVal = -1;
                DataSet dsDoc = new DataSet();
                // With no main document id the lookup is skipped and revision 0 is validated.
                if (iMainDocID > 0)
                {

                    sSQL[0] = "*,SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + iMainDocID.ToString();
                    iRetVal = oTools.GetData(oTools.Native, sSQL, ref dsDoc, ref sErrMSg);
                    // Here exactly 1 from GetData counts as success; any other value is reported
                    // through the catch.
                    if (iRetVal != 1)
                        throw new Exception(sErrMSg);

                    if (dsDoc != null && dsDoc.Tables.Count > 0 && dsDoc.Tables[0].Rows.Count > 0)
                    {
                        // If the revision text does not parse, TryParse sets iRev_No to 0, the
                        // same value used when no row is found.
                        Int32.TryParse(dsDoc.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iRev_No);
                    }

                }

                if (oCDocument.GetSchemaAddAssoDocument(ref dsInput, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    throw new Exception(sMessage);
                }

                DataRow oMainRow = null;
                oMainRow = null;
                // The main row and the attachment row must share PROCESS_ID 1 so the validation
                // can relate them.
                oMainRow = dsInput.Tables["INPUT_MAIN"].NewRow();
                oMainRow["PROCESS_ID"] = 1;
                oMainRow["MAIN_DOC_ID"] = iMainDocID;
                oMainRow["MAIN_DOC_REV_NO"] = iRev_No;
                dsInput.Tables["INPUT_MAIN"].Rows.Add(oMainRow);
                dsInput.AcceptChanges();

                oMainRow = dsInput.Tables["INPUT_DOC_ATTACHMENTS"].NewRow();

                oMainRow["PROCESS_ID"] = 1;
                oMainRow["ASSO_TYPE"] = iAssociationType;
                // The share type is derived from the association type by oTools.
                oMainRow["SHARE_TYPE"] = oTools.GetDefaultCommentShareType(iAssociationType);
                // The attachment row carries no file: empty name and type, FILE_ID -1, and run and
                // routing ids of 0.
                oMainRow["FILE_NAME"] = "";
                oMainRow["FILE_ID"] = -1;
                oMainRow["FILE_TYPE"] = "";
                oMainRow["RUN_ID"] = 0;
                oMainRow["ROUTING_ID"] = 0;
                oMainRow["ROUTING_SUB_ID"] = 0;
                dsInput.Tables["INPUT_DOC_ATTACHMENTS"].Rows.Add(oMainRow);
                dsInput.AcceptChanges();


                // The warning shown in the catch is the message returned by the validation.
                if (oCDocument.ValidateAddAssoDocument(ref dsInput, true, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    throw new Exception(sMessage);
                }


                return 1;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
           
        }

        /// <summary>
        /// Runs a query of this form with its values as parameters (@p0, @p1 ...).
        /// </summary>
        private DataTable GetParamData(string sSql, params object[] aoValues)
        {
            // Opens a new connection for each call and disposes of the connection, command and
            // reader when done. Exceptions are not caught here; they reach the caller's catch.
            DataTable oDt = new DataTable();
            using (Npgsql.NpgsqlConnection oConn = new Npgsql.NpgsqlConnection(oTools.ConnectionString))
            using (Npgsql.NpgsqlCommand oCmd = new Npgsql.NpgsqlCommand(sSql, oConn))
            {
                for (int i = 0; i < aoValues.Length; i++)
                    oCmd.Parameters.Add(new Npgsql.NpgsqlParameter("p" + i.ToString(), aoValues[i] ?? DBNull.Value));
                oConn.Open();
                // DataTable.Load takes its columns from the reader, so column names match the
                // SELECT list.
                using (Npgsql.NpgsqlDataReader oRdr = oCmd.ExecuteReader())
                    oDt.Load(oRdr);
            }
            return oDt;
        }

        /// <summary>
        /// Finds the latest revision of a document by number and sheet. Returns 1 when found, 0
        /// with a message when not, -1 on failure.
        /// </summary>
        private int GetDocDetails(ref string rsDocNo, int iPFSettings, ref string rsSheetNo, ref int riDocID, ref int riIntRevNo, ref int riGenoKey, ref string rsOrderNo, ref int riOrderID, ref string rsClientRefNo, ref string rsErr)
        {
            DataTable oDt = null;
            try
            {
                // An empty sheet number makes "@p1 = ''" true, so any sheet matches. Sorting by
                // INT_REV_NO descending with LIMIT 1 takes the highest revision; for example,
                // revisions 0, 1 and 2 give the row with 2. The LEFT JOIN keeps documents with no
                // order, and their ORDER_NO becomes an empty string below.
                oDt = GetParamData("SELECT DI.IDOC_ID, DI.DOC_NO, DI.SHEET_NO, DI.INT_REV_NO, DI.GENO_KEY, DI.ORDER_ID, OM.ORDER_NO, DI.CLIENT_REF " +
                    "FROM DOC_INFO DI LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = DI.ORDER_ID " +
                    "WHERE DI.DOC_NO = @p0 AND (@p1 = '' OR DI.SHEET_NO = @p1) ORDER BY DI.INT_REV_NO DESC LIMIT 1", rsDocNo.Trim(), rsSheetNo.Trim());
                if (oDt.Rows.Count == 0)
                {
                    // When nothing is found, only the message is set and every other ref argument
                    // keeps the caller's value. The message quotes the number as typed, including
                    // any spaces.
                    rsErr = "Document '" + rsDocNo + "' does not exist.";
                    return 0;
                }
                DataRow oDr = oDt.Rows[0];
                // On success the ref arguments are replaced with the stored values, and the
                // callers then write them back into the text boxes.
                rsDocNo = oDr["DOC_NO"].ToString();
                rsSheetNo = oDr["SHEET_NO"].ToString();
                riDocID = oTools.ConvertToInt(oDr["IDOC_ID"]);
                riIntRevNo = oTools.ConvertToInt(oDr["INT_REV_NO"]);
                riGenoKey = oTools.ConvertToInt(oDr["GENO_KEY"]);
                riOrderID = oTools.ConvertToInt(oDr["ORDER_ID"]);
                rsOrderNo = oDr["ORDER_NO"].ToString();
                rsClientRefNo = oDr["CLIENT_REF"].ToString();
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "GetDocDetails", this.Name, "Document"); }
                catch { }
                // A database failure returns -1, which the callers log without showing it to the
                // user.
                return -1;
            }
        }

        /// <summary>
        /// A document takes one squad check: 0 with a message when one is already attached.
        /// </summary>
        private int CheckMultipleSquadCheck(int iParentDocID, ref string rsErr)
        {
            try
            {
                // COUNT(*) always returns exactly one row, so reading Rows[0] is valid even when
                // no association exists.
                DataTable oDt = GetParamData("SELECT COUNT(*) FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = @p0 AND ASSOCIATION_TYPE = 10", iParentDocID);
                if (oTools.ConvertToInt(oDt.Rows[0][0]) > 0)
                {
                    rsErr = "A squad check is already added for this document.";
                    // 0 makes the callers raise ApplicationException, so this message is shown to
                    // the user.
                    return 0;
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "CheckMultipleSquadCheck", this.Name, "Document"); }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Shows the level path of the selected genealogy under the tree.
        /// </summary>
        private void ShowGenealogyLevel()
        {
            try
            {
                // With no focused node the label keeps its previous text. A missing
                // GENEALOGY_COMBINATION column is swallowed by the empty catch.
                if (xtlGenealogy.FocusedNode == null)
                    return;
                lblDocLev.Text = xtlGenealogy.FocusedNode["GENEALOGY_COMBINATION"].ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Documents of a genealogy whose origin is a vendor start no workflow of their own.
        /// </summary>
        private void CheckGenealogyVendorOrgin()
        {
            try
            {
                // The flag is reset before the lookup so the result of an earlier genealogy does
                // not carry over. This method only disables the workflow controls; it never
                // re-enables them when the flag ends up false.
                bIsVendorOrigin = false;
                if (iDOC_GENO_Key <= 0)
                    return;
                DataTable oDt = GetParamData("SELECT DOM.DESCR FROM DP_LEVEL_DOC DL INNER JOIN DOC_ORG_MSTR DOM ON DOM.ID = DL.DOC_ORIGIN_CODE WHERE DL.GENO_KEY = @p0", iDOC_GENO_Key);
                // Only the first row is read, and the test is a case-insensitive substring match,
                // so an origin described as "Vendor Drawing" counts as vendor.
                if (oDt.Rows.Count > 0)
                    bIsVendorOrigin = oDt.Rows[0]["DESCR"].ToString().ToUpper().Contains("VENDOR");
                if (bIsVendorOrigin)
                {
                    lblGuidedAssign.Enabled = false;
                    chkStartWorkflow.Checked = false;
                    chkStartWorkflow.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "CheckGenealogyVendorOrgin", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Fills the empty properties of the current view with the values the caller handed in.
        /// </summary>
        private void InheritDocumentProps()
        {
            try
            {
                // A dataset with no table is skipped, because SetPropertyIfEmpty indexes
                // Tables[0].
                if (oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0)
                    return;
                // The sources are form fields; btnInherit_Click refreshes three of them from the
                // main document before calling this.
                SetPropertyIfEmpty("DOC_NO", sDocNumber, null);
                SetPropertyIfEmpty("DOC_DESCRIPTION", sDOCDESC, null);
                SetPropertyIfEmpty("SHEET_NO", sSHEETNO, null);
                SetPropertyIfEmpty("CLIENT_DOC_NO", sClientDocNumber, null);
                SetPropertyIfEmpty("VENDOR_DOC_NO", sVendorDocNumber, null);
                // ORDER_ID is filled only when an order id is positive, and then with the order
                // number as display text and the id, as text, as its internal value.
                if (iOrderID > 0)
                    SetPropertyIfEmpty("ORDER_ID", sOrderNo, iOrderID.ToString());
                // Accepting changes marks the inherited values as defaults rather than as pending
                // edits.
                oDsDOCpropCommon.AcceptChanges();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "InheritDocumentProps", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Writes a value into the given field's rows for the current view, but only into rows
        /// whose DEFAULT_VALUE is still empty. A null or empty value changes nothing. For example,
        /// a DOC_NO row already holding A-7 keeps it, while an empty one takes the new number.
        /// </summary>
        private void SetPropertyIfEmpty(string sFieldName, string sValue, string sInternal)
        {
            if (sValue == null || sValue.Length == 0)
                return;
            foreach (DataRow oDr in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + sFieldName + "' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString()))
            {
                // DBNull becomes an empty string, so rows holding DBNull are filled as well.
                if (oDr["DEFAULT_VALUE"].ToString().Length > 0)
                    continue;
                oDr["DEFAULT_VALUE"] = sValue;
                // A null internal value leaves DEFAULT_VALUE_INTERNAL as it was.
                if (sInternal != null)
                    oDr["DEFAULT_VALUE_INTERNAL"] = sInternal;
            }
        }

        private void btnInherit_Click(object sender, EventArgs e)
        {
            try
            {
                // The values of the main document are taken into the new one.
                if (iMainDocID <= 0)
                    return;
                // The latest revision of the main document supplies the values. Nothing happens if
                // the document has no rows.
                DataTable oDt = GetParamData("SELECT DOC_DESCRIPTION, CLIENT_DOC_NO, VENDOR_DOC_NO, ORDER_ID FROM DOC_INFO WHERE IDOC_ID = @p0 ORDER BY INT_REV_NO DESC LIMIT 1", iMainDocID);
                if (oDt.Rows.Count == 0)
                    return;
                // These form fields are overwritten even with empty strings, but
                // SetPropertyIfEmpty then skips those empty values. Fields that were already
                // filled are not changed by inheriting.
                sDOCDESC = oDt.Rows[0]["DOC_DESCRIPTION"].ToString();
                sClientDocNumber = oDt.Rows[0]["CLIENT_DOC_NO"].ToString();
                sVendorDocNumber = oDt.Rows[0]["VENDOR_DOC_NO"].ToString();
                InheritDocumentProps();
                // The grid view is refreshed so the newly filled values appear.
                grdviewDoc.RefreshData();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnInherit_Click", this.Name, "Document"); }
                catch { }
            }
        }

        private void btnPersonalFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // Lists the folders created by the user with the current login name, sorted by
                // folder name.
                DataTable oDt = GetParamData("SELECT PF.FOLDER_ID, PF.FOLDER_NAME FROM PERSONAL_FOLDER PF INNER JOIN USER_MSTR UM ON UM.LOGIN_ID = PF.CREATED_USER_ID WHERE UM.LOGIN_NAME = @p0 ORDER BY PF.FOLDER_NAME", oTools.LoginName);
                ContextMenuStrip oMenu = new ContextMenuStrip();
                foreach (DataRow oDr in oDt.Rows)
                {
                    ToolStripItem oItem = oMenu.Items.Add(oDr["FOLDER_NAME"].ToString());
                    // The folder id is stored as a boxed int in Tag, which is why the click
                    // handler can unbox it with (int).
                    oItem.Tag = oTools.ConvertToInt(oDr["FOLDER_ID"]);
                    oItem.Click += delegate (object oSender, EventArgs oArgs)
                    {
                        ToolStripItem oClicked = (ToolStripItem)oSender;
                        FolderID = (int)oClicked.Tag;
                        // Setting the text raises txtPersonalFolder_TextChanged, which ticks the
                        // folder checkbox and enables the clear button.
                        txtPersonalFolder.Text = oClicked.Text;
                    };
                }
                // An empty list still shows a menu, holding one disabled placeholder item.
                if (oMenu.Items.Count == 0)
                    oMenu.Items.Add("(no personal folder)").Enabled = false;
                // The menu opens just below the button, because the y offset equals the button's
                // height.
                oMenu.Show(btnPersonalFolder, new System.Drawing.Point(0, btnPersonalFolder.Height));
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnPersonalFolder_Click", this.Name, "Document"); }
                catch { }
            }
        }

        private void btnPersonalFolderClear_Click(object sender, EventArgs e)
        {
            // -1 is the value for no folder, matching the empty text. Clearing the text unticks
            // chkPersonalFolder through the TextChanged handler.
            FolderID = -1;
            txtPersonalFolder.Text = string.Empty;
        }

        private void txtPersonalFolder_TextChanged(object sender, EventArgs e)
        {
            // Both controls follow the text, so any non-empty folder name counts as a chosen
            // folder.
            chkPersonalFolder.Checked = txtPersonalFolder.Text.Length > 0;
            btnPersonalFolderClear.Enabled = txtPersonalFolder.Text.Length > 0;
        }

        private void btnSearchGenealogy_Click(object sender, EventArgs e)
        {
            TreeListNode oNode = null;
            DataView oDv = null;
            try
            {
                // The tree must be bound to a DataView, and the search text must not be blank;
                // otherwise nothing happens.
                oDv = xtlGenealogy.DataSource as DataView;
                if (oDv == null || cmbGenealogySearch.Text.Trim().Length == 0)
                    return;
                // Rows are scanned in the DataView's own order, with any RowFilter applied, and
                // the first case-insensitive substring match in GENEALOGY_COMBINATION wins. The
                // loop stops at that first match even if its GENO_KEY has no node in the tree.
                foreach (DataRowView oDrv in oDv)
                {
                    if (oDrv["GENEALOGY_COMBINATION"].ToString().IndexOf(cmbGenealogySearch.Text.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
                        continue;
                    oNode = xtlGenealogy.FindNodeByFieldValue("GENO_KEY", oDrv["GENO_KEY"]);
                    break;
                }
                if (oNode == null)
                {
                    MessageBox.Show("No document class matches '" + cmbGenealogySearch.Text.Trim() + "'.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                xtlGenealogy.Selection.Clear();
                xtlGenealogy.SetFocusedNode(oNode);
                oNode.Selected = true;
                xtlGenealogy.MakeNodeVisible(oNode);
                // The focused genealogy becomes iDOC_GENO_Key. If the key does not parse, TryParse
                // sets it to 0.
                int.TryParse(oNode["GENO_KEY"].ToString(), out iDOC_GENO_Key);
                xtlGenealogy_Checkparent();
                // After the genealogy changes, SelectCheckEdit re-resolves the view and ticks its
                // option box.
                SelectCheckEdit();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnSearchGenealogy_Click", this.Name, "Document"); }
                catch { }
            }
        }

        private void cmbGenealogySearch_TextUpdate(object sender, EventArgs e)
        {
            DataView oDv = xtlGenealogy.DataSource as DataView;
            try
            {
                if (oDv == null)
                    return;
                // Clearing Items can change the combo box's text and caret, so both are saved
                // first and restored afterwards.
                string sText = cmbGenealogySearch.Text;
                int iCaret = cmbGenealogySearch.SelectionStart;
                cmbGenealogySearch.Items.Clear();
                foreach (DataRowView oDrv in oDv)
                {
                    // An empty search text leaves the suggestion list empty. Genealogies that
                    // share a combination text appear once for each row.
                    if (sText.Length > 0 && oDrv["GENEALOGY_COMBINATION"].ToString().IndexOf(sText, StringComparison.OrdinalIgnoreCase) >= 0)
                        cmbGenealogySearch.Items.Add(oDrv["GENEALOGY_COMBINATION"].ToString());
                }
                cmbGenealogySearch.Text = sText;
                cmbGenealogySearch.SelectionStart = iCaret;
            }
            catch
            {
            }
        }

        private void cmbGenealogySearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Marking the key as handled stops further processing of Enter, and the search
                // runs exactly as if the button had been clicked.
                e.Handled = true;
                btnSearchGenealogy_Click(sender, e);
            }
        }

        /// <summary>
        /// Setting Handled in KeyPress suppresses the character that Enter would otherwise produce.
        /// </summary>
        private void cmbGenealogySearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is taken by KeyDown, so it does not reach the form's accept button.
            if (e.KeyChar == (char)Keys.Enter)
                e.Handled = true;
        }

        private void cmbGenealogySearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape clears only the text; the current tree selection and iDOC_GENO_Key are left
            // unchanged.
            if (e.KeyCode == Keys.Escape)
                cmbGenealogySearch.Text = string.Empty;
        }

        private void chkPartBasedGenealogys_CheckedChanged(object sender, EventArgs e)
        {
            DataView oDv = xtlGenealogy.DataSource as DataView;
            try
            {
                // Part based: only the genealogies that hold documents of parts are listed.
                if (oDv == null || !oDv.Table.Columns.Contains("OBJECT"))
                    return;
                // The filter is set on the DataView the tree is bound to, so it also limits the
                // genealogy search and its suggestion list. Unticking clears the filter and shows
                // every row again.
                oDv.RowFilter = chkPartBasedGenealogys.Checked ? "OBJECT = 1" : string.Empty;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "chkPartBasedGenealogys_CheckedChanged", this.Name, "Document"); }
                catch { }
            }
        }
    }
}
