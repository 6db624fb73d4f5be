/*
 * Loads the details of one document and its file into oDs, choosing the query by which of the
 * revision and version arguments are -1. With both at -1 it reads the current DOC_INFO row joined
 * to FILE_INDEX. With only a revision it tries DOC_INFO and then DOC_INFO_REV for that revision.
 * With both it tries DOC_INFO, DOC_INFO_REV and DOC_INFO_VER for that exact revision and version.
 * Each branch leaves the chosen result set at index 0 of oDs. On failure rsErr holds the reason
 * and the return value is GetData's code or -1.
 */
using System;

namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// A version given without a revision matches no branch, so the method returns -1 without
        /// running a query. In every query USER_REV_NO1 is USER_REV_NO_VALUE, or REV_NO_VALUE when
        /// the user value is null or empty, through the CASE ISNULL expression.
        /// </summary>
        private int GetTransmittalFile(int iDocID, int iResionNo, int iVersionNo, ref System.Data.DataSet oDs, ref string rsErr)
        {
            int iRetVal = -1;
            WSecurity.Tools oTools2 = new WSecurity.Tools(ref oTools);
            string[] rsQuery = null;
            System.Data.DataSet oDs2 = new System.Data.DataSet();
            try
            {
                // Primary-file branch: only the current DOC_INFO row for iDocID is read, with no
                // revision or version filter.
                if (iVersionNo == -1 && iResionNo == -1) // Only Primary File
                {
                    rsQuery = new string[2];
                    #region  Primary File Details 
                    rsQuery[0] = "*, SELECT CASE ISNULL(DOC_INFO.USER_REV_NO_VALUE,'') WHEN '' THEN DOC_INFO.REV_NO_VALUE ELSE DOC_INFO.USER_REV_NO_VALUE END AS USER_REV_NO1,DOC_INFO.*,FILE_INDEX.ORIGINAL_F_NAME,FILE_INDEX.SOURCE_LOCATION FROM DOC_INFO INNER JOIN FILE_INDEX ON DOC_INFO.FILE_ID = FILE_INDEX.FILE_ID WHERE DOC_INFO.IDOC_ID = " + iDocID.ToString() + "";
                    #endregion
                    try
                    {
                        iRetVal = oTools.GetData(oTools.Native, rsQuery, ref oDs, ref rsErr);
                        // Any GetData result other than 1 is passed straight back, with rsErr as
                        // GetData left it.
                        if (iRetVal != 1)
                        {
                            return iRetVal;
                        }
                    }
                    catch (Exception ex)
                    {
                        rsErr = ex.Message;
                        return iRetVal;
                    }
                    // When the document has no DOC_INFO row, rsErr gets the M_6094 message and the
                    // method returns -1.
                    if (oDs.Tables[0].Rows.Count == 0)
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        iRetVal = -1;
                        return iRetVal;
                    }
                    // Both INT_REV_NO and VERSION_NO must be non-empty; a null column converts to
                    // an empty string and so ends in the M_6094 message.
                    if (oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString().Length > 0 && oDs.Tables[0].Rows[0]["VERSION_NO"].ToString().Length > 0)
                    {
                        iResionNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                        iVersionNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["VERSION_NO"].ToString());
                    }
                    else
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        return iRetVal;
                    }                    
                }
                else if (iVersionNo == -1 && iResionNo != -1)
                {
                    rsQuery = null;
                    rsQuery = new string[1];

                    #region Primary File - Rev Details

                    // Two statements in one batch give two tables: index 0 from DOC_INFO and index
                    // 1 from DOC_INFO_REV, both filtered by document and INT_REV_NO.
                    rsQuery[0] = "*, SELECT CASE ISNULL(DOC_INFO.USER_REV_NO_VALUE,'') WHEN '' THEN DOC_INFO.REV_NO_VALUE ELSE DOC_INFO.USER_REV_NO_VALUE END AS USER_REV_NO1,DOC_INFO.*,FILE_INDEX.ORIGINAL_F_NAME,FILE_INDEX.SOURCE_LOCATION FROM DOC_INFO INNER JOIN FILE_INDEX ON DOC_INFO.FILE_ID = FILE_INDEX.FILE_ID  WHERE DOC_INFO.IDOC_ID = " + iDocID.ToString() + " And DOC_INFO.INT_REV_NO = " + iResionNo.ToString() + ";SELECT CASE ISNULL(DOC_INFO_REV.USER_REV_NO_VALUE,'') WHEN '' THEN DOC_INFO_REV.REV_NO_VALUE ELSE DOC_INFO_REV.USER_REV_NO_VALUE END AS USER_REV_NO1,DOC_INFO_REV.*,FILE_INDEX.ORIGINAL_F_NAME,FILE_INDEX.SOURCE_LOCATION FROM DOC_INFO_REV INNER JOIN FILE_INDEX ON DOC_INFO_REV.FILE_ID = FILE_INDEX.FILE_ID WHERE DOC_INFO_REV.IDOC_ID = " + iDocID.ToString() + " AND DOC_INFO_REV.INT_REV_NO = " + iResionNo.ToString() + "";
                    #endregion
                    try
                    {
                        iRetVal = oTools.GetData(oTools.Native, rsQuery, ref oDs, ref rsErr);
                        if (iRetVal != 1)
                        {
                            return iRetVal;
                        }
                    }
                    catch (Exception ex)
                    {
                        rsErr = ex.Message;
                        iRetVal = -1;
                        return iRetVal;
                    }
                    if (oDs == null || oDs.Tables == null || oDs.Tables.Count == 0)
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        iRetVal = -1;
                        return iRetVal;
                    }
                    // DOC_INFO wins when both tables have rows. Removing the other table leaves
                    // the chosen one at index 0, where later code reads it. When both are empty,
                    // table 1 is dropped and the method returns -1 with the M_6094 message.
                    if (oDs.Tables[0].Rows.Count > 0)
                    {
                        oDs.Tables.RemoveAt(1);
                    }
                    else if (oDs.Tables[1].Rows.Count > 0)
                    {
                        oDs.Tables.RemoveAt(0);
                    }
                    else
                    {
                        oDs.Tables.RemoveAt(1);
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        iRetVal = -1;
                        return iRetVal;
                    }
                    if (oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString().Length > 0)
                    {
                        iVersionNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    }
                    else
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        iRetVal = -1;
                        return iRetVal;
                    }
                }
                else if (iVersionNo != -1 && iResionNo != -1)
                {
                    rsQuery = null;
                    rsQuery = new string[1];

                    #region History File Details

                    // Four statements give four tables, each matched on document and revision: 0
                    // from DOC_INFO, 1 from DOC_INFO_REV, and 2 from DOC_INFO_VER joined to its
                    // DOC_INFO row, these three also matched on VERSION_NO; 3 holds only the
                    // INT_REV_NO of a matching DOC_INFO row.
                    rsQuery[0] = "*, Select  CASE ISNULL(USER_REV_NO_VALUE,'') when '' then REV_NO_VALUE else USER_REV_NO_VALUE end as USER_REV_NO1,DI.*,FI.*  FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID Where IDOC_ID = " + iDocID.ToString() + " And INT_REV_NO = " + iResionNo.ToString() + " And VERSION_NO = " + iVersionNo.ToString() + "; Select  CASE ISNULL(USER_REV_NO_VALUE,'') when '' then REV_NO_VALUE else USER_REV_NO_VALUE end as USER_REV_NO1,DIR.*,FI.*  FROM DOC_INFO_REV DIR  LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DIR.FILE_ID  Where IDOC_ID = " + iDocID.ToString() + " And INT_REV_NO = " + iResionNo.ToString() + " And VERSION_NO = " + iVersionNo.ToString() + "; SELECT  CASE ISNULL(DDV.USER_REV_NO_VALUE,'') when '' then DDV.REV_NO_VALUE else DDV.USER_REV_NO_VALUE end as USER_REV_NO1,DIV.*, DDV.*,FI.* FROM DOC_INFO_VER AS DIV INNER JOIN DOC_INFO AS DDV ON DDV.IDOC_ID = DIV.IDOC_ID LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DIV.FILE_ID  Where DIV.IDOC_ID = " + iDocID.ToString() + " And DIV.INT_REV_NO = " + iResionNo.ToString() + " And DIV.VERSION_NO = " + iVersionNo.ToString() + "; Select INT_REV_NO FROM DOC_INFO Where IDOC_ID = " + iDocID.ToString() + " And INT_REV_NO = " + iResionNo.ToString() + "";

                    #endregion
                    try
                    {
                        iRetVal = oTools.GetData(oTools.Native, rsQuery, ref oDs, ref rsErr);
                        if (iRetVal != 1)
                        {
                            return iRetVal;
                        }
                    }
                    catch (Exception ex)
                    {
                        iRetVal = -1;
                        rsErr = ex.Message;
                        return iRetVal;
                    }
                    if (oDs == null || oDs.Tables == null || oDs.Tables.Count == 0)
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        iRetVal = -1;
                        return iRetVal;
                    }
                    try
                    {
                        // The fourth table is removed when it has rows, so only the three
                        // candidate tables stay; any exception raised here is ignored.
                        if (oDs != null && oDs.Tables.Count > 3)
                        {
                            if (oDs.Tables[3].Rows.Count > 0)
                                oDs.Tables.RemoveAt(3);
                        }
                    }
                    catch { }
                    // Picks the first non-empty table in the order DOC_INFO, DOC_INFO_REV,
                    // DOC_INFO_VER. Removing index 1 twice drops tables 1 and 2. RemoveAt(2) then
                    // RemoveAt(0) keeps table 1. RemoveAt(1) then RemoveAt(0) keeps table 2.
                    // Either way the kept table ends up at index 0.
                    if (oDs.Tables[0].Rows.Count > 0)
                    {
                        oDs.Tables.RemoveAt(1);
                        oDs.Tables.RemoveAt(1);
                    }
                    else if (oDs.Tables[1].Rows.Count > 0)
                    {
                        oDs.Tables.RemoveAt(2);
                        oDs.Tables.RemoveAt(0);
                    }
                    else if (oDs.Tables[2].Rows.Count > 0)
                    {
                        oDs.Tables.RemoveAt(1);
                        oDs.Tables.RemoveAt(0);
                    }
                    else
                    {
                        // With all three empty, removing index 0 and then index 1 leaves the
                        // DOC_INFO_REV table first before the M_6094 error is returned.
                        oDs.Tables.RemoveAt(0);
                        oDs.Tables.RemoveAt(1);
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        iRetVal = -1;
                        return iRetVal;
                    }
                }
                return iRetVal;
            }
            catch (Exception ex)
            {
                // Unexpected exceptions are logged through oTools.ErrorLog and -1 is returned; a
                // failing log call is swallowed and rsErr is not set on this path.
                iRetVal = -1;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document"); }
                catch { }
                return iRetVal;
            }
            finally
            {
                oTools2 = null;
            }
        }
    }
}
