/*
 * Loads the document number generation form and handles its OK-close button. The load handler sets
 * the numbering option controls from the first row of oDsInput and from database lookups of level,
 * template and order settings. It takes one of three paths, chosen by iTaskOptions and
 * bIsFromDefaultproperties, then runs LoadAdvanceNumberingValues and the CWEIManager
 * initialisation, and finally applies the shared rules for the generate and clear buttons.
 * SetAdminAccess sets IsAdminUser, which the default-properties path reads to decide whether Apply
 * and OK are usable. The OK-close handler runs ApplyOK first when iTaskOptions is 1, then
 * ProcessOk, and hides the form only when ProcessOk reports success. Both handlers log exceptions
 * through oTools.ErrorLog and then show a catalogue message.
 */
#region HOUSEKEEPING
#region USING DIRECTIVES
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using WSecurity;
using LevelManager;
using System.Reflection;
using Shared;
using System.IO;
using WMsg;
#endregion
#region NAMESPACE

namespace Document
{
    #endregion
    #region CLASS

    public partial class frmDocumentNumberGeneration : System.Windows.Forms.Form
    {
        /// <summary>
        /// ApplyOK runs only when iTaskOptions is 1, and a return of -1 ends the click before
        /// ProcessOk, so the form stays open. For any other iTaskOptions value, ProcessOk alone
        /// decides whether the form is hidden.
        /// </summary>
        private void btnOKClose_Click(object sender, System.EventArgs e)
        {
            int iRet;
            // r starts true, so the form is hidden unless ProcessOk sets it to false through the
            // ref parameter.
            bool r = true;
            try
            {
                if (iTaskOptions == 1)
                {
                    iRet = ApplyOK();
                    // The early return still passes through the finally block, so the cursor is
                    // reset on this path as well.
                    if (iRet == -1)
                        return;
                }
                ProcessOk(ref r);
                // Hide only makes the form invisible and does not dispose it, so its control
                // values can still be read after the click.
                if (r) this.Hide();

                Cursor.Current = Cursors.Default;
            }
            catch (Exception Ex)
            {
                // Logging has its own empty catch, so a failure while writing the log cannot stop
                // the user message below from appearing.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }

                // The text shown comes from the message catalogue by key. Ex.Message goes only to
                // the log, not to the user.
                MessageBox.Show(MsgManager.GetMessage("M_4277"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Runs on every exit path, including the ApplyOK abort and the exception path.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The load handler chooses its path by two tests. If iTaskOptions is 0 and
        /// bIsFromDefaultproperties is false, it takes the per-document path. If iTaskOptions is 0
        /// and bIsFromDefaultproperties is true, it takes the default-properties path. Any other
        /// iTaskOptions value takes the task path, which keeps all three tabs. Every path reads
        /// only the first row of oDsInput for single values, and uses distinct values across all
        /// rows where several input rows can differ.
        /// </summary>
        private void frmDocumentNumberGeneration_Load(System.Object sender, System.EventArgs e)
        {

            int iOrderID = -1;
            DataSet dsDoc = new DataSet();
            // iRet and sErr are not declared in this method, so they are class members. Every
            // lookup below reuses them, and resetting them here clears any value left from an
            // earlier load.
            iRet = -1;
            sErr = string.Empty;
            string[] oParams = new string[1];
            int iDocGenoKey = 0;
            // The sheet-number controls are hidden at the start of every path, and nothing later
            // in this method makes them visible again.
            grSheetNo.Visible = false;
            chkSheetNo.Visible = false;
            txtShtNo.Visible = false;
            pnlSheetNo.Visible = false;
            // iCanChange starts at -1, so the final lock near the end of the method acts only if a
            // CAN_CHANGE_NUM_LOGIC value of 0 was actually parsed. The default-properties path
            // parses into its own local instead, so it never triggers that lock.
            int iCanChange = -1;
            DataSet dsTemplateMaster = new DataSet();
            DataSet dsGenoLevel = new DataSet();

            try
            {
                // When the form is opened from a project, only the window title changes here. The
                // rest of the load follows the same paths.
                if (bCalledFromProject)
                {
                    this.Text = "File Matching Option";
                }

                if (iTaskOptions == 0)
                {
                    // On the document paths only the document number tab remains. The client and
                    // vendor tabs exist only on the task path.
                    tbDocumentNumber.TabPages.Remove(tbClientDocNo);
                    tbDocumentNumber.TabPages.Remove(tbVenderDocNo);
                    pnlSheetNo.Visible = false;
                    // The "All" defaults are overwritten below when the level lookup or the input
                    // row supplies stored character settings.
                    txtFile.Text = "All";
                    txtFileProject.Text = "All";
                    int iGenoTmplID = 0;
                    string sGenoTmplDesc = string.Empty;
                    // Two slots let a later template lookup send the correspondence query in the
                    // same GetData call. The code then expects that second result in Tables[1].
                    oParams = new string[2];
                    if (bIsFromDefaultproperties == false)
                    {
                        optionDocumentTemplate.Visible = false;
                        btnDocNumGen.Enabled = true;
                        btnClear.Enabled = true;
                        chkCanChange.Visible = false;
                        int docGenoKey = 0;
                        System.Data.DataTable dtDistinct = new DataTable();
                        if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                        {
                            // TryParse leaves iDocGenoKey at 0 for a blank or non-numeric value,
                            // and a key of 0 skips the level settings lookup entirely.
                            int.TryParse(oDsInput.Tables[0].Rows[0]["DOCUMENT_GENEALOGYID"].ToString(), out iDocGenoKey);
                        }
                        if (iDocGenoKey > 0)
                        {
                            // The ISNULL wrappers give 0 for missing flags and 'ALL' for missing
                            // character settings. The non-empty checks below therefore pass
                            // whenever a level row exists.
                            oParams[0] = "*,select  DP_LEVEL_DOC.GENO_KEY,ISNULL(DP_LEVEL_DOC.USE_FILE_PROJECT,0) AS USE_FILE_PROJECT, ISNULL(DP_LEVEL_DOC.USE_FILE,0) AS USE_FILE,ISNULL(DP_LEVEL_DOC.CHARACTERS_FILE_PROJECT,'ALL') AS CHARACTERS_FILE_PROJECT, ISNULL(DP_LEVEL_DOC.CHARACTERS_FILE,'ALL') AS CHARACTERS_FILE ,ISNULL(DP_LEVEL_DOC.SELECT_DOCUMENT_TEMPLATE,0)AS SELECT_DOCUMENT_TEMPLATE,ISNULL(DP_LEVEL_DOC.CAN_CHANGE_NUM_LOGIC,0)AS CAN_CHANGE_NUM_LOGIC from  DP_LEVEL_DOC where DP_LEVEL_DOC.GENO_KEY=" + iDocGenoKey.ToString();
                            iRet = oTools.GetData(oTools.Native, oParams, ref dsGenoLevel, ref sErr);
                            if (iRet != -1 && dsGenoLevel.Tables.Count > 0 && dsGenoLevel.Tables[0].Rows.Count > 0)
                            {

                                // When USE_FILE_PROJECT is 1, the project-characters option is
                                // checked and the generate and clear buttons are disabled. For
                                // example, USE_FILE_PROJECT=1 with USE_FILE=0 checks
                                // optChatProject, unchecks optCharFileName and disables both
                                // buttons.
                                if (dsGenoLevel.Tables[0].Rows[0]["USE_FILE_PROJECT"].ToString() != string.Empty)
                                {
                                    int iUseFilePrj;
                                    int.TryParse(dsGenoLevel.Tables[0].Rows[0]["USE_FILE_PROJECT"].ToString(), out iUseFilePrj);
                                    if (iUseFilePrj == 1)
                                    {
                                        optChatProject.Checked = true;
                                        btnDocNumGen.Enabled = false;
                                        btnClear.Enabled = false;
                                    }
                                    else
                                    {
                                        optChatProject.Checked = false;
                                    }
                                }

                                if (dsGenoLevel.Tables[0].Rows[0]["CHARACTERS_FILE_PROJECT"].ToString() != string.Empty)
                                {
                                    txtFileProject.Text = dsGenoLevel.Tables[0].Rows[0]["CHARACTERS_FILE_PROJECT"].ToString();
                                }


                                // USE_FILE is handled the same way for the file-name option. Both
                                // flags may be 1, in which case both options end up checked.
                                if (dsGenoLevel.Tables[0].Rows[0]["USE_FILE"].ToString() != string.Empty)
                                {
                                    int iUseFile;
                                    int.TryParse(dsGenoLevel.Tables[0].Rows[0]["USE_FILE"].ToString(), out iUseFile);
                                    if (iUseFile == 1)
                                    {
                                        optCharFileName.Checked = true;
                                        btnDocNumGen.Enabled = false;
                                        btnClear.Enabled = false;
                                    }
                                    else
                                    {
                                        optCharFileName.Checked = false;
                                    }
                                }

                                if (dsGenoLevel.Tables[0].Rows[0]["CHARACTERS_FILE"].ToString() != string.Empty)
                                {
                                    txtFile.Text = dsGenoLevel.Tables[0].Rows[0]["CHARACTERS_FILE"].ToString();
                                }
                            }
                            // This fallback runs even when the level lookup returned no rows. In
                            // that case neither use-file option is checked, and generate-for-all
                            // becomes the default.
                            if (optCharFileName.Checked == false && optChatProject.Checked == false)
                                optGenearateForAll.Checked = true;

                            // Slot 0 is emptied once the level lookup is done. Each later query
                            // assigns it again before calling GetData.
                            oParams[0] = string.Empty;
                        }

                        if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                        {
                            if (oDsInput.Tables[0].Rows[0]["GENO_TYPE"].ToString() != string.Empty)
                            {
                                // GENO_TYPE is parsed into the member iCorrespondence. A value of
                                // 1 adds the SYS_CONFIG template query to the lookups below.
                                int.TryParse(oDsInput.Tables[0].Rows[0]["GENO_TYPE"].ToString(), out iCorrespondence);
                                dtDistinct = new DataTable();
                                // A genealogy key is taken only when all input rows share one
                                // DOCUMENT_GENEALOGYID. For example, rows with 7 and 7 give one
                                // distinct row, so docGenoKey and iGenoKey become 7. Rows with 7
                                // and 9 give two distinct rows, so docGenoKey stays 0 and the else
                                // branch below runs.
                                dtDistinct = new DataView(oDsInput.Tables[0]).ToTable(true, "DOCUMENT_GENEALOGYID");
                                if (dtDistinct != null && dtDistinct.Rows.Count == 1)
                                {
                                    int.TryParse(dtDistinct.Rows[0]["DOCUMENT_GENEALOGYID"].ToString(), out docGenoKey);
                                    iGenoKey = docGenoKey;
                                }
                            }
                            if (oDsInput.Tables[0].Rows[0]["CORRESPONDENCE_TYPE"].ToString() != string.Empty)
                            {
                                // The lookup runs only when the first input row has a
                                // CORRESPONDENCE_TYPE value, and its result lands in the member
                                // sCoresType.
                                this.GetUniqueMapVal("CORRESPONDENCE_TYPE", ref sCoresType);
                            }

                            if (docGenoKey > 0)
                            {
                                // Slot 0 fetches the template linked to the genealogy level. Slot
                                // 1 is filled only for correspondence, with the template
                                // configured in SYS_CONFIG.
                                oParams[0] = "*,SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC,DD.CAN_CHANGE_NUM_LOGIC  FROM NGEN_TEMPLATE_MASTER  TM  inner join DP_LEVEL_DOC DD on TEMPLATE_ID=DOC_NUM_TMPL_ID  WHERE DD.GENO_KEY=" + docGenoKey.ToString();
                                if (iCorrespondence == 1)
                                {
                                    oParams[1] = "*,SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC  FROM NGEN_TEMPLATE_MASTER  INNER JOIN SYS_CONFIG ON CORR_NUM_TEMPLATE=TEMPLATE_ID ";
                                }

                                iRet = oTools.GetData(oTools.Native, oParams, ref dsTemplateMaster, ref sErr);
                                // Here only a return of 1 counts as success, whereas the level
                                // lookup above accepted any value other than -1.
                                if (iRet == 1)
                                {
                                    if (dsTemplateMaster != null && dsTemplateMaster.Tables.Count > 0)
                                    {
                                        if (dsTemplateMaster.Tables[0].Rows.Count > 0)
                                        {

                                            // A stored CAN_CHANGE_NUM_LOGIC of 0 disables generate
                                            // and clear. This value is also left in iCanChange for
                                            // the final lock near the end of the method.
                                            if (dsTemplateMaster.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString() != string.Empty && dsTemplateMaster.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString() != string.Empty)
                                            {
                                                int.TryParse(dsTemplateMaster.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCanChange);
                                                if (iCanChange == 0)
                                                {
                                                    btnDocNumGen.Enabled = false;
                                                    btnClear.Enabled = false;
                                                }
                                            }
                                            // The level template is preferred. The correspondence
                                            // template from Tables[1] is used only when the level
                                            // query returned no rows and iCorrespondence is 1.
                                            if (dsTemplateMaster.Tables[0].Rows[0]["TMPL_ID"].ToString() != string.Empty && dsTemplateMaster.Tables[0].Rows[0]["TMPL_DESC"].ToString() != string.Empty)
                                            {
                                                int.TryParse(dsTemplateMaster.Tables[0].Rows[0]["TMPL_ID"].ToString(), out iGenoTmplID);
                                                sGenoTmplDesc = dsTemplateMaster.Tables[0].Rows[0]["TMPL_DESC"].ToString();
                                            }
                                        }
                                        else if (iCorrespondence == 1 && dsTemplateMaster.Tables.Count > 1 && dsTemplateMaster.Tables[1].Rows.Count > 0)
                                        {
                                            if (dsTemplateMaster.Tables[1].Rows[0]["TMPL_ID"].ToString() != string.Empty && dsTemplateMaster.Tables[1].Rows[0]["TMPL_DESC"].ToString() != string.Empty)
                                            {
                                                int.TryParse(dsTemplateMaster.Tables[1].Rows[0]["TMPL_ID"].ToString(), out iGenoTmplID);
                                                sGenoTmplDesc = dsTemplateMaster.Tables[1].Rows[0]["TMPL_DESC"].ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a single genealogy key, only the correspondence template
                                // is looked up. It goes into dsDoc, so dsTemplateMaster stays
                                // empty unless the order lookup below fills it.
                                if (iCorrespondence == 1)
                                {
                                    oParams[0] = "*,SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC  FROM NGEN_TEMPLATE_MASTER  INNER JOIN SYS_CONFIG ON CORR_NUM_TEMPLATE=TEMPLATE_ID ";
                                    iRet = oTools.GetData(oTools.Native, oParams, ref dsDoc, ref sErr);
                                    if (iRet != -1)
                                    {
                                        if (dsDoc != null && dsDoc.Tables.Count > 0 && dsDoc.Tables[0].Rows.Count > 0)
                                        {
                                            // A blank TMPL_ID leaves iGenoTmplID at 0, and then
                                            // nothing is shown in txtTemplate.
                                            if (dsDoc.Tables[0].Rows[0]["TMPL_ID"].ToString().Length > 0)
                                            {
                                                int.TryParse(dsDoc.Tables[0].Rows[0]["TMPL_ID"].ToString(), out iGenoTmplID);
                                                sGenoTmplDesc = dsDoc.Tables[0].Rows[0]["TMPL_DESC"].ToString();
                                            }
                                        }
                                    }
                                }

                            }
                            // For correspondence the template is shown straight away. An id of 0
                            // leaves txtTemplate unchanged.
                            if (iCorrespondence == 1)
                            {
                                if (iGenoTmplID > 0)
                                {
                                    txtTemplate.Tag = iGenoTmplID;
                                    txtTemplate.Text = sGenoTmplDesc;
                                }
                            }

                            iOrderID = -1;
                            dtDistinct = new DataTable();
                            // The distinct PROJECT_ID count picks one of three cases: several
                            // projects, exactly one project with a positive id, or no usable
                            // project.
                            dtDistinct = new DataView(oDsInput.Tables[0]).ToTable(true, "PROJECT_ID");
                            if (dtDistinct != null && dtDistinct.Rows.Count == 1)
                            {
                                int.TryParse(dtDistinct.Rows[0]["PROJECT_ID"].ToString(), out iOrderID);
                            }
                            
                            // With input rows from more than one project, the project-based and
                            // all-task options are disabled. The file-name option is forced on,
                            // and its click handling is run directly.
                            if (dtDistinct != null && dtDistinct.Rows.Count > 1)
                            {
                                optChatProject.Enabled = false;
                                optGenearateForAll.Enabled = false;
                                optGenerateAndUseForAll.Enabled = false;
                                optCharFileName.Checked = true;
                                ClickoptCharFileName();
                            }
                            else if (dtDistinct != null && dtDistinct.Rows.Count == 1 && iOrderID > 0)
                            {
                                // The Tag holds the numeric project id, and the Text holds the
                                // project number from the first input row.
                                txtOrderID.Tag = iOrderID;
                                txtOrderID.Text = oDsInput.Tables[0].Rows[0]["PROJECT_NO"].ToString();
                                // Correspondence keeps the template chosen earlier. Other types
                                // look up the order's template instead.
                                if (iCorrespondence == 1)
                                {
                                    txtTemplate.Tag = iGenoTmplID;
                                    txtTemplate.Text = sGenoTmplDesc;
                                }
                                else
                                {
                                    oParams = new string[2];
                                    // Slot 0 reads the template from the order type, and slot 1
                                    // reads the project template of the order's genealogy level.
                                    // The code reads their results from Tables[0] and Tables[1].
                                    oParams[0] = "*,  SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC  FROM NGEN_TEMPLATE_MASTER  TM   INNER JOIN ORDER_TYPE OD ON  TM.TEMPLATE_ID=OD.DOC_NUM_TEMPLATE_ID   WHERE OD.ORDER_ID=" + iOrderID.ToString();
                                    oParams[1] = "*, SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC  FROM NGEN_TEMPLATE_MASTER  TM  INNER JOIN DP_LEVEL_PROJECT DP ON TEMPLATE_ID=PROJECT_NUM_TMPL_ID  INNER JOIN ORDER_MASTER OM ON OM.GENO_KEY=DP.GENO_KEY  WHERE OM.ORDER_ID=" + iOrderID.ToString();

                                    // With a successful call, the level template found earlier is
                                    // handled in one of three ways. It is replaced when Tables[0]
                                    // has exactly one row. It is cleared when Tables[0] has
                                    // several rows, so nothing is shown. It is replaced from
                                    // Tables[1] when Tables[0] is empty and Tables[1] has a row.
                                    iRet = oTools.GetData(oTools.Native, oParams, ref dsTemplateMaster, ref sErr);
                                    if (iRet == 1)
                                    {
                                        if (dsTemplateMaster != null && dsTemplateMaster.Tables.Count > 0 && dsTemplateMaster.Tables[0].Rows.Count > 0)
                                        {
                                            if (dsTemplateMaster.Tables[0].Rows.Count == 1)
                                            {
                                                if (dsTemplateMaster.Tables[0].Rows[0]["TMPL_ID"].ToString() != string.Empty && dsTemplateMaster.Tables[0].Rows[0]["TMPL_DESC"].ToString() != string.Empty)
                                                {
                                                    int.TryParse(dsTemplateMaster.Tables[0].Rows[0]["TMPL_ID"].ToString(), out iGenoTmplID);
                                                    sGenoTmplDesc = dsTemplateMaster.Tables[0].Rows[0]["TMPL_DESC"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                // For example, two matching order-type templates set
                                                // the id to 0, so the check below leaves txtTemplate
                                                // empty.
                                                iGenoTmplID = 0;
                                                sGenoTmplDesc = string.Empty;
                                            }
                                        }
                                        else if (dsTemplateMaster != null && dsTemplateMaster.Tables.Count > 0 && dsTemplateMaster.Tables[1].Rows.Count > 0)
                                        {
                                            if (dsTemplateMaster.Tables[1].Rows[0]["TMPL_ID"].ToString() != string.Empty && dsTemplateMaster.Tables[1].Rows[0]["TMPL_DESC"].ToString() != string.Empty)
                                            {
                                                int.TryParse(dsTemplateMaster.Tables[1].Rows[0]["TMPL_ID"].ToString(), out iGenoTmplID);
                                                sGenoTmplDesc = dsTemplateMaster.Tables[1].Rows[0]["TMPL_DESC"].ToString();
                                            }
                                        }
                                        if (iGenoTmplID > 0)
                                        {
                                            txtTemplate.Tag = iGenoTmplID;
                                            txtTemplate.Text = sGenoTmplDesc;
                                        }
                                    }
                                }
                            }
                            else if (dtDistinct != null && dtDistinct.Rows.Count <= 1 && iOrderID <= 0)
                            {
                                if (iGenoTmplID > 0)
                                {
                                    txtTemplate.Tag = iGenoTmplID;
                                    txtTemplate.Text = sGenoTmplDesc;
                                }
                                optChatProject.Enabled = false;
                                txtFileProject.Enabled = false;
                            }

                            // The order queries do not select CAN_CHANGE_NUM_LOGIC, so the
                            // Columns.Contains test prevents reading a column that is not there.
                            if (dsTemplateMaster != null)
                            {
                                if (dsTemplateMaster.Tables.Count > 0)
                                {
                                    if (dsTemplateMaster.Tables[0].Rows.Count > 0)
                                    {
                                        if (dsTemplateMaster.Tables[0].Columns.Contains("CAN_CHANGE_NUM_LOGIC"))
                                        {
                                            if (dsTemplateMaster.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString() != string.Empty && dsTemplateMaster.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString() != string.Empty)
                                            {
                                                int.TryParse(dsTemplateMaster.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCanChange);
                                                // Unlike the check above, this one disables the
                                                // buttons only when a template is actually shown.
                                                if (iCanChange == 0 && txtTemplate.Text != string.Empty)
                                                {
                                                    btnDocNumGen.Enabled = false;
                                                    btnClear.Enabled = false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (bIsFromDefaultproperties)
                    {
                        // The default-properties path starts with generate, clear and the all-task
                        // options unavailable. Only the character options and their text fields
                        // stay editable. The order field is hidden, and both character options
                        // start unchecked until the input row sets them.
                        pnNumberingOptions.Location = new System.Drawing.Point(1, 5);
                        pnlSheetNo.Visible = false;
                        DataSet dsTemp = null;
                        string sErrMsg = string.Empty;
                        label3.Enabled = true;
                        btnDocNumGen.Enabled = false;
                        btnClear.Enabled = false;
                        optGenearateForAll.Visible = false;
                        optClientGenerateAndUseForAll.Visible = false;
                        optGenerateAndUseForAll.Visible = false;
                        chkCanChange.Enabled = false;
                        optChatProject.Enabled = true;
                        optCharFileName.Enabled = true;
                        txtFile.Enabled = true;
                        txtFileProject.Enabled = true;
                        txtOrderID.Enabled = false;
                        label20.Enabled = false;
                        optChatProject.Checked = false;
                        optCharFileName.Checked = false;
                        label20.Visible = false;
                        txtOrderID.Visible = false;
                        optCharFileName.Enabled = true;
                        optChatProject.Enabled = true;
                        int iProjectNumTmplID;
                        int iProjectUseFilePrj;
                        int iProjectUsefile;
                        int iProjectDocUse;
                        int iProjectChangeLogic;
                        if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                        {
                            // The settings in the input row are read only when the form is not
                            // opened from a project. Otherwise the control states set above stay
                            // as they are.
                            if (bCalledFromProject)
                            {
                            }
                            else
                            {
                                // Here the correspondence flag comes from GENO_CORRES, not from
                                // GENO_TYPE as on the per-document path.
                                if (oDsInput.Tables[0].Rows[0]["GENO_CORRES"].ToString() != string.Empty)
                                    int.TryParse(oDsInput.Tables[0].Rows[0]["GENO_CORRES"].ToString(), out iCorrespondence);
                                if (oDsInput.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString() != string.Empty)
                                {
                                    int.TryParse(oDsInput.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out iProjectNumTmplID);
                                    // Only the template description is looked up by its id.
                                    // txtTemplate.Tag is not set on this path.
                                    oParams[0] = "*,Select TEMPLATE_DESC AS TMPL_DESC from NGEN_TEMPLATE_MASTER where TEMPLATE_ID = " + iProjectNumTmplID.ToString();
                                    iRet = oTools.GetData(oTools.Native, oParams, ref dsTemp, ref sErrMsg);
                                    if (iRet == 1 && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                                        txtTemplate.Text = dsTemp.Tables[0].Rows[0]["TMPL_DESC"].ToString();
                                }

                                // Each flag below follows the same rule. A value of 1 checks its
                                // control, and any other parsed value unchecks it. An empty value
                                // leaves the state set at the start of this path.
                                if (oDsInput.Tables[0].Rows[0]["USE_FILE_PROJECT"].ToString() != string.Empty)
                                {
                                    int.TryParse(oDsInput.Tables[0].Rows[0]["USE_FILE_PROJECT"].ToString(), out iProjectUseFilePrj);
                                    if (iProjectUseFilePrj == 1)
                                        optChatProject.Checked = true;
                                    else
                                        optChatProject.Checked = false;
                                }
                                if (oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE_PROJECT"].ToString() != string.Empty)
                                {
                                    txtFileProject.Text = oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE_PROJECT"].ToString();
                                }
                                if (oDsInput.Tables[0].Rows[0]["USE_FILE"].ToString() != string.Empty)
                                {
                                    int.TryParse(oDsInput.Tables[0].Rows[0]["USE_FILE"].ToString(), out iProjectUsefile);
                                    if (iProjectUsefile == 1)
                                        optCharFileName.Checked = true;
                                    else
                                        optCharFileName.Checked = false;
                                }
                                if (oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE"].ToString() != string.Empty)
                                {
                                    txtFile.Text = oDsInput.Tables[0].Rows[0]["CHARACTERS_FILE"].ToString();
                                }
                                if (oDsInput.Tables[0].Rows[0]["SELECT_DOCUMENT_TEMPLATE"].ToString() != string.Empty)
                                {
                                    int.TryParse(oDsInput.Tables[0].Rows[0]["SELECT_DOCUMENT_TEMPLATE"].ToString(), out iProjectDocUse);
                                    if (iProjectDocUse == 1)
                                        optionDocumentTemplate.Checked = true;
                                    else
                                        optionDocumentTemplate.Checked = false;
                                }

                                if (oDsInput.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString() != string.Empty)
                                {
                                    int.TryParse(oDsInput.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iProjectChangeLogic);
                                    if (iProjectChangeLogic == 1)
                                        chkCanChange.Checked = true;
                                    else
                                        chkCanChange.Checked = false;
                                }

                                // A non-empty order number makes the project-based options
                                // editable again.
                                if (txtOrderID.Text != string.Empty)
                                {
                                    txtFileProject.Enabled = true;
                                    optChatProject.Enabled = true;
                                }
                                // A shown template takes priority over the character options. For
                                // example, with DOC_NUM_TMPL_ID found, chkCanChange becomes
                                // editable, while both character options and both text fields are
                                // locked.
                                if (txtTemplate.Text != string.Empty)
                                {
                                    chkCanChange.Enabled = true;
                                    optChatProject.Enabled = false;
                                    optCharFileName.Enabled = false;
                                    txtFile.Enabled = false;
                                    txtFileProject.Enabled = false;
                                }
                            }
                        }

                        LevelSecurity oLevelSecurity = new LevelSecurity(ref oTools);

                        // SetAdminAccess only ever sets IsAdminUser to true. A user without admin
                        // or Delete rights on the genealogy level gets Apply and OK disabled.
                        SetAdminAccess();
                        if (IsAdminUser)
                        {
                            btnApply.Enabled = true;
                            btnOKClose.Enabled = true;
                        }
                        else
                        {
                            btnApply.Enabled = false;
                            btnOKClose.Enabled = false;
                        }
                    }
                    try
                    {
                        // Both lookups write to iRet, so only the second result is kept. An
                        // exception here shows its raw message and lets the rest of the load
                        // continue.
                        iRet = GetOrderNo(ref sErr);
                        iRet=GetSystemCode(ref sErr);
                    }
                    catch (Exception Ex)
                    {
                        System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    // The task path defaults every tab to generating a new number for all tasks
                    // and sets the option captions in code.
                    this.optGenearateForAll.Checked = true;
                    this.chkSheetNo.Text = "Sheet Number             ";
                    this.optClientGenearateForAll.Checked = true;
                    this.optVenderGenearateForAll.Checked = true;
                    this.optGenearateForAll.Text = "Generate new number for all tasks";
                    this.optGenerateAndUseForAll.Text = "Generate one new number and use it for all tasks";
                    this.optClientGenearateForAll.Text = "Generate new number for all tasks";
                    this.optClientGenerateAndUseForAll.Text = "Generate one new number and use it for all tasks";
                    this.optVenderGenearateForAll.Text = "Generate new number for all tasks";
                    this.optVenderGenerateAndUseForAll.Text = "Generate one new number and use it for all tasks";
                    this.optionDocumentTemplate.Visible = false;
                    this.chkSheetNo.Checked = false;
                    if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                    {
                        if (oDsInput.Tables[0].Rows[0]["PROJECT_NO"].ToString() != string.Empty)
                        {
                            txtOrderID.Text = oDsInput.Tables[0].Rows[0]["PROJECT_NO"].ToString();
                            // The same project number and id are copied to the document, client
                            // and vendor tabs. Convert.ToInt32 throws on a non-numeric PROJECT_ID,
                            // which ends the load in the outer handler.
                            if (oDsInput.Tables[0].Rows[0]["PROJECT_ID"].ToString().Length > 0)
                                txtOrderID.Tag = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["PROJECT_ID"].ToString());
                            txtClientProjectID.Text = oDsInput.Tables[0].Rows[0]["PROJECT_NO"].ToString();
                            if (oDsInput.Tables[0].Rows[0]["PROJECT_ID"].ToString().Length > 0)
                                txtClientProjectID.Tag = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["PROJECT_ID"].ToString());
                            txtVenderOrderNo.Text = oDsInput.Tables[0].Rows[0]["PROJECT_NO"].ToString();
                            if (oDsInput.Tables[0].Rows[0]["PROJECT_ID"].ToString().Length > 0)
                                txtVenderOrderNo.Tag = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["PROJECT_ID"].ToString());
                        }
                        // iTabOrderforTask values 0, 1 and 2 select the document, client and
                        // vendor tab. Any other value keeps the current tab.
                        if (iTabOrderforTask == 0)
                            this.tbDocumentNumber.SelectedTab = this.tbDocNumber;
                        if (iTabOrderforTask == 1)
                            this.tbDocumentNumber.SelectedTab = this.tbClientDocNo;
                        if (iTabOrderforTask == 2)
                            this.tbDocumentNumber.SelectedTab = this.tbVenderDocNo;
                    }
                    try
                    {
                        iRet = GetOrderNo(ref sErr);
                        // The task path runs CheckAreaAndSystemCode where the document path runs
                        // GetSystemCode. Exceptions are again shown without stopping the load.
                        iRet = CheckAreaAndSystemCode(ref sErr);
                    }
                    catch (Exception Ex)
                    {
                        System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }

                // Everything from here runs after whichever path was taken.
                LoadAdvanceNumberingValues();
                CWEIManager oCWEIManager = null;
                object oApp = null;
                string sErrmsg = string.Empty;
                oCWEIManager = new CWEIManager(ref oTools);
                oApp = this;
                sErrmsg = "";

                // The initialisation is passed the running assembly's module name, this form's
                // name and the form itself as oApp.
                oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oApp, ref sErrmsg);
                // These rules can undo earlier disabling. For example, a level with both use-file
                // flags at 0 and CAN_CHANGE_NUM_LOGIC 0 first checks generate-for-all and disables
                // generate and clear. This block then enables both buttons again.
                if (optGenearateForAll.Checked == true)
                {
                    btnDocNumGen.Enabled = true;
                    btnClear.Enabled = true;
                }
                if (optGenerateAndUseForAll.Checked == true)
                {
                    btnDocNumGen.Enabled = true;
                    btnClear.Enabled = true;
                }
                // iCanChange holds the last CAN_CHANGE_NUM_LOGIC value parsed on the per-document
                // path. A value of 0 with a shown template locks all character options.
                if (iCanChange == 0 && txtTemplate.Text.Trim().Length > 0)
                {
                    optCharFileName.Enabled = false;
                    optChatProject.Enabled = false;
                    txtFileProject.Enabled = false;
                    txtFile.Enabled = false;
                }
                // This is the last step of the load, so it hides Apply whatever state the paths
                // left it in.
                if (bFromDocProps)
                    btnApply.Visible = false;
            }
            catch (Exception ex)
            {
                // Same pattern as the OK-close handler: logging failures are ignored, and the
                // catalogue message is always shown.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }

                MessageBox.Show(MsgManager.GetMessage("M_4277"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        /// <summary>
        /// A new CSecurity is stored in the oCsecurity member on every call. The genealogy key is
        /// read from GENO_KEY, not DOCUMENT_GENEALOGYID. IsAdminUser becomes true for a system
        /// admin, or for a user with Delete access on the genealogy level of the object type named
        /// by eObject. The method never sets IsAdminUser to false. Any exception is swallowed and
        /// leaves the flag as it was.
        /// </summary>
        private void SetAdminAccess()
        {
            this.oCsecurity = new CSecurity(ref oTools);
            bool bret = false;
            string sErr = string.Empty;
            try
            {
                string sSecCode = string.Empty;
                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                {                  
                    // Without an input row, iGenoKey keeps whatever value the load handler gave
                    // it.
                    Int32.TryParse(oDsInput.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                }
                LevelSecurity oLevelSecurity = new LevelSecurity(ref oTools);
                // A return of 1 grants admin rights at once, and none of the object-level checks
                // below run.
                if (oLevelSecurity.GetAdminAccess(oTools.LoginName, ref sSecCode) == 1)
                    IsAdminUser = true;
                else if (eObject.ToString() == "Document")
                {
                    // The object type is matched by the string form of eObject. A name that
                    // matches none of the listed strings leaves bret false, so only the admin
                    // check above can grant access.
                    bret = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, iGenoKey, oTools.LoginName, CSecurity.SecurityAccess.Delete, ref sErr);
                }
                else if (eObject.ToString() == "Project")
                {
                    bret = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Project, iGenoKey, oTools.LoginName, CSecurity.SecurityAccess.Delete, ref sErr);
                }
                else if (eObject.ToString() == "Part")
                {
                    bret = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Parts, iGenoKey, oTools.LoginName, CSecurity.SecurityAccess.Delete, ref sErr);
                }
                else if (eObject.ToString() == "Task")
                {
                    bret = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Tasks, iGenoKey, oTools.LoginName, CSecurity.SecurityAccess.Delete, ref sErr);
                }
                else if (eObject.ToString() == "ProductStructrue")
                {
                    bret = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.ProductStructure, iGenoKey, oTools.LoginName, CSecurity.SecurityAccess.Delete, ref sErr);
                }
                // Delete access on the genealogy level is treated the same as admin access for
                // this form's Apply and OK buttons.
                if (bret == true)
                {
                    IsAdminUser = true;
                }
            }
            catch { }
        }
    }
}
#endregion
#endregion
