using System;
using System.Data;
using Shared;

namespace WBizLogics
{
    // The parts of the product structure that documents describe (PART_DOCUMENTS, PART_MASTER).
    public class PartTools
    {
        private Tools oTools;

        public PartTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Releases the latest revision of each part that document iDocId is linked to (LINK_TYPE 0)
        /// together with the document.
        /// </summary>
        public CEnum.ReturnCodes ReleasePartOnDocRelease(int iDocId, ref string rsErr)
        {
            try
            {
                new Nucleus_GateWay.GwData(oTools).Exec(
                    "UPDATE PART_MASTER P SET PART_STATUS = @p1 WHERE P.PART_ID IN (SELECT PD.PART_ID FROM PART_DOCUMENTS PD WHERE PD.IDOC_ID = @p0 AND PD.LINK_TYPE = 0) " +
                    "AND P.INT_REV_NO = (SELECT MAX(P2.INT_REV_NO) FROM PART_MASTER P2 WHERE P2.PART_ID = P.PART_ID)",
                    iDocId, ((int)Shared.Enumerators.Part_Status.Released).ToString());
                return CEnum.ReturnCodes.Success;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "PartTools", " WBizLogics");
                return CEnum.ReturnCodes.Failure;
            }
        }
    }
}
