/*
 * Removes whole documents or single document revisions, frees document numbers for reuse, and
 * lists the objects still tied to a document. Both Remove overloads follow the same order. They
 * look up the document, optionally confirm with the user, count its links in other modules with
 * one UNION query, and confirm again according to those counts. They then fetch the gateway's
 * delete schema, add one INPUT_MAIN row and call DeleteDocument. RemoveMultipleDoc drives the
 * whole-document overload for each row of a table and skips checked-out files. Every method works
 * through the shared oTools instance for queries, messages and error logging, and reports its
 * outcome as an integer code.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Document
{
    public partial class DocumentTools
    {
        /// <summary>
        /// Removes a document after checking its relations with other modules.
        /// </summary>
        public int Remove(int viDocID, bool vbCheckRelations, bool balert, ref decimal dPercentageTask, ref string rsErr, string sAction)
        {
            // err receives errors from the lookup and config queries and from DeleteRecentItems,
            // and none of them reach the caller; rsErr is filled only by the relation query or by
            // the caught exception.
            string err = "";
            string[] queries = null;
            DataSet relations = new DataSet();
            DataSet document = new DataSet();
            bool proceed = true;

            try
            {
                // Only the success of this lookup matters in this overload. Any GetData result
                // other than 1 becomes an exception carrying message M_5971, which the catch turns
                // into -1.
                queries = new string[3];
                // Every query string handed to GetData in this file begins with "*,", and this one
                // follows that form.
                queries[0] = "*, SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = " + viDocID;
                if (oTools.GetData(oTools.Native, queries, ref document, ref err) != 1)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_5971"));
                }

                // The first confirmation appears only when balert is set and sAction is exactly
                // "remove". Its text depends on DeleteFilePermanent, and No is the default button,
                // so pressing Enter cancels. A No answer returns 0 before any relation check or
                // deletion.
                if (balert && sAction == "remove")
                {
                    string confirmation = new Utilities.DocumentTools(ref oTools).DeleteFilePermanent()
                        ? WMsg.MsgManager.GetMessage("M_17659")
                        : WMsg.MsgManager.GetMessage("M_17660");

                    if (MessageBox.Show(confirmation, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        return 0;
                    }
                }

                // All relation checks and the gateway deletion sit inside this branch. With
                // vbCheckRelations false, the method stops after the lookup and the optional
                // prompt and returns 1.
                if (vbCheckRelations)
                {
                    queries = new string[1];
                    // Each UNION branch returns one row holding a count (CNT) and a tag (OBJ), and
                    // the rows are sorted by tag. UNION also drops duplicate rows, so two branches
                    // with the same tag and the same count become one row. For example, WBS counts
                    // of 2 in both WBS_OBJECTS and WBS_OBJECTS_REV leave one WBS row of 2.
                    queries[0] = "*,SELECT COUNT(*) AS CNT,'ORD' OBJ FROM ORDER_DOCUMENTS WHERE IDOC_ID =" + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'WBS' OBJ FROM WBS_OBJECTS WHERE OBJECT_TYPE = 0 AND OBJECT_ID =" + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'WBS' OBJ FROM WBS_OBJECTS_REV WHERE OBJECT_TYPE = 0 AND OBJECT_ID =" + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'CR' OBJ FROM CR_OBJECTS WHERE OBJECT_TYPE = 0 AND OBJECT_ID =" + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'CN' OBJ FROM DCN_OBJECTS WHERE OBJECT_TYPE = 0 AND OBJECT_ID =" + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'MOM' OBJ FROM MOM_MASTER WHERE OBJECT_TYPE = 'DOCUMENT' AND OBJECT_ID = " + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'REV'OBJ FROM DOC_INFO_REV WHERE IDOC_ID =" + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'TRNS' OBJ FROM TRANS_DOC_DET WHERE IDOC_ID =" + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'TRNS_ATTACH' OBJ FROM TRANSMITTAL_ATTACHMENT WHERE IDOC_ID =" + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'XREF'OBJ FROM DOC_INFO_LINKS WHERE X_IDOC_ID =" + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'PART' OBJ FROM PART_DOCUMENTS WHERE IDOC_ID =" + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'PART' OBJ FROM PART_DOCUMENTS_REV WHERE IDOC_ID =" + viDocID.ToString()
                        + "UNION SELECT COUNT(*) AS CNT,'VER' FROM DOC_INFO_VER WHERE IDOC_ID =" + viDocID.ToString()
                        + " ORDER BY OBJ";

                    // A failed relation query returns -1 with rsErr as GetData left it; no message
                    // box is shown.
                    if (oTools.GetData(oTools.Native, queries, ref relations, ref rsErr) != 1)
                    {
                        return -1;
                    }
                    // A null dataset and an empty table collection give the same text but
                    // different message codes (700020 and 700021), so the two failures can be told
                    // apart.
                    if (relations == null)
                    {
                        rsErr = oTools.GetMessage("Failed to validate document's relation with other modules", 700020, true);
                        return -1;
                    }
                    if (relations.Tables.Count == 0)
                    {
                        rsErr = oTools.GetMessage("Failed to validate document's relation with other modules", 700021, true);
                        return -1;
                    }

                    // The total adds up every tag, including the REV (revision) and VER (version)
                    // history rows. For example, REV 2, VER 1 and no other links give totalCount
                    // 3.
                    int totalCount = Convert.ToInt32(relations.Tables[0].Compute("SUM(CNT)", ""));
                    int revisionCount = 0;
                    int versionCount = 0;
                    // The first row tagged REV supplies the revision count, and the first row
                    // tagged VER supplies the version count. TryParse leaves the count at 0 when
                    // the CNT text is not numeric.
                    DataRow[] revisionRows = relations.Tables[0].Select("OBJ='REV' ");
                    int.TryParse(revisionRows[0]["CNT"].ToString(), out revisionCount);
                    DataRow[] versionRows = relations.Tables[0].Select("OBJ='VER' ");
                    int.TryParse(versionRows[0]["CNT"].ToString(), out versionCount);

                    // When totalCount is 0, no further prompt is shown, proceed stays true, and
                    // deletion goes ahead.
                    if (totalCount > 0)
                    {
                        // This branch applies when the only links are revision and version
                        // history. REV 2, VER 1, total 3 lands here. REV 2, VER 0, total 2 goes to
                        // the next branch. REV 2 with ORD 1 (total 3) falls to the details form.
                        if (revisionCount + versionCount == totalCount && revisionCount > 0 && versionCount > 0)
                        {
                            string question = "This is an irreversible operation. The document has revision and version history also. Continuing this operation would remove it from Wrench. Do you want to continue?";
                            // Only an explicit No clears proceed; Yes leaves it true.
                            if (MessageBox.Show(question, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                            {
                                proceed = false;
                            }
                        }
                        else if (revisionCount > 0 && revisionCount == totalCount)
                        {
                            // This branch applies when every counted link is a revision, with no
                            // versions and no other module.
                            string question = "This is an irreversible operation. The document has a revision history also. Continuing this operation would remove it from Wrench. Do you want to continue?";
                            if (MessageBox.Show(question, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                            {
                                proceed = false;
                            }
                        }
                        else if (versionCount > 0 && versionCount == totalCount)
                        {
                            // This branch applies when every counted link is a version, with no
                            // revisions and no other module.
                            string question = "This is an irreversible operation. The document has a version history also. Continuing this operation would remove it from Wrench. Do you want to continue?";
                            if (MessageBox.Show(question, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                            {
                                proceed = false;
                            }
                        }
                        else
                        {
                            // Links to any other module, alone or mixed with history, open the
                            // details form. The form receives the warning text, a UIFrom tag and
                            // the document id.
                            Utilities.frmMessageDetails messageForm = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                            messageForm.sShowMessage = "This is an irreversible operation. The document is connected to various objects.\r\nContinuing this operation would detach the document from  the connected objects \r\nand remove from Wrench.Are you sure you want to continue?";
                            messageForm.UIFrom = "DocumentTools";
                            messageForm.iDoc_id = viDocID;
                            ((Form)messageForm).ShowDialog();
                            // The form's DialogResult is compared as a string. OK keeps proceed
                            // true, Cancel and No clear it, and any other value leaves proceed as
                            // it was (true).
                            if (messageForm.DialogResult == "OK")
                            {
                                proceed = true;
                            }
                            else if (messageForm.DialogResult == "Cancel")
                            {
                                proceed = false;
                            }
                            else if (messageForm.DialogResult == "No")
                            {
                                proceed = false;
                            }
                        }
                    }

                    // A return of 0 marks a cancellation by the user, which callers can tell apart
                    // from the -1 failure code.
                    if (!proceed)
                    {
                        return 0;
                    }

                    string schemaError = string.Empty;
                    DataSet schema = new DataSet();
                    Nucleus_GateWay.cDocument documentGateway = new Nucleus_GateWay.cDocument(ref oTools);
                    // The delete schema must be fetched before the input row is built, because its
                    // INPUT_MAIN table supplies the columns filled below. A failure here throws,
                    // and the catch turns it into -1.
                    if (documentGateway.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.Delete, ref schema, ref schemaError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(schemaError);
                    }

                    queries = new string[1];
                    DataSet config = new DataSet();
                    // ISNULL makes the flag read as 0 when the column is null. A failed read
                    // returns -1 before any deletion happens.
                    queries[0] = "*, SELECT ISNULL(PERMENANT_DELETE_DOCUMENT,0)AS PERMENANT_DELETE_DOCUMENT FROM SYS_CONFIG ";
                    if (oTools.GetData(oTools.Native, queries, ref config, ref err) != 1)
                    {
                        return -1;
                    }

                    // This overload sets both PROCESS_ID and IDOC_ID to the document id and leaves
                    // INT_REV_NO unset. AcceptChanges marks the added row as unchanged before the
                    // schema goes to the gateway.
                    DataRow inputRow = schema.Tables["INPUT_MAIN"].NewRow();
                    inputRow["PROCESS_ID"] = viDocID;
                    inputRow["IDOC_ID"] = viDocID;
                    schema.Tables["INPUT_MAIN"].Rows.Add(inputRow);
                    schema.AcceptChanges();

                    // A gateway failure is raised as an exception carrying the gateway's text, so
                    // the catch reports -1 with that text in rsErr.
                    if (documentGateway.DeleteDocument(ref schema, ref schemaError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(schemaError);
                    }

                    // These steps run only after a successful delete: the explorer view is
                    // refreshed and the document is dropped from the recent items. Errors from
                    // DeleteRecentItems go into the local err and do not change the return value.
                    Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.Refresh);
                    oTools.DeleteRecentItems(viDocID, 1, ref err);
                }
            }
            catch (Exception ex)
            {
                // The exception message goes to rsErr before logging. The empty catch around
                // ErrorLog makes sure a logging failure cannot stop the -1 return.
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
                return -1;
            }

            // The method returns 1 on success, and also when relation checking was switched off.
            return 1;
        }

        /// <summary>
        /// Removes a single revision of a document after checking its relations with other modules.
        /// </summary>
        public int Remove(int viDocID, int iIntRevNo, bool balert, bool vbCheckRelations, ref string rsErr)
        {
            // result stays -1 unless it is changed. It becomes 1 after a delete and 0 when the
            // user declines the details form or a gateway ApplicationException occurs. A failed
            // config read returns it still at -1.
            int result = -1;
            // err holds GetData errors from the lookup and config queries. The lookup error is
            // preferred over message M_5971 when it is not blank.
            string err = "";
            string[] queries = null;
            DataSet relations = new DataSet();
            DataSet document = new DataSet();
            bool proceed = true;

            try
            {
                queries = new string[1];
                queries[0] = "*, SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = " + viDocID;
                if (oTools.GetData(oTools.Native, queries, ref document, ref err) != 1)
                {
                    if (err.Trim().Length > 0) throw new Exception(err);
                    throw new Exception(WMsg.MsgManager.GetMessage("M_5971"));
                }

                // The prompt shows DOC_NO from the first lookup row, and No is the default button.
                // Declining returns 2, a code this overload uses for cancelling at the first
                // prompt, separate from the 0 used later.
                if (balert)
                {
                    string question = "Are you sure to delete the selected revision of the document '" + document.Tables[0].Rows[0]["DOC_NO"].ToString() + "' from WRENCH?";
                    if (MessageBox.Show(question, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        return 2;
                    }
                }

                if (vbCheckRelations)
                {
                    queries = new string[1];
                    // The trimmed revision number is appended to every branch, but each table
                    // names its revision column differently: INT_REV_NO, REVISION_NO,
                    // OBJECT_REVNO, X_INT_REV_NO, DOC_REVNO or INT_DOC_REV_NO.
                    string revision = iIntRevNo.ToString().Trim();
                    StringBuilder query = new StringBuilder();
                    // Unlike the whole-document query, this one has no REV or VER history rows and
                    // checks WBS_OBJECTS_REV but not WBS_OBJECTS. It also counts CR_ATTACHMENTS
                    // under the CR tag. The separate " UNION " appends keep spaces between the
                    // branches.
                    query.Append("*,SELECT COUNT(*) AS CNT,'ORD' OBJ FROM ORDER_DOCUMENTS WHERE IDOC_ID = " + viDocID.ToString() + " AND INT_REV_NO = " + revision);
                    query.Append(" UNION ");
                    query.Append(" SELECT COUNT(*) AS CNT,'WBS' OBJ FROM WBS_OBJECTS_REV WHERE OBJECT_TYPE = 0 AND OBJECT_ID = " + viDocID.ToString() + " AND REVISION_NO = " + revision);
                    query.Append(" UNION ");
                    query.Append(" SELECT COUNT(*) AS CNT,'CR' OBJ FROM CR_OBJECTS WHERE OBJECT_TYPE = 0 AND OBJECT_ID =" + viDocID.ToString() + " AND INT_REV_NO = " + revision);
                    query.Append(" UNION ");
                    query.Append(" SELECT COUNT(*) AS CNT,'CR' OBJ FROM CR_ATTACHMENTS WHERE IDOC_ID =" + viDocID.ToString() + " AND INT_REV_NO = " + revision);
                    query.Append(" UNION ");
                    query.Append(" SELECT COUNT(*) AS CNT,'CN' OBJ FROM DCN_OBJECTS WHERE OBJECT_TYPE = 0 AND OBJECT_ID =" + viDocID.ToString() + " AND REVISION_NO = " + revision);
                    query.Append(" UNION ");
                    query.Append(" SELECT COUNT(*) AS CNT,'MOM' OBJ FROM MOM_MASTER WHERE OBJECT_TYPE = 'DOCUMENT' AND OBJECT_ID = " + viDocID.ToString() + " AND OBJECT_REVNO = " + revision);
                    query.Append(" UNION ");
                    query.Append(" SELECT COUNT(*) AS CNT,'TRNS' OBJ FROM TRANS_DOC_DET WHERE IDOC_ID =" + viDocID.ToString() + " AND INT_REV_NO = " + revision);
                    query.Append(" UNION ");
                    query.Append(" SELECT COUNT(*) AS CNT,'TRNS_ATTACH' OBJ FROM TRANSMITTAL_ATTACHMENT WHERE IDOC_ID =" + viDocID.ToString() + " AND INT_REV_NO = " + revision);
                    query.Append(" UNION ");
                    query.Append(" SELECT COUNT(*) AS CNT,'XREF'OBJ FROM DOC_INFO_LINKS WHERE X_IDOC_ID =" + viDocID.ToString() + " AND X_INT_REV_NO = " + revision);
                    query.Append(" UNION ");
                    query.Append(" SELECT COUNT(*) AS CNT,'PART' OBJ FROM PART_DOCUMENTS WHERE IDOC_ID =" + viDocID.ToString() + " AND DOC_REVNO = " + revision);
                    query.Append(" UNION ");
                    query.Append(" SELECT COUNT(*) AS CNT,'PART' OBJ FROM PART_DOCUMENTS_REV WHERE IDOC_ID =" + viDocID.ToString() + " AND INT_DOC_REV_NO = " + revision);
                    query.Append(" ORDER BY OBJ");
                    queries[0] = query.ToString();

                    // Relation query errors are thrown rather than returned. The rsErr text is
                    // used when it is not blank, and M_9184 otherwise; both reach the general
                    // catch and give -1.
                    if (oTools.GetData(oTools.Native, queries, ref relations, ref rsErr) != 1)
                    {
                        if (rsErr.Trim().Length > 0) throw new Exception(rsErr);
                        throw new Exception(WMsg.MsgManager.GetMessage("M_9184"));
                    }
                    if (relations == null || relations.Tables.Count == 0)
                    {
                        throw new Exception(WMsg.MsgManager.GetMessage("M_9184"));
                    }

                    // Any link at all opens the details form; this overload has no history-only
                    // yes/no prompt.
                    int totalCount = Convert.ToInt32(relations.Tables[0].Compute("SUM(CNT)", ""));
                    if (totalCount > 0)
                    {
                        Utilities.frmMessageDetails messageForm = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                        messageForm.sShowMessage = "This is an irreversible operation. The document is connected to various objects.\r\nContinuing this operation would detach the document from  the connected objects \r\nand remove from Wrench.Are you sure you want to continue?";
                        messageForm.UIFrom = "DocumentTools";
                        messageForm.iDoc_id = viDocID;
                        ((Form)messageForm).ShowDialog();
                        if (messageForm.DialogResult == "OK")
                        {
                            proceed = true;
                        }
                        else if (messageForm.DialogResult == "Cancel")
                        {
                            proceed = false;
                        }
                        else if (messageForm.DialogResult == "No")
                        {
                            proceed = false;
                        }
                    }

                    // The config query runs whether or not the user agreed. A failed read returns
                    // -1 even after the user has declined.
                    queries = new string[2];
                    DataSet config = new DataSet();
                    queries[0] = "*, SELECT PERMENANT_DELETE_DOCUMENT FROM SYS_CONFIG ";
                    if (oTools.GetData(oTools.Native, queries, ref config, ref err) != 1)
                    {
                        return result;
                    }

                    // Only a confirmed or link-free revision reaches the gateway; a declined one
                    // returns 0.
                    if (proceed)
                    {
                        string schemaError = string.Empty;
                        DataSet schema = new DataSet();
                        Nucleus_GateWay.cDocument documentGateway = new Nucleus_GateWay.cDocument(ref oTools);
                        if (documentGateway.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.Delete, ref schema, ref schemaError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            throw new Exception(schemaError);
                        }

                        DataRow inputRow = schema.Tables["INPUT_MAIN"].NewRow();
                        // PROCESS_ID is fixed at 1 here. INT_REV_NO is added so the gateway
                        // receives the revision number to delete.
                        inputRow["PROCESS_ID"] = 1;
                        inputRow["IDOC_ID"] = viDocID;
                        inputRow["INT_REV_NO"] = iIntRevNo;
                        schema.Tables["INPUT_MAIN"].Rows.Add(inputRow);
                        schema.AcceptChanges();

                        // A failed delete is thrown as ApplicationException, which the first catch
                        // maps to 0. A failed schema fetch throws a plain Exception and gives -1.
                        if (documentGateway.DeleteDocument(ref schema, ref schemaError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            throw new ApplicationException(schemaError);
                        }
                        result = 1;
                    }
                    else
                    {
                        result = 0;
                    }
                }
            }
            catch (ApplicationException ex)
            {
                // ApplicationException derives from Exception, so this handler has to come before
                // the general one to be reached at all. Neither handler logs the error.
                rsErr = ex.Message;
                result = 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Marks a document number as reusable when it is no longer used by any document or task.
        /// </summary>
        public int CheckAndSaveDocNoForReuse(string sObjectNo, NumberGenerator.NumberGen.ObjectType objDocType, ref string sErr)
        {
            // column stays empty for any ObjectType other than the three document-number kinds. In
            // that case both checks are skipped and the method returns 1 without changing the
            // number generator.
            string[] queries = new string[1];
            DataSet data = new DataSet();
            bool unused = false;
            string column = string.Empty;

            try
            {
                if (objDocType == NumberGenerator.NumberGen.ObjectType.DocumentNo)
                {
                    column = " DOC_NO ";
                }
                else if (objDocType == NumberGenerator.NumberGen.ObjectType.ClientDocumentNo)
                {
                    column = " CLIENT_DOC_NO ";
                }
                else if (objDocType == NumberGenerator.NumberGen.ObjectType.VendorDocumentNo)
                {
                    column = " VENDOR_DOC_NO ";
                }

                if (column.Length > 0)
                {
                    // CompileSQL is applied to the number before it is quoted, and the N prefix
                    // makes the literal Unicode. The same column name is used both in COUNT and in
                    // the filter.
                    queries[0] = "*,SELECT COUNT(" + column + ") AS OBJ_COUNT FROM DOC_INFO WHERE " + column + " = N'" + oTools.CompileSQL(sObjectNo) + "'";
                    // A GetData result below 1 returns -1, leaving whatever error GetData put in
                    // sErr.
                    if (oTools.GetData(oTools.Native, queries, ref data, ref sErr) < 1) return -1;
                    if (data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
                    {
                        // The number counts as free only when a row comes back with a count of 0.
                        // Missing tables or rows keep unused false, so the number is not released.
                        if (Convert.ToInt32(data.Tables[0].Rows[0]["OBJ_COUNT"].ToString()) == 0) unused = true;
                    }

                    if (unused)
                    {
                        // unused is reset so that the WBS_DETAILS count alone decides the second
                        // check. data is cleared so GetData fills a fresh dataset.
                        unused = false;
                        queries = new string[1];
                        data = null;
                        // The second check runs only after DOC_INFO showed no use. For example,
                        // DOC_INFO count 0 with WBS_DETAILS count 1 leaves unused false, and the
                        // number is not marked.
                        queries[0] = "*,SELECT COUNT(" + column + ") AS OBJ_COUNT FROM WBS_DETAILS WHERE " + column + " = N'" + oTools.CompileSQL(sObjectNo) + "'";
                        if (oTools.GetData(oTools.Native, queries, ref data, ref sErr) < 1) return -1;
                        if (data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
                        {
                            if (Convert.ToInt32(data.Tables[0].Rows[0]["OBJ_COUNT"].ToString()) == 0) unused = true;
                        }
                    }

                    if (unused)
                    {
                        NumberGenerator.NumberGen numberGen = new NumberGenerator.NumberGen(ref oTools);
                        // A number unused in both tables is marked deleted with status 1. A
                        // failure is only logged, and the method still returns 1.
                        if (numberGen.UpdateDeletedStatusOfGeneratedNumber(objDocType, sObjectNo, 1, ref sErr) != 1)
                        {
                            try
                            {
                                oTools.ErrorLog("Failed to update Deleted status in Number generation table.", sErr, "CheckAndSaveDocNoForReuse", "DocumentTools", " Document");
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // The method returns 1 whether or not the number was released; only GetData
                // failures (-1) and exceptions (0) return other codes.
                return 1;
            }
            catch (Exception ex)
            {
                // Exceptions return 0 here, unlike the -1 this class's Remove methods use.
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CheckAndSaveDocNoForReuse", "DocumentTools", " Document");
                }
                catch
                {
                }
                return 0;
            }
        }

        /// <summary>
        /// Shows the objects connected to a document whose deletion was aborted.
        /// </summary>
        private void ShowDocumentDeletionFailureHelp(int viDocID)
        {
            string err = "";
            string message = "";
            // All fourteen queries go to GetData in one call. Indices 0–4, 10 and 12 return single
            // ICOUNT rows; indices 5–9, 11 and 13 return the detail lists shown in the grid.
            string[] queries = new string[14];
            DataSet data = new DataSet();

            try
            {
                message = "Document   deletion aborted, because it is connected to various objects";
                queries[0] = "*, SELECT COUNT(*) AS ICOUNT FROM ORDER_DOCUMENTS WHERE IDOC_ID = " + viDocID.ToString();
                queries[1] = "*, SELECT COUNT(*) AS ICOUNT FROM WBS_OBJECTS WO WHERE WO.OBJECT_TYPE=0 AND WO.OBJECT_ID = " + viDocID.ToString();
                queries[2] = "*, SELECT COUNT(*) AS ICOUNT FROM CR_OBJECTS WHERE OBJECT_ID = " + viDocID.ToString() + " AND OBJECT_TYPE=0";
                queries[3] = "*, SELECT COUNT(*) AS ICOUNT FROM DCN_OBJECTS WHERE OBJECT_ID =  " + viDocID.ToString() + " AND OBJECT_TYPE=0";
                queries[4] = "*, SELECT COUNT(*) AS ICOUNT FROM MOM_MASTER WHERE OBJECT_TYPE = 'DOCUMENT' AND OBJECT_ID = " + viDocID.ToString();
                queries[5] = "*, SELECT ORDER_MASTER.ORDER_NO AS Project_Number, ORDER_MASTER.ORDER_DESCRIPTION AS Project_Description FROM ORDER_DOCUMENTS INNER JOIN ORDER_MASTER ON ORDER_DOCUMENTS.ORDER_ID = ORDER_MASTER.ORDER_ID WHERE ORDER_DOCUMENTS.IDOC_ID = " + viDocID.ToString();
                queries[6] = "*, SELECT WBS_HEADER.WBS_NAME AS WBS_Name, WBS_DETAILS.TASK_NAME AS Task_Name FROM WBS_OBJECTS INNER JOIN WBS_DETAILS ON WBS_OBJECTS.TASK_ID = WBS_DETAILS.TASK_ID INNER JOIN WBS_HEADER ON WBS_DETAILS.WBS_ID = WBS_HEADER.WBS_ID WHERE WBS_OBJECTS.OBJECT_TYPE=0 AND WBS_OBJECTS.OBJECT_ID = " + viDocID.ToString();
                queries[7] = "*, SELECT CR_REF_NO AS CR_Reference_Number FROM CR_OBJECTS INNER JOIN CR_MST ON CR_OBJECTS.CR_ID= CR_MST.CR_ID WHERE OBJECT_ID= " + viDocID.ToString();
                queries[8] = "*, SELECT  DCN_REF_NO AS CN_Reference_Number FROM DCN_MST INNER JOIN DCN_OBJECTS on DCN_OBJECTS.DCN_ID=DCN_MST.DCN_ID AND  OBJECT_ID =  " + viDocID.ToString() + " AND OBJECT_TYPE=0";
                queries[9] = "*, SELECT  DISTINCT MOM_MASTER.MOM_REF_NO AS MOM_Reference_Number, BOARD_MSTR.DESCRIPTION AS Board_Name FROM  MOM_MASTER LEFT OUTER JOIN BOARD_MSTR ON MOM_MASTER.BOARD_CODE = BOARD_MSTR.BOARD_CODE WHERE MOM_MASTER.OBJECT_TYPE = 'DOCUMENT' AND MOM_MASTER.OBJECT_ID = " + viDocID.ToString();
                queries[10] = "*, SELECT COUNT(*) AS ICOUNT FROM TRANS_DOC_DET WHERE IDOC_ID = " + viDocID.ToString();
                queries[11] = "*, SELECT TRANSMITTAL_MST.TRANS_REF_NO AS Transmittal_Reference_Number FROM TRANS_DOC_DET INNER JOIN TRANSMITTAL_MST ON TRANS_DOC_DET.TRANS_ID = TRANSMITTAL_MST.TRANS_ID WHERE TRANS_DOC_DET.IDOC_ID = " + viDocID.ToString();
                queries[12] = "*, SELECT COUNT(*) AS ICOUNT FROM DOC_INFO_LINKS WHERE X_IDOC_ID = " + viDocID.ToString();
                queries[13] = "*, SELECT DOC_INFO.DOC_NO AS Document_Number, DOC_INFO.REV_NO_VALUE AS Revision_No, DOC_INFO.DOC_DESCRIPTION AS Description, FI.ORIGINAL_F_NAME AS File_Name, DOC_INFO.SHEET_NO AS Sheet_No FROM DP_LEVEL_DOC INNER JOIN DOC_INFO ON DP_LEVEL_DOC.GENO_KEY = DOC_INFO.GENO_KEY INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID INNER JOIN DOC_INFO_LINKS ON DOC_INFO.IDOC_ID = DOC_INFO_LINKS.IDOC_ID WHERE DOC_INFO_LINKS.X_IDOC_ID = " + viDocID.ToString();

                if (oTools.GetData(oTools.Native, queries, ref data, ref err) != 1)
                {
                    // A failed fetch shows message M_1463 with code 700027, followed by the
                    // GetData error text, and returns without opening the grid.
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1463"), 700027, true) + err, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The summary reads ICOUNT from the first row of each count table by position, so
                // the tables must arrive in query order.
                message = message
                    + "\r\nNumber of 'PROJECT's' Connected: " + data.Tables[0].Rows[0]["ICOUNT"].ToString()
                    + "\r\nNumber of 'WBS's' Connected: " + data.Tables[1].Rows[0]["ICOUNT"].ToString()
                    + "\r\nNumber of 'CR's' Connected: " + data.Tables[2].Rows[0]["ICOUNT"].ToString()
                    + "\r\nNumber of 'CN's' Connected: " + data.Tables[3].Rows[0]["ICOUNT"].ToString()
                    + "\r\nNumber of 'MOM's' Connected: " + data.Tables[4].Rows[0]["ICOUNT"].ToString()
                    + "\r\nNumber of 'TRANSMITTAL's' Connected: " + data.Tables[10].Rows[0]["ICOUNT"].ToString()
                    + "\r\nNumber of 'DOCUMENTS' Linked to this document:" + data.Tables[12].Rows[0]["ICOUNT"].ToString();

                // The code relies on GetData naming its result tables TS_Table0 to TS_Table13
                // after the query index. The seven detail tables get readable names that the grid
                // displays.
                data.Tables["TS_Table5"].TableName = "PROJECT";
                data.Tables["TS_Table6"].TableName = "WBS";
                data.Tables["TS_Table7"].TableName = "CR";
                data.Tables["TS_Table8"].TableName = "CN";
                data.Tables["TS_Table9"].TableName = "MOM";
                data.Tables["TS_Table11"].TableName = "TRANSMITTAL";
                data.Tables["TS_Table13"].TableName = "LINKED_DOCUMENTS";
                data.AcceptChanges();
                // The seven count tables are removed after their numbers have gone into the
                // message, so the grid shows only the renamed detail tables.
                data.Tables.Remove("TS_Table0");
                data.Tables.Remove("TS_Table1");
                data.Tables.Remove("TS_Table2");
                data.Tables.Remove("TS_Table3");
                data.Tables.Remove("TS_Table4");
                data.Tables.Remove("TS_Table10");
                data.Tables.Remove("TS_Table12");
                data.AcceptChanges();

                // The help form receives the count summary as text and the detail tables as data,
                // and is shown modally.
                Utilities.frmHelpDataGrid helpForm = new Utilities.frmHelpDataGrid(message, data);
                ((Form)helpForm).ShowDialog();
            }
            catch (Exception ex)
            {
                // Unexpected errors show M_1463 with code 700028 and the exception text, and are
                // logged. Logging failures are swallowed, so the method returns normally.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1463"), 700028, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Removes each document of oDtDocs (column docID). A document checked out by anyone is
        /// kept and listed in roDtChkOutSts (docID, docNo, COUT_BY); the error of a failed
        /// removal goes to its error_log column. 1 = all removed, 0 = some kept, -1 = failure.
        /// </summary>
        public int RemoveMultipleDoc(ref DataTable oDtDocs, bool vbCheckRelations, ref string rsErr, ref DataTable roDtChkOutSts)
        {
            // iRet starts at 1 and drops to 0 when any document is kept or fails; nothing in the
            // loop raises it back to 1.
            int iRet = 1;
            decimal dPercentage = 0;
            string sErr = string.Empty;
            DataSet oDs = null;
            try
            {
                // A null status table is created. Missing columns are added and existing ones are
                // kept, so the caller may pass a table that already holds rows.
                if (roDtChkOutSts == null) roDtChkOutSts = new DataTable();
                foreach (string sCol in new string[] { "docID", "docNo", "COUT_BY" })
                    if (!roDtChkOutSts.Columns.Contains(sCol)) roDtChkOutSts.Columns.Add(sCol);
                foreach (DataRow oDr in oDtDocs.Rows)
                {
                    // The docID text from each input row is converted with ConvertToInt before the
                    // lookup.
                    int iDocId = oTools.ConvertToInt(oDr["docID"].ToString());
                    oDs = null;
                    // The lookup passes the id through the @p0 parameter. A failure throws, which
                    // ends the whole batch with -1, while documents already removed in earlier
                    // iterations stay removed.
                    if (RunSql("SELECT D.DOC_NO, F.COUT_BY FROM DOC_INFO D LEFT JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = @p0", ref oDs, ref rsErr, iDocId) != 1)
                        throw new Exception(rsErr);
                    // An id with no DOC_INFO row is skipped silently and does not change iRet.
                    if (oDs.Tables[0].Rows.Count == 0) continue;
                    // A non-empty COUT_BY means the file is checked out. When the LEFT JOIN finds
                    // no file row, the DBNull value converts to an empty string and the document
                    // is treated as not checked out.
                    if (oDs.Tables[0].Rows[0]["COUT_BY"].ToString().Length > 0)
                    {
                        // Each checked-out document is recorded with its id, number and holder, in
                        // that column order, then skipped.
                        roDtChkOutSts.Rows.Add(iDocId.ToString(), oDs.Tables[0].Rows[0]["DOC_NO"].ToString(), oDs.Tables[0].Rows[0]["COUT_BY"].ToString());
                        iRet = 0;
                        continue;
                    }
                    // sErr is cleared for each document so that the error_log column only ever
                    // holds that document's own error.
                    sErr = string.Empty;
                    // The whole-document overload runs with the class's ShowMessage flag as
                    // balert, and with the caller's relation-check choice. Any result other than
                    // 1, including 0 when the user declines, counts as not removed.
                    if (Remove(iDocId, vbCheckRelations, ShowMessage, ref dPercentage, ref sErr, "remove") != 1)
                    {
                        // The error text is written only when the caller's table already has an
                        // error_log column; otherwise it is dropped.
                        if (oDtDocs.Columns.Contains("error_log")) oDr["error_log"] = sErr;
                        iRet = 0;
                    }
                }
                return iRet;
            }
            catch (Exception ex)
            {
                // Any exception in the batch sets rsErr, is logged, and returns -1, regardless of
                // how many documents were already handled.
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }
    }
}
