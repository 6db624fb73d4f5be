/*
 * Collects the files that belong with a main drawing or part file and builds the DataSet layouts
 * that carry them. GetPRTLinkFiles takes the caller's FILES table and reads the main file from row
 * 0. It strips a trailing numeric version from that path and asks CheckDrawings for same-named
 * .drw, .stp, .igs, .jpeg, .jpg, .pdf and .dwg files in the same folder. It then merges those rows
 * under the main row, with the main file at level 0 and each companion at level 1.
 * GetOriginalFileName applies the same version stripping to one path, and both strip only when
 * GetNativeApplication returns 2. CreateSaveXrefDataset builds an empty Tasks and Documents
 * layout, and GetUserChoice reads a cached message setting to decide whether to ask the user.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using WMsg;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Get All xref & linked files of any native file(without .status)
        /// </summary>
        /// <param name="sFileName"></param>
        private DataSet CheckDrawings(string sFileName)
        {
            string sFileWithoutExtension;
            // Returns a new dataset holding one FILES row per companion type found beside
            // sFileName. The path should come without a trailing version number, because only its
            // last extension is dropped to form the base name.
            DataSet oDsChildFiles = new DataSet();
            string sChildFile = String.Empty;

            // MakeXrefDataSet fills oDsChildFiles with the FILES table whose columns the rows
            // below write to. PARENT_FILE and LEVEL are then added, so that table must not already
            // have them or Add throws DuplicateNameException.
            MakeXrefDataSet(ref oDsChildFiles, ref sChildFile);
            oDsChildFiles.Tables["FILES"].Columns.Add("PARENT_FILE", typeof(string));
            oDsChildFiles.Tables["FILES"].Columns.Add("LEVEL", typeof(int));

            object[] oColType = new object[22];
            object[] oColMax = new object[22];
            object[] oColProp = new object[22];
            object[] oColStp = new object[22];
            object[] oOtColImg = new object[22];
            object[] oColPdf = new object[22];
            object[] oColDwg = new object[22];


            // Each row is created detached from the table and filled in place as matches are
            // found. It joins the table only at the end, and only if its FILE_NAME was set, so
            // each extension yields at most one row.
            DataRow oRowDrw = oDsChildFiles.Tables["FILES"].NewRow();
            DataRow oRowStp = oDsChildFiles.Tables["FILES"].NewRow();
            DataRow oRowIgs = oDsChildFiles.Tables["FILES"].NewRow();
            DataRow oRowJpeg = oDsChildFiles.Tables["FILES"].NewRow();
            DataRow oRowJpg = oDsChildFiles.Tables["FILES"].NewRow();
            DataRow oRowPdf = oDsChildFiles.Tables["FILES"].NewRow();
            DataRow oRowDwg = oDsChildFiles.Tables["FILES"].NewRow();


            // For C:\dwg\part.prt the base name is part, and the search pattern below becomes
            // part.*, which covers names such as part.drw, part.drw.3 and part.pdf in the same
            // folder.
            sFileWithoutExtension = Path.GetFileNameWithoutExtension(sFileName);


            DirectoryInfo oDirInfo = new DirectoryInfo(Path.GetDirectoryName(sFileName));
            FileInfo[] oFileInfos = oDirInfo.GetFiles(sFileWithoutExtension + ".*");
            int[] iFileArr = new int[oFileInfos.Length];
            // Each *Max holds the highest numeric suffix seen so far for its extension. Starting
            // at int.MinValue means the first number that parses always replaces it. iNumbForMax
            // receives each parse result.
            int indexer = 0, iDrwMax = int.MinValue, iStpMax = int.MinValue, iIgsMax = int.MinValue, iJpegMax = int.MinValue;
            int iPdfMax = int.MinValue;
            int iNumbForMax = int.MinValue;
            int iJpgMax = int.MinValue;
            int iDwgMax = int.MinValue;
            foreach (FileInfo oFileInfo in oFileInfos)
            {
                // The test is a case-insensitive substring match on base plus extension, so
                // part.drw, PART.DRW.2 and part.drw.10 all enter this block.
                if ((oFileInfo.Name.ToUpper()).Contains((sFileWithoutExtension.ToUpper() + ".DRW".ToUpper())))
                {

                    // The text after the last dot is read as a version. For part.drw.3 it gives 3,
                    // which raises iDrwMax if larger. For part.drw it gives drw, which fails to
                    // parse and sets the max to 0, and that selects the unversioned file below.
                    bool rbTryPares = int.TryParse(oFileInfo.Name.Substring((oFileInfo.Name.LastIndexOf('.') + 1)), out iNumbForMax);
                    if (rbTryPares)
                    {
                        if (iNumbForMax > iDrwMax)
                            iDrwMax = iNumbForMax;
                    }
                    else

                        iDrwMax = 0;

                    // With a positive max the path is rebuilt with that number, so part.drw.1 and
                    // part.drw.3 both lead to ...\part.drw.3. If that exact file is missing,
                    // continue skips the rest of this iteration, including the later extension
                    // blocks. A suffix of 0, as in part.drw.0, leaves the max at 0 and falls back
                    // to the unversioned name.
                    if (iDrwMax > 0)
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".drw." + iDrwMax.ToString()))
                            oRowDrw["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".drw." + iDrwMax.ToString();
                        else
                        {

                            continue;
                        }

                    }
                    else
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".drw"))
                            oRowDrw["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".drw";
                        else
                        {

                            continue;
                        }
                    }
                    // FILE_NAME keeps the unversioned name even when FILE_PATH points at a
                    // numbered file. PARENT_FILE records the main file's name without its folder.
                    // Every column written here must exist in the FILES table, or the assignment
                    // throws ArgumentException.
                    oRowDrw["READ_STATUS"] = 1;
                    oRowDrw["FILE_NAME"] = sFileWithoutExtension + ".drw";
                    oRowDrw["QUANTITY"] = 1;
                    oRowDrw["IS_ROOT"] = 0;
                    oRowDrw["IS_FIRST_LEVEL"] = 0;
                    oRowDrw["HAS_CHILD"] = 0;
                    oRowDrw["REQUIRED"] = 1;
                    oRowDrw["IS_ASSEMBLY"] = 0;
                    oRowDrw["PARENT_FILE"] = Path.GetFileName(sFileName);

                }
                // Same steps as the .drw block, for .stp files, using iStpMax and oRowStp. For
                // example, part.stp.2 gives ...\part.stp.2 when that file exists.
                if ((oFileInfo.Name.ToUpper()).Contains((sFileWithoutExtension.ToUpper() + ".STP".ToUpper())))
                {

                    bool rbTryPares = int.TryParse(oFileInfo.Name.Substring((oFileInfo.Name.LastIndexOf('.') + 1)), out iNumbForMax);
                    if (rbTryPares)
                    {
                        if (iNumbForMax > iStpMax)
                            iStpMax = iNumbForMax;
                    }
                    else

                        iStpMax = 0;

                    if (iStpMax > 0)
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".stp." + iStpMax.ToString()))
                            oRowStp["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".stp." + iStpMax.ToString();
                        else
                        {

                            continue;
                        }

                    }
                    else
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".stp"))
                            oRowStp["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".stp";
                        else
                        {

                            continue;
                        }
                    }
                    oRowStp["READ_STATUS"] = 1;
                    oRowStp["FILE_NAME"] = sFileWithoutExtension + ".stp";
                    oRowStp["QUANTITY"] = 1;
                    oRowStp["IS_ROOT"] = 0;
                    oRowStp["IS_FIRST_LEVEL"] = 0;
                    oRowStp["HAS_CHILD"] = 0;
                    oRowStp["REQUIRED"] = 1;
                    oRowStp["IS_ASSEMBLY"] = 0;
                    oRowStp["PARENT_FILE"] = Path.GetFileName(sFileName);

                }
                // Same steps again for .igs files, tracked in iIgsMax and written to oRowIgs.
                if ((oFileInfo.Name.ToUpper()).Contains((sFileWithoutExtension.ToUpper() + ".IGS".ToUpper())))
                {

                    bool rbTryPares = int.TryParse(oFileInfo.Name.Substring((oFileInfo.Name.LastIndexOf('.') + 1)), out iNumbForMax);
                    if (rbTryPares)
                    {
                        if (iNumbForMax > iIgsMax)
                            iIgsMax = iNumbForMax;
                    }
                    else

                        iIgsMax = 0;

                    if (iIgsMax > 0)
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".igs." + iIgsMax.ToString()))
                            oRowIgs["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".igs." + iIgsMax.ToString();
                        else
                        {
                            continue;
                        }

                    }
                    else
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".igs"))
                            oRowIgs["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".igs";
                        else
                        {

                            continue;
                        }
                    }
                    oRowIgs["READ_STATUS"] = 1;
                    oRowIgs["FILE_NAME"] = sFileWithoutExtension + ".igs";
                    oRowIgs["QUANTITY"] = 1;
                    oRowIgs["IS_ROOT"] = 0;
                    oRowIgs["IS_FIRST_LEVEL"] = 0;
                    oRowIgs["HAS_CHILD"] = 0;
                    oRowIgs["REQUIRED"] = 1;
                    oRowIgs["IS_ASSEMBLY"] = 0;
                    oRowIgs["PARENT_FILE"] = Path.GetFileName(sFileName);

                }
                // Same steps for .jpeg files, tracked in iJpegMax and written to oRowJpeg.
                if ((oFileInfo.Name.ToUpper()).Contains((sFileWithoutExtension.ToUpper() + ".JPEG".ToUpper())))
                {

                    bool rbTryPares = int.TryParse(oFileInfo.Name.Substring((oFileInfo.Name.LastIndexOf('.') + 1)), out iNumbForMax);
                    if (rbTryPares)
                    {
                        if (iNumbForMax > iJpegMax)
                            iJpegMax = iNumbForMax;
                    }
                    else

                        iJpegMax = 0;

                    if (iJpegMax > 0)
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".jpeg." + iJpegMax.ToString()))
                            oRowJpeg["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".jpeg." + iJpegMax.ToString();
                        else
                        {

                            continue;
                        }

                    }
                    else
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".jpeg"))
                            oRowJpeg["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".jpeg";
                        else
                        {

                            continue;
                        }
                    }
                    oRowJpeg["READ_STATUS"] = 1;
                    oRowJpeg["FILE_NAME"] = sFileWithoutExtension + ".jpeg";
                    oRowJpeg["QUANTITY"] = 1;
                    oRowJpeg["IS_ROOT"] = 0;
                    oRowJpeg["IS_FIRST_LEVEL"] = 0;
                    oRowJpeg["HAS_CHILD"] = 0;
                    oRowJpeg["REQUIRED"] = 1;
                    oRowJpeg["IS_ASSEMBLY"] = 0;
                    oRowJpeg["PARENT_FILE"] = Path.GetFileName(sFileName);

                }
                // Same steps for .pdf files, tracked in iPdfMax and written to oRowPdf.
                if ((oFileInfo.Name.ToUpper()).Contains((sFileWithoutExtension.ToUpper() + ".PDF".ToUpper())))
                {

                    bool rbTryPares = int.TryParse(oFileInfo.Name.Substring((oFileInfo.Name.LastIndexOf('.') + 1)), out iNumbForMax);
                    if (rbTryPares)
                    {
                        if (iNumbForMax > iPdfMax)
                            iPdfMax = iNumbForMax;
                    }
                    else

                        iPdfMax = 0;

                    if (iPdfMax > 0)
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".pdf." + iPdfMax.ToString()))
                            oRowPdf["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".pdf." + iPdfMax.ToString();
                        else
                        {

                            continue;
                        }

                    }
                    else
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".pdf"))
                            oRowPdf["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".pdf";
                        else
                        {

                            continue;
                        }
                    }
                    oRowPdf["READ_STATUS"] = 1;
                    oRowPdf["FILE_NAME"] = sFileWithoutExtension + ".pdf";
                    oRowPdf["QUANTITY"] = 1;
                    oRowPdf["IS_ROOT"] = 0;
                    oRowPdf["IS_FIRST_LEVEL"] = 0;
                    oRowPdf["HAS_CHILD"] = 0;
                    oRowPdf["REQUIRED"] = 1;
                    oRowPdf["IS_ASSEMBLY"] = 0;
                    oRowPdf["PARENT_FILE"] = Path.GetFileName(sFileName);

                }
                // Same steps for .dwg files, tracked in iDwgMax and written to oRowDwg.
                if ((oFileInfo.Name.ToUpper()).Contains((sFileWithoutExtension.ToUpper() + ".DWG".ToUpper())))
                {

                    bool rbTryPares = int.TryParse(oFileInfo.Name.Substring((oFileInfo.Name.LastIndexOf('.') + 1)), out iNumbForMax);
                    if (rbTryPares)
                    {
                        if (iNumbForMax > iDwgMax)
                            iDwgMax = iNumbForMax;
                    }
                    else

                        iDwgMax = 0;

                    if (iDwgMax > 0)
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".dwg." + iDwgMax.ToString()))
                            oRowDwg["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".dwg." + iDwgMax.ToString();
                        else
                        {

                            continue;
                        }

                    }
                    else
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".dwg"))
                            oRowDwg["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".dwg";
                        else
                        {

                            continue;
                        }
                    }
                    oRowDwg["READ_STATUS"] = 1;
                    oRowDwg["FILE_NAME"] = sFileWithoutExtension + ".dwg";
                    oRowDwg["QUANTITY"] = 1;
                    oRowDwg["IS_ROOT"] = 0;
                    oRowDwg["IS_FIRST_LEVEL"] = 0;
                    oRowDwg["HAS_CHILD"] = 0;
                    oRowDwg["REQUIRED"] = 1;
                    oRowDwg["IS_ASSEMBLY"] = 0;
                    oRowDwg["PARENT_FILE"] = Path.GetFileName(sFileName);

                }
                // Same steps for .jpg files. The substring base.JPG never occurs inside base.JPEG,
                // because the letter after JP differs, so the .jpeg and .jpg blocks cannot both
                // match one file.
                if ((oFileInfo.Name.ToUpper()).Contains((sFileWithoutExtension.ToUpper() + ".JPG".ToUpper())))
                {

                    bool rbTryPares = int.TryParse(oFileInfo.Name.Substring((oFileInfo.Name.LastIndexOf('.') + 1)), out iNumbForMax);
                    if (rbTryPares)
                    {
                        if (iNumbForMax > iJpgMax)
                            iJpgMax = iNumbForMax;
                    }
                    else

                        iJpgMax = 0;

                    if (iJpgMax > 0)
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".jpg." + iJpgMax.ToString()))
                            oRowJpg["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".jpg." + iJpgMax.ToString();
                        else
                        {

                            continue;
                        }

                    }
                    else
                    {
                        if (File.Exists(Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".jpg"))
                            oRowJpg["FILE_PATH"] = Path.GetDirectoryName(sFileName) + "\\" + sFileWithoutExtension + ".jpg";
                        else
                        {

                            continue;
                        }
                    }
                    oRowJpg["READ_STATUS"] = 1;
                    oRowJpg["FILE_NAME"] = sFileWithoutExtension + ".jpg";
                    oRowJpg["QUANTITY"] = 1;
                    oRowJpg["IS_ROOT"] = 0;
                    oRowJpg["IS_FIRST_LEVEL"] = 0;
                    oRowJpg["HAS_CHILD"] = 0;
                    oRowJpg["REQUIRED"] = 1;
                    oRowJpg["IS_ASSEMBLY"] = 0;
                    oRowJpg["PARENT_FILE"] = Path.GetFileName(sFileName);

                }

                indexer++;

            }

            // A detached row that was never filled holds DBNull in FILE_NAME. DBNull is not null,
            // but its ToString is empty, so the trim test is what keeps such rows out. Rows are
            // added in the order drw, igs, stp, jpeg, pdf, dwg, jpg, which differs from the order
            // of the checks in the loop.
            if (oRowDrw["FILE_NAME"] != null && oRowDrw["FILE_NAME"].ToString().Trim() != "")
                oDsChildFiles.Tables["FILES"].Rows.Add(oRowDrw);
            if (oRowIgs["FILE_NAME"] != null && oRowIgs["FILE_NAME"].ToString().Trim() != "")
                oDsChildFiles.Tables["FILES"].Rows.Add(oRowIgs);
            if (oRowStp["FILE_NAME"] != null && oRowStp["FILE_NAME"].ToString().Trim() != "")
                oDsChildFiles.Tables["FILES"].Rows.Add(oRowStp);
            if (oRowJpeg["FILE_NAME"] != null && oRowJpeg["FILE_NAME"].ToString().Trim() != "")
                oDsChildFiles.Tables["FILES"].Rows.Add(oRowJpeg);
            if (oRowPdf["FILE_NAME"] != null && oRowPdf["FILE_NAME"].ToString().Trim() != "")
                oDsChildFiles.Tables["FILES"].Rows.Add(oRowPdf);
            if (oRowDwg["FILE_NAME"] != null && oRowDwg["FILE_NAME"].ToString().Trim() != "")
                oDsChildFiles.Tables["FILES"].Rows.Add(oRowDwg);

            if (oRowJpg["FILE_NAME"] != null && oRowJpg["FILE_NAME"].ToString().Trim() != "")
                oDsChildFiles.Tables["FILES"].Rows.Add(oRowJpg);
            // The returned dataset may have an empty FILES table when no companion file exists.
            return oDsChildFiles;
        }

        public int CreateSaveXrefDataset(ref DataSet oDsSaveXrefs, ref string rsErr)
        {
            // Stays -1 only if the catch is bypassed. Otherwise it ends as the Success or Failure
            // code.
            int iReturn = -1;
            try
            {
                #region CREATE DATATABLE TASKS
                // The caller's variable is pointed at a new, empty DataSet, and the object it held
                // before is not changed.
                oDsSaveXrefs = new DataSet();
                DataTable oDtTasks = new DataTable("Tasks");
                oDtTasks.Columns.Add("TASK_ID", typeof(int));
                // On a freshly created table this Contains check is always false, so TASK_REVNO is
                // always added. The same holds for the Documents table below.
                if (!oDtTasks.Columns.Contains("TASK_REVNO"))
                    oDtTasks.Columns.Add("TASK_REVNO", typeof(int));
                oDtTasks.Columns.Add("TASK_NAME", typeof(string));
                oDtTasks.Columns.Add("WBS_ID", typeof(int));
                oDtTasks.Columns.Add("ORDER_ID", typeof(int));
                oDtTasks.Columns.Add("RELATION", typeof(int));
                oDtTasks.Columns.Add("ORDER_NO", typeof(string));
                oDtTasks.Columns.Add("IS_DOCUMENTTASK", typeof(int));
                oDtTasks.Columns.Add("ROUTING_ID", typeof(int));
                oDtTasks.Columns.Add("OBJECT_TYPE", typeof(string));
                oDtTasks.Columns.Add("ROUTING_SUB_ID", typeof(int));
                oDtTasks.Columns.Add("RUN_ID", typeof(int));

                oDtTasks.Columns.Add("DOC_GENEALOGY_STRING", typeof(string));

                oDtTasks.Columns.Add("GUIDED_UNGUIDED", typeof(int));
                
                oDtTasks.Columns.Add("SENT_BY", typeof(string));

                oDtTasks.Columns.Add("GENO_TYPE", typeof(int));

                oDsSaveXrefs.Tables.Add(oDtTasks);
                #endregion
                #region CREATE DATATABLE DOCUMENTS
                DataTable oDtDocument = new DataTable("Documents");
                oDtDocument.Columns.Add("TASK_ID", typeof(int));
                if (!oDtDocument.Columns.Contains("TASK_REVNO"))
                    oDtDocument.Columns.Add("TASK_REVNO", typeof(int));
                oDtDocument.Columns.Add("SRLNO", typeof(int));
                oDtDocument.Columns.Add("COMMENTS", typeof(string));
                oDtDocument.Columns.Add("RELATION", typeof(string));
                oDtDocument.Columns.Add("FILE_PATH", typeof(string));
                oDtDocument.Columns.Add("FILE_NAME", typeof(string));
                oDtDocument.Columns.Add("TASK_NAME", typeof(string));
                oDtDocument.Columns.Add("DOCUMENT_GENEALOGY", typeof(string));
                oDtDocument.Columns.Add("DOCUMENT_GENEALOGYID", typeof(int));
                oDtDocument.Columns.Add("DOCUMENT_ID", typeof(int));
                oDtDocument.Columns.Add("DOCUMENT_NO", typeof(string));
                oDtDocument.Columns.Add("DOCUMENT_DESC", typeof(string));
                oDtDocument.Columns.Add("CLIENT_DOC_NO", typeof(string));
                oDtDocument.Columns.Add("VENDOR_DOC_NO", typeof(string));
                oDtDocument.Columns.Add("LINK_FILE_NAME", typeof(string));
                oDtDocument.Columns.Add("REV_NO", typeof(string));
                oDtDocument.Columns.Add("REV_ID", typeof(int));
                oDtDocument.Columns.Add("REV_NO_ID", typeof(int));
                oDtDocument.Columns.Add("LCS_STATUS_CODE", typeof(string));
                oDtDocument.Columns.Add("LCS_STATUS", typeof(string));
                oDtDocument.Columns.Add("LCS_REV_ID", typeof(int));
                oDtDocument.Columns.Add("USER_REV_NO", typeof(string));
                oDtDocument.Columns.Add("USER_REV_NO_ID", typeof(int));
                oDtDocument.Columns.Add("USER_INT_REV_ID", typeof(int));
                oDtDocument.Columns.Add("SHEET_SIZE", typeof(string));
                oDtDocument.Columns.Add("SHEET_DESC", typeof(string));
                oDtDocument.Columns.Add("SHEETSIZE_ID", typeof(int));
                oDtDocument.Columns.Add("SHEET_NO", typeof(string));
                oDtDocument.Columns.Add("NO_OF_SHEETS", typeof(int));

                oDtDocument.Columns.Add("END_OF_LIFE", typeof(string));
                oDtDocument.Columns.Add("APR_REQ_CODE", typeof(string));
                oDtDocument.Columns.Add("PROJECT_NO", typeof(string));
                oDtDocument.Columns.Add("PROJECT_DESC", typeof(string));
                oDtDocument.Columns.Add("PROJECT_ID", typeof(int));
                oDtDocument.Columns.Add("WF_TEAM_NAME", typeof(string));
                oDtDocument.Columns.Add("WF_TEAM_ID", typeof(int));
                oDtDocument.Columns.Add("ADD_AS_RELEASED", typeof(int));

                oDtDocument.Columns.Add("VALUE_CHANGED", typeof(int));
                oDtDocument.Columns.Add("DOCUMENT_ADDED", typeof(int));
                oDtDocument.Columns.Add("DOCUMENT_ROUTED", typeof(int));
                oDtDocument.Columns.Add("IS_ATTACHMENT_ADDED", typeof(int));
                oDtDocument.Columns.Add("REVISION_STATUS", typeof(string));
                oDtDocument.Columns.Add("REVISED_ON", typeof(string));
                oDtDocument.Columns.Add("GENERATED_NO", typeof(string));
                oDtDocument.Columns.Add("GENERATED_NO_ID", typeof(int));
                oDtDocument.Columns.Add("ADD_WITHOUT_FILE", typeof(int));
                oDtDocument.Columns.Add("IS_GUIDED", typeof(int));
                oDtDocument.Columns.Add("IS_WORKFLOW", typeof(int));
                oDtDocument.Columns.Add("WEIGHTAGE", typeof(int));
                oDtDocument.Columns.Add("IS_IMPORTED", typeof(int));
                oDtDocument.Columns.Add("IS_LCS", typeof(int));
                oDtDocument.Columns.Add("IS_FROM_PROJECT", typeof(int));
                oDtDocument.Columns.Add("IS_ADD_PHY_DOC", typeof(int));
                oDtDocument.Columns.Add("IDOC_ID", typeof(int));
                oDtDocument.Columns.Add("IS_SUCCESS", typeof(int));
                // TASK_REV_NO is a separate column from TASK_REVNO above, so code that fills this
                // table must use the exact spelling it means.
                oDtDocument.Columns.Add("TASK_REV_NO", typeof(int));
                oDtDocument.Columns.Add("MAIL_INTIMATION", typeof(int));
                oDtDocument.Columns.Add("IS_WORKFLOW_STARTED", typeof(int));
                oDtDocument.Columns.Add("IS_TASKDOCUMENT", typeof(int));
                oDtDocument.Columns.Add("IS_INSIDE_TASK", typeof(int));
                oDtDocument.Columns.Add("IS_LINKED", typeof(int));
                oDtDocument.Columns.Add("DOCUMENT_TYPE", typeof(string));
                oDtDocument.Columns.Add("IS_CUST_FAIL", typeof(int));
                oDtDocument.Columns.Add("IS_DOCUMENTTASK", typeof(int));
                oDtDocument.Columns.Add("IS_GENO_CHECK", typeof(int));
                oDtDocument.Columns.Add("IS_DEPENDENT", typeof(int));

                oDtDocument.Columns.Add("EXT_AGENCY_TRN_NO", typeof(string));

                oDtDocument.Columns.Add("EXT_AGENCY_TRN_RCPT_DATE", typeof(string));

                oDtDocument.Columns.Add("DOC_ORIGIN_CODE", typeof(int));

                oDtDocument.Columns.Add("GENO_TYPE", typeof(int));

                oDtDocument.Columns.Add("PRO_INI", typeof(int));
                oDtDocument.Columns.Add("MAIL_FROM", typeof(string));
                oDtDocument.Columns.Add("MAIL_TO", typeof(string));
                oDtDocument.Columns.Add("MAIL_CC", typeof(string));
                oDtDocument.Columns.Add("MAIL_REVD_DATE", typeof(string));
                oDtDocument.Columns.Add("MAIL_SUBJECT", typeof(string));
                oDtDocument.Columns.Add("MAIL_BODY", typeof(string));
                oDtDocument.Columns.Add("CORRESPONDENCE_TYPE", typeof(string));
                oDtDocument.Columns.Add("REPLY_REQUIRED", typeof(int));
                oDtDocument.Columns.Add("EXPECTED_REV_DATE", typeof(string));
                oDtDocument.Columns.Add("HAS_ATTACHMENT", typeof(int));
                oDtDocument.Columns.Add("REPLY_STATUS", typeof(int));
                oDtDocument.Columns.Add("REPLAY_RECEIPT_DATE", typeof(string));
                oDtDocument.Columns.Add("REPLY_EXPECTED_FROM_USER_NAME", typeof(string));
                oDtDocument.Columns.Add("REPLY_EXPECTED_FROM", typeof(string));
                oDtDocument.Columns.Add("LETTER_DATE", typeof(string));
                oDtDocument.Columns.Add("CORR_ISSUE_DATE", typeof(string));
                oDtDocument.Columns.Add("CORR_RECEIPT_DATE", typeof(string));
                oDtDocument.Columns.Add("EXPECTED_REPLY_DATE", typeof(string));
                oDtDocument.Columns.Add("TO_BE_REPLIED_BY", typeof(string));
                oDtDocument.Columns.Add("TO_BE_REPLIED_BY_USERNAME", typeof(string));
                oDtDocument.Columns.Add("TOBEREPLY_BY_USER_NAME", typeof(string));
                oDtDocument.Columns.Add("TOBEREPLY_BY", typeof(string));
                oDtDocument.Columns.Add("CORRESPONDENCE_REF_NO", typeof(string));
                oDtDocument.Columns.Add("COR_PARENT_DOC_ID", typeof(int));
                oDtDocument.Columns.Add("PARENT_CORR_ID", typeof(string));

                oDtDocument.Columns.Add("PARENT_TASK_ID", typeof(string));
                oDtDocument.Columns.Add("PARENT_ORDER_ID", typeof(string));
                oDtDocument.Columns.Add("PARENT_GROUP_ID", typeof(string));
                oDtDocument.Columns.Add("PARENT_GROUP_CAPTION", typeof(string));

                oDtDocument.Columns.Add("ROUTE_REQUIERED", typeof(int));

                oDtDocument.Columns.Add("NEXT_STAGE_NAME", typeof(string));
                oDtDocument.Columns.Add("NEXT_STAGE_ID", typeof(int));
                oDtDocument.Columns.Add("MESSAGE", typeof(string));
                oDtDocument.Columns.Add("OBJECT_TYPE", typeof(string));
                oDtDocument.Columns.Add("OBJECT_ID", typeof(int));
                oDtDocument.Columns.Add("RUN_ID", typeof(int));
                oDtDocument.Columns.Add("FROM_STAGE_ID", typeof(int));
                oDtDocument.Columns.Add("SENT_TO", typeof(string));
                oDtDocument.Columns.Add("SENT_TO_STAGE_ID", typeof(int));
                oDtDocument.Columns.Add("ROUTING_ID", typeof(int));
                oDtDocument.Columns.Add("ROUTING_SUB_ID", typeof(int));
                oDtDocument.Columns.Add("SELECT_ALL_DOC", typeof(int));
                oDtDocument.Columns.Add("COMMENT_ROUT", typeof(string));
                oDtDocument.Columns.Add("REQ_ROUT", typeof(string));
                oDtDocument.Columns.Add("ALTER_DATE_ROUT", typeof(string));
                oDtDocument.Columns.Add("SUBJ_ROUT", typeof(string));

                oDtDocument.Columns.Add("IS_TASK_RESERVED", typeof(int));

                oDtDocument.Columns.Add("CONFIGURATION_NAME", typeof(string));

                // SRLNO becomes the primary key, so each Documents row needs a unique, non-null
                // SRLNO. A missing or repeated value makes Rows.Add throw, and Rows.Find can look
                // rows up by it.
                DataColumn[] oKeyColumn = new DataColumn[1];
                oKeyColumn[0] = oDtDocument.Columns["SRLNO"];
                oDtDocument.PrimaryKey = oKeyColumn;
                oDsSaveXrefs.Tables.Add(oDtDocument);
                #endregion
                // Leaves both empty tables with no pending changes, so later row states reflect
                // only what callers add.
                oDsSaveXrefs.AcceptChanges();


                iReturn = (int)Shared.NucleusEnumerators.ReturnCode.Success;
            }

            catch (Exception oExp)
            {
                // Any exception during the build returns Failure with its message in rsErr.
                // oDsSaveXrefs may then point at a partly built DataSet, since it is replaced
                // before the tables are made.
                iReturn = (int)Shared.NucleusEnumerators.ReturnCode.Failure;
                rsErr = oExp.Message;
            }


            return iReturn;
        }

        /// <summary>
        /// Expands a FILES table whose row 0 is the main file into that file plus the companion
        /// files found by CheckDrawings. It returns 1 when companions were found, 0 when only the
        /// main file remains, and -1 after showing message M_989 when anything throws.
        /// </summary>
        public int GetPRTLinkFiles(ref DataSet oDs)
        {
            try
            {
                // Only row 0 of FILES is read, and its FILE_PATH is the main file. The table must
                // have at least one row, or this throws into the catch.
                string sFilePath = oDs.Tables["FILES"].Rows[0]["FILE_PATH"].ToString();
                string sFilePathWithoutNo = String.Empty;
                DataSet oDsChildFiles = new DataSet();
                DataSet oDsChildFilesTemp = new DataSet();
                string sChildFile = String.Empty;


                int iIsNative = 0;
                iIsNative = GetNativeApplication(sFilePath);
                // Stripping happens only when GetNativeApplication returns 2. With any other
                // value, sChildFile and sFilePathWithoutNo stay empty, CheckDrawings receives an
                // empty path and throws, and the method ends in the catch with -1.
                if (iIsNative == 2)
                {

                    string sExtension = Path.GetExtension(sFilePath);
                    int iNum = 0;
                    // For ...\part.prt.3 the extension is .3, so iNum is 3 and removing .3 gives
                    // ...\part.prt and sChildFile part.prt. A non-numeric extension such as .prt
                    // leaves the path unchanged.
                    if (int.TryParse(sExtension.Replace(".", "").ToString(), out iNum))
                    {
                        sFilePathWithoutNo = sFilePath.Replace("." + iNum.ToString(), "");
                        sChildFile = Path.GetFileName(sFilePathWithoutNo);
                    }
                    else
                    {
                        sChildFile = Path.GetFileName(sFilePath);
                        sFilePathWithoutNo = sFilePath;
                    }


                }

                string sFileWithoutExtentionRevNumber = string.Empty;
                MakeXrefDataSet(ref oDsChildFiles, ref sFileWithoutExtentionRevNumber);

                // Work continues on a copy, so the caller's dataset is untouched unless it is
                // reassigned at the end. Row 0's FILE_NAME is set to the unversioned name.
                oDsChildFiles = oDs.Copy();
                oDsChildFiles.Tables["FILES"].Rows[0]["FILE_NAME"] = sChildFile;
                // These Adds throw DuplicateNameException if the incoming FILES table already has
                // PARENT_FILE or LEVEL, and the catch turns that into -1.
                oDsChildFiles.Tables["FILES"].Columns.Add("PARENT_FILE", typeof(string));
                oDsChildFiles.Tables["FILES"].Columns.Add("LEVEL", typeof(int));



                // The versionless path matters here: CheckDrawings drops only the last extension,
                // so part.prt searches part.*, while part.prt.3 would search part.prt.*.
                oDsChildFilesTemp = CheckDrawings(sFilePathWithoutNo);




                // Merge appends the companion rows after the main row, or matches rows by primary
                // key instead if FILES defines one. It also adds any columns missing from the
                // copy, so row 0 is still the main file.
                oDsChildFiles.Merge(oDsChildFilesTemp);
                int indexer = 1;
                object[] oCol = new object[2];
                // Every row, main or companion, is numbered from 1 in SL_NO and given fixed
                // QUANTITY, WRENCH_STATUS, IDOC_ID, REVISION_NO and WF_TEAM_ID values. These
                // columns must exist in FILES.
                foreach (DataRow oRow in oDsChildFiles.Tables["FILES"].Rows)
                {
                    oRow["SL_NO"] = indexer;
                    oRow["QUANTITY"] = 1;
                    oRow["WRENCH_STATUS"] = 0;

                    oRow["IDOC_ID"] = 0;
                    oRow["REVISION_NO"] = 0;
                    oRow["WF_TEAM_ID"] = 0;

                    // PART_NO and PART_ID of the main row are copied to every row, so companion
                    // files carry the main file's part, and row 0 simply copies onto itself. Empty
                    // or DBNull values are not copied.
                    if (oDsChildFiles.Tables["FILES"].Rows[0]["PART_NO"] != null && oDsChildFiles.Tables["FILES"].Rows[0]["PART_NO"].ToString().Trim() != "")
                        oRow["PART_NO"] = oDsChildFiles.Tables["FILES"].Rows[0]["PART_NO"].ToString().Trim();
                    if (oDsChildFiles.Tables["FILES"].Rows[0]["PART_ID"] != null && oDsChildFiles.Tables["FILES"].Rows[0]["PART_ID"].ToString().Trim() != "")
                        oRow["PART_ID"] = oDsChildFiles.Tables["FILES"].Rows[0]["PART_ID"].ToString().Trim();

                    //Mainfile is always considered as first row.
                    if (indexer == 1)
                        oRow["LEVEL"] = 0;
                    else
                        oRow["LEVEL"] = 1;

                    // Only companion rows get IS_FIRST_LEVEL = 1. The main row keeps whatever
                    // value the caller's table held.
                    if (indexer > 1)
                    {
                        oRow["IS_FIRST_LEVEL"] = 1;

                    }


                    indexer++;
                }

                oDsChildFiles.AcceptChanges();

                // The caller's oDs is replaced only when companions were added. Otherwise it keeps
                // its original table, without PARENT_FILE and LEVEL. Tables[0] is taken to be
                // FILES here.
                if (oDsChildFiles.Tables[0].Rows.Count > 1)
                    oDs = oDsChildFiles;

                // XREFVIEW is dropped from whichever dataset oDs now refers to, whether it is the
                // expanded copy or the original.
                if (oDs.Tables.Contains("XREFVIEW"))
                    oDs.Tables.Remove("XREFVIEW");

                if (oDs.Tables[0].Rows.Count > 1)
                    return 1;
                else if (oDs.Tables[0].Rows.Count == 1)
                    return 0;
                else
                    return -1;
            }
            catch
            {
                // oDs is reassigned only near the end, so a failure before that leaves it as the
                // caller passed it.
                MessageBox.Show(MsgManager.GetMessage("M_989"));
                return -1;
            }

        }

        /// <summary>
        /// Splits a path into the path without a trailing numeric version, its extension and its
        /// file name. The out values are set on every route, including the catch. A null sFilePath
        /// makes the catch's own Trim throw, so that exception reaches the caller.
        /// </summary>
        public void GetOriginalFileName(string sFilePath, out string sClippedFilePath, out string sFileType, out string sFileNameWithoutExtension)
        {
            //get the original file which is exported  from external application.
            //Example: drw.1, doc.2,xls.3,rtf.4,msg.5,ppt.6 etc.
            try
            {


                int iIsNative = 0;
                // The uppercased path goes only to GetNativeApplication and GetExtension. The
                // outputs are built from the trimmed original path, so its case is kept.
                iIsNative = GetNativeApplication(sFilePath.Trim().ToUpper());
                if (iIsNative == 2)
                {

                    string sExtension = Path.GetExtension(sFilePath.Trim().ToUpper());
                    int iNum = 0;
                    // For C:\d\Part.drw.2 the extension .2 gives iNum 2. Removing .2 yields
                    // C:\d\Part.drw, sFileType .drw and sFileNameWithoutExtension Part.drw, which
                    // still includes its extension.
                    if (int.TryParse(sExtension.Replace(".", "").ToString(), out iNum))
                    {
                        sClippedFilePath = sFilePath.Trim().Replace("." + iNum.ToString(), "");//Remove the version no at the end. eg: .doc.2
                        sFileType = Path.GetExtension(sClippedFilePath);//Get the extension of File.
                        sFileNameWithoutExtension = Path.GetFileName(sClippedFilePath);//Get the Original AutoCad File (File+Extension) with Version                   
                    }
                    else
                    {
                        // With a non-numeric last extension the trimmed path is returned as it is,
                        // so C:\d\Part.drw gives type .drw and name Part.drw.
                        sFileNameWithoutExtension = Path.GetFileName(sFilePath.Trim());
                        sClippedFilePath = sFilePath.ToString().Trim();
                        sFileType = Path.GetExtension(sClippedFilePath);                     
                    }
                }
                else
                {
                    // The same pass-through applies when GetNativeApplication returns anything but
                    // 2, even for a numbered name: Part.drw.2 then yields type .2.
                    sFileNameWithoutExtension = Path.GetFileName(sFilePath.Trim());
                    sClippedFilePath = sFilePath.ToString().Trim();
                    sFileType = Path.GetExtension(sClippedFilePath);

                }
            }
            catch (Exception oEx)
            {
                // The outputs fall back to the trimmed path as it is, so callers still get usable
                // values after an error.
                sFileNameWithoutExtension = Path.GetFileName(sFilePath.Trim());
                sClippedFilePath = sFilePath.ToString().Trim();
                sFileType = Path.GetExtension(sClippedFilePath);
                

                // Logging failures are swallowed, so the method always returns normally from here.
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", "DocumentTools", "Document");
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Get the operation of the user performed from FED
        /// </summary>
        /// <param name="sUserOperation"></param>
        public int GetUserChoice(string sUserOperation, string sCalledFrom, string sMsgToUserForChoice, ref int iUserChoice, ref string sErr)
        {

            string[] sTableNames = new string[1];
            DataSet oDs = new DataSet();
            int rbReturn = -1;
            // The utility object receives the class's oTools by reference and performs the cache
            // lookup below.
            Nucleus_GateWay.cUtilities oUtilityObj = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus oResult = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            int iTypeId = -1;
            int iCategoryId = -1;
            string sComboText = string.Empty;
            string sValueInCacheTable = string.Empty;
            try
            {

                // An empty or whitespace operation returns 1 at once and leaves iUserChoice as
                // passed. A null operation throws, shows the exception message and returns -1.
                if (sUserOperation.Trim().Length <= 0)
                    return 1;
                iTypeId = 39; //Document properties
                iCategoryId = 1;// Header Category
                sComboText = "Inherit Document properties";
                // The cached value is used only when the lookup reports Success and returns at
                // least one row. Any other outcome falls back to 0 below.
                oResult = oUtilityObj.GetCacheDetails(ref oDs, iTypeId, iCategoryId, sComboText, ref sErr); //Get Messae Setting from Option Cache
                if (oResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        sValueInCacheTable = oDs.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                        // Enum.Parse accepts either a MessageSetting name or its numeric text. A
                        // value that is neither throws ArgumentException, which the catch reports
                        // and turns into -1.
                        iUserChoice = (int)Enum.Parse(typeof(Shared.NucleusEnumerators.Utilities.MessageSetting), sValueInCacheTable);//Parse the number.
                    }
                    else
                    {

                        // There is no cached row for this setting, so the choice defaults to 0.
                        iUserChoice = 0;
                    }
                else
                {

                    iUserChoice = 0;
                }

                // Only the NeverPrompt setting leads to ShowMessageForUserChoice. That call takes
                // iUserChoice and sErr by reference, so the value the caller gets is whatever it
                // leaves. Any other setting goes back unchanged.
                if (iUserChoice == (int)Shared.NucleusEnumerators.Utilities.MessageSetting.NeverPrompt)
                {
                    ShowMessageForUserChoice(sUserOperation, sCalledFrom, sMsgToUserForChoice, ref iUserChoice, ref sErr);
                }
                // 1 is returned whenever no exception occurs, even after a failed cache lookup.
                // That failure shows only through the fallback choice of 0 and whatever the lookup
                // put in sErr.
                return rbReturn = 1;
            }
            catch (Exception oEx)
            {
                // Errors here are shown in a message box titled with oTools.ApplicationName and
                // are not passed back in sErr.
                MessageBox.Show(oEx.Message,
              oTools.ApplicationName, MessageBoxButtons.OK,
                   MessageBoxIcon.Asterisk);
                return rbReturn = -1;
            }
            finally
            {
                sTableNames = null;
                oDs = null;
            }
        }



    }//END CLASS
}
