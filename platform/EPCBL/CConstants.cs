namespace EPCBL
{
    // Values and input column names shared by the task (WBS) screens.
    public static class CConstants
    {
        public const int PROCESS_COMPLETED = 1;
    }

    // The columns of INPUT_MAIN of the task and WBS filter schemas.
    public static class INPUT_MAIN
    {
        public const string TABLE_NAME = "INPUT_MAIN";
        public const string PROCESS_ID = "PROCESS_ID";
        public const string TASK_ID = "TASK_ID";
        public const string CONDITION = "CONDITION";
        public const string VALUE = "VALUE";
    }

    // The columns of INPUT_TASK_DETAILS of the task schema.
    public static class INPUT_TASK_DETAILS
    {
        public const string TABLE_NAME = "INPUT_TASK_DETAILS";
        public const string PROCESS_ID = "PROCESS_ID";
        public const string DOC_NO = "DOC_NO";
        public const string SHEET_NO = "SHEET_NO";
        public const string CLIENT_DOC_NO = "CLIENT_DOC_NO";
        public const string VENDOR_DOC_NO = "VENDOR_DOC_NO";
    }
}
