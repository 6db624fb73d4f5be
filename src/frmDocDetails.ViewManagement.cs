/*
 * Loads the field and view layout used to customise the document details grid, then builds the
 * list of views the user can pick. The method first works out which view to show from the
 * admin-selected view, the user's personalized view, the per-user view cache, the form's default
 * view and the genealogy record, in that order of override. It then runs a second batch for field
 * definitions and view lists, and hands the result to CustomizeColumns or CustomizeBasicView. It
 * reads and writes shared form fields: iViewID, iViewType, iPersonalizedViewID, oDsView and
 * oDsViewsCommon. It returns 1 on success and -1 after any exception, which is shown to the user
 * and logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Security.Permissions;
using WMsg;
using DevExpress.XtraNavBar;
using System.Linq;

namespace Document
{
    public partial class frmDocDetails : Form
    {
        private int GetCustomizeDocDetails(ref DataSet oDsGridData, int iView_id, ref string sErr)
        {
            // Start time for the diagnostic line written just before the method returns.
            TimeSpan currTime = DateTime.Now.TimeOfDay;
            // Stays -1 unless the whole try block completes, so callers can tell a caught
            // exception from success.
            int iRet = -1;
            string[] sSQL = null;
            StringBuilder strSQLBuff = null;
            DataSet odsTemp = null;
            string sGenoKey = string.Empty;
            // The -1 values act as "not found" markers, because int.TryParse leaves 0 in them only
            // when it actually runs and fails.
            int iIsPersonalize = -1;
            int iViewIdCheck = -1;
            DataRow[] drViewId;
            DataTable dtResult, dtResult1;
            DataRow drRow = null;
            int iCorr_source = 0;
            int iOrderId = -1;
            try
            {
                // Both values come from the first row of oDocDetails, so that table must already
                // hold a row; otherwise the exception is caught below and the method returns -1.
                int.TryParse(oDocDetails.Tables[0].Rows[0]["CORR_SOURCE"].ToString(), out iCorr_source);
                int.TryParse(oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                #region View Management
                // The view is resolved here only when the caller passes 0 and the form is loading
                // views; any other iView_id is used as given.
                if (iView_id == 0 && bLoadViews)
                {
                    strSQLBuff = new StringBuilder();
                    // The batch is read back by table position: 0 is the admin-selected view, 1
                    // the personalized view for this login, 2 the view cache with IS_PERSONALIZE,
                    // 3 the genealogy and document type row, 4 the non-basic views and 5 the
                    // project view. Any change to the order of these queries must be matched in
                    // every index below.
                    strSQLBuff.Append("*,SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS WHERE CUSTOMIZE_OBJECT =" + 1 + " AND GENO_KEY=" + iGenoKey.ToString());
                    strSQLBuff.Append("  AND DISPLAY=1 AND IS_SELECTED_VIEW =1"); //Must get the default view_id for the admin specified view

                    strSQLBuff.Append(";");
                    // The login name has single quotes doubled so that it can sit inside the
                    // N'...' literal.
                    strSQLBuff.Append(" SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS_PERSONALIZE WHERE GENO_KEY=" + iGenoKey.ToString() + " AND LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'");
                    strSQLBuff.Append(" AND CUSTOMIZE_OBJECT =" + 1);
                    strSQLBuff.Append(" SELECT DISTINCT VIEW_ID,IS_PERSONALIZE FROM OBJECT_VIEWS_CACHE WHERE GENO_KEY=" + iGenoKey.ToString() + " AND LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'");
                    strSQLBuff.Append(" AND CUSTOMIZE_OBJECT =" + 1);
                    // ISNULL(GENO_CORRES,0)+1 yields 1 when GENO_CORRES is null and 2 when it is
                    // 1; this value is later used as a view id fallback.
                    strSQLBuff.Append(" ;SELECT GENEALOGY_STRING,ISNULL(GENO_CORRES,0)+1 as GENO_CORRES,FI.DOC_TYPE FROM GENEALOGY inner join DP_LEVEL_DOC on GENEALOGY.GENO_KEY= DP_LEVEL_DOC.GENO_KEY  ");
                    strSQLBuff.Append(" LEFT JOIN DOC_INFO DI ON DI.GENO_KEY = GENEALOGY.GENO_KEY INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID  AND DI.IDOC_ID =" + iDocID.ToString());
                    strSQLBuff.Append(" WHERE GENEALOGY.GENO_KEY =" + iGenoKey.ToString());
                    strSQLBuff.Append("; SELECT VIEW_ID,VIEW_NAME FROM  OBJECT_GENO_VIEWS  WHERE IS_BASIC = 0 ");
                    // The project view query is added only for documents with an order, so the
                    // result has a sixth table only in that case.
                    if (iOrderId > 0)
                    {
                        strSQLBuff.Append("; SELECT VIEW_ID FROM PROJECT_VIEW WHERE OBJECT_TYPE=" + 1 + " AND ORDER_ID=" + iProject_id.ToString());
                    }
                    sSQL = new string[1];
                    sSQL[0] = strSQLBuff.ToString();
                    // The batch result is kept in the oDsView field because the "Project generated
                    // view" branch below reuses its table 4.
                    if (oTools.GetData(oTools.Native, sSQL, ref oDsView, ref sErr) == 1)
                    {
                        if (oDsView != null && oDsView.Tables.Count > 0)
                        {
                            // A project view takes priority over the admin-selected view; if
                            // neither has rows, iViewID keeps its earlier value.
                            if (oDsView.Tables.Count == 6 && oDsView.Tables[5].Rows.Count > 0)
                                int.TryParse(oDsView.Tables[5].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                            else if (oDsView.Tables[0].Rows.Count > 0)
                                int.TryParse(oDsView.Tables[0].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                            iView_id = iViewID;
                            if (oDsView.Tables.Count > 2 && oDsView.Tables[2].Rows.Count > 0)
                            {
                                // A cached VIEW_ID of -2 is treated as a marker that suppresses
                                // the personalized view in the next block.
                                int.TryParse(oDsView.Tables[2].Rows[0]["VIEW_ID"].ToString(), out iViewIdCheck);
                            }
                            if (oDsView.Tables.Count > 1 && oDsView.Tables[1].Rows.Count > 0)
                            {
                                // Reset before parsing so that a non-numeric VIEW_ID leaves 0,
                                // which fails the greater-than-zero test below.
                                iPersonalizedViewID = -1;
                                int.TryParse(oDsView.Tables[1].Rows[0]["VIEW_ID"].ToString(), out iPersonalizedViewID);
                                if (iViewIdCheck != -2)
                                {
                                    // Example: admin view 5 and personalized view 7 with no -2 in
                                    // the cache gives iViewID 7 and iViewType 2.
                                    if (iPersonalizedViewID > 0)
                                    {
                                        iViewType = 2;
                                        iView_id = iPersonalizedViewID;
                                        iViewID = iPersonalizedViewID;
                                    }
                                }
                            }
                            if (bLoadViews)
                            {
                                // A positive iDefaultViewId overrides both the admin and the
                                // personalized choice and marks the view type as admin (1).
                                if (iDefaultViewId > 0)
                                {
                                    iViewID = iDefaultViewId;
                                    iView_id = iDefaultViewId;
                                    iViewType = 1;
                                }
                            }
                            if (oDsView.Tables.Count > 2 && oDsView.Tables[2].Rows.Count > 0)//for General setting
                            {
                                // The cache is parsed again because the default-view rule below
                                // may clear the check value.
                                int.TryParse(oDsView.Tables[2].Rows[0]["VIEW_ID"].ToString(), out iViewIdCheck);
                                if (bLoadViews)
                                {
                                    // When a default view exists, setting the check to -1 skips
                                    // the cache-based view type change, so the default view keeps
                                    // type 1.
                                    if (iDefaultViewId > 0)
                                        iViewIdCheck = -1;
                                }
                                int.TryParse(oDsView.Tables[2].Rows[0]["IS_PERSONALIZE"].ToString(), out iIsPersonalize);
                                if (iViewIdCheck > 0)
                                {
                                    // Example: personalized view 7 and a cache row with VIEW_ID 7
                                    // and IS_PERSONALIZE 1 give type 2; a cache row with VIEW_ID 5
                                    // gives type 1.
                                    if (iPersonalizedViewID == iViewIdCheck && iIsPersonalize == 1)
                                        iViewType = 2;
                                    else
                                        iViewType = 1;
                                }
                            }
                            if (oDsView.Tables.Count > 3 && oDsView.Tables[3].Rows.Count > 0)
                            {
                                // Genealogy is the fallback when neither admin nor cache rows
                                // exist, or when no positive view id has been chosen so far.
                                if ((oDsView.Tables[0].Rows.Count == 0 && oDsView.Tables[2].Rows.Count == 0) || (iView_id <= 0))//for general setting
                                {
                                    // iView_id takes the adjusted GENO_CORRES value and iViewID
                                    // takes the document type from FILE_INDEX.
                                    int.TryParse(oDsView.Tables[3].Rows[0]["GENO_CORRES"].ToString(), out iView_id);
                                    iViewID = -1;
                                    int.TryParse(oDsView.Tables[3].Rows[0]["DOC_TYPE"].ToString(), out iViewID);
                                    if (iView_id != iViewID)
                                        iViewID = iViewID;
                                    else
                                        iViewID = iView_id;
                                    // The default view still wins over the genealogy fallback when
                                    // the form is loading views.
                                    if (bLoadViews)
                                    {
                                        if (iDefaultViewId > 0)
                                        {
                                            iViewID = iDefaultViewId;
                                            iView_id = iDefaultViewId;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                strSQLBuff = new StringBuilder();
                // Table 0 of this batch lists every master field for this correspondence source
                // with IS_CUSTOM, VIEW_ID and GENO_KEY set to 0 and VIEW_TYPE 1.
                // CustomizeBasicView uses it when no customised fields exist.
                strSQLBuff.Append(" *,SELECT 0 as  IS_CUSTOM,0 as VIEW_ID,0 as  GENO_KEY,'' as  DEFAULT_VALUE_INTERNAL , 0 as DEFAULT_VALUE_INTERNAL_ID ,'' DEFAULT_VALUE ,FIELD_NAME,FIELD_DESCRIPTION,FIELD_DESCRIPTION_ES,FIELD_DESCRIPTION_JA,FIELD_DESCRIPTION_RU,FIELD_DESCRIPTION_PT,FIELD_DESCRIPTION_DE,FIELD_DESCRIPTION_FR,FIELD_DESCRIPTION_HI,FIELD_DESCRIPTION_ZH_CN,IS_MANDATORY,");
                strSQLBuff.Append(" IS_CORRESPONDENCE,DOC_BASIC,CORR_BASIC, 0  IS_GROUP_EDITED ,OGD.GROUP_ID,OGD.GROUP_DESCRIPTION,OGD.GROUP_DESCRIPTION_ES,OGD.GROUP_DESCRIPTION_JA,OGD.GROUP_DESCRIPTION_RU,OGD.GROUP_DESCRIPTION_PT,OGD.GROUP_DESCRIPTION_DE,OGD.GROUP_DESCRIPTION_FR,OGD.GROUP_DESCRIPTION_HI,OGD.GROUP_DESCRIPTION_ZH_CN, 1 AS VIEW_TYPE  ");
                strSQLBuff.Append(" FROM OBJECT_FIELD_MSTR OFM LEFT JOIN OBJECT_GENO_GROUP OGD ON OFM.GROUP_ID=OGD.GROUP_ID where ISNULL(OFM.CORR_SOURCE,0)=" + iCorr_source + "  AND CUSTOMIZE_OBJECT=" + 1);
                #region Property Grid Customize SQL Query for GenoKEY
                strSQLBuff.Append(";");
                // Table 1 holds the admin field layout for this genealogy key, ordered by SL_NO,
                // with VIEW_TYPE 1 so its rows can be told apart from personalized rows after a
                // merge.
                strSQLBuff.Append("SELECT GF.FIELD_NAME,FM.FIELD_DESCRIPTION,FM.FIELD_DESCRIPTION_ES,FM.FIELD_DESCRIPTION_JA,FM.FIELD_DESCRIPTION_RU,FM.FIELD_DESCRIPTION_PT,FM.FIELD_DESCRIPTION_DE,FM.FIELD_DESCRIPTION_FR,FM.FIELD_DESCRIPTION_HI,FM.FIELD_DESCRIPTION_ZH_CN,");
                strSQLBuff.Append("GROUP_DESCRIPTION,GROUP_DESCRIPTION_ES,GROUP_DESCRIPTION_JA,GROUP_DESCRIPTION_RU,GROUP_DESCRIPTION_PT,GROUP_DESCRIPTION_DE,GROUP_DESCRIPTION_FR,GROUP_DESCRIPTION_HI,GROUP_DESCRIPTION_ZH_CN,IS_CUSTOM ,GF.GROUP_ID,SL_NO,VIEW_ID,1 AS VIEW_TYPE,IS_SELECTED_VIEW");
                strSQLBuff.Append(" FROM OBJECT_GENO_FIELDS GF LEFT JOIN OBJECT_GENO_GROUP GG ON GF.GROUP_ID=GG.GROUP_ID");
                strSQLBuff.Append(" LEFT JOIN OBJECT_FIELD_MSTR FM ON GF.field_name=FM.Field_name AND GF.CUSTOMIZE_OBJECT =FM.CUSTOMIZE_OBJECT");
                strSQLBuff.Append(" WHERE ISNULL(FM.CORR_SOURCE,0)=" + iCorr_source + "  AND GF.CUSTOMIZE_OBJECT =" + 1 + " AND GENO_KEY=" + iGenoKey.ToString());
                strSQLBuff.Append(" AND DISPLAY=1 order by SL_NO");
                strSQLBuff.Append(";");
                //Last query to select View Details based on current project
                if (iProject_id > 0)
                {
                    strSQLBuff.Append("SELECT DISTINCT GV.VIEW_ID, VIEW_NAME,IS_BASIC FROM OBJECT_GENO_VIEWS GV inner join OBJECT_GENO_FIELDS GF ");
                    strSQLBuff.Append("on GV.VIEW_ID= GF.VIEW_ID WHERE GF.GENO_KEY =" + iGenoKey.ToString() + " and GF.CUSTOMIZE_OBJECT=" + 1);
                    strSQLBuff.Append("UNION SELECT DISTINCT GV.VIEW_ID, VIEW_NAME,IS_BASIC FROM OBJECT_GENO_VIEWS GV inner join OBJECT_GENO_FIELDS GF on GV.VIEW_ID= GF.VIEW_ID WHERE eXISTS (SELECT 1 FROM PROJECT_VIEW WHERE OBJECT_TYPE=" + 1 + " AND ORDER_ID=" + iProject_id.ToString() + " AND VIEW_ID=GV.VIEW_ID)");
                    strSQLBuff.Append(";");
                }
                else
                {
                    strSQLBuff.Append("SELECT DISTINCT GV.VIEW_ID, VIEW_NAME,IS_BASIC FROM OBJECT_GENO_VIEWS GV inner join OBJECT_GENO_FIELDS GF ");
                    strSQLBuff.Append("on GV.VIEW_ID= GF.VIEW_ID WHERE GF.GENO_KEY =" + iGenoKey.ToString() + " and GF.CUSTOMIZE_OBJECT=" + 1);
                    strSQLBuff.Append(";");
                }
                // Table 3 lists the non-basic views.
                strSQLBuff.Append(" SELECT VIEW_ID,VIEW_NAME FROM  OBJECT_GENO_VIEWS  WHERE IS_BASIC = 0 ;");
                #endregion
                #region Cache Customize SQl Query
                strSQLBuff.Append(";");
                // Table 4 holds this login's personalized field layout with VIEW_TYPE 2, ordered
                // by SL_NO.
                strSQLBuff.Append(" SELECT GF.FIELD_NAME,FM.FIELD_DESCRIPTION,FM.FIELD_DESCRIPTION_ES,FM.FIELD_DESCRIPTION_JA,FM.FIELD_DESCRIPTION_RU,FM.FIELD_DESCRIPTION_PT,FM.FIELD_DESCRIPTION_DE,FM.FIELD_DESCRIPTION_FR,FM.FIELD_DESCRIPTION_HI,FM.FIELD_DESCRIPTION_ZH_CN,");
                strSQLBuff.Append(" GROUP_DESCRIPTION,GROUP_DESCRIPTION_ES,GROUP_DESCRIPTION_JA,GROUP_DESCRIPTION_RU,GROUP_DESCRIPTION_PT,GROUP_DESCRIPTION_DE,GROUP_DESCRIPTION_FR,GROUP_DESCRIPTION_HI,GROUP_DESCRIPTION_ZH_CN,IS_CUSTOM ,GF.GROUP_ID,SL_NO,VIEW_ID,2 AS VIEW_TYPE,IS_SELECTED_VIEW");
                strSQLBuff.Append(" FROM OBJECT_GENO_FIELDS_PERSONALIZE GF LEFT JOIN OBJECT_GENO_GROUP GG  ON GF.GROUP_ID=GG.GROUP_ID ");
                strSQLBuff.Append(" LEFT JOIN OBJECT_FIELD_MSTR FM ON GF.field_name=FM.Field_name AND GF.CUSTOMIZE_OBJECT =FM.CUSTOMIZE_OBJECT ");
                strSQLBuff.Append(" WHERE ISNULL(FM.CORR_SOURCE,0)=" + iCorr_source + " AND GF.CUSTOMIZE_OBJECT =" + 1 + " AND GENO_KEY=" + iGenoKey.ToString() + "  AND LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "' AND DISPLAY=1");
                strSQLBuff.Append(" ORDER BY GF.SL_NO;");
                #endregion
                sSQL = new string[2];
                sSQL[0] = strSQLBuff.ToString();//Query to Get detaisl
                // A second command calls GET_CUSTOM_CHAR_DETAILS with the genealogy key, 0 and the
                // login name escaped through CompileSQL.
                sSQL[1] = " *,GET_CUSTOM_CHAR_DETAILS " + iGenoKey.ToString() + " ," + 0 + ", N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                // An exception is thrown only when GetData fails and reports error text. A failure
                // with empty sErr falls through to the null check below and the method still
                // returns 1.
                if (!(oTools.GetData(oTools.Native, sSQL, ref odsTemp, ref sErr) == 1))
                    if (sErr.Length > 0)
                        throw new ApplicationException(sErr);
                if (odsTemp != null && odsTemp.Tables.Count > 1)
                {
                    if (odsTemp.Tables[1].Rows.Count > 0)
                    {
                        // When no view is chosen yet and the view is admin type, the row flagged
                        // IS_SELECTED_VIEW is preferred. If none is flagged, the first row by
                        // SL_NO supplies the view id.
                        if (iView_id == 0 && iViewType == 1)
                        {
                            drViewId = odsTemp.Tables[1].Select("IS_SELECTED_VIEW=1");
                            if (drViewId == null || drViewId.Length == 0)
                            {
                                int.TryParse(odsTemp.Tables[1].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                                iView_id = iViewID;
                            }
                            if (bLoadViews)
                            {
                                if (iDefaultViewId > 0)
                                {
                                    iViewID = iDefaultViewId;
                                    iView_id = iDefaultViewId;
                                }
                            }
                        }

                    }
                    #region For Personalized
                    // For a personalized view, the personalized rows are merged into table 1 so
                    // that CustomizeColumns sees admin and personalized fields together and can
                    // tell them apart by VIEW_TYPE.
                    if (iViewType == 2)
                    {
                        dtResult = new DataTable();
                        if (odsTemp.Tables.Count > 4 && odsTemp.Tables[4].Rows.Count > 0)
                        {
                            dtResult = odsTemp.Tables[4].DefaultView.ToTable();
                            odsTemp.Tables[1].Merge(dtResult);
                        }
                    }
                    #endregion
                    // Customised fields take priority; the basic master list is used only when
                    // table 1 is still empty after the merge.
                    if (odsTemp.Tables[1].Rows.Count > 0)//get view from property grid customization
                    {
                        if (odsTemp.Tables.Count > 1 && odsTemp.Tables[1].Rows.Count > 0)
                        {
                                // The default view is applied once more here because the merge and
                                // selection steps above may have changed iView_id.
                                if (bLoadViews)
                                {
                                    if (iDefaultViewId > 0)
                                    {
                                        iViewID = iDefaultViewId;
                                        iView_id = iDefaultViewId;
                                    }
                                }
                            CustomizeColumns(ref oDsGridData, odsTemp, iView_id, ref sErr);
                        }
                    }
                    else if (odsTemp.Tables[0].Rows.Count > 0)
                    {
                        CustomizeBasicView(ref oDsGridData, odsTemp);
                    }
                    // The document type defaults to 1 when the column is absent; 2 selects
                    // correspondence defaults in both branches below.
                    int iDocType = 1;
                    if (oDocDetails.Tables[0].Columns.Contains("DOC_TYPE"))
                    {
                        int.TryParse(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString(), out iDocType);
                    }

                    if (odsTemp.Tables.Count > 2 && odsTemp.Tables[2].Rows.Count > 0)
                    {
                        // oDsViewsCommon is replaced only when table 2 has rows; otherwise the
                        // else branch may set it, or it keeps its earlier value.
                        oDsViewsCommon = new DataSet();
                        dtResult1 = new DataTable();
                        #region BasicViewSetup
                        dtResult1 = odsTemp.Tables[2].DefaultView.ToTable();
                        if (dtResult1 != null && dtResult1.Rows.Count > 0)
                        {
                            // At most one default basic row is added: view 2 for a correspondence
                            // without a "Correspondence- Default" row, or view 1 for any other
                            // document without a "Document- Default" row.
                            if (dtResult1.Select("VIEW_NAME='Correspondence- Default'").Length == 0
                                && iDocType == 2)
                            {
                                drRow = dtResult1.NewRow();
                                drRow["VIEW_NAME"] = WMsg.MsgManager.GetCaptions("M_563");
                                drRow["VIEW_ID"] = 2;
                            }
                            else if (dtResult1.Select("VIEW_NAME='Document- Default'").Length == 0
                                 && iDocType != 2)
                            {
                                drRow = dtResult1.NewRow();
                                drRow["VIEW_NAME"] = WMsg.MsgManager.GetCaptions("M_564");
                                drRow["VIEW_ID"] = 1;
                            }
                            if (drRow != null)
                            {
                                // The added row is marked basic and committed so it counts as an
                                // ordinary row in the filter and copy below.
                                drRow["IS_BASIC"] = 1;
                                dtResult1.Rows.Add(drRow);
                                dtResult1.AcceptChanges();
                            }
                            // The sort takes effect through DefaultView, so the ToTable copy added
                            // below is ordered by VIEW_ID.
                            dtResult1.DefaultView.Sort = "VIEW_ID";
                            #region View Management Finalize
                            if (bLoadViews)
                            {
                                if (dtResult1 != null && dtResult1.Rows.Count > 0)
                                {
                                    if (oDsDefaultViewsList != null && oDsDefaultViewsList.Tables.Count > 0
                                        && oDsDefaultViewsList.Tables.Contains("AVAILABLE_VIEWS"))
                                    {
                                        // The available view ids are joined into a quoted list;
                                        // for example 1, 2 and 5 become the filter VIEW_ID NOT
                                        // IN('1','2','5').
                                        string sDefViews = string.Join("','",
                                                                    (from r in oDsDefaultViewsList.Tables["AVAILABLE_VIEWS"].AsEnumerable()
                                                                     select r.Field<int>("VIEW_ID")).ToList());

                                        // Every listed view that is not among the available views
                                        // is removed, so only permitted views remain selectable.
                                        DataRow[] drDefViews = dtResult1.Select("VIEW_ID NOT IN('" + sDefViews + "')");
                                        if (drDefViews != null && drDefViews.Length > 0)
                                        {
                                            // Rows are removed from the array returned by Select,
                                            // not while iterating the table, so removal does not
                                            // disturb the loop.
                                            for (int iViewCount = 0; iViewCount < drDefViews.Length; iViewCount++)
                                            {
                                                dtResult1.Rows.Remove(drDefViews[iViewCount]);
                                            }
                                            dtResult1.AcceptChanges();
                                        }
                                    }
                                }
                            }
                            #endregion
                            // The list holds a VIEW_ID-sorted copy of the table, not dtResult1
                            // itself.
                            oDsViewsCommon.Tables.Add(dtResult1.DefaultView.ToTable());
                        }
                        #endregion
                    }
                    else
                    { 
                        #region Project generated view
                        // With no views linked to the genealogy key, the list falls back to the
                        // single non-basic view matching the document type: 2 for correspondence,
                        // otherwise 1.
                        int iViewResultId = 1;

                        if (iDocType == 2)
                            iViewResultId = 2;
                        // oDsView is the form field, so this table comes from the last time the
                        // view-management batch ran, which may be an earlier call.
                        if (oDsView != null && oDsView.Tables.Count > 4 && oDsView.Tables[4].Rows.Count > 0)
                        {
                            // Setting RowFilter changes the shared oDsView view, and the filter
                            // stays on it after this method returns.
                            oDsView.Tables[4].DefaultView.RowFilter = " VIEW_ID =" + iViewResultId.ToString();
                            dtResult1 = oDsView.Tables[4].DefaultView.ToTable();
                            if (dtResult1 != null && dtResult1.Rows.Count > 0)
                            {
                                if (bLoadViews)
                                {
                                    // The same filter against the available views as in the branch
                                    // above is applied to the project-generated list.
                                    if (oDsDefaultViewsList != null && oDsDefaultViewsList.Tables.Count > 0
                                        && oDsDefaultViewsList.Tables.Contains("AVAILABLE_VIEWS"))
                                    {
                                        string sDefViews = string.Join("','",
                                                                    (from r in oDsDefaultViewsList.Tables["AVAILABLE_VIEWS"].AsEnumerable()
                                                                     select r.Field<int>("VIEW_ID")).ToList());

                                        DataRow[] drDefViews = dtResult1.Select("VIEW_ID NOT IN('" + sDefViews + "')");
                                        if (drDefViews != null && drDefViews.Length > 0)
                                        {
                                            for (int iViewCount = 0; iViewCount < drDefViews.Length; iViewCount++)
                                            {
                                                dtResult1.Rows.Remove(drDefViews[iViewCount]);
                                            }
                                            dtResult1.AcceptChanges();
                                        }
                                    }
                                }

                                // oDsViewsCommon is replaced only when the filtered list has rows;
                                // otherwise it keeps its earlier value.
                                oDsViewsCommon = new DataSet();
                                oDsViewsCommon.Tables.Add(dtResult1);
                                oDsViewsCommon.AcceptChanges();
                            }
                        }
                        #endregion
                    }
                }
                // Success is marked only after all view and field processing has finished without
                // an exception.
                iRet = 1;
            }
            catch (Exception exc)
            {
                // Exceptions are shown and logged but not rethrown; the caller sees only the -1
                // return value.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    // A failure while logging is swallowed so that the error message already shown
                    // stays the only outcome.
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                strSQLBuff = null;
                odsTemp = null;
                sGenoKey = null;
                drViewId = null;
                dtResult = null;
                dtResult1 = null;
                drRow = null;
            }
            // The diagnostic line is written on both the success and the failure path, using the
            // start time captured on entry.
            oTools.PrintDiagResult("///////getcustomise///////", currTime, "");
            return iRet;
        }
    }
}
