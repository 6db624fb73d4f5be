/*
 * Fills two combo editors of the document details form with value lists for a custom
 * characteristic, given by class and characteristic ids. LoadLov queries the custom value list and
 * merges the rows into the form-level oDsCustomLovValues set. It then puts the distinct
 * LOV_DISPLAY texts into rpiComboAuto. LoadWrenchLov fills rpiComboWrench from the first column of
 * a wrench value list, keeping each loaded list in oDsWrenchLOVLoad under the property field name
 * so later calls for that field reuse it. Both methods return 1 on success and -1 after logging an
 * exception through oTools.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WSecurity;
using Shared;
using WBizLogics;
using DevExpress.Data;
using CustomProperties;
using Utilities;
using Workflow;
using AutoVue;
using DevExpress.Utils;

namespace Document
{
    public partial class frmDocDetails : Form
    {
        /// <summary>
        /// Returns 1 when rpiComboAuto was filled or cleared and -1 when an exception was logged;
        /// sErr is passed by reference to oTools.GetData. With bRefresh false the project and
        /// folder filtered query runs; with bRefresh true the cached rows for this class and
        /// characteristic are dropped and reloaded.
        /// </summary>
        private Int32 LoadLov(int iClassId, int iCharId, bool bRefresh,
            ref string sErr)
        {
            int iRet = -1;
            string[] sQryArr = new string[1];
            DataRow[] drr = null;
            DataSet oTempDs = new DataSet();
            DataRow[] dcCustomChar = null;
            List<Object> olovDisplay = new List<Object>();

            try
            {
                DataRow[] drrProjectKeys;
                Int32 iOrderId;

                // The order id comes from the ORDER_ID row of the first properties table. It stays
                // -2 when no such row exists, and TryParse leaves it at 0 when KEY_FIELD is not a
                // number.
                drrProjectKeys = this.oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                iOrderId = -2;
                if (drrProjectKeys.Length != 0) Int32.TryParse(drrProjectKeys[0]["KEY_FIELD"].ToString(), out iOrderId);

                // drr is set to null above and never assigned, so this branch is always taken and
                // bRefresh alone picks the query.
                if (drr == null || drr.Length.Equals(0) ||bRefresh)
                {
                    if (!bRefresh)
                    {
                        string sCmd = string.Empty;

                        // Restricts values by project and personal folder. If some value is linked
                        // to both, only values linked to both are returned; otherwise with only
                        // project links, the project values; with only folder links, the folder
                        // values; with no links at all, every value with LOV_ID above 0. Example:
                        // project links 5 and 7 with folder links 7 and 9 give just 7, while
                        // project link 5 with folder link 9 gives no rows, because each
                        // single-link branch requires the other kind of link to be absent.
                        sCmd = string.Format("*, " +
                                   "SELECT DISTINCT " +
                                   "PRJ_FLD_EXITS.CNT PRJ_FLD_EXITS, PRJ_EXITS.CNT PRJ_EXITS, FLD_EXITS.CNT FLD_EXITS," +
                                   "CLOV.LOV_ID,CLOV.CLASS_ID,CLOV.CHAR_ID,CLOV.LOV_VALUE,CLOV.LOV_DISPLAY,CLOV.LOV_DESCRIPTION,0 AS SELECTED,0  AS LOGIC " +
                                   "FROM CUSTOM_LOV_MSTR CLOV " +
                                   "OUTER APPLY( " +
                                   "    SELECT DISTINCT 1 AS CNT, CPL.ORDER_ID, CFL.FOLDER_ID FROM CUSTOM_LOV_MSTR CLM " +
                                   "    INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID = CLM.LOV_ID AND CPL.ORDER_ID = {2} " +
                                   "    INNER JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL ON CLM.LOV_ID = CFL.LOV_ID AND CFL.FOLDER_ID =  {3} " +
                                   "    WHERE CLM.CLASS_ID = {0}  AND CLM.CHAR_ID = {1} " +
                                   ")PRJ_FLD_EXITS " +
                                   "OUTER APPLY( " +
                                   "    SELECT DISTINCT 1  AS CNT, CPL.ORDER_ID FROM CUSTOM_LOV_MSTR CLM " +
                                   "    INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID = CLM.LOV_ID AND CPL.ORDER_ID =  {2} " +
                                   "    WHERE CLM.CLASS_ID =  {0}  AND CLM.CHAR_ID =  {1} " +
                                   ")PRJ_EXITS " +
                                   "OUTER APPLY( " +
                                   "    SELECT DISTINCT 1  AS CNT, CFL.FOLDER_ID FROM  PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL " +
                                   "    INNER JOIN CUSTOM_LOV_MSTR CL ON CL.LOV_Id=CFL.LOV_ID " +
                                   "    WHERE CL.CLASS_ID =  {0} AND CL.CHAR_ID = {1}  AND CFL.FOLDER_ID =  {3} " +
                                   ")FLD_EXITS " +
                                   "OUTER APPLY( " +
                                   "    SELECT  CLM.LOV_ID, ORDER_ID, FOLDER_ID  FROM CUSTOM_LOV_MSTR CLM " +
                                   "    INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID = CLM.LOV_ID AND CPL.ORDER_ID =  {2} " +
                                   "    INNER JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL ON CLM.LOV_ID = CFL.LOV_ID AND CFL.FOLDER_ID =  {3} " +
                                   "    WHERE CLM.CLASS_ID =  {0} AND CLM.CHAR_ID =  {1}   AND CLOV.LOV_ID = CLM.LOV_ID " +
                                   ")PRJ_FLD_LOV " +
                                   "OUTER APPLY( " +
                                   "   SELECT   CLM.LOV_ID, ORDER_ID FROM CUSTOM_LOV_MSTR CLM " +
                                   "   INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID = CLM.LOV_ID AND CPL.ORDER_ID  = {2} " +
                                   "   WHERE CLM.CLASS_ID =   {0} AND CLM.CHAR_ID =   {1}  AND CLOV.LOV_ID = CLM.LOV_ID " +
                                   ")PRJ_LOV " +
                                   "OUTER APPLY( " +
                                   "   SELECT   CFL.LOV_ID, FOLDER_ID FROM  PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL " +
                                   "    INNER JOIN CUSTOM_LOV_MSTR CL ON CL.LOV_ID=CFL.LOV_ID " +
                                   "   WHERE CL.CLASS_ID =  {0} AND CL.CHAR_ID =  {1}  AND CFL.FOLDER_ID =   {3}  AND CFL.LOV_ID = CLOV.LOV_ID " +
                                   ")FLD_LOV " +
                                   "   WHERE CLOV.CLASS_ID =   {0} AND CLOV.CHAR_ID =  {1} " +
                                   "   AND ( " +
                                   "            (ISNULL(PRJ_FLD_EXITS.CNT, 0) = 1 AND PRJ_FLD_LOV.LOV_ID = CLOV.LOV_ID) " +
                                   "            OR " +
                                   "            (ISNULL(PRJ_FLD_EXITS.CNT, 0) <> 1 AND ISNULL(FLD_EXITS.CNT, 0) <> 1 AND ISNULL(PRJ_EXITS.CNT, 0) = 1 AND PRJ_LOV.LOV_ID = CLOV.LOV_ID) " +
                                   "            OR " +
                                   "            (ISNULL(PRJ_FLD_EXITS.CNT, 0) <> 1 AND ISNULL(PRJ_EXITS.CNT, 0) <> 1 AND ISNULL(FLD_EXITS.CNT, 0) = 1 AND FLD_LOV.LOV_ID = CLOV.LOV_ID) " +
                                   "            OR " +
                                   "            (ISNULL(PRJ_FLD_EXITS.CNT, 0) <> 1 AND ISNULL(PRJ_EXITS.CNT, 0) <> 1 AND ISNULL(FLD_EXITS.CNT, 0) <> 1 " +
                                   "            AND CLOV.LOV_ID > 0) " +
                                   "      )", iClassId, iCharId, iOrderId,iPersonalFolderID);
                        sQryArr[0] = sCmd;

                        // GetData receives the data set by reference and fills it; the code it
                        // returns is replaced by 1 further down if no exception occurs.
                        iRet = oTools.GetData(oTools.Native, sQryArr, ref oTempDs, ref sErr);
               
                        if (oTempDs != null && oTempDs.Tables.Count > 0)
                        {
                            if (oDsCustomLovValues == null)
                                oDsCustomLovValues = new DataSet();

                            // Merging adds these rows to those of characteristics loaded earlier,
                            // so the cached table can hold several class and characteristic
                            // combinations at once, which is why the refresh path filters by
                            // CLASS_ID and CHAR_ID.
                            oDsCustomLovValues.Merge(oTempDs);

                            // Only distinct display texts reach the combo, so two values sharing a
                            // display text appear once.
                            var customAutoIdentDisPlayList = (from myRow in oTempDs.Tables[0].AsEnumerable()
                                                              select myRow["LOV_DISPLAY"]).Distinct().ToList();
                            olovDisplay = customAutoIdentDisPlayList.ToList();
                        }
                    }
                    else
                    {
                        if (bRefresh)
                        {
                            // Drops the cached rows for this class and characteristic before
                            // reloading, so the reloaded rows replace them rather than sit beside
                            // them.
                            if(oDsCustomLovValues != null && oDsCustomLovValues.Tables.Count > 0 && oDsCustomLovValues.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] customLOVRow = null;
                                customLOVRow = oDsCustomLovValues.Tables[0].Select(string.Format("CLASS_ID = {0} and CHAR_ID ={1}", iClassId, iCharId));
                                if (customLOVRow.Length != 0)
                                {
                                    for (int i = customLOVRow.Length - 1; i >= 0; i--)
                                    {
                                        oDsCustomLovValues.Tables[0].Rows.Remove(customLOVRow[i]);
                                    }
                                    oDsCustomLovValues.Tables[0].AcceptChanges();
                                }
                            }
                            sQryArr[0] = string.Format("*,SELECT CLM.LOV_ID,CLM.CLASS_ID,CLM.CHAR_ID, CLM.LOV_DISPLAY AS LOV_DISPLAY, CLM.LOV_VALUE, CLM.LOV_DESCRIPTION,0 AS SELECTED,0 AS LOGIC \r\n                                FROM CUSTOM_LOV_MSTR  CLM\r\n                                INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID \r\n                                INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID ");
                            // The project join is added only for a positive order id, so with no
                            // ORDER_ID row (-2) or an unparsable one (0) every value of the
                            // characteristic is loaded; the personal folder is not used on this
                            // path.
                            if (iOrderId > 0)
                                sQryArr[0] += " INNER JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID AND CPV.ORDER_ID=" + iOrderId + " ";

                            sQryArr[0] += " WHERE CLM.CLASS_ID = " + iClassId.ToString() + " And CLM.CHAR_ID = " + iCharId.ToString() + " order by CLM.LOV_VALUE ";

                            iRet = oTools.GetData(oTools.Native, sQryArr, ref oTempDs, ref sErr);

                            if (oTempDs != null && oTempDs.Tables.Count > 0)
                            {
                                if (oDsCustomLovValues == null)
                                    oDsCustomLovValues = new DataSet();

                                oDsCustomLovValues.Merge(oTempDs);

                                // Reads back from the merged cache rather than from oTempDs,
                                // sorted by LOV_VALUE, so the combo list follows value order.
                                dcCustomChar = oDsCustomLovValues.Tables[0].Select(string.Format("CLASS_ID = {0} and CHAR_ID = {1}", iClassId, iCharId),
                                                        "LOV_VALUE");
                                var customAutoIdentDisPlayList = (from myRow in dcCustomChar.AsEnumerable()
                                                                  select myRow["LOV_DISPLAY"]).Distinct().ToList();
                                olovDisplay = customAutoIdentDisPlayList.ToList();
                            }
                        }
                    } 
                }

                // The display column is removed from the cached table once its texts have been
                // taken for the combo; both queries select it again, so a later merge brings it
                // back.
                if (oDsCustomLovValues.Tables[0].Columns.Contains("LOV_DISPLAY"))
                    oDsCustomLovValues.Tables[0].Columns.Remove("LOV_DISPLAY");

                // An empty result clears the combo so that texts from a previous characteristic do
                // not remain.
                if (olovDisplay.Count > 0)
                {
                    rpiComboAuto.Items.Clear();
                    rpiComboAuto.Items.AddRange(olovDisplay);
                }
                else
                {
                    if (rpiComboAuto.Items.Count > 0)
                        rpiComboAuto.Items.Clear();
                }

                iRet = 1;
            }
            catch (Exception ex)
            {
                // Any exception, such as oDsCustomLovValues still being null at the column check,
                // is logged with the method name and turns the result into -1.
                oTools.ErrorLog(ex.ToString(), ex.Message, "LoadLov", this.Name, "Document");
                iRet = -1;
            }
            finally
            {
                oTempDs = null;
                olovDisplay = null;
                sQryArr = null;
            }

            return iRet;
        }

        /// <summary>
        /// Fills rpiComboWrench with the distinct first-column values of the wrench value list for
        /// the given class and characteristic. The list is first looked up in oDsWrenchLOVLoad by
        /// sPropertyFieldName, so the database is read only until a non-empty list for that field
        /// has been cached.
        /// </summary>
        private Int32 LoadWrenchLov(string sPropertyFieldName, int iClassId, int iCharId, bool bRefresh,
            ref string sErr)
        {
            DataSet oDsWrenchValues = new DataSet();
            List<Object> olovDisplay = new List<Object>();
            Custom oCustom = new Custom(ref oTools);
            System.Data.DataTable dtWrencchLov;
            System.Data.DataTable dtWrencchLovLoad;

            try
            {
                if (oDsWrenchLOVLoad != null && oDsWrenchLOVLoad.Tables.Count > 0 && oDsWrenchLOVLoad.Tables.Contains(sPropertyFieldName))
                {
                    dtWrencchLov = new DataTable();
                    // A copy is needed because a DataTable can belong to only one DataSet; adding
                    // the cached table itself to oDsWrenchValues would throw.
                    dtWrencchLov = oDsWrenchLOVLoad.Tables[sPropertyFieldName].Copy();

                    if (dtWrencchLov != null && oDsWrenchValues != null)
                    {
                        oDsWrenchValues.Tables.Add(dtWrencchLov);
                        oDsWrenchValues.AcceptChanges();
                    }
                }
                else
                {
                    // On a cache miss, Custom.LoadWrenchLov fills oDsWrenchValues for the class
                    // and characteristic, with sErr passed through by reference.
                    oCustom.LoadWrenchLov(iClassId, iCharId, ref oDsWrenchValues, ref sErr);

                    if (oDsWrenchValues != null && oDsWrenchValues.Tables.Count > 0 && oDsWrenchValues.Tables[0].Rows.Count > 0)
                    {
                        // Renaming the table to the field name is what lets the cache check above
                        // find it on the next call. A list with no rows is not cached and is
                        // queried again next time.
                        oDsWrenchValues.Tables[0].TableName = sPropertyFieldName;
                        dtWrencchLovLoad = new DataTable();
                        // The cached table is again a copy, since the loaded table stays in
                        // oDsWrenchValues and is read below.
                        dtWrencchLovLoad = oDsWrenchValues.Tables[0].Copy();

                        if (dtWrencchLovLoad != null && oDsWrenchLOVLoad != null)
                        {
                            oDsWrenchLOVLoad.Tables.Add(dtWrencchLovLoad);
                            oDsWrenchLOVLoad.AcceptChanges();
                        }
                    }
                }

                if (oDsWrenchValues != null && oDsWrenchValues.Tables.Count > 0 && oDsWrenchValues.Tables[0].Rows.Count > 0)
                {
                    // Takes the first column whatever its name, so cached and freshly loaded
                    // tables are read the same way.
                    var customWrenchLovLst = (from myRow in oDsWrenchValues.Tables[0].AsEnumerable()
                                               select myRow[oDsWrenchValues.Tables[0].Columns[0].ColumnName]).Distinct().ToList();

                    olovDisplay = customWrenchLovLst.ToList();
                }

                // An empty list clears the combo so that values from a previous field do not
                // remain.
                if (olovDisplay.Count > 0)
                {
                    rpiComboWrench.Items.Clear();
                    rpiComboWrench.Items.AddRange(olovDisplay);
                }
                else
                {
                    if (rpiComboWrench.Items.Count > 0)
                        rpiComboWrench.Items.Clear();
                }
                return 1;
            }
            catch (Exception ex)
            {
                // The logging call has its own empty catch so that a failure while logging cannot
                // escape, and the method still returns -1.
                try
                { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                return -1;
            }
        }
    }
}
