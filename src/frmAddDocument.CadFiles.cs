/*
 * Handles the CAD-specific checks made when a document is added from a file. For assembly files
 * (.ASM, .SLDASM, .IAM), HandleThreeDFiles reads the part-number settings from CONFIG_PART. It may
 * then build the document number from a cross-reference part number and a genealogy level code,
 * and it refuses the add when the document-existence check flags the number and sheet. For
 * drawings (.DFT, .SLDDRW, .IDW), CollectTemplateID opens the file in its CAD application to read
 * the template name, then looks up that template's ID. The methods share form fields: sFileType
 * (assigned in HandleThreeDFiles, read in CollectTemplateID), iTEMPLATEID, sDocumentNumber,
 * sDOCNUMBER and lFileSize.
 */
#region Using Directives
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;

using Shared;

using WMsg;
using WSecurity;
using AutoVue;
using FileManager;
using CreatePS;
#endregion
namespace Document
{
    #region Class frmAddDocument
    public partial class frmAddDocument : System.Windows.Forms.Form
    {
        #region HandleThreeDFiles
        /// <summary>
        /// Returns 1 when the add may go on and -1 otherwise. rsErr is set only when an exception
        /// is caught; the other -1 paths show a message box instead. Files that are not assemblies
        /// only get their type and size recorded before returning 1.
        /// </summary>
        private int HandleThreeDFiles(DataSet oDsXrefs, ref string rsErr)
        {
            string sSql = string.Empty;
            string sMsg = string.Empty;
            int iRetVal = -1;
            string[] sSqlArr = null;
            int iNewDocID = -1;
            DocumentTools oDocTools = null;
            try
            {
                // When the file exists, GetOriginalFileName below can overwrite this value through
                // its out parameter, so the later comparisons use whatever type that call reports.
                sFileType = System.IO.Path.GetExtension(txtFN.Text).ToUpper().Trim();
                string sOriginalFileName = string.Empty;
                string sFileCreationDate = string.Empty;
                oDocTools = new DocumentTools(ref oTools);

                if (txtFN.Text != string.Empty)
                {
                    if (System.IO.File.Exists(txtFN.Text))
                    {
                        oDocTools.GetOriginalFileName(txtFN.Text, out sOriginalFileName, out sFileType, out sFileCreationDate);
                    }
                }
                // A missing path leaves lFileSize at 0.
                this.GetFileSize(txtFN.Text); //Get the file size and store it in Filesize variable. 

                sSql = sFileType;

                if (sFileType.ToUpper() == ".ASM" || sFileType.ToUpper() == ".SLDASM" || sFileType.ToUpper() == ".IAM")
                {
                    DataSet oDs = null;
                    sSqlArr = new string[1];
                    sSqlArr[0] = " *, SELECT DOC_NO_EQLTO_PART_NO,DOC_NO_EQLTO_PART_NO_PART_TYPE,DOC_NO_EQLTO_PART_NO_GENO_CODE FROM CONFIG_PART";
                    // Any GetData result below 1 counts as failure: iDocID is reset to -1 and the
                    // returned message is shown.
                    if (oTools.GetData(oTools.Native, sSqlArr, ref oDs, ref sMsg) < 1)
                    {
                        iDocID = -1;
                        System.Windows.Forms.MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }
                    // Only the first settings row is read. A value that fails to parse makes
                    // TryParse store 0, while an empty result keeps the field's earlier value.
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDs.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_GENO_CODE"].ToString(), out iDocNumberEQLToPartNoGenoCode);
                    }
                    // The number is derived only when the setting equals 1 and the user has not
                    // already supplied a document number.
                    if (iDocNumberEQLToPartNoGenoCode == 1 && sDocumentNumber.Length == 0)
                    {
                        DataRow[] rowXrefsInfo = null;
                        if (oDsXrefs.Tables.Contains("XREFVIEW") && oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                        {
                            // Doubling single quotes keeps the path valid inside the
                            // DataTable.Select filter. The filter keeps rows for this exact file
                            // path that have a non-empty PART_NO, and the first match wins.
                            rowXrefsInfo = oDsXrefs.Tables["XREFVIEW"].Select("FILE_PATH ='" + txtFN.Text.Replace("'", "''") + "' AND PART_NO<>''");
                            if (rowXrefsInfo.Length > 0)
                            {
                                sDocumentNumber = rowXrefsInfo[0]["PART_NO"].ToString();
                            }
                        }
                        string sStatus = string.Empty;
                        // The call runs even without a match, passing an empty string, in which
                        // case sDOCNUMBER becomes empty. sDocumentNumber keeps the bare part
                        // number, and the generated number goes only to sDOCNUMBER.
                        this.GenearateDocNowithGenoCode(sDocumentNumber, ref sStatus);
                        sDOCNUMBER = sStatus;
                    }
                    oDocTools = new DocumentTools(ref oTools);
                    string sSheetno = sSHEETNO.ToString();
                    // A return value other than 1 means the check itself failed. The result of the
                    // check comes back separately through iNewDocID.
                    iRetVal = oDocTools.IsDocumentExists(sDOCNUMBER, sSheetno, ref iNewDocID, ref sMsg);
                    if (iRetVal != 1)
                    {
                        System.Windows.Forms.MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }

                    // A flag value of 1 blocks the add in both branches, which differ only in the
                    // message key (M_75 or M_1802). Any iCalledForCorrespondence value other than
                    // 0 or 1 falls through to return 1.
                    if (iNewDocID == 1 && iCalledForCorrespondence == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_75"), 702041, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }
                    if (iNewDocID == 1 && iCalledForCorrespondence == 1)
                    {
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1802"), 702041, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }                    
                }
                return 1;
            }
            catch (System.Exception e)
            {
                // Logging is wrapped so that a failing logger cannot replace the original error
                // returned in rsErr.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "HandleSoldeWorks.", this.Name, "Document");
                }
                catch { }
                rsErr = e.Message;
                return (-1);
            }
            finally
            {
            }
        }
        #endregion
        #region CollectTemplateID
        /// <summary>
        /// Sets iTEMPLATEID and returns 1, or -1 when the lookup query fails or an exception is
        /// caught.
        /// </summary>
        private int CollectTemplateID(ref string rsErr)
        {
            int iReturn = -1;
            string sMsg = string.Empty;
            AppLink.WrenchSolidEdgeLink oSolid = null;
            AppLink.WrenchSolidWorksLink oSolidWorks = null;
            AppLink.WrenchInventorLink oInventor = null;
            string sName = null;
            string[] sSql = new string[1];
            DataSet oDsFindTempID = new DataSet();
            bool bLinkStarted = false;
            try
            {
                if (SelectedOption == FileOptions.WrenchTemplates)
                {
                    // The count checked is the row count of the row's table, not a property of the
                    // row itself. With no selected row the ID is reset to 0.
                    if (oDrSelectedTemplateInfo != null && oDrSelectedTemplateInfo.Table.Rows.Count > 0)
                        int.TryParse(oDrSelectedTemplateInfo["TEMPLATE_ID"].ToString(), out iTEMPLATEID);
                    else
                        iTEMPLATEID = 0;
                }
                else
                {
                    // Any other extension leaves iTEMPLATEID unchanged and returns 1.
                    if (sFileType.ToUpper() == ".DFT" || sFileType.ToUpper() == ".SLDDRW" || sFileType.ToUpper() == ".IDW")
                    {
                        if (sFileType.ToUpper() == ".DFT")
                        {
                            oSolid = new AppLink.WrenchSolidEdgeLink();
                            // Solid Edge reads the template name straight from the file path. A
                            // failure throws, and the catch below logs it and returns -1.
                            if (oSolid.GetTemplateName(txtFN.Text, ref sName, ref sMsg) != AppLink.WrenchSolidEdgeLink.ReturnCodes.SUCCESS)
                                throw new Exception(sMsg);
                            bLinkStarted = true;
                            if (bLinkStarted)
                            {
                                oSolid.CloseDocument(AppLink.WrenchSolidEdgeLink.SaveMode.DONOTSAVE, ref sMsg);
                                oSolid.QuitApplication(ref sMsg);
                            }
                        }
                        else if (sFileType.ToUpper() == ".SLDDRW")
                        {
                            oSolidWorks = new AppLink.WrenchSolidWorksLink();
                            // If SolidWorks fails to start or cannot open the file, no template
                            // name is read.
                            if (oSolidWorks.StartSolidWorks(AppLink.WrenchSolidWorksLink.ShowMode.NOTSHOW, ref rsErr) == AppLink.WrenchSolidWorksLink.ReturnCodes.SUCCESS)
                            {
                                if (oSolidWorks.OpenFile(txtFN.Text, ref sMsg) == AppLink.WrenchSolidWorksLink.ReturnCodes.SUCCESS)
                                {
                                    oSolidWorks.GetTemplateName(ref sName, ref sMsg);
                                    // The name is cut down to a bare file name with a fixed
                                    // extension so it can match ORIGINAL_F_NAME, for example
                                    // "C:\T\A size.slddrw" becomes "A size.SLDDRW".
                                    sName = Path.GetFileNameWithoutExtension(sName);
                                    sName += ".SLDDRW";
                                    oSolidWorks.CloseDocument(txtFN.Text, ref sMsg);
                                }
                                oSolidWorks.QuitApplication(ref sMsg);
                            }
                        }
                        else if (sFileType.ToUpper() == ".IDW")
                        {
                            oInventor = new AppLink.WrenchInventorLink();
                            if (oInventor.StartInventor(AppLink.WrenchInventorLink.ShowMode.NOTSHOW, ref sMsg) == AppLink.WrenchInventorLink.ReturnCodes.SUCCESS)
                            {
                                if (oInventor.GetTemplateName(ref sName, ref sMsg) != AppLink.WrenchInventorLink.ReturnCodes.SUCCESS)
                                    throw new Exception(sMsg);
                                sName = Path.GetFileNameWithoutExtension(sName);
                                sName += ".IDW";
                                oInventor.CloseDocument(ref sMsg);
                            }
                            // Quit is called whether or not Inventor started.
                            oInventor.QuitApplication(ref sMsg);
                        }
                        if (sName.Trim().Length > 0)
                        {
                            // The name goes through CompileSQL before being embedded, and the N
                            // prefix makes it a Unicode literal. Only the first TEMPLATE_ID
                            // returned is used.
                            sSql[0] = "*,SELECT TEMPLATE_ID FROM TEMPLATE_HDR LEFT OUTER JOIN FILE_INDEX ON TEMPLATE_HDR.FILE_ID = FILE_INDEX.FILE_ID " +
                            "WHERE ORIGINAL_F_NAME= N'" + oTools.CompileSQL(sName.ToString()) + "'";
                            iReturn = oTools.GetData(oTools.Native, sSql, ref oDsFindTempID, ref sMsg);
                            // A -1 returns without setting rsErr. Results other than 1 and -1
                            // leave iTEMPLATEID unchanged but still return 1.
                            if (iReturn == -1) return (-1);
                            if (iReturn == 1)
                            {
                                if (oDsFindTempID.Tables.Count > 0 && oDsFindTempID.Tables[0].Rows.Count > 0)
                                    int.TryParse(oDsFindTempID.Tables[0].Rows[0]["TEMPLATE_ID"].ToString(), out iTEMPLATEID);
                            }
                        }
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CollectTemplateID", this.Name, "Document");
                }
                catch { };
                return -1;
            }
            finally
            {
                // Only the references are dropped here; each CAD application was already told to
                // quit in its branch above.
                oSolid = null;
                oSolidWorks = null;
                oInventor = null;
                sSql = null;
                oDsFindTempID = null;
            }
        }
        #endregion

        /// <summary>
        /// Stores the file length in lFileSize, or 0 when the file does not exist. If an exception
        /// is thrown, it is logged and lFileSize keeps its previous value.
        /// </summary>
        private void GetFileSize(string path)
        {
            try
            {
                lFileSize = File.Exists(path) ? new FileInfo(path).Length : 0;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "GetFileSize", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// The number of a part's document is the part number followed by the level code of its
        /// class, "P100" and "A1" give "P100A1".
        /// </summary>
        private void GenearateDocNowithGenoCode(string sPartNo, ref string rsDocNo)
        {
            try
            {
                // The output starts as the bare part number, so an empty part number, a
                // non-positive iDOC_GENO_Key, a missing GENEALOGY row or an exception all leave
                // the part number unchanged.
                rsDocNo = sPartNo;
                if (sPartNo.Length == 0 || iDOC_GENO_Key <= 0)
                    return;
                // The key is passed as a query parameter rather than concatenated into the SQL.
                DataTable oDt = GetParamData("SELECT LEVEL_CODE FROM GENEALOGY WHERE GENO_KEY = @p0", iDOC_GENO_Key);
                if (oDt.Rows.Count > 0)
                    rsDocNo = sPartNo + oDt.Rows[0]["LEVEL_CODE"].ToString();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "GenearateDocNowithGenoCode", this.Name, "Document"); }
                catch { }
            }
        }
    }
    #endregion
}
