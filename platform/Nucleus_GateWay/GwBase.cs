/*
 * A base for the smaller gateway classes that holds the session tools, a data helper built from
 * them, and the class name used in error logs and schema keys. Derived methods catch their
 * exceptions and hand them to Fail, which puts the message in the caller's error argument, logs
 * the full exception and returns Failure. Schema builds an input DataSet keyed by "Class.Method",
 * while Main and Status read a DataSet's main table and mark single rows with a status and a
 * message.
 */
using System;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    // What the smaller gateway classes share: the session, the data helper, the error log and the schemas.
    public abstract class GwBase
    {
        protected Tools oTools;
        /// <summary>
        /// Each gateway object gets its own GwData, built in the constructor from the same Tools.
        /// </summary>
        internal GwData oData;
        private readonly string sClass;

        protected GwBase(Tools roTools, string sClassName)
        {
            oTools = roTools;
            oData = new GwData(roTools);
            sClass = sClassName;
        }

        /// <summary>
        /// The logging call is wrapped so that a failure while logging cannot hide the original
        /// error; the caller still gets ex.Message and Failure.
        /// </summary>
        protected NucleusEnumerators.ReturnCode_Nucleus Fail(Exception ex, string sMethod, ref string rsErr)
        {
            rsErr = ex.Message;
            try { oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, sClass, " Nucleus_GateWay"); } catch { }
            return NucleusEnumerators.ReturnCode_Nucleus.Failure;
        }

        /// <summary>
        /// For callers that take their errors as an array: the single message becomes a one-element
        /// array.
        /// </summary>
        protected NucleusEnumerators.ReturnCode_Nucleus Fail(Exception ex, string sMethod, ref string[] rasErr)
        {
            string sErr = string.Empty;
            NucleusEnumerators.ReturnCode_Nucleus e = Fail(ex, sMethod, ref sErr);
            rasErr = new[] { sErr };
            return e;
        }

        protected NucleusEnumerators.ReturnCode_Nucleus Schema(string sMethod, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The key joins the class name given to the constructor and the method, e.g.
                // "cCustomProperties.GetCustomProperties".
                roDs = GwSchema.Build(sClass + "." + sMethod);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, sMethod, ref rsErr); }
        }

        protected static DataTable Main(DataSet oDs)
        {
            // INPUT_MAIN is preferred; without it the first table is used, which throws when the
            // DataSet has no tables.
            return oDs.Tables.Contains("INPUT_MAIN") ? oDs.Tables["INPUT_MAIN"] : oDs.Tables[0];
        }

        protected static void Status(DataRow oDr, int iStatus, string sMsg)
        {
            // Both columns are added as strings when they are missing, so the status number is
            // stored as text.
            foreach (string s in new[] { "_PROCESS_STATUS_", "_NUCLEUS_ERROR_MESSAGE_" }) if (!oDr.Table.Columns.Contains(s)) oDr.Table.Columns.Add(s, typeof(string));
            oDr["_PROCESS_STATUS_"] = iStatus;
            oDr["_NUCLEUS_ERROR_MESSAGE_"] = sMsg;
        }
    }
}
