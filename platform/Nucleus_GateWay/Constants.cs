namespace Nucleus_GateWay
{
    public static class CConstants
    {
        // The return code of a gateway call that went through (ReturnCode_Nucleus.Success).
        public const int PROCESS_COMPLETED = 1;
    }

    // The names of the input tables of the GetSchema methods and of the columns their callers fill.
    public static class INPUT_MAIN
    {
        public const string TABLE_NAME = "INPUT_MAIN";
        public const string CONDITION = "CONDITION";
        public const string VALUE = "VALUE";
        public const string TASK_ID = "TASK_ID";
        public const string PROCESS_ID = "PROCESS_ID";
    }

    public static class INPUT_TASK_DETAILS
    {
        public const string TABLE_NAME = "INPUT_TASK_DETAILS";
        public const string PROCESS_ID = "PROCESS_ID";
        public const string DOC_NO = "DOC_NO";
        public const string CLIENT_DOC_NO = "CLIENT_DOC_NO";
        public const string VENDOR_DOC_NO = "VENDOR_DOC_NO";
        public const string SHEET_NO = "SHEET_NO";
    }

    public class NucleusCoreDBConstants
    {
        public enum DB_TABLES { INPUT_MAIN, INPUT_DOC_DETAILS }
    }
}
