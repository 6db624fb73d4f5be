using System;
using System.Data;

namespace Document
{
    partial class frmBulkDocumentHandling
    {
        private void ribtnSelectDocumentNumber_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DataRow r = null;

            if (bBulkAttachDocsToMultyTasks && cmbMatch.SelectedIndex == 1)
            {
                try
                {

                    DataRow dr = gvDocuments.GetFocusedDataRow();
                    DataSet dsSearch = new DataSet();

                    frmAdvancedSearch oAdvancedSearch = new frmAdvancedSearch(ref oTools);

                    oAdvancedSearch.iCalledForSerachAndSelect = 1;
                    oAdvancedSearch.bIsMultiple = false;
                    oAdvancedSearch.ShowDialog();
                    if (oAdvancedSearch.coDs != null)
                    {
                        dsSearch = oAdvancedSearch.coDs;
                    }

                    oAdvancedSearch.Dispose();




                    if (dsSearch != null && dsSearch.Tables.Count > 0 && dsSearch.Tables[0].Rows.Count > 0)
                    {
                        for (int k = 0; k < oDsGrid.Tables[0].Columns.Count; k++)
                        {

                            string colName = oDsGrid.Tables[0].Columns[k].ColumnName;

                            if (dsSearch.Tables[0].Columns.Contains(colName))
                            {
                                dr[colName] = dsSearch.Tables[0].Rows[0][colName].ToString();

                            }
                        }

                        dr["DOCUMENT_NO"] = dsSearch.Tables[0].Rows[0]["DOC_NO"].ToString();
                        dr["ICHK"] = 1;
                        oDsGrid.AcceptChanges();

                        if (oDsADNumbering != null && (oDsADNumbering.Tables.Count == 0 || oDsADNumbering.Tables[0].Rows.Count == 0))
                        {

                        }
                        else if (sBasicValue != string.Empty)
                        {
                            if (sBasicValue == "Document Number")
                            {
                                if (dr["TASK_DOC_NO"].ToString() == dr["DOCUMENT_NO"].ToString())
                                    dr["MATCH_EXIST"] = "MATCHED";
                            }
                            else if (sBasicValue == "Client Document Number")
                            {
                                if (dr["TASK_CLIENT_NO"].ToString() == dr["CLIENT_DOC_NO"].ToString())
                                    dr["MATCH_EXIST"] = "MATCHED";
                            }
                            else if (sBasicValue == "Vendor Document Number")
                            {
                                if (dr["TASK_VENDOR_NO"].ToString() == dr["VENDOR_DOC_NO"].ToString())
                                    dr["MATCH_EXIST"] = "MATCHED";
                            }
                            else if (sBasicValue == "Vendor Document Number")
                            {
                                if (dr["TASK_DOC_NO"].ToString() == dr["CLIENT_DOC_NO"].ToString() &&
                                    dr["TASK_SHEET_NO"].ToString() == dr["SHEET_NO"].ToString())
                                    dr["MATCH_EXIST"] = "MATCHED";
                            }
                        }



                        DevExpress.XtraGrid.Views.Grid.GridView gv = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView;

                        if (gv != null)
                            gv.ActiveEditor.Text = dr["DOCUMENT_NO"].ToString();

                        oDsGrid.AcceptChanges();
                    }

                }
                catch
                {
                }
            }
            else
            {
                NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);
                DataTable dtbl;
                DevExpress.XtraGrid.Views.Grid.GridView gv;
                int iTemplateID = -1;
                int iTempCanChange = -1;
                DataSet dstem = new DataSet();
                DataSet dsDispCode = new DataSet();
                string[] sSql = new string[1];
                DataSet ds = new DataSet();
                string sResult = string.Empty;
                int Orderid = -1;
                int iTemplateID_Project = -1;
                int FolderStatus = 0;
                int iGeno_Type = 0;
                DataRow dr1 = null;
                DataRow dr2 = null;
                try
                {
                    gvDocuments.PostEditor();
                    this.oDsGrid.AcceptChanges();
                    dtbl = new DataTable();
                    dtbl = ((DataView)(grdDocuments.FocusedView.DataSource)).ToTable();
                    dtbl.Rows.Clear();
                    dtbl.ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).FocusedRowHandle));

                    if (dtbl.Rows.Count > 0)
                    {

                        if (dtbl.Rows[0]["DOCUMENT_NO"].ToString().Trim().Length > 0)
                        {

                            return;
                        }

                        try
                        {
                            int.TryParse(dtbl.Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out iTemplateID);
                        }
                        catch
                        { }

                        try
                        {
                            int.TryParse(dtbl.Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iTempCanChange);
                        }
                        catch
                        { }

                        if (oDsMapFields == null || oDsMapFields.Tables.Count == 0)
                        {
                            oDsMapFields.Tables.Add();
                            oDsMapFields.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                            oDsMapFields.Tables[0].Columns.Add("VALUE", typeof(string));
                            oDsMapFields.AcceptChanges();
                            oDsMapFields.Tables[0].PrimaryKey = new DataColumn[] { oDsMapFields.Tables[0].Columns["FIELD_NAME"] };
                            oDsMapFields.AcceptChanges();
                        }
                        for (int i = 0; i < dtbl.Columns.Count; i++)
                        {
                            if (dtbl.Columns[i].ColumnName.StartsWith("CHAR_"))
                            {
                                dr2 = oDsMapFields.Tables[0].Rows.Find(dtbl.Columns[i].ColumnName);


                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0][dtbl.Columns[i].ColumnName].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = dtbl.Columns[i].ColumnName;
                                    dr1["VALUE"] = dtbl.Rows[0][dtbl.Columns[i].ColumnName].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }

                        }

                        if (dtbl.Columns.Contains("GENO_TYPE"))
                        {
                            int.TryParse(dtbl.Rows[0]["GENO_TYPE"].ToString(), out iGeno_Type);
                        }

                        if (dtbl.Columns.Contains("REV_NO"))
                        {
                            dr2 = oDsMapFields.Tables[0].Rows.Find("REVISION_NO");

                            if (dr2 != null)
                            {
                                dr2["VALUE"] = dtbl.Rows[0]["REV_NO"].ToString();
                                oDsMapFields.AcceptChanges();
                            }
                            else
                            {
                                dr1 = oDsMapFields.Tables[0].NewRow();
                                dr1["FIELD_NAME"] = "REVISION_NO";
                                dr1["VALUE"] = dtbl.Rows[0]["REV_NO"].ToString();
                                oDsMapFields.Tables[0].Rows.Add(dr1);
                                oDsMapFields.AcceptChanges();
                            }
                        }
                        if (dtbl.Columns.Contains("DOC_ORIGIN"))
                        {
                            dr2 = oDsMapFields.Tables[0].Rows.Find("DOC_ORIGIN");

                            if (dr2 != null)
                            {
                                dr2["VALUE"] = dtbl.Rows[0]["DOC_ORIGIN"].ToString();
                                oDsMapFields.AcceptChanges();
                            }
                            else
                            {
                                dr1 = oDsMapFields.Tables[0].NewRow();
                                dr1["FIELD_NAME"] = "DOC_ORIGIN";
                                dr1["VALUE"] = dtbl.Rows[0]["DOC_ORIGIN"].ToString();
                                oDsMapFields.Tables[0].Rows.Add(dr1);
                                oDsMapFields.AcceptChanges();
                            }
                        }
                        if (iGeno_Type == 0)
                        {
                            if (dtbl.Columns.Contains("USER_REV_NO"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("USER_REV_NO");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["USER_REV_NO"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "USER_REV_NO";
                                    dr1["VALUE"] = dtbl.Rows[0]["USER_REV_NO"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }

                            if (dtbl.Columns.Contains("EXT_AGENCY_TRN_NO") )
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("EXT_AGENCY_TRN_NO");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["EXT_AGENCY_TRN_NO"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "EXT_AGENCY_TRN_NO";
                                    dr1["VALUE"] = dtbl.Rows[0]["EXT_AGENCY_TRN_NO"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }
                            if (dtbl.Columns.Contains("EXT_AGENCY_TRN_RCPT_DATE"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("EXT_AGENCY_TRN_RCPT_DATE");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "EXT_AGENCY_TRN_RCPT_DATE";
                                    dr1["VALUE"] = dtbl.Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }

                        }
                        if (iGeno_Type == 1)
                        {
                            if (dtbl.Columns.Contains("EXPECTED_REPLY_DATE"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("EXPECTED_REPLY_DATE");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["EXPECTED_REPLY_DATE"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "EXPECTED_REPLY_DATE";
                                    dr1["VALUE"] = dtbl.Rows[0]["EXPECTED_REPLY_DATE"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }
                            if (dtbl.Columns.Contains("LETTER_DATE"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("LETTER_DATE");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["LETTER_DATE"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "LETTER_DATE";
                                    dr1["VALUE"] = dtbl.Rows[0]["LETTER_DATE"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }
                            if (dtbl.Columns.Contains("CORR_ISSUE_DATE"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("CORR_ISSUE_DATE");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["CORR_ISSUE_DATE"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "CORR_ISSUE_DATE";
                                    dr1["VALUE"] = dtbl.Rows[0]["CORR_ISSUE_DATE"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }
                            if (dtbl.Columns.Contains("RECEIPT_DATE"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("RECEIPT_DATE");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["RECEIPT_DATE"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "RECEIPT_DATE";
                                    dr1["VALUE"] = dtbl.Rows[0]["RECEIPT_DATE"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }


                            if (dtbl.Columns.Contains("RCV_BACK_DATE"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("RCV_BACK_DATE");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["RCV_BACK_DATE"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "RCV_BACK_DATE";
                                    dr1["VALUE"] = dtbl.Rows[0]["RCV_BACK_DATE"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }

                            if (dtbl.Columns.Contains("REPLY_REQUIRED"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("REPLY_REQUIRED");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["REPLY_REQUIRED"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "REPLY_REQUIRED";
                                    dr1["VALUE"] = dtbl.Rows[0]["REPLY_REQUIRED"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }

                            if (dtbl.Columns.Contains("REPLIED_RECEIVED_BY"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("REPLIED_RECEIVED_BY");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["REPLIED_RECEIVED_BY"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "REPLIED_RECEIVED_BY";
                                    dr1["VALUE"] = dtbl.Rows[0]["REPLIED_RECEIVED_BY"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }

                            if (dtbl.Columns.Contains("TO_BE_REPLIED_BY"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("TO_BE_REPLIED_BY");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["TO_BE_REPLIED_BY"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "TO_BE_REPLIED_BY";
                                    dr1["VALUE"] = dtbl.Rows[0]["TO_BE_REPLIED_BY"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }

                            if (dtbl.Columns.Contains("TO_BE_REPLIED_BY"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("TO_BE_REPLIED_BY");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["TO_BE_REPLIED_BY"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "TO_BE_REPLIED_BY";
                                    dr1["VALUE"] = dtbl.Rows[0]["TO_BE_REPLIED_BY"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }

                            if (dtbl.Columns.Contains("CORRESPONDENCE_REF_NO"))
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("CORRESPONDENCE_REF_NO");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dtbl.Rows[0]["CORRESPONDENCE_REF_NO"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "CORRESPONDENCE_REF_NO";
                                    dr1["VALUE"] = dtbl.Rows[0]["CORRESPONDENCE_REF_NO"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }
                            }
                        }


                        dr2 = oDsMapFields.Tables[0].Rows.Find("PROJ_NO");

                        if (dr2 != null)
                        {
                            dr2["VALUE"] = dtbl.Rows[0]["PROJECT_NO"].ToString();
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            dr1 = oDsMapFields.Tables[0].NewRow();
                            dr1["FIELD_NAME"] = "PROJ_NO";
                            dr1["VALUE"] = dtbl.Rows[0]["PROJECT_NO"].ToString();
                            oDsMapFields.Tables[0].Rows.Add(dr1);
                            oDsMapFields.AcceptChanges();
                        }


                        dr2 = null;
                        dr2 = oDsMapFields.Tables[0].Rows.Find("SYSTEM_CODE");

                        if (dr2 != null)
                        {
                            dr2["VALUE"] = dtbl.Rows[0]["SYSTEM_CODE"].ToString();
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            dr1 = oDsMapFields.Tables[0].NewRow();
                            dr1["FIELD_NAME"] = "SYSTEM_CODE";
                            dr1["VALUE"] = dtbl.Rows[0]["SYSTEM_CODE"].ToString();
                            oDsMapFields.Tables[0].Rows.Add(dr1);
                            oDsMapFields.AcceptChanges();
                        }


                        dr2 = null;
                        dr2 = oDsMapFields.Tables[0].Rows.Find("SHEET_NO");

                        if (dr2 != null)
                        {
                            dr2["VALUE"] = dtbl.Rows[0]["SHEET_NO"].ToString();
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            dr1 = oDsMapFields.Tables[0].NewRow();
                            dr1["FIELD_NAME"] = "SHEET_NO";
                            dr1["VALUE"] = dtbl.Rows[0]["SHEET_NO"].ToString();
                            oDsMapFields.Tables[0].Rows.Add(dr1);
                            oDsMapFields.AcceptChanges();
                        }

                        dr2 = oDsMapFields.Tables[0].Rows.Find("CORRESPONDENCE_TYPE");

                        if (dr2 != null)
                        {
                            dr2["VALUE"] = dtbl.Rows[0]["CORRESPONDENCE_TYPE"].ToString();
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            dr1 = oDsMapFields.Tables[0].NewRow();
                            dr1["FIELD_NAME"] = "CORRESPONDENCE_TYPE";
                            dr1["VALUE"] = dtbl.Rows[0]["CORRESPONDENCE_TYPE"].ToString();
                            oDsMapFields.Tables[0].Rows.Add(dr1);
                            oDsMapFields.AcceptChanges();
                        }

                        int iGenokey = -1;

                        try
                        {
                            int.TryParse(dtbl.Rows[0]["DOCUMENT_GENEALOGYID"].ToString(), out iGenokey);
                            int.TryParse(dtbl.Rows[0]["PROJECT_ID"].ToString(), out Orderid);
                            int.TryParse(dtbl.Rows[0]["GENO_TYPE"].ToString(), out iGeno_Type);


                        }
                        catch { }


                        if (iGenokey > 0)
                        {
                            sSql[0] = "*,SELECT GN.LEVEL_CODE,DL.DOC_ORIGIN_CODE ,DL.DOC_NUM_TMPL_ID,DL.CAN_CHANGE_NUM_LOGIC FROM GENEALOGY GN INNER JOIN DP_LEVEL_DOC DL on DL.GENO_KEY=GN.GENO_KEY WHERE GN.GENO_KEY = " + iGenokey.ToString();
                            if (oTools.GetData(oTools.Native, sSql, ref ds, ref sResult) == 1)
                            {
                                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                {
                                    iTempCanChange = (ds.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString() == string.Empty) ? 1 : Convert.ToInt32(ds.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString());
                                    iTemplateID_Project = (ds.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString() == string.Empty) ? -1 : Convert.ToInt32(ds.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString());



                                    dr2 = null;
                                    if (sParentDocNumber.Trim().Length > 0)
                                    {
                                        dr2 = oDsMapFields.Tables[0].Rows.Find("PARENT_DOC_NO");

                                        if (dr2 != null)
                                        {
                                            dr2["VALUE"] = sParentDocNumber;
                                            oDsMapFields.AcceptChanges();
                                        }
                                        else
                                        {
                                            dr1 = oDsMapFields.Tables[0].NewRow();
                                            dr1["FIELD_NAME"] = "PARENT_DOC_NO";
                                            dr1["VALUE"] = sParentDocNumber.ToString().Trim();
                                            oDsMapFields.Tables[0].Rows.Add(dr1);
                                            oDsMapFields.AcceptChanges();
                                        }
                                    }

                                    dr2 = oDsMapFields.Tables[0].Rows.Find("LEAF_LEVEL");

                                    if (dr2 != null)
                                    {
                                        dr2["VALUE"] = ds.Tables[0].Rows[0]["LEVEL_CODE"].ToString();
                                        oDsMapFields.AcceptChanges();
                                    }
                                    else
                                    {
                                        dr1 = oDsMapFields.Tables[0].NewRow();
                                        dr1["FIELD_NAME"] = "LEAF_LEVEL";
                                        dr1["VALUE"] = ds.Tables[0].Rows[0]["LEVEL_CODE"].ToString();
                                        oDsMapFields.Tables[0].Rows.Add(dr1);
                                        oDsMapFields.AcceptChanges();
                                    }

                                    dr2 = oDsMapFields.Tables[0].Rows.Find("DOC_ORIGIN_CODE");

                                    if (dr2 != null)
                                    {
                                        int Ioriginid;
                                        int.TryParse(ds.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString(), out Ioriginid);
                                        dr2["VALUE"] = Ioriginid;
                                        oDsMapFields.AcceptChanges();
                                    }
                                    else
                                    {
                                        dr1 = oDsMapFields.Tables[0].NewRow();
                                        dr1["FIELD_NAME"] = "DOC_ORIGIN_CODE";
                                        int Ioriginid;
                                        int.TryParse(ds.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString(), out Ioriginid);
                                        dr1["VALUE"] = Ioriginid;
                                        oDsMapFields.Tables[0].Rows.Add(dr1);
                                        oDsMapFields.AcceptChanges();
                                    }

                                }
                            }
                        }



                        sSql[0] = "*,SELECT DISPLN_CODE FROM USER_MSTR WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName.ToString().Trim()) + "'";
                        if (oTools.GetData(oTools.Native, sSql, ref dsDispCode, ref sResult) == 1)
                        {
                            if (dsDispCode != null && dsDispCode.Tables.Count > 0 && dsDispCode.Tables[0].Rows.Count > 0)
                            {
                                dr2 = null;
                                dr2 = oDsMapFields.Tables[0].Rows.Find("DISPLN_CODE");

                                if (dr2 != null)
                                {
                                    dr2["VALUE"] = dsDispCode.Tables[0].Rows[0]["DISPLN_CODE"].ToString();
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    dr1 = oDsMapFields.Tables[0].NewRow();
                                    dr1["FIELD_NAME"] = "DISPLN_CODE";
                                    dr1["VALUE"] = dsDispCode.Tables[0].Rows[0]["DISPLN_CODE"].ToString();
                                    oDsMapFields.Tables[0].Rows.Add(dr1);
                                    oDsMapFields.AcceptChanges();
                                }

                            }
                        }
                    }

                    sSql = new string[2];


                    if (iGeno_Type == 0 && Orderid > 0)
                    {
                        sSql[0] = "*,  SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC  FROM NGEN_TEMPLATE_MASTER  TM   INNER JOIN ORDER_DOC_NUM_TEMPLATE OD ON OD.DOC_NUM_TEMPLATE_ID=TM.TEMPLATE_ID  WHERE OD.ORDER_ID=" + (Orderid).ToString();
                        sSql[1] = "*, SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC,DP.CAN_CHANGE_NUM_LOGIC  FROM NGEN_TEMPLATE_MASTER  TM  INNER JOIN DP_LEVEL_PROJECT DP ON TEMPLATE_ID=PROJECT_NUM_TMPL_ID  INNER JOIN ORDER_MASTER OM ON OM.GENO_KEY=DP.GENO_KEY  WHERE OM.ORDER_ID=" + Orderid.ToString();

                        FolderStatus = oTools.GetData(oTools.Native, sSql, ref dstem, ref sResult);

                        if (dstem != null && dstem.Tables.Count > 0 && dstem.Tables[0].Rows.Count > 0)
                        {
                            if (dstem.Tables[0].Rows.Count == 1)
                            {
                                int.TryParse(dstem.Tables[0].Rows[0]["TMPL_ID"].ToString(), out iTemplateID_Project);
                            }
                            else
                            {
                                DataSet dsOrderInfo;
                                DataSet dsResult;
                                dsOrderInfo = new DataSet();
                                dsResult = new DataSet();
                                dsOrderInfo.Tables.Add("DOC_INFO");
                                dsOrderInfo.Tables[0].Columns.Add("ORDER_ID", typeof(int));
                                dsOrderInfo.Tables[0].Columns.Add("ORDER_NO", typeof(string));
                                dsOrderInfo.Tables[0].Columns.Add("GENEALOGY_STRING", typeof(string));
                                dsOrderInfo.AcceptChanges();

                                DataRow dr = dsOrderInfo.Tables["DOC_INFO"].NewRow();
                                dr["ORDER_ID"] = Orderid;
                                dr["ORDER_NO"] = dtbl.Rows[0]["PROJECT_NO"].ToString();
                                dr["GENEALOGY_STRING"] = dtbl.Rows[0]["DOCUMENT_GENEALOGY"].ToString();
                                dsOrderInfo.Tables["DOC_INFO"].Rows.Add(dr);

                                DocGen.frmDocGen oDocGen;
                                oDocGen = new DocGen.frmDocGen(dsOrderInfo, ref dsResult, true, ref oTools);
                                oDocGen.ShowDialog();
                                if (oDocGen.oDsTemplateDetails != null && oDocGen.oDsTemplateDetails.Tables.Count > 0 && oDocGen.oDsTemplateDetails.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(oDocGen.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_ID"].ToString(), out iTemplateID_Project);
                                }
                                else
                                {
                                    return;
                                }


                                if (oDocGen != null)
                                {
                                    oDocGen.Dispose();
                                    oDocGen = null;
                                }


                            }
                        }
                        else if (dstem != null && dstem.Tables.Count > 0 && dstem.Tables[1].Rows.Count > 0)
                        {
                            int.TryParse(dstem.Tables[1].Rows[0]["TMPL_ID"].ToString(), out iTemplateID_Project);
                        }
                        else
                        {
                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                int.TryParse(ds.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out iTemplateID_Project);
                        }
                    }
                    else if (iGeno_Type == 1 && Orderid > 0)
                    {
                        DataSet Corrtempds = new DataSet();

                        sSql = new string[1];
                        sSql[0] = "*,SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC  FROM NGEN_TEMPLATE_MASTER  INNER JOIN SYS_CONFIG ON CORR_NUM_TEMPLATE=TEMPLATE_ID ";
                        FolderStatus = oTools.GetData(oTools.Native, sSql, ref Corrtempds, ref sResult);
                        if (FolderStatus != -1)
                        {
                            if (Corrtempds != null && Corrtempds.Tables.Count > 0 && Corrtempds.Tables[0].Rows.Count > 0)
                            {
                                if (Corrtempds.Tables[0].Rows[0]["TMPL_ID"].ToString().Length > 0)
                                {
                                    int.TryParse(Corrtempds.Tables[0].Rows[0]["TMPL_ID"].ToString(), out iTemplateID_Project);
                                }
                            }
                        }

                    }
                    else
                    {
                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            int.TryParse(ds.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out iTemplateID_Project);
                    }

                    dr1 = null;
                    dr2 = null;

                    dr2 = oDsMapFields.Tables[0].Rows.Find("LOGIN_NAME");
                    if (dr2 != null)
                    {
                        dr2["VALUE"] = oTools.LoginName.ToString();
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "LOGIN_NAME";
                        dr1["VALUE"] = oTools.LoginName.ToString();
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }



                    FolderStatus = -1;
                    string sNumber = string.Empty;
                    int Iresult = -1;
                    DataSet NumberDS = new DataSet();

                    if ((ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0 || iTemplateID > 0) && !(iTemplateID_Project > 0))
                        iTemplateID_Project = iTemplateID;

                    if (iTemplateID_Project < 1)
                    {
                        if (iGeno_Type == 1)
                        {
                            FolderStatus = oNumGen.Generate((int)Shared.NucleusEnumerators.Nucleus_Objects.Correspondence, "MODULE", Type.Missing, ref sNumber, ref sResult, oDsMapFields, ref NumberDS, ref Iresult, ref iNCounter);
                        }
                        else
                        {
                            FolderStatus = oNumGen.Generate((int)Shared.NucleusEnumerators.Nucleus_Objects.Document, "MODULE", Type.Missing, ref sNumber, ref sResult, oDsMapFields, ref NumberDS, ref Iresult, ref iNCounter);
                        }

                    }
                    else
                    {
                        FolderStatus = oNumGen.Generate(iTemplateID_Project, "TEMPLATE", Type.Missing, ref sNumber, ref sResult, oDsMapFields, ref NumberDS, ref Iresult, ref iNCounter);
                    }
                    if (!(oDsUpdateFlag.Tables.Count > 0))
                    {
                        oDsUpdateFlag.Tables.Add(new DataTable());
                    }
                    if (NumberDS.Tables.Count > 0)
                    {
                        oDsUpdateFlag.Tables[0].Merge(NumberDS.Tables[0]);
                    }

                    oNumGen.Update_Status(oDsUpdateFlag);



                    foreach (int iRow in gvDocuments.GetSelectedRows())
                    {
                        r = gvDocuments.GetDataRow(iRow);
                        r["DOCUMENT_NO"] = sNumber;
                    }

                    gv = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView;

                    if (gv != null)
                        gv.ActiveEditor.Text = sNumber;
                    oDsGrid.AcceptChanges();

                    DataSet dsRevHolder = new DataSet();
                    dsRevHolder = oNumGen.oDsRevMapping;


                    if (dsRevHolder != null && dsRevHolder.Tables.Count > 0 && dsRevHolder.Tables[0].Rows.Count > 0)
                    {
                        for (int k = 0; k < oDsGrid.Tables[1].Columns.Count; k++)
                        {
                            oDrRevMapping = dsRevHolder.Tables[0]
                                                           .Select("REVERSE_MAPPING_FIELD= '" + oDsGrid.Tables[1].Columns[k].ToString() + "'");
                            if (oDrRevMapping != null && oDrRevMapping.Length > 0)
                            {
                                if (oDsGrid.Tables[1].Columns[k].ToString().Contains("CHAR_"))
                                {
                                    DataRow dr_ = gvDocuments.GetDataRow(gvDocuments.GetSelectedRows()[0]);
                                    if (dr_ != null)
                                    {
                                        if (dr_["DOCUMENT_GENEALOGYID"].ToString() != string.Empty && dr_["DOCUMENT_GENEALOGYID"].ToString() != "0")
                                        {
                                            DataRow[] dr1_ = oDsChar.Tables[0].Select("GENO_KEY = " + dr_["DOCUMENT_GENEALOGYID"]?.ToString() + "AND FIELD_NAME = '" + oDsGrid.Tables[1].Columns[k].ToString() + "'");

                                            if (dr1_ != null && dr1_.Length > 0)
                                            {
                                                dr_[oDsGrid.Tables[1].Columns[k].ToString()] = oDrRevMapping[0]["BLK_NEW_VALUE"].ToString().Trim();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
