/*
 * Reports whether Windows has a program registered to open a file, by reading registry defaults
 * under HKEY_CLASSES_ROOT: the extension key names a file class, and that class's
 * shell\open\command default holds the command line.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace WBizLogics
{
    // What the operating system knows of a file: the program registered to open it.
    public class CWinAPI
    {
        /// <summary>Whether a program is registered to open files of sFilePath's extension (HKEY_CLASSES_ROOT).</summary>
        public CEnum.ReturnCodes NativeApplication_Exists(string sFilePath, ref string rsErr)
        {
            try
            {
                string sExt = Path.GetExtension(sFilePath);
                // A path with no extension has nothing to look up.
                if (string.IsNullOrEmpty(sExt)) return CEnum.ReturnCodes.Failure;
                using (RegistryKey oExt = Registry.ClassesRoot.OpenSubKey(sExt))
                {
                    string sClass = oExt == null ? null : oExt.GetValue(string.Empty) as string;
                    if (string.IsNullOrEmpty(sClass)) return CEnum.ReturnCodes.Failure;
                    using (RegistryKey oCmd = Registry.ClassesRoot.OpenSubKey(sClass + @"\shell\open\command"))
                    {
                        string sCmd = oCmd == null ? null : oCmd.GetValue(string.Empty) as string;
                        // A missing key or empty default at either step gives Failure; only a
                        // non-empty command gives RETURN_SUCCESS.
                        return string.IsNullOrEmpty(sCmd) ? CEnum.ReturnCodes.Failure : CEnum.ReturnCodes.RETURN_SUCCESS;
                    }
                }
            }
            catch (Exception ex)
            {
                // Registry errors also give Failure, with the message in rsErr.
                rsErr = ex.Message;
                return CEnum.ReturnCodes.Failure;
            }
        }
    }
}
