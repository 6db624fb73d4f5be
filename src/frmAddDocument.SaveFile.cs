/*
 * Saves the file picked in the add-document form and reports its name, type, file ID and URL back
 * to the caller. SaveFile branches on SelectedOption: a chosen file or folder, a document picked
 * under the WrenchDocuments option, or an Outlook mail. For the file and mail sources it hands the
 * path to FileSave. FileSave either uploads at once and registers the file through
 * cDocument.ManageFile, or adds a row to the form's shared oDsFileTransport dataset for a later
 * transfer. AddasReply separately finds the correspondence ID of a parent document. Every method
 * returns 1 on success and -1 on failure, with the message in its error parameter.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Shared;
using Nucleus_GateWay;
using static Shared.NucleusEnumerators;
using FileManager;
using System.IO;

namespace Document
{
    public partial class frmAddDocument : System.Windows.Forms.Form
    {
        #region Class For Saving the files into / from Server

        /// <summary>
        /// Finds the parent document by DOC_NO and writes CORR_ID from the first matching row into
        /// iParentCorMailId. It returns -1 with message M_7157 when the query fails or finds no
        /// row, and -1 with the exception text on error. If CORR_ID does not parse, TryParse sets
        /// iParentCorMailId to 0 and the method still returns 1.
        /// </summary>
        int AddasReply(string sParentDocNo, ref int iParentCorMailId, ref string rsErr)
        {
            int iReturn = -1;
            System.Text.StringBuilder sbSQL = null;
            string[] sArrSelect = new string[1];
            int iResult = -1;
            DataSet oDs = null;
            try
            {
                sbSQL = new StringBuilder();
                sbSQL.Append(" *, SELECT  DOC_INFO.IDOC_ID,DOC_CORRESPONDENCE.CORR_ID ");
                sbSQL.Append(" FROM DOC_CORRESPONDENCE ");
                sbSQL.Append(" INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID ");
                // The document number goes through oTools.CompileSQL before it is placed inside
                // the N'...' Unicode literal.
                sbSQL.Append(" WHERE DOC_INFO.DOC_NO  = N'" + oTools.CompileSQL(sParentDocNo) + "'");

                sArrSelect[0] = sbSQL.ToString();


                iResult = oTools.GetData(oTools.Native, sArrSelect, ref oDs, ref rsErr);
                //--Sucess
                if (!(iResult == 1 && oDs != null && oDs.Tables.Count != 0) || oDs.Tables[0].Rows.Count == 0)
                {
                    // A failed call, a null dataset, a dataset with no tables and an empty first
                    // table all give this same message.
                    rsErr = WMsg.MsgManager.GetMessage("M_7157");
                    return iReturn;
                }

                // Only the first row is read, even when several correspondence rows join to the
                // same document number.
                int.TryParse(oDs.Tables[0].Rows[0]["CORR_ID"].ToString(), out iParentCorMailId);

                iReturn = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            finally
            {
                sbSQL = null;
                oDs = null;
            }
            return iReturn;
        }
        /// <summary>
        /// Works out the file name and type for the current SelectedOption and saves the file where
        /// that source needs it. iFileID and sFileUrl come from FileSave. iEmptyFile is set to 1
        /// when the "No_File.TXT" placeholder stands in for real content. sFileType is cleared on
        /// entry. The method also returns 1 when SelectedOption matches none of the branches.
        /// Exceptions go to rsErr and are logged under "FileSavingOptions".
        /// </summary>
        private int SaveFile(ref int iFileID, ref string sFileName, ref string sFileType, ref int iEmptyFile, ref string sFileUrl, ref string rsErr)
        {
            string[] sArrSave = new string[1];
            int iTest = -1;
            string sTDCPath = string.Empty;
            string sTDCFrom = string.Empty;
            int iResult = -1;
            DataSet oDS = new DataSet();
            FileManager.FileManager mfm = new FileManager.FileManager(ref oTools);
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            string sSource = string.Empty;
            string sTDCObjectPath = string.Empty;
            string rsErrorMessage = string.Empty;
            sFileType = string.Empty;


            try
            {
                if (SelectedOption == FileOptions.Selectfileorfolder)
                {

                    // A temporary copy in sCopiedOutTempPath takes priority over the path typed in
                    // txtFN.
                    if (sCopiedOutTempPath.Length > 0)
                        sSource = sCopiedOutTempPath.ToString();
                    else
                        sSource = txtFN.Text;

                    // FileSave is called here only when ShowUploadManager is 1; otherwise iResult
                    // keeps its initial -1 and control reaches the failure branch below.
                    if (oTools.ShowUploadManager == 1)
                    {
                        iResult = FileSave(iDocID, iDOC_GENO_Key, iDocObjectType, iAssociatedDocuments, ref iFileID, ref sSource, ref sFileUrl, ref sTDCObjectPath);
                    }


                    if (iResult == 1)
                    {
                        // With direct upload the name and type come from the source path. With
                        // queued upload or no file, the placeholder name is used and iEmptyFile
                        // marks the entry as empty.
                        if (oTools.ShowUploadManager == 0 && !bSelectWithOutfile)
                        {
                            sFileName = System.IO.Path.GetFileName(sSource);
                            sFileType = System.IO.Path.GetExtension(sSource);
                        }
                        else if (oTools.ShowUploadManager == 1 || bSelectWithOutfile)
                        {
                            sFileName = "No_File.TXT";
                            sFileType = ".TXT";
                            iEmptyFile = 1;
                        }
                    }
                    else
                    {
                        // FileSave leaves a message in sTDCObjectPath only on a real failure. That
                        // message becomes rsErr, and cleanup runs before returning -1: the local
                        // source is deleted for object type 1, and document iDocID is deleted for
                        // object type 0.
                        if (sTDCObjectPath.Length > 0)
                        {
                            rsErr = sTDCObjectPath.ToString();

                            if (iDocObjectType == 1)
                            {
                                if (File.Exists(sSource))
                                {
                                    File.Delete(sSource);
                                }
                            }
                            else if (iDocObjectType == 0)
                            {
                                DataSet dsInput = new DataSet();
                                DataRow drNewRow = null;
                                string stestErr = string.Empty;

                                cDocument oDocument = new cDocument(ref oTools);

                                // If the FileUpload schema cannot be loaded, the method returns -1
                                // and rsErr still holds the upload message.
                                if (oDocument.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.FileUpload, ref dsInput, ref stestErr) != ReturnCode_Nucleus.Success)
                                    return -1;

                                drNewRow = dsInput.Tables["INPUT_MAIN"].NewRow();

                                drNewRow["PROCESS_ID"] = 1;
                                drNewRow["IDOC_ID"] = iDocID;
                                // INT_REV_NO falls back to 0 whenever iINTREVNO is not positive.
                                if (iINTREVNO > 0)
                                {
                                    drNewRow["INT_REV_NO"] = iINTREVNO;
                                }
                                else
                                {
                                    drNewRow["INT_REV_NO"] = (int)0;
                                }
                                dsInput.Tables["INPUT_MAIN"].Rows.Add(drNewRow);
                                // AcceptChanges marks the new INPUT_MAIN row as Unchanged before
                                // the dataset goes to DeleteDocument.
                                dsInput.AcceptChanges();


                                // A failed delete throws, so the outer catch replaces the upload
                                // message with the delete error and logs it.
                                if (oDocument.DeleteDocument(ref dsInput, ref stestErr) != ReturnCode_Nucleus.Success)
                                    throw new ApplicationException(stestErr);

                            }
                            return -1;
                        }
                    }


                    // When the saved file's name matches the static Tools.sXrefMainFile (compared
                    // after trimming), that name is reset and ClearGlobalXrefTable is called.
                    if (System.IO.Path.GetFileName(sSource).Trim() == Tools.sXrefMainFile.ToString().Trim())
                    {
                        Tools.sXrefMainFile = string.Empty;
                        DocumentTools dT = new DocumentTools(ref oTools);
                        dT.ClearGlobalXrefTable();
                        dT = null;
                    }

                    // With direct upload and object type 1, the local source file is removed after
                    // handling.
                    if (oTools.ShowUploadManager == 0 && iDocObjectType == 1)
                    {
                        if (File.Exists(sSource))
                        {
                            File.Delete(sSource);
                        }
                    }


                }
                else if (SelectedOption == FileOptions.WrenchDocuments)
                {
                    // No upload happens in this branch; the details of iWrenchDocumentID are read
                    // and iFileID is left unchanged.
                    iResult = oDocTools.Get_DocumentDetails(iWrenchDocumentID, ref oDS, ref sTDCObjectPath);
                    if (iResult == 1 && oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    {
                        // FILE_ID is inserted before the extension, so "Plan.dwg" with FILE_ID 42
                        // becomes "Plan_42.dwg", and sFileType becomes ".DWG".
                        int.TryParse(oDS.Tables[0].Rows[0]["FILE_ID"].ToString(), out iTest);
                        sFileName = oDS.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                        sFileType = System.IO.Path.GetExtension(sFileName).ToUpper();
                        sFileName = System.IO.Path.GetFileNameWithoutExtension(sFileName) + "_" + iTest.ToString() + System.IO.Path.GetExtension(sFileName);

                    }
                    else
                    {
                        // The message depends on the incoming sFileName. An empty name or the
                        // "BROWSE WRENCH DOCUMENT" prompt text gives M_6691, and any other name
                        // gives M_6104.
                        if (sFileName.Equals(string.Empty) || sFileName.ToUpper().Equals("BROWSE WRENCH DOCUMENT"))
                            rsErr = WMsg.MsgManager.GetMessage("M_6691");
                        else
                            rsErr = WMsg.MsgManager.GetMessage("M_6104");
                        return -1;
                    }


                }
                else if (SelectedOption == FileOptions.OutlooksMails)
                {
                    // When mail details are loaded, the file name is built from the mail subject.
                    // For example, a 130-character subject keeps its first 100 characters, and the
                    // extension of MailFilePath such as ".msg" is added, with sFileType
                    // upper-cased.
                    if (oDsOutlookMail != null && oDsOutlookMail.Tables.Count > 0 && oDsOutlookMail.Tables[0].Rows.Count > 0)
                    {


                        sFileName = oDsOutlookMail.Tables["MailDetails"].Rows[0]["Subject"].ToString();
                        sFileName = oTools.RemoveIllegalCharacters_In_FileNames(sFileName);


                        if (sFileName.Length > 100)
                            sFileName = sFileName.Substring(0, 100);

                        sFileName = sFileName + System.IO.Path.GetExtension(oDsOutlookMail.Tables["MailDetails"].Rows[0]["MailFilePath"].ToString());
                        sFileType = System.IO.Path.GetExtension(oDsOutlookMail.Tables["MailDetails"].Rows[0]["MailFilePath"].ToString()).ToUpper();

                        try
                        {
                            // A non-empty txtFN that differs from the raw subject replaces the
                            // subject-based name, cleaned of illegal characters but not shortened
                            // or given the mail extension. Any exception here is ignored and the
                            // subject-based name is kept.
                            if (txtFN.Text.Length > 0)
                            {
                                {
                                    if (txtFN.Text != oDsOutlookMail.Tables["MailDetails"].Rows[0]["Subject"].ToString())
                                    {
                                        sFileName = System.IO.Path.GetFileName(txtFN.Text);
                                        sFileName = oTools.RemoveIllegalCharacters_In_FileNames(sFileName);
                                    }
                                }

                            }


                        }
                        catch { }


                        // The mail file itself becomes the upload source.
                        sSource = oDsOutlookMail.Tables["MailDetails"].Rows[0]["MailFilePath"].ToString();
                        iResult = FileSave(iDocID, iDOC_GENO_Key, iDocObjectType, iAssociatedDocuments, ref iFileID, ref sSource, ref sFileUrl, ref sTDCObjectPath);
                        // On success, the subject-based name is replaced by the source file name
                        // under direct upload, or by the placeholder under queued upload.
                        if (iResult == 1)
                        {
                            //--Sucess
                            if (oTools.ShowUploadManager == 0 && !bSelectWithOutfile)
                            {
                                sFileName = System.IO.Path.GetFileName(sSource);
                                sFileType = System.IO.Path.GetExtension(sSource);
                            }
                            else if (oTools.ShowUploadManager == 1 || bSelectWithOutfile)
                            {
                                sFileName = "No_File.TXT";
                                sFileType = ".TXT";
                                iEmptyFile = 1;
                            }

                        }
                        else
                        {
                            //--failure
                            if (sTDCObjectPath.Length > 0)
                            {
                                // Only a non-empty message aborts here; a failed FileSave that
                                // leaves no message falls through to the final return of 1.
                                rsErr = sTDCObjectPath.ToString();
                                return -1;
                            }

                        }
                    }
                    else
                    {
                        // With no mail details loaded, CopyFiletoTemp supplies the source path in
                        // sSource. Any result other than 1 aborts with the message it left in
                        // sTDCObjectPath.
                        bool bIsDropFile = false;
                        iResult = CopyFiletoTemp(ref bIsDropFile, ref sSource, ref sTDCObjectPath);
                        if (iResult != 1)
                        {
                            rsErr = sTDCObjectPath.ToString();
                            return -1;
                        }

                        // This path is the same as the mail branch above, using the path returned
                        // by CopyFiletoTemp.
                        iResult = FileSave(iDocID, iDOC_GENO_Key, iDocObjectType, iAssociatedDocuments, ref iFileID, ref sSource, ref sFileUrl, ref sTDCObjectPath);

                        if (iResult == 1)
                        {
                            //--Sucess
                            if (oTools.ShowUploadManager == 0 && !bSelectWithOutfile)
                            {
                                sFileName = System.IO.Path.GetFileName(sSource);
                                sFileType = System.IO.Path.GetExtension(sSource);
                            }
                            else if (oTools.ShowUploadManager == 1 || bSelectWithOutfile)
                            {
                                sFileName = "No_File.TXT";
                                sFileType = ".TXT";
                                iEmptyFile = 1;
                            }

                        }
                        else
                        {
                            //--failure
                            if (sTDCObjectPath.Length > 0)
                            {
                                rsErr = sTDCObjectPath.ToString();
                                return -1;
                            }

                        }
                    }
                }

                return 1;
            }
            catch (System.Exception ex)
            {
                // Failures while logging are swallowed, so the caller still gets the original
                // exception message.
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FileSavingOptions", this.Name, "Document");
                }
                catch { }

                return -1;
            }
            finally
            {
                mfm = null;
                oDocTools = null;
                oDS = null;
            }
        }

        /// <summary>
        /// Saves one source file in one of two modes. With ShowUploadManager 0 and a file selected,
        /// it uploads now and registers the file, which sets iFileID. With ShowUploadManager 1 and
        /// a file selected, it only adds a transport row for a later transfer. When
        /// bSelectWithOutfile is set, nothing is recorded and it returns 1. SaveFile passes its
        /// sTDCObjectPath as rsErr.
        /// </summary>
        int FileSave(int iDocID, int iDoc_GENOKey, int iDocobjectType, int iAssocatedDoc, ref int iFileID, ref string sSourcePath, ref string sFileUrl, ref string rsErr)
        {
            FileManager.FileManager oFILE = new FileManager.FileManager(ref oTools);
            string sBaseWorkingFolder = string.Empty;
            string rsFileName = string.Empty;
            DataRow drTDC = null;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            cDocument oDocument;
            cFileManager oFileTransfer;
            string sTempErr = string.Empty;
            int iRefID = 0;
            try
            {
                if (oTools.ShowUploadManager == 0 && !bSelectWithOutfile)
                {
                    // Direct uploads turn the progress display off; the queued mode below turns it
                    // on.
                    oTools.NoNeedToShowProgress = true;

                    oFileTransfer = new cFileManager(ref oTools);
                    //--Get new physical name here which to be stored at database server
                    if (oFileTransfer.UploadFile(sSourcePath, ref sFileUrl, ref iRefID, ref rsFileName, iDoc_GENOKey, null) < (int)ReturnCode_Nucleus.Success)
                    {
                        // When UploadFile fails, rsFileName carries the error text instead of a
                        // stored name.
                        rsErr = rsFileName.ToString();
                        return -1;
                    }

                    oDocument = new cDocument(ref oTools);
                    string sConvPDF = string.Empty;

                    if (sSourcePath.Length > 0)
                    {
                        string sFPath = string.Empty;
                        string _ext = string.Empty;
                        // Only the sConvPDF output is used: it is passed on to ManageFile, and the
                        // other outputs are dropped.
                        oDocTools.GetOriginalFileName(sSourcePath, out sFPath, out sConvPDF, out _ext);

                    }
                    // ManageFile records the uploaded file using its URL, reference ID and source
                    // path, and fills iFileID.
                    if (oDocument.ManageFile(ref iFileID, Path.GetFileName(sSourcePath), sFileUrl, sSourcePath, iRefID, ref sTempErr, sConvPDF) != ReturnCode_Nucleus.Success)
                    {
                        rsErr = sTempErr;
                        return -1;
                    }


                }
                else if (oTools.ShowUploadManager == 1 || bSelectWithOutfile)
                {
                    //--Fill in dataset and add to the existing dataset
                    //--Set progress value
                    oTools.NoNeedToShowProgress = false;

                    if (!bSelectWithOutfile)
                    {
                        // The shared oDsFileTransport is prepared through CreateDSFileTransport
                        // before each new row is added. FILE_OPERATION_TYPE 0 and the object type
                        // as FILE_COMPOSITION describe the pending transfer.
                        oTools.CreateDSFileTransport(ref oDsFileTransport, false);
                        drTDC = oDsFileTransport.Tables[0].NewRow();

                        drTDC["IDOC_ID"] = iDocID;
                        drTDC["FILE_ID"] = iFileID;
                        drTDC["GENO_KEY"] = iDoc_GENOKey;
                        drTDC["FILE_OPERATION_TYPE"] = 0;
                        drTDC["FILE_COMPOSITION"] = iDocobjectType;

                        if (SelectedOption == FileOptions.OutlooksMails)
                        {
                            // Mails take their original name from the form field sFILENAME.
                            drTDC["ORIGINAL_F_NAME"] = sFILENAME;
                        }
                        else
                        {
                            string sTmpPath = string.Empty;
                            string sAppByCommon = string.Empty;
                            if (sSourcePath != string.Empty)
                            {
                                // For other sources, GetOriginalFileName also writes into the
                                // form-level sFileType. When the source path is empty or the file
                                // is missing, ORIGINAL_F_NAME ends up as an empty string.
                                if (File.Exists(sSourcePath))
                                    oDocTools.GetOriginalFileName(sSourcePath, out sTmpPath, out sFileType, out sAppByCommon);
                            }
                            drTDC["ORIGINAL_F_NAME"] = System.IO.Path.GetFileName(sTmpPath);
                        }

                        // The client path is kept so the queued transfer can read the file later.
                        // The row is added to table 0 of the shared dataset, and nothing is sent
                        // from this method.
                        drTDC["CLIENT_FILE_PATH"] = sSourcePath;
                        drTDC["ASSOCIATED_DOC"] = iAssocatedDoc;

                        oDsFileTransport.Tables[0].Rows.Add(drTDC);
                    }
                }

                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                oFILE = null;
            }
        }

        #endregion
    }
}
