/*
 * Holds the numeric codes that are kept in tables and exchanged as return values, grouped by area
 * in nested classes. Most enums give one number many spellings, so values compare equal however
 * they are spelt, and only conversion to text depends on the name chosen. Several enums repeat the
 * numbers of others (association kinds, object types, statuses), so a cast through int carries a
 * value from one enum to the other.
 */
namespace Shared
{
    public class NucleusEnumerators
    {
        /// <summary>
        /// Every number from 0 to 17 has at least one name, and 1 has many; None is 0, so
        /// default(Nucleus_Objects) is None. Converting 1 to text may give any of its names, so
        /// stored text is not sure to read back as Document.
        /// </summary>
        public enum Nucleus_Objects { Library = 10, TASK = 4, Document = 1, IDOCS = 1, DP_GENEALOGY2 = 2, GenerationCode = 11, DOCUMENT = 1, DOCUMENT_GENEALOGY = 2, Project = 3, DOCSEARCH = 1, NET_DOCUMENT = 1, Nucleus_Doc = 1, NODE = 12, ACTUAL_DOCUMENT = 1, DOC_INFO = 1, Workspace = 9, Correspondence_Module = 5, Document_Module = 1, DOCUMENTS = 1, GENEALOGY = 2, Submittal = 7, Category = 13, NUCLEUS_OBJECTS_DOCUMENT = 1, DOCUMENT_DETAILS = 1, DOC = 1, DocInfoRecord = 1, Correspondence = 5, DOCUMENTGENEALOGY = 2, Documents = 1, TRANSMITTAL = 6, OUTWARD_RECEIPTS = 14, Doc = 1, CORRESPONDENCE_ID = 5, PROJECT = 3, Genealogy = 2, Parts = 8, Tasks = 4, ProductStructure = 15, Processes = 16, Nucleus_Objects_Documents = 1, MY_DOCUMENTS = 17, None = 0 }
        /// <summary>
        /// 1 is the only positive value and every other named code is negative, so a test for &gt;
        /// 0 and a test for == 1 agree. PartialSuccess (-4), Success_FailuresExist (-15) and
        /// Partial (-22) fall on the failure side of both tests. NONE is -10 but None is -12. No
        /// member is 0, and -20 has no name.
        /// </summary>
        public enum ReturnCode_Nucleus { Successful = 1, Failure = -1, Success = 1, Failed = -1, Error = -1, DR_SUCCESS = 1, Passed = 1, FinalReturnCode = -2, SUCCESS = 1, Success_ = 1, Generic_Failure_ = -1, FAILURE = -1, UnHandledException = -3, PartialSuccess = -4, Process_Incomplete = -5, Done = 1, Succeed = 1, DATABASEERROR = -6, Unknown = -7, ObjectNotAvailable = -8, INVALID = -9, NONE = -10, Nucleus_FAILURE = -1, Nucleus_SUCCESS = 1, Fail = -1, Sucess = 1, Internalerror = -11, Succesful = 1, Succeeded = 1, ReturnError = -1, ReturnSuccess = 1, RET_ERR = -1, RET_SUCCESS = 1, None = -12, MultipleFailure = -13, RecordDoesNotExist = -14, Success_FailuresExist = -15, ProcessingError = -16, FAILED = -1, Status = -17, OK = 1, Warning = -18, FAIL = -1, Pass = 1, SchemaNotFound = -19, SUCCESS_RETURN_Nucleus = 1, ERROR_RETURN_Nucleus = -1, FunctionFaiure = -1, ReturnValue = 1, INT_RECORD_NOT_EXISTS = -21, INT_RECORD_FOUND = 1, Completed = 1, Partial = -22, PASS = 1, Informational = -23, MoreError = -24, status_failed = -1, status_success = 1 }
        public class Task
        {
            public enum QueryOperators { IN }
            public enum Operations { UPDATE_CURRENT, Attach_Object, CREATE_TASK, ActionOftenUsed, UPDATE_TASK, AttachDocuments, AddActions }
            public enum TaskProperties {  }
        }
        public class Document
        {
            /// <summary>
            /// Implicit values run 0 to 25, and names that differ only in spelling are different
            /// numbers: REPLACE is 3 and Replace 6, CHECK_OUT is 5 and CHECKOUT 15, CHECK_IN is 10
            /// and CheckIn 17. The sender and the receiver must therefore use the very same member.
            /// </summary>
            public enum Operations { Update, PROCESS_ID_OBSOLETE_DOC_VALIDATE, PROCESS_ID_REVOKE_OBSOLETE_DOC_VALIDATE, REPLACE, AFFIX_STAMP, CHECK_OUT, Replace, CopyDocument, bulkCheckout, bulkUndoCheckOut, CHECK_IN, LINK_DOCUMENT, CopyDocuments, Delete, FileUpload, CHECKOUT, UNDO_CHECKOUT, CheckIn, ReleaseDocs, ADD_DOCUMENT, MATCHING_TASKS, Add_Document, ADD, RollBackVersion, LinkDocument, Link }
            public enum DocumentProperties { ORDER_NO, USER_ASSOCIATIONS, REFERENCES, AssociatedDocs, VERSION, REVISION, Basic, DocGroupName, Associations, DocNumber, SPECTOR_FILE, COMMENT_FILE, RELETED_FILE, MARKUP_FILE, SQUADCHECK_FILE, ASSOCIATED, REFERENCE, PREV_REV }
            public enum DocumentRevisionSeriesDetails { REV_SERIES_INTERNAL_EXTERNAL_REV_MAPPING, InternalRevNo, REVSERIESID, RevisionSeriesID, FILESTORE, NLC_DRS_File_Extension, ExternalRevisionNo, AllMappings, enmRevisionSeriesID, ALL, INTERNAL, EXTERNAL }
            // DOCUMENT, MOM and CHECKLIST_INSTANCE are the module ids of the file type customisation (0 document, 19 correspondence, 59 checklist)
            public enum Objects { Document, DOCUMENTS, MOM = 19, DOCUMENT = 0, CHECKLIST_INSTANCE = 59, FileType = 5 }
            // the attachment kinds of the file type customisation are its OBJECT_SUB_TYPE ids (18 main document, 14 client comments ... 10 specter files)
            public enum ObjectSubType { PhysicalDocument, SUPP, IFA, IFC, IFD, IFHD, IFR, IFP, UNDEFINED, ASSO_DOC_ATTACHMENT = 30, ASSO_DOC_MARKUP, ASSO_ASSO_ATTACHMENT, ASSO_ASSO_MARKUP, REF_DOC_MARKUP, REF_DOC_ATTACHMENT, REF_ASSO_MARKUP, Main_Document = 18, Client_comments = 14, Comments = 12, Consolidated_Comment_File = 16, Markups = 13, Related_Files = 11, RFI = 17, ReviewFile = 19, Spectra_files = 10, Squad_Check_Comments = 15, FileType_Document = 40, CorrespondenceDocs, IssueTransmittalDocs, QueryDocs, RequestDocs, AssociatedDocs, RFQSupplierDocs, RFQClientDocs }
            public enum Security { Start_Or_Flush_Workflow, ManageAssociates, AssociateView, StartWorkflow, AddEditSourceDocument, AttachInvitation, AddDocumentReference, ATTACHMENTS, CheckIN, CheckINAsChecked, AddSquadCheckReference, MODIFYDOCUMENT, ASSIGN, DocRevise, PERFORM_WORKFLOW_ACTIONS, View_DocumentDetails, AddLink, SubmitforApproval }
            public enum REFERENCES { DOC_REFERENCES, DOC_INT_REV_NO }
            /// <summary>
            /// SpectorFiles 4, RelatedFiles 6, SquadCheckComments 10 and ClientComments 11 carry
            /// the numbers of AssociationType below, so a cast through int crosses over; PP 2 and
            /// PPR 3 have no name there.
            /// </summary>
            public enum AssociatedType { SpectorFiles = 4, RelatedFiles = 6, PP = 2, PPR = 3, SquadCheckComments = 10, ClientComments = 11 }
            // FILE_INDEX.DOC_TYPE (1 document, 2 correspondence, 3 squad check comments, 5 client comments, as the module's search reads them)
            public enum DocumentType { Unknown = 0, DOCUMENT = 1, CORRESPONDENCE = 2, SQUADCHKCOMMENT = 3, SPECTERFILE = 4, CLIENTCOMMENT = 5, ATTACHMENT = 6, COMMENT = 7, Comment = 7, TemplateHtml = 20, frmSearch = 21, REPORT_VIEW_SETTING_FILE = 22, All = -1 }
            public enum SearchType { BYCATEGORY, BYATTACH, Content, Attachments }
            public enum ConsolidationPurpose { Preview, AttachToDocument }
            /// <summary>
            /// Obsolette has the same number, 4, as the top-level DocumentStatus.Obsolete.
            /// </summary>
            public enum DocumentStatus { Obsolette = 4 }
            public enum DocumentTypes { LCSDoc }
        }
        /// <summary>
        /// OK equals Success and three failure names share -1; NO (-2) is the only other code.
        /// </summary>
        public enum ReturnCode { Success = 1, Failure = -1, OK = 1, FAILED = -1, NO = -2, Failed = -1 }
        public class Utilities
        {
            public enum MessageSetting { NeverPrompt, YesToAll, NoToAll, DontShowNessageAgain, ShowMessage, Show_Again, MESSAGE_DISABLED, MESSAGE_ENABLED }
            public enum Modules { Administration }
            public enum Sub_Modules { Administration }
            /// <summary>
            /// No and NO are 0, Yes and YES are 1, so a bool turned into 0 or 1 casts straight to
            /// No or Yes.
            /// </summary>
            public enum Yes_No { No = 0, YES = 1, NO = 0, Yes = 1 }
            /// <summary>
            /// Inside Utilities the name Cache means this enum, not the Cache class below; from
            /// outside, the class is NucleusEnumerators.Cache.
            /// </summary>
            public enum Cache { CACHE_CHECK_OUT_WINDOW_HIDE }
            public enum ReplyDuration { NotConfigured, High, Low, Medium }
            public enum Cache_Category { ExportCopyOPtion }
            public enum WBS_ExportCopyOption { CopyAs, OpenFile, OpenFolder, OpenFolderAndFile }
            public enum UIS_CacheType { WBS = 7 }
            public enum OpenForCommentingOptions { CURRENT_FILE, UPTO_DATE_VERSION, LATEST_SPECTOR }
            public enum XMLCacheType { LATEST_COMMENT_OPEN_OPTION = 6 }
            public enum BrowseOrBulkCacheType { None }
            public enum eAssociations { Comment = 1 }
        }
        public class Cache
        {
            public enum CacheTypes { miscellaneous = 5 }
            public enum CachePropertyTypes { MiscellaneousProperties }
        }
        public enum PrintStatus { Open }
        public enum ReturnCode_Miscellaneous { DR_SUCCESS = 1 }
        public class PLLPrintData
        {
            public enum SheetSize { A4 }
        }
        /// <summary>
        /// Denied is 0, so a SecurityAccess left at its default reads as Denied; NONE (3) and None
        /// (4) are different values.
        /// </summary>
        public enum SecurityAccess { Denied, NAV, Forbidden, NONE, None, NOPERMISSION, Object_NotDefined }
        public enum REV_HISTORY { User_Revisions_Tracked = 1 }
        /// <summary>
        /// Inside NucleusEnumerators the simple name Object means this enum, while the keyword
        /// object still means System.Object.
        /// </summary>
        public enum Object { Utilities }
        /// <summary>
        /// Steps of 10 from 10 to 240, the same numbers NucleusCore_ObjectTypes uses. There, only
        /// 110 (MATERIALREQUISITION) has no name, and 60 and 100 are spelt differently, so a cast
        /// through int keeps every other type: TRANSMITTAL 120 casts to
        /// NucleusCore_ObjectTypes.TRANSMITTAL.
        /// </summary>
        public enum CustomObjectTypes { DOCUMENT = 10, TASK = 20, PART = 30, PROJECT = 40, PRODUCTSTRUCTURE = 50, PRODUCTSYSTEM = 60, CHANGE_REQUEST = 70, CHANGE_NOTE = 80, BOM = 90, PROJECT_ORDER = 100, MATERIALREQUISITION = 110, TRANSMITTAL = 120, USER = 130, TIMESHEET = 140, SUBMITTALS = 150, USERORIGIN = 160, BOQ = 170, CONTRACTREFERENCE = 180, SNAG = 190, ISSUE = 200, SAFETY = 210, QUALITY = 220, TASK_RULE = 230, RULE = 240 }
        public enum VersionStatus { Released, Obsolete, InProcess }
        public enum CorrespondanceManagement { OrgType }
        // DOC_INFO_ASSO.ASSOCIATION_TYPE (0 markup, 1 comments, 4 specter, 6 related/attachment, 10 squad check, 11 client comment, 13 annotation); AssoObjType_Document is LINK_OBJECT_TYPE of a document
        public enum AssociationType { WEI_ASSO_MARKUP = 0, WEI_ASSO_COMMENTS = 1, WEI_ASSO_SPECTOR = 4, WEI_ASSO_ATTACHMENT = 6, WEI_ASSO_SQUADCHECK = 10, WEI_ASSO_CLIENT_COMMENT = 11, AssoObjType_Document = 0, SquadCheck = 10, SourceFile = 6, Comments = 1, COMMENT = 1, ANNOTATION_FILE = 13 }
        public enum User_Associations { LINK_OBJECT_INT_REV_NO, LINK_OBJECT_VER_NO, ASSO_SPECTOR, DESCRIPTION, DOC_ID_ASSO, ASSO_ID, ASSOCIATION_TYPE, ORIGINAL_F_NAME, ASSOC_PURPOSE, LAST_EDITED_ON, LAST_EDITED_BY_USER }
        public enum Nucleus_LogOperation { Insert }
        public enum Group {  }
        public enum Customer {  }
        public class Project
        {
            public enum ProjectProperties { BASE_PRJ_TYPE_ID, LAST_DOC_TMPL_ID }
        }
        public enum DocumentLinks { D_SPECTOR_FILE = 4 }
        public enum TransmittalTemplateMaster { Document, AttachedDocument, TransToTeamCenter }
        /// <summary>
        /// The values are sparse (View -1, Check_Out 3, Get_Latest 10, Get_Version 11); 0 has no
        /// name, so default(ReferenceOperation) is none of these.
        /// </summary>
        public enum ReferenceOperation { View = -1, Check_Out = 3, Get_Latest = 10, Get_Version = 11 }
        // WBS_OBJECTS.OBJECT_TYPE (a document is 0)
        public enum ObjectType { Document = 0, WORK_BREAKDOWN_STRUCTURE = 1, PROJECT = 2 }
        public enum ProjectOption { UpdateCorrespondence }
        public class WorkFlow
        {
            public enum Operations { UPDATE_ROUTING_DETAILS }
        }
        public enum WFAssignAgain { DONOTREASSIGN }
        public class ErrorsWarnings
        {
            public enum Nucleus_ErrorsWarnings { MSG_NOTSHOW }
        }
        // USER_OBJECT_CACHE.CACHE_TYPE: every kind of cache has its own number (the module writes 56 for message settings and 18 for the first-stage bypass itself)
        public enum Nucleus_CacheTypes { Umsg_settings = 56 }
        public enum Nucleus_LinkObjectTypes { Document }
        /// <summary>
        /// 12 is a number that AssociationType gives no name.
        /// </summary>
        public enum Nucleus_AssociationTypes { Trancient = 12 }
        public class Submittal
        {
            public enum SubmittalProperties {  }
            public enum Operations { ReplaceFile, Add_Edit_SubmittalPackageDocument }
        }
        public class WBS
        {
            public enum WBSRouteSubType { Add }
        }
        public class DMS
        {
            public enum WorkFlowStatus { Active }
        }
        // CACHETYPE_GEN_KEY: the level a document was last added to from My documents, which My documents reads back as cache type 28
        public enum CacheType { CACHETYPE_GEN_KEY = 28, CACHETYPE_PROJECT_GEN_KEY = 2, EPCAppDocumentCache = 3, EPCAppCorrespondenceCache = 4 }
        /// <summary>
        /// Workflow and WorkFlow are separate nested classes whose names differ only in case.
        /// </summary>
        public class Workflow
        {
            public enum UseCasesWrToWfMgt { Error_4008 }
        }
        public class CustomProperties
        {
            public enum ObjectType { Document }
            public enum CustomPropertyStatus { Error = -1 }
        }
        public class DocGen
        {
            public class QueryModule
            {
                /// <summary>
                /// An enum named DOCUMENT whose members count 0 to 6, then jump to 38 for
                /// DOCAssociationRelatedFile.
                /// </summary>
                public enum DOCUMENT { Document = 0, Organization = 1, Task = 2, Part = 3, BOM = 4, Workflow = 5, Project = 6, DOCAssociationRelatedFile = 38 }
            }
        }
        public enum Nucleus_Privilege { VIEW_OBJECT, VIEW_PUBLISHED_COMMENTS }
        public class Documents
        {
            public enum GenericErrorCauses { RECORD_MODIFIED_OR_DOESNOT_EXIST }
        }
        // A return code that its callers compare with the int returns of the WEI and data methods.
        public struct RETURN_CODE
        {
            /// <summary>
            /// The only state; it is 0 in default(RETURN_CODE), since a struct's default zeroes its
            /// fields.
            /// </summary>
            private readonly int iValue;
            /// <summary>
            /// Private, so no code outside the struct can make a RETURN_CODE; the shown code holds
            /// only SUCCESS (1) and the default (0).
            /// </summary>
            private RETURN_CODE(int iCode) { iValue = iCode; }
            public static readonly RETURN_CODE SUCCESS = new RETURN_CODE(1);
            /// <summary>
            /// Implicit, so iRet == RETURN_CODE.SUCCESS turns SUCCESS into 1 and compares ints;
            /// there is no conversion the other way, so an int can't be assigned to a RETURN_CODE.
            /// </summary>
            public static implicit operator int(RETURN_CODE eCode) { return eCode.iValue; }
        }
        public enum Constants { RETURN_SUCCESS = 1 }
        public class Search
        {
            public enum SearchableObject { DOCUMENT }
            public enum SearchResultMode { PAGE_SEARCH }
        }
        /// <summary>
        /// GENERICOBJECT is 0 and so the default; the other members match the numbers of
        /// CustomObjectTypes.
        /// </summary>
        public enum NucleusCore_ObjectTypes { GENERICOBJECT = 0, DOCUMENT = 10, TASK = 20, PART = 30, PROJECT = 40, PRODUCTSTRUCTURE = 50, PRODUCTINPROJECT = 60, CHANGEREQUEST = 70, CHANGENOTE = 80, BOM = 90, ORDERTYPE = 100, TRANSMITTAL = 120, USER = 130, TIMESHEET = 140, SUBMITTAL = 150, USERORIGIN = 160, BOQ = 170, CRS = 180, SNAGMODULE = 190, ISSUEMODULE = 200, SAFETY = 210, QUALITY = 220, TASKRULE = 230, RULE = 240 }
        public enum UIModules { CallFromSentItems }
        public enum Nucleus_Form_Associated_Display_Modes { All_Revisions = 7 }
        public enum DefaultMessage { DEF_NOLIST_OBJDTLS, DEF_NO_MAIL_SUPPLIED }
        public class FileXchange
        {
            public enum ParameterNames {  }
            public enum ConnectionClasses {  }
            public enum MappingTypes {  }
            public enum CloneRightsTypes {  }
        }
        public class Common
        {
            public enum DocumentType { DocumentInformation }
        }
        public class DocApp
        {
            /// <summary>
            /// 5 to 7 continue past the numbers of DocumentStatus below (0, 1, 3, 4) without
            /// overlapping them.
            /// </summary>
            public enum DocumentStatusNames { InReview = 5, Reviewed = 6, InUse = 7 }
        }
        /// <summary>
        /// 2 has no name; WorkInProgress is 0, so an unset status reads as WorkInProgress.
        /// </summary>
        public enum DocumentStatus { Released = 3, Obsolete = 4, WorkInProgress = 0, Submitforapproval = 1 }
        /// <summary>
        /// Specter 4 and Comment 1 are the numbers that AssociationType gives WEI_ASSO_SPECTOR and
        /// WEI_ASSO_COMMENTS.
        /// </summary>
        public enum AssociatedDocumentType { Specter = 4, Comment = 1 }
        public enum Services {  }
        public enum CalledFrom_Nucleus { EditDetails }
    }
}
