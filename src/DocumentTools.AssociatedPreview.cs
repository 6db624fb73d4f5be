/*
 * Provides two DocumentTools members. One prepares an associated document's stored file for
 * viewing. The other checks a document's custom attribute values against their definitions and
 * allowed value lists. The preview routine reads the association row through oTools.GetData and
 * checks whether the association maps to a document revision, then applies a rights check to
 * unmapped document links. It then either hands file server details to a viewer form or copies the
 * file into the temp folder for a native viewer. The validation routine walks each custom
 * attribute row, collects every failure into one comma-separated message, and attaches matched
 * list entries as a CHAR_LOV table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Shared;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region Assoc_Doc_Query_Join_Header
        /// <summary>
        /// Association lookup. The {0} slot takes the associated document ID, formatted with the
        /// invariant culture, so 57 gives "DOC_ID_ASSO = 57". The row joins DOC_INFO_ASSO to
        /// FILE_INDEX for the stored file's ID and original name. ISNULL turns a missing
        /// LINK_OBJECT_TYPE into 0, which never equals "DOC" in the checks below. The leading "*,"
        /// is part of the text handed to oTools.GetData.
        /// </summary>
        const string Assoc_Doc_Query_Join_Header = "*," +
                       "Select ASSOCIATION_TYPE," +
                              "LINK_OBJECT_ID, " +
                              "ISNULL(LINK_OBJECT_TYPE,0) AS LINK_OBJECT_TYPE, " +
                              "LINK_OBJECT_INT_REV_NO, " +
                              "FILE_INDEX.FILE_ID, ORIGINAL_F_NAME " +
                              "From " +
                              "DOC_INFO_ASSO INNER JOIN FILE_INDEX " +
                              "ON " +
                              "FILE_INDEX.FILE_ID = DOC_INFO_ASSO.FILE_ID " +
                              "Where " +
                              "DOC_ID_ASSO = {0}";

        /// <summary>
        /// Finds DOC_INFO_REV rows that the association points to by both LINK_OBJECT_ID and
        /// LINK_OBJECT_INT_REV_NO. Any returned row makes the association count as mapped, and a
        /// mapped association skips the rights checks in the preview method.
        /// </summary>
        const string Query_For_IsMapped = "*," +
                       "SELECT DR.IDOC_ID, " +
                              "DR.INT_REV_NO as REVISION_NO " +
                              "FROM DOC_INFO_REV DR " +
                              "INNER JOIN DOC_INFO_ASSO DA " +
                              "ON DR.IDOC_ID = DA.LINK_OBJECT_ID AND DA.LINK_OBJECT_INT_REV_NO = DR.INT_REV_NO " +
                              "WHERE DA.DOC_ID_ASSO = {0}";
        #endregion

        /// <summary>
        /// Returns 1 when the file was handed to the viewer form or copied for the native viewer.
        /// Returns -1 on a missing row, refused rights, a missing native viewer, a failed copy or
        /// an exception. Failing codes from the revision query or the file server lookup are passed
        /// back as they are. rsErr carries the message, and sTargetPath receives the temp copy's
        /// path in the native branch or is passed by ref to the viewer form otherwise.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Already in use.")]
        public int PreviewAssoDocument(int viAssociatedDocumentID,
                                        Shared.Enumerators.ControlSettings.ViewerSettings eViewerSetting,
                                       ref string sTargetPath,
                                       ref string rsErr)
        {
            // Starts at -1 so an early return before a query succeeds reports failure. Once the
            // revision query passes it holds 1, which the native branch returns at its end.
            int iReturn = -1;
            int liDocId = 0;
            string sOriginalFile = string.Empty;
            string sExtension = string.Empty;
            // One-element query array reused for both GetData calls; each call overwrites slot 0.
            string[] sTemp_Query = new string[1];
            DataSet dssource = new DataSet();
            DataSet dsVault = new DataSet();
            bool isObjSecure = false;
            bool isMapped = false;

            WSecurity.Tools oWSTools = new WSecurity.Tools(ref oTools);
            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            // Created only when a rights check runs, then shared by every later check in the same
            // call.
            WSecurity.CSecurity oSecurity = null;

            

            try
            {

                sTemp_Query[0] = string.Format(System.Globalization.CultureInfo.InvariantCulture, Assoc_Doc_Query_Join_Header, viAssociatedDocumentID);
                // A return other than 1 from GetData ends the call with -1, and rsErr keeps
                // whatever GetData wrote.
                iReturn = oTools.GetData(oTools.Native, sTemp_Query, ref dssource, ref rsErr);
                if (iReturn != 1)
                {
                    return -1;
                }
                // A missing table and an empty table both give the same message and -1, so from
                // here on row 0 of table 0 exists.
                if (!(dssource != null &&
                        dssource.Tables != null &&
                        dssource.Tables.Count > 0 &&
                        dssource.Tables[0].Rows != null))
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6120"), 2020092, true);
                    return -1;
                }
                else if ((dssource.Tables[0].Rows.Count == 0))
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6120"), 2020092, true);
                    return -1;
                }
                // Takes the extension from the stored original name, e.g. "plan.pdf" gives ".pdf".
                sExtension = Path.GetExtension(dssource.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());


                sTemp_Query[0] = string.Format(System.Globalization.CultureInfo.InvariantCulture, Query_For_IsMapped, viAssociatedDocumentID);

                // Unlike the first query, a failing return here is passed back unchanged rather
                // than turned into -1.
                iReturn = oTools.GetData(oTools.Native, sTemp_Query, ref dsVault, ref rsErr);
                if (iReturn != 1)
                {
                    return iReturn;
                }
                // Mapped means the association resolves to an existing document revision; dsVault
                // is only tested for having rows.
                if (dsVault != null && dsVault.Tables.Count > 0 && dsVault.Tables[0].Rows.Count > 0)
                {
                    isMapped = true;
                }
                else
                {
                    isMapped = false;
                }

                

                // Rights are checked only for links of type "DOC" that are not mapped. Mapped
                // links and other object types go straight to the viewer choice.
                if (dssource.Tables[0].Rows[0]["LINK_OBJECT_TYPE"].ToString().Trim().Equals("DOC"))
                {

                    // Convert.ToInt32 throws on a non-numeric LINK_OBJECT_ID, and the outer catch
                    // then logs it and returns -1.
                    liDocId = Convert.ToInt32(dssource.Tables[0].Rows[0]["LINK_OBJECT_ID"].ToString());
                    if (!isMapped)
                    {
                        // Supporting documents, supporting route files and original files need
                        // VIEW rights on the linked document. Every other association type needs
                        // PRINT rights. A refused check returns -1 with rsErr as SM_CheckSecurity
                        // left it.
                        if (Convert.ToInt32(dssource.Tables[0].Rows[0]["ASSOCIATION_TYPE"].ToString()) == (int)Tools.AttachmentType.SupportingDocs)
                        {

                            if (oSecurity == null) oSecurity = new WSecurity.CSecurity(ref oTools);
                            isObjSecure = false;
                            isObjSecure = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, liDocId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.VIEW, ref rsErr);
                            if (!isObjSecure)
                            {
                                return -1;
                            }
                        }
                        else if (Convert.ToInt32(dssource.Tables[0].Rows[0]["ASSOCIATION_TYPE"].ToString()) == (int)Tools.AttachmentType.SupportingRouteFiles
                                || Convert.ToInt32(dssource.Tables[0].Rows[0]["ASSOCIATION_TYPE"].ToString()) == (int)Tools.AttachmentType.OriginalFile)
                        {
                            if (oSecurity == null) oSecurity = new WSecurity.CSecurity(ref oTools);
                            isObjSecure = false;
                            isObjSecure = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, liDocId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.VIEW, ref rsErr);
                            if (!isObjSecure)
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            if (oSecurity == null) oSecurity = new WSecurity.CSecurity(ref oTools);
                            isObjSecure = false;
                            isObjSecure = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, liDocId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.PRINT, ref rsErr);
                            if (!isObjSecure)
                            {
                                return -1;
                            }
                        }
                    }
                }

                // The first setting sends the file through the file manager's server lookup to a
                // viewer form; every other setting copies the file locally for the native viewer.
                if (eViewerSetting == Shared.Enumerators.ControlSettings.ViewerSettings.AutoVue)
                {

                    // Local to this branch. Its own catch below keeps exceptions here from
                    // reaching the outer handler, and logs them under a different method and
                    // module name.
                    DataSet dsCopyFiles = new DataSet();
                    DataSet dsFileDetails = new DataSet();
                    int newFileIDServer = -1;
                    int iFileID = -1;

                    try
                    {
                        // A failure here throws, and the inner catch turns the message into -1.
                        if (!(dssource != null &&
                            dssource.Tables.Count > 0))
                        {
                            rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6120"), 2020092, true);
                            throw new Exception(rsErr);
                        }
                        else if ((dssource.Tables[0].Rows.Count == 0))
                        {
                            rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6120"), 2020092, true);
                            throw new Exception(rsErr);
                        }
                        // TryParse writes 0 into iFileID when FILE_ID is not a whole number, so
                        // the request then carries file ID 0 instead of failing here.
                        int.TryParse(dssource.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileID);
                        sOriginalFile = dssource.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                        // The name is cleaned of characters not allowed in file names before it
                        // goes to the file server lookup.
                        sOriginalFile = oTools.RemoveIllegalCharacters_In_FileNames(sOriginalFile); 


                        // This rights check runs again, with the same rights as the check above.
                        if (dssource.Tables[0].Rows[0]["LINK_OBJECT_TYPE"].ToString().Trim().Equals("DOC"))
                        {

                            liDocId = Convert.ToInt32(dssource.Tables[0].Rows[0]["LINK_OBJECT_ID"].ToString());
                            if (!isMapped)
                            {
                                if (Convert.ToInt32(dssource.Tables[0].Rows[0]["ASSOCIATION_TYPE"].ToString()) == (int)Tools.AttachmentType.SupportingDocs)
                                {

                                    if (oSecurity == null) oSecurity = new WSecurity.CSecurity(ref oTools);
                                    isObjSecure = false;
                                    isObjSecure = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, liDocId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.VIEW, ref rsErr);
                                    if (!isObjSecure)
                                    {
                                        iReturn = -1;
                                    }
                                }
                                else if (Convert.ToInt32(dssource.Tables[0].Rows[0]["ASSOCIATION_TYPE"].ToString()) == (int)Tools.AttachmentType.SupportingRouteFiles
                                    || Convert.ToInt32(dssource.Tables[0].Rows[0]["ASSOCIATION_TYPE"].ToString()) == (int)Tools.AttachmentType.OriginalFile)
                                {
                                    if (oSecurity == null) oSecurity = new WSecurity.CSecurity(ref oTools);
                                    isObjSecure = false;
                                    isObjSecure = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, liDocId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.VIEW, ref rsErr);

                                    if (!isObjSecure)
                                    {
                                        iReturn = -1;
                                    }
                                }
                                else
                                {
                                    if (oSecurity == null) oSecurity = new WSecurity.CSecurity(ref oTools);
                                    isObjSecure = false;
                                    isObjSecure = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, liDocId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.PRINT, ref rsErr);
                                    if (!isObjSecure)
                                    {
                                        iReturn = -1;
                                    }
                                }
                            }
                            // iReturn is still 1 from the revision query unless a check above set
                            // -1, so only a refused right returns here.
                            if (iReturn == -1)
                            {
                                return iReturn;
                            }
                        }


                        // dsCopyFiles was just created with no tables, so this builds its one
                        // table with an integer FILE_ID and a string ORIGINAL_F_NAME, the shape
                        // passed to GetFileAvilableServer.
                        if (!(dsCopyFiles != null &&
                                dsCopyFiles.Tables.Count > 0 &&
                                dsCopyFiles.Tables[0].Columns.Contains("FILE_ID")))
                        {
                            dsCopyFiles = new DataSet();
                            dsCopyFiles.Tables.Add("Table 0");
                            dsCopyFiles.Tables[0].Columns.Add("FILE_ID", Type.GetType("System.Int32"));
                            dsCopyFiles.Tables[0].Columns.Add("ORIGINAL_F_NAME", Type.GetType("System.String"));
                        }

                        // One request row for this file, e.g. FILE_ID 88 with the cleaned name.
                        DataRow dr_Each_File = dsCopyFiles.Tables[0].NewRow();
                        dr_Each_File["FILE_ID"] = iFileID;
                        dr_Each_File["ORIGINAL_F_NAME"] = sOriginalFile;

                        dsCopyFiles.Tables[0].Rows.Add(dr_Each_File);
                        // AcceptChanges marks the new row unchanged before the set is passed on.
                        dsCopyFiles.AcceptChanges();

                        // Fills dsFileDetails and newFileIDServer for the requested file; a result
                        // below 1 is returned as it is.
                        iReturn = oFileManager.GetFileAvilableServer(dsCopyFiles, ref dsFileDetails, ref newFileIDServer, ref rsErr);

                        if (iReturn < 1)
                        {
                            return iReturn;
                        }

                        // A successful lookup still needs at least one detail row; without one,
                        // the M_5980 message is set and -1 returned.
                        if (!(dsFileDetails != null &&
                            dsFileDetails.Tables.Count > 0))
                        {
                            rsErr = WMsg.MsgManager.GetMessage("M_5980");
                            iReturn = -1;
                            return iReturn;
                        }
                        else if ((dsFileDetails.Tables[0].Rows.Count == 0))
                        {
                            rsErr = WMsg.MsgManager.GetMessage("M_5980");
                            iReturn = -1;
                            return iReturn;
                        }

                        // The form receives the association ID, the server file ID and the
                        // details, and writes sTargetPath and rsErr by ref. Its return is not
                        // read, so the method reports 1 whenever this call finishes without
                        // throwing.
                        AutoVue.frmJview formAuto = new AutoVue.frmJview("sUrl", ref oTools);
                        formAuto.PreView_Associated(viAssociatedDocumentID, newFileIDServer, dsFileDetails, ref sTargetPath, ref rsErr);

                        iReturn = 1;
                        return iReturn;

                    }
                    catch (Exception ex)
                    {
                        iReturn = -1;
                        rsErr = ex.Message;
                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, "View_Associated", "DocumentTools",
                                 "Utilities");
                        }
                        catch { }
                        return iReturn;
                    }

                }
                else
                {
                    // Without the native viewer available as an external application, the call
                    // stops with the M_5408 message.
                    if (!(oTools.Is_ApplicationExists(Tools.ExternalApplication.NativeViewer)))
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_5408");
                        return -1;
                    }
                    // Here FILE_ID is converted strictly, so a non-numeric value throws into the
                    // outer catch, and the original name is used as stored.
                    int iFileID = System.Convert.ToInt32(dssource.Tables[0].Rows[0]["FILE_ID"].ToString());
                    sOriginalFile = dssource.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();

                    // Builds the target in the temp folder, adding a backslash when the path lacks
                    // one: "C:\Temp" and "plan.pdf" give "C:\Temp\plan.pdf".
                    sTargetPath = Path.GetTempPath();
                    if (!(sTargetPath[sTargetPath.Length - 1].ToString() == "\\"))
                    {
                        sTargetPath = sTargetPath + "\\";
                    }
                    sTargetPath = sTargetPath + sOriginalFile;

                    // The file manager copies the stored file to that path; a result below 1
                    // returns -1 with rsErr from the copy.
                    if (oFileManager.Copy(iFileID, sTargetPath, ref rsErr, 0) < 1)
                    {
                        return -1;
                    }
                    // iReturn still holds 1 from the revision query here.
                    return iReturn;
                }

            }
            catch (System.Exception ex)
            {
                iReturn = -1;
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentTools ", "", "Document");
                }
                catch
                { }
                return iReturn;
            }

            finally
            {
                // Runs on every return path, including returns from inside the try blocks.
                oFileManager = null;
                oDocTools = null;

            }

        }
        /// <summary>
        /// Method to Validate Standard Attributes of a Document Based On the Custom Attributes Set at AttributeLOVMaster
        /// </summary>
        public int ValidateCustomProperties(ref DataSet oDsCustom, DataRow oRevRow, ref string rsErr)
        {
            // Result codes: 1 when rsErr is still empty after all rows, 0 when any message was
            // appended, -1 when an exception ends the run. Messages are appended to whatever rsErr
            // holds on entry, so a caller passing non-empty text gets 0 even if every value is
            // valid.
            int iReturn = -1;
            string sCheckValue = string.Empty;
            int iDataType = -1;
            int isize = -1;
            int iDecIndex = -1;
            int iDecplace = -1;
            int iNoofDigits = -1;
            int iNoOfPlaces = 1;
            DateTime dtEDate;

            string[] sTemp_Query = new string[1];

            // Collects one row per matched list entry; CreateDataStructure gives it its columns,
            // and it is later attached to oDsCustom as CHAR_LOV.
            DataTable dtCharLov = null;
            DataSet oDsLov = new DataSet();
            DataRow drEach = null;
            int notDefIntVal = -1;
            bool bFlag = false;
            DataRow[] drSel = null;

            decimal dTestVal;
            int iOutVal = -1;

            string[] sConstraintArray = null;
            string[] sMultiValues = null;

            string sRevID = string.Empty;
            int iRevID = 0;
            try
            {

                // Loads every list-of-values entry once, and each custom row then filters this set
                // in memory. A failed load throws, so the catch returns -1.
                sTemp_Query[0] = "*,SELECT * FROM CUSTOM_LOV_MSTR";
                notDefIntVal = oTools.GetData(oTools.Native, sTemp_Query, ref oDsLov, ref rsErr);
                if (notDefIntVal != 1)
                    throw new Exception(rsErr);

                // A result other than 1 from CreateDataStructure also throws.
                notDefIntVal = CreateDataStructure(ref dtCharLov, ref rsErr);
                if (notDefIntVal != 1)
                    throw new Exception(rsErr);

                // Each custom attribute row of table 0 is checked. Problems do not stop the loop;
                // each is appended to rsErr after a comma and sets IS_CUST_FAIL to 1 when the
                // revision row has that column.
                foreach (DataRow drCustom in oDsCustom.Tables[0].Rows)
                {
                    // An empty CHAR_VALUE falls back to DEFAULT_VALUE, so a defaulted attribute is
                    // checked against its default.
                    sCheckValue = drCustom["CHAR_VALUE"].ToString();

                    if (sCheckValue.Length < 1)
                        sCheckValue = drCustom["DEFAULT_VALUE"].ToString();

                    // An obsolete attribute is emptied in the data set itself, and AcceptChanges
                    // then commits every pending change in oDsCustom, not only this row. int.Parse
                    // throws on a non-numeric or null IS_OBSOLETE, ending the run through the
                    // catch.
                    if (int.Parse(drCustom["IS_OBSOLETE"].ToString()) == 1)
                    {
                        sCheckValue = string.Empty;
                        drCustom["CHAR_VALUE"] = sCheckValue;
                        oDsCustom.AcceptChanges();
                    }

                    // An empty value fails only when the attribute is mandatory and not obsolete,
                    // and that row then skips all further checks. An empty optional value goes on,
                    // but every later check passes an empty value.
                    if (sCheckValue.Equals(string.Empty))
                    {
                        if (int.Parse(drCustom["IS_MANDATORY"].ToString()) == 1 &&
                            !(int.Parse(drCustom["IS_OBSOLETE"].ToString()) == 1))
                        {
                            if (rsErr.Trim().Length > 0)
                                rsErr = rsErr + ",";

                            rsErr = rsErr + "Value is mandatory for " + drCustom["CHAR_NAME"]?.ToString();


                            if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                oRevRow["IS_CUST_FAIL"] = 1;
                            continue;
                        }

                    }

                    // DATA_TYPE picks the comparison. LOV_TYPE 1 means the value must come from
                    // the list entries; any other LOV_TYPE means a type and size check.
                    iDataType = int.Parse(drCustom["DATA_TYPE"].ToString());
                    if (int.Parse(drCustom["LOV_TYPE"].ToString()) == 1)
                    {
                        bFlag = true;
                        if (oDsLov != null && oDsLov.Tables.Count > 0 && oDsLov.Tables[0].Rows.Count > 0)
                        {
                            // Filter text is built from the row, e.g. CHAR_ID 12 and CLASS_ID 3
                            // give "CHAR_ID=12 AND CLASS_ID=3". When the list set is empty or no
                            // entry fits the filter, the row gets no list check and no message.
                            drSel = oDsLov.Tables[0].Select("CHAR_ID=" + drCustom["CHAR_ID"]?.ToString() + " AND CLASS_ID=" + drCustom["CLASS_ID"]?.ToString());

                            if (drSel.Length > 0)
                            {
                                bFlag = false;
                                sConstraintArray = null;
                                sMultiValues = null;
                                if (sCheckValue.Length > 0)
                                {
                                    // Several values are separated by commas and each must match
                                    // an entry: "A,B" checks A and B, while "A," yields a trailing
                                    // empty value that matches nothing and fails the row.
                                    sMultiValues = sCheckValue.Split(new Char[] { ',' });
                                }

                                // An empty value leaves sMultiValues null, and the row passes
                                // without a list check.
                                if (sMultiValues == null)
                                {
                                    continue;
                                }
                                foreach (string sVal in sMultiValues)
                                {
                                    // bFlag is reset for each value and set once any entry
                                    // matches; it stays true through the remaining entries.
                                    bFlag = false;
                                    foreach (DataRow drTemp in drSel)
                                    {
                                        // Dates match when both sides print the same dd-MMM-yyyy
                                        // text in en-US, so the time of day is ignored. An empty
                                        // or unparsable value breaks out unmatched. A LOV_VALUE
                                        // that is not a date makes Convert.ToDateTime throw,
                                        // ending the run through the catch.
                                        if (iDataType == 3)
                                        {
                                            if (sVal == string.Empty)
                                            {
                                                break;
                                            }

                                            if (!DateTime.TryParse(sVal, out dtEDate))
                                            {
                                                break;
                                            }

                                            if (Convert.ToDateTime(sVal).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")).Trim() == Convert.ToDateTime(drTemp["LOV_VALUE"].ToString()).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")).Trim())
                                            {
                                                bFlag = true;
                                            }
                                        }
                                        else if (iDataType == 0 || iDataType == 2)
                                        {
                                            if (sVal == string.Empty)
                                            {
                                                break;
                                            }

                                            string sLovValues = string.Empty;
                                            // iCustomLOVDisplayStyle picks the text compared: 0
                                            // the value, 1 the description, 2 value(description),
                                            // 3 description(value); any other style leaves it
                                            // empty, which never matches. With style 2, "A1" and
                                            // "Steel" give "A1(Steel)", matching "a1(steel)" since
                                            // both sides are upper-cased; only the list side is
                                            // trimmed.
                                            switch (oTools.iCustomLOVDisplayStyle)
                                            {
                                                case 0:
                                                    sLovValues = drTemp["LOV_VALUE"].ToString();

                                                    break;
                                                case 2:
                                                    sLovValues = drTemp["LOV_VALUE"].ToString() + "(" + drTemp["LOV_DESCRIPTION"].ToString() + ")";

                                                    break;
                                                case 1:
                                                    sLovValues = drTemp["LOV_DESCRIPTION"].ToString();


                                                    break;

                                                case 3:
                                                    sLovValues = drTemp["LOV_DESCRIPTION"].ToString() + "(" + drTemp["LOV_VALUE"].ToString() + ")";
                                                    break;
                                            }
                                            if (sLovValues != string.Empty && sLovValues.Trim().ToUpper().Equals(sVal.ToUpper()))
                                            {
                                                bFlag = true;
                                            }
                                        }
                                        else
                                        {
                                            // Same matching for all other data types, except that
                                            // an empty value is not caught early; it still fails,
                                            // because a non-empty list text never equals it.
                                            string sLovValues = string.Empty;
                                            switch (oTools.iCustomLOVDisplayStyle)
                                            {
                                                case 0:
                                                    sLovValues = drTemp["LOV_VALUE"].ToString();

                                                    break;
                                                case 2:
                                                    sLovValues = drTemp["LOV_VALUE"].ToString() + "(" + drTemp["LOV_DESCRIPTION"].ToString() + ")";

                                                    break;
                                                case 1:
                                                    sLovValues = drTemp["LOV_DESCRIPTION"].ToString();

                                                    break;
                                                case 3:
                                                    sLovValues = drTemp["LOV_DESCRIPTION"].ToString() + "(" + drTemp["LOV_VALUE"].ToString() + ")";

                                                    break;

                                            }
                                            if (sLovValues != string.Empty && sLovValues.Trim().ToUpper().Equals(sVal.ToUpper()))
                                            {
                                                bFlag = true;
                                            }
                                        }
                                        // On a match, and only when the revision row has
                                        // REV_NO_ID, a CHAR_LOV row records the revision number,
                                        // CHAR_ID and LOV_ID with OBJECT and OD_ID 0, and the
                                        // entry search stops. A REV_NO_ID that does not parse is
                                        // stored as 0.
                                        if (bFlag)
                                        {
                                            if (oRevRow.Table.Columns.Contains("REV_NO_ID"))
                                            {
                                                sRevID = oRevRow["REV_NO_ID"].ToString();
                                                int.TryParse(sRevID, out iRevID);

                                                drEach = dtCharLov.NewRow();

                                                drEach["OBJECT"] = 0;
                                                drEach["OD_ID"] = 0;
                                                drEach["OBJECT_REV_NO"] = iRevID;

                                                drEach["CHAR_ID"] = drTemp["CHAR_ID"];
                                                drEach["LOV_ID"] = drTemp["LOV_ID"];
                                                dtCharLov.Rows.Add(drEach);
                                                break;
                                            }
                                        }
                                    }//End of For each DataRow drTemp In drSel

                                    // The first unmatched value stops the value loop, so one
                                    // message is added per row however many values fail.
                                    if (!bFlag)
                                    {
                                        break;
                                    }

                                }//End of  foreach (string sVal in sMultiValues)

                                // bFlag false here means at least one value matched no entry.
                                if (!bFlag)
                                {
                                    if (rsErr.Trim().Length > 0)
                                        rsErr = rsErr + ",";


                                    rsErr = rsErr + drCustom["CHAR_NAME"]?.ToString() + " has invalid value.";

                                    if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                        oRevRow["IS_CUST_FAIL"] = 1;


                                }//End of (!bFlag)
                            }//end of if(drSel.Length > 0)
                            else if (!bFlag)
                            {
                                if (rsErr.Trim().Length > 0)
                                    rsErr = rsErr + ",";

                                rsErr = rsErr + drCustom["CHAR_NAME"]?.ToString() + ":Char Value is LOV and has invalid  value";

                                if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                    oRevRow["IS_CUST_FAIL"] = 1;
                            }
                        }
                    }
                    else
                    {
                        // Non-list attributes are checked by type, and each check skips an empty
                        // value.
                        switch (iDataType)
                        {
                            case (int)Tools.CharDataType.Char:

                                //Type Char'

                                if (sCheckValue != string.Empty)
                                {
                                    // Char: the value must not be longer than FIELD_SIZE
                                    // characters, e.g. size 10 rejects an 11-character value.
                                    isize = int.Parse(drCustom["FIELD_SIZE"].ToString());
                                    if (sCheckValue.Length > isize)
                                    {

                                        if (rsErr.Trim().Length > 0)
                                            rsErr = rsErr + ",";

                                        rsErr = rsErr + drCustom["CHAR_NAME"]?.ToString() + ":Text length is greater than the defined length [" + isize.ToString() + "]";

                                        if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                            oRevRow["IS_CUST_FAIL"] = 1;
                                    }
                                }

                                break;
                            case (int)Tools.CharDataType.Number:

                                //Type num
                                if (sCheckValue != string.Empty)
                                {
                                    // Number: Tools.IsNumeric must accept the value before the
                                    // digit counts are checked.
                                    if (!Tools.IsNumeric(sCheckValue))
                                    {
                                        if (rsErr.Trim().Length > 0)
                                            rsErr = rsErr + ",";

                                        rsErr = rsErr + drCustom["CHAR_NAME"]?.ToString() + ": Must be numeric";

                                        if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                            oRevRow["IS_CUST_FAIL"] = 1;
                                    }
                                    else
                                    {
                                        // FIELD_SIZE is the total digit count and DECIMAL_SIZE the
                                        // part after the point, so FIELD_SIZE 5 with DECIMAL_SIZE
                                        // 2 allows 3 digits before the point.
                                        isize = int.Parse(drCustom["FIELD_SIZE"].ToString());

                                        iDecIndex = sCheckValue.IndexOf(Convert.ToChar("."));
                                        string Only_whole_number = string.Empty;
                                        string Only_decimal = string.Empty;
                                        int no_of_digits_before_dec = 0;

                                        //Has Decimal Value
                                        if (iDecIndex >= 0)
                                        {
                                            // With size 5 and 2 decimals, "123.45" passes,
                                            // "12.345" fails on three decimals, and "1234.5" fails
                                            // before the point with [3]. iDecIndex counts every
                                            // character before the point, a minus sign included.
                                            Only_decimal = sCheckValue.Substring(iDecIndex + 1, sCheckValue.Length - iDecIndex - 1);

                                            iDecplace = int.Parse(drCustom["DECIMAL_SIZE"].ToString());

                                            Only_whole_number = sCheckValue.Substring(0, iDecIndex);

                                            no_of_digits_before_dec = isize - iDecplace;

                                            if (Only_decimal.Length > iDecplace)
                                            {
                                                if (rsErr.Trim().Length > 0)
                                                    rsErr = rsErr + ",";

                                                rsErr = rsErr + drCustom["CHAR_NAME"]?.ToString() + ":Number of digits after the decimal point is greater than the defined length [" + iDecplace.ToString() + "]";

                                                if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                                    oRevRow["IS_CUST_FAIL"] = 1;
                                                // This break leaves the switch, so a value that
                                                // fails the decimal count is not also checked before
                                                // the point.
                                                break;

                                            }
                                            if (no_of_digits_before_dec < iDecIndex)
                                            {
                                                // A whole part that parses as 0 is allowed past the
                                                // limit, and the stored CHAR_VALUE is rewritten
                                                // without it: "0000.5" becomes ".5".
                                                if (int.TryParse(Only_whole_number, out iOutVal) && iOutVal == 0)
                                                {
                                                    drCustom["CHAR_VALUE"] = "." + Only_decimal;
                                                }
                                                else
                                                {
                                                    if (rsErr.Trim().Length > 0)
                                                        rsErr = rsErr + ",";

                                                    rsErr = rsErr + drCustom["CHAR_NAME"]?.ToString() + ":Number of digits before the decimal point is greater than the defined length [" + no_of_digits_before_dec.ToString() + "]";

                                                    if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                                        oRevRow["IS_CUST_FAIL"] = 1;
                                                }

                                            }

                                        }
                                        else //No decimal Value
                                        {
                                            iDecplace = int.Parse(drCustom["DECIMAL_SIZE"].ToString());

                                            if (iDecIndex > 0)
                                                iNoofDigits = iDecIndex;
                                            else
                                                iNoofDigits = sCheckValue.Length;

                                            // Without a point iDecIndex is -1, so the whole length
                                            // is counted: with size 5 and 2 decimals, "1234"
                                            // exceeds 3 and the message reports [3].
                                            if (iNoofDigits > (isize - iDecplace))
                                            {
                                                iNoofDigits = isize - iDecplace;

                                                if (rsErr.Trim().Length > 0)
                                                    rsErr = rsErr + ",";

                                                rsErr = rsErr + drCustom["CHAR_NAME"]?.ToString() + ":Numeric Value length is greater than the defined length [" + iNoofDigits.ToString() + "]";

                                                if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                                    oRevRow["IS_CUST_FAIL"] = 1;

                                            }
                                        }
                                    }
                                }

                                break;
                            case (int)Tools.CharDataType.Text:

                                if (sCheckValue != string.Empty)
                                {

                                    // Text accepts only whole numbers here: it must pass IsNumeric
                                    // and, parsed as a decimal, print without a point, so "12.0"
                                    // fails because decimal keeps its scale. Its length must then
                                    // fit FIELD_SIZE.
                                    if (!Tools.IsNumeric(sCheckValue))
                                    {
                                        if (rsErr.Trim().Length > 0)
                                            rsErr = rsErr + ",";

                                        rsErr = rsErr + drCustom["CHAR_NAME"]?.ToString() + ": Must be numeric";


                                        if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                            oRevRow["IS_CUST_FAIL"] = 1;
                                        break;
                                    }
                                    decimal dRetVal;
                                    int iVal = 0;
                                    if (decimal.TryParse(sCheckValue, out dRetVal))
                                    {
                                        if (dRetVal.ToString().Contains("."))
                                        {
                                            if (rsErr.Trim().Length > 0)
                                                rsErr = rsErr + ",";

                                            rsErr = rsErr + drCustom["CHAR_NAME"]?.ToString() + ": Must be numeric";

                                            if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                                oRevRow["IS_CUST_FAIL"] = 1;
                                            break;
                                        }
                                    }
                                    isize = int.Parse(drCustom["FIELD_SIZE"].ToString());
                                    if (sCheckValue.Length > isize)
                                    {
                                        if (rsErr.Trim().Length > 0)
                                            rsErr = rsErr + ",";

                                        rsErr = rsErr + drCustom["CHAR_NAME"]?.ToString() + ":Numeric Value length is greater than the defined length [" + isize.ToString() + "]";

                                        if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                            oRevRow["IS_CUST_FAIL"] = 1;
                                    }
                                }

                                break;

                            case 3:

                                //Type Date  
                                if (sCheckValue != string.Empty)
                                {
                                    // Date: any text DateTime.TryParse accepts in the current
                                    // culture passes; no size is checked.
                                    if (!DateTime.TryParse(sCheckValue, out dtEDate))
                                    {
                                        if (rsErr.Trim().Length > 0)
                                            rsErr = rsErr + ",";

                                        rsErr = rsErr + drCustom["CHAR_NAME"]?.ToString() + ":Must be a valid date";

                                        if (oRevRow.Table.Columns.Contains("IS_CUST_FAIL"))
                                            oRevRow["IS_CUST_FAIL"] = 1;
                                    }
                                }

                                break;
                        }
                    }


                }

                // Matched list entries are attached only when at least one was recorded. When
                // oDsCustom has more than two tables, the one at index 2 is removed first; then a
                // copy of dtCharLov named CHAR_LOV is added and committed.
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && dtCharLov != null && dtCharLov.Rows.Count > 0)
                {
                    if (oDsCustom.Tables.Count > 2)
                    {
                        oDsCustom.Tables.Remove(oDsCustom.Tables[2]);
                        oDsCustom.AcceptChanges();
                    }
                    dtCharLov.TableName = "CHAR_LOV";
                    oDsCustom.Tables.Add(dtCharLov.Copy());
                    oDsCustom.AcceptChanges();
                }


                if (rsErr == string.Empty)
                    iReturn = 1;
                else
                    iReturn = 0;

                return iReturn;



            }
            catch (System.Exception ex)
            {
                // rsErr is replaced by the exception message, dropping messages collected so far.
                // -1 is returned because iReturn is only set after the loop.
                rsErr = ex.Message;
                return iReturn;
            }
            finally
            {
                oDsLov = null;
                sTemp_Query = null;

            }
        }

       
    }
}
