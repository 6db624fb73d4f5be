/*
 * Opens the frmAddDocument dialog to add a document from a task (the Add_InWBS overloads) or from
 * a part (Add_InPART). Depending on the overload, it first looks up the order number and checks
 * the login's rights. Each method shows a wait cursor and an "Initialising" message, and its
 * finally block restores both even on an early return. Results come back through ref parameters
 * and the shared fields bAddTaskRelatedDoc and AddTaskRelatedDocAttemptCount, which are copied
 * from the form before it is disposed. The return code is 1 on success, -1 after a caught
 * exception in the Add_InWBS overloads, 0 when the AddRevision genealogy check denies access, and
 * any non-1 GetData result unchanged; oCsecurity is created on first use and then reused.
 */
namespace Document
{
    using System;
    using System.Windows.Forms;
    using System.Data;
    using Shared;
    public partial class DocumentTools : IDisposable
    {
        #region public
        /// <summary>
        /// Adds a task document for an order, optionally under genealogy iDocGeno. A GENO_CORRES
        /// value of 1 on that genealogy forces IsCorrespondence on, whatever the caller passed. The
        /// dialog is shown only if the order row exists; otherwise riDocID is left as passed in and
        /// the method still returns 1.
        /// </summary>
        public int Add_InWBS(int iTaskID, int iDocGeno, int SelectedIndex, int viOrderID, int iDocumentTask, ref int riDocID, DocumentTaskRevsionData structDocumentTaskRevisionData, bool IsCorrespondence, int iPreventWF, ref string rsErr,  DataSet oDsMapField, string sFilePath)
        {
            int iRetVal = -1;
            string[] sProcs = new string[2];
            DataSet oDs = new DataSet();
            bool _bAttachedRevWithSeries = false;
            LevelManager.LevelSecurity oLevelSecurity = new LevelManager.LevelSecurity(ref oTools);
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // viOrderID is concatenated into the SQL text, and the ORDER_NO row lands in
                // oDs.Tables[0], which is later read for the form's OrderNo. On this first GetData
                // call, sProcs[1] is still null.
                sProcs[0] = "*, Select ORDER_NO From ORDER_MASTER Where ORDER_ID = " + viOrderID;
                iRetVal = oTools.GetData(oTools.Native, sProcs, ref oDs, ref rsErr);
                if (iRetVal != 1)
                    return iRetVal;
                if (iDocGeno > 0)
                {
                    // Filling sProcs[1] and calling GetData again re-runs both statements; the
                    // code then reads the order row from Tables[0] and the genealogy row from
                    // Tables[1].
                    sProcs[1] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY =" + iDocGeno;
                    iRetVal = oTools.GetData(oTools.Native, sProcs, ref oDs, ref rsErr);
                    if (iRetVal != 1)
                        return iRetVal;
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[1].Rows.Count > 0)
                    {
                        // A null value, an empty value, or any value other than 1 leaves
                        // IsCorrespondence as the caller passed it.
                        if (oDs.Tables[1].Rows[0]["GENO_CORRES"] != (object)DBNull.Value &&
                        oDs.Tables[1].Rows[0]["GENO_CORRES"].ToString() != string.Empty && Convert.ToInt32(oDs.Tables[1].Rows[0]["GENO_CORRES"]) == 1)
                        {
                            IsCorrespondence = true;
                        }
                    }
                    // Created once and kept in the class field, so later calls reuse the same
                    // security object.
                    if (oCsecurity == null)
                        oCsecurity = new WSecurity.CSecurity(ref oTools);
                    bSecurity = false;
                    iRetVal = 1;
                    // bSecurity is a class field, so this result stays visible after the call. A
                    // denial counts only when the check returns false and also fills rsErr; false
                    // with an empty rsErr lets the call proceed.
                    bSecurity = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Documents, iDocGeno, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.AddRevision, ref rsErr);
                    if (bSecurity == false && rsErr != string.Empty)
                    {
                        iRetVal = 0;
                        // With SelectedIndex 1, a denial is not fatal. Trace: the check fails,
                        // iRetVal becomes 0, iDocGeno becomes -1, the form opens without the
                        // genealogy, and the final assignment still returns 1. Any other index
                        // returns 0 with rsErr from the check.
                        if (SelectedIndex == 1)
                        {
                            iDocGeno = -1;
                        }
                        else
                            return iRetVal;
                    }
                }
                else
                {
                    // With no genealogy, the login's add permission is checked instead. A non-1
                    // result is thrown, so the catch returns -1 (not the check's own code), with
                    // rsErr set to the check's message.
                    iRetVal=CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, false, ref rsErr);
                    if (iRetVal != 1)
                        throw new Exception(rsErr);
                }
                
                // Only an existing order row opens the dialog. In this overload, OrderRev is
                // always 0 because _bAttachedRevWithSeries is never set to true.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    frmAddDocument frmDocumentProp = new frmAddDocument(ref oTools);
                    frmDocumentProp.OrderID = viOrderID;
                    frmDocumentProp.IsTaskDocument = 1;
                    frmDocumentProp.SelectedIndex = SelectedIndex;
                    frmDocumentProp.PreventWorkflow = iPreventWF;
                    frmDocumentProp.DocGenKey = iDocGeno;
                    frmDocumentProp.Predefined_RevisionNumber = structDocumentTaskRevisionData.iPredefined_RevisionNo;
                    frmDocumentProp.structDocumentTaskRevisionData = structDocumentTaskRevisionData;
                    frmDocumentProp.OrderNo = oDs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    frmDocumentProp.CalledForCorrespondence = IsCorrespondence == true ? 1 : 0;
                    frmDocumentProp.TaskID = iTaskID;
                    frmDocumentProp.CalledForTask = 1;
                    frmDocumentProp.IsDocumentTask = iDocumentTask;
                    // bFromTaskRelatedItem is a class field that must be set before this call; its
                    // value is copied onto the form.
                    if (bFromTaskRelatedItem) 
                        frmDocumentProp.bFromTaskRelatedItem = true;
                    else
                        frmDocumentProp.bFromTaskRelatedItem = false;
                    frmDocumentProp.OrderRev = _bAttachedRevWithSeries == true ? 1 : 0;
                    frmDocumentProp.MapFields = oDsMapField;

                    // sFilePath must not be null, since its Length is read; a null path throws and
                    // the catch returns -1. An empty path leaves the form's sTaskBasedFilePath at
                    // its default.
                    if (sFilePath.Length > 0)
                        frmDocumentProp.sTaskBasedFilePath = sFilePath;
                    
                    // ShowDialog blocks until the form closes. The form's results are read from
                    // its properties, so they are copied out before Dispose.
                    frmDocumentProp.ShowDialog();
                    riDocID = frmDocumentProp.DocumentID;
                    bAddTaskRelatedDoc = frmDocumentProp.bAddTaskRelatedDoc;
                    AddTaskRelatedDocAttemptCount = frmDocumentProp.AddTaskRelatedDocAttemptCount;
                    frmDocumentProp.Dispose();
                    
                }
            }
            catch (Exception exc)
            {
                // Every exception ends here as -1. A failure inside ErrorLog is swallowed, so the
                // message still reaches the caller through rsErr.
                iRetVal = -1;
                rsErr = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return iRetVal;
            }
            finally
            {
                // Runs on every exit, including the early returns inside try.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            // Reached only when no return was taken, so a denial downgraded by SelectedIndex 1
            // still reports 1.
            iRetVal = 1;
            return iRetVal;
        }

        /// <summary>
        /// Adds a document linked to part riPartId, prefilling the form's document number and
        /// description with PartNo and PartDesc. No order is looked up, and riDocID and rsFileType
        /// are copied back from the form.
        /// </summary>
        public int Add_InPART(DataSet oDsPartInfo,int riPartId, string PartNo, string PartDesc, int iDocNumberEQLToPartNoGenoCode, int iDocGenoKey, ref int riDocID, ref string rsFileType, ref string rsErr)
        {
            int iRetVal = -1;
            string[] sProcs = new string[1];
            DataSet oDs=new DataSet();
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string _sErr = string.Empty;
                // If this fails, the throw below makes the catch return this call's non-1 result.
                // An exception raised later returns -1.
                iRetVal = CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, false, ref _sErr);
                if (iRetVal != 1)
                    throw new Exception(_sErr);
                
                frmAddDocument frm=new frmAddDocument(ref oTools);
                frm.iPartID = riPartId;
                frm.DocumentNumber = PartNo;
                frm.DocumentDesc = PartDesc;
                frm.oDsPartInfo = oDsPartInfo;
                frm.IDocNumberEQLToPartNoGenoCode = iDocNumberEQLToPartNoGenoCode;
                frm.DocGenKey = iDocGenoKey;
                // These fixed values are what this overload passes in place of a looked-up order.
                frm.OrderID = -2;
                frm.OrderNo = "Others";
                frm.ShowDialog();
                riDocID = frm.DocumentID;
                rsFileType = frm.FileType;
                frm.Dispose();
            }
            catch (Exception exc)
            {
                if (iRetVal == 1)
                    iRetVal = -1;
                // For a failed permission check, this is the check's _sErr carried by the thrown
                // exception; the check never writes rsErr itself.
                rsErr = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return iRetVal;
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            iRetVal = 1;
            return iRetVal;
        }

        /// <summary>
        /// Adds a task document with predefined revision data and no SelectedIndex fallback.
        /// OrderRev becomes 1 only when CheckOrderIsAttahedWithRevisionSeries throws and
        /// CheckDocumentIsAttahedWithRevisionSeries then returns 1 or more for a positive iGeno.
        /// </summary>
        public int Add_InWBS(int iTaskID, int viOrderID, ref int riDocID, DocumentTaskRevsionData structDocumentTaskRevisionData, int iGeno, bool IsCorrespondence, ref string rsErr)
        {
            int iRetVal = -1;
            string[] sProcs = new string[1];
            DataSet oDs = new DataSet();
            LevelManager.LevelSecurity oLevelSecurity = new LevelManager.LevelSecurity(ref oTools);
            bool _bAttachedRevWithSeries = false;
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    // The result of the order check is ignored; only its exception leads into the
                    // document check below.
                    CheckOrderIsAttahedWithRevisionSeries(viOrderID);
                }
                catch
                {
                     if (iGeno > 0)
                     {
                         iRetVal = CheckDocumentIsAttahedWithRevisionSeries(iGeno, ref rsErr);
                         // A result below 1 is not treated as an error. rsErr is cleared so that a
                         // leftover message cannot turn a false security result below into a
                         // denial.
                         if (iRetVal < 1)
                         {
                             rsErr = "";
                         }
                         else
                             _bAttachedRevWithSeries = true;
                     }
                }
                
                sProcs[0] = "*, Select ORDER_NO From ORDER_MASTER Where ORDER_ID = " + viOrderID;
                iRetVal = oTools.GetData(oTools.Native, sProcs, ref oDs, ref rsErr);
                if (iRetVal != 1)
                    return iRetVal;
                if (iGeno > 0)
                {
                    if (oCsecurity == null)
                        oCsecurity = new WSecurity.CSecurity(ref oTools);
                    bSecurity = false;
                    iRetVal = 1;
                    bSecurity = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Documents, iGeno, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.AddRevision, ref rsErr);
                    // Here a denial always returns 0, whatever the caller's selection.
                    if (bSecurity == false && rsErr != string.Empty)
                    {
                        iRetVal = 0;
                        return iRetVal;
                    }
                }
                // The dialog opens without checking that the order row exists; with no row,
                // Rows[0] throws and the catch returns -1.
                frmAddDocument frmDocumentProp = new frmAddDocument(ref oTools);

                frmDocumentProp.ViewCategoryAndType = 1;
                frmDocumentProp.IsTaskDocument = 1;
                frmDocumentProp.Predefined_RevisionNumber = structDocumentTaskRevisionData.iPredefined_RevisionNo;
                frmDocumentProp.structDocumentTaskRevisionData = structDocumentTaskRevisionData;
                frmDocumentProp.DocGenKey = iGeno;
                frmDocumentProp.OrderID = viOrderID;
                frmDocumentProp.OrderNo = oDs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                frmDocumentProp.CalledForCorrespondence = IsCorrespondence == true ? 1 : 0;
                frmDocumentProp.OrderRev = _bAttachedRevWithSeries == true ? 1 : 0;
                frmDocumentProp.TaskID = iTaskID;
                frmDocumentProp.ShowDialog();

                riDocID = frmDocumentProp.DocumentID;
                bAddTaskRelatedDoc = frmDocumentProp.bAddTaskRelatedDoc;
                AddTaskRelatedDocAttemptCount = frmDocumentProp.AddTaskRelatedDocAttemptCount;
                frmDocumentProp.Dispose();
            }
            catch (Exception exc)
            {
                // iRetVal is reset to -1 in this catch.
                iRetVal = -1;
                rsErr = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return iRetVal;
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            iRetVal = 1;
            return iRetVal;
        }
     
        /// <summary>
        /// Adds a task document with client and vendor document numbers, starting from blank
        /// document and sheet numbers. Like the first overload, it reads GENO_CORRES and drops the
        /// genealogy on denial when iSelectedIndex is 1. With iGeno at 0 or below, it runs no
        /// permission check. It also opens the dialog even when there is no order row.
        /// </summary>
        public int Add_InWBS(int iTaskID, int viOrderID, ref int riDocID, int iSelectedIndex, int iGeno, bool IsCorrespondence, int iPreventWF, ref string rsErr,DataSet oDsMapField,string vsClientDocNo,string vsVendorDocNo, string sFilePath)
        {
            int iRetVal = -1;
            string[] sProcs = new string[2];
            DataSet oDs = new DataSet();
            bool _bAttachedRevWithSeries = false;
            LevelManager.LevelSecurity oLevelSecurity = new LevelManager.LevelSecurity(ref oTools);
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string _sOrderNo = string.Empty;
                sProcs[0] = "*, Select ORDER_NO From ORDER_MASTER Where ORDER_ID = " + viOrderID;
                iRetVal = oTools.GetData(oTools.Native, sProcs, ref oDs, ref rsErr);
                if (iRetVal != 1)
                    return iRetVal;
                if (iGeno > 0)
                {
                    // As in the first overload, this re-runs both queries so the genealogy row is
                    // read from Tables[1].
                    sProcs[1] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY =" + iGeno;
                    iRetVal = oTools.GetData(oTools.Native, sProcs, ref oDs, ref rsErr);
                    if (iRetVal != 1)
                        return iRetVal;
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[1].Rows.Count > 0)
                    {
                        if (oDs.Tables[1].Rows[0]["GENO_CORRES"] != (object)DBNull.Value &&
                        oDs.Tables[1].Rows[0]["GENO_CORRES"].ToString() != string.Empty && Convert.ToInt32(oDs.Tables[1].Rows[0]["GENO_CORRES"]) == 1)
                        {
                            IsCorrespondence = true;
                        }
                    }
                    if (oCsecurity == null)
                        oCsecurity = new WSecurity.CSecurity(ref oTools);
                    bSecurity = false;
                    iRetVal = 1;
                    bSecurity = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Documents, iGeno, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.AddRevision, ref rsErr);
                    if (bSecurity == false && rsErr != string.Empty)
                    {
                        iRetVal = 0;
                        // Index 1 continues with iGeno set to -1 and ends up returning 1; any
                        // other index returns 0.
                        if (iSelectedIndex == 1)
                        {
                            iGeno = -1;
                        }
                        else
                            return iRetVal;
                    }
                }

                // A missing order row leaves _sOrderNo empty, so the form opens with an empty
                // order number instead of throwing.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    _sOrderNo = oDs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                }
                frmAddDocument frmAddDocument = new frmAddDocument(ref oTools);
                if (bFromTaskRelatedItem)
                    frmAddDocument.bFromTaskRelatedItem = true;
                else
                    frmAddDocument.bFromTaskRelatedItem = false;
                frmAddDocument.ViewCategoryAndType = 1;
                frmAddDocument.IsTaskDocument = 1;
                frmAddDocument.DocGenKey = iGeno;
                frmAddDocument.PreventWorkflow = iPreventWF;
                frmAddDocument.SelectedIndex = iSelectedIndex;
                frmAddDocument.DocumentNumber = "";
                frmAddDocument.DocumentSheetNumber = "";
                frmAddDocument.ClientDocumentNumber = vsClientDocNo;
                frmAddDocument.VendorDocumentNumber = vsVendorDocNo;
                frmAddDocument.OrderID = viOrderID;
                frmAddDocument.OrderNo = _sOrderNo;
                frmAddDocument.CalledForCorrespondence = IsCorrespondence == true ? 1 : 0;
                // _bAttachedRevWithSeries is never set to true in this overload, so OrderRev is
                // always 0.
                frmAddDocument.OrderRev = _bAttachedRevWithSeries == true ? 1 : 0;
                frmAddDocument.TaskID = iTaskID;
                frmAddDocument.MapFields = oDsMapField;

                if (sFilePath.Length > 0)
                    frmAddDocument.sTaskBasedFilePath = sFilePath;
                
                frmAddDocument.ShowDialog();
                riDocID = frmAddDocument.DocumentID;
                bAddTaskRelatedDoc = frmAddDocument.bAddTaskRelatedDoc;
                AddTaskRelatedDocAttemptCount = frmAddDocument.AddTaskRelatedDocAttemptCount;
                frmAddDocument.Dispose();
            }
            catch (Exception exc)
            {
                iRetVal = -1;
                rsErr = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return iRetVal;
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            iRetVal = 1;
            return iRetVal;
        }

 

        /// <summary>
        /// Adds a task document chosen from the caller's category list and returns the default
        /// workflow ID and name taken from the form. It runs no genealogy or permission check, only
        /// the order lookup.
        /// </summary>
        public int Add_InWBS(int iTaskID, int viOrderID, ref int riDocID, DataSet oDsCategoryList, ref int riDefaultWorkflowID, ref string rsDefaultWorkflowName, bool IsCorrespondence, ref string rsErr)
        {
            int iRetVal = -1;
            string[] sProcs = new string[1];
            DataSet oDs = new DataSet();
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                sProcs[0] = "*, Select ORDER_NO From ORDER_MASTER Where ORDER_ID = " + viOrderID;
                iRetVal = oTools.GetData(oTools.Native, sProcs, ref oDs, ref rsErr);
                if (iRetVal != 1)
                    return iRetVal;

                frmAddDocument frmAddDocument = new frmAddDocument(ref oTools);
                frmAddDocument.OrderID = viOrderID;
                // The order row is read without checking that it exists; with no row, the catch
                // returns -1.
                frmAddDocument.OrderNo = oDs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                frmAddDocument.ViewCategoryList = 1;
                frmAddDocument.IsTaskDocument = 1;
                frmAddDocument.CategoryList = oDsCategoryList;
                frmAddDocument.CalledForCorrespondence = IsCorrespondence == true ? 1 : 0;
                frmAddDocument.TaskID = iTaskID;
                frmAddDocument.ShowDialog();
                riDocID = frmAddDocument.DocumentID;
                bAddTaskRelatedDoc = frmAddDocument.bAddTaskRelatedDoc;
                AddTaskRelatedDocAttemptCount = frmAddDocument.AddTaskRelatedDocAttemptCount;
                // The workflow outputs are copied along with the document ID before the form is
                // disposed.
                riDefaultWorkflowID = frmAddDocument.DefaultWorkflowID;
                rsDefaultWorkflowName = frmAddDocument.DefaultWorkflowName;
                frmAddDocument.Dispose();
            }
            catch (Exception exc)
            {
                // iRetVal is reset to -1 here as well.
                iRetVal = -1;
                rsErr = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return iRetVal;
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            iRetVal = 1;
            return iRetVal;
        }
        #endregion
    }
}
