using Shared;

namespace WSecurity
{
    // The overloads of the security checks that some callers call with "out" where the others pass "ref".
    public static class OutOverloads
    {
        public static bool SM_CheckSecurity(this CSecurity oSec, NucleusEnumerators.Nucleus_Objects eObject, int iObjectId, string sLoginName, CSecurity.SecurityAccess eAccess, out string rsMessage)
        { rsMessage = string.Empty; return oSec.SM_CheckSecurity(eObject, iObjectId, sLoginName, eAccess, ref rsMessage); }
    }
}
