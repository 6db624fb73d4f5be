/*
 * Groups the named constants the modules pass to each other and compare with stored numbers, as
 * nested enums and as nested classes of enums. A member with no explicit value counts up from 0 or
 * from the member before it. Many enums give one number several names, so a value turned back into
 * text may come out under any of those names. Nothing here holds state or runs code.
 */
namespace Shared
{
    public class Enumerators
    {
        /// <summary>
        /// Implicit values run 0 to 9, so Document is 0 and DOCUMENT is 5: they differ in number
        /// and in the text ToString gives, which is what WriteLog stores.
        /// </summary>
        public enum Objects { Document, Parts, Documents, Transmittal, Project, DOCUMENT, PLM, Task, GENEALOGY, Preferences }
        /// <summary>
        /// No member is 0, so default(ReturnValue), or an int 0 cast to it, names neither outcome;
        /// only 1 and -1 have names.
        /// </summary>
        public enum ReturnValue { Success = 1, Failed = -1 }
        public enum NativeApplication { SE, PROE }
        public enum YesOrNo { Yes = 1, No = 0 }
        public enum ReadStatus { Read }
        public enum HavingChild { No }
        public class Mail
        {
            public enum ExternalMailList { COR_REQUEST_FOR_REPLY, DOC_MGMT, ReplaceDocument, DocumentPublishing, WorkspacePortalMail }
        }
        public enum DocumentTaskLinkType { DocumentReview }
        public enum WBSObjectType { Document }
        public enum ObjectSendType { ManualSend, Consolidated, ToNextStageNew, ToNextStage }
        public enum Part_Status { Released, Preliminary }
        public class MessagesDialog
        {
            public enum MessageType { InvalidAttToGenoChange, PrintNative }
        }
        public enum FileIdentifier { ID, Document, FileIndex }
        public enum ConfigureDetail { MyDocumentWorkspace, DocumentWorkspaceMenu, Selection }
        public enum eReturnCode { Success = 1 }
        public class Transmittal
        {
            // TRANSMITTAL_MST.TRANS_CATEGORY (1 general, 2 release for review, 3 final release, as the module's SQL reads them)
            public enum TransmittalCategory { CreateTransmittal = 0, General = 1, ReleaseForReview = 2, FinalRelease = 3, ReleaseForDevelopment = 4 }
            public enum UICalledFrom { DocumentSearch, FromDocWorkspace }
        }
        public enum EventEnum { REF_MY_DOCUMENT }
        public enum FormID { frm_dlgAddDocumentUI, FormDocCheckOutComments, NewPrintRequest, frmTemplateCharMapDetails, frmAnnotationsForm, SaveView }
        public enum XrefGenelogyOrgin { AutoCAD }
        public enum ProductArea { Document }
        public class ControlSettings
        {
            public enum ViewerSettings { ActiveOffice, AutoVue, Nucleus_Viewer_DocuVision, Nucleus_Viewer_DocuVision_WebEnabled, JViewPro, PDF, WORD, None, NotAvailable, VueCheckout, Default, Local, Web, Native, AUTOVUE, JVIEW, AUTOVUE_INBUILT, AUTOVUE_MARKUP_WINDOW, EXTERNALVIEWER, URLs_VIEW, Thumbnail }
            public enum ViewMode { Viewer, Nucleus_ViewMode_ReadOnly, View, Compare, Print, FILE, LATEST }
            public enum Menu_Entries { Doc_View }
        }
        public enum DocFileComposition { FilesFromExplorer = 1, None = 0, RxFFile = 2, AnnotationFile = 3 }
        public enum Filetransport { OpenType }
        /// <summary>
        /// Five names share 1 and three share -1, so Success == SUCCESS holds and ToString of 1 may
        /// give any of the five; -2 and -3 are the only codes besides success and failure.
        /// </summary>
        public enum ReturnCodes { Success = 1, Sucess = 1, Failure = -1, FAILURE = -1, SUCCESS = 1, RET_ERR = -1, RET_SUCCESS = 1, ProcessingError = -2, Successful = 1, SQLNoRecordFound = -3 }
        public enum LogOperations { Copyout, View, SendMail }
        public class Document
        {
            public enum CorrespondenceDisplayMode { NotSet, Resources, Documents, External }
            /// <summary>
            /// Every member has its own explicit number from 0 to 7, so each value maps back to
            /// exactly one name; Blank is the default 0.
            /// </summary>
            public enum DocumentBrand { ATTACHEDFILES = 6, SPECTERDOCS = 4, DOCUMENT = 1, CORRESPONDENCE = 2, TRANSMITTAL = 3, OUTLOOK_MAIL = 5, Blank = 0, Vendor = 7 }
            /// <summary>
            /// Correspondence and CorrespondenceDocument are the same value, 2; no member is 4, so
            /// a cast of 4 yields an unnamed value.
            /// </summary>
            public enum DocumentType { MainDocument = 1, CorrespondenceDocument = 2, Correspondence = 2, SquadCheckComment = 3, ClientComment = 5 }
            public enum AssociationType { Spectre = 4, ClientComment = 11 }
            public enum AssoicationStatus { IsContainsSpecterDocument, IsContainsOtherFiles, IscontainsClientComment, IsContainsMarkUps, PartDrawingReference, ContainsSquadCheck, Specter, Attachments, BlueslipComments, Markup, Remark, SquadCheck }
        }
        public class Nucleus
        {
            public enum Nucleus_MDIChildMode { Nucleus_MDIChild_Modeless }
        }
        /// <summary>
        /// Inside Enumerators the simple name Array means this class, so code there must write
        /// System.Array to reach the framework type.
        /// </summary>
        public class Array
        {
            public enum PartFormatSettings { PF_NUMBER, PF_CLIENT_DOC_NO, PF_VENDOR_DOC_NO }
        }
        public enum ObjectType { DOC, DOCUMENT, Document, Task, Doc, DCT }
        public enum Workflow_operation { Assign, TakeOwnership }
        public class Workflow
        {
            public enum WorkflowOperation { Route, ROUTE, BYPASS, BypassTaskRouting }
            public enum StageApprovalType { SEQUENCE }
        }
        public class AutoView
        {
            public enum PrintingUnits { Automatic, Point, Twips }
            public enum PageArea { PageArea, MarginArea }
            public enum DocumentPages { ALL, Composite }
        }
        public enum AddFileType { eBulkAdd, eImportFromFolder, eBulkUpload, eBrowseandAdd, ADD_ATTC_FILE, UPDATE_EXISTING }
        public enum FileOperationType { CheckOut, UndoCheckOut, CHECKOUT, CHECKIN }
        public class WorkBreakdown
        {
            public enum ObjectType { Correspondence }
        }
        /// <summary>
        /// FileType = 0 counts up to BulkUpdateExplorer = 18, and the last three are aliases:
        /// FromAddDocuments is 15 (Release), AutoReplaceALL is 1 (Submittal) and DOCUMENT is 16
        /// (WorkSpaceDocument). A switch can't list an alias and its target as separate cases,
        /// because both are one constant.
        /// </summary>
        public enum BulkReplace { FileType, Submittal, Documents, DocBul, Folder, Document, Upload, Workspace, AutoLink, WorkSpace, Related, BulkUpdate, AutoReplaceFILENAMEATTACHED, AutoReplaceDOCUMENTNUMBER, Task, Release, WorkSpaceDocument, BulkUpdateWS, BulkUpdateExplorer, FromAddDocuments = Release, AutoReplaceALL = Submittal, DOCUMENT = WorkSpaceDocument }
        public enum FileComposition { ATTACTTED = 3, COMPOSITE = 2, File = 0, Folder = 1 }
        public enum ReturnType { Success = 1 }
        public enum WorkspaceType { DOCS }
        public enum WBSView { List }
        public enum ViewType { PRIVATE = 0, PUBLIC = 1 }
        public class GeneralEnumerators
        {
            public enum Window_Doc_Search_Select { Document = 1 }
        }
        public enum DocumentControlObjects { LinkFileTypes }
        public enum AcadSpaceType { ModelSpace }
        public enum GetXref { XREF }
        public enum eAgeingDaysPriority { ERegistration, EInitiated, EWorkedUpon, ENone }
        public enum TransferOperation { Upload }
        /// <summary>
        /// Has no members; a value of it can come only from a cast, and its default is the unnamed
        /// 0.
        /// </summary>
        public enum WrenchServices {  }
        public class ControlData
        {
            public enum DatabaseType { Oracle, SqlServer }
        }
        public enum BulkReplaceOption { StartsWith }
        public enum BOM_Status { Pending, BOMSTATUS_CREATED }
        public enum DocumentActions { UndoCheckout }
    }
}
