/*
 * Checks three behaviours against the test database: looking up message text by number, refusing
 * or granting object rights, and cleaning file names. Each test that needs data seeds it first
 * with TestDb.Execute, using an upsert or a delete before the insert so a rerun starts from the
 * same rows. It then builds a fresh Tools with TestDb.NewTools.
 */
using Shared;
using CSecurity = WSecurity.CSecurity;
using Xunit;

namespace Tests
{
    public class CoreTests
    {
        [Fact]
        public void MessageNumberGivesItsText()
        {
            // The ON CONFLICT upsert makes message 8800001 hold this text however often the test
            // runs.
            TestDb.Execute("INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (@n, @t) ON CONFLICT (MSG_NO) DO UPDATE SET MSG_TEXT = @t",
                "n", 8800001, "t", "The test message text");
            Tools oTools = TestDb.NewTools();
            Assert.Equal("The test message text", oTools.GetMessage("default text", 8800001, true));
            // The same text is expected through MsgManager under the key "M_" followed by the
            // number.
            Assert.Equal("The test message text", WMsg.MsgManager.GetMessage("M_8800001"));
            // Number 8800002 is never seeded, so the lookup is expected to fall back to the
            // default text passed in.
            Assert.Equal("default text", oTools.GetMessage("default text", 8800002, true));
        }

        [Fact]
        public void RightTheUserLacksIsRefusedAndOneHeHasIsGranted()
        {
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES (@l, @n, 0) ON CONFLICT DO NOTHING", "l", "T_VIEWER", "n", "Viewer");
            TestDb.Execute("DELETE FROM SEC_OBJECT_RIGHTS WHERE LOGIN_NAME = @l", "l", "T_VIEWER");
            // One row with OBJECT_ID -1 grants View on documents, and the check on document 5 is
            // expected to pass through it.
            TestDb.Execute("INSERT INTO SEC_OBJECT_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHTS) VALUES (@l, @t, -1, @r)",
                "l", "T_VIEWER", "t", (int)NucleusEnumerators.Nucleus_Objects.Document, "r", (long)CSecurity.SecurityAccess.View);
            Tools oTools = TestDb.NewTools();
            CSecurity oSecurity = new CSecurity(ref oTools);
            string sMessage = "";
            Assert.True(oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, 5, "T_VIEWER", CSecurity.SecurityAccess.View, ref sMessage));
            Assert.False(oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, 5, "T_VIEWER", CSecurity.SecurityAccess.Delete, ref sMessage));
            // The refusal is expected to name the missing right in the message returned by ref.
            Assert.Contains("Delete", sMessage);
        }

        [Fact]
        public void IllegalCharactersOfAFileNameAreReplaced()
        {
            Tools oTools = TestDb.NewTools();
            // Each of < > ? * is expected to become an underscore, while the directory slashes
            // stay.
            Assert.Equal("/tmp/out/a_b_c_d_.dwg", oTools.RemoveIllegalCharacters_In_FileNames("/tmp/out/a<b>c?d*.dwg"));
        }
    }
}
