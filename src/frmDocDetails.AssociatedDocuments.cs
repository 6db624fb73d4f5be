/*
 * Rebuilds the associated-documents tree (xtlAD) for the current document and revision, and
 * restores the earlier top-level focus afterwards. The focused top-level node is remembered, the
 * tree is cleared, and one root node per category is appended according to the filter combo
 * (cboATF). If a WEI_REGISTER row matches and HideComments.dll sits in the application folder, the
 * roots are built again with the client-comment root hidden. The revision and version come from
 * DOC_INFO, and the associations and references are fetched into the shared oDsAssociated table
 * set, where a config flag can swap in each reference's latest file name. Child rows are then
 * appended under the roots held in the oNode_* fields, so those roots must exist before the
 * children are filled. A failed revision lookup returns without a message; errors after it are
 * shown in a warning box.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
namespace Document
{
    public partial class frmDocDetails : Form
    {
        /// <summary>
        /// Every tree node, roots and children alike, is filled from the one passValue array.
        /// Column 2 holds an association type code, which later drives VisibleButtons. The oNode_*
        /// fields, oDsAssociated, iLatestRevision and the two document counters are all overwritten
        /// on each call, so other handlers reading them see the result of the last refresh.
        /// </summary>
        private void ShowAssociatedDocuments()
        {
            Shared.CWEIManager _oWEITools = null;
            object _oWord = null;
            int _iStatus = -1;
            int _iDocRevNo = 0;
            int _iDocVersionNo = 0;
            int _iRows = 0;
            int _iRowCount = 0;
            string _sErrorMessage = "";
            string[] _sSQLParameter = null;
            // Sized by iXTLAD_NO_COLUMNS, so slots 0 to 9 and iXTLAD_LAST_MODIFIED_ON must all
            // fall below that count. The array is refilled for each appended node, and a slot a
            // category does not set keeps whatever the previous node left there.
            object[] passValue = new object[iXTLAD_NO_COLUMNS];
            DataSet _oDataSet = null;
            // The shared field is reset before anything is fetched, so an early return leaves it
            // null rather than still holding the tables of the previous refresh.
            oDsAssociated = null;
            DataRow[] _dRows = null;
            // Holds the top-level node to refocus once the tree has been rebuilt; it is matched by
            // its Id near the end of the method.
            TreeListNode _oDefNode;


            try
            {
                //Save the current Node
                try
                {
                    // For a child node the parent category is remembered, so after the refresh
                    // focus returns to the category root rather than to a specific row.
                    if (xtlAD.FocusedNode.Level == 0)
                        _oDefNode = xtlAD.FocusedNode;
                    else
                        _oDefNode = xtlAD.FocusedNode.ParentNode;

                    xtlAD.Nodes.Clear();
                }
                catch
                {
                    // Reached when reading the focused node throws, for example when nothing is
                    // focused. The fallback is the previous Spector root, which is null on a first
                    // call; a null node simply skips the restore step at the end.
                    _oDefNode = oNode_Spector;
                    xtlAD.Nodes.Clear();
                }

                //Populate based on the Tree Dropdown
                passValue[0] = string.Empty;
                // Slot 6 is not blanked here and stays null until the first child row sets it. The
                // roots therefore carry a caption in slot 0 and a type code in slot 2, and blanks
                // elsewhere.
                passValue[1] = string.Empty;
                passValue[8] = string.Empty;
                passValue[2] = string.Empty;
                passValue[3] = string.Empty;
                passValue[5] = string.Empty;
                passValue[7] = string.Empty;
                passValue[4] = string.Empty;
                passValue[iXTLAD_LAST_MODIFIED_ON] = string.Empty;
                passValue[9] = string.Empty;
                // Each case appends one root, captioned from the message table, and keeps it in
                // its oNode_* field. The child-fill blocks further down append under these fields,
                // so a category whose root was not built here is never filled, because its block
                // checks the same combo index.
                switch (cboATF.SelectedIndex)
                {
                    case iADC_Show_Specter:
                        passValue[0] = WMsg.MsgManager.GetCaptions("M_565");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SPECTOR).ToString(); //"4";
                        oNode_Spector = xtlAD.AppendNode(passValue, null);
                        break;
                    case iADC_Show_Attachments:
                        passValue[0] = WMsg.MsgManager.GetCaptions("M_566");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_ATTACHMENT).ToString();//"6";
                        oNode_Attachment = xtlAD.AppendNode(passValue, null);
                        break;
                    case iADC_Show_Comments:
                        passValue[0] = WMsg.MsgManager.GetCaptions("M_567");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_COMMENTS).ToString();//"1";
                        oNode_Comment = xtlAD.AppendNode(passValue, null);
                        break;
                    case iADC_Show_ClientComments:
                        passValue[0] = WMsg.MsgManager.GetCaptions("M_568");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_CLIENT_COMMENT).ToString();//"8";
                        oNode_ClientComment = xtlAD.AppendNode(passValue, null);
                        break;
                    case iADC_Show_Markups:
                        passValue[0] = WMsg.MsgManager.GetCaptions("M_569");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_MARKUP).ToString();//"0";
                        oNode_Markup = xtlAD.AppendNode(passValue, null);
                        break;
                    case iADC_Show_SquadCheckComments:
                        passValue[0] = WMsg.MsgManager.GetCaptions("M_570");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SQUADCHECK).ToString();//"11";
                        oNode_SquadCheckComments = xtlAD.AppendNode(passValue, null);
                        break;
                    case iADC_Show_ReferenceDocs:
                        passValue[0] = WMsg.MsgManager.GetCaptions("M_8546");// "Reference Document";
                        // Reference documents have no association type. They are marked -1, stored
                        // as an int rather than a string, and the button logic reads either form
                        // through ToString.
                        passValue[2] = -1;
                        oNode_ReferenceDoc = xtlAD.AppendNode(passValue, null);
                        break;
                    // Any index not listed above, including the show-all choice, builds all seven
                    // roots in this fixed order. That order is the order in which the categories
                    // appear in the tree.
                    default:
                        passValue[0] = WMsg.MsgManager.GetCaptions("M_565");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SPECTOR).ToString(); //"4";
                        oNode_Spector = xtlAD.AppendNode(passValue, null);

                        passValue[0] = WMsg.MsgManager.GetCaptions("M_566");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_ATTACHMENT).ToString();//"6";
                        oNode_Attachment = xtlAD.AppendNode(passValue, null);

                        passValue[0] = WMsg.MsgManager.GetCaptions("M_567");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_COMMENTS).ToString();// "1";
                        oNode_Comment = xtlAD.AppendNode(passValue, null);

                        passValue[0] = WMsg.MsgManager.GetCaptions("M_568");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_CLIENT_COMMENT).ToString();//"8";
                        oNode_ClientComment = xtlAD.AppendNode(passValue, null);

                        passValue[0] = WMsg.MsgManager.GetCaptions("M_569");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_MARKUP).ToString();//"0";
                        oNode_Markup = xtlAD.AppendNode(passValue, null);

                        passValue[0] = WMsg.MsgManager.GetCaptions("M_570");
                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SQUADCHECK).ToString();//"11";
                        oNode_SquadCheckComments = xtlAD.AppendNode(passValue, null);

                        passValue[0] = WMsg.MsgManager.GetCaptions("M_8546");// "Reference Document";
                        passValue[2] = -1;
                        oNode_ReferenceDoc = xtlAD.AppendNode(passValue, null);
                        break;
                }
                //To check Configure tool for Hiding client Comment
                #region Configure Client Comment
                _sSQLParameter = new string[1];
                _oDataSet = null;
                _iRows = 0;
                // Looks for one specific registration row. Its mere presence, together with the
                // file check below, switches on the rebuild that hides the client-comment root;
                // the row's own contents are never read.
                _sSQLParameter[0] = "*,Select * from WEI_REGISTER where WEI_SRV_ASSY_NAME = 'Timesheet.dll' and WEI_SRV_CLASS_NAME = 'frmNewTimeSheetNew' and WEI_CLIENT_ASSY_NAME = 'HideActivity.dll' and WEI_CLIENT_CLASS_NAME='HideActivity' and WEI_CLIENT_INIT_METHOD_NAME = 'HideTimeSheetActivity'";
                if (oTools.GetData(oTools.Native, _sSQLParameter, ref _oDataSet, ref _sErrorMessage) == 1)
                {
                    if (_oDataSet != null && _oDataSet.Tables.Count > 0 && _oDataSet.Tables[0].Rows.Count > 0)
                    {
                        // Each matching row repeats the same clear-and-rebuild, so several rows
                        // end in the same tree as one.
                        for (_iRows = 0; _iRows < _oDataSet.Tables[0].Rows.Count; _iRows++)
                        {
                            // Without HideComments.dll in the application folder, the roots built
                            // above stay as they are, even when the registration row exists.
                            if (File.Exists(Path.Combine(oTools.ApplicationPath, "HideComments.dll")))
                            {
                                // Clearing discards the roots built above, and every case below
                                // reassigns its oNode_* field. Children are therefore attached to
                                // these new roots and never to the discarded ones.
                                xtlAD.Nodes.Clear();
                                //Populate based on the Tree Dropdown
                                passValue[0] = string.Empty;
                                passValue[1] = string.Empty;
                                passValue[8] = string.Empty;
                                passValue[2] = string.Empty;
                                passValue[3] = string.Empty;
                                passValue[5] = string.Empty;
                                passValue[7] = string.Empty;
                                passValue[4] = string.Empty;
                                passValue[iXTLAD_LAST_MODIFIED_ON] = string.Empty;
                                passValue[9] = string.Empty;

                                switch (cboATF.SelectedIndex)
                                {
                                    case iADC_Show_Specter:
                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_565");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SPECTOR).ToString(); //"4";
                                        oNode_Spector = xtlAD.AppendNode(passValue, null);
                                        break;
                                    case iADC_Show_Attachments:
                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_566");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_ATTACHMENT).ToString();
                                        oNode_Attachment = xtlAD.AppendNode(passValue, null);
                                        break;
                                    case iADC_Show_Comments:
                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_567");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_COMMENTS).ToString();//"1";
                                        oNode_Comment = xtlAD.AppendNode(passValue, null);
                                        break;
                                    case iADC_Show_ClientComments:
                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_568");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_CLIENT_COMMENT).ToString();
                                        oNode_ClientComment = xtlAD.AppendNode(passValue, null);
                                        // Hiding the root still leaves it in the tree with its
                                        // oNode_* reference set. Client-comment children are still
                                        // appended under it later and are hidden along with it.
                                        oNode_ClientComment.Visible = false;
                                        break;
                                    case iADC_Show_Markups:
                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_569");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_MARKUP).ToString();//"0";
                                        oNode_Markup = xtlAD.AppendNode(passValue, null);
                                        break;
                                    case iADC_Show_SquadCheckComments:
                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_570");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SQUADCHECK).ToString();//"11";
                                        oNode_SquadCheckComments = xtlAD.AppendNode(passValue, null);
                                        break;
                                    case iADC_Show_ReferenceDocs:
                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_8546");// "Reference Document";
                                        passValue[2] = -1;
                                        oNode_ReferenceDoc = xtlAD.AppendNode(passValue, null);
                                        break;
                                    default:
                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_565");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SPECTOR).ToString(); //"4";
                                        oNode_Spector = xtlAD.AppendNode(passValue, null);

                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_566");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_ATTACHMENT).ToString();//"6";
                                        oNode_Attachment = xtlAD.AppendNode(passValue, null);

                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_567");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_COMMENTS).ToString();//"1";
                                        oNode_Comment = xtlAD.AppendNode(passValue, null);

                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_568");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_CLIENT_COMMENT).ToString();//"8";
                                        oNode_ClientComment = xtlAD.AppendNode(passValue, null);
                                        // Same hiding as the single-category case, applied inside
                                        // the show-all set.
                                        oNode_ClientComment.Visible = false;

                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_569");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_MARKUP).ToString();//"0";
                                        oNode_Markup = xtlAD.AppendNode(passValue, null);

                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_570");
                                        passValue[2] = ((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SQUADCHECK).ToString();//"11";
                                        oNode_SquadCheckComments = xtlAD.AppendNode(passValue, null);

                                        passValue[0] = WMsg.MsgManager.GetCaptions("M_8546");// "Reference Document";
                                        passValue[2] = -1;
                                        oNode_ReferenceDoc = xtlAD.AppendNode(passValue, null);
                                        break;
                                }
                            }
                        }
                    }

                }
                #endregion
                // -1 means no revision was picked in the revision list. It selects the plain
                // DOC_INFO query below.
                _iDocRevNo = -1;
                if (xtlDocRev.Nodes.Count > 0)
                {
                    // The revision is taken from the first selected row of xtlDocRev. A missing
                    // selection or an unparsable value is swallowed and leaves -1.
                    try
                    { _iDocRevNo = System.Convert.ToInt32(xtlDocRev.Selection[0]["INT_REV_NO"].ToString()); }
                    catch { }
                }

                //To get Latest Revision number
                _sSQLParameter = null;
                _sSQLParameter = new string[1];
                _oDataSet = null;
                if (_iDocRevNo == -1)
                {
                    // With no revision picked, the document's own DOC_INFO row supplies the
                    // revision and version.
                    _sSQLParameter[0] = "*, Select INT_REV_NO,VERSION_NO From DOC_INFO Where IDOC_ID = " + iDocID;
                }
                else
                {
                    // With a revision picked, DOC_INFO and DOC_INFO_REV are both searched for that
                    // revision, so the number is found whichever table holds it. UNION collapses
                    // identical rows from the two tables.
                    _sSQLParameter[0] = "*, Select INT_REV_NO,VERSION_NO From DOC_INFO Where IDOC_ID = " + iDocID + " AND INT_REV_NO=" + _iDocRevNo + " UNION Select INT_REV_NO,VERSION_NO From DOC_INFO_REV Where IDOC_ID = " + iDocID + " AND INT_REV_NO=" + _iDocRevNo;
                }
                try
                {
                    // Any status other than 1 ends the refresh silently. By then the roots are
                    // already in the tree but have no children. An exception is swallowed, and the
                    // empty-result check below then returns.
                    _iStatus = oTools.GetData(oTools.Native, _sSQLParameter, ref _oDataSet, ref _sErrorMessage);
                    if (_iStatus != 1)
                    {
                        return;
                    }
                }
                catch { }

                if (_oDataSet == null || _oDataSet.Tables.Count == 0 || _oDataSet.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                // Only the first row is used. When a revision was picked, the query is filtered to
                // that revision, so iLatestRevision then holds the picked revision, not
                // necessarily the newest one.
                iLatestRevision = System.Convert.ToInt32(_oDataSet.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                _iDocVersionNo = System.Convert.ToInt32(_oDataSet.Tables[0].Rows[0]["VERSION_NO"].ToString());
                // From here on, the revision number used for filtering is the one read from the
                // database, not the raw list value.
                _iDocRevNo = iLatestRevision;

                //To get Association and status
                try
                {
                    string _sWhere = System.String.Empty;
                    string _sErrorDetails = System.String.Empty;
                    string _sErrorDescription = System.String.Empty;

                    var _oLstDocumentProperties = new System.Collections.Generic.List<Shared.NucleusEnumerators.Document.DocumentProperties>();

                    // The gateway receives oTools by reference and returns its results as a table
                    // set with one table per property group.
                    var _oDocumentGateway_Nucleus = new Nucleus_GateWay.cDocument(ref oTools);
                    Shared.NucleusEnumerators.ReturnCode_Nucleus _eReturnCode;

                    _oLstDocumentProperties.Add(Shared.NucleusEnumerators.Document.DocumentProperties.USER_ASSOCIATIONS);
                    _oLstDocumentProperties.Add(Shared.NucleusEnumerators.Document.DocumentProperties.REFERENCES);

                    // Requests the user-association and reference tables for this document and
                    // revision into the shared oDsAssociated field. The fill blocks below then
                    // index into it by table name.
                    _eReturnCode = _oDocumentGateway_Nucleus.GetDocumentDetails(iDocID, _iDocRevNo, _oLstDocumentProperties, ref oDsAssociated, ref _sErrorDetails);

                    if (_eReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        // A non-success code becomes an exception carrying the gateway's details.
                        // The catch below rethrows it, and the outer handler shows it as a
                        // warning.
                        throw new Exception(_sErrorDetails);
                    }
                    _iStatus = 1;

                    if (oDsAssociated != null && oDsAssociated.Tables.Count > 0 &&
                        oDsAssociated.Tables.Contains("ASSO_SPECTOR") && oDsAssociated.Tables["ASSO_SPECTOR"].Rows.Count > 0)
                    {
                        int _iOldRevNo = 0;
                        int _iOldVerNo = 0;

                        // The loop walks backwards so that removing a row does not shift the rows
                        // still to be visited.
                        for (int iRow = oDsAssociated.Tables["ASSO_SPECTOR"].Rows.Count - 1; iRow >= 0; iRow--)
                        {
                            _iOldRevNo = oTools.ConvertToInt(oDsAssociated.Tables["ASSO_SPECTOR"].Rows[iRow][Shared.NucleusEnumerators.User_Associations.LINK_OBJECT_INT_REV_NO.ToString()].ToString());
                            _iOldVerNo = oTools.ConvertToInt(oDsAssociated.Tables["ASSO_SPECTOR"].Rows[iRow][Shared.NucleusEnumerators.User_Associations.LINK_OBJECT_VER_NO.ToString()].ToString());
                            // Only Spector rows tied to exactly this revision and version survive.
                            // For example, with document revision 3 and version 0, a row linked to
                            // 3/0 stays, while rows linked to 2/0 or 3/1 are removed.
                            if (_iOldRevNo != _iDocRevNo || _iOldVerNo != _iDocVersionNo)
                                oDsAssociated.Tables["ASSO_SPECTOR"].Rows.Remove(oDsAssociated.Tables["ASSO_SPECTOR"].Rows[iRow]);
                        }
                        // AcceptChanges commits the removals, so the table holds only the
                        // surviving rows and no deleted-state rows are left behind.
                        oDsAssociated.Tables["ASSO_SPECTOR"].AcceptChanges();
                    }

                    //To check Configuration for latest Reference Document in USER ASSOCIATION
                    _sSQLParameter = null;
                    _sSQLParameter = new string[1];
                    _oDataSet = new DataSet();
                    var _iShowRefDocLatestVer = 0;
                    _sSQLParameter[0] = "*,select isnull(SHOW_REF_DOC_LATEST_VER,0) SHOW_REF_DOC_LATEST_VER from CONFIG_DOC";
                    // Only a result of -1 is treated as a failure here. Any other non-success code
                    // falls through, and the flag keeps its default of 0.
                    if (oTools.GetData(oTools.Native, _sSQLParameter, ref _oDataSet, ref _sErrorMessage) == -1)
                    {
                        throw new System.Exception(_sErrorMessage);
                    }

                    if (_oDataSet != null && _oDataSet.Tables.Count > 0 && _oDataSet.Tables[0].Rows.Count > 0)
                    {
                        // A value that cannot be parsed leaves the flag at 0, the same as the
                        // column being absent from the result.
                        int.TryParse(_oDataSet.Tables[0].Rows[0]["SHOW_REF_DOC_LATEST_VER"].ToString(), out _iShowRefDocLatestVer);
                    }

                    // With the flag at 0, the version column shows the version the reference was
                    // made against. Any non-zero value switches the version and file-name columns
                    // to the referenced document's latest values.
                    if (_iShowRefDocLatestVer == 0)
                    {
                        tlcVersionNumber.FieldName = "REF_VERSION_NO";
                    }
                    else
                    {
                        tlcVersionNumber.FieldName = "VERSION_NO";
                        tlcFileName.FieldName = "LATEST_ORIGINAL_F_NAME";
                        tlcFN.FieldName = "LATEST_ORIGINAL_F_NAME";
                        // The latest file name and icon are copied over the original columns
                        // because the reference child nodes further down, and the copy passed to
                        // ShowRefDocDetails, read ORIGINAL_F_NAME and FILE_ICONS. The swap must
                        // therefore happen before either of them reads the table.
                        if (oDsAssociated != null && oDsAssociated.Tables[Shared.NucleusEnumerators.Document.REFERENCES.DOC_REFERENCES.ToString()].Rows.Count > 0)
                        {
                            for (int _iRow = 0; _iRow < oDsAssociated.Tables[Shared.NucleusEnumerators.Document.REFERENCES.DOC_REFERENCES.ToString()].Rows.Count; _iRow++)
                            {
                                oDsAssociated.Tables[Shared.NucleusEnumerators.Document.REFERENCES.DOC_REFERENCES.ToString()].Rows[_iRow]["ORIGINAL_F_NAME"] = oDsAssociated.Tables[Shared.NucleusEnumerators.Document.REFERENCES.DOC_REFERENCES.ToString()].Rows[_iRow]["LATEST_ORIGINAL_F_NAME"];
                                oDsAssociated.Tables[Shared.NucleusEnumerators.Document.REFERENCES.DOC_REFERENCES.ToString()].Rows[_iRow]["FILE_ICONS"] = oDsAssociated.Tables[Shared.NucleusEnumerators.Document.REFERENCES.DOC_REFERENCES.ToString()].Rows[_iRow]["FILE_ICONS1"];
                            }
                        }
                        // Commits the overwritten values so that the rows do not stay in a
                        // modified state.
                        oDsAssociated.AcceptChanges();
                    }

                    // The reference table is handed over as a DataTable copy, so changes made
                    // through that view do not reach the rows used to build the tree below. The
                    // two detail grids are then emptied.
                    ShowRefDocDetails(oDsAssociated.Tables[Shared.NucleusEnumerators.Document.REFERENCES.DOC_REFERENCES.ToString()].Copy());
                    xtlRD.DataSource = null;
                    xtlAttachDocDetails.DataSource = null;

                    if (_iStatus != 1)
                    {
                        return;
                    }
                }
                catch { throw; }

                // Each category block runs only when its own category or show-all is chosen, which
                // is exactly when its root was created above.
                if (cboATF.SelectedIndex == iADC_Show_Specter || cboATF.SelectedIndex == iADC_ShowAll)
                {
                    if (oDsAssociated.Tables[Shared.NucleusEnumerators.User_Associations.ASSO_SPECTOR.ToString()].Rows.Count > 0)
                    {
                        // Column layout shared by all association categories: 0 and 3 hold the
                        // description, 1 the associated document id, 8 the association id, 2 the
                        // type, 5 the file name, 6 the purpose, 7 the linked revision and 9 the
                        // editor. Slot 4 is left as the blank set earlier.
                        foreach (DataRow _oRows in oDsAssociated.Tables[Shared.NucleusEnumerators.User_Associations.ASSO_SPECTOR.ToString()].Rows)
                        {
                            passValue[0] = _oRows[Shared.NucleusEnumerators.User_Associations.DESCRIPTION.ToString()].ToString();
                            passValue[1] = _oRows[Shared.NucleusEnumerators.User_Associations.DOC_ID_ASSO.ToString()].ToString();
                            passValue[8] = _oRows[Shared.NucleusEnumerators.User_Associations.ASSO_ID.ToString()].ToString();
                            passValue[2] = _oRows[Shared.NucleusEnumerators.User_Associations.ASSOCIATION_TYPE.ToString()].ToString();
                            passValue[3] = _oRows[Shared.NucleusEnumerators.User_Associations.DESCRIPTION.ToString()].ToString();
                            passValue[5] = _oRows[Shared.NucleusEnumerators.User_Associations.ORIGINAL_F_NAME.ToString()].ToString();
                            passValue[6] = _oRows[Shared.NucleusEnumerators.User_Associations.ASSOC_PURPOSE.ToString()].ToString();
                            passValue[7] = _oRows[Shared.NucleusEnumerators.User_Associations.LINK_OBJECT_INT_REV_NO.ToString()].ToString();
                            // The stored timestamp is parsed and then re-rendered in the
                            // application's local date-time format. A value that cannot be parsed
                            // throws, which ends the refresh and shows the warning box.
                            passValue[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime((_oRows[Shared.NucleusEnumerators.User_Associations.LAST_EDITED_ON.ToString()].ToString())).ToString(oTools.sLocalDateTimeFormat);
                            passValue[9] = _oRows[Shared.NucleusEnumerators.User_Associations.LAST_EDITED_BY_USER.ToString()].ToString();
                            xtlAD.AppendNode(passValue, oNode_Spector);
                        }
                    }
                }

                if (cboATF.SelectedIndex == iADC_Show_Attachments || cboATF.SelectedIndex == iADC_ShowAll)
                {
                    // Attachments are listed without any revision or version filter, unlike the
                    // Spector rows.
                    _iRowCount = oDsAssociated.Tables["ASSO_ATTACHMENT"].Rows.Count;
                    _iRows = 0;
                    for (; _iRows < _iRowCount; _iRows++)
                    {
                        passValue[0] = oDsAssociated.Tables["ASSO_ATTACHMENT"].Rows[_iRows]["DESCRIPTION"].ToString();
                        passValue[1] = oDsAssociated.Tables["ASSO_ATTACHMENT"].Rows[_iRows]["DOC_ID_ASSO"].ToString();
                        passValue[8] = oDsAssociated.Tables["ASSO_ATTACHMENT"].Rows[_iRows]["ASSO_ID"].ToString();
                        passValue[2] = oDsAssociated.Tables["ASSO_ATTACHMENT"].Rows[_iRows]["ASSOCIATION_TYPE"].ToString();
                        passValue[3] = oDsAssociated.Tables["ASSO_ATTACHMENT"].Rows[_iRows]["DESCRIPTION"].ToString();
                        passValue[5] = oDsAssociated.Tables["ASSO_ATTACHMENT"].Rows[_iRows]["ORIGINAL_F_NAME"].ToString();
                        passValue[6] = oDsAssociated.Tables["ASSO_ATTACHMENT"].Rows[_iRows]["ASSOC_PURPOSE"].ToString();
                        passValue[7] = oDsAssociated.Tables["ASSO_ATTACHMENT"].Rows[_iRows]["LINK_OBJECT_INT_REV_NO"].ToString();
                        passValue[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime((oDsAssociated.Tables["ASSO_ATTACHMENT"].Rows[_iRows]["LAST_EDITED_ON"].ToString())).ToString(oTools.sLocalDateTimeFormat);
                        passValue[9] = oDsAssociated.Tables["ASSO_ATTACHMENT"].Rows[_iRows]["LAST_EDITED_BY_USER"].ToString();
                        xtlAD.AppendNode(passValue, oNode_Attachment);
                    }
                }

                if (cboATF.SelectedIndex == iADC_Show_Comments || cboATF.SelectedIndex == iADC_ShowAll)
                {
                    _iRowCount = oDsAssociated.Tables["ASSO_COMMENTS"].Rows.Count;
                    _iRows = 0;
                    for (; _iRows < _iRowCount; _iRows++)
                    {
                        // When the box is ticked, every comment row is shown. When it is clear,
                        // the version rule below decides which rows appear.
                        if (chkComments.Checked)
                        {
                            passValue[0] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["DESCRIPTION"].ToString();
                            passValue[1] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["DOC_ID_ASSO"].ToString();
                            passValue[8] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["ASSO_ID"].ToString();
                            passValue[2] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["ASSOCIATION_TYPE"].ToString();
                            passValue[3] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["DESCRIPTION"].ToString();
                            passValue[5] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["ORIGINAL_F_NAME"].ToString();
                            passValue[6] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["ASSOC_PURPOSE"].ToString();
                            passValue[7] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["LINK_OBJECT_INT_REV_NO"].ToString();
                            passValue[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime((oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["LAST_EDITED_ON"].ToString())).ToString(oTools.sLocalDateTimeFormat);
                            passValue[9] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["LAST_EDITED_BY_USER"].ToString();
                            xtlAD.AppendNode(passValue, oNode_Comment);
                        }
                        else
                        {
                            // For a comment on the latest revision the document's version is kept
                            // as the target; for any other revision the target becomes the
                            // comment's own version, so that comment always passes. The target
                            // is worked out afresh for each row.
                            int _iCommentVersionNo;
                            if (iLatestRevision == oTools.ConvertToInt(oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["LINK_OBJECT_INT_REV_NO"].ToString()))
                            {
                                _iCommentVersionNo = _iDocVersionNo;
                            }
                            else
                            {
                                _iCommentVersionNo = oTools.ConvertToInt(oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["LINK_OBJECT_VER_NO"].ToString());
                            }

                            // For example, with iLatestRevision 3 and document version 2, a
                            // comment linked to 3/1 gets target 2 and is skipped, while a comment
                            // linked to 2/5 gets target 5 and is shown.
                            if (_iCommentVersionNo == int.Parse(oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["LINK_OBJECT_VER_NO"].ToString()))
                            {
                                passValue[0] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["DESCRIPTION"].ToString();
                                passValue[1] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["DOC_ID_ASSO"].ToString();
                                passValue[8] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["ASSO_ID"].ToString();
                                passValue[2] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["ASSOCIATION_TYPE"].ToString();
                                passValue[3] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["DESCRIPTION"].ToString();
                                passValue[5] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["ORIGINAL_F_NAME"].ToString();
                                passValue[6] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["ASSOC_PURPOSE"].ToString();
                                passValue[7] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["LINK_OBJECT_INT_REV_NO"].ToString();
                                passValue[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime((oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["LAST_EDITED_ON"].ToString())).ToString(oTools.sLocalDateTimeFormat);
                                passValue[9] = oDsAssociated.Tables["ASSO_COMMENTS"].Rows[_iRows]["LAST_EDITED_BY_USER"].ToString();
                                xtlAD.AppendNode(passValue, oNode_Comment);
                            }
                        }
                    }
                }

                if (cboATF.SelectedIndex == iADC_Show_Markups || cboATF.SelectedIndex == iADC_ShowAll)
                {
                    // Markups are listed unfiltered, in table order.
                    _iRowCount = oDsAssociated.Tables["ASSO_MARKUP"].Rows.Count;
                    _iRows = 0;

                    for (; _iRows < _iRowCount; _iRows++)
                    {
                        passValue[0] = oDsAssociated.Tables["ASSO_MARKUP"].Rows[_iRows]["DESCRIPTION"].ToString();
                        passValue[1] = oDsAssociated.Tables["ASSO_MARKUP"].Rows[_iRows]["DOC_ID_ASSO"].ToString();
                        passValue[8] = oDsAssociated.Tables["ASSO_MARKUP"].Rows[_iRows]["ASSO_ID"].ToString();
                        passValue[2] = oDsAssociated.Tables["ASSO_MARKUP"].Rows[_iRows]["ASSOCIATION_TYPE"].ToString();
                        passValue[3] = oDsAssociated.Tables["ASSO_MARKUP"].Rows[_iRows]["DESCRIPTION"].ToString();
                        passValue[5] = oDsAssociated.Tables["ASSO_MARKUP"].Rows[_iRows]["ORIGINAL_F_NAME"].ToString();
                        passValue[6] = oDsAssociated.Tables["ASSO_MARKUP"].Rows[_iRows]["ASSOC_PURPOSE"].ToString();
                        passValue[7] = oDsAssociated.Tables["ASSO_MARKUP"].Rows[_iRows]["LINK_OBJECT_INT_REV_NO"].ToString();
                        passValue[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime((oDsAssociated.Tables["ASSO_MARKUP"].Rows[_iRows]["LAST_EDITED_ON"].ToString())).ToString(oTools.sLocalDateTimeFormat);
                        passValue[9] = oDsAssociated.Tables["ASSO_MARKUP"].Rows[_iRows]["LAST_EDITED_BY_USER"].ToString();
                        xtlAD.AppendNode(passValue, oNode_Markup);
                    }
                }

                if (cboATF.SelectedIndex == iADC_Show_SquadCheckComments || cboATF.SelectedIndex == iADC_ShowAll)
                {
                    _iRowCount = oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows.Count;
                    // The squad-check count is refreshed only when this category is shown; with
                    // another filter the field keeps its earlier value.
                    iSquadCheckDocCount = _iRowCount;
                    _iRows = 0;
                    for (; _iRows < _iRowCount; _iRows++)
                    {
                        passValue[0] = oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows[_iRows]["DESCRIPTION"].ToString();
                        passValue[1] = oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows[_iRows]["DOC_ID_ASSO"].ToString();
                        passValue[8] = oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows[_iRows]["ASSO_ID"].ToString();
                        passValue[2] = oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows[_iRows]["ASSOCIATION_TYPE"].ToString();
                        passValue[3] = oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows[_iRows]["DESCRIPTION"].ToString();
                        passValue[5] = oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows[_iRows]["ORIGINAL_F_NAME"].ToString();
                        // Squad-check, client-comment and reference nodes also fill slot 4 with a
                        // display name. Because these categories come after the first four, a
                        // value set here never leaks back into the earlier categories' nodes.
                        passValue[4] = oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows[_iRows]["DISP_NAME"].ToString();
                        passValue[6] = oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows[_iRows]["ASSOC_PURPOSE"].ToString();
                        passValue[7] = oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows[_iRows]["LINK_OBJECT_INT_REV_NO"].ToString();
                        passValue[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime((oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows[_iRows]["LAST_EDITED_ON"].ToString())).ToString(oTools.sLocalDateTimeFormat);
                        passValue[9] = oDsAssociated.Tables["ASSO_SQUAD_CHECK"].Rows[_iRows]["LAST_EDITED_BY_USER"].ToString();
                        xtlAD.AppendNode(passValue, oNode_SquadCheckComments);
                    }
                }

                if (cboATF.SelectedIndex == iADC_Show_ClientComments || cboATF.SelectedIndex == iADC_ShowAll)
                {
                    _iRowCount = oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows.Count;
                    // As with squad checks, this count changes only when client comments are part
                    // of the chosen filter.
                    iClientCommentDocCount = _iRowCount;
                    _iRows = 0;
                    for (; _iRows < _iRowCount; _iRows++)
                    {
                        passValue[0] = oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows[_iRows]["DESCRIPTION"].ToString();
                        passValue[1] = oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows[_iRows]["DOC_ID_ASSO"].ToString();
                        passValue[8] = oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows[_iRows]["ASSO_ID"].ToString();
                        passValue[2] = oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows[_iRows]["ASSOCIATION_TYPE"].ToString();
                        passValue[3] = oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows[_iRows]["DESCRIPTION"].ToString();
                        passValue[5] = oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows[_iRows]["ORIGINAL_F_NAME"].ToString();
                        passValue[4] = oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows[_iRows]["DISP_NAME"].ToString();
                        passValue[6] = oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows[_iRows]["ASSOC_PURPOSE"].ToString();
                        passValue[7] = oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows[_iRows]["LINK_OBJECT_INT_REV_NO"].ToString();
                        passValue[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime((oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows[_iRows]["LAST_EDITED_ON"].ToString())).ToString(oTools.sLocalDateTimeFormat);
                        passValue[9] = oDsAssociated.Tables["ASSO_CLIENT_COMMENT"].Rows[_iRows]["LAST_EDITED_BY_USER"].ToString();
                        xtlAD.AppendNode(passValue, oNode_ClientComment);
                    }
                }
                if (cboATF.SelectedIndex == iADC_Show_ReferenceDocs || cboATF.SelectedIndex == iADC_ShowAll)
                {
                    //Get Count with the document revision no
                    _dRows = oDsAssociated.Tables[Shared.NucleusEnumerators.Document.REFERENCES.DOC_REFERENCES.ToString()].Select(Shared.NucleusEnumerators.Document.REFERENCES.DOC_INT_REV_NO.ToString() + "=" + _iDocRevNo);
                    _iRowCount = _dRows.Length;

                    _iRows = 0;

                    for (; _iRows < _iRowCount; _iRows++)
                    {
                        passValue[0] = _dRows[_iRows]["DOC_DESCRIPTION"].ToString();
                        passValue[1] = _dRows[_iRows]["REF_IDOC_ID"].ToString();
                        // References carry no association id or purpose, so slot 8 is set to 0 and
                        // slot 6 to an empty string. Slot 2 is set to the same -1 type as the
                        // reference root.
                        passValue[8] = 0;
                        passValue[2] = -1;
                        passValue[3] = _dRows[_iRows]["DOC_DESCRIPTION"].ToString();
                        passValue[5] = _dRows[_iRows]["ORIGINAL_F_NAME"].ToString();
                        passValue[4] = _dRows[_iRows]["DISP_NAME"].ToString();
                        passValue[6] = string.Empty;
                        passValue[7] = _dRows[_iRows]["REF_INT_REV_NO"].ToString();
                        passValue[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime(_dRows[_iRows]["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);

                        passValue[9] = _dRows[_iRows]["LAST_EDITED_BY_USER"].ToString();
                        xtlAD.AppendNode(passValue, oNode_ReferenceDoc);
                    }
                }

                if (xtlAD.Selection.Count > 0)
                {
                    // The type code in column 2 of the first selected node, which is -1 for
                    // references, decides which action buttons VisibleButtons shows.
                    int _iVisibleButtons = System.Convert.ToInt32(xtlAD.Selection[0].GetValue(2).ToString());

                    VisibleButtons(_iVisibleButtons);
                }


                if (xtlAD.Nodes.Count > 0)
                {
                    if (_oDefNode != null)
                    {
                        // The node saved before the Clear is looked up by its Id in the rebuilt
                        // tree. If no node carries that Id, the tree is left with its default
                        // focus.
                        TreeListNode _oDefFindNode = xtlAD.FindNodeByID(_oDefNode.Id);
                        if (_oDefFindNode != null)
                        {
                            xtlAD.Selection.Clear();
                            xtlAD.MakeNodeVisible(_oDefFindNode);

                            xtlAD.FocusedNode = _oDefFindNode;
                            _oDefFindNode.Selected = true;
                            // The category root becomes the only selected node and is focused and
                            // fully expanded, so all of its rows are visible after a refresh.
                            _oDefFindNode.ExpandAll();
                        }
                    }
                }
            }
            catch (Exception _oExcep)
            {
                // Both the rethrown gateway or config failures and any conversion error during the
                // fill end up here, and the tree keeps whatever nodes were appended before the
                // error.
                MessageBox.Show(_oExcep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The locals are released even after an early return or an error.
                _sSQLParameter = null;
                passValue = null;
            }
        }
    }
}
