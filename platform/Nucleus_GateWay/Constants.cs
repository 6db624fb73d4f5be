namespace Nucleus_GateWay
{
    public class NucleusCoreDBConstants
    {
        // The input tables of the GetSchema methods.
        public enum DB_TABLES { INPUT_MAIN, INPUT_DOC_DETAILS }
    }
}

namespace Nucleus_GateWay
{
    public static class Constants
    {
        // What the data methods of Tools return on success.
        public const int RETURN_SUCCESS = 1;
    }
}
