namespace Shared
{
    // The result of a data operation as the module's methods return it (1 / -1).
    public enum TransactionResult { Success = 1, Failed = -1 }

    public class WrenchDBSQLExtractor
    {
        // The return of Tools.GetData.
        public enum RetCode { SUCCESS = 1, FAILURE = -1 }
    }

    public class WCommonFileOperations
    {
        // The program a file is fetched for (FileManager.Copy).
        public enum ApplicationType { DCM = 1 }
    }

    // How a screen is shown by its opener (MDI_ChildMode).
    public enum MdiChilds { Parent = 0, Child = 1 }

    public class BravoVelEnums
    {
        // WF_TEAM_STAGE_DET.STAGE_TYPE of a stage whose resources act in parallel.
        public enum PROCESS_STAGE_TYPE { PARALLEL = 2 }
    }

    // The codes of the search criteria rows and custom properties (CUSTOM_CHAR_MSTR.DATA_TYPE, CUSTOM_DOC_CHAR_DETAILS.OBJECT_TYPE).
    public class VWGLOBALCONSTANTS
    {
        public enum ObjectSubType { CUSTOM_PROPERTIES = 2 }
        public enum CustomPropCriteriaType { PICKLIST = 1 }
        public enum CustomPropPropertyType { NUMERIC_NATURAL = 0, TEXT = 1, NUMERIC_NUMBER = 2, DATE_TIME = 3 }
        public enum ModuleObjects { DOC = 0 }
    }
}
