/*
 * Decides which stored file of a referenced document to open, copy out or check out by comparing
 * the file the reference points at with the file DOC_INFO currently holds for that document.
 * ReferenceDocumentOperations reads the SHOW_REF_DOC_LATEST_VER setting from CONFIG_DOC and builds
 * SQL for the requested operation. It runs that SQL through oTools.GetData and then does one of
 * four things: opens a file through the View overloads, hands a table of IDOC_ID, FILE_ID and
 * INT_REV_NO to CopyOut, refuses a check-out, or shows the frmDocDetails dialog. When the stored
 * and current files differ, it usually asks the user with a Yes/No/Cancel box first.
 * CreateReferenceDocumentDataset builds an empty input table with the columns that method reads,
 * and GetRestrictedFileTypes turns a gateway return code into 1 or -1 plus an error text.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Shared;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region Functions

        /// <summary>
        /// Dispatches on eOperations, compared against NucleusEnumerators.ReferenceOperation
        /// values, and works on the first table of oDsRefDtls; a value that matches no case does
        /// nothing after the configuration read. Nothing is returned. On success sErr is left as it
        /// was. A Cancel answer on any prompt returns at once, also leaving sErr untouched. Any
        /// exception is logged and its message written to sErr. bReferenceDocOperation matters only
        /// for Get_Latest, where it chooses between resolving through DOC_REF_DOC link rows and
        /// resolving the input row's own revision and version.
        /// </summary>
        public void ReferenceDocumentOperations(ref DataSet oDsRefDtls, int eOperations, ref string sErr, bool bReferenceDocOperation = true)
        {
            // Only the first slot is ever filled for a query; the multi-row Get_Version branch and
            // the View branch replace this array with a one-slot array of their own.
            string[] sSQL = new string[2];
            DataSet oDsTemp = new DataSet();
            // Holds the SHOW_REF_DOC_LATEST_VER setting and stays 0 when CONFIG_DOC has no row or
            // the value does not parse; the branches below compare it with 1, and in two places
            // with 0.
            int iValue = 0;
            DataRow[] sDrRefDoc = null;

            // These -1 starting values do not survive a failed parse: int.TryParse writes 0 to its
            // out variable whenever the text does not parse, for example for a null column, so
            // later tests see 0 rather than -1.
            int iRefIntRevNo = -1;
            int iRefVersionNo = -1;
            int iRefFileId = -1;
            int iLatestFileId = -1;
            int iRefIdocId = -1;
            int iRetValue = -1;
            int iDocInfoIntRevNo = -1;
            // Set when any input row has a null INT_REV_NO; in Get_Latest the query then cannot
            // filter on the referring revision and uses a join instead.
            bool bIsOldRev = false;
            DialogResult dRes = DialogResult.None;

            StringBuilder sbSql = new StringBuilder();

            try
            {
                // With no first table or no rows the call ends here with sErr unchanged.
                if (!(oDsRefDtls != null) || oDsRefDtls.Tables.Count == 0 || oDsRefDtls.Tables[0].Rows.Count == 0)
                    return;

                if (oDsRefDtls != null && oDsRefDtls.Tables.Count > 0 && oDsRefDtls.Tables[0].Rows.Count > 0)
                {

                    // Every operation reads IDOC_ID and INT_REV_NO, so a table without either
                    // column ends the call silently.
                    if (!oDsRefDtls.Tables[0].Columns.Contains("IDOC_ID") || !oDsRefDtls.Tables[0].Columns.Contains("INT_REV_NO"))
                        return;

                    // A single row with a null revision is enough to switch the Get_Latest query
                    // into its old-revision form.
                    sDrRefDoc = oDsRefDtls.Tables[0].Select("INT_REV_NO IS NULL");
                    if (sDrRefDoc != null && sDrRefDoc.Length > 0)
                        bIsOldRev = true;


                    // The setting is read on every call, before the switch, so every operation in
                    // this call sees the same iValue; isnull turns a missing value into 0.
                    string[] sSQLConfig = new string[1];
                    DataSet dsConfigRefDocLatestVer = new DataSet();
                    sSQLConfig[0] = "*,select isnull(SHOW_REF_DOC_LATEST_VER,0) SHOW_REF_DOC_LATEST_VER from CONFIG_DOC";
                    // GetData returning -1 means the query failed; the exception carries the text
                    // GetData left in sErr, and the catch at the end writes that message back into
                    // sErr.
                    if (oTools.GetData(oTools.Native, sSQLConfig, ref dsConfigRefDocLatestVer, ref sErr) == -1)
                    {
                        throw new Exception(sErr);
                    }
                    if (dsConfigRefDocLatestVer != null && dsConfigRefDocLatestVer.Tables.Count > 0 && dsConfigRefDocLatestVer.Tables[0].Rows.Count > 0)
                    {
                        // Only the first CONFIG_DOC row is read.
                        int.TryParse(dsConfigRefDocLatestVer.Tables[0].Rows[0]["SHOW_REF_DOC_LATEST_VER"].ToString(), out iValue);
                    }

                    switch (eOperations)
                    {

                        // Opens one referenced file. With bReferenceDocOperation set, the target
                        // comes from the DOC_REF_DOC link between the input document and the
                        // document it references. Otherwise it comes from the IDOC_ID, INT_REV_NO
                        // and VERSION_NO of the first input row.
                        case (int)NucleusEnumerators.ReferenceOperation.Get_Latest:
                            if (bReferenceDocOperation)
                            {
                                // If no row has a REF_IDOC_ID the case does nothing; the query
                                // below takes REF_IDOC_ID, IDOC_ID and INT_REV_NO from row 0 of
                                // the table.
                                sDrRefDoc = oDsRefDtls.Tables[0].Select("REF_IDOC_ID IS NOT NULL");
                                if (sDrRefDoc.Length > 0)
                                {
                                    // Joins each DOC_REF_DOC link to the referenced document's
                                    // DOC_INFO row. LATEST_FILE_ID and DOC_INFO_INT_REV_NO
                                    // therefore describe the file and revision DOC_INFO holds now,
                                    // while REF_FILE_ID, REF_INT_REV_NO and REF_VERSION_NO
                                    // describe what the link recorded.
                                    sbSql.Append("*,SELECT DI.INT_REV_NO DOC_INFO_INT_REV_NO ,REF_IDOC_ID,DRD.REF_FILE_ID ,REF_INT_REV_NO,REF_VERSION_NO,DI.FILE_ID AS LATEST_FILE_ID ");
                                    sbSql.Append("FROM DOC_REF_DOC DRD INNER JOIN DOC_INFO DI ON DI.IDOC_ID = REF_IDOC_ID ");
                                    // Without a referring revision, links are limited to those
                                    // whose DOC_INT_REV_NO equals the INT_REV_NO of a DOC_INFO row
                                    // of the referring document.
                                    if (bIsOldRev)
                                        sbSql.Append("INNER JOIN DOC_INFO DI1 ON DI1.IDOC_ID=DRD.IDOC_ID AND DI1.INT_REV_NO=DRD.DOC_INT_REV_NO ");
                                    // Values are pasted in as text; for example REF_IDOC_ID 12,
                                    // IDOC_ID 5 and INT_REV_NO 3 give WHERE REF_IDOC_ID=12 And
                                    // DRD.IDOC_ID = 5 AND DOC_INT_REV_NO=3.
                                    sbSql.Append("WHERE REF_IDOC_ID=" + oDsRefDtls.Tables[0].Rows[0]["REF_IDOC_ID"] + " And DRD.IDOC_ID = " + oDsRefDtls.Tables[0].Rows[0]["IDOC_ID"]);
                                    if (!bIsOldRev)
                                        sbSql.Append(" AND DOC_INT_REV_NO=" + oDsRefDtls.Tables[0].Rows[0]["INT_REV_NO"]);

                                    sSQL[0] = sbSql.ToString();

                                    if (oTools.GetData(oTools.Native, sSQL, ref oDsTemp, ref sErr) == -1)
                                    {
                                        throw new Exception(sErr);
                                    }


                                    // Only the first result row is used, even if several links
                                    // match; with no rows nothing is opened and iRetValue stays
                                    // -1.
                                    if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                                    {
                                        int.TryParse(oDsTemp.Tables[0].Rows[0]["LATEST_FILE_ID"].ToString(), out iLatestFileId);
                                        int.TryParse(oDsTemp.Tables[0].Rows[0]["REF_FILE_ID"].ToString(), out iRefFileId);
                                        int.TryParse(oDsTemp.Tables[0].Rows[0]["REF_INT_REV_NO"].ToString(), out iRefIntRevNo);
                                        int.TryParse(oDsTemp.Tables[0].Rows[0]["REF_VERSION_NO"].ToString(), out iRefVersionNo);
                                        int.TryParse(oDsTemp.Tables[0].Rows[0]["REF_IDOC_ID"].ToString(), out iRefIdocId);
                                        int.TryParse(oDsTemp.Tables[0].Rows[0]["DOC_INFO_INT_REV_NO"].ToString(), out iDocInfoIntRevNo);

                                        // A REF_FILE_ID of 0 opens the latest file, and the checks
                                        // below are skipped.
                                        if (iRefFileId == 0)
                                        {
                                            // In this method View with only the IDOC_ID answers
                                            // the choice to view the latest file. The two-argument
                                            // form opens the referenced revision, and the
                                            // three-argument form opens the referenced revision
                                            // and version.
                                            iRetValue = View(iRefIdocId, ref sErr);
                                        }
                                        else if (iDocInfoIntRevNo != iRefIntRevNo && iValue == 1) //if a later rev is available
                                        {
                                            // Configuration on and a link recorded against a
                                            // revision other than the current one, for example
                                            // DOC_INFO_INT_REV_NO 4 and REF_INT_REV_NO 2. Yes
                                            // opens the latest file, No opens revision 2, and
                                            // Cancel leaves without opening anything.
                                            dRes = System.Windows.Forms.MessageBox.Show("This is an old document. Do you want to view the latest file?", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                            if (dRes == DialogResult.No)
                                                iRetValue = View(iRefIdocId, iRefIntRevNo, ref sErr);
                                            else if (dRes == DialogResult.Yes)
                                                iRetValue = View(iRefIdocId, ref sErr);
                                            else if (dRes == DialogResult.Cancel)
                                                return;
                                        }
                                        else if (iValue == 1)
                                        {
                                            // Configuration on and the revisions equal: the linked
                                            // revision opens without a prompt, so the file
                                            // comparisons below are reached only with the
                                            // configuration off.
                                            iRetValue = View(iRefIdocId, iRefIntRevNo, ref sErr);
                                        }
                                        else if (iRefFileId != iLatestFileId)//if there is a latest version available for the current rev
                                        {

                                            // Configuration off and the link holds an older file,
                                            // for example REF_FILE_ID 30 against LATEST_FILE_ID
                                            // 42. No opens exactly the linked revision and
                                            // version, and Yes opens the latest file.
                                            dRes = System.Windows.Forms.MessageBox.Show("This is an old file. Do you want to view the latest file?", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                            if (dRes == DialogResult.No)
                                                iRetValue = View(iRefIdocId, iRefIntRevNo, iRefVersionNo, ref sErr);
                                            else if (dRes == DialogResult.Yes)
                                                iRetValue = View(iRefIdocId, ref sErr);
                                            else if (dRes == DialogResult.Cancel)
                                                return;
                                        }
                                        else if (iRefFileId == iLatestFileId)//if open the last version, open for the current rev
                                        {
                                            iRetValue = View(iRefIdocId, ref sErr);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without link rows, the first input row itself names the
                                // document, revision and version to resolve.
                                int.TryParse(oDsRefDtls.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iRefIdocId);
                                int.TryParse(oDsRefDtls.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iRefIntRevNo);
                                int.TryParse(oDsRefDtls.Tables[0].Rows[0]["VERSION_NO"].ToString(), out iRefVersionNo);

                                if (iValue == 1)//get latest version and latest revision of the file
                                {
                                    // With the configuration on the version is ignored. The query
                                    // returns the DOC_INFO and DOC_INFO_REV rows of that revision,
                                    // each carrying the current DOC_INFO FILE_ID as
                                    // LATEST_FILE_ID.
                                    sbSql.Append("*,SELECT FILE_ID LATEST_FILE_ID,VERSION_NO,FILE_ID FROM DOC_INFO ");
                                    sbSql.Append("WHERE IDOC_ID=" + iRefIdocId.ToString() + " AND INT_REV_NO=" + iRefIntRevNo.ToString() + " ");
                                    sbSql.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIR.VERSION_NO,DIR.FILE_ID FROM DOC_INFO_REV DIR ");
                                    sbSql.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIR.IDOC_ID ");
                                    sbSql.Append("WHERE DIR.IDOC_ID=" + iRefIdocId.ToString() + " AND DIR.INT_REV_NO=" + iRefIntRevNo.ToString() + " ");
                                }
                                else
                                {
                                    // With the configuration off the exact version is looked up in
                                    // DOC_INFO, DOC_INFO_REV and DOC_INFO_VER; UNION drops rows
                                    // that come back identical from more than one of them.
                                    sbSql.Append("*,SELECT FILE_ID LATEST_FILE_ID,VERSION_NO,FILE_ID FROM DOC_INFO ");
                                    sbSql.Append("WHERE IDOC_ID=" + iRefIdocId.ToString() + " AND INT_REV_NO=" + iRefIntRevNo.ToString() + "  AND VERSION_NO=" + iRefVersionNo.ToString() + " ");
                                    sbSql.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIR.VERSION_NO,DIR.FILE_ID FROM DOC_INFO_REV DIR ");
                                    sbSql.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIR.IDOC_ID ");
                                    sbSql.Append("WHERE DIR.IDOC_ID=" + iRefIdocId.ToString() + " AND DIR.INT_REV_NO=" + iRefIntRevNo.ToString() + " AND  DIR.VERSION_NO=" + iRefVersionNo.ToString() + " ");
                                    sbSql.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIV.VERSION_NO, DIV.FILE_ID FROM DOC_INFO_VER DIV ");
                                    sbSql.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIV.IDOC_ID ");
                                    sbSql.Append("WHERE DIV.IDOC_ID=" + iRefIdocId.ToString() + " AND DIV.INT_REV_NO=" + iRefIntRevNo.ToString() + " AND DIV.VERSION_NO=" + iRefVersionNo.ToString() + " ");
                                }
                                sSQL[0] = sbSql.ToString();

                                if (oTools.GetData(oTools.Native, sSQL, ref oDsTemp, ref sErr) == -1)
                                {
                                    throw new Exception(sErr);
                                }


                                if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                                {
                                    // LATEST_FILE_ID and FILE_ID come from the same first row, so
                                    // equal values mean that row is the file DOC_INFO currently
                                    // holds.
                                    int.TryParse(oDsTemp.Tables[0].Rows[0]["LATEST_FILE_ID"].ToString(), out iLatestFileId);
                                    int.TryParse(oDsTemp.Tables[0].Rows[0]["FILE_ID"].ToString(), out iRefFileId);

                                    // A FILE_ID of 0, which includes one that did not parse, opens
                                    // the latest file without any comparison.
                                    if (iRefFileId == 0)
                                    {
                                        iRetValue = View(iRefIdocId, ref sErr);
                                    }
                                    else if (iRefFileId != iLatestFileId)//if there is a latest version available for the current rev
                                    {

                                        dRes = System.Windows.Forms.MessageBox.Show("This is an old file. Do you want to view the latest file?", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        if (dRes == DialogResult.No)
                                        {
                                            // No keeps the referenced file: only the revision when
                                            // the configuration ignores versions, otherwise the
                                            // exact version.
                                            if (iValue == 1)
                                                iRetValue = View(iRefIdocId, iRefIntRevNo, ref sErr);
                                            else
                                                iRetValue = View(iRefIdocId, iRefIntRevNo, iRefVersionNo, ref sErr);
                                        }
                                        else if (dRes == DialogResult.Yes)
                                            iRetValue = View(iRefIdocId, ref sErr);
                                        else if (dRes == DialogResult.Cancel)
                                            return;
                                    }
                                    else if (iRefFileId == iLatestFileId)//if open the last version, open for the current rev
                                    {
                                        iRetValue = View(iRefIdocId, ref sErr);
                                    }

                                }
                            }

                            break;

                        // Copies out files for the input rows through CopyOut. One input row and
                        // several input rows take separate paths, and each decides per document
                        // between the referenced file and the file DOC_INFO currently holds.
                        case (int)NucleusEnumerators.ReferenceOperation.Get_Version:

                            // Stays -1 if the query returns no rows, and that -1 is then what goes
                            // into FILE_ID for CopyOut.
                            int iSelRevFileId = -1;

                            if (oDsRefDtls.Tables[0].Rows.Count == 1)
                            {
                                int.TryParse(oDsRefDtls.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iRefIdocId);
                                int.TryParse(oDsRefDtls.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iRefIntRevNo);
                                int.TryParse(oDsRefDtls.Tables[0].Rows[0]["VERSION_NO"].ToString(), out iRefVersionNo);
                                if (iValue == 1)//get latest version and latest revision of the file
                                {
                                    // TABLENAME tags each row with its source table, so the code
                                    // can tell whether the first row came from DOC_INFO; only this
                                    // configuration-on query sets a tag.
                                    sbSql.Append("*,SELECT FILE_ID LATEST_FILE_ID,VERSION_NO,FILE_ID,'DOCINFO' TABLENAME FROM DOC_INFO ");
                                    sbSql.Append("WHERE IDOC_ID=" + iRefIdocId.ToString() + " AND INT_REV_NO=" + iRefIntRevNo.ToString() + " ");
                                    sbSql.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIR.VERSION_NO,DIR.FILE_ID, 'DOCINFOREV' TABLENAME FROM DOC_INFO_REV DIR ");
                                    sbSql.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIR.IDOC_ID ");
                                    sbSql.Append("WHERE DIR.IDOC_ID=" + iRefIdocId.ToString() + " AND DIR.INT_REV_NO=" + iRefIntRevNo.ToString() + " ");
                                }
                                else
                                {
                                    // With the configuration off no source tag is set, and the
                                    // same exact-version lookup as in Get_Latest is used.
                                    sbSql.Append("*,SELECT FILE_ID LATEST_FILE_ID,VERSION_NO,FILE_ID,''TABLENAME FROM DOC_INFO ");
                                    sbSql.Append("WHERE IDOC_ID=" + iRefIdocId.ToString() + " AND INT_REV_NO=" + iRefIntRevNo.ToString() + "  AND VERSION_NO=" + iRefVersionNo.ToString() + " ");
                                    sbSql.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIR.VERSION_NO,DIR.FILE_ID,'' TABLENAME FROM DOC_INFO_REV DIR ");
                                    sbSql.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIR.IDOC_ID ");
                                    sbSql.Append("WHERE DIR.IDOC_ID=" + iRefIdocId.ToString() + " AND DIR.INT_REV_NO=" + iRefIntRevNo.ToString() + " AND  DIR.VERSION_NO=" + iRefVersionNo.ToString() + " ");
                                    sbSql.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIV.VERSION_NO, DIV.FILE_ID,''TABLENAME FROM DOC_INFO_VER DIV ");
                                    sbSql.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIV.IDOC_ID ");
                                    sbSql.Append("WHERE DIV.IDOC_ID=" + iRefIdocId.ToString() + " AND DIV.INT_REV_NO=" + iRefIntRevNo.ToString() + " AND DIV.VERSION_NO=" + iRefVersionNo.ToString() + " ");
                                }
                                sSQL[0] = sbSql.ToString();

                                if (oTools.GetData(oTools.Native, sSQL, ref oDsTemp, ref sErr) == -1)
                                {
                                    throw new Exception(sErr);
                                }


                                if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(oDsTemp.Tables[0].Rows[0]["LATEST_FILE_ID"].ToString(), out iLatestFileId);
                                    int.TryParse(oDsTemp.Tables[0].Rows[0]["FILE_ID"].ToString(), out iRefFileId);
                                    // Every comparison below uses the first row only.
                                    string sTableName = oDsTemp.Tables[0].Rows[0]["TABLENAME"].ToString();

                                    // Can only be true with the configuration on, because only
                                    // then is the tag filled. A first row from DOC_INFO_REV
                                    // prompts: Yes copies the latest file, and No copies the file
                                    // of that row.
                                    if (sTableName != "DOCINFO" && iValue == 1)//if Confirguration enabled.take latest file version
                                    {
                                        dRes = System.Windows.Forms.MessageBox.Show("This is an old document. Do you want to view the latest file?", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);

                                        if (dRes == DialogResult.Yes)
                                            iSelRevFileId = iLatestFileId;
                                        else if (dRes == DialogResult.No)
                                            iSelRevFileId = iRefFileId;
                                        else if (dRes == DialogResult.Cancel)
                                            return;
                                    }
                                    else if (iRefFileId == iLatestFileId)//if this rev is the latest then take latest
                                    {
                                        iSelRevFileId = iLatestFileId;
                                    }
                                    else if (iRefFileId != iLatestFileId)
                                    {
                                        // A differing file can reach this point with the
                                        // configuration on when the first row came from DOC_INFO.
                                        if (iValue == 1)//if confirguration enabled then no need the promt and take latest
                                        {
                                            iSelRevFileId = iLatestFileId;
                                        }
                                        else//if confirguration disabled 
                                        {
                                            // Configuration off, for example FILE_ID 30 and
                                            // LATEST_FILE_ID 42: Yes passes 42 to CopyOut, No
                                            // passes 30, and Cancel leaves without copying.
                                            dRes = System.Windows.Forms.MessageBox.Show("Selected file is an old file.Do you want to copy out the latest file ?", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                            if (dRes == DialogResult.No)
                                            {
                                                iSelRevFileId = iRefFileId;
                                            }
                                            else if (dRes == DialogResult.Yes)
                                            {
                                                iSelRevFileId = iLatestFileId;
                                            }
                                            else if (dRes == DialogResult.Cancel)
                                                return;
                                        }
                                    }
                                    else if (iRefFileId == iLatestFileId) //if latest then take Latest
                                    {
                                        iSelRevFileId = iLatestFileId;
                                    }

                                }

                                // CopyOut receives a one-row table: FILE_ID is the chosen file,
                                // while INT_REV_NO is the referenced revision from the input row,
                                // even when the latest file was chosen.
                                DataSet dsDocFileDetail = new DataSet();
                                dsDocFileDetail.Tables.Add();
                                DataRow drDocFileRow = null;

                                dsDocFileDetail.Tables[0].Columns.Add(new DataColumn("IDOC_ID", Type.GetType("System.Int32")));
                                dsDocFileDetail.Tables[0].Columns.Add(new DataColumn("FILE_ID", Type.GetType("System.Int32")));
                                dsDocFileDetail.Tables[0].Columns.Add(new DataColumn("INT_REV_NO", Type.GetType("System.Int32")));

                                drDocFileRow = dsDocFileDetail.Tables[0].NewRow();
                                drDocFileRow["IDOC_ID"] = iRefIdocId;
                                drDocFileRow["FILE_ID"] = iSelRevFileId;
                                drDocFileRow["INT_REV_NO"] = iRefIntRevNo;
                                dsDocFileDetail.Tables[0].Rows.Add(drDocFileRow);
                                dsDocFileDetail.Tables[0].AcceptChanges();


                                if (dsDocFileDetail != null && dsDocFileDetail.Tables.Count > 0 && dsDocFileDetail.Tables[0].Rows.Count > 0)
                                {
                                    // CopyOut must return 1; any other value becomes an exception
                                    // whose message is the sErr CopyOut left.
                                    iRetValue = CopyOut(dsDocFileDetail, ref sErr);
                                    if (iRetValue != 1)
                                    {
                                        throw new Exception(sErr);
                                    }
                                }
                            }
                            else if (oDsRefDtls.Tables[0].Rows.Count > 1)
                            {
                                // True means each document keeps the file of its own referenced
                                // version; false means each takes LATEST_FILE_ID, the file
                                // DOC_INFO currently holds.
                                bool bIsFileCheck = false;
                                DataSet dsCurrentDocFileId = new DataSet();
                                // A fresh one-slot array, so the loop starts from a null slot and
                                // builds a single statement.
                                sSQL = new string[1];
                                dsCurrentDocFileId.Tables.Add();
                                DataRow drDocFileRow = null;

                                dsCurrentDocFileId.Tables[0].Columns.Add(new DataColumn("IDOC_ID", Type.GetType("System.Int32")));
                                dsCurrentDocFileId.Tables[0].Columns.Add(new DataColumn("FILE_ID", Type.GetType("System.Int32")));
                                dsCurrentDocFileId.Tables[0].Columns.Add(new DataColumn("INT_REV_NO", Type.GetType("System.Int32")));

                                // Each input row adds one block of SELECTs, and later blocks are
                                // joined with UNION. For example, with the configuration off, rows
                                // (IDOC_ID 10, rev 2, ver 3) and (11, 1, 1) give two three-part
                                // blocks, six SELECTs in one statement.
                                for (int i = 0; i < oDsRefDtls.Tables[0].Rows.Count; i++)
                                {
                                    int.TryParse(oDsRefDtls.Tables[0].Rows[i]["IDOC_ID"].ToString(), out iRefIdocId);
                                    int.TryParse(oDsRefDtls.Tables[0].Rows[i]["INT_REV_NO"].ToString(), out iRefIntRevNo);
                                    int.TryParse(oDsRefDtls.Tables[0].Rows[i]["VERSION_NO"].ToString(), out iRefVersionNo);

                                    // On the first pass the slot is null, so no leading UNION is
                                    // written.
                                    if (sSQL[0] != null && sSQL[0].ToString().Length > 0)
                                        sSQL[0] = sSQL[0] + Environment.NewLine + "                                                    UNION ";

                                    if (iValue == 1)//get latest version and latest revision of the file
                                    {
                                        // IS_LATEST_FILE is 1 for a DOC_INFO row. For a revision
                                        // or version row it is 1 only when that row's FILE_ID
                                        // equals the current DOC_INFO FILE_ID. IDOC_ID is returned
                                        // so result rows can be matched back to input rows.
                                        sSQL[0] = sSQL[0] + Environment.NewLine + string.Format(@"
                                                    SELECT FILE_ID AS LATEST_FILE_ID,VERSION_NO,FILE_ID ,IDOC_ID,
                                                    1 AS IS_LATEST_FILE FROM DOC_INFO 
                                                    WHERE IDOC_ID={0} AND INT_REV_NO={1} 
                                                    UNION SELECT  DI.FILE_ID AS LATEST_FILE_ID,DIR.VERSION_NO,DIR.FILE_ID,DIR.IDOC_ID,
                                                    CASE WHEN DI.FILE_ID = DIR.FILE_ID THEN '1' ELSE '0' END AS IS_LATEST_FILE
                                                    FROM DOC_INFO_REV DIR
                                                    INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIR.IDOC_ID
                                                    WHERE DIR.IDOC_ID={0} AND DIR.INT_REV_NO={1}  ", iRefIdocId, iRefIntRevNo);
                                    }
                                    else
                                    {

                                        // Same tagging as above, but restricted to the exact
                                        // referenced version and extended to DOC_INFO_VER.
                                        sSQL[0] = sSQL[0] + Environment.NewLine + string.Format(@"
                                                    SELECT FILE_ID AS LATEST_FILE_ID,VERSION_NO,FILE_ID ,IDOC_ID,
                                                    1 AS IS_LATEST_FILE FROM DOC_INFO 
                                                    WHERE IDOC_ID={0} AND INT_REV_NO={1}  AND VERSION_NO={2}
                                                    UNION SELECT  DI.FILE_ID AS LATEST_FILE_ID,DIR.VERSION_NO,DIR.FILE_ID,DIR.IDOC_ID,
                                                    CASE WHEN DI.FILE_ID = DIR.FILE_ID THEN '1' ELSE '0' END AS IS_LATEST_FILE
                                                    FROM DOC_INFO_REV DIR
                                                    INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIR.IDOC_ID
                                                    WHERE DIR.IDOC_ID={0} AND DIR.INT_REV_NO={1} AND  DIR.VERSION_NO={2}
                                                    UNION SELECT  DI.FILE_ID AS LATEST_FILE_ID,DIV.VERSION_NO, DIV.FILE_ID ,DIV.IDOC_ID,
                                                    CASE WHEN DI.FILE_ID = DIV.FILE_ID THEN '1' ELSE '0' END AS IS_LATEST_FILE
                                                    FROM DOC_INFO_VER DIV
                                                    INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIV.IDOC_ID
                                                    WHERE DIV.IDOC_ID={0} AND DIV.INT_REV_NO={1} AND DIV.VERSION_NO={2} ", iRefIdocId, iRefIntRevNo, iRefVersionNo);
                                    }
                                }
                                // The prefix is added once after the loop so it heads the whole
                                // statement, like every other query this method passes to GetData.
                                sSQL[0] = "*," + sSQL[0];
                                if (oTools.GetData(oTools.Native, sSQL, ref oDsTemp, ref sErr) == -1)
                                {
                                    throw new Exception(sErr);
                                }
                                if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                                {
                                    // Result rows whose file is not the current one; whether any
                                    // exist decides whether the user is asked.
                                    DataRow[] drFilterOldFile = oDsTemp.Tables[0].Select("IS_LATEST_FILE=0");
                                    if (iValue == 0)//if confiq is disabled then show promt
                                    {
                                        // When every file is current no prompt appears and
                                        // bIsFileCheck stays false, so the latest files are
                                        // copied.
                                        if (drFilterOldFile != null && drFilterOldFile.Length > 0)
                                        {
                                            dRes = System.Windows.Forms.MessageBox.Show("Some of the selected files are old files. Do you want to copy out the latest file ?", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                            if (dRes == DialogResult.No)
                                            {
                                                bIsFileCheck = true;
                                            }
                                            else if (dRes == DialogResult.Yes)
                                            {
                                                bIsFileCheck = false;
                                            }
                                            else if (dRes == DialogResult.Cancel)
                                                return;
                                        }

                                    }
                                    else//if Configuration setting is enabled
                                    {
                                        bIsFileCheck = false;
                                    }



                                    // Each output row takes its IDOC_ID and INT_REV_NO from the
                                    // input row at index i, and its FILE_ID from the query result
                                    // row with the same IDOC_ID (and VERSION_NO when the own file
                                    // is kept).
                                    for (int i = 0; i < oDsRefDtls.Tables[0].Rows.Count; i++)
                                    {
                                        // Input rows with no matching result row are left out of
                                        // the copy; when several rows match, the first is taken.
                                        int.TryParse(oDsRefDtls.Tables[0].Rows[i]["IDOC_ID"].ToString(), out iRefIdocId);
                                        int.TryParse(oDsRefDtls.Tables[0].Rows[i]["VERSION_NO"].ToString(), out iRefVersionNo);
                                        // For example, IDOC_ID 10 and version 3 filter IDOC_ID=10
                                        // AND VERSION_NO=3 when bIsFileCheck is true, and only
                                        // IDOC_ID=10 otherwise.
                                        DataRow[] drMatch = oDsTemp.Tables[0].Select("IDOC_ID=" + iRefIdocId.ToString() + (bIsFileCheck ? " AND VERSION_NO=" + iRefVersionNo.ToString() : ""));
                                        if (drMatch.Length == 0)
                                            continue;
                                        drDocFileRow = dsCurrentDocFileId.Tables[0].NewRow();
                                        drDocFileRow["IDOC_ID"] = oDsRefDtls.Tables[0].Rows[i]["IDOC_ID"];
                                        if (bIsFileCheck)
                                            drDocFileRow["FILE_ID"] = drMatch[0]["FILE_ID"];
                                        else
                                            drDocFileRow["FILE_ID"] = drMatch[0]["LATEST_FILE_ID"];
                                        drDocFileRow["INT_REV_NO"] = oDsRefDtls.Tables[0].Rows[i]["INT_REV_NO"];
                                        dsCurrentDocFileId.Tables[0].Rows.Add(drDocFileRow);
                                        dsCurrentDocFileId.Tables[0].AcceptChanges();
                                    }

                                    // CopyOut is called only if at least one input row found a
                                    // match.
                                    if (dsCurrentDocFileId != null && dsCurrentDocFileId.Tables.Count > 0 && dsCurrentDocFileId.Tables[0].Rows.Count > 0)
                                    {
                                        iRetValue = CopyOut(dsCurrentDocFileId, ref sErr);
                                        if (iRetValue != 1)
                                        {
                                            throw new Exception(sErr);
                                        }
                                    }
                                }
                            }

                            break;
                        // Only checks that the referenced version's file is the file DOC_INFO
                        // currently holds; it opens or changes nothing. A mismatch throws, so the
                        // message reaches the caller in sErr. A match or an empty result ends with
                        // sErr as it was.
                        case (int)NucleusEnumerators.ReferenceOperation.Check_Out:
                            int.TryParse(oDsRefDtls.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iRefIdocId);
                            int.TryParse(oDsRefDtls.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iRefIntRevNo);
                            int.TryParse(oDsRefDtls.Tables[0].Rows[0]["VERSION_NO"].ToString(), out iRefVersionNo);

                            // Same exact-version lookup across DOC_INFO, DOC_INFO_REV and
                            // DOC_INFO_VER as in Get_Latest with the configuration off.
                            sbSql.Append("*,SELECT FILE_ID LATEST_FILE_ID,VERSION_NO,FILE_ID FROM DOC_INFO ");
                            sbSql.Append("WHERE IDOC_ID=" + iRefIdocId.ToString() + " AND INT_REV_NO=" + iRefIntRevNo.ToString() + "  AND VERSION_NO=" + iRefVersionNo.ToString() + " ");
                            sbSql.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIR.VERSION_NO,DIR.FILE_ID FROM DOC_INFO_REV DIR ");
                            sbSql.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIR.IDOC_ID ");
                            sbSql.Append("WHERE DIR.IDOC_ID=" + iRefIdocId.ToString() + " AND DIR.INT_REV_NO=" + iRefIntRevNo.ToString() + " AND  DIR.VERSION_NO=" + iRefVersionNo.ToString() + " ");
                            sbSql.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIV.VERSION_NO, DIV.FILE_ID FROM DOC_INFO_VER DIV ");
                            sbSql.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIV.IDOC_ID ");
                            sbSql.Append("WHERE DIV.IDOC_ID=" + iRefIdocId.ToString() + " AND DIV.INT_REV_NO=" + iRefIntRevNo.ToString() + " AND DIV.VERSION_NO=" + iRefVersionNo.ToString() + " ");

                            sSQL[0] = sbSql.ToString();
                            if (oTools.GetData(oTools.Native, sSQL, ref oDsTemp, ref sErr) == -1)
                            {
                                throw new Exception(sErr);
                            }


                            if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsTemp.Tables[0].Rows[0]["LATEST_FILE_ID"].ToString(), out iLatestFileId);
                                int.TryParse(oDsTemp.Tables[0].Rows[0]["FILE_ID"].ToString(), out iRefFileId);

                                if (iRefFileId != iLatestFileId)
                                {
                                    throw new Exception("Only latest file can be checked-out. Click ‘Get Latest’ to continue.");
                                }
                            }
                            break;
                        // Opens the document details dialog for the referenced document, asking
                        // first whether to show the latest document when the reference is out of
                        // date.
                        case (int)NucleusEnumerators.ReferenceOperation.View:
                            int.TryParse(oDsRefDtls.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iRefIdocId);
                            int.TryParse(oDsRefDtls.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iRefIntRevNo);
                            int.TryParse(oDsRefDtls.Tables[0].Rows[0]["VERSION_NO"].ToString(), out iRefVersionNo);
                            bool bDocumentExists = false;

                            // The wait cursor is set here and not reset in this method.
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            // A failed existence check throws only if it left an error text; a
                            // missing document is then reported separately below.
                            iRetValue = IsDocumentExists(iRefIdocId, ref bDocumentExists, ref sErr);
                            if (iRetValue != 1 && sErr.Length > 0)
                                throw new Exception(sErr);

                            if (bDocumentExists == false)
                                throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700002, true));

                            string sDocumentIntRevNo = string.Empty, sDocumentVersionNo = string.Empty;
                            int ShowLatestDoc = 0;

                            // The form is created before the comparisons so the prompts can set
                            // iCalledForOldRev on it; the using block disposes it on every exit,
                            // including Cancel.
                            using (frmDocDetails oFrmDoc = new frmDocDetails(ref oTools, iRefIdocId, iRefIntRevNo))
                            {
                                // The document's current revision and version are read from
                                // DOC_INFO for comparison with the referenced ones.
                                oTools.GetFieldValue("SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID=" + iRefIdocId.ToString(), ref sDocumentIntRevNo, ref sErr);
                                oTools.GetFieldValue("SELECT VERSION_NO FROM DOC_INFO WHERE IDOC_ID=" + iRefIdocId.ToString(), ref sDocumentVersionNo, ref sErr);
                                // A newer current revision prompts whatever the configuration. For
                                // example, current 5 and referenced 3: Yes shows the latest with
                                // iCalledForOldRev false, No keeps revision 3 with it true.
                                if (oTools.ConvertToInt(sDocumentIntRevNo) > iRefIntRevNo)
                                {

                                    dRes = System.Windows.Forms.MessageBox.Show("This is an old document.Do you want to show the latest document ?", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    if (dRes == DialogResult.Yes)
                                    {
                                        ShowLatestDoc = 1;
                                        oFrmDoc.iCalledForOldRev = false;
                                    }

                                    else if (dRes == DialogResult.No)
                                        oFrmDoc.iCalledForOldRev = true;
                                    else
                                        return;
                                }
                                else if (iValue == 0)
                                {
                                    // Same revision and configuration off: a differing version
                                    // number prompts the same way.
                                    if (Convert.ToInt32(sDocumentVersionNo) != iRefVersionNo)
                                    {
                                        dRes = System.Windows.Forms.MessageBox.Show("This is an old document.Do you want to show the latest document ?", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        if (dRes == DialogResult.Yes)
                                        {
                                            ShowLatestDoc = 1;
                                            oFrmDoc.iCalledForOldRev = false;
                                        }

                                        else if (dRes == DialogResult.No)
                                            oFrmDoc.iCalledForOldRev = true;
                                        else
                                            return;
                                    }
                                }



                                oFrmDoc.bFromRefAttachementTab = true;

                                //it should open with the selected version if latest version config is off and not told to show latest document
                                if (iValue == 1 && ShowLatestDoc == 0)
                                {
                                    if (oTools.ConvertToInt(sDocumentIntRevNo) > iRefIntRevNo)//if this is older rev than latest then set the iCalledForOldRev = true
                                    {
                                        oFrmDoc.iCalledForOldRev = true;
                                    }

                                    // With the configuration on and no Yes answer, the form's
                                    // iMainVerNo becomes the VERSION_NO of the first DOC_INFO or
                                    // DOC_INFO_REV row for the referenced revision, not the
                                    // referenced VERSION_NO. The referenced VERSION_NO is kept
                                    // only if no such row exists.
                                    sSQL = new string[1];
                                    DataSet dsSelRevInfo = new DataSet();

                                    sSQL[0] = string.Format(@"*, select INT_REV_NO,VERSION_NO FROM DOC_INFO WHERE IDOC_ID={0} AND INT_REV_NO={1} 
                                                                            UNION 
                                                                            select INT_REV_NO,VERSION_NO FROM DOC_INFO_REV WHERE IDOC_ID={0} AND INT_REV_NO={1}
                                            ", iRefIdocId, iRefIntRevNo);


                                    if (oTools.GetData(oTools.Native, sSQL, ref dsSelRevInfo, ref sErr) == -1)
                                    {
                                        throw new Exception(sErr);
                                    }
                                    if (dsSelRevInfo != null && dsSelRevInfo.Tables.Count > 0 && dsSelRevInfo.Tables[0].Rows.Count > 0)
                                    {
                                        int.TryParse(dsSelRevInfo.Tables[0].Rows[0]["VERSION_NO"].ToString(), out iRefVersionNo);
                                    }
                                    oFrmDoc.iMainVerNo = iRefVersionNo;

                                }
                                else
                                {
                                    // In every other case, including after a Yes answer,
                                    // iMainVerNo is the referenced version.
                                    oFrmDoc.iMainVerNo = iRefVersionNo;
                                }

                                // The dialog is modal, and the case counts as success once it
                                // closes.
                                oFrmDoc.ShowDialog();
                                iRetValue = 1;
                            }

                            break;
                    }

                    // A result other than 1 raises an error only when sErr holds non-blank text;
                    // otherwise the call ends normally, as it does after Check_Out.
                    if (iRetValue != 1)
                    {
                        if ((sErr.Trim().Length > 0))
                            throw new Exception(sErr);
                    }
                }
            }
            catch (Exception e)
            {
                // A failure while logging is swallowed so the original message still reaches sErr.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
                sErr = e.Message;
            }
        }
        /// <summary>
        /// This method is used to create the refence document data table
        /// </summary>
        /// <param name="oDsRefDtls">Input&Output parameter</param>
        public void CreateReferenceDocumentDataset(ref DataSet oDsRefDtls)
        {
            // Whatever oDsRefDtls held is replaced, not extended, and the new table has no rows;
            // an exception is swallowed and may leave a partly built table.
            try
            {
                oDsRefDtls = new DataSet();
                oDsRefDtls.Tables.Add();

                // IDOC_ID, INT_REV_NO, VERSION_NO and REF_IDOC_ID are the columns
                // ReferenceDocumentOperations reads; SHEET_NO and DOC_NO are not read there.
                oDsRefDtls.Tables[0].Columns.Add("IDOC_ID", typeof(Int32));
                oDsRefDtls.Tables[0].Columns.Add("SHEET_NO", typeof(Int32));
                oDsRefDtls.Tables[0].Columns.Add("DOC_NO", typeof(string));
                oDsRefDtls.Tables[0].Columns.Add("INT_REV_NO", typeof(Int32));
                oDsRefDtls.Tables[0].Columns.Add("VERSION_NO", typeof(Int32));
                oDsRefDtls.Tables[0].Columns.Add("REF_IDOC_ID", typeof(Int32));
                oDsRefDtls.Tables[0].AcceptChanges();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns 1 only when the gateway reports Success, with oDsSelFileType filled by the
        /// gateway. ObjectNotAvailable gives -1 with rsErr set to a fixed prefix plus the gateway's
        /// text. Any other code gives -1 with rsErr unchanged, and an exception during the call
        /// gives -1 with its message.
        /// </summary>
        public int GetRestrictedFileTypes(ref DataSet oDsSelFileType, int iObjectId, NucleusEnumerators.Document.Objects ObjectType, NucleusEnumerators.Document.ObjectSubType ObjectSubType, ref string rsErr)
        {
            int iRetVal = -1;
            string sSQL = string.Empty;
            // The gateway writes into this local string, which reaches rsErr only for
            // ObjectNotAvailable.
            string sErr = string.Empty;
            // A new gateway is built from oTools on every call.
            Nucleus_GateWay.cDocument objDocDBGateway = new Nucleus_GateWay.cDocument(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus eReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Unknown; ;
            try
            {
                eReturnCode = objDocDBGateway.GetRestrictedFileTypes(iObjectId, ObjectType, ObjectSubType, ref oDsSelFileType, ref sErr);
                if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Success)
                    iRetVal = 1;
                else if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.ObjectNotAvailable)
                {
                    rsErr = "Unable to fetch Restriction File Types. " + sErr;
                    iRetVal = -1;
                }
                return iRetVal;
            }
            catch (Exception e)
            {
                rsErr = e.Message;
                return -1;
            }
        }

        #endregion
    }
}
