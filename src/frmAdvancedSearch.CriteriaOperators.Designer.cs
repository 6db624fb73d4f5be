using DevExpress.XtraEditors.Repository;

namespace Document
{
    partial class frmAdvancedSearch
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart6()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvancedSearch));
            this.RPILastTransReleasedOnEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPILastTransReleasedOnEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPILastTransReleasedOnEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPILastTransReleasedOnEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPILastTransReleasedOnEnd.Name = "RPILastTransReleasedOnEnd";
            this.RPILastTransReleasedOnEnd.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIELastTransReleasedOnEnd_ParseEditValue);
            resources.ApplyResources(this.RPIINoOfSheets, "RPIINoOfSheets");
            this.RPIINoOfSheets.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIINoOfSheets.IsFloatValue = false;
            this.RPIINoOfSheets.Mask.EditMask = resources.GetString("RPIINoOfSheets.Mask.EditMask");
            this.RPIINoOfSheets.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.RPIINoOfSheets.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.RPIINoOfSheets.Name = "RPIINoOfSheets";
            resources.ApplyResources(this.RPIPriority, "RPIPriority");
            this.RPIPriority.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIPriority.Buttons")))});
            this.RPIPriority.Items.AddRange(new object[] {
            resources.GetString("RPIPriority.Items"),
            resources.GetString("RPIPriority.Items1"),
            resources.GetString("RPIPriority.Items2")});
            this.RPIPriority.Name = "RPIPriority";
            this.RPIPriority.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.RPIPriority.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIPriority_ParseEditValue);
            this.RPIPriority.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RPIPriority_KeyDown);
            resources.ApplyResources(this.RPIReceivedBackOnStart, "RPIReceivedBackOnStart");
            this.RPIReceivedBackOnStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIReceivedBackOnStart.Buttons")))});
            this.RPIReceivedBackOnStart.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIReceivedBackOnStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIReceivedBackOnStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIReceivedBackOnStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIReceivedBackOnStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIReceivedBackOnStart.Name = "RPIReceivedBackOnStart";
            this.RPIReceivedBackOnStart.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIReceivedBackOnStart_ParseEditValue);
            resources.ApplyResources(this.RPIReceivedBackOnEnd, "RPIReceivedBackOnEnd");
            this.RPIReceivedBackOnEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIReceivedBackOnEnd.Buttons")))});
            this.RPIReceivedBackOnEnd.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIReceivedBackOnEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIReceivedBackOnEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIReceivedBackOnEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIReceivedBackOnEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIReceivedBackOnEnd.Name = "RPIReceivedBackOnEnd";
            this.RPIReceivedBackOnEnd.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIReceivedBackOnEnd_ParseEditValue);
            resources.ApplyResources(this.RPIReceivedOnStart, "RPIReceivedOnStart");
            this.RPIReceivedOnStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIReceivedOnStart.Buttons")))});
            this.RPIReceivedOnStart.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIReceivedOnStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIReceivedOnStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIReceivedOnStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIReceivedOnStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIReceivedOnStart.Name = "RPIReceivedOnStart";
            this.RPIReceivedOnStart.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIReceivedOnStart_ParseEditValue);
            resources.ApplyResources(this.RPIReceivedOnEnd, "RPIReceivedOnEnd");
            this.RPIReceivedOnEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIReceivedOnEnd.Buttons")))});
            this.RPIReceivedOnEnd.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIReceivedOnEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIReceivedOnEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIReceivedOnEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIReceivedOnEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIReceivedOnEnd.Name = "RPIReceivedOnEnd";
            this.RPIReceivedOnEnd.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIReceivedOnEnd_ParseEditValue);
            resources.ApplyResources(this.RPIRevokedBy, "RPIRevokedBy");
            this.RPIRevokedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIRevokedBy.Buttons")))});
            this.RPIRevokedBy.Name = "RPIRevokedBy";
            this.RPIRevokedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RPIRevokedBy_ButtonClick);
            this.RPIRevokedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RPIRevokedBy_KeyDown);
            resources.ApplyResources(this.RPIRevokedOnStart, "RPIRevokedOnStart");
            this.RPIRevokedOnStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIRevokedOnStart.Buttons")))});
            this.RPIRevokedOnStart.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIRevokedOnStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIRevokedOnStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIRevokedOnStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIRevokedOnStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIRevokedOnStart.Name = "RPIRevokedOnStart";
            this.RPIRevokedOnStart.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIRevokedOnStart_ParseEditValue);
            resources.ApplyResources(this.RPIRevokedOnEnd, "RPIRevokedOnEnd");
            this.RPIRevokedOnEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIRevokedOnEnd.Buttons")))});
            this.RPIRevokedOnEnd.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIRevokedOnEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIRevokedOnEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIRevokedOnEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIRevokedOnEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPIRevokedOnEnd.Name = "RPIRevokedOnEnd";
            this.RPIRevokedOnEnd.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIRevokedOnEnd_ParseEditValue);
            resources.ApplyResources(this.RPISentOnStart, "RPISentOnStart");
            this.RPISentOnStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPISentOnStart.Buttons")))});
            this.RPISentOnStart.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPISentOnStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPISentOnStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPISentOnStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPISentOnStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPISentOnStart.Name = "RPISentOnStart";
            resources.ApplyResources(this.RPISentOnEnd, "RPISentOnEnd");
            this.RPISentOnEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPISentOnEnd.Buttons")))});
            this.RPISentOnEnd.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPISentOnEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPISentOnEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPISentOnEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPISentOnEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.RPISentOnEnd.Name = "RPISentOnEnd";
            resources.ApplyResources(this.RPIVersionNo, "RPIVersionNo");
            this.RPIVersionNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIVersionNo.IsFloatValue = false;
            this.RPIVersionNo.Mask.EditMask = resources.GetString("RPIVersionNo.Mask.EditMask");
            this.RPIVersionNo.Name = "RPIVersionNo";
            resources.ApplyResources(this.rpiStringOperator, "rpiStringOperator");
            this.rpiStringOperator.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiStringOperator.Buttons")))});
            this.rpiStringOperator.Items.AddRange(new object[] {
            resources.GetString("rpiStringOperator.Items"),
            resources.GetString("rpiStringOperator.Items1"),
            resources.GetString("rpiStringOperator.Items2"),
            resources.GetString("rpiStringOperator.Items3"),
            resources.GetString("rpiStringOperator.Items4"),
            resources.GetString("rpiStringOperator.Items5"),
            resources.GetString("rpiStringOperator.Items6")});
            this.rpiStringOperator.Name = "rpiStringOperator";
            this.rpiStringOperator.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            resources.ApplyResources(this.rpiIntOperator, "rpiIntOperator");
            this.rpiIntOperator.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiIntOperator.Buttons")))});
            this.rpiIntOperator.Items.AddRange(new object[] {
            resources.GetString("rpiIntOperator.Items"),
            resources.GetString("rpiIntOperator.Items1"),
            resources.GetString("rpiIntOperator.Items2"),
            resources.GetString("rpiIntOperator.Items3"),
            resources.GetString("rpiIntOperator.Items4"),
            resources.GetString("rpiIntOperator.Items5")});
            this.rpiIntOperator.Name = "rpiIntOperator";
            this.rpiIntOperator.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            resources.ApplyResources(this.rpiDateOperatorStart, "rpiDateOperatorStart");
            this.rpiDateOperatorStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDateOperatorStart.Buttons")))});
            this.rpiDateOperatorStart.Items.AddRange(new object[] {
            resources.GetString("rpiDateOperatorStart.Items")});
            this.rpiDateOperatorStart.Name = "rpiDateOperatorStart";
            this.rpiDateOperatorStart.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            resources.ApplyResources(this.rpiLovOperator, "rpiLovOperator");
            this.rpiLovOperator.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiLovOperator.Buttons")))});
            this.rpiLovOperator.Items.AddRange(new object[] {
            resources.GetString("rpiLovOperator.Items"),
            resources.GetString("rpiLovOperator.Items1"),
            resources.GetString("rpiLovOperator.Items2"),
            resources.GetString("rpiLovOperator.Items3"),
            resources.GetString("rpiLovOperator.Items4"),
            resources.GetString("rpiLovOperator.Items5"),
            resources.GetString("rpiLovOperator.Items6")});
            this.rpiLovOperator.Name = "rpiLovOperator";
            this.rpiLovOperator.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            resources.ApplyResources(this.rpiWrenchPropLovOperator, "rpiWrenchPropLovOperator");
            this.rpiWrenchPropLovOperator.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiWrenchPropLovOperator.Buttons")))});
            this.rpiWrenchPropLovOperator.Items.AddRange(new object[] {
            resources.GetString("rpiWrenchPropLovOperator.Items"),
            resources.GetString("rpiWrenchPropLovOperator.Items1"),
            resources.GetString("rpiWrenchPropLovOperator.Items2"),
            resources.GetString("rpiWrenchPropLovOperator.Items3"),
            resources.GetString("rpiWrenchPropLovOperator.Items4"),
            resources.GetString("rpiWrenchPropLovOperator.Items5"),
            resources.GetString("rpiWrenchPropLovOperator.Items6"),
            resources.GetString("rpiWrenchPropLovOperator.Items7"),
            resources.GetString("rpiWrenchPropLovOperator.Items8")});
            this.rpiWrenchPropLovOperator.Name = "rpiWrenchPropLovOperator";
            this.rpiWrenchPropLovOperator.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            resources.ApplyResources(this.rpiDocStatusAdv, "rpiDocStatusAdv");
            this.rpiDocStatusAdv.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDocStatusAdv.Buttons")))});
            this.rpiDocStatusAdv.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiDocStatusAdv.Items"), resources.GetString("rpiDocStatusAdv.Items1"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiDocStatusAdv.Items2")))),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiDocStatusAdv.Items3"), resources.GetString("rpiDocStatusAdv.Items4"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiDocStatusAdv.Items5")))),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiDocStatusAdv.Items6"), resources.GetString("rpiDocStatusAdv.Items7"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiDocStatusAdv.Items8")))),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiDocStatusAdv.Items9"), resources.GetString("rpiDocStatusAdv.Items10"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiDocStatusAdv.Items11"))))});
            this.rpiDocStatusAdv.Name = "rpiDocStatusAdv";
            this.rpiDocStatusAdv.EditValueChanged += new System.EventHandler(this.rpiDocStatusAdv_EditValueChanged);
            this.rpiDocStatusAdv.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiDocStatusAdv_ParseEditValue);
            this.rpiDocStatusAdv.Validating += new System.ComponentModel.CancelEventHandler(this.rpiDocStatusAdv_Validating);
            resources.ApplyResources(this.rpiSheetSizeAdv, "rpiSheetSizeAdv");
            this.rpiSheetSizeAdv.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiSheetSizeAdv.Buttons")))});
            this.rpiSheetSizeAdv.Name = "rpiSheetSizeAdv";
            this.rpiSheetSizeAdv.EditValueChanged += new System.EventHandler(this.rpiSheetSizeAdv_EditValueChanged);
            this.rpiSheetSizeAdv.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiSheetSizeAdv_ParseEditValue);
            resources.ApplyResources(this.rpiPriorityAdv, "rpiPriorityAdv");
            this.rpiPriorityAdv.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiPriorityAdv.Buttons")))});
            this.rpiPriorityAdv.Name = "rpiPriorityAdv";
            this.rpiPriorityAdv.EditValueChanged += new System.EventHandler(this.rpiPriorityAdv_EditValueChanged);
            resources.ApplyResources(this.rpiTextOperator, "rpiTextOperator");
            this.rpiTextOperator.Name = "rpiTextOperator";
            this.rpiTextOperator.ReadOnly = true;
            resources.ApplyResources(this.rpiCorrType, "rpiCorrType");
            this.rpiCorrType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCorrType.Buttons")))});
            this.rpiCorrType.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiCorrType.Items"), resources.GetString("rpiCorrType.Items1"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiCorrType.Items2")))),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiCorrType.Items3"), resources.GetString("rpiCorrType.Items4"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiCorrType.Items5"))))});
            this.rpiCorrType.Name = "rpiCorrType";
            this.rpiCorrType.EditValueChanged += new System.EventHandler(this.rpiCorrType_EditValueChanged);
            this.rpiCorrType.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiCorrType_ParseEditValue);
            resources.ApplyResources(this.rpiOrigintype, "rpiOrigintype");
            this.rpiOrigintype.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiOrigintype.Buttons")))});
            this.rpiOrigintype.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiOrigintype.Items"), resources.GetString("rpiOrigintype.Items1"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiOrigintype.Items2")))),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiOrigintype.Items3"), resources.GetString("rpiOrigintype.Items4"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiOrigintype.Items5")))),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiOrigintype.Items6"), resources.GetString("rpiOrigintype.Items7"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiOrigintype.Items8")))),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiOrigintype.Items9"), resources.GetString("rpiOrigintype.Items10"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiOrigintype.Items11"))))});
            this.rpiOrigintype.Name = "rpiOrigintype";
            this.rpiOrigintype.EditValueChanged += new System.EventHandler(this.rpiOrigintype_EditValueChanged);
            resources.ApplyResources(this.rpiPersonalFolderOperator, "rpiPersonalFolderOperator");
            this.rpiPersonalFolderOperator.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiPersonalFolderOperator.Buttons")))});
            this.rpiPersonalFolderOperator.Items.AddRange(new object[] {
            resources.GetString("rpiPersonalFolderOperator.Items"),
            resources.GetString("rpiPersonalFolderOperator.Items1"),
            resources.GetString("rpiPersonalFolderOperator.Items2")});
            this.rpiPersonalFolderOperator.Name = "rpiPersonalFolderOperator";
            resources.ApplyResources(this.rpiAppStatCodeClient, "rpiAppStatCodeClient");
            this.rpiAppStatCodeClient.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiAppStatCodeClient.Buttons")))});
            this.rpiAppStatCodeClient.Name = "rpiAppStatCodeClient";
            this.rpiAppStatCodeClient.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiAppStatCodeClient_ButtonClick);
            resources.ApplyResources(this.rpiAppStatDesc, "rpiAppStatDesc");
            this.rpiAppStatDesc.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiAppStatDesc.Buttons")))});
            this.rpiAppStatDesc.Name = "rpiAppStatDesc";
            this.rpiAppStatDesc.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiAppStatDesc_ButtonClick);
            resources.ApplyResources(this.rpiDateStart, "rpiDateStart");
            this.rpiDateStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDateStart.Buttons")))});
            this.rpiDateStart.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiDateStart.Mask.EditMask = resources.GetString("rpiDateStart.Mask.EditMask");
            this.rpiDateStart.Name = "rpiDateStart";
            this.rpiDateStart.EditValueChanged += new System.EventHandler(this.rpiDateStart_EditValueChanged);
            this.rpiDateStart.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpiDateStart_EditValueChanging);
            this.rpiDateStart.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiDateStart_ParseEditValue);
            this.rpiDateStart.Leave += new System.EventHandler(this.rpiDateStart_Leave);
            resources.ApplyResources(this.rpiDateEnd, "rpiDateEnd");
            this.rpiDateEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDateEnd.Buttons")))});
            this.rpiDateEnd.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiDateEnd.Name = "rpiDateEnd";
            this.rpiDateEnd.EditValueChanged += new System.EventHandler(this.rpiDateEnd_EditValueChanged);
            this.rpiDateEnd.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiDateEnd_ParseEditValue);
            this.rpiDateEnd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rpiDateEnd_KeyPress);
            this.rpiDateEnd.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rpiDateEnd_KeyUp);
            resources.ApplyResources(this.rpiDateOperatorEnd, "rpiDateOperatorEnd");
            this.rpiDateOperatorEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDateOperatorEnd.Buttons")))});
            this.rpiDateOperatorEnd.Items.AddRange(new object[] {
            resources.GetString("rpiDateOperatorEnd.Items")});
            this.rpiDateOperatorEnd.Name = "rpiDateOperatorEnd";
            resources.ApplyResources(this.rpiWrenchLovListOperator, "rpiWrenchLovListOperator");
            this.rpiWrenchLovListOperator.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiWrenchLovListOperator.Buttons")))});
            this.rpiWrenchLovListOperator.Items.AddRange(new object[] {
            resources.GetString("rpiWrenchLovListOperator.Items"),
            resources.GetString("rpiWrenchLovListOperator.Items1"),
            resources.GetString("rpiWrenchLovListOperator.Items2"),
            resources.GetString("rpiWrenchLovListOperator.Items3"),
            resources.GetString("rpiWrenchLovListOperator.Items4"),
            resources.GetString("rpiWrenchLovListOperator.Items5")});
            this.rpiWrenchLovListOperator.Name = "rpiWrenchLovListOperator";
            resources.ApplyResources(this.rpiDocTypeAdv, "rpiDocTypeAdv");
            this.rpiDocTypeAdv.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDocTypeAdv.Buttons")))});
            this.rpiDocTypeAdv.Name = "rpiDocTypeAdv";
            this.rpiDocTypeAdv.EditValueChanged += new System.EventHandler(this.rpiDocTypeAdv_EditValueChanged);
            this.gridView90.GridControl = this.GCDocProperty;
            this.gridView90.Name = "gridView90";
            this.gridView85.GridControl = this.GCDocProperty;
            this.gridView85.Name = "gridView85";
            this.gridView82.GridControl = this.GCDocProperty;
            this.gridView82.Name = "gridView82";
            this.gridView79.GridControl = this.GCDocProperty;
            this.gridView79.Name = "gridView79";
            this.gridView78.GridControl = this.GCDocProperty;
            this.gridView78.Name = "gridView78";
            this.gridView77.GridControl = this.GCDocProperty;
            this.gridView77.Name = "gridView77";
            this.gridView76.GridControl = this.GCDocProperty;
            this.gridView76.Name = "gridView76";
            this.gridView71.GridControl = this.GCDocProperty;
            this.gridView71.Name = "gridView71";
            this.gridView70.GridControl = this.GCDocProperty;
            this.gridView70.Name = "gridView70";
            this.gridView68.GridControl = this.GCDocProperty;
            this.gridView68.Name = "gridView68";
            this.gridView67.GridControl = this.GCDocProperty;
            this.gridView67.Name = "gridView67";
            this.gridView58.GridControl = this.GCDocProperty;
            this.gridView58.Name = "gridView58";
            this.gridView54.GridControl = this.GCDocProperty;
            this.gridView54.Name = "gridView54";
            this.gridView53.GridControl = this.GCDocProperty;
            this.gridView53.Name = "gridView53";
            this.gridView42.GridControl = this.GCDocProperty;
            this.gridView42.Name = "gridView42";
            this.gridView38.GridControl = this.GCDocProperty;
            this.gridView38.Name = "gridView38";
            this.gridView35.GridControl = this.GCDocProperty;
            this.gridView35.Name = "gridView35";
            this.gridView33.GridControl = this.GCDocProperty;
            this.gridView33.Name = "gridView33";
            this.gridView31.GridControl = this.GCDocProperty;
            this.gridView31.Name = "gridView31";
            this.gridView21.GridControl = this.GCDocProperty;
            this.gridView21.Name = "gridView21";
            this.gridView19.GridControl = this.GCDocProperty;
            this.gridView19.Name = "gridView19";
            this.gridView18.GridControl = this.GCDocProperty;
            this.gridView18.Name = "gridView18";
            this.gridView14.GridControl = this.GCDocProperty;
            this.gridView14.Name = "gridView14";
            this.gridView6.GridControl = this.GCDocProperty;
            this.gridView6.Name = "gridView6";
            this.gridView1.GridControl = this.GCDocProperty;
            this.gridView1.Name = "gridView1";
            this.gridView2.GridControl = this.GCDocProperty;
            this.gridView2.Name = "gridView2";
            this.gridView3.GridControl = this.GCDocProperty;
            this.gridView3.Name = "gridView3";
            this.gridView4.GridControl = this.GCDocProperty;
            this.gridView4.Name = "gridView4";
            this.gridView5.GridControl = this.GCDocProperty;
            this.gridView5.Name = "gridView5";
            this.gridView7.GridControl = this.GCDocProperty;
            this.gridView7.Name = "gridView7";
            this.gridView8.GridControl = this.GCDocProperty;
            this.gridView8.Name = "gridView8";
            this.gridView9.GridControl = this.GCDocProperty;
            this.gridView9.Name = "gridView9";
            this.gridView10.GridControl = this.GCDocProperty;
            this.gridView10.Name = "gridView10";
            this.gridView11.GridControl = this.GCDocProperty;
            this.gridView11.Name = "gridView11";
            this.gridView12.GridControl = this.GCDocProperty;
            this.gridView12.Name = "gridView12";
            this.gridView13.GridControl = this.GCDocProperty;
            this.gridView13.Name = "gridView13";
            this.gridView15.GridControl = this.GCDocProperty;
            this.gridView15.Name = "gridView15";
            this.gridView16.GridControl = this.GCDocProperty;
            this.gridView16.Name = "gridView16";
            this.gridView17.GridControl = this.GCDocProperty;
            this.gridView17.Name = "gridView17";
            this.gridView20.GridControl = this.GCDocProperty;
            this.gridView20.Name = "gridView20";
            this.gridView22.GridControl = this.GCDocProperty;
            this.gridView22.Name = "gridView22";
            this.gridView23.GridControl = this.GCDocProperty;
            this.gridView23.Name = "gridView23";
            this.gridView24.GridControl = this.GCDocProperty;
            this.gridView24.Name = "gridView24";
            this.gridView25.GridControl = this.GCDocProperty;
            this.gridView25.Name = "gridView25";
            this.gridView26.GridControl = this.GCDocProperty;
            this.gridView26.Name = "gridView26";
            this.gridView27.GridControl = this.GCDocProperty;
            this.gridView27.Name = "gridView27";
            this.gridView28.GridControl = this.GCDocProperty;
            this.gridView28.Name = "gridView28";
            this.gridView29.GridControl = this.GCDocProperty;
            this.gridView29.Name = "gridView29";
            this.gridView30.GridControl = this.GCDocProperty;
            this.gridView30.Name = "gridView30";
            this.gridView32.GridControl = this.GCDocProperty;
            this.gridView32.Name = "gridView32";
            this.gridView34.GridControl = this.GCDocProperty;
            this.gridView34.Name = "gridView34";
            this.gridView36.GridControl = this.GCDocProperty;
            this.gridView36.Name = "gridView36";
            this.gridView37.GridControl = this.GCDocProperty;
            this.gridView37.Name = "gridView37";
            this.gridView39.GridControl = this.GCDocProperty;
            this.gridView39.Name = "gridView39";
            this.gridView40.GridControl = this.GCDocProperty;
            this.gridView40.Name = "gridView40";
            this.gridView41.GridControl = this.GCDocProperty;
            this.gridView41.Name = "gridView41";
            this.gridView43.GridControl = this.GCDocProperty;
            this.gridView43.Name = "gridView43";
            this.gridView44.GridControl = this.GCDocProperty;
            this.gridView44.Name = "gridView44";
            this.gridView45.GridControl = this.GCDocProperty;
            this.gridView45.Name = "gridView45";
            this.gridView46.GridControl = this.GCDocProperty;
            this.gridView46.Name = "gridView46";
            this.gridView47.GridControl = this.GCDocProperty;
            this.gridView47.Name = "gridView47";
            this.gridView48.GridControl = this.GCDocProperty;
            this.gridView48.Name = "gridView48";
            this.gridView49.GridControl = this.GCDocProperty;
            this.gridView49.Name = "gridView49";
            this.gridView50.GridControl = this.GCDocProperty;
            this.gridView50.Name = "gridView50";
            this.gridView51.GridControl = this.GCDocProperty;
            this.gridView51.Name = "gridView51";
            this.gridView52.GridControl = this.GCDocProperty;
            this.gridView52.Name = "gridView52";
            this.gridView55.GridControl = this.GCDocProperty;
            this.gridView55.Name = "gridView55";
            this.gridView56.GridControl = this.GCDocProperty;
            this.gridView56.Name = "gridView56";
            this.gridView57.GridControl = this.GCDocProperty;
            this.gridView57.Name = "gridView57";
            this.gridView59.GridControl = this.GCDocProperty;
            this.gridView59.Name = "gridView59";
            this.gridView60.GridControl = this.GCDocProperty;
            this.gridView60.Name = "gridView60";
            this.gridView61.GridControl = this.GCDocProperty;
            this.gridView61.Name = "gridView61";
            this.gridView62.GridControl = this.GCDocProperty;
            this.gridView62.Name = "gridView62";
            this.gridView63.GridControl = this.GCDocProperty;
            this.gridView63.Name = "gridView63";
            this.gridView64.GridControl = this.GCDocProperty;
            this.gridView64.Name = "gridView64";
            this.gridView65.GridControl = this.GCDocProperty;
            this.gridView65.Name = "gridView65";
            this.gridView66.GridControl = this.GCDocProperty;
            this.gridView66.Name = "gridView66";
            this.gridView69.GridControl = this.GCDocProperty;
            this.gridView69.Name = "gridView69";
            this.gridView72.GridControl = this.GCDocProperty;
            this.gridView72.Name = "gridView72";
            this.gridView73.GridControl = this.GCDocProperty;
            this.gridView73.Name = "gridView73";
            this.gridView74.GridControl = this.GCDocProperty;
            this.gridView74.Name = "gridView74";
            this.gridView75.GridControl = this.GCDocProperty;
            this.gridView75.Name = "gridView75";
            this.gridView80.GridControl = this.GCDocProperty;
            this.gridView80.Name = "gridView80";
            this.gridView81.GridControl = this.GCDocProperty;
            this.gridView81.Name = "gridView81";
            this.gridView83.GridControl = this.GCDocProperty;
            this.gridView83.Name = "gridView83";
            this.gridView84.GridControl = this.GCDocProperty;
            this.gridView84.Name = "gridView84";
            this.gridView86.GridControl = this.GCDocProperty;
            this.gridView86.Name = "gridView86";
            this.gridView87.GridControl = this.GCDocProperty;
            this.gridView87.Name = "gridView87";
            this.gridView88.GridControl = this.GCDocProperty;
            this.gridView88.Name = "gridView88";
            this.gridView89.GridControl = this.GCDocProperty;
            this.gridView89.Name = "gridView89";
            this.panel6.Controls.Add(this.lblSearchCriteria);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            resources.ApplyResources(this.lblSearchCriteria, "lblSearchCriteria");
            this.lblSearchCriteria.Name = "lblSearchCriteria";
            this.lblSearchCriteria.TabStop = true;
            this.lblSearchCriteria.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSearchCriteria_LinkClicked);
            this.navBarGroupControlContainer3.Controls.Add(this.tableLayoutPanel1);
            this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
            resources.ApplyResources(this.navBarGroupControlContainer3, "navBarGroupControlContainer3");
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.txtContSearch, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblCSearch, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            resources.ApplyResources(this.txtContSearch, "txtContSearch");
            this.txtContSearch.Name = "txtContSearch";
            this.txtContSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtContSearch_KeyDown);
            resources.ApplyResources(this.lblCSearch, "lblCSearch");
            this.lblCSearch.BackColor = System.Drawing.SystemColors.Control;
            this.lblCSearch.ForeColor = System.Drawing.Color.Black;
            this.lblCSearch.Name = "lblCSearch";
            this.navBarGroupControlContainer6.Controls.Add(this.grdAttachSearchOptions);
            this.navBarGroupControlContainer6.Name = "navBarGroupControlContainer6";
            resources.ApplyResources(this.navBarGroupControlContainer6, "navBarGroupControlContainer6");
            resources.ApplyResources(this.grdAttachSearchOptions, "grdAttachSearchOptions");
            this.grdAttachSearchOptions.MainView = this.gridViewAttach;
            this.grdAttachSearchOptions.Name = "grdAttachSearchOptions";
            this.grdAttachSearchOptions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rptAssoType,
            this.rptDateAttachOn,
            this.rptDateLastEditAttach,
            this.rptAssoPurpose,
            this.rptAssoFileName,
            this.rptAssoCreatedBy,
            this.rptAssoEditedBy,
            this.rpiAssoType});
            this.grdAttachSearchOptions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAttach});
            this.gridViewAttach.ActiveFilterEnabled = false;
            this.gridViewAttach.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcAName,
            this.gcAField,
            this.gcAValue});
            this.gridViewAttach.GridControl = this.grdAttachSearchOptions;
            this.gridViewAttach.Name = "gridViewAttach";
            this.gridViewAttach.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewAttach.OptionsCustomization.AllowGroup = false;
            this.gridViewAttach.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewAttach.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewAttach.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewAttach.OptionsView.ShowGroupPanel = false;
            this.gridViewAttach.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            resources.ApplyResources(this.gcAName, "gcAName");
            this.gcAName.FieldName = "NAME";
            this.gcAName.Name = "gcAName";
            this.gcAName.OptionsColumn.AllowEdit = false;
            this.gcAName.OptionsColumn.AllowFocus = false;
            this.gcAName.OptionsColumn.AllowIncrementalSearch = false;
            this.gcAName.OptionsColumn.AllowMove = false;
            this.gcAName.OptionsColumn.ShowInCustomizationForm = false;
            this.gcAName.OptionsFilter.AllowAutoFilter = false;
            this.gcAName.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gcAField, "gcAField");
            this.gcAField.FieldName = "FIELD";
            this.gcAField.Name = "gcAField";
            this.gcAField.OptionsColumn.AllowEdit = false;
            this.gcAField.OptionsColumn.AllowFocus = false;
            this.gcAField.OptionsColumn.AllowIncrementalSearch = false;
            this.gcAField.OptionsColumn.AllowMove = false;
            this.gcAField.OptionsColumn.ShowInCustomizationForm = false;
            this.gcAField.OptionsFilter.AllowAutoFilter = false;
            this.gcAField.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gcAValue, "gcAValue");
            this.gcAValue.FieldName = "VALUE";
            this.gcAValue.Name = "gcAValue";
            this.gcAValue.OptionsColumn.AllowIncrementalSearch = false;
            this.gcAValue.OptionsColumn.AllowMove = false;
            this.gcAValue.OptionsColumn.ShowInCustomizationForm = false;
            this.gcAValue.OptionsFilter.AllowAutoFilter = false;
            this.gcAValue.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.rptAssoType, "rptAssoType");
            this.rptAssoType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rptAssoType.Buttons")))});
            this.rptAssoType.Items.AddRange(new object[] {
            resources.GetString("rptAssoType.Items"),
            resources.GetString("rptAssoType.Items1"),
            resources.GetString("rptAssoType.Items2"),
            resources.GetString("rptAssoType.Items3"),
            resources.GetString("rptAssoType.Items4"),
            resources.GetString("rptAssoType.Items5"),
            resources.GetString("rptAssoType.Items6"),
            resources.GetString("rptAssoType.Items7")});
            this.rptAssoType.Name = "rptAssoType";
            this.rptAssoType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.rptAssoType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rptAssoType_KeyDown);
            resources.ApplyResources(this.rptDateAttachOn, "rptDateAttachOn");
            this.rptDateAttachOn.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rptDateAttachOn.Buttons")))});
            this.rptDateAttachOn.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rptDateAttachOn.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.rptDateAttachOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rptDateAttachOn.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.rptDateAttachOn.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rptDateAttachOn.Mask.EditMask = resources.GetString("rptDateAttachOn.Mask.EditMask");
            this.rptDateAttachOn.Name = "rptDateAttachOn";
            this.rptDateAttachOn.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rptDateAttachOn_ParseEditValue);
            this.rptDateAttachOn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rptDateAttachOn_KeyDown);
            resources.ApplyResources(this.rptDateLastEditAttach, "rptDateLastEditAttach");
        }

        #endregion
    }
}
