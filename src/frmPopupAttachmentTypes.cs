/*
 * Dialog for copying the restricted file-type rows of one object's attachment sub-type to other
 * sub-types. On Load, fillAttachments builds an in-memory table of every known sub-type except the
 * caller's own and binds it to a tree list with a check column. Apply reads the checked rows from
 * that same DataSet. It first refuses when Spectra files is checked and the source sub-type has a
 * restricted PDF type. Otherwise, in one SQL batch, it replaces each checked sub-type's rows with
 * a copy of the source sub-type's rows.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using System.Data;
using DevExpress.XtraTreeList.Columns;
using Shared;

namespace Document
{
    public partial class frmPopupAttachmentTypes : Form
    {
        Tools oTools;
        /// <summary>
        /// Built by fillAttachments and later read by btnApply_Click; the tree list edits its
        /// IS_SELECTED values in place.
        /// </summary>
        DataSet oDsAttchments = new DataSet();
        /// <summary>
        /// These three ids stay at -1 unless the four-argument constructor is used. They are
        /// formatted straight into the SQL text in btnApply_Click.
        /// </summary>
        int iObject_Id = -1;
        int iObject_Type = -1;
        int iObject_Sub_Type = -1;

        /// <summary>
        /// Leaves oTools null, although both error paths and the message boxes use it.
        /// </summary>
        public frmPopupAttachmentTypes()
        {
            InitializeComponent();
        }

        public frmPopupAttachmentTypes(ref Tools orefTools, int iObject_id, int iObjectType, int iObjectSubType)
        {
            InitializeComponent();
            oTools = orefTools;
            iObject_Id = iObject_id;
            iObject_Type = iObjectType;
            iObject_Sub_Type = iObjectSubType;
        }
        private void frmPopupAttachmentTypes_Load(object sender, EventArgs e)
        {
            // Load runs once per form instance. fillAttachments adds a table named
            // OBJECT_SUB_TYPES, and adding it a second time to the same DataSet would throw.
            fillAttachments();
        }
        /// <summary>
        /// Memeber used to Fill the Attchements
        /// </summary>
        private void fillAttachments()
        {
            string[] sSQL = new string[1];
            string sMessage = string.Empty;
            int iReturnValue = -1;
            try
            {
                // Column order matters, because each Rows.Add below passes values positionally:
                // display text, sub-type id, selected flag.
                oDsAttchments.Tables.Add("OBJECT_SUB_TYPES");
                oDsAttchments.Tables[0].Columns.Add("OBJECT_SUB_TYPE", typeof(System.String));
                oDsAttchments.Tables[0].Columns.Add("OBJECT_SUB_TYPE_ID", typeof(System.Int32));
                oDsAttchments.Tables[0].Columns.Add("IS_SELECTED", typeof(System.Int32));
                // Every sub-type is added unchecked (0) except the one being copied from. Of the
                // ten sub-types listed, a source of Markups leaves nine rows, and a source of -1
                // leaves all ten.
                if(iObject_Sub_Type != (int)Shared.NucleusEnumerators.Document.ObjectSubType.Main_Document)
                oDsAttchments.Tables[0].Rows.Add("Main Document", Shared.NucleusEnumerators.Document.ObjectSubType.Main_Document, 0);
                if (iObject_Sub_Type != (int)Shared.NucleusEnumerators.Document.ObjectSubType.Client_comments)
                    oDsAttchments.Tables[0].Rows.Add("Client Comments", Shared.NucleusEnumerators.Document.ObjectSubType.Client_comments, 0);
                if (iObject_Sub_Type != (int)Shared.NucleusEnumerators.Document.ObjectSubType.Comments)
                    oDsAttchments.Tables[0].Rows.Add("Comments", Shared.NucleusEnumerators.Document.ObjectSubType.Comments, 0);
                if (iObject_Sub_Type != (int)Shared.NucleusEnumerators.Document.ObjectSubType.Consolidated_Comment_File)
                    oDsAttchments.Tables[0].Rows.Add("Consolidated Comment File", Shared.NucleusEnumerators.Document.ObjectSubType.Consolidated_Comment_File, 0);
                if (iObject_Sub_Type != (int)Shared.NucleusEnumerators.Document.ObjectSubType.Markups)
                    oDsAttchments.Tables[0].Rows.Add("Markups", Shared.NucleusEnumerators.Document.ObjectSubType.Markups, 0);
                if(iObject_Sub_Type!=(int)Shared.NucleusEnumerators.Document.ObjectSubType.Related_Files)
                oDsAttchments.Tables[0].Rows.Add("Related Files", Shared.NucleusEnumerators.Document.ObjectSubType.Related_Files, 0);
                if (iObject_Sub_Type != (int)Shared.NucleusEnumerators.Document.ObjectSubType.RFI)
                    oDsAttchments.Tables[0].Rows.Add("Requests for Information (RFI)", Shared.NucleusEnumerators.Document.ObjectSubType.RFI, 0);
                if (iObject_Sub_Type != (int)Shared.NucleusEnumerators.Document.ObjectSubType.ReviewFile)
                    oDsAttchments.Tables[0].Rows.Add("Review File", Shared.NucleusEnumerators.Document.ObjectSubType.ReviewFile, 0);
                if (iObject_Sub_Type != (int)Shared.NucleusEnumerators.Document.ObjectSubType.Spectra_files)
                oDsAttchments.Tables[0].Rows.Add("Specter files", Shared.NucleusEnumerators.Document.ObjectSubType.Spectra_files, 0);
                if (iObject_Sub_Type != (int)Shared.NucleusEnumerators.Document.ObjectSubType.Squad_Check_Comments)
                oDsAttchments.Tables[0].Rows.Add("Squad check comments", Shared.NucleusEnumerators.Document.ObjectSubType.Squad_Check_Comments, 0);
                
                oDsAttchments.AcceptChanges();
                

                if (oDsAttchments == null || oDsAttchments.Tables.Count == 0)
                    return;

                if (oDsAttchments != null && oDsAttchments.Tables.Count > 0 && oDsAttchments.Tables[0].Rows.Count > 0)
                {
                    // The key column matches the designer's hidden gcAttachmentID field. The check
                    // editor on gcSelect writes 1 for checked and 0 for unchecked into
                    // IS_SELECTED.
                    oDsAttchments.Tables[0].PrimaryKey = new DataColumn[] { oDsAttchments.Tables[0].Columns["OBJECT_SUB_TYPE_ID"] };
                    oDsAttchments.Tables[0].AcceptChanges();
                    xtlAttachementTypes.DataSource = oDsAttchments.Tables[0];
                    xtlAttachementTypes.KeyFieldName = "OBJECT_SUB_TYPE_ID";
                }
            }
            catch (Exception ex)
            {
                // The error is shown and then logged. A failure inside the logging itself is
                // swallowed so the handler does not throw again.
                MessageBox.Show(ex.Message.ToString() , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillAttachments", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                sSQL = null;
            }

        }
        private void btnApply_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            string[] sSQL = new string[1];
            string[] sOutPutVariableNames = new string[1];
            int iReturnValue = -1;
            DataRow[] rSelectedAttchment = null;
            System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
            try
            {
                if (oDsAttchments.Tables != null && oDsAttchments.Tables.Count > 0 && oDsAttchments.Tables[0].Rows.Count > 0)
                {
                    
                    // Only rows whose flag the check editor set to 1 are picked up. These are the
                    // target sub-types.
                    rSelectedAttchment = oDsAttchments.Tables[0].Select("IS_SELECTED=1");
                    if (rSelectedAttchment.Length == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Throwing with no message jumps to the catch below, which only logs it.
                        // The form stays open so the user can tick a row.
                        throw new Exception();
                    }
                    // This check applies only when Spectra files is among the checked targets. It
                    // asks whether the source sub-type has any restricted file type whose
                    // FILE_TYPE contains PDF. If so, the user is warned and nothing is copied.
                    if (oDsAttchments.Tables[0].Select("OBJECT_SUB_TYPE_ID ="+((int)Shared.NucleusEnumerators.Document.ObjectSubType.Spectra_files).ToString()+" AND IS_SELECTED=1").Length>0)
                    {
                        DataSet oDs = new DataSet();
                        sSQL[0] = string.Format(@"*,SELECT RFT.FILE_TYPE_ID FROM RESTRICTED_FILE_TYPE_DTLS  RFT
                                                    INNER JOIN WRENCH_FILE_TYPE_MASTER WFTM ON WFTM.FILE_TYPE_ID=RFT.FILE_TYPE_ID
                                                  WHERE OBJECT_TYPE={0} AND OBJECT_ID={1} AND  OBJECT_SUB_TYPE={2} AND FILE_TYPE LIKE '%PDF%' AND RFT.IS_RESTRICTED=1",iObject_Type, iObject_Id, iObject_Sub_Type);
                        // GetData signals success with 1; any other value raises sMessage as an
                        // exception.
                        iReturnValue = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sMessage);
                        if (iReturnValue != 1)
                            throw new Exception(sMessage);
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_17646"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    // For each target, a DELETE followed by an INSERT…SELECT from the source
                    // sub-type leaves the target holding exactly the source's rows. For example,
                    // with a source of Comments and both Markups and RFI checked, the batch holds
                    // two DELETE/INSERT pairs.
                    for (int i = 0; i < rSelectedAttchment.Length; i++)
                    {
                        sbSql.Append(string.Format(@"
                                                  DELETE FROM  RESTRICTED_FILE_TYPE_DTLS WHERE OBJECT_TYPE={0} AND OBJECT_ID={1} AND OBJECT_SUB_TYPE={2}",iObject_Type,iObject_Id,rSelectedAttchment[i]["OBJECT_SUB_TYPE_ID"].ToString()));

                        sbSql.Append(string.Format(@"
                                                   INSERT INTO RESTRICTED_FILE_TYPE_DTLS(OBJECT_TYPE,OBJECT_ID,OBJECT_SUB_TYPE,FILE_TYPE_ID,IS_RESTRICTED)
                                                   SELECT {0},{1},{2},FILE_TYPE_ID,IS_RESTRICTED FROM RESTRICTED_FILE_TYPE_DTLS 
                                                    WHERE OBJECT_TYPE={0} AND OBJECT_ID={1} AND  OBJECT_SUB_TYPE={3}",  iObject_Type, iObject_Id, rSelectedAttchment[i]["OBJECT_SUB_TYPE_ID"].ToString(), iObject_Sub_Type));
                    }
                    // The whole batch is sent as one string in a single ExecuteSQL call.
                    sSQL[0] = sbSql.ToString();
                    iReturnValue = oTools.ExecuteSQL(oTools.Native, sSQL, ref sOutPutVariableNames, ref sMessage);
                    if (iReturnValue != 1)
                        throw new Exception(sMessage);
                    // Reached only after ExecuteSQL returned 1; sMessage is appended to the
                    // confirmation text.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_530") + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Close();
                }

            }
            catch (Exception ex)
            {
                // The catch only records and logs the error, so the form stays open after a
                // failure.
                sMessage = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();

        }
    }
}
