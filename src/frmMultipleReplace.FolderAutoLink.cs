/*
 * Turns the names of the files and subfolders in one directory into SQL lookup queries. Each query
 * finds the controlled documents whose properties match parts picked out of that name by the rules
 * in oDtAutoLinkDetails. AdvancedAutoLinkFiles first reads the genealogy display pattern when a
 * genealogy rule needs it, and tags the AND connectors in the shared rule table. It then walks the
 * files and after them the folders, builds one condition string per entry, and appends fixed
 * joins, optional customer and workflow joins, and a WHERE clause to that entry's slot in sSql.
 * ProjectSecurityJoin and ProjectSecurityFilter supply the project security text, and the two are
 * always used together, because the filter refers to the ORDER_RESOURCES alias that the join
 * introduces.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
namespace Document
{
    public partial class frmMultipleReplace : Form
    {
		/// <summary>
		/// Builds one SELECT per file and per subfolder of dInfo. Each query finds the controlled
		/// documents whose properties match the parts of that name picked out by the rows of
		/// oDtAutoLinkDetails. The queries go into sSql in the order they are built. Returns 1 when
		/// at least one entry produced a query, otherwise -1, and sErr holds the message of the
		/// last entry that failed.
		/// </summary>
		private int AdvancedAutoLinkFiles(FileInfo[] ofile, DirectoryInfo[] ofolder, DirectoryInfo dInfo, ref string[] sSql, ref string sErr)
        {
            bool sStartswith = false, sEndswith = false;
            // sComp ends up as the PROPERTY label with every "%" removed, and it is what the
            // switch statements match. sOperator holds the OBJECT name that picks the branch.
            // sTableName is the working copy of the entry name that cropFileName cuts down for
            // each rule. Its value after the crop is the text placed in the SQL literal.
            string sComp = string.Empty;
            string sOperator = string.Empty;
            string sTableName = string.Empty;
            // blnIsPercentageFound chooses between the exact form with "=" and the LIKE forms.
            // Only when it is true do sStartswith and sEndswith decide which of the three LIKE
            // patterns is written.
            bool blnIsPercentageFound = false;
            int dp = 0;
            // The array gets one slot for every file and every subfolder in dInfo, so it is sized
            // by the directory and not by the lengths of ofile and ofolder. Slots that no query
            // fills stay null.
            dp = dInfo.GetFiles().Length;
            // The count comes from a fresh directory listing and not from ofile and ofolder. With
            // 3 files and 2 subfolders in dInfo, sSql gets 5 slots, whatever the two arrays hold.
            dp += dInfo.GetDirectories().Length;
            sSql = new string[dp];
            // From here on dp is the write index into sSql. It only advances after a query has
            // been built for an entry.
            dp = 0;
            // rc stays -1 unless at least one file or folder reaches the end of its try block.
            int rc = -1;

            // wfJoin carries the workflow INNER JOIN text for the entry being built, and logicSql
            // gathers that entry's condition fragments together with their connectors. Both are
            // emptied at the start of every file and every folder, so nothing passes from one
            // query to the next.
            string wfJoin = string.Empty;
            string logicSql = string.Empty;
            // IsTrue carries the genealogy display pattern from the settings lookup into the file
            // loop. There only an unmarked Document Genealogy rule reads it. The folder loop never
            // consults it.
            bool IsTrue = false;
            if (dInfo == null)
                return -1;
            if (ofile == null && ofolder == null)
                return -1;
            // DataTable.Select compares the whole PROPERTY text, so only a rule written exactly as
            // <<Document Genealogy>> is found. A marked rule such as %<<Document Genealogy>>% is
            // not found. This is consistent with the file loop, where only the unmarked genealogy
            // form reads IsTrue, so the settings query runs only when its answer can matter.
            DataRow[] Row1;
            // This test guards only the settings lookup. When it fails, or no unmarked genealogy
            // rule exists, IsTrue stays false. An exact genealogy rule in the file loop then uses
            // the value-->% form.
            if (oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count > 0)
            {
                // The genealogy display pattern is read only when some rule maps a name part to
                // the document genealogy. Without such a rule IsTrue keeps its default of false.
                Row1 = oDtAutoLinkDetails.Select("PROPERTY='<<Document Genealogy>>'");
                if (Row1 != null && Row1.Length > 0)
                {
                    DataSet ds = new DataSet();
                    // GetData takes an array of queries, here one, and fills ds. Only the first
                    // table of the result is read below.
                    string[] sQuery = new string[1];
                    // The leading "*," in the query string belongs to the format that
                    // oTools.GetData expects for its query list.
                    sQuery[0] = "*,SELECT GEN_STR_DISP_PATTERN FROM GENEALOGY_VIEW_SETTINGS where OBJECT=0";
                    // sErr is passed by reference, so any message GetData leaves there stays in
                    // sErr unless a failing entry replaces it later. The return value is not
                    // checked, and an empty ds simply leaves IsTrue at false.
                    oTools.GetData(oTools.Native, sQuery, ref ds, ref sErr);
                    // Only the first row of the first table counts. If the lookup returns no row,
                    // IsTrue keeps its default, and exact genealogy rules match the value as the
                    // first element before "-->".
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        int intGenStrViewval = -1;
                        // If the setting is empty or not numeric, TryParse leaves the value at 0.
                        // In that case IsTrue becomes true.
                        int.TryParse(ds.Tables[0].Rows[0]["GEN_STR_DISP_PATTERN"].ToString(), out intGenStrViewval);
                        // Pattern 0 makes an exact genealogy rule match the value as the last
                        // element after "-->". Pattern 1, or any other value, matches it as the
                        // first element before "-->".
                        if (intGenStrViewval == 0)
                        {
                            IsTrue = true;
                        }
                        else if (intGenStrViewval == 1)
                        {
                            IsTrue = false;
                        }
                    }
                }
            }
            // Each plain AND condition is wrapped as "|AND|" so the finished text can later be
            // split on a marker that cannot be confused with an AND inside a value or a column
            // name. A row already holding "|AND|" no longer equals "AND", so calling this again
            // does not wrap it twice.
            foreach (DataRow dr in oDtAutoLinkDetails.Rows)
            {
                // The comparison is exact and case-sensitive, so a CONDITION of "and" or " AND" is
                // left as it is and never becomes a split point. OR is never tagged. It stays as
                // plain text between fragments, and the brackets added at split time give it its
                // grouping against the tagged ANDs.
                if (dr["CONDITION"].ToString() == "AND")
                    dr["CONDITION"] = "|" + dr["CONDITION"]?.ToString() + "|";
            }
            // The marker is committed at once, so the rows do not show up as modified to code that
            // checks row state later.
            oDtAutoLinkDetails.AcceptChanges();
            string DocCreatedOn = string.Empty;
            // Each of the following variables holds the latest fragment built for one property.
            // The text that reaches the query is the copy appended to logicSql, so a later rule
            // that overwrites one of these variables does not remove an earlier condition.
            string wfCurrentStageName = string.Empty;
            string tskName = string.Empty;
            string tskactFinshDate = string.Empty;
            string tskActStartDate = string.Empty;
            string tskBudgetDuration = string.Empty;
            string tskClientDocNo = string.Empty;
            string docOrgFileName = string.Empty;
            string tskInternalFinshDate = string.Empty;
            string tskStartDate = string.Empty;
            string tskMeetingDate = string.Empty;
            string tskPercComp = string.Empty;
            string tskRevNo = string.Empty;
            string tskForstFinshDate = string.Empty;
            string tskForecastStartDate = string.Empty;
            string tskScheduledBy = string.Empty;
            string tskSheetNo = string.Empty;
            string wfCurrentStageuser = string.Empty;
            string crRefNo = string.Empty;
            string crCategory = string.Empty;
            string crStatus = string.Empty;
            string dcnRefNo = string.Empty;
            string dcnStatus = string.Empty;
            string prjEnddate = string.Empty;
            string prjDescr = string.Empty;
            string prjId = string.Empty;
            string prjShortDescr = string.Empty;
            string prjMgr = string.Empty;
            string prjStartDate = string.Empty;
            string docClDocNo = string.Empty;
            string docCrBy = string.Empty;
            string docDescr = string.Empty;
            string docDocNo = string.Empty;
            string docStatus = string.Empty;
            string docFname = string.Empty;
            string docRelBy = string.Empty;
            string docLifeCycle = string.Empty;
            string docIntRevNo = string.Empty;
            string docSHtNo = string.Empty;
            string docSHtSize = string.Empty;
            string docVdDocNo = string.Empty;
            string prtClPNo = string.Empty;
            string prtcreatedby = string.Empty;
            string prtDescr = string.Empty;
            string prtDocNo = string.Empty;
            string prtPN = string.Empty;
            string prtSbgnNo = string.Empty;
            string prtSource = string.Empty;
            string prtStatus = string.Empty;
            string prtReleasedBy = string.Empty;
            string prtRevNo = string.Empty;
            // tableName holds the Document Genealogy fragment in both loops.
            string tableName = string.Empty;
            // Every filter variable is cleared for each file, so no condition carries over from
            // the previous file's query.
            foreach (FileInfo ff in ofile)
            {
                // The resets run before the try block. When a rule throws part-way through an
                // entry, the half-built fragments of that entry are simply overwritten here before
                // the next entry is processed.
                tskName = string.Empty;
                tskactFinshDate = string.Empty;
                tskActStartDate = string.Empty;
                tskBudgetDuration = string.Empty;
                tskClientDocNo = string.Empty; ;
                docOrgFileName = string.Empty;
                tskInternalFinshDate = string.Empty;
                tskStartDate = string.Empty;
                tskMeetingDate = string.Empty;
                tskPercComp = string.Empty;
                tskRevNo = string.Empty;
                tskForstFinshDate = string.Empty;
                tskForecastStartDate = string.Empty;
                tskScheduledBy = string.Empty;
                tskSheetNo = string.Empty;
                wfCurrentStageName = string.Empty;
                wfCurrentStageuser = string.Empty;
                crRefNo = string.Empty;
                crCategory = string.Empty;
                crStatus = string.Empty;
                dcnRefNo = string.Empty;
                dcnStatus = string.Empty;
                prjEnddate = string.Empty;
                prjDescr = string.Empty;
                prjId = string.Empty;
                prjShortDescr = string.Empty;
                prjMgr = string.Empty;
                prjStartDate = string.Empty;
                docClDocNo = string.Empty;
                docCrBy = string.Empty;
                docDescr = string.Empty;
                docDocNo = string.Empty;
                docStatus = string.Empty;
                docFname = string.Empty;
                docRelBy = string.Empty;
                docLifeCycle = string.Empty;
                docIntRevNo = string.Empty;
                docSHtNo = string.Empty;
                docSHtSize = string.Empty;
                docVdDocNo = string.Empty;
                prtClPNo = string.Empty;
                prtcreatedby = string.Empty;
                prtDescr = string.Empty;
                prtDocNo = string.Empty;
                prtPN = string.Empty;
                prtSbgnNo = string.Empty;
                prtSource = string.Empty;
                prtStatus = string.Empty;
                prtReleasedBy = string.Empty;
                prtRevNo = string.Empty;
                tableName = string.Empty;
                // Clearing logicSql keeps the conditions of one entry out of the next query.
                // Without it, the WHERE clause of the second file would also test values cropped
                // from the first file's name.
                logicSql = string.Empty;
                DocCreatedOn = string.Empty;
                // wfJoin is rebuilt below for every entry from the same rule table. Every query in
                // sSql therefore gets the workflow joins, or none do.
                wfJoin = string.Empty;
                // sTableName starts as the full file name with extension. Each object branch below
                // resets it before cropping.
                sTableName = System.IO.Path.GetFileName(ff.ToString());
                // An exception anywhere inside skips only this entry. It may come from a rule
                // check, a POSITION that is not numeric, cropFileName or string building. dp does
                // not advance, rc is not touched, and the loop continues with the next file.
                try
                {
                    // The rules are applied in table order. Each rule appends "fragment CONDITION"
                    // to logicSql, so the CONDITION of a row joins its fragment to the next row's
                    // fragment.
                    foreach (DataRow dr in oDtAutoLinkDetails.Rows)
                    {
                        // The three marker flags are reset for every rule. A LIKE form chosen for
                        // one rule therefore never carries over to a later rule written without
                        // "%" markers.
                        blnIsPercentageFound = false;
                        sEndswith = false;
                        sStartswith = false;
                        // A rule with no property or no object aborts the whole entry. The catch
                        // below records the message, and this file gets no query.
                        if (dr["PROPERTY"] == DBNull.Value || dr["PROPERTY"].ToString().Length <= 0)
                        {
                            // The rule table is the same for every entry, so a single rule without
                            // PROPERTY or OBJECT makes every file and every folder fail with this
                            // message. rc then stays -1, and sErr holds the message.
                            throw new Exception("Invalid property specified in the logic.");
                        }
                        if (dr["OBJECT"] == DBNull.Value || dr["OBJECT"].ToString().Length <= 0)
                        {
                            throw new Exception("Invalid property specified in the logic.");
                        }
                        // A "%" at the start of PROPERTY gives LIKE '%value', which matches the
                        // value at the end of the column. A "%" at the end gives LIKE 'value%',
                        // which matches at the start. A "%" at both ends matches anywhere. For
                        // example, "%<<Document Number>>" with the value 123 becomes DOC_NO LIKE
                        // (N'%123').
                        if (dr["PROPERTY"].ToString().Contains("%"))
                        {
                            // Every "%" is removed so that sComp can be compared against the plain
                            // property labels in the switch statements below.
                            sComp = dr["PROPERTY"].ToString().Replace("%", "");
                            // For %<<Document Number>>% both flags become true and sComp becomes
                            // <<Document Number>>. For <<Document Number>>% only sEndswith is
                            // true, and for %<<Document Number>> only sStartswith is true.
                            sStartswith = dr["PROPERTY"].ToString().StartsWith("%");
                            sEndswith = dr["PROPERTY"].ToString().EndsWith("%");
                            blnIsPercentageFound = true;
                        }
                        else
                            sComp = dr["PROPERTY"].ToString();
                        // An OBJECT or PROPERTY that matches none of the branches or cases is
                        // passed over silently. It adds neither a fragment nor its own CONDITION,
                        // so the connector written by the previous matched rule joins that rule to
                        // the next matched one.
                        sOperator = dr["OBJECT"].ToString();

                        // OBJECT values are compared exactly and case-sensitively. A value such as
                        // "document" or "Change Request" would fall through every branch and add
                        // nothing to the query.
                        if (sOperator == "Document")
                        {
                            // The File Name rule below crops this copy, which keeps the extension.
                            // All the other Document rules crop the name without its extension.
                            docOrgFileName = System.IO.Path.GetFileName(ff.ToString());
                            // The name is reset for every Document rule, so each rule crops the
                            // original name and not the result of an earlier rule.
                            sTableName = System.IO.Path.GetFileNameWithoutExtension(ff.ToString());

                            // Labels are matched exactly, including case, and they differ between
                            // objects. Document has <<Client document number>> while Task has
                            // <<Client Document Number>>, so a label works only under the object
                            // it was written for.
                            switch (sComp)
                            {
                                case "<<Client document number>>":
                                    {
                                        // cropFileName reduces sTableName in place to the part
                                        // chosen by CHAR_STRING, INSERT and POSITION. A POSITION
                                        // that is not numeric makes Convert.ToInt32 throw, and
                                        // then the whole file is skipped.
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // The examples in these cases show the value as it stands
                                        // between the quotes after oTools.CompileSQL. With X-100,
                                        // an unmarked rule writes DOC_INFO.CLIENT_DOC_NO =
                                        // N'X-100', a leading marker writes LIKE (N'%X-100') and a
                                        // trailing marker writes LIKE ( N'X-100%'). The DOC_INFO
                                        // alias is needed because WD, the joined task details,
                                        // also has a CLIENT_DOC_NO column.
                                        if (blnIsPercentageFound == false)
                                            docClDocNo = " DOC_INFO.CLIENT_DOC_NO = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docClDocNo = " DOC_INFO.CLIENT_DOC_NO LIKE (N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docClDocNo = " DOC_INFO.CLIENT_DOC_NO LIKE (N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docClDocNo = " DOC_INFO.CLIENT_DOC_NO LIKE ( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        // string.Concat puts a space and this row's CONDITION
                                        // after the fragment. With OR the text becomes "
                                        // DOC_INFO.CLIENT_DOC_NO = N'X-100'  OR", and the
                                        // connector waits in front of whatever the next matched
                                        // rule adds.
                                        logicSql += string.Concat(docClDocNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Created By>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // The DOC_INFO qualifier matters here. PM, the joined part
                                        // master, also has a CREATED_BY column, and the Part
                                        // object's Created By rule compares that column instead.
                                        // The same label can therefore test the document's creator
                                        // or the part's creator, depending on OBJECT.
                                        if (blnIsPercentageFound == false)
                                            docCrBy = " DOC_INFO.CREATED_BY = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docCrBy = " DOC_INFO.CREATED_BY LIKE (N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docCrBy = " DOC_INFO.CREATED_BY LIKE (N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docCrBy = " DOC_INFO.CREATED_BY LIKE ( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docCrBy, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Customer Name>>":
                                    {
                                        // This only marks that the customer join is needed. The
                                        // join text itself is appended once, after the base query
                                        // is built, however many customer rules there are.
                                        if (DocCreatedOn == string.Empty)
                                            DocCreatedOn = " INNER JOIN CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE ";
                                        // The customer join added later is an INNER join on OM,
                                        // which itself is only LEFT joined. Once a customer rule
                                        // exists, documents without a project, or whose project
                                        // customer has no CUSTOMER_MSTR row, drop out of this
                                        // entry's query, even when the customer rule is joined to
                                        // the others by OR.
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // The fragment is stored in docCrBy, the same variable the
                                        // Created By rule uses. It is appended to logicSql
                                        // straight away, so the two rules do not overwrite each
                                        // other's output.
                                        if (blnIsPercentageFound == false)
                                            docCrBy = " CUSTOMER_MSTR.NAME = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else
                                        {
                                            if (sEndswith == true && sStartswith == true)
                                                docCrBy = " CUSTOMER_MSTR.NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                            else if (sStartswith == true)
                                                docCrBy = " CUSTOMER_MSTR.NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                            else if (sEndswith == true)
                                                docCrBy = " CUSTOMER_MSTR.NAME LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        }
                                        logicSql += string.Concat(docCrBy, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Document description>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                        dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // DOC_DESCRIPTION carries no alias. SQL accepts it only
                                        // while exactly one of the joined tables has a column of
                                        // that name. Adding a join that brings another
                                        // DOC_DESCRIPTION would make this fragment ambiguous.
                                        if (blnIsPercentageFound == false)
                                            docDescr = " DOC_DESCRIPTION = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docDescr = " DOC_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docDescr = " DOC_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docDescr = " DOC_DESCRIPTION LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docDescr, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Document Genealogy>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // With pattern 0 and the value A1, the exact form is
                                        // GENEALOGY_STRING LIKE(N'%-->A1'). It matches P-->Q-->A1
                                        // but not a genealogy string that is just A1 with no
                                        // separator. With pattern 1, LIKE( N'A1-->%') matches
                                        // A1-->B but again not a bare A1.
                                        if (blnIsPercentageFound == false)
                                        {
                                            // An exact genealogy rule is still a LIKE. The "-->"
                                            // separator fixes the value to the end or the start of
                                            // the genealogy string, depending on the display
                                            // pattern read above.
                                            if (IsTrue == true)
                                                tableName = " GENEALOGY_STRING LIKE(N'%-->" + oTools.CompileSQL(sTableName) + "') ";
                                            else if (IsTrue == false)
                                                tableName = " GENEALOGY_STRING LIKE( N'" + oTools.CompileSQL(sTableName) + "-->%') ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            tableName = " GENEALOGY_STRING LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tableName = " GENEALOGY_STRING LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tableName = " GENEALOGY_STRING LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        // GENEALOGY_STRING comes from the GENEALOGY row joined by
                                        // GENO_KEY. That join is INNER, so every document
                                        // considered has exactly the genealogy it is keyed to.
                                        logicSql += string.Concat(tableName, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                // A rule written <<Document Number>>% with the value 123 yields
                                // DOC_INFO.DOC_NO LIKE( N'123%'), which matches 123, 1234 and
                                // 123-A. The unmarked form matches only 123 itself. The same
                                // document number in several revisions still returns one row per
                                // DOC_INFO row.
                                case "<<Document Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docDocNo = " DOC_INFO.DOC_NO = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (blnIsPercentageFound == true)
                                            if (sEndswith == true && sStartswith == true)
                                                docDocNo = " DOC_INFO.DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                            else if (sStartswith == true)
                                                docDocNo = " DOC_INFO.DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                            else if (sEndswith == true)
                                                docDocNo = " DOC_INFO.DOC_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docDocNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Document Status>>":
                                    {
                                        // The comparison uses sTableName exactly as the crop left
                                        // it, upper-cased but not trimmed. If the crop leaves
                                        // "released", the fragment is DOC_STATUS IN(1,3). If it
                                        // leaves "Released " with a trailing space, no word
                                        // matches and the rule falls back to DOC_STATUS =9.
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // The status is matched from fixed words, compared in
                                        // upper case, instead of the cropped text. Both RELEASED
                                        // and RELEASE select statuses 1 and 3. Any other text
                                        // falls back to status 9, and "%" markers are ignored
                                        // here.
                                        if (sTableName.ToUpper() == "RELEASED" || sTableName.ToUpper() == "RELEASE")
                                            docStatus = " DOC_STATUS IN(1,3)";
                                        else if (sTableName.ToUpper() == "WORK IN PROGRESS")
                                            docStatus = " DOC_STATUS =0";
                                        else if (sTableName.ToUpper() == "WORKFLOW COMPLETED")
                                            docStatus = " DOC_STATUS =2";
                                        else if (sTableName.ToUpper() == "APPROVED")
                                            docStatus = " DOC_STATUS =3";
                                        else if (sTableName.ToUpper() == "CANCELLED")
                                            docStatus = " DOC_STATUS =4";
                                        else
                                            docStatus = " DOC_STATUS =9";
                                        // docStatus is never empty at this point, because every
                                        // branch above assigns it.
                                        if (docStatus.Length > 0)
                                            logicSql += string.Concat(docStatus, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<File Name>>":
                                    {
                                        // Here the cropped copy still has its extension, so an
                                        // exact rule compares it with ORIGINAL_F_NAME including
                                        // the extension, for example "A-100.pdf".
                                        cropFileName(ref docOrgFileName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // A rule written %<<File Name>> whose crop leaves .pdf
                                        // gives FILE_INDEX.ORIGINAL_F_NAME LIKE(N'%.pdf'), which
                                        // matches any stored name ending in .pdf. This works only
                                        // because this case crops docOrgFileName, which still has
                                        // the extension. The other Document rules crop a copy
                                        // without it.
                                        if (blnIsPercentageFound == false)
                                            docFname = " FILE_INDEX.ORIGINAL_F_NAME = N'" + oTools.CompileSQL(docOrgFileName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docFname = " FILE_INDEX.ORIGINAL_F_NAME LIKE(N'%" + oTools.CompileSQL(docOrgFileName) + "%') ";
                                        else if (sStartswith == true)
                                            docFname = " FILE_INDEX.ORIGINAL_F_NAME LIKE(N'%" + oTools.CompileSQL(docOrgFileName) + "') ";
                                        else if (sEndswith == true)
                                            docFname = " FILE_INDEX.ORIGINAL_F_NAME LIKE( N'" + oTools.CompileSQL(docOrgFileName) + "%') ";
                                        logicSql += string.Concat(docFname, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Released by>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // This fragment has no trailing space, but string.Concat
                                        // adds one before the CONDITION. The connector therefore
                                        // stays separated from the closing quote or bracket, for
                                        // example "N'u1' OR".
                                        if (blnIsPercentageFound == false)
                                            docRelBy = " DOC_INFO.RELEASED_BY = N'" + oTools.CompileSQL(sTableName) + "'";
                                        else if (sEndswith == true && sStartswith == true)
                                            docRelBy = " DOC_INFO.RELEASED_BY like(N'%" + oTools.CompileSQL(sTableName) + "%')";
                                        else if (sStartswith == true)
                                            docRelBy = " DOC_INFO.RELEASED_BY like(N'%" + oTools.CompileSQL(sTableName) + "')";
                                        else if (sEndswith == true)
                                            docRelBy = " DOC_INFO.RELEASED_BY like( N'" + oTools.CompileSQL(sTableName) + "%')";
                                        logicSql += string.Concat(docRelBy, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Lifecycle Status>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docLifeCycle = " STATUS_CODE = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docLifeCycle = " LCS_CODE like(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docLifeCycle = " LCS_CODE like(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docLifeCycle = " LCS_CODE like( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docLifeCycle, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Internal Revision Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docIntRevNo = " DOC_INFO.REV_NO_VALUE = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docIntRevNo = " DOC_INFO.REV_NO_VALUE LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docIntRevNo = " DOC_INFO.REV_NO_VALUE LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docIntRevNo = " DOC_INFO.REV_NO_VALUE LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docIntRevNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Sheet Number>>":
                                    {
                                        // Sheet Number exists under two objects. Here it compares
                                        // DOC_INFO.SHEET_NO, the document's own sheet number.
                                        // Under Task it compares WD.SHEET_NO from the task
                                        // details. Which one applies is decided only by the rule's
                                        // OBJECT.
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docSHtNo = " DOC_INFO.SHEET_NO = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docSHtNo = " DOC_INFO.SHEET_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docSHtNo = " DOC_INFO.SHEET_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docSHtNo = " DOC_INFO.SHEET_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docSHtNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Sheet Size>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // DSM is LEFT joined on SHEET_SIZE, so a document whose
                                        // sheet size has no DOC_SIZE_MSTR row has NULL in
                                        // SHT_DESC. A NULL never equals or matches a LIKE pattern,
                                        // so under AND such a document can never pass this rule.
                                        if (blnIsPercentageFound == false)
                                            docSHtSize = " DSM.SHT_DESC = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docSHtSize = " DSM.SHT_DESC LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docSHtSize = " DSM.SHT_DESC LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docSHtSize = " DSM.SHT_DESC LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docSHtSize, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Vendor document number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // Only the Document object has a vendor document number
                                        // rule. The same label written under any other OBJECT adds
                                        // nothing to the query.
                                        if (blnIsPercentageFound == false)
                                            docVdDocNo = " DOC_INFO.VENDOR_DOC_NO = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docVdDocNo = " DOC_INFO.VENDOR_DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docVdDocNo = " DOC_INFO.VENDOR_DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docVdDocNo = " DOC_INFO.VENDOR_DOC_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docVdDocNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Project")
                        {
                            // Project rules compare columns of ORDER_MASTER reached through OM, a
                            // LEFT join on DOC_INFO.ORDER_ID. Documents without a project have
                            // NULLs there. A NULL never equals or matches a LIKE pattern, so such
                            // documents can pass a Project rule only through an OR with another
                            // rule that is true.
                            sTableName = System.IO.Path.GetFileNameWithoutExtension(ff.ToString());
                            switch (sComp)
                            {
                                case "<<End Date(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            // CONVERT style 5 renders the date as dd-mm-yy, for
                                            // example 31-12-24. The name part must be written the
                                            // same way, which is what the "(DD-MM-YY)" in the
                                            // label asks for.
                                            prjEnddate = " CONVERT(VARCHAR,END_DATE,5) = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            prjEnddate = "  CONVERT(VARCHAR,END_DATE,5) LIKE (N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjEnddate = "  CONVERT(VARCHAR,END_DATE,5) LIKE (N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjEnddate = "  CONVERT(VARCHAR,END_DATE,5) LIKE ( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        // With %<<End Date(DD-MM-YY)>> and a crop that leaves -24,
                                        // the fragment is CONVERT(VARCHAR,END_DATE,5) LIKE
                                        // (N'%-24'). Under style 5 this selects any project ending
                                        // in a year whose last two digits are 24.
                                        logicSql += string.Concat(prjEnddate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Project Description>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prjDescr = " ORDER_DESCRIPTION = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prjDescr = " ORDER_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjDescr = " ORDER_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjDescr = " ORDER_DESCRIPTION LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prjDescr, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Project ID>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // Project ID is compared with ORDER_NO and not with
                                        // ORDER_ID. The name part must therefore carry the
                                        // project's number as text. ORDER_ID is used only to join
                                        // OM to the document.
                                        if (blnIsPercentageFound == false)
                                            prjId = " ORDER_NO = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prjId = " ORDER_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjId = " ORDER_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjId = " ORDER_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prjId, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Project Short description>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prjShortDescr = " ORDER_SHORT_DESCRIPTION = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prjShortDescr = " ORDER_SHORT_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjShortDescr = " ORDER_SHORT_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjShortDescr = " ORDER_SHORT_DESCRIPTION LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prjShortDescr, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Project Manager>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prjMgr = " PROJECT_MANAGER = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prjMgr = " PROJECT_MANAGER LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjMgr = " PROJECT_MANAGER LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjMgr = " PROJECT_MANAGER LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prjMgr, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Start Date(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            // Style 5 pads the day and the month to two digits. An
                                            // exact rule must therefore give all eight characters,
                                            // such as 01-04-24. A name part of 1-4-24 never equals
                                            // the converted date.
                                            prjStartDate = " CONVERT(VARCHAR,START_DATE,5) = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            prjStartDate = " CONVERT(VARCHAR,START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjStartDate = " CONVERT(VARCHAR,START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjStartDate = " CONVERT(VARCHAR,START_DATE,5) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prjStartDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Part")
                        {
                            // Part rules use PM, SM and RSH, which hang off PART_DOCUMENTS by LEFT
                            // joins. A document linked to three parts gives three joined rows, and
                            // a rule passes when any one of those parts matches. DISTINCT then
                            // folds the rows back into one, as long as the selected columns agree.
                            sTableName = System.IO.Path.GetFileNameWithoutExtension(ff.ToString());
                            switch (sComp)
                            {
                                case "<<Collaborator Part number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prtClPNo = " CLBTR_PART_NO = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtClPNo = " CLBTR_PART_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtClPNo = " CLBTR_PART_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtClPNo = " CLBTR_PART_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtClPNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Created By>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // PM.CREATED_BY is the creator of the linked part, not of
                                        // the document. The document creator is tested by the
                                        // Document object's Created By rule.
                                        if (blnIsPercentageFound == false)
                                            prtcreatedby = " PM.CREATED_BY=N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtcreatedby = " PM.CREATED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtcreatedby = " PM.CREATED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtcreatedby = " PM.CREATED_BY LIKE(N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtcreatedby, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Source>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // SM is reached through PM.SOURCE_ID, so a source rule can
                                        // match only documents linked to a part that has a source
                                        // row.
                                        if (blnIsPercentageFound == false)
                                            prtSource = " SM.SOURCE_CODE = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtSource = " SM.SOURCE_CODE LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtSource = " SM.SOURCE_CODE LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtSource = " SM.SOURCE_CODE LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtSource, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Part description>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prtDescr = " PART_DESC = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtDescr = " PART_DESC LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtDescr = " PART_DESC LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtDescr = " PART_DESC LIKE(N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtDescr, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Part genealogy>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // Part genealogy writes the same unqualified
                                        // GENEALOGY_STRING column that the Document Genealogy rule
                                        // uses. In its exact form it compares the whole string
                                        // with "=" and does not use the "-->" forms chosen by the
                                        // display pattern.
                                        if (blnIsPercentageFound == false)
                                            prtDocNo = " GENEALOGY_STRING = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtDocNo = " GENEALOGY_STRING LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtDocNo = " GENEALOGY_STRING LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtDocNo = " GENEALOGY_STRING LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtDocNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Part number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // A rule written %<<Part number>>% whose crop leaves 200
                                        // gives PART_NO LIKE(N'%200%'). It matches P-2001 and
                                        // X200, and a document passes when any linked part has
                                        // such a number.
                                        if (blnIsPercentageFound == false)
                                            prtPN = " PART_NO = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtPN = " PART_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtPN = " PART_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtPN = " PART_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtPN, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Part status>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // The part status rule always adds PART_STATUS IN
                                        // (0,1,2,3). The cropped text is not used, although it is
                                        // still computed.
                                        prtStatus = " PART_STATUS IN(0,1,2,3)";
                                        logicSql += string.Concat(prtStatus, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Released by>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prtReleasedBy = " PM.RELEASED_BY = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtReleasedBy = " PM.RELEASED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtReleasedBy = " PM.RELEASED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtReleasedBy = " PM.RELEASED_BY LIKE(N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtReleasedBy, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Revision number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // RSH joins on PM.INT_REV_NO = RSH.INTERNAL_REV_NO, so the
                                        // value compared here is the external revision recorded
                                        // for the part's internal revision. A part whose internal
                                        // revision has no row in the series table has NULL here
                                        // and cannot match.
                                        if (blnIsPercentageFound == false)
                                            prtRevNo = " RSH.EXTERNAL_REV_NO = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtRevNo = " RSH.EXTERNAL_REV_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtRevNo = " RSH.EXTERNAL_REV_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtRevNo = " RSH.EXTERNAL_REV_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtRevNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Change request")
                        {
                            // Change request rules read CM and CCM, reached through CR_OBJECTS
                            // rows with OBJECT_TYPE = 0 for this document. A document linked to
                            // several change requests is joined once per request, and it passes
                            // when any one of them matches.
                            sTableName = System.IO.Path.GetFileNameWithoutExtension(ff.ToString());
                            switch (sComp)
                            {
                                case "<<CR Reference number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            crRefNo = " CR_REF_NO = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            crRefNo = " CR_REF_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            crRefNo = " CR_REF_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            crRefNo = " CR_REF_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        if (crRefNo.Length > 0)
                                            logicSql += string.Concat(crRefNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<CR category>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // CCM is joined on CM.CR_CATEGORY, so the category text is
                                        // compared only for documents that have a change request
                                        // with a category row.
                                        if (blnIsPercentageFound == false)
                                            crCategory = " CCM.CATEGORY_DESCR = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            crCategory = " CCM.CATEGORY_DESCR LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            crCategory = " CCM.CATEGORY_DESCR LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            crCategory = " CCM.CATEGORY_DESCR LIKE(N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(crCategory, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<CR Status>>":
                                    {
                                        // If the crop leaves "open", ToUpper gives OPEN and the
                                        // fragment is CM.STATUS=0. "Closed" matches none of the
                                        // listed words and becomes CM.STATUS=8. ACTION PENDING and
                                        // ACTION_PENDING both map to 0 here.
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                           dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // CR status words map to fixed codes, compared in upper
                                        // case. Any unlisted text falls back to status 8.
                                        if (sTableName.ToUpper() == "ACTION PENDING" || sTableName.ToUpper() == "ACTION_PENDING" || sTableName.ToUpper() == "OPEN")
                                            crStatus = " CM.STATUS=0";
                                        else if (sTableName.ToUpper() == "WORK IN PROGRESS")
                                            crStatus = " CM.STATUS=1";
                                        else if (sTableName.ToUpper() == "APPROVED")
                                            crStatus = " CM.STATUS=2";
                                        else if (sTableName.ToUpper() == "REJECTED")
                                            crStatus = " CM.STATUS=3";
                                        else
                                            crStatus = " CM.STATUS=8";
                                        if (crStatus.Length > 0)
                                            logicSql += string.Concat(crStatus, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Workflow")
                        {
                            // The Workflow rules need the SD and RH aliases, which exist only in
                            // wfJoin. That join is added to the query whenever any rule in the
                            // table has OBJECT Workflow. Removing the table check below would
                            // leave these fragments naming aliases that no join defines.
                            sTableName = System.IO.Path.GetFileNameWithoutExtension(ff.ToString());
                            switch (sComp)
                            {
                                case "<<Current stage>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            wfCurrentStageName = " SD.STAGE_NAME = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            wfCurrentStageName = " SD.STAGE_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            wfCurrentStageName = " SD.STAGE_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            wfCurrentStageName = " SD.STAGE_NAME LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(wfCurrentStageName, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Current stage user>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            // RH.SENT_TO is compared on the routing rows that the
                                            // workflow join limits to STATUS 0. The value is
                                            // therefore compared with the recipient of the open
                                            // routing step and not with earlier recipients.
                                            wfCurrentStageuser = " RH.SENT_TO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            wfCurrentStageuser = " RH.SENT_TO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            wfCurrentStageuser = " RH.SENT_TO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            wfCurrentStageuser = " RH.SENT_TO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(wfCurrentStageuser, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Task")
                        {
                            // Task rules read WD, the WBS_DETAILS row reached through WBS_OBJECTS
                            // with OBJECT_TYPE = 0 for this document. A document tied to several
                            // tasks passes when any one task matches.
                            sTableName = System.IO.Path.GetFileNameWithoutExtension(ff.ToString());
                            switch (sComp)
                            {
                                case "<<Task Name>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskName = " TASK_NAME = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskName = " TASK_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskName = " TASK_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskName = " TASK_NAME LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskName, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Actual Finish(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // Task date rules compare the dd-mm-yy text that style 5
                                        // produces. A name part of 05-03-24 gives
                                        // CONVERT(VARCHAR,ACT_FINISH_DATE,5)= N'05-03-24'. A task
                                        // with no actual finish date converts to NULL and never
                                        // matches.
                                        if (blnIsPercentageFound == false)
                                            tskactFinshDate = " CONVERT(VARCHAR,ACT_FINISH_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskactFinshDate = " CONVERT(VARCHAR,ACT_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskactFinshDate = " CONVERT(VARCHAR,ACT_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskactFinshDate = " CONVERT(VARCHAR,ACT_FINISH_DATE,5) LIKE(N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskactFinshDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Actual Start(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskActStartDate = " CONVERT(VARCHAR,ACT_START_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskActStartDate = " CONVERT(VARCHAR,ACT_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskActStartDate = " CONVERT(VARCHAR,ACT_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskActStartDate = " CONVERT(VARCHAR,ACT_START_DATE,5) LIKE(N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskActStartDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Budget Duration>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // For an exact match the numeric duration is converted to
                                        // text so it can be compared with the name part. The LIKE
                                        // forms compare the column directly.
                                        if (blnIsPercentageFound == false)
                                            tskBudgetDuration = " CONVERT(VARCHAR, BUDGETED_DURATION)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskBudgetDuration = " BUDGETED_DURATION LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskBudgetDuration = " BUDGETED_DURATION LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskBudgetDuration = " BUDGETED_DURATION LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskBudgetDuration, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Client Document Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // WD.CLIENT_DOC_NO is the task's client document number.
                                        // It is a different column from DOC_INFO.CLIENT_DOC_NO,
                                        // which the Document rule tests under a label that differs
                                        // from this one only in case.
                                        if (blnIsPercentageFound == false)
                                            tskClientDocNo = " WD.CLIENT_DOC_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskClientDocNo = " WD.CLIENT_DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskClientDocNo = " WD.CLIENT_DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskClientDocNo = " WD.CLIENT_DOC_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskClientDocNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<File Name>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // In the Task branch the File Name rule crops the name
                                        // without its extension and stores its fragment in
                                        // docOrgFileName.
                                        if (blnIsPercentageFound == false)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docOrgFileName, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Internal Finish(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskInternalFinshDate = " CONVERT(VARCHAR,INTR_FINISH_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskInternalFinshDate = " CONVERT(VARCHAR,INTR_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskInternalFinshDate = " CONVERT(VARCHAR,INTR_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskInternalFinshDate = " CONVERT(VARCHAR,INTR_FINISH_DATE,5) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskInternalFinshDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Internal Start(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskStartDate = " CONVERT(VARCHAR,INTR_START_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskStartDate = " CONVERT(VARCHAR,INTR_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskStartDate = " CONVERT(VARCHAR,INTR_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskStartDate = " CONVERT(VARCHAR,INTR_START_DATE,5) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskStartDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Meeting Date(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskMeetingDate = " CONVERT(VARCHAR,MEETING_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskMeetingDate = " CONVERT(VARCHAR,MEETING_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskMeetingDate = " CONVERT(VARCHAR,MEETING_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskMeetingDate = " CONVERT(VARCHAR,MEETING_DATE,5) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskMeetingDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Percentage Completed>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // PERCENT_COMPLETED is turned into text in every form. An
                                        // exact rule must therefore equal the text CONVERT
                                        // produces for the stored value, and a LIKE rule matches
                                        // against that same text.
                                        if (blnIsPercentageFound == false)
                                            tskPercComp = " CONVERT(VARCHAR,PERCENT_COMPLETED)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskPercComp = " CONVERT(VARCHAR,PERCENT_COMPLETED) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskPercComp = " CONVERT(VARCHAR,PERCENT_COMPLETED) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskPercComp = " CONVERT(VARCHAR,PERCENT_COMPLETED) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskPercComp, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Revision Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // WD.TASK_REVNO is also converted to text in every form.
                                        // %<<Revision Number>> with the value 2 becomes
                                        // LIKE(N'%2'), which matches 2, 12 and 22.
                                        if (blnIsPercentageFound == false)
                                            tskRevNo = " CONVERT(VARCHAR,WD.TASK_REVNO)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskRevNo = " CONVERT(VARCHAR,WD.TASK_REVNO) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskRevNo = " CONVERT(VARCHAR,WD.TASK_REVNO) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskRevNo = " CONVERT(VARCHAR,WD.TASK_REVNO) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskRevNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Schedule Finish(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskForstFinshDate = " CONVERT(VARCHAR,FORECAST_FINISH_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskForstFinshDate = "  CONVERT(VARCHAR,FORECAST_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskForstFinshDate = "  CONVERT(VARCHAR,FORECAST_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskForstFinshDate = "  CONVERT(VARCHAR,FORECAST_FINISH_DATE,5) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskForstFinshDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Schedule Start(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskForecastStartDate = " CONVERT(VARCHAR,FORECAST_START_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskForecastStartDate = " CONVERT(VARCHAR,FORECAST_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskForecastStartDate = " CONVERT(VARCHAR,FORECAST_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskForecastStartDate = " CONVERT(VARCHAR,FORECAST_START_DATE,5) LIKE(N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskForecastStartDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Scheduled By>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskScheduledBy = " WD.APPROVED_BY= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskScheduledBy = " WD.APPROVED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskScheduledBy = " WD.APPROVED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskScheduledBy = " WD.APPROVED_BY LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskScheduledBy, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Sheet Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskSheetNo = " WD.SHEET_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskSheetNo = " WD.SHEET_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskSheetNo = " WD.SHEET_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskSheetNo = " WD.SHEET_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskSheetNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Change Note")
                        {
                            // Change Note rules read DM through DCN_OBJECTS rows with OBJECT_TYPE
                            // = 0. A document linked to several change notes passes when any one
                            // of them matches.
                            sTableName = System.IO.Path.GetFileNameWithoutExtension(ff.ToString());
                            switch (sComp)
                            {
                                case "<<CN Reference Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                           dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            dcnRefNo = " DCN_REF_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            dcnRefNo = " DCN_REF_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            dcnRefNo = " DCN_REF_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            dcnRefNo = " DCN_REF_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(dcnRefNo, " ", dr["CONDITION"].ToString());
                                        // This break sits inside the braces, unlike in the other
                                        // cases. The behaviour is the same.
                                        break;
                                    }
                                case "<<CN Status>>":
                                    {
                                        // If the crop leaves "open", the fragment is DM.STATUS =0.
                                        // Unlike the CR Status rule, ACTION_PENDING with an
                                        // underscore is not listed here, so it falls back to
                                        // DM.STATUS =9.
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                           dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // CN status words map to fixed codes, compared in upper
                                        // case. Any unlisted text falls back to status 9.
                                        if (sTableName.ToUpper() == "ACTION PENDING" || sTableName.ToUpper() == "OPEN")
                                            dcnStatus = " DM.STATUS =0 ";
                                        else if (sTableName.ToUpper() == "WORK IN PROGRESS")
                                            dcnStatus = " DM.STATUS =1";
                                        else if (sTableName.ToUpper() == "APPROVED")
                                            dcnStatus = " DM.STATUS =2";
                                        else if (sTableName.ToUpper() == "REJECTED")
                                            dcnStatus = " DM.STATUS =3";
                                        else
                                            dcnStatus = " DM.STATUS =9";
                                        if (dcnStatus.Length > 0)
                                            logicSql += string.Concat(dcnStatus, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                    }
                    // A FILE_COMPOSITION value of 0 limits file entries to documents with that
                    // composition. Folder entries use 1 further down.
                    int strTargetVersion;
                    strTargetVersion = 0;
                    // REPLACE_FILE_NAME is the directory and the entry name joined with a
                    // backslash, and it marks which local file each matched row would replace.
                    // SELECT_REPLACE is 1 so that every row starts out selected.
                    sSql[dp] = " SELECT DISTINCT 1 as SELECT_REPLACE, N'" + oTools.CompileSQL(dInfo.ToString().Trim())
                         + "\\" + oTools.CompileSQL(ff.ToString().Trim()) + "' AS REPLACE_FILE_NAME " +
                            " ,DOC_INFO.IDOC_ID,DOC_INFO.CLIENT_DOC_NO,DOC_INFO.CREATED_BY,DOC_DESCRIPTION,DOC_INFO.DOC_NO,DOC_STATUS,FILE_INDEX.ORIGINAL_F_NAME,LCS_CODE," +
							" DOC_INFO.REV_SERIES_ID,FILE_INDEX.DOC_TYPE,DOC_INFO.SHEET_NO,DOC_INFO.VERSION_NO,DOC_INFO.REV_NO_INDEX,DOC_INFO.INT_REV_NO,REV_NO_VALUE,DOC_INFO.SHEET_NO,SHEET_SIZE,DOC_INFO.VENDOR_DOC_NO,'' as REPLACE_COMMENT" +
							",REV_NO_INDEX AS OLD_USER_REV_INDEX,REV_NO_VALUE AS OLD_USER_REV_NO,DOC_INFO.FILE_COMPOSITION,DOC_INFO.GENO_KEY,DOC_INFO.IS_PUBLISHED,FILE_INDEX.FILE_TYPE,FILE_INDEX.IS_ENCRYPTED,DOC_INFO.FILE_ID " +
                            " FROM DOC_INFO " +
                            " INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID " +
							 " INNER JOIN GENEALOGY ON GENEALOGY.GENO_KEY=DOC_INFO.GENO_KEY " +
                            "  LEFT JOIN DOC_SIZE_MSTR DSM ON DSM.SHT_SIZE=DOC_INFO.SHEET_SIZE " +
                            " LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID=DOC_INFO.ORDER_ID " +
                            " LEFT OUTER JOIN PART_DOCUMENTS PD ON PD.IDOC_ID = DOC_INFO.IDOC_ID " +
                            "LEFT JOIN PART_MASTER PM ON PD.PART_ID=PM.PART_ID LEFT JOIN REV_SERIES_DTL_MSTR RSH ON PM.INT_REV_NO=RSH.INTERNAL_REV_NO " +
                         " LEFT JOIN SOURCE_MASTER SM ON SM.SOURCE_ID=PM.SOURCE_ID " +
                         " LEFT OUTER JOIN DCN_OBJECTS DO ON DO.OBJECT_ID = DOC_INFO.IDOC_ID AND DO.OBJECT_TYPE = 0 " +
                         " LEFT JOIN DCN_MST DM ON DM.DCN_ID = DO.DCN_ID " +
                         " LEFT OUTER JOIN CR_OBJECTS CO ON CO.OBJECT_ID = DOC_INFO.IDOC_ID AND CO.OBJECT_TYPE = 0 " +
                         " LEFT JOIN CR_MST CM ON CM.CR_ID = CO.CR_ID " +
                         "LEFT JOIN CR_CATEGORY_MSTR CCM ON CM.CR_CATEGORY=CCM.CATEGORY_ID " +
                         " LEFT OUTER JOIN WBS_OBJECTS WO ON  WO.OBJECT_ID = DOC_INFO.IDOC_ID AND WO.OBJECT_TYPE = 0 " +
                         " LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID = WO.TASK_ID ";

                    // The security join is appended only when project security is on.
                    if (oTools.ProjectSecurity == 1)
                        sSql[dp] += ProjectSecurityJoin();
                    // The workflow joins are INNER joins. Once any rule uses the Workflow object,
                    // only documents with a run in status 0 and a routing step in status 0 can
                    // match, whichever rule is being checked.
                    if (oDtAutoLinkDetails.Select("OBJECT='Workflow'").Length > 0)
                        wfJoin = " INNER JOIN WF_RUN WR ON WR.OBJECT_TYPE='DOC' AND GUIDED_UNGUIDED = 1 AND WR.OBJECT_ID=DOC_INFO.IDOC_ID AND WR.STATUS=0 " +
                            " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID AND RH.STATUS=0 " +
                            " INNER JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID = WR.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID ";
                    // Added after the fixed LEFT JOIN on ORDER_MASTER, because this join uses the
                    // OM alias that it introduces.
                    if (DocCreatedOn.Length > 0)
                        sSql[dp] += " INNER JOIN CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE ";
                    // All joins are appended before any WHERE text, so the fixed join list, the
                    // security join, the customer join and the workflow join must stay ahead of
                    // the condition handling below. wfJoin is empty when no rule uses the Workflow
                    // object.
                    if (wfJoin.Length > 0)
                        sSql[dp] += wfJoin;
                    // Condition receives logicSql with its trailing connector cut away. It stays
                    // empty when no rule produced a fragment, for example when every rule names an
                    // OBJECT or PROPERTY that no case handles.
                    string Condition = string.Empty;
                    if (logicSql.Length > 0)
                    {
                        // logicSql always ends with the CONDITION of the last rule, and that
                        // trailing connector is cut off here. For example, "DOC_NO = N'1'  OR"
                        // loses its last two characters. The length is taken from the trimmed
                        // text, so trailing spaces after the connector would shift the cut.
                        if (logicSql.EndsWith("OR"))
                        {
                            // A CONDITION other than OR or |AND| stays in the text unchanged.
                            Condition = logicSql.Substring(0, logicSql.Trim().Length - 2);
                        }
                        else if (logicSql.EndsWith("|AND|"))
                            Condition = logicSql.Substring(0, logicSql.Trim().Length - 5);
                        else
                            Condition = logicSql;
                    }
                    // With no conditions FILE_COMPOSITION is not filtered, and only the project
                    // security check, when on, adds a WHERE clause.
                    if (Condition.Length > 0)
                    {
                        try
                        {

                            // The text is split on the |AND| markers and each piece is put in
                            // brackets, so OR binds tighter than AND. For example, "A OR B |AND|
                            // C" becomes "(A OR B ) AND ( C)".
                            string[] andSeparator = new string[] { "|AND|" };
                            string[] andConditions;
                            // StringSplitOptions.None keeps every piece, so the number of
                            // bracketed groups is one more than the number of |AND| markers left
                            // in Condition. With A |AND| B |AND| C there are three groups.
                            andConditions = Condition.Split(andSeparator, StringSplitOptions.None);
                            string andKeys = string.Empty;
                            foreach (string key in andConditions)
                            {
                                if (andKeys == string.Empty)
                                    andKeys = "(" + key + ")";
                                else
                                    andKeys = andKeys + " AND (" + key + ")";
                            }
                            // Split always returns at least one piece, so andKeys is never empty
                            // here.
                            if (andKeys.Length > 0)
                                sSql[dp] += " WHERE FILE_COMPOSITION=" + strTargetVersion +
                                     " AND " + andKeys;
                            else
                                sSql[dp] += " WHERE FILE_COMPOSITION=" + strTargetVersion +
                                      " AND " + Condition;
                            // With project security on, the user must be a resource of the
                            // document's project or its creator. Documents without a project are
                            // also allowed when ShowProjIndependentDocs is 1.
                            if (oTools.ProjectSecurity == 1)
                            {
                                // ProjectSecurityFilter starts with "(", so this produces "...
                                // AND(ORDER_RESOURCES.LOGIN_NAME = ...)". The whole security test
                                // is joined by AND to the bracketed rule groups and cannot be
                                // loosened by an OR inside them.
                                sSql[dp] += " AND" + ProjectSecurityFilter();
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (oTools.ProjectSecurity == 1)
                    {
                        // With no rule conditions but security on, the WHERE clause holds only the
                        // security test. The query then lists every document the user may see,
                        // with no FILE_COMPOSITION filter.
                        sSql[dp] += " WHERE " + ProjectSecurityFilter();
                    }
                    // The slot is filled and the index advances only on success. A failed entry
                    // leaves its slot to the next entry.
                    dp = dp + 1;
                    // rc becomes 1 as soon as any entry reaches this point. Later failures do not
                    // set it back, so a return value of 1 means at least one slot holds a query,
                    // not that all entries succeeded.
                    rc = 1;
                }
                catch (Exception ex)
                {
                    // Only the last failure message survives in sErr. A later successful entry
                    // does not clear it.
                    sErr = ex.Message;
                    try
                    {
                        // Logging failures are swallowed so that logging cannot stop the remaining
                        // entries from being processed.
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                    }
                    catch
                    {
                    }
                }

            }
            // Folders go through the same rules as files, but the whole folder name is cropped.
            // There is no extension to strip and no separate copy for the File Name rule.
            foreach (DirectoryInfo df in ofolder)
            {
                // These are the same resets as in the file loop. Each folder starts with no
                // fragments and no joins left over from the last file or folder.
                tskName = string.Empty;
                tskactFinshDate = string.Empty;
                tskActStartDate = string.Empty;
                tskBudgetDuration = string.Empty;
                tskClientDocNo = string.Empty; ;
                docOrgFileName = string.Empty;
                tskInternalFinshDate = string.Empty;
                tskStartDate = string.Empty;
                tskMeetingDate = string.Empty;
                tskPercComp = string.Empty;
                tskRevNo = string.Empty;
                tskForstFinshDate = string.Empty;
                tskForecastStartDate = string.Empty;
                tskScheduledBy = string.Empty;
                tskSheetNo = string.Empty;
                wfCurrentStageName = string.Empty;
                wfCurrentStageuser = string.Empty;
                crRefNo = string.Empty;
                crCategory = string.Empty;
                crStatus = string.Empty;
                dcnRefNo = string.Empty;
                dcnStatus = string.Empty;
                prjEnddate = string.Empty;
                prjDescr = string.Empty;
                prjId = string.Empty;
                prjShortDescr = string.Empty;
                prjMgr = string.Empty;
                prjStartDate = string.Empty;
                docClDocNo = string.Empty;
                docCrBy = string.Empty;
                docDescr = string.Empty;
                docDocNo = string.Empty;
                docStatus = string.Empty;
                docFname = string.Empty;
                docRelBy = string.Empty;
                docLifeCycle = string.Empty;
                docIntRevNo = string.Empty;
                docSHtNo = string.Empty;
                docSHtSize = string.Empty;
                docVdDocNo = string.Empty;
                prtClPNo = string.Empty;
                prtcreatedby = string.Empty;
                prtDescr = string.Empty;
                prtDocNo = string.Empty;
                prtPN = string.Empty;
                prtSbgnNo = string.Empty;
                prtSource = string.Empty;
                prtStatus = string.Empty;
                prtReleasedBy = string.Empty;
                prtRevNo = string.Empty;
                tableName = string.Empty;
                logicSql = string.Empty;
                DocCreatedOn = string.Empty;
                wfJoin = string.Empty;
                // The folder name is reset for every rule in each object branch, so each rule
                // crops the full name.
                sTableName = df.ToString();
                // The folder loop has its own try. A failing folder records its message and leaves
                // its slot for the next folder, in the same way as a failing file.
                try
                {
                    foreach (DataRow dr in oDtAutoLinkDetails.Rows)
                    {
                        blnIsPercentageFound = false;
                        sEndswith = false;
                        sStartswith = false;
                        if (dr["PROPERTY"] == DBNull.Value || dr["PROPERTY"].ToString().Length <= 0)
                        {
                            throw new Exception("Invalid property specified in the logic.");
                        }
                        if (dr["OBJECT"] == DBNull.Value || dr["OBJECT"].ToString().Length <= 0)
                        {
                            throw new Exception("Invalid property specified in the logic.");
                        }

                        if (dr["PROPERTY"].ToString().Contains("%"))
                        {
                            sComp = dr["PROPERTY"].ToString().Replace("%", "");
                            sStartswith = dr["PROPERTY"].ToString().StartsWith("%");
                            sEndswith = dr["PROPERTY"].ToString().EndsWith("%");
                            blnIsPercentageFound = true;
                        }
                        else
                            sComp = dr["PROPERTY"].ToString();
                        sOperator = dr["OBJECT"].ToString();
                        if (sOperator == "Document")
                        {
                            sTableName = df.ToString();
                            switch (sComp)
                            {
                                case "<<Client document number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // For a folder named ABC-7 whose crop keeps the whole
                                        // name, an unmarked rule writes DOC_INFO.CLIENT_DOC_NO=
                                        // N'ABC-7'. A rule written <<Client document number>>%
                                        // writes LIKE ( N'ABC-7%') and also matches ABC-70.
                                        if (blnIsPercentageFound == false)
                                            docClDocNo = " DOC_INFO.CLIENT_DOC_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docClDocNo = " DOC_INFO.CLIENT_DOC_NO LIKE (N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docClDocNo = " DOC_INFO.CLIENT_DOC_NO LIKE (N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docClDocNo = " DOC_INFO.CLIENT_DOC_NO LIKE ( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docClDocNo, " ", dr["CONDITION"].ToString());

                                    }
                                    break;
                                case "<<Created By>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                                                        dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docCrBy = " DOC_INFO.CREATED_BY= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docCrBy = " DOC_INFO.CREATED_BY LIKE (N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docCrBy = " DOC_INFO.CREATED_BY LIKE (N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docCrBy = " DOC_INFO.CREATED_BY LIKE ( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docCrBy, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Customer Name>>":
                                    {
                                        // DocCreatedOn is cleared for each folder, so the INNER
                                        // customer join is added only to the queries of entries
                                        // that meet a customer rule. Because the table is shared,
                                        // in practice that is every entry once such a rule exists.
                                        if (DocCreatedOn == string.Empty)
                                            DocCreatedOn = " INNER JOIN CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE ";
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docCrBy = " CUSTOMER_MSTR.NAME= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else
                                        {
                                            if (sEndswith == true && sStartswith == true)
                                                docCrBy = " CUSTOMER_MSTR.NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                            else if (sStartswith == true)
                                                docCrBy = " CUSTOMER_MSTR.NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                            else if (sEndswith == true)
                                                docCrBy = " CUSTOMER_MSTR.NAME LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        }
                                        logicSql += string.Concat(docCrBy, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Document description>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                                dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docDescr = " DOC_DESCRIPTION= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docDescr = " DOC_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docDescr = " DOC_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docDescr = " DOC_DESCRIPTION LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docDescr, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                // In folder queries an exact genealogy rule compares the whole
                                // genealogy string with "=". The display pattern read above does
                                // not apply.
                                case "<<Document Genealogy>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // An unmarked rule that keeps A1 matches only documents
                                        // whose whole genealogy string is A1. A document under
                                        // P-->A1 needs a marked rule such as %<<Document
                                        // Genealogy>>, which writes LIKE(N'%A1').
                                        if (blnIsPercentageFound == false)
                                            tableName = " GENEALOGY_STRING= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tableName = " GENEALOGY_STRING LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tableName = " GENEALOGY_STRING LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tableName = " GENEALOGY_STRING LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tableName, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Document Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                                dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // A rule written %<<Document Number>>% for a folder named
                                        // 500 gives DOC_INFO.DOC_NO LIKE(N'%500%'), which matches
                                        // D-500-1 and 1500 alike.
                                        if (blnIsPercentageFound == false)
                                            docDocNo = " DOC_INFO.DOC_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (blnIsPercentageFound == true)
                                            if (sEndswith == true && sStartswith == true)
                                                docDocNo = " DOC_INFO.DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                            else if (sStartswith == true)
                                                docDocNo = " DOC_INFO.DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                            else if (sEndswith == true)
                                                docDocNo = " DOC_INFO.DOC_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docDocNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Document Status>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // A folder named Approved, with a crop that keeps the
                                        // whole name, gives DOC_STATUS =3, and a folder named
                                        // Released gives DOC_STATUS IN(1,3). Status 3 is therefore
                                        // picked up by both words.
                                        if (sTableName.ToUpper() == "RELEASED" || sTableName.ToUpper() == "RELEASE")
                                            docStatus = " DOC_STATUS IN(1,3)";
                                        else if (sTableName.ToUpper() == "WORK IN PROGRESS")
                                            docStatus = " DOC_STATUS =0";
                                        else if (sTableName.ToUpper() == "WORKFLOW COMPLETED")
                                            docStatus = " DOC_STATUS =2";
                                        else if (sTableName.ToUpper() == "APPROVED")
                                            docStatus = " DOC_STATUS =3";
                                        else if (sTableName.ToUpper() == "CANCELLED")
                                            docStatus = " DOC_STATUS =4";
                                        else
                                            docStatus = " DOC_STATUS =9";
                                        if (docStatus.Length > 0)
                                            logicSql += string.Concat(docStatus, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<File Name>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // For a folder named DOC-200, an unmarked File Name rule
                                        // that keeps the whole name tests
                                        // FILE_INDEX.ORIGINAL_F_NAME= N'DOC-200'. A matching
                                        // document must have been stored under exactly that name,
                                        // with no extension.
                                        if (blnIsPercentageFound == false)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docOrgFileName, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Released by>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docRelBy = " DOC_INFO.RELEASED_BY= N'" + oTools.CompileSQL(sTableName) + "'";
                                        else if (sEndswith == true && sStartswith == true)
                                            docRelBy = " DOC_INFO.RELEASED_BY like(N'%" + oTools.CompileSQL(sTableName) + "%')";
                                        else if (sStartswith == true)
                                            docRelBy = " DOC_INFO.RELEASED_BY like(N'%" + oTools.CompileSQL(sTableName) + "')";
                                        else if (sEndswith == true)
                                            docRelBy = " DOC_INFO.RELEASED_BY like( N'" + oTools.CompileSQL(sTableName) + "%')";
                                        logicSql += string.Concat(docRelBy, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Lifecycle Status>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docLifeCycle = " STATUS_CODE= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docLifeCycle = " STATUS_CODE like(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docLifeCycle = " STATUS_CODE like(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docLifeCycle = " STATUS_CODE like( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docLifeCycle, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Internal Revision Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docIntRevNo = " DOC_INFO.REV_NO_VALUE= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docIntRevNo = " DOC_INFO.REV_NO_VALUE LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docIntRevNo = " DOC_INFO.REV_NO_VALUE LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docIntRevNo = " DOC_INFO.REV_NO_VALUE LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docIntRevNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Sheet Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docSHtNo = " DOC_INFO.SHEET_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docSHtNo = " DOC_INFO.SHEET_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docSHtNo = " DOC_INFO.SHEET_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docSHtNo = " DOC_INFO.SHEET_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docSHtNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Sheet Size>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docSHtSize = " DSM.SHT_DESC= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docSHtSize = " DSM.SHT_DESC LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docSHtSize = " DSM.SHT_DESC LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docSHtSize = " DSM.SHT_DESC LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docSHtSize, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Vendor document number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docVdDocNo = " DOC_INFO.VENDOR_DOC_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docVdDocNo = " DOC_INFO.VENDOR_DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docVdDocNo = " DOC_INFO.VENDOR_DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docVdDocNo = " DOC_INFO.VENDOR_DOC_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docVdDocNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Project")
                        {
                            sTableName = df.ToString();
                            switch (sComp)
                            {
                                case "<<End Date(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            // A folder named 31-12-24 with an unmarked End Date
                                            // rule that keeps the whole name gives
                                            // CONVERT(VARCHAR,END_DATE,5)= N'31-12-24'. This
                                            // selects documents whose project ends on that day.
                                            prjEnddate = " CONVERT(VARCHAR,END_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            prjEnddate = "  CONVERT(VARCHAR,END_DATE,5) LIKE (N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjEnddate = "  CONVERT(VARCHAR,END_DATE,5) LIKE (N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjEnddate = "  CONVERT(VARCHAR,END_DATE,5) LIKE ( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prjEnddate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Project Description>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prjDescr = " ORDER_DESCRIPTION= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prjDescr = " ORDER_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjDescr = " ORDER_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjDescr = " ORDER_DESCRIPTION LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prjDescr, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Project ID>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // A folder named P100 with an unmarked Project ID rule
                                        // that keeps the whole name gives ORDER_NO= N'P100'. The
                                        // folder then gathers the documents of that project.
                                        if (blnIsPercentageFound == false)
                                            prjId = " ORDER_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prjId = " ORDER_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjId = " ORDER_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjId = " ORDER_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prjId, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Project Short description>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prjShortDescr = " ORDER_SHORT_DESCRIPTION= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prjShortDescr = " ORDER_SHORT_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjShortDescr = " ORDER_SHORT_DESCRIPTION LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjShortDescr = " ORDER_SHORT_DESCRIPTION LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prjShortDescr, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Project Manager>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prjMgr = " PROJECT_MANAGER= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prjMgr = " PROJECT_MANAGER LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjMgr = " PROJECT_MANAGER LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjMgr = " PROJECT_MANAGER LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prjMgr, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Start Date(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            prjStartDate = " CONVERT(VARCHAR,START_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            prjStartDate = " CONVERT(VARCHAR,START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prjStartDate = " CONVERT(VARCHAR,START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prjStartDate = " CONVERT(VARCHAR,START_DATE,5) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prjStartDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Part")
                        {
                            sTableName = df.ToString();
                            switch (sComp)
                            {
                                case "<<Collaborator Part number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // The collaborator part number is compared on the linked
                                        // part master. A folder named C-9 with an unmarked rule
                                        // finds documents linked to a part whose CLBTR_PART_NO is
                                        // exactly C-9.
                                        if (blnIsPercentageFound == false)
                                            prtClPNo = " CLBTR_PART_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtClPNo = " CLBTR_PART_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtClPNo = " CLBTR_PART_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtClPNo = " CLBTR_PART_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtClPNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Created By>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prtcreatedby = " PM.CREATED_BY= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtcreatedby = " PM.CREATED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtcreatedby = " PM.CREATED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtcreatedby = " PM.CREATED_BY LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtcreatedby, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Source>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prtSource = " SM.SOURCE_CODE= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtSource = " SM.SOURCE_CODE LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtSource = " SM.SOURCE_CODE LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtSource = " SM.SOURCE_CODE LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtSource, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Part description>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prtDescr = " PART_DESC= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtDescr = " PART_DESC LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtDescr = " PART_DESC LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtDescr = " PART_DESC LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtDescr, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Part genealogy>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prtDocNo = " GENEALOGY_STRING= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtDocNo = " GENEALOGY_STRING LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtDocNo = " GENEALOGY_STRING LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtDocNo = " GENEALOGY_STRING LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtDocNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Part number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prtPN = " PART_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtPN = " PART_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtPN = " PART_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtPN = " PART_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtPN, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Part status>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // As in the file loop, PART_STATUS IN(0,1,2,3) is added
                                        // whatever the folder name says. PM is NULL for documents
                                        // without a linked part, so under AND this keeps only
                                        // documents linked to a part with one of these statuses.
                                        prtStatus = " PART_STATUS IN(0,1,2,3)";
                                        logicSql += string.Concat(prtStatus, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Released by>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prtReleasedBy = " PM.RELEASED_BY= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtReleasedBy = " PM.RELEASED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtReleasedBy = " PM.RELEASED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtReleasedBy = " PM.RELEASED_BY LIKE(N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtReleasedBy, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Revision number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            prtRevNo = " RSH.EXTERNAL_REV_NO = N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            prtRevNo = " RSH.EXTERNAL_REV_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            prtRevNo = " RSH.EXTERNAL_REV_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            prtRevNo = " RSH.EXTERNAL_REV_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(prtRevNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Change request")
                        {
                            sTableName = df.ToString();
                            switch (sComp)
                            {
                                case "<<CR Reference number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            crRefNo = " CR_REF_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            crRefNo = " CR_REF_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            crRefNo = " CR_REF_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            crRefNo = " CR_REF_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        if (crRefNo.Length > 0)
                                            logicSql += string.Concat(crRefNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<CR category>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            crCategory = " CCM.CATEGORY_DESCR= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            crCategory = " CCM.CATEGORY_DESCR LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            crCategory = " CCM.CATEGORY_DESCR LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            crCategory = " CCM.CATEGORY_DESCR LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(crCategory, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<CR Status>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                           dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // A folder named ACTION_PENDING, with a crop that keeps
                                        // the whole name, gives CM.STATUS=0, the same as OPEN. A
                                        // folder named Closed gives CM.STATUS=8.
                                        if (sTableName.ToUpper() == "ACTION PENDING" || sTableName.ToUpper() == "ACTION_PENDING" || sTableName.ToUpper() == "OPEN")
                                            crStatus = " CM.STATUS=0";
                                        else if (sTableName.ToUpper() == "WORK IN PROGRESS")
                                            crStatus = " CM.STATUS=1";
                                        else if (sTableName.ToUpper() == "APPROVED")
                                            crStatus = " CM.STATUS=2";
                                        else if (sTableName.ToUpper() == "REJECTED")
                                            crStatus = " CM.STATUS=3";
                                        else
                                            crStatus = " CM.STATUS=8";
                                        if (crStatus.Length > 0)
                                            logicSql += string.Concat(crStatus, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Workflow")
                        {
                            sTableName = df.ToString();
                            switch (sComp)
                            {
                                case "<<Current stage>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            wfCurrentStageName = " SD.STAGE_NAME= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            wfCurrentStageName = " SD.STAGE_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            wfCurrentStageName = " SD.STAGE_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            wfCurrentStageName = " SD.STAGE_NAME LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(wfCurrentStageName, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Current stage user>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            wfCurrentStageuser = " RH.SENT_TO=N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            wfCurrentStageuser = " RH.SENT_TO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            wfCurrentStageuser = " RH.SENT_TO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            wfCurrentStageuser = " RH.SENT_TO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(wfCurrentStageuser, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Task")
                        {
                            sTableName = df.ToString();
                            switch (sComp)
                            {
                                case "<<Task Name>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // A folder named Design with an unmarked Task Name rule
                                        // that keeps the whole name gives TASK_NAME= N'Design'. A
                                        // document passes when any task it is linked to has that
                                        // name.
                                        if (blnIsPercentageFound == false)
                                            tskName = " TASK_NAME= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskName = " TASK_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskName = " TASK_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskName = " TASK_NAME LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskName, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Actual Finish(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskactFinshDate = " CONVERT(VARCHAR,ACT_FINISH_DATE,5)=N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskactFinshDate = " CONVERT(VARCHAR,ACT_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskactFinshDate = " CONVERT(VARCHAR,ACT_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskactFinshDate = " CONVERT(VARCHAR,ACT_FINISH_DATE,5) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskactFinshDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Actual Start(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskActStartDate = " CONVERT(VARCHAR,ACT_START_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskActStartDate = " CONVERT(VARCHAR,ACT_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskActStartDate = " CONVERT(VARCHAR,ACT_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskActStartDate = " CONVERT(VARCHAR,ACT_START_DATE,5) LIKE(N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskActStartDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Budget Duration>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskBudgetDuration = " CONVERT(VARCHAR, BUDGETED_DURATION)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskBudgetDuration = " BUDGETED_DURATION LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskBudgetDuration = " BUDGETED_DURATION LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskBudgetDuration = " BUDGETED_DURATION LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskBudgetDuration, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Client Document Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskClientDocNo = " WD.CLIENT_DOC_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskClientDocNo = " WD.CLIENT_DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskClientDocNo = " WD.CLIENT_DOC_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskClientDocNo = " WD.CLIENT_DOC_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskClientDocNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<File Name>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            docOrgFileName = " FILE_INDEX.ORIGINAL_F_NAME LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(docOrgFileName, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Internal Finish(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskInternalFinshDate = " CONVERT(VARCHAR,INTR_FINISH_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskInternalFinshDate = " CONVERT(VARCHAR,INTR_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskInternalFinshDate = " CONVERT(VARCHAR,INTR_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskInternalFinshDate = " CONVERT(VARCHAR,INTR_FINISH_DATE,5) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskInternalFinshDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Internal Start(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskStartDate = " CONVERT(VARCHAR,INTR_START_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskStartDate = " CONVERT(VARCHAR,INTR_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskStartDate = " CONVERT(VARCHAR,INTR_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskStartDate = " CONVERT(VARCHAR,INTR_START_DATE,5) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskStartDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Meeting Date(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskMeetingDate = " CONVERT(VARCHAR,MEETING_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskMeetingDate = " CONVERT(VARCHAR,MEETING_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskMeetingDate = " CONVERT(VARCHAR,MEETING_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskMeetingDate = " CONVERT(VARCHAR,MEETING_DATE,5) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskMeetingDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Percentage Completed>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskPercComp = " CONVERT(VARCHAR,PERCENT_COMPLETED)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskPercComp = " CONVERT(VARCHAR,PERCENT_COMPLETED) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskPercComp = " CONVERT(VARCHAR,PERCENT_COMPLETED) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskPercComp = " CONVERT(VARCHAR,PERCENT_COMPLETED) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskPercComp, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Revision Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskRevNo = " CONVERT(VARCHAR,WD.TASK_REVNO)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskRevNo = " CONVERT(VARCHAR,WD.TASK_REVNO) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskRevNo = " CONVERT(VARCHAR,WD.TASK_REVNO) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskRevNo = " CONVERT(VARCHAR,WD.TASK_REVNO) LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskRevNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Schedule Finish(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskForstFinshDate = " CONVERT(VARCHAR,FORECAST_FINISH_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskForstFinshDate = "  CONVERT(VARCHAR,FORECAST_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskForstFinshDate = "  CONVERT(VARCHAR,FORECAST_FINISH_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskForstFinshDate = "  CONVERT(VARCHAR,FORECAST_FINISH_DATE,5) LIKE(N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskForstFinshDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Schedule Start(DD-MM-YY)>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskForecastStartDate = " CONVERT(VARCHAR,FORECAST_START_DATE,5)= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskForecastStartDate = " CONVERT(VARCHAR,FORECAST_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskForecastStartDate = " CONVERT(VARCHAR,FORECAST_START_DATE,5) LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskForecastStartDate = " CONVERT(VARCHAR,FORECAST_START_DATE,5) LIKE(N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskForecastStartDate, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Scheduled By>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskScheduledBy = " WD.APPROVED_BY= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskScheduledBy = " WD.APPROVED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskScheduledBy = " WD.APPROVED_BY LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskScheduledBy = " WD.APPROVED_BY LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskScheduledBy, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                                case "<<Sheet Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                            dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                            tskSheetNo = " WD.SHEET_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        else if (sEndswith == true && sStartswith == true)
                                            tskSheetNo = " WD.SHEET_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            tskSheetNo = " WD.SHEET_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            tskSheetNo = " WD.SHEET_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(tskSheetNo, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                        else if (sOperator == "Change Note")
                        {
                            sTableName = df.ToString();
                            switch (sComp)
                            {
                                case "<<CN Reference Number>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                           dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        if (blnIsPercentageFound == false)
                                        {
                                            dcnRefNo = " DCN_REF_NO= N'" + oTools.CompileSQL(sTableName) + "' ";
                                        }
                                        else if (sEndswith == true && sStartswith == true)
                                            dcnRefNo = " DCN_REF_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "%') ";
                                        else if (sStartswith == true)
                                            dcnRefNo = " DCN_REF_NO LIKE(N'%" + oTools.CompileSQL(sTableName) + "') ";
                                        else if (sEndswith == true)
                                            dcnRefNo = " DCN_REF_NO LIKE( N'" + oTools.CompileSQL(sTableName) + "%') ";
                                        logicSql += string.Concat(dcnRefNo, " ", dr["CONDITION"].ToString());
                                        break;
                                    }
                                case "<<CN Status>>":
                                    {
                                        cropFileName(ref sTableName, dr["CHAR_STRING"].ToString().Trim(),
                                           dr["INSERT"].ToString().Trim(), (Convert.ToInt32(dr["POSITION"].ToString())));
                                        // A folder named Work in progress gives DM.STATUS =1,
                                        // because the comparison is made in upper case. A folder
                                        // named Action_Pending falls back to DM.STATUS =9.
                                        if (sTableName.ToUpper() == "ACTION PENDING" || sTableName.ToUpper() == "OPEN")
                                            dcnStatus = " DM.STATUS =0 ";
                                        else if (sTableName.ToUpper() == "WORK IN PROGRESS")
                                            dcnStatus = " DM.STATUS =1";
                                        else if (sTableName.ToUpper() == "APPROVED")
                                            dcnStatus = " DM.STATUS =2";
                                        else if (sTableName.ToUpper() == "REJECTED")
                                            dcnStatus = " DM.STATUS =3";
                                        else
                                            dcnStatus = " DM.STATUS =9";
                                        if (dcnStatus.Length > 0)
                                            logicSql += string.Concat(dcnStatus, " ", dr["CONDITION"].ToString());
                                    }
                                    break;
                            }
                        }
                    }
                    // FILE_COMPOSITION 1 is used for folders, so folder queries look for documents
                    // of the other composition type than file queries do.
                    int strRelatedVersion;
                    strRelatedVersion = 1;
                    // The folder query has no DISTINCT, so a document joined to several parts,
                    // change notes, change requests or tasks can come back once per joined row.
                    sSql[dp] = " SELECT 1 as SELECT_REPLACE, N'" + oTools.CompileSQL(dInfo.ToString().Trim())
                    + "\\" + oTools.CompileSQL(df.ToString().Trim()) + "' AS REPLACE_FILE_NAME " +
                     " ,DOC_INFO.IDOC_ID,DOC_INFO.CLIENT_DOC_NO,DOC_INFO.CREATED_BY,DOC_DESCRIPTION,DOC_INFO.DOC_NO,DOC_STATUS,FILE_INDEX.ORIGINAL_F_NAME,LCS_CODE," +
                        " DOC_INFO.REV_SERIES_ID,FILE_INDEX.DOC_TYPE,DOC_INFO.SHEET_NO,DOC_INFO.VERSION_NO,DOC_INFO.REV_NO_INDEX,DOC_INFO.INT_REV_NO,REV_NO_VALUE,DOC_INFO.SHEET_NO,SHEET_SIZE,DOC_INFO.VENDOR_DOC_NO,'' as REPLACE_COMMENT" +
                        ",REV_NO_INDEX AS OLD_USER_REV_INDEX,REV_NO_VALUE AS OLD_USER_REV_NO,DOC_INFO.FILE_COMPOSITION,DOC_INFO.GENO_KEY,DOC_INFO.IS_PUBLISHED,FILE_INDEX.FILE_TYPE,FILE_INDEX.IS_ENCRYPTED,DOC_INFO.FILE_ID " +
                        " FROM DOC_INFO " +
                        " INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID " +
                      " INNER JOIN GENEALOGY ON GENEALOGY.GENO_KEY=DOC_INFO.GENO_KEY " +
                      "  LEFT JOIN DOC_SIZE_MSTR DSM ON DSM.SHT_SIZE=DOC_INFO.SHEET_SIZE " +
                        " LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID=DOC_INFO.ORDER_ID " +
                        " LEFT OUTER JOIN PART_DOCUMENTS PD ON PD.IDOC_ID = DOC_INFO.IDOC_ID " +
                        "LEFT JOIN PART_MASTER PM ON PD.PART_ID=PM.PART_ID LEFT JOIN REV_SERIES_DTL_MSTR RSH ON PM.INT_REV_NO=RSH.INTERNAL_REV_NO " +
                     " LEFT JOIN SOURCE_MASTER SM ON SM.SOURCE_ID=PM.SOURCE_ID " +
                     " LEFT OUTER JOIN DCN_OBJECTS DO ON DO.OBJECT_ID = DOC_INFO.IDOC_ID AND DO.OBJECT_TYPE = 0 " +
                     " LEFT JOIN DCN_MST DM ON DM.DCN_ID = DO.DCN_ID " +
                     " LEFT OUTER JOIN CR_OBJECTS CO ON CO.OBJECT_ID = DOC_INFO.IDOC_ID AND CO.OBJECT_TYPE = 0 " +
                     " LEFT JOIN CR_MST CM ON CM.CR_ID = CO.CR_ID " +
                     "LEFT JOIN CR_CATEGORY_MSTR CCM ON CM.CR_CATEGORY=CCM.CATEGORY_ID " +
                     " LEFT OUTER JOIN WBS_OBJECTS WO ON  WO.OBJECT_ID = DOC_INFO.IDOC_ID AND WO.OBJECT_TYPE = 0 " +
                     " LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID = WO.TASK_ID ";

                    // Project security joins are applied to the folder queries as in the file
                    // loop.
                    if (oTools.ProjectSecurity == 1)
                        sSql[dp] += ProjectSecurityJoin();

                    // The workflow decision is made from the whole rule table again for each
                    // folder. It is therefore the same for every query in sSql, files and folders
                    // alike.
                    if (oDtAutoLinkDetails.Select("OBJECT='Workflow'").Length > 0)
                        wfJoin = " INNER JOIN WF_RUN WR ON WR.OBJECT_TYPE='DOC' AND GUIDED_UNGUIDED = 1 AND WR.OBJECT_ID=DOC_INFO.IDOC_ID AND WR.STATUS=0 " +
                            " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID AND RH.STATUS=0 " +
                            " INNER JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID = WR.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID ";
                    // The customer join is added after the fixed LEFT JOIN on ORDER_MASTER. Its ON
                    // clause uses the OM alias, which must already be defined at this point.
                    if (DocCreatedOn.Length > 0)
                        sSql[dp] += " INNER JOIN CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE ";
                    if (wfJoin.Length > 0)
                        sSql[dp] += wfJoin;
                    string Condition = string.Empty;
                    if (logicSql.Length > 0)
                    {
                        // With a last CONDITION of |AND|, logicSql ends in " B  |AND|". The
                        // trimmed length is one less than the full length because of the leading
                        // space, so cutting 5 from it removes the marker and the space in front of
                        // it, leaving " A  OR B ".
                        if (logicSql.EndsWith("OR"))
                        {
                            Condition = logicSql.Substring(0, logicSql.Trim().Length - 2);
                        }
                        else if (logicSql.EndsWith("|AND|"))
                            Condition = logicSql.Substring(0, logicSql.Trim().Length - 5);
                        else
                            Condition = logicSql;
                    }
                    if (Condition.Length > 0)
                    {
                        try
                        {

                            string[] andSeparator = new string[] { "|AND|" };
                            string[] andConditions;
                            // For rules whose connectors are |AND| and then OR, the text " A
                            // |AND| B " splits into " A  " and " B ". These become "( A  ) AND ( B
                            // )", and the query gains WHERE FILE_COMPOSITION=1 AND followed by
                            // those groups.
                            andConditions = Condition.Split(andSeparator, StringSplitOptions.None);
                            string andKeys = string.Empty;
                            foreach (string key in andConditions)
                            {
                                if (andKeys == string.Empty)
                                    andKeys = "(" + key + ")";
                                else
                                    andKeys = andKeys + " AND (" + key + ")";
                            }
                            if (andKeys.Length > 0)
                                sSql[dp] += " WHERE FILE_COMPOSITION=" + strRelatedVersion +
                                     " AND " + andKeys;
                            else
                                sSql[dp] += " WHERE FILE_COMPOSITION=" + strRelatedVersion +
                                      " AND " + Condition;
                            if (oTools.ProjectSecurity == 1)
                            {
                                sSql[dp] += " AND" + ProjectSecurityFilter();
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (oTools.ProjectSecurity == 1)
                    {
                        sSql[dp] += " WHERE " + ProjectSecurityFilter();
                    }
                    // This advances the shared index only after success, in the same way as the
                    // file loop, so folder queries follow the file queries in sSql.
                    dp = dp + 1;
                    // The files run before the folders, so their queries take the lower slots. rc
                    // stays 1 once any file or folder has produced a query.
                    rc = 1;
                }
                catch (Exception ex)
                {
                    // The folders run after the files, so a failing folder's message replaces any
                    // message left in sErr by a failing file.
                    sErr = ex.Message;
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                    }
                    catch
                    {
                    }
                }

            }
            // The value is 1 if any file or folder produced a query, and -1 if none did.
            return rc;
        }

        // The project security join of a lookup query: the order resources of the document's
        // project and the extra join text from the security helper.
        private string ProjectSecurityJoin()
        {
            string strIn = string.Empty;
            string strSqlStr = string.Empty;
            // CSecurity is built on oTools, and ProjectViewResourcesSecurity receives the join
            // keyword, the login name and the base table DOC_INFO. Whatever it leaves in strIn
            // follows the ORDER_RESOURCES join in the returned text.
            new WSecurity.CSecurity(ref oTools).ProjectViewResourcesSecurity(ref strIn, ref strSqlStr, "LEFT JOIN",
                oTools.LoginName.ToString(), "DOC_INFO");
            // ORDER_RESOURCES is LEFT joined on the document's project, so a project with four
            // resources gives four rows per document. The filter keeps the rows where the login is
            // one of them, and DISTINCT in the file queries folds the duplicates back.
            return " LEFT JOIN ORDER_RESOURCES ON DOC_INFO.ORDER_ID = ORDER_RESOURCES.ORDER_ID " + strIn;
        }

        // The project security filter of a lookup query: the user is a resource of the
        // document's project or its creator; documents without a project also match when
        // ShowProjIndependentDocs is 1.
        private string ProjectSecurityFilter()
        {
            // For the login u1 the text so far is "(ORDER_RESOURCES.LOGIN_NAME =  N'u1' OR
            // DOC_INFO.CREATED_BY =  N'u1' ". The creator test lets users see their own documents
            // even on projects where they are not a resource.
            string sFilter = "(ORDER_RESOURCES.LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) +
                "' OR DOC_INFO.CREATED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "' ";
            // ISNULL turns a missing ORDER_ID into -2, so documents with no project pass.
            // Documents whose ORDER_ID is 0 or negative also pass.
            if (oTools.ShowProjIndependentDocs == 1)
                sFilter += " OR ISNULL(DOC_INFO.ORDER_ID,-2) < 1 ";
            // The closing bracket keeps the OR alternatives together. When the filter follows "
            // AND" or " WHERE ", it acts as one condition and cannot widen the rule conditions
            // around it.
            return sFilter + ")";
        }
    }
}
