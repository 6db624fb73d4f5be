namespace Shared
{
    public class CEnum
    {
        public enum RelationType { RELATION_ADHOC }
        public enum ReturnCodes { Failure = -1, RETURN_SUCCESS = -2, SUCCESS = 1, Success = 1, Pending = -3 }
        public enum MultipleDocumentAccessMode { MyDocuments, AssignedDocuments, ActiveProjectDocuments, ActiveProjectApproved, ActiveProjectDocLst, ExPlorer, ActivetaskDocuments, XMLUpload, SaveAsIntray, SaveAsLetterOut, SaveAsLetterIn, OUTLOOK_ORDER, OUTLOOK_ORDER_REVDOC, OUTLOOK_CORRESPONDENCE, DocumentSearch, ADDAS_DOCUMENTMGMT, TASKREL_DOCUMENT, WBSDocs, FromBrowser, TransmitalDocs, AttachToTask, AttachToCorr, AttachToTransmittal, FromHomeTab }
        public enum Relation { Order }
        public enum BOMCategory { P_BOM }
        public enum SchemaMode { AttributeValues, FILE_OBJECT_STATE }
        public enum MultipleDocumentOperationMode { Add }
    }
}
