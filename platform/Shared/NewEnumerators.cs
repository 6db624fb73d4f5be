/*
 * Two nested single-member enums; LOV_ID and ASSO_DOC are each 0.
 */
namespace Shared
{
    public class NewEnumerators
    {
        public enum DOCUMENT_PROPERTY { LOV_ID }
        public enum DMS_Tables { ASSO_DOC }
    }
}
