/*
 * Shows where one document is used: projects, tasks, correspondence, parts, Xref documents, BOMs,
 * transmittals, MOM, referenced documents, CR and CN, each as a child level under a list of
 * heading rows in one master-detail grid. Load fills the file-icon editor, restores the saved
 * transmittal layout and calls FillUsageInformation. That method fetches the usage tables into
 * oDsUsage, trims them to one revision, then adds a MAIN table of headings joined to them by named
 * DataRelations. Double-clicks and the toolbar's Open button route through the Open* methods,
 * which read the first selected row of the focused detail view and hand its id to oTools or
 * oTools.oIShowObj. Some opens re-read their row afterwards, a correspondence detach reloads the
 * whole grid, and public fields set by the caller change behaviour and carry the last opened id
 * back out.
 */
using Shared;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Utilities;
using WBizLogics;
using WMsg;
using WSecurity; using Tools = Shared.Tools;
using Nucleus_GateWay;
namespace Document
{
  public partial class frmDocumentUsageInformation : Form
  {
    /// <summary>
    /// Id of the document whose usage is shown. Load prepares icons and the saved layout only when
    /// it is above zero, yet FillUsageInformation runs for any value. It also marks the form's own
    /// row: a correspondence row with this IDOC_ID is neither opened, offered for detach nor
    /// detached.
    /// </summary>
    private int iDoc_ID = 0;

    /// <summary>
    /// Shared application context passed in by the caller; data fetches, security checks, error
    /// logging, messages and the object viewers used here go through it, so it must be set before
    /// Load runs.
    /// </summary>
    private Tools oTools;

    /// <summary>
    /// Holds the usage tables from GetUsageInformation plus the MAIN heading table and the
    /// relations built over them; the grid binds to MAIN, so edits and deletions made to these rows
    /// show in the grid at once.
    /// </summary>
    private DataSet oDsUsage = new DataSet();

    /// <summary>
    /// Internal revision used when bIsCalledForOldRev is false; it stays 0 unless the constructor
    /// that takes a revision set it.
    /// </summary>
    private int iDocRevNo = 0;

    /// <summary>
    /// Error text shared by several calls (View, ShowMOM, GetBOMCategoryGenoKey,
    /// ReferenceDocumentOperations); some callers read it right after the call that fills it.
    /// </summary>
    private string sErr = string.Empty;

    /// <summary>
    /// Set only by the third constructor. The value "CR" removes the grid's context menu on load
    /// and makes OpenPart and OpenBOM hide the form instead of opening the object.
    /// </summary>
    private string sFrom = string.Empty;

    /// <summary>
    /// Public so a caller can read it after the form hides or closes: OpenProject, OpenTask,
    /// OpenCorrespondence, OpenPart, OpenXref, OpenBOM, OpenTransmittal and OpenReferencedDocument
    /// store the id they read here.
    /// </summary>
    public int iObjId = -1;

    /// <summary>
    /// Kind of the object in iObjId as set by the opens: 2 for a part, 0 for an Xref document, 8
    /// for a BOM; other opens leave it at -1 or its last value.
    /// </summary>
    public int iObjType = -1;

    /// <summary>
    /// When true, FillUsageInformation fetches by its revision argument and reads the label from
    /// DOC_INFO_REV, and correspondence is not de-duplicated; when false it uses iDocRevNo and
    /// DOC_INFO. Read during Load, so it must be set before the form is shown.
    /// </summary>
    public bool bIsCalledForOldRev = false;

    /// <summary>
    /// When 1, OpenTransmittal returns at once, so transmittal rows open neither by double-click
    /// nor by the Open button.
    /// </summary>
    public int iCalledFromTransmittal = 0;

    /// <summary>
    /// Icon table taken from oTools on load: for index i, [0, i, 1] holds the value matched against
    /// FILE_ICONS and [0, i, 2] the Icon drawn for it.
    /// </summary>
    private object[,,] objIconArray;

    /// <summary>
    /// Only its Count is used here, as the number of entries to read from objIconArray.
    /// </summary>
    private ArrayList objAListIcon = new ArrayList();

    /// <summary>
    /// When true, documents, parts and CN open through oIShowObj's detail methods instead of the
    /// default calls, and OpenReferencedDocument skips the reference-document dataset step.
    /// </summary>
    public bool bCalledFromOutlook = false;

    /// <summary>
    /// Builds the form for a document at revision 0 with no caller tag; public flags are assigned
    /// afterwards and read in Load.
    /// </summary>
    public frmDocumentUsageInformation(int riDoc_ID, ref Tools roTools)
    {
      this.InitializeComponent();
      this.iDoc_ID = riDoc_ID;
      this.oTools = roTools;
    }

    /// <summary>
    /// Same as the first constructor but also fixes the internal revision used when
    /// bIsCalledForOldRev is false.
    /// </summary>
    public frmDocumentUsageInformation(int riDoc_ID, int iDocRevNO, ref Tools roTools)
    {
      this.InitializeComponent();
      this.iDoc_ID = riDoc_ID;
      this.oTools = roTools;
      this.iDocRevNo = iDocRevNO;
    }

    /// <summary>
    /// Same as the first constructor but records a caller tag in sFrom; "CR" is the only value the
    /// code tests.
    /// </summary>
    public frmDocumentUsageInformation(int riDoc_ID, ref Tools roTools, string sCallingFrom)
    {
      this.InitializeComponent();
      this.iDoc_ID = riDoc_ID;
      this.oTools = roTools;
      this.sFrom = sCallingFrom;
    }

    /// <summary>
    /// Runs once on load: icon editor items and the saved transmittal layout first, then the data,
    /// then the UI customisation passes. Any failure outside the icon block is swallowed by the
    /// outer catch, leaving the form open with whatever had loaded.
    /// </summary>
    private void frmDocumentUsageInformation_Load(object sender, EventArgs e)
    {
      try
      {
        // Icons and layout are prepared only for a real document id; a failure in this block is
        // logged and skips LoadView but still lets the grid fill below.
        if (this.iDoc_ID > 0)
        {
          try
          {
            this.objIconArray = this.oTools.objIconArray;
            this.objAListIcon = this.oTools.objAListIcon;

            // Each pass adds image i and an item whose value is objIconArray[0, i, 1] in upper
            // case and whose image index is i, so a row whose FILE_ICONS equals that text shows
            // that icon. Example: at i = 3 the fourth icon becomes image 3 and its item points at
            // index 3, provided the list held no images beforehand.
            for (int i = 0; i < this.objAListIcon.Count; i++)
            {
              imlFileIcons.Images.Add((Icon)this.objIconArray[0, i, 2]);
              DevExpress.XtraEditors.Controls.ImageComboBoxItem o = new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", this.objIconArray[0, i, 1].ToString().ToUpper(), i);
              this.ricboIcon.Items.Add(o);
            }

            this.gridControl1.RepositoryItems.Add(this.ricboIcon);

            // Restores the user's saved layout for the transmittal level before data arrives.
            this.LoadView();
          }
          catch (Exception ex)
          {
            // Failures while logging are ignored so they cannot stop the load.
            try
            {
              this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
            }
            catch
            {
            }
          }
        }
        // Runs even when iDoc_ID is zero or the icon block failed. iDocRevNo goes in as both
        // arguments, so the current and old-revision branches ask for the same number and differ
        // only in the label table and the correspondence handling.
        this.FillUsageInformation(this.iDoc_ID, this.iDocRevNo);
        // A form opened with the "CR" tag gets no context menu on the grid.
        if (this.sFrom == "CR")
        {
          this.gridControl1.ContextMenuStrip = null;
        }
        // Applies the UI customisation, then initialises CWEIManager with this module's name and
        // the form name.
        this.Localise();
        CWEIManager oCWEIManager = null;
        object oForm = null;
        oCWEIManager = new CWEIManager(ref this.oTools);
        oForm = this;
        string sErrMsg = string.Empty;
        oCWEIManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oForm, ref sErrMsg);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Hands the form to CGuiApi.CustomiseUI keyed by the assembly name; errors are swallowed so
    /// customisation never blocks loading.
    /// </summary>
    private void Localise()
    {
      CGuiApi oGuiApi = new CGuiApi();
      Form oForm = null;
      string sErrMsg = string.Empty;
      try
      {
        oForm = this;
        oGuiApi.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref oForm, ref sErrMsg);
      }
      catch
      {
      }
      finally
      {
        oGuiApi = null;
        oForm = null;
      }
    }

    /// <summary>
    /// Reads LocalUserAppDataPath\ViewCache\UsageInformation\&lt;login&gt;_transmittalView.xml, the
    /// same path saveView writes, and applies it to gridView3 only, the transmittal level. No file
    /// means the designer layout stays; a read error is shown in a message box but does not stop
    /// the load.
    /// </summary>
    private void LoadView()
    {
      string sLayoutFile = string.Empty;
      string sViewCacheFolder = string.Empty;
      try
      {
        sViewCacheFolder = this.oTools.LocalUserAppDataPath + "\\ViewCache\\UsageInformation";
        sLayoutFile = sViewCacheFolder + "\\" + this.oTools.LoginName + "_transmittalView.xml";
        if (File.Exists(sLayoutFile))
        {
          gridView3.RestoreLayoutFromXml(sLayoutFile);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message.ToString(), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
    }

    /// <summary>
    /// Public, and called from FormClosing: writes gridView3's current layout to the per-user file
    /// that LoadView reads, creating the folder first and deleting any old file so a fresh one is
    /// written. Errors are shown in a message box rather than thrown.
    /// </summary>
    public void saveView()
    {
      string sLayoutFile = string.Empty;
      string sViewCacheFolder = string.Empty;
      try
      {
        sViewCacheFolder = this.oTools.LocalUserAppDataPath + "\\ViewCache\\UsageInformation";
        sLayoutFile = sViewCacheFolder + "\\" + this.oTools.LoginName + "_transmittalView.xml";
        if (!Directory.Exists(sViewCacheFolder))
        {
          Directory.CreateDirectory(sViewCacheFolder);
        }
        if (File.Exists(sLayoutFile))
        {
          File.Delete(sLayoutFile);
        }
        gridView3.SaveLayoutToXml(sLayoutFile);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message.ToString(), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      finally
      {
        sLayoutFile = string.Empty;
        sViewCacheFolder = string.Empty;
      }
    }

    /// <summary>
    /// Central loader, called from Load and again after a detach. It fetches the usage tables for
    /// one revision, removes rows of other revisions, adds the MAIN heading table, links each usage
    /// table to it with a named DataRelation and binds the grid to MAIN. A failed fetch throws
    /// before anything is bound, and the catch shows and logs the message.
    /// </summary>
    private void FillUsageInformation(int riDoc_id, int iDocREV)
    {
      WBizLogics.cDocument cDocument = new WBizLogics.cDocument();
      CEnum.ReturnCodes eReturnCode = (CEnum.ReturnCodes)(-1);
      try
      {
        int iRet = -1;
        string err = string.Empty;
        string errMsg = string.Empty;
        Nucleus_GateWay.cDocument DocObj = new Nucleus_GateWay.cDocument(ref this.oTools);

        // Both branches call the same service and differ only in the revision argument, iDocRevNo
        // or iDocREV; a return other than 1 turns the error text into an exception.
        if (!bIsCalledForOldRev)
        {
          if (((int)DocObj.GetUsageInformation(ref oDsUsage, riDoc_id, this.iDocRevNo, ref err)) != 1)
          {
            throw new Exception(err);
          }
          eReturnCode = CEnum.ReturnCodes.SUCCESS;
        }
        else if (bIsCalledForOldRev)
        {
          if (((int)DocObj.GetUsageInformation(ref oDsUsage, riDoc_id, iDocREV, ref err)) != 1)
          {
            throw new Exception(err);
          }
          eReturnCode = CEnum.ReturnCodes.SUCCESS;
        }
        // The task, part, linked-document and BOM tables are filtered by REV_NO_VALUE text, so the
        // label for this internal revision is looked up first.
        string[] sSql = new string[1];
        int iRevNo = -1;
        if (!bIsCalledForOldRev)
        {
          // A current revision takes its label from DOC_INFO, an old one from DOC_INFO_REV. iRevNo
          // keeps the internal revision for the PROJECT_INFO filter.
          sSql[0] = "*,SELECT REV_NO_VALUE FROM DOC_INFO WHERE IDOC_ID = " + riDoc_id.ToString() + "AND INT_REV_NO =" + this.iDocRevNo.ToString();
          iRevNo = this.iDocRevNo;
        }
        else
        {
          sSql[0] = "*,SELECT REV_NO_VALUE FROM DOC_INFO_REV WHERE IDOC_ID = " + riDoc_id.ToString() + "AND INT_REV_NO =" + iDocREV.ToString();
          iRevNo = iDocREV;
        }

        DataSet oDsRevLabel = new DataSet();
        string sRevLabel = null;
        string tableName = string.Empty;
        iRet = oTools.GetData(oTools.Native, sSql, ref oDsRevLabel, ref errMsg);
        // Filtering runs only when the label query succeeds and returns a row; otherwise every
        // fetched row is kept, whatever its revision.
        if (iRet == 1 && oDsRevLabel != null && oDsRevLabel.Tables.Count > 0 && oDsRevLabel.Tables[0].Rows.Count > 0)
        {
          sRevLabel = oDsRevLabel.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();

          // Walks every fetched table; tables not named below (transmittal, MOM, reference, CR,
          // CN) keep all their rows.
          for (int j = 0; j < oDsUsage.Tables.Count; j++)
          {
            tableName = oDsUsage.Tables[j].TableName;
            if (tableName == "PROJECT_INFO" || tableName == "TASK_INFO" || tableName == "PART_INFO" || tableName == "LINKEDDOC_INFO" || tableName == "BOM_INFO")
            {
              DataRow[] drOtherRevRows = null;
              // PROJECT_INFO is matched on the internal number. Example: with iRevNo = 2, rows
              // with INT_REV_NO 1 or 3 are removed and rows with 2 stay.
              if (tableName == "PROJECT_INFO")
              {
                drOtherRevRows = oDsUsage.Tables[tableName].Select("INT_REV_NO <> " + iRevNo.ToString());
              }
              else
              {
                // The other four tables are matched on the label text. Example: if the label read
                // is "B", the filter is REV_NO_VALUE <>'B' and every row with another label is
                // removed.
                drOtherRevRows = oDsUsage.Tables[tableName].Select("REV_NO_VALUE <>'" + sRevLabel + "'");
              }

              if (drOtherRevRows != null && drOtherRevRows.Length != 0)
              {
                // Select returns a separate array, so removing its rows from the table one by one
                // does not disturb this loop.
                for (int k = 0; k < drOtherRevRows.Length; k++)
                {
                  oDsUsage.Tables[tableName].Rows.Remove(drOtherRevRows[k]);
                }
              }
            }
            else if (tableName == "CORRESPONDENCE_INFO")
            {
              // For a current revision the correspondence table is trimmed to iDocRevNo and then
              // de-duplicated on the form's own document.
              if (!bIsCalledForOldRev)
              {
                DataRow[] drOtherRevRows = null;
                drOtherRevRows = oDsUsage.Tables[tableName].Select("INT_REV_NO <>" + this.iDocRevNo.ToString());
                if (drOtherRevRows != null && drOtherRevRows.Length != 0)
                {
                  for (int l = 0; l < drOtherRevRows.Length; l++)
                  {
                    oDsUsage.Tables[tableName].Rows.Remove(drOtherRevRows[l]);
                  }
                }

                // Rows for the form's own document are reduced to one: the first match stays and
                // the rest go. Example: three rows with IDOC_ID equal to iDoc_ID leave one; a
                // single row is untouched.
                DataRow[] drOwnDocRows = null;
                drOwnDocRows = oDsUsage.Tables[tableName].Select("IDOC_ID =" + this.iDoc_ID.ToString());
                if (drOwnDocRows != null && drOwnDocRows.Length > 1)
                {
                  for (int m = 0; m < drOwnDocRows.Length; m++)
                  {
                    if (m == 0)
                    {
                      continue;
                    }
                    oDsUsage.Tables[tableName].Rows.Remove(drOwnDocRows[m]);
                  }
                }
              }
              else
              {
                // For an old revision only the revision filter runs, with no de-duplication.
                DataRow[] drOtherRevRows = null;
                drOtherRevRows = oDsUsage.Tables[tableName].Select("INT_REV_NO <>" + iDocREV.ToString());
                if (drOtherRevRows != null && drOtherRevRows.Length != 0)
                {
                  for (int m = 0; m < drOtherRevRows.Length; m++)
                  {
                    oDsUsage.Tables[tableName].Rows.Remove(drOtherRevRows[m]);
                  }
                }
              }
            }
          }
          oDsUsage.AcceptChanges();
        }
        // Set by either fetch branch; a failed fetch has already thrown, so this block follows
        // every successful fetch.
        if (eReturnCode == CEnum.ReturnCodes.SUCCESS)
        {
          // MAIN gets eleven columns named by captions; the code below addresses them as Project,
          // Task, Correspondence, Part, Xref, BOM, Transmittal, MOM, ReferencedDocuments, CR and
          // CN, so those captions must resolve to exactly these names or the assignments throw.
          oDsUsage.Tables.Add("MAIN");
          oDsUsage.Tables["MAIN"].Columns.Add(MsgManager.GetCaptions("M_580"));
          oDsUsage.Tables["MAIN"].Columns.Add(MsgManager.GetCaptions("M_576"));
          oDsUsage.Tables["MAIN"].Columns.Add(MsgManager.GetCaptions("M_581"));
          oDsUsage.Tables["MAIN"].Columns.Add(MsgManager.GetCaptions("M_577"));
          oDsUsage.Tables["MAIN"].Columns.Add(MsgManager.GetCaptions("M_582"));
          oDsUsage.Tables["MAIN"].Columns.Add(MsgManager.GetCaptions("M_578"));
          oDsUsage.Tables["MAIN"].Columns.Add(MsgManager.GetCaptions("M_583"));
          oDsUsage.Tables["MAIN"].Columns.Add(MsgManager.GetCaptions("M_584"));
          oDsUsage.Tables["MAIN"].Columns.Add(MsgManager.GetCaptions("M_585"));
          oDsUsage.Tables["MAIN"].Columns.Add(MsgManager.GetCaptions("M_586"));
          oDsUsage.Tables["MAIN"].Columns.Add(MsgManager.GetCaptions("M_587"));
          // Each heading row is the parent of one level. Its Project cell is the text shown in the
          // top grid, and one other cell holds the key its relation matches against the child
          // table's column of the same name; the other cells are empty. The project heading, row
          // 0, uses its Project cell for both roles.
          DataRow drHeading = oDsUsage.Tables["MAIN"].NewRow();
          drHeading["Project"] = MsgManager.GetCaptions("M_580");
          drHeading["Task"] = "";
          drHeading["Correspondence"] = "";
          drHeading["Part"] = "";
          drHeading["Xref"] = "";
          drHeading["BOM"] = "";
          drHeading["MOM"] = "";
          drHeading["ReferencedDocuments"] = "";
          drHeading["CR"] = "";
          drHeading["CN"] = "";
          oDsUsage.Tables["MAIN"].Rows.Add(drHeading);

          // Row 1: its Task cell holds "Task", so TASK_INFO rows whose Task column is "Task"
          // appear under it.
          drHeading = oDsUsage.Tables["MAIN"].NewRow();
          drHeading["Project"] = MsgManager.GetCaptions("M_576");
          drHeading["Task"] = "Task";
          drHeading["Correspondence"] = "";
          drHeading["Part"] = "";
          drHeading["Xref"] = "";
          drHeading["BOM"] = "";
          drHeading["MOM"] = "";
          drHeading["ReferencedDocuments"] = "";
          drHeading["CR"] = "";
          drHeading["CN"] = "";
          oDsUsage.Tables["MAIN"].Rows.Add(drHeading);

          // Row 2, the correspondence heading; DocumentDetach collapses this index once its last
          // child is gone.
          drHeading = oDsUsage.Tables["MAIN"].NewRow();
          drHeading["Project"] = MsgManager.GetCaptions("M_581");
          drHeading["Task"] = "";
          drHeading["Correspondence"] = MsgManager.GetCaptions("M_581");
          drHeading["Part"] = "";
          drHeading["Xref"] = "";
          drHeading["BOM"] = "";
          drHeading["MOM"] = "";
          drHeading["ReferencedDocuments"] = "";
          drHeading["CR"] = "";
          drHeading["CN"] = "";
          oDsUsage.Tables["MAIN"].Rows.Add(drHeading);

          // Row 3 keys LINKEDDOC_INFO through the literal "Xref".
          drHeading = oDsUsage.Tables["MAIN"].NewRow();
          drHeading["Project"] = MsgManager.GetCaptions("M_582");
          drHeading["Task"] = "";
          drHeading["Correspondence"] = "";
          drHeading["Part"] = "";
          drHeading["Xref"] = "Xref";
          drHeading["BOM"] = "";
          drHeading["MOM"] = "";
          drHeading["ReferencedDocuments"] = "";
          drHeading["CR"] = "";
          drHeading["CN"] = "";
          oDsUsage.Tables["MAIN"].Rows.Add(drHeading);

          // Row 4. Only this row and the optional part and BOM rows assign the Transmittal column;
          // the other heading rows leave it null.
          drHeading = oDsUsage.Tables["MAIN"].NewRow();
          drHeading["Project"] = MsgManager.GetCaptions("M_583");
          drHeading["Task"] = "";
          drHeading["Correspondence"] = "";
          drHeading["Part"] = "";
          drHeading["Xref"] = "";
          drHeading["BOM"] = "";
          drHeading["Transmittal"] = MsgManager.GetCaptions("M_583");
          drHeading["MOM"] = "";
          drHeading["ReferencedDocuments"] = "";
          drHeading["CR"] = "";
          drHeading["CN"] = "";
          oDsUsage.Tables["MAIN"].Rows.Add(drHeading);

          drHeading = oDsUsage.Tables["MAIN"].NewRow();
          drHeading["Project"] = MsgManager.GetCaptions("M_584");
          drHeading["Task"] = "";
          drHeading["Correspondence"] = "";
          drHeading["Part"] = "";
          drHeading["Xref"] = "";
          drHeading["BOM"] = "";
          drHeading["MOM"] = "MOM";
          drHeading["ReferencedDocuments"] = "";
          drHeading["CR"] = "";
          drHeading["CN"] = "";
          oDsUsage.Tables["MAIN"].Rows.Add(drHeading);

          // Row 6: the shown text comes from GetMessage while the key in ReferencedDocuments comes
          // from the M_585 caption, and that key is what REFERENCE_INFO must match.
          drHeading = oDsUsage.Tables["MAIN"].NewRow();
          drHeading["Project"] = MsgManager.GetMessage("M_9107");
          drHeading["Task"] = "";
          drHeading["Correspondence"] = "";
          drHeading["Part"] = "";
          drHeading["Xref"] = "";
          drHeading["BOM"] = "";
          drHeading["MOM"] = "";
          drHeading["ReferencedDocuments"] = MsgManager.GetCaptions("M_585");
          drHeading["CR"] = "";
          drHeading["CN"] = "";
          oDsUsage.Tables["MAIN"].Rows.Add(drHeading);

          // Rows 7 and 8 key the CR and CN tables; they close the nine fixed headings, indexes 0
          // to 8.
          drHeading = oDsUsage.Tables["MAIN"].NewRow();
          drHeading["Project"] = MsgManager.GetCaptions("M_586");
          drHeading["Task"] = "";
          drHeading["Correspondence"] = "";
          drHeading["Part"] = "";
          drHeading["Xref"] = "";
          drHeading["BOM"] = "";
          drHeading["MOM"] = "";
          drHeading["ReferencedDocuments"] = "";
          drHeading["CR"] = MsgManager.GetCaptions("M_586");
          drHeading["CN"] = "";
          oDsUsage.Tables["MAIN"].Rows.Add(drHeading);

          drHeading = oDsUsage.Tables["MAIN"].NewRow();
          drHeading["Project"] = MsgManager.GetCaptions("M_587");
          drHeading["Task"] = "";
          drHeading["Correspondence"] = "";
          drHeading["Part"] = "";
          drHeading["Xref"] = "";
          drHeading["BOM"] = "";
          drHeading["MOM"] = "";
          drHeading["ReferencedDocuments"] = "";
          drHeading["CR"] = "";
          drHeading["CN"] = MsgManager.GetCaptions("M_587");
          oDsUsage.Tables["MAIN"].Rows.Add(drHeading);

          // Commits the heading rows before the relations are added.
          oDsUsage.AcceptChanges();
          // Relation names must match the RelationName values on the grid's level nodes
          // (DocProject, DocTask and so on); that is how each child table gets its designed detail
          // view. The final false skips constraint creation, which matters because the parent
          // columns repeat the empty string across headings and could not hold a unique key. The
          // named child table and column must exist in the fetched data, or the call throws.
          DataRelation oRelation = new DataRelation("DocProject", oDsUsage.Tables["MAIN"].Columns["Project"], oDsUsage.Tables["PROJECT_INFO"].Columns["Project"], false);
          oDsUsage.Relations.Add(oRelation);
          oRelation = new DataRelation("DocTask", oDsUsage.Tables["MAIN"].Columns["Task"], oDsUsage.Tables["TASK_INFO"].Columns["Task"], false);
          oDsUsage.Relations.Add(oRelation);
          oRelation = new DataRelation("DocCorrespondence", oDsUsage.Tables["MAIN"].Columns["Correspondence"], oDsUsage.Tables["CORRESPONDENCE_INFO"].Columns["Correspondence"], false);
          oDsUsage.Relations.Add(oRelation);
          oRelation = new DataRelation("DocTransmittal", oDsUsage.Tables["MAIN"].Columns["Transmittal"], oDsUsage.Tables["TRANSMITTAL_INFO"].Columns["Transmittal"], false);
          oDsUsage.Relations.Add(oRelation);
          oRelation = new DataRelation("DocMOM", oDsUsage.Tables["MAIN"].Columns["MOM"], oDsUsage.Tables["MOM_INFO"].Columns["MOM"], false);
          oDsUsage.Relations.Add(oRelation);

          oRelation = new DataRelation("DocReferenced", oDsUsage.Tables["MAIN"].Columns["ReferencedDocuments"], oDsUsage.Tables["REFERENCE_INFO"].Columns["ReferencedDocuments"], false);
          oDsUsage.Relations.Add(oRelation);

          oRelation = new DataRelation("DocCR", oDsUsage.Tables["MAIN"].Columns["CR"], oDsUsage.Tables["CR_INFO"].Columns["CR"], false);
          oDsUsage.Relations.Add(oRelation);

          oRelation = new DataRelation("DocCN", oDsUsage.Tables["MAIN"].Columns["CN"], oDsUsage.Tables["CN_INFO"].Columns["CN"], false);
          oDsUsage.Relations.Add(oRelation);

          // The part heading and relation exist only when this flag is 1; when added, the heading
          // becomes row 9.
          if (this.oTools.IntegratePart == 1)
          {
            drHeading = oDsUsage.Tables["MAIN"].NewRow();
            drHeading["Project"] = MsgManager.GetCaptions("M_577");
            drHeading["Task"] = "";
            drHeading["Correspondence"] = "";
            drHeading["Part"] = "Part";
            drHeading["Xref"] = "";
            drHeading["BOM"] = "";
            drHeading["Transmittal"] = "";
            drHeading["ReferencedDocuments"] = "";
            oDsUsage.Tables["MAIN"].Rows.Add(drHeading);
            oRelation = new DataRelation("DocPart", oDsUsage.Tables["MAIN"].Columns["Part"], oDsUsage.Tables["PART_INFO"].Columns["Part"], false);
            oDsUsage.Relations.Add(oRelation);
          }

          // The Xref relation is added whatever the flags, since its heading is one of the fixed
          // rows.
          oRelation = new DataRelation("DocXref", oDsUsage.Tables["MAIN"].Columns["Xref"], oDsUsage.Tables["LINKEDDOC_INFO"].Columns["Xref"], false);
          oDsUsage.Relations.Add(oRelation);
          // The BOM heading comes last: row 10 when the part heading was also added, otherwise row
          // 9.
          if (this.oTools.IntegrateBOM == 1)
          {
            drHeading = oDsUsage.Tables["MAIN"].NewRow();
            drHeading["Project"] = MsgManager.GetCaptions("M_578");
            drHeading["Task"] = "";
            drHeading["Correspondence"] = "";
            drHeading["Part"] = "";
            drHeading["Xref"] = "";
            drHeading["BOM"] = MsgManager.GetCaptions("M_578");
            drHeading["Transmittal"] = "";
            drHeading["ReferencedDocuments"] = "";
            oDsUsage.Tables["MAIN"].Rows.Add(drHeading);
            oDsUsage.AcceptChanges();
            oRelation = new DataRelation("DocBOM", oDsUsage.Tables["MAIN"].Columns["BOM"], oDsUsage.Tables["BOM_INFO"].Columns["BOM"], false);
            oDsUsage.Relations.Add(oRelation);
          }

          // Binding to MAIN makes gridView7 show one line per heading, each expandable into its
          // child level.
          this.gridControl1.DataSource = oDsUsage.Tables["MAIN"];
          // Opens the nine fixed headings so child rows show without a click; a heading with no
          // child rows shows nothing beneath it.
          gridView7.ExpandMasterRow(0);
          gridView7.ExpandMasterRow(1);
          gridView7.ExpandMasterRow(2);
          gridView7.ExpandMasterRow(3);
          gridView7.ExpandMasterRow(4);
          gridView7.ExpandMasterRow(5);
          gridView7.ExpandMasterRow(6);
          gridView7.ExpandMasterRow(7);
          
          gridView7.ExpandMasterRow(8);
          // These calls target the indexes after the nine fixed rows, where the optional headings
          // were appended.
          if (this.oTools.IntegratePart == 1)
          {
            gridView7.ExpandMasterRow(9);
          }
          if (this.oTools.IntegrateBOM == 1)
          {
            gridView7.ExpandMasterRow(10);
          }
        }
      }
      catch (Exception ex)
      {
        // Shows the message, then logs it; failures in logging are ignored.
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    private void gridView5_DoubleClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Closing raises FormClosing, which saves the transmittal layout.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
      try
      {
        this.Close();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    private void groupBox1_Enter(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// gridView1 is the DocXref level.
    /// </summary>
    private void gridView1_DoubleClick(object sender, EventArgs e)
    {
      this.OpenXref();
    }

    /// <summary>
    /// gridView2 is the DocBOM level.
    /// </summary>
    private void gridView2_DoubleClick(object sender, EventArgs e)
    {
      this.OpenBOM();
    }

    /// <summary>
    /// gridView3 is the DocTransmittal level.
    /// </summary>
    private void gridView3_DoubleClick(object sender, EventArgs e)
    {
      this.OpenTransmittal();
    }

    /// <summary>
    /// gridView11 is the DocPart level.
    /// </summary>
    private void gridView11_DoubleClick(object sender, EventArgs e)
    {
      this.OpenPart();
    }

    /// <summary>
    /// gridView9 is the DocTask level.
    /// </summary>
    private void gridView9_DoubleClick(object sender, EventArgs e)
    {
      this.OpenTask();
    }

    /// <summary>
    /// Looks up documents linked to the task id through WBS_OBJECTS with LINK_TYPE 0 and
    /// OBJECT_TYPE 0. Exactly one match opens that document; two or more open the task details
    /// instead; none shows message M_4066. Errors are shown and logged.
    /// </summary>
    private void ShowLinkedDocumentDetails(ref int iObjId)
    {
      int iDocId = -1;
      int iRet = -1;
      string[] sSql = new string[1];
      string scrmessage = string.Empty;
      string sErrMsg = string.Empty;
      DataSet oDsLinkedDocs = new DataSet();
      Utilities.WBSPublicTools wBSPublicTools = new Utilities.WBSPublicTools(ref this.oTools);
      try
      {
        sSql[0] = "*,SELECT IDOC_ID,DI.DOC_NO,ORIGINAL_F_NAME,DOC_DESCRIPTION  FROM DOC_INFO DI  INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DI.FILE_ID  INNER JOIN WBS_OBJECTS WO ON DI.IDOC_ID=WO.OBJECT_ID  WHERE  WO.TASK_ID=" + iObjId.ToString() + "  AND WO.LINK_TYPE= " + 0.ToString() + " AND  WO.OBJECT_TYPE= " + 0.ToString();
        iRet = this.oTools.GetData(this.oTools.Native, sSql, ref oDsLinkedDocs, ref sErrMsg);
        if (oDsLinkedDocs != null && oDsLinkedDocs.Tables.Count > 0 && oDsLinkedDocs.Tables[0].Rows.Count > 0 && oDsLinkedDocs.Tables[0].Rows.Count == 1)
        {
          int.TryParse(oDsLinkedDocs.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iDocId);
          if (iDocId != -1)
          {
            iRet = -1;
            iRet = this.oTools.oIShowObj.Show(iDocId, ref scrmessage);
          }
        }
        else if (oDsLinkedDocs != null && oDsLinkedDocs.Tables.Count > 0 && oDsLinkedDocs.Tables[0].Rows.Count > 0 && oDsLinkedDocs.Tables[0].Rows.Count > 0)
        {
          this.ShowTaskDetails(ref iObjId);
        }
        else
        {
          MessageBox.Show(MsgManager.GetMessage("M_4066"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTaskDetails", "Framework");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// ViewDocuments returns the chosen document id in iDocId. A value of -1 means none was chosen,
    /// and nothing opens. Errors are only logged.
    /// </summary>
    private void ShowLinkedDocuments(ref int iObjId)
    {
      int iDocId = -1;
      Utilities.WBSPublicTools wBSPublicTools = new Utilities.WBSPublicTools(ref this.oTools);
      try
      {
        wBSPublicTools.ViewDocuments(0, iObjId, ref iDocId);
        if (iDocId != -1)
        {
          // Problems come back through the shared sErr field; any text there is shown.
          this.oTools.oIShowObj.View(iDocId, ref this.sErr, -1, -1);
          if (!this.sErr.Equals(string.Empty))
          {
            MessageBox.Show(this.sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          }
        }
      }
      catch (Exception ex)
      {
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "FillTaskWorkSpace ", this.Name, "WorkBreakDown");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Wrapper around oTools.Show_TaskDetails that shows and logs any exception.
    /// </summary>
    private void ShowTaskDetails(ref int iObjId)
    {
      try
      {
        this.oTools.Show_TaskDetails(iObjId);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Wired to gridView5, the DocReferenced level.
    /// </summary>
    private void gridView5_DoubleClick_1(object sender, EventArgs e)
    {
      this.OpenReferencedDocument();
    }

    /// <summary>
    /// Re-reads one document after it was opened and writes DOC_NO, SHEET_NO and DOC_DESCRIPTION
    /// into the first selected row of the focused view, taken to be the row just opened. When the
    /// lookup does not give exactly one row and the document no longer exists, the row is removed
    /// instead.
    /// </summary>
    private void RefreshRefDocumentDetails(int iDoc_ID)
    {
      int iStatus = -1;
      string errorMessage = string.Empty;
      DataSet dsDocDetails = null;
      DataRow drSelected = null;
      DevExpress.XtraGrid.Views.Grid.GridView gridView = null;

      DocumentTools docTools = new DocumentTools(ref oTools);

      try
      {
        gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView != null && gridView.GetSelectedRows() != null && gridView.GetSelectedRows().Length > 0)
        {
          iStatus = docTools.Get_DocumentDetails(iDoc_ID, ref dsDocDetails, ref errorMessage);
          drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
          // Only a successful call with exactly one detail row updates the row; anything else
          // falls through to the existence check.
          if (iStatus == 1 && dsDocDetails != null && dsDocDetails.Tables.Count >= 1 && dsDocDetails.Tables[0].Rows.Count == 1)
          {
            drSelected["DOC_NO"] = dsDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString().Trim();
            drSelected["SHEET_NO"] = dsDocDetails.Tables[0].Rows[0]["SHEET_NO"].ToString().Trim();
            drSelected["DOC_DESCRIPTION"] = dsDocDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString().Trim();
            // Accepting the row and the dataset leaves the refreshed row Unchanged rather than
            // Modified.
            drSelected.AcceptChanges();
            this.oDsUsage.AcceptChanges();
          }
          else
          {
            // exists starts true, so the row is removed only when the check succeeds (returns 1)
            // and reports false; a failed check keeps the row.
            bool exists = true;
            if (docTools.IsDocumentExists(iDoc_ID, ref exists, ref errorMessage) == 1 && !exists)
            {
              // Delete only marks the row; the AcceptChanges that follows removes it from the
              // table and so from the grid.
              drSelected.Delete();
              this.oDsUsage.AcceptChanges();
            }
          }
        }
      }
      catch(Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
        }
        catch
        {
        }
      }
      finally
      {
        docTools = null;
      }
    }

    /// <summary>
    /// gridView10 is the DocCorrespondence level.
    /// </summary>
    private void gridView10_DoubleClick(object sender, EventArgs e)
    {
      this.OpenCorrespondence();
    }

    /// <summary>
    /// Correspondence counterpart of RefreshRefDocumentDetails: after the document was opened it
    /// copies the number, reply fields and dates from a fresh lookup into the first selected row.
    /// It accepts a result of exactly one table with at least one row and reads the first row.
    /// </summary>
    private void RefreshCorrespondenceDocumentDetails(int iDocumentID)
    {
      int iRet = -1;
      string error = "";
      DataSet dsDocDetails = null;
      DataRow drSelected = null;
      DevExpress.XtraGrid.Views.Grid.GridView gridView = null;
      DocumentTools documentTools = new DocumentTools(ref oTools);

      try
      {
        gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView != null && gridView.GetSelectedRows() != null && gridView.GetSelectedRows().Length != 0)
        {
          iRet = documentTools.Get_DocumentDetails(iDocumentID, ref dsDocDetails, ref error);
          drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
          if (iRet == 1 && dsDocDetails != null && dsDocDetails.Tables.Count == 1 && dsDocDetails.Tables[0].Rows.Count >= 1)
          {
            try
            {
              drSelected["DOC_NO"] = dsDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString().Trim();
              // REPLY_REQUIRED maps to text: "1" becomes "Yes", any other non-empty value "No",
              // and an empty value leaves REPLAY_REQ as it was.
              if (dsDocDetails.Tables[0].Rows[0]["REPLY_REQUIRED"].ToString() != string.Empty)
              {
                if (dsDocDetails.Tables[0].Rows[0]["REPLY_REQUIRED"].ToString() == "1")
                  drSelected["REPLAY_REQ"] = "Yes";
                else
                  drSelected["REPLAY_REQ"] = "No";
              }
              drSelected["REPLAY_EXPECTED_FROM"] = dsDocDetails.Tables[0].Rows[0]["REPLAY_EXPECTED_FROM"].ToString().Trim();
              drSelected["LETTER_DATE"] = dsDocDetails.Tables[0].Rows[0]["LETTER_DATE"];
              drSelected["REPLY_RECEIVED_BY"] = dsDocDetails.Tables[0].Rows[0]["REPLY_RECEIVED_BY"].ToString().Trim();
              drSelected["REPLAY_RECEIPT_DATE"] = dsDocDetails.Tables[0].Rows[0]["REPLAY_RECEIPT_DATE"];
              drSelected["CORR_RECEIPT_DATE"] = dsDocDetails.Tables[0].Rows[0]["CORR_RECEIPT_DATE"];
              drSelected["CORR_ISSUE_DATE"] = dsDocDetails.Tables[0].Rows[0]["CORR_ISSUE_DATE"];
            }
            catch
            {
            }
            // The inner catch swallows a failing column, so values set before it stay and are
            // still accepted here.
            drSelected.AcceptChanges();
            this.oDsUsage.AcceptChanges();
          }
          else
          {
            bool exists = true;
            // Same existence rule as the referenced-document refresh: only a confirmed missing
            // document removes the row.
            if (documentTools.IsDocumentExists(iDocumentID, ref exists, ref error) == 1 && !exists)
            {
              drSelected.Delete();
              this.oDsUsage.AcceptChanges();
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
        }
        catch
        {
        }
      }
      finally { documentTools = null; }
    }

    /// <summary>
    /// gridView8 is the DocProject level.
    /// </summary>
    private void gridView8_DoubleClick(object sender, EventArgs e)
    {
      this.OpenProject();
    }

    private void gridView6_DoubleClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// gridView12 is the DocCN level.
    /// </summary>
    private void gridView12_DoubleClick(object sender, EventArgs e)
    {
      this.OpenCN();
    }

    /// <summary>
    /// Click handler of the Detach item that gridView10_MouseDown builds. No view, no focused value
    /// or a negative first selected handle gives M_2571, nothing selected gives M_2806, more than
    /// one selected gives M_2869. Errors here are only logged.
    /// </summary>
    private void tsmDetach_Click(object sender, EventArgs e)
    {
      try
      {
        DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.FocusedValue == null || gridView.GetSelectedRows()[0] < 0)
        {
          MessageBox.Show(MsgManager.GetMessage("M_2571"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return;
        }
        if (gridView.FocusedValue != null && gridView.SelectedRowsCount < 1)
        {
          MessageBox.Show(MsgManager.GetMessage("M_2806"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return;
        }
        if (gridView.FocusedValue != null && gridView.SelectedRowsCount > 1)
        {
          MessageBox.Show(MsgManager.GetMessage("M_2869"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return;
        }
        // Correspondence is the only detach type; afterwards the correspondence view's groups are
        // expanded.
        this.DocumentDetach(Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence);
        this.gridView10.ExpandAllGroups();
      }
      catch (Exception ex)
      {
        this.oTools.ErrorLog(ex.ToString(), ex.Message, "tsmDetach_Click", this.Name, "Document");
      }
    }

    /// <summary>
    /// Detaches the selected correspondence from the form's document after a rights check and a
    /// confirmation, removes its row, then reloads all usage data. The status text and wait cursor
    /// set at the start are cleared in finally, which also runs on the early returns.
    /// </summary>
    private void DocumentDetach(Shared.Enumerators.WorkBreakdown.ObjectType eDocumentsType)
    {
      int iRet = -1;
      string error = "";
      string sItemName = "";
      string scrmessage = string.Empty;
      DataRow drSelected = null;
      string[] authenticationStr = new string[4];
      string[] columnsArray = new string[2];
      int iCorr_Id = 0;
      int iGroup_Coor_Id = 0;
      int iParentCorr_id = 0;
      Utilities.WBSPublicTools wBSPublicTools = new Utilities.WBSPublicTools(ref this.oTools);
      CSecurity cSecurity = null;
      bool hasRights = false;
      string errMesg = string.Empty;
      int iIdocID = -1;
      try
      {
        this.oTools.Msg("Detaching the document...");
        Cursor.Current = Cursors.WaitCursor;
        DevExpress.XtraGrid.Views.Grid.GridView gridView10 = this.gridView10;
        if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence)
        {
          DevExpress.XtraGrid.Views.Grid.GridView grdView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
          // Nothing selected ends the method quietly.
          if (grdView.RowCount == 0 || grdView.SelectedRowsCount == 0)
            return;
          drSelected = grdView.GetDataRow(grdView.GetSelectedRows()[0]);

          // TryParse leaves iIdocID at 0 when IDOC_ID is not numeric, and the rights check then
          // runs for id 0.
          int.TryParse(drSelected["IDOC_ID"].ToString(), out iIdocID);

          if (cSecurity == null)
            cSecurity = new CSecurity(ref oTools);
          hasRights = false;
          // Change rights on the correspondence document are required; lacking them throws, and
          // the catch shows the text.
          hasRights = cSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, iIdocID, oTools.LoginName, CSecurity.SecurityAccess.Change, ref errMesg);
          if (!hasRights)
          {
            throw new Exception(oTools.GetMessage("You donot have enough rights to detach this correspondence. \n\rEither the document is not in your work space or you donot have edit right in this document's genealogy.", 2100303, true));
          }
          // The form's own document cannot be detached from itself.
          if (iIdocID == iDoc_ID)
            throw new Exception(oTools.GetMessage("You cannot detach this correspondence.", 2100303, true));
          // The three ids identify the link for DelinkCorrespondence; a non-numeric value makes
          // Convert throw before the confirmation.
          iCorr_Id = Convert.ToInt32(drSelected["CORR_ID"].ToString());
          iGroup_Coor_Id = Convert.ToInt32(drSelected["GROUP_CORR_ID"].ToString());
          iParentCorr_id = Convert.ToInt32(drSelected["PARENT_CORR_ID"].ToString());

          // The confirmation defaults to No (Button2); answering No returns without changes.
          if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_237"), 2100304, false), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            return;

          Document.DocumentTools documentNew = new DocumentTools(ref oTools);
          // A return of 1 picks the success text; any other return shows the error text from the
          // call instead.
          iRet = documentNew.DelinkCorrespondence(iParentCorr_id, iCorr_Id, iGroup_Coor_Id, ref error);
          if (iRet == 1)
          {
            sItemName = this.oTools.GetMessage(MsgManager.GetMessage("M_5023"), 2100297, true);
          }
          else
          {
            sItemName = error;
          }
        }
        drSelected.Delete();
        // Row 2 of gridView7 is the correspondence heading; it collapses once the focused detail
        // view has no rows left.
        if ((this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).RowCount < 1)
        {
          this.gridView7.CollapseMasterRow(2);
        }
        if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence)
        {
          this.oDsUsage.AcceptChanges();
        }
        MessageBox.Show(sItemName, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        // After the message, the usage data is fetched again for the current revision.
        this.FillUsageInformation(this.iDoc_ID, this.iDocRevNo);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      finally
      {
        this.oTools.Msg();
        Cursor.Current = Cursors.Default;
      }
    }

    /// <summary>
    /// Right-click on the correspondence level builds a one-item detach menu, but only when the
    /// view's source table has the Correspondence, CORR_ID, GROUP_CORR_ID and PARENT_CORR_ID
    /// columns and the first selected row is not the form's own document. Exceptions are swallowed.
    /// </summary>
    private void gridView10_MouseDown(object sender, MouseEventArgs e)
    {
      try
      {
        if (e.Button == MouseButtons.Right)
        {
          DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
          if (gridView.RowCount == 0 || gridView.SelectedRowsCount == 0)
            return;
          int[] selectedRows = new int[gridView.SelectedRowsCount];
          selectedRows = gridView.GetSelectedRows();
          DataRow drSelected = gridView.GetDataRow(selectedRows[0]);
          int iIdocId = 0;
          if (drSelected != null)
          {
            int.TryParse(drSelected["IDOC_ID"].ToString(), out iIdocId);
          }
          // Detail views are bound through a DataView, so its Table is the child table checked for
          // the link columns.
          DataTable sourceTable = ((DataView)gridView.DataSource).Table;
          if (sourceTable.Columns.Contains("Correspondence") && sourceTable.Columns.Contains("CORR_ID") && sourceTable.Columns.Contains("GROUP_CORR_ID") && sourceTable.Columns.Contains("PARENT_CORR_ID") && !(iIdocId == this.iDoc_ID))
          {
            // A new menu and item are created on each qualifying right-click, with the click
            // handler attached to the new item.
            this.cmnuUsage = new ContextMenuStrip();
            this.tsmDetach = new ToolStripMenuItem();
            this.cmnuUsage.Name = "cmnuUsage";
            this.cmnuUsage.Items.AddRange(new ToolStripItem[1]
            {
              this.tsmDetach
            });
            this.cmnuUsage.Name = "cmnuUsage";
            this.cmnuUsage.Size = new Size(112, 26);
            this.tsmDetach.Name = "tsmDetach";
            this.tsmDetach.Size = new Size(111, 22);
            this.tsmDetach.Text = MsgManager.GetCaptions("M_588");
            this.tsmDetach.TextAlign = ContentAlignment.MiddleLeft;
            this.tsmDetach.Click += this.tsmDetach_Click;
            this.cmnuUsage.Visible = true;
            this.tsmDetach.Visible = true;
            // MousePosition is in screen coordinates, which this Show overload takes, so the menu
            // opens at the cursor.
            this.cmnuUsage.Show(MousePosition.X, MousePosition.Y);
          }
          else
          {
            // Otherwise both menu fields are cleared, so no menu from an earlier click remains.
            this.cmnuUsage = null;
            this.tsmDetach = null;
          }
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Saves the transmittal layout on every close; saveView shows its own errors, and anything
    /// else is swallowed, so closing is never cancelled here.
    /// </summary>
    private void frmDocumentUsageInformation_FormClosing(object sender, FormClosingEventArgs e)
    {
      try
      {
        this.saveView();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Open button: dispatches on the table name of the first selected row in the focused view, so
    /// one button serves every level. LINKEDDOC_INFO also hides this form after opening; a MAIN row
    /// or an unknown table does nothing.
    /// </summary>
    private void tsbOpen_Click(object sender, EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      DevExpress.XtraGrid.Views.Grid.GridView gridView;
      DataRow drSelected;
      string sTableName = string.Empty;
      try
      {
        gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        // A null row leaves sTableName empty, which matches none of the cases.
        if (drSelected != null)
        {
          sTableName = drSelected.Table.TableName;
        }

        if (sTableName.Equals("PROJECT_INFO"))
        {
          this.OpenProject();
        }
        else if (sTableName.Equals("TASK_INFO"))
        {
          this.OpenTask();
        }
        else if (sTableName.Equals("CORRESPONDENCE_INFO"))
        {
          this.OpenCorrespondence();
        }
        else if (sTableName.Equals("PART_INFO"))
        {
          this.OpenPart();
        }
        else if (sTableName.Equals("LINKEDDOC_INFO"))
        {
          this.OpenXref();
          this.Hide();
        }
        else if (sTableName.Equals("BOM_INFO"))
        {
          this.OpenBOM();
        }
        else if (sTableName.Equals("TRANSMITTAL_INFO"))
        {
          this.OpenTransmittal();
        }
        else if (sTableName.Equals("MOM_INFO"))
        {
          this.OpenMOM();
        }
        else if (sTableName.Equals("REFERENCE_INFO"))
        {
          this.OpenReferencedDocument();
        }
        else if (sTableName.Equals("CR_INFO"))
        {
          this.OpenCR();
        }
        else if (sTableName.Equals("CN_INFO"))
        {
          this.OpenCN();
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    private void gridView4_DoubleClick(object sender, EventArgs e)
    {
      OpenMOM();
    }

    /// <summary>
    /// Opens the project of the selected PROJECT_INFO row. ORDER_ID 0 returns silently; otherwise
    /// Project access for the current login is checked and a refusal shows scrmessage. On success
    /// the id becomes oTools.OrderID before the project details open.
    /// </summary>
    private void OpenProject()
    {
      DevExpress.XtraGrid.Views.Grid.GridView gridView;
      DataRow drSelected;
      string scrmessage = string.Empty;
      string sOrderNo = string.Empty;
      Cursor.Current = Cursors.WaitCursor;
      bool has_sec = false;

      try
      {
        gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        // An empty or non-numeric ORDER_ID makes Convert throw; the catch shows and logs it.
        if (Convert.ToInt32(drSelected["ORDER_ID"].ToString()) == 0)
          return;
        this.iObjId = Convert.ToInt32(drSelected["ORDER_ID"].ToString());
        sOrderNo = drSelected["ORDER_NO"].ToString();
        if (this.iObjId != -1)
        {
          CSecurity objCSecurity = new CSecurity(ref oTools);
          has_sec = objCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Project, this.iObjId, this.oTools.LoginName, (CSecurity.SecurityAccess)47, ref scrmessage);
          if (!has_sec)
          {
            MessageBox.Show(scrmessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
          }
          this.oTools.OrderID = this.iObjId;
          this.oTools.oIShowObj.ShowProjectDetails(this.iObjId, sOrderNo, ref scrmessage);
        }
        Cursor.Current = Cursors.Default;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "OpenProject()", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Opens task details for the selected TASK_ID; 0 returns without opening.
    /// </summary>
    private void OpenTask()
    {
      Cursor.Current = Cursors.WaitCursor;
      DevExpress.XtraGrid.Views.Grid.GridView gridView;
      DataRow drSelected;
      Utilities.WBSPublicTools wBSPublicTools = new Utilities.WBSPublicTools(ref this.oTools);
      string sErr = string.Empty;
      string error = string.Empty;
      try
      {
        gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        if (Convert.ToInt32(drSelected["TASK_ID"].ToString()) == 0)
          return;
        this.iObjId = Convert.ToInt32(drSelected["TASK_ID"].ToString());
        oTools.oIShowObj.ShowTaskDetails(iObjId, 0);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "OpenProject()", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Opens the correspondence document of the selected row unless it is the form's own document,
    /// then refreshes that row through RefreshCorrespondenceDocumentDetails, which removes it if
    /// the document is gone.
    /// </summary>
    private void OpenCorrespondence()
    {
      try
      {
        DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        DataRow drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        if (Convert.ToInt32(drSelected["IDOC_ID"].ToString()) == 0)
          return;
        this.iObjId = Convert.ToInt32(drSelected["IDOC_ID"].ToString());
        if (this.iObjId != -1 && iDoc_ID != this.iObjId)
        {
          // The default route uses oTools.ShowDocDetails; the Outlook flag switches to the
          // oIShowObj viewer.
          if (!bCalledFromOutlook)
          {
            oTools.ShowDocDetails(this.iObjId);
          }
          else
          {
            oTools.oIShowObj.ShowDocumentDetails(this.iObjId);
          }

          this.RefreshCorrespondenceDocumentDetails(this.iObjId);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "OpenProject()", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Stores the selected PART_ID as iObjId with type 2, then either hides the form for a "CR"
    /// caller, which can read iObjId and iObjType afterwards, or opens the part. A PART_ID of 0 or
    /// less leaves iObjId at its previous value, initially -1.
    /// </summary>
    private void OpenPart()
    {
      try
      {
        DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        DataRow drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        if (Convert.ToInt32(drSelected["PART_ID"].ToString()) > 0)
        {
          this.iObjId = Convert.ToInt32(drSelected["PART_ID"].ToString());
          this.iObjType = 2;
        }
        if (this.sFrom == "CR")
        {
          this.Hide();
        }
        else if (!bCalledFromOutlook)
        {
          this.oTools.ShowPartDetails(this.iObjId);
        }
        else
        {
          this.oTools.oIShowObj.ShowPartDetails(this.iObjId);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "OpenProject()", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Opens the selected linked document through oTools.ShowDocDetails and records its id with
    /// type 0; an IDOC_ID of 0 or less does nothing. The Outlook flag is not consulted here.
    /// </summary>
    private void OpenXref()
    {
      try
      {
        DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        DataRow drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        if (Convert.ToInt32(drSelected["IDOC_ID"].ToString()) > 0)
        {
          this.iObjId = Convert.ToInt32(drSelected["IDOC_ID"].ToString());
          this.iObjType = 0;
          this.oTools.ShowDocDetails(this.iObjId);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "OpenProject()", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Stores the selected BOM_ID with type 8. A "CR" caller gets the form hidden; otherwise the
    /// category is parsed (0 when missing or non-numeric), its key fetched with
    /// GetBOMCategoryGenoKey, and the BOM opened with both.
    /// </summary>
    private void OpenBOM()
    {
      try
      {
        DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        DataRow drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        if (Convert.ToInt32(drSelected["BOM_ID"].ToString()) > 0)
        {
          this.iObjId = Convert.ToInt32(drSelected["BOM_ID"].ToString());
          this.iObjType = 8;
        }
        if (this.sFrom == "CR")
        {
          this.Hide();
        }
        else
        {
          int iBomCategoryId = 0;
          if (!int.TryParse(drSelected["BOM_CATEGORY_ID"].ToString(), out iBomCategoryId))
          {
            iBomCategoryId = 0;
          }
          int iGeno_key = 0;
          CBom cBom = new CBom();
          this.sErr = string.Empty;
          // A result of -1 means the key lookup failed; sErr is shown and nothing opens.
          if ((int)cBom.GetBOMCategoryGenoKey(ref iGeno_key, (CEnum.BOMCategory)iBomCategoryId, ref this.sErr) == -1)
          {
            MessageBox.Show(this.sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
          }
          this.oTools.ShowBOMDetails(iBomCategoryId, iGeno_key, this.iObjId, 0);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "OpenProject()", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Opens the transmittal of the selected row with the Transmittal object type; returns at once
    /// when iCalledFromTransmittal is 1 or TRANS_ID is 0.
    /// </summary>
    private void OpenTransmittal()
    {
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        if (iCalledFromTransmittal == 1)
          return;
        DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        DataRow drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        if (Convert.ToInt32(drSelected["TRANS_ID"].ToString()) == 0)
          return;
        this.iObjId = Convert.ToInt32(drSelected["TRANS_ID"].ToString());
        this.oTools.Show_Transmittal(this.iObjId, Shared.Enumerators.Objects.Transmittal);
        Cursor.Current = Cursors.Default;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "OpenProject()", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Opens the MOM of the selected row; there is no zero check, so a MOM_ID of 0 goes to ShowMOM
    /// as is.
    /// </summary>
    private void OpenMOM()
    {
      try
      {
        DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        DataRow drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        int iMomId = 0;
        iMomId = Convert.ToInt32(drSelected["MOM_ID"].ToString());
        this.oTools.oIShowObj.ShowMOM(iMomId, ref this.oTools, ref this.sErr);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "OpenProject()", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Opens a document that references this one. Ids come from REF_IDOC_ID, REF_INT_REV_NO and
    /// REF_VERSION_NO through oTools.ConvertToInt. The default route builds a one-row reference
    /// dataset for ReferenceDocumentOperations; the Outlook route shows the document directly.
    /// Either way the row is refreshed afterwards.
    /// </summary>
    private void OpenReferencedDocument()
    {
      DevExpress.XtraGrid.Views.Grid.GridView gridView;
      DataRow drSelected;
      int iDocID = -1;
      int iOrgRevNo = -1;
      int iVersionNo = -1;
      Cursor.Current = Cursors.WaitCursor;

      try
      {
        gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        this.iObjId = oTools.ConvertToInt(drSelected["REF_IDOC_ID"].ToString());
        iOrgRevNo = oTools.ConvertToInt(drSelected["REF_INT_REV_NO"].ToString());
        iVersionNo = oTools.ConvertToInt(drSelected["REF_VERSION_NO"].ToString());
        if (this.iObjId > 0)
        {
          if (!bCalledFromOutlook)
          {
            DocumentTools documentTools = new DocumentTools(ref oTools);
            DataSet refToDoc = new DataSet();
            documentTools.CreateReferenceDocumentDataset(ref refToDoc);
            // REFERENCE_INFO is searched for the same three keys. Example: id 42, version 3,
            // revision 1 gives REF_IDOC_ID=42 AND REF_VERSION_NO=3 AND REF_INT_REV_NO=1; only the
            // first match is copied.
            if (oDsUsage != null && oDsUsage.Tables.Count>0 && oDsUsage.Tables["REFERENCE_INFO"].Rows.Count>0)
            {
              DataRow[] foundrows = oDsUsage.Tables["REFERENCE_INFO"].Select("REF_IDOC_ID=" + iObjId + " AND REF_VERSION_NO=" + iVersionNo + " AND REF_INT_REV_NO=" + iOrgRevNo);
              if (foundrows != null && foundrows.Length != 0)
              {
                // The REF_ values are copied into the plain IDOC_ID, INT_REV_NO and VERSION_NO
                // columns of the dataset that CreateReferenceDocumentDataset shaped.
                DataRow drNew = refToDoc.Tables[0].NewRow();

                drNew["IDOC_ID"] = foundrows[0]["REF_IDOC_ID"];
                drNew["SHEET_NO"] = foundrows[0]["SHEET_NO"];
                drNew["DOC_NO"] = foundrows[0]["DOC_NO"];
                drNew["INT_REV_NO"] = foundrows[0]["REF_INT_REV_NO"];
                drNew["VERSION_NO"] = foundrows[0]["REF_VERSION_NO"];
                refToDoc.Tables[0].Rows.Add(drNew);
                // Non-empty sErr after the call is thrown into the catch, which skips the refresh.
                documentTools.ReferenceDocumentOperations(ref refToDoc, -1, ref this.sErr, true);
                if (sErr.Length > 0)
                  throw new Exception(this.sErr);
              }
            }
          }
          else
          {
            this.oTools.oIShowObj.ShowDocumentDetails(iObjId);
          }
          // Runs for both routes and updates or removes the selected row.
          RefreshRefDocumentDetails(this.iObjId);
        }
        Cursor.Current = Cursors.Default;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "OpenProject()", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Opens the CR of the selected row through oIShowObj with its id and reference number; CR_ID 0
    /// returns.
    /// </summary>
    private void OpenCR()
    {
      DevExpress.XtraGrid.Views.Grid.GridView gridView;
      DataRow drSelected;
      int iCRId = -1;
      string scrRefNo = string.Empty;
      IShowObjects docUsageInfo = null;
      try
      {
        gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        if (Convert.ToInt32(drSelected["CR_ID"].ToString()) == 0)
          return;
        iCRId = Convert.ToInt32(drSelected["CR_ID"].ToString());
        scrRefNo = drSelected["CR_REF_NO"].ToString();
        docUsageInfo = this.oTools.oIShowObj;
        docUsageInfo.ShowCRFromDocUsageInfo(iCRId, scrRefNo, ref oTools);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "OpenProject()", this.Name, " Document");
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Opens the CN of the selected row; DCN_ID 0 returns. The default route passes id, reference
    /// number and oTools to ShowCNFromDocUsageInfo, the Outlook route only the id to ShowCNDetails.
    /// </summary>
    private void OpenCN()
    {
      DevExpress.XtraGrid.Views.Grid.GridView gridView;
      DataRow drSelected;
      int iDCNId = -1;
      string scrRefNo = string.Empty;
      IShowObjects docUsageInfo = null;
      try
      {
        gridView = this.gridControl1.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0)
          return;
        drSelected = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
        if (Convert.ToInt32(drSelected["DCN_ID"].ToString()) == 0)
          return;
        iDCNId = Convert.ToInt32(drSelected["DCN_ID"].ToString());
        scrRefNo = drSelected["DCN_REF_NO"].ToString();
        docUsageInfo = this.oTools.oIShowObj;
        if (!bCalledFromOutlook)
        {
          docUsageInfo.ShowCNFromDocUsageInfo(iDCNId, scrRefNo, ref oTools);
        }
        else
        {
          oTools.oIShowObj.ShowCNDetails(iDCNId);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        try
        {
          this.oTools.ErrorLog(ex.ToString(), ex.Message, "OpenProject()", this.Name, " Document");
        }
        catch
        {
        }
      }
    }
  }
}
