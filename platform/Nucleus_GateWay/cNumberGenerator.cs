/*
 * Records the state of generated numbers in NGEN_NUMBER_DETAILS through the base class's oData
 * helper. One method frees a number (STATUS 2, OBJECT_ID cleared); the other ties it to an object
 * (STATUS 1) inside one transaction. Both stamp the login name and the database time. Any
 * exception is passed to Fail with rsErr.
 */
using System;
using Shared;

namespace Nucleus_GateWay
{
    // The state of generated numbers (NGEN_NUMBER_DETAILS): used by an object, or given back.
    public class cNumberGenerator : GwBase
    {
        public cNumberGenerator(ref Tools oApp) : base(oApp, "cNumberGenerator") { }

        // The number is free again (STATUS 2, no object).
        public NucleusEnumerators.ReturnCode_Nucleus MarkDeletedNumbers(string sGenNo, int iTemplateId, ref string rsErr)
        {
            try
            {
                // Parameters are positional: @p0 the number, @p1 the template, @p2 the login. A
                // template id of 0 or less frees the number under every template; for example, 5
                // frees it only under template 5.
                oData.Exec("UPDATE NGEN_NUMBER_DETAILS SET STATUS = 2, OBJECT_ID = NULL, LAST_EDITED_BY = @p2, LAST_EDITED_ON = now() WHERE GEN_NO = @p0 AND (@p1 <= 0 OR TEMPLATE_ID = @p1)",
                    sGenNo, iTemplateId, oTools.LoginName);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "MarkDeletedNumbers", ref rsErr); }
        }

        // The number is used by the object (STATUS 1); a number not yet recorded is recorded.
        public NucleusEnumerators.ReturnCode_Nucleus UpdateNumberGenerationStatus(string sGenNo, int iTemplateId, int iObjectId, ref string rsErr)
        {
            try
            {
                // The UPDATE and the INSERT that depends on its row count run on one connection
                // and transaction. An exception leaves InTransaction and is caught below.
                oData.InTransaction(() =>
                {
                    // With a template id of 0 or less, every row of the number is taken by the
                    // object. When nothing matched, the INSERT stores that id as given.
                    if (oData.Exec("UPDATE NGEN_NUMBER_DETAILS SET STATUS = 1, OBJECT_ID = @p2, LAST_EDITED_BY = @p3, LAST_EDITED_ON = now() WHERE GEN_NO = @p0 AND (@p1 <= 0 OR TEMPLATE_ID = @p1)",
                        sGenNo, iTemplateId, iObjectId, oTools.LoginName) == 0)
                        oData.Exec("INSERT INTO NGEN_NUMBER_DETAILS (GEN_NO, TEMPLATE_ID, STATUS, OBJECT_ID, LAST_EDITED_BY, LAST_EDITED_ON) VALUES (@p0, @p1, 1, @p2, @p3, now())",
                            sGenNo, iTemplateId, iObjectId, oTools.LoginName);
                });
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "UpdateNumberGenerationStatus", ref rsErr); }
        }
    }
}
