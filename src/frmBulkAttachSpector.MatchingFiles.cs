/*
 * Matches files from a chosen folder to existing documents and then attaches those files to the
 * matched documents in bulk, reporting a result per file in the shared grid table oDtSelectedDoc.
 * FindMatchingSpectorFiles queries DOC_INFO joined to FILE_INDEX and writes IDOC_ID, DOC_NO,
 * REVISION_NO, VERSION_NO and STATUS into each row. It uses either a basic rule held in
 * sBasicValue or the numbering rules in oDsADNumbering when bAdvanced is set. AddAttachedFiles
 * then walks the same rows and adds or replaces an association through DocumentTools for each row
 * that has a document and a file path. The menu and button handlers set the mode flags that the
 * matching reads, so the mode must be chosen before matching, and matching fills the columns that
 * attaching depends on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Shared;
using static Shared.NucleusEnumerators.Document;
using DevExpress.XtraEditors;
using System.Globalization;
using Utilities;
using Nucleus_GateWay;
namespace Document
{
  public partial class frmBulkAttachSpector : Form
  {
    #region "Functions"


    #region AddAttachedFiles


    /// <summary>
    /// Returns 1 or -1 for the last row that reached the attach path, because each row overwrites
    /// iRetValue; rows lacking IDOC_ID, a match name or a path leave it unchanged. Per-row failures
    /// are written into that row's STATUS and the loop moves on, while sErr keeps the last error
    /// text. An exception anywhere ends the whole batch, is logged, and returns -1.
    /// </summary>
    private int AddAttachedFiles(ref string sErr)
    {
      int iRetValue = -1;
      int iFileTypeRetValue = -1;
      DataRow oDataRow;
      string sErrMsg = String.Empty;
      DataSet oDsFileType = new DataSet();
      int iAttachVersionNo = -1;
      int iDocId = -1;
      int iAssociationType = -1;
      string[] sSql = new string[1];
      DataSet oDsResult = new DataSet();
      DataTable oDtDocDetails = new DataTable();
      DataSet oDsDetails = new DataSet();
      DocumentTools docTools = new DocumentTools(ref oTools);
      string sDocDetailsErr = string.Empty;
      string sFileName = string.Empty;
      List<DocumentProperties> oDocProperties = new List<DocumentProperties>();
      cDocument cDoc = new cDocument(ref oTools);
      string sQuery = string.Empty;
      DataSet oDsDocInfo = new DataSet();
      int iFileId = -1;
      int iVerNo = -1;

      try
      {
        // Commits any cell still being edited, in both the menu grid view and the focused view, so
        // values typed by the user, such as ICHK, are in the rows before they are read below.
        gvSpectorFromMenu.PostEditor();
        this.gcBulkSpector.FocusedView.PostEditor();

        //Show Files progressbar
        oTools.ShowFileUploadPrgressBar = true;

        //Get the assoiation type
        if (iAssoType == 1)
        {
          // iAssoType picks both the association type written on the new row and the single
          // DocumentProperties flag passed to GetDocumentDetails; a value outside 1 to 5 leaves
          // iAssociationType at -1 and the property list empty.
          iAssociationType = (int)Nucleus_GateWay.AssociationType.Specter;
          oDocProperties.Add(DocumentProperties.SPECTOR_FILE);
        }
        else if (iAssoType == 3)
        {
          iAssociationType = (int)Nucleus_GateWay.AssociationType.Comment;
          oDocProperties.Add(DocumentProperties.COMMENT_FILE);

        }
        else if (iAssoType == 2)
        {
          iAssociationType = (int)Nucleus_GateWay.AssociationType.Related;
          oDocProperties.Add(DocumentProperties.RELETED_FILE);
        }
        else if (iAssoType == 4)
        {
          iAssociationType = (int)Nucleus_GateWay.AssociationType.Markup;
          oDocProperties.Add(DocumentProperties.MARKUP_FILE);
        }
        else if (iAssoType == 5)
        {
          iAssociationType = (int)Nucleus_GateWay.AssociationType.SquadCheck;
          oDocProperties.Add(DocumentProperties.SQUADCHECK_FILE);
        }
        // Per-row values are reset at the top of each pass so that a file id or version found for
        // one row cannot carry into the next, where it would turn an add into a replace.
        foreach (DataRow oDr in oDtSelectedDoc.Rows)
        {
          oDtDocDetails = new DataTable();
          oDsResult = new DataSet();

          sFileName = string.Empty;
          iAttachVersionNo = -1;

          iVerNo = -1;
          iFileId = -1;

          sQuery = string.Empty;
          oDr["STATUS"] = "Processing...";

          // Only rows with a matched document, a match name and a local file path are attached;
          // every other row falls to the else branch at the end, which only sets a message.
          if (oDr["IDOC_ID"].ToString() != string.Empty && oDr["MATCH_ASSO_FILE"].ToString() != string.Empty && oDr["ASSO_FILE_PATH"].ToString() != string.Empty)
          {
            iDocId = Convert.ToInt32(oDr["IDOC_ID"].ToString());

            // A non-empty DOC_ID_ASSO marks the row as already attached, so it is skipped with a
            // status message.
            if (oDr["DOC_ID_ASSO"].ToString() != string.Empty)
            {
              oDr["STATUS"] = "Selected file already attached.";
              iRetValue = -1;
              continue;
            }

            // ICHK equal to 1 asks for an existing attachment to be replaced, so the code first
            // looks up the document's current file with the same name to get its FILE_ID.
            if (oDr["ICHK"].ToString() != string.Empty && Convert.ToInt32(oDr["ICHK"].ToString()) == 1 && oDr["ASSO_FILE_PATH"].ToString().Length > 0)
            {
              // When REVISION_NO is missing or unparsable, iVerNo stays -1 and the query below
              // takes the highest version over all revisions of the document.
              if (oDr.Table.Columns.Contains("REVISION_NO") && oDr["REVISION_NO"].ToString().Length > 0)
                int.TryParse(oDr["REVISION_NO"].ToString(), out iVerNo);

              //we should find the file id using version number
              sQuery = "*, SELECT MAX(VERSION_NO)VERSION_NO FROM( SELECT VERSION_NO,IDOC_ID,INT_REV_NO FROM DOC_INFO  UNION   SELECT VERSION_NO, IDOC_ID,INT_REV_NO FROM DOC_INFO_REV )DOC_DETAILS  WHERE DOC_DETAILS.IDOC_ID =" + iDocId.ToString();
              // Example: IDOC_ID 42 and REVISION_NO 3 add the clause INT_REV_NO =3, so the result
              // is the highest VERSION_NO of revision 3 across both DOC_INFO and DOC_INFO_REV.
              if (iVerNo != -1)
                sQuery += " AND DOC_DETAILS.INT_REV_NO =" + iVerNo.ToString();

              sSql[0] = sQuery.ToString();
              iRetValue = oTools.GetData(oTools.Native, sSql, ref oDsDocInfo, ref sErr);

              // The first row's VERSION_NO becomes iAttachVersionNo; if that value cannot be
              // parsed, for example when no version exists and the column is empty, TryParse sets
              // it to 0.
              if (oDsDocInfo != null && oDsDocInfo.Tables.Count > 0 && oDsDocInfo.Tables.Count > 0)
                int.TryParse(oDsDocInfo.Tables[0].Rows[0]["VERSION_NO"].ToString(), out iAttachVersionNo);

              // Fetches details for the document at iVerNo, limited by the property list chosen
              // above; on failure the returned error text becomes the row status and the row is
              // skipped.
              if (cDoc.GetDocumentDetails(iDocId, iVerNo, oDocProperties, ref oDsResult, ref sDocDetailsErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
              {
                oDr["STATUS"] = sDocDetailsErr;
                iRetValue = -1;
                continue;
              }
              sFileName = System.IO.Path.GetFileName(oDr["ASSO_FILE_PATH"].ToString());
              if (sFileName.Length > 0 && oDsResult != null && oDsResult.Tables.Count > 0 && oDsResult.Tables[0].Rows.Count > 0)
              {
                // Keeps only the detail rows that are linked to iAttachVersionNo and carry the
                // same original file name as the local file; the name goes through CompileSQL
                // before being placed in the filter. If a row is found, its FILE_ID later chooses
                // Replace over Add.
                if (oDsResult.Tables[0].Select("LINK_OBJECT_VER_NO =" + iAttachVersionNo.ToString() + " AND ORIGINAL_F_NAME= '" + oTools.CompileSQL(sFileName) + "'").Length != 0)
                  oDtDocDetails = oDsResult.Tables[0].Select("LINK_OBJECT_VER_NO =" + iAttachVersionNo.ToString() + " AND ORIGINAL_F_NAME= '" + oTools.CompileSQL(sFileName) + "'").CopyToDataTable();
              }
            }

            // A fresh data set per row is filled by Get_Associated, and its first table supplies
            // the schema for the association row built below.
            oDsDetails = null;
            oDsDetails = new DataSet();

            iRetValue = docTools.Get_Associated(ref oDsDetails, ref sErr);
            if (iRetValue != 1)
            {
              oDr["STATUS"] = sErr;
              iRetValue = -1;
              continue;
            }

            string sDt = string.Empty;

            // The date comes from GetDate rather than the local clock and is then reformatted with
            // the en-US culture as day, short month name, four-digit year and 12-hour time with AM
            // or PM, whatever the machine's own culture is.
            iRetValue = oTools.GetDate(ref sDt, ref sErr);
            if (iRetValue != 1)
            {
              oDr["STATUS"] = sErr;
              iRetValue = -1;
              continue;
            }
            sDt = Convert.ToDateTime(sDt).ToString("dd-MMM-yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));

            if (oDtDocDetails != null && oDtDocDetails.Rows.Count > 0)
              int.TryParse(oDtDocDetails.Rows[0]["FILE_ID"].ToString(), out iFileId);



            // The new row links the file to IDOC_ID with the revision and version copied from the
            // grid row, and records the user and time in DESCRIPTION.
            DataRow NewRow = oDsDetails.Tables[0].NewRow();

            NewRow["ASSOCIATION_TYPE"] = iAssociationType;
            NewRow["LINK_OBJECT_ID"] = iDocId;
            NewRow["LINK_OBJECT_INT_REV_NO"] = oDr["REVISION_NO"];
            NewRow["LINK_OBJECT_TYPE"] = 0;
            NewRow["DESCRIPTION"] = "Attached by " + oTools.LoginName + " on " + sDt;
            NewRow["LINK_OBJECT_VER_NO"] = oDr["VERSION_NO"];
            NewRow["ASSOC_PURPOSE"] = oDr["ASSOC_PURPOSE"];
            // RUN_ID, ROUTING_ID and ROUTING_SUB_ID are copied only when the grid table has those
            // columns; otherwise -1 is written.
            if (oDr.Table.Columns.Contains("RUN_ID"))
              NewRow["RUN_ID"] = oDr["RUN_ID"];
            else
              NewRow["RUN_ID"] = -1;

            if (oDr.Table.Columns.Contains("ROUTING_ID"))
              NewRow["ROUTING_ID"] = oDr["ROUTING_ID"];
            else
              NewRow["ROUTING_ID"] = -1;

            if (oDr.Table.Columns.Contains("ROUTING_SUB_ID"))
              NewRow["ROUTING_SUB_ID"] = oDr["ROUTING_SUB_ID"];
            else
              NewRow["ROUTING_SUB_ID"] = -1;
            // When the grid table has no FILE_ID column, one is added to the grid table; in both
            // branches the new association row receives iFileId.
            if (!oDr.Table.Columns.Contains("FILE_ID"))
            {
              oDr.Table.Columns.Add("FILE_ID");
              NewRow["FILE_ID"] = iFileId;
            }
            else
            {
              NewRow["FILE_ID"] = iFileId;
            }

            // The row is added and then accepted, so the Add or Replace call below receives the
            // data set with no pending changes.
            oDsDetails.Tables[0].Rows.Add(NewRow);
            oDsDetails.AcceptChanges();

            // Squad check files go through their own add routine and bypass the file type and size
            // checks in the else branch.
            if (iAssoType == 5)
            {
              iRetValue = docTools.Add_AssociatedForSquardCheck(oDr["ASSO_FILE_PATH"].ToString(), ref oDsDetails, ref sErr);
            }
            else
            {
              // ===== loading restricted file types =============
              iFileTypeRetValue = -1;
              sErrMsg = string.Empty;
              oDataRow = null;
              // A one-row FILE_TYPES table carries the path and the upper-cased extension, for
              // example .PDF, to GetRestrictedFileTypes; when that returns -1, the ERROR column of
              // the same row supplies the message.
              oDsFileType = new DataSet();
              oDsFileType.Tables.Add("FILE_TYPES");
              oDsFileType.Tables[0].Columns.Add(new DataColumn("PATH", typeof(string)));
              oDsFileType.Tables[0].Columns.Add(new DataColumn("FILE_TYPE", typeof(string)));
              oDsFileType.Tables[0].Columns.Add(new DataColumn("ERROR", typeof(string)));
              oDsFileType.Tables[0].Columns.Add(new DataColumn("ERROR_INDEX", typeof(int)));
              oDsFileType.AcceptChanges();

              oDataRow = null;
              oDataRow = oDsFileType.Tables[0].NewRow();
              oDataRow["PATH"] = oDr["ASSO_FILE_PATH"].ToString();
              oDataRow["FILE_TYPE"] = Path.GetExtension(oDr["ASSO_FILE_PATH"].ToString()).ToUpper();
              oDsFileType.Tables["FILE_TYPES"].Rows.Add(oDataRow);
              oDsFileType.Tables["FILE_TYPES"].AcceptChanges();
              iFileTypeRetValue = oTools.GetRestrictedFileTypes(oDsFileType, ref sErr, true);
              if (iFileTypeRetValue == -1)
              {
                iRetValue = -1;
                sErr = oDsFileType.Tables[0].Rows[0]["ERROR"].ToString();
              }

              string sMsg = string.Empty;
              // read Length
              long lFileLength = new FileInfo(oDr["ASSO_FILE_PATH"].ToString()).Length;

              //check file length validation
              if (oTools.CheckFileSizeExceedsAllowedSize(lFileLength, false, ref sMsg) != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
              {
                sErr = sMsg;
                iFileTypeRetValue = -1;
                iRetValue = -1;
              }

              // The attach call runs only when the type check returned exactly 1, because a size
              // failure forces iFileTypeRetValue to -1. Replace is used when ICHK is 1 and an
              // existing attachment was found; otherwise the file is added as new.
              if (iFileTypeRetValue == 1)
                if (oDr["ICHK"].ToString() != string.Empty && Convert.ToInt32(oDr["ICHK"].ToString()) == 1 && oDtDocDetails != null && oDtDocDetails.Rows.Count > 0)
                  iRetValue = docTools.Replace_Associated(oDr["ASSO_FILE_PATH"].ToString(), ref oDsDetails, ref sErr);
                else
                  iRetValue = docTools.Add_Associated(oDr["ASSO_FILE_PATH"].ToString(), ref oDsDetails, ref sErr);
            }

            // Any failure from the attach routines or the checks above becomes the row's status,
            // and the row is skipped.
            if (iRetValue != 1)
            {
              oDr["STATUS"] = sErr;
              iRetValue = -1;
              continue;
            }

            if (oDsDetails != null && oDsDetails.Tables.Count > 0 && oDsDetails.Tables[0].Rows.Count > 0)
              oDr["DOC_ID_ASSO"] = oDsDetails.Tables[0].Rows[0]["DOC_ID_ASSO"];

            iRetValue = 1;
            oDr["STATUS"] = "Attached successfully.";
            // After a successful attachment, Save, the matching options and folder selection are
            // disabled; the finally block of FindMatchingSpectorFiles enables Save again.
            tsbtnSave.Enabled = false;
            tsbtnMatchingOption.Enabled = false;
            tsbtnSelectFolder.Enabled = false;
            oDr["DOC_ID_ASSO"] = DBNull.Value;

          }
          else
          {
            // Rows without a matched document get a generic message; rows with a document but no
            // file get a message worded for the current association type.
            if (oDr["IDOC_ID"].ToString() == string.Empty)
            {

              oDr["STATUS"] = "File not attached.";
            }
            else
            {
              if (iAssoType == 3)
                oDr["STATUS"] = "No comment file selected.";
              else if (iAssoType == 1)
                oDr["STATUS"] = "No specter file selected.";
              else if (iAssoType == 2)
                oDr["STATUS"] = "No Related file selected.";
              else if (iAssoType == 5)
                oDr["STATUS"] = "No Squad Check file selected.";
              else if (iAssoType == 4)
                oDr["STATUS"] = "No Markup file selected.";
            }
          }
        }
        // Refreshes the grid so that the STATUS values written during the loop become visible.
        gcBulkSpector.RefreshDataSource();

      }
      catch (Exception ex)
      {
        sErr = ex.Message;
        iRetValue = -1;

        // Logging is wrapped on its own so that a logging failure cannot hide the original error,
        // which is already stored in sErr.
        try
        {
          oTools.ErrorLog(ex.ToString(), ex.Message, "AddAttachedFiles", this.Name, "Document");
        }
        catch { }
      }

      finally
      {
        // Runs even after an exception, so the progress bars are hidden in every outcome; any
        // error while hiding them is swallowed.
        try
        {
          //Close Files progressbar
          oTools.ShowFileUploadPrgressBar = false;

          if (oTools.ShowProgressBar) oTools.ShowProgressBar = false;
        }
        catch { }
        sSql = null;
        oDsResult = null;
        docTools = null;
        oDtDocDetails = null;
        oDsDetails = null;
        docTools = null;
        cDoc = null;
        oDocProperties = null;
        cDoc = null;
      }
      return iRetValue;
    }


    #endregion



    #region Find Matching Spector File

    /// <summary>
    /// Does its work only when iLoadFrom is 0. Basic mode builds one OR filter from all rows,
    /// queries once, and then matches each row against the result in memory. Advanced mode builds a
    /// UNION query from the fragments returned by AdvancedAutoLinkFiles and matches each row by a
    /// substring cut from its file name. Errors are shown and logged rather than returned.
    /// </summary>
    private void FindMatchingSpectorFiles()
    {
      int iReturnValue = -1;
      int i = -1;
      string sErr = string.Empty;
      string sQuery = string.Empty;
      string sFilterValue = string.Empty;
      string[] sSql = new string[1];
      DataRow[] dr = null;
      DataSet oDsMatchingDetails = new DataSet();
      string sFileName = string.Empty;
      string sOriginalFileName = string.Empty;
      string sAdvancedOptions = string.Empty;
      string sOptions = string.Empty;
      string[] sAdvancedOptionsValue = null;
      DataSet dsADFiles = null;
      DataSet oDsFilteredFiles = new DataSet();
      string sQueryAssociationTable = string.Empty;
      try
      {
        if (iLoadFrom == 0)
        {

          if (bAdvanced)
          {
            // The advanced query is prepared only when numbering rules exist in the first table of
            // oDsADNumbering.
            if (oDsADNumbering != null && oDsADNumbering.Tables[0].Rows.Count > 0)
            {
              try
              {
                if (bAdvanced == true)
                {
                  if (oDsADNumbering != null && oDsADNumbering.Tables[0].Rows.Count > 0)
                  {
                    if (sAdvancedOptionsValue != null && sAdvancedOptionsValue.Length == 1 && sAdvancedOptionsValue[0] == null)
                      sAdvancedOptionsValue = null;
                    // GetDocPropertiesFromFileName fills oDsFilteredFiles from ofile using the
                    // numbering rules, and AdvancedAutoLinkFiles then returns query fragments in
                    // sAdvancedOptionsValue.
                    GetDocPropertiesFromFileName(oDsADNumbering, ref oDsFilteredFiles, ofile, ref sErr);
                    AdvancedAutoLinkFiles(oDsFilteredFiles, ofolder, dInfo, ref sAdvancedOptionsValue, ref sErr);
                    if (sAdvancedOptionsValue != null && sAdvancedOptionsValue.Length != 0)
                    {
                      sSql = new string[1];
                      // Null fragments are skipped, and the first non-null fragment receives the
                      // prefix. Example: fragments A, null, B give *, A UNION B.
                      foreach (string sQu in sAdvancedOptionsValue)
                      {
                        if (sSql[0] == null)
                        {
                          if (sQu != null)
                            sSql[0] = "*, " + sQu;
                        }
                        else
                        {
                          if (sQu != null)
                            sSql[0] = sSql[0] + " UNION " + sQu;
                        }
                      }
                      Cursor.Current = Cursors.WaitCursor;
                      dsADFiles = new DataSet();
                      sErr = string.Empty;
                      oTools.GetData(oTools.Native, sSql, ref dsADFiles, ref sErr);

                      Cursor.Current = Cursors.Default;
                      dsADFiles.Tables[0].Columns.Add("STATUS", typeof(string));
                      dsADFiles.Tables[0].Columns.Add("ASSO_FILE_PATH", typeof(string));
                    }
                  }
                }


              }
              catch (Exception eeeee)
              {
                // Errors while preparing the advanced query are shown and logged here, so the
                // outer method carries on to the code below.
                Cursor.Current = Cursors.Default;
                MessageBox.Show(eeeee.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(eeeee.ToString(), eeeee.Message, " ", this.Name, " Document"); }
                catch { }
              }
            }
          }
          else
          {
            foreach (DataRow dr1 in oDtSelectedDoc.Rows)
            {
              // The stored MATCH_ASSO_FILE value in the row itself is rewritten, with each %
              // becoming [%], before any filter is built from it.
              if (dr1["MATCH_ASSO_FILE"].ToString().Contains("%"))
              {
                dr1["MATCH_ASSO_FILE"] = dr1["MATCH_ASSO_FILE"].ToString().Replace("%", "[%]");
              }

              // The name is split at its last dot. Example: A-100.pdf gives i = 5, type .pdf and
              // name A-100; a name with no dot gives an empty type and keeps the whole string as
              // the name.
              i = dr1["MATCH_ASSO_FILE"].ToString().LastIndexOf('.');
              string sFileType = i >= 0 ? dr1["MATCH_ASSO_FILE"].ToString().Substring(i) : string.Empty;
              if (i > 0)
              {
                sFileName = dr1["MATCH_ASSO_FILE"].ToString().Substring(0, i);
              }
              else
              {
                sFileName = dr1["MATCH_ASSO_FILE"].ToString();
              }

              // Each row adds one OR term comparing the column that the chosen option names;
              // values pass through CompileSQL and are sent as N'' Unicode literals.
              if (sBasicValue == "Match File Name with Extention")
              {
                if (sFilterValue == string.Empty)
                  sFilterValue = "ORIGINAL_F_NAME =  N'" + oTools.CompileSQL(sFileName) + oTools.CompileSQL(sFileType) + "'";
                else
                  sFilterValue = sFilterValue + " OR ORIGINAL_F_NAME =  N'" + oTools.CompileSQL(sFileName) + oTools.CompileSQL(sFileType) + "'";
              }
              else if (sBasicValue == "Match File Name without Extention")
              {
                // Here the database's own FILE_TYPE is appended on the SQL side, so the local
                // file's extension does not take part in the comparison.
                if (sFilterValue == string.Empty)
                  sFilterValue = "ORIGINAL_F_NAME =  N'" + oTools.CompileSQL(sFileName) + "'+FILE_TYPE";
                else
                  sFilterValue = sFilterValue + " OR ORIGINAL_F_NAME =  N'" + oTools.CompileSQL(sFileName) + "'+FILE_TYPE";
              }
              else if (sBasicValue == "Match Document Number")
              {
                // Both document number options compare against the name with its extension
                // removed.
                if (sFilterValue == string.Empty)
                  sFilterValue = "DOC_NO =  N'" + oTools.CompileSQL(sFileName) + "'";
                else
                  sFilterValue = sFilterValue + " OR DOC_NO =  N'" + oTools.CompileSQL(sFileName) + "'";
              }
              else if (sBasicValue == "Match Client Document Number")
              {
                if (sFilterValue == string.Empty)
                  sFilterValue = "CLIENT_DOC_NO =  N'" + oTools.CompileSQL(sFileName) + "'";
                else
                  sFilterValue = sFilterValue + " OR CLIENT_DOC_NO =  N'" + oTools.CompileSQL(sFileName) + "'";
              }

            }
          }

          if (sFilterValue != string.Empty)
          {
            // FILE_NAME_WITHOUT_EXT is computed in SQL. Example: ORIGINAL_F_NAME A-100.pdf with
            // FILE_TYPE .pdf gives a length of 9 - 4 + 1 = 6, and because SUBSTRING starts at 0,
            // it returns the first 5 characters, A-100.
            sQuery = "*,SELECT DISTINCT FILE_INDEX.ORIGINAL_F_NAME,SUBSTRING(ORIGINAL_F_NAME,0,LEN(ORIGINAL_F_NAME)-LEN(FILE_TYPE)+1) AS FILE_NAME_WITHOUT_EXT ,DOC_INFO.IDOC_ID,DOC_INFO.DOC_NO,DOC_INFO.DOC_DESCRIPTION,DOC_INFO.CLIENT_DOC_NO,DOC_INFO.INT_REV_NO,DOC_INFO.VERSION_NO , DOC_INFO.ORDER_ID FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID ";

            sSql[0] = sQuery;

            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            string sOrderMasterTableName = string.Empty;
            string sOrderResourcesTableName = string.Empty;
            // Under level-based security, the order tables are joined, together with the join text
            // returned by ProjectViewResourcesSecurity.
            if (oTools.ProjectSecurity == (int)Nucleus_GateWay.ProjectSecurity.LevelBasedSecurity)
            {
              oSecurity.ProjectViewResourcesSecurity(ref sOrderMasterTableName, ref sOrderResourcesTableName, "LEFT OUTER JOIN", oTools.LoginName.ToString(), "OM");
              sSql[0] = sSql[0] + " LEFT OUTER JOIN ORDER_MASTER OM ON OM.ORDER_ID = DOC_INFO.ORDER_ID LEFT OUTER JOIN ORDER_RESOURCES RES ON RES.ORDER_ID = OM.ORDER_ID " + sOrderMasterTableName;
            }

            sSql[0] = sSql[0] + " WHERE  ( " + sFilterValue + " )";

            // These two conditions exclude each other. Without the Allow setting, results are
            // limited to orders where the user is a resource; with Allow, documents whose ORDER_ID
            // is below 0 are also returned.
            if (oTools.ProjectSecurity == (int)Nucleus_GateWay.ProjectSecurity.LevelBasedSecurity && oTools.ShowProjIndependentDocs != (int)Nucleus_GateWay.ShowProjIndependentDocs.Allow)
            {
              sSql[0] = sSql[0] + " AND RES.LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
            }

            if (oTools.ProjectSecurity == (int)Nucleus_GateWay.ProjectSecurity.LevelBasedSecurity && oTools.ShowProjIndependentDocs == (int)Nucleus_GateWay.ShowProjIndependentDocs.Allow)
            {
              sSql[0] = sSql[0] + "  AND (RES.LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' OR DOC_INFO.ORDER_ID < 0 )";
            }

            // A GetData failure throws its message, and an empty result throws with an empty
            // message; both end up in the catch block's message box.
            i = oTools.GetData(oTools.Native, sSql, ref oDsMatchingDetails, ref sErr);
            if (i == -1)
              throw new Exception(sErr);
            if (oDsMatchingDetails == null || oDsMatchingDetails.Tables.Count == 0)
              throw new Exception(string.Empty);

            // Every row is reset to Unmatched with blank display columns before matching, so a row
            // that finds no hit stays Unmatched.
            foreach (DataRow dr1 in oDtSelectedDoc.Rows)
            {
              dr1["STATUS"] = "Unmatched";
              dr1["DOC_NO"] = "";
              dr1["CLIENT_DOC_NO"] = "";
              dr1["ORIGINAL_F_NAME"] = "";
              dr1["DOC_DESC"] = "";
            }
            oDtSelectedDoc.AcceptChanges();


            foreach (DataRow dr1 in oDtSelectedDoc.Rows)
            {
              i = dr1["MATCH_ASSO_FILE"].ToString().LastIndexOf('.');
              oDsMatchingDetails.Tables[0].PrimaryKey = new DataColumn[] { oDsMatchingDetails.Tables[0].Columns["IDOC_ID"] };
              // The in-memory match repeats the rule used in the SQL filter: the full name, the
              // name-without-extension column of the grid row, or the text before the last dot
              // compared with DOC_NO or CLIENT_DOC_NO.
              if (sBasicValue == "Match File Name with Extention")
              {
                dr = oDsMatchingDetails.Tables[0].Select("ORIGINAL_F_NAME =  '" + oTools.CompileSQL(dr1["MATCH_ASSO_FILE"].ToString()) + "'");
              }
              else if (sBasicValue == "Match File Name without Extention")
              {
                dr = oDsMatchingDetails.Tables[0].Select("FILE_NAME_WITHOUT_EXT =  '" + oTools.CompileSQL(dr1["FILE_NAME_WITHOUT_EXT"].ToString()) + "'");
              }
              else if (sBasicValue == "Match Document Number")
              {
                if (i > 0)
                  dr = oDsMatchingDetails.Tables[0].Select("DOC_NO =  '" + oTools.CompileSQL(dr1["MATCH_ASSO_FILE"].ToString().Substring(0, i)) + "'");
                else
                  dr = oDsMatchingDetails.Tables[0].Select("DOC_NO =  '" + oTools.CompileSQL(dr1["MATCH_ASSO_FILE"].ToString()) + "'");
              }
              else if (sBasicValue == "Match Client Document Number")
              {
                if (i > 0)
                  dr = oDsMatchingDetails.Tables[0].Select("CLIENT_DOC_NO =  '" + oTools.CompileSQL(dr1["MATCH_ASSO_FILE"].ToString().Substring(0, i)) + "'");
                else
                  dr = oDsMatchingDetails.Tables[0].Select("CLIENT_DOC_NO =  '" + oTools.CompileSQL(dr1["MATCH_ASSO_FILE"].ToString()) + "'");
              }
              else if (tsmAdvancedOptions.Checked)
              {
                // With the advanced menu option checked, DOC_NO is used only when isAdvancedOption
                // is false and auto-link details are loaded.
                if (isAdvancedOption == false && oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count > 0)
                {
                  if (i > 0)
                    dr = oDsMatchingDetails.Tables[0].Select("DOC_NO =  '" + oTools.CompileSQL(dr1["MATCH_ASSO_FILE"].ToString().Substring(0, i)) + "'");
                  else
                    dr = oDsMatchingDetails.Tables[0].Select("DOC_NO =  '" + oTools.CompileSQL(dr1["MATCH_ASSO_FILE"].ToString()) + "'");
                }
              }
              else
              {
                // No matching option is active, so the user is shown a message and this row gets
                // no new match.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3324"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
              }
              // Exactly one hit copies the document's fields and marks the row Matched; several
              // hits mark it with ? as a duplicate; no hit leaves it Unmatched.
              if (dr.Length == 1)
              {
                dr1["IDOC_ID"] = dr[0]["IDOC_ID"].ToString();
                dr1["DOC_NO"] = dr[0]["DOC_NO"].ToString();
                dr1["DOC_DESC"] = dr[0]["DOC_DESCRIPTION"].ToString();
                dr1["REVISION_NO"] = dr[0]["INT_REV_NO"].ToString();
                dr1["VERSION_NO"] = dr[0]["VERSION_NO"].ToString();
                dr1["ORIGINAL_F_NAME"] = dr[0]["ORIGINAL_F_NAME"].ToString();
                dr1["CLIENT_DOC_NO"] = dr[0]["CLIENT_DOC_NO"].ToString();
                dr1["STATUS"] = "Matched";
                oDtSelectedDoc.AcceptChanges();
              }
              else if (dr.Length > 1)
              {
                dr1["ORIGINAL_F_NAME"] = "?";
                dr1["STATUS"] = "Duplicate files in folder.";
                oDtSelectedDoc.AcceptChanges();
              }


            }
          }
          else if (bAdvanced)
          {
            // Rows are reset the same way as in basic mode before the numbering rule is applied to
            // each one.
            foreach (DataRow dr1 in oDtSelectedDoc.Rows)
            {
              dr1["STATUS"] = "Unmatched";
              dr1["DOC_NO"] = "";
              dr1["CLIENT_DOC_NO"] = "";
              dr1["ORIGINAL_F_NAME"] = "";
              dr1["DOC_DESC"] = "";
            }
            oDtSelectedDoc.AcceptChanges();
            for (int i1 = 0; i1 < oDtSelectedDoc.Rows.Count; i1++)
            {
              int iEveryFIxes = 0;
              string sExpectedAttFile = string.Empty;
              string sStr = string.Empty;
              // Only the first numbering rule is used. POSITION_FROM and NUMBER_FROM locate the
              // start delimiter, POSITION_TO and NUMBER_TO locate the end, and NUMBER_LENGTH can
              // shorten the cut.
              if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0 && oDsADNumbering.Tables[0].Rows.Count > 0)
              {
                int iFromStartPosition = -1;
                int iToPosition = -1;
                int iPositionFrom = -1;
                int iNumberLength = -1;
                int iPositionTo = -1;
                int iToEndPosition = -1;
                int.TryParse(oDsADNumbering.Tables[0].Rows[0]["POSITION_FROM"].ToString(), out iPositionFrom);
                int.TryParse(oDsADNumbering.Tables[0].Rows[0]["NUMBER_FROM"].ToString(), out iNumberLength);
                // FindFromCharacter fills sStr from the NUMBER_FROM value held briefly in
                // iNumberLength; if sStr is empty, GetIndex is not called and the start stays at
                // -1.
                i = FindFromCharacter(iNumberLength, ref sStr, ref sErr);
                if (i == -1)
                  throw new Exception(sErr);
                if (sStr.Length > 0)
                {
                  i = GetIndex(sStr, iPositionFrom, ref iFromStartPosition, oDtSelectedDoc.Rows[i1]["MATCH_ASSO_FILE"].ToString(), ref sErr);
                  if (i == -1)
                    throw new Exception(sErr);
                }
                int.TryParse(oDsADNumbering.Tables[0].Rows[0]["POSITION_TO"].ToString(), out iPositionTo);

                int.TryParse(oDsADNumbering.Tables[0].Rows[0]["NUMBER_TO"].ToString(), out iEveryFIxes);
                // FindToCharacter fills sStr from NUMBER_TO; only a non-empty result is located in
                // the file name through GetIndex at POSITION_TO.
                i = FindToCharacter(iEveryFIxes, ref sStr, ref sErr);

                if (i == -1)
                  throw new Exception(sErr);
                if (sStr.Length > 0)
                {
                  i = GetIndex(sStr, iPositionTo, ref iToEndPosition, oDtSelectedDoc.Rows[i1]["MATCH_ASSO_FILE"].ToString(), ref sErr);
                  if (i == -1)
                    throw new Exception(sErr);
                }
                // A cut is made only when an end position above 0 was found; incrementing the
                // start skips the start delimiter, or begins at 0 when none was found. Example:
                // AB_1234-X.pdf with _ at 2 and - at 7 gives a start of 3 and the text 1234;
                // NUMBER_LENGTH 3 gives 123, and NUMBER_LENGTH 5 exceeds 4, which gives an empty
                // string.
                if (iFromStartPosition >= -1 && iToEndPosition > 0)
                {
                  iFromStartPosition++;
                  int.TryParse(oDsADNumbering.Tables[0].Rows[0]["NUMBER_LENGTH"].ToString(), out iNumberLength);
                  sExpectedAttFile = oDtSelectedDoc.Rows[i1]["MATCH_ASSO_FILE"].ToString().Substring(iFromStartPosition, iToEndPosition - iFromStartPosition);
                  if (iNumberLength > 0)
                  {
                    if (iNumberLength > iToEndPosition - iFromStartPosition)
                      sExpectedAttFile = "";
                    else
                      sExpectedAttFile = oDtSelectedDoc.Rows[i1]["MATCH_ASSO_FILE"].ToString().Substring(iFromStartPosition, iNumberLength);
                  }
                  else if (iFromStartPosition == -1 && iToEndPosition > 0)
                  {
                    if (iToEndPosition <= iFromStartPosition)
                      sExpectedAttFile = "";
                    else
                    {
                      iFromStartPosition++;
                      int.TryParse(oDsADNumbering.Tables[0].Rows[0]["NUMBER_LENGTH"].ToString(), out iNumberLength);
                      sExpectedAttFile = oDtSelectedDoc.Rows[i1]["MATCH_ASSO_FILE"].ToString().Substring(iFromStartPosition, iToEndPosition - iFromStartPosition);
                      if (iNumberLength > 0)
                      {
                        if (iNumberLength > iToEndPosition - iFromStartPosition)
                          sExpectedAttFile = "";
                        else
                          sExpectedAttFile = oDtSelectedDoc.Rows[i1]["MATCH_ASSO_FILE"].ToString().Substring(iFromStartPosition, iNumberLength);
                      }
                    }
                  }
                }
              }
              // The cut text is looked up in the MATCH_ASSO_FILE column of the advanced query
              // result; one hit copies the document fields, and several hits mark the row as a
              // duplicate.
              dsADFiles.Tables[0].PrimaryKey = new DataColumn[] { dsADFiles.Tables[0].Columns["IDOC_ID"] };
              dr = dsADFiles.Tables[0].Select("MATCH_ASSO_FILE = '" + oTools.CompileSQL(sExpectedAttFile) + "'");
              if (dr.Length == 1)
              {
                oDtSelectedDoc.Rows[i1]["IDOC_ID"] = dr[0]["IDOC_ID"].ToString();
                oDtSelectedDoc.Rows[i1]["DOC_NO"] = dr[0]["DOC_NO"].ToString();
                oDtSelectedDoc.Rows[i1]["DOC_DESC"] = dr[0]["DOC_DESCRIPTION"].ToString();
                oDtSelectedDoc.Rows[i1]["REVISION_NO"] = dr[0]["INT_REV_NO"].ToString();
                oDtSelectedDoc.Rows[i1]["VERSION_NO"] = dr[0]["VERSION_NO"].ToString();
                oDtSelectedDoc.Rows[i1]["ORIGINAL_F_NAME"] = dr[0]["ORIGINAL_F_NAME"].ToString();
                oDtSelectedDoc.Rows[i1]["CLIENT_DOC_NO"] = dr[0]["CLIENT_DOC_NO"].ToString();
                oDtSelectedDoc.Rows[i1]["STATUS"] = "Matched";
                oDtSelectedDoc.AcceptChanges();
              }
              else if (dr.Length > 1)
              {
                oDtSelectedDoc.Rows[i1]["ORIGINAL_F_NAME"] = "?";
                oDtSelectedDoc.Rows[i1]["STATUS"] = "Duplicate files in folder.";
                oDtSelectedDoc.AcceptChanges();
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Shows the error to the user and logs it; the logging call is guarded so that a logging
        // failure is ignored.
        MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

        try
        {
          oTools.ErrorLog(ex.ToString(), ex.Message, "FindMatchingSpectorFiles", this.Name, "Document");
        }
        catch { }
      }
      finally
      {
        // Enables Save again after matching, including after an error, so a batch disabled by an
        // earlier attach can be saved once more.
        if (oDtSelectedDoc != null || oDtSelectedDoc.Rows.Count > 0)
        {
          if (tsbtnSave.Enabled == false)
            tsbtnSave.Enabled = true;
        }
      }
    }



    #endregion


    #region Localization

    // This function is used for the localization.
    private void Localise()
    {
      // CustomiseUI receives the executing assembly's name and this form; if it does not return 1,
      // or it throws, the form is left as it is.
      CGuiApi oGuiApi = new CGuiApi();
      Form oFrmNav = null;
      string sErr = string.Empty;
      try
      {
        oFrmNav = this;
        if (oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oFrmNav, ref sErr) != 1)
          return;
      }
      catch { }
    }

    #endregion



    #endregion

    #region "Events"



    /// <summary>
    /// The matching options exclude each other. Choosing a single file for all rows checks only
    /// this item, enables file selection and disables folder selection.
    /// </summary>
    private void tsmAttachSingleFileToAll_Click(object sender, EventArgs e)
    {
      tsmAttachSingleFileToAll.Checked = true;
      tsmMatchClientDocNo.Checked = false;
      tsmMatchDocumentNumber.Checked = false;
      tsmMatchFileName.Checked = false;
      tsbtnSelectFolder.Enabled = false;
      tsmAdvancedOptions.Checked = false;
      tsbtnSelectFile.Enabled = true;
      
    }

    /// <summary>
    /// Choosing file-name matching unchecks the other options, disables single-file selection and
    /// enables folder selection.
    /// </summary>
    private void tsmMatchFileName_Click(object sender, EventArgs e)
    {
      tsmMatchFileName.Checked = true;
      tsmMatchDocumentNumber.Checked = false;
      tsmMatchClientDocNo.Checked = false;
      tsmAttachSingleFileToAll.Checked = false;
      tsbtnSelectFile.Enabled = false;
      tsmAdvancedOptions.Checked = false;
      
      tsbtnSelectFolder.Enabled = true;
    }

    /// <summary>
    /// Choosing document-number matching works like file-name matching: only this item is checked,
    /// and the folder button is enabled.
    /// </summary>
    private void tsmMatchDocumentNumber_Click(object sender, EventArgs e)
    {
      tsmMatchDocumentNumber.Checked = true;
      tsmMatchFileName.Checked = false;
      tsmMatchClientDocNo.Checked = false;
      tsmAttachSingleFileToAll.Checked = false;
      tsbtnSelectFile.Enabled = false;
      tsmAdvancedOptions.Checked = false;
     
      tsbtnSelectFolder.Enabled = true;
    }

    /// <summary>
    /// Choosing client document number matching unchecks the other options and enables the folder
    /// button.
    /// </summary>
    private void tsmMatchClientDocNo_Click(object sender, EventArgs e)
    {
      tsmMatchClientDocNo.Checked = true;
      tsmMatchDocumentNumber.Checked = false;
      tsmMatchFileName.Checked = false;
      tsmAttachSingleFileToAll.Checked = false;
      tsbtnSelectFile.Enabled = false;
      tsmAdvancedOptions.Checked = false;
     
      tsbtnSelectFolder.Enabled = true;
    }

    /// <summary>
    /// In workspace mode, a basic option text or advanced numbering rows are required. The radio
    /// button then sets sBasicValue and bAdvanced, which FindMatchingSpectorFiles reads; outside
    /// workspace mode, both flags keep their earlier values.
    /// </summary>
    private void tsbtnSelectFolder_Click(object sender, EventArgs e)
    {
      try
      {
        if (bWorkSpace)
        {
          if ((oDsADNumbering == null || oDsADNumbering.Tables.Count < 1 || oDsADNumbering.Tables[0].Rows.Count < 1) && cmbBasicOptions.Text == string.Empty)
          {
            MessageBox.Show("Please define matching option", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
          }
          if (rdbtnBasicOptions.Checked)
          {
            sBasicValue = cmbBasicOptions.Text;
            bAdvanced = false;
          }
          else
          {
            sBasicValue = string.Empty;
            bAdvanced = true;
          }
        }
        // SelectFolder runs once the mode checks pass, whether or not workspace mode is on.
        SelectFolder();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        try
        {
          oTools.ErrorLog(ex.ToString(), ex.Message, "tsbtnSelectFolder_Click", this.Name, "Document");
        }
        catch
        {

        }

      }
    }




    #endregion
  }
}
