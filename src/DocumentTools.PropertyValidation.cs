/*
 * Validates a document revision's custom property values against each property's data type, size
 * and allowed LOV entries. It also checks that a revision number is lower than the highest
 * internal number in its revision series, and finds the correspondence id for a parent document
 * number. ValidateCustomProperties builds its result table through CreateDataStructure, walks
 * every custom row, appends one message per failing property to a shared error string and sets
 * IS_CUST_FAIL on the revision row. The LOV entries it matches are then attached to the custom
 * DataSet as a table named CHAR_LOV. Every method reports through its int result: 1 means success,
 * 0 or -1 means failure, and the text goes back in a ref string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Shared;
using System.Globalization;
using Utilities;
using WSecurity;
using WMsg;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Returns 1 only when rsErr is still empty after all rows are checked, so a caller that
        /// passes in a non-empty rsErr always gets 0. It returns 0 when any property message was
        /// appended, and -1 when an exception occurs, in which case rsErr is replaced by the
        /// exception text. Rows of oDsCustom.Tables[0] must carry CHAR_VALUE, IS_OBSOLETE,
        /// IS_MANDATORY, CHAR_NAME, DATA_TYPE, LOV_TYPE, CHAR_ID, CLASS_ID, FIELD_SIZE and
        /// DECIMAL_SIZE, and oRevRow must carry IS_CUST_FAIL. A missing column or a non-integer
        /// flag makes int.Parse throw, which ends the whole validation with -1.
        /// </summary>
        public int ValidateCustomProperties(DataSet oDsLovValues, ref DataSet oDsCustom, DataRow oRevRow, ref string rsErr)
        {
            int iRetVal = -1;
            string sCharValue = String.Empty;
            int iDataType = -1;
            int iLen = -1;
            int iSeperation = -1;
            int iIndexOfDecimal = -1;
            int iNumberLen = -1;
            DateTime dt;
            string[] sSql = new string[1];
            DataTable dtLovValues = null;
            DataRow drLOV = null;
            int iRetValue = -1;
            bool bRetVal = false;
            DataRow[] drLovValueList = null;
            decimal dValue;
            decimal dActualLovValue;
            string[] sLovValues = null;
            string[] sLovUserValues = null;
            string sRevNo = String.Empty;
            int revno = 0;
            try
            {
                // With no LOV rows supplied, every row of CUSTOM_LOV_MSTR is loaded instead. Any
                // result from GetData other than 1 is thrown so that the outer catch returns -1.
                if (oDsLovValues == null || oDsLovValues.Tables.Count == 0 || oDsLovValues.Tables[0].Rows.Count == 0)
                {
                    sSql[0] = "*,SELECT * FROM CUSTOM_LOV_MSTR";
                    iRetValue = oTools.GetData(oTools.Native,sSql, ref oDsLovValues, ref rsErr);
                    if (iRetValue != 1)
                        throw new Exception(rsErr);
                }
                // The fresh CHAR_LOV table collects one row per matched LOV value. It has to exist
                // before the loop because matches are added to it inside the loop.
                iRetValue = CreateDataStructure(ref dtLovValues, ref rsErr);
                if (iRetValue != 1)
                    throw new Exception(rsErr);
                foreach(DataRow drCustom in oDsCustom.Tables[0].Rows)
                {
                    sCharValue = drCustom["CHAR_VALUE"].ToString();
                    //Ignore  custom value validation, if the character is obsolete
                    if (int.Parse(drCustom["IS_OBSOLETE"].ToString()) == 1)
                    {
                        // An obsolete property's value is blanked both in the local copy and in
                        // the row. AcceptChanges then commits every pending change in the whole
                        // DataSet, not just this row.
                        sCharValue = string.Empty;
                        drCustom["CHAR_VALUE"] = sCharValue;
                        oDsCustom.AcceptChanges();
                    }
                    
                    // An empty value on a mandatory property gets a message and skips all type
                    // checks. An empty optional value still falls through, but each branch below
                    // ignores empty text, so it passes.
                    if (sCharValue.Equals(string.Empty))
                    {
                        if (int.Parse(drCustom["IS_MANDATORY"].ToString()) == 1 && !(int.Parse(drCustom["IS_OBSOLETE"].ToString()) == 1))//Mandatory and not obsolete
                        {
                            rsErr += "Value is mandatory for " + drCustom["CHAR_NAME"].ToString() + ",";
                            oRevRow["IS_CUST_FAIL"] = 1;
                            continue;
                        }
                    }
                    // As the branches below use them, DATA_TYPE 1 is length-checked text, 2 is a
                    // number with a decimal part, 0 is a number without one, and 3 is a date. For
                    // LOV properties, 0 and 2 are compared as numbers and any other code as
                    // case-insensitive text.
                    iDataType = int.Parse(drCustom["DATA_TYPE"].ToString());
                    if (int.Parse(drCustom["LOV_TYPE"].ToString()) == 1)// Data type is LOV
                    {
                        // Starting true means a LOV property passes with no message when the LOV
                        // table ends up with no rows at all, since the block below is then
                        // skipped.
                        bRetVal = true;
                        if (oDsLovValues != null && oDsLovValues.Tables.Count > 0 && oDsLovValues.Tables[0].Rows.Count > 0)
                        {
                            // The filter text is built directly from the row's CHAR_ID and
                            // CLASS_ID values, so both must be text the DataTable expression
                            // parser accepts as numbers.
                            drLovValueList = oDsLovValues.Tables[0].Select("CHAR_ID=" +drCustom["CHAR_ID"].ToString() + " AND CLASS_ID="+drCustom["CLASS_ID"].ToString());
                            if(drLovValueList.Length!=0)
                            {
                                bRetVal = false;
                                sLovUserValues = null;
                                if (sCharValue.Length > 0)
                                {
                                    // A comma-separated value is split so that every part must
                                    // match some LOV row. For example, with "A,B" where only A is
                                    // listed, B ends the check and the property is reported once.
                                    sLovUserValues = sCharValue.Split(',');
                                }
                                if (sLovUserValues == null)
                                    continue;

                                foreach (string sLovUserValue in sLovUserValues)
                                {
                                    // Reset for each user value so that a match on an earlier part
                                    // does not carry over to the next one.
                                    bRetVal = false;
                                    foreach (DataRow drLovValue in drLovValueList)
                                    {
                                        if (iDataType == 3)
                                        {
                                            if (sLovUserValue == string.Empty)
                                                break;
                                            if (!DateTime.TryParse(sLovUserValue, out dt))
                                                break;
                                            // Both dates are formatted as dd-MMM-yyyy in en-US, so
                                            // only the calendar day counts. For example, "2/3/2020
                                            // 10:00" matches a LOV value of "2/3/2020". A LOV
                                            // value that is not a date makes Convert.ToDateTime
                                            // throw, which ends validation with -1. An empty or
                                            // unparsable user value breaks out of the scan with no
                                            // match.
                                            if (Convert.ToDateTime(sLovUserValue).ToString("dd-MMM-yyyy", CultureInfo.CreateSpecificCulture("en-US")).Trim() == Convert.ToDateTime(drLovValue["LOV_VALUE"].ToString()).ToString("dd-MMM-yyyy", CultureInfo.CreateSpecificCulture("en-US")).Trim())
                                                bRetVal = true;
                                        }

                                        else if (iDataType == 0 || iDataType == 2)
                                        {
                                            if (sLovUserValue == string.Empty)
                                                break;
                                            if (!decimal.TryParse(sLovUserValue, out dValue))
                                                break;
                                            // A LOV value that is not a number throws here and
                                            // ends the whole validation with -1.
                                            dActualLovValue = Convert.ToDecimal(drLovValue["LOV_VALUE"].ToString().Trim());
                                            try
                                            {
                                                string lovVal = drLovValue["LOV_VALUE"].ToString().Trim();
                                                // The match is by exact text: the LOV value is
                                                // trimmed but the user value is not. So "5.0" does
                                                // not match a LOV value of "5", and " 5" does not
                                                // match either.
                                                if(sLovUserValue == lovVal)
                                                    {
                                                        bRetVal = true;
                                                    }
                                            }
                                            catch
                                            {
                                                if (dValue == dActualLovValue)
                                                {
                                                    bRetVal = true;
                                                }
                                            }
                                            
                                        }
                                        else if (drLovValue["LOV_VALUE"].ToString().Trim().ToUpper().Equals(sLovUserValue.ToUpper()))
                                            bRetVal = true;
                                        if (bRetVal)
                                        {
                                            // A match is recorded only when the revision row has a
                                            // REV_NO_ID column. Non-numeric revision text is
                                            // stored as 0 because TryParse yields 0. Without that
                                            // column nothing is added, no break happens, and the
                                            // remaining LOV rows are still scanned while bRetVal
                                            // stays true.
                                            if (oRevRow.Table.Columns.Contains("REV_NO_ID"))
                                            {
                                                sRevNo = oRevRow["REV_NO_ID"].ToString();
                                                int.TryParse(sRevNo, out revno);
                                                drLOV = dtLovValues.NewRow();
                                                // OBJECT and OD_ID are always 0 here, and OBJECT_ID
                                                // is left null.
                                                drLOV["OBJECT"] = 0;
                                                drLOV["OD_ID"] = 0;
                                                drLOV["OBJECT_REV_NO"] = revno;
                                                drLOV["CHAR_ID"] = drLovValue["CHAR_ID"];
                                                drLOV["LOV_ID"] = drLovValue["LOV_ID"];
                                                dtLovValues.Rows.Add(drLOV);
                                                // Stops at the first matching LOV row, so each user
                                                // value adds at most one CHAR_LOV row.
                                                break;
                                            }
                                        }

                                    }//if Char Value does not exist in LOV
                                    if (!bRetVal)
                                    {
                                        // The first user value with no match ends checking of the
                                        // remaining values for this property.
                                        break;
                                    }
                                }
                                if (!bRetVal)
                                {
                                    // One message is added per property, however many of its
                                    // values fail.
                                    rsErr += drCustom["CHAR_NAME"].ToString() + ":Char Value is LOV and has invalid  value,";
                                    oRevRow["IS_CUST_FAIL"] = 1;
                                }
                                else
                                {
                            }
                            }//if number of valuelists from LOV is not equal to 0
                            else
                            {
                                if (!bRetVal)
                                {
                                    rsErr += drCustom["CHAR_NAME"].ToString() + ":Char Value is LOV and has invalid  value,";
                                    oRevRow["IS_CUST_FAIL"] = 1;
                                }
                                else
                                {
                                }
                            }
                        }

                    }
                    else  // not lov 
                    {
                        switch (iDataType)
                        {
                            case 1:
                                if (sCharValue != string.Empty)
                                {
                                    // FIELD_SIZE is the maximum character count. For example, with
                                    // a size of 10, an 11-character value is reported.
                                    iLen = int.Parse(drCustom["FIELD_SIZE"].ToString());
                                    if (sCharValue.Length > iLen)
                                    {
                                        rsErr += drCustom["CHAR_NAME"].ToString() + ":Text length is greater than the defined length [" + iLen.ToString() + "],";
                                        oRevRow["IS_CUST_FAIL"] = 1;
                                    }
                                }
                                break;
                            case 2:
                                if (sCharValue != string.Empty)
                                {
                                    // Shared.Tools.IsNumeric decides whether the text is a number
                                    // at all. The digit-count checks below run only when it
                                    // returns true.
                                    if (!Shared.Tools.IsNumeric(sCharValue))
                                    {
                                        rsErr += drCustom["CHAR_NAME"].ToString() + ": Must be numeric,";
                                        oRevRow["IS_CUST_FAIL"] = 1;
                                    }
                                    else
                                    {
                                        // FIELD_SIZE is the total digit budget and DECIMAL_SIZE
                                        // the share after the point. For example, with 5 and 2,
                                        // "123.456" fails on its three fractional digits, and
                                        // "1234.5" fails because the point sits at index 4 while
                                        // only 3 whole digits are allowed.
                                        iLen = int.Parse(drCustom["FIELD_SIZE"].ToString());
                                        iIndexOfDecimal = sCharValue.IndexOf('.');
                                        string sWholeNumberPart = string.Empty;
                                        string sDecimalPart = string.Empty;
                                        int iAllowedNoOfIntegers = 0;
                                        if (iIndexOfDecimal >= 0)
                                        {
                                            sDecimalPart = sCharValue.Substring(iIndexOfDecimal + 1, sCharValue.Length - (iIndexOfDecimal + 1));
                                            iSeperation = int.Parse(drCustom["DECIMAL_SIZE"].ToString());//decimal part length
                                            sWholeNumberPart = sCharValue.Substring(0, iIndexOfDecimal);
                                            // The count before the point is the point's index, so
                                            // a leading minus sign counts as a digit. For example,
                                            // "-12.5" is measured as 3.
                                            iAllowedNoOfIntegers = iLen - iSeperation;
                                            if (sDecimalPart.Length > iSeperation)
                                            {
                                                rsErr += drCustom["CHAR_NAME"].ToString() + ":Number of digits after the decimal point is greater than the defined length [" + iSeperation.ToString() + "],";
                                                oRevRow["IS_CUST_FAIL"] = 1;
                                                // This break leaves the switch case, skipping the
                                                // remaining checks for this property.
                                                break;
                                            }

                                            if (iAllowedNoOfIntegers < iIndexOfDecimal)
                                            {
                                                int iNumValue;
                                                if (int.TryParse(sWholeNumberPart, out iNumValue) && (iNumValue == 0))
                                                {
                                                    // A whole part that parses to zero is dropped
                                                    // instead of being reported. For example, with a
                                                    // size of 2 and 2 decimals, "0.25" becomes ".25" and
                                                    // "-0.25" becomes "-.25". The row is left modified
                                                    // without AcceptChanges.
                                                    drCustom["CHAR_VALUE"] = (sWholeNumberPart.TrimStart().StartsWith("-") ? "-" : "") + "." + sDecimalPart;
                                                }
                                                else
                                                {
                                                    rsErr += drCustom["CHAR_NAME"].ToString() + ":Number of digits before the decimal point is greater than the defined length [" + iAllowedNoOfIntegers.ToString() + "];";
                                                    oRevRow["IS_CUST_FAIL"] = 1;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            iSeperation = int.Parse(drCustom["DECIMAL_SIZE"].ToString());
                                            // Here the index is -1, so the full string length,
                                            // sign included, is what gets compared.
                                            if (iIndexOfDecimal > 0)
                                            {
                                                iNumberLen = iIndexOfDecimal;
                                            }
                                            else
                                            {
                                                iNumberLen = sCharValue.Length;
                                            }
                                            if (iNumberLen > (iLen - iSeperation))
                                            {
                                                // The message reports the allowed count. For
                                                // example, with a size of 5 and 2 decimals, "1234"
                                                // has length 4, which is greater than 3, so the
                                                // message cites 3.
                                                iNumberLen = iLen - iSeperation;
                                                rsErr += drCustom["CHAR_NAME"].ToString() + ":Numeric Value length is greater than the defined length [" + iNumberLen.ToString() + "],";
                                                oRevRow["IS_CUST_FAIL"] = 1;
                                                break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case 0:
                                if (sCharValue != string.Empty)
                                {
                                    decimal dvalue;
                                    int iSize = 0;
                                    if (!Shared.Tools.IsNumeric(sCharValue))
                                    {
                                        rsErr += drCustom["CHAR_NAME"].ToString() + ": Must be numeric,";
                                        oRevRow["IS_CUST_FAIL"] = 1;
                                        break;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            if (decimal.TryParse(sCharValue, out dvalue))// 23255.70 -Yearly working Hours
                                            {
                                                // A whole number is required. Any parsed value whose
                                                // text form has a point is rejected, including
                                                // "23255.0", since decimal keeps the trailing scale.
                                                if (dvalue.ToString().Contains("."))
                                                {
                                                    rsErr += drCustom["CHAR_NAME"].ToString() + ": Must be numeric,";
                                                    oRevRow["IS_CUST_FAIL"] = 1;
                                                    break;
                                                }
                                            }

                                        }
                                        catch
                                        {
                                        }
                                        // The length check uses the raw text, so a sign or spaces
                                        // count toward FIELD_SIZE.
                                        iLen = int.Parse(drCustom["FIELD_SIZE"].ToString());
                                        if (sCharValue.Length > iLen)
                                        {
                                            rsErr += drCustom["CHAR_NAME"].ToString() + ":Numeric Value length is greater than the defined length [" + iLen.ToString() + "],";
                                            oRevRow["IS_CUST_FAIL"] = 1;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case 3:
                                if (sCharValue != string.Empty)
                                {
                                    // DateTime.TryParse uses the current culture, so which texts
                                    // count as valid dates depends on the thread's culture
                                    // settings.
                                    if (!DateTime.TryParse(sCharValue, out dt))
                                    {
                                        rsErr += drCustom["CHAR_NAME"].ToString() + ":Must be a valid date,";
                                        oRevRow["IS_CUST_FAIL"] = 1;
                                        break;
                                    }

                                }

                                break;
                        }//switch
                    }//end else

                }//for each custom property
                // The matched LOV rows are attached only when at least one was collected. A third
                // table, if present, is removed first. Tables.Add throws if a table named CHAR_LOV
                // still exists at another index, and the outer catch turns that into -1.
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && dtLovValues != null && dtLovValues.Rows.Count > 0)
                {
                    if (oDsCustom.Tables.Count > 2)
                    {
                        oDsCustom.Tables.Remove(oDsCustom.Tables[2]);
                        oDsCustom.AcceptChanges();
                    }
                    dtLovValues.TableName = "CHAR_LOV";
                    oDsCustom.Tables.Add(dtLovValues.Copy());
                    oDsCustom.AcceptChanges();
                }
                if (rsErr == string.Empty)
                    iRetVal = 1;
                else
                    iRetVal = 0;

                return iRetVal;
            }
            catch (Exception exp)
            {
                // The exception text replaces any property messages gathered so far.
                rsErr = exp.Message;
                return iRetVal;
            }
            finally
            {
                oDsLovValues = null;
                sSql = null;
            }
        }
        /// <summary>
        /// Works on the first row of oDsDocDetails.Tables[0]. It returns -1 with a MsgManager
        /// message when the entered revision is not below the series maximum, -1 with the exception
        /// text on failure, and 1 otherwise.
        /// </summary>
        public int Validate_RevisionDetails(int iDocID, DataSet oDsDocDetails, ref string sErr)
        {
            int iRetVal = -1;
            int iApplGenNoID = -1;
            string sStatusCode = string.Empty;
            int iDocType = -1;
            int iLcsRevSerID = -1;
            int iIsLcsUserRevNoOverriden = -1;
            int iCurrentPriRevNoInternalNo = -1;
            string sInternalRevInputByUser = string.Empty;
            bool bIsReFetchDocDetails = false;
            StringBuilder sbSqlQuery = null;
            string sUserRevNo = string.Empty;
            DataSet dsMaxRev = null;
            string[] sSql = null;
            try
            {
                if (oDsDocDetails != null && oDsDocDetails.Tables.Count > 0 && oDsDocDetails.Tables[0].Rows.Count > 0)
                {
                    // The details are fetched again only when the table lacks every listed column.
                    // A table that has only some of them is kept, and reading a missing column
                    // below throws ArgumentException, which ends in -1.
                    if (!oDsDocDetails.Tables[0].Columns.Contains("REV_SERIES_ID") && !oDsDocDetails.Tables[0].Columns.Contains("GENO_KEY") &&
                        !oDsDocDetails.Tables[0].Columns.Contains("LCS_REV_SERIES_ID") && !oDsDocDetails.Tables[0].Columns.Contains("STATUS_CODE") &&
                        !oDsDocDetails.Tables[0].Columns.Contains("IS_LCS_USER_REV_NO_OVERRIDEN") && !oDsDocDetails.Tables[0].Columns.Contains("") 
                        && !oDsDocDetails.Tables[0].Columns.Contains("LCS_USER_REV_NO") && !oDsDocDetails.Tables[0].Columns.Contains("USER_REV_NO"))
                    {
                        bIsReFetchDocDetails = true;
                    }
                }
                else
                    bIsReFetchDocDetails = true;

                if (bIsReFetchDocDetails)
                {
                    // The result of Get_DocumentDetails is not examined. If it leaves the DataSet
                    // empty, the row access below throws and the method returns -1.
                    Get_DocumentDetails(iDocID, ref oDsDocDetails, ref sErr);
                }

                //Current Revision Ids
                int.TryParse(oDsDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iCurrentPriRevNoInternalNo);
                // A failed TryParse sets its output to 0, not to the -1 it started with. This
                // matters for IS_LCS_USER_REV_NO_OVERRIDEN: empty text becomes 0 and enables the
                // second check at 407.
                int.TryParse(oDsDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iApplGenNoID);
                sStatusCode = oDsDocDetails.Tables[0].Rows[0]["STATUS_CODE"].ToString();
                sInternalRevInputByUser = oDsDocDetails.Tables[0].Rows[0]["LCS_USER_REV_NO"].ToString();
                sUserRevNo = oDsDocDetails.Tables[0].Rows[0]["USER_REV_NO"].ToString();
                int.TryParse(oDsDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString(), out iDocType);
                int.TryParse(oDsDocDetails.Tables[0].Rows[0]["LCS_REV_SERIES_ID"].ToString(), out iLcsRevSerID);
                int.TryParse(oDsDocDetails.Tables[0].Rows[0]["IS_LCS_USER_REV_NO_OVERRIDEN"].ToString(), out iIsLcsUserRevNoOverriden);

                //Comparing system entered revisions in DB for Main and alternate revision series with what is already in database
                sbSqlQuery = new StringBuilder();

                sbSqlQuery.Append("*,");
                // The query cross-joins two single-row subqueries: the internal number of the user
                // revision and the series maximum. When USER_REV_NO matches no row, T1 is empty,
                // the join returns nothing, and the check is skipped.
                sbSqlQuery.Append("SELECT T1.INTERNAL_REV_NO,T2.MAX_INTERNAL_REVNO FROM ");
                sbSqlQuery.Append("(SELECT INTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID=" + iCurrentPriRevNoInternalNo + " AND EXTERNAL_REV_NO = N'" + oTools.CompileSQL(sUserRevNo) + "')T1,");
                sbSqlQuery.Append("(SELECT MAX(INTERNAL_REV_NO)AS MAX_INTERNAL_REVNO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID=" + iCurrentPriRevNoInternalNo + ") T2");

                sSql = new string[1];
                sSql[0] = sbSqlQuery.ToString();
                // The GetData result is ignored. A null or empty DataSet simply skips the
                // comparison.
                oTools.GetData(oTools.Native,sSql, ref dsMaxRev, ref sErr);

                if (dsMaxRev != null && dsMaxRev.Tables.Count > 0 && dsMaxRev.Tables[0].Rows.Count > 0)
                {
                    // Rejects a revision already at or above the series maximum. For example, with
                    // internal numbers 1 to 4, a revision mapping to 4 gives 4 >= 4 and returns
                    // M_6789. Convert.ToInt16 throws on values above 32767 or on empty text, which
                    // ends in -1.
                    if (Convert.ToInt16(dsMaxRev.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString()) >= (Convert.ToInt16(dsMaxRev.Tables[0].Rows[0]["MAX_INTERNAL_REVNO"].ToString())))
                    {
                        iRetVal = -1;
                        sErr = MsgManager.GetMessage("M_6789");
                        return iRetVal;
                    }
                }
                dsMaxRev = null;
                // The LCS revision is checked only when the override flag is 0. An empty status
                // code checks it in the primary series. Otherwise LCS_REV_SERIES_ID is used when
                // it is positive, and with no such series nothing more is checked.
                if (iIsLcsUserRevNoOverriden == 0)
                {
                    if (sStatusCode == string.Empty)
                    {
                        sbSqlQuery = new StringBuilder();
                        //Primary Revision series
                       
                        sbSqlQuery.Append("*, SELECT T1.INTERNAL_REV_NO,T2.MAX_INTERNAL_REVNO FROM ");
                        sbSqlQuery.Append("(SELECT INTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID=" + iCurrentPriRevNoInternalNo + " AND EXTERNAL_REV_NO = N'" + oTools.CompileSQL(sInternalRevInputByUser) + "')T1,");
                        sbSqlQuery.Append("(SELECT MAX(INTERNAL_REV_NO)AS MAX_INTERNAL_REVNO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID=" + iCurrentPriRevNoInternalNo + " ) T2");

                        sSql = new string[1];
                        sSql[0] = string.Empty;
                        sSql[0] = sbSqlQuery.ToString();
                        oTools.GetData(oTools.Native, sSql, ref dsMaxRev, ref sErr);
                        if (dsMaxRev != null && dsMaxRev.Tables.Count > 0 && dsMaxRev.Tables[0].Rows.Count > 0)
                        {
                            if (Convert.ToInt16(dsMaxRev.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString()) >= (Convert.ToInt16(dsMaxRev.Tables[0].Rows[0]["MAX_INTERNAL_REVNO"].ToString())))
                            {
                                iRetVal = -1;
                                sErr = MsgManager.GetMessage("M_6442");
                                return iRetVal;
                            }
                        }
                    }
                    else if (iLcsRevSerID > 0) //Current revision series
                    {
                        sbSqlQuery = new StringBuilder();
                        sbSqlQuery.Append("*,SELECT T1.INTERNAL_REV_NO,T2.MAX_INTERNAL_REVNO FROM ");
                        sbSqlQuery.Append("(SELECT INTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID=" + iLcsRevSerID + " AND EXTERNAL_REV_NO = N'" + oTools.CompileSQL(sInternalRevInputByUser) + "')T1,");
                        sbSqlQuery.Append("(SELECT MAX(INTERNAL_REV_NO)AS MAX_INTERNAL_REVNO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID=" + iLcsRevSerID + " ) T2");

                        sSql = new string[1];
                        sSql[0] = string.Empty;
                        sSql[0] = sbSqlQuery.ToString();
                        oTools.GetData(oTools.Native, sSql, ref dsMaxRev, ref sErr);
                        if (dsMaxRev != null && dsMaxRev.Tables.Count > 0 && dsMaxRev.Tables[0].Rows.Count > 0)
                        {
                            if (Convert.ToInt16(dsMaxRev.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString()) >= (Convert.ToInt16(dsMaxRev.Tables[0].Rows[0]["MAX_INTERNAL_REVNO"].ToString())))
                            {
                                iRetVal = -1;
                                sErr = MsgManager.GetMessage("M_6442");
                                return iRetVal;
                            }
                        }
                    }
                }

                iRetVal = 1;
            }
            catch (Exception exc)
            {
                sErr = exc.Message;
            }
            finally
            {
                if (sbSqlQuery != null)
                    sbSqlQuery = null;
            }
            return iRetVal;
        }
        /// <summary>
        /// Always replaces the caller's reference with a new, empty CHAR_LOV table that has six
        /// columns. It returns 1, or -1 with the exception text.
        /// </summary>
        public int CreateDataStructure(ref DataTable oDtCustomLov, ref string sErr)
        {
            try
            {
                oDtCustomLov = new DataTable("CHAR_LOV");
                #region Build Structure
                oDtCustomLov.Columns.Add("OBJECT", typeof(int));
                // OD_ID is typed string, so the integer 0 assigned by ValidateCustomProperties is
                // stored as text.
                oDtCustomLov.Columns.Add("OD_ID", typeof(string));
                oDtCustomLov.Columns.Add("OBJECT_ID", typeof(int));
                oDtCustomLov.Columns.Add("OBJECT_REV_NO", typeof(int));
                oDtCustomLov.Columns.Add("CHAR_ID", typeof(int));
                oDtCustomLov.Columns.Add("LOV_ID", typeof(int));
                oDtCustomLov.AcceptChanges();
                #endregion
                return 1;
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
                return -1;
            }
            finally
            {

            }
        }


        /// <summary>
        /// Looks up the correspondence id for a document number. It returns 1 after setting
        /// iParentCorMailId from the first result row, or -1 with message M_7157 when the query
        /// fails or finds nothing. That message replaces any text GetData left in rsErr.
        /// </summary>
        public int AddasReply(string sParentDocNo,  ref int iParentCorMailId, ref string rsErr)
        {
            int iRetVal = -1;
            StringBuilder sbSql = null;
            string[] arrsSql = new string[1];
            int iRetValue = -1;
            DataSet dsMaxNoSeq = null;
            try
            {
                sbSql = new StringBuilder();
                sbSql.Append(" *, SELECT  DOC_INFO.IDOC_ID,DOC_CORRESPONDENCE.CORR_ID ");
                sbSql.Append(" FROM DOC_CORRESPONDENCE ");
                sbSql.Append(" INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID ");
                // Joining on IDOC_ID means only documents with a correspondence row are found. If
                // several rows match, the first row returned is used.
                sbSql.Append(" WHERE DOC_INFO.DOC_NO  = N'" + oTools.CompileSQL(sParentDocNo) + "'");
                arrsSql[0] = sbSql.ToString();
                iRetValue = oTools.GetData(oTools.Native,arrsSql, ref dsMaxNoSeq, ref rsErr);
                if (iRetValue != 1 || dsMaxNoSeq == null || dsMaxNoSeq.Tables.Count == 0 || dsMaxNoSeq.Tables[0].Rows.Count == 0)
                {
                    rsErr = MsgManager.GetMessage("M_7157");
                    return iRetVal;
                }
                // A non-numeric or null CORR_ID sets the output to 0, and the method still returns
                // 1. On the failure paths above, the caller's value is left unchanged.
                int.TryParse(dsMaxNoSeq.Tables[0].Rows[0]["CORR_ID"].ToString() , out iParentCorMailId);
                iRetVal = 1;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message.ToString();
            }
            finally
            {
                sbSql = null;
                dsMaxNoSeq = null;
            }
            return iRetVal;
        }
    }//End of class
}//End of namespace
