namespace WBizLogics
{
    public static class CTools
    {
        // The names of the databases that Tools.GetData reaches.
        public static class QUERY_TYPE
        {
            public const string Native = "NATIVE";
        }
    }

    public static class WGlobals
    {
        // The caption of the program's message boxes: the session's.
        public static string ApplicationName { get { return CAccessGateway.oTools != null ? CAccessGateway.oTools.ApplicationName : "Document"; } }
    }
}
