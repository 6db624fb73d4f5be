/*
 * Builds the property sheet for one document object. ShowObjectProperties sends a batch of SQL
 * through oTools.GetData into the shared oDsCommon dataset, reshapes its tables in place, and
 * hands a copy back through its ref parameter. The batch results are used by position: table 0
 * holds field master rows, table 1 the fields saved for the object and view, table 2 the group
 * list, table 3 the document-level settings, table 4 the view list and table 5 column sizes.
 * ArragePropertyBasedonGenoType prunes fields and views, and CollectIncomingDetails and
 * CollectOutGoingDetails drop direction-specific correspondence rows. All of them read and write
 * oDsCommon, so they depend on the batch having filled it first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region common

        /// <summary>
        /// Loads and prepares the property rows for object iGENO_KEY under view iViewID and, on
        /// success, replaces oDsCompDocProperties with a copy of oDsCommon. Any exception,
        /// including a failed query, goes to a warning message box. In that case
        /// oDsCompDocProperties stays as the caller passed it, because the assignment is the last
        /// step of the try block. Besides oDsCommon, it writes oDsCustom and reads bIsIncoming and
        /// oTools from the instance.
        /// </summary>
        void ShowObjectProperties(ref DataSet oDsCompDocProperties, int iGENO_KEY, int iViewID)
        {
            // bEditMode stays false and iCheckOut is set to 1 below, neither from a parameter. So
            // within this method, branches that need edit mode are skipped, branches that need
            // not-edit-mode are taken, and every test on iCheckOut sees 1.
            bool bEditMode = false;
            string[] sSQLs = null;
            StringBuilder sbSQL = new StringBuilder();
            string sErrMsg = string.Empty;
            string sGEDC_KEY = string.Empty;

            CustomProperties.Custom ocustom = null;
            DataSet odsView = null;
            DataSet odsCustomLov = new DataSet();
            int iCurView = -1;
            int iCheckOut = -1;
            Int32 iGENO_KEY1 = -1;

            try
            {
                iGENO_KEY1 = iGENO_KEY;
                iCheckOut = 1;

                // A view ID of 0 is replaced by the first VIEW_ID linked to this object in
                // OBJECT_GENO_VIEW_LINK. When no row comes back, iViewID stays 0.
                if (iViewID == 0) //essential fields
                {
                    sSQLs = new string[2];
                    sbSQL.Append("*, SELECT DISTINCT VIEW_ID "
                     + " FROM OBJECT_GENO_VIEW_LINK "
                     + " WHERE GENO_KEY=" + iGENO_KEY1.ToString()
                     + "AND IS_SELECTED_VIEW=1 "
                     + " AND IS_SELECTED_VIEW=1 AND CUSTOMIZE_OBJECT =0");

                    sSQLs[0] = sbSQL.ToString();
                    if (oTools.GetData(oTools.Native, sSQLs, ref odsView, ref sErrMsg) == 1)
                    {
                        if (odsView != null && odsView.Tables.Count > 0 && odsView.Tables[0].Rows.Count > 0)
                        {
                            // TryParse writes 0 into iViewID when the value does not parse, so an
                            // unreadable VIEW_ID also leaves view 0.
                            int.TryParse(odsView.Tables[0].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                        }

                    }
                }


                // Everything from here to the sys.columns query forms one batch, and the code
                // below reads its results by table index. Adding, removing or reordering a
                // statement therefore shifts every later table.
                sbSQL = new StringBuilder();

                //essential fields
                sbSQL.Append(" *,SELECT 0 AS ICHECK,0 AS IS_CUSTOM,'' GENO_KEY,'' DEFAULT_VALUE_INTERNAL , '' DEFAULT_VALUE_INTERNAL_ID ,'' DEFAULT_VALUE ,"
                                + "FIELD_NAME,FIELD_DESCRIPTION,FIELD_DESCRIPTION_ES,FIELD_DESCRIPTION_JA,FIELD_DESCRIPTION_RU,FIELD_DESCRIPTION_PT,"
                                + "FIELD_DESCRIPTION_DE,FIELD_DESCRIPTION_FR,FIELD_DESCRIPTION_HI,FIELD_DESCRIPTION_ZH_CN,IS_MANDATORY,"); //data related to essential fields.
                // The constant columns such as ICHECK, IS_GROUP_EDITED, IS_CHANGED and the
                // DEFAULT_VALUE trio give table 0 placeholder columns that later steps write into.
                sbSQL.Append(" IS_CORRESPONDENCE,DOC_BASIC,CORR_BASIC, 0  IS_GROUP_EDITED ,OGD.GROUP_ID,OGD.GROUP_DESCRIPTION, CAST(0 AS INT) AS IS_CHANGED");

                sbSQL.Append(" FROM OBJECT_FIELD_MSTR OFM LEFT JOIN OBJECT_GENO_GROUP OGD ON OFM.GROUP_ID=OGD.GROUP_ID  WHERE CUSTOMIZE_OBJECT=" + 0 + " ;");

                // iInsertType is fixed at 0, so the saved-field query reads OBJECT_GENO_FIELDS for
                // this object and view. The branch that borrows another object's fields for the
                // same view is not reached.
                int iInsertType = 0;

                // Personalized fields for the current login are requested only in edit mode. With
                // bEditMode false here, table 1 comes from OBJECT_GENO_FIELDS.
                if ((iCheckOut == 1 || iCheckOut == 2) && bEditMode)
                {
                    sbSQL.Append(" SELECT * FROM OBJECT_GENO_FIELDS_PERSONALIZE WHERE GENO_KEY=" + iGENO_KEY.ToString() + " AND LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND CUSTOMIZE_OBJECT =" + 0 + ";");
                }
                else
                {
                    if (iInsertType == 0)
                    {
                        sbSQL.Append(" SELECT * FROM OBJECT_GENO_FIELDS WHERE GENO_KEY=" + iGENO_KEY.ToString()
                             + " AND VIEW_ID=" + iViewID.ToString() + " AND CUSTOMIZE_OBJECT=" + 0 + ";");
                    }
                    else
                    {
                        sbSQL.Append(" SELECT " + iGENO_KEY.ToString() + "  AS GENO_KEY,GROUP_ID,	FIELD_NAME,	IS_MANDATORY,");
                        sbSQL.Append(" DEFAULT_VALUE,IS_CORRESPONDENCE,	VIEW_ID,");
                        sbSQL.Append(" IS_SELECTED_VIEW,	IS_MODIFIED,");
                        sbSQL.Append(" DEFAULT_VALUE_INTERNAL,DEFAULT_VALUE_INTERNAL_ID,IS_CUSTOM,SL_NO,DISPLAY ");
                        sbSQL.Append(" FROM OBJECT_GENO_FIELDS ");
                        // Takes the fields of the first object that has fields in this view and
                        // relabels them with iGENO_KEY through the constant GENO_KEY column.
                        sbSQL.Append(" WHERE GENO_KEY  = (SELECT TOP 1 GENO_KEY FROM  OBJECT_GENO_FIELDS WHERE VIEW_ID=" + iViewID.ToString()
                            + " AND CUSTOMIZE_OBJECT=" + 0 + ")");
                        sbSQL.Append(" AND CUSTOMIZE_OBJECT=" + 0 + " AND  VIEW_ID=" + iViewID.ToString());
                    }
                }

                // Table 2 is the group list. A synthetic row with GROUP_ID 0 comes first, followed
                // by groups flagged CUSTOMIZE_GROUP 1 or used by customized fields.
                sbSQL.Append("(SELECT 0 AS GROUP_ID, '------New Group------' AS GROUP_DESCRIPTION  "
                            + ",0 AS  CUSTOMIZE_GROUP ) "
                            + "UNION ALL");

                sbSQL.Append(" SELECT GROUP_ID,GROUP_DESCRIPTION,CUSTOMIZE_GROUP FROM OBJECT_GENO_GROUP WHERE CUSTOMIZE_GROUP= " + 1);
                sbSQL.Append(" OR GROUP_ID IN( SELECT GROUP_ID FROM OBJECT_GENO_FIELDS WHERE CUSTOMIZE_OBJECT=" + 1 + " ) ; ");

                // Table 3 holds the document-level settings, and later steps read only its first
                // row. ISNULL turns a missing series into REVISION_SERIES_ID 0, which the revision
                // step treats as no series. The LEFT JOIN leaves the revision numbers null when no
                // series matches. The INNER JOIN drops the row when the origin code has no
                // DOC_ORG_MSTR entry.
                sbSQL.Append(" SELECT CORRESPONDENCE_TYPE,GENO_CORRES,ISNULL( REVISION_SERIES_ID,0) AS REVISION_SERIES_ID "
                            + ",DOC_ORIGIN_CODE AS DOC_ORIGIN_TYPE, DOM.DESCR AS DOC_ORIGIN_TYPE_DESCR,CAN_CHANGE_NUM_LOGIC,DOC_NUM_TMPL_ID, "
                            + " SHEET_SIZE_ID,CORRESPONDENCE_TYPE,RM.INTERNAL_REV_NO,RM.EXTERNAL_REV_NO,RM.REV_SERIES_ID AS MASTER_REV_SERIES_ID, DL.PROJ_MANDATORY FROM  DP_LEVEL_DOC DL "
                            + " INNER JOIN DOC_ORG_MSTR DOM ON DOM.ID = DL.DOC_ORIGIN_CODE "
                            + " LEFT JOIN REV_SERIES_DTL_MSTR RM ON RM.REV_SERIES_ID= DL.REVISION_SERIES_ID"
                            + " WHERE GENO_KEY=" + iGENO_KEY1.ToString() + ";");

                // Table 4 lists non-basic standard views and views linked to this object, then a
                // separator row with VIEW_ID -1. After it come basic views not linked to this
                // object but linked to some object sharing its GENO_CORRES value, marked IS_PUBLIC
                // 1. The first UNION removes duplicates between the first two parts; UNION ALL
                // keeps the rest as they are.
                sbSQL.Append(@"SELECT OBJECT_GENO_VIEWS.VIEW_ID, VIEW_NAME,IS_BASIC, 0 AS IS_PUBLIC FROM OBJECT_GENO_VIEWS  
                                WHERE (IS_BASIC = 0 AND CUSTOMIZE_VIEW=0 ) 
                                union   
                                SELECT DISTINCT ogf.VIEW_ID, VIEW_NAME,IS_BASIC,0 IS_PUBLIC FROM OBJECT_GENO_VIEW_LINK ogf
                                inner join OBJECT_GENO_VIEWS ogv on ogf.view_id=ogv.view_id
                                  WHERE GENO_KEY =" + iGENO_KEY1.ToString() + @"
                                   UNION ALL 
                                   SELECT -1 AS VIEW_ID,'-------------Public Views-------------',1 AS IS_BASIC,0 AS IS_PUBLIC 
                                   UNION ALL 
                                   SELECT OBJECT_GENO_VIEWS.VIEW_ID, VIEW_NAME,IS_BASIC,1 AS IS_PUBLIC  FROM OBJECT_GENO_VIEWS 
                                      WHERE IS_BASIC <> 0 
                                   AND  OBJECT_GENO_VIEWS.VIEW_ID NOT IN (SELECT  VIEW_ID FROM OBJECT_GENO_VIEW_LINK  WHERE  GENO_KEY =" + iGENO_KEY1.ToString() + @" ) and 
                                   OBJECT_GENO_VIEWS.VIEW_ID IN (SELECT VIEW_ID FROM OBJECT_GENO_VIEW_LINK OGF  
                                   INNER JOIN DP_LEVEL_DOC DLD ON OGF.GENO_KEY = DLD.GENO_KEY WHERE  ISNULL(DLD.GENO_CORRES,0) IN 
                                    (SELECT TOP 1 ISNULL(GENO_CORRES,0) FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGENO_KEY1.ToString() + ") );");

                // Table 5 gives each DOC_INFO column's max_length in bytes and half of it as
                // LENGTH. For nvarchar that is the character count: nvarchar(50) has max_length
                // 100, giving LENGTH 50.
                sbSQL.Append("SELECT NAME, MAX_LENGTH, MAX_LENGTH/2 AS LENGTH FROM SYS.COLUMNS WHERE ");
                sbSQL.Append(" OBJECT_ID = (SELECT OBJECT_ID FROM SYS.OBJECTS WHERE TYPE= 'U' AND NAME='DOC_INFO')");


                sSQLs = new string[1];
                sSQLs[0] = sbSQL.ToString();
                // GetData returns 1 on success. Any other value turns sErrMsg into an exception
                // that ends in the message box below.
                int iResume = oTools.GetData(oTools.Native, sSQLs, ref oDsCommon, ref sErrMsg);
                if (iResume != 1)
                    throw new Exception(sErrMsg);

                // SL_NO is added as an int column when table 0 lacks it, because the numbering
                // loop below writes it on every row.
                if (!oDsCommon.Tables[0].Columns.Contains("SL_NO"))
                {
                    DataColumn dcol = new DataColumn();
                    dcol.Caption = "SL_NO";
                    dcol.ColumnName = "SL_NO";
                    dcol.DataType = typeof(int);
                    oDsCommon.Tables[0].Columns.Add(dcol);
                }

                // For views below 3, the MAIL_DIRECTION default follows bIsIncoming: Incoming maps
                // to internal 0 and Outgoing to 1. The saved row in table 1 is changed when table
                // 1 has rows. The master row in table 0 is changed only when table 1 is empty.
                if (iViewID < 3 && oDsCommon != null && oDsCommon.Tables.Count > 1 && oDsCommon.Tables[1].Rows.Count > 0)
                {
                    DataRow[] oRowsView = oDsCommon.Tables[1].Select("FIELD_NAME='MAIL_DIRECTION'");
                    if (oRowsView.Length > 0)
                    {
                        if (bIsIncoming)
                        {
                            oRowsView[0]["DEFAULT_VALUE"] = "Incoming";
                            oRowsView[0]["DEFAULT_VALUE_INTERNAL"] = 0;
                        }
                        else
                        {
                            oRowsView[0]["DEFAULT_VALUE"] = "Outgoing";
                            oRowsView[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                        }
                        // AcceptChanges commits the edit so the row is not left in a modified
                        // state.
                        oDsCommon.Tables[1].AcceptChanges();
                    }
                }
                else if (iViewID < 3 && oDsCommon != null && oDsCommon.Tables.Count > 1 && oDsCommon.Tables[0].Rows.Count > 0)
                {
                    DataRow[] oRowsView = oDsCommon.Tables[0].Select("FIELD_NAME='MAIL_DIRECTION'");
                    if (oRowsView.Length > 0)
                    {
                        if (bIsIncoming)
                        {
                            oRowsView[0]["DEFAULT_VALUE"] = "Incoming";
                            oRowsView[0]["DEFAULT_VALUE_INTERNAL"] = 0;
                        }
                        else
                        {
                            oRowsView[0]["DEFAULT_VALUE"] = "Outgoing";
                            oRowsView[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                        }
                        oDsCommon.Tables[0].AcceptChanges();
                    }
                }

                // For views below 3 and outside edit mode, saved rows belonging to view 1 are
                // forced to DISPLAY 1.
                if (iViewID < 3 && oDsCommon != null && oDsCommon.Tables.Count > 1 && oDsCommon.Tables[1].Rows.Count > 0)
                {
                    DataRow[] oRow1 = oDsCommon.Tables[1].Select("VIEW_ID=1 AND DISPLAY<>1");
                    if (oRow1.Length > 0)
                    {
                        foreach (DataRow oRow2 in oRow1)
                        {
                            if (!bEditMode)
                                oRow2["DISPLAY"] = 1;
                        }
                        oDsCommon.Tables[1].AcceptChanges();
                    }
                }

                // Rows are numbered from 1 in table order, so three rows get SL_NO 1, 2 and 3.
                // Because iCheckOut is 1 and bEditMode false here, the condition holds and every
                // row of table 0 gets ICHECK 1.
                int iSLNO = 1;
                foreach (DataRow oRow2 in oDsCommon.Tables[0].Rows)
                {
                    oRow2["SL_NO"] = iSLNO;
                    if (iViewID == 0 || iViewID == 1 || iViewID == 2 || iCheckOut == 1 || iCheckOut == 2)
                        if (!bEditMode)
                            oRow2["ICHECK"] = 1;

                    iSLNO = iSLNO + 1;
                }
                oDsCommon.Tables[0].AcceptChanges();

                sbSQL = new StringBuilder();
                // Custom-property details for this object and login come from
                // GET_CUSTOM_CHAR_DETAILS into oDsCustom, reusing the one-slot sSQLs array. A
                // result other than 1 ends the method through the exception path.
                sbSQL.Append("*, GET_CUSTOM_CHAR_DETAILS " + iGENO_KEY1.ToString()
                + " ," + 0 + ", N'" + oTools.CompileSQL(oTools.LoginName) + "'");

                sSQLs[0] = sbSQL.ToString();
                iResume = oTools.GetData(oTools.Native, sSQLs, ref oDsCustom, ref sErrMsg);
                if (iResume != 1)
                    throw new Exception(sErrMsg);

                DataSet odsLinks = new DataSet();
                odsLinks = oDsCommon.Copy();
                int iLinkResume = -1;

                // Custom list-of-values data loads into the local odsCustomLov, and a result other
                // than 1 aborts like the queries above.
                ocustom = new CustomProperties.Custom(ref oTools);
                iLinkResume = ocustom.GetCustomLovValues(0, -1, 0, ref odsCustomLov, ref sErrMsg);
                if (iLinkResume != 1)
                    throw new Exception(sErrMsg);

                // Pruning reads table 3 row 0 and removes rows from tables 0 and 4. Its errors are
                // logged rather than thrown, so this method continues after a failure there.
                ArragePropertyBasedonGenoType(0);

                FillSavedProperties(iGENO_KEY);

                FilleCustomProperties();


                // The steps below read table 3 row 0 for the project, direction, revision and
                // origin settings.
                if (oDsCommon.Tables.Count > 0 && oDsCommon.Tables[3].Rows.Count > 0)
                {
                    DataRow[] oRows = null;


                    int iRevSeriesID = 0;

                    // For views 0 to 2, the project and direction defaults are set from the
                    // document settings. Any exception inside, such as table 0 having no ORDER_ID
                    // row, is swallowed and the rest of this block is skipped.
                    if (iViewID == 0 || iViewID == 1 || iViewID == 2)
                    {
                        try
                        {
                            if (sGEDC_KEY.Length > 0)
                            {
                                DataRow[] oGEDCRows = oDsCommon.Tables[0].Select("FIELD_NAME = 'GENO_KEY'");
                                if (oGEDCRows != null && oGEDCRows.Length > 0)
                                {
                                    oGEDCRows[0]["DEFAULT_VALUE"] = sGEDC_KEY;
                                }
                            }

                            // PROJ_MANDATORY 1 makes ORDER_ID mandatory and checked. Any other
                            // value, including a null that fails to parse and leaves 0, makes it
                            // optional.
                            int iProjMandatory = -1;
                            Int32.TryParse(oDsCommon.Tables[3].Rows[0]["PROJ_MANDATORY"].ToString(), out iProjMandatory);
                            DataRow[] oOrdRow = oDsCommon.Tables[0].Select("FIELD_NAME = 'ORDER_ID'");
                            if (iProjMandatory == 1)
                            {
                                oOrdRow[0]["IS_MANDATORY"] = 1;
                                if (oOrdRow[0].Table.Columns.Contains("ICHECK"))
                                {
                                    oOrdRow[0]["ICHECK"] = 1;
                                }
                            }
                            else
                            {
                                oOrdRow[0]["IS_MANDATORY"] = 0;
                            }

                            // The type written just above is read back here. A CORRESPONDENCE_TYPE
                            // of 1 gives the text "Outgoing", and the internal value then follows
                            // the text: "Outgoing" gives 1, anything else gives 0.
                            int iIsIncoming = 0;
                            // bIsIncoming true writes 0 into table 3 and false writes 1, and
                            // AcceptChanges commits that before the value is parsed back.
                            if (bIsIncoming)
                            {
                                oDsCommon.Tables[3].Rows[0]["CORRESPONDENCE_TYPE"] = 0;
                            }
                            else
                            {
                                oDsCommon.Tables[3].Rows[0]["CORRESPONDENCE_TYPE"] = 1;
                            }
                            oDsCommon.AcceptChanges();

                            Int32.TryParse(oDsCommon.Tables[3].Rows[0]["CORRESPONDENCE_TYPE"].ToString(), out iIsIncoming);
                            // The same direction goes onto the MAIL_DIRECTION rows of table 0 and
                            // table 1 so both agree. For example, bIsIncoming true writes 0, reads
                            // back 0, and yields Incoming with internal value 0.
                            DataRow[] oCorrsRow = oDsCommon.Tables[0].Select("FIELD_NAME = 'MAIL_DIRECTION'");
                            if (oCorrsRow != null && oCorrsRow.Length > 0)
                            {
                                oCorrsRow[0]["DEFAULT_VALUE"] = iIsIncoming == 1 ? "Outgoing" : "Incoming";
                                oCorrsRow[0]["DEFAULT_VALUE_INTERNAL"] = oCorrsRow[0]["DEFAULT_VALUE"].ToString() == "Outgoing" ? 1 : 0;
                                oDsCommon.Tables[1].AcceptChanges();
                            }

                            if (oDsCommon != null && oDsCommon.Tables.Count > 1 && oDsCommon.Tables[1].Rows.Count > 0)
                            {
                                DataRow[] oRowsView = oDsCommon.Tables[1].Select("FIELD_NAME='MAIL_DIRECTION'");
                                if (oRowsView.Length > 0)
                                {
                                    oRowsView[0]["DEFAULT_VALUE"] = iIsIncoming == 1 ? "Outgoing" : "Incoming";
                                    oRowsView[0]["DEFAULT_VALUE_INTERNAL"] = oRowsView[0]["DEFAULT_VALUE"].ToString() == "Outgoing" ? 1 : 0;
                                    oDsCommon.Tables[1].AcceptChanges();
                                }
                            }
                            
                        }   
                        catch { }
                    }

                    // A nonzero revision series fills an INT_REV_NO row whose default is null or
                    // empty. The external revision number becomes the shown value, the internal
                    // one the internal value, and the series ID the internal ID. A row that
                    // already has a default is left alone.
                    Int32.TryParse(oDsCommon.Tables[3].Rows[0]["REVISION_SERIES_ID"].ToString(), out iRevSeriesID);
                    if (iRevSeriesID != 0)
                    {
                        DataRow[] orow2 = oDsCommon.Tables[0].Select("FIELD_NAME = 'REV_NO_VALUE'");

                        oRows = null;
                        // oRows holds the table 1 REV_NO_VALUE rows when a series is set, and is
                        // handed to FilllSheetSizeInfo. With no series it is still null from its
                        // declaration.
                        oRows = oDsCommon.Tables[1].Select("FIELD_NAME = 'REV_NO_VALUE'");

                        orow2 = oDsCommon.Tables[0].Select("FIELD_NAME = 'INT_REV_NO' AND ISNULL(DEFAULT_VALUE,'')=''");

                        if (orow2.Length > 0)
                        {
                            orow2[0]["DEFAULT_VALUE"] = oDsCommon.Tables[3].Rows[0]["EXTERNAL_REV_NO"];
                            orow2[0]["DEFAULT_VALUE_INTERNAL"] = oDsCommon.Tables[3].Rows[0]["INTERNAL_REV_NO"];
                            orow2[0]["DEFAULT_VALUE_INTERNAL_ID"] = iRevSeriesID;
                        }
                    }

                    FilllSheetSizeInfo(ref oRows, ref sErrMsg);

                    // iOrigin reads CORRESPONDENCE_TYPE after the views 0 to 2 block may have
                    // overwritten it from bIsIncoming.
                    int iOrigin = -1;
                    Int32.TryParse(oDsCommon.Tables[3].Rows[0]["CORRESPONDENCE_TYPE"].ToString(), out iOrigin);

                    oRows = null;
                    // When table 1 has a MAIL_DIRECTION row with a non-blank value, that saved
                    // value decides which Collect method runs and is copied onto the table 0 row.
                    // A value other than Incoming or Outgoing is still copied, but neither method
                    // is called.
                    oRows = oDsCommon.Tables[1].Select("FIELD_NAME = 'MAIL_DIRECTION'");
                    if (oRows.Length > 0)
                    {
                        DataRow[] oRowsOrigin = oDsCommon.Tables[0].Select("FIELD_NAME = 'MAIL_DIRECTION'");
                        if (oRowsOrigin.Length > 0)
                        {
                            if (oRows[0]["DEFAULT_VALUE"].ToString().Trim().Length > 0)
                            {
                                if (oRows[0]["DEFAULT_VALUE"].ToString().Equals("Incoming"))
                                {
                                    CollectIncomingDetails();
                                }
                                else if (oRows[0]["DEFAULT_VALUE"].ToString().Equals("Outgoing"))
                                {
                                    CollectOutGoingDetails();
                                }

                                oRowsOrigin[0]["DEFAULT_VALUE"] = oRows[0]["DEFAULT_VALUE"];
                                oRowsOrigin[0]["DEFAULT_VALUE_INTERNAL"] = oRows[0]["DEFAULT_VALUE_INTERNAL"];

                            }
                        }
                    }
                    else
                    {

                        // Without a saved row, table 0 is set from iOrigin: 1 gives Outgoing,
                        // while 0 or 2 give Incoming. Any other value, or no MAIL_DIRECTION row in
                        // table 0, leaves everything unchanged.
                        DataRow[] oRowsOrigin = oDsCommon.Tables[0].Select("FIELD_NAME = 'MAIL_DIRECTION'");
                        if (oRowsOrigin.Length > 0)
                        {
                            if (iOrigin == 1)
                            {
                                oRowsOrigin[0]["DEFAULT_VALUE"] = "Outgoing";
                                oRowsOrigin[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                                CollectOutGoingDetails();
                            }
                            else if (iOrigin == 2 || iOrigin == 0)
                            {
                                oRowsOrigin[0]["DEFAULT_VALUE"] = "Incoming";
                                oRowsOrigin[0]["DEFAULT_VALUE_INTERNAL"] = 0;
                                CollectIncomingDetails();
                            }
                        }
                    }
                    oDsCommon.AcceptChanges();
                }
                oDsCommon.AcceptChanges();

                // The caller receives a deep copy, so later edits to oDsCommon do not reach
                // oDsCompDocProperties.
                DataSet odsCommonTemp = new DataSet();
                odsCommonTemp = null;
                odsCommonTemp = oDsCommon.Copy();
                oDsCompDocProperties = odsCommonTemp;
                oDsCompDocProperties.AcceptChanges();

            }
            catch (Exception ce)
            {

                // Every failure in the steps above ends here with the exception text, and the
                // method returns without touching the output.
                MessageBox.Show(ce.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sbSQL = null;
                ocustom = null;
                sSQLs = null;
            }

        }
        /// <summary>
        /// Removes fields and views from oDsCommon based on table 3 row 0. GENO_CORRES 0 and a
        /// nonzero GENO_CORRES take different branches. With iObj 0 it also syncs the
        /// DOC_ORIGIN_TYPE rows with the origin type and removes origin-specific fields. Any
        /// exception, such as a missing table 3 row or a field absent for a Select(...)[0] removal,
        /// is logged and the remaining steps are skipped.
        /// </summary>
        void ArragePropertyBasedonGenoType(int iObj)
        {

            try
            {

                #region Arrange Properties

                int iGENOKEY = 0;
                // A GENO_CORRES of 0, or a value that fails to parse, takes the first branch.
                int.TryParse(oDsCommon.Tables[3].Rows[0]["GENO_CORRES"].ToString(), out iGENOKEY);
                if (iGENOKEY == 0)
                {
                    // Every IS_CORRESPONDENCE row leaves table 0, and the 'Correspondence-
                    // Default' view leaves table 4. Select returns an array taken beforehand, so
                    // removing rows while looping over it does not disturb the loop.
                    DataRow[] oRows = oDsCommon.Tables[0].Select("IS_CORRESPONDENCE=1");
                    if (oRows.Length > 0)
                    { 

                        for (int i = 0; i < oRows.Length; i++)
                        {
                            oDsCommon.Tables[0].Rows.Remove(oRows[i]);
                        }
                    }

                    //Remove Correspondence View from the list
                    oRows = oDsCommon.Tables[4].Select("VIEW_NAME='Correspondence- Default'");
                    if (oRows.Length > 0)
                    {
                        for (int i = 0; i < oRows.Length; i++)
                        {
                            oDsCommon.Tables[4].Rows.Remove(oRows[i]);
                        }
                    }

                    //Automatically Check the Mandatory Items
                    if (oDsCommon.Tables[1].Rows.Count <= 0)
                    {
                        // Mandatory rows that are not correspondence fields are checked only when
                        // nothing is saved in table 1.
                        DataRow[] oRow5 = oDsCommon.Tables[0].Select("IS_MANDATORY=1 AND IS_CORRESPONDENCE=0");
                        if (oRow5.Length > 0)
                        {
                            for (int i = 0; i < oRow5.Length; i++)
                            {
                                oRow5[i]["ICHECK"] = 1;
                                oRow5[i]["IS_MANDATORY"] = 1;
                            }
                        }
                    }


                    oRows = oDsCommon.Tables[2].Select("GROUP_ID<>3");
                    if (oRows.Length > 0)
                    {
                        for (int i = 0; i < oRows.Length; i++)
                        {
                            if (oRows[i]["GROUP_ID"].ToString() == "9")
                            {
                            }
                            else
                            {
                            }
                        }
                    }
                    // With origin type 1, three fields are removed here. The removal at the end
                    // covers other origin types, so for GENO_CORRES 0 and iObj 0 these three
                    // fields leave table 0 whatever the origin type.
                    if (iObj == 0)
                    {
                        int iInternalDocumentType;
                        Int32.TryParse(oDsCommon.Tables[3].Rows[0]["DOC_ORIGIN_TYPE"].ToString(), out iInternalDocumentType);
                        if (iInternalDocumentType == 1)
                        {
                            oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Select("FIELD_NAME='INT_APPR_STATUS_CODE'")[0]);
                            oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Select("FIELD_NAME='INTR_STAT_DESC'")[0]);
                            oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Select("FIELD_NAME='REV_REQ_INTERNAL'")[0]);

                        }

                    }
                }
                else
                {

                    //Remove Document (Common) View from the list
                    DataRow[] oRows = oDsCommon.Tables[4].Select("VIEW_NAME='Document- Default'");
                    // For a nonzero GENO_CORRES the 'Document- Default' view is dropped instead,
                    // and correspondence fields stay.
                    if (oRows.Length > 0)
                    {
                        for (int i = 0; i < oRows.Length; i++)
                        {
                            oDsCommon.Tables[4].Rows.Remove(oRows[i]);
                        }
                    }

                    //Automatically Check the Mandatory Items
                    if (oDsCommon.Tables[1].Rows.Count <= 0)
                    {
                        // Mandatory rows are checked when nothing is saved, here without excluding
                        // correspondence rows.
                        DataRow[] oRow5 = oDsCommon.Tables[0].Select("IS_MANDATORY=1");
                        if (oRow5.Length > 0)
                        {
                            foreach (DataRow odr in oRow5)
                            {
                                odr["ICHECK"] = 1;
                                odr["IS_MANDATORY"] = 1;
                            }
                        }
                    }

                    try
                    {
                        DataTable oDataTable = new DataTable();
                        // Table 0 is rebuilt without INT_REV_NO, REV_NO_VALUE and LCS_STATUS_CODE.
                        // The filtered DefaultView is copied with ToTable, the table is cleared,
                        // and the copy is merged back. The RowFilter remains set on table 0's
                        // DefaultView afterwards, and a failure here is swallowed without logging.
                        oDsCommon.Tables[0].DefaultView.RowFilter = "FIELD_NAME <> 'INT_REV_NO' AND FIELD_NAME <> 'REV_NO_VALUE' AND FIELD_NAME <> 'LCS_STATUS_CODE'";
                        oDataTable = oDsCommon.Tables[0].Clone();

                        oDataTable = oDsCommon.Tables[0].DefaultView.ToTable();

                        oDsCommon.Tables[0].Rows.Clear();
                        oDsCommon.Tables[0].Merge(oDataTable);
                        oDsCommon.AcceptChanges();
                        oDataTable = null;
                    }
                    catch
                    {
                    }
                    foreach (DataRow odr in oDsCommon.Tables[2].Rows)
                    {
                        if (odr["GROUP_ID"].ToString() == "9")
                        {
                        }
                        else
                        {
                        }
                    }
                }
                // With iObj 0, the DOC_ORIGIN_TYPE rows of tables 0 and 1 take the origin code and
                // description from table 3. When a row's stored internal value differs, that
                // table's DOC_ORIGIN row is cleared first. For example, a stored 2 against a
                // current 1 empties DOC_ORIGIN, then writes 1 and the description.
                if (iObj == 0)
                {
                    int iInternalDocumentType;
                    DataRow[] orow = null;
                    Int32.TryParse(oDsCommon.Tables[3].Rows[0]["DOC_ORIGIN_TYPE"].ToString(), out iInternalDocumentType);
                    string sInternalDocumentType = oDsCommon.Tables[3].Rows[0]["DOC_ORIGIN_TYPE_DESCR"].ToString();
                    DataRow[] oOrgTypRow = oDsCommon.Tables[0].Select("FIELD_NAME = 'DOC_ORIGIN_TYPE'");
                    if (oOrgTypRow != null && oOrgTypRow.Length > 0)
                    {
                        if (oTools.ConvertToInt(oOrgTypRow[0]["DEFAULT_VALUE_INTERNAL"].ToString()) != iInternalDocumentType)
                        {
                            orow = oDsCommon.Tables[0].Select("FIELD_NAME = 'DOC_ORIGIN'");
                            if (orow != null && orow.Length > 0)
                            {
                                orow[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                                orow[0]["DEFAULT_VALUE"] = string.Empty;
                                orow[0].Table.AcceptChanges();
                            }
                        }
                        oOrgTypRow[0]["DEFAULT_VALUE_INTERNAL"] = iInternalDocumentType;
                        oOrgTypRow[0]["DEFAULT_VALUE"] = sInternalDocumentType;
                        oOrgTypRow[0].AcceptChanges();
                    }

                    oOrgTypRow = oDsCommon.Tables[1].Select("FIELD_NAME = 'DOC_ORIGIN_TYPE'");
                    if (oOrgTypRow != null && oOrgTypRow.Length > 0)
                    {
                        if (oTools.ConvertToInt(oOrgTypRow[0]["DEFAULT_VALUE_INTERNAL"].ToString()) != iInternalDocumentType)
                        {
                            orow = oDsCommon.Tables[1].Select("FIELD_NAME = 'DOC_ORIGIN'");
                            if (orow != null && orow.Length > 0)
                            {
                                orow[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                                orow[0]["DEFAULT_VALUE"] = string.Empty;
                                orow[0].Table.AcceptChanges();
                            }
                        }
                        oOrgTypRow[0]["DEFAULT_VALUE_INTERNAL"] = iInternalDocumentType;
                        oOrgTypRow[0]["DEFAULT_VALUE"] = sInternalDocumentType;
                        oOrgTypRow[0].AcceptChanges();
                    }
                    // Any origin type other than 1 removes five fields from table 0. Each must be
                    // present, because Select(...)[0] on an empty result throws and the catch then
                    // skips what follows.
                    if (iInternalDocumentType != 1)
                    {
                        oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Select("FIELD_NAME='EXT_AGENCY_TRN_NO'")[0]);
                        oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Select("FIELD_NAME='EXT_AGENCY_TRN_RCPT_DATE'")[0]);
                        oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Select("FIELD_NAME='INT_APPR_STATUS_CODE'")[0]);
                        oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Select("FIELD_NAME='INTR_STAT_DESC'")[0]);
                        oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Select("FIELD_NAME='REV_REQ_INTERNAL'")[0]);
                    }
                }

                #endregion

            }
            catch (Exception ce)
            {
                try
                {
                    // Errors are logged rather than rethrown, and a failure of the logging itself
                    // is ignored, so ShowObjectProperties carries on.
                    oTools.ErrorLog(ce.ToString(), ce.Message, "", "DocumentTools", "LvlMgr");
                }
                catch { }
            }
            finally
            {
            }

        }

        /// <summary>
        /// Takes the IS_CORRESPONDENCE rows of table 0 whose FIELD_NAME matches the names below,
        /// copies each into a new row of a schema-only clone of oDsCommon, and removes it from
        /// table 0. Outside this method, the effect is that the matched rows leave table 0. There
        /// is no catch, so an exception reaches the message box in ShowObjectProperties.
        /// </summary>
        void CollectIncomingDetails()
        {
            DataSet oDsTableCopy = null;
            oDsTableCopy = oDsCommon.Clone();
            DataRow oRow = null;
            try
            {
                DataRow[] orow = oDsCommon.Tables[0].Select("IS_CORRESPONDENCE=1");
                if (orow.Length > 0)
                {
                    for (int i = 0; i < orow.Length; i++)
                    {
                        // Names are compared exactly and case-sensitively, so a row whose name
                        // differs in any character stays in table 0.
                        if (orow[i]["FIELD_NAME"].ToString().Equals("EXPECTED_REPLY_RECEIPT_DATE'") || orow[i]["FIELD_NAME"].ToString().Equals("REPLY_RECEIVED_BY")
                            || orow[i]["FIELD_NAME"].ToString().Equals("REPLAY_EXPECTED_FROM") || orow[i]["FIELD_NAME"].ToString().Equals("CORR_ISSUE_DATE"))
                        {
                            oRow = oDsTableCopy.Tables[0].NewRow();
                            foreach (DataColumn odatcol in oDsTableCopy.Tables[0].Columns)
                            {
                                oRow[odatcol] = orow[i][odatcol.Caption];
                            }
                            // Values are copied by column caption, which the clone keeps. Captions
                            // here equal the column names, since they default to them and SL_NO is
                            // given a matching one. The copy is filled before the source row is
                            // removed.
                            oDsCommon.Tables[0].Rows.Remove(orow[i]);
                            oDsTableCopy.Tables[0].Rows.Add(oRow);
                        }

                    }
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Works like CollectIncomingDetails with a different list of three field names, removing
        /// those correspondence rows from table 0. There is likewise no catch, so an exception goes
        /// to the caller's handler.
        /// </summary>
        void CollectOutGoingDetails()
        {
            DataSet oDsTableCopy = null;
            oDsTableCopy = oDsCommon.Clone();
            DataRow oRow = null;
            try
            {
                DataRow[] orow = oDsCommon.Tables[0].Select("IS_CORRESPONDENCE=1");
                if (orow.Length > 0)
                {
                    for (int i = 0; i < orow.Length; i++)
                    {
                        if (orow[i]["FIELD_NAME"].ToString().Equals("EXPECTED_REPLY_DATE") || orow[i]["FIELD_NAME"].ToString().Equals("TO_BE_REPLIED_BY") || orow[i]["FIELD_NAME"].ToString().Equals("CORR_RECEIPT_DATE"))
                        {
                            oRow = oDsTableCopy.Tables[0].NewRow();
                            foreach (DataColumn odatcol in oDsTableCopy.Tables[0].Columns)
                            {
                                oRow[odatcol] = orow[i][odatcol.Caption];
                            }
                            oDsCommon.Tables[0].Rows.Remove(orow[i]);
                            oDsTableCopy.Tables[0].Rows.Add(oRow);
                        }

                    }
                }
            }
            finally
            {

            }
        }
        #endregion
    }
}
