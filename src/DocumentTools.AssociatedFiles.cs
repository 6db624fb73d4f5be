/*
 * Reads and writes document-to-file associations in DOC_INFO_ASSO. GetDocumenHavingAssoDocCount
 * finds the association of one type to use for each selected document. It asks the user through
 * frmMessageDetails about documents matched only on another revision or not at all. It then merges
 * the chosen rows into the caller's table, whose IDOC_ID, LINK_OBJECT_INT_REV_NO and
 * LINK_OBJECT_VER_NO columns GetSpectreId and GetAssoDocId later query. Get_Associated gives an
 * empty row template that SaveAssociated fills, storing files and inserting or replacing
 * associations with history in DOC_INFO_ASSO_VER. Other methods open, create, stamp or attach
 * specter and comment files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;

using Utilities;
using WMsg;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region "Public Methods"
        /// <summary>
        /// Returns Proceed when the caller may go on, DoNotProceed when the user declines a dialog,
        /// and Error on a failed query or an exception, with the message in sErr.
        /// oDsSelectedAssoDoc.Tables[0] must have IDOC_ID, INT_REV_NO, DOC_NO, GENEALOGY_STRING and
        /// REV_NO_VALUE, and it receives the chosen association columns by merge.
        /// </summary>
        public ActionReturn GetDocumenHavingAssoDocCount(ref DataSet oDsSelectedAssoDoc, int iAttachment_Type, ref string sErr)
        {
            DataRow[] drForSelection = null;
            int iResult = 0;
            int iDataCount = 0;
            int iMax = -1;
            int iIntRev = -1;
            string stemp = string.Empty;
            int iVr = 0;
            string[] aTemp = new string[1];
            System.Text.StringBuilder sbQry = new System.Text.StringBuilder();
            List<string> lstQueries;
            DataTable dtAssoDoc = new DataTable();
            DataTable dtRepllicate = new DataTable();
            DataSet ds = new DataSet();
            DataSet dsAsso = new DataSet();
            ActionReturn oReturn = ActionReturn.Error;
            try
            {
                lstQueries = new List<String>();
                // The first query keeps only associations on each selected document's own internal
                // revision; CNT counts the rows in each group of id, revision, version and
                // DOC_ID_ASSO.
                sbQry.Append("*, SELECT LINK_OBJECT_ID,DOC_ID_ASSO,LINK_OBJECT_INT_REV_NO,LINK_OBJECT_VER_NO,COUNT(LINK_OBJECT_ID) CNT FROM DOC_INFO_ASSO");
                // The -999 pair opens the OR chain so each selected row can append its own " OR
                // ..." term; with no selected rows only that pair is tested. AND binds tighter
                // than OR, so each appended id and revision form one term.
                sbQry.Append(" WHERE (LINK_OBJECT_ID = -999 AND LINK_OBJECT_INT_REV_NO =-999 ");
                // Building a query with latest selected document.
                for (int iCount = 0; iCount < oDsSelectedAssoDoc.Tables[0].Rows.Count; iCount++)
                {
                    iMax = -1;
                    iIntRev = -1;
                    // int.TryParse sets 0, not the -1 assigned above, when the cell is empty or
                    // not a number, so such a row adds a term for id 0 and revision 0.
                    int.TryParse(oDsSelectedAssoDoc.Tables[0].Rows[iCount]["IDOC_ID"].ToString(), out iMax);
                    int.TryParse(oDsSelectedAssoDoc.Tables[0].Rows[iCount]["INT_REV_NO"].ToString(), out iIntRev);
                    sbQry.Append(" OR LINK_OBJECT_ID =" + iMax.ToString() + " AND LINK_OBJECT_INT_REV_NO =" + iIntRev.ToString());
                }
                sbQry.Append(") AND ASSOCIATION_TYPE=" + iAttachment_Type.ToString());
                sbQry.Append(" GROUP BY LINK_OBJECT_ID,LINK_OBJECT_INT_REV_NO,LINK_OBJECT_VER_NO,DOC_ID_ASSO ");
                lstQueries.Add(sbQry.ToString());
                sbQry.Clear();
                // The second query drops the revision test, so its rows, which become Tables[1] of
                // the result, cover every revision of the selected ids; it serves the documents
                // the first query misses.
                sbQry.Append("*, SELECT LINK_OBJECT_ID,DOC_ID_ASSO,LINK_OBJECT_INT_REV_NO,LINK_OBJECT_VER_NO,COUNT(LINK_OBJECT_ID) CNT FROM DOC_INFO_ASSO");
                sbQry.Append(" WHERE (LINK_OBJECT_ID = -999 AND LINK_OBJECT_INT_REV_NO =-999 ");
                for (int iCount = 0; iCount < oDsSelectedAssoDoc.Tables[0].Rows.Count; iCount++)
                {
                    iMax = -1;
                    int.TryParse(oDsSelectedAssoDoc.Tables[0].Rows[iCount]["IDOC_ID"].ToString(), out iMax);
                    sbQry.Append(" OR LINK_OBJECT_ID =" + iMax.ToString());
                }
                sbQry.Append(") AND ASSOCIATION_TYPE=" + iAttachment_Type.ToString());
                sbQry.Append(" GROUP BY LINK_OBJECT_ID,LINK_OBJECT_INT_REV_NO,LINK_OBJECT_VER_NO,DOC_ID_ASSO ");
                lstQueries.Add(sbQry.ToString());
                sbQry.Clear();
                aTemp = new string[lstQueries.Count];
                lstQueries.CopyTo(aTemp);
                // Both queries run in one call and come back as dsAsso.Tables[0] and Tables[1] in
                // list order; -1 means the call failed, and Error is returned with sErr as GetData
                // left it.
                iDataCount = oTools.GetData(oTools.Native, aTemp, ref dsAsso, ref sErr);
                if (iDataCount == -1)
                {
                    return oReturn;
                }
                // With no association on any revision, the type's own message goes into sErr and
                // the method still returns Proceed; types other than 1, 11, 10 and 6 leave sErr as
                // it was.
                if (dsAsso == null || dsAsso.Tables.Count == 0 || (dsAsso.Tables[0].Rows.Count==0 && dsAsso.Tables[1].Rows.Count==0))
                {
                    switch (iAttachment_Type)
                    {
                        case 1:
                            sErr = MsgManager.GetMessage("M_17442");
                            break;
                        case 11:
                            sErr = MsgManager.GetMessage("M_17447");
                            break;
                        case 10:
                            sErr = MsgManager.GetMessage("M_17452");
                            break;
                        case 6:
                            sErr = MsgManager.GetMessage("M_17457");
                            break;
                    }
                    oReturn = ActionReturn.Proceed;
                    return oReturn;
                }
                if (dsAsso.Tables[0].Rows.Count > 0)
                {
                    // iResult first holds the row count of Tables[0]; the loop below reuses it as
                    // its counter.
                    iResult = dsAsso.Tables[0].Rows.Count;
                }
                // Remove replicate from output data table  and take latest revision of document 
                List<int> lstDupl = dsAsso.Tables[0].AsEnumerable().Select(row => row.Field<int>("LINK_OBJECT_ID")).Distinct().ToList();
                if (lstDupl != null && lstDupl.Count > 0)
                {
                    iVr = 0;
                    // Clone copies only the schema of both tables, so ds starts with empty tables
                    // and the chosen rows are imported into ds.Tables[0].
                    ds = dsAsso.Clone();
                    // After this loop iResult equals the number of distinct ids found on the
                    // selected revisions; with no rows the loop does not run and iResult stays 0.
                    for (iResult = 0; iResult < lstDupl.Count; iResult++)
                    {
                        drForSelection = dsAsso.Tables[0].Select("LINK_OBJECT_ID=" + lstDupl[iResult].ToString());
                        if (drForSelection != null && drForSelection.Length > 0)
                        {
                            dtAssoDoc = drForSelection.CopyToDataTable();
                            if (dtAssoDoc != null && dtAssoDoc.Rows.Count > 0)
                            {
                                //get the maximum version no.
                                iVr = dtAssoDoc.AsEnumerable().Select(row => row.Field<int>("LINK_OBJECT_VER_NO")).Max();
                                // Example: rows for id 5 with versions 1 and 3 leave only a
                                // version 3 row, the first one Select returns if several share
                                // that version.
                                drForSelection = dtAssoDoc.Select("LINK_OBJECT_ID=" + lstDupl[iResult].ToString() + "  and LINK_OBJECT_VER_NO =" + iVr.ToString());
                                if (drForSelection != null && drForSelection.Length > 0)
                                {
                                    ds.Tables[0].ImportRow(drForSelection[0]);
                                    ds.AcceptChanges();
                                }
                            }
                        }
                    }
                }
                // Fewer distinct ids than selected rows means some selected documents have no
                // association of this type on their own revision.
                if (iResult < oDsSelectedAssoDoc.Tables[0].Rows.Count)
                {
                    string sMissingIDocid = string.Empty;
                    // Holds the ids found on the selected revisions, comma separated; it is empty
                    // when Tables[0] has no rows.
                    sMissingIDocid = string.Join(",", dsAsso.Tables[0].AsEnumerable().Select(r => r.Field<int>("LINK_OBJECT_ID")));

                    if (dsAsso != null && dsAsso.Tables.Count > 0 && dsAsso.Tables[1].Rows.Count > 0)
                    {
                        if (sMissingIDocid != null && sMissingIDocid.Length > 0)
                        {
                            // Tables[1] rows whose ids were not found above belong to documents
                            // that have this association only on other revisions; they are sorted
                            // by id.
                            drForSelection = dsAsso.Tables[1].Select(" LINK_OBJECT_ID not in (" + sMissingIDocid + ")", "LINK_OBJECT_ID ASC");
                            if (drForSelection != null && drForSelection.Length > 0)
                                dtRepllicate = drForSelection.CopyToDataTable();
                        }
                        else
                        {
                            // When nothing was found on the selected revisions, every Tables[1]
                            // row qualifies, and copying avoids a filter with an empty "not in ()"
                            // list.
                            dtRepllicate = dsAsso.Tables[1].Copy();
                        }
                    }

                    if (dtRepllicate != null && dtRepllicate.Rows.Count > 0)
                    {
                        DataSet dsDoc = new DataSet();
                        DataTable dtDoc = new DataTable();
                        drForSelection = null;
                        // The ids in dtRepllicate pick the matching selected rows, which the
                        // dialog lists.
                        sMissingIDocid = string.Join(",", dtRepllicate.AsEnumerable().Select(r => r.Field<int>("LINK_OBJECT_ID")));
                        drForSelection = oDsSelectedAssoDoc.Tables[0].Select(" IDOC_ID  in (" + sMissingIDocid + ") ");
                        if (drForSelection != null && drForSelection.Length > 0)
                        {
                            dtDoc = drForSelection.CopyToDataTable();
                            if (dtDoc == null || dtDoc.Rows.Count == 0)
                            {
                                return oReturn;
                            }
                            dsDoc.Tables.Add(dtDoc);
                            // ToTable with distinct set to true keeps one row per document number,
                            // genealogy and revision value, so a document selected twice is listed
                            // once.
                            dtDoc = dsDoc.Tables[0].DefaultView.ToTable(true, new string[] { "DOC_NO", "GENEALOGY_STRING", "REV_NO_VALUE" });
                            dsDoc = new DataSet();
                            dsDoc.Tables.Add(dtDoc);
                            // The renames give the dialog grid readable headings; Contains guards
                            // each one.
                            if (dsDoc.Tables[0].Columns.Contains("DOC_NO")) dsDoc.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";
                            if (dsDoc.Tables[0].Columns.Contains("GENEALOGY_STRING")) dsDoc.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                            if (dsDoc.Tables[0].Columns.Contains("REV_NO_VALUE")) dsDoc.Tables[0].Columns["REV_NO_VALUE"].ColumnName = "Internal Revision Number";
                        }

                        // The question dialog lists these documents; its message and UIFrom depend
                        // on the association type, and any other type leaves both unset.
                        Utilities.frmMessageDetails frmMessageDetails = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);

                        switch (iAttachment_Type)
                        {
                            case 1:
                                frmMessageDetails.sShowMessage = MsgManager.GetMessage("M_17443") + "\r\n" + MsgManager.GetMessage("M_17444");
                                frmMessageDetails.UIFrom = "Documents with comments";
                                break;
                            case 11:
                                frmMessageDetails.sShowMessage = MsgManager.GetMessage("M_17448") + "\r\n" + MsgManager.GetMessage("M_17449");
                                frmMessageDetails.UIFrom = "Documents with client comments";
                                break;
                            case 10:
                                frmMessageDetails.sShowMessage = MsgManager.GetMessage("M_17453") + "\r\n" + MsgManager.GetMessage("M_17454");
                                frmMessageDetails.UIFrom = "Documents with squad check comments";
                                break;
                            case 6:
                                frmMessageDetails.sShowMessage = MsgManager.GetMessage("M_17458") + "\r\n" + MsgManager.GetMessage("M_17459");
                                frmMessageDetails.UIFrom = "Documents with Related Files";
                                break;
                        }
                        frmMessageDetails.oDsValues = dsDoc;
                        frmMessageDetails.BringToFront();
                        frmMessageDetails.ShowDialog();

                        // bNoclick set by the dialog means the user declined; the method stops
                        // with DoNotProceed and the M_9011 message.
                        if (frmMessageDetails.bNoclick)
                        {
                            oReturn = ActionReturn.DoNotProceed;
                            sErr = MsgManager.GetMessage("M_9011");
                            return oReturn;
                        }
                        else
                        {
                            if (!frmMessageDetails.DialogResult.Equals("OK"))
                            {
                                oReturn = ActionReturn.DoNotProceed;
                                sErr = MsgManager.GetMessage("M_9011");
                                return oReturn;
                            }
                            else
                            {
                                if (frmMessageDetails.DialogResult.Equals("OK"))
                                {
                                    oReturn = ActionReturn.Proceed;
                                    // For each id, the highest internal revision is found first,
                                    // then the highest version within that revision, so the
                                    // Select below finds the latest row for that id.
                                    List<int> lstDupl1 = dtRepllicate.AsEnumerable().Select(row => row.Field<int>("LINK_OBJECT_ID")).Distinct().ToList();
                                    if (lstDupl1 != null && lstDupl1.Count > 0)
                                    {
                                        iVr = 0;
                                        int iRev = 0;
                                        DataTable dtvr = new DataTable();
                                        // ds has no tables when Tables[0] gave no ids, because it
                                        // was then never cloned; cloning here gives ImportRow a
                                        // target table.
                                        if ((ds == null || ds.Tables.Count == 0) && dsAsso.Tables.Count > 0)
                                            ds = dsAsso.Clone();
                                        for (iResult = 0; iResult < lstDupl1.Count; iResult++)
                                        {
                                            drForSelection = dtRepllicate.Select("LINK_OBJECT_ID=" + lstDupl1[iResult].ToString());
                                            if (drForSelection != null && drForSelection.Length > 0)
                                            {
                                                dtvr = drForSelection.CopyToDataTable();
                                                if (dtvr != null && dtvr.Rows.Count > 0)
                                                {
                                                    //get the maximum version no.
                                                    iRev = dtvr.AsEnumerable().Select(row => row.Field<int>("LINK_OBJECT_INT_REV_NO")).Max();
                                                    // Example: rows for id 7 at (rev 1, ver 4) and (rev
                                                    // 2, ver 1) give iRev 2 and iVr 1, so the revision 2
                                                    // row is taken although revision 1 has a higher
                                                    // version.
                                                    iVr = dtvr.AsEnumerable().Where(row => row.Field<int>("LINK_OBJECT_INT_REV_NO") == iRev).Select(row => row.Field<int>("LINK_OBJECT_VER_NO")).Max();
                                                    drForSelection = dtRepllicate.Select("LINK_OBJECT_ID=" + lstDupl1[iResult].ToString() + "  and LINK_OBJECT_INT_REV_NO=" + iRev.ToString() + " and LINK_OBJECT_VER_NO =" + iVr.ToString());
                                                    if (drForSelection != null && drForSelection.Length > 0)
                                                    {
                                                        if (ds != null && dsAsso.Tables.Count > 0 && dsAsso.Tables[0].Rows.Count > 0)
                                                        {
                                                            ds.Tables[0].ImportRow(drForSelection[0]);
                                                            ds.AcceptChanges();
                                                        }
                                                        else
                                                        {
                                                            ds.Tables[0].ImportRow(drForSelection[0]);
                                                            ds.AcceptChanges();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    // When no association row was chosen at all, the method returns oReturn as set
                    // so far, which is still Error unless the dialog path above set Proceed.
                    if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    {
                        return oReturn;
                    }
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // iResult now counts the rows chosen across both passes.
                        iResult = ds.Tables[0].Rows.Count;
                    }
                    // Still fewer than selected: the remaining documents have no association of
                    // this type on any revision, or none was taken for them above.
                    if (iResult < oDsSelectedAssoDoc.Tables[0].Rows.Count)
                    {
                        DataSet dsDocMiss = new DataSet();
                        DataTable dtDocMiss = new DataTable();
                        drForSelection = null;
                        // ds holds at least one row here, so this id list is never empty and the
                        // "not in" filter is well formed.
                        string sIDocidFound = string.Join(",", ds.Tables[0].AsEnumerable().Select(r => r.Field<int>("LINK_OBJECT_ID")));
                        drForSelection = oDsSelectedAssoDoc.Tables[0].Select(" IDOC_ID not in (" + sIDocidFound + ") ");
                        if (drForSelection != null && drForSelection.Length > 0)
                        {
                            dtDocMiss = drForSelection.CopyToDataTable();
                            if (dtDocMiss == null || dtDocMiss.Rows.Count == 0)
                            {
                                return oReturn;
                            }
                            dsDocMiss.Tables.Add(dtDocMiss);
                            dtDocMiss = dsDocMiss.Tables[0].DefaultView.ToTable(true, new string[] { "DOC_NO", "GENEALOGY_STRING", "REV_NO_VALUE" });
                            dsDocMiss = new DataSet();
                            dsDocMiss.Tables.Add(dtDocMiss);
                            if (dsDocMiss.Tables[0].Columns.Contains("DOC_NO")) dsDocMiss.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";
                            if (dsDocMiss.Tables[0].Columns.Contains("GENEALOGY_STRING")) dsDocMiss.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                            if (dsDocMiss.Tables[0].Columns.Contains("REV_NO_VALUE")) dsDocMiss.Tables[0].Columns["REV_NO_VALUE"].ColumnName = "Internal Revision Number";
                        }
                        Utilities.frmMessageDetails frmMessageDetails = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);

                        switch (iAttachment_Type)
                        {
                            case 1:
                                frmMessageDetails.sShowMessage = MsgManager.GetMessage("M_17445");
                                frmMessageDetails.UIFrom = "Documents with comments";
                                // Columns.Add with an expression made of a quoted literal creates
                                // a computed column that shows the same reason text on every row.
                                if (!dsDocMiss.Tables[0].Columns.Contains("REASON_FOR_FAILURE")) dsDocMiss.Tables[0].Columns.Add("REASON_FOR_FAILURE", typeof(System.String), "'The document do not have any comment files attached to it.'");
                                if (dsDocMiss.Tables[0].Columns.Contains("REASON_FOR_FAILURE")) dsDocMiss.Tables[0].Columns["REASON_FOR_FAILURE"].ColumnName = "Reason for Failure";
                                break;
                            case 11:
                                frmMessageDetails.sShowMessage = MsgManager.GetMessage("M_17450");
                                frmMessageDetails.UIFrom = "Documents with client comments";
                                if (!dsDocMiss.Tables[0].Columns.Contains("REASON_FOR_FAILURE")) dsDocMiss.Tables[0].Columns.Add("REASON_FOR_FAILURE", typeof(System.String), "'The document do not have any client comment files attached to it.'");
                                if (dsDocMiss.Tables[0].Columns.Contains("REASON_FOR_FAILURE")) dsDocMiss.Tables[0].Columns["REASON_FOR_FAILURE"].ColumnName = "Reason for Failure";
                                break;
                            case 10:
                                frmMessageDetails.sShowMessage = MsgManager.GetMessage("M_17455");
                                frmMessageDetails.UIFrom = "Documents with squad check comments";
                                if (!dsDocMiss.Tables[0].Columns.Contains("REASON_FOR_FAILURE")) dsDocMiss.Tables[0].Columns.Add("REASON_FOR_FAILURE", typeof(System.String), "'The document do not have any squad check comment files attached to it.'");
                                if (dsDocMiss.Tables[0].Columns.Contains("REASON_FOR_FAILURE")) dsDocMiss.Tables[0].Columns["REASON_FOR_FAILURE"].ColumnName = "Reason for Failure";
                                break;
                            case 6:
                                frmMessageDetails.sShowMessage = MsgManager.GetMessage("M_17460");
                                frmMessageDetails.UIFrom = "Documents with related files";
                                if (!dsDocMiss.Tables[0].Columns.Contains("REASON_FOR_FAILURE")) dsDocMiss.Tables[0].Columns.Add("REASON_FOR_FAILURE", typeof(System.String), "'The document do not have any related files attached to it.'");
                                if (dsDocMiss.Tables[0].Columns.Contains("REASON_FOR_FAILURE")) dsDocMiss.Tables[0].Columns["REASON_FOR_FAILURE"].ColumnName = "Reason for Failure";
                                break;
                        }
                        frmMessageDetails.oDsValues = dsDocMiss;
                        frmMessageDetails.BringToFront();
                        frmMessageDetails.ShowDialog();

                        // Unlike the first dialog, declining here sets no sErr; any other close
                        // counts as Proceed.
                        if (frmMessageDetails.bNoclick)
                        {
                            oReturn = ActionReturn.DoNotProceed;
                            return oReturn;
                        }
                        oReturn = ActionReturn.Proceed;
                    }
                    else
                    {
                        // Every selected document already has a chosen association.
                        oReturn = ActionReturn.Proceed;
                    }
                }
                else
                {
                    // Each selected document was found on its own revision in the first pass.
                    oReturn = ActionReturn.Proceed;
                }

                if (ds != null && ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Columns.Contains("LINK_OBJECT_ID"))
                    {
                        // Renaming the column to IDOC_ID and keying on it lets Merge match each
                        // chosen association row with the caller's row for the same document.
                        ds.Tables[0].Columns["LINK_OBJECT_ID"].ColumnName = "IDOC_ID";
                        ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["IDOC_ID"] };
                    }
                }
                if (oDsSelectedAssoDoc != null && oDsSelectedAssoDoc.Tables.Count > 0)
                {
                    if (ds.Tables[0].Columns.Contains("IDOC_ID"))
                    {
                        // DataTable.Merge with its default MissingSchemaAction.Add updates caller
                        // rows with the same IDOC_ID. It also adds ds columns the caller's table
                        // lacks, such as LINK_OBJECT_INT_REV_NO, LINK_OBJECT_VER_NO, DOC_ID_ASSO
                        // and CNT, which GetSpectreId and GetAssoDocId read.
                        oDsSelectedAssoDoc.Tables[0].PrimaryKey = new DataColumn[] { oDsSelectedAssoDoc.Tables[0].Columns["IDOC_ID"] };
                    }
                    oDsSelectedAssoDoc.Tables[0].Merge(ds.Tables[0]);
                }
                return oReturn;
            }
            catch (Exception e)
            {
                sErr = e.Message;
                // ErrorLog has its own try so a logging failure cannot replace the original error;
                // the method then returns Error with sErr holding the exception text.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                oReturn = ActionReturn.Error;
            }
            return oReturn;
        }

        /// <summary>
        /// Loads the specter associations (type 4) of the documents in oDsSpec.Tables[0] into
        /// oDsSpecter, on the revision and version each row names. It appends a placeholder row
        /// flagged NO_SPECTER = 1 for each document that has none. Returns GetData's result, 1 on
        /// success; a failed query or an exception is shown in a message box.
        /// </summary>
        public Int32 GetSpectreId(DataSet oDsSpec, ref DataSet oDsSpecter)
        {
            int iResult = 0;
            int iIDoc_Id = -1;
            int iIntRevNo = -1;
            int iVertNo = -1;
            string[] querys = new string[1];
            string sMissSpecter = string.Empty;
            StringBuilder sb = new StringBuilder();
            String errMsg = "";
            try
            {
                // The inner joins drop associations whose file, document or genealogy row is
                // absent, so those documents end up among the placeholders.
                sb.Append("*,SELECT DOC_ID_ASSO,DOC_INFO_ASSO.FILE_ID,DOC_NO,DOC_DESCRIPTION,FILE_INDEX.ORIGINAL_F_NAME,LINK_OBJECT_ID,GENEALOGY_STRING FROM DOC_INFO_ASSO ");
                sb.Append(" INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_ASSO.FILE_ID ");
                sb.Append(" INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID=DOC_INFO_ASSO.LINK_OBJECT_ID ");
                sb.Append(" INNER JOIN GENEALOGY ON GENEALOGY.GENO_KEY=DOC_INFO.GENO_KEY ");
                sb.Append(" WHERE  (LINK_OBJECT_ID = -999 AND LINK_OBJECT_INT_REV_NO =-999 ");
                for (int iCount = 0; iCount < oDsSpec.Tables[0].Rows.Count; iCount++)
                {
                    iIDoc_Id = -1;
                    iIntRevNo = -1;
                    iVertNo = -1;
                    int.TryParse(oDsSpec.Tables[0].Rows[iCount]["IDOC_ID"].ToString(), out iIDoc_Id);
                    // Empty revision or version cells parse to 0 through TryParse, so such a row
                    // asks for revision 0 and version 0.
                    int.TryParse(oDsSpec.Tables[0].Rows[iCount]["LINK_OBJECT_INT_REV_NO"].ToString(), out iIntRevNo);
                    int.TryParse(oDsSpec.Tables[0].Rows[iCount]["LINK_OBJECT_VER_NO"].ToString(), out iVertNo);
                    sb.Append(" OR LINK_OBJECT_ID =" + iIDoc_Id.ToString() + " ");
                    if (oDsSpec.Tables[0].Rows[iCount]["LINK_OBJECT_INT_REV_NO"].ToString().Length > 0) sb.Append(" AND LINK_OBJECT_INT_REV_NO =" + iIntRevNo.ToString() + " AND LINK_OBJECT_VER_NO=" + iVertNo.ToString());
                    else sb.Append(" AND LINK_OBJECT_INT_REV_NO =" + iIntRevNo.ToString() + " AND LINK_OBJECT_VER_NO=" + iVertNo.ToString());
                }
                sb.Append(") AND ASSOCIATION_TYPE=" + 4.ToString());
                querys[0] = sb.ToString();
                // Any result but 1 is shown with GetData's message and returned before
                // oDsSpecter's table is used.
                iResult = oTools.GetData(oTools.Native, querys, ref oDsSpecter, ref errMsg);
                if (iResult != 1)
                {
                    MessageBox.Show(errMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return iResult;
                }
                // The -999 seed keeps the filter valid when no specter was found, and then every
                // input row counts as missing. Example: found ids 5 and 9 give "IDOC_ID not in
                // (-999,5,9)".
                sMissSpecter = "IDOC_ID not in (-999";
                foreach (DataRow dr in oDsSpecter.Tables[0].Rows)
                {
                    sMissSpecter = sMissSpecter + "," + dr["LINK_OBJECT_ID"]?.ToString();
                }
                sMissSpecter = sMissSpecter + ")";
                DataRow[] drMissSpecter = oDsSpec.Tables[0].Select(sMissSpecter);
                oDsSpecter.AcceptChanges();
                // NO_SPECTER is added after loading, so fetched rows keep it null and only
                // placeholders get 1.
                oDsSpecter.Tables[0].Columns.Add("NO_SPECTER", typeof(System.Int32));
                oDsSpecter.AcceptChanges();
                if (drMissSpecter.Length > 0)
                {
                    foreach (DataRow dr in drMissSpecter)
                    {
                        // Placeholders use DOC_ID_ASSO 0 and FILE_ID 0 and copy the document's
                        // text columns from the input row; ORIGINAL_F_NAME is copied only when the
                        // input has that column.
                        DataRow oDr = oDsSpecter.Tables[0].NewRow();
                        oDr["LINK_OBJECT_ID"] = Convert.ToInt32(dr["IDOC_ID"].ToString());
                        oDr["DOC_ID_ASSO"] = 0;
                        oDr["DOC_NO"] = dr["DOC_NO"].ToString();
                        oDr["DOC_DESCRIPTION"] = dr["DOC_DESCRIPTION"].ToString();
                        oDr["GENEALOGY_STRING"] = dr["GENEALOGY_STRING"].ToString();
                        if (dr.Table.Columns.Contains("ORIGINAL_F_NAME")) oDr["ORIGINAL_F_NAME"] = dr["ORIGINAL_F_NAME"].ToString();
                        oDr["NO_SPECTER"] = 1;
                        oDr["FILE_ID"] = 0;
                        oDsSpecter.Tables[0].Rows.Add(oDr);
                        oDsSpecter.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch { }
            }
            return iResult;
        }

        /// <summary>
        /// Works like GetSpectreId but for association type iAsso_Type, and flags documents without
        /// such an association with NO_ASSO_DOC = 1. Its placeholder copies ORIGINAL_F_NAME from
        /// the input row, so the input table needs that column.
        /// </summary>
        public Int32 GetAssoDocId(DataSet oDsAsso, ref DataSet oDsAssoDoc, int iAsso_Type)
        {
            int iResult = 0;
            int iIDoc_Id = -1;
            int iIntRevNo = -1;
            int iVertNo = -1;
            string[] querys = new string[1];
            string sMissAssoDoc = string.Empty;
            StringBuilder sb = new StringBuilder();
            String errMsg = "";
            try
            {
                sb.Append("*,SELECT DOC_ID_ASSO,DOC_INFO_ASSO.FILE_ID,DOC_NO,DOC_DESCRIPTION,FILE_INDEX.ORIGINAL_F_NAME,LINK_OBJECT_ID,GENEALOGY_STRING FROM DOC_INFO_ASSO ");
                sb.Append(" INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_ASSO.FILE_ID ");
                sb.Append(" INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID=DOC_INFO_ASSO.LINK_OBJECT_ID ");
                sb.Append(" INNER JOIN GENEALOGY ON GENEALOGY.GENO_KEY=DOC_INFO.GENO_KEY ");
                sb.Append(" WHERE  (LINK_OBJECT_ID = -999 AND LINK_OBJECT_INT_REV_NO =-999 ");
                for (int iCount = 0; iCount < oDsAsso.Tables[0].Rows.Count; iCount++)
                {
                    iIDoc_Id = -1;
                    iIntRevNo = -1;
                    iVertNo = -1;
                    int.TryParse(oDsAsso.Tables[0].Rows[iCount]["IDOC_ID"].ToString(), out iIDoc_Id);
                    int.TryParse(oDsAsso.Tables[0].Rows[iCount]["LINK_OBJECT_INT_REV_NO"].ToString(), out iIntRevNo);
                    int.TryParse(oDsAsso.Tables[0].Rows[iCount]["LINK_OBJECT_VER_NO"].ToString(), out iVertNo);
                    sb.Append(" OR LINK_OBJECT_ID =" + iIDoc_Id.ToString() + " ");
                    if (oDsAsso.Tables[0].Rows[iCount]["LINK_OBJECT_INT_REV_NO"].ToString().Length > 0) sb.Append(" AND LINK_OBJECT_INT_REV_NO =" + iIntRevNo.ToString() + " AND LINK_OBJECT_VER_NO=" + iVertNo.ToString());
                    else sb.Append(" AND LINK_OBJECT_INT_REV_NO =" + iIntRevNo.ToString() + " AND LINK_OBJECT_VER_NO=" + iVertNo.ToString());
                }
                sb.Append(") AND ASSOCIATION_TYPE=" + iAsso_Type.ToString());
                querys[0] = sb.ToString();
                iResult = oTools.GetData(oTools.Native, querys, ref oDsAssoDoc, ref errMsg);
                if (iResult != 1)
                {
                    MessageBox.Show(errMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return iResult;
                }
                // The same "not in (-999, ...)" filter as in GetSpectreId finds the input rows
                // that have no fetched association.
                sMissAssoDoc = "IDOC_ID not in (-999";
                foreach (DataRow dr in oDsAssoDoc.Tables[0].Rows)
                {
                    sMissAssoDoc = sMissAssoDoc + "," + dr["LINK_OBJECT_ID"]?.ToString();
                }
                sMissAssoDoc = sMissAssoDoc + ")";
                DataRow[] drMissAssoDoc = oDsAsso.Tables[0].Select(sMissAssoDoc);
                oDsAssoDoc.AcceptChanges();
                oDsAssoDoc.Tables[0].Columns.Add("NO_ASSO_DOC", typeof(System.Int32));
                oDsAssoDoc.AcceptChanges();
                if (drMissAssoDoc.Length > 0)
                {
                    foreach (DataRow dr in drMissAssoDoc)
                    {
                        DataRow oDr = oDsAssoDoc.Tables[0].NewRow();
                        oDr["LINK_OBJECT_ID"] = Convert.ToInt32(dr["IDOC_ID"].ToString());
                        oDr["DOC_ID_ASSO"] = 0;
                        oDr["DOC_NO"] = dr["DOC_NO"].ToString();
                        oDr["DOC_DESCRIPTION"] = dr["DOC_DESCRIPTION"].ToString();
                        oDr["GENEALOGY_STRING"] = dr["GENEALOGY_STRING"].ToString();
                        oDr["ORIGINAL_F_NAME"] = dr["ORIGINAL_F_NAME"].ToString();
                        oDr["NO_ASSO_DOC"] = 1;
                        oDr["FILE_ID"] = 0;
                        oDsAssoDoc.Tables[0].Rows.Add(oDr);
                        oDsAssoDoc.AcceptChanges();
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, " ", "DocumentTools", " Document");
                }
                catch { }
            }
            return iResult;
        }
        #endregion

        #region Associated files

        /// <summary>
        /// The empty table of an association (DOC_INFO_ASSO with the file name) that the callers
        /// fill with one row per file to attach. 1 = success, -1 = failure.
        /// </summary>
        public int Get_Associated(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                // WHERE 1 = 0 returns no rows but the full column set, including the
                // LINK_OBJECT_REV_NO alias that SaveAssociated falls back to and ORIGINAL_F_NAME
                // from the left join.
                if (RunSql("SELECT A.*, A.LINK_OBJECT_INT_REV_NO AS LINK_OBJECT_REV_NO, F.ORIGINAL_F_NAME FROM DOC_INFO_ASSO A " +
                           "LEFT JOIN FILE_INDEX F ON F.FILE_ID = A.FILE_ID WHERE 1 = 0", ref roDs, ref rsErr) != 1)
                    throw new Exception(rsErr);
                // A DataColumn's DataType can be changed only while the table holds no data, so
                // the change is made on this empty result.
                roDs.Tables[0].Columns["LINK_OBJECT_TYPE"].DataType = typeof(string);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// Puts the file sFilePath into the vault and records each row of roDs.Tables[0] as an
        /// association of its document with that file (DOC_ID_ASSO and FILE_ID are filled in).
        /// 1 = success, -1 = failure.
        /// </summary>
        public int Add_Associated(string sFilePath, ref DataSet roDs, ref string rsErr)
        {
            // bReplace is false, so each row is inserted as a new association.
            return SaveAssociated(sFilePath, ref roDs, false, Shared.NucleusEnumerators.Document.DocumentType.ATTACHMENT, ref rsErr);
        }

        /// <summary>
        /// As Add_Associated, for squad check comments: the file is kept as a squad check comment.
        /// </summary>
        public int Add_AssociatedForSquardCheck(string sFilePath, ref DataSet roDs, ref string rsErr)
        {
            return SaveAssociated(sFilePath, ref roDs, false, Shared.NucleusEnumerators.Document.DocumentType.SQUADCHKCOMMENT, ref rsErr);
        }

        /// <summary>
        /// Replaces the file of the association of the same type and name on the same document
        /// with sFilePath; the old file is kept in DOC_INFO_ASSO_VER. 1 = success, -1 = failure.
        /// </summary>
        public int Replace_Associated(string sFilePath, ref DataSet roDs, ref string rsErr)
        {
            // bReplace is true: an existing association with the same document, type and file name
            // is updated, and a new one is inserted when none matches.
            return SaveAssociated(sFilePath, ref roDs, true, Shared.NucleusEnumerators.Document.DocumentType.ATTACHMENT, ref rsErr);
        }

        /// <summary>
        /// For each row of roDs.Tables[0], stores sFilePath in the vault, picks a revision and
        /// version, and then either versions and updates an existing association or inserts a new
        /// one. DOC_ID_ASSO and FILE_ID are written back to the row. Any failure ends the loop and
        /// returns -1 with rsErr set.
        /// </summary>
        private int SaveAssociated(string sFilePath, ref DataSet roDs, bool bReplace, Shared.NucleusEnumerators.Document.DocumentType eDocType, ref string rsErr)
        {
            DataSet oDs = null;
            int iFileId = -1, iAssoId = -1, iVer = 0;
            string sName = string.Empty;
            try
            {
                // The file is checked once up front; an empty row set then saves nothing and
                // returns 1.
                if (!System.IO.File.Exists(sFilePath)) throw new Exception("The file '" + sFilePath + "' does not exist.");
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                foreach (DataRow oDr in roDs.Tables[0].Rows)
                {
                    iFileId = -1;
                    // The file is saved again for each row, so every row gets its own FILE_ID.
                    if (oFileManager.Save(ref iFileId, sFilePath, ref rsErr, false, eDocType) != 1) throw new Exception(rsErr);
                    // The row's ORIGINAL_F_NAME is used when present and non-empty; otherwise the
                    // file's own name is used, so "C:\in\spec.pdf" gives "spec.pdf".
                    sName = oDr.Table.Columns.Contains("ORIGINAL_F_NAME") && oDr["ORIGINAL_F_NAME"].ToString().Length > 0 ? oDr["ORIGINAL_F_NAME"].ToString() : System.IO.Path.GetFileName(sFilePath);
                    // The chosen name is written to FILE_INDEX only when the row has that column.
                    if (oDr.Table.Columns.Contains("ORIGINAL_F_NAME"))
                        RunSql("UPDATE FILE_INDEX SET ORIGINAL_F_NAME = @p1 WHERE FILE_ID = @p0 RETURNING FILE_ID", ref oDs, ref rsErr, iFileId, sName);
                    int iDocId = Convert.ToInt32(oDr["LINK_OBJECT_ID"]);
                    // The revision comes from LINK_OBJECT_INT_REV_NO, then from the
                    // LINK_OBJECT_REV_NO alias, and below from DOC_INFO.INT_REV_NO when it is
                    // still null or empty.
                    object oRev = oDr["LINK_OBJECT_INT_REV_NO"] != DBNull.Value ? oDr["LINK_OBJECT_INT_REV_NO"] : (oDr.Table.Columns.Contains("LINK_OBJECT_REV_NO") ? oDr["LINK_OBJECT_REV_NO"] : DBNull.Value);
                    oDs = null;
                    if (RunSql("SELECT INT_REV_NO, VERSION_NO FROM DOC_INFO WHERE IDOC_ID = @p0", ref oDs, ref rsErr, iDocId) != 1) throw new Exception(rsErr);
                    // A document missing from DOC_INFO ends the save with message M_9099.
                    if (oDs.Tables[0].Rows.Count == 0) throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700002, true));
                    if (oRev == DBNull.Value || oRev.ToString().Length == 0) oRev = oDs.Tables[0].Rows[0]["INT_REV_NO"];
                    // The version falls back the same way, to DOC_INFO.VERSION_NO.
                    object oVer = oDr["LINK_OBJECT_VER_NO"] == DBNull.Value || oDr["LINK_OBJECT_VER_NO"].ToString().Length == 0 ? oDs.Tables[0].Rows[0]["VERSION_NO"] : oDr["LINK_OBJECT_VER_NO"];
                    iAssoId = -1;
                    if (bReplace)
                    {
                        // Finds the newest association of this document and type whose file has
                        // the same original name; only that one is replaced.
                        object oId = RunScalar("SELECT A.DOC_ID_ASSO FROM DOC_INFO_ASSO A INNER JOIN FILE_INDEX F ON F.FILE_ID = A.FILE_ID WHERE A.LINK_OBJECT_ID = @p0 " +
                                               "AND A.ASSOCIATION_TYPE = @p1 AND F.ORIGINAL_F_NAME = @p2 ORDER BY A.DOC_ID_ASSO DESC LIMIT 1", ref rsErr, iDocId, oTools.ConvertToInt(oDr["ASSOCIATION_TYPE"].ToString()), sName);
                        // No match, or a DBNull, leaves iAssoId at -1, so a new association is
                        // inserted instead.
                        if (oId != null && oId != DBNull.Value) iAssoId = Convert.ToInt32(oId);
                    }
                    if (iAssoId > 0)
                    {
                        // The next history number is 0 + 1 = 1 for a first replacement, and 3 when
                        // versions 1 and 2 exist.
                        iVer = Convert.ToInt32(RunScalar("SELECT COALESCE(MAX(ASSO_VER_NO), 0) + 1 FROM DOC_INFO_ASSO_VER WHERE DOC_ID_ASSO = @p0", ref rsErr, iAssoId));
                        oDs = null;
                        // The current association is copied to history before the update below
                        // overwrites FILE_ID, so the history row keeps the old file; CREATED_BY
                        // and CREATED_ON carry over, and the editor is the login name.
                        if (RunSql("INSERT INTO DOC_INFO_ASSO_VER (DOC_ID_ASSO, FILE_ID, ASSO_VER_NO, ASSOC_PURPOSE, LINK_OBJECT_INT_REV_NO, CREATED_BY, CREATED_ON, LAST_EDITED_BY, LAST_EDITED_ON) " +
                                   "SELECT DOC_ID_ASSO, FILE_ID, @p1, ASSOC_PURPOSE, LINK_OBJECT_INT_REV_NO, CREATED_BY, CREATED_ON, @p2, now() FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @p0 RETURNING DOC_ID_ASSO", ref oDs, ref rsErr, iAssoId, iVer, oTools.LoginName) != 1)
                            throw new Exception(rsErr);
                        // The association then points at the new file with the row's revision and
                        // version.
                        if (RunSql("UPDATE DOC_INFO_ASSO SET FILE_ID = @p1, LINK_OBJECT_INT_REV_NO = @p2, LINK_OBJECT_VER_NO = @p3, LAST_EDITED_BY = @p4, LAST_EDITED_ON = now() WHERE DOC_ID_ASSO = @p0 RETURNING DOC_ID_ASSO",
                                   ref oDs, ref rsErr, iAssoId, iFileId, Convert.ToInt32(oRev), Convert.ToInt32(oVer), oTools.LoginName) != 1)
                            throw new Exception(rsErr);
                    }
                    else
                    {
                        // A new DOC_ID_ASSO comes from the NEXT_DOC_ID_ASSO counter in
                        // SYS_COUNTERS, and it is also stored as ASSO_ID because both use @p0.
                        if (oTools.GetNextID("NEXT_DOC_ID_ASSO", "SYS_COUNTERS", ref iAssoId, ref rsErr) != 1) throw new Exception(rsErr);
                        oDs = null;
                        // LINK_OBJECT_TYPE is stored as '0'; null ASSOC_PURPOSE and DESCRIPTION go
                        // as null, and RUN_ID, ROUTING_ID and ROUTING_SUB_ID come through AssoId.
                        if (RunSql("INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, ASSO_ID, LINK_OBJECT_ID, LINK_OBJECT_TYPE, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_VER_NO, ASSOCIATION_TYPE, FILE_ID, " +
                                   "ASSOC_PURPOSE, DESCRIPTION, RUN_ID, ROUTING_ID, ROUTING_SUB_ID, CREATED_BY, CREATED_ON) VALUES (@p0, @p0, @p1, '0', @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, now()) RETURNING DOC_ID_ASSO",
                                   ref oDs, ref rsErr, iAssoId, iDocId, Convert.ToInt32(oRev), Convert.ToInt32(oVer), oTools.ConvertToInt(oDr["ASSOCIATION_TYPE"].ToString()), iFileId,
                                   oDr["ASSOC_PURPOSE"] == DBNull.Value ? null : oDr["ASSOC_PURPOSE"].ToString(), oDr["DESCRIPTION"] == DBNull.Value ? null : oDr["DESCRIPTION"].ToString(),
                                   AssoId(oDr, "RUN_ID"), AssoId(oDr, "ROUTING_ID"), AssoId(oDr, "ROUTING_SUB_ID"), oTools.LoginName) != 1)
                            throw new Exception(rsErr);
                    }
                    // Writing the ids back shows the caller which association and file each row
                    // got; AcceptChanges after the loop then clears the rows' modified state.
                    oDr["DOC_ID_ASSO"] = iAssoId;
                    oDr["FILE_ID"] = iFileId;
                }
                roDs.AcceptChanges();
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// Returns the column value converted by oTools.ConvertToInt, or null when the column is
        /// missing or the cell is empty or DBNull, whose text is empty.
        /// </summary>
        private object AssoId(DataRow oDr, string sColumn)
        {
            return oDr.Table.Columns.Contains(sColumn) && oDr[sColumn].ToString().Length > 0 ? (object)oTools.ConvertToInt(oDr[sColumn].ToString()) : null;
        }

        /// <summary>
        /// Shows the associated files of document iDocID (its attachments tab in the details).
        /// 1 = success, -1 = failure.
        /// </summary>
        public int View_Associated(int iDocID, ref string rsErr)
        {
            // bAttachmentTab is raised only while Show runs; the finally block resets it even when
            // Show throws, so later calls to Show are not affected.
            bAttachmentTab = true;
            try
            {
                return Show(iDocID, ref rsErr);
            }
            finally
            {
                bAttachmentTab = false;
            }
        }

        /// <summary>
        /// Opens the associated file iAssociatedID (DOC_ID_ASSO, or a FILE_ID of an association)
        /// of document iDocID in the program that shows its type. 1 = success, -1 = failure.
        /// </summary>
        public int ViewAssociatedDocument(int iDocID, int iAssociatedID, int iAssociationType, bool bCalledForOldRev, ref string rsErr)
        {
            DataSet oDs = null;
            string sTarget = string.Empty;
            try
            {
                // iAssociatedID may be a DOC_ID_ASSO or a FILE_ID of this document's associations;
                // with several matches, the newest DOC_ID_ASSO comes first and is used.
                if (RunSql("SELECT A.FILE_ID, F.ORIGINAL_F_NAME FROM DOC_INFO_ASSO A INNER JOIN FILE_INDEX F ON F.FILE_ID = A.FILE_ID " +
                           "WHERE A.LINK_OBJECT_ID = @p0 AND (A.DOC_ID_ASSO = @p1 OR A.FILE_ID = @p1) ORDER BY A.DOC_ID_ASSO DESC", ref oDs, ref rsErr, iDocID, iAssociatedID) != 1)
                    throw new Exception(rsErr);
                if (oDs.Tables[0].Rows.Count == 0) throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700002, true));
                // Prefixing FILE_ID keeps files with the same name apart in the temp folder:
                // FILE_ID 42 named "a.pdf" becomes "42_a.pdf" there.
                sTarget = System.IO.Path.Combine(System.IO.Path.GetTempPath(), oDs.Tables[0].Rows[0]["FILE_ID"].ToString() + "_" + oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                // A FileManager.Copy result below 1 counts as failure.
                if (oFileManager.Copy(Convert.ToInt32(oDs.Tables[0].Rows[0]["FILE_ID"]), sTarget, ref rsErr, 0) < 1) throw new Exception(rsErr);
                // Process.Start on a file path opens it with the program registered for its
                // extension.
                System.Diagnostics.Process.Start(sTarget);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// The text of an association status of a document (DOC_INFO.ASSOCIATION_STATUS).
        /// </summary>
        public void GetAssociatedDocumentStatus(int iStatus, ref string rsStatus)
        {
            // Any status other than 1, 2 or 3 gives an empty string.
            switch (iStatus)
            {
                case 1: rsStatus = "Attached"; break;
                case 2: rsStatus = "Replaced"; break;
                case 3: rsStatus = "Outdated"; break;
                default: rsStatus = string.Empty; break;
            }
        }

        /// <summary>
        /// The specter (PDF rendition) of document iDocId: roDs.Tables[0] gets its FILE_ID,
        /// ORIGINAL_F_NAME and LINK_OBJECT_VER_NO. When the document has none, a PDF that is itself the document's file
        /// is recorded as its specter. Returns ReturnCode_Nucleus.Succeeded (1) or -1.
        /// </summary>
        public int CreateSpecter(int iDocId, ref DataSet roDs, ref string rsErr)
        {
            // Type 4 marks a specter association, the same type GetSpectreId queries.
            int iSpecterType = 4;
            try
            {
                roDs = new DataSet();
                // Only a specter on the document's current INT_REV_NO counts, and the newest one
                // is taken.
                string sSql = "SELECT F.FILE_ID, F.ORIGINAL_F_NAME, A.LINK_OBJECT_VER_NO FROM DOC_INFO D INNER JOIN DOC_INFO_ASSO A ON A.LINK_OBJECT_ID = D.IDOC_ID AND A.LINK_OBJECT_INT_REV_NO = D.INT_REV_NO " +
                              "INNER JOIN FILE_INDEX F ON F.FILE_ID = A.FILE_ID WHERE D.IDOC_ID = @p0 AND A.ASSOCIATION_TYPE = @p1 ORDER BY A.DOC_ID_ASSO DESC LIMIT 1";
                if (RunSql(sSql, ref roDs, ref rsErr, iDocId, iSpecterType) != 1) throw new Exception(rsErr);
                // An existing specter returns at once, with its row in roDs.
                if (roDs.Tables[0].Rows.Count > 0) return 1;
                DataSet oDs = null;
                if (RunSql("SELECT F.FILE_ID, F.ORIGINAL_F_NAME, D.INT_REV_NO, D.VERSION_NO FROM DOC_INFO D INNER JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = @p0", ref oDs, ref rsErr, iDocId) != 1)
                    throw new Exception(rsErr);
                // The check goes by file name only and ignores case, so "Spec.PDF" qualifies; a
                // document without a file row also ends here.
                if (oDs.Tables[0].Rows.Count == 0 || !oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString().EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                    throw new Exception("No specter can be made for this document here: its file is not a PDF.");
                int iAssoId = -1;
                if (oTools.GetNextID("NEXT_DOC_ID_ASSO", "SYS_COUNTERS", ref iAssoId, ref rsErr) != 1) throw new Exception(rsErr);
                DataRow oDr = oDs.Tables[0].Rows[0];
                DataSet oDsIns = null;
                // The new association points at the document's own FILE_ID with its current
                // revision and version, so the specter shares the document's file.
                if (RunSql("INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, LINK_OBJECT_ID, LINK_OBJECT_TYPE, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_VER_NO, ASSOCIATION_TYPE, FILE_ID, CREATED_BY, CREATED_ON) " +
                           "VALUES (@p0, @p1, '0', @p2, @p3, @p4, @p5, @p6, now()) RETURNING DOC_ID_ASSO", ref oDsIns, ref rsErr, iAssoId, iDocId, oDr["INT_REV_NO"], oDr["VERSION_NO"], iSpecterType, oDr["FILE_ID"], oTools.LoginName) != 1)
                    throw new Exception(rsErr);
                roDs = new DataSet();
                // Running the first query again fills roDs with the same columns the
                // existing-specter path returns.
                if (RunSql(sSql, ref roDs, ref rsErr, iDocId, iSpecterType) != 1) throw new Exception(rsErr);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// Affixes the stamp of the logged-in user (user and date) to the first page of the local
        /// copy sLocalFile of specter iParentFileId, as a text annotation appended to the PDF in an
        /// incremental update. 1 = success, -1 = failure.
        /// </summary>
        public int AffixStamp(int iParentFileId, string sLocalFile, out string rsErr)
        {
            rsErr = string.Empty;
            string sDate = string.Empty;
            // Latin-1 (code page 28591) maps each byte to one char and back, so string lengths
            // equal byte offsets and binary content survives the round trip.
            System.Text.Encoding oLatin1 = System.Text.Encoding.GetEncoding(28591);
            try
            {
                if (!System.IO.File.Exists(sLocalFile)) throw new Exception("The file '" + sLocalFile + "' does not exist.");
                string sPdf = System.IO.File.ReadAllText(sLocalFile, oLatin1);
                // RightToLeft finds the last startxref, which points to the newest cross-reference
                // section that the update must chain to.
                System.Text.RegularExpressions.Match oStart = System.Text.RegularExpressions.Regex.Match(sPdf, @"startxref\s+(\d+)\s+%%EOF\s*$", System.Text.RegularExpressions.RegexOptions.RightToLeft);
                // The file must start with %PDF and end with "startxref <offset> %%EOF"; anything
                // else is refused.
                if (!sPdf.StartsWith("%PDF") || !oStart.Success) throw new Exception("A stamp can be affixed only on a specter file.");
                int iPrev = int.Parse(oStart.Groups[1].Value);
                // Parsing expects a classic "xref ... trailer" table at that offset; a
                // cross-reference stream leaves sTrailer empty and is refused below.
                string sTrailer = System.Text.RegularExpressions.Regex.Match(sPdf.Substring(iPrev), @"^xref.*?trailer\s*<<(.*?)>>\s*startxref", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;
                string sRoot = System.Text.RegularExpressions.Regex.Match(sTrailer, @"/Root\s+\d+\s+\d+\s+R").Value;
                if (sRoot.Length == 0) throw new Exception("This PDF keeps its cross-references in a stream; the stamp cannot be affixed to it.");
                // /Size is one more than the highest object number, so iSize is free for the new
                // annotation object; for example, /Size 12 makes object 12.
                int iSize = int.Parse(System.Text.RegularExpressions.Regex.Match(sTrailer, @"/Size\s+(\d+)").Groups[1].Value);
                System.Text.RegularExpressions.Match oPage = null;
                // Every "n g obj ... endobj" whose body is a dictionary with /Type /Page is
                // tested, and the lookahead excludes /Pages. The first matching object number is
                // kept, and later objects with the same number, which are newer definitions from
                // earlier updates, replace it.
                foreach (System.Text.RegularExpressions.Match oObj in System.Text.RegularExpressions.Regex.Matches(sPdf, @"(\d+)\s+(\d+)\s+obj\s*(.*?)\s*endobj", System.Text.RegularExpressions.RegexOptions.Singleline))
                    if (oObj.Groups[3].Value.StartsWith("<<") && oObj.Groups[3].Value.EndsWith(">>") && System.Text.RegularExpressions.Regex.IsMatch(oObj.Groups[3].Value, @"/Type\s*/Page(?![a-zA-Z])")
                        && (oPage == null || oPage.Groups[1].Value == oObj.Groups[1].Value))
                        oPage = oObj;
                if (oPage == null) throw new Exception("The PDF has no page to stamp.");
                string sPageDict = oPage.Groups[3].Value;
                // /Annots followed by a digit is an indirect reference, whose array lives in
                // another object that this code does not rewrite.
                if (System.Text.RegularExpressions.Regex.IsMatch(sPageDict, @"/Annots\s*\d")) throw new Exception("The page's annotations cannot be extended; the stamp cannot be affixed.");
                // The annotation reference goes first in an inline /Annots array; a page without
                // one gets "/Annots [12 0 R]" placed after its opening "<<", which Substring(2)
                // removes from the rest.
                sPageDict = sPageDict.Contains("/Annots") ? System.Text.RegularExpressions.Regex.Replace(sPageDict, @"/Annots\s*\[", "/Annots [" + iSize + " 0 R ")
                                                          : "<< /Annots [" + iSize + " 0 R]" + sPageDict.Substring(2);
                if (oTools.GetDate(ref sDate, ref rsErr) != 1) throw new Exception(rsErr);
                // Backslashes are escaped before parentheses, because the reverse order would
                // double the backslashes added for the parentheses; the text then fits inside a
                // PDF literal string.
                string sStamp = ("Stamped by " + oTools.LoginName + " on " + sDate).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
                // A newline is prepended when the file does not end with one, so the first new
                // object starts on its own line, and that byte is counted in the offsets.
                System.Text.StringBuilder sbUpdate = new System.Text.StringBuilder(sPdf.EndsWith("\n") ? "" : "\n");
                // Offsets are byte positions in the extended file: with a 1000-byte file that ends
                // in a newline, the page object starts at 1000.
                int iPageOffset = sPdf.Length + sbUpdate.Length;
                sbUpdate.Append(oPage.Groups[1].Value + " " + oPage.Groups[2].Value + " obj\n" + sPageDict + "\nendobj\n");
                int iAnnotOffset = sPdf.Length + sbUpdate.Length;
                // The FreeText annotation sits at the lower left, 36 to 396 across and 36 to 72 up
                // in points. /F 4 sets the Print flag, and /DA draws the text in 12-point
                // Helvetica in red (0.8 0 0).
                sbUpdate.Append(iSize + " 0 obj\n<< /Type /Annot /Subtype /FreeText /Rect [36 36 396 72] /F 4 /DA (/Helv 12 Tf 0.8 0 0 rg) /Contents (" + sStamp + ") >>\nendobj\n");
                int iXref = sPdf.Length + sbUpdate.Length;
                // Two one-entry subsections replace the page object and add the annotation; each
                // entry is a 10-digit offset, a 5-digit generation and "n" with a trailing space,
                // making 20 bytes with the newline.
                sbUpdate.Append("xref\n" + oPage.Groups[1].Value + " 1\n" + iPageOffset.ToString("D10") + " " + int.Parse(oPage.Groups[2].Value).ToString("D5") + " n \n" +
                                iSize + " 1\n" + iAnnotOffset.ToString("D10") + " 00000 n \n");
                // /Prev links to the previous xref section, /Size grows by one for the new object,
                // and startxref points at this new section.
                sbUpdate.Append("trailer\n<< /Size " + (iSize + 1) + " " + sRoot + " /Prev " + iPrev + " >>\nstartxref\n" + iXref + "\n%%EOF\n");
                // Appending leaves the original bytes in place, as an incremental update needs,
                // and the same encoding keeps the computed offsets right.
                System.IO.File.AppendAllText(sLocalFile, sbUpdate.ToString(), oLatin1);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// Removes the signatures recorded on the specters whose file is iParentFileId
        /// (PDF_SIGNATURE), which a new stamped file makes void. 1 = success, -1 = failure.
        /// </summary>
        public int DeleteSignaturesSpectorFile(int iParentFileId, out string rsErr)
        {
            rsErr = string.Empty;
            DataSet oDs = null;
            try
            {
                // The UNION covers current associations and history copies that use this file, so
                // signatures on replaced specters are removed too.
                if (RunSql("DELETE FROM PDF_SIGNATURE WHERE SPECTOR_ID IN (SELECT DOC_ID_ASSO FROM DOC_INFO_ASSO WHERE FILE_ID = @p0 " +
                           "UNION SELECT DOC_ID_ASSO FROM DOC_INFO_ASSO_VER WHERE FILE_ID = @p0) RETURNING SPECTOR_ID", ref oDs, ref rsErr, iParentFileId) != 1)
                    throw new Exception(rsErr);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// Lets the user pick an existing client comment document and attaches its file to
        /// revision iIntRevNo of document iDocID as a client comment (association type 11).
        /// 1 = attached, 0 = nothing picked, -1 = failure.
        /// </summary>
        public int AddExistingClientComment(int iDocID, int iIntRevNo, int iCcId)
        {
            string sErr = string.Empty;
            DataSet oDsDoc = null, oDsAsso = null;
            try
            {
                // Without a given id, Get_Documents supplies one: a failure or no rows returns 0,
                // and only the first row's IDOC_ID is used.
                if (iCcId <= 0)
                {
                    if (Get_Documents(ref oDsDoc, ref sErr, false) != 1 || oDsDoc == null || oDsDoc.Tables.Count == 0 || oDsDoc.Tables[0].Rows.Count == 0)
                        return 0;
                    iCcId = Convert.ToInt32(oDsDoc.Tables[0].Rows[0]["IDOC_ID"]);
                }
                // The picked document's own file becomes the comment file; a missing document or a
                // null FILE_ID shows M_9099.
                object oFileId = RunScalar("SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @p0", ref sErr, iCcId);
                if (oFileId == null || oFileId == DBNull.Value) throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700002, true));
                int iAssoId = -1;
                if (oTools.GetNextID("NEXT_DOC_ID_ASSO", "SYS_COUNTERS", ref iAssoId, ref sErr) != 1) throw new Exception(sErr);
                // INSERT ... SELECT takes VERSION_NO from document iDocID and stores the comment
                // document's id as ASSO_ID; if iDocID does not exist, nothing is inserted and the
                // row count check below returns -1.
                if (RunSql("INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, LINK_OBJECT_ID, LINK_OBJECT_TYPE, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_VER_NO, ASSOCIATION_TYPE, FILE_ID, ASSO_ID, CREATED_BY, CREATED_ON) " +
                           "SELECT @p0, IDOC_ID, '0', @p2, VERSION_NO, 11, @p3, @p4, @p5, now() FROM DOC_INFO WHERE IDOC_ID = @p1 RETURNING DOC_ID_ASSO",
                           ref oDsAsso, ref sErr, iAssoId, iDocID, iIntRevNo, Convert.ToInt32(oFileId), iCcId, oTools.LoginName) != 1)
                    throw new Exception(sErr);
                return oDsAsso.Tables[0].Rows.Count > 0 ? 1 : -1;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user as a warning as well as logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        #endregion
    }
}
