using System;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    // Rights on an object: a genealogy whose security lists users (SEC_GENEALOGY_USER) grants them to those users only.
    public class cSecurity : GwBase
    {
        // SecurityAccess names only refusals; any other value grants.
        private const NucleusEnumerators.SecurityAccess eGranted = (NucleusEnumerators.SecurityAccess)100;

        public cSecurity(ref Tools oApp) : base(oApp, "cSecurity") { }

        public NucleusEnumerators.ReturnCode_Nucleus CheckSecurity<T>(int iObjectId, NucleusEnumerators.Nucleus_Objects eObject, T eRight, string sLoginName, ref NucleusEnumerators.SecurityAccess reAccess, ref string rsErr)
        {
            try
            {
                int iGenoKey = iObjectId;
                if (eObject == NucleusEnumerators.Nucleus_Objects.Document)
                {
                    object o = oData.Scalar("SELECT GENO_KEY FROM DOC_INFO WHERE IDOC_ID = @p0", iObjectId);
                    if (o == null) throw new Exception("Document " + iObjectId + " does not exist.");
                    iGenoKey = o == DBNull.Value ? 0 : Convert.ToInt32(o);
                }
                object oDefined = oData.Scalar("SELECT COUNT(*) FROM SEC_GENEALOGY_USER WHERE GENO_KEY = @p0", iGenoKey);
                if (Convert.ToInt32(oDefined) == 0) { reAccess = eGranted; return NucleusEnumerators.ReturnCode_Nucleus.Success; }
                object oUser = oData.Scalar("SELECT COUNT(*) FROM SEC_GENEALOGY_USER WHERE GENO_KEY = @p0 AND LOGIN_NAME = @p1", iGenoKey, sLoginName);
                reAccess = Convert.ToInt32(oUser) > 0 ? eGranted : NucleusEnumerators.SecurityAccess.None;
                if (reAccess == NucleusEnumerators.SecurityAccess.None) rsErr = "You have no rights to " + eRight + " on this object.";
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { reAccess = NucleusEnumerators.SecurityAccess.None; return Fail(ex, "CheckSecurity", ref rsErr); }
        }

        public NucleusEnumerators.ReturnCode_Nucleus CheckSecurity(int iObjectId, NucleusEnumerators.Nucleus_Objects eObject, NucleusEnumerators.Document.Security eRight, string sLoginName, ref NucleusEnumerators.SecurityAccess reAccess, ref string rsErr)
        {
            return CheckSecurity<NucleusEnumerators.Document.Security>(iObjectId, eObject, eRight, sLoginName, ref reAccess, ref rsErr);
        }
    }
}
