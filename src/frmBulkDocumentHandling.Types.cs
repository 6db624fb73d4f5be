/*
 * Declares nested helper types for the bulk document form: string constants naming mail tables and
 * attachment fields, enums for drag direction and add modes, and delegate signatures for callbacks
 * taking nothing, a bool, a string or an int.
 */
using System.Xml.XPath;
using System.Xml.Schema;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Security.Cryptography;
using System.Net.Mail;

using Lassalle.Flow;
using Microsoft.Win32;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Document
{
    /// <summary>
    /// Class to perform Bulk Documents handling
    /// </summary>
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Holds the attachment field names as compile-time constants, so they can be used where a
        /// constant string is required, such as case labels.
        /// </summary>
        private static class Fields_Attachments
        {
            /// <summary>
            /// Constant for MailID
            /// </summary>
            internal const string MailID = "MailID";

            /// <summary>
            /// Constant for FileName
            /// </summary>
            internal const string FileName = "FileName";

            /// <summary>
            /// Constant for AttachmentFilePath
            /// </summary>
            internal const string AttachmentFilePath = "AttachmentFilePath";

            /// <summary>
            /// Constant for SelectAttachment
            /// </summary>
            internal const string SelectAttachment = "SelectAttachment";

        }

        /// <summary>
        /// Each table name's value equals its constant's name.
        /// </summary>
        private static class MailTables
        {
            /// <summary>
            /// const string
            /// </summary>
            internal const string MailDetails = "MailDetails";

            /// <summary>
            /// const string
            /// </summary>
            internal const string Attachments = "Attachments";
        }

        /// <summary>
        /// This enum is public, unlike the other nested types, so code outside the form can name
        /// it.
        /// </summary>
        public enum MouseDragDirection { UpWard, DownWard }
        /// <summary>
        /// Without explicit values, Add is 0, Insert 1 and InsertAndClose 2.
        /// </summary>
        private enum UDTypes { Add, Insert, InsertAndClose }
        private delegate void DelAdd();
        private delegate void DelEnableDisable(bool bEnable);
        private delegate void DelLblProgress(string sText);
        private delegate void DelShowProgress(int iProgress);
        #region 
        private delegate void SetFileUploadProgressVisible(bool bVisible);
        /// <summary>
        /// Both grid delegates share one signature, an int index with no result, so a matching
        /// method converts to either.
        /// </summary>
        private delegate void delBindGrid(int iIndex);
        private delegate void delBindGridFColumn(int iIndex);
        #endregion
    }
}
