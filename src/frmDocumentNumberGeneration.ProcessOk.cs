/*
 * Applies the choices made on the document numbering form to the rows of oDsInput and, in
 * default-properties mode, to the numbering settings stored for the current GENO_KEY. Outside that
 * mode, the workspace path either derives properties from file names through DocumentTools and the
 * rules in oDsADNumbering, or hands out pre-generated numbers from the update-flag datasets to the
 * rows. The per-tab path does the same for document, client and vendor numbers. A final stage
 * rebuilds DP_LEVEL_DOC and DP_LEVEL_DOC_AD_NUMBER_OPTION through batched SQL and can cache the
 * rules to an XML file. Any error is logged and reported in a message box.
 */
#region "Assembly Imports"
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
#endregion
namespace Document
{
    public partial class frmDocumentNumberGeneration: System.Windows.Forms.Form
    {
        #region "UserDefinedFunctions"

        /// <summary>
        /// Runs under a wait cursor that finally restores. bIshide is passed by reference and
        /// cleared on several failure paths, such as duplicate advanced rules, a failed workspace
        /// number generation or a failed date lookup, so the caller can see the action did not
        /// complete. Exceptions from any stage, including a failed ExecuteSQL, are caught at the
        /// end, logged and shown as the M_4277 message instead of propagating.
        /// </summary>
        private void ProcessOk(ref bool bIshide)
        {
            // Set when the stored advanced rules must be rewritten after the DP_LEVEL_DOC update:
            // when DOC_NO rules were removed and other rules remain, or when no template or
            // file-character option is checked.
            bool bSetDefault = false;
            // True only on the advanced tab with at least one of the template, file-project or
            // file-name options checked; it later decides whether a DOC_NO rule resets those
            // options.
            bool bAdvancedOptions = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                
                // Receives only the parsed NO_OF_SHEETS value; the parse result alone decides
                // whether that value is copied.
                int iTemp = -1;

                oTools.Msg("Generating Numbers");


                #region "add code for workspace"
                // Workspace path: taken whenever the form was not opened from default properties,
                // and it only acts when iTaskOptions is 0.
                if (!bIsFromDefaultproperties)
                {
                    if (iTaskOptions == 0)
                    {
                        // On the advanced tab, properties are derived from the file names through
                        // the rules in oDsADNumbering rather than taken from generated numbers.
                        if (tbDocumentNumber.SelectedTab == tbAdvancedOptions)
                        {
                            // FILE_INFO is a scratch table with one row per input file. It holds
                            // the file name and uses the input row's SRLNO as FILE_ID, and the
                            // DocumentTools calls below fill it with derived property columns.
                            DataSet oDsADDoc = new DataSet();

                            oDsADDoc.Tables.Add("FILE_INFO");
                            oDsADDoc.Tables[0].Columns.Add("FILE_ID", typeof(int));
                            oDsADDoc.Tables[0].Columns.Add("FILE_NAME");

                            DocumentTools oDocTools = new DocumentTools(ref oTools);

                            // Nothing happens here when either the input rows or the advanced
                            // rules are empty; the method then continues with the later stages.
                            if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0
                                                      && oDsADNumbering != null && oDsADNumbering.Tables.Count > 0 && oDsADNumbering.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    // Setting Unique to true throws when two rules share the same
                                    // OBJECT_PROPERTIES, so this serves as a duplicate check.
                                    // Unique is turned off again at once so the table can still
                                    // take edits. A duplicate shows the M_3089 message, clears
                                    // bIshide and ends the method.
                                    oDsADNumbering.Tables[0].Columns["OBJECT_PROPERTIES"].Unique = true;
                                    oDsADNumbering.Tables[0].Columns["OBJECT_PROPERTIES"].Unique = false;
                                }
                                catch
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3089"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    bIshide = false;
                                    return;

                                }
                                // FILE_ID takes SRLNO so each derived row can later be matched
                                // back to its input row with a Select on FILE_ID.
                                foreach (DataRow Dr in oDsInput.Tables[0].Rows)
                                {
                                    DataRow NewrowFileInfo = oDsADDoc.Tables[0].NewRow();
                                    NewrowFileInfo["FILE_ID"] = Dr["SRLNO"];
                                    NewrowFileInfo["FILE_NAME"] = Dr["FILE_NAME"];
                                    oDsADDoc.Tables[0].Rows.Add(NewrowFileInfo);
                                }
                                // Commits the added rows so the scratch table carries no pending
                                // changes into DocumentTools.
                                oDsADDoc.Tables[0].AcceptChanges();


                                // Properties must be created from the file names with a result of
                                // 1 before project IDs are collected. Either call failing shows
                                // the M_1321 message and returns before any input row is changed.
                                if (oDocTools.CreateDocPropetiesBasedonFileName(ref oDsADDoc, oDsADNumbering, ref sErr) == 1)
                                {
                                    if (oDocTools.CollectProjectIDs(ref oDsADDoc, ref sErr) != 1)
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                    // Copies into each input row only the properties that have a
                                    // rule in oDsADNumbering, so columns without a rule keep their
                                    // current values. Input rows with no matching FILE_INFO row
                                    // are left unchanged.
                                    foreach (DataRow Dr in oDsInput.Tables[0].Rows)
                                    {
                                        DataRow[] oInFile;

                                        oInFile = oDsADDoc.Tables[0].Select("FILE_ID = " + Dr["SRLNO"].ToString());

                                        if (oInFile != null && oInFile.Length > 0)
                                        {
                                            // Each rule's OBJECT_PROPERTIES names a FILE_INFO
                                            // column, and some copy into input columns with other
                                            // names: DOC_NO goes to DOCUMENT_NO and
                                            // DOC_DESCRIPTION to DOCUMENT_DESC.
                                            if (oDsADNumbering.Tables[0].Select("OBJECT_PROPERTIES = 'DOC_NO'").Length > 0)
                                            {
                                                Dr["DOCUMENT_NO"] = oInFile[0]["DOC_NO"];

                                            }

                                            if (oDsADNumbering.Tables[0].Select("OBJECT_PROPERTIES = 'CLIENT_DOC_NO'").Length > 0)
                                            {
                                                Dr["CLIENT_DOC_NO"] = oInFile[0]["CLIENT_DOC_NO"];
                                            }

                                             if (oDsADNumbering.Tables[0].Select("OBJECT_PROPERTIES = 'VENDOR_DOC_NO'").Length > 0)
                                             {
                                                 Dr["VENDOR_DOC_NO"] = oInFile[0]["VENDOR_DOC_NO"];
                                             }

                                            if (oDsADNumbering.Tables[0].Select("OBJECT_PROPERTIES = 'DOC_DESCRIPTION'").Length > 0)
                                            {
                                                Dr["DOCUMENT_DESC"] = oInFile[0]["DOC_DESCRIPTION"];
                                            }
                                            // An ORDER_NO rule fills both PROJECT_NO and
                                            // PROJECT_ID of the input row.
                                            if (oDsADNumbering.Tables[0].Select("OBJECT_PROPERTIES = 'ORDER_NO'").Length > 0)
                                            {
                                                Dr["PROJECT_NO"] = oInFile[0]["ORDER_NO"];
                                                Dr["PROJECT_ID"] = oInFile[0]["ORDER_ID"];

                                            }
                                            if (oDsADNumbering.Tables[0].Select("OBJECT_PROPERTIES = 'REV_NO'").Length > 0)
                                            {
                                                Dr["REV_NO"] = oInFile[0]["REV_NO"];

                                            }
                                            if (oDsADNumbering.Tables[0].Select("OBJECT_PROPERTIES = 'SHEET_NO'").Length > 0)
                                            {
                                                Dr["SHEET_NO"] = oInFile[0]["SHEET_NO"];

                                            }
                                            // NO_OF_SHEETS is copied only when it parses as an
                                            // int, so a non-numeric derived value leaves the row's
                                            // current count in place.
                                            if (oDsADNumbering.Tables[0].Select("OBJECT_PROPERTIES = 'NO_OF_SHEETS'").Length > 0)
                                            {
                                                if (int.TryParse(oInFile[0]["NO_OF_SHEETS"].ToString(), out iTemp))
                                                    Dr["NO_OF_SHEETS"] = oInFile[0]["NO_OF_SHEETS"];
                                            }

                                            // A REV_NO_VALUE rule fills USER_REV_NO, not REV_NO.
                                            if (oDsADNumbering.Tables[0].Select("OBJECT_PROPERTIES = 'REV_NO_VALUE'").Length > 0)
                                            {
                                                Dr["USER_REV_NO"] = oInFile[0]["REV_NO_VALUE"];
                                            }
                                            // Every matched input row gets VALUE_CHANGED = 1, even
                                            // when no rule copied a value into it.
                                            Dr["VALUE_CHANGED"] = 1;

                                        }

                                    }
                                    // Commits all copied values so the input rows no longer show
                                    // as modified.
                                    oDsInput.Tables[0].AcceptChanges();
                                }
                                else
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }

                        }
                        else
                        {
                            // Outside the advanced tab, the two generate options hand out numbers
                            // prepared by GenerateNewNumberForAllFiles; the file-project and
                            // file-name options derive numbers through
                            // CreateDocumentNumberUsingFileName instead.
                            if ((optGenearateForAll.Checked) || (optGenerateAndUseForAll.Checked))
                            {
                                // Generation must return 1; otherwise bIshide is cleared and the
                                // method returns before any number is assigned.
                                iRet = GenerateNewNumberForAllFiles();
                                if (iRet != 1)
                                {
                                    bIshide = false;
                                    return;
                                }

                                if (iRet == 1)
                                {
                                    foreach (DataRow drInput in oDsInput.Tables[0].Rows)
                                    {
                                        // iProject_id is -2 for a row without PROJECT_NO. When
                                        // PROJECT_NO is set but PROJECT_ID is empty, it keeps the
                                        // value from the previous row or from before the loop. It
                                        // filters the generated-number pool by project.
                                        if (drInput["PROJECT_NO"].ToString() == string.Empty)
                                        {
                                            iProject_id = -2;
                                        }
                                        else
                                        {
                                            if (drInput["PROJECT_ID"].ToString().Length > 0)
                                            {
                                                iProject_id = Convert.ToInt32(drInput["PROJECT_ID"]);
                                            }
                                        }

                                        DataRow[] drCheckOut = null;
                                        DataRow[] oDrUpdateFlag = null;
                                        // With generate-and-use-for-all every input row is updated
                                        // on each pass, since Select("1 = 1") returns all rows.
                                        // Otherwise only the current row is taken, and only when
                                        // its VALUE_CHANGED is 1.
                                        if (optGenerateAndUseForAll.Checked)
                                            drCheckOut = oDsInput.Tables[0].Select("1 = 1");
                                        else
                                            drCheckOut = Array.IndexOf(oDsInput.Tables[0].Select("VALUE_CHANGED = 1"), drInput) >= 0 ? new DataRow[] { drInput } : new DataRow[0];

                                        if (drCheckOut.Length > 0)
                                        {
                                            foreach (DataRow drCheck in drCheckOut)
                                            {
                                                if (optGenearateForAll.Checked)
                                                {
                                                    // oDsUpdateFlag.Tables[1] is the pool of generated
                                                    // numbers. A number is picked by ASSIGNED = 0, the
                                                    // template ID held in txtTemplate.Tag and the
                                                    // current project, and the first match is used.
                                                    if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                                                    {
                                                        if (txtTemplate.Tag != null && txtTemplate.Tag.ToString().Length > 0)
                                                        {
                                                            oDrUpdateFlag = oDsUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                            if (oDrUpdateFlag.Length > 0)
                                                            {
                                                                // When the input table has IS_TASK_RESERVED, a row
                                                                // whose value is non-zero keeps its DOCUMENT_NO. It
                                                                // still records GENERATED_NO, its ID and the
                                                                // template. A missing or unparsable value counts as
                                                                // 0.
                                                                if (drCheck.Table.Columns.Contains("IS_TASK_RESERVED"))
                                                                {
                                                                    int iTaskReserved = 0;
                                                                    int.TryParse(drCheck["IS_TASK_RESERVED"].ToString(), out iTaskReserved);
                                                                    if (iTaskReserved == 0)
                                                                    {
                                                                        drCheck["DOCUMENT_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                    }

                                                                }
                                                                else
                                                                    drCheck["DOCUMENT_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["GENERATED_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["GENERATED_NO_ID"] = oDrUpdateFlag[0]["ID"].ToString();
                                                                drCheck["DOC_NUM_TMPL_ID"] = txtTemplate.Tag.ToString();
                                                                // Marking the pool row ASSIGNED = 1 takes it out of
                                                                // later Selects, so the next input row gets the next
                                                                // free number. Example: with numbers A and B free
                                                                // for one template and project, the first changed
                                                                // row gets A and the second gets B.
                                                                oDrUpdateFlag[0]["ASSIGNED"] = 1;
                                                                oDsUpdateFlag.Tables[1].AcceptChanges();
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (optGenerateAndUseForAll.Checked)
                                                {
                                                    if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                                                    {
                                                        if (txtTemplate.Tag != null && txtTemplate.Tag.ToString().Length > 0)
                                                        {
                                                            // A template tag of "0" is replaced by the
                                                            // TEMPLATE_ID of the last pool row, because the loop
                                                            // overwrites iTemplateId for every row.
                                                            if (txtTemplate.Tag.ToString() == "0")
                                                            {
                                                                int iTemplateId = 0;
                                                                foreach (DataRow drset in oDsUpdateFlag.Tables[1].Rows)
                                                                {
                                                                    iTemplateId = Convert.ToInt32(drset["TEMPLATE_ID"]);
                                                                }
                                                                txtTemplate.Tag = iTemplateId;
                                                            }

                                                            // Here the chosen number is written to every
                                                            // selected row but not marked as assigned inside the
                                                            // loop, so all rows receive the same number.
                                                            oDrUpdateFlag = oDsUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                            if (oDrUpdateFlag.Length > 0)
                                                            {
                                                                drCheck["DOCUMENT_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["GENERATED_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["GENERATED_NO_ID"] = oDrUpdateFlag[0]["ID"].ToString();

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Commits the number fields written to the input rows
                                            // during this pass.
                                            oDsInput.Tables[0].AcceptChanges();

                                            // The shared number is marked as assigned once, after
                                            // the inner loop. The outer loop repeats this for each
                                            // input row, so each pass writes the next free number
                                            // for that row's project onto all rows. The rows end
                                            // with the number chosen on the last pass.
                                            if (optGenerateAndUseForAll.Checked)
                                            {
                                                if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                                                {
                                                    if (txtTemplate.Tag != null && txtTemplate.Tag.ToString().Length > 0)
                                                    {
                                                        oDrUpdateFlag = oDsUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                        if (oDrUpdateFlag.Length > 0)
                                                        {
                                                            oDrUpdateFlag[0]["ASSIGNED"] = 1;
                                                            oDsUpdateFlag.Tables[1].AcceptChanges();
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                    }

                                }


                            }

                            else if (optChatProject.Checked || optCharFileName.Checked)
                            {
                                // Any result other than 1 ends the method here.
                                iRet = CreateDocumentNumberUsingFileName();
                                if (iRet != 1)
                                {
                                    return;
                                }
                            }

                        }
                    }

                }
                #endregion
                #region "add code for default properties"

                else if (bIsFromDefaultproperties)
                {
                    // Default-properties path: the option choices are checked and then written
                    // into row 0 of oDsInput, which holds the stored defaults.
                    string[] sSQL = new string[1];
                    DataSet oDsTemplateID = null;
                    string sMessage = String.Empty;

                    // TryParse leaves iProject and iFile at 0 for non-numeric text such as ALL, so
                    // that text passes the limit checks below.
                    int iProject;
                    int.TryParse(txtFileProject.Text.ToString(), out iProject);

                    int iFile;
                    int.TryParse(txtFile.Text.ToString(), out iFile);

                    // When called from a project, nothing is validated or copied here.
                    if (bCalledFromProject)
                    {
                    }
                    else
                    {
                        // Under generate-for-all the file-project character count must be a whole
                        // number or the word ALL in any letter case; anything else shows M_1869
                        // and stops. The next check applies the same rule to the file-name count
                        // under generate-and-use-for-all.
                        if (optGenearateForAll.Checked)
                        {
                            if (!int.TryParse(txtFileProject.Text.ToString(), out iProject))
                            {
                                if (txtFileProject.Text.ToString().ToUpper() != "ALL")
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1869"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                        }

                        if (optGenerateAndUseForAll.Checked)
                        {
                            if (!int.TryParse(txtFile.Text.ToString(), out iFile))
                            {
                                if (txtFile.Text.ToString().ToUpper() != "ALL")
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1869"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                        }
                        // Counts above 100 are refused with the M_932 message; zero and negative
                        // counts pass.
                        if (iProject > 100)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_932"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            return;

                        }
                        if (iFile > 100)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_932"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            return;

                        }



                        // Looks up the template ID by its description, with the text passed
                        // through oTools.CompileSQL into an N'' literal. A failed lookup or no
                        // matching row leaves DOC_NUM_TMPL_ID as it was.
                        if (optionDocumentTemplate.Checked && txtTemplate.Text.ToString() != null && txtTemplate.Text.ToString().Length > 0)
                        {
                            sSQL[0] = "*,Select TEMPLATE_ID AS TMPL_ID from NGEN_TEMPLATE_MASTER where TEMPLATE_DESC =  N'" + oTools.CompileSQL(txtTemplate.Text) + "'";
                            iRet = oTools.GetData(oTools.Native, sSQL, ref oDsTemplateID, ref sMessage);
                            if ((iRet == 1) && (oDsTemplateID.Tables.Count > 0) && (oDsTemplateID.Tables[0].Rows.Count > 0))
                                oDsInput.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"] = oDsTemplateID.Tables[0].Rows[0]["TMPL_ID"];

                        }

                        // Without the template option, or with empty template text, the template
                        // ID is stored as "0".
                        if (!(optionDocumentTemplate.Checked) || (txtTemplate.Text.ToString().Length == 0))
                        {
                            oDsInput.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"] = "0";
                        }

                        // Each flag is stored as the string "1" or "0". When a character option is
                        // off its count column becomes "ALL"; when it is on with empty text the
                        // old value stays.
                        if (optChatProject.Checked)
                        {
                            oDsInput.Tables[0].Rows[0]["USE_FILE_PROJECT"] = "1";

                        }
                        if (!optChatProject.Checked)
                        {
                            oDsInput.Tables[0].Rows[0]["USE_FILE_PROJECT"] = "0";
                        }


                        if (optChatProject.Checked && txtFileProject.Text != null && txtFileProject.Text.ToString().Length > 0)
                        {
                            oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE_PROJECT"] = txtFileProject.Text;
                        }

                        if (!optChatProject.Checked)
                        {
                            oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE_PROJECT"] = "ALL";
                        }

                        if (optCharFileName.Checked)
                        {
                            oDsInput.Tables[0].Rows[0]["USE_FILE"] = "1";
                        }
                        if (!optCharFileName.Checked)
                        {
                            oDsInput.Tables[0].Rows[0]["USE_FILE"] = "0";
                        }

                        if (optCharFileName.Checked && txtFile.Text != null && txtFile.Text.ToString().Length > 0)
                        {
                            oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE"] = txtFile.Text;
                        }

                        if (!optCharFileName.Checked)
                        {
                            oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE"] = "ALL";
                        }



                        // SELECT_DOCUMENT_TEMPLATE and CAN_CHANGE_NUM_LOGIC follow their controls
                        // in the same "1" or "0" form.
                        if (optionDocumentTemplate.Checked)
                        {
                            oDsInput.Tables[0].Rows[0]["SELECT_DOCUMENT_TEMPLATE"] = "1";
                        }
                        if (!optionDocumentTemplate.Checked)
                        {
                            oDsInput.Tables[0].Rows[0]["SELECT_DOCUMENT_TEMPLATE"] = "0";
                        }
                        if (chkCanChange.Checked)
                        {
                            oDsInput.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"] = "1";
                        }
                        if (!chkCanChange.Checked)
                        {
                            oDsInput.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"] = "0";
                        }

                        // Commits the edits to row 0 so it does not show as modified.
                        oDsInput.Tables[0].Rows[0].AcceptChanges();


                    }

                }
                #endregion
                #region "for all tabs other than Default properties and WorkSpace"
                else
                {
                    #region "This part is for document Number tab"
                    // Document-number tab: once bTaskDocNoCreated is true, later calls skip
                    // generating and assigning numbers on this tab.
                    if (tbDocumentNumber.SelectedTab == tbDocNumber)
                    {
                        if (bTaskDocNoCreated==false)
                        {
                            if ((optGenearateForAll.Checked) || (optGenerateAndUseForAll.Checked))
                            {
                                // GenerateNewNumberTaskDocForAllFiles must return 1; any other
                                // result ends the method without touching the rows.
                                iRet = GenerateNewNumberTaskDocForAllFiles();
                                if (iRet != 1)
                                    return;

                                if (iRet == 1)
                                {
                                    // An empty sheet number box defaults to "1"; with
                                    // generate-and-use-for-all and chkSheetNo checked, each input
                                    // row gets it as SHEET_VALUE.
                                    string shtNo = txtShtNo.Text;
                                    if (shtNo.Length < 1)
                                    {
                                        shtNo = "1";
                                    }
                                    foreach (DataRow drInput in oDsInput.Tables[0].Rows)
                                    {
                                        if (optGenerateAndUseForAll.Checked)
                                        {
                                            if (chkSheetNo.Checked)
                                            {
                                                drInput["SHEET_VALUE"] = shtNo;
                                            }
                                        }

                                        // Same project rule as in the workspace path: -2 without
                                        // PROJECT_NO, otherwise PROJECT_ID when present, otherwise
                                        // the previous value.
                                        if (drInput["PROJECT_NO"].ToString() == string.Empty)
                                        {
                                            iProject_id = -2;
                                        }
                                        else
                                        {
                                            if (drInput["PROJECT_ID"].ToString().Length > 0)
                                            {
                                                iProject_id = Convert.ToInt32(drInput["PROJECT_ID"]);
                                            }
                                        }

                                        DataRow[] drCheckOut = null;
                                        DataRow[] oDrUpdateFlag = null;
                                        // Generate-and-use-for-all updates rows with VALUE_CHANGED
                                        // = 0 and generate-for-all rows with VALUE_CHANGED = 1.
                                        // Each outer pass goes over all of those rows using the
                                        // current input row's project.
                                        if (optGenerateAndUseForAll.Checked)
                                            drCheckOut = oDsInput.Tables[0].Select("VALUE_CHANGED =0");
                                        else
                                            drCheckOut = oDsInput.Tables[0].Select("VALUE_CHANGED =1");
                                        if (drCheckOut.Length > 0)
                                        {
                                            foreach (DataRow drCheck in drCheckOut)
                                            {
                                                // Generate-for-all writes DOC_NO, not DOCUMENT_NO,
                                                // and marks each number assigned at once, so rows
                                                // receive successive numbers. With chkSheetNo
                                                // checked each row also gets the sheet value, "1"
                                                // when the box is empty.
                                                if (optGenearateForAll.Checked)
                                                {
                                                    if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                                                    {
                                                        if (txtTemplate.Tag != null && txtTemplate.Tag.ToString().Length > 0)
                                                        {
                                                            oDrUpdateFlag = oDsUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());
                                                            if (oDrUpdateFlag.Length > 0)
                                                            {
                                                                drCheck["DOC_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["GENERATED_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["GENERATED_NO_ID"] = oDrUpdateFlag[0]["ID"].ToString();
                                                                oDrUpdateFlag[0]["ASSIGNED"] = 1;
                                                                oDsUpdateFlag.Tables[1].AcceptChanges();
                                                            }
                                                        }
                                                    }
                                                    if (chkSheetNo.Checked)
                                                    {
                                                        string sSheetNo = txtShtNo.Text;
                                                        if (sSheetNo.Length < 1)
                                                        {
                                                            sSheetNo = "1";
                                                        }
                                                        drCheck["SHEET_VALUE"] = sSheetNo;
                                                    }
                                                    oDsInput.Tables[0].AcceptChanges();
                                                }
                                                else if (optGenerateAndUseForAll.Checked)
                                                {
                                                    // Generate-and-use-for-all writes the same free
                                                    // number to all selected rows without marking it
                                                    // inside the loop.
                                                    if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                                                    {
                                                        if (txtTemplate.Tag != null && txtTemplate.Tag.ToString().Length > 0)
                                                        {
                                                            oDrUpdateFlag = oDsUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());
                                                            if (oDrUpdateFlag.Length > 0)
                                                            {
                                                                drCheck["DOC_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["GENERATED_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["GENERATED_NO_ID"] = oDrUpdateFlag[0]["ID"].ToString();
                                                            }
                                                        }
                                                    }

                                                    oDsInput.Tables[0].AcceptChanges();
                                                }
                                            }

                                            // As in the workspace path, the shared number is
                                            // marked as assigned once per outer pass.
                                            if (optGenerateAndUseForAll.Checked)
                                            {
                                                if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                                                {
                                                    if (txtTemplate.Tag != null && txtTemplate.Tag.ToString().Length > 0)
                                                    {
                                                        oDrUpdateFlag = oDsUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());
                                                        if (oDrUpdateFlag.Length > 0)
                                                        {
                                                            oDrUpdateFlag[0]["ASSIGNED"] = 1;
                                                            oDsUpdateFlag.Tables[1].AcceptChanges();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Set inside the loop, so it is already true after the
                                        // first input row; the remaining rows are still processed.
                                        bTaskDocNoCreated = true;
                                    }

                                }


                            }
                        }
                    }
                    #endregion
                    #region "This part is for client document number tab"

                    // Client document number tab: same scheme as the document number tab, using
                    // CLIENT_VALUE_CHANGED, the oDsClientUpdateFlag pool and the txtClientTemplate
                    // tag, and writing CLIENT_DOC_NO, CLIENT_GENERATED_NO and
                    // CLIENT_GENERATED_NO_ID.
                    if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                    {
                        if (bTaskClientDocNoCreated == false)
                        {
                            if ((optClientGenearateForAll.Checked) || (optClientGenerateAndUseForAll.Checked))
                            {
                                // The client and vendor tabs share
                                // GenerateNewNumberForClientandVenderAllFiles; any result other
                                // than 1 ends the method.
                                iRet = GenerateNewNumberForClientandVenderAllFiles();
                                if (iRet != 1)
                                    return;

                                if (iRet == 1)
                                {
                                    foreach (DataRow drInput in oDsInput.Tables[0].Rows)
                                    {
                                        if (drInput["PROJECT_NO"].ToString() == string.Empty)
                                        {
                                            iProject_id = -2;
                                        }
                                        else
                                        {
                                            if (drInput["PROJECT_ID"].ToString().Length > 0)
                                            {
                                                iProject_id = Convert.ToInt32(drInput["PROJECT_ID"]);
                                            }
                                        }

                                        DataRow[] drCheckOut = null;
                                        DataRow[] oDrUpdateFlag = null;
                                        // Use-for-all picks rows with CLIENT_VALUE_CHANGED = 0,
                                        // generate-for-all rows with CLIENT_VALUE_CHANGED = 1.
                                        if (optClientGenerateAndUseForAll.Checked)
                                            drCheckOut = oDsInput.Tables[0].Select("CLIENT_VALUE_CHANGED =0");
                                        else
                                            drCheckOut = oDsInput.Tables[0].Select("CLIENT_VALUE_CHANGED =1");

                                        if (drCheckOut.Length > 0)
                                        {
                                            foreach (DataRow drCheck in drCheckOut)
                                            {
                                                // Generate-for-all marks each client number assigned
                                                // as soon as it is written, so each selected row
                                                // gets the next free number for the current project.
                                                if (optClientGenearateForAll.Checked)
                                                {
                                                    if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 1 && oDsClientUpdateFlag.Tables[1].Rows.Count > 0)
                                                    {
                                                        if (txtClientTemplate.Tag != null && txtClientTemplate.Tag.ToString().Length > 0)
                                                        {
                                                            oDrUpdateFlag = oDsClientUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtClientTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                            if (oDrUpdateFlag.Length > 0)
                                                            {
                                                                drCheck["CLIENT_DOC_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["CLIENT_GENERATED_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["CLIENT_GENERATED_NO_ID"] = oDrUpdateFlag[0]["ID"].ToString();
                                                                oDrUpdateFlag[0]["ASSIGNED"] = 1;
                                                                oDsClientUpdateFlag.Tables[1].AcceptChanges();
                                                            }
                                                        }
                                                    }
                                                    oDsInput.Tables[0].AcceptChanges();
                                                }
                                                else if (optClientGenerateAndUseForAll.Checked)
                                                {
                                                    if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 1 && oDsClientUpdateFlag.Tables[1].Rows.Count > 0)
                                                    {
                                                        if (txtClientTemplate.Tag != null && txtClientTemplate.Tag.ToString().Length > 0)
                                                        {
                                                            oDrUpdateFlag = oDsClientUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtClientTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                            if (oDrUpdateFlag.Length > 0)
                                                            {
                                                                drCheck["CLIENT_DOC_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["CLIENT_GENERATED_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["CLIENT_GENERATED_NO_ID"] = oDrUpdateFlag[0]["ID"].ToString();
                                                            }
                                                        }
                                                    }
                                                    oDsInput.Tables[0].AcceptChanges();
                                                }
                                            }

                                            // The shared client number is marked as assigned once,
                                            // after all selected rows have received it.
                                            if (optClientGenerateAndUseForAll.Checked)
                                            {
                                                if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 1 && oDsClientUpdateFlag.Tables[1].Rows.Count > 0)
                                                {
                                                    if (txtClientTemplate.Tag != null && txtClientTemplate.Tag.ToString().Length > 0)
                                                    {
                                                        oDrUpdateFlag = oDsClientUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtClientTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                        if (oDrUpdateFlag.Length > 0)
                                                        {
                                                            oDrUpdateFlag[0]["ASSIGNED"] = 1;
                                                            oDsClientUpdateFlag.Tables[1].AcceptChanges();
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                        // Blocks client number generation on later calls once the
                                        // first input row has been processed.
                                        bTaskClientDocNoCreated = true;
                                    }

                                }
                            }
                        }
                    }
                    #endregion

                    #region "This part is for vender document number tab"

                    // Vendor tab: same scheme again, using VENDER_VALUE_CHANGED, the
                    // oDsVenderUpdateFlag pool and the txtVenderTemplate tag, and writing the
                    // VENDOR_DOC_NO, VENDOR_GENERATED_NO and VENDOR_GENERATED_NO_ID columns.
                    if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                    {
                        if (bTaskVenderDocNoCreated == false)
                        {
                            if ((optVenderGenearateForAll.Checked) || (optVenderGenerateAndUseForAll.Checked))
                            {
                                iRet = GenerateNewNumberForClientandVenderAllFiles();
                                if (iRet != 1)
                                    return;

                                if (iRet == 1)
                                {
                                    foreach (DataRow drInput in oDsInput.Tables[0].Rows)
                                    {
                                        if (drInput["PROJECT_NO"].ToString() == string.Empty)
                                        {
                                            iProject_id = -2;
                                        }
                                        else
                                        {
                                            if (drInput["PROJECT_ID"].ToString().Length > 0)
                                            {
                                                iProject_id = Convert.ToInt32(drInput["PROJECT_ID"]);
                                            }
                                        }

                                        DataRow[] drCheckOut = null;
                                        DataRow[] oDrUpdateFlag = null;
                                        if (optVenderGenerateAndUseForAll.Checked)
                                            drCheckOut = oDsInput.Tables[0].Select("VENDER_VALUE_CHANGED =0");
                                        else
                                            drCheckOut = oDsInput.Tables[0].Select("VENDER_VALUE_CHANGED =1");

                                        if (drCheckOut.Length > 0)
                                        {
                                            foreach (DataRow drCheck in drCheckOut)
                                            {
                                                // Generate-for-all marks each vendor number assigned
                                                // at once; generate-and-use-for-all marks its shared
                                                // number only after the inner loop.
                                                if (optVenderGenearateForAll.Checked)
                                                {
                                                    if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 1 && oDsVenderUpdateFlag.Tables[1].Rows.Count > 0)
                                                    {
                                                        if (txtVenderTemplate.Tag != null && txtVenderTemplate.Tag.ToString().Length > 0)
                                                        {
                                                            oDrUpdateFlag = oDsVenderUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtVenderTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                            if (oDrUpdateFlag.Length > 0)
                                                            {
                                                                drCheck["VENDOR_DOC_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["VENDOR_GENERATED_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["VENDOR_GENERATED_NO_ID"] = oDrUpdateFlag[0]["ID"].ToString();
                                                                oDrUpdateFlag[0]["ASSIGNED"] = 1;
                                                                oDsVenderUpdateFlag.Tables[1].AcceptChanges();
                                                            }
                                                        }
                                                    }
                                                    oDsInput.Tables[0].AcceptChanges();
                                                }
                                                else if (optVenderGenerateAndUseForAll.Checked)
                                                {
                                                    if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 1 && oDsVenderUpdateFlag.Tables[1].Rows.Count > 0)
                                                    {
                                                        if (txtVenderTemplate.Tag != null && txtVenderTemplate.Tag.ToString().Length > 0)
                                                        {
                                                            oDrUpdateFlag = oDsVenderUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtVenderTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                            if (oDrUpdateFlag.Length > 0)
                                                            {
                                                                drCheck["VENDOR_DOC_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["VENDOR_GENERATED_NO"] = oDrUpdateFlag[0]["GENERATED_NO"].ToString();
                                                                drCheck["VENDOR_GENERATED_NO_ID"] = oDrUpdateFlag[0]["ID"].ToString();
                                                            }
                                                        }
                                                    }
                                                    oDsInput.Tables[0].AcceptChanges();
                                                }
                                            }

                                            if (optVenderGenerateAndUseForAll.Checked)
                                            {
                                                if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 1 && oDsVenderUpdateFlag.Tables[1].Rows.Count > 0)
                                                {
                                                    if (txtVenderTemplate.Tag != null && txtVenderTemplate.Tag.ToString().Length > 0)
                                                    {
                                                        oDrUpdateFlag = oDsVenderUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtVenderTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());
                                                        if (oDrUpdateFlag.Length > 0)
                                                        {
                                                            oDrUpdateFlag[0]["ASSIGNED"] = 1;
                                                            oDsVenderUpdateFlag.Tables[1].AcceptChanges();
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                        // Blocks vendor number generation on later calls once the
                                        // first input row has been processed.
                                        bTaskVenderDocNoCreated = true;
                                    }

                                }
                            }
                        }
                    }
                    #endregion
                }
                #endregion
                #region "This part is for Advanced options"
                    // This stage runs on every path that did not return early, including the
                    // workspace path.
                    if ((tbDocumentNumber.SelectedTab == tbAdvancedOptions))
                    {
                        // The condition reduces to: the template, file-project or file-name option
                        // is checked.
                        if (!(optionDocumentTemplate.Checked == false && optChatProject.Checked == false) || (optCharFileName.Checked))
                        {
                            bAdvancedOptions = true;
                        }
                    }

                    // The DP_LEVEL_DOC update is built only in default-properties mode, from the
                    // document number tab or from the advanced tab with an option checked.
                    if ((tbDocumentNumber.SelectedTab == tbDocNumber) || bAdvancedOptions)
                    {
                        if (bIsFromDefaultproperties)
                        {
                            // generating the Updated StringBuilder 
                            string[] sSQL = new string[1];
                            string[] sOutput = new string[1];
                            string sError = String.Empty;

                            // Each fragment starts with SET while the builder is empty and with a
                            // comma after that, so the clause stays valid for any subset. Example
                            // with no template, no file options and change allowed: SET
                            // DOC_NUM_TMPL_ID=0, USE_FILE_PROJECT = 0, CHARACTERS_FILE_PROJECT =
                            // 'ALL', USE_FILE = 0, CHARACTERS_FILE = 'ALL',
                            // SELECT_DOCUMENT_TEMPLATE = 0, CAN_CHANGE_NUM_LOGIC = 1.
                            System.Text.StringBuilder sbUpdateQuery = new System.Text.StringBuilder();

                            if (!(optionDocumentTemplate.Checked) || (txtTemplate.Text.ToString().Length == 0))
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  DOC_NUM_TMPL_ID=0 ");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , DOC_NUM_TMPL_ID=0 ");
                                }
                            }
                            // The template ID comes from txtTemplate.Tag; a checked template with
                            // text but a null tag adds no template fragment.
                            if (optionDocumentTemplate.Checked && txtTemplate.Text.ToString().Length > 0 && txtTemplate.Tag != null)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  DOC_NUM_TMPL_ID= " + txtTemplate.Tag.ToString());
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , DOC_NUM_TMPL_ID= " + txtTemplate.Tag.ToString());
                                }
                            }

                            // USE_FILE_PROJECT is always set to either 1 or 0, so the clause is
                            // never empty by the time WHERE is appended.
                            if (optChatProject.Checked)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  USE_FILE_PROJECT = 1 ");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , USE_FILE_PROJECT = 1 ");
                                }
                            }
                            if (!optChatProject.Checked)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  USE_FILE_PROJECT = 0 ");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , USE_FILE_PROJECT = 0 ");
                                }
                            }


                            // Text from the character boxes goes through oTools.CompileSQL inside
                            // an N'' literal; flags are written as the literals 0 and 1.
                            if (optChatProject.Checked && txtFileProject.Text != null && txtFileProject.Text.ToString().Length > 0)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  CHARACTERS_FILE_PROJECT =    N'" + oTools.CompileSQL(txtFileProject.Text) + "'");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , CHARACTERS_FILE_PROJECT =   N'" + oTools.CompileSQL(txtFileProject.Text) + "'");
                                }
                            }

                            if (!optChatProject.Checked)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  CHARACTERS_FILE_PROJECT = 'ALL' ");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , CHARACTERS_FILE_PROJECT = 'ALL' ");
                                }

                            }

                            // The file-name flag and its character count follow the same pattern
                            // as the file-project pair above.
                            if (optCharFileName.Checked)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  USE_FILE = 1 ");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , USE_FILE = 1 ");
                                }
                            }
                            if (!optCharFileName.Checked)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  USE_FILE = 0 ");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , USE_FILE = 0 ");
                                }
                            }

                            if (optCharFileName.Checked && txtFile.Text != null && txtFile.Text.ToString().Length > 0)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  CHARACTERS_FILE =    N'" + oTools.CompileSQL(txtFile.Text) + "'");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , CHARACTERS_FILE =   N'" + oTools.CompileSQL(txtFile.Text) + "'");
                                }
                            }

                            if (!optCharFileName.Checked)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  CHARACTERS_FILE = 'ALL' ");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , CHARACTERS_FILE = 'ALL' ");
                                }
                            }


                            // SELECT_DOCUMENT_TEMPLATE mirrors the template option as 1 or 0.
                            if (optionDocumentTemplate.Checked)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  SELECT_DOCUMENT_TEMPLATE = 1 ");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , SELECT_DOCUMENT_TEMPLATE = 1 ");
                                }
                            }
                            if (!optionDocumentTemplate.Checked)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  SELECT_DOCUMENT_TEMPLATE = 0 ");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , SELECT_DOCUMENT_TEMPLATE = 0 ");
                                }
                            }

                            if (chkCanChange.Checked)
                            {
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  CAN_CHANGE_NUM_LOGIC = 1 ");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , CAN_CHANGE_NUM_LOGIC = 1 ");
                                }
                            }
                            // Unchecking can-change also stores "0" in row 0 straight away; the
                            // checked case leaves row 0 unchanged here.
                            if (!chkCanChange.Checked)
                            {
                                oDsInput.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"] = "0";
                                if (sbUpdateQuery.ToString() == string.Empty)
                                {
                                    sbUpdateQuery.Append(" SET  CAN_CHANGE_NUM_LOGIC = 0 ");
                                }
                                else
                                {
                                    sbUpdateQuery.Append(" , CAN_CHANGE_NUM_LOGIC = 0 ");
                                }
                            }
                            // iGenoKey comes from row 0's GENO_KEY and keys every statement below;
                            // a non-numeric value makes it 0.
                            if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsInput.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                            }

                            // With any option checked, DP_LEVEL_DOC is updated and the stored
                            // DOC_NO rule for this key is deleted in the same batch, so a template
                            // or file-based choice replaces a DOC_NO rule.
                            if (!(optionDocumentTemplate.Checked == false && optChatProject.Checked == false) || (optCharFileName.Checked))
                            {
                                sSQL[0] = " UPDATE  DP_LEVEL_DOC " + sbUpdateQuery.ToString()
                                    + "WHERE GENO_KEY = " + iGenoKey.ToString()
                                    + " DELETE DP_LEVEL_DOC_AD_NUMBER_OPTION WHERE GENO_KEY = " + iGenoKey.ToString()
                                    + "AND OBJECT_PROPERTIES = 'DOC_NO'";

                                if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0)
                                {
                                    // Outside the advanced tab, the DOC_NO rules are also removed
                                    // from the in-memory table and the grid to match the DELETE.
                                    if (!(tbDocumentNumber.SelectedTab == tbAdvancedOptions))
                                    {
                                        // Rows are scanned from the end so a deletion does not
                                        // shift indexes still to be visited; each DOC_NO rule is
                                        // removed from gvAdvanced at the same index.
                                        for (int i = oDsADNumbering.Tables[0].Rows.Count - 1; i >= 0; i--)
                                        {
                                            if (oDsADNumbering.Tables[0].Rows[i]["OBJECT_PROPERTIES"].ToString() == "DOC_NO")
                                            {
                                                oDsADNumbering.Tables[0].Rows[i].Delete();
                                                gvAdvanced.DeleteRow(i);
                                            }
                                        }
                                        oDsADNumbering.AcceptChanges();
                                        // If other rules remain, bSetDefault makes the next stage
                                        // rewrite them for this key.
                                        if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0 && oDsADNumbering.Tables[0].Rows.Count > 0)
                                        {
                                            bSetDefault = true;
                                        }
                                    }
                                    else
                                    {
                                        // On the advanced tab with bIshide false, a DOC_NO rule
                                        // unchecks the template, file-project and file-name
                                        // options instead of being deleted from memory.
                                        if (!bIshide)
                                        {
                                            for (int i = oDsADNumbering.Tables[0].Rows.Count - 1; i >= 0; i--)
                                            {
                                                if (oDsADNumbering.Tables[0].Rows[i]["OBJECT_PROPERTIES"].ToString() == "DOC_NO")
                                                {
                                                    optionDocumentTemplate.Checked = false;
                                                    optChatProject.Checked = false;
                                                    optCharFileName.Checked = false;

                                                }
                                            }

                                        }
                                    }

                                }
                            }
                            else
                            {
                                // With no option checked no UPDATE is built, and bSetDefault
                                // passes the work on to the rule rewrite below.
                                bSetDefault = true;
                            }
                            // A result of -1 is raised as an exception so the outer catch logs it
                            // and shows M_4277.
                            iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sOutput, ref sError);
                            if (iRet == -1)
                                throw new Exception(sError);
                        }
                    }
                    // Rule rewrite: runs in default-properties mode on the advanced tab, or when
                    // bSetDefault was set above. All stored rules for the key are deleted and
                    // reinserted from oDsADNumbering in one batch.
                    if (((tbDocumentNumber.SelectedTab == tbAdvancedOptions) && bIsFromDefaultproperties) || (bSetDefault))
                    {
                        string[] sSQL = new string[1];
                        string[] sOutput = new string[1];
                        string sError = String.Empty;
                        System.Text.StringBuilder sbUpdateData = new System.Text.StringBuilder();
                        string sCurrentdatetime = string.Empty;

                        try
                        {
                            // Same duplicate check on OBJECT_PROPERTIES as in the workspace path,
                            // made before any SQL is built.
                            oDsADNumbering.Tables[0].Columns["OBJECT_PROPERTIES"].Unique = true;
                            oDsADNumbering.Tables[0].Columns["OBJECT_PROPERTIES"].Unique = false;
                        }
                        catch
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3089"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            bIshide = false;
                            return;
                        }

                        // The date from oTools.GetDate is stamped into LAST_EDITED_ON. A failure
                        // shows the returned error, clears bIshide and stops before any SQL runs.
                        if (oTools.GetDate(ref sCurrentdatetime, ref sError) != 1)
                        {
                            MessageBox.Show(sError, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            bIshide = false;
                            return;
                        }
                        // The DELETE comes first in the batch, so an empty oDsADNumbering leaves
                        // the key with no rules at all.
                        sSQL[0] = " DELETE DP_LEVEL_DOC_AD_NUMBER_OPTION "
                            + " WHERE GENO_KEY = " + iGenoKey.ToString() + "; ";

                        foreach (DataRow dr in oDsADNumbering.Tables[0].Rows)
                        {
                            // A DOC_NO rule while a template or file option is checked resets the
                            // stored DP_LEVEL_DOC numbering columns to NULL with
                            // CAN_CHANGE_NUM_LOGIC = 1. It also resets row 0 and the controls to
                            // match: template cleared, both counts back to ALL, the file options
                            // enabled, and change allowed with its checkbox disabled.
                            if (dr["OBJECT_PROPERTIES"].ToString() == "DOC_NO" && bAdvancedOptions)
                            {
                                sSQL[0] = sSQL[0] + "  UPDATE DP_LEVEL_DOC "
                                    + "SET  DOC_NUM_TMPL_ID= NULL , CAN_CHANGE_NUM_LOGIC = 1 ,  USE_FILE_PROJECT = NULL, USE_FILE = NULL, CHARACTERS_FILE_PROJECT = NULL "
                                    + ", CHARACTERS_FILE = NULL , SELECT_DOCUMENT_TEMPLATE = NULL WHERE GENO_KEY = " + iGenoKey.ToString() + "; ";
                                oDsInput.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"] = "0";
                                DocNumberClearing(ref sError);
                                oDsInput.Tables[0].Rows[0]["USE_FILE_PROJECT"] = "0";
                                oDsInput.Tables[0].Rows[0]["USE_FILE_PROJECT"] = "0";
                                oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE_PROJECT"] = string.Empty;
                                txtFileProject.Text = "ALL";
                                oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE_PROJECT"] = "ALL";

                                oDsInput.Tables[0].Rows[0]["USE_FILE"] = "0";
                                oDsInput.Tables[0].Rows[0]["USE_FILE"] = "0";
                                oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE"] = string.Empty;
                                txtFile.Text = "ALL";
                                oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE"] = "ALL";

                                oDsInput.Tables[0].Rows[0]["SELECT_DOCUMENT_TEMPLATE"] = "0";
                                oDsInput.Tables[0].Rows[0]["SELECT_DOCUMENT_TEMPLATE"] = "0";

                                oDsInput.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"] = "1";
                                txtTemplate.Text = "";
                                txtTemplate.Tag = "";
                                chkCanChange.Enabled = false;
                                optChatProject.Enabled = true;
                                optCharFileName.Enabled = true;
                                txtFile.Enabled = true;
                                txtFileProject.Enabled = true;
                                chkCanChange.Checked = true;

                            }
                            // One INSERT per rule. Null NUMBER_FROM, NUMBER_TO, NUMBER_LENGTH,
                            // POSITION_FROM and POSITION_TO become 0, and the property name and
                            // login name go through oTools.CompileSQL. Example: a rule with only
                            // NUMBER_FROM = 3 inserts 3, 0, 0 and positions 0, 0.
                            sbUpdateData.Append("INSERT INTO DP_LEVEL_DOC_AD_NUMBER_OPTION (GENO_KEY, OBJECT_PROPERTIES "
                                + ", NUMBER_FROM ,NUMBER_TO,  NUMBER_LENGTH , LAST_EDITED_BY , LAST_EDITED_ON ,POSITION_FROM,POSITION_TO) VALUES "
                                + "(" + iGenoKey.ToString() + " ,  N'" + oTools.CompileSQL(dr["OBJECT_PROPERTIES"].ToString()) + "'"
                                + "," + (dr["NUMBER_FROM"] == DBNull.Value ? "0" : dr["NUMBER_FROM"].ToString())
                                + "," + (dr["NUMBER_TO"] == DBNull.Value ? "0" : dr["NUMBER_TO"].ToString())
                                + "," + (dr["NUMBER_LENGTH"] == DBNull.Value ? "0" : dr["NUMBER_LENGTH"].ToString())
                                + ", N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + sCurrentdatetime + "'"
                                + "," + (dr["POSITION_FROM"] == DBNull.Value ? "0" : dr["POSITION_FROM"].ToString())
                                + "," + (dr["POSITION_TO"] == DBNull.Value ? "0" : dr["POSITION_TO"].ToString()) + ") ; ");
                        }
                        // The inserts are appended after the DELETE and any DP_LEVEL_DOC reset, so
                        // everything runs in a single ExecuteSQL call.
                        sSQL[0] = sSQL[0] + sbUpdateData.ToString();
                        iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sOutput, ref sError);
                        if (iRet == -1)
                            throw new Exception(sError);
                        // After a successful rewrite, row 0 always ends with CAN_CHANGE_NUM_LOGIC
                        // "1".
                        oDsInput.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"] = "1";

                    }
                    else if (((tbDocumentNumber.SelectedTab == tbDocNumber) && bIsFromDefaultproperties) || (bSetDefault))
                    {
                        // In default-properties mode on the document number tab, when no rewrite
                        // ran, the in-memory rules are cleared.
                        if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0)
                            oDsADNumbering.Tables[0].Rows.Clear();
                    }
                    #endregion
                    #region "Cache Numbering Options when user checks Remember options checkbox."
                    // With cacheOptions set, the rules are saved as AdvancedNumberingCache.xml in
                    // the application base directory. An existing file is deleted first, and
                    // nothing is written when oDsADNumbering is null or has no table.
                    if (cacheOptions)
                    {
                        string cFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdvancedNumberingCache.xml");
                        if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0)
                        {
                            if (File.Exists(cFile))
                                File.Delete(cFile);
                            oDsADNumbering.WriteXml(cFile);
                        }
                    }
                    #endregion
            }
            catch (Exception e)
            {
                // A failure while logging is swallowed so the M_4277 message is still shown.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4277"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Restores the cursor on every exit, including the early returns.
                Cursor.Current = Cursors.Default;
                bSetDefault = false;
                bAdvancedOptions = false;
            }
        }
        #endregion
    }
}
