/*
 * Declares the enums, constant holders and data structs nested in DocumentTools, along with
 * DownloadFile, which copies recycle-bin files to a place the user picks. For one file, a save
 * dialog picks the target. For several, a folder browser picks a folder and each file is copied
 * into it. Every copy goes through Utilities.DocumentTools.CopyRecycleBinFile, built from the
 * shared oTools field. Its int result, compared with ActionReturn.Proceed, decides whether a
 * message is shown and the folder opened. Failures reach the user through message boxes and the
 * caller through the return value and the ref error string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Shared;
using System.Data.OleDb;
using System.Reflection;
using Utilities;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region Enum & Global Var.

        #region Constants

        public enum CopyPurpose
        {
            Copy,
            View,
            Checkout
        }

		/// <summary>
		/// The constructor assigns all four fields from its arguments in the same order they are
		/// declared. A default instance instead holds zeros and a null string.
		/// </summary>
		public struct DocumentTaskRevsionData
		{
			public int iPredefined_RevisionNo;
			public int iPredefined_MajorNumber;
			public int iPredefined_MinorNumber;
			public string sPredefined_UserRevisionNumber;
			public DocumentTaskRevsionData(int Predefined_RevisionNumber, int Predefined_MajorNumber, int Predefined_MinorNumber, string Predefined_UserRevisionNumber)
			{
				this.iPredefined_RevisionNo = Predefined_RevisionNumber;
				this.iPredefined_MajorNumber = Predefined_MajorNumber;
				this.iPredefined_MinorNumber = Predefined_MinorNumber;
				this.sPredefined_UserRevisionNumber = Predefined_UserRevisionNumber;
			}
		}


        /// <summary>
        /// Being const, these strings are compiled into each place that reads them, so changing a
        /// value needs every user rebuilt.
        /// </summary>
        private static class Fields_Attachments
        {
            internal const string MailID = "MailID";
            internal const string FileName = "FileName";
            internal const string AttachmentFilePath = "AttachmentFilePath";
            internal const string SelectAttachment = "SelectAttachment";
        }

        private static class MailTables
        {
            internal const string MailDetails = "MailDetails";
            internal const string Attachments = "Attachments";
        }

        /// <summary>
        /// Error is 0, so a default or uninitialised NativeApplication value reads as Error.
        /// </summary>
        public enum NativeApplication
        {
            Error = 0,
            SolidEdge = 1,
            ProEngineer = 2,
        }

        /// <summary>
        /// C# has no octal literals, so 01 through 04 are the plain integers 1 through 4.
        /// </summary>
        public static class DocumentStatus
        {
            public const int WorkInProgress = 0;
            public const int Released = 01;
            public const int WorkflowCompleted = 02;
            public const int Approved = 03;
            public const int Cancelled = 04;
        }

        public enum DocVisible
        {
            Cleared = 0,
            Normal = 1
        }

        /// <summary>
        /// DownloadFile compares its int results against (int)Proceed, which is 1. Its starting
        /// value of -1 matches none of these members.
        /// </summary>
        public enum ActionReturn
        {
            Error = 0,
            Proceed = 1,
            DoNotProceed = 2
        }

        public enum oSqCheckComments
        {
            defaultComments,
            SqCheckComments
        }

        /// <summary>
        /// SolidEdge is 2 here but 1 in NativeApplication, so casting between the two enums through
        /// int maps to a different member.
        /// </summary>
        public enum LinkApplication
        {
            AutoCAD = 0,
            Microstation = 1,
            SolidEdge = 2,
            SolidWorks = 3,
            ProE = 4,
            Others = 5
        }

        public enum ReferenceAddType
        {
            New,
            Existing,
            NewMultiple
        }

        /// <summary>
        /// As a struct, every field starts at zero or null until set, so an unset int option field
        /// reads as 0.
        /// </summary>
        public struct LinkCreationData
        {
            public int iOrderID;
            public string OrderNo;
            public string DocumentCateCode;
            public string DocumentCateDesc;

            public string DocumentTypeCode;
            public string DocumnetTypeDesc;

            public int SheetSizeCode;
            public string SheetSizeDesc;

            public string FullFileName;
            public string DocumentNumber;
            public string DocumentDesc;

            public int iGenoKey;
            public int iWorkFLowTeamId;
            public string sWorkFlowName;

            public string PartNo;
            public int PartID;
            public string PartDesc;
            public int DocNumberEQLToPartNoGenoCode;
            public int iFetchOption;
            public int iFetch_Option;
            public int iFetch_Mode;
            public int iDisableFetchMode;
            public int iDependent;
            public int isFirstTimeLoad;
            public int iParentAddedAsReleased;
        }

        /// <summary>
        /// eLinkCrationMode defaults to LinkCreationMode.New, because New is 0.
        /// </summary>
        public struct LinkSourceData
        {
            public int iOrderID;
            public int iRevId;
            public int iDocID;
            public int iRevisionNo;
            public string SourceFile;
            public LinkApplication eLinkApplication;
            public string UserRevisionNo;
            public LinkCreationMode eLinkCrationMode;
            public int iGenoKey;
        }

        public enum LinkCreationMode
        {
            New = 0,
            CheckIn = 1
        }

        public struct LinkCreationModeData
        {
            public LinkCreationMode eLinkCreationMode;
            public int MainDocumentID;
            public int MainDocumentRevNo;
        }

        /// <summary>
        /// Inventor and Outlook carry a leading dot while the other values do not, so code
        /// comparing file extensions must allow for both forms.
        /// </summary>
        public static class TemplateFileType
        {
            public const string AutoCAD = "DWG";
            public const string MsWord = "DOC";
            public const string MsExcel = "XLS";
            public const string Microstation = "DGN";
            public const string SolidEdge = "DFT";
            public const string SolidWorks = "SLDDRW";
            public const string Inventor = ".IDW";
            // Mail message file Type
            public const string Outlook = ".MSG";
        }

        /// <summary>
        /// Sequential layout keeps the fields in declared order, which must match the native
        /// SHELLEXECUTEINFO layout. CharSet.Auto makes the LPTStr strings marshal as Unicode on
        /// current Windows.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        [Serializable]
        public struct ShellExecuteInfo
        {
            /// <summary>
            /// Expected to hold Marshal.SizeOf of this struct before the structure is passed to
            /// native code.
            /// </summary>
            public int Size;                 // Size of structure, in bytes
            public uint Mask;             // Flags that specify the information to retrieve
            public IntPtr hwnd;                 // Handle to parent window
            [MarshalAs(UnmanagedType.LPTStr)]
            public string Verb;               // Pointer to a null-terminated string specifying the operation to perform
            [MarshalAs(UnmanagedType.LPTStr)]
            public string File;               // Pointer to a null-terminated string specifying the name of the file or object on which the operation executes
            [MarshalAs(UnmanagedType.LPTStr)]
            public string Parameters;         // Pointer to a null-terminated string that specifies parameters to be passed to the application
            [MarshalAs(UnmanagedType.LPTStr)]
            public string Directory;          // Pointer to a null-terminated string that specifies the default (working) directory for the action
            public uint Show;             // Whether the main executable window is to be shown e.g. SW_SHOWNORMAL
            public IntPtr InstApp;              // Obsolete. Do not use. You may retrieve an application handle from the function, however.
            public IntPtr IDList;               // Pointer to an item identifier list structure
            [MarshalAs(UnmanagedType.LPTStr)]
            public string Class;              // Pointer to a null-terminated string specifying the name of a file class
            public IntPtr hkeyClass;            // Handle to a registry key for the file class
            public uint HotKey;           // A keyboard equivalent to the application's main window
            public IntPtr Icon;                 // Handle to the icon for the file class
            public IntPtr Monitor;
        }

        #endregion constants

        public int DownloadFile(List<Files> FileIds, ref string sErr)
        {
            // Stays -1 when the list is null, a dialog is cancelled or the chosen path is blank,
            // so callers see a value that is none of the ActionReturn members.
            int iProceedReturn = -1;
            try
            {
                sErr = string.Empty;
                int iFileId = -1;
                string TargetFile = string.Empty;
                string path = string.Empty;
                // Both branches copy through this helper, which is built from the shared oTools
                // field.
                Utilities.DocumentTools oUtilDocumentTools = new Utilities.DocumentTools(ref oTools);
                if (FileIds != null)
                {
                    // With exactly one file, a save dialog pre-filled with its name lets the user
                    // rename the target. An empty list falls to the folder branch instead.
                    if (FileIds.Count == 1)
                    {
                        using (SaveFileDialog oFileSave = new SaveFileDialog())
                        {
                            oFileSave.FileName = FileIds[0].FileName;
                            if (oFileSave.ShowDialog() == DialogResult.OK)
                            {
                                TargetFile = oFileSave.FileName;
                                if (TargetFile != string.Empty)
                                {
                                    iFileId = FileIds[0].FileId;

                                    // TargetFile is passed by ref, so any path the helper writes
                                    // back is the one OpenFolder later receives.
                                    iProceedReturn = oUtilDocumentTools.CopyRecycleBinFile(iFileId, ref TargetFile, ref sErr);

                                    // Any result other than Proceed returns silently, leaving the
                                    // helper's message in sErr for the caller.
                                    if (iProceedReturn == (int)ActionReturn.Proceed)
                                    {
                                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M6_3710"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        oUtilDocumentTools.OpenFolder(TargetFile);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        DocumentTools oDocTools = new DocumentTools(ref oTools);
                        using (FolderBrowserDialog oFileSave = new FolderBrowserDialog())
                        {
                            DialogResult ret = oFileSave.ShowDialog();
                            // Cancelling or choosing a blank path skips copying and returns -1.
                            // With an empty list and a chosen folder, the loop never runs, so a
                            // warning with empty text is shown and -1 is returned.
                            if (ret == DialogResult.OK && !string.IsNullOrWhiteSpace(oFileSave.SelectedPath))
                            {
                                for (int item = 0; item < FileIds.Count; item++)
                                {
                                    // The target is rebuilt on each pass as folder, backslash,
                                    // file name, so two entries with the same FileName map to the
                                    // same target path.
                                    path = oFileSave.SelectedPath;
                                    path = path + "\\" + FileIds[item].FileName;
                                    iFileId = FileIds[item].FileId;
                                    // The first failing result and its error text are kept;
                                    // later files are still copied.
                                    string sItemErr = string.Empty;
                                    int iItemReturn = oUtilDocumentTools.CopyRecycleBinFile(iFileId, ref path, ref sItemErr);
                                    // Worked example for results Proceed, Error, Proceed: item 0
                                    // sets 1. Item 1 is allowed because 1 is still Proceed, so it
                                    // sets 0 and its error text. Item 2 is skipped because 0 is
                                    // not Proceed, so 0 and item 1's text are kept.
                                    if (item == 0 || iProceedReturn == (int)ActionReturn.Proceed)
                                    {
                                        iProceedReturn = iItemReturn;
                                        sErr = sItemErr;
                                    }
                                }

                                // Any kept failure is reported with its error text and returned
                                // before any folder is opened.
                                if (iProceedReturn != (int)ActionReturn.Proceed)
                                {
                                    System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return iProceedReturn;
                                }

                                // path holds the last file's target, so the folder opened is the
                                // selected folder reached through that file.
                                oUtilDocumentTools.OpenFolder(path);
                            }
                        }
                    }
                }
                else
                {
                    // A null list only warns and returns -1 without opening any dialog.
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M6_3709"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (System.Exception ex)
            {
                // After an exception, the method still returns whatever iProceedReturn held when
                // it was thrown, either -1 or the last assigned result.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return iProceedReturn;
        }

        #endregion Enum & Global Var.
    }
}
