/*
 * Builds a display-ready cross-reference table named XREFVIEW inside the caller's DataSet from its
 * FILES and GENEALOGY tables. Each row gets its own SL_NO, a PARENT_SL_NO pointing at another
 * XREFVIEW row, and a LEVEL_NUMBER for tree depth. Rows are added in a fixed order: the root file,
 * then first-level children of the root, then one row per GENEALOGY link, then a pass that
 * re-parents links whose parent row did not yet exist. As rows are made, parent/child file-name
 * pairs are recorded in the static table Tools.oDtCircularRef, and CheckCyclicRefExist walks those
 * pairs upward to set CIRCULAR_REF, reporting through the form fields loopctr and isCirRefFound,
 * which each caller resets after reading. A checkbox handler toggles READ_STATUS on the selected
 * tree node.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Net.Security;
using System.Security.Authentication;

using FileManager;
using Workflow;
using Utilities;
using CreatePS;
using Lassalle.Flow;

using Shared;
using System.Resources;

#endregion

namespace Document
{
    public partial class frmReferenceHandler : Form
    {
        #region Private Methods
        /// <summary>
        /// Returns 1 when the view is built and -1 on failure; when a step throws, the error is
        /// shown and logged, and rows already appended to XREFVIEW stay in rDsXrefs. CHILD_SL_NO in
        /// each view row holds a FILES SL_NO, while PARENT_SL_NO holds the SL_NO of another
        /// XREFVIEW row, so the two columns use different numbering even though the root row sets
        /// both to 1.
        /// </summary>
        private int CreateXrefViewTable(ref DataSet rDsXrefs)
        {
            // Tools.oDtCircularRef is static and persists across calls, so its MAIN and CHILDXREF
            // columns are added only the first time, and pairs recorded in earlier runs are still
            // present here; nothing in this method clears them.
            if(!Tools.oDtCircularRef.Columns.Contains("MAIN"))
            Tools.oDtCircularRef.Columns.Add("MAIN", typeof(string));
            if(!Tools.oDtCircularRef.Columns.Contains("CHILDXREF"))
            Tools.oDtCircularRef.Columns.Add("CHILDXREF", typeof(string));
            DataTable dtXrefs = null;

            DataRow drXrefs = null;
            // iSLNo hands out XREFVIEW SL_NO values in creation order, so when a root row exists
            // it takes SL_NO 1, which is the value the first-level rows use as their PARENT_SL_NO.
            int iSLNo = 1;
            int iChildSlNo = 0;

            try
            {
 

                // Document columns such as DOC_NO, DOC_DESC and SHEET_NO are copied into every
                // view row later, so FILES is given them through AddDocumentDetailsToDataset
                // before any row is built.
                if (!rDsXrefs.Tables["FILES"].Columns.Contains("DOC_NO"))
                    AddDocumentDetailsToDataset(ref rDsXrefs);

                if (rDsXrefs == null || rDsXrefs.Tables.Count == 0)
                    return -1;

                // An existing XREFVIEW keeps its schema and rows; the new rows are appended after
                // them, with SL_NO numbering starting again at 1.
                if (!rDsXrefs.Tables.Contains("XREFVIEW"))
                {
                    dtXrefs = rDsXrefs.Tables.Add("XREFVIEW");
                    // Flag and id columns are typed int, so values read from FILES as text are
                    // converted before being stored; name, path, message and sheet-size columns
                    // stay strings.
                    dtXrefs.Columns.Add("SL_NO", typeof(int));
                    dtXrefs.Columns.Add("PARENT_SL_NO", typeof(int));
                    dtXrefs.Columns.Add("CHILD_SL_NO", typeof(int));
                    dtXrefs.Columns.Add("READ_STATUS", typeof(int));
                    dtXrefs.Columns.Add("FILE_NAME", typeof(string));
                    dtXrefs.Columns.Add("FILE_PATH", typeof(string));
                    dtXrefs.Columns.Add("PART_ID", typeof(int));
                    dtXrefs.Columns.Add("PART_NO", typeof(string));
                    dtXrefs.Columns.Add("GENO_NAME", typeof(string));
                    dtXrefs.Columns.Add("GENO_KEY", typeof(int));
                    dtXrefs.Columns.Add("DOC_NO", typeof(string));
                    dtXrefs.Columns.Add("DOC_DESC", typeof(string));
                    dtXrefs.Columns.Add("SHEET_NO", typeof(string));
                    dtXrefs.Columns.Add("NO_OF_SHEETS", typeof(int));
                    dtXrefs.Columns.Add("SHEET_SIZE_ID", typeof(string));
                    dtXrefs.Columns.Add("SHEET_SIZE", typeof(string));
                    dtXrefs.Columns.Add("REV_SERIES_ID", typeof(int));
                    dtXrefs.Columns.Add("QUANTITY", typeof(int));
                    dtXrefs.Columns.Add("IS_ROOT", typeof(int));
                    dtXrefs.Columns.Add("IS_DEPENDENT", typeof(int));
                    dtXrefs.Columns.Add("WRENCH_STATUS", typeof(int));
                    dtXrefs.Columns.Add("CHECK_IN", typeof(int));
                    dtXrefs.Columns.Add("REPLACE", typeof(int));
                    dtXrefs.Columns.Add("IS_FIRST_LEVEL", typeof(int));
                    dtXrefs.Columns.Add("MESSAGE", typeof(string));
                    dtXrefs.Columns.Add("HAS_CHILD", typeof(int));
                    dtXrefs.Columns.Add("IDOC_ID", typeof(int));
                    dtXrefs.Columns.Add("MATERIAL", typeof(string));
                    dtXrefs.Columns.Add("REVISION_NO", typeof(int));
                    dtXrefs.Columns.Add("REQUIRED", typeof(int));
                    dtXrefs.Columns.Add("WF_TEAM_ID", typeof(int));
                    dtXrefs.Columns.Add("WF_TEAM_NAME", typeof(string));
                    dtXrefs.Columns.Add("COUT_BY", typeof(string));
                    dtXrefs.Columns.Add("CIRCULAR_REF", typeof(int));
                    dtXrefs.Columns.Add("IS_ASSEMBLY", typeof(int));
                    dtXrefs.Columns.Add("LEVEL_NUMBER", typeof(int));
                    dtXrefs.Columns.Add("FILE_ICONS", typeof(string));
                    dtXrefs.Columns.Add("IS_COUT", typeof(int));
                    rDsXrefs.AcceptChanges();
                }

                DataRow[] drChild = null;
                // Only the first FILES row with IS_ROOT = 1 becomes the root row; any further root
                // rows are ignored.
                drChild = rDsXrefs.Tables["FILES"].Select(" IS_ROOT = 1 ");

                if (drChild.Length != 0)
                {
                    drXrefs = rDsXrefs.Tables["XREFVIEW"].NewRow();
                    drXrefs["SL_NO"] = iSLNo++;
                    drXrefs["PARENT_SL_NO"] = 1;    // main file(1000)
                    drXrefs["CHILD_SL_NO"] = 1; // main file(1000)
                    drXrefs["FILE_NAME"] = drChild[0]["FILE_NAME"].ToString();
                    drXrefs["FILE_PATH"] = drChild[0]["FILE_PATH"].ToString();
                    drXrefs["IS_ROOT"] = 1;
                    // IS_DEPENDENT is read with TryParse, so an empty or non-numeric value becomes
                    // 0, whereas the Convert.ToInt32 calls below throw on an empty string and send
                    // the whole build to the catch block, so those columns must hold numbers.
                    int tempVal = 0;
                    Int32.TryParse(drChild[0]["IS_DEPENDENT"].ToString(), out tempVal);
                    drXrefs["IS_DEPENDENT"] = tempVal;
                    drXrefs["LEVEL_NUMBER"] = 0;
                    drXrefs["WRENCH_STATUS"] = Convert.ToInt32(drChild[0]["WRENCH_STATUS"].ToString());
                    drXrefs["IS_FIRST_LEVEL"] = Convert.ToInt32(drChild[0]["IS_FIRST_LEVEL"].ToString());
                    drXrefs["MESSAGE"] = drChild[0]["MESSAGE"].ToString();
                    drXrefs["READ_STATUS"] = Convert.ToInt32(drChild[0]["READ_STATUS"].ToString());
                    drXrefs["HAS_CHILD"] = Convert.ToInt32(drChild[0]["HAS_CHILD"].ToString());
                    drXrefs["IDOC_ID"] = Convert.ToInt32(drChild[0]["IDOC_ID"].ToString());
                    drXrefs["REVISION_NO"] = Convert.ToInt32(drChild[0]["REVISION_NO"].ToString());
                    drXrefs["COUT_BY"] = drChild[0]["COUT_BY"].ToString();
                    // The icon key is a pseudo-extension: a non-blank COUT_BY gives
                    // ".CHECKOUTICON"; otherwise a file with a path gets its upper-cased
                    // extension, so "bracket.sldprt" gives ".SLDPRT"; a row with an empty
                    // FILE_PATH gets ".UNKNOWN" whatever its name.
                    if (drXrefs["COUT_BY"].ToString().Trim().Length > 0)
                    {
                        drXrefs["FILE_ICONS"] = ".CHECKOUTICON";
                    }
                    else if (drXrefs["FILE_PATH"].ToString().Length > 0)
                        drXrefs["FILE_ICONS"] = Path.GetExtension(drXrefs["FILE_NAME"].ToString()).Trim().ToUpper();
                    else
                        drXrefs["FILE_ICONS"] = ".UNKNOWN";

                    // When FILES holds no team for the file, the form's current team id and name
                    // are used instead.
                    if (drChild[0]["WF_TEAM_ID"].ToString() != string.Empty)
                    {
                        drXrefs["WF_TEAM_ID"] = Convert.ToInt32(drChild[0]["WF_TEAM_ID"].ToString());
                        drXrefs["WF_TEAM_NAME"] = drChild[0]["WF_TEAM_NAME"].ToString();
                    }
                    else
                    {
                        drXrefs["WF_TEAM_ID"] = this.iWFteamId;
                        drXrefs["WF_TEAM_NAME"] = this.sWfTeamName;
                    }

                    // Part columns are optional in FILES; empty PART_ID or QUANTITY values leave
                    // the view cells DBNull rather than failing a conversion.
                    if (drChild[0].Table.Columns.Contains("PART_ID"))
                    {
                        if (drChild[0]["PART_ID"].ToString() != string.Empty)
                            drXrefs["PART_ID"] = Convert.ToInt32(drChild[0]["PART_ID"].ToString());
                        drXrefs["PART_NO"] = drChild[0]["PART_NO"].ToString();
                        if (drChild[0]["QUANTITY"].ToString() != string.Empty)
                            drXrefs["QUANTITY"] = Convert.ToInt32(drChild[0]["QUANTITY"].ToString());
                    }
                    drXrefs["REQUIRED"] = Convert.ToInt32(drChild[0]["REQUIRED"].ToString());

                    // A DBNull cell becomes an empty string through ToString, so a missing or
                    // blank IS_ASSEMBLY value falls to the else branch and becomes 0.
                    if (drChild[0].Table.Columns.Contains("IS_ASSEMBLY") && drChild[0]["IS_ASSEMBLY"] != null
                         && drChild[0]["IS_ASSEMBLY"].ToString() != string.Empty)
                    {
                        drXrefs["IS_ASSEMBLY"] = Convert.ToInt32(drChild[0]["IS_ASSEMBLY"].ToString());
                    }
                    else
                    {
                        drXrefs["IS_ASSEMBLY"] = 0;
                    }

                    drXrefs["REPLACE"] = 0;

                    // Both names are looked up in the form's oDsXrefs rather than the rDsXrefs
                    // argument. For the root row, PARENT_SL_NO and CHILD_SL_NO are both 1, so both
                    // lookups hit the same FILES row, the names match, and the cycle check is
                    // skipped, leaving CIRCULAR_REF at 0. Indexing [0] needs a FILES row with
                    // SL_NO 1; without one, the exception ends the build through the catch block.
                    string sRootFile_1000 = this.oDsXrefs.Tables["FILES"].Select("SL_NO = " +
                                                    Convert.ToInt32(drXrefs["PARENT_SL_NO"].ToString()).ToString())[0]["FILE_NAME"].ToString();

                    string sChildFile_1000 = this.oDsXrefs.Tables["FILES"].Select("SL_NO = " +
                                                    Convert.ToInt32(drXrefs["CHILD_SL_NO"].ToString()).ToString())[0]["FILE_NAME"].ToString();
                    drXrefs["CIRCULAR_REF"] = 0;

                    if (sRootFile_1000 != sChildFile_1000)
                    {
                        int status = 0;
                        // CheckCyclicRefExist reports through the isCirRefFound field, and that
                        // field is what gets stored. loopctr and isCirRefFound are then set back
                        // to 0 because both are form fields that persist; without the reset, the
                        // next row would inherit a flag of 1 and a call count that moves it toward
                        // the 1000-call cutoff.
                        status = CheckCyclicRefExist(sChildFile_1000, sRootFile_1000);
                        drXrefs["CIRCULAR_REF"] = isCirRefFound;
                        if (loopctr > 0)
                            loopctr = 0;
                        isCirRefFound = 0;
                    }
                    // The row is committed here, before the document fields below are filled in;
                    // those later edits are committed by the next AcceptChanges on the dataset.
                    rDsXrefs.Tables["XREFVIEW"].Rows.Add(drXrefs);
                    rDsXrefs.AcceptChanges();
                    
                    // The root pair compares the main-file name from txtMainFilename with the root
                    // row's file name case-insensitively, unlike the pairs recorded for the other
                    // rows.
                    string sMain = Path.GetFileName(txtMainFilename.Text);
                    string sChildFile = Path.GetFileName(drXrefs["FILE_PATH"].ToString());
                    
                    if (sMain.ToUpper() != sChildFile.ToUpper())
                    {   
                        // The Select keeps the same MAIN/CHILDXREF pair from being stored twice;
                        // names pass through oTools.CompileSQL before going into the quoted filter
                        // text.
                        if (Tools.oDtCircularRef.Select("MAIN = '" + oTools.CompileSQL(sMain) + "' and "+
                                " CHILDXREF = '" + oTools.CompileSQL(sChildFile) +"'").Length == 0)
                          {                          
                            DataRow dr = Tools.oDtCircularRef.NewRow();
                            dr["MAIN"] = sMain;
                            dr["CHILDXREF"] = sChildFile;
                            Tools.oDtCircularRef.Rows.Add(dr);
                            Tools.oDtCircularRef.AcceptChanges();
                          }
                    } 
                    

                    // These document values are provisional: the refresh pass near the end of the
                    // method overwrites DOC_NO, DOC_DESC, SHEET_NO, NO_OF_SHEETS, GENO_NAME,
                    // GENO_KEY, SHEET_SIZE and SHEET_SIZE_ID from the matching FILES row.
                    drXrefs["DOC_NO"] = drChild[0]["DOC_NO"].ToString();
                    drXrefs["DOC_DESC"] = drChild[0]["DOC_DESC"].ToString();
                    drXrefs["GENO_NAME"] = drChild[0]["GENO_NAME"].ToString();
                    // An empty GENO_KEY leaves the cell DBNull; a non-empty value must parse as an
                    // int, or the build ends in the catch block.
                    if (drChild[0]["GENO_KEY"].ToString() != null && drChild[0]["GENO_KEY"].ToString() != "")
                        drXrefs["GENO_KEY"] = int.Parse(drChild[0]["GENO_KEY"].ToString());

                    if (drChild[0]["SHEET_NO"].ToString() != null && drChild[0]["SHEET_NO"].ToString() != "")
                        drXrefs["SHEET_NO"] = drChild[0]["SHEET_NO"].ToString();
                    drXrefs["SHEET_SIZE"] = drChild[0]["SHEET_SIZE"].ToString();
                    if (rDsXrefs.Tables["FILES"].Columns.Contains("SHEET_SIZE_ID"))
                        drXrefs["SHEET_SIZE_ID"] = drChild[0]["SHEET_SIZE_ID"].ToString();
                    if (drChild[0]["NO_OF_SHEETS"].ToString() != null && drChild[0]["NO_OF_SHEETS"].ToString() != "")
                        drXrefs["NO_OF_SHEETS"] = int.Parse(drChild[0]["NO_OF_SHEETS"].ToString());

                }

                drChild = null;

                //First level for main file child
                //The modified logic of finding the cyclic reference is not applicable for first level child of main file
                //ie. For instance, Assy1(main file) -> Child1 -> Assy1(Child1 -> Assy1)
                drChild = rDsXrefs.Tables["FILES"].Select("IS_FIRST_LEVEL = 1 ");
                if (drChild.Length != 0)
                {
                    foreach (DataRow dr in drChild)
                    {
                        // Each row here hangs directly under the root view row with PARENT_SL_NO 1
                        // and LEVEL_NUMBER 1, and takes the next SL_NO in sequence.
                        drXrefs = rDsXrefs.Tables["XREFVIEW"].NewRow();
                        drXrefs["SL_NO"] = iSLNo++;
                        drXrefs["PARENT_SL_NO"] = 1;    // main file(1000)
                        // CHILD_SL_NO keeps the FILES SL_NO, which the FILES lookups and the
                        // GENEALOGY parent search below rely on.
                        drXrefs["CHILD_SL_NO"] = Convert.ToInt32(dr["SL_NO"].ToString());
                        drXrefs["FILE_NAME"] = dr["FILE_NAME"].ToString();
                        drXrefs["FILE_PATH"] = dr["FILE_PATH"].ToString();
                        drXrefs["IS_ROOT"] = 0;
                        int tempVal = 0;
                        Int32.TryParse(dr["IS_DEPENDENT"].ToString(), out tempVal);
                        drXrefs["IS_DEPENDENT"] = tempVal;
                        drXrefs["LEVEL_NUMBER"] = 1;
                        drXrefs["WRENCH_STATUS"] = Convert.ToInt32(dr["WRENCH_STATUS"].ToString());
                        drXrefs["IS_FIRST_LEVEL"] = Convert.ToInt32(dr["IS_FIRST_LEVEL"].ToString());
                        drXrefs["MESSAGE"] = dr["MESSAGE"].ToString();
                        drXrefs["READ_STATUS"] = Convert.ToInt32(dr["READ_STATUS"].ToString());
                        drXrefs["HAS_CHILD"] = Convert.ToInt32(dr["HAS_CHILD"].ToString());
                        drXrefs["IDOC_ID"] = Convert.ToInt32(dr["IDOC_ID"].ToString());
                        drXrefs["REVISION_NO"] = Convert.ToInt32(dr["REVISION_NO"].ToString());
                        drXrefs["COUT_BY"] = dr["COUT_BY"].ToString();
                        if (drXrefs["COUT_BY"].ToString().Trim().Length > 0)
                        {
                            drXrefs["FILE_ICONS"] = ".CHECKOUTICON";
                        }
                        else if (drXrefs["FILE_PATH"].ToString().Length > 0)
                            drXrefs["FILE_ICONS"] = Path.GetExtension(drXrefs["FILE_NAME"].ToString()).Trim().ToUpper();
                        else
                            drXrefs["FILE_ICONS"] = ".UNKNOWN";

                        if (drChild[0].Table.Columns.Contains("PART_ID"))
                        {
                            if (dr["PART_ID"].ToString() != string.Empty)
                                drXrefs["PART_ID"] = Convert.ToInt32(dr["PART_ID"].ToString());
                            drXrefs["PART_NO"] = dr["PART_NO"].ToString();
                            if (dr["QUANTITY"].ToString() != string.Empty)
                                drXrefs["QUANTITY"] = Convert.ToInt32(dr["QUANTITY"].ToString());
                        }
                        drXrefs["REQUIRED"] = Convert.ToInt32(dr["REQUIRED"].ToString());
                        if (dr["WF_TEAM_ID"].ToString() != string.Empty)
                        {
                            drXrefs["WF_TEAM_ID"] = Convert.ToInt32(dr["WF_TEAM_ID"].ToString());
                            drXrefs["WF_TEAM_NAME"] = dr["WF_TEAM_NAME"].ToString();
                        }
                        else
                        {
                            drXrefs["WF_TEAM_ID"] = this.iWFteamId;
                            drXrefs["WF_TEAM_NAME"] = this.sWfTeamName;
                        }
                        if (dr.Table.Columns.Contains("IS_ASSEMBLY") && dr["IS_ASSEMBLY"] != null
                             && dr["IS_ASSEMBLY"].ToString() != string.Empty)
                            drXrefs["IS_ASSEMBLY"] = Convert.ToInt32(dr["IS_ASSEMBLY"].ToString());
                        else
                            drXrefs["IS_ASSEMBLY"] = 0;
                        drXrefs["REPLACE"] = 0;


                        // For these rows PARENT_SL_NO is 1, so the parent name comes from FILES
                        // SL_NO 1, the root file.
                        string sRootFile_1000 = this.oDsXrefs.Tables["FILES"].Select("SL_NO = " +
                                                         Convert.ToInt32(drXrefs["PARENT_SL_NO"].ToString()).ToString())[0]["FILE_NAME"].ToString();

                        string sChildFile_1000 = this.oDsXrefs.Tables["FILES"].Select("SL_NO = " +
                                                        Convert.ToInt32(drXrefs["CHILD_SL_NO"].ToString()).ToString())[0]["FILE_NAME"].ToString();
                        drXrefs["CIRCULAR_REF"] = 0;
                        // When the names differ, the recorded pairs are walked upward from the
                        // root's name, looking for this child; when they match, the row is flagged
                        // only if its IS_FIRST_LEVEL parses to 1.
                        if (sRootFile_1000 != sChildFile_1000)
                        {
                            int status = 0;
                            status = CheckCyclicRefExist(sChildFile_1000, sRootFile_1000);
                            drXrefs["CIRCULAR_REF"] = isCirRefFound;
                            if (loopctr > 0)
                                loopctr = 0;
                            isCirRefFound = 0;
                        }
                        //First level for main file child
                        //The modified logic of finding the cyclic reference is not applicable for first level child of main file
                        //ie. For instance, Assy1(main file) -> Child1 -> Assy1(Child1 -> Assy1)
                        else if(sRootFile_1000.Equals( sChildFile_1000))
                        {
                            int iIsFirstLevel = 0;
                            Int32.TryParse(dr["IS_FIRST_LEVEL"].ToString(), out iIsFirstLevel);
                            if(iIsFirstLevel == 1)
                            {
                                drXrefs["CIRCULAR_REF"] = 1;
                            }
                        }
                        rDsXrefs.Tables["XREFVIEW"].Rows.Add(drXrefs);
                        rDsXrefs.AcceptChanges();

                       // The pair is recorded only after this row's check, so each check sees only
                       // pairs from rows built before it, and later rows find this link when they
                       // walk upward; pairs with identical names are never recorded.
                       string sMainFile = sRootFile_1000;
                       string sMainChildFile = sChildFile_1000;
                       if (sMainFile != sMainChildFile)
                       {                       
                           if (Tools.oDtCircularRef.Select("MAIN = '" + oTools.CompileSQL(sMainFile) +
                               "' and  CHILDXREF = '" + oTools.CompileSQL(sMainChildFile) + "'").Length == 0)
                           {
                               DataRow dr1 = Tools.oDtCircularRef.NewRow();
                               dr1["MAIN"] = sMainFile;
                               dr1["CHILDXREF"] = sMainChildFile;
                               Tools.oDtCircularRef.Rows.Add(dr1);
                               Tools.oDtCircularRef.AcceptChanges();
                           }
                       }
                        drXrefs["DOC_NO"] = dr["DOC_NO"].ToString();
                        drXrefs["DOC_DESC"] = dr["DOC_DESC"].ToString();
                        drXrefs["GENO_NAME"] = dr["GENO_NAME"].ToString();
                        if (dr["GENO_KEY"].ToString() != null && dr["GENO_KEY"].ToString() != "")
                            drXrefs["GENO_KEY"] = int.Parse(dr["GENO_KEY"].ToString());

                        if (dr["SHEET_NO"].ToString() != null && dr["SHEET_NO"].ToString() != "")
                            drXrefs["SHEET_NO"] = dr["SHEET_NO"].ToString();
                        drXrefs["SHEET_SIZE"] = dr["SHEET_SIZE"].ToString();
                        if (rDsXrefs.Tables["FILES"].Columns.Contains("SHEET_SIZE_ID"))
                            drXrefs["SHEET_SIZE_ID"] = drChild[0]["SHEET_SIZE_ID"].ToString();
                        if (dr["NO_OF_SHEETS"].ToString() != null && dr["NO_OF_SHEETS"].ToString() != "")
                            drXrefs["NO_OF_SHEETS"] = int.Parse(dr["NO_OF_SHEETS"].ToString());
                    }
                }

                drChild = null;

                #region BUILDING TREE

                drChild = null;
                DataRow[] drParent = null;

                //To put parent child(tree structure) relationship.. in last iteration id will 
                //be at the highest level of tree structure
                DataSet rDsGenea = new DataSet();
                // rDsGenea holds only the GENEALOGY links whose parent row was not yet in XREFVIEW
                // when met. Clone copies the schema without rows, and the extra SL_NO column
                // stores the view SL_NO of the row waiting for its parent.
                rDsGenea.Tables.Add(rDsXrefs.Tables["GENEALOGY"].Clone());
                rDsGenea.AcceptChanges();
                rDsGenea.Tables["GENEALOGY"].Columns.Add("SL_NO", typeof(int));
                rDsGenea.AcceptChanges();
                DataRow dr2 = null;

                //i is SL_NO
                //iiii is the level of the parent
                int i = 0, iiii = 0;

                // GENEALOGY rows are processed in table order, so a link's parent is found only if
                // a view row with that FILES SL_NO as CHILD_SL_NO was added already, either by the
                // root and first-level blocks or by an earlier link.
                if (rDsXrefs.Tables["GENEALOGY"].Rows.Count > 0)
                {
                    foreach (DataRow dr in rDsXrefs.Tables["GENEALOGY"].Rows)
                    {
                        // A link whose child is not in FILES creates no row and consumes no SL_NO.
                        drChild = rDsXrefs.Tables["FILES"].Select("SL_NO = " + Convert.ToInt32(dr["CHILD_SL_NO"].ToString()).ToString());
                        if (drChild.Length != 0)
                        {
                            drXrefs = rDsXrefs.Tables["XREFVIEW"].NewRow();
                            iiii = 0;
                            i = iSLNo++;
                            drXrefs["SL_NO"] = i;

                            // The parent search takes the first view row for that FILES SL_NO, so
                            // a file appearing under several parents has its children attached to
                            // its earliest row. For example, link parent 5 child 9, with view row
                            // SL_NO 3 holding CHILD_SL_NO 5 at level 1, gives a new row with
                            // PARENT_SL_NO 3 and LEVEL_NUMBER 2.
                            drParent = rDsXrefs.Tables["XREFVIEW"].Select("CHILD_SL_NO=" + Convert.ToInt32(dr["PARENT_SL_NO"].ToString()).ToString());
                            if (drParent.Length != 0)
                            {
                                drXrefs["PARENT_SL_NO"] = Convert.ToInt32(drParent[0]["SL_NO"].ToString());
                                Int32.TryParse(drParent[0]["LEVEL_NUMBER"].ToString(), out iiii);
                            }
                            else
                            {
                                //ADD TO genea..parent is corrected later
                                try
                                {
                                    // A deferred row keeps PARENT_SL_NO as DBNull and gets
                                    // LEVEL_NUMBER 1 for now; if recording it in rDsGenea fails,
                                    // the error is dropped and the row stays that way.
                                    dr2 = rDsGenea.Tables["GENEALOGY"].NewRow();
                                    dr2["CHILD_SL_NO"] = Convert.ToInt32(dr["CHILD_SL_NO"].ToString());
                                    dr2["PARENT_SL_NO"] = Convert.ToInt32(
                                        dr["PARENT_SL_NO"].ToString());
                                    dr2["SL_NO"] = i;
                                    rDsGenea.Tables["GENEALOGY"].Rows.Add(dr2);
                                    rDsGenea.AcceptChanges();
                                }
                                catch { }
                            }
                            drXrefs["CHILD_SL_NO"] = Convert.ToInt32(dr["CHILD_SL_NO"].ToString());
                            drXrefs["FILE_NAME"] = drChild[0]["FILE_NAME"].ToString();

                            drXrefs["FILE_PATH"] = drChild[0]["FILE_PATH"].ToString();
                            drXrefs["IS_ROOT"] = 0;
                            int tempVal = 0;
                            Int32.TryParse(drChild[0]["IS_DEPENDENT"].ToString(), out tempVal);
                            drXrefs["IS_DEPENDENT"] = tempVal;
                            // iiii stays 0 when no parent was found, so such a row starts at level
                            // 1.
                            drXrefs["LEVEL_NUMBER"] = iiii + 1;

                            drXrefs["WRENCH_STATUS"] = Convert.ToInt32(drChild[0]["WRENCH_STATUS"].ToString());
                            drXrefs["IS_FIRST_LEVEL"] = Convert.ToInt32(drChild[0]["IS_FIRST_LEVEL"].ToString());
                            drXrefs["MESSAGE"] = drChild[0]["MESSAGE"].ToString();
                            drXrefs["READ_STATUS"] = Convert.ToInt32(drChild[0]["READ_STATUS"].ToString());
                            drXrefs["HAS_CHILD"] = Convert.ToInt32(drChild[0]["HAS_CHILD"].ToString());
                            drXrefs["IDOC_ID"] = Convert.ToInt32(drChild[0]["IDOC_ID"].ToString());
                            drXrefs["REVISION_NO"] = Convert.ToInt32(drChild[0]["REVISION_NO"].ToString());
                            drXrefs["COUT_BY"] = drChild[0]["COUT_BY"].ToString();
                            if (drXrefs["COUT_BY"].ToString().Trim().Length > 0)
                            {
                                drXrefs["FILE_ICONS"] = ".CHECKOUTICON";
                            }
                            else if (drXrefs["FILE_PATH"].ToString().Length > 0)
                                drXrefs["FILE_ICONS"] = Path.GetExtension(drXrefs["FILE_NAME"].ToString()).Trim().ToUpper();
                            else
                                drXrefs["FILE_ICONS"] = ".UNKNOWN";

                            if (drChild[0].Table.Columns.Contains("PART_ID"))
                            {
                                if (drChild[0]["PART_ID"].ToString() != string.Empty)
                                    drXrefs["PART_ID"] = Convert.ToInt32(drChild[0]["PART_ID"].ToString());
                                drXrefs["PART_NO"] = Convert.ToString(drChild[0]["PART_NO"].ToString());
                                if (drChild[0]["QUANTITY"].ToString() != string.Empty)
                                    drXrefs["QUANTITY"] = Convert.ToInt32(drChild[0]["QUANTITY"].ToString());
                            }

                            drXrefs["REQUIRED"] = Convert.ToInt32(drChild[0]["REQUIRED"].ToString());
                            if (drChild[0]["WF_TEAM_ID"].ToString() != string.Empty)
                            {
                                drXrefs["WF_TEAM_ID"] = Convert.ToInt32(drChild[0]["WF_TEAM_ID"].ToString());
                                drXrefs["WF_TEAM_NAME"] = drChild[0]["WF_TEAM_NAME"].ToString();
                            }
                            else
                            {
                                drXrefs["WF_TEAM_ID"] = this.iWFteamId;
                                drXrefs["WF_TEAM_NAME"] = this.sWfTeamName;
                            }

                            if (drChild[0].Table.Columns.Contains("IS_ASSEMBLY") && drChild[0]["IS_ASSEMBLY"] != null
                                 && drChild[0]["IS_ASSEMBLY"].ToString() != string.Empty)
                                drXrefs["IS_ASSEMBLY"] = Convert.ToInt32(drChild[0]["IS_ASSEMBLY"].ToString());
                            else
                                drXrefs["IS_ASSEMBLY"] = 0;

                            drXrefs["REPLACE"] = 0;

                            // A deferred row has an empty PARENT_SL_NO, so TryParse fails and
                            // iCheck stays at or below 0. The row then gets no cycle check and
                            // records no file pair; only rows linked to a parent here take part in
                            // circular-reference detection.
                            int iCheck = -1;
                            Int32.TryParse(drXrefs["PARENT_SL_NO"].ToString(), out iCheck);

                            if (iCheck > 0)
                            {
                                // The parent name comes from the GENEALOGY link's FILES SL_NO, not
                                // from the view row's PARENT_SL_NO, because the latter numbers
                                // XREFVIEW rows. As with first-level rows, the check runs before
                                // the pair is recorded.
                                string sRootFile_lvl = this.oDsXrefs.Tables["FILES"].Select("SL_NO = " +
                                               Convert.ToInt32(dr["PARENT_SL_NO"].ToString()).ToString())[0]["FILE_NAME"].ToString();

                                string sChildFile_lvl = this.oDsXrefs.Tables["FILES"].Select("SL_NO = " +
                                                Convert.ToInt32(drXrefs["CHILD_SL_NO"].ToString()).ToString())[0]["FILE_NAME"].ToString();
                                drXrefs["CIRCULAR_REF"] = 0;
                                if (sRootFile_lvl != sChildFile_lvl)
                                {
                                    int status = 0;                                    
                                        status = CheckCyclicRefExist(sChildFile_lvl, sRootFile_lvl );
                                        drXrefs["CIRCULAR_REF"] = isCirRefFound;
                                        if (loopctr > 0)
                                            loopctr = 0;
                                        isCirRefFound = 0;                                                                       
                                }
                                string sMain = sRootFile_lvl;

                                string sChildFile = sChildFile_lvl;
                                if (sMain != sChildFile)
                                {
                                    if (Tools.oDtCircularRef.Select("MAIN = '" + oTools.CompileSQL(sMain) + "' and " +
                                        " CHILDXREF = '" + oTools.CompileSQL(sChildFile) + "'").Length == 0)
                                    {                                       
                                        DataRow dr1 = Tools.oDtCircularRef.NewRow();
                                        dr1["MAIN"] = sMain;
                                        dr1["CHILDXREF"] = sChildFile;
                                        Tools.oDtCircularRef.Rows.Add(dr1);
                                        Tools.oDtCircularRef.AcceptChanges();
                                    }
                                }
                            }

                            drXrefs["DOC_NO"] = drChild[0]["DOC_NO"].ToString();
                            drXrefs["DOC_DESC"] = drChild[0]["DOC_DESC"].ToString();
                            drXrefs["GENO_NAME"] = drChild[0]["GENO_NAME"].ToString();
                            if (drChild[0]["GENO_KEY"].ToString() != null && drChild[0]["GENO_KEY"].ToString() != "")
                                drXrefs["GENO_KEY"] = int.Parse(drChild[0]["GENO_KEY"].ToString());

                            if (drChild[0]["SHEET_NO"].ToString() != null && drChild[0]["SHEET_NO"].ToString() != "")
                                drXrefs["SHEET_NO"] = drChild[0]["SHEET_NO"].ToString();
                            drXrefs["SHEET_SIZE"] = drChild[0]["SHEET_SIZE"].ToString();
                            if (rDsXrefs.Tables["FILES"].Columns.Contains("SHEET_SIZE_ID"))
                                drXrefs["SHEET_SIZE_ID"] = drChild[0]["SHEET_SIZE_ID"].ToString();
                            if (drChild[0]["NO_OF_SHEETS"].ToString() != null && drChild[0]["NO_OF_SHEETS"].ToString() != "")
                                drXrefs["NO_OF_SHEETS"] = int.Parse(drChild[0]["NO_OF_SHEETS"].ToString());
                            // Unlike the root and first-level rows, this row is added only after
                            // all its fields are set.
                            rDsXrefs.Tables["XREFVIEW"].Rows.Add(drXrefs);
                            rDsXrefs.AcceptChanges();
                        }

                    }
                }
                drChild = null;

                //Loop to add LEVEL_NUMBER column for child.. correcting parent  
                DataRow[] drRow = null;
                // This second pass runs after every link has its row. For each deferred link it
                // looks up the parent view row again and, if one is found, writes that row's SL_NO
                // and its level plus one into the waiting row. A parent still missing leaves the
                // row unparented at level 1. A parent that was itself deferred contributes
                // whatever level it has at that moment, which depends on whether its own entry
                // came earlier in rDsGenea.
                if (rDsGenea.Tables["GENEALOGY"].Rows.Count > 0)
                {
                    foreach (DataRow dr in rDsGenea.Tables["GENEALOGY"].Rows)
                    {
                        drChild = rDsXrefs.Tables["FILES"].Select("SL_NO = " + Convert.ToInt32(dr["CHILD_SL_NO"].ToString()).ToString());
                        if (drChild.Length != 0)
                        {
                            drParent = rDsXrefs.Tables["XREFVIEW"].Select("CHILD_SL_NO=" + Convert.ToInt32(dr["PARENT_SL_NO"].ToString()).ToString());
                            if (drParent.Length != 0)
                            {
                                // The waiting row is found by the view SL_NO saved when it was
                                // deferred, since its CHILD_SL_NO can appear in more than one view
                                // row.
                                drRow = rDsXrefs.Tables["XREFVIEW"].Select("SL_NO=" + Convert.ToInt32(dr["SL_NO"].ToString()).ToString());
                                if (drRow.Length != 0)
                                {
                                    drRow[0]["PARENT_SL_NO"] = Convert.ToInt32(drParent[0]["SL_NO"].ToString());
                                    Int32.TryParse(drParent[0]["LEVEL_NUMBER"].ToString(), out iiii);
                                    drRow[0]["LEVEL_NUMBER"] = iiii + 1;
                                }
                            }
                            rDsXrefs.AcceptChanges();
                        }
                    }
                }
                rDsXrefs.AcceptChanges();
                drChild = null;
                // Rows whose file name ends in .asm, .sldasm or .iam are set to IS_ASSEMBLY 1
                // whatever FILES said. The LIKE match follows the DataSet's CaseSensitive setting,
                // which is false unless changed, so ".ASM" matches too. This pass never clears a 1
                // set earlier.
                drChild = rDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME LIKE '%.asm' OR FILE_NAME LIKE '%.sldasm' OR FILE_NAME LIKE '%.iam' ");
                if (drChild.Length != 0)
                {
                    foreach (DataRow dr in drChild)
                    {
                        dr["IS_ASSEMBLY"] = 1;
                    }
                }
                rDsXrefs.AcceptChanges();
                #endregion

                //Update FOR NO_OF_SHEETS columns 
                DataRow[] drRows = null;
                // In this final refresh, each view row's document, sheet, genealogy and revision
                // fields are copied raw from its FILES row, DBNull included, replacing what was
                // set earlier. REV_SERIES_ID is filled only here, so FILES must have that column
                // or the build fails into the catch block.
                foreach (DataRow dr in rDsXrefs.Tables["XREFVIEW"].Rows)
                {
                    drRows = rDsXrefs.Tables["FILES"].Select("SL_NO = " + Convert.ToInt32(dr["CHILD_SL_NO"].ToString()).ToString());
                    if (drRows.Length != 0)
                    {
                        dr["DOC_NO"] = drRows[0]["DOC_NO"];
                        dr["DOC_DESC"] = drRows[0]["DOC_DESC"];
                        dr["SHEET_NO"] = drRows[0]["SHEET_NO"];
                        dr["NO_OF_SHEETS"] = drRows[0]["NO_OF_SHEETS"];
                        dr["GENO_NAME"] = drRows[0]["GENO_NAME"];
                        dr["GENO_KEY"] = drRows[0]["GENO_KEY"];
                        dr["SHEET_SIZE"] = drRows[0]["SHEET_SIZE"];
                        if (rDsXrefs.Tables["FILES"].Columns.Contains("SHEET_SIZE_ID"))
                            dr["SHEET_SIZE_ID"] = drRows[0]["SHEET_SIZE_ID"].ToString();
                        dr["REV_SERIES_ID"] = drRows[0]["REV_SERIES_ID"];
                        dr["REVISION_NO"] = drRows[0]["REVISION_NO"];
                    }
                }

                // IS_COUT is 1 only when COUT_BY is non-blank and the icon is ".CHECKOUTICON";
                // rows built above get that icon exactly when COUT_BY is non-blank, so the two
                // tests agree for them.
                for (int iRow = 0; iRow < rDsXrefs.Tables["XREFVIEW"].Rows.Count; iRow++)
                {
                    if (rDsXrefs.Tables["XREFVIEW"].Rows[iRow]["COUT_BY"].ToString().Trim().Length > 0 &&
                        rDsXrefs.Tables["XREFVIEW"].Rows[iRow]["FILE_ICONS"].ToString() == ".CHECKOUTICON")
                    {
                        rDsXrefs.Tables["XREFVIEW"].Rows[iRow]["IS_COUT"] = 1;
                    }
                    else
                    {
                        rDsXrefs.Tables["XREFVIEW"].Rows[iRow]["IS_COUT"] = 0;
                    }
                }
                return 1;
            }
            catch (System.Exception sysexp)
            {
                // Any exception in the build lands here: the message is shown, logging is
                // attempted with its own failure ignored, and the caller gets -1.
                MessageBox.Show(sysexp.Message, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

               

                try
                {
                    oTools.ErrorLog(sysexp.ToString(), sysexp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Searches the recorded MAIN/CHILDXREF pairs for a path from sMainFile up to sChildFile.
        /// It finds every MAIN that lists the current file as CHILDXREF and recurses from each,
        /// returning 1 and setting isCirRefFound when one of them is sChildFile. With pairs (A,B)
        /// and (B,C), checking child A under C finds B as C's parent, recurses from B, finds A and
        /// reports the loop A to B to C to A.
        /// </summary>
        private int CheckCyclicRefExist(string sChildFile, string sMainFile)
        {          
            // loopctr counts calls since the caller's last reset, not depth, because it is never
            // decremented. Once 1000 calls have been made, the search stops and reports a circular
            // reference, which also ends walks around loops of pairs that do not involve
            // sChildFile.
            if (loopctr >= 1000)
            {
                isCirRefFound = 1;
                return isCirRefFound;
            }
            loopctr++;
            int status = 0;
            string sMain = string.Empty;
            string sChef = string.Empty;
            try
            {

                // If oDtCircularRef has no rows, the loop below does not run and 0, meaning no
                // cycle, is returned.
                sMain = sMainFile;
                // The loop body runs a single pass: it looks up the recorded parents of sMain once,
                // checks each of them and searches each one recursively.
                for (int i = 0, iMax = Tools.oDtCircularRef.Rows.Count; i < iMax; i++)
                {
                    DataRow[] dr = Tools.oDtCircularRef.Select("CHILDXREF = '" + oTools.CompileSQL(sMain) + "'");

                    if (dr.Length != 0)
                    {
                        foreach (DataRow item in dr)
                        {
                            // sMain is overwritten with each parent in turn; the matches were
                            // already selected, so this only changes which name the comparison and
                            // the recursion use.
                            sMain = item["MAIN"].ToString();
                            if (sMain == sChildFile)
                            {
                                status = 1;
                                isCirRefFound = 1;
                                return status;
                            }
                            // A 1 from any deeper call, including the 1000-call cutoff, is passed
                            // straight up.
                            status = CheckCyclicRefExist(sChildFile, sMain);
                            if (status == 1)
                            {
                                isCirRefFound = 1;
                                return status;
                            }
                        }                       
                    }
                    break;
                }
                return status;
            }
            catch
            {
                // Exceptions during the walk are swallowed, and the status reached so far,
                // normally 0, is returned.
                return status;
            }
        }

        /// <summary>
        /// Checkbox handler: flips READ_STATUS of the first selected node in xtlXrefs, turning 1
        /// into 0 and any other value into 1, then calls EndCurrentEdit to finish the edit. Only
        /// the first node of a multiple selection changes, and errors are shown and logged as in
        /// CreateXrefViewTable.
        /// </summary>
        private void rpiFileExists_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (xtlXrefs.Selection.Count > 0)
                {
                    xtlXrefs.Selection[0]["READ_STATUS"] = Convert.ToInt32(xtlXrefs.Selection[0]["READ_STATUS"]) == 1 ? 0 : 1;
                    xtlXrefs.EndCurrentEdit();
                }
            }
            catch (System.Exception sysexp)
            {
                MessageBox.Show(sysexp.Message, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(sysexp.ToString(), sysexp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}
