/*
 * Builds numbers from a template's blocks and keeps a register of every number it hands out. A
 * Generate call finds the template and may let the user pick another; NextNumber then assembles
 * the number and reserves it (STATUS 0) in its own transaction, filling oDsRevMapping with the
 * block values on the way. The caller gets the number and an update-flag DataSet, and passing that
 * DataSet to Update_Status marks the number used (STATUS 1). Update_ObjectInfo and
 * UpdateDeletedStatusOfGeneratedNumber tie a number to an object or free it (STATUS 2) so a later
 * NextNumber can reuse it.
 */
using System;
using System.Data;
using System.Text;
using Npgsql;
using Search;
using Shared;

namespace NumberGenerator
{
    // Builds numbers from the blocks of a numbering template (NGEN_TEMPLATE_BLOCKS): fixed text,
    // mapped field values, the date and a serial counted per prefix (NGEN_SERIAL). Each number
    // given out is recorded in NGEN_NUMBER_DETAILS: 0 reserved, 1 used by an object, 2 free again.
    public class NumberGen
    {
        public enum ObjectType { DOCUMENT, CLIENT_DOCUMENT, VENDOR_DOCUMENT, DocumentNo, ClientDocumentNo, VendorDocumentNo, Doc_Number, Vendor_Number, DC }

        private Tools oTools;
        public bool bFromOutlookPlugin;
        /// <summary>
        /// Replaced by every NewRevMapping call, so after a Generate it holds the block values of
        /// the last number built.
        /// </summary>
        public DataSet oDsRevMapping = new DataSet();

        public NumberGen(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// The table order QUERIES, GENERATED, PAGES is fixed: callers fill GENERATED through
        /// Tables[1] with positional Rows.Add, and Update_Status reads Tables[0], [1] and [2] by
        /// index.
        /// </summary>
        private DataSet NewUpdateFlag()
        {
            DataSet oDs = new DataSet();
            DataTable oDtQueries = oDs.Tables.Add("QUERIES");
            oDtQueries.Columns.Add("ID", typeof(int)); oDtQueries.Columns.Add("SLNO", typeof(int)); oDtQueries.Columns.Add("QUERY", typeof(string));
            DataTable oDtGenerated = oDs.Tables.Add("GENERATED");
            oDtGenerated.Columns.Add("ID", typeof(int)); oDtGenerated.Columns.Add("PROJECT_ID", typeof(int)); oDtGenerated.Columns.Add("TEMPLATE_ID", typeof(int));
            oDtGenerated.Columns.Add("GENERATED_NO", typeof(string)); oDtGenerated.Columns.Add("ASSIGNED", typeof(int));
            oDtGenerated.Columns.Add("VALUE_CHANGED", typeof(int)); oDtGenerated.Columns.Add("CLIENT_VALUE_CHANGED", typeof(int)); oDtGenerated.Columns.Add("VENDER_VALUE_CHANGED", typeof(int));
            oDtGenerated.Columns.Add("QUERY", typeof(string));
            DataTable oDtPages = oDs.Tables.Add("PAGES");
            oDtPages.Columns.Add("ID", typeof(int)); oDtPages.Columns.Add("SLNO", typeof(int)); oDtPages.Columns.Add("QUERY", typeof(string));
            return oDs;
        }

        // The template a mode names: TEMPLATE and CAN_CHANGE_TEMPLATE give it, MODULE takes the module's template.
        private int TemplateOf(int iId, string sMode)
        {
            // Modes other than MODULE, compared without regard to case, return iId unchanged.
            // MODULE takes the module's lowest TEMPLATE_ID, or -1 when the module has none.
            if (!string.Equals(sMode, "MODULE", StringComparison.OrdinalIgnoreCase)) return iId;
            DataSet oDs = SmallDb.Query(oTools, "SELECT TEMPLATE_ID FROM NGEN_TEMPLATE_MASTER WHERE MODULE_ID = @p0 ORDER BY TEMPLATE_ID LIMIT 1", iId);
            return oDs.Tables[0].Rows.Count > 0 ? Convert.ToInt32(oDs.Tables[0].Rows[0][0]) : -1;
        }

        private static string MapValue(DataSet oDsMap, string sField)
        {
            // Returns an empty string when there is no map table, the table lacks FIELD_NAME, or
            // no row matches. Otherwise the first row whose FIELD_NAME matches without regard to
            // case wins, and its VALUE is trimmed.
            if (oDsMap == null || oDsMap.Tables.Count == 0 || !oDsMap.Tables[0].Columns.Contains("FIELD_NAME")) return string.Empty;
            foreach (DataRow oRow in oDsMap.Tables[0].Rows)
                if (string.Equals(Convert.ToString(oRow["FIELD_NAME"]), sField, StringComparison.OrdinalIgnoreCase))
                    return Convert.ToString(oRow["VALUE"]).Trim();
            return string.Empty;
        }

        // A query that returns a row while the number (NGEN_ID) is still reserved: the callers' presence check.
        // A number without a serial is not recorded, so nothing can take it.
        private static string PresenceQuery(int iNgenId)
        {
            // An id of zero or less means NextNumber built the number without a serial and
            // inserted nothing. A positive id is written into the statement as digits, and once
            // Update_Status sets STATUS 1 that query returns no row.
            if (iNgenId <= 0) return "SELECT 1";
            return "SELECT GEN_NO FROM NGEN_NUMBER_DETAILS WHERE STATUS = 0 AND NGEN_ID = " + iNgenId.ToString();
        }

        // Takes the next number of the template: a freed number of the same prefix first, else the next serial.
        private string NextNumber(int iTemplateId, DataSet oDsMap, DataTable oDtRev, out string rsPresenceQuery)
        {
            int iNgenId = 0;
            // Blocks are read before the transaction, in BLOCK_SEQ order. A template with no
            // blocks throws, which the Generate methods turn into -1 with the message.
            DataSet oDsBlocks = SmallDb.Query(oTools, "SELECT BLOCK_TYPE, BLOCK_VALUE, BLOCK_LENGTH, REVERSE_MAPPING_FIELD FROM NGEN_TEMPLATE_BLOCKS WHERE TEMPLATE_ID = @p0 ORDER BY BLOCK_SEQ", iTemplateId);
            if (oDsBlocks.Tables[0].Rows.Count == 0) throw new ApplicationException("The numbering template " + iTemplateId + " has no blocks.");
            string sNumber = null;
            // sNumber and iNgenId are set inside the callback and read after it returns.
            SmallDb.InTransaction(oTools, (oConn, oTrans) =>
            {
                StringBuilder sbNo = new StringBuilder();
                // iSerialAt stays -1 when there is no SERIAL block; iSerialLen is the padding
                // width of the serial.
                int iSerialAt = -1, iSerialLen = 0;
                foreach (DataRow oBlk in oDsBlocks.Tables[0].Rows)
                {
                    string sType = Convert.ToString(oBlk["BLOCK_TYPE"]).ToUpperInvariant();
                    string sValue = Convert.ToString(oBlk["BLOCK_VALUE"]);
                    string sPart;
                    if (sType == "SERIAL")
                    {
                        // A SERIAL block adds no text yet; it only marks where the digits go, so
                        // with several SERIAL blocks the last one sets the place.
                        iSerialAt = sbNo.Length;
                        iSerialLen = oBlk["BLOCK_LENGTH"] == DBNull.Value ? 0 : Convert.ToInt32(oBlk["BLOCK_LENGTH"]);
                        continue;
                    }
                    // FIELD takes the mapped value, DATE formats the current time with BLOCK_VALUE
                    // as the .NET format string, and any other block type is appended as literal
                    // text.
                    if (sType == "FIELD") sPart = MapValue(oDsMap, sValue);
                    else if (sType == "DATE") sPart = DateTime.Now.ToString(sValue);
                    else sPart = sValue;
                    sbNo.Append(sPart);
                    string sRevField = Convert.ToString(oBlk["REVERSE_MAPPING_FIELD"]);
                    // Each non-serial block with a REVERSE_MAPPING_FIELD records the text it
                    // contributed. A null field converts to an empty string and is skipped.
                    if (oDtRev != null && sRevField.Length > 0) oDtRev.Rows.Add(sRevField, sPart);
                }
                // Without a serial the number is the plain concatenation, nothing is recorded, and
                // iNgenId stays 0.
                if (iSerialAt < 0) { sNumber = sbNo.ToString(); return; }
                // The text is split at the serial position. For example, blocks "PRJ-", a SERIAL
                // of length 4 and "-A" give head "PRJ-" and tail "-A".
                string sHead = sbNo.ToString(0, iSerialAt), sTail = sbNo.ToString(iSerialAt, sbNo.Length - iSerialAt);
                // A freed number (STATUS 2) of the same template, head and tail is reused first.
                // Percent signs and underscores in head and tail are escaped with backslashes so
                // LIKE treats them literally, and FOR UPDATE locks the chosen row so a second
                // transaction asking for it waits. Text order picks "PRJ-0007-A" before
                // "PRJ-0012-A".
                object oFree = SmallDb.Scalar(oConn, oTrans,
                    "SELECT GEN_NO FROM NGEN_NUMBER_DETAILS WHERE TEMPLATE_ID = @p0 AND STATUS = 2 AND GEN_NO LIKE @p1 ORDER BY GEN_NO LIMIT 1 FOR UPDATE",
                    iTemplateId, sHead.Replace("%", "\\%").Replace("_", "\\_") + "%" + sTail.Replace("%", "\\%").Replace("_", "\\_"));
                if (oFree != null)
                {
                    sNumber = oFree.ToString();
                    // Reuse puts the number back to reserved and clears its object; the serial
                    // counter is not advanced.
                    iNgenId = Convert.ToInt32(SmallDb.Scalar(oConn, oTrans, "UPDATE NGEN_NUMBER_DETAILS SET STATUS = 0, OBJECT_ID = NULL, LAST_EDITED_BY = @p2, LAST_EDITED_ON = now() WHERE GEN_NO = @p0 AND TEMPLATE_ID = @p1 RETURNING NGEN_ID",
                        sNumber, iTemplateId, oTools.LoginName));
                    return;
                }
                // The counter is keyed by template and "head|tail", so "PRJ-|-A" and "PRJ-|-B"
                // count separately. The first call inserts 1; later calls add 1 and return the new
                // value in the same statement.
                int iNext = Convert.ToInt32(SmallDb.Scalar(oConn, oTrans,
                    "INSERT INTO NGEN_SERIAL (TEMPLATE_ID, SERIAL_KEY, LAST_NO) VALUES (@p0, @p1, 1) ON CONFLICT (TEMPLATE_ID, SERIAL_KEY) DO UPDATE SET LAST_NO = NGEN_SERIAL.LAST_NO + 1 RETURNING LAST_NO",
                    iTemplateId, sHead + "|" + sTail));
                // PadLeft only widens: with length 4, serial 7 gives "PRJ-0007-A" and 12345 gives
                // "PRJ-12345-A". A length of 0 adds no zeros.
                sNumber = sHead + iNext.ToString().PadLeft(iSerialLen, '0') + sTail;
                // The new number is registered as reserved, and its NGEN_ID feeds the presence
                // query.
                iNgenId = Convert.ToInt32(SmallDb.Scalar(oConn, oTrans, "INSERT INTO NGEN_NUMBER_DETAILS (GEN_NO, TEMPLATE_ID, STATUS, LAST_EDITED_BY, LAST_EDITED_ON) VALUES (@p0, @p1, 0, @p2, now()) RETURNING NGEN_ID",
                    sNumber, iTemplateId, oTools.LoginName));
            });
            rsPresenceQuery = PresenceQuery(iNgenId);
            return sNumber;
        }

        /// <summary>
        /// The column order matches the positional Rows.Add(sRevField, sPart) in NextNumber.
        /// </summary>
        private DataTable NewRevMapping()
        {
            oDsRevMapping = new DataSet();
            DataTable oDt = oDsRevMapping.Tables.Add("REV_MAPPING");
            oDt.Columns.Add("REVERSE_MAPPING_FIELD", typeof(string));
            oDt.Columns.Add("BLK_NEW_VALUE", typeof(string));
            return oDt;
        }

        /// <summary>
        /// Returns 1 with the number, 0 when the user closed the template list, and -1 with rsErr
        /// set on any failure.
        /// </summary>
        private int GenerateOne(int iId, string sMode, ref string rsNumber, ref string rsErr, DataSet oDsMapFields, ref DataSet roDsUpdateFlag, ref int riTemplateId, bool bHideForm)
        {
            try
            {
                riTemplateId = TemplateOf(iId, sMode);
                if (riTemplateId <= 0) { rsErr = "No numbering template is defined."; return -1; }
                // The current template is listed first, because sorting the boolean comparison
                // DESC puts the true row ahead. The list is shown only when there is more than one
                // template.
                if (!bHideForm && string.Equals(sMode, "CAN_CHANGE_TEMPLATE", StringComparison.OrdinalIgnoreCase))
                {
                    DataTable oDtTemplates = SmallDb.Query(oTools, "SELECT TEMPLATE_ID, TEMPLATE_CODE, TEMPLATE_DESC FROM NGEN_TEMPLATE_MASTER ORDER BY TEMPLATE_ID = @p0 DESC, TEMPLATE_ID", riTemplateId).Tables[0];
                    if (oDtTemplates.Rows.Count > 1)
                    {
                        DataTable oDtChosen = frmPickList.Pick(oDtTemplates, "Numbering template", false);
                        // Leaving the list takes no number.
                        if (oDtChosen == null || oDtChosen.Rows.Count == 0) return 0;
                        riTemplateId = Convert.ToInt32(oDtChosen.Rows[0]["TEMPLATE_ID"]);
                    }
                }
                string sQuery;
                // NewRevMapping resets oDsRevMapping before NextNumber fills it.
                rsNumber = NextNumber(riTemplateId, oDsMapFields, NewRevMapping(), out sQuery);
                roDsUpdateFlag = NewUpdateFlag();
                // The row fills GENERATED with ID 1, PROJECT_ID -1, ASSIGNED 0, VALUE_CHANGED 1
                // and the presence query. The number stays reserved until this DataSet is given to
                // Update_Status.
                roDsUpdateFlag.Tables[1].Rows.Add(1, -1, riTemplateId, rsNumber, 0, 1, 0, 0, sQuery);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Generate", "NumberGen", " NumberGenerator");
                return -1;
            }
        }

        public int Generate(int iId, string sMode, object oArg, ref string rsNumber, ref string rsErr, DataSet oDsMapFields, ref DataSet roDsUpdateFlag, ref int riTemplateId, bool bHideForm)
        {
            return GenerateOne(iId, sMode, ref rsNumber, ref rsErr, oDsMapFields, ref roDsUpdateFlag, ref riTemplateId, bHideForm);
        }

        public int Generate(int iId, string sMode, object oArg, ref string rsNumber, ref string rsErr, DataSet oDsMapFields, ref DataSet roDsUpdateFlag, ref int riTemplateId, ref int riCounter)
        {
            int iRet = GenerateOne(iId, sMode, ref rsNumber, ref rsErr, oDsMapFields, ref roDsUpdateFlag, ref riTemplateId, false);
            // The counter grows only on a result of 1, not when the user closed the list.
            if (iRet == 1) riCounter++;
            return iRet;
        }

        public int Generate(int iId, string sMode, object oArg, out string rsNumber, out string rsErr, DataSet oDsMapFields, bool bHideForm, out DataSet roDsUpdateFlag, out int riTemplateId)
        {
            // The out parameters get defaults first because C# requires them to be assigned before
            // they can be passed by ref.
            rsNumber = string.Empty; rsErr = string.Empty; roDsUpdateFlag = null; riTemplateId = -1;
            return GenerateOne(iId, sMode, ref rsNumber, ref rsErr, oDsMapFields, ref roDsUpdateFlag, ref riTemplateId, bHideForm);
        }

        public int Generate(int iId, string sMode, object oArg, out string rsNumber, out string rsErr, DataSet oDsMapFields, out DataSet roDsUpdateFlag, out int riTemplateId, bool? bHideForm)
        {
            rsNumber = string.Empty; rsErr = string.Empty; roDsUpdateFlag = null; riTemplateId = -1;
            // A null bHideForm counts as false, so the template list may be shown.
            return GenerateOne(iId, sMode, ref rsNumber, ref rsErr, oDsMapFields, ref roDsUpdateFlag, ref riTemplateId, bHideForm == true);
        }

        // iCount numbers at once for the rows of a project (iProjectId); table 1 of roDsOut holds one row per number.
        public int Generate(int iId, string sMode, int iProjectId, int iCount, DataSet oDsMapFields, object oMissing, ref DataSet roDsOut, ref string rsErr, ref int riTemplateId, bool bForAll)
        {
            try
            {
                // No template list is offered here, so CAN_CHANGE_TEMPLATE simply uses iId.
                riTemplateId = TemplateOf(iId, sMode);
                if (riTemplateId <= 0) { rsErr = "No numbering template is defined."; return -1; }
                roDsOut = NewUpdateFlag();
                DataTable oDtRev = NewRevMapping();
                // Each number takes its own transaction in NextNumber. If one fails, the numbers
                // already taken stay reserved, roDsOut keeps their rows, and -1 is returned. An
                // iCount of 0 or less yields no rows and returns 1.
                for (int i = 1; i <= iCount; i++)
                {
                    // Cleared for each number, so oDsRevMapping ends with only the last number's
                    // block values.
                    oDtRev.Clear();
                    string sQuery;
                    string sNo = NextNumber(riTemplateId, oDsMapFields, oDtRev, out sQuery);
                    roDsOut.Tables[1].Rows.Add(i, iProjectId, riTemplateId, sNo, 0, 1, 0, 0, sQuery);
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Generate", "NumberGen", " NumberGenerator");
                return -1;
            }
        }

        // The numbers of table 1 are taken (STATUS 1); the statements of tables 0 and 2 are run.
        public int Update_Status(DataSet oDsUpdateFlag)
        {
            try
            {
                // A null set, or one without the GENERATED table, counts as success with nothing
                // done.
                if (oDsUpdateFlag == null || oDsUpdateFlag.Tables.Count < 2) return 1;
                SmallDb.InTransaction(oTools, (oConn, oTrans) =>
                {
                    // Only numbers still reserved (STATUS 0) become used; a number freed or
                    // already used in the meantime is left alone.
                    foreach (DataRow oRow in oDsUpdateFlag.Tables[1].Rows)
                        SmallDb.Scalar(oConn, oTrans, "UPDATE NGEN_NUMBER_DETAILS SET STATUS = 1, LAST_EDITED_BY = @p2, LAST_EDITED_ON = now() WHERE GEN_NO = @p0 AND TEMPLATE_ID = @p1 AND STATUS = 0",
                            Convert.ToString(oRow["GENERATED_NO"]), Convert.ToInt32(oRow["TEMPLATE_ID"]), oTools.LoginName);
                });
                string sErr = string.Empty;
                // The QUERIES and PAGES statements run after that transaction, through
                // oTools.ExecuteSQL. A failure throws and gives -1 even though the numbers are
                // already marked. Tables without a QUERY column are skipped.
                foreach (int iTable in new int[] { 0, 2 })
                {
                    if (oDsUpdateFlag.Tables.Count <= iTable || !oDsUpdateFlag.Tables[iTable].Columns.Contains("QUERY")) continue;
                    foreach (DataRow oRow in oDsUpdateFlag.Tables[iTable].Rows)
                    {
                        string[] asRes = new string[1];
                        if (oTools.ExecuteSQL(oTools.Native, new string[] { Convert.ToString(oRow["QUERY"]) }, ref asRes, ref sErr) < 1) throw new ApplicationException(sErr);
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "Update_Status", "NumberGen", " NumberGenerator");
                return -1;
            }
        }

        // The number is used by the object.
        public int Update_ObjectInfo(int iTemplateId, string sNumber, int iObjectId, NucleusEnumerators.Nucleus_Objects eObject)
        {
            try
            {
                // The template filter applies only when iTemplateId is positive, and the row
                // becomes used whatever its earlier status. When no row matched, the number is
                // registered here as used, with the template id as given.
                if (SmallDb.Exec(oTools, "UPDATE NGEN_NUMBER_DETAILS SET STATUS = 1, OBJECT_ID = @p2, LAST_EDITED_BY = @p3, LAST_EDITED_ON = now() WHERE GEN_NO = @p0 AND (@p1 <= 0 OR TEMPLATE_ID = @p1)",
                    sNumber, iTemplateId, iObjectId, oTools.LoginName) == 0)
                    SmallDb.Exec(oTools, "INSERT INTO NGEN_NUMBER_DETAILS (GEN_NO, TEMPLATE_ID, STATUS, OBJECT_ID, LAST_EDITED_BY, LAST_EDITED_ON) VALUES (@p0, @p1, 1, @p2, @p3, now())",
                        sNumber, iTemplateId, iObjectId, oTools.LoginName);
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "Update_ObjectInfo", "NumberGen", " NumberGenerator");
                return -1;
            }
        }

        // iDeleted 1: the number is no longer used and may be given out again; 0: it is used by iObjectId.
        public int UpdateDeletedStatusOfGeneratedNumber(ObjectType eType, string sNumber, int iDeleted, int iObjectId, ref string rsErr)
        {
            try
            {
                // A value of 1 frees the number (STATUS 2) so NextNumber can hand it out again.
                // Any other value marks it used and keeps the stored object when iObjectId is 0 or
                // less. Rows are matched by GEN_NO alone, across templates.
                if (iDeleted == 1)
                    SmallDb.Exec(oTools, "UPDATE NGEN_NUMBER_DETAILS SET STATUS = 2, OBJECT_ID = NULL, LAST_EDITED_BY = @p1, LAST_EDITED_ON = now() WHERE GEN_NO = @p0", sNumber, oTools.LoginName);
                else
                    SmallDb.Exec(oTools, "UPDATE NGEN_NUMBER_DETAILS SET STATUS = 1, OBJECT_ID = CASE WHEN @p1 > 0 THEN @p1 ELSE OBJECT_ID END, LAST_EDITED_BY = @p2, LAST_EDITED_ON = now() WHERE GEN_NO = @p0",
                        sNumber, iObjectId, oTools.LoginName);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateDeletedStatusOfGeneratedNumber", "NumberGen", " NumberGenerator");
                return -1;
            }
        }

        public int UpdateDeletedStatusOfGeneratedNumber(ObjectType eType, string sNumber, int iDeleted, ref string rsErr)
        {
            // Passing -1 keeps the object already recorded.
            return UpdateDeletedStatusOfGeneratedNumber(eType, sNumber, iDeleted, -1, ref rsErr);
        }

        // The numbering template of a module.
        public int Get_Template(int iObject, ref int riId, ref string rsName, ref string rsDesc)
        {
            try
            {
                DataSet oDs = SmallDb.Query(oTools, "SELECT TEMPLATE_ID, TEMPLATE_CODE, TEMPLATE_DESC FROM NGEN_TEMPLATE_MASTER WHERE MODULE_ID = @p0 ORDER BY TEMPLATE_ID LIMIT 1", iObject);
                // With no template, riId is -1, rsName is empty, rsDesc is untouched and 0 is
                // returned. Picking the lowest TEMPLATE_ID matches TemplateOf.
                if (oDs.Tables[0].Rows.Count == 0) { riId = -1; rsName = string.Empty; return 0; }
                riId = Convert.ToInt32(oDs.Tables[0].Rows[0]["TEMPLATE_ID"]);
                rsName = Convert.ToString(oDs.Tables[0].Rows[0]["TEMPLATE_CODE"]);
                rsDesc = Convert.ToString(oDs.Tables[0].Rows[0]["TEMPLATE_DESC"]);
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "Get_Template", "NumberGen", " NumberGenerator");
                riId = -1;
                return -1;
            }
        }
    }
}
