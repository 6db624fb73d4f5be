/*
 * Business calls on bills of materials and part documents. They look up the genealogy of the BOM
 * category and the parent part of a BOM, link a document revision to a part, write a new BOM from
 * a parts table, and list a document with the documents associated with it. Reads use a fresh
 * cWFData on the Tools; the writes of InsertPartDocuments and BuildBOM go through Data(), which
 * joins the transaction CAccessGateway holds when there is one. Each method catches and logs its
 * exceptions and returns the error text in rsErr, reporting the outcome as a ReturnCodes value or
 * as 1, 0 or -1.
 */
using System;
using System.Data;
using Shared;
using Workflow;
using static WBizLogics.CEnum;

namespace WBizLogics
{
    /// <summary>Bills of materials: a parent part's BOM (BOM_HDR, BOM_DTL) and the documents of parts (PART_DOCUMENTS).</summary>
    public class CBom
    {
        /// <summary>
        /// Taken from Tools.oCurrent at construction, so an instance keeps the Tools that was
        /// current when it was created.
        /// </summary>
        private Tools oTools;

        public CBom()
        {
            oTools = Tools.oCurrent;
        }

        private void Log(Exception ex) { oTools.ErrorLog(ex.ToString(), ex.Message, " ", "CBom", " WBizLogics"); }

        /// <summary>The genealogy that objects of the BOM category are filed under.</summary>
        public ReturnCodes GetBOMCategoryGenoKey(ref int riGenoKey, BOMCategory eCategory, ref string rsErr)
        {
            try
            {
                // When several genealogies carry the category, the smallest key is used.
                riGenoKey = new cWFData(oTools).Int("SELECT MIN(GENO_KEY) FROM GENEALOGY WHERE OBJECT_CATEGORY=@c", "c", (int)eCategory);
                // A key of 0 or below counts as no genealogy for the category.
                if (riGenoKey <= 0) { rsErr = "No genealogy is set for the BOM category."; return ReturnCodes.Failure; }
                return ReturnCodes.SUCCESS;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return ReturnCodes.ERROR; }
        }

        /// <summary>The process, parent part and part number of a BOM.</summary>
        public ReturnCodes GetPartGenokeyByBOM(int iBomId, ref int riProcessId, ref int riPartId, ref string rsPartNo, ref string rsErr)
        {
            try
            {
                DataTable oDt = new cWFData(oTools).Table("SELECT BH.PROCESS_ID, BH.PARENT_PART_ID, PM.PART_NO FROM BOM_HDR BH LEFT JOIN PART_MASTER PM ON PM.PART_ID=BH.PARENT_PART_ID WHERE BH.BOM_ID=@b", "b", iBomId);
                if (oDt.Rows.Count == 0) { rsErr = "The BOM does not exist."; return ReturnCodes.Failure; }
                // A null process or parent part comes back as 0. PART_NO comes back empty when the
                // part row is missing, because the join is a left join and DBNull converts to an
                // empty string.
                riProcessId = oDt.Rows[0]["PROCESS_ID"] == DBNull.Value ? 0 : Convert.ToInt32(oDt.Rows[0]["PROCESS_ID"]);
                riPartId = oDt.Rows[0]["PARENT_PART_ID"] == DBNull.Value ? 0 : Convert.ToInt32(oDt.Rows[0]["PARENT_PART_ID"]);
                rsPartNo = oDt.Rows[0]["PART_NO"].ToString();
                return ReturnCodes.SUCCESS;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return ReturnCodes.ERROR; }
        }

        /// <summary>Links the document revision to the part, once.</summary>
        public int InsertPartDocuments(int iPartId, int iDocId, int iRevNo, ref string rsErr)
        {
            try
            {
                // The NOT EXISTS test checks part and document only. Linking another revision of a
                // document already linked adds no row, and the stored DOC_REVNO stays as first
                // written, while the method still returns 1.
                Data().Exec("INSERT INTO PART_DOCUMENTS (PART_ID, IDOC_ID, DOC_REVNO, LINK_TYPE) SELECT @p,@d,@r,0 " +
                    "WHERE NOT EXISTS (SELECT 1 FROM PART_DOCUMENTS WHERE PART_ID=@p AND IDOC_ID=@d)", "p", iPartId, "d", iDocId, "r", iRevNo);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        // Writes inside the transaction that CAccessGateway.DBTransaction("B") opened, if any.
        private cWFData Data() { return CAccessGateway.oTransData ?? new cWFData(oTools); }

        /// <summary>
        /// Builds the BOM of the rows of dsBomDtl (PART_ID, QUANTITY; the row with IS_ROOT 1, else the
        /// first, is the parent part): riBomId is the new BOM.
        /// </summary>
        public int BuildBOM(DataSet dsBomDtl, DataSet dsXrefs, ref DataSet roDsMaterial, ref int riBomId, ref string rsErr)
        {
            cWFData oData = Data();
            // bOwn is true when no outer transaction exists; only then does this method commit or
            // roll back, leaving an outer transaction to its owner.
            bool bOwn = oData != CAccessGateway.oTransData;
            try
            {
                DataTable oDt = dsBomDtl.Tables[0];
                // An empty parts table returns 0 with a message, which is distinct from the -1 of
                // an exception.
                if (oDt.Rows.Count == 0) { rsErr = "The BOM has no parts."; return 0; }
                DataRow[] aoRoot = oDt.Columns.Contains("IS_ROOT") ? oDt.Select("IS_ROOT = 1") : new DataRow[0];
                // Example: rows (10, IS_ROOT 1), (20, QUANTITY 3) and (30) give BOM_HDR parent 10
                // and BOM_DTL rows (20, 3) and (30, 1). Without any IS_ROOT 1 row, the first row
                // is the parent.
                DataRow oRoot = aoRoot.Length > 0 ? aoRoot[0] : oDt.Rows[0];
                oData.Begin();
                int iBomId = oData.NextId("BOM_HDR", "BOM_ID");
                oData.Exec("INSERT INTO BOM_HDR (BOM_ID, PARENT_PART_ID, INT_REV_NO) VALUES (@b,@p,0)", "b", iBomId, "p", Convert.ToInt32(oRoot["PART_ID"]));
                foreach (DataRow oRow in oDt.Rows)
                {
                    // The parent is not repeated as a child, and rows with an empty PART_ID are
                    // skipped.
                    if (oRow == oRoot || oRow["PART_ID"].ToString() == "") continue;
                    int iQty = 1;
                    // QUANTITY defaults to 1 when the column is absent; a value that does not
                    // parse as an integer gives 0, since TryParse sets its output to 0 on failure.
                    if (oDt.Columns.Contains("QUANTITY")) int.TryParse(oRow["QUANTITY"].ToString(), out iQty);
                    oData.Exec("INSERT INTO BOM_DTL (BOM_ID, PART_ID, QUANTITY) VALUES (@b,@p,@q)", "b", iBomId, "p", Convert.ToInt32(oRow["PART_ID"]), "q", iQty);
                }
                if (bOwn) oData.Commit();
                // riBomId is written only after every insert has succeeded.
                riBomId = iBomId;
                return 1;
            }
            catch (Exception ex) { if (bOwn) oData.RollBack(); rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>The document (LEVEL 0) and the documents it references (LEVEL 1), with their files.</summary>
        public int DocumentStructure(int iDocId, int iRevNo, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The first branch is the document itself at LEVEL 0 with a null parent. The
                // second adds, at LEVEL 1, each document that DOC_INFO_ASSO associates with it,
                // with PARENT_IDOC_ID set to iDocId. The ::int cast gives the null column a type
                // for the UNION ALL.
                DataTable oDt = new cWFData(oTools).Table(
                    "SELECT 0 AS LEVEL, NULL::int AS PARENT_IDOC_ID, DI.IDOC_ID, DI.INT_REV_NO, DI.FILE_ID, DI.DOC_NO, DI.SHEET_NO, DI.DOC_DESCRIPTION, DI.GENO_KEY, FI.ORIGINAL_F_NAME " +
                    "FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID WHERE DI.IDOC_ID=@d " +
                    "UNION ALL SELECT 1, A.LINK_OBJECT_ID, DI.IDOC_ID, DI.INT_REV_NO, DI.FILE_ID, DI.DOC_NO, DI.SHEET_NO, DI.DOC_DESCRIPTION, DI.GENO_KEY, FI.ORIGINAL_F_NAME " +
                    "FROM DOC_INFO_ASSO A INNER JOIN DOC_INFO DI ON DI.IDOC_ID=A.DOC_ID_ASSO LEFT JOIN FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID WHERE A.LINK_OBJECT_ID=@d",
                    "d", iDocId);
                // roDs is replaced, not filled, so the caller receives a new DataSet.
                roDs = new DataSet();
                roDs.Tables.Add(oDt);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }
    }
}
