/*
 * Extension overloads that let callers pass "out" where the gateway's instance methods take "ref".
 * Because a ref argument cannot be given as out, the instance method is not applicable for such a
 * call and C# falls back to these extensions. Each one first gives every out parameter a starting
 * value (null, an empty string or 0), since C# requires that before it can be passed on by ref,
 * and then forwards every argument to the instance method and returns its result unchanged.
 */
using System;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    // The overloads of the gateway methods that some callers call with "out" where the others pass "ref".
    public static class OutOverloads
    {
        /// <summary>
        /// The DataSet and the error both start empty; the instance method then fills them.
        /// </summary>
        public static NucleusEnumerators.ReturnCode_Nucleus GetSchema_Document(this cDocument oDoc, NucleusEnumerators.Document.Operations eOperation, out DataSet roDs, out string rsErr)
        { roDs = null; rsErr = string.Empty; return oDoc.GetSchema_Document(eOperation, ref roDs, ref rsErr); }

        public static NucleusEnumerators.ReturnCode_Nucleus GetSchemaUpdateDocument(this cDocument oDoc, out DataSet roDs, out string rsErr)
        { roDs = null; rsErr = string.Empty; return oDoc.GetSchemaUpdateDocument(ref roDs, ref rsErr); }

        public static NucleusEnumerators.ReturnCode_Nucleus GetSchemaReplace(this cDocument oDoc, out DataSet roDs, out string rsErr)
        { roDs = null; rsErr = string.Empty; return oDoc.GetSchemaReplace(ref roDs, ref rsErr); }

        public static NucleusEnumerators.ReturnCode_Nucleus GetSchemaLogOperation(this cDocument oDoc, out DataSet roDs, out string rsErr)
        { roDs = null; rsErr = string.Empty; return oDoc.GetSchemaLogOperation(ref roDs, ref rsErr); }

        public static NucleusEnumerators.ReturnCode_Nucleus CheckoutPrerequisites(this cDocument oDoc, int iDocId, out DataSet roDs, out string rsErr)
        { roDs = null; rsErr = string.Empty; return oDoc.CheckoutPrerequisites(iDocId, ref roDs, ref rsErr); }

        /// <summary>
        /// Here only the error is out: the DataSet stays ref, because the instance method reads the
        /// caller's input rows from it.
        /// </summary>
        public static NucleusEnumerators.ReturnCode_Nucleus Replace(this cDocument oDoc, ref DataSet roDs, out string rsErr)
        { rsErr = string.Empty; return oDoc.Replace(ref roDs, ref rsErr); }

        public static NucleusEnumerators.ReturnCode_Nucleus LogOperation(this cDocument oDoc, ref DataSet roDs, out string rsErr)
        { rsErr = string.Empty; return oDoc.LogOperation(ref roDs, ref rsErr); }

        public static NucleusEnumerators.ReturnCode_Nucleus UndoCheckOut(this cDocument oDoc, ref DataSet roDs, out string rsErr)
        { rsErr = string.Empty; return oDoc.UndoCheckOut(ref roDs, ref rsErr); }

        public static NucleusEnumerators.ReturnCode_Nucleus CopyDocument(this cDocument oDoc, ref DataSet roDs, out string rsErr)
        { rsErr = string.Empty; return oDoc.CopyDocument(ref roDs, ref rsErr); }

        /// <summary>
        /// The flag keeps its place after the error argument, as in the instance method.
        /// </summary>
        public static NucleusEnumerators.ReturnCode_Nucleus UpdateDocument(this cDocument oDoc, ref DataSet roDs, out string rsErr, bool bUpdateRevision)
        { rsErr = string.Empty; return oDoc.UpdateDocument(ref roDs, ref rsErr, bUpdateRevision); }

        public static NucleusEnumerators.ReturnCode_Nucleus GetCalendarDetailsOfTheDay(this cUtilities oUtil, DateTime dtDay, int iOrderId, out DataSet roDs, out string rsErr)
        { roDs = null; rsErr = string.Empty; return oUtil.GetCalendarDetailsOfTheDay(dtDay, iOrderId, ref roDs, ref rsErr); }

        /// <summary>
        /// The help window's state starts at 0 and is whatever the instance method leaves in it.
        /// </summary>
        public static void ShowHelpWindow(this cUtilities oUtil, DataSet dsTable, string sMessage, int iSaveSuccess, out int iHelpOpen)
        { iHelpOpen = 0; oUtil.ShowHelpWindow(dsTable, sMessage, iSaveSuccess, ref iHelpOpen); }
        /// <summary>
        /// The generic right type T is passed through as is; the access stays ref and only the
        /// error becomes out.
        /// </summary>
        public static NucleusEnumerators.ReturnCode_Nucleus CheckSecurity<T>(this cSecurity oSec, int iObjectId, NucleusEnumerators.Nucleus_Objects eObject, T eRight, string sLoginName, ref NucleusEnumerators.SecurityAccess reAccess, out string rsErr)
        { rsErr = string.Empty; return oSec.CheckSecurity<T>(iObjectId, eObject, eRight, sLoginName, ref reAccess, ref rsErr); }

        /// <summary>
        /// The optional progress object defaults to null and is handed on unchanged.
        /// </summary>
        public static int DownloadFile(this cFileManager oFm, string sFileUrl, string sTargetPath, out string rsErr, int iFileId, object oProgress = null)
        { rsErr = string.Empty; return oFm.DownloadFile(sFileUrl, sTargetPath, ref rsErr, iFileId, oProgress); }

        /// <summary>
        /// The file address, the encryption flag and the error start as an empty string, 0 and an
        /// empty string.
        /// </summary>
        public static int UploadFile(this cFileManager oFm, string sSourcePath, out string rsFileUrl, out int riEncrypted, out string rsErr, int iGenoKey, object oProgress = null)
        { rsFileUrl = string.Empty; riEncrypted = 0; rsErr = string.Empty; return oFm.UploadFile(sSourcePath, ref rsFileUrl, ref riEncrypted, ref rsErr, iGenoKey, oProgress); }
    }

    // The access as "out" (a class of its own: C# keeps overloads that differ only in ref and out apart by class).
    public static class SecurityOutOverloads
    {
        /// <summary>
        /// The access starts as None before the instance method sets it, while the error stays ref.
        /// </summary>
        public static NucleusEnumerators.ReturnCode_Nucleus CheckSecurity<T>(this cSecurity oSec, int iObjectId, NucleusEnumerators.Nucleus_Objects eObject, T eRight, string sLoginName, out NucleusEnumerators.SecurityAccess reAccess, ref string rsErr)
        { reAccess = NucleusEnumerators.SecurityAccess.None; return oSec.CheckSecurity<T>(iObjectId, eObject, eRight, sLoginName, ref reAccess, ref rsErr); }
    }
}
