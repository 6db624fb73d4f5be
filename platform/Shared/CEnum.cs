namespace Shared
{
    // The CEnum that files importing Shared and WBizLogics read bare (WBizLogics.CEnum is a namespace), and Shared.CEnum.SchemaMode.
    public class CEnum
    {
        public enum RelationType { RELATION_ADHOC }
        public enum ReturnCodes { Failure = -1, RETURN_SUCCESS = 1, SUCCESS = 1, Success = 1, Pending = 0 }
        public enum MultipleDocumentAccessMode { MyDocuments, AssignedDocuments, ActiveProjectDocuments, ActiveProjectApproved, ActiveProjectDocLst, ExPlorer, ActivetaskDocuments, XMLUpload, SaveAsIntray, SaveAsLetterOut, SaveAsLetterIn, OUTLOOK_ORDER, OUTLOOK_ORDER_REVDOC, OUTLOOK_CORRESPONDENCE, DocumentSearch, ADDAS_DOCUMENTMGMT, TASKREL_DOCUMENT, WBSDocs, FromBrowser, TransmitalDocs, AttachToTask, AttachToCorr, AttachToTransmittal, FromHomeTab }
        public enum Relation { Order }
        public enum BOMCategory { P_BOM = 1 }
        public enum SchemaMode { AttributeValues = 1, FILE_OBJECT_STATE = 2 }
        public enum MultipleDocumentOperationMode { Add }
    }
}
