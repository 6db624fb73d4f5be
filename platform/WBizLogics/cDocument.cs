/*
 * Document look-ups for the business layer, each run through a fresh cWFData on the Tools given to
 * the constructor, or on Tools.oCurrent for the parameterless constructor. GetGenoKey finds a
 * document's genealogy key from its id or its file. GetDocReleaseTemplate narrows a list of ids to
 * the documents that can be released. Both return ReturnCodes, put any message in rsErr and log
 * exceptions.
 */
using System;
using System.Data;
using Shared;
using static WBizLogics.CEnum;
using Workflow;

namespace WBizLogics
{
    /// <summary>Document look-ups of the business layer, on the session's database.</summary>
    public class cDocument
    {
        private Tools oTools;

        public cDocument()
        {
            oTools = Tools.oCurrent;
        }

        public cDocument(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>The genealogy key of a document given by its id (ID, Document) or its file (FileIndex).</summary>
        public ReturnCodes GetGenoKey(Shared.Enumerators.FileIdentifier eIdentifier, int iId, ref int riGenoKey, ref string rsErr)
        {
            try
            {
                // By file, the key is looked for in current documents and in revisions; UNION
                // drops duplicate keys and LIMIT 1 keeps one row of the combined result.
                riGenoKey = new cWFData(oTools).Int(eIdentifier == Shared.Enumerators.FileIdentifier.FileIndex
                    ? "SELECT GENO_KEY FROM DOC_INFO WHERE FILE_ID=@i UNION SELECT GENO_KEY FROM DOC_INFO_REV WHERE FILE_ID=@i LIMIT 1"
                    : "SELECT GENO_KEY FROM DOC_INFO WHERE IDOC_ID=@i", "i", iId);
                // A negative key is reported as a missing document.
                if (riGenoKey < 0) { rsErr = "The document does not exist."; return ReturnCodes.Failure; }
                return ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cDocument", " WBizLogics");
                return ReturnCodes.ERROR;
            }
        }

        /// <summary>The documents of the comma-separated ids that can be released (IDOC_ID, DOC_NO, INT_REV_NO, GENO_KEY): not checked out, not obsolete, in no running workflow.</summary>
        public ReturnCodes GetDocReleaseTemplate(string sDocIds, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The ids are split on commas, empty entries dropped and each one trimmed: "12,
                // 15,,7" gives 12, 15 and 7. A non-numeric entry makes int.Parse throw, which ends
                // in ERROR.
                int[] aiIds = Array.ConvertAll(sDocIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), sId => int.Parse(sId.Trim()));
                if (aiIds.Length == 0) { rsErr = "No document to release."; return ReturnCodes.Failure; }
                roDs = new DataSet();
                // The ids go in as one array parameter compared with ANY. A document is kept only
                // if its file has no COUT_BY, its DOC_STATUS is not 4, and no WF_RUN row for it
                // has a STATUS other than 1.
                roDs.Tables.Add(new cWFData(oTools).Table(
                    "SELECT DI.IDOC_ID, DI.DOC_NO, DI.INT_REV_NO, DI.GENO_KEY FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID " +
                    "WHERE DI.IDOC_ID = ANY(@ids) AND COALESCE(FI.COUT_BY,'')='' AND COALESCE(DI.DOC_STATUS,0)<>4 " +
                    "AND NOT EXISTS (SELECT 1 FROM WF_RUN WR WHERE WR.OBJECT_ID=DI.IDOC_ID AND WR.OBJECT_TYPE='DOC' AND WR.STATUS<>1)", "ids", aiIds));
                // Failure only when every id is filtered out; otherwise the kept rows are returned
                // even if some ids were dropped.
                if (roDs.Tables[0].Rows.Count == 0) { rsErr = "None of the documents can be released."; return ReturnCodes.Failure; }
                return ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cDocument", " WBizLogics");
                return ReturnCodes.ERROR;
            }
        }
    }
}
