using System.Windows.Forms;

namespace Shared
{
    // The overloads of Tools and CGuiApi methods that some callers call with "out" where the others pass "ref".
    public static class OutOverloads
    {
        public static int CanCopyFileToLocalServer(this Tools oTools, int iFileId, out string rsErr)
        { rsErr = string.Empty; return oTools.CanCopyFileToLocalServer(iFileId, ref rsErr); }

        public static bool CanWrite(this Tools oTools, string sPath, out string rsErrMsg)
        { rsErrMsg = string.Empty; return oTools.CanWrite(sPath, ref rsErrMsg); }

        public static int CustomiseUI(this CGuiApi oApi, string subModuleName, ref Form frmMainform, out string sErrorMessage)
        { sErrorMessage = string.Empty; return oApi.CustomiseUI(subModuleName, ref frmMainform, ref sErrorMessage); }
    }
}
