/*
 * Prepares and reconciles DataSets for copying files out and for linked-file targets, builds input
 * rows for adding documents, and removes document and correspondence links through gateway
 * objects. Each method reads and writes through the shared oTools field, which runs queries, logs
 * errors and supplies the application name for message boxes. Most methods return 1 on success and
 * -1 on failure, with the message in a ref string; RemoveCheckOutData and CopyOutWorkspace report
 * errors in message boxes instead. Several methods add any missing status columns before filling
 * them, and they call AcceptChanges after each edit so the tables hold no pending row states.
 * Delink methods follow a fixed order: fetch an empty schema, add one INPUT_MAIN row, call the
 * gateway, then show any per-row errors it returned.
 */
using System;
using System.Windows.Forms;
using Nucleus_GateWay;

using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using System.Data;
using Workflow;

namespace Document
{
    /// <summary>
    /// Interface Between App Code Response Meets UI Code
    /// </summary>
    public partial class DocumentTools : IDisposable
    {

        /// <summary>
        /// This method is used to remove the document from CopyOut path
        /// </summary>
        /// <param name="oDsDocCopyOutSchema">Dataset with the copy of CopyOut Schema</param>
        /// <param name="sCopyOutPath">CopyOut path</param>
        public void RemoveCheckOutData(ref DataSet oDsDocCopyOutSchema, string sCopyOutPath)
        {
            // Walks the copy-out rows and removes each one that FILE_INDEX already records as
            // copied out to the same normalised path from this machine. Exceptions are shown in a
            // warning box and not returned, so a failure mid-loop leaves the dataset partly
            // filtered.
            try
            {
                // GetData takes an array of statements, so a one-element array carries the single
                // query that each iteration rebuilds.
                string[] sSQL = new string[1];

                DataSet oDs = new DataSet();
                string sErr = string.Empty;
                string sServerName = string.Empty;
                int iRetVal = -1;
                string sMachineName = string.Empty;
                string sMachineIP = string.Empty;

                string sCopyOutPathTemp = string.Empty;

                // Of the values filled here, this method later reads only sMachineName, which it
                // compares against COUT_MCID.
                oTools.GetMachineNameAndIp(ref sMachineIP, ref sMachineName, ref sServerName);


                // The loop runs backwards so that RemoveAt(iRowCount) only shifts rows that have
                // already been visited.
                for (int iRowCount = oDsDocCopyOutSchema.Tables[0].Rows.Count - 1; iRowCount >= 0; iRowCount--)
                {
                    sSQL[0] =
                        "*, SELECT COUT_BY,COUT_ON,COUT_PATH,COUT_MCID FROM FILE_INDEX WHERE FILE_ID = " + oDsDocCopyOutSchema.Tables[0].Rows[iRowCount]["FILE_ID"].ToString();
                    // oDs is reused on every pass. A result other than 1, or an empty result,
                    // leaves the row in place.
                    iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr);
                    if (iRetVal == 1)
                    {
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            // A non-blank TARGET_LOCATION takes priority. Otherwise the path is
                            // sCopyOutPath followed directly by ORIGINAL_F_NAME, so sCopyOutPath
                            // is expected to end with a separator.
                            if (oDsDocCopyOutSchema.Tables[0].Rows[iRowCount]["TARGET_LOCATION"] != null &&
                            oDsDocCopyOutSchema.Tables[0].Rows[iRowCount]["TARGET_LOCATION"].ToString().Trim() != string.Empty)
                            {
                                sCopyOutPathTemp = oDsDocCopyOutSchema.Tables[0].Rows[iRowCount]["TARGET_LOCATION"].ToString();
                            }
                            else
                            {
                                sCopyOutPathTemp = sCopyOutPath + oDsDocCopyOutSchema.Tables[0].Rows[iRowCount]["ORIGINAL_F_NAME"].ToString();
                            }
                            // Normalises the local path: it keeps only the directory, strips every
                            // '.' character from it, re-appends ORIGINAL_F_NAME and collapses
                            // doubled backslashes. For example, "C:\Proj.v2\a.dwg" gives directory
                            // "C:\Proj.v2", then "C:\Projv2", then "C:\Projv2\a.dwg".
                            string tempDir = Path.GetDirectoryName(sCopyOutPathTemp);
                            sCopyOutPathTemp = String.Join("", tempDir.Split(new char[] { '.' }));

                            sCopyOutPathTemp = sCopyOutPathTemp + "\\" + oDsDocCopyOutSchema.Tables[0].Rows[iRowCount]["ORIGINAL_F_NAME"].ToString();
                            // This also collapses a leading UNC "\\" to "\". Because the stored
                            // path below gets the same treatment, both sides stay comparable.
                            sCopyOutPathTemp = sCopyOutPathTemp.Replace(@"\\", @"\");

                            // Applies the identical normalisation to the stored COUT_PATH and
                            // writes the result back into the in-memory query row only. The file
                            // name comes from the schema row's ORIGINAL_F_NAME, so only the stored
                            // folder affects the match.
                            if (oDs.Tables[0].Rows[0]["COUT_PATH"] != null && oDs.Tables[0].Rows[0]["COUT_PATH"].ToString().Trim() != string.Empty)
                            {
                                tempDir = Path.GetDirectoryName(oDs.Tables[0].Rows[0]["COUT_PATH"].ToString());
                                string tempserverName = String.Join("", tempDir.Split(new char[] { '.' }));
                                tempserverName = tempserverName + "\\" + oDsDocCopyOutSchema.Tables[0].Rows[iRowCount]["ORIGINAL_F_NAME"].ToString();
                                tempserverName = tempserverName.Replace(@"\\", @"\");
                                oDs.Tables[0].Rows[0]["COUT_PATH"] = tempserverName;
                            }
                            // The path test and the machine test each scan the whole result table
                            // separately, so they can be satisfied by different rows. A null
                            // COUT_PATH or COUT_MCID never matches.
                            if (oDs.Tables[0].AsEnumerable().Any(row => sCopyOutPathTemp == row.Field<string>("COUT_PATH")) &&
                                              oDs.Tables[0].AsEnumerable().Any(row => sMachineName == row.Field<string>("COUT_MCID")))
                            {
                                oDsDocCopyOutSchema.Tables[0].Rows.RemoveAt(iRowCount);
                            }
                            // Commits the removal, and any other pending edits, before the next
                            // iteration.
                            oDsDocCopyOutSchema.AcceptChanges();
                        }
                    }
                    // Cleared so that the next row's path starts fresh.
                    sCopyOutPathTemp = string.Empty;
                }
            }
            catch (Exception errGen)
            {
                System.Windows.Forms.MessageBox.Show(errGen.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// This method is used to set target path to bulkcopy out
        /// </summary>
        /// <param name="oDtLinkTable">Datatable containing data of the bulk copy to set target path</param>
        public int SetTargetPathTocopy(int viDocID, ref DataTable oDtLinkTable, string rsBulkCopyLocations, ref string rsErr)
        {
            // Returns 1 after every row has a target path and default overwrite flags. Returns -1
            // with rsErr set, and the exception logged, on any failure.
            int iRetVal = -1;
            string sExtractedFolderPath = String.Empty;
            string[] p_sSql = new string[1];
            DataSet oDs = new DataSet();
            int iRevno = 0;
            string sAdditionalInfo = String.Empty;
            bool bIsLatest = false;
            try
            {
                // Takes the folder part of the chosen location: "D:\Out\pick.txt" gives "D:\Out",
                // which becomes "D:\Out\" below. For a root such as "D:\", GetDirectoryName
                // returns null, so the root itself is used; it already ends with a backslash.
                sExtractedFolderPath = System.IO.Path.GetDirectoryName(rsBulkCopyLocations);

                if (sExtractedFolderPath == null)
                {
                    sExtractedFolderPath = Path.GetPathRoot(rsBulkCopyLocations);
                }

                // Ensures a trailing backslash so that file names can be concatenated directly. An
                // empty folder string makes the index -1 and throws, which the catch turns into
                // -1.
                if (!sExtractedFolderPath[sExtractedFolderPath.Length - 1].ToString().Equals("\\")) sExtractedFolderPath = sExtractedFolderPath + @"\";

                // Each missing status column is added, while existing columns and their values are
                // kept. This lets the per-row assignments below run on any incoming table shape.
                if (!oDtLinkTable.Columns.Contains("TARGET_LOCATION")) oDtLinkTable.Columns.Add("TARGET_LOCATION", typeof(string));
                if (!oDtLinkTable.Columns.Contains("SELECTED_LOCATION")) oDtLinkTable.Columns.Add("SELECTED_LOCATION", typeof(string));
                if (!oDtLinkTable.Columns.Contains("NEEDS_OVER_WRITE")) oDtLinkTable.Columns.Add("NEEDS_OVER_WRITE", typeof(int));
                if (!oDtLinkTable.Columns.Contains("OVER_WRITE_REASON")) oDtLinkTable.Columns.Add("OVER_WRITE_REASON", typeof(string));
                if (!oDtLinkTable.Columns.Contains("CAN_OVER_WRITE")) oDtLinkTable.Columns.Add("CAN_OVER_WRITE", typeof(int));
                if (!oDtLinkTable.Columns.Contains("OVER_WRITE_FAILURE_REASON")) oDtLinkTable.Columns.Add("OVER_WRITE_FAILURE_REASON", typeof(string));
                if (!oDtLinkTable.Columns.Contains("TARGET_FILE_EXISTS")) oDtLinkTable.Columns.Add("TARGET_FILE_EXISTS", typeof(int));
                oDtLinkTable.AcceptChanges();
                // Only iRevno from IsLatest is used further on; it selects the link revision in
                // the query below. iRetVal is overwritten with 1 once all rows are processed.
                Utilities.DocumentTools gatewayTool = new Utilities.DocumentTools(ref oTools);
                iRetVal = gatewayTool.IsLatest(viDocID, 0, ref bIsLatest, ref iRevno, ref sAdditionalInfo);

                // The link query runs only when there are rows and an X_IDOC_ID column. Otherwise
                // oDs stays empty, and every row falls back to its own TARGET_LOCATION as the
                // container path.
                if (oDtLinkTable != null && oDtLinkTable.Rows.Count > 0)
                {
                    if (oDtLinkTable.Columns.Contains("X_IDOC_ID"))
                    {
                        // Joins this document's links at revision iRevno to the linked files'
                        // names. This yields LINK_FILE_LOCATION and RESET_XREF_PATH per
                        // ORIGINAL_F_NAME.
                        p_sSql[0] = "*, SELECT FI.ORIGINAL_F_NAME,DIL.LINK_FILE_LOCATION,DIL.RESET_XREF_PATH FROM DOC_INFO_LINKS DIL " +
                            " INNER JOIN DOC_INFO DI ON DIL.X_IDOC_ID= DI.IDOC_ID INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID" +
                            " WHERE DIL.IDOC_ID =" + viDocID.ToString() + " AND DIL.INT_REV_NO =" + iRevno.ToString();
                        // A negative GetData result is turned into an exception so that the shared
                        // catch logs it and returns -1.
                        if (oTools.GetData(oTools.Native, p_sSql, ref oDs, ref rsErr) < 0)
                        {
                            throw new Exception(rsErr);
                        }
                    }
                }

                foreach (DataRow dr in oDtLinkTable.Rows)
                {
                    string ContainerPath = string.Empty;

                    // Rows with a SOURCE_LOCATION go through relative-link resolution. All other
                    // rows simply get the chosen folder plus the file name.
                    if (dr["SOURCE_LOCATION"].ToString().Length > 0)
                    {
                        dr["TARGET_LOCATION"] = sExtractedFolderPath + dr["ORIGINAL_F_NAME"].ToString();
                        dr["SELECTED_LOCATION"] = sExtractedFolderPath + dr["ORIGINAL_F_NAME"].ToString();
                        // folderName is the chosen folder without its trailing backslash, for
                        // example "D:\Out".
                        var folderName = Path.GetDirectoryName(dr["SELECTED_LOCATION"].ToString());
                        string strContainerPath = string.Empty;
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            // Looks up the link row by file name. Quotes are doubled so names
                            // containing apostrophes do not break the filter, and only the first
                            // match is used.
                            DataRow[] rowSecondOrder = oDs.Tables[0].Select("ORIGINAL_F_NAME='" + dr["ORIGINAL_F_NAME"].ToString().Replace("'", "''") + "'");
                            if (rowSecondOrder != null && rowSecondOrder.Length > 0)
                            {
                                int resetXrefFlag = 0;
                                // RESET_XREF_PATH equal to 1 uses the flat target path. Any other
                                // value, including one that does not parse (which gives 0), uses
                                // the stored LINK_FILE_LOCATION.
                                int.TryParse(rowSecondOrder[0]["RESET_XREF_PATH"].ToString(), out resetXrefFlag);
                                if (resetXrefFlag == 1)
                                {
                                    strContainerPath = dr["TARGET_LOCATION"].ToString();
                                }
                                else
                                {
                                    strContainerPath = rowSecondOrder[0]["LINK_FILE_LOCATION"].ToString();
                                }

                            }
                            else
                            {
                                strContainerPath = dr["TARGET_LOCATION"].ToString();
                            }
                        }
                        else
                        {
                            strContainerPath = dr["TARGET_LOCATION"].ToString();
                        }
                       
                        // The markers "..\", ".\" and "\." are tried in that order, and the first
                        // one found wins. The text from the marker onward is appended to
                        // folderName. For example, "C:\Old\..\lib\a.dwg" gives
                        // "D:\Out\..\lib\a.dwg". With no marker, TARGET_LOCATION stays as the
                        // folder plus the file name.
                        if (strContainerPath.Contains("..\\"))
                        {
                            int index = strContainerPath.IndexOf("..\\");
                            if (index >= 0)
                            {
                                strContainerPath = strContainerPath.Substring(index);
                                var path = folderName + "\\" + strContainerPath;
                                dr["TARGET_LOCATION"] = path;
                            }
                        }
                        else if (strContainerPath.Contains(".\\"))
                        {
                            int index = strContainerPath.IndexOf(".\\");
                            if (index >= 0)
                            {
                                strContainerPath = strContainerPath.Substring(index);
                                var path = folderName + "\\" + strContainerPath;
                                dr["TARGET_LOCATION"] = path;
                            }
                        }
                        else if (strContainerPath.Contains("\\."))
                        {
                            int index = strContainerPath.IndexOf("\\.");
                            if (index >0)
                            {
                                strContainerPath = strContainerPath.Substring(index);
                                var path = folderName + strContainerPath;
                                dr["TARGET_LOCATION"] = path;
                            }
                        }
                    }
                    else
                    {
                        dr["TARGET_LOCATION"] = sExtractedFolderPath + dr["ORIGINAL_F_NAME"].ToString();
                        dr["SELECTED_LOCATION"] = sExtractedFolderPath + dr["ORIGINAL_F_NAME"].ToString();
                    }
                    // Every row starts with no overwrite needed, overwrite allowed, no failure
                    // text and the target file marked as not existing.
                    dr["NEEDS_OVER_WRITE"] = 0;
                    dr["OVER_WRITE_REASON"] = string.Empty;
                    dr["CAN_OVER_WRITE"] = 1;
                    dr["OVER_WRITE_FAILURE_REASON"] = string.Empty;
                    dr["TARGET_FILE_EXISTS"] = 0;
                }
                oDtLinkTable.AcceptChanges();
                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception exp)
            {

                rsErr = exp.Message;
                // Logging has its own try so that a logging failure cannot replace the original
                // error; -1 is still returned.
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message,"","DocumentTools","Utilities");
                }
                catch
                {

                }
                return -1;

            }
        }

        // To copy out xref files
        private int CopyOutXrefs(ref DataSet oDsXrefs, ref string sError)
        {


            // Reconciles parent rows in INPUT_MAIN with their child rows in XREF_DETAILS, which
            // share a PROCESS_ID. It sets overwrite flags and appends error text, then merges the
            // children into INPUT_MAIN keyed by FILE_ID. Returns 1, or -1 with sError on any
            // exception.
            DataRow[] oDrOut = null;
            DataRow[] oDrOut1 = null;
            int iProcessId = -1;
            int iRetVal = -1;
            try
            {
                // CAN_OVERWRITE is added to both tables when missing, so it can be set per row and
                // carried through the final merge.
                if (!oDsXrefs.Tables["INPUT_MAIN"].Columns.Contains("CAN_OVERWRITE"))
                    oDsXrefs.Tables["INPUT_MAIN"].Columns.Add("CAN_OVERWRITE", typeof(int));
                if (!oDsXrefs.Tables["XREF_DETAILS"].Columns.Contains("CAN_OVERWRITE"))
                    oDsXrefs.Tables["XREF_DETAILS"].Columns.Add("CAN_OVERWRITE", typeof(int));

                for (int iRowCount = 0; iRowCount < oDsXrefs.Tables["INPUT_MAIN"].Rows.Count; iRowCount++)
                {
                    // A PROCESS_ID that fails to parse leaves iProcessId at 0, and the selects
                    // then use 0.
                    int.TryParse(oDsXrefs.Tables["INPUT_MAIN"].Rows[iRowCount]["PROCESS_ID"].ToString(), out iProcessId);
                    // oDrOut holds every child of this parent. The second filter adds the
                    // _PROCESS_STATUS_ = 1 and CAN_COPY = 1 conditions to the same PROCESS_ID
                    // test.
                    oDrOut = oDsXrefs.Tables["XREF_DETAILS"].Select("PROCESS_ID = " + iProcessId.ToString());
                    oDrOut1 = oDsXrefs.Tables["XREF_DETAILS"].Select("PROCESS_ID = " + iProcessId.ToString() + "AND _PROCESS_STATUS_ = 1 AND CAN_COPY = 1");
                    // DataTable.Select returns an empty array rather than null when nothing
                    // matches. Every child of the parent gets CAN_OVERWRITE = 1, whatever its
                    // status.
                    if(oDrOut!=null)
                    {
                        for(int irr=0; irr<oDrOut.Length;irr++)
                        {
                            oDrOut[irr]["CAN_OVERWRITE"] = 1;
                        }
                    }
                    // A parent whose PROCESS_ID is "-1" marks all its children with "Cannot copy
                    // the parent document". The text is appended after a space to any existing
                    // message.
                    if (oDsXrefs.Tables["INPUT_MAIN"].Rows[iRowCount]["PROCESS_ID"].ToString().Equals("-1"))
                    {
                        if (oDrOut != null && oDrOut.Length > 0)
                        {
                            oDsXrefs.Tables["INPUT_MAIN"].Rows[iRowCount]["CAN_OVERWRITE"] = 1;

                            for (int iInnerRowCount = 0; iInnerRowCount < oDrOut.Length; iInnerRowCount++)
                            {
                                if (oDrOut[iInnerRowCount]["_NUCLEUS_ERROR_MESSAGE_"].ToString().Length > 0)
                                {
                                    oDrOut[iInnerRowCount]["_NUCLEUS_ERROR_MESSAGE_"] = oDrOut[iInnerRowCount]["_NUCLEUS_ERROR_MESSAGE_"].ToString() + " Cannot copy the parent document";
                                }
                                else
                                    oDrOut[iInnerRowCount]["_NUCLEUS_ERROR_MESSAGE_"] = "Cannot copy the parent document";
                            }
                        }
                    }
                    else
                    {
                        // Comparing the counts detects children that cannot be copied. For
                        // example, 3 children with 2 copyable gives lengths 3 and 2, so the parent
                        // gets status -1 and the child text appended after ";". Only the 2
                        // copyable children get the note appended.
                        if (oDrOut != null && oDrOut.Length > 0)
                        {
                            oDsXrefs.Tables["INPUT_MAIN"].Rows[iRowCount]["CAN_OVERWRITE"] = 1;

                            if (oDrOut1 != null && oDrOut.Length != oDrOut1.Length)
                            {
                                oDsXrefs.Tables["INPUT_MAIN"].Rows[iRowCount]["_PROCESS_STATUS_"] = -1;
                                if (oDsXrefs.Tables["INPUT_MAIN"].Rows[iRowCount]["_NUCLEUS_ERROR_MESSAGE_"].ToString().Length > 0)
                                {
                                    oDsXrefs.Tables["INPUT_MAIN"].Rows[iRowCount]["_NUCLEUS_ERROR_MESSAGE_"] = oDsXrefs.Tables["INPUT_MAIN"].Rows[iRowCount]["_NUCLEUS_ERROR_MESSAGE_"].ToString() + ";Cannot copy the child files";
                                }
                                else
                                    oDsXrefs.Tables["INPUT_MAIN"].Rows[iRowCount]["_NUCLEUS_ERROR_MESSAGE_"] = "Cannot copy the child files";
                                for (int iInnerCount = 0; iInnerCount < oDrOut1.Length; iInnerCount++)
                                {
                                    if (oDrOut1[iInnerCount]["_NUCLEUS_ERROR_MESSAGE_"].ToString().Length > 0)
                                    {
                                        oDrOut1[iInnerCount]["_NUCLEUS_ERROR_MESSAGE_"] = oDrOut1[iInnerCount]["_NUCLEUS_ERROR_MESSAGE_"].ToString() + " Cannot copy some of the childs of the parent";
                                    }
                                    else
                                        oDrOut1[iInnerCount]["_NUCLEUS_ERROR_MESSAGE_"] = "Cannot copy some of the childs of the parent";
                                }
                            }
                        }
                    }

                }
                // Commits the flag and message edits before the key is set and the merge runs.
                oDsXrefs.AcceptChanges();
                // With FILE_ID as primary key, Merge updates INPUT_MAIN rows that have the same
                // FILE_ID and adds the rest. Duplicate FILE_IDs already in INPUT_MAIN make this
                // assignment throw, which returns -1.
                oDsXrefs.Tables["INPUT_MAIN"].PrimaryKey = new DataColumn[] { oDsXrefs.Tables["INPUT_MAIN"].Columns["FILE_ID"] };

                // ToTable(false, ...) projects exactly these nine columns and keeps duplicates, so
                // XREF_DETAILS must contain all of them. Merge's default schema handling adds any
                // of them that INPUT_MAIN lacks.
                oDsXrefs.Tables["INPUT_MAIN"].Merge(new DataView(oDsXrefs.Tables["XREF_DETAILS"]).ToTable(false,
                   new string[] { "FILE_ID", "ORIGINAL_F_NAME", "PROCESS_ID", "_PROCESS_STATUS_", "_NUCLEUS_ERROR_MESSAGE_", "CAN_OVERWRITE","CAN_COPY","FILE_URL","TARGET_LOCATION" }));
                iRetVal = 1;
            }
            catch(Exception exp)
            {
                iRetVal=-1;
                sError = exp.Message;
            }

            return iRetVal;
        }



        /// <summary>
        /// Turns each oDtAdd row into an INPUT_MAIN row, and also into an INPUT_CORRESPONDENCE row
        /// when GENO_TYPE is 1. Both rows carry the same PROCESS_ID so they stay paired. Returns 1,
        /// or -1 with sError; rows added before a failure remain in oDsNucleusSchema.
        /// </summary>
        public int MakeDatasetForDocumentAdd(ref DataSet oDsNucleusSchema, DataTable oDtAdd, ref string sError)
        {
            DataRow oDrRow = null;
            int iGenoType = -1;
            try
            {
                for (int iRowCount = 0; iRowCount < oDtAdd.Rows.Count; iRowCount++)
                {
                    iGenoType = -1;
                    oDrRow = null;

                    oDrRow = oDsNucleusSchema.Tables["INPUT_MAIN"].NewRow();
                    // PROCESS_ID is the 1-based input position, so the third row gets 3. Numbering
                    // restarts at 1 on every call, regardless of rows already in INPUT_MAIN.
                    oDrRow["PROCESS_ID"] = iRowCount + 1;
                    oDrRow["DOC_TYPE"] = 1;
                    // Columns read by name without a Contains check are required in oDtAdd; a
                    // missing one throws and ends the method with -1. Some are renamed, such as
                    // ORDER_ID from PROJECT_ID and REV_SERIES_ID from REV_ID.
                    oDrRow["GENO_KEY"] = oDtAdd.Rows[iRowCount]["DOCUMENT_GENEALOGYID"];
                    oDrRow["DOC_NO"] = oDtAdd.Rows[iRowCount]["DOCUMENT_NO"];
                    oDrRow["DOC_DESCRIPTION"] = oDtAdd.Rows[iRowCount]["DOCUMENT_DESC"];
                    oDrRow["NO_OF_SHEETS"] = oDtAdd.Rows[iRowCount]["NO_OF_SHEETS"];
                    oDrRow["SHEET_NO"] = oDtAdd.Rows[iRowCount]["SHEET_NO"];
                    oDrRow["SHEET_SIZE"] = oDtAdd.Rows[iRowCount]["SHEET_SIZE"];
                    oDrRow["ORDER_ID"] = oDtAdd.Rows[iRowCount]["PROJECT_ID"];
                    if (oDtAdd.Columns.Contains("TEMPLATE_ID"))
                    {
                        oDrRow["TEMPLATE_ID"] = oDtAdd.Rows[iRowCount]["TEMPLATE_ID"];
                    }
                    oDrRow["REV_SERIES_ID"] = oDtAdd.Rows[iRowCount]["REV_ID"];
                    oDrRow["REV_NO_INDEX"] = oDtAdd.Rows[iRowCount]["REV_NO_ID"];
                    // A non-blank REV_NO_VALUE fills REV_NO_VALUE from USER_REV_NO. Otherwise a
                    // non-empty LCS_STATUS_CODE fills USER_REV_NO_VALUE from REV_NO. When both are
                    // empty, neither target column is set.
                    if (oDtAdd.Rows[iRowCount]["REV_NO_VALUE"] != DBNull.Value && oDtAdd.Rows[iRowCount]["REV_NO_VALUE"].ToString().Trim() != string.Empty)
                    {
                        oDrRow["REV_NO_VALUE"] = oDtAdd.Rows[iRowCount]["USER_REV_NO"];
                    }
                    else
                    {
                        if (oDtAdd.Rows[iRowCount]["LCS_STATUS_CODE"] != DBNull.Value && oDtAdd.Rows[iRowCount]["LCS_STATUS_CODE"].ToString() != string.Empty)
                        {
                            oDrRow["USER_REV_NO_VALUE"] = oDtAdd.Rows[iRowCount]["REV_NO"];
                        }
                    }

                    if (oDtAdd.Columns.Contains("USER_REV_SERIES_ID"))
                    {
                        oDrRow["USER_REV_SERIES_ID"] = oDtAdd.Rows[iRowCount]["USER_REV_SERIES_ID"];
                    }

                    // This check and the next three all test for USER_REV_NO_INDEX. When that
                    // column is present, LCS_CODE, AUTOCAD_SPACE and FILE_COMPOSITION must also
                    // exist in oDtAdd.
                    if (oDtAdd.Columns.Contains("USER_REV_NO_INDEX"))
                    {
                        oDrRow["USER_REV_NO_INDEX"] = oDtAdd.Rows[iRowCount]["USER_REV_NO_INDEX"];
                    }

                    if (oDtAdd.Columns.Contains("USER_REV_NO_INDEX"))
                    {
                        oDrRow["LCS_CODE"] = oDtAdd.Rows[iRowCount]["LCS_CODE"];
                    }

                    if (oDtAdd.Columns.Contains("USER_REV_NO_INDEX"))
                    {
                        oDrRow["AUTOCAD_SPACE"] = oDtAdd.Rows[iRowCount]["AUTOCAD_SPACE"];
                    }

                    if (oDtAdd.Columns.Contains("USER_REV_NO_INDEX"))
                        oDrRow["FILE_COMPOSITION"] = oDtAdd.Rows[iRowCount]["FILE_COMPOSITION"];

                    // DBNull converts to an empty string, so END_OF_LIFE is copied only when it
                    // holds a value; otherwise the target keeps its default.
                    if (oDtAdd.Rows[iRowCount]["END_OF_LIFE"].ToString().Length > 0)
                        oDrRow["END_OF_LIFE"] = oDtAdd.Rows[iRowCount]["END_OF_LIFE"];
                    oDrRow["DOC_WF_TEAM_ID"] = oDtAdd.Rows[iRowCount]["WF_TEAM_ID"];
                    // IS_RELEASED comes from ADD_AS_RELEASED and DOC_WF_TEAM_ID from WF_TEAM_ID.
                    oDrRow["IS_RELEASED"] = oDtAdd.Rows[iRowCount]["ADD_AS_RELEASED"];
                    oDrRow["CLIENT_DOC_NO"] = oDtAdd.Rows[iRowCount]["CLIENT_DOC_NO"];
                    oDrRow["VENDOR_DOC_NO"] = oDtAdd.Rows[iRowCount]["VENDOR_DOC_NO"];

                    oDsNucleusSchema.Tables["INPUT_MAIN"].Rows.Add(oDrRow);
                    // Committing after each add keeps no pending row states in the schema dataset
                    // that goes on to the gateway.
                    oDsNucleusSchema.AcceptChanges();

                    // A GENO_TYPE that does not parse gives 0, so no correspondence row is made
                    // for it.
                    int.TryParse(oDtAdd.Rows[iRowCount]["GENO_TYPE"].ToString(), out iGenoType);
                    if (iGenoType == 1)
                    {
                        oDrRow = null;
                        oDrRow = oDsNucleusSchema.Tables["INPUT_CORRESPONDENCE"].NewRow();
                        oDrRow["PROCESS_ID"] = iRowCount + 1;
                        oDrRow["MAIL_FROM"] = oDtAdd.Rows[iRowCount]["MAIL_FROM"];
                        oDrRow["MAIL_TO"] = oDtAdd.Rows[iRowCount]["MAIL_TO"];
                        oDrRow["MAIL_CC"] = oDtAdd.Rows[iRowCount]["MAIL_CC"];
                        // Some source names differ from the targets: MAIL_RECEIPT_DATE reads
                        // MAIL_REVD_DATE, and EXPECTED_REPLY_RECEIPT_DATE reads EXPECTED_REV_DATE.
                        oDrRow["MAIL_RECEIPT_DATE"] = oDtAdd.Rows[iRowCount]["MAIL_REVD_DATE"];
                        oDrRow["MAIL_SUBJECT"] = oDtAdd.Rows[iRowCount]["MAIL_SUBJECT"];
                        oDrRow["MAIL_BODY"] = oDtAdd.Rows[iRowCount]["MAIL_BODY"];
                        oDrRow["MAIL_DIRECTION"] = oDtAdd.Rows[iRowCount]["MAIL_DIRECTION"];
                        oDrRow["REPLY_REQUIRED"] = oDtAdd.Rows[iRowCount]["REPLY_REQUIRED"];
                        oDrRow["GROUP_CAPTION"] = oDtAdd.Rows[iRowCount]["GROUP_CAPTION"];
                        oDrRow["EXPECTED_REPLY_RECEIPT_DATE"] = oDtAdd.Rows[iRowCount]["EXPECTED_REV_DATE"];
                        oDrRow["REPLAY_EXPECTED_FROM"] = oDtAdd.Rows[iRowCount]["REPLAY_EXPECTED_FROM"];
                        oDrRow["LETTER_DATE"] = oDtAdd.Rows[iRowCount]["LETTER_DATE"];
                        oDrRow["CORR_ISSUE_DATE"] = oDtAdd.Rows[iRowCount]["CORR_ISSUE_DATE"];
                        oDrRow["CORR_RECEIPT_DATE"] = oDtAdd.Rows[iRowCount]["CORR_RECEIPT_DATE"];
                        oDrRow["TO_BE_REPLIED_BY"] = oDtAdd.Rows[iRowCount]["TO_BE_REPLIED_BY"];
                        oDrRow["EXPECTED_REPLY_DATE"] = oDtAdd.Rows[iRowCount]["EXPECTED_REPLY_DATE"];
                        oDsNucleusSchema.Tables["INPUT_CORRESPONDENCE"].Rows.Add(oDrRow);
                        oDsNucleusSchema.AcceptChanges();
                    }

                }
                return 1;
            }
            catch (Exception eX)
            {
                sError = eX.Message.ToString();

                return -1;
            }
        }

        /// <summary>
        /// This method is used to delink the document
        /// </summary>
        /// <param name="iParentId">parent DocId</param>
        /// <param name="iChildId">child DocId</param>
        /// <param name="iMainIntRevNo">Int Rev. no of the parent</param>
        /// <param name="iChildIntRevNo">Int Rev. no of the child</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns></returns>
        public int DelinkDocument(int iParentId, int iChildId, int iMainIntRevNo, int iChildIntRevNo, ref string rsErr)
        {
            // Returns 1 with the success text in rsErr. Otherwise it returns -1 or the value from
            // CreateErrorTable, and rsErr is set only when an exception occurs.
            int iRetVal = -1;
            try
            {
                int iRowsAffectedInXl = -1;
                string sRetVal = string.Empty;
                string sAdditionalInfo = string.Empty;
                string sXlLoctn = string.Empty;

                DataSet oDs = new DataSet();
                DataSet oDsError = new DataSet();
                DataRow oDrRow = null;

                Nucleus_GateWay.cDocument gatewayTool = new Nucleus_GateWay.cDocument(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus enumReturnCode_Nucleus = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;


                // The gateway supplies the empty schema. Without it there is no INPUT_MAIN table
                // to fill, so a non-success result throws and its text ends up in rsErr.
                if (!(gatewayTool.GetSchemaDelinkDocument(ref oDs, ref sRetVal) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success))
                    throw new Exception(sRetVal);

                // A single row with PROCESS_ID 1 carries the parent and child IDs with their
                // internal revisions.
                oDrRow = oDs.Tables["INPUT_MAIN"].NewRow();

                oDrRow["PROCESS_ID"] = 1;
                oDrRow["IDOC_ID"] = iParentId;
                oDrRow["REF_IDOC_ID"] = iChildId;
                oDrRow["INT_REV_NO"] = iMainIntRevNo;
                oDrRow["REF_INT_REV_NO"] = iChildIntRevNo;

                oDs.Tables["INPUT_MAIN"].Rows.Add(oDrRow);
                oDs.AcceptChanges();

                // oDs is passed by reference, and the failure branches below read the per-row
                // results from oDs.Tables[1].
                enumReturnCode_Nucleus = gatewayTool.DeLinkDocument(ref oDs, ref sRetVal);

                if (enumReturnCode_Nucleus == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    // rsErr carries the success text here, so callers read rsErr on success as
                    // well as on failure.
                    rsErr = WMsg.MsgManager.GetMessage("M_6769");// "Document linked to the selected document has been removed successfully.";
                    Utilities.DocumentTools oTool = new Utilities.DocumentTools(ref oTools);
                    oTool = null;
                    iRetVal = 1;
                }
                else
                {
                    #region For showing error message in grid
                    Nucleus_GateWay.cUtilities oCUty = new Nucleus_GateWay.cUtilities(ref oTools);

                    // On failure with more than one row in the error table, the details are
                    // exported and shown in a window. The partial branch below shows from a single
                    // row. In the partial branch the returned value then comes from
                    // CreateErrorTable, not from the delink itself.
                    if ((int)enumReturnCode_Nucleus == -1 &&
                        oDs != null &&
                        oDs.Tables.Count > 1 &&
                        oDs.Tables[1].Rows.Count > 1)
                    {
                        // The error rows are copied into a fresh DataSet for CreateErrorTable. If
                        // that call returns -1 with text in sXlLoctn, the text is shown as an
                        // error and -1 is returned.
                        oDsError = new DataSet();
                        oDsError.Merge(oDs.Tables[1]);
                        sAdditionalInfo = "Remove operation failed for the following documents";
                        iRetVal = oCUty.CreateErrorTable(ref oDsError, ref sXlLoctn);
                        if (iRetVal == -1 && sXlLoctn.Length > 0)
                        {
                            System.Windows.Forms.MessageBox.Show(sXlLoctn, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return iRetVal;
                        }
                        if (oDsError != null && oDsError.Tables.Count > 0 &&
                            oDsError.Tables[0].Rows.Count > 0)
                        {
                            // Only a non-empty error table is passed on, with the heading text, to
                            // ShowHelpWindow.
                            oCUty.ShowHelpWindow(oDsError, sAdditionalInfo, 0, ref iRowsAffectedInXl);
                        }
                        return -1;
                    }
                    else if (enumReturnCode_Nucleus == Shared.NucleusEnumerators.ReturnCode_Nucleus.Partial &&
                    oDs != null &&
                    oDs.Tables.Count > 1 &&
                    oDs.Tables[1].Rows.Count > 0)
                    {
                        oDsError = new DataSet();
                        oDsError.Merge(oDs.Tables[1]);
                        sAdditionalInfo = "Remove operation status for the following documents.";
                        iRetVal = oCUty.CreateErrorTable(ref oDsError, ref sXlLoctn);
                        if (iRetVal == -1 && sXlLoctn.Length > 0)
                        {
                            System.Windows.Forms.MessageBox.Show(sXlLoctn, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return iRetVal;
                        }
                        if (oDsError != null && oDsError.Tables.Count > 0 &&
                            oDsError.Tables[0].Rows.Count > 0)
                        {
                            oCUty.ShowHelpWindow(oDsError, sAdditionalInfo, 0, ref iRowsAffectedInXl);
                        }
                        return iRetVal;
                    }
                    else if ((int)enumReturnCode_Nucleus == -1 && sRetVal.Length > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(sRetVal, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return iRetVal;
                    }

                    #endregion
                }
            }
            catch (Exception eX)
            {
                // Exceptions from the schema fetch, the gateway or the error display go into rsErr
                // without a message box.
                rsErr = eX.Message.ToString();
            }
            return iRetVal;
        }
        /// <summary>
        /// This method is used to set Name
        /// </summary>
        /// <param name="sPathName">FileName with path that is to be copied</param>
        /// <param name="sOriginalFileName">Original file name</param>
        /// <param name="iCopy">Count of no of files having same name</param>
        private void setName(ref string sPathName, ref string sOriginalFileName, ref int iCopy)
        {
            // Builds the name "<sOriginalFileName>_NNN<extension>" in the folder of sPathName,
            // raising iCopy until no file of that name exists. For example, "D:\Out\a.dwg" with
            // "a" and iCopy 1 tries "D:\Out\a_001.dwg", then "a_002.dwg". sExtension holds the
            // bare name and sFileName the extension.
            string sExtension = string.Empty;
            string sFileName = string.Empty;
            string sOriginalName = string.Empty;
            try
            {
                sExtension = Path.GetFileNameWithoutExtension(sPathName);
                sFileName = Path.GetExtension(sPathName);
                // PadLeft pads to at least three digits, so 7 becomes "007" and 1000 stays "1000".
                sOriginalName = sOriginalFileName + "_" + iCopy.ToString().PadLeft(3, '0') + sFileName;

                // Keeps everything up to and including the last backslash. On each recursive call
                // sPathName holds the previous candidate, so the folder is preserved.
                int iLastIndex = sPathName.LastIndexOf("\\");

                if (iLastIndex > 0)
                    sPathName = sPathName.Substring(0, iLastIndex + 1);
                sPathName = Path.Combine(sPathName, sOriginalName);
                FileInfo fi = new FileInfo(sPathName);

                // Each existing file adds one level of recursion. Any exception is swallowed,
                // leaving sPathName and iCopy at their last assigned values.
                if (fi.Exists)
                {
                    iCopy = iCopy + 1;
                    setName(ref sPathName, ref sOriginalFileName, ref iCopy);
                }
            }
            catch (Exception)
            {
            }
        }

        #region Document Delink Correspondance

        /// <summary>
        /// This method is used to delink the document
        /// </summary>
        /// <param name="iParentCorresID">parent Group Corression CorrID</param>
        /// <param name="iCorresID">group Corression CorrID</param>
        /// <param name="iGroupCorresID">Document Corression CorrID</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns></returns>
        public int DelinkCorrespondence(int iParentCorresID, int iCorresID, int iGroupCorresID, ref string rsErr)
        {
            // Follows the same steps and error display as DelinkDocument, using the correspondence
            // schema and PARENT_CORR_ID, CORR_ID and GROUP_CORR_ID. The final gateway message is
            // shown with an information icon rather than a warning icon.
            int iRetVal = -1;
            try
            {
                int iRowsAffectedInXl = -1;
                string sRetVal = string.Empty;
                string sAdditionalInfo = string.Empty;
                string sXlLoctn = string.Empty;

                DataSet oDs = new DataSet();
                DataSet oDsError = new DataSet();
                DataRow oDrRow = null;


                Nucleus_GateWay.cDocument gatewayTool = new Nucleus_GateWay.cDocument(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus enumReturnCode_Nucleus = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;


                if (!(gatewayTool.GetSchemaDelinkCorrespondence(ref oDs, ref sRetVal) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success))
                    throw new Exception(sRetVal);

                oDrRow = oDs.Tables["INPUT_MAIN"].NewRow();

                oDrRow["PROCESS_ID"] = 1;
                oDrRow["PARENT_CORR_ID"] = iParentCorresID;
                oDrRow["CORR_ID"] = iCorresID;
                oDrRow["GROUP_CORR_ID"] = iGroupCorresID;

                oDs.Tables["INPUT_MAIN"].Rows.Add(oDrRow);
                oDs.AcceptChanges();

                enumReturnCode_Nucleus = gatewayTool.DeLinkCorrespondence(ref oDs, ref sRetVal);

                if (enumReturnCode_Nucleus == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    rsErr = WMsg.MsgManager.GetMessage("M_5541");// "Correspondences linked to the selected correspondences have been removed successfully.";
                    Utilities.DocumentTools oTool = new Utilities.DocumentTools(ref oTools);
                    oTool = null;
                    iRetVal = 1;
                }
                else
                {
                    #region For showing error message in grid
                    Nucleus_GateWay.cUtilities oCUty = new Nucleus_GateWay.cUtilities(ref oTools);

                    // A -1 code with more than one error row shows the exported rows and returns
                    // -1. A partial result with any error rows returns CreateErrorTable's value.
                    if ((int)enumReturnCode_Nucleus == -1 &&
                        oDs != null &&
                        oDs.Tables.Count > 1 &&
                        oDs.Tables[1].Rows.Count > 1)
                    {
                        oDsError = new DataSet();
                        oDsError.Merge(oDs.Tables[1]);
                        sAdditionalInfo = "Remove operation failed for the following correspondence";
                        iRetVal = oCUty.CreateErrorTable(ref oDsError, ref sXlLoctn);
                        if (iRetVal == -1 && sXlLoctn.Length > 0)
                        {
                            System.Windows.Forms.MessageBox.Show(sXlLoctn, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return iRetVal;
                        }
                        if (oDsError != null && oDsError.Tables.Count > 0 &&
                            oDsError.Tables[0].Rows.Count > 0)
                        {
                            oCUty.ShowHelpWindow(oDsError, sAdditionalInfo, 0, ref iRowsAffectedInXl);
                        }
                        return -1;
                    }
                    else if (enumReturnCode_Nucleus == Shared.NucleusEnumerators.ReturnCode_Nucleus.Partial &&
                    oDs != null &&
                    oDs.Tables.Count > 1 &&
                    oDs.Tables[1].Rows.Count > 0)
                    {
                        oDsError = new DataSet();
                        oDsError.Merge(oDs.Tables[1]);
                        sAdditionalInfo = "Remove operation status for the following correspondence.";
                        iRetVal = oCUty.CreateErrorTable(ref oDsError, ref sXlLoctn);
                        if (iRetVal == -1 && sXlLoctn.Length > 0)
                        {
                            System.Windows.Forms.MessageBox.Show(sXlLoctn, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return iRetVal;
                        }
                        if (oDsError != null && oDsError.Tables.Count > 0 &&
                            oDsError.Tables[0].Rows.Count > 0)
                        {
                            oCUty.ShowHelpWindow(oDsError, sAdditionalInfo, 0, ref iRowsAffectedInXl);
                        }
                        return iRetVal;
                    }
                    else if ((int)enumReturnCode_Nucleus == -1 && sRetVal.Length > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(sRetVal, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return iRetVal;
                    }

                    #endregion
                }
            }
            catch (Exception eX)
            {
                rsErr = eX.Message.ToString();
            }
            return iRetVal;
        }


        #endregion


        #region Copy Out WorkSpace PLAY Mode

        /// <summary>
        /// Copy out files from server and open from copy out path.
        /// </summary>
        /// <param name="iDocID">int value of Document ID</param>
        /// <param name="iCategory">int value of category under document tree</param>
        /// <param name="sErr">string reference of error which occurs in applciation program.</param>
        /// <returns>int value of successful or failed.</returns>
        public int CopyOutWorkspace(int iDocID, int iCategory, ref string sErr)
        {
            // Looks up the file rows for a document or its associations and passes them to
            // CopyOut. Failures are reported in message boxes, and the last return code is passed
            // back.
            int iRetVal = -1;
            int iFileId = -1;
            string[] p_sSql = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // Categories 0 and 2 issue the same DOC_INFO query by IDOC_ID. Category 1 collects
                // the distinct files associated through DOC_INFO_ASSO.
                if (iCategory == 0)
                {
                    p_sSql[0] = "*,SELECT FILE_ID, IDOC_ID FROM DOC_INFO WHERE IDOC_ID=" + iDocID.ToString();
                }
                else if (iCategory == 1)
                {
                    p_sSql[0] = "*, Select distinct DOC_INFO_ASSO.FILE_ID From DOC_INFO_ASSO " +
                                " INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_ASSO.FILE_ID" +
                                " Where DOC_ID_ASSO = " + iDocID.ToString();
                }
                else if (iCategory == 2)
                {
                    p_sSql[0] = "*,SELECT FILE_ID, IDOC_ID FROM DOC_INFO WHERE IDOC_ID=" + iDocID.ToString();
                }

                // When the query returns no rows, GetData's own result code is what gets returned.
                iRetVal = oTools.GetData(oTools.Native, p_sSql, ref oDs, ref sErr);
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDs.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileId);

                    ////Send to copy out dataset
                    iRetVal = CopyOut(oDs, ref sErr);

                    // All returned rows go to CopyOut together. Any result other than 1 shows sErr
                    // as a warning, and that result is still returned.
                    if (iRetVal != 1)
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception is shown and not copied into sErr, so the method returns -1 or
                // whatever result was last assigned.
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return iRetVal;
        }
        #endregion
    }
}
