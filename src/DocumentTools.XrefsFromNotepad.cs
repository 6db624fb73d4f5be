/*
 * Builds a cross-reference tree of files from an indented text listing that the user picks, and
 * hands it back in the caller's DataSet. ReadXrefsFromNotepad reads the listing line by line and
 * uses CountWhiteSpace to turn leading whitespace into depth. It resolves each name to its highest
 * numbered version on disk and fills the FILES and GENEALOGY tables that MakeXrefDataSet creates.
 * Parts and assemblies are also expanded through CheckDrawings and merged in. A second pass
 * collapses repeated name and parent pairs into one row with a quantity, renumbers the rows and
 * rebuilds the parent-child links from names.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using DevExpress.XtraEditors;

using Shared;

namespace Document
{
    /// <summary>
    /// Represents the DocumentTools class
    /// </summary>
    public partial class DocumentTools : IDisposable
    {
        #region"Methods"
        /// <summary>
        /// Reads the xrefs from notepad.
        /// </summary>
        /// <param name="oDs">The o ds.</param>
        /// <returns></returns>
        public Int32 ReadXrefsFromNotepad(ref DataSet oDs)
        {
            // The caller's FILES table must hold at least one row. Its first FILE_PATH sets the
            // starting folder here and the expected root name later. These lines run before the
            // try block, so an empty table throws straight to the caller.
            OpenFileDialog groupsDlg = new OpenFileDialog();
            groupsDlg.InitialDirectory = Path.GetDirectoryName(oDs.Tables["FILES"].Rows[0]["FILE_PATH"].ToString());
            groupsDlg.Multiselect = false;
            groupsDlg.FileName = "treetool.txt";
            groupsDlg.Filter = "Text Files (*.txt)|*.txt";
            DataSet oDsTempAssy = new DataSet();

            // Only an OK result starts parsing. Cancel returns 0 and leaves the caller's DataSet
            // untouched.
            DialogResult dlgResult = groupsDlg.ShowDialog();
            try
            {
                if (dlgResult == DialogResult.OK)
                {
                    string sError = string.Empty;
                    // iRow counts non-blank lines read, so the first two are treated as a header
                    // and never become rows. iCount numbers the rows actually built, starting with
                    // the root at 1.
                    Int32 iRow = 0;
                    Int32 iCount = 1;
                    Int32 iIsRoot = 0;
                    // iPreWsCount is the indent of the last added row, iFisrtSl is the indent of
                    // the first row after the root, and iLevel is the depth given to each new row.
                    Int32 iPreWsCount = 0;
                    Int32 iIndent = 0;
                    Int32 iLevel = 0;
                    Int32 iFisrtSl = 0;
                    Int32 iParent = 0;
                    string sLine;
                    string sSelectedFile = oDs.Tables["FILES"].Rows[0]["FILE_PATH"].ToString();
                    // Folder of the selected file with a trailing backslash, where every listed
                    // name is looked up. sFileNameWithoutExt below keeps the extension, since
                    // Path.GetFileName returns the full name.
                    string sPath = sSelectedFile.Substring(0, sSelectedFile.LastIndexOf('\\')) + "\\";
                    string sFileNameWithoutExt = Path.GetFileName(sSelectedFile);
                    bool bSkip = false;
                    // Keeps the caller's DataSet before MakeXrefDataSet replaces oDs with a fresh
                    // one. It is restored on a root mismatch and in the catch block, and its FILES
                    // rows still supply PART_NO and PART_ID by SL_NO.
                    oDsTempAssy = oDs;

                    // oDs now holds empty FILES and GENEALOGY tables. PARENT_FILE and LEVEL are
                    // appended after the 21 standard columns, so PARENT_FILE sits at index 21,
                    // which the copy loop near the end relies on.
                    MakeXrefDataSet(ref oDs, ref sError);
                    oDs.Tables["FILES"].Columns.Add("PARENT_FILE", typeof(string));
                    oDs.Tables["FILES"].Columns.Add("LEVEL", typeof(int));
                    // SL_NO is generated as 1, 2, 3 as rows are added, so the first added row gets
                    // SL_NO 1 and the SL_NO lookups below can find it.
                    oDs.Tables["FILES"].Columns["SL_NO"].AutoIncrement = true;
                    oDs.Tables["FILES"].Columns["SL_NO"].AutoIncrementSeed = 1;
                    oDs.Tables["FILES"].Columns["SL_NO"].AutoIncrementStep = 1;
                    StreamReader reader = new StreamReader(groupsDlg.FileName.ToString());

                    while ((sLine = reader.ReadLine()) != null)
                    {
                        // Blank and whitespace-only lines are ignored entirely and do not advance
                        // iRow.
                        if (sLine.Trim() != null && sLine.Trim() != "")
                        {
                            if (iRow > 1)
                            {
                                DataRow dtRow = oDs.Tables[0].NewRow();
                                DataRow drGenealogy = oDs.Tables[1].NewRow();
                                if (iCount == 1)
                                {
                                    // The first row must name the selected file: the upper-cased
                                    // selected file name has to contain the trimmed line.
                                    // Otherwise the user is asked to retry or cancel, the reader
                                    // is closed, and oDs becomes the caller's DataSet again.
                                    if (!sFileNameWithoutExt.ToUpper().Trim().Contains(sLine.ToString().Trim()))
                                    {
                                        DialogResult result = MessageBox.Show(WMsg.MsgManager.GetMessage("M_3942"), oTools.ApplicationName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                                        oDs = oDsTempAssy;
                                        reader.Close();
                                        // Retry returns 0 so the caller can start again; Cancel
                                        // returns -1.
                                        if (result == System.Windows.Forms.DialogResult.Retry)
                                        {
                                            return 0;
                                        }

                                        else if (result == System.Windows.Forms.DialogResult.Cancel)
                                        {
                                            return -1;
                                        }
                                    }
                                }

                                //Getting actual path for xref with it's version
                                DirectoryInfo diDir = new DirectoryInfo(sPath);
                                // Finds files named like the entry followed by a further
                                // extension, such as bolt.prt.3 and bolt.prt.12 for the entry
                                // bolt.prt.
                                FileInfo[] fiDir = diDir.GetFiles(sLine.Trim() + ".*");
                                int[] iFilenameVersion = new int[fiDir.Length];
                                int iFileVersionCounter = 0;

                                foreach (FileInfo itemfile in fiDir)
                                {
                                    if (fiDir.Length != 0)
                                    {
                                        // Takes the text after the last dot as a version number; a
                                        // non-numeric suffix counts as 0.
                                        bool bFileVersion = int.TryParse(itemfile.Name.Substring(itemfile.Name.LastIndexOf('.') + 1), out iFilenameVersion[iFileVersionCounter]);
                                        if (!bFileVersion)
                                            iFilenameVersion[iFileVersionCounter] = 0;
                                    }
                                    iFileVersionCounter++;
                                }
                                // Picks the highest version. With bolt.prt.3 and bolt.prt.12
                                // present the result is 12, and the path becomes the folder plus
                                // bolt.prt.12. With no match, or only non-numeric suffixes, it
                                // stays 0 and the bare name is used.
                                int iFileFinalVersion = 0;
                                if(iFilenameVersion.Length != 0)
                                iFileFinalVersion = iFilenameVersion[0];
                                for (int i = 1; i < iFilenameVersion.Length; i++)
                                {
                                    if (iFilenameVersion[i] > iFileFinalVersion)
                                        iFileFinalVersion = iFilenameVersion[i];
                                }
                                string sPathWithVersion = string.Empty;
                                if (iFileFinalVersion != 0)
                                    sPathWithVersion = sPath + sLine.Trim() + "." + iFileFinalVersion.ToString();
                                else
                                    sPathWithVersion = sPath + sLine.Trim();
                                //end
                                if (File.Exists(sPathWithVersion))
                                {
                                    // Found on disk: marked readable with its full versioned path.
                                    dtRow["READ_STATUS"] = "1";
                                    dtRow["FILE_PATH"] = sPathWithVersion;
                                }
                                else
                                {
                                    string strExtFileName = Path.GetExtension(sPathWithVersion);

                                    // A missing entry whose name contains Pattern or Group is not
                                    // added at all. The continue also leaves iCount, iRow and
                                    // iPreWsCount untouched, and bSkip sends the following lines
                                    // through the skip branch below.
                                    if (sLine.Trim().Contains("Pattern") || sLine.Trim().Contains("Group"))
                                    {
                                        bSkip = true;
                                        continue;
                                    }

                                    // Other missing entries are still listed, but as unreadable,
                                    // with the bare name as their path.
                                    dtRow["READ_STATUS"] = "0";
                                    dtRow["FILE_PATH"] = sLine.Trim();
                                }

                                dtRow["FILE_NAME"] = sLine.Trim();
                                if (iCount == 1)
                                    dtRow["IS_ROOT"] = 1;
                                else
                                    dtRow["IS_ROOT"] = 0;

                                dtRow["WRENCH_STATUS"] = 0;
                                // The indent is the leading whitespace count minus one, so "
                                // bolt.prt" gives 2. iParent starts as this indent and may be
                                // replaced by a row number below, which is why iIndent keeps the
                                // raw value.
                                iParent = CountWhiteSpace(sLine.TrimEnd()) - 1;
                                iIndent = iParent;

                                // The second row sets the first-level indent. Every later non-root
                                // row at that same indent is flagged first-level.
                                if (iCount == 2)
                                {
                                    iFisrtSl = iParent;
                                }

                                if (iFisrtSl == iParent && iCount != 1)
                                    dtRow["IS_FIRST_LEVEL"] = 1;
                                else
                                    dtRow["IS_FIRST_LEVEL"] = 0;

                                // Defaults for a new row. HAS_CHILD and IS_ASSEMBLY are raised
                                // later when a deeper row follows or when CheckDrawings finds
                                // components.
                                dtRow["MESSAGE"] = "NIL";
                                dtRow["HAS_CHILD"] = 0;
                                dtRow["IS_ASSEMBLY"] = 0;
                                dtRow["IDOC_ID"] = 0;
                                dtRow["REVISION_NO"] = 0;
                                dtRow["REQUIRED"] = 1;

                                // A row whose indent equals the previous one and is 0 matches none
                                // of the branches inside, so it keeps an empty PARENT_FILE.
                                if (!bSkip)
                                {
                                    // Deeper than the previous row: the new row is a child, and
                                    // the depth goes up by one.
                                    if (iParent > iPreWsCount)
                                    {
                                        iLevel++;
                                        // Extension of the last added row, which decides whether
                                        // that row can act as the parent.
                                        string sPrntExt = Path.GetExtension(oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["FILE_NAME"].ToString());
                                        // Only rows below first level get a row number in iParent;
                                        // a first-level row keeps its indent value there.
                                        if (iParent > iFisrtSl)
                                        {
                                            // When the last row is a drawing, export or image file
                                            // (.DRW, .STP, .IGS, .JPEG, .PDF, .DWG, .JPG), it is
                                            // not used as the parent. The new row goes to that
                                            // row's own parent instead, found by name.
                                            if (sPrntExt.ToUpper() == ".DRW" || sPrntExt.ToUpper() == ".STP" || sPrntExt.ToUpper() == ".IGS" || sPrntExt.ToUpper() == ".JPEG"
                                                || sPrntExt.ToUpper() == ".PDF" || sPrntExt.ToUpper() == ".DWG" || sPrntExt.ToUpper() == ".JPG")
                                                Int32.TryParse(oDs.Tables[0].Select("FILE_NAME = '" + oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["PARENT_FILE"].ToString() + "'")[0]["SL_NO"].ToString(), out iParent);
                                            else
                                                iParent = Int32.Parse(oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["SL_NO"].ToString());
                                        }
                                        if (sPrntExt.ToUpper() == ".DRW" || sPrntExt.ToUpper() == ".STP" || sPrntExt.ToUpper() == ".IGS" || sPrntExt.ToUpper() == ".JPEG"
                                                || sPrntExt.ToUpper() == ".PDF" || sPrntExt.ToUpper() == ".DWG" || sPrntExt.ToUpper() == ".JPG")
                                        {
                                            dtRow["PARENT_FILE"] = oDs.Tables[0].Select("FILE_NAME = '" + oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["PARENT_FILE"].ToString() + "'")[0]["FILE_NAME"];
                                        }
                                        else                                            
                                            dtRow["PARENT_FILE"] = oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["FILE_NAME"].ToString();
                                        // The previous row is marked as having children and as an
                                        // assembly, whatever its type.
                                        oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["HAS_CHILD"] = 1;
                                        oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["IS_ASSEMBLY"] = 1;

                                    }
                                    else if (iParent < iPreWsCount)
                                    {
                                        // Shallower than the previous row: the depth is the indent
                                        // halved, so indent 4 gives level 2, and the parent is
                                        // copied from the last row already at that level. If no
                                        // row has that level, the index becomes -1 and the catch
                                        // block ends the read.
                                        iLevel = iParent / 2;
                                        DataRow[] dr1 = oDs.Tables["FILES"].Select("LEVEL = '" + iLevel.ToString() + "'");
                                        dtRow["PARENT_FILE"] = dr1[dr1.Length - 1]["PARENT_FILE"];
                                    }
                                    else if (iParent == iPreWsCount && iParent != 0)
                                    {
                                        // Same non-zero indent as the previous row, so this is a
                                        // sibling. If the previous row is a drawing-type file, the
                                        // parent becomes that row's parent's parent, found through
                                        // two name lookups. Otherwise the previous row's parent
                                        // name is copied and iParent takes the previous row's
                                        // SL_NO.
                                        string sLstExt = Path.GetExtension(oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["FILE_NAME"].ToString());
                                        if (sLstExt.ToUpper() == ".DRW" || sLstExt.ToUpper() == ".STP" || sLstExt.ToUpper() == ".IGS" || sLstExt.ToUpper() == ".JPEG"
                                                || sLstExt.ToUpper() == ".PDF" || sLstExt.ToUpper() == ".DWG" || sLstExt.ToUpper() == ".JPG")
                                        {
                                            string sPrntPrnt = oDs.Tables[0].Select("FILE_NAME =  '" + oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["PARENT_FILE"].ToString() + "'")[0]["PARENT_FILE"].ToString();
                                            Int32.TryParse(oDs.Tables[0].Select("FILE_NAME = '" + sPrntPrnt + "'")[0]["SL_NO"].ToString(), out iParent);
                                            dtRow["PARENT_FILE"] = oDs.Tables[0].Select("FILE_NAME = '" + sPrntPrnt + "'")[0]["FILE_NAME"];
                                        }
                                        else
                                        {
                                            iParent = Int32.Parse(oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["SL_NO"].ToString());
                                            dtRow["PARENT_FILE"] = oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["PARENT_FILE"].ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    // While skipping after a Pattern or Group entry, rows keep the
                                    // current level, get no parent and are flagged first-level.
                                    // Skipping ends at the first row that is shallower than the
                                    // one before it, and that row is itself still handled here.
                                    DataRow[] dr1 = oDs.Tables["FILES"].Select("LEVEL = '" + iLevel.ToString() + "'");
                                    dtRow["IS_FIRST_LEVEL"] = 1;
                                    if (iParent < iPreWsCount)
                                    {
                                        bSkip = false;
                                    }
                                }
                                dtRow["LEVEL"] = iLevel;

                                // A GENEALOGY link is prepared only for rows deeper than first
                                // level, with the child numbered by iCount.
                                if (iParent > iFisrtSl)
                                {
                                    drGenealogy["PARENT_SL_NO"] = iParent;
                                    drGenealogy["CHILD_SL_NO"] = iCount;                                    
                                }
                                // Adding the row assigns its SL_NO, and the last-row lookups for
                                // the next line will see it.
                                oDs.Tables["FILES"].Rows.Add(dtRow);
                                if (drGenealogy["PARENT_SL_NO"] != null && drGenealogy["CHILD_SL_NO"] != null)
                                {
                                    oDs.Tables["GENEALOGY"].Rows.Add(drGenealogy);
                                    drGenealogy["PARENT_SL_NO"] = DBNull.Value;
                                    drGenealogy["CHILD_SL_NO"] = DBNull.Value;
                                }
                                // Each pass copies PART_NO and PART_ID from the caller's SL_NO 1
                                // row onto the new SL_NO 1 row. Both tables must have such a row,
                                // or the lookup throws into the catch block.
                                oDs.Tables["FILES"].Select("SL_NO = '1'")[0]["PART_NO"] = oDsTempAssy.Tables["FILES"].Select("SL_NO = '1'")[0]["PART_NO"].ToString();
                                oDs.Tables["FILES"].Select("SL_NO = '1'")[0]["PART_ID"] = oTools.ConvertToInt(oDsTempAssy.Tables["FILES"].Select("SL_NO = '1'")[0]["PART_ID"].ToString());

                                // Only .PRT and .ASM entries are passed to CheckDrawings, using
                                // the unversioned path. Its FILES rows are treated as extra
                                // components of this row.
                                if (Path.GetExtension(sPath + sLine.Trim()).ToUpper() == ".PRT" || (Path.GetExtension(sPath + sLine.Trim()).ToUpper() == ".ASM"))
                                {
                                    DataSet oDsAssyCompCheck = CheckDrawings(sPath + sLine.Trim().ToString());

                                    if (oDsAssyCompCheck.Tables["FILES"].Rows.Count > 0)
                                    {
                                        dtRow["HAS_CHILD"] = 1;
                                        dtRow["IS_ASSEMBLY"] = 1;
                                        // The row count right after the add, used as this row's
                                        // SL_NO in the lookups below.
                                        Int32 iRowNum = oDs.Tables["FILES"].Rows.Count;
                                        Int32 iCounter = 1;
                                        string sPartNumber = string.Empty; 
                                        Int32 iPartId = 0;
                                        //Passing Assembly Part No and Part Id to children
                                        if (oDsTempAssy.Tables["FILES"].Select("SL_NO = '" + iRowNum.ToString() + "'").Length != 0)
                                        {
                                            // PART_NO and PART_ID come from the caller's row with
                                            // the same SL_NO and are passed on to this row and
                                            // each component below. An empty number or a 0 id is
                                            // not written.
                                            if (oDsTempAssy.Tables["FILES"].Select("SL_NO = '" + iRowNum.ToString() + "'")[0]["PART_NO"] != null || oDsTempAssy.Tables["FILES"].Select("SL_NO = '" + iRowNum.ToString() + "'")[0]["PART_NO"].ToString() != string.Empty)
                                                sPartNumber = oDsTempAssy.Tables["FILES"].Select("SL_NO = '" + iRowNum.ToString() + "'")[0]["PART_NO"].ToString();

                                            if (oDsTempAssy.Tables["FILES"].Select("SL_NO = '" + iRowNum.ToString() + "'")[0]["PART_ID"] != null || oDsTempAssy.Tables["FILES"].Select("SL_NO = '" + iRowNum.ToString() + "'")[0]["PART_ID"].ToString() != string.Empty)
                                                iPartId = oTools.ConvertToInt(oDsTempAssy.Tables["FILES"].Select("SL_NO = '" + iRowNum.ToString() + "'")[0]["PART_ID"].ToString());

                                            if (sPartNumber != string.Empty)
                                                oDs.Tables["FILES"].Select("SL_NO = '" + iRowNum.ToString() + "'")[0]["PART_NO"] = sPartNumber;

                                            if (iPartId != 0)
                                                oDs.Tables["FILES"].Select("SL_NO = '" + iRowNum.ToString() + "'")[0]["PART_ID"] = iPartId;                                    
                                        }
                                        // Reused buffer for GENEALOGY rows, holding the parent
                                        // SL_NO and then the child SL_NO.
                                        object[] oRowArrayCheck = new object[2];
                                        foreach (DataRow rows in oDsAssyCompCheck.Tables["FILES"].Rows)
                                        {
                                            // Components sit one level below this row and are
                                            // numbered on from the last FILES row; after row 7
                                            // they get 8, 9 and 10.
                                            rows["LEVEL"] = iLevel + 1;
                                            rows["SL_NO"] = Int32.Parse(oDs.Tables["FILES"].Rows[oDs.Tables["FILES"].Rows.Count - 1]["SL_NO"].ToString()) + iCounter;
                                            rows["WRENCH_STATUS"] = 0;
                                            rows["IDOC_ID"] = 0;
                                            rows["REVISION_NO"] = 0;
                                            if (sPartNumber != string.Empty)
                                                rows["PART_NO"] = sPartNumber;
                                            if (iPartId != 0)
                                                rows["PART_ID"] = iPartId;
                                            // Under a non-root level, components are linked to
                                            // this row in GENEALOGY; at level 0 they are flagged
                                            // first-level instead.
                                            if (iLevel > 0)
                                            {                                                
                                                oRowArrayCheck[0] = iRowNum;
                                                oRowArrayCheck[1] = rows["SL_NO"].ToString();
                                                oDs.Tables["GENEALOGY"].Rows.Add(oRowArrayCheck);
                                            }
                                            else
                                            {
                                                rows["IS_FIRST_LEVEL"] = 1;
                                            }
                                            iCounter++;
                                        }
                                        // Merge matches the FILES table by name and appends the
                                        // component rows to it.
                                        oDs.Merge(oDsAssyCompCheck.Tables["FILES"]);
                                    }
                                }
                                // The next line's indent is compared against this value. The
                                // indent of this line is stored, even when iParent was replaced
                                // with a row number above.
                                iPreWsCount = iIndent;
                                // iCount advances only for rows that were actually added.
                                iCount++;
                            }
                            iRow++;

                        }
                    }

                    // Commits the built rows before the second pass reads them.
                    oDs.AcceptChanges();
                    // Second pass: oDsNew gets the standard columns plus PARENT_FILE, but no
                    // LEVEL. It receives one row per distinct FILE_NAME and PARENT_FILE pair, in
                    // first-seen order.
                    DataSet oDsNew = new DataSet();
                    string sError2 = string.Empty;
                    MakeXrefDataSet(ref oDsNew, ref sError2);
                    oDsNew.Tables["FILES"].Columns.Add("PARENT_FILE", typeof(string));
                    Int32 iNoOfAssem = 0;
                    Int32 iCounter2 = 1;

                    // Holds the first 22 values of a row, meaning the 21 standard columns and
                    // PARENT_FILE. The columns must stay in the order that MakeXrefDataSet and the
                    // additions above create.
                    object[] oRowArray = new object[22];

                    for (int icnt = 0; icnt < oDs.Tables["FILES"].Rows.Count; icnt++)
                    {
                        DataRow row = oDs.Tables["FILES"].Rows[icnt];

                        if (oDsNew.Tables["FILES"].Select("FILE_NAME = '" + row["FILE_NAME"].ToString().Trim() + "' AND PARENT_FILE = '" + row["PARENT_FILE"].ToString().Trim() + "'").Length < 1)
                        {
                            // QUANTITY is how often the pair occurs in the built table; bolt.prt
                            // listed three times under frame.asm becomes one row with QUANTITY 3.
                            iNoOfAssem = oDs.Tables["FILES"].Select("FILE_NAME = '" + row["FILE_NAME"].ToString().Trim() + "' AND PARENT_FILE = '" + row["PARENT_FILE"].ToString().Trim() + "'").Length;

                            // STEP, IGES and DRW files are always counted once, and so is the
                            // first row.
                            if (Path.GetExtension(row["FILE_NAME"].ToString().Trim().ToUpper()) == ".STP" || Path.GetExtension(row["FILE_NAME"].ToString().Trim().ToUpper()) == ".IGS"
                                || Path.GetExtension(row["FILE_NAME"].ToString().Trim().ToUpper()) == ".DRW")
                                row["QUANTITY"] = 1;
                            else
                                row["QUANTITY"] = iNoOfAssem.ToString();

                            if (icnt == 0)
                                row["QUANTITY"] = 1;

                            // Kept rows are renumbered without gaps. This writes into the built
                            // row before its values are copied.
                            row["SL_NO"] = iCounter2.ToString();
                            for (int index = 0; index < 22; index++)
                                oRowArray[index] = row[index];

                            if (oDsNew.Tables["FILES"].Select("FILE_NAME = '" + row["FILE_NAME"].ToString().Trim() + "' AND PARENT_FILE = '" + row["PARENT_FILE"].ToString().Trim() + "'").Length < 1)
                                oDsNew.Tables["FILES"].Rows.Add(oRowArray);

                            iCounter2++;
                        }
                    }

                    // Rebuilds GENEALOGY from names: each non-first-level row with a parent is
                    // linked to the first row carrying the parent's name. A parent name missing
                    // from oDsNew throws into the catch block. The root has no parent and is
                    // passed over.
                    DataRow[] drChild = oDsNew.Tables["FILES"].Select("IS_FIRST_LEVEL = 0");
                    foreach (DataRow rows in drChild)
                    {
                        object[] oChildRowArray = new object[2];
                        if (rows["PARENT_FILE"].ToString() != null && rows["PARENT_FILE"].ToString() != "")
                        {
                            oChildRowArray[0] = oDsNew.Tables["FILES"].Select("FILE_NAME = '" + rows["PARENT_FILE"] + "'")[0]["SL_NO"].ToString();
                            oChildRowArray[1] = rows["SL_NO"].ToString();
                            oDsNew.Tables["GENEALOGY"].Rows.Add(oChildRowArray);
                        }
                    }
                    drChild = oDsNew.Tables["FILES"].Select();
                    //Additional columns to handle multiple occurance of same component
                    oDsNew.Tables["FILES"].Columns.Add("PARENT_NO", typeof(Int32));

                    foreach (DataRow rows in drChild)
                    {
                        DataRow[] drPArr = oDsNew.Tables["FILES"].Select("FILE_NAME = '" + rows["PARENT_FILE"] + "'");
                        if (drPArr.Length != 0)
                        {
                            string sParentSlNO = Convert.ToString(drPArr[0]["SL_NO"]);
                            oDsNew.Tables["FILES"].Select("SL_NO = '" + rows["SL_NO"].ToString() + "'")[0]["PARENT_NO"] = sParentSlNO;
                        }
                    }
                    reader.Close();
                    oDsNew.Tables["Files"].Columns.Remove("PARENT_NO");
                    // An empty MATERIAL column is added last for the caller.
                    oDsNew.Tables["FILES"].Columns.Add("MATERIAL", typeof(string));                      // Added column MATERIAL to oDsNew.Tables["FILES"]
                    // The caller receives the deduplicated DataSet through the ref parameter.
                    oDs = oDsNew;

                }
                else if (dlgResult == DialogResult.Cancel)
                {
                    return 0;
                }
                // Also reached after the listing has been read in full.
                return 1;
            }
            catch
            {
                // Any failure shows message M_1009 and hands back the caller's original DataSet.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1009"));
                oDs = oDsTempAssy;
                return -1;
            }
        }

        /// <summary>
        /// Counts the white space charecters at line start.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private int CountWhiteSpace(string value)
        {
            Int32 iCountSpace = 0;
            string sTemp = value;

            // Counts from the start and stops at the first non-whitespace character. Tabs count
            // like spaces, so "\t bolt" gives 2, an empty string gives 0, and an all-whitespace
            // string gives its full length.
            for (Int32 index = 0; index < sTemp.Length; index++)
            {
                char ch = sTemp[index];
                if (char.IsWhiteSpace(ch))
                {
                    iCountSpace++;
                }
                else
                {
                    break;
                }
            }
            return iCountSpace;
        }

        /// <summary>
        /// Makes the xref data set.
        /// </summary>
        /// <param name="rDSXrefs">The r DS xrefs.</param>
        /// <param name="rsErr">The rs err.</param>
        private void MakeXrefDataSet(ref System.Data.DataSet rDSXrefs, ref string rsErr)
        {
            try
            {
                // The referenced DataSet is replaced, not cleared, so a caller holding the old
                // instance, such as oDsTempAssy, keeps it unchanged.
                rDSXrefs = null;
                rDSXrefs = new System.Data.DataSet();
                System.Data.DataTable dt1 = rDSXrefs.Tables.Add("FILES");
                // Column order matters: ReadXrefsFromNotepad copies rows by index 0 to 21, which
                // covers these 21 columns plus the PARENT_FILE it appends.
                dt1.Columns.Add("SL_NO", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("READ_STATUS", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("FILE_NAME", System.Type.GetType("System.String"));
                dt1.Columns.Add("FILE_PATH", System.Type.GetType("System.String"));
                dt1.Columns.Add("PART_ID", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("PART_NO", System.Type.GetType("System.String"));
                // QUANTITY is a double, so the count strings written later are converted on
                // assignment.
                dt1.Columns.Add("QUANTITY", System.Type.GetType("System.Double"));
                dt1.Columns.Add("IS_ROOT", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("WRENCH_STATUS", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("IS_FIRST_LEVEL", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("MESSAGE", System.Type.GetType("System.String"));
                dt1.Columns.Add("HAS_CHILD", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("IDOC_ID", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("REVISION_NO", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("REQUIRED", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("WF_TEAM_ID", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("WF_TEAM_NAME", System.Type.GetType("System.String"));
                dt1.Columns.Add("COUT_BY", System.Type.GetType("System.String"));
                dt1.Columns.Add("IS_ASSEMBLY", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("IS_DEPENDENT", System.Type.GetType("System.Int32"));
                dt1.Columns.Add("REV_SERIES_ID", System.Type.GetType("System.Int32"));

                //Meta Info Genealogy
                System.Data.DataTable dt2 = rDSXrefs.Tables.Add("GENEALOGY");
                // Each GENEALOGY row links two FILES rows by SL_NO, parent first.
                dt2.Columns.Add("PARENT_SL_NO", System.Type.GetType("System.Int32"));
                dt2.Columns.Add("CHILD_SL_NO", System.Type.GetType("System.Int32"));
                // Both tables start with no pending changes.
                rDSXrefs.AcceptChanges();

            }
            catch (System.Exception exp)
            {
                // On failure the error text goes back through rsErr and the method does not throw,
                // so the DataSet may be only partly built.
                rsErr = WMsg.MsgManager.GetMessage("M_5901") + exp.Message;
            }
        }
        #endregion


    }



}
