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
        /// Checks which selected documents have association links of the given type, and asks the
        /// user whether to continue when some do not. Links found at the selected internal
        /// revision, or at other revisions if the user accepts, are merged into oDsSelectedAssoDoc
        /// by IDOC_ID. Returns Error on a data or runtime failure, DoNotProceed if the user
        /// declines, and Proceed otherwise.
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
                // The first query matches each selected document at its own internal revision. Its
                // rows make up table 0 of the result.
                sbQry.Append("*, SELECT LINK_OBJECT_ID,DOC_ID_ASSO,LINK_OBJECT_INT_REV_NO,LINK_OBJECT_VER_NO,COUNT(LINK_OBJECT_ID) CNT FROM DOC_INFO_ASSO");
                // The -999 seed clause lets every later term start with " OR ", so the query stays
                // valid even when no documents are selected.
                sbQry.Append(" WHERE (LINK_OBJECT_ID = -999 AND LINK_OBJECT_INT_REV_NO =-999 ");
                // Building a query with latest selected document.
                for (int iCount = 0; iCount < oDsSelectedAssoDoc.Tables[0].Rows.Count; iCount++)
                {
                    iMax = -1;
                    iIntRev = -1;
                    // If a value cannot be parsed, TryParse leaves 0 in the output, not -1, and
                    // that 0 goes into the filter.
                    int.TryParse(oDsSelectedAssoDoc.Tables[0].Rows[iCount]["IDOC_ID"].ToString(), out iMax);
                    int.TryParse(oDsSelectedAssoDoc.Tables[0].Rows[iCount]["INT_REV_NO"].ToString(), out iIntRev);
                    sbQry.Append(" OR LINK_OBJECT_ID =" + iMax.ToString() + " AND LINK_OBJECT_INT_REV_NO =" + iIntRev.ToString());
                }
                sbQry.Append(") AND ASSOCIATION_TYPE=" + iAttachment_Type.ToString());
                sbQry.Append(" GROUP BY LINK_OBJECT_ID,LINK_OBJECT_INT_REV_NO,LINK_OBJECT_VER_NO,DOC_ID_ASSO ");
                lstQueries.Add(sbQry.ToString());
                sbQry.Clear();
                // The second query matches on document id alone, at any revision. Its rows become
                // table 1 and are used further down to find links on other revisions.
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
                iDataCount = oTools.GetData(oTools.Native, aTemp, ref dsAsso, ref sErr);
                if (iDataCount == -1)
                {
                    return oReturn;
                }
                // This is reached when neither query found anything. sErr gets a message for the
                // type, but the result is still Proceed. A type other than 1, 11, 10 or 6 leaves
                // sErr unchanged.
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
                    iResult = dsAsso.Tables[0].Rows.Count;
                }
                // Remove replicate from output data table  and take latest revision of document 
                List<int> lstDupl = dsAsso.Tables[0].AsEnumerable().Select(row => row.Field<int>("LINK_OBJECT_ID")).Distinct().ToList();
                if (lstDupl != null && lstDupl.Count > 0)
                {
                    iVr = 0;
                    ds = dsAsso.Clone();
                    // When the loop ends, iResult equals the number of distinct ids found at the
                    // selected revision. This count is what the check below compares against.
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
                // Fewer distinct ids than selected rows means some selected documents have no link
                // at their selected internal revision. This assumes each IDOC_ID appears only once
                // in the selection.
                if (iResult < oDsSelectedAssoDoc.Tables[0].Rows.Count)
                {
                    string sMissingIDocid = string.Empty;
                    // Despite the name, this holds the ids that were found. It is used below to
                    // exclude them.
                    sMissingIDocid = string.Join(",", dsAsso.Tables[0].AsEnumerable().Select(r => r.Field<int>("LINK_OBJECT_ID")));

                    if (dsAsso != null && dsAsso.Tables.Count > 0 && dsAsso.Tables[1].Rows.Count > 0)
                    {
                        if (sMissingIDocid != null && sMissingIDocid.Length > 0)
                        {
                            // These are links that exist only on revisions other than the selected
                            // one.
                            drForSelection = dsAsso.Tables[1].Select(" LINK_OBJECT_ID not in (" + sMissingIDocid + ")", "LINK_OBJECT_ID ASC");
                            if (drForSelection != null && drForSelection.Length > 0)
                                dtRepllicate = drForSelection.CopyToDataTable();
                        }
                        else
                        {
                            // Nothing matched at the selected revision, so every any-revision link
                            // is a candidate.
                            dtRepllicate = dsAsso.Tables[1].Copy();
                        }
                    }

                    if (dtRepllicate != null && dtRepllicate.Rows.Count > 0)
                    {
                        DataSet dsDoc = new DataSet();
                        DataTable dtDoc = new DataTable();
                        drForSelection = null;
                        sMissingIDocid = string.Join(",", dtRepllicate.AsEnumerable().Select(r => r.Field<int>("LINK_OBJECT_ID")));
                        // Maps the other-revision ids back to the selected rows so the dialog can
                        // show their document details.
                        drForSelection = oDsSelectedAssoDoc.Tables[0].Select(" IDOC_ID  in (" + sMissingIDocid + ") ");
                        if (drForSelection != null && drForSelection.Length > 0)
                        {
                            dtDoc = drForSelection.CopyToDataTable();
                            if (dtDoc == null || dtDoc.Rows.Count == 0)
                            {
                                return oReturn;
                            }
                            dsDoc.Tables.Add(dtDoc);
                            // Keeps distinct document number, genealogy and revision rows, then
                            // renames the columns to the headers shown in the dialog.
                            dtDoc = dsDoc.Tables[0].DefaultView.ToTable(true, new string[] { "DOC_NO", "GENEALOGY_STRING", "REV_NO_VALUE" });
                            dsDoc = new DataSet();
                            dsDoc.Tables.Add(dtDoc);
                            if (dsDoc.Tables[0].Columns.Contains("DOC_NO")) dsDoc.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";
                            if (dsDoc.Tables[0].Columns.Contains("GENEALOGY_STRING")) dsDoc.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                            if (dsDoc.Tables[0].Columns.Contains("REV_NO_VALUE")) dsDoc.Tables[0].Columns["REV_NO_VALUE"].ColumnName = "Internal Revision Number";
                        }

                        // Asks the user whether to take the links that exist on other revisions.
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

                        // A "No" answer stops the whole operation with DoNotProceed.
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
                                    // For each id, the highest internal revision and the highest
                                    // version are worked out separately. If no single row holds
                                    // both maxima, the Select below finds nothing and no row is
                                    // imported for that id.
                                    List<int> lstDupl1 = dtRepllicate.AsEnumerable().Select(row => row.Field<int>("LINK_OBJECT_ID")).Distinct().ToList();
                                    if (lstDupl1 != null && lstDupl1.Count > 0)
                                    {
                                        iVr = 0;
                                        int iRev = 0;
                                        DataTable dtvr = new DataTable();
                                        // ds is only cloned here if the exact-revision pass did
                                        // not already create it, so table 0 always keeps the
                                        // query's schema.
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
                                                    iVr = dtvr.AsEnumerable().Select(row => row.Field<int>("LINK_OBJECT_VER_NO")).Max();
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
                    // If no link was gathered in either pass, the method returns with the current
                    // result, and nothing is merged into the selection.
                    if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    {
                        return oReturn;
                    }
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        iResult = ds.Tables[0].Rows.Count;
                    }
                    // This runs after the other-revision links are added. Any selected document
                    // still without a link is listed as a failure.
                    if (iResult < oDsSelectedAssoDoc.Tables[0].Rows.Count)
                    {
                        DataSet dsDocMiss = new DataSet();
                        DataTable dtDocMiss = new DataTable();
                        drForSelection = null;
                        string sIDocidFound = string.Join(",", ds.Tables[0].AsEnumerable().Select(r => r.Field<int>("LINK_OBJECT_ID")));
                        // sIDocidFound cannot be empty here, because ds has at least one row, so
                        // the "not in" list is always valid.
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
                                // The expression column gives every row the same constant reason
                                // text, which is then renamed for display.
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

                        // For these failures a "No" answer returns DoNotProceed without setting
                        // sErr. Any other answer continues with the documents that were found.
                        if (frmMessageDetails.bNoclick)
                        {
                            oReturn = ActionReturn.DoNotProceed;
                            return oReturn;
                        }
                        oReturn = ActionReturn.Proceed;
                    }
                    else
                    {
                        oReturn = ActionReturn.Proceed;
                    }
                }
                else
                {
                    oReturn = ActionReturn.Proceed;
                }

                if (ds != null && ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Columns.Contains("LINK_OBJECT_ID"))
                    {
                        // The column is renamed to IDOC_ID and set as the key so that Merge
                        // matches link rows to the selected rows by document id, not by appending
                        // them.
                        ds.Tables[0].Columns["LINK_OBJECT_ID"].ColumnName = "IDOC_ID";
                        ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["IDOC_ID"] };
                    }
                }
                if (oDsSelectedAssoDoc != null && oDsSelectedAssoDoc.Tables.Count > 0)
                {
                    if (ds.Tables[0].Columns.Contains("IDOC_ID"))
                    {
                        // With primary keys on both tables, Merge updates the matching selected
                        // rows and adds the link columns such as DOC_ID_ASSO and CNT to them.
                        oDsSelectedAssoDoc.Tables[0].PrimaryKey = new DataColumn[] { oDsSelectedAssoDoc.Tables[0].Columns["IDOC_ID"] };
                    }
                    oDsSelectedAssoDoc.Tables[0].Merge(ds.Tables[0]);
                }
                return oReturn;
            }
            catch (Exception e)
            {
                // sErr carries the exception text back to the caller. Logging failures are
                // swallowed so the Error result still returns.
                sErr = e.Message;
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
        /// Loads the association-type-4 file links for each row in oDsSpec, matched on id, internal
        /// revision and version. A document with no link gets a placeholder row with DOC_ID_ASSO 0,
        /// FILE_ID 0 and NO_SPECTER 1. Returns the GetData result, or 0 after an exception.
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
                // The inner joins drop a link if its file, document or genealogy row is missing,
                // so that document is given a placeholder instead.
                sb.Append("*,SELECT DOC_ID_ASSO,DOC_INFO_ASSO.FILE_ID,DOC_NO,DOC_DESCRIPTION,FILE_INDEX.ORIGINAL_F_NAME,LINK_OBJECT_ID,GENEALOGY_STRING FROM DOC_INFO_ASSO ");
                sb.Append(" INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_ASSO.FILE_ID ");
                sb.Append(" INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID=DOC_INFO_ASSO.LINK_OBJECT_ID ");
                sb.Append(" INNER JOIN GENEALOGY ON GENEALOGY.GENO_KEY=DOC_INFO.GENO_KEY ");
                // The -999 seed keeps the OR chain valid for an empty input table.
                sb.Append(" WHERE  (LINK_OBJECT_ID = -999 AND LINK_OBJECT_INT_REV_NO =-999 ");
                for (int iCount = 0; iCount < oDsSpec.Tables[0].Rows.Count; iCount++)
                {
                    iIDoc_Id = -1;
                    iIntRevNo = -1;
                    iVertNo = -1;
                    // A blank revision or version parses to 0 and is matched as 0.
                    int.TryParse(oDsSpec.Tables[0].Rows[iCount]["IDOC_ID"].ToString(), out iIDoc_Id);
                    int.TryParse(oDsSpec.Tables[0].Rows[iCount]["LINK_OBJECT_INT_REV_NO"].ToString(), out iIntRevNo);
                    int.TryParse(oDsSpec.Tables[0].Rows[iCount]["LINK_OBJECT_VER_NO"].ToString(), out iVertNo);
                    sb.Append(" OR LINK_OBJECT_ID =" + iIDoc_Id.ToString() + " ");
                    if (oDsSpec.Tables[0].Rows[iCount]["LINK_OBJECT_INT_REV_NO"].ToString().Length > 0) sb.Append(" AND LINK_OBJECT_INT_REV_NO =" + iIntRevNo.ToString() + " AND LINK_OBJECT_VER_NO=" + iVertNo.ToString());
                    else sb.Append(" AND LINK_OBJECT_INT_REV_NO =" + iIntRevNo.ToString() + " AND LINK_OBJECT_VER_NO=" + iVertNo.ToString());
                }
                sb.Append(") AND ASSOCIATION_TYPE=" + 4.ToString());
                querys[0] = sb.ToString();
                iResult = oTools.GetData(oTools.Native, querys, ref oDsSpecter, ref errMsg);
                // Only 1 counts as success. Any other value is shown to the user and returned
                // unchanged, without placeholders.
                if (iResult != 1)
                {
                    MessageBox.Show(errMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return iResult;
                }
                // Starting the list with -999 keeps "not in (...)" valid when the query returned
                // no rows.
                sMissSpecter = "IDOC_ID not in (-999";
                foreach (DataRow dr in oDsSpecter.Tables[0].Rows)
                {
                    sMissSpecter = sMissSpecter + "," + dr["LINK_OBJECT_ID"]?.ToString();
                }
                sMissSpecter = sMissSpecter + ")";
                // These are the input documents with no matching link row.
                DataRow[] drMissSpecter = oDsSpec.Tables[0].Select(sMissSpecter);
                oDsSpecter.AcceptChanges();
                // The flag column is added after the fetch, so real rows hold null and only
                // placeholders hold 1.
                oDsSpecter.Tables[0].Columns.Add("NO_SPECTER", typeof(System.Int32));
                oDsSpecter.AcceptChanges();
                if (drMissSpecter.Length > 0)
                {
                    foreach (DataRow dr in drMissSpecter)
                    {
                        DataRow oDr = oDsSpecter.Tables[0].NewRow();
                        // Here IDOC_ID must be an integer; a value that cannot be converted throws
                        // and ends up in the catch block.
                        oDr["LINK_OBJECT_ID"] = Convert.ToInt32(dr["IDOC_ID"].ToString());
                        oDr["DOC_ID_ASSO"] = 0;
                        oDr["DOC_NO"] = dr["DOC_NO"].ToString();
                        oDr["DOC_DESCRIPTION"] = dr["DOC_DESCRIPTION"].ToString();
                        oDr["GENEALOGY_STRING"] = dr["GENEALOGY_STRING"].ToString();
                        // ORIGINAL_F_NAME is optional in the input here. When it is absent, the
                        // placeholder keeps a null file name.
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
        /// Same as GetSpectreId, but the association type comes from the caller and placeholder
        /// rows are flagged with NO_ASSO_DOC = 1.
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
                // The -999 seed keeps the OR chain valid for an empty input table.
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
                // Only 1 counts as success. Any other value is shown to the user and returned
                // without adding placeholders.
                if (iResult != 1)
                {
                    MessageBox.Show(errMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return iResult;
                }
                // Starting the list with -999 keeps "not in (...)" valid when the query returned
                // no rows.
                sMissAssoDoc = "IDOC_ID not in (-999";
                foreach (DataRow dr in oDsAssoDoc.Tables[0].Rows)
                {
                    sMissAssoDoc = sMissAssoDoc + "," + dr["LINK_OBJECT_ID"]?.ToString();
                }
                sMissAssoDoc = sMissAssoDoc + ")";
                DataRow[] drMissAssoDoc = oDsAsso.Tables[0].Select(sMissAssoDoc);
                oDsAssoDoc.AcceptChanges();
                // The flag column is added after the fetch, so real rows hold null and only
                // placeholders hold 1.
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
                        // Unlike GetSpectreId, this requires an ORIGINAL_F_NAME column in the
                        // input. If it is missing, the exception is shown and the method returns
                        // the earlier GetData result.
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
    }
}
