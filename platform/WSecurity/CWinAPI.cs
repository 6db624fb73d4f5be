using System;
using System.IO;
using Microsoft.Win32;
using WBizLogics;

namespace WSecurity
{
    /// <summary>Questions to the operating system about this machine.</summary>
    public class CWinAPI
    {
        // RETURN_SUCCESS when a program is registered to open files of sFilePath's extension.
        public CEnum.ReturnCodes NativeApplication_Exists(string sFilePath, ref string rsErr)
        {
            try
            {
                string sExt = Path.GetExtension(sFilePath);
                if (string.IsNullOrEmpty(sExt)) return CEnum.ReturnCodes.Failure;
                using (RegistryKey oExt = Registry.ClassesRoot.OpenSubKey(sExt))
                {
                    string sProgId = oExt == null ? null : oExt.GetValue("") as string;
                    if (string.IsNullOrEmpty(sProgId)) return CEnum.ReturnCodes.Failure;
                    using (RegistryKey oCmd = Registry.ClassesRoot.OpenSubKey(sProgId + @"\shell\open\command"))
                        return oCmd != null && !string.IsNullOrEmpty(oCmd.GetValue("") as string) ? CEnum.ReturnCodes.RETURN_SUCCESS : CEnum.ReturnCodes.Failure;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return CEnum.ReturnCodes.Failure;
            }
        }
    }
}
