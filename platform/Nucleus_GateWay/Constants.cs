namespace Nucleus_GateWay
{
    public class NucleusCoreDBConstants
    {
        // The input tables of the GetSchema methods.
        public enum DB_TABLES { INPUT_MAIN, INPUT_DOC_DETAILS }
    }

    // What the data methods of Tools return on success.
    public enum Constants
    {
        RETURN_SUCCESS = 1
    }
}
