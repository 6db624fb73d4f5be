/*
 * Answers whether a user holds a right on an object. The right's name is mapped to one of
 * WSecurity.CSecurity's accesses and checked through SM_CheckSecurity, and the answer comes back
 * in reAccess.
 */
using System;
using System.Collections.Generic;
using Shared;
using CSecurity = WSecurity.CSecurity;

namespace Nucleus_GateWay
{
    // Rights on an object, as the program's security (WSecurity.CSecurity) holds them.
    public class cSecurity : GwBase
    {
        // SecurityAccess names only refusals; any other value grants.
        private const NucleusEnumerators.SecurityAccess eGranted = (NucleusEnumerators.SecurityAccess)100;

        /// <summary>
        /// Keys are the rights' names as ToString gives them, compared without regard to case.
        /// Several rights share one access; for example, StartWorkflow and ASSIGN both need Change.
        /// </summary>
        private static readonly Dictionary<string, CSecurity.SecurityAccess> dRights = new Dictionary<string, CSecurity.SecurityAccess>(StringComparer.OrdinalIgnoreCase)
        {
            { "CheckIN", CSecurity.SecurityAccess.Checkin }, { "CheckINAsChecked", CSecurity.SecurityAccess.Checkin },
            { "MODIFYDOCUMENT", CSecurity.SecurityAccess.Modify }, { "ManageAssociates", CSecurity.SecurityAccess.Modify }, { "AddEditSourceDocument", CSecurity.SecurityAccess.Modify },
            { "DocRevise", CSecurity.SecurityAccess.AddRevision }, { "ATTACHMENTS", CSecurity.SecurityAccess.Attach }, { "AttachInvitation", CSecurity.SecurityAccess.Attach },
            { "View_DocumentDetails", CSecurity.SecurityAccess.View }, { "AssociateView", CSecurity.SecurityAccess.View },
            { "AddDocumentReference", CSecurity.SecurityAccess.Reference }, { "AddLink", CSecurity.SecurityAccess.Reference },
            { "AddSquadCheckReference", CSecurity.SecurityAccess.SquadCheckAdd },
            { "Start_Or_Flush_Workflow", CSecurity.SecurityAccess.Change }, { "StartWorkflow", CSecurity.SecurityAccess.Change }, { "PERFORM_WORKFLOW_ACTIONS", CSecurity.SecurityAccess.Change },
            { "ASSIGN", CSecurity.SecurityAccess.Change }, { "SubmitforApproval", CSecurity.SecurityAccess.Change }
        };

        public cSecurity(ref Tools oApp) : base(oApp, "cSecurity") { }

        public NucleusEnumerators.ReturnCode_Nucleus CheckSecurity<T>(int iObjectId, NucleusEnumerators.Nucleus_Objects eObject, T eRight, string sLoginName, ref NucleusEnumerators.SecurityAccess reAccess, ref string rsErr)
        {
            try
            {
                CSecurity.SecurityAccess eAccess;
                // The table is tried first, then a CSecurity access of the same name, ignoring
                // case; a name that matches neither is checked as Access.
                if (!dRights.TryGetValue(eRight.ToString(), out eAccess) && !Enum.TryParse(eRight.ToString(), true, out eAccess)) eAccess = CSecurity.SecurityAccess.Access;
                // A new CSecurity is built over the same Tools for each check.
                Tools oTl = oTools;
                string sMsg = string.Empty;
                bool bGranted = new CSecurity(ref oTl).SM_CheckSecurity(eObject, iObjectId, sLoginName, eAccess, ref sMsg);
                // Success means the check ran, not that it granted: callers must read reAccess,
                // and rsErr carries the refusal's message only when the right is refused.
                reAccess = bGranted ? eGranted : NucleusEnumerators.SecurityAccess.None;
                if (!bGranted) rsErr = sMsg;
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { reAccess = NucleusEnumerators.SecurityAccess.None; return Fail(ex, "CheckSecurity", ref rsErr); }
        }

        public NucleusEnumerators.ReturnCode_Nucleus CheckSecurity(int iObjectId, NucleusEnumerators.Nucleus_Objects eObject, NucleusEnumerators.Document.Security eRight, string sLoginName, ref NucleusEnumerators.SecurityAccess reAccess, ref string rsErr)
        {
            // Forwards to the generic check, which maps the document right by its name.
            return CheckSecurity<NucleusEnumerators.Document.Security>(iObjectId, eObject, eRight, sLoginName, ref reAccess, ref rsErr);
        }
    }
}
