using System;
using Shared;
using WSecurity;
using System.Data;
using System.Windows.Forms;
using WMsg;
using System.Globalization;
using DevExpress.Utils;


namespace Document
{
    /// <summary>
    /// Summary description for frmAdvancedSearch.
    /// </summary>
    public partial class frmAdvancedSearch : System.Windows.Forms.Form, IDocumentSearch
    {
#if OLD_SEARCH
        void InvokeThread()
        {
            try
            {
                if (sDocSearch == null || sDocSearch[0].ToString().Length == 0)
                    return;               
                if (newThrd != null)
                {
                    if (newThrd.IsAlive)
                    {
                        newThrd.Abort();
                        newThrd = null;
                    }
                }
                if (mt != null)
                {
                    mt = null;
                }
                StartProgress = true;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                mt = new MyThread(sDocSearch, ref oTools,this);
                newThrd = new System.Threading.Thread(new System.Threading.ThreadStart(mt.run));
                newThrd.IsBackground = true;
                newThrd.Start();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (mt != null)
                {
                    oDs = mt.oDs;
                }
            }
            catch (Exception exp)
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            bInvokeThread = true;
        }      
#endif

        /// <summary>
        /// Validating the custom properites
        /// </summary>
        private int ValidateAndGenerateCustQuery(ref string sCustomWhereQuery, ref string sCustomInnerJoins, 
                                                    ref string sCustomJoinLov, bool bCalledForRev = false)
        {
            int iRetVal = -1;
            string sErrMsg = string.Empty;

            try
            {
                if (sfrmWhere.Length > 0)
                {
                    if (!bCalledForRev)
                    {
                        sCustomWhereQuery = sfrmWhere;
                        sCustomInnerJoins = sfrmJoin;
                        sCustomJoinLov = sfrmJoinLov;
                    }
                    else
                    {
                        sCustomWhereQuery = sfrmWhere.Replace("DOC_INFO.", "DOC_INFO_REV.");
                        sCustomInnerJoins = sfrmJoin.Replace("DOC_INFO.", "DOC_INFO_REV.");
                        sCustomJoinLov = sfrmJoinLov.Replace("DOC_INFO.", "DOC_INFO_REV.");
                    }
                }
                sWCustomCriteria = string.Empty;
                sfrmWhere = string.Empty;
                sfrmJoin = string.Empty;
                sfrmJoinLov = string.Empty;
                iRetVal = ValidateCustomPropertiesForSearch(ref sErrMsg);
                if (iRetVal != 1)
                {
                    System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName,
                       System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return iRetVal;

                }
                iRetVal = GetSearchString(ref sfrmWhere, ref sfrmJoin, ref sfrmJoinLov, ref sErrMsg);
                if (iRetVal != 1)
                {
                    System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName,
                         System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return iRetVal;
                }
                sCustomWhereQuery = sfrmWhere;
                sCustomInnerJoins = sfrmJoin;
                sCustomJoinLov = sfrmJoinLov;
                iRetVal = 1;
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName,
                  System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return iRetVal;
            }
            return iRetVal;
        }


        private int ValidateCustomPropertiesForSearch(ref string rsErr)
        {
            int iRetVal = -1;
            int iRowCount = 0;
            int iDataCount = 0;
            int iFieldLength = 0;
            int iDataType = 1;
            int iOBJECT_SUB_TYPE = 0;
            int iCriteriaType = 0;
            DateTime dtValue = new DateTime();
            string sValue = "";
            string sPropName = "";

            if (oDsLocal == null)
            {
                rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6298"), 510009, true);
                return iRetVal;
            }
            else if (oDsLocal.Tables.Count == 0)
            {
                iRetVal = 1;                            //There are no tables
                return iRetVal;
            }
            try
            {
                decimal dtemp = 0;
                int ityp = 0;
                int iObjectScope = 0;
                iDataCount = oDsLocal.Tables[0].Rows.Count;

                if (iDataCount == 0)
                    return 1;
                DataRow[] ldrecordcustomproperty = oDsLocal.Tables[0].Select("ICHK=1 and OBJECT_SUB_TYPE=" + ((int)VWGLOBALCONSTANTS.ObjectSubType.CUSTOM_PROPERTIES).ToString());
                if (ldrecordcustomproperty.Length == 0)
                    return 1;
                else
                {
                    for (iRowCount = 0; iRowCount < ldrecordcustomproperty.Length; iRowCount++)
                    {
                        if (oTools.ConvertToInt(ldrecordcustomproperty[iRowCount]["ICHK"].ToString()) != 1) continue;
                        iOBJECT_SUB_TYPE = oTools.ConvertToInt(ldrecordcustomproperty[iRowCount]["OBJECT_SUB_TYPE"].ToString());
                        if (iOBJECT_SUB_TYPE == (int)VWGLOBALCONSTANTS.ObjectSubType.CUSTOM_PROPERTIES)
                        {
                            sValue = ldrecordcustomproperty[iRowCount]["VALUE"].ToString();
                            if (sValue.ToString().Trim().Equals(""))
                            {
                                continue;
                            }
                            iDataType = oTools.ConvertToInt(ldrecordcustomproperty[iRowCount]["CRITERIA_DATA_TYPE"].ToString());
                            iFieldLength = oTools.ConvertToInt(ldrecordcustomproperty[iRowCount]["CRITERIA_FIELD_SIZE"].ToString());
                            iCriteriaType = oTools.ConvertToInt(ldrecordcustomproperty[iRowCount]["CRITERIA_TYPE"].ToString());
                            sPropName = ldrecordcustomproperty[iRowCount]["NAME"].ToString();
                            if (iCriteriaType == (int)VWGLOBALCONSTANTS.CustomPropCriteriaType.PICKLIST) continue;
                            if (iDataType == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.NUMERIC_NUMBER)
                            {
                                if (!decimal.TryParse(ldrecordcustomproperty[iRowCount]["VALUE"].ToString(), out dtemp))
                                {
                                    rsErr = oTools.GetMessage("Property  '" + sPropName + "' should be a decimal field",
                                                             510011, true);
                                    return iRetVal;

                                }
                            }
                            else if (iDataType == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.NUMERIC_NATURAL)
                            {
                                if (!int.TryParse(ldrecordcustomproperty[iRowCount]["VALUE"].ToString(),out ityp))
                                {
                                    rsErr = oTools.GetMessage("Property '" + sPropName + "' should be a numeric field",
                                                          510011, true);
                                                                
                                    return iRetVal;
                                }
                            }
                            else if (iDataType == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.DATE_TIME)
                            {
                                if (DateTime.TryParse(ldrecordcustomproperty[iRowCount]["VALUE"].ToString(),out dtValue))
                                {
                                    bool _bShortDateTime = true;
                                    if (dtValue.Year < 1800)
                                    {
                                        rsErr = WMsg.MsgManager.GetMessage("M_6731") + sPropName;
                                        return iRetVal;
                                    }
                                    sValue = dtValue.ToShortDateString();
                                }
                                else
                                {
                                    rsErr = oTools.GetMessage("Property '" + sPropName + "' should be a date field", 510012, true);
                                    return iRetVal;
                                }
                            }
                        }
                    }

                }
                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "", "Functions", "CustomProperties"); }
                catch { }
                return iRetVal;
            }
            finally
            {

            }
        }

        private int GetSearchString(ref string rsJOIN, ref string rsWHERE, ref string vsLovJoin, ref string rsErr)
        {
            int iRetVal = -1;
            string sJoin = string.Empty;
            string sWhere = string.Empty;
            string sData = string.Empty;
            string _vsCriteria = string.Empty;
            int iObjectType = -1;
            int _iFromSearch = -1;
            DataTable dtChild = new DataTable();
            bool bValueExists = false;
            DataRow[] oDRCustCriteria = null;
            string sOBJECT_TYPE_IDS = string.Empty;
            string sLovJoins = string.Empty;
            string sLovMstrJoins = string.Empty;
            string sTempLovJoins = string.Empty;
            string sTempLovMstrJoins = string.Empty;
            int iTempCustId = 0;
            int iDataType = 0;
            int iLovCountInSearch = 0;
            int iCriteriaType = 0;
            try
            {
                DataRow[] dRow = null;
                DataRow drOdrName = null;
                string[] sLovArray = null;
                string sNames = string.Empty;
                string sORgNames = string.Empty;
                string sFieldName = string.Empty;
                dRow = oDsLocal.Tables[0].Select("ICHK=1 AND OBJECT_SUB_TYPE=" + ((int)VWGLOBALCONSTANTS.ObjectSubType.CUSTOM_PROPERTIES).ToString());
                if (dRow.Length == 0) return 1;
                for (int i = 0; i < dRow.Length; i++)
                {
                    drOdrName = dRow[i];
                    if ((drOdrName["VALUE"] == DBNull.Value || drOdrName["VALUE"].ToString().Trim().Length == 0))
                    {
                        continue;
                    }
                    sNames = drOdrName["NAME"].ToString();
                    sORgNames = drOdrName["ORG_NAME"].ToString();
                    sData = string.Empty;
                    int.TryParse(drOdrName["CRITERIA_TYPE"].ToString().Trim(), out iCriteriaType);
                    _iFromSearch = oTools.ConvertToInt(drOdrName["CHAR_ID"].ToString());
                    if (iCriteriaType == (int)VWGLOBALCONSTANTS.CustomPropCriteriaType.PICKLIST)
                    {
                        //Getting LOV join string.........
                        iLovCountInSearch++;
                        sTempLovJoins = "LV" + iLovCountInSearch.ToString();
                        sTempLovMstrJoins = "LM" + iLovCountInSearch.ToString();
                        sLovJoins = sLovJoins + "   INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES " + sTempLovJoins + " ON DOC_INFO.IDOC_ID= "
                                            + sTempLovJoins + ".OBJECT_ID  AND  " + sTempLovJoins + ".OBJECT_TYPE ="
                                            + ((int)VWGLOBALCONSTANTS.ModuleObjects.DOC) + "  AND " + sTempLovJoins + ".CHAR_ID=" + _iFromSearch + "  " +
                                            " INNER JOIN CUSTOM_LOV_MSTR " + sTempLovMstrJoins + " ON "
                                            + sTempLovMstrJoins + ".CHAR_ID=" + sTempLovJoins + ".CHAR_ID AND  " + sTempLovMstrJoins + ".LOV_ID=" + sTempLovJoins + ".LOV_ID ";

                        string[] arrLov = drOdrName["VALUE"].ToString().Split(',');
                        sData = "";
                        for (int ilov = 0; ilov < arrLov.Length; ilov++)
                        {
                            if (arrLov[ilov].ToString().Length == 0)
                                continue;
                            if (sData.Length > 0) sData += " OR ";
                            if (!drOdrName["CRITERIA_DATA_TYPE"].ToString().Trim().Equals(((int)VWGLOBALCONSTANTS.CustomPropPropertyType.DATE_TIME).ToString()))
                            {
                                sData = sData + " " + sTempLovMstrJoins + ".LOV_VALUE like  N'" + oTools.CompileSQL(arrLov[ilov].ToString()) + "%' ";
                            }
                            else
                            {
                                sData = sData + " " + sTempLovMstrJoins + ".LOV_VALUE =  N'" +
                                        Convert.ToDateTime(arrLov[ilov].ToString()).ToString("yyyy/MMM/dd", CultureInfo.CreateSpecificCulture("en-US")) + "'";
                            }
                        }
                        sWCustomCriteria = sWCustomCriteria + sNames + " in (" + drOdrName["VALUE"].ToString() + ");";
                        if (sData.Length > 0)
                        {
                            if (sWhere != string.Empty)
                            {
                                sWhere += " And ";
                            }

                            sWhere = sWhere + "  (" + sData + ")";
                        }
                    }
                    else
                    {
                        if ((drOdrName["VALUE"] != null) && (drOdrName["VALUE"].ToString() != string.Empty))
                        {
                            if (sWhere != string.Empty) sWhere += " AND ";
                            if (sJoin.IndexOf("CUSTOM_DOC_CHAR_DETAILS") < 0)
                            {
                                sJoin += " LEFT JOIN CUSTOM_DOC_CHAR_DETAILS ON CUSTOM_DOC_CHAR_DETAILS.OBJECT_ID = DOC_INFO.IDOC_ID"
                                         + "  AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_REV_NO = DOC_INFO.INT_REV_NO "
                                         + " AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_TYPE ="
                                         + ((int)VWGLOBALCONSTANTS.ModuleObjects.DOC);
                            }
                            if (oTools.ConvertToInt(drOdrName["CRITERIA_DATA_TYPE"].ToString().Trim())
                                  == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.NUMERIC_NATURAL
                               || oTools.ConvertToInt(drOdrName["CRITERIA_DATA_TYPE"].ToString().Trim())
                               == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.NUMERIC_NUMBER)
                            {
                                sWhere = sWhere + " CUSTOM_DOC_CHAR_DETAILS." + drOdrName["FIELD"]
                                          + " =  N'" + oTools.CompileSQL(drOdrName["VALUE"].ToString().Trim()) + 
                                            "' AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_TYPE = " + ((int)VWGLOBALCONSTANTS.ModuleObjects.DOC) + " ";
                            }
                            else if (oTools.ConvertToInt(drOdrName["CRITERIA_DATA_TYPE"].ToString().Trim()) == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.TEXT)
                            {
                                sWhere = sWhere + " CUSTOM_DOC_CHAR_DETAILS." + drOdrName["FIELD"] + " LIKE  N'" +
                                                   oTools.CompileValueFilter(oTools.CompileSQL(drOdrName["VALUE"].ToString().Trim()))
                                                   + "%' AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_TYPE = "
                                                    + ((int)VWGLOBALCONSTANTS.ModuleObjects.DOC) + " ";
                            }
                            else if (oTools.ConvertToInt(drOdrName["CRITERIA_DATA_TYPE"].ToString().Trim())
                                == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.DATE_TIME)
                            {
                                if (sNames == sORgNames + " (From)")
                                {
                                    sWhere = sWhere + " CUSTOM_DOC_CHAR_DETAILS." + drOdrName["FIELD"] +
                                                 " >=  N'" + Convert.ToDateTime(drOdrName["VALUE"].ToString()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "'";

                                    sWCustomCriteria = sWCustomCriteria + sNames + " >= " + oTools.CompileSQL(drOdrName["VALUE"].ToString()) + ";";
                                }
                                else if (sNames == sORgNames + " (To)")
                                {
                                    sWhere = sWhere + " CUSTOM_DOC_CHAR_DETAILS." + drOdrName["FIELD"] +
                                                " <=  N'" + Convert.ToDateTime(drOdrName["VALUE"].ToString()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "'";
                                    sWCustomCriteria = sWCustomCriteria + sNames + " <= " + oTools.CompileSQL(drOdrName["VALUE"].ToString()) + ";";
                                }
                                else
                                {
                                    sWhere = sWhere + " CUSTOM_DOC_CHAR_DETAILS." + drOdrName["FIELD"] +
                                           " =  N'" + Convert.ToDateTime(drOdrName["VALUE"].ToString()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "'";
                                    sWCustomCriteria = sWCustomCriteria + sNames + " = " + oTools.CompileSQL(drOdrName["VALUE"].ToString()) + ";";
                                }
                            }
                        }

                    }
                }
                if (sWhere != string.Empty)
                {
                    rsWHERE = " And " + sWhere;
                }
                vsLovJoin = sLovJoins;
                rsJOIN = sJoin + " " + sLovJoins;
                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception exp)
            {
                rsErr = WMsg.MsgManager.GetMessage("M_5902") + exp.Message;
                return (-1);
            }
        }

        private int FillCustomPropertySearchData(ref DataSet oDsInput, int iProcessID, ref int iRangeID, ref string rsErr)
        {
            int iRetVal = -1;
            string sJoin = string.Empty;
            string sWhere = string.Empty;
            string sData = string.Empty;
            string _vsCriteria = string.Empty;
            int iObjectType = -1;
            int _iFromSearch = -1;
            DataTable dtChild = new DataTable();
            bool bValueExists = false;
            DataRow[] oDRCustCriteria = null;
            string sOBJECT_TYPE_IDS = string.Empty;
            string sLovJoins = string.Empty;
            string sLovMstrJoins = string.Empty;
            string sTempLovJoins = string.Empty;
            string sTempLovMstrJoins = string.Empty;
            int iTempCustId = 0;
            int iDataType = 0;
            int iLovCountInSearch = 0;
            int iCriteriaType = 0;
            DataRow dNuRow = null;
            DataRow dTemRow = null;
            string sFieldName = string.Empty;
            try
            {
                DataRow[] dRow = null;
                DataRow drOdrName = null;
                string[] sLovArray = null;
                string sNames = string.Empty;
                string sORgNames = string.Empty;
                string sFieldDes = string.Empty;
                dRow = oDsLocal.Tables[0].Select("ICHK=1 AND OBJECT_SUB_TYPE=" + ((int)VWGLOBALCONSTANTS.ObjectSubType.CUSTOM_PROPERTIES).ToString());
                if (dRow.Length == 0) return 1;
                for (int i = 0; i < dRow.Length; i++)
                {
                    dNuRow = oDsInput.Tables["INPUT_CUST_CRITERIA_DETAILS"].NewRow();
                    dNuRow["PROCESS_ID"] = iProcessID;
                    drOdrName = dRow[i];
                    if ((drOdrName["VALUE"] == DBNull.Value || drOdrName["VALUE"].ToString().Trim().Length == 0))
                    {
                        if (drOdrName["OPERATOR_ORG"].ToString().Trim().Length > 0)
                        {
                            if (drOdrName["OPERATOR_ORG"].ToString().Trim().ToUpper() != "IS EMPTY" &&
                               drOdrName["OPERATOR_ORG"].ToString().Trim().ToUpper() != "IS ANY")
                                continue;
                        }
                        else
                            continue;
                    }
                    if (drOdrName["CRITERIA_DATA_TYPE"].ToString().Equals("3") == false)
                    {
                        if (bIsAdvanceSearch && drOdrName["OPERATOR_ORG"].ToString().Trim().Length > 0)
                        {
                            if (drOdrName["OPERATOR_ORG"].ToString().Trim().ToUpper() == "ANY OF" ||
                                drOdrName["OPERATOR_ORG"].ToString().Trim().ToUpper() == "NOT ANY OF" ||
                                drOdrName["OPERATOR_ORG"].ToString().Trim().ToUpper() == "ALL OF")
                            {
                                sWCustomCriteria = sWCustomCriteria + drOdrName["NAME"].ToString() + " " + drOdrName["OPERATOR_ORG"].ToString().Trim() + " (" + drOdrName["VALUE"].ToString().Trim() + ");";
                            }
                            else
                            {
                                sWCustomCriteria = sWCustomCriteria + drOdrName["NAME"].ToString() + " " + drOdrName["OPERATOR_ORG"].ToString().Trim() + " " + drOdrName["VALUE"].ToString().Trim() + ";";
                            }
                        }
                        else if (oTools.ConvertToInt(drOdrName["CRITERIA_TYPE"].ToString()) == (int)VWGLOBALCONSTANTS.CustomPropCriteriaType.PICKLIST &&
                                 oTools.ConvertToInt(drOdrName["MULTY_VALUE"].ToString()) == 1 && drOdrName["OPERATOR_ORG"].ToString().Trim().Length == 0)
                            sWCustomCriteria = sWCustomCriteria + drOdrName["NAME"].ToString() + " Any of (" + drOdrName["VALUE"].ToString().Trim() + ");";
                        else sWCustomCriteria = sWCustomCriteria + drOdrName["NAME"].ToString() + " = " + drOdrName["VALUE"].ToString().Trim() + ";";
                    }
                    else
                    {
                        if (oTools.ConvertToInt(drOdrName["DATE_RANGE_TYPE"].ToString().Trim()) == 1)
                        {
                            sWCustomCriteria = sWCustomCriteria + drOdrName["NAME"].ToString() + " >= " + drOdrName["VALUE"].ToString().Trim() + ";";
                        }
                        else if (oTools.ConvertToInt(drOdrName["DATE_RANGE_TYPE"].ToString().Trim()) == 2)
                        {
                            sWCustomCriteria = sWCustomCriteria + drOdrName["NAME"].ToString() + " <= " + drOdrName["VALUE"].ToString().Trim() + ";";
                        }
                        else
                        {
                            sWCustomCriteria = sWCustomCriteria + drOdrName["NAME"].ToString() + " = " + drOdrName["VALUE"].ToString().Trim() + ";";
                        }
                    }
                    iRangeID = iRangeID + 1;
                    sNames = drOdrName["NAME"].ToString();
                    sORgNames = drOdrName["ORG_NAME"].ToString();
                    sFieldDes = drOdrName["FIELD"].ToString();
                    sData = string.Empty;
                    int.TryParse(drOdrName["CRITERIA_TYPE"].ToString().Trim(), out iCriteriaType);
                    _iFromSearch = oTools.ConvertToInt(drOdrName["CHAR_ID"].ToString());
                    if (iCriteriaType == (int)VWGLOBALCONSTANTS.CustomPropCriteriaType.PICKLIST)
                    {
                        iLovCountInSearch++;
                        string[] arrLovValues = drOdrName["VALUE"].ToString().Split(',');
                        sData = "";
                        for (int ilov = 0; ilov < arrLovValues.Length; ilov++)
                        {
                            dTemRow = oDsInput.Tables["INPUT_CUST_CRITERIA_DETAILS"].NewRow();
                            dTemRow["PROCESS_ID"] = iProcessID;
                            if (arrLovValues[ilov].ToString().Length == 0 &&
                                drOdrName["OPERATOR_ORG"].ToString().Trim().ToUpper() != "IS EMPTY" &&
                                drOdrName["OPERATOR_ORG"].ToString().Trim().ToUpper() != "IS ANY")
                                continue;
                            if (drOdrName["CRITERIA_DATA_TYPE"].ToString().Trim().Equals(((int)VWGLOBALCONSTANTS.CustomPropPropertyType.DATE_TIME).ToString()) == false)
                            {
                                dTemRow["FIELD_NAME"] = sFieldDes;
                                dTemRow["FIELD_VALUE"] = arrLovValues[ilov].ToString();
                            }
                            else
                            {
                                dTemRow["FIELD_NAME"] = sFieldDes;
                                dTemRow["FIELD_VALUE"] = Convert.ToDateTime(arrLovValues[ilov].ToString()).ToString("yyyy/MMM/dd",CultureInfo.CreateSpecificCulture("en-US"));
                            }

                            GetOperatorID(drOdrName, iRangeID, ref dTemRow, bIsAdvanceSearch);
                            oDsInput.Tables["INPUT_CUST_CRITERIA_DETAILS"].Rows.Add(dTemRow);
                        }

                    }
                    else
                    {
                        if ((drOdrName["VALUE"] != null && drOdrName["VALUE"].ToString() != string.Empty)
                            || drOdrName["OPERATOR_ORG"].ToString().Trim().ToUpper() == "IS EMPTY"
                            || (drOdrName["OPERATOR_ORG"].ToString().Trim().ToUpper() == "IS ANY"))
                        {
                            if (oTools.ConvertToInt(drOdrName["CRITERIA_DATA_TYPE"].ToString().Trim())
                             == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.NUMERIC_NATURAL
                             || oTools.ConvertToInt(drOdrName["CRITERIA_DATA_TYPE"].ToString().Trim())
                             == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.NUMERIC_NUMBER)
                            {
                                dNuRow["FIELD_NAME"] = sFieldDes;
                                dNuRow["FIELD_VALUE"] = drOdrName["VALUE"].ToString();
                            }
                            else if (oTools.ConvertToInt(drOdrName["CRITERIA_DATA_TYPE"].ToString().Trim())
                                      == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.TEXT)
                            {
                                dNuRow["FIELD_NAME"] = sFieldDes;
                                dNuRow["FIELD_VALUE"] = drOdrName["VALUE"].ToString();
                            }
                            else if (oTools.ConvertToInt(drOdrName["CRITERIA_DATA_TYPE"].ToString().Trim())
                                == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.DATE_TIME)
                            {
                                if (oTools.ConvertToInt(drOdrName["DATE_RANGE_TYPE"].ToString().Trim()) == 1)
                                {
                                    dNuRow["FIELD_NAME"] = sFieldDes;
                                    dNuRow["FIELD_VALUE"] = Convert.ToDateTime(drOdrName["VALUE"].ToString()).ToString("yyyy/MMM/dd hh:mm:ss ttt",CultureInfo.CreateSpecificCulture("en-US"));
                                    dNuRow["OPERATOR"] = 4;
                                }

                                else if (oTools.ConvertToInt(drOdrName["DATE_RANGE_TYPE"].ToString().Trim()) == 2)
                                {
                                    dNuRow["FIELD_NAME"] = sFieldDes;
                                    dNuRow["FIELD_VALUE"] = Convert.ToDateTime(drOdrName["VALUE"].ToString()).ToString("yyyy/MMM/dd hh:mm:ss ttt",CultureInfo.CreateSpecificCulture("en-US"));
                                    dNuRow["OPERATOR"] = 5;
                                }
                                else
                                {
                                    dNuRow["FIELD_NAME"] = sFieldDes;
                                  dNuRow["FIELD_VALUE"] = Convert.ToDateTime(drOdrName["VALUE"].ToString()).ToString("yyyy/MMM/dd HH:mm:ss",CultureInfo.CreateSpecificCulture("en-US"));
                                }
                            }

                            GetOperatorID(drOdrName, iRangeID, ref dNuRow, bIsAdvanceSearch);
                        }
                        oDsInput.Tables["INPUT_CUST_CRITERIA_DETAILS"].Rows.Add(dNuRow);
                    }
                }
                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception exp)
            {
                rsErr = WMsg.MsgManager.GetMessage("M_5902") + exp.Message;
                return (-1);
            }
        }

        private int GetOperatorID(DataRow oDrLocal, int iRangeId, ref DataRow oRowNuclues, bool bIsAdvanceSearch)
        {
         

            try
            {
                string sOperator = string.Empty;
                if (!(oRowNuclues.Table.Columns.Contains("RANGE_ID")) || !(oRowNuclues.Table.Columns.Contains("OPERATOR")))
                {
                    return -1;
                }
                sOperator = oDrLocal["OPERATOR_ORG"].ToString();
                if (!bIsAdvanceSearch)
                {
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "ANY OF")
                {
                    oRowNuclues["OPERATOR"] = 0;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "IS")
                {
                    oRowNuclues["OPERATOR"] = 0;
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "IS NOT")
                {
                    oRowNuclues["OPERATOR"] = 6;
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "ENDS WITH")
                {
                    oRowNuclues["OPERATOR"] = 7;
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "STARTS WITH")
                {
                    oRowNuclues["OPERATOR"] = 1;
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "IS EMPTY")
                {
                    oRowNuclues["OPERATOR"] = 9;
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "CONTAINS")
                {
                    oRowNuclues["OPERATOR"] = 8;
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "ANY OF")
                {
                    oRowNuclues["OPERATOR"] = 0;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "NOT ANY OF")
                {
                    oRowNuclues["OPERATOR"] = 6;
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "ALL OF")
                {
                    oRowNuclues["OPERATOR"] = 0;
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "GREATER THAN")
                {
                    if (oTools.ConvertToInt(oDrLocal["CRITERIA_DATA_TYPE"].ToString().Trim()) == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.DATE_TIME)
                    {
                        oRowNuclues["OPERATOR"] = 4;
                    }
                    else
                    {
                        oRowNuclues["OPERATOR"] = 2;
                    }
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "LESSER THAN")
                {
                    if (oTools.ConvertToInt(oDrLocal["CRITERIA_DATA_TYPE"].ToString().Trim()) == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.DATE_TIME)
                    {
                        oRowNuclues["OPERATOR"] = 5;
                    }
                    else
                    {
                        oRowNuclues["OPERATOR"] = 3;
                    }
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "LESSER THAN OR EQUAL TO")
                {
                    oRowNuclues["OPERATOR"] = 5;
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                if (sOperator.ToUpper().Trim() == "GREATER THAN OR EQUAL TO")
                {
                    oRowNuclues["OPERATOR"] = 4;
                    oRowNuclues["RANGE_ID"] = iRangeId;
                    return 1;
                }
                return 0;
            }
            catch
            {
                return -1;
            }
            finally
            {
                if(oTools.ConvertToInt(oDrLocal["CRITERIA_DATA_TYPE"].ToString().Trim()) == (int)VWGLOBALCONSTANTS.CustomPropPropertyType.DATE_TIME)
                oRowNuclues["RANGE_ID"] = DBNull.Value;
            }
        }

    }
}
