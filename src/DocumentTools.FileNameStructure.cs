/*
 * Helps desktop document handling with four jobs: asking the user a yes/no question and optionally
 * saving the answer in a cache, building a target file name for a document, sending a document or
 * its open review task into workflow, and reading property values out of a file name.
 * getFileNameStructure reads the caller's rows, then queries the naming setting for the document's
 * GENO_KEY and the count of link types matching the file's extension. It then applies one of the
 * fixed FILENAME_STRUCT patterns 0 to 7, or for -2 assembles the name piece by piece from ordered
 * structure rows. PromptAndSentDocTask calls HasLinkedTask first and falls back to SentDoc for the
 * document itself. GetDocPropertiesFromFileName relies on FindFromCharacter, FindToCharacter and
 * GetIndex to turn each rule row into start and end indexes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Text;
using WMsg;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region // Funcations

        /// <summary>
        /// Asks the user a choice and can remember it. iUserChoice is both input and output: the
        /// dialog is shown only when it arrives as 0, so a caller holding a remembered answer skips
        /// the prompt and gets its value back unchanged. Errors are shown in message boxes, not
        /// thrown; sErr carries cache-layer messages only.
        /// </summary>
        public void ShowMessageForUserChoice(string sUserOperation, string sCalledFrom, string sMsgToUserForChoice, ref int iUserChoice, ref string sErr)
        {
            // Variables
            int iDontShow = -1;
            string[] sPropertyOut = new string[1];
            string[] sPropertyIn = new string[1];
            int icnt = -1;

            // Declared outside the try so the finally block can dispose the dialog on every exit
            // path, including the early returns.
            Utilities.frmMessageBox oMessForm = null;

            Nucleus_GateWay.cUtilities oCacheChange = new Nucleus_GateWay.cUtilities(ref oTools);
            DataSet dsCache = null;
            DataRow dr = null;
            Shared.NucleusEnumerators.ReturnCode_Nucleus iRC = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;

            try
            {
                // Both texts need non-whitespace content or nothing happens. A null argument makes
                // Trim throw, and the catch below turns that into a message box.
                if (sUserOperation.Trim().Length <= 0 || sMsgToUserForChoice.Trim().Length <= 0)
                    return;
                if (iUserChoice == 0)
                {
                    oMessForm = new Utilities.frmMessageBox(ref oTools, 0, sMsgToUserForChoice, ref iUserChoice);
                    oMessForm.sFrom = sCalledFrom;
                    oMessForm.bIsFromNucleus = true;
                    oMessForm.ShowDialog();
                    // iDontShow is 1 when the user ticked the option to stop asking;
                    // iMessageBoxResult becomes the caller's answer.
                    iDontShow = oMessForm.iDontShow;
                    iUserChoice = oMessForm.iMessageBoxResult;
                    // The answer is saved only when the user asked not to be prompted again and
                    // gave a positive result; a zero or negative result leaves the cache
                    // untouched.
                    if (iDontShow == 1 & iUserChoice > 0)
                    {
                        dsCache = new DataSet();
                        // dsCache starts empty, so the INPUT_MAIN table filled below has to come
                        // from this schema call. A -1 return shows sErr and stops before any row
                        // is built.
                        if ((int)oCacheChange.GetSchemaCreateCache(ref dsCache, ref sErr) == -1)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        dr = dsCache.Tables["INPUT_MAIN"].NewRow();
                        dr["PROCESS_ID"] = 1;
                        dr["CACHE_TYPE"] = (int)Shared.NucleusEnumerators.Cache.CacheTypes.miscellaneous;
                        dr["CACHE_ITEM_TYPE"] = (int)Shared.NucleusEnumerators.Cache.CachePropertyTypes.MiscellaneousProperties;
                        // A result of 1 stores YesToAll; every other positive result, for example
                        // 2, stores NoToAll.
                        if (iUserChoice == 1)
                        {
                            dr["CACHE_VALUE"] = Shared.NucleusEnumerators.Utilities.MessageSetting.YesToAll;
                        }
                        else
                        {
                            dr["CACHE_VALUE"] = Shared.NucleusEnumerators.Utilities.MessageSetting.NoToAll;
                        }
                        // The saved setting is keyed by this literal text, so any lookup of it has
                        // to use the identical string.
                        dr["CACHE_ITEM_ID"] = "Inherit Document properties";
                        dsCache.Tables["INPUT_MAIN"].Rows.Add(dr);
                        // AcceptChanges marks the new row as Unchanged before CreateCache runs;
                        // the count check then sees the one row just added.
                        dsCache.AcceptChanges();
                        if (dsCache.Tables["INPUT_MAIN"].Rows.Count > 0)
                        {
                            iRC = oCacheChange.CreateCache(ref dsCache, ref sErr);
                            if (!(iRC == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success))
                            {
                                // A failed cache write only warns. The user's answer is still
                                // returned through iUserChoice.
                                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1596"), 700027, true) + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                if (oMessForm != null)
                    oMessForm.Dispose();
                // The finally block runs after the early returns too, so the dialog is disposed on
                // every path.
                sPropertyOut = null;
                sPropertyIn = null;
            }
        }

        /// <summary>
        /// Returns the file name to use for the document in oRows[0], extension included. It
        /// returns "" for null or empty input. When no name can be built, it returns the document's
        /// original file name. OrderId defaults to -2 and only selects which link-type table is
        /// counted.
        /// </summary>
        public string getFileNameStructure(DataRow[] oRows, int OrderId = -2)
        {
            // Variables
            int iReturn = -1;
            int iGenoKey = 0;
            string sMessage = string.Empty;
            string sNewDocName = string.Empty;
            string[] sStrucutureChk = new string[2];
            DataSet oStrucutre = new DataSet();
            StringBuilder sbQueryOrder = new StringBuilder();

            DataTable objdt = new DataTable();
            string sRevId = string.Empty;
            // This one-slot array is reused for three different queries: the original-name lookup
            // and the two detail reloads below.
            string[] strGetShowDetLegacy = new string[1];
            DataSet objDs = new DataSet();
            string strLegacyType = string.Empty;
            string DOCNO = string.Empty;
            string SHEET_NO = string.Empty;
            string DOC_DESC = string.Empty;

            try
            {

                if (oRows == null || oRows.Length == 0)
                    return "";

                if ((oRows != null))
                {
                    // Copies the caller's rows so their columns can be inspected. The copy is also
                    // added to objDs, so when no reload happens, the values read from
                    // objDs.Tables[0] further down come from the caller's own rows.
                    objdt = oRows.CopyToDataTable();
                    objDs.Tables.Add(objdt);

                    if (objdt != null & objdt.Rows.Count > 0)
                    {
                        // Revision precedence: with both columns present, a non-blank
                        // USER_REV_NO_VALUE wins, otherwise REV_NO_VALUE is used; otherwise the
                        // first of USER_REV_NO1, REV_NO_VALUE or USER_REV_NO_VALUE that exists.
                        // Example: USER_REV_NO_VALUE " " and REV_NO_VALUE "B" give "B".
                        if (objdt.Columns.Contains("REV_NO_VALUE") && objdt.Columns.Contains("USER_REV_NO_VALUE"))
                        {
                            sRevId = oRows[0]["USER_REV_NO_VALUE"].ToString();
                            if (sRevId.Trim().Length == 0)
                                sRevId = oRows[0]["REV_NO_VALUE"].ToString();
                        }
                        else if (objdt.Columns.Contains("USER_REV_NO1"))
                        {
                            sRevId = oRows[0]["USER_REV_NO1"].ToString();
                        }
                        else if (objdt.Columns.Contains("REV_NO_VALUE"))
                        {
                            sRevId = oRows[0]["REV_NO_VALUE"].ToString();
                        }
                        else if (objdt.Columns.Contains("USER_REV_NO_VALUE"))
                        {
                            sRevId = oRows[0]["USER_REV_NO_VALUE"].ToString();
                        }
                        // The original file name comes from the row when the column exists;
                        // otherwise it is read from DOC_INFO by IDOC_ID into strLegacyType.
                        if (!(objdt.Columns.Contains("ORIGINAL_F_NAME")))
                        {
                            strGetShowDetLegacy[0] = "SELECT ORIGINAL_F_NAME  FROM DOC_INFO where IDOC_ID=" + oRows[0]["IDOC_ID"].ToString();
                            oTools.GetFieldValue(strGetShowDetLegacy[0], ref strLegacyType, ref sMessage);
                        }
                        else
                            strLegacyType = oRows[0]["ORIGINAL_F_NAME"].ToString().Trim();
                    }
                }
                // Without an original name there is no extension to keep. The jump goes to the
                // end, which returns the still-empty sNewDocName.
                if (strLegacyType.Trim().Length == 0)
                    goto jmp1;
                // The extension keeps its dot. Example: "Plan.DWG" gives sCurrentExt ".DWG" and
                // OriginalName "Plan".
                string sCurrentExt = Path.GetExtension(strLegacyType);
                string OriginalName = Path.GetFileNameWithoutExtension(strLegacyType.Trim());

                // An unparsable GENO_KEY leaves iGenoKey at 0.
                int.TryParse(oRows[0]["GENO_KEY"].ToString(), out iGenoKey);
                // The two entries are sent in one GetData call. Tables[0] is then expected to hold
                // this naming-setting row and Tables[1] the link-type count built next.
                sStrucutureChk[0] = "*,SELECT DP_LEVEL_DOC.GENO_KEY, DP_LEVEL_DOC.IS_MODIFIED, DP_LEVEL_DOC.DISTRIBUTION_OPTION, " + (" DP_LEVEL_DOC.DEF_GENO_KEY_CORRES, DP_LEVEL_DOC.GENO_CORRES, DP_LEVEL_DOC.CORRESPONDENCE_TYPE, " + " DP_LEVEL_DOC.START_WORKFLOW, ") + " SYS_CONFIG.CALENDAR_ID, " + " DP_LEVEL_DOC.AGEING_DAYS_HIGH,DP_LEVEL_DOC.AGEING_DAYS_MEDIUM, " + (" DP_LEVEL_DOC.AGEING_DAYS_LOW, DP_LEVEL_DOC.FILENAME_STRUCT,DP_LEVEL_DOC.DEFAULT_XREF_GENEALOGY " + " FROM DP_LEVEL_DOC,SYS_CONFIG WHERE GENO_KEY = " + iGenoKey.ToString());


                // Counts link types that allow linking and whose extension equals this file's
                // extension, upper-cased with quotes doubled. The list for the order is used when
                // OrderId exists in ORDER_MASTER, otherwise the general DOC_LINK_TYPES list.
                sbQueryOrder.Append("*, IF EXISTS(SELECT * FROM ORDER_MASTER WHERE ORDER_ID =  N'" + OrderId.ToString() + "') ");
                sbQueryOrder.Append(" BEGIN ");
                sbQueryOrder.Append(" SELECT COUNT(*) AS ICOUNT  ");
                sbQueryOrder.Append(" FROM  ");
                sbQueryOrder.Append(" DOC_LINK_TYPES DLT ");
                sbQueryOrder.Append(" INNER JOIN ORDER_DOC_LINK_TYPES ODLT ON DLT.LINK_TYPE_ID = ODLT.LINK_TYPE_ID AND ODLT.ALLOW_LINKING=1 ");
                sbQueryOrder.Append(" WHERE  ");
                sbQueryOrder.Append(" ODLT.ORDER_ID = N'" + OrderId.ToString() + "' ");
                sbQueryOrder.Append(" AND UPPER(DLT.EXTENSION) =   N'" + sCurrentExt.ToUpper().Replace("'", "''") + "'");
                sbQueryOrder.Append(" END ");
                sbQueryOrder.Append(" ELSE ");
                sbQueryOrder.Append(" BEGIN ");
                sbQueryOrder.Append(" SELECT COUNT(*) AS ICOUNT  ");
                sbQueryOrder.Append(" FROM DOC_LINK_TYPES  ");
                sbQueryOrder.Append(" WHERE UPPER(EXTENSION) =   N'" + sCurrentExt.ToUpper().Replace("'", "''") + "' AND ALLOW_LINKING=1");
                sbQueryOrder.Append(" END  ");

                sStrucutureChk[1]= sbQueryOrder.ToString();

                int FileNameStructure;
                int IsFileTypeOffline;
                try
                {
                    // GetData returns 1 on success. Any other code shows sMessage and jumps to the
                    // end, so the original file name is returned.
                    iReturn = oTools.GetData(oTools.Native, sStrucutureChk, ref oStrucutre, ref sMessage);
                    if (!(iReturn == 1))
                    {
                        System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        goto jmp1;
                    }
                }
                catch (Exception exc)
                {
                    // An exception here is shown, but execution goes on to the table checks below.
                    System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }

                // A positive count means the extension belongs to a linkable type, and renaming is
                // skipped. Example: ".PDF" with ICOUNT 1 returns strLegacyType unchanged.
                if (oStrucutre.Tables[1].Rows.Count > 0)
                {
                    int iResult = -1;
                    if (int.TryParse(oStrucutre.Tables[1].Rows[0]["ICOUNT"].ToString().Trim(), out iResult))
                    {
                        if (iResult > 0)
                        {
                            goto jmp1;
                        }
                    }
                }
                // With no setting row, FILENAME_STRUCT counts as 0, which keeps the original name.
                FileNameStructure = 0;
                if (oStrucutre != null && oStrucutre.Tables.Count > 0 && oStrucutre.Tables[0].Rows.Count > 0)
                {
                    FileNameStructure = oTools.ConvertToInt(oStrucutre.Tables[0].Rows[0]["FILENAME_STRUCT"].ToString());
                }
                IsFileTypeOffline = 0;
                // Values 0 to 7 use the fixed patterns below, and -2 uses the configured structure
                // in the else branch.
                if ((FileNameStructure != -2 && FileNameStructure >= 0))
                {
                    // Each pattern checks that the input rows carry the columns it needs. If any
                    // is missing, IsFileTypeOffline becomes 1 and the document details are
                    // reloaded from the database instead. Example: pattern 4 with DOC_NO present
                    // but no USER_REV_NO_VALUE column triggers the reload.
                    if ((FileNameStructure == 0))
                    {
                        if (!(objdt.Columns.Contains("DOC_NO")))
                        {
                            IsFileTypeOffline = 1;
                        }
                    }
                    if ((FileNameStructure == 1))
                    {
                        if (!(objdt.Columns.Contains("DOC_NO")))
                        {
                            IsFileTypeOffline = 1;
                        }
                    }
                    else if (FileNameStructure == 2)
                    {
                        if (!((objdt.Columns.Contains("DOC_NO") && objdt.Columns.Contains("USER_REV_NO_VALUE")) && objdt.Columns.Contains("SHEET_NO")))
                            IsFileTypeOffline = 1;
                    }
                    else if (FileNameStructure == 3)
                    {
                        if (!((objdt.Columns.Contains("DOC_NO") && objdt.Columns.Contains("USER_REV_NO_VALUE")) && objdt.Columns.Contains("DOC_DESCRIPTION")))
                            IsFileTypeOffline = 1;
                    }
                    else if (FileNameStructure == 4)
                    {
                        if (!(objdt.Columns.Contains("DOC_NO") && objdt.Columns.Contains("USER_REV_NO_VALUE")))
                            IsFileTypeOffline = 1;
                    }
                    else if (FileNameStructure == 5)
                    {
                        if (!(objdt.Columns.Contains("DOC_DESCRIPTION")))
                            IsFileTypeOffline = 1;
                    }
                    else if (FileNameStructure == 6)
                    {
                        if (!((objdt.Columns.Contains("DOC_DESCRIPTION") && objdt.Columns.Contains("USER_REV_NO_VALUE")) && objdt.Columns.Contains("SHEET_NO")))
                            IsFileTypeOffline = 1;
                    }
                    else if (FileNameStructure == 7)
                    {
                        if (!(objdt.Columns.Contains("DOC_NO") && objdt.Columns.Contains("DOC_DESCRIPTION")))
                            IsFileTypeOffline = 1;
                    }
                    //offline doc
                    if ((IsFileTypeOffline == 1))
                    {
                        // REVISION_NO is renamed to INT_REV_NO on a fresh copy so the query below
                        // can read oRows[0]["INT_REV_NO"]. From here on, oRows refers to the
                        // copy's rows.
                        if (oRows.CopyToDataTable().Columns.Contains("REVISION_NO"))
                        {
                            DataTable objOfflineDT = oRows.CopyToDataTable();
                            objOfflineDT.Columns["REVISION_NO"].ColumnName = "INT_REV_NO";
                            oRows = objOfflineDT.Select();
                        }
                        // The UNION searches both DOC_INFO and DOC_INFO_REV for this IDOC_ID and
                        // internal revision. The CASE returns the user revision when present, else
                        // the system revision, under the name USER_REV_NO_VALUE.
                        strGetShowDetLegacy[0] = "*,  SELECT DI.DOC_NO,DI.SHEET_NO,FI.FILE_TYPE,DI.DOC_DESCRIPTION,FI.ORIGINAL_F_NAME, CASE WHEN ISNULL(DI.USER_REV_NO_VALUE,'')=''  THEN DI.REV_NO_VALUE ELSE USER_REV_NO_VALUE END USER_REV_NO_VALUE  FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID  WHERE IDOC_ID=" + oRows[0]["IDOC_ID"].ToString() + " AND INT_REV_NO = " + oRows[0]["INT_REV_NO"].ToString() + " UNION SELECT DI.DOC_NO,DI.SHEET_NO,FI.FILE_TYPE,DI.DOC_DESCRIPTION,FI.ORIGINAL_F_NAME, CASE WHEN ISNULL(DI.USER_REV_NO_VALUE,'')=''  THEN DI.REV_NO_VALUE ELSE USER_REV_NO_VALUE END USER_REV_NO_VALUE  FROM DOC_INFO_REV DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID  WHERE IDOC_ID=" + oRows[0]["IDOC_ID"].ToString() + " AND INT_REV_NO = " + oRows[0]["INT_REV_NO"].ToString();
                        iReturn = oTools.GetData(oTools.Native, strGetShowDetLegacy, ref objDs, ref sMessage);
                        if (!(iReturn == 1))
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            goto jmp1;
                        }
                    }
                    // objDs.Tables[0] holds either the caller's copied rows or what the reload put
                    // there. The original name is refreshed from it when that column exists.
                    if (objDs != null && objDs.Tables.Count > 0 && objDs.Tables[0].Rows.Count > 0)
                    {
                        if (objDs.Tables[0].Columns.Contains("ORIGINAL_F_NAME"))
                            strLegacyType = objDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                      
                        if (FileNameStructure == 0)
                        {
                        }

                        if ((FileNameStructure == 1))
                        {
                            DOCNO = objDs.Tables[0].Rows[0]["DOC_NO"].ToString();
                        }
                        else if ((FileNameStructure == 2))
                        {
                            DOCNO = objDs.Tables[0].Rows[0]["DOC_NO"].ToString();
                            SHEET_NO = objDs.Tables[0].Rows[0]["SHEET_NO"].ToString();
                            // A revision already found in the input rows takes priority; the
                            // stored value fills in only when sRevId is empty.
                            if (sRevId.Length == 0)
                                sRevId = objDs.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
                        }
                        else if (FileNameStructure == 3)
                        {
                            DOC_DESC = objDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                            DOCNO = objDs.Tables[0].Rows[0]["DOC_NO"].ToString();
                            if (sRevId.Length == 0)
                                sRevId = objDs.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
                        }
                        else if (FileNameStructure == 4)
                        {
                            DOCNO = objDs.Tables[0].Rows[0]["DOC_NO"].ToString();
                            if (sRevId.Length == 0)
                                sRevId = objDs.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
                        }
                        else if (FileNameStructure == 5)
                        {
                            DOC_DESC = objDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                        }
                        else if (FileNameStructure == 6)
                        {
                            DOC_DESC = objDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                            SHEET_NO = objDs.Tables[0].Rows[0]["SHEET_NO"].ToString();
                            if (sRevId.Length == 0)
                                sRevId = objDs.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
                        }
                        else if (FileNameStructure == 7)
                        {
                            DOCNO = objDs.Tables[0].Rows[0]["DOC_NO"].ToString();
                            DOC_DESC = objDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                        }

                    }
                    // The second dispatch compares the raw FILENAME_STRUCT text with "0" to "7".
                    // Text that matches none of them leaves sNewDocName empty, and the fallback
                    // below applies.
                    if ((oStrucutre != null && oStrucutre.Tables.Count > 0 && oStrucutre.Tables[0].Rows.Count > 0))
                    {
                        if ((oStrucutre.Tables[0].Rows[0]["FILENAME_STRUCT"].ToString() == "0"))
                        {
                            sNewDocName = strLegacyType;
                        }
                        else if ((oStrucutre.Tables[0].Rows[0]["FILENAME_STRUCT"].ToString() == "1"))
                        {
                            sNewDocName = DOCNO;
                        }
                        else if ((oStrucutre.Tables[0].Rows[0]["FILENAME_STRUCT"].ToString() == "2"))
                        {
                            // Example: DOCNO "A-100", sRevId "B" and SHEET_NO "2" give
                            // "A-100-B-2".
                            sNewDocName = DOCNO + "-" + sRevId + "-" + SHEET_NO;
                        }
                        else if ((oStrucutre.Tables[0].Rows[0]["FILENAME_STRUCT"].ToString() == "3"))
                        {
                            if ((DOC_DESC == ""))
                            {
                                // With an empty description the trailing hyphen stays, for example
                                // "A-100-B-".
                                sNewDocName = DOCNO + "-" + sRevId + "-";
                            }
                            else
                                sNewDocName = DOCNO + "-" + sRevId + "-" + DOC_DESC;
                        }
                        else if ((oStrucutre.Tables[0].Rows[0]["FILENAME_STRUCT"].ToString() == "4"))
                        {
                            sNewDocName = DOCNO + "-" + sRevId;
                        }
                        else if ((oStrucutre.Tables[0].Rows[0]["FILENAME_STRUCT"].ToString() == "5"))
                        {
                            if ((DOC_DESC == ""))
                            {
                                // Pattern 5 uses the description, or the original name without
                                // extension when the description is empty.
                                sNewDocName = OriginalName;
                            }
                            else
                            {
                                sNewDocName = DOC_DESC;
                            }
                        }
                        else if ((oStrucutre.Tables[0].Rows[0]["FILENAME_STRUCT"].ToString() == "6"))
                        {
                            if ((DOC_DESC == ""))
                            {
                                // With an empty description the name starts with a hyphen, for
                                // example "-B-2".
                                sNewDocName = "-" + sRevId + "-" + SHEET_NO;
                            }
                            else
                            {
                                sNewDocName = DOC_DESC + "-" + sRevId + "-" + SHEET_NO;
                            }
                        }
                        else if ((oStrucutre.Tables[0].Rows[0]["FILENAME_STRUCT"].ToString() == "7"))
                        {
                            if ((DOC_DESC == ""))
                            {
                                // With an empty description the result is the document number plus
                                // a hyphen, for example "A-100-".
                                sNewDocName = DOCNO + "-";
                            }
                            else
                            {
                                sNewDocName = DOCNO + "-" + DOC_DESC;
                            }
                        }
                    }
                    if ((sNewDocName == ""))
                    {
                        // The fallback is the full original name. Its extension already matches
                        // sCurrentExt, so it is not appended again at the end.
                        sNewDocName = strLegacyType;
                    }

                }
                else if ((FileNameStructure == -2))
                {
                    // Structure -2: the name is assembled from DP_LEVEL_DOC_FILENAME_STRUCTURE
                    // rows for this GENO_KEY, in SL_NO order.
                    int iResults = 0;
                    DataSet objResult = new DataSet();
                    string[] sQuery = new string[2];
                    string parser = string.Empty;
                    string sSeperator = string.Empty;

                    //offline doc
                    if (oRows.CopyToDataTable().Columns.Contains("REVISION_NO"))
                    {
                        DataTable objOfflineDT = oRows.CopyToDataTable();
                        objOfflineDT.Columns["REVISION_NO"].ColumnName = "INT_REV_NO";
                        oRows = objOfflineDT.Select();
                    }

                    // Like the reload above, but it also returns ORDER_NO through a LEFT JOIN,
                    // plus VENDOR_DOC_NO and CLIENT_DOC_NO. A document without an order still
                    // returns a row.
                    strGetShowDetLegacy[0] = "*,  SELECT DI.DOC_NO,DI.SHEET_NO,FI.FILE_TYPE,DI.DOC_DESCRIPTION,FI.ORIGINAL_F_NAME,OM.ORDER_NO, CASE WHEN ISNULL(DI.USER_REV_NO_VALUE,'')=''  THEN DI.REV_NO_VALUE ELSE USER_REV_NO_VALUE END USER_REV_NO_VALUE,VENDOR_DOC_NO,CLIENT_DOC_NO  FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID=OM.ORDER_ID  WHERE DI.IDOC_ID=" + oRows[0]["IDOC_ID"].ToString() + " AND DI.INT_REV_NO = " + oRows[0]["INT_REV_NO"].ToString() + " UNION SELECT DI.DOC_NO,DI.SHEET_NO,FI.FILE_TYPE,DI.DOC_DESCRIPTION,FI.ORIGINAL_F_NAME,OM.ORDER_NO, CASE WHEN ISNULL(DI.USER_REV_NO_VALUE,'')=''  THEN DI.REV_NO_VALUE ELSE USER_REV_NO_VALUE END USER_REV_NO_VALUE,VENDOR_DOC_NO,CLIENT_DOC_NO   FROM DOC_INFO_REV DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID=OM.ORDER_ID  WHERE DI.IDOC_ID=" + oRows[0]["IDOC_ID"].ToString() + " AND DI.INT_REV_NO = " + oRows[0]["INT_REV_NO"].ToString();
                    iReturn = oTools.GetData(oTools.Native, strGetShowDetLegacy, ref objDs, ref sMessage);
                    if (!(iReturn == 1))
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        goto jmp1;
                    }

                    // Each structure row is either a literal separator or a property piece;
                    // PROPERTY_ID picks the property and SEPARATOR follows it.
                    sQuery[0] = string.Format(@"*, SELECT OP.DISPLAY_FIELD_NAME,OP.FIELD_NAME,DFS.PROPERTY_ID,DFS.SEPARATOR,DFS.SL_NO,DFS.PROPERTY_TYPE FROM DP_LEVEL_DOC_FILENAME_STRUCTURE DFS
                                                                    LEFT JOIN DP_LEVEL_DOC_FILENAME_ADVANCED_PROPERTIES OP ON DFS.PROPERTY_ID=OP.PROPERTY_ID WHERE DFS.GENO_KEY="+ iGenoKey+ "ORDER BY SL_NO");
                    iResults = oTools.GetData(oTools.Native, sQuery, ref objResult, ref parser);
                    if(objResult != null && objResult.Tables[0].Rows.Count > 0)
                     {
                        Utilities.DocumentTools oTools1=null;
                        string sMsgQueuePath= string.Empty;
                        List<Shared.NucleusEnumerators.Document.DocumentProperties> sListProp = new List<Shared.NucleusEnumerators.Document.DocumentProperties>();
                        Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);
                        DataSet oDsDocDetails = new DataSet();
                        sListProp.Add(Shared.NucleusEnumerators.Document.DocumentProperties.ORDER_NO);
                        // Document details are fetched once, before the loop, for the CLIENT_CODE,
                        // APP_STAT_CODE and DESCRIPTION pieces. On failure the returned message is
                        // thrown, shown by the outer catch, and the name built so far is returned.
                        var rc = oDoc.GetDocumentDetails(Convert.ToInt32(oRows[0]["IDOC_ID"]), Convert.ToInt32(oRows[0]["INT_REV_NO"]), sListProp, ref oDsDocDetails, ref sMsgQueuePath);
                        if (!(rc == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success))
                        {
                            throw new Exception(sMsgQueuePath);
                        }

                        // Each row appends its value, then its separator. A row with PROPERTY_ID
                        // -1 and PROPERTY_TYPE 0 appends only the separator. A blank PROPERTY_ID
                        // stays 0, matches no case, and appends nothing, not even its separator.
                        // Example: rows (1,"-"), (6,"_"), (12,"") with DOC_NO "A100", revision "C"
                        // and sheet "01" give "A100-C_01".
                        for (int i = 0; i < objResult.Tables[0].Rows.Count; i++)
                        {
                            int iDisplayField = 0;
                            int iPropType = 0;
                            if(objResult.Tables[0].Rows[i]["PROPERTY_ID"].ToString().Length >0)
                            iDisplayField =Convert.ToInt32(objResult.Tables[0].Rows[i]["PROPERTY_ID"]);
                            // sSeperator keeps the last row's value after the loop; the
                            // punctuation fallback below uses it.
                            sSeperator = Convert.ToString(objResult.Tables[0].Rows[i]["SEPARATOR"].ToString());
                            iPropType = Convert.ToInt32(objResult.Tables[0].Rows[i]["PROPERTY_TYPE"].ToString());
                            if(iDisplayField == -1 && iPropType == 0)
                            {
                                if(sNewDocName == "")
                                    sNewDocName = sSeperator;
                                else
                                    sNewDocName = sNewDocName + sSeperator;
                            }
                            else
                            {
                                if (iDisplayField == 1)
                                {
                                    if(sNewDocName == "")
                                        sNewDocName = objDs.Tables[0].Rows[0]["DOC_NO"].ToString() + sSeperator;
                                   else
                                        sNewDocName = sNewDocName + objDs.Tables[0].Rows[0]["DOC_NO"].ToString() + sSeperator;
                                }
                                else if (iDisplayField == 2)
                                {
                                    if (sNewDocName == "")
                                        sNewDocName = objDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString() + sSeperator;
                                    else
                                        sNewDocName = sNewDocName + objDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString() + sSeperator;
                                }
                                else if (iDisplayField == 6)
                                {
                                    if (sNewDocName == "")
                                        sNewDocName = objDs.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString() + sSeperator;
                                    else
                                        sNewDocName = sNewDocName + objDs.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString() + sSeperator;
                                }
                                else if (iDisplayField == 12)
                                {
                                    if (sNewDocName == "")
                                        sNewDocName = objDs.Tables[0].Rows[0]["SHEET_NO"].ToString() + sSeperator;
                                    else
                                        sNewDocName = sNewDocName + objDs.Tables[0].Rows[0]["SHEET_NO"].ToString() + sSeperator;
                                }
                                else if (iDisplayField == 15)
                                {
                                    if (sNewDocName == "")
                                        sNewDocName = objDs.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString() + sSeperator;
                                    else
                                        sNewDocName = sNewDocName + objDs.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString() + sSeperator;
                                }
                                else if (iDisplayField == 16)
                                {
                                    if (sNewDocName == "")
                                        sNewDocName = objDs.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString() + sSeperator;
                                    else
                                        sNewDocName = sNewDocName + objDs.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString() + sSeperator;
                                }
                                else if (iDisplayField == 106)
                                {
                                    if (sNewDocName == "")
                                    {
                                        sNewDocName = objDs.Tables[0].Rows[0]["ORDER_NO"].ToString() + sSeperator;
                                    }
                                    else
                                    {
                                        sNewDocName = sNewDocName + objDs.Tables[0].Rows[0]["ORDER_NO"].ToString() + sSeperator;
                                    }
                                }
                                else if (iDisplayField == 3)
                                {
                                    // PROPERTY_ID 3, 4 and 5 read from the details fetched before
                                    // the loop, not from objDs.
                                    if (sNewDocName == "")
                                    {
                                        sNewDocName = oDsDocDetails.Tables[0].Rows[0]["CLIENT_CODE"].ToString() + sSeperator;
                                    }
                                    else
                                    {
                                        sNewDocName = sNewDocName + oDsDocDetails.Tables[0].Rows[0]["CLIENT_CODE"].ToString() + sSeperator;
                                    }
                                }
                                else if (iDisplayField == 4)
                                {
                                    if (sNewDocName == "")
                                    {
                                        sNewDocName = oDsDocDetails.Tables[0].Rows[0]["APP_STAT_CODE"].ToString() + sSeperator;
                                    }
                                    else
                                    {
                                        sNewDocName = sNewDocName + oDsDocDetails.Tables[0].Rows[0]["APP_STAT_CODE"].ToString() + sSeperator;
                                    }
                                }
                                else if (iDisplayField == 5)
                                {
                                    if (sNewDocName == "")
                                    {
                                        sNewDocName = oDsDocDetails.Tables[0].Rows[0]["DESCRIPTION"].ToString() + sSeperator;
                                    }
                                    else
                                    {
                                        sNewDocName = sNewDocName + oDsDocDetails.Tables[0].Rows[0]["DESCRIPTION"].ToString() + sSeperator;
                                    }
                                }
                            }
                        } }
                    // If the result is only spaces, hyphens, dots, underscores or brackets, for
                    // example "--_" when every value was blank, the original base name plus the
                    // last separator is used instead. Example: "Plan.dwg" with last separator "_"
                    // gives "Plan_".
                    if (sNewDocName.Trim(new char[] {
                            ' ',
                            '-',
                            '.',
                            '_',
                            '(',
                            ')',
                            '[',
                            ']',
                            '{',
                            '}'
                        }).Length == 0)
                    {
                        sNewDocName = Path.GetFileNameWithoutExtension(objDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString()) + sSeperator;
                    }
                }

                // Characters are cleaned by oTools. The original extension is appended when the
                // name's extension differs in exact, case-sensitive text. Example: "A100-C_01" has
                // extension "" against ".dwg", so it becomes "A100-C_01.dwg". A name like "Rev.B"
                // also gets the extension appended, since ".B" differs.
                sNewDocName = oTools.RemoveIllegalCharacters_In_FileNames(sNewDocName);
                if ((Path.GetExtension(sNewDocName) != sCurrentExt))
                {
                    sNewDocName = sNewDocName + sCurrentExt;
                }
            }

            catch (Exception ex)
            {
                // The error is shown, and control falls through to the return rule below with
                // whatever name was built.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            jmp1:;
            // Return rule: when the original name is empty, sNewDocName is returned even if empty;
            // otherwise a non-empty built name wins over the original name.
            if (strLegacyType.Length == 0 || sNewDocName.Length > 0)
                return sNewDocName;
            else
                return strLegacyType;
        }
        /// <summary>
        /// Reports whether the document has an open review task. It looks for a WBS_OBJECTS row of
        /// the document-review link type for this document, joined to a WF_RUN row for a task with
        /// STATUS '0'.
        /// </summary>
        public bool HasLinkedTask(int iDoc_id, out int iTaskId)
        {
            bool Res = false;
            string[] SQL = new string[1];
            string sMessage = string.Empty;
            DataSet objDs = new DataSet();
            int iReturn = 0;
            // iTaskId is set before the try, so a failed query or an exception returns false with
            // iTaskId -1.
            iTaskId = -1;

            //check Linked Task
            try
            {
                SQL[0] = "*, SELECT WO.TASK_ID FROM WBS_OBJECTS WO INNER JOIN WF_RUN WR ON WO.TASK_ID = WR.OBJECT_ID "
                    + " WHERE WO.LINK_TYPE = " + (int)Shared.Enumerators.DocumentTaskLinkType.DocumentReview
                    + " AND WO.OBJECT_TYPE = " + (int)Shared.Enumerators.WBSObjectType.Document
                    + " AND WO.OBJECT_ID = " + iDoc_id.ToString()
                    +" AND  WR.OBJECT_TYPE =  N'TSK' AND WR.STATUS = '0'";
                iReturn = oTools.GetData(oTools.Native, SQL, ref objDs, ref sMessage);
                if(iReturn ==1)
                {
                    if (objDs != null && objDs.Tables.Count>0 && objDs.Tables[0].Rows.Count>0)
                    {
                        Res = true;
                        // Only the first matching row is used. A TASK_ID that does not parse sets
                        // iTaskId to 0, because TryParse writes 0 on failure while Res is already
                        // true.
                        Int32.TryParse(Convert.ToString(objDs.Tables[0].Rows[0]["TASK_ID"]) , out iTaskId);
                    }
                }
            }
            catch (Exception)
            {
                Res = false;
            }
            return Res;

        }
        //SENT DOC
        private int SentDoc(int iDocID, ref string sErr)
        {
            int iReturn = -1;
            DataSet oDsCurrentApprover = new DataSet();
            Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);
            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);
            try
            {

                //INITIALIZE OBJECT WORKSPACE
                iReturn = oWorkflow.GetWorkSpaceObj(ref oDsCurrentApprover, "DOC", iDocID, ref sErr);
                // A non-1 code stops the method only when sErr has text; with an empty message,
                // execution continues to the next step.
                if (!(iReturn == 1))
                {
                    if (!(sErr.Trim() == ""))
                    {
                        throw new Exception(sErr);
                    }
                }
                //SHOW USER INTERFACE
                iReturn = oCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.SendWorkFlow, oDsCurrentApprover, Workflow.cWorkFlow.SendUIOption.preview, ref sErr);
                if (!(iReturn == 1))
                {
                    if (!(sErr.Trim() == ""))
                    {
                        throw new Exception(sErr);
                    }
                }


            }
            catch (Exception exc)
            {
                iReturn = -1;
                sErr = exc.Message;
            }

            return iReturn;
        }

        /// <summary>
        /// Sends the document's open review task when its workflow validates; otherwise sends the
        /// document itself. It returns 1 once a send call was made, 0 when nothing was sent, and -1
        /// with sErr on an exception.
        /// </summary>
        public int PromptAndSentDocTask(int iDocId, bool bPrompt, ref string sErr)
        {
            string sValidate = string.Empty;
            bool bIsTask = false;
            int iTask = -1;
            int iReturn = 0;
            Workflow.cWorkFlow oFlow = new Workflow.cWorkFlow(ref oTools);
            int iPrompt = -1;

            try
            {
                //Getting task id linking for a specific document
                if (HasLinkedTask(iDocId, out iTask) == true)
                {
                    // -1 means no task id was found, so the task path is skipped.
                    if (!(iTask == -1))   //TASK OBJECT
                    {
                        //if found, check if validate workflow or not
                        if (oFlow.ValidateObjectWorkFlow(iTask, "TSK", ref sValidate) == 1)
                        {
                            // bIsTask is set as soon as the task workflow validates. A user who
                            // declines the prompt therefore does not fall through to the document
                            // send below.
                            bIsTask = true;
                            if (bPrompt)
                            {
                                // bPrompt false skips confirmation on the task path only. The
                                // document path below always prompts.
                                if (oFlow.Prompt("TSK", Shared.Enumerators.ObjectSendType.ManualSend) == 1)
                                {
                                    iPrompt = 1;
                                }
                                else
                                    iPrompt = 0;
                            }
                            else
                                iPrompt = 1;
                            if (iPrompt == 1)
                            {
                                
                                Shared.IShowObjects oShowObj = null;
                                // oTools.oIShowObj must implement Shared.IShowObjects. A failed
                                // cast throws, and the catch turns it into -1.
                                oShowObj = (Shared.IShowObjects)oTools.oIShowObj;
                                oShowObj.SentTask(iTask, ref sErr);
                                // iReturn becomes 1 after SentTask is called, whatever it reports
                                // through sErr.
                                iReturn = 1;
                            }
                        }
                    }
                } //End if task
                if (!bIsTask)
                {
                    DataSet oDsCurrentApprover = new DataSet();
                    if (oFlow.ValidateObjectWorkFlow(iDocId, "DOC", ref sValidate) == 1)
                    {
                        if (oFlow.Prompt("DOC", Shared.Enumerators.ObjectSendType.ManualSend) == 1)
                        {
                            SentDoc(iDocId, ref sErr);
                            // SentDoc's own return code is not consulted; 1 means only that the
                            // user confirmed and the send was started.
                            iReturn = 1;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                iReturn = -1;
                sErr = exc.Message;
            }
            return iReturn;
        }

        #region // Advanced properties

        /// <summary>
        /// Reads property values out of the file name based upon settings defined under advanced properties.
        /// </summary>
        public int GetDocPropertiesFromFileName(DataSet oDsADNumbering, ref DataSet oDsPropertyValue, string sFileName, ref string sErr)
        {
            // Adds one PROPERTY/VALUE row per rule row. With no rule rows, the method returns -1
            // with sErr unchanged and leaves oDsPropertyValue as passed. Otherwise it returns the
            // last helper's code, or -1 with sErr on failure.
            int iReturn = -1;
            int iFromPosition = -1;
            int iToPosition = -1;
            int iStartPosition = -1;
            int iEndPosition = -1;
            int iForLoop = -1;
            int iPhyValueDefaultTo = -1;
            int iToLength = -1;

            string sPrefixChar = string.Empty;

            string sFileVale = string.Empty;

            try
            {
                if ((oDsADNumbering != null) && oDsADNumbering.Tables.Count > 0 && oDsADNumbering.Tables[0].Rows.Count > 0)
                {
                    // A new DataSet replaces whatever the caller passed in, so earlier results are
                    // discarded.
                    oDsPropertyValue = new DataSet();

                    oDsPropertyValue.Tables.Add();
                    oDsPropertyValue.Tables[0].Columns.Add("PROPERTY", typeof(string));
                    oDsPropertyValue.Tables[0].Columns.Add("VALUE", typeof(string));
                    for (iForLoop = 0; iForLoop < oDsADNumbering.Tables[0].Rows.Count; iForLoop++)
                    {

                        // The indexes are reset for every rule row so a delimiter found for the
                        // previous row cannot carry over.
                        iStartPosition = -1;
                        iEndPosition = -1;

                        // A DBNull value, or text that does not parse, gives 0, because TryParse
                        // writes 0 on failure.
                        if (oDsADNumbering.Tables[0].Rows[iForLoop]["POSITION_FROM"] != System.DBNull.Value)
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iForLoop]["POSITION_FROM"].ToString(), out iFromPosition);
                        else
                            iFromPosition = 0;

                        if (oDsADNumbering.Tables[0].Rows[iForLoop]["NUMBER_FROM"] != System.DBNull.Value)
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iForLoop]["NUMBER_FROM"].ToString(), out iPhyValueDefaultTo);
                        else
                            iPhyValueDefaultTo = 0;
                        // The left delimiter comes from NUMBER_FROM. An empty result skips the
                        // search, leaving iStartPosition at -1. sPrefixChar is reused for the
                        // right delimiter below.
                        iReturn = FindFromCharacter(iPhyValueDefaultTo, ref sPrefixChar, ref sErr);
                        if (iReturn == -1) throw new Exception(sErr);
                        if (sPrefixChar.Length > 0)
                        {
                            // GetIndex looks for the delimiter in sFileName using POSITION_FROM
                            // and stores the index found in iStartPosition.
                            iReturn = GetIndex(sPrefixChar, iFromPosition, ref iStartPosition, sFileName, ref sErr);
                            if (iReturn == -1) throw new Exception(sErr);
                        }

                        if (oDsADNumbering.Tables[0].Rows[iForLoop]["POSITION_TO"] != System.DBNull.Value)
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iForLoop]["POSITION_TO"].ToString(), out iToPosition);
                        else
                            iToPosition = 0;

                        if (oDsADNumbering.Tables[0].Rows[iForLoop]["NUMBER_TO"] != System.DBNull.Value)
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iForLoop]["NUMBER_TO"].ToString(), out iToLength);
                        else
                            iToLength = 0;

                        // The right delimiter comes from NUMBER_TO and is located using
                        // POSITION_TO into iEndPosition, the same way as the left one.
                        iReturn = FindToCharacter(iToLength, ref sPrefixChar, ref sErr);
                        if (iReturn == -1) throw new Exception(sErr);
                        if (sPrefixChar.Length > 0)
                        {
                            iReturn = GetIndex(sPrefixChar, iToPosition, ref iEndPosition, sFileName, ref sErr);
                            if (iReturn == -1) throw new Exception(sErr);
                        }

                        DataRow dNewRow = oDsPropertyValue.Tables[0].NewRow();

                        dNewRow["PROPERTY"] = oDsADNumbering.Tables[0].Rows[iForLoop]["OBJECT_PROPERTIES"];
                        //If left starting character is not found
                        if (iFromPosition != 0 && iStartPosition == -1)
                        {
                            dNewRow["VALUE"] = System.DBNull.Value;
                        }
                        else
                        {
                            // The start moves past the delimiter. Example: "AB-123_X" with '-' at
                            // index 2 and '_' at index 6 gives start 3, end 6 and value "123".
                            iStartPosition++;
                            // An end that is not after the start gives null; this includes a right
                            // delimiter that was never found, which leaves the end at -1.
                            if (!(iEndPosition > iStartPosition))
                                dNewRow["VALUE"] = System.DBNull.Value;
                            else
                            {
                                int.TryParse(oDsADNumbering.Tables[0].Rows[iForLoop]["NUMBER_LENGTH"].ToString(), out iPhyValueDefaultTo);
                                sFileVale = sFileName.Substring(iStartPosition, iEndPosition - iStartPosition);
                                // NUMBER_LENGTH caps the value. In the example, 0 keeps "123", 2
                                // gives "12", and 4 is longer than the 3 characters available, so
                                // the value is null.
                                if (iPhyValueDefaultTo == 0)
                                {
                                    dNewRow["VALUE"] = sFileVale;
                                }
                                else if (iPhyValueDefaultTo > iEndPosition - iStartPosition)
                                    dNewRow["VALUE"] = System.DBNull.Value;
                                else
                                    dNewRow["VALUE"] = sFileName.Substring(iStartPosition, iPhyValueDefaultTo);
                            }
                        }

                        oDsPropertyValue.Tables[0].Rows.Add(dNewRow);
                        // AcceptChanges runs after each row, so every row is marked Unchanged when
                        // the method returns.
                        oDsPropertyValue.AcceptChanges();
                    }
                }
            }

            catch (Exception exc)
            {
                iReturn = -1;
                sErr = exc.Message;
                // A failure while logging is swallowed so the original error still reaches the
                // caller through sErr and -1.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "GetDocPropertiesFromFileName", "", " DocumentTools");
                }
                catch
                {
                }
            }
            return iReturn;
        }

        #endregion
        #endregion

    }
}
