namespace Nucleus_GateWay
{
    public class NucleusCoreDBConstants
    {
        // The input tables of the GetSchema methods.
        public enum DB_TABLES { INPUT_MAIN, INPUT_DOC_DETAILS }
    }
}
