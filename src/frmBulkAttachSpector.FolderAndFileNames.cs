/*
 * Matches the files of a chosen folder to the rows of the grid table oDtSelectedDoc, recording
 * each file's name, path and a status text. LoadAdvanceOption collects the folder and the matching
 * settings from a modal option form into form fields, and SelectFolder reads those fields later,
 * optionally asking for a folder itself. SelectFolder then either adds one row per file or matches
 * files to existing rows. In basic mode a file matches by full name, name without extension,
 * document number or client document number. In advanced mode GetDocPropertiesFromFileName cuts a
 * value out of each file name using separator rules, SetCriteria turns each value into a row
 * filter, and SelectFolder runs those filters against oDsSelected_Details. FindFromCharacter,
 * FindToCharacter and GetIndex turn rule codes and positions into indexes in a name, and
 * cropFileName slices a name by start, length and separator choices.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using System.Text.RegularExpressions;

namespace Document
{
    public partial class frmBulkAttachSpector : Form
    {
        #region "All Reusable Functions"

        /// <summary>
        /// Description:Cropes file name depending upon the User input
        /// Arguments:
        /// sFileName: FIle NAme
        /// sStart: Start Position
        /// sLengh: Length
        /// iSeperatorPosition: SeperatorPosition
        /// Return Type:void
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="sStart"></param>
        /// <param name="sLengh"></param>
        /// <param name="iSeperatorPosition"></param>
        private void cropFileName(ref string sFileName, string sStart, string sLengh, int iSeperatorPosition)
        {
            // A blank or whitespace-only name is left untouched. Every other path that finishes
            // without an exception overwrites sFileName with the cropped text passed through
            // oTools.CompileSQL, or with an empty string.
            if (sFileName.Trim().Length > 0)
            {
                
                string sResult = string.Empty;
                int iLength = 0;

                try
                {
                    // iLength starts as the trimmed length, so "ALL" keeps the whole name. Any
                    // other text is parsed, and text that is not a number makes TryParse set
                    // iLength to 0. Every case then yields an empty sResult, so sFileName is
                    // cleared.
                    iLength = sFileName.Trim().ToString().Length;
                    if (sLengh.Trim().ToUpper() != "ALL")
                        int.TryParse(sLengh, out iLength);
                    // The start choice is upper-cased before the switch, so "first" and "FIRST"
                    // pick the same case. A value matching no case leaves sResult empty, which
                    // clears sFileName below.
                    switch (sStart.ToUpper())
                    {
                        // For "REPORT-01" with length 3 this gives "REP". A length equal to or
                        // greater than the trimmed length returns the whole trimmed name.
                        case "FIRST":
                            if (sFileName.Trim().Length > iLength)
                                sResult = sFileName.Trim().Substring(0, iLength);
                            else
                                sResult = sFileName.Trim().Substring(0);
                            break;

                        case "MIDDLE":
                            // The slice starts at half the trimmed length, using integer division.
                            // For "ABCDEFG" (7, half 3) a length of 3 gives Substring(3, 3) =
                            // "DEF". A length of 4 exceeds the half, so the else branch takes
                            // everything from index 3 to the end, "DEFG", and Substring can never
                            // run past the end.
                            if (sFileName.Trim().ToString().Length / 2 >= iLength)
                                sResult = sFileName.Trim().Substring(sFileName.Trim().ToString().Length / 2, iLength);
                            else
                                sResult = sFileName.Trim().Substring(sFileName.Trim().ToString().Length / 2, sFileName.Trim().ToString().Length - (sFileName.Trim().ToString().Length / 2));
                            break;

                        case "LAST":
                            // For "ABCDEF" with length 2 this gives "EF". The slice is counted
                            // from the end of the untrimmed text, so trailing spaces count among
                            // the last characters. A length not smaller than the trimmed length,
                            // "ALL" included, gives an empty result and so clears the name.
                            if (sFileName.Trim().Length > iLength)
                                sResult = sFileName.Trim().Substring(sFileName.Length - iLength);
                            else
                                sResult = string.Empty;
                            break;

                        // A name without a hyphen leaves sResult empty, which clears sFileName.
                        // Example: "DOC-123-A.pdf" with separator position 0 and length 3 becomes
                        // "123-A.pdf" after one pass, then "123".
                        case "HYPHEN(-)":
                            if (sFileName.Contains("-"))
                            {
                                // Runs iSeperatorPosition + 1 passes, each dropping everything up
                                // to and including the first hyphen still present. Position 0
                                // keeps the text after the first hyphen and position 1 the text
                                // after the second. Once no hyphen is left, the remaining passes
                                // change nothing.
                                for (int i = 0; i <= iSeperatorPosition; i++)
                                {
                                    if (sFileName.Contains("-"))
                                        sFileName = sFileName.Substring(sFileName.Trim().IndexOf("-") + 1);
                                }
                                // iLength was fixed from the name before any cutting, so with
                                // "ALL" the whole remainder after the separator is kept.
                                if (sFileName.Trim().Length > iLength)
                                    sResult = sFileName.Trim().Substring(0, iLength);
                                else
                                    sResult = sFileName.Trim().Substring(0);
                            }
                            break;

                        // Same steps as the hyphen case with '_'. For "A_B_C", position 1 removes
                        // two leading parts and leaves "C".
                        case "UNDERSCORE(_)":
                            if (sFileName.Contains("_"))
                            {
                                for (int i = 0; i <= iSeperatorPosition; i++)
                                {
                                    if (sFileName.Contains("_"))
                                        sFileName = sFileName.Substring(sFileName.Trim().IndexOf("_") + 1);
                                }
                                if (sFileName.Trim().Length > iLength)
                                    sResult = sFileName.Trim().Substring(0, iLength);
                                else
                                    sResult = sFileName.Trim().Substring(0);
                            }
                            break;

                        // Same steps with '.'. The extension dot counts as a separator too, so
                        // "A.B.pdf" with position 1 leaves "pdf".
                        case "DOT(.)":
                            if (sFileName.Contains("."))
                            {
                                for (int i = 0; i <= iSeperatorPosition; i++)
                                {
                                    if (sFileName.Contains("."))
                                        sFileName = sFileName.Substring(sFileName.Trim().IndexOf(".") + 1);
                                }
                                if (sFileName.Trim().Length > iLength)
                                    sResult = sFileName.Trim().Substring(0, iLength);
                                else
                                    sResult = sFileName.Trim().Substring(0);
                            }
                            break;
                    }
                    // Whitespace-only results count as empty, so sFileName becomes empty rather
                    // than a string of spaces.
                    if (sResult.Trim().Length > 0)
                        sFileName = oTools.CompileSQL(sResult);
                    else
                        sFileName = string.Empty;
                }
                catch (Exception oExe)
                {
                    // The error is only logged and no message is shown. sFileName keeps any text
                    // the separator loop had already cut, because that loop writes to it directly.
                    // Logging failures are swallowed so they cannot escape this method.
                    try
                    {
                        oTools.ErrorLog(oExe.ToString(), oExe.Message, "", this.Name, "Document");
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Description:This funcrion opens the option form.
        /// Arguments:None
        /// Return Type:Void
        /// </summary>
        private void LoadAdvanceOption()
        {
            try
            {
                // The option form receives oTools by reference and the current load mode, and
                // bWorkSpace is passed in before it is shown.
                frmAdvanceNumberingOption frmLoadAdvanceNumberingOption = new frmAdvanceNumberingOption(ref oTools, iLoadFrom);
                frmLoadAdvanceNumberingOption.bWorkSpace_NoOptns = bWorkSpace;
                frmLoadAdvanceNumberingOption.ShowDialog();
                // ShowDialog blocks, so these reads run after the form closes. They copy the
                // form's choices into fields that SelectFolder depends on: the folder path, the
                // advanced flag, the rule table oDsADNumbering, the basic match option and whether
                // the form was closed.
                sFiles = frmLoadAdvanceNumberingOption.sFilePath;
                bAdvanced = frmLoadAdvanceNumberingOption.bAdvanced;
                oDsADNumbering = frmLoadAdvanceNumberingOption.oDsADNumbering;
                sBasicValue = frmLoadAdvanceNumberingOption.sBasicValue;
                bFormClosed = frmLoadAdvanceNumberingOption.bFormClose;
            }
            catch (Exception oExe)
            {
                // Errors are shown to the user and then logged, with any logging failure
                // swallowed.
                MessageBox.Show(oExe.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(oExe.ToString(), oExe.Message, "LoadAdvanceOption", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Description:This function imports the files from the selected folder/workspace
        /// Arguments:None
        /// Return Type:Void
        /// </summary>
        private void SelectFolder()
        {
            int iCount = -1;
            string sText = string.Empty;
            DataRow[] odtDataRow = null;
            try
            {
                // In workspace mode the folder from the option form is discarded and the user
                // picks one here. If that dialog is cancelled sFiles stays empty, so the block
                // below is skipped and nothing is imported.
                if(bWorkSpace)
                {
                    sFiles = string.Empty;
                    SelectFolderMain();
                }
                // An empty path means no folder was chosen, so the table, the statuses and the
                // grid are left as they were.
                if (sFiles.Length > 0)
                {
                    string tempFileName = string.Empty;
                    string TempArray = string.Empty;
                    DataSet oDsPropertyValue = new DataSet();
                    DataRow oDrow = default(DataRow);
                    dInfo = new DirectoryInfo(sFiles);
                    // GetFiles lists only the files directly in the folder. The subfolders stored
                    // in ofolder are not searched by the matching below.
                    ofile = dInfo.GetFiles();
                    ofolder = dInfo.GetDirectories();
                    // Load mode 0 starts from an empty table. Any other mode keeps existing rows
                    // and matches files against them.
                    if (iLoadFrom == 0)
                        oDtSelectedDoc.Rows.Clear();
                    // Every row is reset to "Unmatched" with no file, so a status after this pass
                    // reflects only this folder. It also lets the basic path treat a non-empty
                    // MATCH_ASSO_FILE as claimed earlier in the same pass.
                    foreach (DataRow oDtrowTemp in oDtSelectedDoc.Rows)
                    {
                        oDtrowTemp["STATUS"] = "Unmatched";
                        oDtrowTemp["MATCH_ASSO_FILE"] = "";
                        oDtrowTemp["ASSO_FILE_PATH"] = "";
                    }
                    oDtSelectedDoc.AcceptChanges();
                    // Matching runs only for load mode 1 with association types 1 to 5. Any other
                    // type in mode 1 leaves every row "Unmatched".
                    if (iLoadFrom == 1)
                    {
                        // The non-short-circuit '|' evaluates every comparison, but the result is
                        // the same as with '||'.
                        if (iAssoType == 1 | iAssoType == 2 | iAssoType == 3 | iAssoType == 4 | iAssoType == 5)
                        {
                            if (bAdvanced)
                            {
                                // TempArray receives any error text from the parse. The int result
                                // is not read here, so matching continues with whatever rows the
                                // property table holds.
                                GetDocPropertiesFromFileName(oDsADNumbering, ref oDsPropertyValue, ofile, ref TempArray);
                                List<string> oCrieria = new List<string>();
                                // SetCriteria adds one filter per property row in the same order.
                                // oCrieria[iCnt] therefore belongs to oDsPropertyValue row iCnt,
                                // which the file comparison below relies on.
                                SetCriteria(oDsPropertyValue, ref oCrieria);
                                for (int iCnt = 0; iCnt < oCrieria.Count; iCnt++)
                                {
                                    // The filter runs against oDsSelected_Details, not against
                                    // oDtSelectedDoc. The hits are then located in oDtSelectedDoc
                                    // by key.
                                    odtDataRow = oDsSelected_Details.Tables[0].Select(oCrieria[iCnt].ToString());
                                    // Exactly one detail row fits, so the file named in property
                                    // row iCnt can be attached to it. Zero hits leave every row as
                                    // reset, "Unmatched".
                                    if (odtDataRow.Length == 1)
                                    {
                                        if (oDtSelectedDoc.Columns.Contains("IS_TASK"))
                                        {
                                            // Rows.Find needs a primary key, so the key is set
                                            // before every lookup. IS_TASK is the key when the
                                            // table has that column, and IDOC_ID otherwise.
                                            oDtSelectedDoc.PrimaryKey = new DataColumn[] { oDtSelectedDoc.Columns["IS_TASK"] };
                                            oDrow = oDtSelectedDoc.Rows.Find(odtDataRow[0]["IS_TASK"]);
                                            if (oDrow != null)
                                            {
                                                // Every file whose name equals the FILE_NAME stored
                                                // with this property row is written to the found
                                                // row. Each write is committed at once with
                                                // AcceptChanges.
                                                foreach (FileInfo oFile in ofile)
                                                {
                                                    int i = oFile.Name.LastIndexOf('.');
                                                    // The file matches when the rule's value of this
                                                    // filter was read from its name.
                                                    if (oDsPropertyValue.Tables[0].Rows[iCnt]["FILE_NAME"].ToString() == oFile.Name)
                                                    {
                                                        oDrow["MATCH_ASSO_FILE"] = oFile.Name;
                                                        oDrow["FILE_NAME_WITHOUT_EXT"] = Path.GetFileNameWithoutExtension(oFile.Name);
                                                        oDrow["ASSO_FILE_PATH"] = oFile.FullName;
                                                        oDrow["STATUS"] = "Matched";
                                                        oDtSelectedDoc.AcceptChanges();
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Same matching for tables without IS_TASK, keyed by
                                            // IDOC_ID.
                                            oDtSelectedDoc.PrimaryKey = new DataColumn[] { oDtSelectedDoc.Columns["IDOC_ID"] };
                                            oDrow = oDtSelectedDoc.Rows.Find(odtDataRow[0]["IDOC_ID"]);
                                            if (oDrow != null)
                                            {
                                                foreach (FileInfo oFile in ofile)
                                                {
                                                    int i = oFile.Name.LastIndexOf('.');
                                                    if (oDsPropertyValue.Tables[0].Rows[iCnt]["FILE_NAME"].ToString() == oFile.Name)
                                                    {
                                                        oDrow["MATCH_ASSO_FILE"] = oFile.Name;
                                                        oDrow["FILE_NAME_WITHOUT_EXT"] = Path.GetFileNameWithoutExtension(oFile.Name);
                                                        oDrow["ASSO_FILE_PATH"] = oFile.FullName;
                                                        oDrow["STATUS"] = "Matched";
                                                        oDtSelectedDoc.AcceptChanges();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (odtDataRow.Length > 1)
                                    {
                                        // More than one detail row fits the same criterion, so
                                        // none gets a file. Each is marked with "?" and the
                                        // shared-match status instead.
                                        if (oDtSelectedDoc.Columns.Contains("IS_TASK"))
                                        {
                                            oDtSelectedDoc.PrimaryKey = new DataColumn[] { oDtSelectedDoc.Columns["IS_TASK"] };
                                            oDrow = oDtSelectedDoc.Rows.Find(odtDataRow[0]["IS_TASK"]);
                                            foreach (DataRow odtRows in odtDataRow)
                                            {
                                                oDrow = oDtSelectedDoc.Rows.Find(odtRows["IS_TASK"]);
                                                oDrow["MATCH_ASSO_FILE"] = "?";
                                                oDrow["STATUS"] = "The matching file of this document in the target folder seems to match with another wrench document also.";
                                                oDtSelectedDoc.AcceptChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Same ambiguity marking keyed by IDOC_ID.
                                            oDtSelectedDoc.PrimaryKey = new DataColumn[] { oDtSelectedDoc.Columns["IDOC_ID"] };
                                            foreach (DataRow odtRows in odtDataRow)
                                            {
                                                oDrow = oDtSelectedDoc.Rows.Find(odtRows["IDOC_ID"]);
                                                oDrow["MATCH_ASSO_FILE"] = "?";
                                                oDrow["STATUS"] = "The matching file of this document in the target folder seems to match with another wrench document also.";
                                                oDtSelectedDoc.AcceptChanges();
                                            }
                                        }
                                    }
                                }
                                // Runs after matching, so any task row with no IDOC_ID gets this
                                // status even if it was just marked "Matched".
                                if (oDtSelectedDoc.Columns.Contains("IS_TASK"))
                                {
                                    foreach (DataRow oDrTemp in oDtSelectedDoc.Rows)
                                    {
                                        if (oDrTemp["IDOC_ID"] == DBNull.Value)
                                        {
                                            oDrTemp["STATUS"] = "Task without linked document";
                                        }
                                    }
                                    oDtSelectedDoc.AcceptChanges();
                                }
                            }
                            else
                            {
                                // Basic mode walks the files once. For each file it looks up rows
                                // by the column chosen through sBasicValue.
                                foreach (FileInfo NextFile in ofile)
                                {
                                    // The text before the last dot is used only when that dot is
                                    // at index 2 or later. "A1.pdf" gives "A1", while "x.pdf", a
                                    // dot at index 1, and names without a dot keep the whole name.
                                    iCount = NextFile.Name.ToString().LastIndexOf('.');
                                    if (iCount > 1)
                                        sText = NextFile.Name.Substring(0, iCount);
                                    else
                                        sText = NextFile.Name.ToString();
                                    // The key is set on each pass so that Rows.Find below can
                                    // locate the selected row by IDOC_ID, or by IS_TASK when that
                                    // column exists.
                                    if (!oDtSelectedDoc.Columns.Contains("IS_TASK"))
                                        oDtSelectedDoc.PrimaryKey = new DataColumn[] { oDtSelectedDoc.Columns["IDOC_ID"] };
                                    else
                                        oDtSelectedDoc.PrimaryKey = new DataColumn[] { oDtSelectedDoc.Columns["IS_TASK"] };
                                    // The option is compared as an exact string, spelling
                                    // included. Any other value leaves odtDataRow null for every
                                    // file, so nothing matches.
                                    if (sBasicValue == "Match File Name with Extention")
                                    {
                                        // The file name is passed through oTools.CompileSQL before
                                        // it is placed between quotes in the filter.
                                        odtDataRow = oDtSelectedDoc.Select("ORIGINAL_F_NAME =  '" + oTools.CompileSQL(NextFile.Name.ToString()) + "'");
                                    }
                                    else if (sBasicValue == "Match File Name without Extention")
                                    {
                                        tempFileName = System.IO.Path.GetFileNameWithoutExtension(NextFile.Name.ToString());
                                        odtDataRow = oDtSelectedDoc.Select("FILE_NAME_WITHOUT_EXT =  '" + oTools.CompileSQL(tempFileName) + "'");
                                    }
                                    else if (sBasicValue == "Match Document Number")
                                    {
                                        odtDataRow = oDtSelectedDoc.Select("DOC_NO =  '" + oTools.CompileSQL(sText) + "'");
                                    }
                                    else if (sBasicValue == "Match Client Document Number")
                                    {
                                        odtDataRow = oDtSelectedDoc.Select("CLIENT_DOC_NO =  '" + oTools.CompileSQL(sText) + "'");
                                    }
                                    // Zero hits need no handling here, because the row already
                                    // carries the "Unmatched" status from the reset.
                                    if (odtDataRow != null)
                                    {
                                        if (odtDataRow.Length == 1)
                                        {
                                            if (oDtSelectedDoc.Columns.Contains("IS_TASK"))
                                            {
                                                // A row already given a file earlier in this pass is
                                                // skipped, so the first file in GetFiles order keeps
                                                // the match.
                                                if (odtDataRow[0]["MATCH_ASSO_FILE"] != System.DBNull.Value && odtDataRow[0]["MATCH_ASSO_FILE"].ToString().Length > 0)
                                                {
                                                   continue;
                                                }
                                                // The selected row is found again through the
                                                // primary key, and its file name, path and status
                                                // are written and committed.
                                                oDrow = oDtSelectedDoc.Rows.Find(odtDataRow[0]["IS_TASK"]);
                                                oDrow["MATCH_ASSO_FILE"] = NextFile.Name;
                                                oDrow["FILE_NAME_WITHOUT_EXT"] = Path.GetFileNameWithoutExtension(NextFile.Name);
                                                oDrow["ASSO_FILE_PATH"] = NextFile.FullName;
                                                oDrow["STATUS"] = "Matched";
                                                oDtSelectedDoc.AcceptChanges();
                                            }
                                            else
                                            {
                                                if (odtDataRow[0]["MATCH_ASSO_FILE"] != System.DBNull.Value && odtDataRow[0]["MATCH_ASSO_FILE"].ToString().Length > 0)
                                                {
                                                    continue;
                                                }
                                                oDrow = oDtSelectedDoc.Rows.Find(odtDataRow[0]["IDOC_ID"]);
                                                oDrow["MATCH_ASSO_FILE"] = NextFile.Name;
                                                oDrow["FILE_NAME_WITHOUT_EXT"] = Path.GetFileNameWithoutExtension(NextFile.Name);
                                                oDrow["ASSO_FILE_PATH"] = NextFile.FullName;
                                                oDrow["STATUS"] = "Matched";
                                                oDtSelectedDoc.AcceptChanges();
                                            }
                                        }
                                        else if (odtDataRow.Length > 1)
                                        {
                                            // Several rows share the same value, so none is
                                            // attached. The file is cleared (empty here, where the
                                            // advanced path writes "?") and the shared-match
                                            // status is set.
                                            foreach (DataRow odtRows in odtDataRow)
                                            {
                                                if (oDtSelectedDoc.Columns.Contains("IS_TASK"))
                                                {
                                                    oDrow = oDtSelectedDoc.Rows.Find(odtRows["IS_TASK"]);
                                                    oDrow["MATCH_ASSO_FILE"] = "";
                                                    oDrow["STATUS"] = "The matching file of this document in the target folder seems to match with another wrench document also.";
                                                    oDtSelectedDoc.AcceptChanges();
                                                }
                                                else
                                                {
                                                    oDrow = oDtSelectedDoc.Rows.Find(odtRows["IDOC_ID"]);
                                                    oDrow["MATCH_ASSO_FILE"] = "";
                                                    oDrow["STATUS"] = "The matching file of this document in the target folder seems to match with another wrench document also.";
                                                    oDtSelectedDoc.AcceptChanges();
                                                }
                                            }
                                        }
                                    }

                                }
                                // Same final pass as the advanced path: task rows with no IDOC_ID
                                // are relabelled last, overriding "Matched".
                                if (oDtSelectedDoc.Columns.Contains("IS_TASK"))
                                {
                                    foreach (DataRow oDrSelected in oDtSelectedDoc.Rows)
                                    {
                                        if (oDrSelected["IDOC_ID"] == DBNull.Value)
                                        {
                                            oDrSelected["STATUS"] = "Task without linked document";
                                        }
                                    }
                                    oDtSelectedDoc.AcceptChanges();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Outside load mode 1, each file becomes a new row, but only for
                        // association types 1 to 4. Type 5 adds nothing here.
                        foreach (FileInfo NextFile in ofile)
                        {
                            if (iAssoType == 1 | iAssoType == 2 | iAssoType == 3 | iAssoType == 4)
                            {
                                // The key is dropped and IDOC_ID made nullable because the new
                                // rows carry no document id, and a key or non-null rule on that
                                // column would reject them.
                                oDtSelectedDoc.PrimaryKey = null;
                                oDtSelectedDoc.Columns["IDOC_ID"].AllowDBNull = true;
                                oDrow = oDtSelectedDoc.NewRow();
                                oDrow["MATCH_ASSO_FILE"] = NextFile.Name.ToString();
                                oDrow["FILE_NAME_WITHOUT_EXT"] = Path.GetFileNameWithoutExtension(NextFile.Name.ToString());
                                oDrow["ASSO_FILE_PATH"] = NextFile.FullName.ToString();
                                // ICHK starts at 0 and STATUS empty. Only the file columns are
                                // filled from the FileInfo.
                                oDrow["ICHK"] = 0;
                                oDrow["STATUS"] = string.Empty;
                                oDtSelectedDoc.Rows.Add(oDrow);
                                oDtSelectedDoc.AcceptChanges();
                            }
                        }
                    }
                    // The grid is refreshed once after all table changes, so it shows the final
                    // statuses.
                    gcBulkSpector.RefreshDataSource();
                }
            }
            catch (Exception oExe)
            {
                // Exceptions whose message mentions the Like operator get the stored message
                // M_2551. Any other exception shows its own message, and both are logged under the
                // button handler's name.
                if(oExe.Message.Contains("Error in Like operator"))
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2551"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show(oExe.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(oExe.ToString(), oExe.Message, "tsbtnSelectFolder_Click", this.Name, "Document");
                }
                catch { }
            }
        }


        /// <summary>
        /// Description:This function lets the user select the folder to import from
        /// Arguments:None
        /// Return Type:Void
        /// </summary>
        private void SelectFolderMain()
        {
            try
            {                
                FolderBrowserDialog FBD = new FolderBrowserDialog();
                // On OK the chosen path becomes sFiles. On cancel sFiles is left unchanged and
                // bSelectFolder is set to false.
                if (FBD.ShowDialog() == DialogResult.OK)
                {
                    sFiles = FBD.SelectedPath;
                }            
                else
                {
                    // SelectFolder clears sFiles before calling here, so a cancel there leads to
                    // no import.
                    bSelectFolder = false;
                }            
            }
            catch (Exception oExe)
            {
                // Dialog errors are shown and logged, and any logging failure is swallowed.
                MessageBox.Show(oExe.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(oExe.ToString(), oExe.Message, "SelectFolderMain", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Description:Derives criteria based on which the
        /// Arguments:
        /// oDsPropertyValue: oDsPropertyValue
        ///  lstCriteria: lstCriteria
        /// Return Type:void
        /// </summary>
        /// <param name="oDsPropertyValue"></param>
        /// <param name="lstCriteria"></param>
        private void SetCriteria(DataSet oDsPropertyValue, ref List<string> lstCriteria)
        {
            bool bStartsWith = false;
            bool bEndsWith = false;
            string sProperty = string.Empty;
            string sObject = string.Empty;
            bool bItIsProjectCustomProperty = false;
            string sQuery = string.Empty;
            string sQuery1 = string.Empty;
            string sQuery2 = string.Empty;
            string sQuery3 = string.Empty;
            string sQuery4 = string.Empty;
            string sQuery5 = string.Empty;
            string sQuery6 = string.Empty;
            string sQuery7 = string.Empty;
            string sQuery8 = string.Empty;
            string sQuery9 = string.Empty;
            string sQuery10 = string.Empty;
            string sQuery11 = string.Empty;
            string sQuery12 = string.Empty;
            string sQuery15 = string.Empty;
            string sQuery16 = string.Empty;
            string sQuery21 = string.Empty;
            string sValue = string.Empty;
            string sFInalQuery = string.Empty;

            // The list passed in is replaced, so the caller always reads a list built by this call
            // alone.
            lstCriteria = new List<string>();
            try
            {
                // One filter is built per property row. Every clause in it uses that row's VALUE,
                // or its FILE_NAME for file-name rules, so two rules give a filter such as
                // "DOC_NO= '123' AND SHEET_NO= '123'".
                foreach (DataRow dtrowInner in oDsPropertyValue.Tables[0].Rows)
                {
                    sFInalQuery = string.Empty;

                    // Each rule row of oDsADNumbering adds at most one clause, and the rows are
                    // joined in table order by each row's CONDITION text.
                    foreach (System.Data.DataRow oDrTemp in oDsADNumbering.Tables[0].Rows)
                    {
                        bItIsProjectCustomProperty = false;
                        // Every rule row needs both OBJECT_PROPERTIES and OBJECT. A missing one
                        // throws into the catch, which shows the message and leaves lstCriteria
                        // with only the filters already added.
                        if (oDrTemp["OBJECT_PROPERTIES"] == DBNull.Value || oDrTemp["OBJECT_PROPERTIES"].ToString().Length <= 0)
                        {
                            throw (new Exception("Invalid property specified in the logic."));
                        }
                        if (oDrTemp["OBJECT"] == DBNull.Value || oDrTemp["OBJECT"].ToString().Length <= 0)
                        {
                            throw (new Exception("Invalid property specified in the logic."));
                        }
                        // Percent signs are stripped from the property name before the switch.
                        // "%<<Task Name>>%" therefore selects the same clause as "<<Task Name>>".
                        if (oDrTemp["OBJECT_PROPERTIES"].ToString().Contains("%"))
                        {
                            sProperty = oDrTemp["OBJECT_PROPERTIES"].ToString().Replace("%", "");
                            bStartsWith = (oDrTemp["OBJECT_PROPERTIES"].ToString().StartsWith("%"));
                            bEndsWith = (oDrTemp["OBJECT_PROPERTIES"].ToString().EndsWith("%"));
                            bItIsProjectCustomProperty = true;
                        }
                        else
                            sProperty = oDrTemp["OBJECT_PROPERTIES"].ToString();
                        // OBJECT chooses between document and task columns. Any other object, or a
                        // property name matching no case, adds no clause for that rule row.
                        sObject = oDrTemp["OBJECT"].ToString();
                        if (sObject == "Document")
                        {
                            // The file name and the value are each passed through
                            // oTools.CompileSQL before being placed in quotes. A null VALUE
                            // becomes an empty string, giving a clause such as "DOC_NO= N''".
                            string sFileName = oTools.CompileSQL(dtrowInner["FILE_NAME"].ToString());
                            sValue = oTools.CompileSQL(dtrowInner["VALUE"].ToString());
                            // Example: "<<Document Number>>" with value "123" and condition "AND"
                            // appends " DOC_NO= N'123'  AND". The "<<File Name>>" case compares
                            // ORIGINAL_F_NAME with the file's own name instead of the cut value.
                            switch (sProperty)
                            {
                                case "<<Client document number>>":
                                    sQuery = " CLIENT_DOC_NO = N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Created By>>":
                                    sQuery1 = " CREATED_BY= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery1 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Customer Name>>":
                                    sQuery2 = " NAME= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery2 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Document description>>":
                                    sQuery3 = " DOC_DESCRIPTION= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery3 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Document Genealogy>>":
                                    sQuery4 = " GENEALOGY_STRING= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery4 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Document Number>>":
                                    sQuery5 = " DOC_NO= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery5 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<File Name>>":
                                    sQuery6 = " ORIGINAL_F_NAME= N'" + sFileName + "' ";
                                    sFInalQuery = sFInalQuery + sQuery6 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Lifecycle Status>>":
                                    sQuery7 = " LCS_CODE= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery7 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Internal Revision Number>>":
                                    sQuery8 = " REV_NO_VALUE= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery8 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Sheet Number>>":
                                    sQuery9 = " SHEET_NO= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery9 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Sheet Size>>":
                                    sQuery10 = " SHEET_SIZE= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery10 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Vendor document number>>":
                                    sQuery11 = " VENDOR_DOC_NO= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery11 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                            }
                        }
                        else if (sObject == "Task")
                        {
                            // Task rules use the same value and file name as document rules, but
                            // compare them with the task columns.
                            string sFileName = oTools.CompileSQL(dtrowInner["FILE_NAME"].ToString());
                            sValue = oTools.CompileSQL(dtrowInner["VALUE"].ToString());
                            switch (sProperty)
                            {
                                case "<<Task Name>>":
                                    sQuery12 = " TASK_NAME= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery12 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Client Document Number>>":
                                    sQuery15 = " TASK_CLIENT_DOC_NO= N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery15 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<File Name>>":
                                    sQuery16 = " ORIGINAL_F_NAME= N'" + sFileName + "' ";
                                    sFInalQuery = sFInalQuery + sQuery16 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                                case "<<Revision Number>>":
                                    sQuery21 = " TASK_REVNO = N'" + sValue + "' ";
                                    sFInalQuery = sFInalQuery + sQuery21 + " " + oDrTemp["CONDITION"].ToString();
                                    break;
                            }
                        }
                    }
                    // Removes the joiner left after the last clause. For " DOC_NO= N'123'  AND"
                    // the trimmed length is 17, and Substring(0, 14) of the untrimmed text leaves
                    // " DOC_NO= N'123' ". A filter shorter than three trimmed characters, as when
                    // no rule added a clause, makes Substring throw into the catch.
                    sFInalQuery = sFInalQuery.Substring(0, sFInalQuery.Trim().Length - 3);
                    // a row filter, which knows no N'' literals
                    lstCriteria.Add(sFInalQuery.Replace("= N'", "= '"));
                }
                // Runs once after all filters are built. It is skipped when any rule row throws,
                // because the call sits inside the same try.
                FindExistingFiles();
            }
            catch (Exception oExe)
            {
                MessageBox.Show(oExe.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(oExe.ToString(), oExe.Message, "SetCriteria", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Description:This fucntion return the document property caluser based upon specified value.
        /// Arguments:
        /// oDsADNumbering:Open  Dataset consisting of Dataset OpenDataset consisting of M_DEFINE_DOCUMENT_TOOL table from the option form
        /// oDsPropertyValue:Out parameter as dataset Values 
        /// oFileName:The list of filen ames to be fetched
        /// sErr:Any debug messages
        /// Return Type:Integer
        /// </summary>
        /// <param name="oDsADNumbering"></param>
        /// <param name="oDsPropertyValue"></param>
        /// <param name="ofileName"></param>
        /// <param name="sErr"></param>
        /// <returns>int</returns>
        private int GetDocPropertiesFromFileName(DataSet oDsADNumbering, ref DataSet oDsPropertyValue, FileInfo[] ofileName, ref string sErr)
        {
            int iReturnValue = -1;
            int iFromStart = -1;
            int iToEND = -1;
            int iFromCharacter = -1;
            int iToCharacter = -1;
            int iFromCharacterNumber = -1;
            int iToCharacterNumber = -1;
            int iLength = -1;
            string sFromCharacter = string.Empty;
            string sToCharacter = string.Empty;
            DataRow drMirror;
            string sSingleFile = string.Empty;

            try
            {
                // A fresh table with VALUE and FILE_NAME is built on each call, so rows never
                // carry over between folders.
                oDsPropertyValue = new DataSet();
                oDsPropertyValue.Tables.Add();
                oDsPropertyValue.Tables[0].Columns.Add("VALUE", typeof(string));
                oDsPropertyValue.Tables[0].Columns.Add("FILE_NAME", typeof(string));

                // Each file is tested against every rule row. A folder with F files and R rules
                // gives up to F × R property rows before duplicates are dropped.
                for (int ifileCount = 0; ifileCount < ofileName.Length; ifileCount++)
                {
                    // Every index below is taken in the file's name (what FileInfo.ToString gives for the files of a folder on .NET; Mono gives the full path).
                    sSingleFile = ofileName[ifileCount].Name;
                    // With no rule table or no rule rows, the property table stays empty and the
                    // method returns -1.
                    if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0 && oDsADNumbering.Tables[0].Rows.Count > 0)
                    {
                        for (int iDsCount = 0; iDsCount < oDsADNumbering.Tables[0].Rows.Count; iDsCount++)
                        {
                            // Both indexes restart at -1 for each rule. GetIndex searches from one
                            // past its input, so -1 begins at the first character.
                            iFromStart = -1;
                            iToEND = -1;
                            // POSITION_FROM is the occurrence count and NUMBER_FROM the separator
                            // code. Unparsable text makes TryParse set either to 0.
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iDsCount]["POSITION_FROM"].ToString(), out iFromCharacter);
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iDsCount]["NUMBER_FROM"].ToString(), out iFromCharacterNumber);
                            // A code outside the table gives an empty separator, so no search is
                            // made and iFromStart stays -1.
                            iReturnValue = FindFromCharacter(iFromCharacterNumber, ref sFromCharacter, ref sErr);
                            if (iReturnValue == -1)
                                throw new Exception(sErr);
                            if (sFromCharacter.Length > 0)
                            {
                                iReturnValue = GetIndex(sFromCharacter, iFromCharacter, ref iFromStart, sSingleFile, ref sErr);
                                if (iReturnValue == -1)
                                    throw new Exception(sErr);
                            }
                            // The end separator is found the same way, but from FindToCharacter's
                            // table, whose codes differ from the start table's ('-' is 4 at the
                            // start and 1 at the end).
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iDsCount]["POSITION_TO"].ToString(), out iToCharacter);
                            int.TryParse(oDsADNumbering.Tables[0].Rows[iDsCount]["NUMBER_TO"].ToString(), out iToCharacterNumber);
                            iReturnValue = FindToCharacter(iToCharacterNumber, ref sToCharacter, ref sErr);
                            if (iReturnValue == -1)
                                throw new Exception(sErr);
                            if (sToCharacter.Length > 0)
                            {
                                iReturnValue = GetIndex(sToCharacter, iToCharacter, ref iToEND, sSingleFile, ref sErr);
                                if (iReturnValue == -1)
                                    throw new Exception(sErr);
                            }
                            drMirror = oDsPropertyValue.Tables[0].NewRow();

                            // A start occurrence was asked for but not found in this name, so no
                            // value is cut. A start position of 0 skips this check and falls
                            // through to a start of index 0.
                            if (iFromCharacter != 0 && iFromStart == -1)
                            {
                                drMirror["VALUE"] = DBNull.Value;
                            }
                            else
                            {
                                // Moving one past the separator makes the value start after it.
                                // With no start search, -1 becomes 0, the start of the name.
                                iFromStart = iFromStart + 1;
                                // The value needs an end index past the start. When the end
                                // separator is missing, or its code is unknown, iToEND stays -1,
                                // so VALUE is null.
                                if (iToEND <= iFromStart)
                                    drMirror["VALUE"] = DBNull.Value;
                                else
                                {
                                    // Example: for "AB-123_X.pdf" with start '-' once and end '_'
                                    // once, iFromStart is 3 and iToEND is 6, so the span is "123".
                                    // A length of 0 keeps "123", 2 gives "12" and 4 gives null.
                                    int.TryParse(oDsADNumbering.Tables[0].Rows[iDsCount]["NUMBER_LENGTH"].ToString(), out iLength);
                                    string FullOriginalFileName = sSingleFile.Substring(iFromStart, (iToEND - iFromStart));
                                    // FILE_NAME is written only when a span is cut, so rows with
                                    // no span hold null in both columns.
                                    drMirror["FILE_NAME"] = sSingleFile.ToString();
                                    if (iLength == 0)
                                        drMirror["VALUE"] = FullOriginalFileName;
                                    else if (iLength > (iToEND - iFromStart))
                                        drMirror["VALUE"] = DBNull.Value;
                                    else
                                        drMirror["VALUE"] = sSingleFile.Substring(iFromStart, iLength);
                                }
                            }
                            // A row is added only if no earlier row's VALUE equals this value's
                            // text. A value cut from two files, or by two rules, is kept once with
                            // the first file's name, and SelectFolder can attach only that file
                            // for it.
                            if (oDsPropertyValue.Tables[0].Select("VALUE = '" + oTools.CompileSQL(drMirror["VALUE"].ToString()) + "'").Length == 0)
                            {
                                oDsPropertyValue.Tables[0].Rows.Add(drMirror);
                                oDsPropertyValue.AcceptChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception oExe)
            {
                // Any exception returns -1 with its message in sErr, and the rows added before the
                // failure stay in oDsPropertyValue.
                iReturnValue = -1;
                sErr = oExe.Message;
                try
                {
                    oTools.ErrorLog(oExe.ToString(), oExe.Message, "GetDocPropertiesFromFileName", "", " DocumentTools");
                }
                catch { }
            }
            // Returns the last helper result, 1 when every lookup ran. It returns -1 when there
            // were no files or no rules, since the loops never set it.
            return iReturnValue;
        }

        /// <summary>
        /// Description:sets the frmom characters like -,_, etc..
        /// Arguments:
        /// iValue: numeric value
        /// sCharacter: Out parameter to be populated
        /// sErr:Any debug messages
        /// Return Type:Integer
        /// 
        /// </summary>
        /// <param name="iValue"></param>
        /// <param name="sCharacter"></param>
        /// <param name="sErr"></param>
        /// <returns>int</returns>
        private int FindFromCharacter(int iValue, ref string sCharacter, ref string sErr)
        {
            int iReturnValue = 1;
            sErr = string.Empty;

            try
            {
                // Maps start-separator codes 4 to 14 to one character each, with 14 meaning a
                // space. Any other code gives an empty string, which tells the caller to skip the
                // search.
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
            catch (Exception oExe)
            {
                // Returns -1 with the message in sErr when the catch runs, and 1 otherwise.
                iReturnValue = -1;
                sErr = oExe.Message;
                try
                {
                    oTools.ErrorLog(oExe.ToString(), oExe.Message, "FindFromCharacter", "", " Document");
                }
                catch { }
            }
            return iReturnValue;
        }

		/// <summary>
        /// Description:sets the opposite characters like -,_, etc..
        /// Arguments:
        /// iValue: numeric value
        /// sCharacter: Out parameter to be populated
        /// sErr:Any debug messages
        /// Return Type:Integer
        /// 
        /// </summary>
        /// <param name="iValue"></param>
        /// <param name="sCharacter"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int FindToCharacter(int iValue, ref string sCharacter, ref string sErr)
        {
            int iReturnValue = 1;
            sErr = string.Empty;

            try
            {
                // Maps end-separator codes 1 to 11, with 4 meaning a space. Unknown codes give an
                // empty string, leaving the end index at -1 and the value null.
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
            catch (Exception oExe)
            {
                // Same failure contract as the start table: -1 with sErr set when the catch runs,
                // 1 otherwise.
                iReturnValue = -1;
                sErr = oExe.Message;
                try
                {
                    oTools.ErrorLog(oExe.ToString(), oExe.Message, "FindFromCharacter", "", " Document");
                }
                catch { }
            }
            return iReturnValue;
        }

        /// <summary>
        /// Description:Returns the index of the character for the specified position like 1st,2nd etc...
        /// Arguments:
        /// sCharacter: Characater provided the user from the bulk attach form
        /// iPosition: Position or index for that character
        /// iIndex:Out parameter to be populated
        /// sFileName:FIle name in the folde rto be parsed based on the index identified
        /// sErr:Any debug messages
        /// Return Type:Integer
        /// 
        /// </summary>
        /// <param name="sCharacter"></param>
        /// <param name="iPosition"></param>
        /// <param name="iIndex"></param>
        /// <param name="sFileName"></param>
        /// <param name="sErr"></param>
        /// <returns>int</returns>
        private int GetIndex(string sCharacter, int iPosition, ref int iIndex, string sFileName, ref string sErr)
        {
            // Finds the iPosition-th occurrence of sCharacter, each search starting one past
            // iIndex, so iIndex must come in as -1 to begin at the first character. For "A-B-C"
            // with '-' at position 2, the searches give 1 and then 3. A position of 0 or less
            // leaves iIndex unchanged; fewer occurrences than iPosition give -1.
            int iReturnValue = 1;
            try
            {
                // Each pass resumes one past the last hit, so repeated separators are counted in
                // order.
                for (int K = 0; K < iPosition; K++)
                {
                    iIndex = sFileName.IndexOf(sCharacter, iIndex + 1);
                    // Stopping at -1 matters: without the break, the next search would start at
                    // index 0 and find the first occurrence again, reporting a position that does
                    // not exist.
                    if (iIndex == -1) break;
                }
            }
            catch (Exception oExe)
            {
                iReturnValue = -1;
                sErr = oExe.Message;
                try
                {
                    oTools.ErrorLog(oExe.ToString(), oExe.Message, "GetDocPropertiesFromFileName", "", " DocumentTools");
                }
                catch { }
            }
            // Returns 1 even when the character is missing. Callers learn that from iIndex being
            // -1.
            return iReturnValue;
        }
        #endregion
    }
}
