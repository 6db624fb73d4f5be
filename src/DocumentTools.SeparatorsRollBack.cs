/*
 * Helpers that find separator characters in a file name, a bulk permission check that writes one
 * result per row into a DataSet, and a document version rollback that reports its outcome in
 * message boxes or a status window. The character helpers work as a pair: FindToCharacter or
 * FindFromCharacter turns a numeric code into a separator string, which GetIndex can then search
 * for. Every method except the rollback reports errors through a ref sErr string. The helpers
 * return 1 or -1; the security check returns a Nucleus return code.
 */
using System;
using System.Data;
using System.Windows.Forms;

using WSecurity;
using WBizLogics;

using Nucleus_GateWay; using cDocument = Nucleus_GateWay.cDocument;
using Shared;
using WMsg;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region User Defined Functions -- Internal

        /// <summary>
        /// Finds the iPosition-th occurrence of sCharacter after the position passed in iIndex, and
        /// leaves its index in iIndex. For example, with sFileName "a-b-c", sCharacter "-", iIndex
        /// -1 and iPosition 2, the first pass finds 1 and the second finds 3. An exception, such as
        /// a start position past the end of the string, gives -1 and sets sErr.
        /// </summary>
        private int GetIndex(string sCharacter, int iPosition, ref int iIndex, string sFileName, ref string sErr)
        {
            int iReturn = 1;
            try
            {
                // If iPosition is zero or negative, iIndex is left as passed in. When a pass finds
                // no match, iIndex stays -1 and the search ends.
                for (int i = 0; i < iPosition; i++)
                {
                    // The search starts one past the previous hit so the same occurrence is not
                    // counted twice. A starting iIndex of -1 therefore searches from the first
                    // character.
                    iIndex = sFileName.IndexOf(sCharacter, (iIndex + 1));
                    if (iIndex == -1) break;
                }
            }
            catch (Exception err)
            {
                iReturn = -1;
                sErr = err.Message;
                try { oTools.ErrorLog(err.ToString(), err.Message, "GetDocPropertiesFromFileName", "", " DocumentTools"); }
                catch { }
            }
            return iReturn;
        }
        /// <summary>
        /// Maps codes 1 to 14 to a separator: 1 is "-", 4 is a space and 14 is "}". Any other value
        /// gives an empty string rather than an error, so callers must check sCharacter for
        /// emptiness.
        /// </summary>
        private int FindToCharacter(int iValue, ref string sCharacter, ref string sErr)
        {
            int iReturn = 1;
            sErr = string.Empty;
            try
            {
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
                    case 12:
                        sCharacter = "]";
                        break;
                    case 13:
                        sCharacter = ")";
                        break;
                    case 14:
                        sCharacter = "}";
                        break;
                    default:
                        sCharacter = string.Empty;
                        break;
                }
            }
            catch (Exception err)
            {
                iReturn = -1;
                sErr = err.Message;
                try { oTools.ErrorLog(err.ToString(), err.Message, "FindFromCharacter", "", " Document"); }
                catch { }
            }
            return iReturn;
        }
        /// <summary>
        /// Maps codes 4 to 17 to separators using a different numbering from FindToCharacter. Here
        /// 4 is "-" and 14 is a space, so a code meant for one table picks a different character in
        /// the other. Codes below 4 or above 17 give an empty string.
        /// </summary>
        private int FindFromCharacter(int iValue, ref string sCharacter, ref string sErr)
        {
            int iReturn = 1;
            sErr = string.Empty;
            try
            {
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
                    case 15:
                        sCharacter = "]";
                        break;
                    case 16:
                        sCharacter = ")";
                        break;
                    case 17:
                        sCharacter = "}";
                        break;
                    default:
                        sCharacter = string.Empty;
                        break;
                }
            }
            catch (Exception err)
            {
                iReturn = -1;
                sErr = err.Message;
                try { oTools.ErrorLog(err.ToString(), err.Message, "FindFromCharacter", "", " Document"); }
                catch { }
            }
            return iReturn;
        }

        #endregion

        /// <summary>
        /// Runs the document security check for each row in the first table of oDsSecurity and
        /// writes the integer return code into an OBJECT_PERMISSION column, creating that column if
        /// it is missing. The method returns the result of the last row checked, not a summary, and
        /// eSecurityAccess also holds that row's access. If no row is checked, it returns Failure.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus CheckDocBulkSecurity(DataSet oDsSecurity, ref NucleusEnumerators.SecurityAccess eSecurityAccess, NucleusEnumerators.Document.Security rtSecurityType, ref string sErr)
        {
            int iObjectID = -1;
            NucleusEnumerators.ReturnCode_Nucleus eReturn = NucleusEnumerators.ReturnCode_Nucleus.Failure;
            try
            {

                if (oDsSecurity != null || oDsSecurity.Tables.Count > 1 || oDsSecurity.Tables[0].Rows.Count > 1)
                {
                    if (!oDsSecurity.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                    {
                        oDsSecurity.Tables[0].Columns.Add("OBJECT_PERMISSION", typeof(int));
                    }

                    if (oDsSecurity.Tables[0].Columns.Contains("OBJECT_ID"))
                    {
                        // Creates the security object once and keeps it in the shared field, so
                        // later calls reuse it.
                        if (oNucSecurity == null)
                            oNucSecurity = new cSecurity(ref oTools);

                        for (int i = 0; i < oDsSecurity.Tables[0].Rows.Count; i++)
                        {
                            // Rows whose OBJECT_ID is empty or not an integer are skipped, and
                            // their OBJECT_PERMISSION value is left as it was, which is DBNull if
                            // the column was just added.
                            if ((Convert.ToString(oDsSecurity.Tables[0].Rows[i]["OBJECT_ID"])).Length > 0)
                            {
                                if (int.TryParse(Convert.ToString(oDsSecurity.Tables[0].Rows[i]["OBJECT_ID"]), out iObjectID))
                                {
                                    eReturn = oNucSecurity.CheckSecurity(iObjectID, NucleusEnumerators.Nucleus_Objects.Document, rtSecurityType, oTools.LoginName, ref eSecurityAccess, ref sErr);
                                    oDsSecurity.Tables[0].Rows[i]["OBJECT_PERMISSION"] = (int)eReturn;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                eReturn = NucleusEnumerators.ReturnCode_Nucleus.Failure;
                sErr = err.Message;
            }
            return eReturn;
        }
        
        /// <summary>
        /// Rolls document iDoc_ID back to the given version and revision. It returns 1 on success
        /// and -1 on failure, and on partial success it returns whatever CreateErrorTable returned.
        /// Failures are reported to the user in message boxes or a status window, not through an
        /// error string.
        /// </summary>
        public Int32 RollBackVersion(int iDoc_ID, int iVersion, int iRevision)
        {
            int iReturn = -1;
            DataSet oDsStatus = null;
            string sErr = string.Empty;
            string sMsg = string.Empty;
            try
            {
                int iHelpIndex = -1;
                string sMessage = string.Empty;
                string sDocNo = string.Empty;
                DataSet oDsSearchSchema = new DataSet();
                DataRow oDrMain = null;

                cDocument oDocument = new cDocument(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus eReturn = NucleusEnumerators.ReturnCode_Nucleus.Failure;
                
                // Fetches the empty input schema for the rollback operation. A failure here is
                // thrown so the catch block shows sMsg.
                eReturn = oDocument.GetSchema_Document(NucleusEnumerators.Document.Operations.RollBackVersion, ref oDsSearchSchema, ref sMsg);
                if (eReturn != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    throw (new Exception(sMsg));
                
                // The request is a single INPUT_MAIN row, with PROCESS_ID fixed at 1.
                oDrMain = oDsSearchSchema.Tables["INPUT_MAIN"].NewRow();
                oDrMain["PROCESS_ID"] = 1;
                oDrMain["IDOC_ID"] = iDoc_ID;
                oDrMain["REVISION_NO"] = iRevision;
                oDrMain["VERSION_NO"] = iVersion;
                oDsSearchSchema.Tables["INPUT_MAIN"].Rows.Add(oDrMain);
                // Marks the added row as Unchanged; the row stays in the table that is passed to
                // RollBackVersion.
                oDsSearchSchema.AcceptChanges();

                eReturn = oDocument.RollBackVersion(ref oDsSearchSchema, ref sMsg);

                if (eReturn == NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    sDocNo = WMsg.MsgManager.GetMessage("M_5629");
                    Utilities.DocumentTools oDocTools=new Utilities.DocumentTools(ref oTools);
                    oDocTools = null;
                    iReturn = 1;
                }
                else
                {
                    cUtilities oUtilities = new cUtilities(ref oTools);
                    // On Failure, the status table is used only when Tables[1] has more than one
                    // row. With exactly one row, control moves on to the sMsg branch below. If
                    // sMsg is empty there, the method returns -1 without showing anything.
                    if (eReturn == NucleusEnumerators.ReturnCode_Nucleus.Failure && oDsSearchSchema != null && oDsSearchSchema.Tables.Count > 1 && oDsSearchSchema.Tables[1].Rows.Count > 1)
                    {
                        oDsStatus = new DataSet();
                        // Merging copies the status table into a new DataSet, so it becomes
                        // Tables[0], which is what CreateErrorTable and the row check below work
                        // with.
                        oDsStatus.Merge(oDsSearchSchema.Tables[1]);
                        sMessage = "RollBack operation failed for the following documents";
                        // iReturn takes the result of CreateErrorTable here, but this path still
                        // returns -1 because the rollback failed.
                        iReturn = oUtilities.CreateErrorTable(ref oDsStatus, ref sErr);
                        // An error box appears only when CreateErrorTable returns -1 and sErr has
                        // text. Otherwise the method goes on and shows the status rows.
                        if (iReturn == -1 && sErr.Length > 0)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return iReturn;
                        }
                        if (oDsStatus != null && oDsStatus.Tables.Count > 0 && oDsStatus.Tables[0].Rows.Count > 0)
                        {
                            // Index 0 and iHelpIndex are passed through unchanged. The index value
                            // that comes back is not used afterwards.
                            oUtilities.ShowHelpWindow(oDsStatus, sMessage, 0, ref iHelpIndex);
                        }
                        return -1;
                    }
                    else if (eReturn == NucleusEnumerators.ReturnCode_Nucleus.PartialSuccess && oDsSearchSchema != null && oDsSearchSchema.Tables.Count > 1 && oDsSearchSchema.Tables[1].Rows.Count > 0)
                    {
                        oDsStatus = new DataSet();
                        oDsStatus.Merge(oDsSearchSchema.Tables[1]);
                        sMessage = "RollBack operation status for the following documents.";
                        iReturn = oUtilities.CreateErrorTable(ref oDsStatus, ref sErr);
                        if (iReturn == -1 && sErr.Length > 0 )
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return iReturn;
                        }
                        if (oDsStatus != null && oDsStatus.Tables.Count > 0 && oDsStatus.Tables[0].Rows.Count > 0)
                        {
                            oUtilities.ShowHelpWindow(oDsStatus, sMessage, 0, ref iHelpIndex);
                        }
                        // Returns CreateErrorTable's result, so on partial success the caller may
                        // get a value other than 1.
                        return iReturn;
                    }
                    else if (eReturn == NucleusEnumerators.ReturnCode_Nucleus.Failure && sMsg.Length > 0)
                    {
                        // A plain failure message is shown with an Information icon, and the
                        // method returns -1.
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return iReturn;
                    }
                }
            }
            catch (Exception err)
            {
                // Any exception, including a failed schema fetch, is shown with an Exclamation
                // icon. The method then returns whatever value iReturn held when the exception was
                // thrown.
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return iReturn;
        }
    }
}
