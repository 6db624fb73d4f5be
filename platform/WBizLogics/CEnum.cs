// The business layer's enumerations (ReturnCodes is beside CAccessGateway). CEnum is a namespace here, so that files importing both Shared
// (which has a class CEnum) and WBizLogics still read a bare CEnum as Shared's.
namespace WBizLogics.CEnum
{
    public enum MultipleDocumentAccessMode
    {
        DocumentScreen, Task, Admin, Deliverables, RQCTask, RevisionHistorySummary, ADD_DOCS, ADHOC_DOCS, BulkDocuments, CREATE, DELETE,
        DeliverableSummary, FileIn, FileInEdit, FromTask, IsFromCorrespondence, IsFromMail, IsFromTask, Link_Document,
        MULTIPLE_FROM_DOCUMENT_EXPLORER, MULTIPLE_FROM_WORKSPACE, MasterSelect, OfDocument, ProjectFile, Reference_Document, Submittal,
        TASK_DOCS, TaskDocuments, Tasks, WorkflowBusinessRule, MultipleDocumentLookUp
    }
    public enum MultipleDocumentOperationMode { SingleDocument, MultipleDocfromRelationShipType, REVISION_OPERATION, SingleEdit, BulkEdit, NEW_OPERATION }
    public enum FileOptions { RegularFile, WrenchDoc, WrenchTemplate }
    public enum BOMCategory { P_BOM = 1 }
    public enum FetchMailFrom { Tools }
    public enum RevisionSeries { DOC }
    public enum TaskObjectTypes { DOCUMENTS = 0 }
    public enum ViewCase { UI }
    public enum ViewType { BULK_ADD = 5 }
}
