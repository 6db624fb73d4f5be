/*
 * Checks each document row in oDsDocs against a revision-series table and fills in its revision
 * fields or logs why it cannot. The series id taken from the first series row is compared with
 * each document's REV_ID to choose which series to search, and the revision-series combo box can
 * override the internal revision number searched for. Each matching row gets CAN_UPDATE true plus
 * its external and internal revision numbers; each other row gets CAN_UPDATE false and a row in
 * oDtErrors.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Document
{
    public partial class frmDocProperties : System.Windows.Forms.Form
    {
        #region MISC METHODS
        /// <summary>
        /// Returns 1 when the pass completes and -1 when an exception escapes, with its message in
        /// rsErr; bSuccess separately reports whether every document found a match, so a result of
        /// 1 can come with bSuccess false. oDtErrors stays null unless some row fails.
        /// </summary>
        private int ValidateNewGenealogy(ref DataSet oDsDocs, ref bool bSuccess, ref DataTable oDtErrors, DataSet oDsDocRevSeries, ref string rsErr)
        {
            int iRetVal = -1;
            DocumentTools oDocumentTools = null;
            oDtErrors = null;
            bSuccess = true;
            DataRow dRow = null;
            int IRevisionSeriesId = 0;
            int INextInternalRevNo = -1;
            try
            {
                oDocumentTools = new DocumentTools(ref this.oTools);

                // The flag column is added before the loop so every row can be assigned CAN_UPDATE
                // below.
                if (!oDsDocs.Tables[0].Columns.Contains("CAN_UPDATE"))
                    oDsDocs.Tables[0].Columns.Add("CAN_UPDATE", typeof(bool));


                // The series id is read from the first series row only; it stays -1 if the table
                // is empty or the value does not parse.
                int IRevisionSeriesIdParent = -1;
                if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out IRevisionSeriesIdParent);
                }

                foreach (DataRow drowDocs in oDsDocs.Tables[0].Rows)
                {
                    // With no series rows at all, no lookup is possible, so every document gets
                    // this error and is skipped.
                    if (oDsDocRevSeries == null || oDsDocRevSeries.Tables.Count <= 0 ||
                        oDsDocRevSeries.Tables[0].Rows.Count <= 0)
                    {
                        oDocumentTools.CreateErrorLogTable(ref oDtErrors);
                        dRow = oDtErrors.NewRow();
                        dRow["Document Number"] = drowDocs["DOCUMENT_NO"];
                        dRow["Document Description"] = drowDocs["DESCRIPTION"];
                        dRow["Genealogy"] = drowDocs["DOCUMENT_GENEALOGY"];
                        dRow["Error"] =
                            "No internal revision number is defined. Please define next internal revision number before changing the project.";
                        oDtErrors.Rows.Add(dRow);
                        oDtErrors.AcceptChanges();
                        bSuccess = false;
                        continue;
                    }
                    DataRow[] collExcRows = null;
                    try
                    {
                        INextInternalRevNo = -1;
                        IRevisionSeriesId = 0;
                        int.TryParse(drowDocs["REV_ID"].ToString(), out IRevisionSeriesId);
                        if (this.cboRevisionSeriesMap.DataSource != null)
                        {
                            if (this.cboRevisionSeriesMap.Text != string.Empty)
                            {
                                if (this.cboRevisionSeriesMap.SelectedIndex != -1)
                                {
                                    // The combo index is shifted down by one: SelectedIndex 3
                                    // searches internal number 2, while SelectedIndex 0 gives -1
                                    // and falls back to the row's USER_REV_INDEX.
                                    INextInternalRevNo = this.cboRevisionSeriesMap.SelectedIndex - 1;
                                }
                            }
                        }
                        // When the document's series differs from the first series row's, the
                        // lookup uses that series instead: with a first-row series 5, REV_ID 7 and
                        // SelectedIndex 3, the filter becomes "INTERNAL_REV_NO=2 AND
                        // REV_SERIES_ID=5".
                        if (IRevisionSeriesIdParent > 0 && IRevisionSeriesId > 0 && IRevisionSeriesIdParent != IRevisionSeriesId)
                        {
                            if (INextInternalRevNo >= 0)
                                collExcRows = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=" + INextInternalRevNo.ToString() + " AND REV_SERIES_ID=" + IRevisionSeriesIdParent.ToString());
                            else
                                collExcRows = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=" + drowDocs["USER_REV_INDEX"] + " AND REV_SERIES_ID=" + IRevisionSeriesIdParent.ToString());

                        }
                        else
                        {
                            if (IRevisionSeriesId > 0 && INextInternalRevNo >= 0)
                                collExcRows = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=" + INextInternalRevNo.ToString() + " AND REV_SERIES_ID=" + IRevisionSeriesId.ToString());
                            else
                                collExcRows = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=" + drowDocs["USER_REV_INDEX"] + " AND REV_SERIES_ID=" + IRevisionSeriesId.ToString());
                        }
                    }
                    catch
                    {
                    }
                    // Any exception from building or running a filter is swallowed above and
                    // leaves collExcRows null, so that document goes down the failure branch.
                    if (collExcRows != null && collExcRows.Length > 0)
                    {
                        drowDocs["CAN_UPDATE"] = true;
                        drowDocs["REV_NO"] = collExcRows[0]["EXTERNAL_REV_NO"].ToString();
                        drowDocs["REV_NO_INDEX"] = collExcRows[0]["INTERNAL_REV_NO"];
                        // REV_ID is replaced with the matched series id only when the iRev_id
                        // field is not -1.
                        if (iRev_id != -1)
                        {
                            drowDocs["REV_ID"] = collExcRows[0]["REV_SERIES_ID"];
                        }
                    }
                    else
                    {
                        drowDocs["CAN_UPDATE"] = false;
                        // This second lookup only chooses the message: if the document's own
                        // series has any rows, the next internal number is reported as undefined,
                        // otherwise the series are reported as different.
                        collExcRows = oDsDocRevSeries.Tables[0].Select("REV_SERIES_ID=" + IRevisionSeriesId.ToString());
                        oDocumentTools.CreateErrorLogTable(ref oDtErrors);
                        if (oDtErrors != null && oDtErrors.Columns.Count > 0)
                        {
                            dRow = oDtErrors.NewRow();
                            dRow["Document Number"] = drowDocs["DOCUMENT_NO"];
                            dRow["Revision Number"] = drowDocs["REV_NO"];
                            dRow["Document Description"] = drowDocs["DESCRIPTION"];
                            dRow["Genealogy"] = drowDocs["DOCUMENT_GENEALOGY"];
                            if (collExcRows.Length > 0)
                                dRow["Error"] =
                                    "Next internal revision number is not defined.\n Please define next internal revision number before changing the project.";
                            else
                                dRow["Error"] =
                                            "The revision series id specified in the project and genealogy are different";

                            oDtErrors.Rows.Add(dRow);
                            oDtErrors.AcceptChanges();
                        }
                        bSuccess = false;
                    }
                }
                // Accepting changes marks the edited document rows as Unchanged.
                oDsDocs.Tables[0].AcceptChanges();
                iRetVal = 1;
            }
            catch (System.Exception er)
            {
                // Only the message goes back to the caller; the full exception text goes to the
                // error log, whose own failure is ignored.
                rsErr = er.Message;
                try
                {
                    this.oTools.ErrorLog(er.ToString(), er.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                oDocumentTools = null;
            }
            return iRetVal;
        }
        #endregion
    }
}
