#pragma warning disable 1591

namespace Document
{
    partial class frmAdvancedSearch
    {
        /// <summary>
        /// InitializeComponents
        /// </summary>
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvancedSearch));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject31 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject32 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject33 = new DevExpress.Utils.SerializableAppearanceObject();
            RITETransmittalReleasedEnd.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            RITETransmittalReleasedEnd.Name = "RITETransmittalReleasedEnd";
            RITETransmittalReleasedEnd.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITETransmittalReleasedEnd_ParseEditValue);
            RITETransmittalReleasedEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITETransmittalReleasedEnd_KeyDown);
            RITETransmittalReleasedEnd.Leave += new System.EventHandler(this.RITETransmittalReleasedEnd_Leave);
            // 
            // RITE_WF_Team
            // 
            resources.ApplyResources(this.RITE_WF_Team, "RITE_WF_Team");
            this.RITE_WF_Team.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITE_WF_Team.Buttons")))),
            });
            this.RITE_WF_Team.Name = "RITE_WF_Team";
            this.RITE_WF_Team.ReadOnly = true;
            this.RITE_WF_Team.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITE_WF_Team_ButtonClick);
            this.RITE_WF_Team.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITE_WF_Team_KeyDown);
            // 
            // richkContainsClientComment
            // 
            resources.ApplyResources(this.richkContainsClientComment, "richkContainsClientComment");
            this.richkContainsClientComment.Name = "richkContainsClientComment";
            this.richkContainsClientComment.ValueChecked = "1";
            this.richkContainsClientComment.ValueUnchecked = "0";
            this.richkContainsClientComment.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkContainsClientComment_KeyDown);
            // 
            // RITEComboPersonalFolder
            // 
            resources.ApplyResources(this.RITEComboPersonalFolder, "RITEComboPersonalFolder");
            this.RITEComboPersonalFolder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEComboPersonalFolder.Buttons")))),
            });
            this.RITEComboPersonalFolder.Name = "RITEComboPersonalFolder";
            this.RITEComboPersonalFolder.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // RITEbtnEdoitPersonalFolder
            // 
            resources.ApplyResources(this.RITEbtnEdoitPersonalFolder, "RITEbtnEdoitPersonalFolder");
            this.RITEbtnEdoitPersonalFolder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons"))), ((string)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons1"))), ((int)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons2"))), ((bool)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons3"))), ((bool)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons4"))), ((bool)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons7"))), new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys.None)), serializableAppearanceObject31, ((string)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons8"))), ((object)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons9"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons10"))), ((bool)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons11")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons12"))), ((string)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons13"))), ((int)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons14"))), ((bool)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons15"))), ((bool)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons16"))), ((bool)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons19"))), new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys.None)), serializableAppearanceObject32, ((string)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons20"))), ((object)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons21"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons22"))), ((bool)(resources.GetObject("RITEbtnEdoitPersonalFolder.Buttons23")))),
            });
            this.RITEbtnEdoitPersonalFolder.Name = "RITEbtnEdoitPersonalFolder";
            this.RITEbtnEdoitPersonalFolder.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.RITEbtnEdoitPersonalFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEbtnEdoitPersonalFolder_ButtonClick);
            this.RITEbtnEdoitPersonalFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEbtnEdoitPersonalFolder_KeyDown);
            // 
            // rIBETransNo
            // 
            resources.ApplyResources(this.rIBETransNo, "rIBETransNo");
            this.rIBETransNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rIBETransNo.Buttons")))),
            });
            this.rIBETransNo.Name = "rIBETransNo";
            this.rIBETransNo.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rIBETransNo_ButtonClick);
            this.rIBETransNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rIBETransNo_KeyDown);
            // 
            // RITEBTFullTextSearch
            // 
            resources.ApplyResources(this.RITEBTFullTextSearch, "RITEBTFullTextSearch");
            this.RITEBTFullTextSearch.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEBTFullTextSearch.Buttons"))), ((string)(resources.GetObject("RITEBTFullTextSearch.Buttons1"))), ((int)(resources.GetObject("RITEBTFullTextSearch.Buttons2"))), ((bool)(resources.GetObject("RITEBTFullTextSearch.Buttons3"))), ((bool)(resources.GetObject("RITEBTFullTextSearch.Buttons4"))), ((bool)(resources.GetObject("RITEBTFullTextSearch.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("RITEBTFullTextSearch.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("RITEBTFullTextSearch.Buttons7"))), new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys.None)), serializableAppearanceObject33, ((string)(resources.GetObject("RITEBTFullTextSearch.Buttons8"))), ((object)(resources.GetObject("RITEBTFullTextSearch.Buttons9"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("RITEBTFullTextSearch.Buttons10"))), ((bool)(resources.GetObject("RITEBTFullTextSearch.Buttons11")))),
            });
            this.RITEBTFullTextSearch.Name = "RITEBTFullTextSearch";
            this.RITEBTFullTextSearch.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEBTFullTextSearch_ButtonClick);
            this.RITEBTFullTextSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEBTFullTextSearch_KeyDown);
            // 
            // riteCmboContainsAttachment
            // 
            resources.ApplyResources(this.riteCmboContainsAttachment, "riteCmboContainsAttachment");
            this.riteCmboContainsAttachment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riteCmboContainsAttachment.Buttons")))),
            });
            this.riteCmboContainsAttachment.Items.AddRange(new object[] {
            ((object)(resources.GetObject("riteCmboContainsAttachment.Items"))),
            ((object)(resources.GetObject("riteCmboContainsAttachment.Items1"))),
            ((object)(resources.GetObject("riteCmboContainsAttachment.Items2")))});
            this.riteCmboContainsAttachment.Name = "riteCmboContainsAttachment";
            this.riteCmboContainsAttachment.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // riteCmboContainsSpecter
            // 
            resources.ApplyResources(this.riteCmboContainsSpecter, "riteCmboContainsSpecter");
            this.riteCmboContainsSpecter.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riteCmboContainsSpecter.Buttons")))),
            });
            this.riteCmboContainsSpecter.Items.AddRange(new object[] {
            ((object)(resources.GetObject("riteCmboContainsSpecter.Items"))),
            ((object)(resources.GetObject("riteCmboContainsSpecter.Items1"))),
            ((object)(resources.GetObject("riteCmboContainsSpecter.Items2")))});
            this.riteCmboContainsSpecter.Name = "riteCmboContainsSpecter";
            this.riteCmboContainsSpecter.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // riteCmboContainsMarkUps
            // 
            resources.ApplyResources(this.riteCmboContainsMarkUps, "riteCmboContainsMarkUps");
            this.riteCmboContainsMarkUps.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riteCmboContainsMarkUps.Buttons")))),
            });
            this.riteCmboContainsMarkUps.Items.AddRange(new object[] {
            ((object)(resources.GetObject("riteCmboContainsMarkUps.Items"))),
            ((object)(resources.GetObject("riteCmboContainsMarkUps.Items1"))),
            ((object)(resources.GetObject("riteCmboContainsMarkUps.Items2")))});
            this.riteCmboContainsMarkUps.Name = "riteCmboContainsMarkUps";
            this.riteCmboContainsMarkUps.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // riteCmboContainsComments
            // 
            resources.ApplyResources(this.riteCmboContainsComments, "riteCmboContainsComments");
            this.riteCmboContainsComments.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riteCmboContainsComments.Buttons")))),
            });
            this.riteCmboContainsComments.Items.AddRange(new object[] {
            ((object)(resources.GetObject("riteCmboContainsComments.Items"))),
            ((object)(resources.GetObject("riteCmboContainsComments.Items1"))),
            ((object)(resources.GetObject("riteCmboContainsComments.Items2")))});
            this.riteCmboContainsComments.Name = "riteCmboContainsComments";
            this.riteCmboContainsComments.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // riteCmboContainsClientComments
            // 
            resources.ApplyResources(this.riteCmboContainsClientComments, "riteCmboContainsClientComments");
            this.riteCmboContainsClientComments.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riteCmboContainsClientComments.Buttons")))),
            });
            this.riteCmboContainsClientComments.Items.AddRange(new object[] {
            ((object)(resources.GetObject("riteCmboContainsClientComments.Items"))),
            ((object)(resources.GetObject("riteCmboContainsClientComments.Items1"))),
            ((object)(resources.GetObject("riteCmboContainsClientComments.Items2")))});
            this.riteCmboContainsClientComments.Name = "riteCmboContainsClientComments";
            this.riteCmboContainsClientComments.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // riteCmboContainsSqdCheck
            // 
            resources.ApplyResources(this.riteCmboContainsSqdCheck, "riteCmboContainsSqdCheck");
            this.riteCmboContainsSqdCheck.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riteCmboContainsSqdCheck.Buttons")))),
            });
            this.riteCmboContainsSqdCheck.Items.AddRange(new object[] {
            ((object)(resources.GetObject("riteCmboContainsSqdCheck.Items"))),
            ((object)(resources.GetObject("riteCmboContainsSqdCheck.Items1"))),
            ((object)(resources.GetObject("riteCmboContainsSqdCheck.Items2")))});
            this.riteCmboContainsSqdCheck.Name = "riteCmboContainsSqdCheck";
            this.riteCmboContainsSqdCheck.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // RITEMailRcvdDate
            // 
            resources.ApplyResources(this.RITEMailRcvdDate, "RITEMailRcvdDate");
            this.RITEMailRcvdDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEMailRcvdDate.Buttons")))),
            });
            this.RITEMailRcvdDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEMailRcvdDate.Name = "RITEMailRcvdDate";
            this.RITEMailRcvdDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEMailRcvdDate_ParseEditValue);
            this.RITEMailRcvdDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEMailRcvdDate_KeyDown);
            this.RITEMailRcvdDate.Leave += new System.EventHandler(this.RITEMailRcvdDate_Leave);
            // 
            // RITECorrespondanceType
            // 
            resources.ApplyResources(this.RITECorrespondanceType, "RITECorrespondanceType");
            this.RITECorrespondanceType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITECorrespondanceType.Buttons")))),
            });
            this.RITECorrespondanceType.Items.AddRange(new object[] {
            ((object)(resources.GetObject("RITECorrespondanceType.Items"))),
            ((object)(resources.GetObject("RITECorrespondanceType.Items1"))),
            ((object)(resources.GetObject("RITECorrespondanceType.Items2"))),
            ((object)(resources.GetObject("RITECorrespondanceType.Items3")))});
            this.RITECorrespondanceType.Name = "RITECorrespondanceType";
            this.RITECorrespondanceType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.RITECorrespondanceType.Enter += new System.EventHandler(this.RITECorrespondanceType_Enter);
            this.RITECorrespondanceType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITECorrespondanceType_KeyDown);
            // 
            // RITEReplyRequired
            // 
            this.RITEReplyRequired.AllowGrayed = true;
            resources.ApplyResources(this.RITEReplyRequired, "RITEReplyRequired");
            this.RITEReplyRequired.Name = "RITEReplyRequired";
            this.RITEReplyRequired.ValueChecked = "1";
            this.RITEReplyRequired.ValueGrayed = "-1";
            this.RITEReplyRequired.ValueUnchecked = "0";
            this.RITEReplyRequired.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEReplyRequired_KeyDown);
            // 
            // RITEReplyExpDateFrom
            // 
            resources.ApplyResources(this.RITEReplyExpDateFrom, "RITEReplyExpDateFrom");
            this.RITEReplyExpDateFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEReplyExpDateFrom.Buttons")))),
            });
            this.RITEReplyExpDateFrom.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEReplyExpDateFrom.Name = "RITEReplyExpDateFrom";
            this.RITEReplyExpDateFrom.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEReplyExpDateFrom_ParseEditValue);
            this.RITEReplyExpDateFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEReplyExpDateFrom_KeyDown);
            this.RITEReplyExpDateFrom.Leave += new System.EventHandler(this.RITEReplyExpDateFrom_Leave);
            // 
            // RITEReplyExpDateTo
            // 
            resources.ApplyResources(this.RITEReplyExpDateTo, "RITEReplyExpDateTo");
            this.RITEReplyExpDateTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEReplyExpDateTo.Buttons")))),
            });
            this.RITEReplyExpDateTo.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEReplyExpDateTo.Name = "RITEReplyExpDateTo";
            this.RITEReplyExpDateTo.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEReplyExpDateTo_ParseEditValue);
            this.RITEReplyExpDateTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEReplyExpDateTo_KeyDown);
            this.RITEReplyExpDateTo.Leave += new System.EventHandler(this.RITEReplyExpDateTo_Leave);
            // 
            // RITEReplayExpectedFrom
            // 
            resources.ApplyResources(this.RITEReplayExpectedFrom, "RITEReplayExpectedFrom");
            this.RITEReplayExpectedFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEReplayExpectedFrom.Buttons")))),
            });
            this.RITEReplayExpectedFrom.Name = "RITEReplayExpectedFrom";
            this.RITEReplayExpectedFrom.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEReplayExpectedFrom_ButtonClick);
            this.RITEReplayExpectedFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEReplayExpectedFrom_KeyDown);
            // 
            // RITEDToBeRepliedBy
            // 
            resources.ApplyResources(this.RITEDToBeRepliedBy, "RITEDToBeRepliedBy");
            this.RITEDToBeRepliedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEDToBeRepliedBy.Buttons")))),
            });
            this.RITEDToBeRepliedBy.Name = "RITEDToBeRepliedBy";
            this.RITEDToBeRepliedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEDToBeRepliedBy_ButtonClick);
            this.RITEDToBeRepliedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDToBeRepliedBy_KeyDown);
            // 
            // RITELetterDateFrom
            // 
            resources.ApplyResources(this.RITELetterDateFrom, "RITELetterDateFrom");
            this.RITELetterDateFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITELetterDateFrom.Buttons")))),
            });
            this.RITELetterDateFrom.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITELetterDateFrom.Name = "RITELetterDateFrom";
            this.RITELetterDateFrom.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITELetterDateFrom_ParseEditValue);
            this.RITELetterDateFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITELetterDateFrom_KeyDown);
            this.RITELetterDateFrom.Leave += new System.EventHandler(this.RITELetterDateFrom_Leave);
            // 
            // RITELetterDateTo
            // 
            resources.ApplyResources(this.RITELetterDateTo, "RITELetterDateTo");
            this.RITELetterDateTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITELetterDateTo.Buttons")))),
            });
            this.RITELetterDateTo.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITELetterDateTo.Name = "RITELetterDateTo";
            this.RITELetterDateTo.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITELetterDateTo_ParseEditValue);
            this.RITELetterDateTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITELetterDateTo_KeyDown);
            this.RITELetterDateTo.Leave += new System.EventHandler(this.RITELetterDateTo_Leave);
            // 
            // RITEReceiptDateFrom
            // 
            resources.ApplyResources(this.RITEReceiptDateFrom, "RITEReceiptDateFrom");
            this.RITEReceiptDateFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEReceiptDateFrom.Buttons")))),
            });
            this.RITEReceiptDateFrom.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEReceiptDateFrom.Name = "RITEReceiptDateFrom";
            this.RITEReceiptDateFrom.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEReceiptDateFrom_ParseEditValue);
            this.RITEReceiptDateFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEReceiptDateFrom_KeyDown);
            this.RITEReceiptDateFrom.Leave += new System.EventHandler(this.RITEReceiptDateFrom_Leave);
            // 
            // RITEReceiptDateTo
            // 
            resources.ApplyResources(this.RITEReceiptDateTo, "RITEReceiptDateTo");
            this.RITEReceiptDateTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEReceiptDateTo.Buttons")))),
            });
            this.RITEReceiptDateTo.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEReceiptDateTo.Name = "RITEReceiptDateTo";
            this.RITEReceiptDateTo.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEReceiptDateTo_ParseEditValue);
            this.RITEReceiptDateTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEReceiptDateTo_KeyDown);
            this.RITEReceiptDateTo.Leave += new System.EventHandler(this.RITEReceiptDateTo_Leave);
            // 
            // RITEREplayDateFrom
            // 
            resources.ApplyResources(this.RITEREplayDateFrom, "RITEREplayDateFrom");
            this.RITEREplayDateFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEREplayDateFrom.Buttons")))),
            });
            this.RITEREplayDateFrom.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEREplayDateFrom.Name = "RITEREplayDateFrom";
            this.RITEREplayDateFrom.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEREplayDateFrom_ParseEditValue);
            this.RITEREplayDateFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEREplayDateFrom_KeyDown);
            this.RITEREplayDateFrom.Leave += new System.EventHandler(this.RITEREplayDateFrom_Leave);
            // 
            // RITEREplayDateTo
            // 
            resources.ApplyResources(this.RITEREplayDateTo, "RITEREplayDateTo");
            this.RITEREplayDateTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEREplayDateTo.Buttons")))),
            });
            this.RITEREplayDateTo.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEREplayDateTo.Name = "RITEREplayDateTo";
            this.RITEREplayDateTo.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEREplayDateTo_ParseEditValue);
            this.RITEREplayDateTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEREplayDateTo_KeyDown);
            this.RITEREplayDateTo.Leave += new System.EventHandler(this.RITEREplayDateTo_Leave);
            // 
            // RITERepliedCombo
            // 
            resources.ApplyResources(this.RITERepliedCombo, "RITERepliedCombo");
            this.RITERepliedCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITERepliedCombo.Buttons")))),
            });
            this.RITERepliedCombo.Items.AddRange(new object[] {
            ((object)(resources.GetObject("RITERepliedCombo.Items"))),
            ((object)(resources.GetObject("RITERepliedCombo.Items1"))),
            ((object)(resources.GetObject("RITERepliedCombo.Items2")))});
            this.RITERepliedCombo.Name = "RITERepliedCombo";
            this.RITERepliedCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.RITERepliedCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITERepliedCombo_KeyDown);
            // 
            // RITEMAIL_FROM
            // 
            resources.ApplyResources(this.RITEMAIL_FROM, "RITEMAIL_FROM");
            this.RITEMAIL_FROM.Name = "RITEMAIL_FROM";
            this.RITEMAIL_FROM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEMAIL_FROM_KeyDown);
            // 
            // RITEMAIL_TO
            // 
            resources.ApplyResources(this.RITEMAIL_TO, "RITEMAIL_TO");
            this.RITEMAIL_TO.Name = "RITEMAIL_TO";
            this.RITEMAIL_TO.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEMAIL_TO_KeyDown);
            // 
            // RITEMAIL_CC
            // 
            resources.ApplyResources(this.RITEMAIL_CC, "RITEMAIL_CC");
            this.RITEMAIL_CC.Name = "RITEMAIL_CC";
            this.RITEMAIL_CC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEMAIL_CC_KeyDown);
            // 
            // RITEMAIL_SUBJECT
            // 
            resources.ApplyResources(this.RITEMAIL_SUBJECT, "RITEMAIL_SUBJECT");
            this.RITEMAIL_SUBJECT.Name = "RITEMAIL_SUBJECT";
            this.RITEMAIL_SUBJECT.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEMAIL_SUBJECT_KeyDown);
            // 
            // RITEMAIL_BODY
            // 
            resources.ApplyResources(this.RITEMAIL_BODY, "RITEMAIL_BODY");
            this.RITEMAIL_BODY.Name = "RITEMAIL_BODY";
            this.RITEMAIL_BODY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEMAIL_BODY_KeyDown);
            // 
            // richkCorrespondence
            // 
            resources.ApplyResources(this.richkCorrespondence, "richkCorrespondence");
            this.richkCorrespondence.Name = "richkCorrespondence";
            this.richkCorrespondence.ValueChecked = "1";
            this.richkCorrespondence.ValueUnchecked = "0";
            this.richkCorrespondence.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkCorrespondence_KeyDown);
            // 
            // RITECorrespRefNum
            // 
            resources.ApplyResources(this.RITECorrespRefNum, "RITECorrespRefNum");
            this.RITECorrespRefNum.Name = "RITECorrespRefNum";
            this.RITECorrespRefNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITECorrespRefNum_KeyDown);
            // 
            // RPIReceiptDateFrom
            // 
            resources.ApplyResources(this.RPIReceiptDateFrom, "RPIReceiptDateFrom");
            this.RPIReceiptDateFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIReceiptDateFrom.Buttons")))),
            });
            this.RPIReceiptDateFrom.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIReceiptDateFrom.Name = "RPIReceiptDateFrom";
            this.RPIReceiptDateFrom.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIReceiptDateFrom_ParseEditValue);
            this.RPIReceiptDateFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RPIReceiptDateFrom_KeyDown);
            this.RPIReceiptDateFrom.Leave += new System.EventHandler(this.RPIReceiptDateFrom_Leave);
            // 
            // RPIReceiptDateTo
            // 
            resources.ApplyResources(this.RPIReceiptDateTo, "RPIReceiptDateTo");
            this.RPIReceiptDateTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIReceiptDateTo.Buttons")))),
            });
            this.RPIReceiptDateTo.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIReceiptDateTo.Name = "RPIReceiptDateTo";
            this.RPIReceiptDateTo.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIReceiptDateTo_ParseEditValue);
            this.RPIReceiptDateTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RPIReceiptDateTo_KeyDown);
            this.RPIReceiptDateTo.Leave += new System.EventHandler(this.RPIReceiptDateTo_Leave);
            // 
            // RPIExpectedReplyDateFrom
            // 
            resources.ApplyResources(this.RPIExpectedReplyDateFrom, "RPIExpectedReplyDateFrom");
            this.RPIExpectedReplyDateFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIExpectedReplyDateFrom.Buttons")))),
            });
            this.RPIExpectedReplyDateFrom.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIExpectedReplyDateFrom.Name = "RPIExpectedReplyDateFrom";
            this.RPIExpectedReplyDateFrom.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIExpectedReplyDateFrom_ParseEditValue);
            this.RPIExpectedReplyDateFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RPIExpectedReplyDateFrom_KeyDown);
            this.RPIExpectedReplyDateFrom.Leave += new System.EventHandler(this.RPIExpectedReplyDateFrom_Leave);
            // 
            // RPIExpectedReplyDateTo
            // 
            resources.ApplyResources(this.RPIExpectedReplyDateTo, "RPIExpectedReplyDateTo");
            this.RPIExpectedReplyDateTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIExpectedReplyDateTo.Buttons")))),
            });
            this.RPIExpectedReplyDateTo.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIExpectedReplyDateTo.Name = "RPIExpectedReplyDateTo";
            this.RPIExpectedReplyDateTo.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIExpectedReplyDateTo_ParseEditValue);
            this.RPIExpectedReplyDateTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RPIExpectedReplyDateTo_KeyDown);
            this.RPIExpectedReplyDateTo.Leave += new System.EventHandler(this.RPIExpectedReplyDateTo_Leave);
            // 
            // RPIReplyToBeRepliedBy
            // 
            resources.ApplyResources(this.RPIReplyToBeRepliedBy, "RPIReplyToBeRepliedBy");
            this.RPIReplyToBeRepliedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIReplyToBeRepliedBy.Buttons")))),
            });
            this.RPIReplyToBeRepliedBy.Name = "RPIReplyToBeRepliedBy";
            this.RPIReplyToBeRepliedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RPIReplyToBeRepliedBy_ButtonClick);
            this.RPIReplyToBeRepliedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RPIReplyToBeRepliedBy_KeyDown);
            // 
            // RITEExtAgncyRecptDateFrom
            // 
            resources.ApplyResources(this.RITEExtAgncyRecptDateFrom, "RITEExtAgncyRecptDateFrom");
            this.RITEExtAgncyRecptDateFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEExtAgncyRecptDateFrom.Buttons")))),
            });
            this.RITEExtAgncyRecptDateFrom.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEExtAgncyRecptDateFrom.Name = "RITEExtAgncyRecptDateFrom";
            this.RITEExtAgncyRecptDateFrom.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEExtAgncyRecptDateFrom_ParseEditValue);
            this.RITEExtAgncyRecptDateFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEExtAgncyRecptDateFrom_KeyDown);
            this.RITEExtAgncyRecptDateFrom.Leave += new System.EventHandler(this.RITEExtAgncyRecptDateFrom_Leave);
            // 
            // RITEExtAgncyRecptDateTo
            // 
            resources.ApplyResources(this.RITEExtAgncyRecptDateTo, "RITEExtAgncyRecptDateTo");
            this.RITEExtAgncyRecptDateTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEExtAgncyRecptDateTo.Buttons")))),
            });
            this.RITEExtAgncyRecptDateTo.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEExtAgncyRecptDateTo.Name = "RITEExtAgncyRecptDateTo";
            this.RITEExtAgncyRecptDateTo.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEExtAgncyRecptDateTo_ParseEditValue);
            this.RITEExtAgncyRecptDateTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEExtAgncyRecptDateTo_KeyDown);
            this.RITEExtAgncyRecptDateTo.Leave += new System.EventHandler(this.RITEExtAgncyRecptDateTo_Leave);
            // 
            // rpiBtnOrderID
            // 
            this.rpiBtnOrderID.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiBtnOrderID.Buttons")))),
            });
            this.rpiBtnOrderID.Name = "rpiBtnOrderID";
            this.rpiBtnOrderID.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiBtnOrderID_ButtonClick);
            this.rpiBtnOrderID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rpiBtnOrderID_KeyDown);
            // 
            // riTextValueGC
            // 
            resources.ApplyResources(this.riTextValueGC, "riTextValueGC");
            this.riTextValueGC.MaxLength = 1024;
            this.riTextValueGC.Name = "riTextValueGC";
            this.riTextValueGC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riTextValueGC_KeyDown);
            // 
            // riNumberEditGC
            // 
            resources.ApplyResources(this.riNumberEditGC, "riNumberEditGC");
            this.riNumberEditGC.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riNumberEditGC.MaxValue = new decimal(new int[] {
            1569325055,
            23283064,
            0,
            524288});
            this.riNumberEditGC.Name = "riNumberEditGC";
            this.riNumberEditGC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riNumberEditGC_KeyDown);
            // 
            // riTextEditGC
            // 
            resources.ApplyResources(this.riTextEditGC, "riTextEditGC");
            this.riTextEditGC.Name = "riTextEditGC";
            this.riTextEditGC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riTextEditGC_KeyDown);
            // 
            // riDateEditGC
            // 
            resources.ApplyResources(this.riDateEditGC, "riDateEditGC");
            this.riDateEditGC.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDateEditGC.Buttons")))),
            });
            this.riDateEditGC.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDateEditGC.Name = "riDateEditGC";
            this.riDateEditGC.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.riDateEditGC_ParseEditValue);
            this.riDateEditGC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDateEditGC_KeyDown);
            // 
            // ribtnLov
            // 
            resources.ApplyResources(this.ribtnLov, "ribtnLov");
            this.ribtnLov.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ribtnLov.Buttons")))),
            });
            this.ribtnLov.Name = "ribtnLov";
            this.ribtnLov.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribtnLov_ButtonClick);
            this.ribtnLov.Click += new System.EventHandler(this.ribtnLov_Click);
            this.ribtnLov.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ribtnLov_KeyDown);
            // 
            // RITEOrginName
            // 
            resources.ApplyResources(this.RITEOrginName, "RITEOrginName");
            this.RITEOrginName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEOrginName.Buttons")))),
            });
            this.RITEOrginName.Name = "RITEOrginName";
            this.RITEOrginName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEOrginName_ButtonClick);
            // 
            // RITEMailRcvdDateEnd
            // 
            resources.ApplyResources(this.RITEMailRcvdDateEnd, "RITEMailRcvdDateEnd");
            this.RITEMailRcvdDateEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEMailRcvdDateEnd.Buttons")))),
            });
            this.RITEMailRcvdDateEnd.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEMailRcvdDateEnd.Name = "RITEMailRcvdDateEnd";
            this.RITEMailRcvdDateEnd.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEMailRcvdDateEnd_ParseEditValue);
            // 
            // RPIExpectedReceiveBackDateStart
            // 
            resources.ApplyResources(this.RPIExpectedReceiveBackDateStart, "RPIExpectedReceiveBackDateStart");
            this.RPIExpectedReceiveBackDateStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIExpectedReceiveBackDateStart.Buttons")))),
            });
            this.RPIExpectedReceiveBackDateStart.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIExpectedReceiveBackDateStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIExpectedReceiveBackDateStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.RPIExpectedReceiveBackDateStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIExpectedReceiveBackDateStart.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.RPIExpectedReceiveBackDateStart.Name = "RPIExpectedReceiveBackDateStart";
            this.RPIExpectedReceiveBackDateStart.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIExpectedReceiveBackDateStart_ParseEditValue);
            // 
            // RPIExpectedReceiveBackDateEnd
            // 
            resources.ApplyResources(this.RPIExpectedReceiveBackDateEnd, "RPIExpectedReceiveBackDateEnd");
            this.RPIExpectedReceiveBackDateEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIExpectedReceiveBackDateEnd.Buttons")))),
            });
            this.RPIExpectedReceiveBackDateEnd.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIExpectedReceiveBackDateEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIExpectedReceiveBackDateEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.RPIExpectedReceiveBackDateEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIExpectedReceiveBackDateEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.RPIExpectedReceiveBackDateEnd.Name = "RPIExpectedReceiveBackDateEnd";
            this.RPIExpectedReceiveBackDateEnd.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIExpectedReceiveBackDateEnd_ParseEditValue);
            // 
            // rpiAppReqDesc
            // 
            resources.ApplyResources(this.rpiAppReqDesc, "rpiAppReqDesc");
            this.rpiAppReqDesc.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiAppReqDesc.Buttons")))),
            });
            this.rpiAppReqDesc.Name = "rpiAppReqDesc";
            this.rpiAppReqDesc.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiAppReqDesc_ButtonClick);
            this.rpiAppReqDesc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rpiAppReqDesc_KeyDown);
            // 
            // RITEInternalAppStatus
            // 
            resources.ApplyResources(this.RITEInternalAppStatus, "RITEInternalAppStatus");
            this.RITEInternalAppStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEInternalAppStatus.Buttons")))),
            });
            this.RITEInternalAppStatus.Name = "RITEInternalAppStatus";
            this.RITEInternalAppStatus.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEInternalAppStatus_ButtonClick);
            this.RITEInternalAppStatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEInternalAppStatus_KeyDown);
            // 
            // RITEInternalAppStatusCode
            // 
            resources.ApplyResources(this.RITEInternalAppStatusCode, "RITEInternalAppStatusCode");
            this.RITEInternalAppStatusCode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEInternalAppStatusCode.Buttons")))),
            });
            this.RITEInternalAppStatusCode.Name = "RITEInternalAppStatusCode";
            this.RITEInternalAppStatusCode.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEInternalAppStatusCode_ButtonClick);
            this.RITEInternalAppStatusCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEInternalAppStatusCode_KeyDown);
            // 
            // RITEAppStatusCodeINTERNAL
            // 
            resources.ApplyResources(this.RITEAppStatusCodeINTERNAL, "RITEAppStatusCodeINTERNAL");
            this.RITEAppStatusCodeINTERNAL.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEAppStatusCodeINTERNAL.Buttons")))),
            });
            this.RITEAppStatusCodeINTERNAL.Name = "RITEAppStatusCodeINTERNAL";
            this.RITEAppStatusCodeINTERNAL.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEAppStatusCodeINTERNAL_ButtonClick);
            this.RITEAppStatusCodeINTERNAL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEAppStatusCodeINTERNAL_KeyDown);
            // 
            // RPIExpectedReceiptDateStart
            // 
            resources.ApplyResources(this.RPIExpectedReceiptDateStart, "RPIExpectedReceiptDateStart");
            this.RPIExpectedReceiptDateStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIExpectedReceiptDateStart.Buttons")))),
            });
            this.RPIExpectedReceiptDateStart.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIExpectedReceiptDateStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIExpectedReceiptDateStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.RPIExpectedReceiptDateStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIExpectedReceiptDateStart.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.RPIExpectedReceiptDateStart.Name = "RPIExpectedReceiptDateStart";
            this.RPIExpectedReceiptDateStart.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIExpectedReceiptDateStart_ParseEditValue);
            // 
            // RPIExpectedReceiptDateEnd
            // 
            resources.ApplyResources(this.RPIExpectedReceiptDateEnd, "RPIExpectedReceiptDateEnd");
            this.RPIExpectedReceiptDateEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIExpectedReceiptDateEnd.Buttons")))),
            });
            this.RPIExpectedReceiptDateEnd.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIExpectedReceiptDateEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIExpectedReceiptDateEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.RPIExpectedReceiptDateEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPIExpectedReceiptDateEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.RPIExpectedReceiptDateEnd.Name = "RPIExpectedReceiptDateEnd";
            this.RPIExpectedReceiptDateEnd.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIExpectedReceiptDateEnd_ParseEditValue);
            // 
            // RPIFinalReleasedBy
            // 
            resources.ApplyResources(this.RPIFinalReleasedBy, "RPIFinalReleasedBy");
            this.RPIFinalReleasedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIFinalReleasedBy.Buttons")))),
            });
            this.RPIFinalReleasedBy.Name = "RPIFinalReleasedBy";
            this.RPIFinalReleasedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RPIFinalReleasedBy_ButtonClick);
            this.RPIFinalReleasedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RPIFinalReleasedBy_KeyDown);
            // 
            // RPILastTransReleasedOnStart
            // 
            resources.ApplyResources(this.RPILastTransReleasedOnStart, "RPILastTransReleasedOnStart");
            this.RPILastTransReleasedOnStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPILastTransReleasedOnStart.Buttons")))),
            });
            this.RPILastTransReleasedOnStart.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPILastTransReleasedOnStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPILastTransReleasedOnStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.RPILastTransReleasedOnStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RPILastTransReleasedOnStart.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.RPILastTransReleasedOnStart.Name = "RPILastTransReleasedOnStart";
            this.RPILastTransReleasedOnStart.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIELastTransReleasedOnStart_ParseEditValue);
            // 
            // RPILastTransReleasedOnEnd
            // 
            resources.ApplyResources(this.RPILastTransReleasedOnEnd, "RPILastTransReleasedOnEnd");
            this.RPILastTransReleasedOnEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPILastTransReleasedOnEnd.Buttons")))),
            });
            this.RPILastTransReleasedOnEnd.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        }
    }
}
