/*
 * Turns a list of selected files into new rows in the Documents table of the cross-reference save
 * dataset. Each row gets project, genealogy origin and revision values, looked up through
 * oTools.GetData. SelectFiles runs that flow: it reads the order from the form's SOURCE_DATA and
 * picks a revision series through GetRevisionSerieDetails or DefaultRevisionSeries. For each file
 * it also calls CheckGenealogyOrigin. GetChildFiles walks XREFVIEW parent/child rows recursively
 * and shares state through the form's oDsXrefs and iLevel fields. The other helpers drop duplicate
 * link rows, add missing FILES columns, and read default genealogy, sheet size and revision
 * details for the logged-in user.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraTreeList;
using Shared;
using WSecurity;

namespace Document
{
   public partial class frmReferenceHandler : Form 
   {
       #region function definitions

       /// <summary>
       /// Select files from the Xrefs tables's file list
       /// </summary>
       private void SelectFiles(DataTable oDtTable, ref DataSet oDsSaveXrefs)
       {
           #region variable declaration
           
           DataRow oDataRow = null;
           DataRow oDr = null;
           string sMessage = string.Empty;

           //Variable for Defaults
           int iOrderId = -1 ;
           string sOrderNo = string.Empty;
           string sOrderShortDesc = string.Empty;
           // Starts at -2, so if the order lookup is skipped or finds no series this stays below
           // 1. Each file then falls back to its genealogy's series or the system series.
           int iDefaultRevSeriesId = -2;
           int iIsImported = -1;
           int iDefaultRevNoId = 0;
           int iDefaultRevId = 0;
           string sDefaultRevNo = string.Empty;

           // Per-file working values. The three genealogy revision values are reset at the top of
           // every loop pass, so one file's series cannot carry over to the next file.
           int iChildGenoKey = -1;
           int iXrefOriginOutType = -2;
           string sGenoRevNo = string.Empty;
           int iGenoRevSeriesID = -1;
           int iGenoRevNoId = -1; 

           #endregion

           try
           {
               // Nothing is added unless the save dataset has a table and the source table has
               // rows. The save dataset must also hold a Documents table, because
               // Tables["Documents"] is used below without a null check.
               if (oDsSaveXrefs != null && oDsSaveXrefs.Tables.Count > 0)
               {
                   // Committing first drops rows marked as deleted from the Rows collection, so
                   // the row count and MAX(SRLNO) below only see live rows.
                   oDsSaveXrefs.AcceptChanges();
                   if (oDtTable != null && oDtTable.Rows.Count > 0)
                   {
                       #region Get Logged Project

                       // Row 0 of SOURCE_DATA must exist, or the indexer throws into the outer
                       // catch. If the value is not an integer, TryParse sets iOrderId to 0, which
                       // takes the no-project branch below.
                       if (oDsDocDetials.Tables["SOURCE_DATA"].Columns.Contains("IORDER_ID"))
                       {
                           int.TryParse(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IORDER_ID"].ToString(), out iOrderId);
                       }
                       if (iOrderId > 0)
                       {
                           string[] sStoredProcedures = new string[1];
                           DataSet odsProjectDetails = new DataSet();
                           // Any exception here is swallowed by the inner catch. If the failure
                           // comes after some values were read, iOrderId stays positive with those
                           // values only partly filled.
                           try
                           {
                               // Only a GetData return of 1 counts as success here. The first
                               // row's ORDER_NO, short description and DOC_REV_SERIES_ID become
                               // the project defaults for every file in this call.
                               sStoredProcedures[0] = "*,SELECT ORDER_NO, ORDER_SHORT_DESCRIPTION, DOC_REV_SERIES_ID FROM ORDER_MASTER WHERE ORDER_ID = " + iOrderId.ToString();
                               if (oTools.GetData(oTools.Native, sStoredProcedures, ref odsProjectDetails, ref sMessage) == 1)
                               {
                                   if (odsProjectDetails != null && odsProjectDetails.Tables.Count > 0 && odsProjectDetails.Tables[0].Rows.Count > 0)
                                   {
                                       sOrderNo = odsProjectDetails.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                       sOrderShortDesc = odsProjectDetails.Tables[0].Rows[0]["ORDER_SHORT_DESCRIPTION"].ToString();
                                       // A null or non-numeric DOC_REV_SERIES_ID parses to 0,
                                       // which is below 1, so the order's series is then ignored
                                       // in favour of the genealogy or system series.
                                       int.TryParse(odsProjectDetails.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString(), out iDefaultRevSeriesId);
                                   }
                                   else
                                   {
                                       // An order id with no matching row is treated like a
                                       // missing order: PROJECT_ID becomes -2 and both project
                                       // strings become empty.
                                       iOrderId = -2;
                                       sOrderNo = string.Empty;
                                       sOrderShortDesc = string.Empty;
                                   }
                               }
                               else
                               {
                                   iOrderId = -2;
                                   sOrderNo = string.Empty;
                                   sOrderShortDesc = string.Empty;
                               }
                           }
                           catch (Exception)
                           { }
                           finally
                           {
                               sStoredProcedures = null;
                               odsProjectDetails = null;
                           }
                       }
                       else
                       {
                           // Reached when IORDER_ID is absent or not positive. Every new row then
                           // carries PROJECT_ID -2 with an empty project number and description.
                           iOrderId = -2;
                           sOrderNo = string.Empty;
                           sOrderShortDesc = string.Empty;
                       }

                       #endregion

                       #region Get REV NO To be Links

                       // A usable order series needs a positive order and a positive series id.
                       // Otherwise the system-wide series from CONFIG_DOC is loaded as the
                       // last-resort default.
                       if (iOrderId > 0 && iDefaultRevSeriesId > 0)
                       {
                           // A genealogy key of -1 skips the DP_LEVEL_DOC lookup, so only the
                           // revision numbers of the given series are read. iDefaultRevSeriesId is
                           // passed by ref but is not changed on that path.
                           GetRevisionSerieDetails(ref iDefaultRevSeriesId, -1, ref iDefaultRevNoId, ref sDefaultRevNo);
                       }
                       else
                       {
                           // This overload zeroes its three outputs before querying. On any
                           // failure the fallback is therefore revision number id 0, series id 0
                           // and an empty revision number.
                           DefaultRevisionSeries(ref iDefaultRevNoId, ref iDefaultRevId, ref sDefaultRevNo);
                       }

                       #endregion

                       #region Add Documents

                       // Each source row yields exactly one new Documents row. The table is not
                       // checked for an existing row with the same file, so selecting the same
                       // file twice adds it twice.
                       foreach (DataRow oDr0 in oDtTable.Rows)
                       {
                           DataRow dr;
                           dr = oDsSaveXrefs.Tables["Documents"].NewRow();

                           int iCount = 0;
                           int iDocSerID = 0;

                           iGenoRevSeriesID = -1; iGenoRevNoId = -1; sGenoRevNo = string.Empty; 

                           // SRLNO is one more than the current maximum, or 1 for an empty table.
                           // For example, existing serials 1, 2 and 5 give a new row SRLNO 6, not
                           // 4.
                           if (oDsSaveXrefs.Tables["Documents"].Rows.Count > 0)
                           {
                               iCount = oDsSaveXrefs.Tables["Documents"].Rows.Count;
                               iDocSerID = Convert.ToInt32(oDsSaveXrefs.Tables["Documents"].Compute(" MAX(SRLNO) ", "").ToString());
                           }

                           if (iDocSerID == 0)
                           {
                               dr["SRLNO"] = 1;
                           }
                           else
                           {
                               dr["SRLNO"] = iDocSerID + 1;
                           }                           
                           
                           // Fixed starting values for a newly added physical document. Only the
                           // file, genealogy, document number, sheet, workflow team and
                           // IS_DEPENDENT columns come from the source row.
                           dr["COMMENTS"]                 = "";
                           // The source table must have FILE_PATH, FILE_NAME, GENO_NAME, GENO_KEY,
                           // DOC_NO, DOC_DESC, the three sheet columns, WF_TEAM_NAME, WF_TEAM_ID
                           // and IS_DEPENDENT. A missing one throws into the outer catch after
                           // earlier rows were already added.
                           dr["FILE_PATH"]                = oDr0["FILE_PATH"];                           
                           dr["FILE_NAME"]                = oDr0["FILE_NAME"];                                                     
                           dr["DOCUMENT_GENEALOGY"]       = oDr0["GENO_NAME"];
                           dr["DOCUMENT_GENEALOGYID"]     = oDr0["GENO_KEY"];
                           // The link file name starts as the physical file name, so both columns
                           // match until something else changes this one.
                           dr["LINK_FILE_NAME"]           = oDr0["FILE_NAME"];

                           dr["DOCUMENT_ID"]              = 0;
                           dr["DOCUMENT_NO"]              = oDr0["DOC_NO"];
                           dr["DOCUMENT_DESC"]            = oDr0["DOC_DESC"];
                           dr["CLIENT_DOC_NO"]            = "";
                           dr["VENDOR_DOC_NO"]            = "";
                           dr["LCS_STATUS"]               = "";
                           dr["USER_REV_NO"]              = "" ;
                           dr["USER_REV_NO_ID"]           = 0;
                           dr["USER_INT_REV_ID"]          = 0;
                           dr["SHEET_NO"]                 = oDr0["SHEET_NO"];
                           dr["NO_OF_SHEETS"]             = oDr0["NO_OF_SHEETS"];
                           dr["SHEET_SIZE"]               = oDr0["SHEET_SIZE"];
                           dr["END_OF_LIFE"]              = "";
                           // The same project values, including the -2 sentinel when no order was
                           // resolved, are stamped on every row added in this call.
                           dr["PROJECT_NO"]               = sOrderNo;
                           dr["PROJECT_DESC"]             = sOrderShortDesc;
                           dr["PROJECT_ID"]               = iOrderId;
                           dr["WF_TEAM_NAME"]             = oDr0["WF_TEAM_NAME"];
                           dr["WF_TEAM_ID"]               = oDr0["WF_TEAM_ID"];
                           dr["ADD_AS_RELEASED"]          = 0;
                           dr["IS_IMPORTED"]              = 0;
                           dr["IS_ADD_PHY_DOC"]           = 1;// Add this document is physical document
                           dr["TASK_ID"]                  = 0; // If this document is created as a Task document, 0 by default
                           dr["IS_TASKDOCUMENT"]          = 0; // If this document is created as a Task document, FALSE by default
                           dr["DOCUMENT_ADDED"]           = 0; // If the out put document is added, 1 otherwise 0
                           dr["DOCUMENT_ROUTED"]          = 0; // If the out put document is routed, 1 otherwise 0
                           dr["ROUTE_REQUIERED"]          = 0; // If the out put document requires to route, 1 otherwise 0
                           dr["WEIGHTAGE"]                = 1;
                           dr["IS_INSIDE_TASK"]           = 0; // If the work is inside a task, 1 
                           dr["IS_LINKED"]                = 0; //Is Default
                           dr["CORRESPONDENCE_TYPE"]      = "";// Correspondence type
                           dr["EXPECTED_REV_DATE"]        = ""; // Expected revision date 
                           dr["REPLY_REQUIRED"]           = 0;  // Reply required for the document
                           dr["TOBEREPLY_BY"]             = ""; // To be reply by 
                           dr["LETTER_DATE"]              = ""; // Letter date
                           dr["IS_TASK_RESERVED"]         = 0;
                           #region correspondence details(email)
                           dr["CORR_RECEIPT_DATE"]        = ""; // Receipt date
                           dr["CORR_ISSUE_DATE"]          = ""; // Isuue date 
                           dr["EXPECTED_REPLY_DATE"]      = "";// Expected reply date 
                           dr["TO_BE_REPLIED_BY"]         = ""; // To be replied by id
                           dr["TO_BE_REPLIED_BY_USERNAME"]= ""; // To be replied by name

                           dr["CORRESPONDENCE_REF_NO"]    = "";// Reference number
                           dr["GENO_TYPE"]                = 0; // To identify the genealogy type

                           //-----------------------
                           //Email details
                           //-----------------------

                           dr["MAIL_FROM"]                = ""; // From
                           dr["MAIL_TO"]                  = ""; // To
                           dr["MAIL_CC"]                  = ""; // CC
                           dr["MAIL_REVD_DATE"]           = ""; // Recived 
                           dr["MAIL_SUBJECT"]             = ""; // Subject
                           dr["MAIL_BODY"]                = ""; // Some text
                           dr["HAS_ATTACHMENT"]           = 0; // Contains attachment
                           dr["REPLY_STATUS"]             = 0; // Reply status
                           dr["REPLAY_RECEIPT_DATE"]      = "";
                           dr["REPLY_EXPECTED_FROM_USER_NAME"] = "";
                           dr["TOBEREPLY_BY_USER_NAME"]   = "";
                           dr["DOCUMENT_TYPE"]            = "";
                           dr["IS_FROM_PROJECT"]           = 0;
                           dr["IS_LCS"]                   = 0;
                           dr["PRO_INI"]                  = 0;
                           dr["IS_CUST_FAIL"]             = 0;
                           dr["IS_GENO_CHECK"]            = 0;
                           #endregion
                           dr["IS_DEPENDENT"]             = oDr0["IS_DEPENDENT"];

                           // Reset to -1 on each pass. DOC_ORIGIN_CODE is -1 when the origin
                           // lookup finds no row, and 0 when the stored code is null or not an
                           // integer, because TryParse writes 0 on failure.
                           iXrefOriginOutType = -1;
                           // A blank or non-numeric genealogy id parses to 0. Such a file gets no
                           // DOC_ORIGIN_CODE and no genealogy revision lookup.
                           int.TryParse(dr["DOCUMENT_GENEALOGYID"].ToString(), out iChildGenoKey);
                           if (iChildGenoKey > 0)
                           {
                               CheckGenealogyOrigin(iChildGenoKey, ref iXrefOriginOutType);
                               dr["DOC_ORIGIN_CODE"] = iXrefOriginOutType;
                               // The genealogy's own series is only fetched when the order gave no
                               // series, because the order series always wins below.
                               if (iDefaultRevSeriesId < 1)
                               {
                                   GetRevisionSerieDetails(ref iGenoRevSeriesID, iChildGenoKey, ref iGenoRevNoId, ref sGenoRevNo);
                               }
                           }

                           // Precedence is order series, then genealogy series, then the system
                           // default. For example, with no order series and a genealogy whose
                           // REVISION_SERIES_ID is 3, the row gets REV_ID 3 and that series' first
                           // revision numbers.
                           if (iDefaultRevSeriesId > 0)
                           {
                               dr["REV_NO"] = sDefaultRevNo;
                               dr["REV_NO_ID"] = iDefaultRevNoId;
                               dr["REV_ID"] = iDefaultRevSeriesId;
                           }
                           else if (iGenoRevSeriesID > 0)
                           {
                               dr["REV_NO"] = sGenoRevNo;
                               dr["REV_NO_ID"] = iGenoRevNoId;
                               dr["REV_ID"] = iGenoRevSeriesID;
                           }
                           else
                           {
                               dr["REV_NO"] = sDefaultRevNo;
                               dr["REV_NO_ID"] = iDefaultRevNoId;
                               dr["REV_ID"] = iDefaultRevId;
                           }
                           
                           oDsSaveXrefs.Tables["Documents"].Rows.Add(dr);
                           // Accepting after each add keeps the next pass's count and MAX on
                           // committed rows. The new rows end up Unchanged, so GetChanges will not
                           // list them.
                           oDsSaveXrefs.AcceptChanges();
                       }

                       #endregion
                   }
               }
           }
           catch (Exception Ex)
           {
               try
               {
                   // Logging has its own try so a failure while logging cannot stop the user
                   // message from showing. Rows added before the error stay in the dataset.
                   oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
               }
               catch
               { }
               MessageBox.Show(WMsg.MsgManager.GetMessage("M_2220") , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
           }
           finally
           {
               oDataRow = null;
               oDr = null;
           }
       }

       /// <summary>
       /// Copies into the copy dataset only the rows whose key is not already there: FILE_NAME,
       /// plus PART_ID when IsFromPart. The first occurrence wins; with rows A, B, A and an empty
       /// copy, the copy ends with A and B. Both datasets must have a table at index iTableCount.
       /// </summary>
       private void RemoveDuplicateRows(DataSet oDsLinkDocDetails,ref DataSet oDsLinkDocDetailsCopy, int iTableCount, bool IsFromPart)
       {
           DataRow[] oDrXrefChildren = null;

           foreach (DataRow oDr in oDsLinkDocDetails.Tables[iTableCount].Rows)
           {
               if (IsFromPart)
               { 
                   // PART_ID goes through Convert.ToInt32. A blank or non-numeric value throws,
                   // and this method does not catch it.
                   oDrXrefChildren = oDsLinkDocDetailsCopy.Tables[iTableCount].Select("FILE_NAME = '" + oTools.CompileSQL(oDr["FILE_NAME"].ToString()) + "' AND PART_ID = " + Convert.ToInt32(oDr["PART_ID"].ToString()).ToString());
                   if (oDrXrefChildren.Length == 0)
                   {
                       // ImportRow copies the row's values and row state. The immediate
                       // AcceptChanges lets the next Select see the imported row, so later
                       // duplicates in the same source table are skipped.
                       oDsLinkDocDetailsCopy.Tables[iTableCount].ImportRow(oDr);
                       oDsLinkDocDetailsCopy.AcceptChanges();
                   }
               }
               else
               {
                   oDrXrefChildren = oDsLinkDocDetailsCopy.Tables[iTableCount].Select("FILE_NAME = '" + oTools.CompileSQL(oDr["FILE_NAME"].ToString()) + "'");
                   if (oDrXrefChildren.Length == 0)
                   {
                       oDsLinkDocDetailsCopy.Tables[iTableCount].ImportRow(oDr);
                       oDsLinkDocDetailsCopy.AcceptChanges();
                   }
               }
           }
       }

       /// <summary>
       /// Reads DOC_ORIGIN_CODE for a genealogy key from DP_LEVEL_DOC into iOriginType. If the key
       /// is not positive, the query fails or no row comes back, the caller's value is left
       /// unchanged. Errors are logged and not rethrown.
       /// </summary>
       private void CheckGenealogyOrigin(int iGenoKey, ref int iOriginType)
       {
           string[] sStoredProcedures = new string[1];
           DataSet oDsChildGeno = new DataSet();
           string sMessage = string.Empty;
           int iResult = -1;
           
           try
           {
               if (iGenoKey > 0)
               {
                   sStoredProcedures[0] = "*, SELECT DOC_ORIGIN_CODE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey.ToString();
                   iResult = oTools.GetData(oTools.Native, sStoredProcedures, ref oDsChildGeno, ref sMessage);

                   if (iResult == 1)
                   {
                       if (oDsChildGeno != null && oDsChildGeno.Tables.Count > 0 && oDsChildGeno.Tables[0].Rows.Count > 0)
                       {
                           // TryParse overwrites iOriginType with 0 when the stored code is null
                           // or not an integer, so a found row never leaves the caller's starting
                           // value in place.
                           int.TryParse(oDsChildGeno.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString(), out iOriginType);
                       }
                   }
               }
           }           
           catch (Exception ex)
           {
               try
               {
                   oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, " Document");
               }
               catch
               { }
           }
       }

       /// <summary>
       /// Recursive function calls to get child tree
       /// </summary>
       private int GetChildFiles(DataSet oDsXrefChildren, ref DataSet oDsSaveRelation)
       {
           // iReturn stays -1 unless a leaf row sets it to 0 or a recursive call hands back its
           // own result.
           int iReturn = -1;
           int iIsTraversed = -1;

           try
           {
               // On the first call the relation dataset is empty and is seeded from the children.
               // On recursive calls it already holds rows, and the children dataset is rebuilt
               // from it.
               if (oDsSaveRelation != null && oDsSaveRelation.Tables.Count > 0 && oDsSaveRelation.Tables["XREFVIEW"].Rows.Count > 0)
               {
                   // Marks every row but the last as traversed. The last row is the one ImportRow
                   // just appended before the recursive call, so it is the only one still eligible
                   // for expansion here.
                   for (int i = 0; i < oDsSaveRelation.Tables["XREFVIEW"].Rows.Count - 1; i++)
                   {
                       oDsSaveRelation.Tables["XREFVIEW"].Rows[i]["IS_TRAVERSED"] = 1;
                   }
                   // The parameter is not ref, so this copy only replaces the local reference. The
                   // caller's dataset is untouched, and the IS_TRAVERSED changes made below stay
                   // in the copy.
                   oDsXrefChildren = oDsSaveRelation.Copy();
               }
               else
               {
                   oDsSaveRelation = oDsXrefChildren.Copy();
               }

               #region Traversal

               if (oDsXrefChildren != null && oDsXrefChildren.Tables.Count > 0 && oDsXrefChildren.Tables["XREFVIEW"].Rows.Count > 0)
               {
                   foreach (DataRow oDrLevel0 in oDsXrefChildren.Tables["XREFVIEW"].Rows)
                   {
                       int.TryParse(oDrLevel0["IS_TRAVERSED"].ToString(), out iIsTraversed);
                       if (iIsTraversed != 1)
                       {
                           // Children are looked up in the form-level oDsXrefs table, not in the
                           // parameter. Only rows whose PARENT_SL_NO equals this row's SL_NO and
                           // whose REQUIRED is 1 count.
                           DataRow[] oDrChildFiles = oDsXrefs.Tables["XREFVIEW"].Select("PARENT_SL_NO = '" + Convert.ToInt32(oDrLevel0["SL_NO"].ToString()).ToString() + "' AND  REQUIRED = 1");

                           if (oDrChildFiles.Length != 0)
                           {
                               foreach (DataRow oDr in oDrChildFiles)
                               {
                                   // All siblings found together share the current value of the
                                   // form field iLevel, and the counter then advances once per
                                   // expanded parent, not once per tree depth.
                                   oDr["IS_FIRST_LEVEL"] = iLevel;
                               }
                               iLevel++;
                               oDrLevel0["IS_TRAVERSED"] = 1;
                               oDsXrefChildren.AcceptChanges();

                               foreach (DataRow oDr1 in oDrChildFiles)
                               {
                                   // A child already in the relation dataset, matched on FILE_NAME
                                   // and PARENT_SL_NO, is neither imported again nor expanded.
                                   // This is what stops the recursion from repeating rows.
                                   DataRow[] oDrXrefFiles = oDsSaveRelation.Tables["XREFVIEW"].Select("FILE_NAME = '" + oTools.CompileSQL(oDr1["FILE_NAME"].ToString()) + "'AND PARENT_SL_NO = " + Convert.ToInt32(oDr1["PARENT_SL_NO"].ToString()).ToString());
                                   if (oDrXrefFiles.Length == 0)
                                   {
                                       oDsSaveRelation.Tables["XREFVIEW"].ImportRow(oDr1);
                                       oDsSaveRelation.AcceptChanges();
                                       // The recursive call ignores the children dataset passed
                                       // in, because the relation dataset is non-empty and it
                                       // rebuilds its own copy from that.
                                       iReturn = GetChildFiles(oDsXrefChildren, ref oDsSaveRelation);

                                       // Any recursive result other than 0 or 1 becomes an
                                       // exception. The catch below shows it and logs it, and
                                       // iReturn keeps the recursive value.
                                       if (iReturn != 1 && iReturn != 0)
                                       {
                                           throw new Exception("Failed to create relation between Xrefs");
                                       }
                                   }
                               }
                           }
                           else
                           {
                               // A row with no required children ends this call at once with 0.
                               // Rows after it in this dataset are not visited by this call.
                               oDrLevel0["IS_TRAVERSED"] = 1;
                               oDsXrefChildren.AcceptChanges();
                               iReturn = 0;
                               return iReturn;
                           }
                       }
                   }
               }

               oDsXrefChildren.AcceptChanges();

               #endregion
           }
           catch (Exception ex)
           {
               // The message box comes before logging, so the user sees the error even if logging
               // throws.
               MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               try
               {
                   oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
               }
               catch
               { }
           }
           return iReturn;
       }

       /// <summary>
       /// Adds the eight document columns to FILES only where they are missing, so existing columns
       /// keep their type and data. GENO_KEY is typed int and the rest string. If there is no FILES
       /// table the NullReferenceException is swallowed and nothing changes.
       /// </summary>
       private void AddDocumentDetailsToDataset(ref DataSet oDsXrefs)
       {
           try
           {
               if (!oDsXrefs.Tables["FILES"].Columns.Contains("DOC_NO"))
                   oDsXrefs.Tables["FILES"].Columns.Add("DOC_NO", typeof(string));
               if (!oDsXrefs.Tables["FILES"].Columns.Contains("DOC_DESC"))
                   oDsXrefs.Tables["FILES"].Columns.Add("DOC_DESC", typeof(string));
               if (!oDsXrefs.Tables["FILES"].Columns.Contains("GENO_KEY"))
                   oDsXrefs.Tables["FILES"].Columns.Add("GENO_KEY", typeof(int));
               if (!oDsXrefs.Tables["FILES"].Columns.Contains("GENO_NAME"))
                   oDsXrefs.Tables["FILES"].Columns.Add("GENO_NAME", typeof(string));
               if (!oDsXrefs.Tables["FILES"].Columns.Contains("SHEET_NO"))
                   oDsXrefs.Tables["FILES"].Columns.Add("SHEET_NO", typeof(string));
               if (!oDsXrefs.Tables["FILES"].Columns.Contains("SHEET_SIZE"))
                   oDsXrefs.Tables["FILES"].Columns.Add("SHEET_SIZE", typeof(string));
               if (!oDsXrefs.Tables["FILES"].Columns.Contains("NO_OF_SHEETS"))
                   oDsXrefs.Tables["FILES"].Columns.Add("NO_OF_SHEETS", typeof(string));
               if (!oDsXrefs.Tables["FILES"].Columns.Contains("ORDER_NO"))
                   oDsXrefs.Tables["FILES"].Columns.Add("ORDER_NO", typeof(string));
           }
           catch
           {}
       }

       /// <summary>
       /// To Get the defaults
       /// </summary>
       private DataSet GetDefaultGenealogy()
       {
           DataSet oDsGeno = new DataSet();
           string[] sStoredProcedures = new string[3];
           string sMessage = string.Empty;
           int iResult = -1;
           // Read before the try block, so a missing SOURCE_DATA row or GENOKEY column throws
           // straight to the caller instead of being swallowed.
           string sDocRefGeno = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["GENOKEY"].ToString();

           // Three result tables come back: the logged-in user's cross-reference genealogy, the
           // DOC_LINK_DEFAULTS genealogy, and the default cross-reference genealogy for the source
           // document's own genealogy key.
           sStoredProcedures[0] = "*,SELECT UM.XREF_GENO_KEY as GENO_KEY, GEN.GENEALOGY_STRING AS GENO_NAME FROM USER_MSTR AS UM INNER JOIN GENEALOGY AS GEN ON UM.XREF_GENO_KEY = GEN.GENO_KEY WHERE UM.LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
           sStoredProcedures[1] = "*,SELECT DLD.GENO_KEY, GEN.GENEALOGY_STRING as GENO_NAME FROM DOC_LINK_DEFAULTS AS DLD INNER JOIN GENEALOGY AS GEN ON DLD.GENO_KEY = GEN.GENO_KEY";
           sStoredProcedures[2] = "*,SELECT DLD.DEFAULT_XREF_GENEALOGY AS GENO_KEY,GEN.GENEALOGY_STRING as GENO_NAME FROM DP_LEVEL_DOC AS DLD INNER JOIN GENEALOGY AS GEN ON DLD.DEFAULT_XREF_GENEALOGY = GEN.GENO_KEY WHERE DLD.GENO_KEY =  N'" + oTools.CompileSQL(sDocRefGeno.Trim()) + "'";

           try
           {
               iResult = oTools.GetData(oTools.Native, sStoredProcedures, ref oDsGeno, ref sMessage);
               if (iResult == 1)
               {
                   // Only the first two result tables decide whether the fallback runs. The third
                   // is returned to the caller but never checked.
                   if (oDsGeno != null && oDsGeno.Tables.Count >= 1 && (oDsGeno.Tables[0].Rows.Count >= 1 || oDsGeno.Tables[1].Rows.Count >= 1))
                   { }
                   else
                   {
                       // When neither the user nor the link defaults give a genealogy, the first
                       // query is replaced by a lookup of the source document's own genealogy, and
                       // all three queries run again.
                       sStoredProcedures[0] = "*,SELECT GENO_KEY, GENEALOGY_STRING as GENO_NAME FROM GENEALOGY WHERE GENO_KEY =  N'" + oTools.CompileSQL(sDocRefGeno) + "'";
                       iResult = oTools.GetData(oTools.Native, sStoredProcedures, ref oDsGeno, ref sMessage);
                   }
               }
           }
           catch
           { 
               
           }
           // Exceptions are swallowed, so the caller gets whatever the dataset holds at that
           // point, possibly no tables at all.
           return oDsGeno;
       }

       /// <summary>
       /// Returns the GENEALOGY_STRING for one genealogy key, or an empty string. A failed query
       /// gives empty directly; an empty result throws on Rows[0], which the catch also turns into
       /// empty.
       /// </summary>
       private string GetGenealogyString(int iGenoKey)
       {
           DataSet oDsGeno = new DataSet();
           string[] sStoredProcedures = new string[1];
           string sMessage = string.Empty;
           string sGenoName = string.Empty;
           int iResult = -1;

           sStoredProcedures[0] = "*,SELECT GENO_KEY, GENEALOGY_STRING FROM GENEALOGY WHERE GENO_KEY = " + iGenoKey.ToString();
           try
           {
               iResult = oTools.GetData(oTools.Native, sStoredProcedures, ref oDsGeno, ref sMessage);
               if (iResult == 1)
               {
                   sGenoName = oDsGeno.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
               }
           }
           catch
           { }

           return sGenoName;
       }

       /// <summary>
       /// Get the default document details
       /// </summary>
       private void GetDefaultDetails(ref DataTable oDtDefaultDetails)
       {
           // Fills the referenced table with one row of default genealogy and sheet size, then
           // merges revision series details into it. The table is left as it was when no defaults
           // row is found. Any error is logged and rethrown as a new generic exception.
           string[] sStoredProcedures = new string[3];
           string sMessage = string.Empty;
           int iGenoKey = -1;
           DataSet oDs = new DataSet();
           try
           {
               // Two SELECTs in one batch: table 0 reads DOC_LINK_DEFAULTS and table 1 reads the
               // logged-in user's own settings. Both return at most one row, with SL_NO fixed at
               // 1.
               sStoredProcedures[0] = "*, SELECT TOP 1 1 AS SL_NO, GENEALOGY.GENEALOGY_STRING as GENO_NAME,GENEALOGY.GENO_KEY, DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC FROM DOC_LINK_DEFAULTS INNER JOIN GENEALOGY ON DOC_LINK_DEFAULTS.GENO_KEY = GENEALOGY.GENO_KEY LEFT JOIN DOC_SIZE_MSTR ON DOC_LINK_DEFAULTS.SHT_SIZE = DOC_SIZE_MSTR.SHT_SIZE;  SELECT TOP 1 1 AS SL_NO,GENEALOGY.GENEALOGY_STRING as GENO_NAME,GENEALOGY.GENO_KEY,  DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC  FROM USER_MSTR  INNER JOIN GENEALOGY ON USER_MSTR.XREF_GENO_KEY = GENEALOGY.GENO_KEY  LEFT JOIN DOC_SIZE_MSTR ON USER_MSTR.XREF_SHT_SIZE = DOC_SIZE_MSTR.SHT_SIZE  WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
               if (oTools.GetData(oTools.Native, sStoredProcedures, ref oDs, ref sMessage) == 1)
               {
                   // The user's settings in table 1 take precedence. The system link defaults in
                   // table 0 are only used when the user has none.
                   if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[1].Rows.Count > 0)
                   {
                       oDtDefaultDetails = oDs.Tables[1].Copy();
                       // SL_NO is the primary key so the Merge calls below match the revision row
                       // onto this one, since both carry SL_NO 1, instead of appending a second
                       // row.
                       oDtDefaultDetails.PrimaryKey = new DataColumn[] { oDtDefaultDetails.Columns["SL_NO"] };
                       int.TryParse(oDs.Tables[1].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                   }
                   else if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                   {
                       oDtDefaultDetails = oDs.Tables[0].Copy();
                       oDtDefaultDetails.PrimaryKey = new DataColumn[] { oDtDefaultDetails.Columns["SL_NO"] };
                       int.TryParse(oDs.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                   }
                   // Revision details are only added when a positive genealogy key was found.
                   // iGenoKey stays -1 when neither defaults table had a row.
                   if (iGenoKey > 0)
                   {
                       // Table 0 holds the series set on DP_LEVEL_DOC for the chosen genealogy,
                       // and table 1 holds the series configured in CONFIG_DOC. Both expose
                       // REV_SERIES_ID, DESCR and the internal and external revision numbers.
                       sStoredProcedures[0] = "*, SELECT TOP 1 1 AS SL_NO,DP_LEVEL_DOC.REVISION_SERIES_ID AS REV_SERIES_ID,REV_SERIES_HDR_MST.DESCR,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO FROM  DP_LEVEL_DOC INNER JOIN REV_SERIES_HDR_MST ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_HDR_MST.REV_SERIES_ID INNER JOIN REV_SERIES_DTL_MSTR ON REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID WHERE DP_LEVEL_DOC.GENO_KEY= " + iGenoKey.ToString() + " ; SELECT TOP 1 1 AS SL_NO,REV_SERIES_HDR_MST.REV_SERIES_ID, REV_SERIES_HDR_MST.DESCR, REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR,REV_SERIES_HDR_MST WHERE REV_SERIES_DTL_MSTR.REV_SERIES_ID= (SELECT isnull(REV_SERIES_ID,0)  AS ICOUNT FROM CONFIG_DOC) AND  REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID";
                       if (oTools.GetData(oTools.Native, sStoredProcedures, ref oDs, ref sMessage) == 1)
                       {
                           if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                           {
                               // The genealogy's own series is preferred. The CONFIG_DOC series is
                               // merged only when the genealogy has no series row.
                               oDtDefaultDetails.Merge(oDs.Tables[0]);
                           }
                           else if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[1].Rows.Count > 0)
                           {
                               oDtDefaultDetails.Merge(oDs.Tables[1]);
                           }
                       }
                   }
               }
           }
           catch (Exception ex)
           {
               try
               {
                   oTools.ErrorLog(ex.ToString(), ex.Message, "Default Document Details", this.Name, "Document");
               }
               catch
               { }
               // The original exception detail reaches only the log. Callers see this fixed
               // message and must catch it, since the method gives no return value.
               throw new Exception("Failed to get the default document details.");
           }
           finally
           {
               // The finally runs on success and on the rethrow path, so the query dataset is
               // disposed either way; the copied tables were already detached from it by Copy.
               oDs.Dispose();
               oDs = null;
               sStoredProcedures = null;
           }
       }

       /// <summary>
       /// Get the system defaults
       /// </summary>
       private int DefaultRevisionSeries()
       {
           // Loads the CONFIG_DOC revision series into the form fields iRevNo and iRevId, and
           // writes them onto the first selected node of xtlXrefs when a node is selected. Returns
           // 1 on success and -1 otherwise.
           string[] sStoredProcedures = new string[1];
           string sMessage = "";
           int iResult = -1;
           int iReturn = -1;
           DataSet oDsRevSeriesDtls = new DataSet();
           try
           {
               sStoredProcedures[0] = "*, SELECT REV_SERIES_HDR_MST.REV_SERIES_ID, REV_SERIES_HDR_MST.DESCR, REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR,REV_SERIES_HDR_MST WHERE REV_SERIES_DTL_MSTR.REV_SERIES_ID= (SELECT isnull(REV_SERIES_ID,0)  AS ICOUNT FROM CONFIG_DOC) AND  REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID";
               iResult = oTools.GetData(oTools.Native, sStoredProcedures, ref oDsRevSeriesDtls, ref sMessage);
               if (iResult == 1)
               {
                   if (oDsRevSeriesDtls != null && oDsRevSeriesDtls.Tables.Count > 0 && oDsRevSeriesDtls.Tables[0].Rows.Count > 0)
                   {
                       // Convert.ToInt32 throws on a null column here, and the catch below turns
                       // that into -1. Unlike the overload below, empty values are not checked
                       // first.
                       iRevNo = Convert.ToInt32(oDsRevSeriesDtls.Tables[0].Rows[0]["INTERNAL_REV_NO"]);
                       iRevId = Convert.ToInt32(oDsRevSeriesDtls.Tables[0].Rows[0]["REV_SERIES_ID"]);
                       // The form fields are updated even when no node is selected; only the tree
                       // write-back depends on a selection.
                       if (xtlXrefs.Selection.Count > 0)
                       {
                           xtlXrefs.Selection[0]["REV_SERIES_ID"] = iRevId;
                           xtlXrefs.Selection[0]["REVISION_NO"] = iRevNo;
                       }
                       iReturn = 1;
                   }
                   else
                   {
                       return -1 ;
                   }
               }
               else
               {
                   return -1 ;
               }

               return iReturn;
           }
           catch (Exception Ex)
           {
               try
               {
                   oTools.ErrorLog(Ex.ToString(), Ex.Message, "DefaultRevisionSeries", this.Name, "Document");
               }
               catch
               { }
               return -1;
           }
       }

       /// <summary>
       /// Same CONFIG_DOC lookup as the overload above, but it returns its values through the ref
       /// parameters and does not touch form fields or the tree.
       /// </summary>
       private int DefaultRevisionSeries(ref int iDefaultInTRevNo, ref int iDefaultRevID, ref string sDefaultRevNo)
       {
           string[] sStoredProcedures = new string[1];
           string sMessage = "";
           int iResult = -1;
           int iReturn = -1;
           DataSet oDsRevSeriesDtls = new DataSet();

           // Outputs are reset before the query, so every early return and the catch leave 0, 0
           // and an empty string rather than the caller's old values.
           iDefaultInTRevNo = 0;
           iDefaultRevID = 0;
           sDefaultRevNo = string.Empty;
           try
           {
               sStoredProcedures[0] = "*, SELECT REV_SERIES_HDR_MST.REV_SERIES_ID, REV_SERIES_HDR_MST.DESCR, REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR,REV_SERIES_HDR_MST WHERE REV_SERIES_DTL_MSTR.REV_SERIES_ID= (SELECT isnull(REV_SERIES_ID,0)  AS ICOUNT FROM CONFIG_DOC) AND  REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID";
               iResult = oTools.GetData(oTools.Native, sStoredProcedures, ref oDsRevSeriesDtls, ref sMessage);
               if (iResult == 1)
               {
                   if (oDsRevSeriesDtls != null && oDsRevSeriesDtls.Tables.Count > 0 && oDsRevSeriesDtls.Tables[0].Rows.Count > 0)
                   {
                       // A null column gives an empty string from ToString, so a null revision
                       // value keeps its reset value instead of throwing in Convert.ToInt32.
                       if (oDsRevSeriesDtls.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString() != string.Empty)
                       { 
                           iDefaultInTRevNo = Convert.ToInt32(oDsRevSeriesDtls.Tables[0].Rows[0]["INTERNAL_REV_NO"]);
                       }
                       if (oDsRevSeriesDtls.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                       { 
                           iDefaultRevID = Convert.ToInt32(oDsRevSeriesDtls.Tables[0].Rows[0]["REV_SERIES_ID"]);
                       }
                       if (oDsRevSeriesDtls.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                       {
                           sDefaultRevNo = oDsRevSeriesDtls.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                       }
                       iReturn = 1;
                   }
                   else
                   {
                       return -1;
                   }
               }
               else
               {
                   return -1;
               }

               return iReturn;
           }
           catch (Exception Ex)
           {
               try
               {
                   oTools.ErrorLog(Ex.ToString(), Ex.Message, "DefaultRevisionSeries", this.Name, "Document");
               }
               catch
               { }
               return -1;
           }
           finally 
           {
               sStoredProcedures = null;
               oDsRevSeriesDtls = null;
           }
       }

       /// <summary>
       /// Gets a series' first revision numbers into iIntRevNoIndex and sRevNoValue. With a
       /// positive genealogy key it first replaces iRevId with that genealogy's series from
       /// DP_LEVEL_DOC. Returns 1 when numbers were read or the genealogy has no series, and -1 on
       /// query failure, no detail rows or an exception.
       /// </summary>
       private int GetRevisionSerieDetails(ref int iRevId, int iGenoKey, ref int iIntRevNoIndex, ref string sRevNoValue)
       {
           string[] sStoredProcedures = new string[1];
           string sMessage = "";
           int iResult = -1;
           int iReturn = -1;
           DataSet oDsRevSeriesDtls = new DataSet();

           iIntRevNoIndex = 0;
           sRevNoValue = string.Empty;
           try
           {
               // A genealogy key of 0 or below skips this step, so the series id passed in by the
               // caller is used as is.
               if (iGenoKey > 0)
               {
                   sStoredProcedures[0] = "*, SELECT REVISION_SERIES_ID FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey.ToString();        
                   iResult = oTools.GetData(oTools.Native, sStoredProcedures, ref oDsRevSeriesDtls, ref sMessage);
                   if (iResult == 1)
                   {
                       if (oDsRevSeriesDtls != null && oDsRevSeriesDtls.Tables.Count > 0 && oDsRevSeriesDtls.Tables[0].Rows.Count > 0)
                       {
                           // TryParse writes 0 when REVISION_SERIES_ID is null or not numeric. If
                           // no row comes back, iRevId keeps the caller's value, which SelectFiles
                           // sets to -1.
                           int.TryParse(oDsRevSeriesDtls.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out iRevId);
                       }
                       // A genealogy without a series returns 1 with zero and empty outputs.
                       // SelectFiles then sees a series id below 1 and moves on to the system
                       // default.
                       if (iRevId < 1)
                           return 1;
                   }
               }
               
               // Reads the first row the query returns for the series. The internal and external
               // revision numbers are copied only when non-empty, so null columns leave 0 and an
               // empty string.
               sStoredProcedures[0] = "*, SELECT REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = " + iRevId.ToString();
               iResult = oTools.GetData(oTools.Native, sStoredProcedures, ref oDsRevSeriesDtls, ref sMessage);

               if (iResult == 1)
               {
                   if (oDsRevSeriesDtls != null && oDsRevSeriesDtls.Tables.Count > 0 && oDsRevSeriesDtls.Tables[0].Rows.Count > 0)
                   {
                       if (oDsRevSeriesDtls.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString() != string.Empty)
                       {
                           iIntRevNoIndex = Convert.ToInt32(oDsRevSeriesDtls.Tables[0].Rows[0]["INTERNAL_REV_NO"]);
                       }
                       if (oDsRevSeriesDtls.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                       {
                           sRevNoValue = oDsRevSeriesDtls.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                       }
                       iReturn = 1;
                   }
                   else
                   {
                       return -1;
                   }
               }
               else
               {
                   return -1;
               }

               return iReturn;
           }
           catch (Exception Ex)
           {
               try
               {
                   oTools.ErrorLog(Ex.ToString(), Ex.Message, "GetRevisionSerieDetails", this.Name, "Document");
               }
               catch
               { }
               return -1;
           }
           finally
           {
               sStoredProcedures = null;
               oDsRevSeriesDtls = null;
           }
       }

       #endregion
   }
}
