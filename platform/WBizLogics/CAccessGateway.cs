using System.Data;
using Shared;

namespace WBizLogics
{
    /// <summary>The business layer's static data access: hands on to the data methods of the session's Tools.</summary>
    public static partial class CAccessGateway
    {
        /// <summary>The session's Tools; the shell sets it when it creates Tools.</summary>
        public static Tools oTools;

        public static CEnum.ReturnCodes GetData(string[] savSql, ref DataSet oDs, ref string sErrMsg)
        {
            return oTools.GetData(oTools.Native, savSql, ref oDs, ref sErrMsg) == 1 ? CEnum.ReturnCodes.SUCCESS : CEnum.ReturnCodes.Failure;
        }

        public static CEnum.ReturnCodes GetFieldValue(string sSql, ref string rsValue, ref string sErrMsg)
        {
            return oTools.GetFieldValue(sSql, ref rsValue, ref sErrMsg) == Shared.Enumerators.ReturnCodes.Success ? CEnum.ReturnCodes.SUCCESS : CEnum.ReturnCodes.Failure;
        }

        public static CEnum.ReturnCodes GetNextID(string sField, string sTable, ref int riNextID, ref string sErrMsg)
        {
            return oTools.GetNextID(sField, sTable, ref riNextID, ref sErrMsg) == 1 ? CEnum.ReturnCodes.SUCCESS : CEnum.ReturnCodes.Failure;
        }
    }
}
