using System;
using System.Windows.Forms;
using Nucleus_GateWay;
using Workflow; using cWorkFlow = Workflow.cWorkFlow;
using Shared;
using Utilities;
using System.Data;

namespace Document
{
    public partial class frmAddDocument : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills the first table of oDsDOCpropCommon from the rows of oDsPFProperties2Inherit, one
        /// switch case per known property name, and edits the rows in place. Nothing happens unless
        /// both datasets have a first table with at least one row. Rows are handled in table order,
        /// and some cases read values that earlier cases wrote, so the order of the inherited rows
        /// can change the result. Any exception stops the loop, shows its message and is logged.
        /// </summary>
        private void InheritPFDocProperties(DataSet oDsDOCpropCommon, DataSet oDsPFProperties2Inherit)
        {
            string sErrorDesc = string.Empty;
            DataRow[] oRecords = null;
            string sPropValInt = string.Empty, sPropValDesc = string.Empty, sColumnName = string.Empty, sFieldName = string.Empty;
            string[] sWSystemObjectPropNames = new string[1];
            DataSet oDsProperties = new DataSet();
            string sExistingValue = string.Empty;
            int SelectedIndexval = 0;
            string sTableAlias = string.Empty;
            string sPROPERTY_NAME = string.Empty;
            string sKeyInfo = string.Empty;
            try
            {
                // The outer guard makes an empty or missing inherited set a no-op; the inner guard
                // does the same for a property table with nothing to fill.
                if (oDsPFProperties2Inherit != null && oDsPFProperties2Inherit.Tables.Count > 0 && oDsPFProperties2Inherit.Tables[0].Rows.Count > 0)
                {
                    if (oDsDOCpropCommon != null && oDsDOCpropCommon.Tables.Count > 0 && oDsDOCpropCommon.Tables[0].Rows.Count > 0)
                    {
                        // ORIGIN_NAME reads the internal value of the DOC_ORIGIN_TYPE row from the
                        // property table. A DOC_ORIGIN_TYPE row placed earlier in this table
                        // therefore passes its newly written code into the later ORIGIN_NAME
                        // lookup, and one placed later does not.
                        for (int iCounter = 0; iCounter < oDsPFProperties2Inherit.Tables[0].Rows.Count; iCounter++)
                        {
                            // Cleared for each row. A blank PROPERTY_NAME skips the row entirely,
                            // so these values are only used after the assignment below.
                            sColumnName = "";
                            sPROPERTY_NAME = "";
                            // A DBNull cell converts to an empty string through ToString, so the
                            // length test skips DBNull as well as blank or whitespace-only names.
                            if (oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["PROPERTY_NAME"] != null && oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["PROPERTY_NAME"].ToString().Trim().Length > 0)
                            {
                                // The property name also serves as the target FIELD_NAME. The
                                // GENEALOGY_STRING, ORDER_NO and ORIGIN_NAME cases then point
                                // sColumnName at a different field.
                                sColumnName = sPROPERTY_NAME = oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["PROPERTY_NAME"].ToString().Trim();
                                // The trimmed description is what the cases write to
                                // DEFAULT_VALUE. The trimmed key value goes to
                                // DEFAULT_VALUE_INTERNAL only in the cases that use it, and some
                                // cases fill it first through GetPropertyKeyValue.
                                sPropValDesc = oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["PROPERTY_VALUE_DESC"].ToString().Trim();
                                sPropValInt = oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["PROPERTY_KEY_VALUE"].ToString().Trim();
                                switch (sPROPERTY_NAME)
                                {
                                    case "GENEALOGY_STRING":
                                        // Applies only when SelectedIndex is 0 and both iTaksID
                                        // and iDocGenKey are positive. In any other state the
                                        // genealogy row is left as it is.
                                        if (SelectedIndex == 0 && iTaksID > 0 && iDocGenKey > 0)
                                        {
                                            // Looks up the internal key only when a description
                                            // came in without one. The key is written back through
                                            // the ref arguments, and -1 is passed as the last
                                            // argument, as in every lookup here except
                                            // ORIGIN_NAME.
                                            if (sPropValDesc.Length > 0 && sPropValInt.Length == 0)
                                            {
                                                DocumentTools oDocTools = new DocumentTools(ref oTools);
                                                oDocTools.GetPropertyKeyValue(sPROPERTY_NAME, ref sPropValDesc, ref sPropValInt, ref sKeyInfo, -1);
                                            }


                                            // The genealogy value is stored under the GENO_KEY
                                            // field, not under the property's own name.
                                            sColumnName = "GENO_KEY";
                                            // Unlike the other cases, this filter has no VIEW_ID
                                            // or VIEW_TYPE terms. It takes the first GENO_KEY row
                                            // in the table, whatever view that row belongs to.
                                            oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "'");
                                            if (oRecords != null && oRecords.Length > 0)
                                                sExistingValue = oRecords[0]["DEFAULT_VALUE"].ToString();
                                            // Fill-if-empty: when the GENO_KEY row already has a
                                            // DEFAULT_VALUE, neither column is changed.
                                            if (sExistingValue == string.Empty)
                                                if (oRecords != null && oRecords.Length > 0)
                                                {
                                                    oRecords[0]["DEFAULT_VALUE"] = sPropValDesc;
                                                    oRecords[0]["DEFAULT_VALUE_INTERNAL"] = sPropValInt;
                                                }
                                        }
                                        break;
                                    case "DOC_STATUS":
                                        // The comparison is exact and case-sensitive. Any other
                                        // status text, including "released", leaves the checkbox
                                        // and iAddAsRel as they were.
                                        if (sPropValDesc == "Released")
                                        {
                                            // A new document for a release transmittal is always
                                            // added unchecked, even when the inherited status is
                                            // Released.
                                            if (bNewDocForReleaseTransmittal == true)
                                            {
                                                chkAddAsReleased.Checked = false;
                                                iAddAsRel = 0;
                                            }
                                            else
                                            {
                                                chkAddAsReleased.Checked = true;
                                                iAddAsRel = 1;
                                            }
                                        }
                                        break;
                                    case "DOC_NO":
                                    case "CLIENT_DOC_NO":
                                    case "VENDOR_DOC_NO":
                                        // Selected before the branch because both branches write
                                        // to the same row. Document numbers get no key lookup, and
                                        // the description text goes into both columns.
                                        oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                        // With SelectedIndex 0 and a positive iTaksID, an existing
                                        // number is kept and only an empty one is filled. In every
                                        // other state the inherited number overwrites whatever the
                                        // row holds.
                                        if (SelectedIndex == 0 && iTaksID > 0)
                                        {
                                            if (oRecords != null && oRecords.Length > 0)
                                                sExistingValue = oRecords[0]["DEFAULT_VALUE"].ToString();
                                            if (sExistingValue == string.Empty)
                                            {
                                                if (oRecords != null && oRecords.Length > 0)
                                                {
                                                    oRecords[0]["DEFAULT_VALUE"] = sPropValDesc;
                                                    oRecords[0]["DEFAULT_VALUE_INTERNAL"] = sPropValDesc;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (oRecords != null && oRecords.Length > 0)
                                            {
                                                oRecords[0]["DEFAULT_VALUE"] = sPropValDesc;
                                                oRecords[0]["DEFAULT_VALUE_INTERNAL"] = sPropValDesc;
                                            }
                                        }
                                        break;
                                    case "MAIL_DIRECTION":
                                        // DEFAULT_VALUE is always overwritten when the row exists.
                                        // The internal value changes only for the two recognised
                                        // directions.
                                        oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                        if (oRecords != null && oRecords.Length > 0)
                                        {
                                            oRecords[0]["DEFAULT_VALUE"] = sPropValDesc;
                                            // ToUpper makes the test case-insensitive, so
                                            // "outgoing" gives 1 and "Incoming" gives 0. A value
                                            // such as "Both" updates the display text but leaves
                                            // DEFAULT_VALUE_INTERNAL as it was.
                                            if (sPropValDesc.ToUpper() == "OUTGOING")
                                                oRecords[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                                            else if (sPropValDesc.ToUpper() == "INCOMING")
                                                oRecords[0]["DEFAULT_VALUE_INTERNAL"] = 0;
                                            // Called only when the row was found, and after both
                                            // columns are written.
                                            MailDirectionChanged();
                                        }
                                        break; 
                                    case "REPLY_REQUIRED":
                                        oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                        if (oRecords != null && oRecords.Length > 0)
                                        {
                                            oRecords[0]["DEFAULT_VALUE"] = sPropValDesc;
                                            // Unlike MAIL_DIRECTION, this match is case-sensitive.
                                            // "yes" updates the text but leaves the internal value
                                            // unchanged.
                                            if (sPropValDesc == "Yes")
                                                oRecords[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                                            else if (sPropValDesc == "No")
                                                oRecords[0]["DEFAULT_VALUE_INTERNAL"] = 0;
                                            // Runs after the reply flag is written and only when
                                            // the REPLY_REQUIRED row exists.
                                            SetDateForCorrespondance();
                                        }
                                        break;
                                    case "ORDER_NO":
                                        // Both branches resolve the key and write to the ORDER_ID
                                        // field. The first branch fills only an empty row; the
                                        // second overwrites the row.
                                        if (SelectedIndex == 0 && iTaksID > 0)
                                        {
                                            if (sPropValDesc.Length > 0 && sPropValInt.Length == 0)
                                            {
                                                DocumentTools oDocTools = new DocumentTools(ref oTools);
                                                oDocTools.GetPropertyKeyValue(sPROPERTY_NAME, ref sPropValDesc, ref sPropValInt, ref sKeyInfo, -1);
                                            }

                                            // The order number is stored in the ORDER_ID row, with
                                            // the description as display text and the resolved key
                                            // as internal value.
                                            sColumnName = "ORDER_ID";
                                            oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecords != null && oRecords.Length > 0)
                                                sExistingValue = oRecords[0]["DEFAULT_VALUE"].ToString();
                                            if (sExistingValue == string.Empty)
                                                if (oRecords != null && oRecords.Length > 0)
                                                {
                                                    oRecords[0]["DEFAULT_VALUE"] = sPropValDesc;
                                                    oRecords[0]["DEFAULT_VALUE_INTERNAL"] = sPropValInt;
                                                }

                                        }
                                        else
                                        {
                                            if (sPropValDesc.Length > 0 && sPropValInt.Length == 0)
                                            {
                                                DocumentTools oDocTools = new DocumentTools(ref oTools);
                                                oDocTools.GetPropertyKeyValue(sPROPERTY_NAME, ref sPropValDesc, ref sPropValInt, ref sKeyInfo, -1);
                                            }

                                            sColumnName = "ORDER_ID";
                                            oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecords != null && oRecords.Length > 0)
                                            {
                                                oRecords[0]["DEFAULT_VALUE"] = sPropValDesc;
                                                oRecords[0]["DEFAULT_VALUE_INTERNAL"] = sPropValInt;
                                            }
                                        }
                                        break;
                                    case "DOC_ORIGIN_TYPE":
                                        // Unlike the other cases, the lookup runs whenever a
                                        // description is present, even when PROPERTY_KEY_VALUE
                                        // already supplied a key.
                                        if (sPropValDesc.Length > 0)
                                        {
                                            DocumentTools oDocTools = new DocumentTools(ref oTools);
                                            oDocTools.GetPropertyKeyValue(sPROPERTY_NAME, ref sPropValDesc, ref sPropValInt, ref sKeyInfo, -1);
                                            oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecords != null && oRecords.Length > 0)
                                            {
                                                // The row is written only when a key is present
                                                // after the lookup. Otherwise the row keeps its
                                                // previous values, so an unresolved origin type
                                                // never clears it.
                                                if (sPropValInt != "")
                                                {
                                                    oRecords[0]["DEFAULT_VALUE"] = sPropValDesc;
                                                    oRecords[0]["DEFAULT_VALUE_INTERNAL"] = sPropValInt;
                                                }
                                            }
                                        }
                                        break;
                                    case "ORIGIN_NAME":
                                        // -1 means no DOC_ORIGIN_TYPE row was found, and with that
                                        // value the lookup below is skipped.
                                        int iCode = -1;
                                        sColumnName = "DOC_ORIGIN_TYPE";
                                        oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                        if (oRecords != null && oRecords.Length > 0)
                                        {
                                            // Reads the current internal value of the origin type
                                            // row, which a DOC_ORIGIN_TYPE row earlier in this
                                            // loop may just have written.
                                            iCode = oTools.ConvertToInt(oRecords[0]["DEFAULT_VALUE_INTERNAL"].ToString());

                                        }
                                        // For example, if the origin type row holds internal value
                                        // "3", iCode is 3 and is passed to the lookup as the last
                                        // argument. If there is no such row, iCode stays -1 and
                                        // DOC_ORIGIN is not touched.
                                        if (sPropValDesc.Length > 0 && iCode > -1)
                                        {
                                            DocumentTools oDocTools = new DocumentTools(ref oTools);
                                            oDocTools.GetPropertyKeyValue(sPROPERTY_NAME, ref sPropValDesc, ref sPropValInt, ref sKeyInfo, iCode);

                                            // The origin name is written to the DOC_ORIGIN field,
                                            // not to a field named after the property.
                                            sColumnName = "DOC_ORIGIN";
                                            oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecords != null && oRecords.Length > 0)
                                            {
                                                if (sPropValInt != "")
                                                {
                                                    oRecords[0]["DEFAULT_VALUE"] = sPropValDesc;
                                                    oRecords[0]["DEFAULT_VALUE_INTERNAL"] = sPropValInt;
                                                }
                                                else
                                                {
                                                    // Unlike DOC_ORIGIN_TYPE, a name that resolves to no
                                                    // key clears both columns, so no stale origin
                                                    // remains next to a new origin type.
                                                    oRecords[0]["DEFAULT_VALUE"] = "";
                                                    oRecords[0]["DEFAULT_VALUE_INTERNAL"] = "";
                                                }
                                            }
                                        }
                                        break;
                                    case "WF_TEAM_NAME":
                                        // Workflow fields change only when PreventWorkflow is not
                                        // 1 and the form is not adding a document for a release
                                        // transmittal.
                                        if (!(this.PreventWorkflow == 1))
                                        {
                                            if (!bNewDocForReleaseTransmittal)
                                            {
                                                if (sPropValDesc.Length > 0 && sPropValInt.Length == 0)
                                                {
                                                    DocumentTools oDocTools = new DocumentTools(ref oTools);
                                                    oDocTools.GetPropertyKeyValue(sPROPERTY_NAME, ref sPropValDesc, ref sPropValInt, ref sKeyInfo, -1);
                                                }
                                                // The two name fields and the two id fields always
                                                // get the same values. The id comes from
                                                // oTools.ConvertToInt on the key string.
                                                sWFTEAMNAME = sPropValDesc;
                                                sWf_name = sPropValDesc;
                                                iWFTEAMID = oTools.ConvertToInt(sPropValInt);
                                                iWf_id = oTools.ConvertToInt(sPropValInt);
                                            }
                                        }
                                        break;
                                    default:
                                        // A CHAR_ property is copied only when its TABLE_ALIAS is
                                        // exactly CUSTOM_OBJECT_CHAR_DETAILS, and then both
                                        // columns are set. CHAR_ rows with any other alias are
                                        // ignored.
                                        if (sPROPERTY_NAME.StartsWith("CHAR_"))
                                        {
                                            if (oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["TABLE_ALIAS"].ToString().Equals("CUSTOM_OBJECT_CHAR_DETAILS"))
                                            {
                                                oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                                if (oRecords != null && oRecords.Length > 0)
                                                {
                                                    sErrorDesc = string.Empty;
                                                    oRecords[0]["DEFAULT_VALUE"] = sPropValDesc;
                                                    oRecords[0]["DEFAULT_VALUE_INTERNAL"] = sPropValInt;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other property name copies only the description
                                            // into DEFAULT_VALUE. DEFAULT_VALUE_INTERNAL keeps its
                                            // value.
                                            oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecords != null && oRecords.Length > 0)
                                            {
                                                oRecords[0]["DEFAULT_VALUE"] = sPropValDesc;
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                        // AcceptChanges makes the current values the original ones and marks every
                        // row Unchanged, so later change tracking no longer sees these edits as
                        // modifications. It is reached only when the loop completes; after an
                        // exception, the rows already written stay as pending changes.
                        oDsDOCpropCommon.AcceptChanges();

                    }

                }
            }
            catch (Exception err)
            {
                // The user sees the message first, then the full exception is logged. The inner
                // try discards any failure of the logger so nothing escapes this handler.
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "InheritPFDocProps", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                oRecords = null;
            }
        }

        /// <summary>
        /// Looks up the LOV_ID of a custom list entry by the characteristic's field name and the
        /// entry's display text. It returns 1 and sets sLovId from the first matching row, or
        /// returns -1 when nothing matches or any step throws. On -1, sLovId keeps the value the
        /// caller passed in.
        /// </summary>
        private int GetLovIdWhileInheriting(string sCharId, string sLovDisplay, ref string sLovId)
        {
            int iResult = -1;
            DataSet dsLov = new DataSet();
            string[] sSQL = new string[1];
            string sErrorDesc = string.Empty;
            try
            {
                // Both values pass through oTools.CompileSQL and are placed in N'' Unicode
                // literals. The join ties each list entry to its characteristic through CHAR_ID.
                sSQL[0] = string.Format(@"*,SELECT LOV_ID FROM CUSTOM_LOV_MSTR CLM 
                                                  INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID=CCM.CHAR_ID
                                                  WHERE CCM.FIELD_NAME=N'{0}' and CLM.LOV_DISPLAY=N'{1}'", oTools.CompileSQL(sCharId), oTools.CompileSQL(sLovDisplay));

                // A GetData result below 1 becomes an exception, and the catch turns it into -1.
                // The rows land in the form field oDsAddLovID, not in the local dsLov.
                if (oTools.GetData(oTools.Native, sSQL, ref oDsAddLovID, ref sErrorDesc) < 1) throw new ApplicationException(sErrorDesc);
                if (oDsAddLovID != null && oDsAddLovID.Tables.Count > 0 && oDsAddLovID.Tables[0].Rows.Count > 0)
                {
                    // When several entries share the same display text, only the first row
                    // returned is used.
                    sLovId = oDsAddLovID.Tables[0].Rows[0]["LOV_ID"].ToString();
                    iResult = 1;
                }
                return iResult;
            }
            catch (Exception)
            {
                return -1;
            }

        }


        /// <summary>
        /// Rolls inherited values back, or moves them forward, in the first table of
        /// oDsDOCpropCommon. For each row it compares the new value PROPERTY_VALUE with what the
        /// view-filtered property row currently shows. If they are equal, the value from the
        /// snapshot oDsDOCpropCommonOLD is restored; otherwise the new value is written. Rows are
        /// edited in place, and the ref parameter itself is not reassigned.
        /// </summary>
        private void UN_InheritPFDocPropsNew(DataSet oDsDOCpropCommonOLD, ref DataSet oDsDOCpropCommon, DataSet oDsPFProperties2Inherit)
        {
            DataRow[] oRecords = null;
            DataRow[] oRecordsOLD = null;
            DataRow[] OldRecords = null;
            string sErrorDesc = string.Empty, sSQL = string.Empty, sPropVal = string.Empty, sPropKeyVal = string.Empty;
            string sDefStr = string.Empty, sFieldName = string.Empty, sOldPKeyVal = string.Empty, sColumnNameOLD = string.Empty;
            int iOldPKeyVal = -1;
            string PFProp = string.Empty, sNewPVal = string.Empty, sOldPVal = string.Empty, sColumnName = string.Empty, sOldColumn = string.Empty;

            string[] sWSystemObjectPropNames = new string[1];
            DataSet oDsProperties = new DataSet();
            string sPrID = string.Empty;
            try
            {
                // Empty or missing inputs make the method a no-op, as in InheritPFDocProperties.
                if (oDsPFProperties2Inherit != null && oDsPFProperties2Inherit.Tables.Count > 0 && oDsPFProperties2Inherit.Tables[0].Rows.Count > 0)
                {
                    if (oDsDOCpropCommon != null && oDsDOCpropCommon.Tables.Count > 0 && oDsDOCpropCommon.Tables[0].Rows.Count > 0)
                    {
                        for (int iCounter = 0; iCounter < oDsPFProperties2Inherit.Tables[0].Rows.Count; iCounter++)
                        {
                            // Reset per row so a blank PROPERTY_COLUMN_NAME cannot reuse the
                            // previous row's case label.
                            sDefStr = string.Empty;
                            if (oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["PROPERTY_COLUMN_NAME"] != null && oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["PROPERTY_COLUMN_NAME"].ToString().Trim().Length > 0)
                            {
                                // The column name has three roles: sDefStr picks the switch case,
                                // sColumnName targets most writes, and sOldColumn is the field
                                // used for the two comparison lookups.
                                string sSOColName = oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["PROPERTY_COLUMN_NAME"].ToString().Trim();
                                sDefStr = sSOColName;
                                sColumnName = sSOColName;
                                sOldColumn = sSOColName;
                                sNewPVal = oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["PROPERTY_VALUE"].ToString().Trim();

                                // Genealogy rows carry a display style code. The comparison field
                                // becomes GENO_KEY, and the code is swapped for the matching
                                // genealogy string so it can be compared with the displayed value.
                                if (sOldColumn == "GEN_STR_DISP_STYLE_CODE")
                                {
                                    sOldColumn = "GENO_KEY";
                                    sWSystemObjectPropNames[0] = "*,SELECT GENEALOGY_STRING FROM GENEALOGY WHERE GEN_STR_DISP_STYLE_CODE = N'" + oTools.CompileSQL(sNewPVal) + "' ";
                                    // The swap happens only when GetData returns a positive result
                                    // and at least one row. Otherwise sNewPVal stays as the raw
                                    // style code.
                                    if (oTools.GetData(oTools.Native, sWSystemObjectPropNames, ref oDsProperties, ref sErrorDesc) > 0 && oDsProperties != null && oDsProperties.Tables.Count > 0 && oDsProperties.Tables[0].Rows.Count > 0)
                                    {
                                        sNewPVal = oDsProperties.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString().Trim();
                                    }

                                }
                                // Origin and order values are compared against the DOC_ORIGIN and
                                // ORDER_ID rows, which are the fields InheritPFDocProperties
                                // writes for these properties.
                                if (sOldColumn == "ORIGIN_NAME")
                                {
                                    sOldColumn = "DOC_ORIGIN";
                                }
                                if (sOldColumn == "ORDER_NO")
                                {
                                    sOldColumn = "ORDER_ID";
                                }
                                // Current displayed value, read from the row for the form's
                                // current view and view type.
                                oRecords = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME= '" + oTools.CompileSQL(sOldColumn) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                if (oRecords != null && oRecords.Length > 0)
                                    sPropVal = oRecords[0]["DEFAULT_VALUE"].ToString();

                                // The snapshot is searched by FIELD_NAME only, with no view
                                // filter, so its first row with that name supplies the old values.
                                OldRecords = oDsDOCpropCommonOLD.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sOldColumn) + "'");
                                if (OldRecords != null && OldRecords.Length > 0)
                                {
                                    sOldPVal = OldRecords[0]["DEFAULT_VALUE"].ToString();
                                    // int.TryParse sets iOldPKeyVal to 0 when parsing fails. For
                                    // example, an empty old internal value gives 0, which the
                                    // MAIL_DIRECTION and ORDER_NO cases then use.
                                    int.TryParse(OldRecords[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iOldPKeyVal);
                                }
                                // The switch uses the original column name, so the remapping above
                                // only changes which rows were read for the comparison.
                                switch (sDefStr)
                                {
                                    // Genealogy rows only serve the lookup above; this case writes
                                    // nothing.
                                    case "GEN_STR_DISP_STYLE_CODE":
                                        break;

                                    case "DOC_STATUS":
                                        // This method expects a numeric status where 1 means
                                        // released, while InheritPFDocProperties tests the text
                                        // "Released". The checkbox logic is the same in both.
                                        if (oTools.ConvertToInt(sNewPVal) == 1)
                                        {
                                            if (bNewDocForReleaseTransmittal == true)
                                            {
                                                chkAddAsReleased.Checked = false;
                                                iAddAsRel = 0;
                                            }
                                            else
                                            {
                                                chkAddAsReleased.Checked = true;
                                                iAddAsRel = 1;
                                            }
                                        }
                                        break;
                                    // DOC_NO has no case in this switch. It goes to the default
                                    // path, which changes only DEFAULT_VALUE.
                                    case "CLIENT_DOC_NO":
                                    case "VENDOR_DOC_NO":
                                        if (sNewPVal == sPropVal)
                                        {
                                            oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                            {
                                                // The old display text is written to both columns,
                                                // just as the inherit path writes the description to
                                                // both.
                                                oRecordsOLD[0]["DEFAULT_VALUE"] = sOldPVal;
                                                oRecordsOLD[0]["DEFAULT_VALUE_INTERNAL"] = sOldPVal;
                                            }
                                        }
                                        else
                                        {
                                            oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                            {
                                                oRecordsOLD[0]["DEFAULT_VALUE"] = sNewPVal;
                                                oRecordsOLD[0]["DEFAULT_VALUE_INTERNAL"] = sNewPVal;
                                            }
                                        }
                                        break;
                                    case "MAIL_DIRECTION":
                                        // When the new value matches the display, the direction is
                                        // rebuilt from the snapshot's internal value. Otherwise it
                                        // is rebuilt from the new value.
                                        if (sNewPVal == sPropVal)
                                        {
                                            oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                            {
                                                // The display text comes from the old internal value:
                                                // 1 gives "Outgoing" and anything else "Incoming".
                                                oRecordsOLD[0]["DEFAULT_VALUE"] = (iOldPKeyVal == 1 ? "Outgoing" : "Incoming");
                                                oRecordsOLD[0]["DEFAULT_VALUE_INTERNAL"] = iOldPKeyVal;
                                                MailDirectionChanged();
                                            }
                                        }
                                        else
                                        {
                                            oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                            {
                                                // For example, sNewPVal "1" gives "Outgoing" with
                                                // internal "1". Any value that oTools.ConvertToInt
                                                // does not turn into 1 gives "Incoming", while the
                                                // raw string is still stored as the internal value.
                                                oRecordsOLD[0]["DEFAULT_VALUE"] = (oTools.ConvertToInt(sNewPVal) == 1 ? "Outgoing" : "Incoming");
                                                oRecordsOLD[0]["DEFAULT_VALUE_INTERNAL"] = sNewPVal;
                                                // Both branches call MailDirectionChanged after
                                                // writing, but only when the row exists.
                                                MailDirectionChanged();
                                            }

                                        }
                                        break;
                                    case "ORDER_NO":
                                        // The comparison uses the ORDER_ID row's display value,
                                        // because sOldColumn was remapped above.
                                        if (sNewPVal == sPropVal)
                                        {
                                            sColumnName = "ORDER_ID";
                                            oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                            {
                                                oRecordsOLD[0]["DEFAULT_VALUE"] = sOldPVal;
                                                // The ORDER_ID row gets back the snapshot's display
                                                // text and its parsed internal key, which is 0 if
                                                // the snapshot value did not parse.
                                                oRecordsOLD[0]["DEFAULT_VALUE_INTERNAL"] = iOldPKeyVal;
                                            }
                                        }
                                        else
                                        {
                                            // This branch writes to the ORDER_NO row, not
                                            // ORDER_ID, and it uses the form's own sOrderNo and
                                            // iOrderID rather than sNewPVal.
                                            sColumnName = "ORDER_NO";
                                            oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                            {
                                                oRecordsOLD[0]["DEFAULT_VALUE"] = sOrderNo;
                                                oRecordsOLD[0]["DEFAULT_VALUE_INTERNAL"] = iOrderID;
                                            }

                                        }
                                        break;
                                    case "ORIGIN_NAME":
                                        if (sNewPVal == sPropVal)
                                        {
                                            sColumnName = "DOC_ORIGIN";
                                            oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                            {
                                                // The origin code is resolved from the snapshot name
                                                // through GetOriginCode, which fills sPropKeyVal by
                                                // ref.
                                                GetOriginCode(sOldPVal, ref sPropKeyVal);
                                                if (sPropKeyVal != "")
                                                {
                                                    oRecordsOLD[0]["DEFAULT_VALUE"] = sOldPVal;
                                                    oRecordsOLD[0]["DEFAULT_VALUE_INTERNAL"] = sPropKeyVal;
                                                }
                                                else
                                                {
                                                    // A name that resolves to no code clears both
                                                    // columns instead of keeping a name without a code.
                                                    oRecordsOLD[0]["DEFAULT_VALUE"] = "";
                                                    oRecordsOLD[0]["DEFAULT_VALUE_INTERNAL"] = "";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            sColumnName = "DOC_ORIGIN";
                                            oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                            if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                            {
                                                // The else branch resolves and writes the new origin
                                                // name instead of the snapshot one, with the same
                                                // clear-on-no-code rule.
                                                GetOriginCode(sNewPVal, ref sPropKeyVal);
                                                if (sPropKeyVal != "")
                                                {
                                                    oRecordsOLD[0]["DEFAULT_VALUE"] = sNewPVal;
                                                    oRecordsOLD[0]["DEFAULT_VALUE_INTERNAL"] = sPropKeyVal;
                                                }
                                                else
                                                {
                                                    oRecordsOLD[0]["DEFAULT_VALUE"] = "";
                                                    oRecordsOLD[0]["DEFAULT_VALUE_INTERNAL"] = "";
                                                }
                                            }
                                        }
                                        break;
                                    case "WF_TEAM_NAME":
                                        if (sNewPVal == sPropVal)
                                        {
                                            // As in InheritPFDocProperties, workflow fields are
                                            // left alone for release transmittals or when
                                            // PreventWorkflow is 1.
                                            if (!bNewDocForReleaseTransmittal)
                                            {
                                                if (!(this.PreventWorkflow == 1))
                                                {
                                                    cWorkFlow oWF = new cWorkFlow(ref oTools);
                                                    DataSet oDsInfo = null;
                                                    string sErrorInfo = string.Empty;
                                                    // The team is looked up by name. The fields change
                                                    // only if GetTeamInfo returns at least one row, so
                                                    // an unknown team name keeps the current team.
                                                    oWF.GetTeamInfo(sOldPVal, ref oDsInfo, ref sErrorInfo);
                                                    if (oDsInfo != null && oDsInfo.Tables.Count > 0 && oDsInfo.Tables[0].Rows.Count > 0)
                                                    {
                                                        sWFTEAMNAME = sOldPVal;
                                                        sWf_name = sOldPVal;
                                                        // The id is taken from WF_TEAM_ID of the first
                                                        // returned row. If it cannot be parsed, TryParse
                                                        // writes 0 to both id fields.
                                                        int.TryParse(oDsInfo.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWFTEAMID);
                                                        int.TryParse(oDsInfo.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWf_id);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!bNewDocForReleaseTransmittal)
                                            {
                                                if (!(this.PreventWorkflow == 1))
                                                {
                                                    cWorkFlow oWF = new cWorkFlow(ref oTools);
                                                    DataSet oDsInfo = null;
                                                    string sErrorInfo = string.Empty;
                                                    // Same lookup as above, but with the new team name,
                                                    // so the new name and its id are applied only when
                                                    // the team exists.
                                                    oWF.GetTeamInfo(sNewPVal, ref oDsInfo, ref sErrorInfo);
                                                    if (oDsInfo != null && oDsInfo.Tables.Count > 0 && oDsInfo.Tables[0].Rows.Count > 0)
                                                    {
                                                        sWFTEAMNAME = sNewPVal;
                                                        sWf_name = sNewPVal;
                                                        int.TryParse(oDsInfo.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWFTEAMID);
                                                        int.TryParse(oDsInfo.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWf_id);
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    default:
                                        if (sDefStr.StartsWith("CHAR_"))
                                        {
                                            if (sNewPVal == sPropVal)
                                            {
                                                // This test uses TABLE_PREFIX, including the
                                                // trailing dot, whereas InheritPFDocProperties tests
                                                // TABLE_ALIAS. CHAR_ rows with any other prefix are
                                                // skipped, and only DEFAULT_VALUE is ever written.
                                                if (oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["TABLE_PREFIX"].ToString().Equals("CUSTOM_OBJECT_CHAR_DETAILS."))
                                                {
                                                    oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                                    if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                                    {
                                                        oRecordsOLD[0]["DEFAULT_VALUE"] = sOldPVal;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (oDsPFProperties2Inherit.Tables[0].Rows[iCounter]["TABLE_PREFIX"].ToString().Equals("CUSTOM_OBJECT_CHAR_DETAILS."))
                                                {
                                                    oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                                    if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                                    {
                                                        oRecordsOLD[0]["DEFAULT_VALUE"] = sNewPVal;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Non-CHAR properties without their own case follow
                                            // the same restore-or-apply rule, changing
                                            // DEFAULT_VALUE only.
                                            if (sNewPVal == sPropVal)
                                            {
                                                oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                                if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                                {
                                                    oRecordsOLD[0]["DEFAULT_VALUE"] = sOldPVal;
                                                }
                                            }
                                            else
                                            {
                                                oRecordsOLD = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sColumnName) + "' AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                                if (oRecordsOLD != null && oRecordsOLD.Length > 0)
                                                {
                                                    oRecordsOLD[0]["DEFAULT_VALUE"] = sNewPVal;
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                        // Commits the edits as in InheritPFDocProperties. It is skipped when an
                        // exception ends the loop early.
                        oDsDOCpropCommon.AcceptChanges();
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are shown and then logged under the same method tag that
                // InheritPFDocProperties uses.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "InheritPFDocProps", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                oRecordsOLD = null;
            }
        }


        /// <summary>
        /// Resolves an origin name to its ORIGIN_CODE and fills sOriginCode by ref. Any failure is
        /// logged but not shown to the user, so callers only see whatever sOriginCode holds
        /// afterwards and must check it for an empty value.
        /// </summary>
        private void GetOriginCode(string sOriginName, ref string sOriginCode)
        {
            try
            {
                string sErrorDesc = string.Empty;
                Enumerators.ReturnCodes iReturnCode = Enumerators.ReturnCodes.RET_ERR;

                // The search is limited to origins linked through DP_LEVEL_DOC to the form's
                // iDOC_GENO_Key. The name goes through oTools.CompileSQL inside an N'' literal.
                string strSQL = "SELECT ORIGIN_CODE FROM ORIGIN INNER JOIN DP_LEVEL_DOC DP ON DP.DOC_ORIGIN_CODE=ORIGIN.ORIGIN WHERE GENO_KEY= " + iDOC_GENO_Key.ToString() + " and ORIGIN_NAME= N'" + oTools.CompileSQL(sOriginName) + "'";
                iReturnCode = oTools.GetFieldValue(strSQL, ref sOriginCode, ref sErrorDesc);

                // Any return code other than RET_SUCCESS becomes an exception that the catch below
                // only logs.
                if (iReturnCode != Enumerators.ReturnCodes.RET_SUCCESS)
                    throw new Exception(sErrorDesc);
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "GetOriginCode", this.Name, "Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Builds a cache request for a genealogy key and submits it through cUtilities. It first
        /// gets an empty request schema, adds one INPUT_MAIN row for each caller flag that applies,
        /// and calls CreateCache only if at least one row was added. Failures of the schema call or
        /// of CreateCache are shown to the user; other exceptions are only logged.
        /// </summary>
        private void SetGeneologyCachedOperationOnAdd(int iGenoKey)
        {
            string sErrorDesc = string.Empty;
            string[] sSQL = new string[1];
            string[] sSQL2 = new string[1];
            int iResult = -1;
            cUtilities oUtilities = new cUtilities(ref oTools);
            DataSet oDsAlert = null;
            DataRow oDRAlert = null;
            NucleusEnumerators.ReturnCode_Nucleus iReturnValue = NucleusEnumerators.ReturnCode_Nucleus.RET_ERR;
            try
            {
                oDsAlert = new DataSet();

                // Only RET_ERR stops here, with a message. Any other return code carries on with
                // the schema in oDsAlert.
                if ((NucleusEnumerators.ReturnCode_Nucleus)oUtilities.GetSchemaCreateCache(ref oDsAlert, ref sErrorDesc) == NucleusEnumerators.ReturnCode_Nucleus.RET_ERR)
                {
                    MessageBox.Show(sErrorDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The four checks are independent, so one call can queue up to four entries. A key
                // of 0 or less queues none, and CreateCache is then never called.
                if (iGenoKey > 0 && iCalledFromMyDocWS == 1)
                {
                    oDRAlert = oDsAlert.Tables["INPUT_MAIN"].NewRow();
                    // Every entry uses PROCESS_ID 1 and CACHE_ITEM_TYPE 0 and stores the key as
                    // text. Only CACHE_TYPE differs between the four blocks.
                    oDRAlert["PROCESS_ID"] = 1;
                    oDRAlert["CACHE_TYPE"] = (int)NucleusEnumerators.CacheType.CACHETYPE_GEN_KEY;
                    oDRAlert["CACHE_ITEM_TYPE"] = 0;
                    oDRAlert["CACHE_VALUE"] = iGenoKey.ToString();
                    oDsAlert.Tables["INPUT_MAIN"].Rows.Add(oDRAlert);
                    oDsAlert.AcceptChanges();
                }
                // The project cache entry needs both the order flag and the project-document flag
                // to be 1.
                if (iGenoKey > 0 && iCalledForOrder == 1 && iProjectDocument == 1)
                {
                    oDRAlert = oDsAlert.Tables["INPUT_MAIN"].NewRow();
                    oDRAlert["PROCESS_ID"] = 1;
                    oDRAlert["CACHE_TYPE"] = (int)NucleusEnumerators.CacheType.CACHETYPE_PROJECT_GEN_KEY;
                    oDRAlert["CACHE_ITEM_TYPE"] = 0;
                    oDRAlert["CACHE_VALUE"] = iGenoKey.ToString();
                    oDsAlert.Tables["INPUT_MAIN"].Rows.Add(oDRAlert);
                    oDsAlert.AcceptChanges();
                }
                if (iGenoKey > 0 && iCalledFromExplore == 1)
                {
                    oDRAlert = oDsAlert.Tables["INPUT_MAIN"].NewRow();
                    oDRAlert["PROCESS_ID"] = 1;
                    oDRAlert["CACHE_TYPE"] = (int)NucleusEnumerators.CacheType.EPCAppDocumentCache;
                    oDRAlert["CACHE_ITEM_TYPE"] = 0;
                    oDRAlert["CACHE_VALUE"] = iGenoKey.ToString();
                    oDsAlert.Tables["INPUT_MAIN"].Rows.Add(oDRAlert);
                    oDsAlert.AcceptChanges();
                }

                // The correspondence cache entry is added for task documents unless the form was
                // called for correspondence.
                if (iGenoKey > 0 && iTaskDocument == 1 && iCalledForCorrespondence != 1)
                {
                    oDRAlert = oDsAlert.Tables["INPUT_MAIN"].NewRow();
                    oDRAlert["PROCESS_ID"] = 1;
                    oDRAlert["CACHE_TYPE"] = (int)NucleusEnumerators.CacheType.EPCAppCorrespondenceCache;
                    oDRAlert["CACHE_ITEM_TYPE"] = 0;
                    oDRAlert["CACHE_VALUE"] = iGenoKey.ToString();
                    oDsAlert.Tables["INPUT_MAIN"].Rows.Add(oDRAlert);
                    oDsAlert.AcceptChanges();
                }

                if (sSQL != null && sSQL.Length > 0)
                {
                    iResult = oTools.ExecuteSQL(oTools.Native, sSQL, ref sSQL2, ref sErrorDesc);
                }
                // CreateCache runs only when at least one entry was queued. Its result decides
                // iResult: 1 on RET_SUCCESS, otherwise -1 after showing the error text.
                if (oDsAlert.Tables["INPUT_MAIN"].Rows.Count > 0)
                {
                    iReturnValue = (NucleusEnumerators.ReturnCode_Nucleus)oUtilities.CreateCache(ref oDsAlert, ref sErrorDesc);
                    if (iReturnValue == NucleusEnumerators.ReturnCode_Nucleus.RET_SUCCESS)
                    {
                        iResult = 1;
                    }
                    else
                    {
                        MessageBox.Show(sErrorDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iResult = -1;
                    }
                }

                if (iResult == -1)
                    return;
            }
            catch (Exception e)
            {
                // Exceptions are only logged, under the tag SetCachedOperationOnSend, and the user
                // sees no message from this path.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "SetCachedOperationOnSend ", this.Name, " dOCUMENT");
                }
                catch { }
            }
            finally
            {
                sSQL = null;
                sSQL2 = null;
            }
        }
        #region---HANDLING VARIOUS EVENT SCENARIOS DUE TO INHERIT-----
        /// <summary>
        /// Saves the date value whenever the date control loses focus. Any exception from
        /// SaveDateValue is discarded, so leaving the control never shows an error from this
        /// handler.
        /// </summary>
        private void rpiDate_Leave(object sender, EventArgs e)
        {
            try
            {
                SaveDateValue();
            }
            catch { }
        }
        #endregion


    }
}
