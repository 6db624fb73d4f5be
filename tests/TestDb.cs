using System;
using Npgsql;
using Shared;

// libgdiplus can corrupt its heap when the finalizer thread deletes a font while a test makes or draws one: the fonts that
// a test's forms leave behind are freed after it, while no test runs.
[assembly: Tests.FinalizeAfterEachTest]

namespace Tests
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class FinalizeAfterEachTestAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(System.Reflection.MethodInfo oMethod)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    /// <summary>The test database that tests/run starts (DOC_CONNECTION), and a Tools on it as the shell makes one.</summary>
    public static class TestDb
    {
        public static string ConnectionString =>
            Environment.GetEnvironmentVariable("DOC_CONNECTION") ?? "Host=127.0.0.1;Port=55432;Database=document;Username=postgres";

        public static Tools NewTools()
        {
            Tools oTools = Shell.Program.CreateTools();
            oTools.ConnectionString = ConnectionString;
            return oTools;
        }

        /// <summary>Runs one statement with its values as parameters (name, value, name, value ...).</summary>
        public static void Execute(string sSql, params object[] aoArgs)
        {
            using (var oConn = new NpgsqlConnection(ConnectionString))
            using (var oCmd = new NpgsqlCommand(sSql, oConn))
            {
                for (int i = 0; i + 1 < aoArgs.Length; i += 2)
                    oCmd.Parameters.AddWithValue((string)aoArgs[i], aoArgs[i + 1]);
                oConn.Open();
                oCmd.ExecuteNonQuery();
            }
        }
    }
}
