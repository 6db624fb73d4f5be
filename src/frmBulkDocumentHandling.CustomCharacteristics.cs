/*
 * Two form methods that reshape the grid DataSet and keep a cache of custom characteristics in
 * step with the documents shown. One swaps the genealogy relation for the task relation, reloads
 * Tasks from the first table of oDsGobal and hides the genealogy column. The other fetches
 * characteristics for each distinct DOCUMENT_GENEALOGYID in Documents that the cache lacks, merges
 * them into oDsCustomChar, then drops cached rows whose OBJ_TYPE_ID matches no document. Both
 * return 1 on success or -1 on failure, logging through oTools and passing the message back in
 * rsErr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Security.Principal;

using WSecurity;
using FileManager;

using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using CustomProperties;
using AutoVue;
using DevExpress.XtraGrid.Columns;

namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        #region Methods

        /// <summary>
        /// This Method is to make releations and change the format of pane
        /// </summary>
        int RemoveReleationDataSetRelation(ref string rsErr)
        {
            try
            {
                // The genealogy relation is detached before Tasks is cleared and refilled, and the
                // task relation is added only after the new rows are in, so it is created over the
                // reloaded data; each AcceptChanges commits the step so the merged rows start as
                // unchanged.
                oDsGrid.Relations.Remove(oDrGenealogyRelation);
                oDsGrid.AcceptChanges();
                oDsGrid.Tables["Tasks"].Rows.Clear();
                oDsGrid.AcceptChanges();

                oDsGrid.Tables["Tasks"].Merge(oDsGobal.Tables[0]);
                oDsGrid.AcceptChanges();

                oDsGrid.Relations.Add(oDrTaskRelation);
                oDsGrid.AcceptChanges();

                // A VisibleIndex of -1 hides the genealogy and task-name columns, leaving
                // gcTASK_NAME as the first visible column at a fixed width of 849.
                gcGenealogy.VisibleIndex = -1;
                gcGenealogy.Width = 0;
                gcTASK_NAME.VisibleIndex = 0;
                gcTASK_NAME.Width = 849;
                gcTaskName.VisibleIndex = -1;
                return 1;
            }
            catch (Exception exc)
            {
                try
                {
                    // A failure while logging is swallowed so the original message still reaches
                    // rsErr.
                    oTools.ErrorLog(exc.ToString(), exc.Message, "RemoveReleationDataSetRelation", this.Name, "Document");
                }
                catch (Exception Err)
                { }
                rsErr = exc.Message;
                return -1;
            }
            finally
            { }
        }
        /// <summary>
        /// Get Custom Char
        /// </summary>
        /// <param name="rsErr"></param>
        int PrepareCustomCharacteristics(ref string rsErr)
        {
            // lsCurrObjCodes accumulates a comma-separated list of ids already requested in this
            // call, e.g. "12,40".
            int liRetVal = -1;
            int liCounter = 0;
            string lsCurrentVal = string.Empty;
            string lsCurrObjCodes = string.Empty;

            DataSet ldsTemp = new DataSet();
            string lsErrMsg = string.Empty;

            DocumentTools _DocManager = new DocumentTools(ref oTools);

            try
            {
                #region Custom Char
                // With a populated cache only ids lacking any OBJ_TYPE_ID row are fetched;
                // otherwise every positive id is fetched.
                if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                {
                    #region Has Custom char already cached.
                    for (liCounter = 0; liCounter < oDsGrid.Tables["Documents"].Rows.Count; liCounter++)
                    {
                        // A DBNull id gives an empty string and is skipped, as is 0. A non-numeric
                        // value makes Convert.ToInt32 throw and the method returns -1.
                        if (oDsGrid.Tables["Documents"].Rows[liCounter]["DOCUMENT_GENEALOGYID"] == null ||
                            oDsGrid.Tables["Documents"].Rows[liCounter]["DOCUMENT_GENEALOGYID"].ToString() == "" ||
                            Convert.ToInt32(oDsGrid.Tables["Documents"].Rows[liCounter]["DOCUMENT_GENEALOGYID"].ToString()) == 0)
                            continue;

                        // The filter is built from the parsed integer, e.g. id 40 gives
                        // "OBJ_TYPE_ID=40".
                        DataRow[] Rw = oDsCustomChar.Tables[0].Select("OBJ_TYPE_ID=" + Convert.ToInt32(oDsGrid.Tables["Documents"]
                            .Rows[liCounter]["DOCUMENT_GENEALOGYID"].ToString()).ToString());

                        if (Rw.Length == 0)
                        {
                            //Get cc and merge with global dataset
                            lsCurrentVal = oDsGrid.Tables["Documents"].Rows[liCounter]["DOCUMENT_GENEALOGYID"].ToString();

                            // Wrapping both sides in commas makes the match whole-token. With list
                            // "12,40", id 4 searches ",12,40," for ",4,", finds nothing and is
                            // fetched; a bare "4" would have matched inside "40".
                            if (!("," + lsCurrObjCodes + ",").Contains("," + lsCurrentVal + ","))//Avoid Duplicates
                            {
                                ldsTemp = null;
                                if (lsCurrObjCodes == string.Empty) lsCurrObjCodes = lsCurrentVal;
                                else lsCurrObjCodes = lsCurrObjCodes + ',' + lsCurrentVal;

                                // Any status other than 1 aborts the rest of the loop with the
                                // returned message, while rows already merged for earlier ids stay
                                // in oDsCustomChar.
                                liRetVal = _DocManager.GetCustomCharacteristics(ref ldsTemp, lsCurrentVal, 0, ref lsErrMsg);

                                if (liRetVal != 1)
                                    throw new Exception(lsErrMsg);

                                // Only the first returned table is merged; AcceptChanges marks the
                                // new rows as unchanged.
                                oDsCustomChar.Merge(ldsTemp.Tables[0]);
                                oDsCustomChar.AcceptChanges();
                            }
                        }
                    }
                    #endregion Has Custom char already cached.
                }
                else
                {
                    // Same fetch loop as above, for a cache that has no rows, except that negative
                    // ids are skipped here too.
                    for (liCounter = 0; liCounter < oDsGrid.Tables["Documents"].Rows.Count; liCounter++)
                    {
                        if (oDsGrid.Tables["Documents"].Rows[liCounter]["DOCUMENT_GENEALOGYID"] == null ||
                            oDsGrid.Tables["Documents"].Rows[liCounter]["DOCUMENT_GENEALOGYID"].ToString() == "" ||
                            Convert.ToInt32(oDsGrid.Tables["Documents"].Rows[liCounter]["DOCUMENT_GENEALOGYID"].ToString()) <= 0)
                            continue;
                        //Get cc and merge with global dataset
                        lsCurrentVal = oDsGrid.Tables["Documents"].Rows[liCounter]["DOCUMENT_GENEALOGYID"].ToString();

                        if (!("," + lsCurrObjCodes + ",").Contains("," + lsCurrentVal + ","))//Avoid Duplicates
                        {
                            ldsTemp = null;
                            if (lsCurrObjCodes == string.Empty) lsCurrObjCodes = lsCurrentVal;
                            else lsCurrObjCodes = lsCurrObjCodes + ',' + lsCurrentVal;

                            liRetVal = _DocManager.GetCustomCharacteristics(ref ldsTemp, lsCurrentVal, 0, ref lsErrMsg);

                            if (liRetVal != 1)
                                throw new Exception(lsErrMsg);

                            oDsCustomChar.Merge(ldsTemp.Tables[0]);
                            oDsCustomChar.AcceptChanges();
                        }
                    }
                }
                #endregion Custom Char

                //Clean-up unrelated data from the custom character dataset

                lsCurrObjCodes = string.Empty;
                // The clean-up rebuilds the id list from every document row, with no positive
                // check, then removes cached rows outside it.
                if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                {

                    string lsTmp=string.Empty;
                    lsCurrentVal=string.Empty;
                    for (liCounter = 0; liCounter < oDsGrid.Tables["Documents"].Rows.Count; liCounter++)
                    {
                        lsCurrentVal = oDsGrid.Tables["Documents"].Rows[liCounter]["DOCUMENT_GENEALOGYID"].ToString();
                        if (lsCurrentVal != string.Empty && !("," + lsCurrObjCodes + ",").Contains("," + lsCurrentVal + ","))
                        {
                            if (lsCurrObjCodes == string.Empty) lsCurrObjCodes = lsCurrentVal;
                            else lsCurrObjCodes = lsCurrObjCodes + ',' + lsCurrentVal;
                        }

                    }

                    // If no document has an id the list stays empty and every cached row is
                    // selected for removal. Otherwise, with list "12,40", a cached row with
                    // OBJ_TYPE_ID 7 is selected.
                    DataRow[] Rw = lsCurrObjCodes == string.Empty ? oDsCustomChar.Tables[0].Select() : oDsCustomChar.Tables[0].Select("OBJ_TYPE_ID NOT IN(" + lsCurrObjCodes + ")");
                    if (Rw.Length > 0)
                    {
                        foreach (DataRow RwTmp in Rw)
                        {
                            // Select returns a separate array, so removing rows from the table
                            // while looping over it does not disturb the loop.
                            oDsCustomChar.Tables[0].Rows.Remove(RwTmp);
                        }
                    }

                    oDsCustomChar.AcceptChanges();
                }

                // Reached when no fetch fails, including when nothing needed fetching or removing.
                return 1;
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "PrepareCustomCharacteristics", this.Name, "Document");
                }
                catch (Exception Err)
                { }
                rsErr = exc.Message;
                return -1;
            }
            finally
            {
                // Runs on both the success and the error path.
                _DocManager = null;

            }
        }
        #endregion Methods
    }
}
