/*
 * Turns a rule table and a set of candidate values into SQL SELECT statements that look up
 * existing document records, one statement per value row and one per subfolder. Each rule row
 * names an object, a property in double angle brackets and a connector. The method maps each
 * object and property pair to a column test, chains the tests in rule order, and then groups them
 * at AND connectors inside a WHERE clause. Every statement starts from the same document, file and
 * genealogy joins, and adds project security, customer and workflow joins when the rules or
 * settings call for them. The rule table is rewritten and committed in place before any statement
 * is built, and oTools supplies value preparation, the security settings and the error log.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace Document
{
    public partial class frmBulkAttachSpector : Form
    {
        /// <summary>
        /// Builds one SQL query per supplied property value row, then one per subfolder in ofolder,
        /// from the matching rules in oDsADNumbering. Queries are written into sSql in that order.
        /// Returns 1 if at least one query was built and -1 otherwise; sErr holds the message of
        /// the last item that failed.
        /// </summary>
        private int AdvancedAutoLinkFiles(DataSet oDsPropertyValue, DirectoryInfo[] ofolder, DirectoryInfo dInfo, ref string[] sSql, ref string sErr)
        {

            // oPropName holds the rule's property with percent signs removed and is the key the
            // switch statements match on. oAttrVal holds the VALUE column of the current value row
            // after it has passed through oTools.CompileSQL.
            string oPropName = string.Empty; // Doc attr name
            string oAttrVal = string.Empty; // Glbal value
            bool oStartWith = false;
            bool oEndWith = false;

            // oSrcVar holds the current subfolder's text after oTools.CompileSQL and is what every
            // rule is tested against in the subfolder loop. oStrRep holds the FILE_NAME column of
            // the current value row, and only the File Name rules read it.
            string oSrcVar = string.Empty;
            string oStrRep = string.Empty;
            // oRetIndex first counts slots and then serves as the write position in sSql. Both
            // loops share it, so the subfolder queries land directly after the value row queries.
            int oRetIndex = 0;

            // TargetFile stays -1 until one item finishes its try block, and it is the value the
            // method returns.
            int TargetFile = -1;
            // oFName holds the rule's OBJECT text. It is compared with exact, case-sensitive
            // strings, so a rule whose object matches none of the branches adds neither a
            // condition nor its connector.
            string oFName = string.Empty;
            string sade = string.Empty;
            // sCond is used twice. Inside the rule loop it holds the single condition being added,
            // and after the loop it holds the trimmed WHERE text.
            string sCond = string.Empty;

            // The method returns -1 before sSql is allocated when dInfo is null, or when ofile and
            // ofolder are both null. In that case the caller's array and sErr are left as they
            // were.
            if (dInfo == null)
                return -1;
            else if (ofile == null && ofolder == null)
                return -1;

            // The array gets one slot per file plus one per subfolder of dInfo. Only items that
            // build without an exception fill a slot, so slots at the end can stay null.
            oRetIndex = dInfo.GetFiles().Length;
            // Example: a folder with 3 files and 2 subfolders gives 5 slots. The size comes from
            // dInfo's contents, but the loops write one slot per value row and one per entry of
            // ofolder. If those together exceed the slot count, the assignment for the extra item
            // throws, and that item goes through the catch path and sets sErr.
            oRetIndex += dInfo.GetDirectories().Length;
            // Because sSql is passed by reference, this allocation replaces whatever array the
            // caller passed in.
            sSql = new string[oRetIndex];
            // From here on oRetIndex is the next free slot, not a count of files.
            oRetIndex = 0;

            // A bare AND connector becomes "|AND|" so that it can serve as the split marker when
            // the WHERE clause is grouped. A value that is already "|AND|" no longer equals "AND",
            // so running this again leaves the rows unchanged.
            foreach (DataRow oDR in oDsADNumbering.Tables[0].Rows)
            {
                // The match is exact, so "and" in lower case or with surrounding spaces is left as
                // it is and never becomes a group boundary. A DBNull connector reads as an empty
                // string here.
                if (oDR["CONDITION"].ToString() == "AND")
                    oDR["CONDITION"] = "|" + oDR["CONDITION"]?.ToString() + "|";
            }
            // This commits the rewritten CONDITION values, so the table no longer reports them as
            // pending changes.
            oDsADNumbering.AcceptChanges();

            // WkTask and WkFlow are declared once for the whole method rather than once per item.
            // Whenever any rule targets Workflow, the join block reassigns WkTask for every item
            // before it is appended. When no rule does, WkTask is never assigned and stays empty.
            string WkTask = string.Empty, WkFlow = string.Empty;
            // Of these per-item fragments, CustName is the only one read after the rule loop,
            // where a non-empty value adds the customer join.
            string ClDocNo = string.Empty, CrCategory = string.Empty, CrRefno = string.Empty, CrStatus = string.Empty,
                CreatedBy = string.Empty, CustName = string.Empty, CnRefNo = string.Empty, CnStatus = string.Empty,
                DocDesc = string.Empty, DocGene = string.Empty, DocNo = string.Empty, FileName = string.Empty,
                LifeCycleStatus = string.Empty, PartColbPartNo = string.Empty, PartCreatedBy = string.Empty, PartSource = string.Empty,
                PartDesc = string.Empty, PartGene = string.Empty, PartNo = string.Empty, PartStatus = string.Empty, PartRelby = string.Empty, PartRevNo = string.Empty,
                ProjeDesc = string.Empty, ProjeId = string.Empty, ProjeShortDesc = string.Empty, RevNo = string.Empty,
                SheetNo = string.Empty, SheetSize = string.Empty, VendDocNo = string.Empty, TaskName = string.Empty, TaskClDocNo = string.Empty, TaskFileName = string.Empty, TaskRevNo = string.Empty;

            // sADDVal collects each matched rule as its condition followed by that rule's
            // connector, in rule order. A rule's connector therefore links it to the next matched
            // rule. Example: rule A with "|AND|" followed by rule B with "OR" gives text of the
            // form " A |AND| B OR" before trimming.
            string sADDVal = string.Empty;
            // Each property value row produces one query. It uses VALUE for most rules and
            // FILE_NAME for the File Name rules.
            foreach (DataRow oDrPropertyValue in oDsPropertyValue.Tables[0].Rows)
            {
                // Every per-item fragment is reset here so that joins and conditions from the
                // previous item are not carried over.
                ClDocNo = string.Empty;
                CrCategory = string.Empty;
                CrRefno = string.Empty;
                CrStatus = string.Empty;
                CreatedBy = string.Empty;
                CustName = string.Empty;
                CnRefNo = string.Empty;
                CnStatus = string.Empty;
                DocDesc = string.Empty;
                DocGene = string.Empty;
                DocNo = string.Empty;
                FileName = string.Empty;
                LifeCycleStatus = string.Empty;
                PartColbPartNo = string.Empty;
                PartCreatedBy = string.Empty;
                PartSource = string.Empty;
                PartDesc = string.Empty;
                PartGene = string.Empty;
                PartNo = string.Empty;
                PartStatus = string.Empty;
                PartRelby = string.Empty;
                PartRevNo = string.Empty;
                ProjeDesc = string.Empty;
                ProjeId = string.Empty;
                ProjeShortDesc = string.Empty;
                RevNo = string.Empty;
                SheetNo = string.Empty;
                SheetSize = string.Empty;
                VendDocNo = string.Empty;
                TaskName = string.Empty;
                TaskClDocNo = string.Empty;
                TaskFileName = string.Empty;
                TaskRevNo = string.Empty;
                // Clearing sADDVal is what keeps one item's conditions out of the next item's
                // WHERE clause.
                sADDVal = string.Empty;
                // If any rule fails, the whole item is skipped: its slot is not used and oRetIndex
                // does not advance.
                try
                {                    
                    // Rules are read in the table's row order for every item, so reordering the
                    // rule rows changes which conditions share a group. A property that matches no
                    // case label in its object's switch adds nothing, including its connector.
                    foreach (DataRow oDrRep in oDsADNumbering.Tables[0].Rows)
                    {
                        // A rule with an empty property or object aborts this item through the
                        // catch below, not the whole method.
                        if (oDrRep["OBJECT_PROPERTIES"] == DBNull.Value || oDrRep["OBJECT_PROPERTIES"].ToString().Length <= 0)
                        {
                            // Both checks throw the same message, so sErr cannot tell an empty
                            // property from an empty object.
                            throw new Exception("Invalid property specified in the logic.");
                        }
                        else if (oDrRep["OBJECT"] == DBNull.Value || oDrRep["OBJECT"].ToString().Length <= 0)
                        {
                            throw new Exception("Invalid property specified in the logic.");
                        }
                        else
                        {
                            // Percent signs are stripped so that the name matches the case labels.
                            // The flags record whether a marker was at the front or the back.
                            if (oDrRep["OBJECT_PROPERTIES"].ToString().Contains("%"))
                            {                                
                                // Replace removes every percent sign wherever it sits. For
                                // example, "%<<Part number>>%" becomes "<<Part number>>" and sets
                                // both flags to true.
                                oPropName = oDrRep["OBJECT_PROPERTIES"].ToString().Replace("%", "");
                                oStartWith = oDrRep["OBJECT_PROPERTIES"].ToString().StartsWith("%");
                                oEndWith = oDrRep["OBJECT_PROPERTIES"].ToString().EndsWith("%");
                            }
                            else
                                oPropName = oDrRep["OBJECT_PROPERTIES"].ToString();
                            oFName = oDrRep["OBJECT"].ToString();
                            if (oFName == "Document")
                            { 
                                // Only the File Name case uses oStrRep; every other Document case
                                // compares against VALUE.
                                oStrRep = oTools.CompileSQL(oDrPropertyValue["FILE_NAME"].ToString());
                                oAttrVal = oTools.CompileSQL(oDrPropertyValue["VALUE"].ToString());

                                // Of the Document cases, only Customer Name requests a join beyond
                                // the base FROM list.
                                switch (oPropName)
                                {
                                    case "<<Client document number>>":
                                        sCond = " DOC_INFO.CLIENT_DOC_NO ='" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    // The same label also appears under Part, where it tests
                                    // PM.CREATED_BY instead. The OBJECT column therefore decides
                                    // whose creator is compared.
                                    case "<<Created By>>":
                                        sCond = " DOC_INFO.CREATED_BY= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Customer Name>>":                                        
                                        // CustName works only as a flag here: a non-empty value
                                        // causes the customer join to be appended once after all
                                        // rules are read.
                                        if (CustName == string.Empty)
                                            CustName = " INNER JOIN CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE ";
                                        // The customer join is INNER. For this item, documents
                                        // with no project, or whose project customer has no
                                        // CUSTOMER_MSTR row, are dropped from the result.
                                        sCond = " CUSTOMER_MSTR.NAME= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Document description>>":
                                        sCond = " DOC_DESCRIPTION= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Document Genealogy>>":
                                        // Document Genealogy and Part genealogy produce the same
                                        // test on GENEALOGY_STRING.
                                        sCond = " GENEALOGY_STRING= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Document Number>>":
                                        sCond = " DOC_INFO.DOC_NO= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<File Name>>":
                                        // This matches on FILE_NAME, not VALUE. The stored
                                        // original file name is compared with the name of the
                                        // supplied file.
                                        sCond = " FILE_INDEX.ORIGINAL_F_NAME= N'" + oStrRep + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Lifecycle Status>>":
                                        sCond = " LCS_CODE= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Internal Revision Number>>":
                                        // Internal Revision Number compares REV_NO_VALUE, the
                                        // column the query also returns as OLD_USER_REV_NO.
                                        sCond = " DOC_INFO.REV_NO_VALUE= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Sheet Number>>":
                                        sCond = " DOC_INFO.SHEET_NO= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Sheet Size>>":
                                        // Sheet Size is compared with the description in
                                        // DOC_SIZE_MSTR, reached through the document's SHEET_SIZE
                                        // code. A document without a matching size row has a null
                                        // description and fails this test.
                                        sCond = " DSM.SHT_DESC= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Vendor document number>>":
                                        sCond = " DOC_INFO.VENDOR_DOC_NO= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Project")
                            {
                                // The Project, Part, Change Request, Change Note and Workflow
                                // branches prepare only VALUE. FILE_NAME is read only in the
                                // Document and Task branches.
                                oAttrVal = oTools.CompileSQL(oDrPropertyValue["VALUE"].ToString());

                                switch (oPropName)
                                {
                                    case "<<Project Description>>":
                                        sCond = " ORDER_DESCRIPTION= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Project ID>>":
                                        sCond = " ORDER_NO= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Project Short description>>":
                                        sCond = " ORDER_SHORT_DESCRIPTION= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Part")
                            {
                                oAttrVal = oTools.CompileSQL(oDrPropertyValue["VALUE"].ToString());

                                // Part rules test columns reached through the left joins from
                                // PART_DOCUMENTS, so each result row pairs a document with one
                                // linked part. A document passes when one linked part meets all
                                // the part tests together. A document with no linked part has
                                // nulls in the PM columns and fails the equality tests on them.
                                switch (oPropName)
                                {
                                    case "<<Collaborator Part number>>":
                                        sCond = " CLBTR_PART_NO= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Created By>>":
                                        sCond = " PM.CREATED_BY= N'" + oAttrVal + "'  ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Source>>":
                                        // Source is compared with SM.SOURCE_CODE, which is found
                                        // through PM.SOURCE_ID, not with a column of the part
                                        // record itself.
                                        sCond = " SM.SOURCE_CODE= N'" + oAttrVal + "'  ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Part description>>":
                                        sCond = " PART_DESC= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Part genealogy>>":
                                        sCond = " GENEALOGY_STRING= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Part number>>":
                                        sCond = " PART_NO= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Part status>>":
                                        // The supplied value is ignored. Any part whose status is
                                        // 0 to 3 passes this rule.
                                        sCond = " PART_STATUS IN(0,1,2,3)";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Released by>>":
                                        // Released by reads PM.RELEASED_BY, so like Part's Created
                                        // By it tests the part record and not the document.
                                        sCond = " PM.RELEASED_BY= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Revision number>>":
                                        // The revision tested here is the external number from
                                        // REV_SERIES_DTL_MSTR, joined on the part's internal
                                        // revision, not the document's revision.
                                        sCond = " RSH.EXTERNAL_REV_NO = N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Change Request")
                            {
                                // Change Request rules read CM and CCM, which are reached through
                                // the CR_OBJECTS left join. A document with no linked change
                                // request has nulls there and fails these tests, because every
                                // status text maps to a number.
                                oAttrVal = oTools.CompileSQL(oDrPropertyValue["VALUE"].ToString());

                                switch (oPropName)
                                {
                                    case "<<CR Reference number>>":
                                        // CrRefno is built from literal text, so the length check
                                        // after it always passes.
                                        CrRefno = " CR_REF_NO= N'" + oAttrVal + "' ";
                                        if (CrRefno.Length > 0) sADDVal = sADDVal + " " + CrRefno + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<CR category>>":
                                        // The category is compared through CR_MST and
                                        // CR_CATEGORY_MSTR, so only documents linked to a change
                                        // request whose category description matches can pass.
                                        sCond = " CCM.CATEGORY_DESCR= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<CR Status>>":
                                        // Status text is compared in upper case, so "Open" and
                                        // "OPEN" both map to 0. Any text not listed maps to status
                                        // 8. Every branch sets CrStatus, so the length check below
                                        // is always true.
                                        if (oAttrVal.ToUpper() == "ACTION PENDING" || oAttrVal.ToUpper() == "ACTION_PENDING")
                                            CrStatus = " CM.STATUS=0";
                                        else if (oAttrVal.ToUpper() == "OPEN")
                                            CrStatus = " CM.STATUS=0";
                                        else if (oAttrVal.ToUpper() == "WORK IN PROGRESS")
                                            CrStatus = " CM.STATUS=1";
                                        else if (oAttrVal.ToUpper() == "APPROVED")
                                            CrStatus = " CM.STATUS=2";
                                        else if (oAttrVal.ToUpper() == "REJECTED")
                                            CrStatus = " CM.STATUS=3";
                                        else
                                            CrStatus = " CM.STATUS=8";

                                        if (CrStatus.Length > 0) sADDVal = sADDVal + " " + CrStatus + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Workflow")
                            {
                                // Workflow conditions refer to the SD and RH aliases, which exist
                                // only in the workflow joins. Those joins are added for every item
                                // whenever any rule row has OBJECT 'Workflow', so the aliases are
                                // present whenever one of these cases is reached.
                                oAttrVal = oTools.CompileSQL(oDrPropertyValue["VALUE"].ToString());

                                switch (oPropName)
                                {
                                    case "<<Current stage>>":
                                        // WkFlow only carries the condition text into sADDVal and
                                        // is not read after this case.
                                        WkFlow = " SD.STAGE_NAME= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + WkFlow + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Current stage user>>":
                                        // This condition text is kept in WkTask, which the join
                                        // block below overwrites. That block runs whenever a
                                        // Workflow rule exists, which is the only way this case
                                        // can be reached.
                                        WkTask = " RH.SENT_TO= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + WkTask + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Task")
                            {
                                // Task rules test WBS_DETAILS through WBS_OBJECTS with OBJECT_TYPE
                                // 0, so only documents linked to a task can pass them.
                                oStrRep = oTools.CompileSQL(oDrPropertyValue["FILE_NAME"].ToString());
                                oAttrVal = oTools.CompileSQL(oDrPropertyValue["VALUE"].ToString());

                                switch (oPropName)
                                {
                                    case "<<Task Name>>":
                                        // A document linked to several tasks gets one row per
                                        // task, so it passes if any one task has this name.
                                        // DISTINCT then collapses the rows that come out
                                        // identical.
                                        TaskName = " TASK_NAME= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + TaskName + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Client Document Number>>":
                                        // This is the task's client document number in WD. It is
                                        // separate from DOC_INFO.CLIENT_DOC_NO, which the Document
                                        // rule of the same name tests.
                                        TaskClDocNo = " WD.CLIENT_DOC_NO= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + TaskClDocNo + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<File Name>>":
                                        // Task File Name builds exactly the same test as Document
                                        // File Name, so choosing Task here does not change the
                                        // column that is compared.
                                        TaskFileName = " FILE_INDEX.ORIGINAL_F_NAME= N'" + oStrRep + "' ";
                                        sADDVal = sADDVal + " " + TaskFileName + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Revision Number>>":
                                        // The task revision is converted to text so that it can be
                                        // compared with the string value.
                                        TaskRevNo = " CONVERT(VARCHAR,WD.TASK_REVNO)= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + TaskRevNo + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Change Note")
                            {
                                oAttrVal = oTools.CompileSQL(oDrPropertyValue["VALUE"].ToString());

                                switch (oPropName)
                                {
                                    case "<<CN Reference Number>>":
                                        // Change Note rules rely on the DCN_OBJECTS and DCN_MST
                                        // left joins. For a document with no linked change note,
                                        // DM.STATUS is null, so no status test passes.
                                        CnRefNo = " DCN_REF_NO= N'" + oAttrVal + "' ";
                                        sADDVal = sADDVal + " " + CnRefNo + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<CN Status>>":
                                        // The change note mapping matches the change request
                                        // mapping except for two points: unknown text maps to 9,
                                        // and "ACTION_PENDING" with an underscore is not
                                        // recognised.
                                        if (oAttrVal.ToUpper() == "ACTION PENDING")
                                            CnStatus = " DM.STATUS =0 ";
                                        else if (oAttrVal.ToUpper() == "OPEN")
                                            CnStatus = " DM.STATUS =0 ";
                                        else if (oAttrVal.ToUpper() == "WORK IN PROGRESS")
                                            CnStatus = " DM.STATUS =1";
                                        else if (oAttrVal.ToUpper() == "APPROVED")
                                            CnStatus = " DM.STATUS =2";
                                        else if (oAttrVal.ToUpper() == "REJECTED")
                                            CnStatus = " DM.STATUS =3";
                                        else
                                            CnStatus = " DM.STATUS =9";

                                        // Example: the value "Rejected" becomes " DM.STATUS =3",
                                        // and the value "Closed" becomes " DM.STATUS =9".
                                        if (CnStatus.Length > 0) sADDVal = sADDVal + " " + CnStatus + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                        }
                    }

                    // DISTINCT removes duplicates, since the LEFT JOINs to parts, change notes,
                    // change requests and tasks can return one document several times.
                    // REPLACE_FILE_NAME is dInfo's text, a backslash and VALUE, so with folder
                    // C:\In and value a.dwg it becomes C:\In\a.dwg.
                    sSql[oRetIndex] = " SELECT DISTINCT 1 as SELECT_REPLACE, N'" + oTools.CompileSQL(dInfo.ToString().Trim()) + "\\" + oTools.CompileSQL(oDrPropertyValue["VALUE"].ToString().Trim()) + "' AS REPLACE_FILE_NAME , N'" + oTools.CompileSQL(oDrPropertyValue["VALUE"].ToString().Trim()) + "' AS MATCH_ASSO_FILE," +
     "DOC_INFO.IDOC_ID," +
     "DOC_INFO.CLIENT_DOC_NO, " +
     "DOC_INFO.CREATED_BY, " +
     "DOC_DESCRIPTION, " +
     "DOC_INFO.DOC_NO, " +
     "DOC_STATUS, " +
     "FILE_INDEX.ORIGINAL_F_NAME, " +
     "LCS_CODE, " +
     "DOC_INFO.REV_SERIES_ID, " +
     "FILE_INDEX.DOC_TYPE, " +
     "DOC_INFO.SHEET_NO, " +
     "DOC_INFO.VERSION_NO, " +
     "DOC_INFO.REV_NO_INDEX, " +
     "DOC_INFO.INT_REV_NO, " +
     "REV_NO_VALUE, " +
     "DOC_INFO.SHEET_NO, " +
     "SHEET_SIZE, " +
     "DOC_INFO.VENDOR_DOC_NO, '' as REPLACE_COMMENT," +
     "REV_NO_INDEX AS OLD_USER_REV_INDEX, " +
     "REV_NO_VALUE AS OLD_USER_REV_NO, " +
     "DOC_INFO.FILE_COMPOSITION, " +
     "DOC_INFO.GENO_KEY, " +
     "DOC_INFO.IS_PUBLISHED, " +
     "FILE_INDEX.FILE_TYPE, " +
     "FILE_INDEX.IS_ENCRYPTED, " +
     "DOC_INFO.FILE_ID " +
     "FROM DOC_INFO " +
" INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID " +
" INNER JOIN GENEALOGY ON GENEALOGY.GENO_KEY=DOC_INFO.GENO_KEY " +
" LEFT JOIN DOC_SIZE_MSTR DSM ON DSM.SHT_SIZE=DOC_INFO.SHEET_SIZE " +
" LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID=DOC_INFO.ORDER_ID " +
" LEFT OUTER JOIN PART_DOCUMENTS PD ON PD.IDOC_ID = DOC_INFO.IDOC_ID " +
" LEFT JOIN PART_MASTER PM ON PD.PART_ID=PM.PART_ID " +
" LEFT JOIN REV_SERIES_DTL_MSTR RSH ON PM.INT_REV_NO=RSH.INTERNAL_REV_NO " +
" LEFT JOIN SOURCE_MASTER SM ON SM.SOURCE_ID=PM.SOURCE_ID " +
" LEFT OUTER JOIN DCN_OBJECTS DO ON DO.OBJECT_ID = DOC_INFO.IDOC_ID AND DO.OBJECT_TYPE = 0 " +
" LEFT JOIN DCN_MST DM ON DM.DCN_ID = DO.DCN_ID " +
" LEFT OUTER JOIN CR_OBJECTS CO ON CO.OBJECT_ID = DOC_INFO.IDOC_ID AND CO.OBJECT_TYPE = 0 " +
" LEFT JOIN CR_MST CM ON CM.CR_ID = CO.CR_ID " +
" LEFT JOIN CR_CATEGORY_MSTR CCM ON CM.CR_CATEGORY=CCM.CATEGORY_ID " +
" LEFT OUTER JOIN WBS_OBJECTS WO ON  WO.OBJECT_ID = DOC_INFO.IDOC_ID AND WO.OBJECT_TYPE = 0 " +
" LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID = WO.TASK_ID ";

                    // The handler returned through oProjectHandler is appended after the
                    // ORDER_RESOURCES join, so the order of these appends must be kept.
                    WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                    // oProjectHandler and VAttrId start empty for each item and are filled only by
                    // the security call below. When project security is off, nothing extra is
                    // appended.
                    string oProjectHandler = string.Empty, VAttrId = string.Empty;

                    // Only a setting of exactly 1 enables these joins and the matching login test
                    // in the WHERE clause. Because both depend on the same flag, the
                    // ORDER_RESOURCES alias exists whenever that test refers to it.
                    if (oTools.ProjectSecurity == 1)
                    {
                        // The call receives "LEFT JOIN" as the join keyword, the login name, and
                        // DOC_INFO as the base table, and it fills oProjectHandler and VAttrId
                        // through their references.
                        oSecurity.ProjectViewResourcesSecurity(ref oProjectHandler, ref VAttrId, "LEFT JOIN", oTools.LoginName.ToString(), "DOC_INFO");
                        // A LEFT JOIN on ORDER_ID gives one row per resource of the document's
                        // project. For example, a project with 4 resources yields 4 rows for each
                        // document, and DISTINCT in this query collapses those that are identical
                        // in the selected columns.
                        sSql[oRetIndex] += " LEFT JOIN ORDER_RESOURCES ON DOC_INFO.ORDER_ID = ORDER_RESOURCES.ORDER_ID ";
                        sSql[oRetIndex] += oProjectHandler;
                    }

                    // The workflow joins are added if any rule targets Workflow, whichever of its
                    // properties is used. They are INNER joins, so documents without an open
                    // guided run drop out.
                    if (oDsADNumbering.Tables[0].Select("OBJECT='Workflow'").Length > 0)
                    {
                        // When the loaded document details carry TASK_ID, runs are looked up on
                        // the linked task instead of on the document itself.
                        if (oDtDocDetails != null && oDtDocDetails.Rows.Count > 0 && oDtDocDetails.Columns.Contains("TASK_ID"))
                        {
                            // The task-based run is found through WO.TASK_ID from the WBS_OBJECTS
                            // left join. In this branch, a document with no task link has a null
                            // TASK_ID and drops out at this INNER JOIN.
                            WkTask = " INNER JOIN WF_RUN WR ON WR.OBJECT_TYPE='TSK' AND GUIDED_UNGUIDED = 1 AND WR.OBJECT_ID=WO.TASK_ID AND WR.STATUS=0 " +
                          " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID AND RH.STATUS=0 " +
                          " INNER JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID = WR.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID ";
                        }
                        else
                        {
                            // In both branches, only routing history rows with STATUS 0 are
                            // joined. SD supplies the stage those rows were sent to, which is the
                            // stage name the Current stage rule compares.
                            WkTask = " INNER JOIN WF_RUN WR ON WR.OBJECT_TYPE='DOC' AND GUIDED_UNGUIDED = 1 AND WR.OBJECT_ID=DOC_INFO.IDOC_ID AND WR.STATUS=0 " +
                       " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID AND RH.STATUS=0 " +
                       " INNER JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID = WR.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID ";
                        }
                    }

                    // The customer join must follow the base FROM list because it refers to the OM
                    // alias defined there.
                    if (CustName.Length > 0)
                        sSql[oRetIndex] += " INNER JOIN CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE ";
                    // The workflow joins are appended last. They refer to WO and DOC_INFO from the
                    // base FROM list, so they must follow it.
                    if (WkTask.Length > 0)
                        sSql[oRetIndex] += WkTask;

                    // Clearing sCond drops the last single-rule condition left from the loop.
                    // Without this, that condition would be taken as the WHERE text when no rule
                    // matched.
                    sCond = string.Empty;
                    if (sADDVal.Length > 0)
                    {
                        // The trailing connector of the last rule is removed by cutting its length
                        // from the end of the text. Example: " X |AND|" has length 8, so
                        // Substring(0, 3) gives " X ".
                        if (sADDVal.EndsWith("OR"))
                        {
                            // Example: " X OR" has length 5, so Substring(0, 3) gives " X ". Both
                            // checks are case-sensitive, and a last connector that is neither
                            // text, such as an empty one, leaves sADDVal unchanged.
                            sCond = sADDVal.Substring(0, sADDVal.Length - 2);
                        }
                        else if (sADDVal.EndsWith("|AND|"))
                            sCond = sADDVal.Substring(0, sADDVal.Length - 5);
                        else
                            sCond = sADDVal;
                    }

                    // An empty sCond skips this whole block. The query then has no WHERE clause at
                    // all, so neither the FILE_COMPOSITION filter nor the login test is added.
                    if (sCond.Length > 0)
                    {
                        // An exception inside this block is swallowed. The query stays as far as
                        // it had been built, and the item still counts as a success below.
                        try
                        {
                            // Split uses the string overload, so only the exact five-character
                            // marker separates groups, and an "OR" connector stays inside its
                            // group.
                            string[] separatingChars = { "|AND|" };
                            // Splitting on "|AND|" and wrapping each piece in parentheses keeps OR
                            // rules grouped. For example, "A OR B |AND| C" becomes "(A OR B ) AND
                            // ( C)".
                            string[] oTotAdv = sCond.Split(separatingChars, StringSplitOptions.None);
                            string oLog = string.Empty;

                            foreach (string ss in oTotAdv)
                            {
                                if (oLog == string.Empty)
                                    oLog = "(" + ss + ")";
                                else
                                    oLog = oLog + " AND (" + ss + ")";
                            }

                            // Split always returns at least one element, so oLog is never empty
                            // when sCond is not.
                            if (oLog.Length > 0)
                                sSql[oRetIndex] += " WHERE FILE_COMPOSITION=0 AND " + oLog;
                            else
                                sSql[oRetIndex] += " WHERE FILE_COMPOSITION=0 AND " + sCond;

                            // Under project security, a document is shown only if the user is a
                            // project resource or its creator. The parenthesis opened here is
                            // closed at the end of the block.
                            if (oTools.ProjectSecurity == 1)
                            {
                                // The login name is passed through CompileSQL and tested against
                                // both ORDER_RESOURCES.LOGIN_NAME and DOC_INFO.CREATED_BY. A match
                                // on either one admits the row.
                                sSql[oRetIndex] += " AND(ORDER_RESOURCES.LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' OR DOC_INFO.CREATED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "' ";
                                // Only a value of exactly 1 adds the third alternative. Any other
                                // value leaves the group with just the two login tests.
                                if (oTools.ShowProjIndependentDocs == 1)
                                {
                                    // Documents with no project (ORDER_ID null, or less than 1)
                                    // are also let through when this option is on. ISNULL with -2
                                    // makes a null ORDER_ID count as below 1.
                                    sSql[oRetIndex] += " OR ISNULL(DOC_INFO.ORDER_ID,-2) < 1 ";
                                }
                                sSql[oRetIndex] += ")";
                            }
                        }
                        catch
                        { }
                    }

                    // The slot advances only after the query has been built completely. TargetFile
                    // then records that at least one item succeeded.
                    oRetIndex++;
                    // Once TargetFile is 1 it never returns to -1, so a later failure does not
                    // change the return value.
                    TargetFile = 1;
                }
                catch (Exception oErr)
                {
                    // Each failure overwrites sErr, so only the last message is returned.
                    sErr = oErr.Message;
                    try
                    {
                        // A failure while logging is swallowed so that the remaining items are
                        // still processed.
                        oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document");
                    }
                    catch { }
                }
            }

            // Each subfolder produces one query, and the folder's text is used as the value for
            // every rule.
            foreach (DirectoryInfo dFldd in ofolder)
            {
                // The subfolder loop carries on from the current oRetIndex, so its queries follow
                // the value row queries in sSql without a gap, apart from any unused slots at the
                // end.
                ClDocNo = string.Empty;
                CrCategory = string.Empty;
                CrRefno = string.Empty;
                CrStatus = string.Empty;
                CreatedBy = string.Empty;
                CustName = string.Empty;
                CnRefNo = string.Empty;
                CnStatus = string.Empty;
                DocDesc = string.Empty;
                DocGene = string.Empty;
                DocNo = string.Empty;
                FileName = string.Empty;
                LifeCycleStatus = string.Empty;
                PartColbPartNo = string.Empty;
                PartCreatedBy = string.Empty;
                PartSource = string.Empty;
                PartDesc = string.Empty;
                PartGene = string.Empty;
                PartNo = string.Empty;
                PartStatus = string.Empty;
                PartRelby = string.Empty;
                PartRevNo = string.Empty;
                ProjeDesc = string.Empty;
                ProjeId = string.Empty;
                ProjeShortDesc = string.Empty;
                RevNo = string.Empty;
                SheetNo = string.Empty;
                SheetSize = string.Empty;
                VendDocNo = string.Empty;
                TaskName = string.Empty;
                TaskClDocNo = string.Empty;
                TaskFileName = string.Empty;
                TaskRevNo = string.Empty;
                // Resetting sADDVal keeps a folder's conditions separate from the previous
                // folder's and from the last value row's.
                sADDVal = string.Empty;

                // The folder text is escaped once per folder, and each object branch below
                // computes it again.
                oSrcVar = oTools.CompileSQL(dFldd.ToString());
                try
                {
                    // The rule table does not change between folders. A rule row that fails
                    // validation therefore throws for every folder, and each folder writes the
                    // same message to sErr.
                    foreach (DataRow oDrRep in oDsADNumbering.Tables[0].Rows)
                    {
                        // The prefix and suffix flags are cleared for every rule in this loop, so
                        // a percent marker on one rule does not carry over to the next.
                        oStartWith = false;
                        oEndWith = false;                        

                        // Validation

                        if (oDrRep["OBJECT_PROPERTIES"] == DBNull.Value || oDrRep["OBJECT_PROPERTIES"].ToString().Length <= 0)
                        {
                            throw new Exception("Invalid property specified in the logic.");
                        }
                        else if (oDrRep["OBJECT"] == DBNull.Value || oDrRep["OBJECT"].ToString().Length <= 0)
                        {
                            throw new Exception("Invalid property specified in the logic.");
                        }
                        else
                        {
                            if (oDrRep["OBJECT_PROPERTIES"].ToString().Contains("%"))
                            {
                                oPropName = oDrRep["OBJECT_PROPERTIES"].ToString().Replace("%", "");
                                oStartWith = oDrRep["OBJECT_PROPERTIES"].ToString().StartsWith("%");
                                oEndWith = oDrRep["OBJECT_PROPERTIES"].ToString().EndsWith("%");
                            }
                            else
                                oPropName = oDrRep["OBJECT_PROPERTIES"].ToString();
                            oFName = oDrRep["OBJECT"].ToString();

                            if (oFName == "Document")
                            {
                                oSrcVar = oTools.CompileSQL(dFldd.ToString());
                                // The case labels and columns mirror the Document branch of the
                                // value loop, with the folder text used in place of both VALUE and
                                // FILE_NAME.
                                switch (oPropName)
                                {
                                    case "<<Client document number>>":
                                        sCond = " DOC_INFO.CLIENT_DOC_NO= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Created By>>":
                                        sCond = " DOC_INFO.CREATED_BY= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Customer Name>>":
                                        if (CustName == string.Empty)
                                            CustName = " INNER JOIN CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE ";
                                        // Customer Name sets CustName exactly as in the value
                                        // loop, so the customer join is also appended for this
                                        // folder.
                                        sCond = " CUSTOMER_MSTR.NAME= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Document description>>":
                                        sCond = " DOC_DESCRIPTION= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Document Genealogy>>":
                                        sCond = " GENEALOGY_STRING= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Document Number>>":
                                        sCond = " DOC_INFO.DOC_NO= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<File Name>>":
                                        // Here the stored original file name is compared with the
                                        // folder text, not with the name of a file.
                                        sCond = " FILE_INDEX.ORIGINAL_F_NAME= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Lifecycle Status>>":
                                        sCond = " LCS_CODE= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Internal Revision Number>>":
                                        sCond = " DOC_INFO.REV_NO_VALUE= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Sheet Number>>":
                                        sCond = " DOC_INFO.SHEET_NO= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Sheet Size>>":
                                        sCond = " DSM.SHT_DESC= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Vendor document number>>":
                                        sCond = " DOC_INFO.VENDOR_DOC_NO= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Project")
                            {
                                oSrcVar = oTools.CompileSQL(dFldd.ToString());
                                switch (oPropName)
                                {
                                    case "<<Project Description>>":
                                        sCond = " ORDER_DESCRIPTION= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Project ID>>":
                                        sCond = " ORDER_NO= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Project Short description>>":
                                        sCond = " ORDER_SHORT_DESCRIPTION= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Part")
                            {
                                oSrcVar = oTools.CompileSQL(dFldd.ToString());
                                switch (oPropName)
                                {
                                    case "<<Collaborator Part number>>":
                                        sCond = " CLBTR_PART_NO= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Created By>>":
                                        sCond = " PM.CREATED_BY= N'" + oSrcVar + "'  ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Source>>":
                                        sCond = " SM.SOURCE_CODE= N'" + oSrcVar + "'  ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Part description>>":
                                        sCond = " PART_DESC= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Part genealogy>>":
                                        sCond = " GENEALOGY_STRING= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Part number>>":
                                        sCond = " PART_NO= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Part status>>":
                                        // As in the value loop, the folder text is ignored and the
                                        // status range 0 to 3 is tested.
                                        sCond = " PART_STATUS IN(0,1,2,3)";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Released by>>":
                                        sCond = " PM.RELEASED_BY= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Revision number>>":
                                        sCond = " RSH.EXTERNAL_REV_NO = N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Change Request")
                            {
                                oSrcVar = oTools.CompileSQL(dFldd.ToString());
                                switch (oPropName)
                                {
                                    case "<<CR Reference number>>":
                                        CrRefno = " CR_REF_NO= N'" + oSrcVar + "' ";
                                        if (CrRefno.Length > 0) sADDVal = sADDVal + " " + CrRefno + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<CR category>>":
                                        sCond = " CCM.CATEGORY_DESCR= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + sCond + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<CR Status>>":
                                        // The status is matched on the folder text in upper case.
                                        // For example, a folder whose text is "approved" maps to "
                                        // CM.STATUS=2", and any text not listed maps to 8.
                                        if (oSrcVar.ToUpper() == "ACTION PENDING" || oSrcVar.ToUpper() == "ACTION_PENDING")
                                            CrStatus = " CM.STATUS=0";
                                        else if (oSrcVar.ToUpper() == "OPEN")
                                            CrStatus = " CM.STATUS=0";
                                        else if (oSrcVar.ToUpper() == "WORK IN PROGRESS")
                                            CrStatus = " CM.STATUS=1";
                                        else if (oSrcVar.ToUpper() == "APPROVED")
                                            CrStatus = " CM.STATUS=2";
                                        else if (oSrcVar.ToUpper() == "REJECTED")
                                            CrStatus = " CM.STATUS=3";
                                        else
                                            CrStatus = " CM.STATUS=8";

                                        if (CrStatus.Length > 0) sADDVal = sADDVal + " " + CrStatus + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Workflow")
                            {
                                oSrcVar = oTools.CompileSQL(dFldd.ToString());
                                switch (oPropName)
                                {
                                    case "<<Current stage>>":
                                        WkFlow = " SD.STAGE_NAME= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + WkFlow + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Current stage user>>":
                                        // As in the value loop, this condition text is stored in
                                        // WkTask. The workflow join assignment after the rule loop
                                        // replaces it, since reaching this case means a Workflow
                                        // rule exists.
                                        WkTask = " RH.SENT_TO= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + WkTask + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Task")
                            {
                                oSrcVar = oTools.CompileSQL(dFldd.ToString());
                                switch (oPropName)
                                {
                                    case "<<Task Name>>":
                                        TaskName = " TASK_NAME= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + TaskName + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Client Document Number>>":
                                        TaskClDocNo = " WD.CLIENT_DOC_NO= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + TaskClDocNo + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<File Name>>":
                                        TaskFileName = " FILE_INDEX.ORIGINAL_F_NAME= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + TaskFileName + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<Revision Number>>":
                                        // Example: a task revision of 2 becomes the text "2" and
                                        // matches a folder whose text is "2", but not one whose
                                        // text is "02".
                                        TaskRevNo = " CONVERT(VARCHAR,WD.TASK_REVNO)= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + TaskRevNo + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                            else if (oFName == "Change Note")
                            {
                                oSrcVar = oTools.CompileSQL(dFldd.ToString());
                                switch (oPropName)
                                {
                                    case "<<CN Reference Number>>":
                                        CnRefNo = " DCN_REF_NO= N'" + oSrcVar + "' ";
                                        sADDVal = sADDVal + " " + CnRefNo + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                    case "<<CN Status>>":
                                        // Example: the folder text "Work in progress" maps to "
                                        // DM.STATUS =1". The underscore form "ACTION_PENDING"
                                        // falls through to 9 here as well.
                                        if (oSrcVar.ToUpper() == "ACTION PENDING")
                                            CnStatus = " DM.STATUS =0 ";
                                        else if (oSrcVar.ToUpper() == "OPEN")
                                            CnStatus = " DM.STATUS =0 ";
                                        else if (oSrcVar.ToUpper() == "WORK IN PROGRESS")
                                            CnStatus = " DM.STATUS =1";
                                        else if (oSrcVar.ToUpper() == "APPROVED")
                                            CnStatus = " DM.STATUS =2";
                                        else if (oSrcVar.ToUpper() == "REJECTED")
                                            CnStatus = " DM.STATUS =3";
                                        else
                                            CnStatus = " DM.STATUS =9";

                                        if (CnStatus.Length > 0) sADDVal = sADDVal + " " + CnStatus + " " + oDrRep["CONDITION"].ToString();
                                        break;
                                }
                            }
                        }
                    }

                    // This query has no DISTINCT, so a document linked to several parts, notes,
                    // requests or tasks can appear more than once. REPLACE_FILE_NAME joins dInfo's
                    // text and the folder's text with a backslash.
                    sSql[oRetIndex] = " SELECT 1 as SELECT_REPLACE, N'" + oTools.CompileSQL(dInfo.ToString().Trim()) + "\\" + oTools.CompileSQL(dFldd.ToString().Trim()) + "' AS REPLACE_FILE_NAME , N'" + oTools.CompileSQL(dFldd.ToString().Trim()) + "' AS MATCH_ASSO_FILE," +
 "DOC_INFO.IDOC_ID," +
 "DOC_INFO.CLIENT_DOC_NO, " +
 "DOC_INFO.CREATED_BY, " +
 "DOC_DESCRIPTION, " +
 "DOC_INFO.DOC_NO, " +
 "DOC_STATUS, " +
 "FILE_INDEX.ORIGINAL_F_NAME, " +
 "LCS_CODE, " +
 "DOC_INFO.REV_SERIES_ID, " +
 "FILE_INDEX.DOC_TYPE, " +
 "DOC_INFO.SHEET_NO, " +
 "DOC_INFO.VERSION_NO, " +
 "DOC_INFO.REV_NO_INDEX, " +
 "DOC_INFO.INT_REV_NO, " +
 "REV_NO_VALUE, " +
 "DOC_INFO.SHEET_NO, " +
 "SHEET_SIZE, " +
 "DOC_INFO.VENDOR_DOC_NO, '' as REPLACE_COMMENT," +
 "REV_NO_INDEX AS OLD_USER_REV_INDEX, " +
 "REV_NO_VALUE AS OLD_USER_REV_NO, " +
 "DOC_INFO.FILE_COMPOSITION, " +
 "DOC_INFO.GENO_KEY, " +
 "DOC_INFO.IS_PUBLISHED, " +
 "FILE_INDEX.FILE_TYPE, " +
 "FILE_INDEX.IS_ENCRYPTED, " +
 "DOC_INFO.FILE_ID " +
 "FROM DOC_INFO " +
" INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID " +
" INNER JOIN GENEALOGY ON GENEALOGY.GENO_KEY=DOC_INFO.GENO_KEY " +
" LEFT JOIN DOC_SIZE_MSTR DSM ON DSM.SHT_SIZE=DOC_INFO.SHEET_SIZE " +
" LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID=DOC_INFO.ORDER_ID " +
" LEFT OUTER JOIN PART_DOCUMENTS PD ON PD.IDOC_ID = DOC_INFO.IDOC_ID " +
" LEFT JOIN PART_MASTER PM ON PD.PART_ID=PM.PART_ID " +
" LEFT JOIN REV_SERIES_DTL_MSTR RSH ON PM.INT_REV_NO=RSH.INTERNAL_REV_NO " +
" LEFT JOIN SOURCE_MASTER SM ON SM.SOURCE_ID=PM.SOURCE_ID " +
" LEFT OUTER JOIN DCN_OBJECTS DO ON DO.OBJECT_ID = DOC_INFO.IDOC_ID AND DO.OBJECT_TYPE = 0 " +
" LEFT JOIN DCN_MST DM ON DM.DCN_ID = DO.DCN_ID " +
" LEFT OUTER JOIN CR_OBJECTS CO ON CO.OBJECT_ID = DOC_INFO.IDOC_ID AND CO.OBJECT_TYPE = 0 " +
" LEFT JOIN CR_MST CM ON CM.CR_ID = CO.CR_ID " +
" LEFT JOIN CR_CATEGORY_MSTR CCM ON CM.CR_CATEGORY=CCM.CATEGORY_ID " +
" LEFT OUTER JOIN WBS_OBJECTS WO ON  WO.OBJECT_ID = DOC_INFO.IDOC_ID AND WO.OBJECT_TYPE = 0 " +
" LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID = WO.TASK_ID ";

                    // For subfolders, workflow runs are always looked up on the document, never on
                    // a task.
                    if (oDsADNumbering.Tables[0].Select("OBJECT='Workflow'").Length > 0)
                        WkTask = " INNER JOIN WF_RUN WR ON WR.OBJECT_TYPE='DOC' AND GUIDED_UNGUIDED = 1 AND WR.OBJECT_ID=DOC_INFO.IDOC_ID AND WR.STATUS=0 " +
                       " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID AND RH.STATUS=0 " +
                       " INNER JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID = WR.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID ";

                    // Project security joins are applied to the subfolder queries as in the value
                    // row loop.
                    WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                    // A new CSecurity object is built for each folder, and oProjectHandler and
                    // VAttrId start empty each time.
                    string oProjectHandler = string.Empty, VAttrId = string.Empty;

                    // The security join is appended before the customer and workflow joins, in the
                    // same order as in the value loop, and only when the setting is exactly 1.
                    if (oTools.ProjectSecurity == 1)
                    {
                        oSecurity.ProjectViewResourcesSecurity(ref oProjectHandler, ref VAttrId, "LEFT JOIN", oTools.LoginName.ToString(), "DOC_INFO");
                        sSql[oRetIndex] += " LEFT JOIN ORDER_RESOURCES ON DOC_INFO.ORDER_ID = ORDER_RESOURCES.ORDER_ID ";
                        sSql[oRetIndex] += oProjectHandler;
                    }

                    // The customer join is added only when a Customer Name rule was read for this
                    // folder, because CustName was reset at the start of the folder.
                    if (CustName.Length > 0)
                        sSql[oRetIndex] += " INNER JOIN CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE ";
                    if (WkTask.Length > 0)
                        sSql[oRetIndex] += WkTask;

                    // oSrchConditions plays the role that sCond plays in the value loop. It starts
                    // empty for each folder, so a folder with no matched rule gets no WHERE
                    // clause.
                    string oSrchConditions = string.Empty;
                    if (sADDVal.Length > 0)
                    {
                        // The same trailing connector trim as in the value row loop applies here.
                        if (sADDVal.EndsWith("OR"))
                        {
                            // Example: a last connector "OR" at the end of text of length 12 cuts
                            // the text to length 10, leaving the final condition and its trailing
                            // spaces.
                            oSrchConditions = sADDVal.Substring(0, sADDVal.Length - 2);
                        }
                        else if (sADDVal.EndsWith("|AND|"))
                            oSrchConditions = sADDVal.Substring(0, sADDVal.Length - 5);
                        else
                            oSrchConditions = sADDVal;
                    }

                    if (oSrchConditions.Length > 0)
                    {
                        try
                        {
                            string[] separatingChars = { "|AND|" };
                            // Each piece between markers becomes one group in parentheses. Three
                            // markers therefore give four groups joined by " AND ".
                            string[] oTotAdv = oSrchConditions.Split(separatingChars, StringSplitOptions.None);
                            string oLog = string.Empty;

                            foreach (string ss in oTotAdv)
                            {
                                if (oLog == string.Empty)
                                    oLog = "(" + ss + ")";
                                else
                                    oLog = oLog + " AND (" + ss + ")";
                            }

                            // Folder queries require FILE_COMPOSITION 1, while value row queries
                            // require 0, so the two loops match different sets of document
                            // records.
                            if (oLog.Length > 0)
                                sSql[oRetIndex] += " WHERE FILE_COMPOSITION=1 AND " + oLog;
                            else
                                sSql[oRetIndex] += " WHERE FILE_COMPOSITION=1 AND " + oSrchConditions;

                            if (oTools.ProjectSecurity == 1)
                            {
                                // The login test is the same as in the value loop. The user must
                                // be a project resource or the creator, or, when the
                                // project-independent option is 1, the document may have no
                                // project.
                                sSql[oRetIndex] += " AND(ORDER_RESOURCES.LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' OR DOC_INFO.CREATED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "' ";
                                if (oTools.ShowProjIndependentDocs == 1)
                                {
                                    sSql[oRetIndex] += " OR ISNULL(DOC_INFO.ORDER_ID,-2) < 1 ";
                                }
                                sSql[oRetIndex] += ")";
                            }
                        }
                        catch
                        { }
                    }

                    // The slot advances only after the folder query is complete, so a folder that
                    // fails leaves its slot for the next folder.
                    oRetIndex++;
                    TargetFile = 1;
                }
                catch (Exception oErr)
                {
                    // A folder failure overwrites any message left by a value row, so sErr reports
                    // the last failure from either loop.
                    sErr = oErr.Message;
                    try
                    {
                        // Logging failures are swallowed here as well, so the remaining folders
                        // are still processed.
                        oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document");
                    }
                    catch { }
                }
            }

            // The result is 1 if any value row or subfolder produced a query, and -1 if none did.
            return TargetFile;
        }
    }
}
