/*
 * Enumerations shared by the business layer's methods: the result codes they return and the modes,
 * kinds and categories they take.
 */
namespace WBizLogics
{
    // The business layer's enumerations; files that import WBizLogics read them as a bare CEnum.
    public static class CEnum
    {
        /// <summary>
        /// Several names share a value: Failure and ERROR are both -1, and SUCCESS, Success,
        /// RETURN_SUCCESS and Done are all 1, so a caller comparing a result cannot tell Failure
        /// from ERROR.
        /// </summary>
        public enum ReturnCodes { Failure = -1, ERROR = -1, Pending = 0, SUCCESS = 1, Success = 1, RETURN_SUCCESS = 1, Done = 1 }
        /// <summary>
        /// Members without an explicit value are numbered from 0 in order, so DocumentScreen is 0,
        /// and inserting a member moves every later value.
        /// </summary>
        public enum MultipleDocumentAccessMode
        {
            DocumentScreen, Task, Admin, Deliverables, RQCTask, RevisionHistorySummary, ADD_DOCS, ADHOC_DOCS, BulkDocuments, CREATE,
            DELETE, DeliverableSummary, FileIn, FileInEdit, FromTask, IsFromCorrespondence, IsFromMail, IsFromTask, Link_Document,
            MULTIPLE_FROM_DOCUMENT_EXPLORER, MULTIPLE_FROM_WORKSPACE, MasterSelect, OfDocument, ProjectFile, Reference_Document, Submittal,
            TASK_DOCS, TaskDocuments, Tasks, WorkflowBusinessRule, Manage, New, Edit, Checkin, DistributeDocument, TransmittalDocument, CustomerTransmittalDocument, MyDocuments, AssignedDocuments,
            ActiveProjectDocuments, ActiveProjectApproved, ActiveProjectDocLst, ExPlorer, ActivetaskDocuments, XMLUpload, SaveAsIntray,
            SaveAsLetterOut, SaveAsLetterIn, OUTLOOK_ORDER, OUTLOOK_ORDER_REVDOC, OUTLOOK_CORRESPONDENCE, DocumentSearch,
            ADDAS_DOCUMENTMGMT, TASKREL_DOCUMENT, WBSDocs, FromBrowser, TransmitalDocs, AttachToTask, AttachToCorr, AttachToTransmittal,
            FromHomeTab,
            // bulk add opened with no mode is the document look-up whose custom attribute view groups the document grid
            MultipleDocumentLookUp = DocumentScreen
        }
        public enum MultipleDocumentOperationMode { SingleDocument, MultipleDocfromRelationShipType, REVISION_OPERATION, SingleEdit, BulkEdit, NEW_OPERATION, Add, Update }
        public enum FileOptions { RegularFile, WrenchDoc, WrenchTemplate }
        /// <summary>
        /// Cast to int for GENEALOGY.OBJECT_CATEGORY in CBom.GetBOMCategoryGenoKey, so P_BOM
        /// matches category 1.
        /// </summary>
        public enum BOMCategory { P_BOM = 1 }
        public enum FetchMailFrom { Tools }
        public enum RevisionSeries { DOC }
        public enum TaskObjectTypes { DOCUMENTS = 0 }
        public enum ViewCase { UI }
        public enum ViewType { BULK_ADD = 5 }
        public enum RelationType { RELATION_ADHOC }
        public enum Relation { Order }
    }
}
