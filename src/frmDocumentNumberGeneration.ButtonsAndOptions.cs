/*
 * Runs the buttons and option clicks of the document-number form: choosing a numbering template
 * for the main, client and vendor document numbers, clearing a template, and switching between
 * file-name and template naming. A template comes either from NumberGen.Get_Template for the
 * project object (or the correspondence object), or from a DocGen dialog that receives a one-row
 * DOC_INFO DataSet built from txtOrderID. Before a template is chosen or cleared, the handlers
 * call one of three clearing methods. Each one looks in the first table of the shared oDsInput for
 * an already generated number ID and asks the user Yes/No before blanking the number columns and
 * sending the matching update-flag table to NumberGen.Update_Status. A return of 3 means the user
 * said No, and callers then stop or re-check the previous option. Failures go to oTools.ErrorLog
 * instead of a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using WMsg;
using Shared;
using WSecurity;
using Nucleus_GateWay;
using NumberGenerator;

using LevelManager;

namespace Document
{
    public partial class frmDocumentNumberGeneration : Form
    {
        /// <summary>
        /// Picks the main document-number template. In task mode (iTaskOptions 1) it first offers
        /// to clear an already generated number and stops if the user declines. The template source
        /// is then chosen in this order: correspondence mode, no order (sOrderNo "-2" or empty),
        /// and otherwise the order's project. In the last case the DocGen dialog is used when the
        /// project has document-number templates, and the project-level NumberGen template is used
        /// when it has none.
        /// </summary>
        private void btnDocNumGen_Click(object sender, EventArgs e)
        {
            int iObject = -1;
            int iId = -1;
            int iRet = -1;
            string sName = string.Empty;
            string sDesc = string.Empty;
            string sErr = string.Empty;
            try
            {
                if (iTaskOptions == 1)
                {
                    // A result of -1 means the clearing method caught an exception; it is only
                    // logged and the handler carries on. A result of 1 or 2 also carries on.
                    iRet = DocNumberClearing(ref sErr);

                    if (iRet == -1)
                    {
                        try
                        {
                            oTools.ErrorLog(sErr.ToString(), sErr, "DocNumberClearing", this.Name, "Document");
                        }
                        catch
                        {
                        }

                    }

                    // 3 is the clearing method's answer when the user chose No, so the existing
                    // number and template stay untouched.
                    if (iRet == 3)
                    {
                        return;
                    }
                }

                if (iCorrespondence == 1)
                {

                    // Correspondence documents take the template registered for the
                    // CORRESPONDENCE_ID object; Get_Template fills iId, sName and sDesc through
                    // ref.
                    NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);

                    iObject = Convert.ToInt32(NucleusEnumerators.Nucleus_Objects.CORRESPONDENCE_ID);

                    iRet = oNumGen.Get_Template(iObject, ref iId, ref sName, ref sDesc);

                    // The lookup counts as failed only when the id is still negative and the name
                    // is empty. Because iId starts at -1, a call that sets neither value lands
                    // here. The throw goes to the outer catch, so txtTemplate keeps its previous
                    // value.
                    if (iId < 0 && sName == "")
                    {
                        throw new Exception();
                    }

                    // The id goes into Tag and the display name into Text; the handler's last step
                    // tests Text to decide which naming controls to lock.
                    txtTemplate.Tag = iId;
                    txtTemplate.Text = sName.ToString();
                }

                else if (sOrderNo == "-2" || sOrderNo == "")
                {

                    // Reached when sOrderNo is "-2" or empty, meaning no order is attached, so the
                    // template defined for the PROJECT object is used.
                    NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);

                    iObject = Convert.ToInt32(NucleusEnumerators.Nucleus_Objects.PROJECT);

                    iRet = oNumGen.Get_Template(iObject, ref iId, ref sName, ref sDesc);

                    if (iId < 0 && sName == "")
                    {
                        throw new Exception();
                    }

                    txtTemplate.Tag = iId;
                    txtTemplate.Text = sName.ToString();

                }

                else
                {

                    // Project details are read only when txtOrderID.Tag parses to a positive id.
                    // Otherwise bFromProjectType and bHasProjectType keep whatever values those
                    // form fields already hold.
                    if (txtOrderID.Tag != null && oTools.ConvertToInt(txtOrderID.Tag.ToString()) > 0)
                    {
                        String sProjSQL = String.Empty;
                        string sMessage = string.Empty;
                        DataSet dsproj = new DataSet();

                        // Only the base project type id and the last document template id are
                        // requested from GetProjectDetails.
                        List<NucleusEnumerators.Project.ProjectProperties> olstProjectProperties = new List<NucleusEnumerators.Project.ProjectProperties>();
                        cProject oObject = new cProject(ref oTools);

                        olstProjectProperties.Add(NucleusEnumerators.Project.ProjectProperties.BASE_PRJ_TYPE_ID);
                        olstProjectProperties.Add(NucleusEnumerators.Project.ProjectProperties.LAST_DOC_TMPL_ID);

                        // Any result other than PASS raises an exception with the returned
                        // message. This sits outside the inner try, so the outer catch logs it and
                        // the template stays as it was.
                        if (!(oObject.GetProjectDetails(oTools.ConvertToInt(txtOrderID.Tag.ToString()), oTools.LoginName, ref dsproj, olstProjectProperties, ref sMessage) == NucleusEnumerators.ReturnCode_Nucleus.PASS))
                        {
                            throw new Exception(sMessage);
                        }


                        // bFromProjectType is only ever set to true here, never reset to false.
                        if (dsproj != null && dsproj.Tables.Count > 0 && dsproj.Tables[0].Rows.Count > 0)
                        {
                            bFromProjectType = true;
                        }

                        // bHasProjectType needs more than one table and a DOC_NUM_TEMPLATES table
                        // with rows; it decides between the DocGen dialog and the NumberGen
                        // fallback below.
                        if (dsproj != null && dsproj.Tables.Count > 1 && dsproj.Tables["DOC_NUM_TEMPLATES"].Rows.Count > 0)
                        {
                            bHasProjectType = true;
                        }
                        else
                            bHasProjectType = false;
                    }
                  
                    // Any failure in this block is turned into a new bare exception after its
                    // message is stored in sDesc. The outer catch then logs that new exception,
                    // not the original.
                    try
                    {
                        // The DLL check comes before both the dialog and the fallback. If
                        // DocGen.dll is missing from ApplicationPath, no template is set for an
                        // order, even when the project has no templates.
                        if (!System.IO.File.Exists(oTools.ApplicationPath + "\\DocGen.dll"))
                        {
                            throw new Exception();
                        }

                        // DOC_INFO is the single-row input that the DocGen dialog receives: order
                        // id, order number and an optional genealogy string.
                        DataSet dsDocInfo = new DataSet();

                        dsDocInfo.Tables.Add("DOC_INFO");

                        dsDocInfo.Tables[0].Columns.Add("ORDER_ID", typeof(int));
                        dsDocInfo.Tables[0].Columns.Add("ORDER_NO", typeof(string));
                        dsDocInfo.Tables[0].Columns.Add("GENEALOGY_STRING", typeof(string));

                        dsDocInfo.AcceptChanges();

                        DataRow dr = dsDocInfo.Tables[0].NewRow();

                        // ORDER_ID is an int column, so the Tag string is converted when it is
                        // stored; for example, a Tag of "123" is stored as 123. When Tag is null
                        // the row is added with these columns left DBNull.
                        if (txtOrderID.Tag != null)
                        {
                            dr["ORDER_ID"] = txtOrderID.Tag.ToString();
                            dr["ORDER_NO"] = txtOrderID.Text.ToString();
                        }

                        LevelTools oLevelTool = new LevelTools(ref oTools);

                        // The genealogy is passed only when all input rows share one
                        // DOCUMENT_GENEALOGYID. The distinct view has one row per id value. With
                        // rows for ids 7, 7 and 7 it has one row, and the first input row's
                        // DOCUMENT_GENEALOGY is used. With ids 7 and 8 it has two rows, and the
                        // column stays DBNull.
                        if (oDsInput.Tables[0].Columns.Contains("DOCUMENT_GENEALOGYID"))
                        {
                            DataTable dt = new DataTable();

                            dt = new DataView(oDsInput.Tables[0]).ToTable(true, new string[] { "DOCUMENT_GENEALOGYID"});
                            if (dt != null && dt.Rows.Count == 1)
                                dr["GENEALOGY_STRING"] = oDsInput.Tables[0].Rows[0]["DOCUMENT_GENEALOGY"];
                        }
                        dsDocInfo.Tables[0].Rows.Add(dr);

                        if (bHasProjectType)
                        {

                            // The dialog works on this form's oDsTemplateDetails through ref; the
                            // chosen template is read from the first row of the dialog's
                            // oDsTemplateDetails after it closes. Here Tag receives the id as a
                            // string, while the NumberGen branches store an int.
                            DocGen.frmDocGen oFrm = new DocGen.frmDocGen(dsDocInfo, ref this.oDsTemplateDetails, true, ref oTools);
                            oFrm.ShowDialog();
                            txtTemplate.Text = oFrm.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_DESC"].ToString();
                            txtTemplate.Tag = oFrm.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_ID"].ToString();
                            if (oFrm != null)
                            {
                                oFrm.Dispose();
                                oFrm = null;
                            }
                        }
                        else if (!bHasProjectType)
                        {
                            // Fallback for an order whose project has no document-number
                            // templates: the same PROJECT-object lookup and failure rule as the
                            // no-order branch.
                            NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);

                            iObject = Convert.ToInt32(NucleusEnumerators.Nucleus_Objects.PROJECT);

                            iRet = oNumGen.Get_Template(iObject, ref iId, ref sName, ref sDesc);

                            if (iId < 0 && sName == "")
                            {
                                throw new Exception();
                            }

                            txtTemplate.Tag = iId;
                            txtTemplate.Text = sName.ToString();

                        }
                    }
                    catch (Exception ex)
                    {
                        sDesc = ex.Message;
                        throw new Exception();
                    }

                }
                // Once a template name is shown, chkCanChange becomes usable and both file-name
                // options and their text boxes are locked, so template naming and file-name naming
                // are not active together; btnClear undoes this.
                if (txtTemplate.Text != string.Empty)
                {
                    chkCanChange.Enabled = true;
                    optChatProject.Enabled = false;
                    optCharFileName.Enabled = false;
                    txtFile.Enabled = false;
                    txtFileProject.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                // Exceptions from every branch end here and are only logged, with no message shown
                // to the user.
                oTools.ErrorLog(ex.ToString(), ex.Message, "btnDocNumGen_Click", this.Name, "Document");
            }

        }

        /// <summary>
        /// Clears the main template. In task mode it first offers to clear an already generated
        /// number, and a No answer (3) leaves everything as is. A -1 result is logged and the clear
        /// still goes ahead. Any exception in this handler is swallowed without logging.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                if (iTaskOptions == 1)
                {
                    int iRet = -1;
                    string sErr = string.Empty;

                    iRet = DocNumberClearing(ref sErr);

                    if (iRet == -1)
                    {
                        try
                        {
                            oTools.ErrorLog(sErr.ToString(), sErr, "DocNumberClearing", this.Name, "Document");
                        }
                        catch
                        {
                        }

                    }

                    if (iRet == 3)
                    {
                        return;
                    }

                }

                // Tag is reset to an empty string, not null, so later reads of
                // txtTemplate.Tag.ToString() still work.
                txtTemplate.Text = "";
                txtTemplate.Tag = "";
                chkCanChange.Enabled = false;

                // Re-opens the file-name options that btnDocNumGen_Click locked once a template
                // was chosen.
                optChatProject.Enabled = true;
                optCharFileName.Enabled = true;
                txtFile.Enabled = true;
                txtFileProject.Enabled = true;

                // The box is checked after being disabled, which leaves it fixed at its checked
                // state until a template is picked again.
                chkCanChange.Checked = true;
            }
            catch
            {
            }

        }

        /// <summary>
        /// Closes the form; an exception raised while closing is logged with a blank method name.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }

            }

       
        }

        /// <summary>
        /// Selects project-based file naming. It turns off template selection and clearing,
        /// unchecks the other three naming options so only this one stays selected, locks
        /// chkCanChange in the checked state, and enables txtFileProject while disabling txtFile.
        /// </summary>
        private void optChatProject_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtTemplate.Enabled)
                    txtTemplate.Enabled = false;

                // btnDocNumGen is disabled only if it is currently enabled, so repeated clicks are
                // harmless.
                if (btnDocNumGen.Enabled)
                    btnDocNumGen.Enabled = false;

                btnClear.Enabled = false;

                optCharFileName.Checked = false;
                optGenearateForAll.Checked = false;
                optGenerateAndUseForAll.Checked = false;

                chkCanChange.Checked = true;
                chkCanChange.Enabled = false;

               
                txtFileProject.Enabled = true;

                // label3 is enabled by both file-name options, so it stays on whichever of the two
                // is picked.
                label3.Enabled = true;
                txtFile.Enabled = false;

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }

            }
        }

        /// <summary>
        /// Delegates to ClickoptCharFileName, which holds the logic and takes no event arguments.
        /// </summary>
        private void optCharFileName_Click(object sender, EventArgs e)
        {
            ClickoptCharFileName();
        }

        /// <summary>
        /// The counterpart of optChatProject_Click for plain file naming: the same locking of
        /// template controls and chkCanChange, but txtFile is enabled and txtFileProject disabled.
        /// </summary>
        private void ClickoptCharFileName()
        {
            try
            {
                if (txtTemplate.Enabled)
                    txtTemplate.Enabled = false;

                if (btnDocNumGen.Enabled)
                    btnDocNumGen.Enabled = false;

                btnClear.Enabled = false;

                // The other three naming options are unchecked by hand so only this one stays
                // selected.
                optChatProject.Checked = false;
                optGenearateForAll.Checked = false;
                optGenerateAndUseForAll.Checked = false;

                chkCanChange.Checked = true;
                chkCanChange.Enabled = false;

                

                txtFile.Enabled = true;

                label3.Enabled = true;
                txtFileProject.Enabled = false;

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }

            }
        }

        /// <summary>
        /// Selects "generate for all" template numbering. It re-enables the template controls,
        /// unchecks the other naming options and, in task mode, turns off sheet numbering and
        /// offers to clear an existing number. If the user declines, the previous "generate and use
        /// for all" option is checked again.
        /// </summary>
        private void optGenearateForAll_Click(object sender, EventArgs e)
        {
            try
            {

                if (!txtTemplate.Enabled)
                    txtTemplate.Enabled = true;

                // btnDocNumGen is enabled here only while the document-template option is checked.
                if (!btnDocNumGen.Enabled && optionDocumentTemplate.Checked)
                    btnDocNumGen.Enabled = true;

                // This is a second route to enabling the button when the form was not opened from
                // default properties. btnClear is enabled only on this route. If the previous line
                // already enabled btnDocNumGen, btnClear is left as it was.
                if (!bIsFromDefaultproperties && !btnDocNumGen.Enabled)
                {
                    btnDocNumGen.Enabled = true;
                    btnClear.Enabled = true;
                }

                optCharFileName.Checked = false;
                optChatProject.Checked = false;
                optGenerateAndUseForAll.Checked = false;

                if (iTaskOptions == 1)
                {

                    int iRet = -1;
                    string sErr = string.Empty;

                    // The sheet-number box is unchecked before the clearing question. Its
                    // CheckedChanged handler therefore disables nuSheetNo even if the user later
                    // declines.
                    chkSheetNo.Checked = false;
                    chkSheetNo.Text = "Sheet Number             ";

                    // Offering to clear is needed because switching modes would otherwise leave
                    // numbers generated under the other mode in oDsInput.
                    iRet = DocNumberClearing(ref sErr);

                    if (iRet == -1)
                    {
                        try
                        {
                            oTools.ErrorLog(sErr.ToString(), sErr, "DocNumberClearing", this.Name, "Document");
                        }
                        catch
                        {
                        }

                    }


                    // A No answer puts the option back on "generate and use for all"; the
                    // chkSheetNo changes made above are not undone here.
                    if (iRet == 3)
                    {
                        optGenerateAndUseForAll.Checked = true;
                    }


                }



            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Mirror of optGenearateForAll_Click for "generate and use for all". In task mode it turns
        /// sheet numbering on with the "Starting Sheet Number" caption, offers to clear the
        /// generated number, and checks "generate for all" again if the user declines.
        /// </summary>
        private void optGenerateAndUseForAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (!txtTemplate.Enabled)
                    txtTemplate.Enabled = true;

                if (!btnDocNumGen.Enabled && optionDocumentTemplate.Checked)
                    btnDocNumGen.Enabled = true;

                if (!bIsFromDefaultproperties && !btnDocNumGen.Enabled)
                {
                    btnDocNumGen.Enabled = true;
                    btnClear.Enabled = true;
                }

                optCharFileName.Checked = false;
                optChatProject.Checked = false;
                optGenearateForAll.Checked = false;
                if (iTaskOptions == 1)
                {
                    // Checking the box raises chkSheetNo_CheckedChanged, which enables nuSheetNo
                    // for the starting value.
                    chkSheetNo.Checked = true;
                    chkSheetNo.Text = "Starting Sheet Number";

                    int iRet = -1;
                    string sErr = string.Empty;

                    iRet = DocNumberClearing(ref sErr);

                    if (iRet == -1)
                    {
                        try
                        {
                            oTools.ErrorLog(sErr.ToString(), sErr, "DocNumberClearing", this.Name, "Document");
                        }
                        catch
                        {
                        }

                    }

                    if (iRet == 3)
                    {
                        optGenearateForAll.Checked = true;
                    }


                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Keeps nuSheetNo usable only while chkSheetNo is checked; it also runs when the two
        /// generate options set Checked from code.
        /// </summary>
        private void chkSheetNo_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    if (chkSheetNo.Checked)
                        nuSheetNo.Enabled = true;
                    else
                        nuSheetNo.Enabled = false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Picks the client document-number template. It first offers to clear an existing client
        /// number and returns if the user declines. With no order it uses the PROJECT-object
        /// template from NumberGen. Otherwise it opens the DocGen dialog directly, without the
        /// project-type check or NumberGen fallback used for the main template. Failures inside the
        /// order branch are logged by the inner catch, and the handler does not rethrow them.
        /// </summary>
        private void btnClientGenTemplate_Click(object sender, EventArgs e)
        {
            int iObject = -1;
            int iId = -1;
            int iRet = -1;
            string sName = string.Empty;
            string sDesc = string.Empty;
            string sErr = string.Empty;
            try
            {

                iRet = ClientNumberClearing(ref sErr);

                if (iRet == -1)
                {
                    try
                    {
                        oTools.ErrorLog(sErr.ToString(), sErr, "Client Document Number Clearing", this.Name, "Document");
                    }
                    catch
                    {
                    }

                }

                if (iRet == 3)
                {
                    return;
                }

                if (sOrderNo == "-2" || sOrderNo == "")
                {

                    NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);

                    iObject = Convert.ToInt32(NucleusEnumerators.Nucleus_Objects.PROJECT);

                    iRet = oNumGen.Get_Template(iObject, ref iId, ref sName, ref sDesc);

                    // As for the main template, only a negative id with an empty name counts as a
                    // failed lookup.
                    if (iId < 0 && sName == "")
                    {
                        throw new Exception();
                    }

                    txtClientTemplate.Tag = iId;
                    txtClientTemplate.Text = sName.ToString();

                }

                else
                {

                    String sClientGenealogyId = string.Empty;
                    String sReValue = string.Empty;
                    String sCode = string.Empty;

                    try
                    {
                        if (!System.IO.File.Exists(oTools.ApplicationPath + "\\DocGen.dll"))
                        {
                            throw new Exception();
                        }

                        DataSet dsDocInfo = new DataSet();

                        dsDocInfo.Tables.Add("DOC_INFO");

                        dsDocInfo.Tables[0].Columns.Add("ORDER_ID", typeof(int));
                        dsDocInfo.Tables[0].Columns.Add("ORDER_NO", typeof(string));
                        dsDocInfo.Tables[0].Columns.Add("GENEALOGY_STRING", typeof(string));

                        dsDocInfo.AcceptChanges();

                        DataRow dr = dsDocInfo.Tables[0].NewRow();

                        // Unlike the main template, txtOrderID.Tag is read without a null test. A
                        // null Tag throws here, the inner catch logs it, and txtClientTemplate is
                        // left unchanged.
                        dr["ORDER_ID"] = txtOrderID.Tag.ToString();
                        dr["ORDER_NO"] = txtOrderID.Text.ToString();

                        LevelTools oLevelTool = new LevelTools(ref oTools);


                        // No genealogy lookup is done for client numbers; sCode keeps its initial
                        // value from above.
                        dr["GENEALOGY_STRING"] = sCode.ToString();

                        dsDocInfo.Tables[0].Rows.Add(dr);

                        // The client, vendor and main templates all pass the same
                        // oDsTemplateDetails field into DocGen, so each dialog starts from
                        // whatever the previous selection left in it.
                        DocGen.frmDocGen oFrm = new DocGen.frmDocGen(dsDocInfo, ref this.oDsTemplateDetails, true, ref oTools);
                        oFrm.ShowDialog();
                        txtClientTemplate.Text = oFrm.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_DESC"].ToString();
                        txtClientTemplate.Tag = oFrm.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_ID"].ToString();
                        if (oFrm != null)
                        {
                            oFrm.Dispose();
                            oFrm = null;
                        }

                    }
                    catch (Exception exQ)
                    {
                        try
                        {
                            oTools.ErrorLog(exQ.ToString(), exQ.Message, "Client Generate Template", this.Name, "Document");
                        }
                        catch
                        {
                        }
                    }

                }
                
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Client Generate Template", this.Name, "Document");
                }
                catch
                {
                }
            }


        }

        /// <summary>
        /// Picks the vendor document-number template by the same steps as the client version, but
        /// it uses VenderDocNumberClearing and txtVenderTemplate and logs under the vendor labels.
        /// </summary>
        private void btnVendertemplate_Click(object sender, EventArgs e)
        {
            int iObject = -1;
            int iId = -1;
            int iRet = -1;
            string sName = string.Empty;
            string sDesc = string.Empty;
            string sErr = string.Empty;
            try
            {

                iRet = VenderDocNumberClearing(ref sErr);

                if (iRet == -1)
                {
                    try
                    {
                        oTools.ErrorLog(sErr.ToString(), sErr, "VenderDocNumberClearing", this.Name, "Document");
                    }
                    catch
                    {
                    }

                }

                if (iRet == 3)
                {
                    return;
                }

                if (sOrderNo == "-2" || sOrderNo == "")
                {

                    NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);

                    iObject = Convert.ToInt32(NucleusEnumerators.Nucleus_Objects.PROJECT);

                    iRet = oNumGen.Get_Template(iObject, ref iId, ref sName, ref sDesc);

                    // A negative id together with an empty name counts as no template found and
                    // goes to the outer catch.
                    if (iId < 0 && sName == "")
                    {
                        throw new Exception();
                    }

                    txtVenderTemplate.Tag = iId;
                    txtVenderTemplate.Text = sName.ToString();

                }

                else
                {

                    String sClientGenealogyId = string.Empty;
                    String sReValue = string.Empty;
                    String sCode = String.Empty;

                    try
                    {
                        if (!System.IO.File.Exists(oTools.ApplicationPath + "\\DocGen.dll"))
                        {
                            throw new Exception();
                        }

                        DataSet dsDocInfo = new DataSet();

                        dsDocInfo.Tables.Add("DOC_INFO");

                        dsDocInfo.Tables[0].Columns.Add("ORDER_ID", typeof(int));
                        dsDocInfo.Tables[0].Columns.Add("ORDER_NO", typeof(string));
                        dsDocInfo.Tables[0].Columns.Add("GENEALOGY_STRING", typeof(string));

                        dsDocInfo.AcceptChanges();

                        DataRow dr = dsDocInfo.Tables[0].NewRow();

                        // txtOrderID.Tag is read without a null test, so a missing order id raises
                        // here and the inner catch logs it.
                        dr["ORDER_ID"] = txtOrderID.Tag.ToString();
                        dr["ORDER_NO"] = txtOrderID.Text.ToString();

                        LevelTools oLevelTool = new LevelTools(ref oTools);


                        dr["GENEALOGY_STRING"] = sCode.ToString();

                        dsDocInfo.Tables[0].Rows.Add(dr);

                        // Uses the shared oDsTemplateDetails field, as the client and main
                        // template dialogs do.
                        DocGen.frmDocGen oFrm = new DocGen.frmDocGen(dsDocInfo, ref this.oDsTemplateDetails, true, ref oTools);
                        oFrm.ShowDialog();
                        txtVenderTemplate.Text = oFrm.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_DESC"].ToString();
                        txtVenderTemplate.Tag = oFrm.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_ID"].ToString();
                        if (oFrm != null)
                        {
                            oFrm.Dispose();
                            oFrm = null;
                        }


                    }
                    catch (Exception exQ)
                    {
                        try
                        {
                            oTools.ErrorLog(exQ.ToString(), exQ.Message, "Vendor Generate Template", this.Name, "Document");
                        }
                        catch
                        {
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Vendor Generate Template", this.Name, "Document");
                }
                catch
                {
                }
            }




        }

        /// <summary>
        /// Clears the client template after offering to clear an existing client number. Only a No
        /// answer (3) stops it. After a -1 error the error is logged and the text and Tag are still
        /// emptied.
        /// </summary>
        private void btnclientTempClear_Click(object sender, EventArgs e)
        {
            int iRet = -1;
            string sErr = string.Empty;
            try
            {
                iRet = ClientNumberClearing(ref sErr);

                if (iRet == -1)
                {
                    try
                    {
                        oTools.ErrorLog(sErr.ToString(), sErr, "Client Document Number Clearing", this.Name, "Document");
                    }
                    catch
                    {
                    }

                }
                if (iRet == 3)
                {
                    return;
                }
                txtClientTemplate.Text = "";
                txtClientTemplate.Tag = "";
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Client Template Clear", this.Name, "Document");
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Clears the vendor template after offering to clear an existing vendor number. As with
        /// the client clear, only a No answer stops it, and an error result still lets the fields
        /// be emptied.
        /// </summary>
        private void btnVenderDocClear_Click(object sender, EventArgs e)
        {

            int iRet = -1;
            string sErr = string.Empty;
            try
            {
                iRet = VenderDocNumberClearing(ref sErr);

                if (iRet == -1)
                {
                    try
                    {
                        oTools.ErrorLog(sErr.ToString(), sErr, "VenderDocNumberClearing", this.Name, "Document");
                    }
                    catch
                    {
                    }

                }
                if (iRet == 3)
                {
                    return;
                }
                txtVenderTemplate.Text = "";
                txtVenderTemplate.Tag = "";

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Client Template Clear", this.Name, "Document");
                }
                catch
                {
                }
            }



        }

        /// <summary>
        /// Apply runs ApplyOK in task mode (iTaskOptions 1) and ProcessOk otherwise, passing a bool
        /// initialised to false by ref. Exceptions from either are logged.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    if (iTaskOptions == 1)
                    {
                        ApplyOK();
                    }
                    else
                    {
                    bool bValue = false;

                        ProcessOk(ref bValue);
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "Apply_Click ", this.Name, " Document");
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Switching the client option to "generate for all" offers to clear the existing client
        /// number. If the user declines, "generate and use for all" is checked again. No template
        /// or sheet controls change here.
        /// </summary>
        private void optClientGenearateForAll_Click(object sender, EventArgs e)
        {
            int iRet = 0;
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                iRetVal = ClientNumberClearing(ref sErr);

                if (iRetVal == -1)
                {
                    try
                    {
                        oTools.ErrorLog(sErr.ToString(), sErr, "Client Document Number Clearing", this.Name, "Document");
                    }
                    catch
                    {
                    }

                }
                if (iRetVal == 3)
                {
                    optClientGenerateAndUseForAll.Checked = true;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "optClientGenearateForAll_Click", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Clears generated client numbers from oDsInput after the user confirms. It returns 1 when
        /// there is nothing to clear. It returns 3 when the user answers No. After a Yes it returns
        /// 2, or the Update_Status result when a flag table is sent. It returns -1 on an exception,
        /// with the message placed in rsErr.
        /// </summary>
        private int ClientNumberClearing(ref string rsErr)
        {
            int iNumberID = 0;
            int iReason = 1;
            try
            {
                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                {
                    // Only the first row's value decides whether to look at all. If the first
                    // row's CLIENT_GENERATED_NO_ID is empty, the method returns 1 without checking
                    // other rows.
                    if (oDsInput.Tables[0].Rows[0]["CLIENT_GENERATED_NO_ID"].ToString() != string.Empty)
                    {
                        // A value that is not an integer makes Convert.ToInt32 throw, which leads
                        // to the -1 result.
                        iNumberID = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["CLIENT_GENERATED_NO_ID"].ToString());

                        // When the first row holds 0, all rows are scanned and the last non-empty
                        // value wins. For example, values "0", "15" and "" give 15.
                        if (iNumberID == 0)
                        {
                            foreach (DataRow dr in oDsInput.Tables[0].Rows)
                            {
                                if (dr["CLIENT_GENERATED_NO_ID"].ToString() != string.Empty)
                                {
                                    iNumberID = Convert.ToInt32(dr["CLIENT_GENERATED_NO_ID"].ToString());
                                }
                            }
                        }
                        if (iNumberID != 0)
                        {
                            // The default button is the second one (No), so pressing Enter
                            // declines and the method returns 3.
                            if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4037"), 2100053, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                bTaskClientDocNoCreated = false;
                                iReason = 2;

                                // Every row is blanked, not just the first, and the id is reset to
                                // 0 so a later call finds nothing to clear.
                                foreach (DataRow dr in oDsInput.Tables[0].Rows)
                                {
                                    dr["CLIENT_DOC_NO"] = "";
                                    dr["CLIENT_GENERATED_NO"] = "";
                                    dr["CLIENT_GENERATED_NO_ID"] = 0;
                                    dr["CLIENT_VALUE_CHANGED"] = 0;
                                }

                                DataSet dsFlagValue = new DataSet();
                                NumberGenerator.NumberGen OnumGen1 = new NumberGenerator.NumberGen(ref oTools);

                                // The status update is sent only when the flag DataSet has at
                                // least three tables and its third table has rows. That table is
                                // merged into a new DataSet, and Update_Status's result replaces
                                // the return value of 2.
                                if (oDsClientUpdateFlag != null)
                                {
                                    if (oDsClientUpdateFlag.Tables.Count > 2 && oDsClientUpdateFlag.Tables[2].Rows.Count > 0)
                                    {
                                        dsFlagValue.Merge(oDsClientUpdateFlag.Tables[2]);
                                        iReason = OnumGen1.Update_Status(dsFlagValue);
                                    }
                                }
                            }
                            else
                            {
                                iReason = 3;
                            }
                        }
                    }
                }

                return iReason;
            }
            catch (Exception ex)
            {
                iReason = -1;
                rsErr = ex.Message;
                return iReason;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Vendor counterpart of ClientNumberClearing. It uses the VENDOR_* columns, resets
        /// VENDER_VALUE_CHANGED and sends the third table of oDsVenderUpdateFlag. The return values
        /// are the same: 1 for nothing to clear, 3 for declined, 2 or the Update_Status result for
        /// cleared, and -1 for an exception.
        /// </summary>
        private int VenderDocNumberClearing(ref string rsErr)
        {
            int iNumberID = 0;
            int iReason = 1;
            try
            {
                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                {
                    if (oDsInput.Tables[0].Rows[0]["VENDOR_GENERATED_NO_ID"].ToString() != string.Empty)
                    {
                        iNumberID = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["VENDOR_GENERATED_NO_ID"].ToString());

                        // A 0 in the first row triggers a scan of all rows in which the last
                        // non-empty VENDOR_GENERATED_NO_ID is kept.
                        if (iNumberID == 0)
                        {
                            foreach (DataRow dr in oDsInput.Tables[0].Rows)
                            {
                                if (dr["VENDOR_GENERATED_NO_ID"].ToString() != string.Empty)
                                {
                                    iNumberID = Convert.ToInt32(dr["VENDOR_GENERATED_NO_ID"].ToString());
                                }
                            }
                        }
                        if (iNumberID != 0)
                        {
                            // No is the default button, so an accidental Enter keeps the vendor
                            // numbers.
                            if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4037"), 2100053, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                bTaskVenderDocNoCreated = false;
                                iReason = 2;

                                foreach (DataRow dr in oDsInput.Tables[0].Rows)
                                {
                                    dr["VENDOR_DOC_NO"] = "";
                                    dr["VENDOR_GENERATED_NO"] = "";
                                    dr["VENDOR_GENERATED_NO_ID"] = 0;
                                    dr["VENDER_VALUE_CHANGED"] = 0;
                                }

                                DataSet dsFlagValue = new DataSet();
                                NumberGenerator.NumberGen OnumGen1 = new NumberGenerator.NumberGen(ref oTools);

                                if (oDsVenderUpdateFlag != null)
                                {
                                    if (oDsVenderUpdateFlag.Tables.Count > 2 && oDsVenderUpdateFlag.Tables[2].Rows.Count > 0)
                                    {
                                        dsFlagValue.Merge(oDsVenderUpdateFlag.Tables[2]);
                                        iReason = OnumGen1.Update_Status(dsFlagValue);
                                    }
                                }
                            }
                            else
                            {
                                iReason = 3;
                            }
                        }
                    }
                }

                return iReason;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iReason = -1;
                return iReason;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Main-number counterpart of the client and vendor clearing methods. It also requires a
        /// GENERATED_NO_ID column, so an input table without it returns 1 instead of throwing. On
        /// Yes it also resets SHEET_VALUE to DBNull in every row.
        /// </summary>
        private int DocNumberClearing(ref string rsErr)
        {
            int iNumberID = 0;
            int iReason = 1;
            try
            {
                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0 && oDsInput.Tables[0].Columns.Contains("GENERATED_NO_ID"))
                {
                    if (oDsInput.Tables[0].Rows[0]["GENERATED_NO_ID"].ToString() != string.Empty)
                    {
                        iNumberID = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["GENERATED_NO_ID"].ToString());

                        // As in the other clearing methods, a 0 in the first row leads to a scan
                        // where the last non-empty GENERATED_NO_ID decides.
                        if (iNumberID == 0)
                        {
                            foreach (DataRow dr in oDsInput.Tables[0].Rows)
                            {
                                if (dr["GENERATED_NO_ID"].ToString() != string.Empty)
                                {
                                    iNumberID = Convert.ToInt32(dr["GENERATED_NO_ID"].ToString());
                                }
                            }
                        }
                        if (iNumberID != 0)
                        {
                            if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4037"), 2100053, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                iReason = 2;
                                // bTaskDocNoCreated is reset so the form no longer treats the main
                                // number as generated.
                                bTaskDocNoCreated = false;
                                
                                foreach (DataRow dr in oDsInput.Tables[0].Rows)
                                {
                                    dr["DOC_NO"] = "";
                                    dr["GENERATED_NO"] = "";
                                    dr["GENERATED_NO_ID"] = 0;
                                    dr["VALUE_CHANGED"] = 0;
                                    // Sheet values are cleared together with the numbers, since
                                    // they belong to the numbering that is being removed.
                                    dr["SHEET_VALUE"] = DBNull.Value;
                                }

                                DataSet dsFlagValue = new DataSet();
                                NumberGenerator.NumberGen OnumGen1 = new NumberGenerator.NumberGen(ref oTools);

                                if (oDsUpdateFlag != null)
                                {
                                    // Only the third table of oDsUpdateFlag is sent to
                                    // Update_Status, and only when it has rows; its result then
                                    // replaces 2.
                                    if (oDsUpdateFlag.Tables.Count > 2 && oDsUpdateFlag.Tables[2].Rows.Count > 0)
                                    {
                                        dsFlagValue.Merge(oDsUpdateFlag.Tables[2]);
                                        iReason = OnumGen1.Update_Status(dsFlagValue);
                                    }
                                }
                                
                            }
                            else
                            {
                                iReason = 3;
                            }

                        }
                    }
                }

                return iReason;


            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iReason = -1;
                return iReason;
            }
            finally
            {
            }

        }

        /// <summary>
        /// Refreshes sAreaCode, sGroupCode and sOriginNameCode through GetUniqueMapVal. When every
        /// input row shares one numeric DOC_GENO_KEY, it also loads that genealogy node's
        /// LEVEL_CODE into sDocLeafLevel. It returns 1 whenever no exception occurs, even if
        /// nothing was found, and -1 on an exception.
        /// </summary>
        private int CheckAreaAndSystemCode(ref string rsErr)
        {
            String sCodeSQL = string.Empty;
            String sReValue = string.Empty;
            String sGenoKey = string.Empty;
            String sCode = string.Empty;

            DataSet dsGenCodes = new DataSet();
            string[] sSql = new string[1];
            int iReason = 1;

            try
            {
               if (oDsInput !=null && oDsInput.Tables.Count >0 && oDsInput.Tables[0].Rows.Count >0)
                {
                    GetUniqueMapVal("AREA_CODE", ref sAreaCode );
                    GetUniqueMapVal("GROUP_CODE", ref sGroupCode);
                    GetUniqueMapVal("ORGIN_NAME_CODE", ref sOriginNameCode );

                    // The level lookup is skipped when the first row has no DOC_GENO_KEY; the
                    // three map values above are still refreshed.
                    if (oDsInput.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString() != string.Empty)
                         {
                            sGenoKey = oDsInput.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString();

                            // This selects rows whose key differs from the first row's, with
                            // ISNULL treating a null key as an empty string. For keys 501 and 501
                            // nothing is selected and the lookup runs. For 501 and 502 one row is
                            // selected and it is skipped.
                            DataRow[] drRow = oDsInput.Tables[0].Select("ISNULL(DOC_GENO_KEY,'') <>'" + oTools.CompileSQL(sGenoKey) + "'");
                            long lGenoKey;
                            // TryParse also guarantees that the value placed in the SQL text below
                            // is the number's own ToString, not the raw column text.
                            if (drRow.Length == 0 && long.TryParse(sGenoKey, out lGenoKey))
                            {
                                // The query joins GENEALOGY to DP_LEVEL_DOC on GENO_KEY for the
                                // one key, returning its level code, document template id and
                                // can-change flag.
                                sSql[0] ="*,SELECT GN.LEVEL_CODE ,DL.DOC_NUM_TMPL_ID,DL.CAN_CHANGE_NUM_LOGIC FROM GENEALOGY GN INNER JOIN DP_LEVEL_DOC DL on DL.GENO_KEY=GN.GENO_KEY WHERE GN.GENO_KEY = " + lGenoKey.ToString();

                                // A GetData result of 1 is taken as success; any other result
                                // leaves sDocLeafLevel unchanged.
                                if (oTools.GetData(oTools.Native, sSql, ref dsGenCodes, ref sErr) == 1)
                                {
                                    if (dsGenCodes != null && dsGenCodes.Tables.Count > 0 && dsGenCodes.Tables[0].Rows.Count > 0)
                                    {
                                        // Only LEVEL_CODE from the first returned row is kept; the
                                        // template id and can-change columns are not read here.
                                        sDocLeafLevel = dsGenCodes.Tables[0].Rows[0]["LEVEL_CODE"].ToString();
                                    }
                                }
                            }
                        }
                }
                return iReason;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iReason = -1;
                return iReason;

            }
            finally
            {
            }

        }

        /// <summary>
        /// Switching the client option to "generate and use for all" offers to clear the existing
        /// client number. If the user declines, "generate for all" is checked again.
        /// </summary>
        private void optClientGenerateAndUseForAll_Click(object sender, EventArgs e)
        {
            int iRet = 0;
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                iRetVal = ClientNumberClearing(ref sErr);

                if (iRetVal == -1)
                {
                    try
                    {
                        oTools.ErrorLog(sErr.ToString(), sErr, "Client Document Number Clearing", this.Name, "Document");
                    }
                    catch
                    {
                    }

                }
                if (iRetVal == 3)
                {
                    optClientGenearateForAll.Checked = true;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "optClientGenerateAndUseForAll_Click", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Vendor counterpart of optClientGenearateForAll_Click: it offers to clear the existing
        /// vendor number and checks "generate and use for all" again if the user declines.
        /// </summary>
        private void optVenderGenearateForAll_Click(object sender, EventArgs e)
        {
            int iRet = 0;
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                iRetVal = VenderDocNumberClearing(ref sErr);

                if (iRetVal == -1)
                {
                    try
                    {
                        oTools.ErrorLog(sErr.ToString(), sErr, "VenderDocNumberClearing", this.Name, "Document");
                    }
                    catch
                    {
                    }

                }
                if (iRetVal == 3)
                {
                    optVenderGenerateAndUseForAll.Checked = true;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "optVenderGenearateForAll_Click", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Vendor counterpart of optClientGenerateAndUseForAll_Click: it offers to clear the
        /// existing vendor number and checks "generate for all" again if the user declines.
        /// </summary>
        private void optVenderGenerateAndUseForAll_Click(object sender, EventArgs e)
        {
            int iRet = 0;
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                iRetVal = VenderDocNumberClearing(ref sErr);

                if (iRetVal == -1)
                {
                    try
                    {
                        oTools.ErrorLog(sErr.ToString(), sErr, "VenderDocNumberClearing", this.Name, "Document");
                    }
                    catch
                    {
                    }

                }
                if (iRetVal == 3)
                {
                    optVenderGenearateForAll.Checked = true;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "optVenderGenerateAndUseForAll_Click", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The body is empty, so a change to this radio button triggers no action here.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {

        }


    }
}
