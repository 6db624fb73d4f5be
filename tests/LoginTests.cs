/*
 * Checks ADMIN login through Shell.Login.LogIn: the name is matched without regard to case, and
 * the session's login and user names are filled. Unknown and disabled users get a result below 1
 * with a message, and the session is left without a login name.
 */
using Shared;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        [Fact]
        public void SeededUserLogsIn()
        {
            Tools oTools = TestDb.NewTools();
            string sErr = "";
            Assert.Equal(1, Shell.Login.LogIn(ref oTools, "admin", ref sErr));
            Assert.Equal("ADMIN", oTools.LoginName);
            Assert.Equal("Administrator", oTools.UserName);
        }

        [Fact]
        public void UnknownAndDisabledUsersAreRefused()
        {
            // ON CONFLICT DO NOTHING lets the test run again after the disabled user already
            // exists.
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES (@l, @n, 1) ON CONFLICT DO NOTHING",
                "l", "T_DISABLED", "n", "Disabled user");
            Tools oTools = TestDb.NewTools();
            string sErr = "";
            Assert.True(Shell.Login.LogIn(ref oTools, "NOBODY_AT_ALL", ref sErr) < 1);
            Assert.Contains("not known", sErr);
            Assert.True(Shell.Login.LogIn(ref oTools, "T_DISABLED", ref sErr) < 1);
            Assert.Contains("disabled", sErr);
            // Neither refused attempt sets LoginName on the shared Tools.
            Assert.Null(oTools.LoginName);
        }
    }
}
