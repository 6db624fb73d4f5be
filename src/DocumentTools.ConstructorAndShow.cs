namespace Document
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Returns the ReturnCode_Nucleus value as an int. It is ReturnValue only when the DOC_INFO
        /// row exists and every step succeeds, and FunctionFaiure otherwise. When no DOC_INFO row
        /// exists, the method returns FunctionFaiure with no exception, and sErrRetn stays as the
        /// first query left it. sRevNoValue is both input and output: an empty string means the
        /// master REV_NO_VALUE is used.
        /// </summary>
        public int CheckOutPreRequsites(int iDocId, int iUserRevNoIndex, string sUserRevNoValue, int iUserRevSeriesID, ref string sRevNoValue, ref int iFileId, ref string sErrRetn, ref int iRevisionReq, ref int iRevIndex, bool bCallUpdate = true)
        {
            // Every local starts at -1. If a column is missing or does not parse, int.TryParse
            // writes 0, and -1 stays only when the row is never read.
            int iMasterGenoKey = -1;
            int RevSerId = -1;
            int RevReq = -1;
            int UsrRevReq = -1;
            int iRevNoIndex = -1;
            int ilatestIndex = -1;
            string sMasterRevNoValue = string.Empty;
            string[] strQuery = null;
            string errMsg = string.Empty;
            DataRow dr = null;
            DataSet odsData = null;
            DataSet odsPreReq = null;
            DataSet odsSchema = null;
            DataSet odsRevSer = null;
            DataSet odsRevResult = null;
            DocumentTools myDocumentTools = null;
            Nucleus_GateWay.cDocument oNucDocument = null;
            Shared.NucleusEnumerators.ReturnCode_Nucleus iReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.FunctionFaiure;
            try
            {
                // Get the Master Rev No Value for the Document
                strQuery = new string[1];
                // The leading "*," belongs to the query format that oTools.GetData expects. iDocId
                // is an int, so adding it to the SQL text cannot inject anything.
                strQuery[0] = "*, SELECT REV_SERIES_ID,REV_NO_VALUE,REV_NO_INDEX,GENO_KEY FROM DOC_INFO WHERE IDOC_ID = " + iDocId.ToString();
                // GetData results below 1 count as failure here. Other methods in this class treat
                // only -1 as failure, so the two tests are not the same.
                if ((oTools.GetData(this.oTools.Native, strQuery, ref odsData, ref sErrRetn) < 1)) { throw new Exception(sErrRetn); }
                if ((odsData != null) && (odsData.Tables.Count > 0) && (odsData.Tables[0].Rows.Count > 0))
                {
                    int.TryParse(odsData.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iMasterGenoKey);
                    sMasterRevNoValue = odsData.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                    // The caller's sRevNoValue is overwritten only when it is exactly empty. A
                    // null value is kept and never equals sMasterRevNoValue further on.
                    if (sRevNoValue == "") sRevNoValue = odsData.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                    int.TryParse(odsData.Tables[0].Rows[0]["REV_NO_INDEX"].ToString(), out iRevNoIndex);
                    int.TryParse(odsData.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out RevSerId);

                    // Get Revision Series details corresponding to the Revision Series Id of the Document
                    GetRevisionSeriesDetailsForDocument(RevSerId, ref odsRevSer, ref sErrRetn);
                    // iRevIndex gets the stored index before any branch can move it, so the caller
                    // sees the current index even when no revision is required.
                    iRevIndex = iRevNoIndex;
                    oNucDocument = new Nucleus_GateWay.cDocument(ref oTools);
                    // This runs only after the DOC_INFO row is found. The prerequisites row
                    // decides which of the three revision branches below runs.
                    iReturn = oNucDocument.CheckoutPrerequisites(iDocId, ref odsPreReq, ref sErrRetn);
                    if (iReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.FunctionFaiure) { throw new Exception(sErrRetn); }
                    // Check for Pre-Requsites to enable or disable the 'Generate Rev'(User Revision No textbox)
                    // If User Revision No is Required and Revision is Required, then Revison No should be prompted and 'Generate Rev' should be enabled
                    // If User Revision is required and Revision is not Required, then the Revision No need not to be Prompted but should use Hightest Revison No
                    // In case the Revision and User Revision are not required then 'Generate Rev' should not be enabled
                    // -1 means the pre-requsites were not executed
                    if ((odsPreReq != null) && (odsPreReq.Tables.Count > 0) && (odsPreReq.Tables[0].Rows.Count > 0))
                    {
                        // If no prerequisites row comes back, RevReq and UsrRevReq stay -1 and no
                        // branch matches. Then the stored index and value pass through unchanged,
                        // and iRevisionReq keeps the caller's value.
                        int.TryParse(odsPreReq.Tables[0].Rows[0]["REVISION_REQUIRED"].ToString(), out RevReq);
                        int.TryParse(odsPreReq.Tables[0].Rows[0]["USER_REVISION_REQUIRED"].ToString(), out UsrRevReq);
                        iRevisionReq = RevReq;
                    }
                    // If both the Revision and the User Revision are Required then we Suggest the Next Revision to Revise
                    if ((RevReq == 1) && (UsrRevReq == 1))
                    {
                        // This starts at 0 so that an empty or all-null series (Compute returns
                        // DBNull, TryParse fails) makes the "+1 <= highest" test false. The index
                        // then does not advance.
                        int iHighestInternalRevNoForUsrRev = 0;
                        // Get the Highest Revision No for the Revision Series corrsponding to the Attached Document
                        if ((odsRevSer != null) && (odsRevSer.Tables.Count > 0) && (odsRevSer.Tables[0].Rows.Count > 0))
                        {
                            // An empty filter makes Compute take the maximum over every row of the
                            // series table.
                            int.TryParse(odsRevSer.Tables[0].Compute("MAX(INTERNAL_REV_NO)", "").ToString(), out iHighestInternalRevNoForUsrRev);
                            // Match the RevNoValue = MasterRevNoValue which means the Attached Object is Latest Version if these conditions are true then the
                            // RevNoValue of the Next Revision should given.
                            if (sRevNoValue == sMasterRevNoValue)
                            {
                                // If the Attached Document's GENO_KEY is 0 then we need to display the Master's No Revision Index + 1 version
                                DataRow[] dRow = odsRevSer.Tables[0].Select("INTERNAL_REV_NO = " + (iRevNoIndex + 1).ToString());
                                // The index advances only while a higher internal number exists in
                                // the series. For example, index 2 with a maximum of 5 gives 3,
                                // but index 5 with a maximum of 5 stays at 5.
                                if (iRevNoIndex + 1 <= iHighestInternalRevNoForUsrRev)
                                {
                                    // The index advances even when no row has exactly
                                    // INTERNAL_REV_NO = index+1 (a gap in the series). In that
                                    // case sRevNoValue keeps the old external value.
                                    iRevNoIndex++;
                                    iRevIndex = iRevNoIndex;
                                    if ((dRow != null) && (dRow.Length > 0))
                                    {
                                        // Only the first matching row is used, if INTERNAL_REV_NO
                                        // is duplicated.
                                        sRevNoValue = dRow[0]["EXTERNAL_REV_NO"].ToString();
                                    }
                                }
                            }
                            // Case wherein the Latest Rev is not yet in the Revision Series and the Attached Rev is in the Revision Series.
                            // Make sure that this attached revision does not correspont to the Highest Revision No in the list which would match to the above if condition 
                            // There will be a mismatch between this document's actual Internal Rev No and the Doc_Info Latest Internal Rev No.
                            else
                            {
                                // Single quotes are doubled for the DataTable filter syntax, so an
                                // external number such as A'1 does not break the Select. A null
                                // value is matched as an empty string.
                                DataRow[] dRow = odsRevSer.Tables[0].Select("EXTERNAL_REV_NO = '" + (sRevNoValue ?? string.Empty).Replace("'", "''") + "'");
                                if ((dRow != null) && (dRow.Length > 0))
                                {
                                    // The index is re-derived from the attached revision's
                                    // external number. When that number is not in the series, the
                                    // stored master index is kept.
                                    int.TryParse(dRow[0]["INTERNAL_REV_NO"].ToString(), out iRevNoIndex);
                                    iRevIndex = iRevNoIndex;
                                }
                            }
                        }

                        // Used By Check-In from Stand-alone and in case of Image Viewer where Multiple Dates are used To do a Auto-Check in
                        // in case normals Check-In the Checkin users must be allowed to override these settings
                        if (bCallUpdate == true)
                        {
                            // Runs only when bCallUpdate is true. Callers that pass false get the
                            // proposed values in the ref parameters and nothing is written.
                            odsSchema = new DataSet();
                            oNucDocument.GetSchemaUpdateDocument(ref odsSchema, ref sErrRetn);
                            // This assumes GetSchemaUpdateDocument has filled at least one table.
                            // Its return code is not checked, so a failure shows up here as an
                            // exception.
                            dr = odsSchema.Tables[0].NewRow();
                            // PROCESS_ID 1 is written as a fixed value. What it means is decided
                            // by UpdateDocument.
                            dr["PROCESS_ID"] = 1;
                            dr["IDOC_ID"] = iDocId;
                            // Update SET REV_NO_INDEX=1,REV_NO_VALUE = '4C/123/ABC',USER_REV_NO_INDEX=1,USER_REV_NO_VALUE='ABC',USER_REV_SERIES_ID=2,PARENT_FLAG=NULL, PARENT_FLAG_UPDATE=NULL WHERE IDOC_ID =  123
                            dr["REV_NO_INDEX"] = iRevNoIndex;
                            dr["REV_NO_VALUE"] = sRevNoValue;
                            dr["USER_REV_NO_INDEX"] = iUserRevNoIndex;
                            dr["USER_REV_NO_VALUE"] = sUserRevNoValue;
                            dr["USER_REV_SERIES_ID"] = iUserRevSeriesID;
                            odsSchema.Tables[0].Rows.Add(dr);
                            // This is set again so that iRevIndex always matches the index that is
                            // written to the database.
                            iRevIndex = iRevNoIndex;
                            iReturn = oNucDocument.UpdateDocument(ref odsSchema, ref sErrRetn, false);
                            if (iReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.FunctionFaiure) { throw new Exception(sErrRetn); }
                        }
                    }
                    // IF the Rev is Not Required and UsrRev is Not Required Then We do Not Want to revise so the Attached Doc should be checked in with the
                    // Same No and No Index
                    else if ((RevReq == 0) && (UsrRevReq == 0))
                    {
                        // Nothing Much to be done as the Document Should be Checked in With the Same No and No Index
                    }
                    // If the Rev is Required and UsrRev is Not Reuired Then we use the NExt BOm Revision and the 'Generate Rev' should be Disabled
                    else if ((RevReq == 1) && (UsrRevReq == 0))
                    {
                        // With no series rows this branch does nothing: no update is made, and the
                        // index and value stay as they are.
                        if ((odsRevSer != null) && (odsRevSer.Tables.Count > 0) && (odsRevSer.Tables[0].Rows.Count > 0))
                        {
                            int iHighestInternalRevNo = 0;
                            // Get the Highest Revision No for the Revision Series corrsponding to the Attached Document
                            int.TryParse(odsRevSer.Tables[0].Compute("MAX(INTERNAL_REV_NO)", "").ToString(), out iHighestInternalRevNo);
                            // The update row is created before the index is worked out, but it is
                            // filled only after. The REV_NO columns must be assigned after the
                            // branches below so they get the advanced values.
                            if (bCallUpdate == true)
                            {
                                odsSchema = new DataSet();
                                oNucDocument.GetSchemaUpdateDocument(ref odsSchema, ref sErrRetn);
                                dr = odsSchema.Tables[0].NewRow();
                                dr["PROCESS_ID"] = 1;
                                dr["IDOC_ID"] = iDocId;
                            }

                            // Match the RevNoValue = MasterRevNoValue which means the Attached Object is Latest Version if these conditions are true then the
                            // RevNoValue of the Next Revision should given.
                            if (sRevNoValue == sMasterRevNoValue)
                            {
                                // If the Attached Document's GENO_KEY is 0 then we need to display the Master's No Revision Index + 1 version
                                DataRow[] dRow = odsRevSer.Tables[0].Select("INTERNAL_REV_NO = " + (iRevNoIndex + 1).ToString());
                                // This follows the same rule as the user-revision branch: advance
                                // by one only while a higher internal number exists.
                                if (iRevNoIndex + 1 <= iHighestInternalRevNo)
                                {
                                    iRevNoIndex++;
                                    iRevIndex = iRevNoIndex;
                                    if ((dRow != null) && (dRow.Length > 0))
                                    {
                                        sRevNoValue = dRow[0]["EXTERNAL_REV_NO"].ToString();
                                    }
                                }
                            }
                            // Case wherein the Latest Rev is not yet in the Revision Series and the Attached Rev is in the Revision Series.
                            // Make sure that this attached revision does not correspont to the Highest Revision No in the list which would match to the above if condition 
                            // There will be a mismatch between this document's actual Internal Rev No and the Doc_Info Latest Internal Rev No.
                            else if (sRevNoValue != sMasterRevNoValue)
                            {
                                // Single quotes are doubled for the DataTable filter syntax. A
                                // null sRevNoValue is searched as an empty string.
                                DataRow[] dRow = odsRevSer.Tables[0].Select("EXTERNAL_REV_NO = '" + (sRevNoValue ?? string.Empty).Replace("'", "''") + "'");
                                if ((dRow != null) && (dRow.Length > 0))
                                {
                                    int.TryParse(dRow[0]["INTERNAL_REV_NO"].ToString(), out iRevNoIndex);
                                    iRevIndex = iRevNoIndex;
                                }
                            }

                            // Used By Check-In from Stand-alone and in case of Image Viewer where Multiple Dates are used To do a Auto-Check in
                            // in case normals Check-In the Checkin users must be allowed to override these settings
                            if (bCallUpdate == true)
                            {
                                // dr is non-null here only because the same bCallUpdate test
                                // created it above. The two tests must stay in step.
                                dr["REV_NO_INDEX"] = iRevNoIndex;
                                dr["REV_NO_VALUE"] = sRevNoValue;
                                dr["USER_REV_NO_INDEX"] = iUserRevNoIndex;
                                dr["USER_REV_NO_VALUE"] = sUserRevNoValue;
                                dr["USER_REV_SERIES_ID"] = iUserRevSeriesID;
                                iRevIndex = iRevNoIndex;
                                odsSchema.Tables[0].Rows.Add(dr);
                                // Update SET REV_NO_INDEX=1,REV_NO_VALUE = '4C/123/ABC',USER_REV_NO_INDEX=1,USER_REV_NO_VALUE='ABC',USER_REV_SERIES_ID=2,PARENT_FLAG=NULL, PARENT_FLAG_UPDATE=NULL WHERE IDOC_ID =  123
                                iReturn = oNucDocument.UpdateDocument(ref odsSchema, ref sErrRetn, false);
                                if (iReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.FunctionFaiure) { throw new Exception(sErrRetn); }

                            }
                        }
                    }

                    // FILE_ID is read again after any update, and it is read for every revision
                    // branch, including when no revision is required.
                    strQuery = new string[1];
                    strQuery[0] = "*, SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = " + iDocId.ToString();
                    if ((oTools.GetData(this.oTools.Native, strQuery, ref odsData, ref sErrRetn) < 1)) { throw new Exception(sErrRetn); }
                    // This reads row 0 without checking the count. If the DOC_INFO row is gone,
                    // the exception is caught and FunctionFaiure is returned.
                    int.TryParse(odsData.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileId);
                    // Success is set only after iFileId is filled. Any exception before this point
                    // leaves FunctionFaiure.
                    iReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.ReturnValue;
                }
            }
            catch (Exception ex)
            {
                // All failures are reported through sErrRetn, and nothing is thrown to the caller.
                // A database update made earlier in this call is not undone.
                sErrRetn = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "CheckOutPreRequsites", "DocumentTools", "Document"); }
                catch { }//Logging error should not in any way disturb the general flow of the application}
            }
            return (int)iReturn;
        }

        public string SReceiptDate
        {
            get
            {
                return this.sReceiptDate;
            }
            set
            {
                this.sReceiptDate = value;
            }
        }
        public int AssoApplication
        {
            get
            {
                return this.iApplication;
            }
            set
            {
                this.iApplication = value;
            }
        }

        public string SReplacePath
        {
            get
            {
                return this.sReplace_Path;
            }
            set
            {
                this.sReplace_Path = value;
            }
        }
        public int ITransmittalID
        {
            get
            {
                return this.iTransmittalID;
            }
            set
            {
                this.iTransmittalID = value;
            }
        }

        public decimal updWeightage
        {
            get
            {
                return this.iupdWeightage;
            }
            set
            {
                this.iupdWeightage = value;
            }
        }
        /// <summary>
        /// This is write-only. The value is read back through the public field
        /// bCallFromTransmittal_DocTools when the details form opens.
        /// </summary>
        public bool CallFromTransmittal_DocTools
        {
            set
            {
                bCallFromTransmittal_DocTools = value;
            }
        }
        public int PromptToSend
        {
            get
            {
                return this.iPromptToSend;
            }
            set
            {
                this.iPromptToSend = value;
            }
        }

        public Form FrmCalledFrom
        {
            get
            {
                return this.oFrmCalledFrom;
            }
            set
            {
                this.oFrmCalledFrom = value;
            }
        }

        public int OrderID
        {
            get
            {
                return this.iOrderId;
            }
            set
            {
                this.iOrderId = value;
            }
        }

        public string OrderNO
        {
            get
            {
                return this.sOrderNo;
            }
            set
            {
                this.sOrderNo = value;
            }
        }
        public bool ShowMailOption
        {
            get
            {
                return this.bShowMailOptions;
            }
            set
            {
                this.bShowMailOptions = value;
            }
        }

        /// <summary>
        /// Write-only. It sets bCalledForNoDepdency even though the property name suggests
        /// something different.
        /// </summary>
        public bool IsCalledForNonWFDocs
        {
            set
            {
                this.bCalledForNoDepdency = value;
            }
        }

        public bool IsCalledTransDocAdd
        {
            set
            {
                this.bCalledForTransDocAdd = value;
            }
        }

        public bool GenerateNextRevNo
        {
            get
            {
                return this.blnGenerateNextRevNo;
            }
            set
            {
                this.blnGenerateNextRevNo = value;
            }
        }

        public string AttFileFromDisk
        {
            get
            {
                return this.sAttFileFromDisk;
            }
            set
            {
                this.sAttFileFromDisk = value;
            }
        }

        public int CalledFor
        {
            get
            {
                return this.iCalledForTemplate;
            }
            set
            {
                this.iCalledForTemplate = value;
            }
        }

        public int Window_Doc_SearchCall
        {
            get
            {
                return this.iDocSearchCall;
            }
            set
            {
                this.iDocSearchCall = value;
            }
        }

        public int FolderID
        {
            get
            {
                return this.iFolderID;
            }
            set
            {
                this.iFolderID = value;
            }
        }

        public int AddedAsReleased
        {
            get
            {
                return this.iAddedAsReleased;
            }
            set
            {
                this.iAddedAsReleased = value;
            }
        }
        public string SIssueDate
        {
            get
            {
                return this.sIssueDate;
            }
            set
            {
                this.sIssueDate = value;
            }
        }

        public int SendToRepliedBy
        {
            get
            {
                return this.iSendToRepliedBy;
            }
            set
            {
                this.iSendToRepliedBy = value;
            }
        }

        public DataSet SucessRows
        {
            get
            {
                return this.oDsSucessRows;
            }
            set
            {
                this.oDsSucessRows = value;
            }
        }

        public DataSet oDsCorrespMapDetails
        {
            get
            {
                return this.oDsMapFields;
            }
            set
            {
                this.oDsMapFields = value;
            }
        }

        public int ParentDocId
        {
            get
            {
                return this.iParentDocId;
            }
            set
            {
                this.iParentDocId = value;
            }
        }

        public int AddCorrespodence
        {
            get
            {
                return this.iAddCorrespondence;
            }
            set
            {
                this.iAddCorrespondence = value;
            }
        }

        /// <summary>
        /// Returns the first path that does not exist, by appending _001, _002 and so on to the
        /// file name. For example, a.txt becomes a_001.txt, then a_002.txt. From the second try on,
        /// the last four characters ("_001") are removed before the next counter is added. If the
        /// original name already ends in a different four-character suffix, that suffix is removed
        /// too. There is a time gap between the exists check and the file being created.
        /// </summary>
        private string ResolvePath(string vsPath)
        {
            int liIncrement = 0;
            string sIncrmentCounter = "";
            string sFileName = "";
            string sFileExt = "";
            string sDirectory = "";
            while (System.IO.File.Exists(vsPath))
            {
                liIncrement++;
                sFileName = System.IO.Path.GetFileNameWithoutExtension(vsPath);
                sFileExt = System.IO.Path.GetExtension(vsPath);
                sDirectory = System.IO.Path.GetDirectoryName(vsPath);

                // The trailing backslash is added only when it is missing, so a root directory
                // such as C:\ does not get a second one. A path with no directory part makes
                // sDirectory null or empty, and indexing it then throws.
                if (!(sDirectory[sDirectory.Length - 1].ToString().Equals("\\")))
                {
                    sDirectory = sDirectory + "\\";
                }

                // The counter is formatted as three digits. At 1000 it grows to four, and the
                // fixed four-character trim no longer lines up.
                sIncrmentCounter = liIncrement.ToString("000");
                if (liIncrement > 1)
                {
                    sFileName = sFileName.Substring(0, (sFileName.Length - 4));
                    sFileName = sFileName + "_" + sIncrmentCounter;
                }
                else
                {
                    sFileName = sFileName + "_" + sIncrmentCounter;
                }

                sFileName += sFileExt;

                vsPath = sDirectory + sFileName;
            }

            return vsPath;
        }
        /// <summary>
        /// Throws when the lookup fails or when the order has no revision series. It returns
        /// nothing, so callers must catch the exception to block adding a document.
        /// </summary>
        public void CheckOrderIsAttahedWithRevisionSeries(int iOrderID)
        {
            bool bIsRevNoReq = false;
            string errMsg = string.Empty;

            RevisionManagement.RevisionManagement oRevisionManagement = new RevisionManagement.RevisionManagement(ref oTools);
            if ((oRevisionManagement.IsRevisionSeriesAttachedWithOrder(iOrderID, ref bIsRevNoReq, ref errMsg)) < 1) throw new Exception(errMsg);
            if (!bIsRevNoReq) throw new Exception(this.oTools.GetMessage("You cannot add a document to a project which does not have a revision series defined", 700001, true));

        }
        /// <summary>
        /// Returns 1 when the lookup completes, even if no row was found. In that case IsCorrGeno
        /// keeps the caller's value. Returns -1 only on an exception, for example when GENO_CORRES
        /// does not parse as an int.
        /// </summary>
        public int IsCorrspondenceGeno(ref bool IsCorrGeno, int iGenoKey)
        {
            string sErr = string.Empty;
            DataTable odt = new DataTable();
            string SQuery = string.Empty;
            string[] Querys = new string[1];
            DataSet ods = new DataSet();
            string sRetn = string.Empty;
            try
            {
                Querys[0] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey.ToString();
                int liRet = -1;
                liRet = this.oTools.GetData(this.oTools.Native, Querys, ref ods, ref sRetn);
                // A GetData failure (-1) is not reported. It still returns 1 and leaves IsCorrGeno
                // unchanged.
                if (liRet != -1)
                {
                    if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                    {
                        // An empty value (which includes DBNull) or 0 means not a correspondence.
                        // Any other integer means it is one.
                        if (ods.Tables[0].Rows[0]["GENO_CORRES"].ToString() == string.Empty || Convert.ToInt32(ods.Tables[0].Rows[0]["GENO_CORRES"].ToString()) == 0)
                        {
                            IsCorrGeno = false;
                        }
                        else
                        {
                            IsCorrGeno = true;
                        }
                    }
                }
                return 1;
            }
            catch (Exception Ex)
            {
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                catch { }//Logging error should not in any way disturb the general flow of the application}
                return -1;
            }
            finally { }
        }
        /// <summary>
        /// Returns false when the lookup fails, no row exists, the value is empty or 0, or parsing
        /// throws. So every error case reads as "not secured".
        /// </summary>
        public bool IsSecureGenoToWFResource(int iGenoKey)
        {
            string[] Querys = new string[1];
            DataSet ods = new DataSet();
            string sRetn = string.Empty;
            bool isSec = false;
            try
            {
                Querys[0] = "*,SELECT SEC_GENO_WF_RES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey.ToString();
                int liRet = -1;
                liRet = this.oTools.GetData(this.oTools.Native, Querys, ref ods, ref sRetn);
                if (liRet != -1)
                {
                    if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                    {
                        if (ods.Tables[0].Rows[0]["SEC_GENO_WF_RES"].ToString() == string.Empty || Convert.ToInt32(ods.Tables[0].Rows[0]["SEC_GENO_WF_RES"].ToString()) == 0)
                        {
                            isSec = false;
                        }
                        else
                        {
                            isSec = true;
                        }
                    }
                }
                return isSec;
            }
            catch (Exception Ex)
            {
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                catch { }//Logging error should not in any way disturb the general flow of the application}
                return false;
            }
            finally { }
        }
        /// <summary>
        /// Returns 1 only when the genealogy has a revision series attached. Otherwise it returns
        /// -1 and puts the reason in rsErr.
        /// </summary>
        public int CheckDocumentIsAttahedWithRevisionSeries(int iGeno, ref string rsErr)
        {
            bool bIsRevNoReq = false;
            string errMsg = string.Empty;
            int rValue = -1;
            try
            {
                RevisionManagement.RevisionManagement oRevisionManagement = new RevisionManagement.RevisionManagement(ref oTools);
                if ((oRevisionManagement.IsRevisionSeriesAttachedWithGenealogy(iGeno, ref bIsRevNoReq, ref errMsg)) < 1)
                {
                    rsErr = errMsg;
                    goto CleanUp;
                }

                if (!bIsRevNoReq)
                {
                    rsErr = Shared.ApplicationMessage.MsgManager.getMessage(2866);
                    goto CleanUp;
                }
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                goto CleanUp;
            }
            rValue = 1;
        CleanUp:
            return rValue;
        }
        /// <summary>
        /// Returns 1 only when mail fetching has a source (a project mail genealogy, or a genealogy
        /// mail id) and a revision series can be found. The series is looked up in order: project,
        /// then genealogy, then global CONFIG_DOC. The first nonzero value wins. Returns -1 with
        /// rsErr set otherwise.
        /// </summary>
        private int ValidateFetchMail(bool blnProjectDependent, int iProjectID, int iGenokey, ref string rsErr)
        {

            int RetFinal = -1;
            int RetCode = -1;
            string[] Querys = new string[1];
            DataSet ods = new DataSet();
            int iProjRevSerId = 0;
            try
            {
                if (blnProjectDependent)
                {
                    // Project-dependent mode needs a positive project id. 0 or a negative value is
                    // rejected before any query runs.
                    if (!(iProjectID > 0))
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_6749");
                        return RetFinal;
                    }

                    Querys[0] = "*,SELECT MAIL_GENO_KEY,ISNULL(DOC_REV_SERIES_ID,0) AS DOC_REV_SERIES_ID FROM ORDER_MASTER WHERE ORDER_ID = " + iProjectID.ToString();
                    RetCode = oTools.GetData(oTools.Native, Querys, ref ods, ref rsErr);
                    // If the query fails or returns no row, no error is raised. iProjRevSerId
                    // stays 0 and the fallback lookups below decide the result.
                    if (RetCode != -1)
                    {
                        if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                        {
                            // A null, empty or "0" MAIL_GENO_KEY means no mail genealogy is set,
                            // so validation fails. DBNull gives an empty string through ToString.
                            if (!(ods.Tables[0].Rows[0]["MAIL_GENO_KEY"] != null && !(ods.Tables[0].Rows[0]["MAIL_GENO_KEY"].ToString() == string.Empty)) || ods.Tables[0].Rows[0]["MAIL_GENO_KEY"].ToString().Equals("0"))
                            {
                                rsErr = WMsg.MsgManager.GetMessage("M_7637");
                                return RetFinal;
                            }

                            iProjRevSerId = Convert.ToInt32(ods.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString());
                        }
                    }
                }
                else if (iGenokey > 0)
                {
                    Querys[0] = "*,SELECT * FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenokey.ToString();
                    RetCode = oTools.GetData(oTools.Native, Querys, ref ods, ref rsErr);
                    if (RetCode != -1)
                    {
                        if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                        {
                            // This fails only when IN_MAIL_ID is empty and GENO_CORRES is above 0.
                            // Convert.ToInt32 on an empty GENO_CORRES throws, and the catch
                            // reports it. A DataRow column holding DBNull is never null, so the
                            // first test does not trigger on DBNull.
                            if (ods.Tables[0].Rows[0]["IN_MAIL_ID"] == null || (ods.Tables[0].Rows[0]["IN_MAIL_ID"].ToString() == string.Empty && Convert.ToInt32(ods.Tables[0].Rows[0]["GENO_CORRES"].ToString()) > 0))
                            {
                                rsErr = WMsg.MsgManager.GetMessage("M_7636");
                                return RetFinal;
                            }
                        }
                    }
                }
                else
                {
                    rsErr = WMsg.MsgManager.GetMessage("M_6635");
                    return RetFinal;
                }


                // In project mode iGenokey may be 0 or unset, so this lookup can match nothing and
                // fall through to the global setting.
                if (iProjRevSerId == 0)
                {
                    Querys[0] = "*,SELECT ISNULL(REVISION_SERIES_ID,0) AS REVISION_SERIES_ID FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenokey.ToString();
                    RetCode = oTools.GetData(oTools.Native, Querys, ref ods, ref rsErr);
                    if (RetCode != -1)
                    {
                        if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                        {
                            iProjRevSerId = Convert.ToInt32(ods.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString());
                        }
                    }
                }

                if (iProjRevSerId == 0)
                {
                    // CONFIG_DOC is read without a filter, and only its first row is used.
                    Querys[0] = "*,SELECT ISNULL(REV_SERIES_ID,0) AS REV_SERIES_ID FROM CONFIG_DOC";
                    RetCode = oTools.GetData(oTools.Native, Querys, ref ods, ref rsErr);
                    if (RetCode != -1)
                    {
                        if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                        {
                            iProjRevSerId = Convert.ToInt32(ods.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                        }
                    }
                }
                // 0 after all three lookups means no revision series is defined anywhere, so
                // fetching is refused.
                if (iProjRevSerId == 0)
                {
                    rsErr = WMsg.MsgManager.GetMessage("M_6794");
                    return RetFinal;
                }
                RetFinal = 1;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
            }
            return RetFinal;
        }

        /// <summary>
        /// bCalledFromBulkDocumentHandling is never read by the code in this file.
        /// </summary>
        private bool bCalledFromBulkDocumentHandling = false;
        private string sDocIdHasWf = string.Empty;

        public bool bIsIncoming = true;
        public DataSet oDsFileCopy = new DataSet();
        private string sSqdChkoDocDescription = String.Empty;
        private string sDate = String.Empty;
        public int iUnguidedWfStage = -1;
        public bool bCalledFromBulkAdd = false;
        private double lDirectorySize = 0;// Changes if the file is greater tham 4GB
        private DataSet oDsCommon = new DataSet();
        private DataSet oDsCustom = new DataSet();

        public bool bNeedTrim = false;
        public int iAllowRevSecurity = -1;
        public int iAssoType = 0;
        public int iMainDocument = 0;
        public bool bReferencedDoc = false;
        private int iMsgResult = 0;
        private string sFromModule = String.Empty;
        private string sIssueDate = String.Empty;
        private string sAttFileFromDisk = String.Empty;
        // variables for bulk update of documents.
        public int iIsBulkUpdate = 0;
        public int iGroupToExpand = 0;

        //variable added to resolve transmittal issues
        public int iCalledFromTransmittal = 0;
        public int iUpdateReceiptFromTrans = 0; //Var set while for updating Receipt from transmittal
        public bool bReciept = false;
        public bool bFromTaskRelatedItem = false;
        public int iFromBulkUpdate = -1;//This var is to check from where it is called.
        private int iFolderID = -1;
        private int iAddedAsReleased = 0; //var to identify add immediate.
        private WSecurity.CSecurity oCsecurity = null;
        private bool bSecurity = false;
        private bool bIsOld = false;
        private bool bCalledForNoDepdency = false;
        private bool bCalledForTransDocAdd = false;
        WBizLogics.CBom oCBOM = new WBizLogics.CBom();
        private DataSet oDsSucessRows = null;
        private DataSet oDsMapFields = new DataSet();
        private string sToBeRepliedBY = string.Empty;
        private int iApplication = -1;
        private int iSendToRepliedBy = 0;
        private DataSet oDsReference = new DataSet();

        // var addedd to implement launching doc details for addition of documents.
        // from project workspace
        private int iOrderId = -2;
        private string sOrderNo = string.Empty;
        // var added to enable direct adding of documents from task list.
        private int iTask_ID = -1;
        private int iTask_RevNo = -1;
        private int iAddCorrespondence = -1;

        // var to indicate whether to show mail options.
        private bool bShowMailOptions = false;
        // var to indicate whether called for add from template

        private int iCalledForTemplate = -1;
        private DataSet oDsDocDetails = new DataSet();
        private OpenFileDialog ofdAD = new OpenFileDialog();
        private string sBrowsed = String.Empty;
        private Nucleus_GateWay.cSecurity oNucSecurity = null;
        private Shared.NucleusEnumerators.ReturnCode_Nucleus eSuccess = Shared.NucleusEnumerators.ReturnCode_Nucleus.FunctionFaiure;
        private int iPromptToSend = 1;
        private int iParentDocId = -1;

        // global var added to indicate that the document added is a task related item and to increment that doc count for that task
        public bool bAddTaskRelatedDoc = false;
        // count for no of attempts to add documents for that task. commonly used for task related documents.
        public int AddTaskRelatedDocAttemptCount = 0;

        // var added to indicate the call from doc details open command.
        public bool bFromDocDetails = false;
        //Var to identify if it is "Wrench Correspondence"
        public bool bIsWrench = false;
        //Var to identify that the call is from Plugin
        public bool bFromAutoCadPlugin = false;
        //Var to identify that the call is from Outlook Plugin
        public bool bCalledFromOutlookPlugin = false;
        public bool bCallFromTransmittal_DocTools = false;

        //new bool var for attachment tab check
        public bool bAttachmentTab = false;

        public bool bBulkDocFromRelTrans = false; // variable to hold the addition of bulk documents from the release transmittal.
        public bool bNewDocForReleaseTransmittal = false;
        public int iOrderIdFromTransmittal = -1;

        public int iAllowCheck = -1;
        public System.Data.DataTable oDtCheckinDetails = new DataTable();
        public int iDocId = 0;
        public bool bIScallMReplace = false;
        public bool blnGenerateNextRevNo = true;
        public bool ShowMessage = true;
        public bool ViewAllAndMarkUp = false;
        private int iDocSearchCall = 0;
        private string sReceiptDate = string.Empty;
        public int iDocRevNo = -1;
        public int iOrder_id = -1;
        public bool bCheckOutCancelled = false;
        public bool bReplaceCancelled = false;
        private string sReplace_Path = string.Empty;
        public string sReplaceFileTempURL = string.Empty;
        public int iPluginAssociatedDoc = -1;
        public int iFetch_Mode = 0; //(0 = Manual, 1 = On_Login, 2 = On_Idle)
        public int iFetch_Option = 0; //(0 = Inbox, 1 = Outbox, 2 = Both)    

        public System.Data.DataSet oDsXrefSet = null;
        public System.Data.DataSet oDsXrefChild = new DataSet();

        public bool bFromDocDetailsLoad = false;

        // Flag which determines whether the assignWorkflow function is being called from the 
        // ApproveCancelled function. If this variable is true then messages pertaining to 
        // FYA and FYI should not be shown while executing the function. Also the buttons
        // will not be formatted since that it is taken care of in the frmDocDetails. This 
        // variable is set to true in the Approve Cancelled function and after this the variable
        // is made false so that its values does not stick to the logic.
        public bool bAssignWf_FromApproveCancelled = false;
        public bool bBypassOnStartWf = false;

        public int iAssignSucess = -1;
        private int iTransmittalID = 0;
        private decimal iupdWeightage = 0;
        public DataSet RevisionsSeriesMaster = null;

        //CLASS contructor defination
        public DocumentTools(ref Shared.Tools roTools)
        {
            this.oTools = roTools;
        }

        // Show function, declares and initializes the Document Type clas object.
        // creates the DocDetails form and does all the operation on it and displays the form.
        // 1 = success, -1 = failure
        public int Show(int viDocID, ref string rsErr)
        {
            int rValue = -1;
            bool bExists = false; int iCallForCorr = -1;
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                rValue = this.IsDocumentExists(viDocID, ref bExists, ref rsErr);
                if (rValue == 1)
                {
                    if (!bExists)
                    {
                        // rValue is set to -1 here because IsDocumentExists has already set it to
                        // 1.
                        rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700002, true);
                        rValue = -1;
                        goto lblSuccess;
                    }

                    CheckArvchiveOrWrenchCorrespondence(ref iCallForCorr, viDocID);
                    if (iCallForCorr == 1) { this.oTools.oIShowObj.ShowCorrespondence(viDocID); }
                    else
                    {
                        using (frmDocDetails oFrmDocDetails = new frmDocDetails(ref oTools))
                        {
                            oFrmDocDetails.DocumentID = viDocID;
                            oFrmDocDetails.CallForTaskUI = false;
                            oFrmDocDetails.ITransId = ITransmittalID;
                            // This assumes SReceiptDate is never null. Its backing field starts as
                            // an empty string, but a null assigned through the setter would throw
                            // here.
                            if (SReceiptDate.Trim().Length > 0)
                            {
                                oFrmDocDetails.SReceiptDate = SReceiptDate;
                            }
                            oFrmDocDetails.iCalledFromTransmittal = iCalledFromTransmittal;
                            oFrmDocDetails.iUpdateReceiptFromTrans = iUpdateReceiptFromTrans;

                            if (iGroupToExpand > 0)
                            {
                                oFrmDocDetails.bExpandGroup = true;
                                oFrmDocDetails.iGroupToExpand = iGroupToExpand;
                            }
                            if (bAttachmentTab)
                            {
                                oFrmDocDetails.bShowAttachmentTab = true;
                            }

                            if (bCalledFromOutlookPlugin)
                            {
                                oFrmDocDetails.bCalledFromOutlook = true;
                            }

                            oFrmDocDetails.CallFromTransmittal_DocDetails = bCallFromTransmittal_DocTools;
                            oFrmDocDetails.bDocForReleaseTransmittal = bNewDocForReleaseTransmittal;
                            oFrmDocDetails.iOrderIdFromTransmittal = iOrderIdFromTransmittal;
                            oFrmDocDetails.ShowDialog();
                            // The explicit Dispose is repeated by the using block. Disposing a
                            // form twice does nothing more.
                            oFrmDocDetails.Dispose();
                        }
                    }
                }
                else goto lblSuccess;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                catch { }//Logging error should not in any way disturb the general flow of the application}
                goto lblSuccess;
            }
            rValue = 1;
        lblSuccess:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return rValue;
        }

        /// <summary>
        /// iObjRevno -1 opens the current document in browse mode and returns the navigation result
        /// in riMoveUpDownStatus. Values of 0 or more open that older revision as a routed or sent
        /// item. Values below -1 open nothing, yet still return 1.
        /// </summary>
        public int Show(int viDocID, ref int riMoveUpDownStatus, ref string rsErr, int iObjRevno = -1, int iVersionNo = -1)
        {
            int rValue = -1;
            bool bExists = false; ;
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                rValue = this.IsDocumentExists(viDocID, ref bExists, ref rsErr);
                if (rValue == 1)
                {
                    if (!bExists)
                    {
                        rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700003, true);
                        // rValue is still 1 from IsDocumentExists here, so a document that does
                        // not exist returns 1 with rsErr set.
                        goto lblSuccess;
                    }
                    if (iObjRevno == -1)
                    {
                        using (frmDocDetails oFrmDocDetails = new frmDocDetails(ref oTools))
                        {
                            oFrmDocDetails.DocumentID = viDocID;
                            oFrmDocDetails.CallForTrasing = true;
                            oFrmDocDetails.MoveUpDownStatus = 0;
                            oFrmDocDetails.CallForTaskUI = false;
                            oFrmDocDetails.ShowDialog();
                            riMoveUpDownStatus = oFrmDocDetails.MoveUpDownStatus;
                            oFrmDocDetails.Dispose();
                        }
                    }
                    if (iObjRevno == 0 || iObjRevno > 0)
                    {
                        // The form is built with the field iDocId, not viDocID. viDocID is
                        // assigned afterwards through DocumentID.
                        using (frmDocDetails oFrmDocDetails = new frmDocDetails(ref oTools, iDocId, iObjRevno))
                        {
                            oFrmDocDetails.DocumentID = viDocID;
                            oFrmDocDetails.WS_IsCalledFromRoutedDocument = 1;
                            oFrmDocDetails.sOldVersionNo = iVersionNo;
                            oFrmDocDetails.iCalledForOldRev = true;
                            oFrmDocDetails.bCalledFromSentItems = true;
                            oFrmDocDetails.eCaledFrom = (int)Shared.NucleusEnumerators.UIModules.CallFromSentItems;
                            oFrmDocDetails.BringToFront();
                            oFrmDocDetails.ShowDialog();
                            oFrmDocDetails.Close();
                            oFrmDocDetails.Dispose();
                        }
                    }
                }
                else goto lblSuccess;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                catch { }//Logging error should not in any way disturb the general flow of the application}
                goto lblSuccess;
            }
            rValue = 1;
        lblSuccess:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return rValue;
        }

        //
        // Show function of Document Type. used to displays the DocDetails Form with the 
        //the associated display mode.
        public int Show(int viDocID, int viAssociatedDisplayMode, ref string rsErr)
        {
            int rValue = -1;
            bool bExists = false; ;
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                rValue = this.IsDocumentExists(viDocID, ref bExists, ref rsErr);
                if (rValue == 1)
                {
                    if (!bExists)
                    {
                        rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700004, true);
                        // rValue is still 1 here, so a missing document returns 1 with rsErr set.
                        goto lblSuccess;
                    }
                    using (frmDocDetails oFrmDocDetails = new frmDocDetails(ref oTools))
                    {
                        oFrmDocDetails.DocumentID = viDocID;
                        oFrmDocDetails.AssociatedDisplayMode = viAssociatedDisplayMode;
                        oFrmDocDetails.EnableAssoicatedDisplayMode = true;
                        oFrmDocDetails.CallForTaskUI = false;
                        oFrmDocDetails.ShowDialog();
                        oFrmDocDetails.Dispose();
                    }
                }
                else goto lblSuccess;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                catch { }//Logging error should not in any way disturb the general flow of the application}
                goto lblSuccess;
            }
            rValue = 1;
        lblSuccess:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return rValue;
        }

        // Show function overloaded.
        // function which displays the DocDetails form with the dispplay mode property
        // of the associated docs to be set true.
        public int Show(int viDocID, int viAssociatedDisplayMode, DataSet voDsWorkspace, int iRevNo, ref string rsErr)
        {
            int rValue = -1;
            bool bExists = false; ;
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                rValue = this.IsDocumentExists(viDocID, ref bExists, ref rsErr);
                if (rValue == 1)
                {
                    if (!bExists)
                    {
                        rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700006, true);
                        // rValue is still 1 here, so a missing document returns 1 with rsErr set.
                        goto lblSuccess;
                    }
                    using (frmDocDetails oFrmDocDetails = new frmDocDetails(ref oTools))
                    {
                        oFrmDocDetails.DocumentID = viDocID;
                        oFrmDocDetails.AssociatedDisplayMode = viAssociatedDisplayMode;
                        oFrmDocDetails.EnableAssoicatedDisplayMode = true;
                        oFrmDocDetails.WS_CalledFromWorkspace = 1;
                        if (voDsWorkspace != null && voDsWorkspace.Tables.Count > 0 && voDsWorkspace.Tables[0].Rows.Count > 0)
                            oFrmDocDetails.WS_IsCalledFromRoutedDocument = 1;
                        else oFrmDocDetails.WS_IsCalledFromRoutedDocument = 0;
                        oFrmDocDetails.WS_CalledForTask = 1;
                        oFrmDocDetails.WS_WorkSpaceDetails = voDsWorkspace;
                        oFrmDocDetails.RevOfAttachement = iRevNo;
                        oFrmDocDetails.CallForTaskUI = true;
                        oFrmDocDetails.ShowDialog();
                        oFrmDocDetails.Dispose();
                    }
                }
                else goto lblSuccess;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                catch { }//Logging error should not in any way disturb the general flow of the application}
                goto lblSuccess;
            }
            rValue = 1;
        lblSuccess:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return rValue;
        }

        /// <summary>
        /// Fetches the mails received between sFromDate and sToDate from the incoming mail box
        /// of the mail genealogy (the project's when blnProjectDependent, else iGenokey) and
        /// registers each as an incoming correspondence with its mail file and attachments.
        /// 1 = success, -1 = failure.
        /// </summary>
        public int FetchMail(bool blnProjectDependent, int iProjectID, int iGenokey, int iTaskID, string sFromDate, string sToDate, WBizLogics.CEnum.FetchMailFrom eCalledFrom, ref string rsErr)
        {
            DataSet oDsAccount = null, oDsMails = new DataSet(), oDsAdd = null, oDs = null;
            try
            {
                if (ValidateFetchMail(blnProjectDependent, iProjectID, iGenokey, ref rsErr) != 1) return -1;
                if (blnProjectDependent)
                    iGenokey = Convert.ToInt32(RunScalar("SELECT MAIL_GENO_KEY FROM ORDER_MASTER WHERE ORDER_ID = @p0", ref rsErr, iProjectID));
                if (RunSql("SELECT * FROM DP_LEVEL_DOC WHERE GENO_KEY = @p0", ref oDsAccount, ref rsErr, iGenokey) != 1) throw new Exception(rsErr);
                DataRow oAccount = oDsAccount.Tables[0].Rows[0];
                cMailBee oMailBee = new cMailBee(oAccount["IN_MAIL_ID"].ToString(), oAccount["IN_MAIL_PASSWORD"].ToString(), oAccount["IN_MAIL_SERVER"].ToString());
                oMailBee.DataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "FetchMail_" + iGenokey.ToString());
                System.IO.Directory.CreateDirectory(oMailBee.DataPath);
                DataTable oDtMails = oDsMails.Tables.Add("Mails");
                foreach (string sCol in new string[] { "MailID", "BODY", "CC", "RECEIVEDTIME", "SenderName", "SentOn", "Subject", "TO", "MAILFILEPATH", "INBOX_POSITION" }) oDtMails.Columns.Add(sCol);
                DataTable oDtAtt = oDsMails.Tables.Add("Attachments");
                foreach (string sCol in new string[] { "ATT_ID", "MailID", "DisplayName", "FileName", "PATHNAME", "POSITION", "ATTACHMENTFILEPATH" }) oDtAtt.Columns.Add(sCol);
                if (oMailBee.ImportMailUsingMailbee(Convert.ToDateTime(sFromDate), ref oDsMails, sFromDate, sToDate, ref rsErr) < 1) throw new Exception(rsErr);

                Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                foreach (DataRow oMail in oDtMails.Rows)
                {
                    int iFileId = -1;
                    if (oFileManager.Save(ref iFileId, oMail["MAILFILEPATH"].ToString(), ref rsErr, false, Shared.NucleusEnumerators.Document.DocumentType.CORRESPONDENCE) != 1) throw new Exception(rsErr);
                    oDsAdd = null;
                    if (oDocument.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.Add_Document, ref oDsAdd, ref rsErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) throw new Exception(rsErr);
                    DataRow oNew = oDsAdd.Tables["INPUT_MAIN"].NewRow();
                    oNew["PROCESS_ID"] = 1;
                    oNew["GENO_KEY"] = iGenokey;
                    oNew["DOC_DESCRIPTION"] = oMail["Subject"].ToString();
                    oNew["FILE_ID"] = iFileId;
                    if (iProjectID > 0) oNew["ORDER_ID"] = iProjectID;
                    oDsAdd.Tables["INPUT_MAIN"].Rows.Add(oNew);
                    DataRow oCorr = oDsAdd.Tables["INPUT_DOC_CORRESPONDENCE"].NewRow();
                    oCorr["MAIL_DIRECTION"] = "IN";
                    oCorr["MAIL_SUBJECT"] = oMail["Subject"];
                    oCorr["MAIL_FROM"] = oMail["SenderName"];
                    oCorr["MAIL_TO"] = oMail["TO"];
                    oCorr["MAIL_CC"] = oMail["CC"];
                    oCorr["MAIL_BODY"] = oMail["BODY"];
                    oCorr["MAIL_RECEIPT_DATE"] = oMail["RECEIVEDTIME"];
                    oDsAdd.Tables["INPUT_DOC_CORRESPONDENCE"].Rows.Add(oCorr);
                    if (oDocument.AddDocument(ref oDsAdd, ref rsErr, false, true) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) throw new Exception(rsErr);
                    int iDocId = Convert.ToInt32(oDsAdd.Tables["INPUT_MAIN"].Rows[0]["IDOC_ID"]);
                    DataSet oDsAsso = null;
                    if (Get_Associated(ref oDsAsso, ref rsErr) != 1) throw new Exception(rsErr);
                    foreach (DataRow oAtt in oDtAtt.Select("MailID = '" + oMail["MailID"].ToString() + "'"))
                    {
                        DataSet oDsOne = oDsAsso.Clone();
                        DataRow oAsso = oDsOne.Tables[0].NewRow();
                        oAsso["ASSOCIATION_TYPE"] = 6;
                        oAsso["LINK_OBJECT_ID"] = iDocId;
                        oAsso["DESCRIPTION"] = "Mail Attachment - " + oAtt["FileName"].ToString();
                        oAsso["ORIGINAL_F_NAME"] = oAtt["FileName"].ToString();
                        oDsOne.Tables[0].Rows.Add(oAsso);
                        if (Add_Associated(oAtt["ATTACHMENTFILEPATH"].ToString(), ref oDsOne, ref rsErr) != 1) throw new Exception(rsErr);
                    }
                    if (FolderID > 0 && AddToPF(FolderID, -1, iDocId, -1, ref rsErr) < 0) throw new Exception(rsErr);
                }
                if (RunSql("INSERT INTO GENO_FETCH_MAIL (GENO_KEY, LOGIN_NAME, MAIL_FETCH_ON) VALUES (@p0, @p1, now()) RETURNING GENO_KEY", ref oDs, ref rsErr, iGenokey, oTools.LoginName) != 1)
                    throw new Exception(rsErr);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }
    }
}
