/*
 * Turns the names of files in a folder into SQL lookups that link each file to a WBS task or
 * document. LoadAdvanceOption opens the rule dialog and stores its rule table in the form field
 * oDsADNumbering. Each rule gives a property, the "from" and "to" delimiter codes with occurrence
 * counts, an optional length and a CONDITION joiner. GetDocPropertiesFromFileName applies every
 * rule to every file name with FindFromCharacter, FindToCharacter and GetIndex, and collects
 * FILE_NAME / OBJECT_PROPERTIES / VALUE rows. AdvancedAutoLinkFiles and SetCriteria turn those
 * rows into WHERE clauses for iWbsId, the shared WBS id field. AdvancedAutoLinkFiles also rewrites
 * the AND conditions in oDsADNumbering in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Shared;


namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills sSql with one SELECT per entry of the form field ofile, using the rows of
        /// oDsPropertyValue whose FILE_NAME matches that file. The slot index equals the file's
        /// position in ofile. It returns -1 when dInfo is null, when both ofile and ofolder are
        /// null, or when ofile holds no files. Otherwise it returns 1. sErr is not written.
        /// </summary>
        private int AdvancedAutoLinkFiles(DataSet oDsPropertyValue, DirectoryInfo[] ofolder, DirectoryInfo dInfo, ref string[] sSql, ref string sErr)
        {
            string sCharacter = string.Empty;
            string scustomproperty = string.Empty;
            bool startWith = false;
            bool endWith = false;
            string val = string.Empty;
            string sDocno = string.Empty;
            string sExist = string.Empty;
            bool bLike = false;

            int newRow = 0;
            int ret = -1;

            string temp = string.Empty;
            string property = string.Empty;

            if (dInfo == null)
                return -1;


            if (ofile == null && ofolder == null)
                return -1;

            // Sizes the output to the number of files plus subdirectories in dInfo, so 3 files and
            // 1 subfolder give 4 slots. Slots that no file fills stay null.
            newRow = dInfo.GetFiles().Length;
            newRow += dInfo.GetDirectories().Length;
            sSql = new string[newRow];

            newRow = 0;
            // Wraps every CONDITION that is exactly "AND" as "|AND|" so the split below can find
            // it. The change is made on the shared rule table. A second call sees "|AND|", which
            // no longer equals "AND", so the text is not wrapped twice.
            for (int i = 0; i < oDsADNumbering.Tables[0].Rows.Count; i++)
            {
                if (oDsADNumbering.Tables[0].Rows[i]["CONDITION"].ToString() == "AND")
                    oDsADNumbering.Tables[0].Rows[i]["CONDITION"] = "|" + oDsADNumbering.Tables[0].Rows[i]["CONDITION"]?.ToString() + "|";
            }
            // Commits the rewritten conditions so the rule rows no longer show as modified.
            oDsADNumbering.AcceptChanges();

            string TaskDocNo = string.Empty;
            string TaskClientNo = string.Empty;
            string TaskVendorNo = string.Empty;
            string TaskSheetNo = string.Empty;
            string TaskNo = string.Empty;
            string DocNo = string.Empty;
            string ClientNo = string.Empty;
            string VendorNo = string.Empty;
            string SheetNo = string.Empty;
            string Doc = string.Empty;
            string Client = string.Empty;
            string Vendor = string.Empty;
            string Sheet = string.Empty;
            string sCombineSql = string.Empty;
            string sFulSql = string.Empty;
            string sCombinesql = string.Empty;
            string sSpaceSql = string.Empty;
            string sAppend1 = string.Empty;
            string sAppend2 = string.Empty;
            string sAppend3 = string.Empty;
            string sAppend4 = string.Empty;
            string sAppend5 = string.Empty;

            string sAction = string.Empty;


            // Each file is handled on its own: sCharacter collects "column='value' CONDITION"
            // terms for this file only and is cleared before the rows are read.
            foreach (FileInfo fileName in ofile)
            {
                // Single quotes in the name are doubled because the DataTable filter expression
                // uses '' for a quote inside a literal.
                DataRow[] Docrow = oDsPropertyValue.Tables[0].Select("FILE_NAME='" + fileName.Name.Replace("'", "''") + "'");
                sCharacter = string.Empty;
                if (Docrow.Length > 0)
                {
                    TaskDocNo = string.Empty;
                    TaskClientNo = string.Empty;
                    TaskVendorNo = string.Empty;
                    TaskSheetNo = string.Empty;
                    TaskNo = string.Empty;
                    DocNo = string.Empty;
                    ClientNo = string.Empty;
                    VendorNo = string.Empty;
                    SheetNo = string.Empty;
                    Doc = string.Empty;
                    Client = string.Empty;
                    Vendor = string.Empty;
                    Sheet = string.Empty;
                    sSpaceSql = string.Empty;
                    sAppend1 = string.Empty;
                    sAppend2 = string.Empty;
                    sAppend3 = string.Empty;
                    sAppend4 = string.Empty;
                    sAppend5 = string.Empty;
                    sAction = string.Empty;


                    foreach (DataRow drRow in Docrow)
                    {

                        TaskDocNo = string.Empty;
                        TaskClientNo = string.Empty;
                        TaskVendorNo = string.Empty;
                        TaskSheetNo = string.Empty;
                        TaskNo = string.Empty;
                        DocNo = string.Empty;
                        ClientNo = string.Empty;
                        VendorNo = string.Empty;
                        SheetNo = string.Empty;
                        Doc = string.Empty;
                        Client = string.Empty;
                        Vendor = string.Empty;
                        Sheet = string.Empty;
                        // Finds the rule that produced this property row. Only the first matching
                        // rule's CONDITION is used to join the term.
                        DataRow[] sFileRow = oDsADNumbering.Tables[0].Select("OBJECT_PROPERTIES='" + drRow["OBJECT_PROPERTIES"].ToString() + "'");

                        if (sFileRow.Length > 0)
                        {
                            // A rule property can carry % marks. They are removed before the
                            // switch, so "%<<Document Number>>" is matched the same as "<<Document
                            // Number>>".
                            if (drRow["OBJECT_PROPERTIES"].ToString().Contains("%"))
                            {
                                property = drRow["OBJECT_PROPERTIES"].ToString().Replace("%", "");
                                startWith = drRow["OBJECT_PROPERTIES"].ToString().StartsWith("%");
                                endWith = drRow["OBJECT_PROPERTIES"].ToString().EndsWith("%");
                                bLike = true;
                            }
                            else
                                property = drRow["OBJECT_PROPERTIES"].ToString();

                            string sName = drRow["FILE_NAME"].ToString();
                            val = drRow["VALUE"].ToString();
                            // Only these four task properties add a term against WBS_DETAILS
                            // (alias WD). Any other property adds nothing to sCharacter. The
                            // labels must match exactly, case included.
                            switch (property)
                            {
                                case "<<Vendor Document Number>>":
                                    TaskVendorNo = " WD.VENDOR_DOC_NO='" + oTools.CompileSQL(val) + "' ";
                                    sCharacter += TaskVendorNo + " " + sFileRow[0]["CONDITION"].ToString();
                                    break;
                                case "<<Client Document Number>>":
                                    TaskClientNo = " WD.CLIENT_DOC_NO='" + oTools.CompileSQL(val) + "' ";
                                    sCharacter += TaskClientNo + " " + sFileRow[0]["CONDITION"].ToString();
                                    break;
                                case "<<Document Number>>":
                                    TaskDocNo = " WD.DOC_NO='" + oTools.CompileSQL(val) + "' ";
                                    sCharacter += TaskDocNo + " " + sFileRow[0]["CONDITION"].ToString();
                                    break;
                                case "<<Sheet Number>>":
                                    TaskSheetNo = " WD.SHEET_NO='" + oTools.CompileSQL(val) + "' ";
                                    sCharacter += TaskSheetNo + " " + sFileRow[0]["CONDITION"].ToString();
                                    break;
                            }
                        }
                    }
                    int i;
                    i = 0;
                    // The SELECT returns this file's name and its path, formed as dInfo plus "\"
                    // plus the name. It also returns the task's numbers and fixed marker columns:
                    // ICHK 1, MATCH_EXIST 'MATCHED', LINK_TYPE 0, WEIGHTAGE 1. The WHERE clause is
                    // added only if criteria were built.
                    sSql[newRow] = "*, SELECT  N'" + oTools.CompileSQL(fileName.Name) + "' AS FILE_NAME, N'" + oTools.CompileSQL(dInfo.ToString().Trim()) + "\\" + oTools.CompileSQL(fileName.Name) + "' AS FILE_PATH,\r\n" +
"                                        1 as ICHK,TASK_ID,WD.DOC_NO AS TASK_DOC_NO ,\r\n" +
"                                        WD.CLIENT_DOC_NO AS TASK_CLIENT_NO,\r\n" +
"                                        WD.VENDOR_DOC_NO AS TASK_VENDOR_NO,\r\n" +
"                                        WD.SHEET_NO AS TASK_SHEET_NO,\r\n" +
"                                        TASK_NAME,'MATCHED' AS MATCH_EXIST,DOC_GENO_KEY,0 AS LINK_TYPE,1 AS WEIGHTAGE,'' AS NUCLEUS_ERRORS_WARNINGS  FROM WBS_DETAILS WD ";
                    WSecurity.CSecurity oCSecurity = new WSecurity.CSecurity(ref oTools);
                    string sTempCharacter = string.Empty;
                    string sTempSql = string.Empty;
                    string sRemoveCharacter = string.Empty;

                    // Removes the connector after the last term. For sCharacter = " WD.DOC_NO='A1'
                    // OR" (19 chars), Trim().Length is 18 and 18 - 2 = 16, so the kept text is "
                    // WD.DOC_NO='A1' ". The leading space dropped by Trim makes up for the space
                    // before the connector. "|AND|" works the same way: 22 - 1 - 5 = 16.
                    if (sCharacter.Length > 0)
                    {
                        if (sCharacter.EndsWith("OR"))
                        {
                            sRemoveCharacter = sCharacter.Substring(0, sCharacter.Trim().Length - 2);
                        }
                        else if (sCharacter.EndsWith("|AND|"))
                            sRemoveCharacter = sCharacter.Substring(0, sCharacter.Trim().Length - 5);
                        else
                            sRemoveCharacter = sCharacter;

                    }
                    // sRemoveCharacter is still empty when no term was built. In that case the
                    // entry keeps the SELECT with no WHERE clause.
                    if (sRemoveCharacter.Length > 0)
                    {
                        try
                        {
                            // Splits on the |AND| markers and puts each piece in parentheses, so
                            // OR terms between two ANDs stay grouped. For example, "a OR b |AND|
                            // c" becomes "(a OR b ) AND ( c)".
                            string[] separatingStrings = { "|AND|" };
                            string[] words = sRemoveCharacter.Split(separatingStrings, System.StringSplitOptions.None);
                            string sCriteria = string.Empty;

                            foreach (string sStr in words)
                            {
                                if (sCriteria == string.Empty)
                                    sCriteria = "(" + sStr + ")";
                                else
                                    sCriteria += " AND (" + sStr + ")";


                            }
                            // Limits the match to tasks of the current WBS. Any exception while
                            // building this part is swallowed, which leaves the entry as the bare
                            // SELECT.
                            if (sCriteria.Length > 0)
                                sSql[newRow] += "WHERE WBS_ID=" + iWbsId.ToString() + " AND " + sCriteria;
                        }
                        catch
                        { ; }

                    }
                }
                // The slot index moves on for every file, even one with no property rows, so a
                // file's slot matches its position in ofile. Such slots stay null.
                newRow++;
                ret = 1;
            }
            return ret;
        }

        /// <summary>
        /// Replaces sFileName with a part of it, chosen by sStart (FIRST, MIDDLE, LAST, or a
        /// separator) and sLengh (a count or "ALL"). iSeperatorPosition says how many separators to
        /// skip first. Any other sStart leaves the result empty.
        /// </summary>
        private void cropFileName(ref string sFileName, string sStart, string sLengh, int iSeperatorPosition)
        {
            // A blank name is left unchanged and nothing is logged.
            if (!(sFileName.Trim().Length > 0))
                return;

            string sTemp = string.Empty;
            int iLength = 0;
            try
            {
                // "ALL" keeps the full trimmed length. A count that cannot be parsed sets iLength
                // to 0 through int.TryParse, and then FIRST gives an empty result.
                iLength = sFileName.Trim().ToString().Length;

                if (sLengh.Trim().ToUpper() != "ALL")
                {
                    int.TryParse(sLengh, out iLength);
                }

                switch (sStart.ToUpper())
                {
                    // Keeps the first iLength characters. "ABC-123.pdf" with length 3 gives "ABC".
                    // A name shorter than iLength is kept whole.
                    case "FIRST":
                        if (sFileName.Trim().Length > iLength)
                            sTemp = sFileName.Trim().Substring(0, iLength);
                        else
                            sTemp = sFileName.Trim().Substring(0);
                        break;

                    // Starts at half the trimmed length, rounded down by integer division. For
                    // "ABC-123.pdf" (11 chars) the start is index 5. A length of 3 gives "23.". If
                    // half the name is shorter than iLength, it takes the rest of the name from
                    // that index.
                    case "MIDDLE":
                        if (sFileName.Trim().ToString().Length / 2 >= iLength)
                            sTemp = sFileName.Trim().Substring(sFileName.Trim().ToString().Length / 2, iLength);
                        else
                            sTemp = sFileName.Trim().Substring(sFileName.Trim().ToString().Length / 2, (sFileName.Trim().ToString().Length - sFileName.Trim().ToString().Length / 2));
                        break;

                    // Keeps the last iLength characters. "ABC-123.pdf" with length 3 gives "pdf".
                    case "LAST":
                        if (sFileName.Trim().Length > iLength)
                            sTemp = sFileName.Trim().Substring(sFileName.Length - iLength);
                        else
                            sTemp = sFileName.Trim().Substring(0);
                        break;

                    // Drops the text up to and including the next hyphen, iSeperatorPosition + 1
                    // times, then takes iLength characters. "A-B-C" gives "B-C" at position 0 and
                    // "C" at position 1. A name with no hyphen gives an empty result. The
                    // underscore and dot cases below work the same way.
                    case "HYPHEN(-)":
                        if (sFileName.Contains("-"))
                        {
                            // The loop changes sFileName itself. Once no separator is left, the
                            // remaining passes leave it unchanged.
                            for (int i = 0; i <= iSeperatorPosition; i++)
                            {
                                if (sFileName.Contains("-"))
                                {
                                    sFileName = sFileName.Substring(sFileName.Trim().IndexOf("-") + 1);
                                }
                            }

                            if (sFileName.Trim().Length > iLength)
                                sTemp = sFileName.Trim().Substring(0, iLength);
                            else
                                sTemp = sFileName.Trim().Substring(0);
                        }
                        break;

                    case "UNDERSCORE(_)":
                        if (sFileName.Contains("_"))
                        {
                            for (int i = 0; i <= iSeperatorPosition; i++)
                            {
                                if (sFileName.Contains("_"))
                                {
                                    sFileName = sFileName.Substring(sFileName.Trim().IndexOf("_") + 1);
                                }
                            }

                            if (sFileName.Trim().Length > iLength)
                                sTemp = sFileName.Trim().Substring(0, iLength);
                            else
                                sTemp = sFileName.Trim().Substring(0);
                        }
                        break;

                    case "DOT(.)":
                        if (sFileName.Contains("."))
                        {
                            for (int i = 0; i <= iSeperatorPosition; i++)
                            {
                                if (sFileName.Contains("."))
                                {
                                    sFileName = sFileName.Substring(sFileName.Trim().IndexOf(".") + 1);
                                }
                            }
                            if (sFileName.Trim().Length > iLength)
                                sTemp = sFileName.Trim().Substring(0, iLength);
                            else
                                sTemp = sFileName.Trim().Substring(0);
                        }
                        break;
                }

                // A non-blank part is passed through oTools.CompileSQL before it is written back.
                // An empty part clears the caller's string.
                if (sTemp.Trim().Length > 0)
                    sFileName = oTools.CompileSQL(sTemp);
                else
                    sFileName = string.Empty;
            }
            catch (Exception ex)
            {
                // Errors are only logged and not rethrown. sFileName keeps whatever value it had
                // when the exception occurred.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, string.Empty, this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Binds cmbMatch to two fixed choices, "New Documents" at index 0 and "Existing Documents"
        /// at index 1, and selects the first. LoadAdvanceOption reads SelectedIndex 1 as the
        /// existing-documents mode.
        /// </summary>
        private void LoadComboBox()
        {
            DataSet oDsProperty = new DataSet();
            string sErr = string.Empty;
            DataSet oDsNew = new DataSet();
            oDsNew.Tables.Add();
            oDsNew.Tables[0].Columns.Add("KEY", typeof(int));
            oDsNew.Tables[0].Columns.Add("VALUE", typeof(string));
            oDsNew.AcceptChanges();
            cmbMatch.DataSource = null;
            try
            {
                DataRow drnew = oDsNew.Tables[0].NewRow();
                drnew["KEY"] = 0;
                drnew["VALUE"] = "New Documents";
                oDsNew.Tables[0].Rows.Add(drnew);
                drnew = oDsNew.Tables[0].NewRow();
                drnew["KEY"] = 1;
                drnew["VALUE"] = "Existing Documents";
                oDsNew.Tables[0].Rows.Add(drnew);
                cmbMatch.DataSource = oDsNew.Tables[0];
                cmbMatch.DisplayMember = "VALUE";
                // ValueMember is the text column, so SelectedValue returns the caption rather than
                // the KEY number.
                cmbMatch.ValueMember = "VALUE";
                cmbMatch.SelectedIndex = 0;
                btnSearch.Text = "Browse";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }

        /// <summary>
        /// Looks up document tasks of the current WBS whose custom characteristic column sCharField
        /// equals sFileName. It then copies the returned FILE_NAME and FILE_PATH into the rows of
        /// the "Documents" grid table whose sCharField column holds that name. oDsSearched is only
        /// reset to a new, empty DataSet. sFileName goes into the SQL text as given, and sCharName
        /// is used as a bracketed column alias.
        /// </summary>
        private void GetMatchedProperty(string sCharName, string sCharField, string sFileName, ref DataSet oDsSearched)
        {

            string[] sSql = new string[1];

            int ret = 0;
            oDsSearched = new DataSet();
            DataSet oDsTest = new DataSet();
            DataSet oDsFilteredFiles = new DataSet();
            string sErr = string.Empty;
            {

                //FOR CUSTOM PROPERTIES OF TASK
                sSql[0] = "*,SELECT N'" + sFileName + "' AS FILE_NAME, N'" + oTools.CompileSQL(dInfo.ToString().Trim()) + "\\" + sFileName + "' AS FILE_PATH,1 as ICHK,TASK_ID,DOC_NO AS TASK_DOC_NO ,TASK_NAME,'MATCHED' AS MATCH_EXIST," + sCharField + " as [" + sCharName + "] ,DOC_GENO_KEY,1 as SHEET_NO,0 AS LINK_TYPE,1 AS WEIGHTAGE,'' AS NUCLEUS_ERRORS_WARNINGS FROM CUSTOM_TASK_CHAR_DETAILS COCD INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=COCD.OBJECT_ID\r\n" +
                        "                        INNER JOIN WBS_HEADER WH ON WH.WBS_ID=WD.WBS_ID WHERE COCD.OBJECT_TYPE=1 AND WH.WBS_ID=" + iWbsId.ToString() + " AND " + sCharField + " in( N'" + sFileName + "') AND WD.IS_DOCUMENTTASK=1";


                // The grid is updated only when GetData returns a positive value. Otherwise the
                // grid keeps its current rows and binding.
                ret = oTools.GetData(oTools.Native, sSql, ref oDsFilteredFiles, ref sErr);

                if (ret > 0)
                {

                    if (oDsFilteredFiles != null && oDsFilteredFiles.Tables.Count != 0 &&
                        oDsFilteredFiles.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < oDsFilteredFiles.Tables[0].Rows.Count; i++)
                        {
                            DataRow[] foundrows;
                            // The grid table must have a column named sCharField, because the same
                            // name is used both as the SQL field and as the DataTable filter
                            // column.
                            foundrows = oDsGrid.Tables["Documents"].Select(sCharField + "='" + oTools.CompileSQL(oDsFilteredFiles.Tables[0].Rows[i]["FILE_NAME"].ToString()) + "'");


                            if (foundrows.Length > 0)
                            {
                                if (foundrows.Length > 0)
                                {
                                    for (int j = 0; j < foundrows.Length; j++)
                                    {
                                        foundrows[j]["FILE_NAME"] = oDsFilteredFiles.Tables[0].Rows[i]["FILE_NAME"].ToString();
                                        foundrows[j]["FILE_PATH"] = oDsFilteredFiles.Tables[0].Rows[i]["FILE_PATH"].ToString();
                                    }
                                }

                            }

                        }
                    }
                    // Rebinds the grid to the first table of oDsGrid so the copied names and paths
                    // are shown.
                    grdDocuments.DataSource = oDsGrid.Tables[0];
                }
            }
        }

        /// <summary>
        /// Wraps DocumentTools.GetCustomPropertyWbs for iWbsId. A result of zero or less is turned
        /// into an exception, and the method returns -1 with sErr set. Success returns 1.
        /// </summary>
        private int GetCustomProperties(ref DataSet oDsCustomProperties, ref string sErr)
        {
            oDsCustomProperties = new DataSet();
            string[] sSql = new string[1];
            DocumentTools oDocTools = null;
            try
            {
                oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.GetCustomPropertyWbs(iWbsId, ref oDsCustomProperties, ref sErr) <= 0)
                    throw (new Exception(sErr));

                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
            finally
            {
                oDocTools = null;
            }
        }

        /// <summary>
        /// Loads the WBS custom properties and shows the rule dialog modally. It then copies the
        /// dialog's results into form fields. oDsADNumbering becomes the rule table that
        /// AdvancedAutoLinkFiles and SetCriteria read. Errors are shown to the user and logged.
        /// </summary>
        private void LoadAdvanceOption()
        {
            DataSet oDsCustom = new DataSet();
            string sErr = string.Empty;
            try
            {
                if (GetCustomProperties(ref oDsCustom, ref sErr) < 0)
                    throw (new Exception(sErr));
                frmAdvanceNumberingOption frm = new frmAdvanceNumberingOption(ref oTools);
                frm.bBulkAttach = true;
                frm.oDsCustom = oDsCustom;
                // The second combo entry, "Existing Documents", switches the dialog to
                // existing-document mode.
                if (cmbMatch.SelectedIndex == 1) frm.bExisting = true;
                frm.ShowDialog();

                // These fields are read back only after ShowDialog returns, so they hold the
                // values the dialog had when it closed.
                bAdvanced = frm.bAdvanced;
                oDsADNumbering = frm.oDsADNumbering;
                sBasicValue = frm.sBasicValue;
                bFormClosed = frm.bFormClose;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadAdvanceOption", this.Name, "Document");
                }
                catch
                { }

            }

        }

        /// <summary>
        /// The "define rule" link simply opens the rule dialog through LoadAdvanceOption.
        /// </summary>
        private void lnkDefineRule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoadAdvanceOption();
        }
        /// <summary>
        /// Builds one row per file per rule in oDsPropertyValue, holding the value cut out of the
        /// file's name between the rule's "from" and "to" delimiters. For "ABC-123_X.pdf" with from
        /// '-' at occurrence 1 and to '_' at occurrence 1, the start is index 3 + 1 = 4, the end is
        /// index 7, and the value is "123". It returns -1 on an exception or when there are no
        /// files or rules, and 1 otherwise.
        /// </summary>
        private int GetDocPropertiesFromFileName(DataSet oDsADNumbering, ref DataSet oDsPropertyValue, FileInfo[] ofileName, ref string sErr)
        {
            int ret = -1, iIndexFrom = -1;
            int iPositionTo = -1;
            int iPositionFrom = -1;
            int iIndex = -1;
            int iNumberTo = -1;
            int iNumberFrom = -1;
            int iLength = -1;
            string sCharacter = string.Empty;
            string sValue = string.Empty;
            DataRow drow;
            string strFileFullName = string.Empty;
            try
            {
                // The table is rebuilt on each call, so rows from an earlier run are not kept.
                oDsPropertyValue = new DataSet();
                oDsPropertyValue.Tables.Add();
                oDsPropertyValue.Tables[0].Columns.Add("VALUE", typeof(string));
                oDsPropertyValue.Tables[0].Columns.Add("FILE_NAME", typeof(string));
                oDsPropertyValue.Tables[0].Columns.Add("OBJECT_PROPERTIES", typeof(string));

                for (int i = 0; i < ofileName.Length; i++)
                {
                    strFileFullName = ofileName[i].ToString();
                    if (oDsADNumbering != null & oDsADNumbering.Tables.Count > 0 && oDsADNumbering.Tables[0].Rows.Count > 0)
                    {
                        for (int iLoop = 0; iLoop < oDsADNumbering.Tables[0].Rows.Count; iLoop++)
                        {
                            // Both indexes must start at -1 because GetIndex begins each search at
                            // iIndex + 1. A value left over from the previous rule would shift the
                            // search.
                            iIndexFrom = -1;
                            iIndex = -1;

                            #region  condition for number characters from
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iLoop]["POSITION_FROM"].ToString(), out iPositionFrom);
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iLoop]["NUMBER_FROM"].ToString(), out iNumberFrom);
                            // NUMBER_FROM is a delimiter code, mapped by FindFromCharacter, and
                            // POSITION_FROM is which occurrence of it to find. An unknown code
                            // leaves sCharacter empty, and then no search is made.
                            ret = FindFromCharacter(iNumberFrom, ref sCharacter, ref sErr);
                            if (ret == -1)
                                throw new Exception(sErr);

                            if (sCharacter.Length > 0)
                            {
                                ret = GetIndex(sCharacter, iPositionFrom, ref iIndexFrom, strFileFullName, ref sErr);
                                if (ret == -1)
                                    throw new Exception(sErr);
                            }

                            #endregion

                            #region condition for number charcater to
                            // The "to" side uses FindToCharacter, whose codes differ from the
                            // "from" codes. For example, a space is code 4 here but code 14 on the
                            // "from" side.
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iLoop]["POSITION_TO"].ToString(), out iPositionTo);
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iLoop]["NUMBER_TO"].ToString(), out iNumberTo);
                            ret = FindToCharacter(iNumberTo, ref sCharacter, ref sErr);
                            if (ret == -1)
                                throw new Exception(sErr);

                            if (sCharacter.Length > 0)
                            {
                                ret = GetIndex(sCharacter, iPositionTo, ref iIndex, strFileFullName, ref sErr);
                                if (ret == -1)
                                    throw new Exception(sErr);
                            }
                            #endregion

                            // Every rule adds a row, even when nothing is found. Such rows have a
                            // null VALUE and also no FILE_NAME, so a later lookup by file name
                            // does not return them.
                            drow = oDsPropertyValue.Tables[0].NewRow();
                            drow["OBJECT_PROPERTIES"] = oDsADNumbering.Tables[0].Rows[iLoop]["OBJECT_PROPERTIES"];

                            // A required "from" delimiter that is missing makes the value null.
                            // With POSITION_FROM 0, iIndexFrom stays -1, so the value starts at
                            // index 0.
                            if (iPositionFrom != 0 && iIndexFrom == -1)
                            {
                                drow["VALUE"] = DBNull.Value;
                            }
                            else
                            {
                                iIndexFrom = iIndexFrom + 1;

                                // The end must lie after the start. A missing "to" delimiter
                                // (index -1) or one that comes before the start gives null.
                                if (!(iIndex > iIndexFrom))
                                    drow["VALUE"] = DBNull.Value;
                                else
                                {
                                    int.TryParse(oDsADNumbering.Tables[0].Rows[iLoop]["NUMBER_LENGTH"].ToString(), out iLength);
                                    sValue = strFileFullName.Substring(iIndexFrom, iIndex - iIndexFrom);
                                    drow["FILE_NAME"] = strFileFullName.ToString();

                                    // NUMBER_LENGTH 0 keeps the whole span. A length longer than
                                    // the span gives null. A shorter length keeps only that many
                                    // characters from the start: with the "123" span above, length
                                    // 2 gives "12".
                                    if (iLength == 0)
                                        drow["VALUE"] = sValue;
                                    else if (iLength > (iIndex - iIndexFrom))
                                        drow["VALUE"] = DBNull.Value;
                                    else
                                        drow["VALUE"] = strFileFullName.Substring(iIndexFrom, iLength);
                                }
                            }

                            string sVAlue = drow["VALUE"].ToString();
                            // Each row is committed right away, so the table holds no pending
                            // changes.
                            oDsPropertyValue.Tables[0].Rows.Add(drow);
                            oDsPropertyValue.AcceptChanges();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ret = -1;
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetDocPropertiesFromFileName", "", " DocumentTools");
                }
                catch
                { }
            }
            return ret;
        }

        /// <summary>
        /// Maps a numeric "from" delimiter code to its character. Codes 4 through 14 are mapped.
        /// Any other code, including 0 to 3, gives an empty string, which callers treat as "no
        /// delimiter". The switch cannot throw, so the method returns 1.
        /// </summary>
        private int FindFromCharacter(int iValue, ref string sCharacter, ref string sErr)
        {
            int iRet = 1;
            sErr = string.Empty;
            try
            {
                switch (iValue)
                {
                    case 4:
                        sCharacter = "-";
                        break;
                    case 5:
                        sCharacter = "_";
                        break;
                    case 6:
                        sCharacter = ".";
                        break;
                    case 7:
                        sCharacter = "(";
                        break;
                    case 8:
                        sCharacter = "[";
                        break;
                    case 9:
                        sCharacter = ":";
                        break;
                    case 10:
                        sCharacter = "|";
                        break;
                    case 11:
                        sCharacter = "{";
                        break;
                    case 12:
                        sCharacter = "@";
                        break;
                    case 13:
                        sCharacter = "#";
                        break;
                    case 14:
                        sCharacter = " ";
                        break;

                    default:
                        sCharacter = string.Empty;
                        break;
                }
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FindFromCharacter", "", " Document");
                }
                catch
                { }
            }
            return iRet;
        }


        /// <summary>
        /// Maps a numeric "to" delimiter code to its character. Codes 1 through 11 are mapped, and
        /// any other code gives an empty string. The numbering differs from FindFromCharacter, so
        /// the two methods must not be swapped.
        /// </summary>
        private int FindToCharacter(int iValue, ref string sCharacter, ref string sErr)
        {
            int iRet = 1;
            sErr = string.Empty;
            try
            {
                switch (iValue)
                {
                    case 1:
                        sCharacter = "-";
                        break;
                    case 2:
                        sCharacter = "_";
                        break;
                    case 3:
                        sCharacter = ".";
                        break;
                    case 4:
                        sCharacter = " ";
                        break;
                    case 5:
                        sCharacter = "(";
                        break;
                    case 6:
                        sCharacter = "[";
                        break;
                    case 7:
                        sCharacter = ":";
                        break;
                    case 8:
                        sCharacter = "|";
                        break;
                    case 9:
                        sCharacter = "{";
                        break;
                    case 10:
                        sCharacter = "@";
                        break;
                    case 11:
                        sCharacter = "#";
                        break;

                    default:
                        sCharacter = string.Empty;
                        break;
                }
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FindFromCharacter", "", " Document");
                }
                catch
                { }
            }
            return iRet;
        }


        /// <summary>
        /// Moves iIndex to the iPosition-th occurrence of sCharacter in sFileName. For "a-b-c" and
        /// '-', position 2 steps through index 1 to index 3. Fewer occurrences leave -1. The caller
        /// must preset iIndex to -1 so the search starts at the beginning. A position of 0 or less
        /// leaves iIndex unchanged.
        /// </summary>
        private int GetIndex(string sCharacter, int iPosition, ref int iIndex, string sFileName, ref string sErr)
        {
            int iRet = 1;
            try
            {
                for (int i = 0; i < iPosition; i++)
                {
                    iIndex = sFileName.IndexOf(sCharacter, iIndex + 1);
                    if (iIndex == -1) break;
                }
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetDocPropertiesFromFileName", "", " DocumentTools");
                }
                catch
                { }


            }
            return iRet;

        }
        /// <summary>
        /// Builds one WHERE fragment per property row with a non-empty VALUE and adds it to
        /// lstCriteria, which starts as a new list. Document rules map properties to document
        /// columns, and Task rules map them to task columns. Errors, including a rule with an empty
        /// OBJECT or OBJECT_PROPERTIES, are shown to the user and logged, and the list keeps only
        /// the fragments added before the error.
        /// </summary>
        private void SetCriteria(DataSet oDsPropertyValue, ref List<string> lstCriteria)
        {
            bool startWith = false;
            bool endWith = false;
            string val = string.Empty;
            string property = string.Empty;
            string sObject = string.Empty;

            string CreatedByCriteria = string.Empty;
            string CustomerNameCriteria = string.Empty;
            string DocDescCriteria = string.Empty;
            string DocGenealogyCriteria = string.Empty;
            string DocNoCriteria = string.Empty;
            string DocStatusCriteria = string.Empty;
            string FileNameCriteria = string.Empty;
            string ReleasedByCriteria = string.Empty;
            string LCSStatusCriteria = string.Empty;
            string RevNoCriteria = string.Empty;
            string SheetNoCriteria = string.Empty;
            string SheetSizeCriteria = string.Empty;
            string VendorNoCriteria = string.Empty;
            string ClientDocNoCriteria = string.Empty;

            string VenDocNoCriteria = string.Empty;
            string ClientNoCriteria = string.Empty;
            string DocNoTaskCriteria = string.Empty;
            string SheetNoTaskCriteria = string.Empty;

            string CustomerTypeCriteria = string.Empty;
            string CustomerCityCriteria = string.Empty;
            string CustomerEmailCriteria = string.Empty;
            string CustomerAddressCriteria = string.Empty;
            string CustomerCo_personCriteria = string.Empty;
            string CustomerPhoneCriteria = string.Empty;
            string CustomerFaxCriteria = string.Empty;
            string CustomerStateCriteria = string.Empty;
            string CustomerCountryCriteria = string.Empty;
            string CustomerWebSiteCriteria = string.Empty;
            string CustomerZipCodeCriteria = string.Empty;
            string TempCriteria = string.Empty;
            string Criteria = string.Empty;
            lstCriteria = new List<string>();
            try
            {
                foreach (DataRow drRow in oDsPropertyValue.Tables[0].Rows)
                {
                    // Rows whose value was not found (null or empty) add no fragment.
                    if (drRow["VALUE"].ToString() == string.Empty)
                        continue;

                    Criteria = string.Empty;
                    // Every rule in the table adds a term to this row's fragment. Each term uses
                    // this row's VALUE, with the column chosen by that rule's property and object.
                    foreach (DataRow sFileRow in oDsADNumbering.Tables[0].Rows)
                    {
                        startWith = false; ;
                        if (sFileRow["OBJECT_PROPERTIES"] == DBNull.Value || !(sFileRow["OBJECT_PROPERTIES"].ToString().Length > 0))
                        {
                            throw new Exception("Invalid property specified in the logic.");
                        }
                        if (sFileRow["OBJECT"] == DBNull.Value || !(sFileRow["OBJECT"].ToString().Length > 0))
                        {
                            throw new Exception("Invalid property specified in the logic.");
                        }
                        // A % mark in the rule property is removed before matching, the same way
                        // as in AdvancedAutoLinkFiles.
                        if (sFileRow["OBJECT_PROPERTIES"].ToString().Contains("%"))
                        {
                            property = sFileRow["OBJECT_PROPERTIES"].ToString().Replace("%", "");
                            startWith = sFileRow["OBJECT_PROPERTIES"].ToString().StartsWith("%");
                            endWith = sFileRow["OBJECT_PROPERTIES"].ToString().EndsWith("%");
                        }
                        else
                            property = sFileRow["OBJECT_PROPERTIES"].ToString();
                        sObject = sFileRow["OBJECT"].ToString();

                        // The switch labels are case-sensitive. The Document labels such as
                        // "<<Client document number>>" are spelled differently from the Task
                        // labels, so each rule must use the spelling for its object.
                        if (sObject == "Document")
                        {
                            string sName = drRow["FILE_NAME"].ToString();
                            val = drRow["VALUE"].ToString();
                            switch (property)
                            {
                                case "<<Client document number>>":
                                    ClientDocNoCriteria = " CLIENT_DOC_NO ='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += ClientDocNoCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Created By>>":
                                    CreatedByCriteria = " CREATED_BY='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += CreatedByCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Customer Name>>":
                                    CustomerNameCriteria = " NAME='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += CustomerNameCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Document description>>":
                                    DocDescCriteria = " DOC_DESCRIPTION='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += DocDescCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Document Genealogy>>":
                                    DocGenealogyCriteria = " GENEALOGY_STRING='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += DocGenealogyCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Document Number>>":
                                    DocNoCriteria = " DOC_NO='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += DocNoCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Document Status>>":
                                    // Maps status text to numeric codes without regard to case:
                                    // RELEASED or RELEASE gives 1 or 3, WORK IN PROGRESS gives 0,
                                    // WORKFLOW COMPLETED gives 2, APPROVED gives 3, CANCELLED
                                    // gives 4. Any other text becomes 9.
                                    if (val.ToUpper() == "RELEASED" || val.ToUpper() == "RELEASE")
                                        DocStatusCriteria = " DOC_STATUS IN(1,3)";
                                    else if (val.ToUpper() == "WORK IN PROGRESS")
                                        DocStatusCriteria = " DOC_STATUS =0";
                                    else if (val.ToUpper() == "WORKFLOW COMPLETED")
                                        DocStatusCriteria = " DOC_STATUS =2";
                                    else if (val.ToUpper() == "APPROVED")
                                        DocStatusCriteria = " DOC_STATUS =3";
                                    else if (val.ToUpper() == "CANCELLED")
                                        DocStatusCriteria = " DOC_STATUS =4";
                                    else
                                        DocStatusCriteria = " DOC_STATUS =9";
                                    if (DocStatusCriteria.Length > 0)
                                        Criteria += DocStatusCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                // This property matches on the row's FILE_NAME rather than on the
                                // value cut from the name.
                                case "<<File Name>>":
                                    FileNameCriteria = " ORIGINAL_F_NAME='" + oTools.CompileSQL(sName) + "' ";
                                    Criteria += FileNameCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Released by>>":
                                    ReleasedByCriteria = " RELEASED_BY='" + oTools.CompileSQL(val) + "'";
                                    Criteria += ReleasedByCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Lifecycle Status>>":
                                    LCSStatusCriteria = " LCS_CODE='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += LCSStatusCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Internal Revision Number>>":
                                    RevNoCriteria = " REV_NO_VALUE='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += RevNoCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Sheet Number>>":
                                    SheetNoCriteria = " SHEET_NO='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += SheetNoCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Sheet Size>>":
                                    SheetSizeCriteria = " SHEET_SIZE='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += SheetSizeCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Vendor document number>>":
                                    VendorNoCriteria = " VENDOR_DOC_NO='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += VendorNoCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                               
                            }
                        }
                        else if (sObject == "Task")
                        {
                            string sName = drRow["FILE_NAME"].ToString();
                            val = drRow["VALUE"].ToString();
                            switch (property)
                            {
                                case "<<Vendor Document Number>>":
                                    VenDocNoCriteria = " VENDOR_DOC_NO='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += VenDocNoCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Client Document Number>>":
                                    VenDocNoCriteria = " CLIENT_DOC_NO='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += VenDocNoCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Document Number>>":
                                    DocNoTaskCriteria = " DOC_NO='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += DocNoTaskCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;
                                case "<<Sheet Number>>":
                                    SheetNoTaskCriteria = " SHEET_NO='" + oTools.CompileSQL(val) + "' ";
                                    Criteria += SheetNoTaskCriteria + " " + sFileRow["CONDITION"].ToString();
                                    break;

                            }
                        }
                    }

                    // Removes the trailing connector. For " DOC_NO='A1'  OR" (16 chars),
                    // Trim().Length is 15 and 15 - 3 = 12, which leaves " DOC_NO='A1'".
                    Criteria = Criteria.Substring(0, Criteria.Trim().Length - 3);


                    lstCriteria.Add(Criteria.ToString());
                }


            }
            catch (Exception ex)
            {
                // The message is shown before logging, so the user sees the rule error even if
                // logging fails.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SetCriteria", this.Name, "Document");
                }
                catch
                { }
            }

        }

    }
}
