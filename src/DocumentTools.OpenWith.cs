#region NAMESPACES
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Diagnostics;
using System.ServiceProcess;
using FileManager;
using Shared;
using WSecurity;
using Utilities;
using Lassalle.Flow;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using WMsg;
using Microsoft.Win32;
using System.Security.Policy;
using Nucleus_GateWay;
#endregion
namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region OrginalMethods

        /// <summary>
        /// Returns 1 after a merge or when there is nothing to merge. Returns 0 with sErr set when
        /// the key column is missing from either table, and -1 on any exception. A null oDsMain
        /// reaches the AcceptChanges call below and ends in the catch with -1.
        /// </summary>
        public int AddTransmttalDetails(ref DataSet oDsMain, string sColumn, ref string sErr)
        {
            int i = 0;
            try
            {
                // Only an empty name falls back to OBJECT_ID. A null sColumn throws here and the
                // method returns -1.
                if (sColumn.Length <= 0)
                    sColumn = "OBJECT_ID";
                // Needs at least two tables and one main row. Otherwise the result is 1, and table
                // 1 is still removed further down if it exists.
                if (oDsMain != null && oDsMain.Tables.Count > 1 && oDsMain.Tables[0].Rows.Count > 0)
                {
                    DataTable dtTransRef = oDsMain.Tables[1].Copy();
                    if (oDsMain.Tables[0].Columns.Contains(sColumn) && dtTransRef.Columns.Contains(sColumn))
                    {
                        // Each column is added only when absent, so calling this again on the same
                        // table does not throw a duplicate-column error.
                        if (!oDsMain.Tables[0].Columns.Contains("C_TRANS_REF_NO"))
                            oDsMain.Tables[0].Columns.Add("C_TRANS_REF_NO", typeof(string));
                        if (!oDsMain.Tables[0].Columns.Contains("C_RELEASED_ON"))
                            oDsMain.Tables[0].Columns.Add("C_RELEASED_ON", typeof(string));
                        if (!oDsMain.Tables[0].Columns.Contains("C_TRANS_TYPE_CODE"))
                            oDsMain.Tables[0].Columns.Add("C_TRANS_TYPE_CODE", typeof(string));
                        if (!oDsMain.Tables[0].Columns.Contains("P_TRANS_REF_NO"))
                            oDsMain.Tables[0].Columns.Add("P_TRANS_REF_NO", typeof(string));
                        if (!oDsMain.Tables[0].Columns.Contains("P_RELEASED_ON"))
                            oDsMain.Tables[0].Columns.Add("P_RELEASED_ON", typeof(string));
                        if (!oDsMain.Tables[0].Columns.Contains("P_TRANS_TYPE_CODE"))
                            oDsMain.Tables[0].Columns.Add("P_TRANS_TYPE_CODE", typeof(string));
                        if (!oDsMain.Tables[0].Columns.Contains("T_ACKNOWLEDGE_ON"))
                            oDsMain.Tables[0].Columns.Add("T_ACKNOWLEDGE_ON", typeof(DateTime));
                        oDsMain.Tables[0].AcceptChanges();
                        if (oDsMain.Tables[1].Rows.Count > 0)
                        {
                            DataRow[] drConTrans;
                            foreach (DataRow row in oDsMain.Tables[0].Rows)
                            {
                                // The filter is the key name, "=", and the row's value as text,
                                // e.g. OBJECT_ID=42. Matches come in Select order: the first fills
                                // the C_ columns, the second the P_ columns, and any later matches
                                // are ignored.
                                drConTrans = dtTransRef.Select(sColumn + "=" + row[sColumn]?.ToString());
                                if (drConTrans.Length > 0)
                                {
                                    row["C_TRANS_REF_NO"] = drConTrans[0]["TRANS_REF_NO"].ToString();
                                    if (dtTransRef.Columns.Contains("ACKNOWLEDGE_ON"))
                                    {
                                        // ACKNOWLEDGE_ON is copied only when non-empty. An empty
                                        // value leaves DBNull in the DateTime column instead of
                                        // failing conversion.
                                        if (drConTrans[0]["ACKNOWLEDGE_ON"].ToString().Length > 0)
                                            row["T_ACKNOWLEDGE_ON"] = drConTrans[0]["ACKNOWLEDGE_ON"].ToString();

                                    }
                                    // In this overload C_RELEASED_ON is a string column, so an
                                    // empty RELEASED_ON is stored as an empty string.
                                    row["C_RELEASED_ON"] = Convert.ToString(drConTrans[0]["RELEASED_ON"].ToString());
                                    if (dtTransRef.Columns.Contains("TRANS_TYPE_CODE"))
                                        row["C_TRANS_TYPE_CODE"] = Convert.ToString(drConTrans[0]["TRANS_TYPE_CODE"].ToString());
                                }
                                // Only runs when a second match exists. T_ACKNOWLEDGE_ON is still
                                // read from drConTrans[0], so it keeps the first match's value.
                                if (drConTrans.Length > 1)
                                {
                                    // Assigned as the raw cell value rather than through ToString,
                                    // so DBNull stays DBNull.
                                    row["P_TRANS_REF_NO"] = drConTrans[1]["TRANS_REF_NO"];
                                    if (dtTransRef.Columns.Contains("ACKNOWLEDGE_ON"))
                                    {
                                        if (drConTrans[0]["ACKNOWLEDGE_ON"].ToString().Length > 0)
                                            row["T_ACKNOWLEDGE_ON"] = drConTrans[0]["ACKNOWLEDGE_ON"].ToString();

                                    }
                                    row["P_RELEASED_ON"] = Convert.ToString(drConTrans[1]["RELEASED_ON"].ToString());
                                    if (dtTransRef.Columns.Contains("TRANS_TYPE_CODE"))
                                        row["P_TRANS_TYPE_CODE"] = Convert.ToString(drConTrans[1]["TRANS_TYPE_CODE"].ToString());
                                }
                            }
                        }
                        // Clears row states so the merged values are not reported as pending
                        // modifications.
                        oDsMain.AcceptChanges();
                        i = 1;
                    }
                    else
                    {
                        sErr = MsgManager.GetMessage("M_7146");
                    }
                }
                else
                    i = 1;
                // Table 1 is dropped on both the success path and the missing-column path, so
                // callers only ever get the main table back.
                if (oDsMain != null && oDsMain.Tables.Count > 1)
                    oDsMain.Tables.Remove(oDsMain.Tables[1]);
                oDsMain.AcceptChanges();
            }
            catch (Exception oEx)
            {
                try
                {
                    // A failure while logging is swallowed so the method still returns -1.
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", "DocumentTools", "Documetn");
                }
                catch (Exception e1)
                { }
                i = -1;
            }
            return i;
        }
        /// <summary>
        /// Same flow as the first overload and the same 1/0/-1 results; sObject is not read. Here
        /// the RELEASED_ON columns are created as DateTime, but only when this call is the one
        /// adding them.
        /// </summary>
        public int AddTransmttalDetails(ref DataSet oDsMain, string sColumn, string sObject, ref string sErr)
        {
            int iRslt = 0;
            try
            {
                if (sColumn.Length <= 0)
                    sColumn = "OBJECT_ID";
                if (oDsMain != null && oDsMain.Tables.Count > 1 && oDsMain.Tables[0].Rows.Count > 0)
                {
                    DataTable dtTransRef = oDsMain.Tables[1].Copy();
                    if (oDsMain.Tables[0].Columns.Contains(sColumn) && dtTransRef.Columns.Contains(sColumn))
                    {
                        if (!oDsMain.Tables[0].Columns.Contains("C_TRANS_REF_NO"))
                            oDsMain.Tables[0].Columns.Add("C_TRANS_REF_NO", typeof(string));
                        if (!oDsMain.Tables[0].Columns.Contains("C_RELEASED_ON"))
                            oDsMain.Tables[0].Columns.Add("C_RELEASED_ON", typeof(DateTime));
                        if (!oDsMain.Tables[0].Columns.Contains("C_TRANS_TYPE_CODE"))
                            oDsMain.Tables[0].Columns.Add("C_TRANS_TYPE_CODE", typeof(string));
                        if (!oDsMain.Tables[0].Columns.Contains("P_TRANS_REF_NO"))
                            oDsMain.Tables[0].Columns.Add("P_TRANS_REF_NO", typeof(string));
                        if (!oDsMain.Tables[0].Columns.Contains("P_RELEASED_ON"))
                            oDsMain.Tables[0].Columns.Add("P_RELEASED_ON", typeof(DateTime));
                        if (!oDsMain.Tables[0].Columns.Contains("P_TRANS_TYPE_CODE"))
                            oDsMain.Tables[0].Columns.Add("P_TRANS_TYPE_CODE", typeof(string));
                        if (!oDsMain.Tables[0].Columns.Contains("T_ACKNOWLEDGE_ON"))
                            oDsMain.Tables[0].Columns.Add("T_ACKNOWLEDGE_ON", typeof(DateTime));
                        oDsMain.Tables[0].AcceptChanges();
                        if (oDsMain.Tables[1].Rows.Count > 0)
                        {
                            DataRow[] drConTrans;
                            foreach (DataRow row in oDsMain.Tables[0].Rows)
                            {
                                drConTrans = dtTransRef.Select(sColumn + "=" + row[sColumn]?.ToString());
                                if (drConTrans.Length > 0)
                                {
                                    row["C_TRANS_REF_NO"] = drConTrans[0]["TRANS_REF_NO"].ToString();
                                    if (dtTransRef.Columns.Contains("ACKNOWLEDGE_ON"))
                                    {
                                        if (drConTrans[0]["ACKNOWLEDGE_ON"].ToString().Length > 0)
                                            row["T_ACKNOWLEDGE_ON"] = drConTrans[0]["ACKNOWLEDGE_ON"].ToString();

                                    }
                                    // The empty check keeps an empty string out of the DateTime
                                    // column, where conversion would throw; the cell stays DBNull
                                    // instead.
                                    if (drConTrans[0]["RELEASED_ON"].ToString().Length > 0)
                                        row["C_RELEASED_ON"] = drConTrans[0]["RELEASED_ON"].ToString();
                                    if (dtTransRef.Columns.Contains("TRANS_TYPE_CODE"))
                                        row["C_TRANS_TYPE_CODE"] = Convert.ToString(drConTrans[0]["TRANS_TYPE_CODE"].ToString());
                                }
                                if (drConTrans.Length > 1)
                                {
                                    row["P_TRANS_REF_NO"] = drConTrans[1]["TRANS_REF_NO"];
                                    if (dtTransRef.Columns.Contains("ACKNOWLEDGE_ON"))
                                    {
                                        if (drConTrans[0]["ACKNOWLEDGE_ON"].ToString().Length > 0)
                                            row["T_ACKNOWLEDGE_ON"] = drConTrans[0]["ACKNOWLEDGE_ON"].ToString();

                                    }
                                    // Same empty guard for the second match's release date.
                                    if (drConTrans[1]["RELEASED_ON"].ToString().Length > 0)
                                        row["P_RELEASED_ON"] = drConTrans[1]["RELEASED_ON"].ToString();
                                    if (dtTransRef.Columns.Contains("TRANS_TYPE_CODE"))
                                        row["P_TRANS_TYPE_CODE"] = Convert.ToString(drConTrans[1]["TRANS_TYPE_CODE"].ToString());
                                }
                            }
                        }
                        oDsMain.AcceptChanges();
                        iRslt = 1;
                    }
                    else
                    {
                        sErr = MsgManager.GetMessage("M_7146");
                    }
                }
                else
                    iRslt = 1;
                // As in the first overload, the reference table is removed whatever the merge
                // outcome.
                if (oDsMain != null && oDsMain.Tables.Count > 1)
                    oDsMain.Tables.Remove(oDsMain.Tables[1]);
                oDsMain.AcceptChanges();
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", "DocumentTools", "Documetn");
                }
                catch (Exception e1)
                { }
                iRslt = -1;
            }
            return iRslt;
        }
        #endregion
        /// <summary>
        ///Public generalized function for open/edit with  document 
        /// </summary>
        public int DocumentOpenWith(int viDocID, int iRevNo, int iVerNo, ref string rsErr)
        {
            // A separate DocumentTools built on the same oTools performs the external-link copy.
            Document.DocumentTools objDocTools = null;
            string[] sSQL = new string[1];
            string sName = string.Empty;
            int iRev = -1;
            int iVer = -1;
            objDocTools = new DocumentTools(ref oTools);
            DataSet moDataSet = new DataSet();
            rsErr = string.Empty;
            int isdocexits = -1;
            string sPath = string.Empty;
            int rts = -1;
            bool blspecific = false;
            bool blIsDeleted = false;
            try
            {
                // iRev and iVer keep the requested numbers. iRevNo and iVerNo are passed by ref to
                // Getdocumentdetails and may be changed by it.
                iVer = iVerNo;
                iRev = iRevNo;
                // A result below 1 returns -1, with rsErr left as Getdocumentdetails set it.
                isdocexits = Getdocumentdetails(viDocID, ref blspecific, ref blIsDeleted, ref iRevNo, ref iVerNo, ref moDataSet, ref rsErr);
                if (isdocexits < 1)
                {
                    return rts;
                }
                if (moDataSet == null || moDataSet.Tables.Count == 0 || moDataSet.Tables[0].Rows.Count == 0)
                {
                    rsErr = MsgManager.GetMessage("M_5971");
                    isdocexits = -1;
                    return isdocexits;
                }
                WSecurity.Tools objTools = new WSecurity.Tools(ref oTools);

                if (!CanByPassCopyRight(viDocID, oTools.LoginName, ref rsErr))
                {
                    if (blspecific)
                    {
                        if (oCsecurity == null)
                            oCsecurity = new CSecurity(ref oTools);
                        bSecurity = false;
                        bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document,
                            viDocID, oTools.LoginName, CSecurity.SecurityAccess.OPEN, ref rsErr);
                        if (!bSecurity && rsErr != string.Empty)
                        {
                            rsErr = MsgManager.GetMessage("M_5494") + rsErr;
                            return -1;
                        }
                    }
                }

                // Convert.ToInt32 throws on a non-numeric FILE_ID; the catch logs it and rethrows.
                int fid = Convert.ToInt32(moDataSet.Tables[0].Rows[0]["FILE_ID"].ToString());
                sName = moDataSet.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                // Revision and version come from the details row only when both numbers are still
                // -1 or lower after the details call.
                if (iRevNo <= -1 && iVerNo <= -1)
                {
                    iRev = Convert.ToInt32(moDataSet.Tables[0].Rows[0]["REVISION_NO"].ToString());
                    iVer = Convert.ToInt32(moDataSet.Tables[0].Rows[0]["VERSION_NO"].ToString());
                }
                sName = oTools.RemoveIllegalCharacters_In_FileNames(sName);
                string sFolder = string.Empty;
                try
                {
                    if (System.IO.Directory.Exists(Path.Combine(Path.GetTempPath(), "WRENCHTEMP")) != true)
                        System.IO.Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "WRENCHTEMP"));
                    sFolder = Path.Combine(Path.GetTempPath(), "WRENCHTEMP" + Path.DirectorySeparatorChar.ToString());
                    if (System.IO.Directory.Exists(sFolder + viDocID.ToString()) == true)
                    {
                        // Attributes are reset to Normal first because earlier copies were left
                        // read-only further down, and a recursive Directory.Delete fails on
                        // read-only files.
                        foreach (string sOldFile in System.IO.Directory.GetFiles(sFolder + viDocID.ToString(), "*", SearchOption.AllDirectories))
                            System.IO.File.SetAttributes(sOldFile, System.IO.FileAttributes.Normal);
                        System.IO.Directory.Delete((sFolder + viDocID.ToString()), true);
                        System.IO.Directory.CreateDirectory(sFolder + viDocID.ToString());
                    }
                    else
                        System.IO.Directory.CreateDirectory(sFolder + viDocID.ToString());
                    // Example: document 57 with name Plan.dwg gives <temp>\WRENCHTEMP\57\Plan.dwg.
                    sPath = sFolder + viDocID.ToString() + Path.DirectorySeparatorChar.ToString() + sName;
                }
                catch
                {
                    // If any folder step throws, the file goes straight into WRENCHTEMP without
                    // the per-document subfolder.
                    sPath = sFolder + sName;
                }
                oTools.saveRecentItems(viDocID, 1, 1, null, null, oTools.LoginName, ref rsErr);

                int rtn = -1;
                // External links are copied into the folder that will hold the file. A result
                // below 1 aborts the open. A result of 2 triggers the cross-reference path
                // clearing after the file copy.
                rtn = objDocTools.Copy_ExternalLinks(viDocID, System.Type.Missing, -1, Path.GetDirectoryName(sPath),
                    Document.DocumentTools.CopyPurpose.Copy, false, ref rsErr);

                if (rtn < 1)
                    throw (new Exception(MsgManager.GetMessage("M_17298") + rsErr));

                FileManager.FileManager objFileMgr = new FileManager.FileManager(ref oTools);
                // A "cannot access the file" error, where another process holds the target, is
                // replaced by message M_5927 before it is rethrown.
                if (objFileMgr.Copy(fid, sPath, ref rsErr) < 1)
                {
                    if (rsErr.Contains("ERROR : The process cannot access the file"))
                        rsErr = MsgManager.GetMessage("M_5927");
                    throw new Exception(rsErr);
                }
                // Runs after the file copy because ClearXrefPath works on the file already at
                // sPath.
                if (rtn == 2)
                {
                    Utilities.DocumentTools objTool = new Utilities.DocumentTools(ref oTools);
                    int iFileID = viDocID;

                    if (!(objTool.ClearXrefPath(sPath, iFileID) == 1))
                        throw (new Exception(MsgManager.GetMessage("M_6083")));
                }
                // This read-only flag is what the attribute reset above undoes on the next open of
                // the same document.
                System.IO.File.SetAttributes(sPath, System.IO.FileAttributes.ReadOnly);

                // Errors from OpenAs only land in rsErr; the method still returns 1.
                OpenAs(sPath, ref rsErr);

                isdocexits = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                    // DO NOTHING :)
                }
                // Failures after the details check reach the caller as a new Exception carrying
                // only the message, not as -1. The full text is in the error log.
                throw (new Exception(ex.Message));
            }
            return isdocexits;
        }

        public void OpenAs(string sfilePath, ref string sErr)
        {
            try
            {
                // Builds the command "<System>\rundll32.exe <System>\shell32.dll,OpenAs_RunDLL
                // <path>", which shows the Windows "Open With" chooser for that file.
                // Process.Start returns without waiting for the user's choice.
                String system = Environment.GetFolderPath(Environment.SpecialFolder.System);
                string rundll32_requestfilepath = system + "\\rundll32.exe";
                ProcessStartInfo psi = new ProcessStartInfo(rundll32_requestfilepath);
                string s = "OpenAs_RunDLL " + sfilePath;
                string shell32path = system + "\\shell32.dll,";
                psi.Arguments = shell32path + s;

                Process.Start(psi);
            }
            catch (Exception ex)
            {
                // Shows the error to the user and also returns the full exception text through
                // sErr.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                sErr = ex.ToString();
            }
        }

        /// <summary>
        /// Checks run in order: file composition, existence, specific flag, viewer, document
        /// details. The first failing check decides the result: 0 only for a file-composition
        /// document, -1 for every other refusal or error, and 1 when all pass.
        /// </summary>
        public int CheckRightForOpenWith(int iDocID, int iRevNo, int iVerNo, ref string rsErr)
        {
            int ret = -1;
            string[] lsSQL = null;
            try
            {
                int fID = -1;
                int iR = iRevNo;
                int iV = iVerNo;
                bool blspecific = false;
                bool blDocSpecific = false;
                bool blIsDeleted = false;
                string sName = string.Empty;
                DataSet moDataSet = new DataSet();
                lsSQL = new string[1];
                lsSQL[0] = "*,SELECT  FILE_COMPOSITION FROM DOC_INFO WHERE IDOC_ID =" + iDocID.ToString();
                if (oTools.GetData(oTools.Native, lsSQL, ref moDataSet, ref rsErr) == 1)
                {
                    if (moDataSet != null && moDataSet.Tables.Count > 0 && moDataSet.Tables[0].Rows.Count > 0)
                    {
                        int FILE_COMPOSITION = 0;
                        // TryParse leaves 0 on an empty or non-numeric value, so such a document
                        // is treated as not a file composition.
                        int.TryParse(moDataSet.Tables[0].Rows[0]["FILE_COMPOSITION"].ToString(), out FILE_COMPOSITION);
                        if (FILE_COMPOSITION == 1)
                        {
                            rsErr = MsgManager.GetMessage("M_6861");
                            return 0;
                        }
                    }

                }
                else
                {
                    // On a query failure, rsErr holds whatever GetData reported.
                    return -1;
                }
                moDataSet = new DataSet();
                // Only -1 stops here; any other result goes on to the specific-flag check.
                ret = IsDocumentExists(iDocID, ref blspecific, ref rsErr);
                if (ret == -1)
                {
                    return ret;
                }

                // Documents not flagged specific are refused with message M_9099, built through
                // oTools.GetMessage with code 700002.
                if (!blspecific)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_9099"),
                        700002, true);
                    ret = -1;
                    return ret;
                }

                FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);
                int iView = -1;
                string sMsg = string.Empty;
                // A successful lookup that yields viewer 0 is refused with M_5602. A failed lookup
                // reports its own message, or M_5981 when it gave none.
                if (oFM.GetViewer(iDocID, iRevNo, iVerNo, ref iView, ref sMsg) == 1)
                {
                    if (iView == 0)
                    {
                        rsErr = MsgManager.GetMessage("M_5602");
                        ret = -1;
                        return ret;
                    }
                }
                else
                {
                    if (!(sMsg.Length > 0))
                        rsErr = MsgManager.GetMessage("M_5981");
                    else
                        rsErr = sMsg;
                    ret = -1;
                    return ret;
                }

                // Works on the copies iR and iV so that iRevNo and iVerNo keep the caller's
                // values.
                ret = Getdocumentdetails(iDocID, ref blDocSpecific, ref blIsDeleted, ref iR, ref iV, ref moDataSet, ref rsErr);
                if (ret < 1)
                {
                    return ret;
                }
                if (moDataSet == null || moDataSet.Tables.Count == 0 || moDataSet.Tables[0].Rows.Count == 0)
                {
                    rsErr = MsgManager.GetMessage("M_5971");
                    ret = -1;
                    return ret;
                }
                // A non-numeric FILE_ID throws here, and the catch turns it into -1 with the
                // exception message.
                fID = Convert.ToInt32(moDataSet.Tables[0].Rows[0]["FILE_ID"].ToString());
                sName = moDataSet.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                sName = oTools.RemoveIllegalCharacters_In_FileNames(sName);
                ret = 1;
                return ret;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                ret = -1;
                return ret;
            }
            finally
            {
                lsSQL = null;
            }
        }
    }
}
