using DevExpress.Utils;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraNavBar;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Document
{
	public partial class frmAdvancedSearch : Form, IDocumentSearch
	{
		/// <summary>
		/// Ends panelMain's initialization with EndInit, ResumeLayout and PerformLayout, so control
		/// settings placed after those calls would run outside the batched layout and apply one by
		/// one.
		/// </summary>
		private void InitializeComponentPart7()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvancedSearch));
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.rptDateLastEditAttach).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rptDateLastEditAttach.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.rptDateLastEditAttach.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptDateLastEditAttach).DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptDateLastEditAttach).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptDateLastEditAttach).EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptDateLastEditAttach).EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.rptDateLastEditAttach).Mask.EditMask = resources.GetString("rptDateLastEditAttach.Mask.EditMask");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptDateLastEditAttach).Name = "rptDateLastEditAttach";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptDateLastEditAttach).ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rptDateLastEditAttach_ParseEditValue);
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptDateLastEditAttach).KeyDown += new System.Windows.Forms.KeyEventHandler(this.rptDateLastEditAttach_KeyDown);
			// 
			// rptAssoPurpose
			// 
			resources.ApplyResources(this.rptAssoPurpose, "rptAssoPurpose");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptAssoPurpose).Name = "rptAssoPurpose";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptAssoPurpose).KeyDown += new System.Windows.Forms.KeyEventHandler(this.rptAssoPurpose_KeyDown);
			// 
			// rptAssoFileName
			// 
			resources.ApplyResources(this.rptAssoFileName, "rptAssoFileName");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptAssoFileName).Name = "rptAssoFileName";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptAssoFileName).KeyDown += new System.Windows.Forms.KeyEventHandler(this.rptAssoFileName_KeyDown);
			// 
			// rptAssoCreatedBy
			// 
			resources.ApplyResources(this.rptAssoCreatedBy, "rptAssoCreatedBy");
			this.rptAssoCreatedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptAssoCreatedBy).Name = "rptAssoCreatedBy";
			this.rptAssoCreatedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rptAssoCreatedBy_ButtonClick);
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptAssoCreatedBy).KeyDown += new System.Windows.Forms.KeyEventHandler(this.rptAssoCreatedBy_KeyDown);
			// 
			// rptAssoEditedBy
			// 
			resources.ApplyResources(this.rptAssoEditedBy, "rptAssoEditedBy");
			this.rptAssoEditedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptAssoEditedBy).Name = "rptAssoEditedBy";
			this.rptAssoEditedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rptAssoEditedBy_ButtonClick);
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rptAssoEditedBy).KeyDown += new System.Windows.Forms.KeyEventHandler(this.rptAssoEditedBy_KeyDown);
			// 
			// rpiAssoType
			// 
			resources.ApplyResources(this.rpiAssoType, "rpiAssoType");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.rpiAssoType).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiAssoType.Buttons"))))});
			this.rpiAssoType.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
			new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiAssoType.Items"), resources.GetString("rpiAssoType.Items1"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiAssoType.Items2")))),
			new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiAssoType.Items3"), resources.GetString("rpiAssoType.Items4"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiAssoType.Items5")))),
			new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiAssoType.Items6"), resources.GetString("rpiAssoType.Items7"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiAssoType.Items8")))),
			new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiAssoType.Items9"), resources.GetString("rpiAssoType.Items10"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiAssoType.Items11")))),
			new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiAssoType.Items12"), resources.GetString("rpiAssoType.Items13"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiAssoType.Items14")))),
			new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiAssoType.Items15"), resources.GetString("rpiAssoType.Items16"), ((System.Windows.Forms.CheckState)(resources.GetObject("rpiAssoType.Items17")))),
			new DevExpress.XtraEditors.Controls.CheckedListBoxItem(resources.GetString("rpiAssoType.Items18"), resources.GetString("rpiAssoType.Items19"))
			});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rpiAssoType).Name = "rpiAssoType";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rpiAssoType).EditValueChanged += new System.EventHandler(this.rpiAssoType_EditValueChanged);
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.rpiAssoType).ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiAssoType_ParseEditValue);
			// 
			// navBarGroupControlContainer2
			// 
			((System.Windows.Forms.Control)this.navBarGroupControlContainer2).Name = "navBarGroupControlContainer2";
			resources.ApplyResources(this.navBarGroupControlContainer2, "navBarGroupControlContainer2");
			// 
			// nbrAdvanceSearch

			resources.ApplyResources(this.nbrAdvanceSearch, "nbrAdvanceSearch");
			this.nbrAdvanceSearch.ControlContainer = this.navBarGroupControlContainer2;
			this.nbrAdvanceSearch.GroupClientHeight = 184;
			this.nbrAdvanceSearch.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
			((DevExpress.XtraNavBar.ComponentCollectionItem)this.nbrAdvanceSearch).Name = "nbrAdvanceSearch";
			((DevExpress.XtraNavBar.ComponentCollectionItem)this.nbrAdvanceSearch).ItemChanged += new System.EventHandler(this.nbrAdvanceSearch_ItemChanged);
			// 
			// nbrGContentSearch
			// 
			resources.ApplyResources(this.nbrGContentSearch, "nbrGContentSearch");
			this.nbrGContentSearch.ControlContainer = this.navBarGroupControlContainer3;
			this.nbrGContentSearch.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.AllowDrag;
			this.nbrGContentSearch.GroupClientHeight = 20;
			this.nbrGContentSearch.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
			((DevExpress.XtraNavBar.ComponentCollectionItem)this.nbrGContentSearch).Name = "nbrGContentSearch";
			// 
			// nbrGAttachSearch
			// 
			resources.ApplyResources(this.nbrGAttachSearch, "nbrGAttachSearch");
			this.nbrGAttachSearch.ControlContainer = this.navBarGroupControlContainer6;
			this.nbrGAttachSearch.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.AllowDrag;
			this.nbrGAttachSearch.GroupClientHeight = 80;
			this.nbrGAttachSearch.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
			((DevExpress.XtraNavBar.ComponentCollectionItem)this.nbrGAttachSearch).Name = "nbrGAttachSearch";
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelSelectASerach,
            this.cboSearches,
            this.tsbtnSearch,
            this.btnSelect,
            this.tsbtnSaveSearch,
            this.tsbtnClear,
            this.tsbtnStopSearch,
            this.tsView,
            this.tsAttachView,
            this.tsbExportOptions,
            this.tsmClose,
            this.btnViews,
            this.tsRecentSearches,
            this.tsbHelp,
            this.toolStripButton1});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.TabStop = true;
			// 
			// toolStripLabelSelectASerach
			// 
			this.toolStripLabelSelectASerach.Name = "toolStripLabelSelectASerach";
			resources.ApplyResources(this.toolStripLabelSelectASerach, "toolStripLabelSelectASerach");
			// 
			// cboSearches
			// 
			this.cboSearches.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSearches.Name = "cboSearches";
			resources.ApplyResources(this.cboSearches, "cboSearches");
			this.cboSearches.SelectedIndexChanged += new System.EventHandler(this.cboSearches_SelectedIndexChanged);
			// 
			// tsbtnSearch
			// 
			resources.ApplyResources(this.tsbtnSearch, "tsbtnSearch");
			this.tsbtnSearch.Name = "tsbtnSearch";
			this.tsbtnSearch.Click += new System.EventHandler(this.tsbtnSearch_Click);
			// 
			// btnSelect
			// 
			resources.ApplyResources(this.btnSelect, "btnSelect");
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// tsbtnSaveSearch
			// 
			resources.ApplyResources(this.tsbtnSaveSearch, "tsbtnSaveSearch");
			this.tsbtnSaveSearch.Name = "tsbtnSaveSearch";
			this.tsbtnSaveSearch.Click += new System.EventHandler(this.tsbtnSaveSearch_Click);
			// 
			// tsbtnClear
			// 
			resources.ApplyResources(this.tsbtnClear, "tsbtnClear");
			this.tsbtnClear.Name = "tsbtnClear";
			this.tsbtnClear.Click += new System.EventHandler(this.tsbtnClear_Click);
			// 
			// tsbtnStopSearch
			// 
			resources.ApplyResources(this.tsbtnStopSearch, "tsbtnStopSearch");
			this.tsbtnStopSearch.Name = "tsbtnStopSearch";
			this.tsbtnStopSearch.Click += new System.EventHandler(this.tsbtnStopSearch_Click);
			// 
			// tsView
			// 
			this.tsView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsNormalSearch,
            this.tsDefaultView,
            this.toolStripSeparator9,
            this.tsAdvancedView,
            this.tsResourceView,
            this.tsChooseColumns,
            this.tsCustomViews});
			resources.ApplyResources(this.tsView, "tsView");
			this.tsView.Name = "tsView";
			// 
			// tsNormalSearch
			// 
			this.tsNormalSearch.Name = "tsNormalSearch";
			resources.ApplyResources(this.tsNormalSearch, "tsNormalSearch");
			this.tsNormalSearch.Click += new System.EventHandler(this.tsNormalSearch_Click);
			// 
			// tsDefaultView
			// 
			resources.ApplyResources(this.tsDefaultView, "tsDefaultView");
			this.tsDefaultView.Name = "tsDefaultView";
			this.tsDefaultView.Click += new System.EventHandler(this.tsDefaultView_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
			// 
			// tsAdvancedView
			// 
			this.tsAdvancedView.Name = "tsAdvancedView";
			resources.ApplyResources(this.tsAdvancedView, "tsAdvancedView");
			this.tsAdvancedView.Click += new System.EventHandler(this.tsAdvancedView_Click);
			// 
			// tsResourceView
			// 
			this.tsResourceView.Name = "tsResourceView";
			resources.ApplyResources(this.tsResourceView, "tsResourceView");
			this.tsResourceView.Click += new System.EventHandler(this.tsResourceView_Click);
			// 
			// tsChooseColumns
			// 
			this.tsChooseColumns.Name = "tsChooseColumns";
			resources.ApplyResources(this.tsChooseColumns, "tsChooseColumns");
			this.tsChooseColumns.Click += new System.EventHandler(this.tsChooseColumns_Click);
			// 
			// tsCustomViews
			// 
			this.tsCustomViews.Name = "tsCustomViews";
			resources.ApplyResources(this.tsCustomViews, "tsCustomViews");
			this.tsCustomViews.Click += new System.EventHandler(this.tsCustomViews_Click);
			// 
			// tsAttachView
			// 
			this.tsAttachView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAssoDefaultView,
            this.toolStripSeparator6,
            this.tsAssoChooseColumns});
			resources.ApplyResources(this.tsAttachView, "tsAttachView");
			this.tsAttachView.Name = "tsAttachView";
			// 
			// tsAssoDefaultView
			// 
			resources.ApplyResources(this.tsAssoDefaultView, "tsAssoDefaultView");
			this.tsAssoDefaultView.Name = "tsAssoDefaultView";
			this.tsAssoDefaultView.Click += new System.EventHandler(this.tsAssoDefaultView_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			// 
			// tsAssoChooseColumns
			// 
			this.tsAssoChooseColumns.Name = "tsAssoChooseColumns";
			resources.ApplyResources(this.tsAssoChooseColumns, "tsAssoChooseColumns");
			this.tsAssoChooseColumns.Click += new System.EventHandler(this.tsAssoChooseColumns_Click);
			// 
			// tsbExportOptions
			// 
			this.tsbExportOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmIDPF,
            this.tsmHTMl,
            this.tsmEXCEL});
			resources.ApplyResources(this.tsbExportOptions, "tsbExportOptions");
			this.tsbExportOptions.Name = "tsbExportOptions";
			// 
			// tsmIDPF
			// 
			this.tsmIDPF.Name = "tsmIDPF";
			resources.ApplyResources(this.tsmIDPF, "tsmIDPF");
			this.tsmIDPF.Click += new System.EventHandler(this.tsmIDPF_Click);
			// 
			// tsmHTMl
			// 
			this.tsmHTMl.Name = "tsmHTMl";
			resources.ApplyResources(this.tsmHTMl, "tsmHTMl");
			this.tsmHTMl.Click += new System.EventHandler(this.tsmHTMl_Click);
			// 
			// tsmEXCEL
			// 
			this.tsmEXCEL.Name = "tsmEXCEL";
			resources.ApplyResources(this.tsmEXCEL, "tsmEXCEL");
			this.tsmEXCEL.Click += new System.EventHandler(this.tsmEXCEL_Click);
			// 
			// tsmClose
			// 
			resources.ApplyResources(this.tsmClose, "tsmClose");
			this.tsmClose.Name = "tsmClose";
			this.tsmClose.Click += new System.EventHandler(this.tsmClose_Click);
			// 
			// btnViews
			// 
			this.btnViews.Name = "btnViews";
			resources.ApplyResources(this.btnViews, "btnViews");
			// 
			// tsRecentSearches
			// 
			resources.ApplyResources(this.tsRecentSearches, "tsRecentSearches");
			this.tsRecentSearches.Name = "tsRecentSearches";
			this.tsRecentSearches.Click += new System.EventHandler(this.tsRecentSearches_Click);
			// 
			// tsbHelp
			// 
			resources.ApplyResources(this.tsbHelp, "tsbHelp");
			this.tsbHelp.Name = "tsbHelp";
			this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// nbrGPreview

			resources.ApplyResources(this.nbrGPreview, "nbrGPreview");
			this.nbrGPreview.DragDropFlags = ((DevExpress.XtraNavBar.NavBarDragDrop)((((DevExpress.XtraNavBar.NavBarDragDrop.Default | DevExpress.XtraNavBar.NavBarDragDrop.AllowDrag)
						| DevExpress.XtraNavBar.NavBarDragDrop.AllowDrop)
						| DevExpress.XtraNavBar.NavBarDragDrop.AllowOuterDrop)));
			this.nbrGPreview.Expanded = true;
			((DevExpress.XtraNavBar.ComponentCollectionItem)this.nbrGPreview).Name = "nbrGPreview";
			// 
			// imlDocSearch
			// 
			this.imlDocSearch.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlDocSearch.ImageStream")));
			this.imlDocSearch.TransparentColor = System.Drawing.Color.Transparent;
			this.imlDocSearch.Images.SetKeyName(0, "");
			// 
			// imgFileTypes
			// 
			this.imgFileTypes.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			resources.ApplyResources(this.imgFileTypes, "imgFileTypes");
			this.imgFileTypes.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// gridView92
			// 
			this.gridView92.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn5});
			this.gridView92.Name = "gridView92";
			this.gridView92.OptionsCustomization.AllowColumnMoving = false;
			this.gridView92.OptionsCustomization.AllowGroup = false;
			this.gridView92.OptionsFilter.AllowColumnMRUFilterList = false;
			this.gridView92.OptionsFilter.AllowMRUFilterList = false;
			this.gridView92.OptionsMenu.EnableColumnMenu = false;
			this.gridView92.OptionsMenu.EnableFooterMenu = false;
			this.gridView92.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView92.OptionsView.ShowGroupPanel = false;
			this.gridView92.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			// 
			// gridColumn1
			// 
			resources.ApplyResources(this.gridColumn1, "gridColumn1");
			this.gridColumn1.FieldName = "NAME";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.OptionsColumn.AllowFocus = false;
			this.gridColumn1.OptionsColumn.AllowIncrementalSearch = false;
			this.gridColumn1.OptionsColumn.AllowMove = false;
			this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn1.OptionsFilter.AllowAutoFilter = false;
			this.gridColumn1.OptionsFilter.AllowFilter = false;
			// 
			// gridColumn2
			// 
			resources.ApplyResources(this.gridColumn2, "gridColumn2");
			this.gridColumn2.FieldName = "FIELD";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.AllowEdit = false;
			this.gridColumn2.OptionsColumn.AllowFocus = false;
			this.gridColumn2.OptionsColumn.AllowIncrementalSearch = false;
			this.gridColumn2.OptionsColumn.AllowMove = false;
			this.gridColumn2.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn2.OptionsFilter.AllowAutoFilter = false;
			this.gridColumn2.OptionsFilter.AllowFilter = false;
			// 
			// gridColumn5
			// 
			resources.ApplyResources(this.gridColumn5, "gridColumn5");
			this.gridColumn5.FieldName = "VALUE";
			this.gridColumn5.Name = "gridColumn5";
			this.gridColumn5.OptionsColumn.AllowIncrementalSearch = false;
			this.gridColumn5.OptionsColumn.AllowMove = false;
			this.gridColumn5.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn5.OptionsFilter.AllowAutoFilter = false;
			this.gridColumn5.OptionsFilter.AllowFilter = false;
			// 
			// repositoryItemTextEdit1
			// 
			resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit1).Name = "repositoryItemTextEdit1";
			// 
			// repositoryItemTextEdit2
			// 
			resources.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit2).Name = "repositoryItemTextEdit2";
			// 
			// repositoryItemButtonEdit1
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit1, "repositoryItemButtonEdit1");
			this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemButtonEdit1).MaxLength = 32;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit1).Name = "repositoryItemButtonEdit1";
			// 
			// repositoryItemButtonEdit2
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit2, "repositoryItemButtonEdit2");
			this.repositoryItemButtonEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemButtonEdit2).MaxLength = 32;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit2).Name = "repositoryItemButtonEdit2";
			// 
			// repositoryItemTextEdit3
			// 
			resources.ApplyResources(this.repositoryItemTextEdit3, "repositoryItemTextEdit3");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit3).Name = "repositoryItemTextEdit3";
			// 
			// repositoryItemComboBox1
			// 
			resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemComboBox1).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
			this.repositoryItemComboBox1.Items.AddRange(new object[] {
			resources.GetString("repositoryItemComboBox1.Items"),
			resources.GetString("repositoryItemComboBox1.Items1"),
			resources.GetString("repositoryItemComboBox1.Items2")});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemComboBox1).Name = "repositoryItemComboBox1";
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemComboBox1).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// repositoryItemTextEdit4
			// 
			resources.ApplyResources(this.repositoryItemTextEdit4, "repositoryItemTextEdit4");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit4).Name = "repositoryItemTextEdit4";
			// 
			// repositoryItemButtonEdit3
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit3, "repositoryItemButtonEdit3");
			this.repositoryItemButtonEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit3).Name = "repositoryItemButtonEdit3";
			// 
			// repositoryItemButtonEdit4
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit4, "repositoryItemButtonEdit4");
			this.repositoryItemButtonEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit4).Name = "repositoryItemButtonEdit4";
			// 
			// repositoryItemButtonEdit5
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit5, "repositoryItemButtonEdit5");
			this.repositoryItemButtonEdit5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit5).Name = "repositoryItemButtonEdit5";
			// 
			// repositoryItemButtonEdit6
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit6, "repositoryItemButtonEdit6");
			this.repositoryItemButtonEdit6.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit6).Name = "repositoryItemButtonEdit6";
			// 
			// repositoryItemDateEdit1
			// 
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemDateEdit1).AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.repositoryItemDateEdit1, "repositoryItemDateEdit1");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit1).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit1.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit1).DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit1).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit1).EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit1).EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemDateEdit1).Mask.EditMask = resources.GetString("repositoryItemDateEdit1.Mask.EditMask");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit1).Name = "repositoryItemDateEdit1";
			// 
			// repositoryItemDateEdit2
			// 
			resources.ApplyResources(this.repositoryItemDateEdit2, "repositoryItemDateEdit2");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit2).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit2.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit2.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit2).DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit2).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit2).EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit2).EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemDateEdit2).Mask.EditMask = resources.GetString("repositoryItemDateEdit2.Mask.EditMask");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit2).Name = "repositoryItemDateEdit2";
			// 
			// repositoryItemTextEdit5
			// 
			resources.ApplyResources(this.repositoryItemTextEdit5, "repositoryItemTextEdit5");
			this.repositoryItemTextEdit5.MaxLength = 128;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit5).Name = "repositoryItemTextEdit5";
			// 
			// repositoryItemButtonEdit7
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit7, "repositoryItemButtonEdit7");
			this.repositoryItemButtonEdit7.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit7).Name = "repositoryItemButtonEdit7";
			// 
			// repositoryItemDateEdit3
			// 
			resources.ApplyResources(this.repositoryItemDateEdit3, "repositoryItemDateEdit3");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit3).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit3.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit3.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit3).DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit3).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit3).EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit3).EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemDateEdit3).Mask.EditMask = resources.GetString("repositoryItemDateEdit3.Mask.EditMask");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit3).Name = "repositoryItemDateEdit3";
			// 
			// repositoryItemDateEdit4
			// 
			resources.ApplyResources(this.repositoryItemDateEdit4, "repositoryItemDateEdit4");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit4).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit4.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit4.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit4).DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit4).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit4).EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit4).EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemDateEdit4).Mask.EditMask = resources.GetString("repositoryItemDateEdit4.Mask.EditMask");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit4).Name = "repositoryItemDateEdit4";
			// 
			// repositoryItemButtonEdit8
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit8, "repositoryItemButtonEdit8");
			this.repositoryItemButtonEdit8.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit8).Name = "repositoryItemButtonEdit8";
			// 
			// repositoryItemDateEdit5
			// 
			resources.ApplyResources(this.repositoryItemDateEdit5, "repositoryItemDateEdit5");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit5).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit5.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit5.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit5).DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit5).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit5).EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit5).EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemDateEdit5).Mask.EditMask = resources.GetString("repositoryItemDateEdit5.Mask.EditMask");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit5).Name = "repositoryItemDateEdit5";
			// 
			// repositoryItemDateEdit6
			// 
			resources.ApplyResources(this.repositoryItemDateEdit6, "repositoryItemDateEdit6");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit6).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit6.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit6.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit6).DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit6).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit6).EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit6).EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemDateEdit6).Mask.EditMask = resources.GetString("repositoryItemDateEdit6.Mask.EditMask");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit6).Name = "repositoryItemDateEdit6";
			// 
			// repositoryItemTextEdit6
			// 
			resources.ApplyResources(this.repositoryItemTextEdit6, "repositoryItemTextEdit6");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit6).Name = "repositoryItemTextEdit6";
			// 
			// repositoryItemComboBox2
			// 
			resources.ApplyResources(this.repositoryItemComboBox2, "repositoryItemComboBox2");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemComboBox2).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox2.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemComboBox2).Name = "repositoryItemComboBox2";
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemComboBox2).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// repositoryItemSpinEdit1
			// 
			resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemSpinEdit1).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemSpinEdit1.IsFloatValue = false;
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemSpinEdit1).Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemSpinEdit1).Name = "repositoryItemSpinEdit1";
			// 
			// repositoryItemSpinEdit2
			// 
			resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemSpinEdit2).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemSpinEdit2.IsFloatValue = false;
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemSpinEdit2).Mask.EditMask = resources.GetString("repositoryItemSpinEdit2.Mask.EditMask");
			this.repositoryItemSpinEdit2.MaxValue = new decimal(new int[] { 10000, 0, 0, 0});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemSpinEdit2).Name = "repositoryItemSpinEdit2";
			// 
			// repositoryItemButtonEdit9
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit9, "repositoryItemButtonEdit9");
			this.repositoryItemButtonEdit9.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit9).Name = "repositoryItemButtonEdit9";
			// 
			// repositoryItemTextEdit7
			// 
			resources.ApplyResources(this.repositoryItemTextEdit7, "repositoryItemTextEdit7");
			this.repositoryItemTextEdit7.MaxLength = 16;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit7).Name = "repositoryItemTextEdit7";
			// 
			// repositoryItemButtonEdit10
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit10, "repositoryItemButtonEdit10");
			this.repositoryItemButtonEdit10.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemButtonEdit10).MaxLength = 16;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit10).Name = "repositoryItemButtonEdit10";
			// 
			// repositoryItemButtonEdit11
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit11, "repositoryItemButtonEdit11");
			this.repositoryItemButtonEdit11.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemButtonEdit11).MaxLength = 16;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit11).Name = "repositoryItemButtonEdit11";
			// 
			// repositoryItemTextEdit8
			// 
			resources.ApplyResources(this.repositoryItemTextEdit8, "repositoryItemTextEdit8");
			this.repositoryItemTextEdit8.MaxLength = 32;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit8).Name = "repositoryItemTextEdit8";
			// 
			// repositoryItemTextEdit9
			// 
			resources.ApplyResources(this.repositoryItemTextEdit9, "repositoryItemTextEdit9");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit9).Name = "repositoryItemTextEdit9";
			// 
			// repositoryItemButtonEdit12
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit12, "repositoryItemButtonEdit12");
			this.repositoryItemButtonEdit12.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit12).Name = "repositoryItemButtonEdit12";
			// 
			// repositoryItemDateEdit7
			// 
			resources.ApplyResources(this.repositoryItemDateEdit7, "repositoryItemDateEdit7");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit7).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit7.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit7.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit7).Name = "repositoryItemDateEdit7";
			// 
			// repositoryItemTextEdit10
			// 
			resources.ApplyResources(this.repositoryItemTextEdit10, "repositoryItemTextEdit10");
			this.repositoryItemTextEdit10.MaxLength = 64;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit10).Name = "repositoryItemTextEdit10";
			// 
			// repositoryItemButtonEdit13
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit13, "repositoryItemButtonEdit13");
			this.repositoryItemButtonEdit13.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemButtonEdit13).MaxLength = 16;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit13).Name = "repositoryItemButtonEdit13";
			// 
			// repositoryItemButtonEdit14
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit14, "repositoryItemButtonEdit14");
			this.repositoryItemButtonEdit14.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemButtonEdit14).MaxLength = 64;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit14).Name = "repositoryItemButtonEdit14";
			// 
			// repositoryItemComboBox3
			// 
			resources.ApplyResources(this.repositoryItemComboBox3, "repositoryItemComboBox3");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemComboBox3).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox3.Buttons"))))});
			this.repositoryItemComboBox3.Items.AddRange(new object[] {
			resources.GetString("repositoryItemComboBox3.Items"),
			resources.GetString("repositoryItemComboBox3.Items1"),
			resources.GetString("repositoryItemComboBox3.Items2")});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemComboBox3).Name = "repositoryItemComboBox3";
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemComboBox3).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// repositoryItemTextEdit11
			// 
			resources.ApplyResources(this.repositoryItemTextEdit11, "repositoryItemTextEdit11");
			this.repositoryItemTextEdit11.MaxLength = 16;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit11).Name = "repositoryItemTextEdit11";
			// 
			// repositoryItemCheckEdit1
			// 
			resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemCheckEdit1).Name = "repositoryItemCheckEdit1";
			this.repositoryItemCheckEdit1.ValueChecked = "1";
			this.repositoryItemCheckEdit1.ValueUnchecked = "0";
			// 
			// repositoryItemCheckEdit2
			// 
			resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemCheckEdit2).Name = "repositoryItemCheckEdit2";
			this.repositoryItemCheckEdit2.ValueChecked = "1";
			this.repositoryItemCheckEdit2.ValueUnchecked = "0";
			// 
			// repositoryItemCheckEdit3
			// 
			resources.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemCheckEdit3).Name = "repositoryItemCheckEdit3";
			this.repositoryItemCheckEdit3.ValueChecked = "1";
			this.repositoryItemCheckEdit3.ValueUnchecked = "0";
			// 
			// repositoryItemCheckEdit4

			resources.ApplyResources(this.repositoryItemCheckEdit4, "repositoryItemCheckEdit4");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemCheckEdit4).Name = "repositoryItemCheckEdit4";
			this.repositoryItemCheckEdit4.ValueChecked = "1";
			this.repositoryItemCheckEdit4.ValueUnchecked = "0";
			// 
			// repositoryItemButtonEdit15
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit15, "repositoryItemButtonEdit15");
			this.repositoryItemButtonEdit15.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit15).Name = "repositoryItemButtonEdit15";
			// 
			// repositoryItemDateEdit8
			// 
			resources.ApplyResources(this.repositoryItemDateEdit8, "repositoryItemDateEdit8");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit8).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit8.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit8.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit8).DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit8).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit8).EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit8).EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemDateEdit8).Mask.EditMask = resources.GetString("repositoryItemDateEdit8.Mask.EditMask");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit8).Name = "repositoryItemDateEdit8";
			// 
			// repositoryItemDateEdit9
			// 
			resources.ApplyResources(this.repositoryItemDateEdit9, "repositoryItemDateEdit9");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit9).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit9.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit9.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit9).DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit9).DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit9).EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit9).EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)this.repositoryItemDateEdit9).Mask.EditMask = resources.GetString("repositoryItemDateEdit9.Mask.EditMask");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit9).Name = "repositoryItemDateEdit9";
			// 
			// repositoryItemButtonEdit16
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit16, "repositoryItemButtonEdit16");
			this.repositoryItemButtonEdit16.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit16).Name = "repositoryItemButtonEdit16";
			// 
			// repositoryItemTextEdit12
			// 
			resources.ApplyResources(this.repositoryItemTextEdit12, "repositoryItemTextEdit12");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit12).Name = "repositoryItemTextEdit12";
			// 
			// repositoryItemTextEdit13
			// 
			resources.ApplyResources(this.repositoryItemTextEdit13, "repositoryItemTextEdit13");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit13).Name = "repositoryItemTextEdit13";
			// 
			// repositoryItemCheckEdit5
			// 
			resources.ApplyResources(this.repositoryItemCheckEdit5, "repositoryItemCheckEdit5");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemCheckEdit5).Name = "repositoryItemCheckEdit5";
			this.repositoryItemCheckEdit5.ValueChecked = "1";
			this.repositoryItemCheckEdit5.ValueUnchecked = "0";
			// 
			// repositoryItemButtonEdit17
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit17, "repositoryItemButtonEdit17");
			this.repositoryItemButtonEdit17.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit17).Name = "repositoryItemButtonEdit17";
			// 
			// repositoryItemDateEdit10
			// 
			resources.ApplyResources(this.repositoryItemDateEdit10, "repositoryItemDateEdit10");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit10).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit10.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit10.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit10).Name = "repositoryItemDateEdit10";
			// 
			// repositoryItemDateEdit11
			// 
			resources.ApplyResources(this.repositoryItemDateEdit11, "repositoryItemDateEdit11");
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit11).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit11.Buttons"))))});
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.repositoryItemDateEdit11.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemDateEdit11).Name = "repositoryItemDateEdit11";
			// 
			// repositoryItemButtonEdit18
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit18, "repositoryItemButtonEdit18");
			this.repositoryItemButtonEdit18.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit18).Name = "repositoryItemButtonEdit18";
			// 
			// repositoryItemTextEdit14
			// 
			resources.ApplyResources(this.repositoryItemTextEdit14, "repositoryItemTextEdit14");
			this.repositoryItemTextEdit14.MaxLength = 50;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit14).Name = "repositoryItemTextEdit14";
			// 
			// repositoryItemTextEdit15
			// 
			resources.ApplyResources(this.repositoryItemTextEdit15, "repositoryItemTextEdit15");
			this.repositoryItemTextEdit15.MaxLength = 50;
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemTextEdit15).Name = "repositoryItemTextEdit15";
			// 
			// repositoryItemButtonEdit19
			// 
			resources.ApplyResources(this.repositoryItemButtonEdit19, "repositoryItemButtonEdit19");
			this.repositoryItemButtonEdit19.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton()});
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemButtonEdit19).Name = "repositoryItemButtonEdit19";
			// 
			// repositoryItemCheckEdit6
			// 
			resources.ApplyResources(this.repositoryItemCheckEdit6, "repositoryItemCheckEdit6");
			((DevExpress.XtraEditors.Repository.RepositoryItem)this.repositoryItemCheckEdit6).Name = "repositoryItemCheckEdit6";
			this.repositoryItemCheckEdit6.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.repositoryItemCheckEdit6.ValueChecked = "1";
			this.repositoryItemCheckEdit6.ValueUnchecked = "0";
			// 
			// gridView183
			// 
			this.gridView183.Name = "gridView183";
			// 
			// gridView184
			// 
			this.gridView184.Name = "gridView184";
			// 
			// gridView185
			// 
			this.gridView185.Name = "gridView185";
			// 
			// gridView186
			// 
			this.gridView186.Name = "gridView186";
			// 
			// gridView187
			// 
			this.gridView187.Name = "gridView187";
			// 
			// gridView188
			// 
			this.gridView188.Name = "gridView188";
			// 
			// gridView189
			// 
			this.gridView189.Name = "gridView189";
			// 
			// gridView190
			// 
			this.gridView190.Name = "gridView190";
			// 
			// gridView191
			// 
			this.gridView191.Name = "gridView191";
			// 
			// gridView192
			// 
			this.gridView192.Name = "gridView192";
			// 
			// gridView193
			// 
			this.gridView193.Name = "gridView193";
			// 
			// gridView194
			// 
			this.gridView194.Name = "gridView194";
			// 
			// gridView195
			// 
			this.gridView195.Name = "gridView195";
			// 
			// gridView196
			// 
			this.gridView196.Name = "gridView196";
			// 
			// gridView197
			// 
			this.gridView197.Name = "gridView197";
			// 
			// gridView198
			// 
			this.gridView198.Name = "gridView198";
			// 
			// gridView199
			// 
			this.gridView199.Name = "gridView199";
			// 
			// gridView200
			// 
			this.gridView200.Name = "gridView200";
			// 
			// gridView201
			// 
			this.gridView201.Name = "gridView201";
			// 
			// gridView202
			// 
			this.gridView202.Name = "gridView202";
			// 
			// gridView203
			// 
			this.gridView203.Name = "gridView203";
			// 
			// gridView204
			// 
			this.gridView204.Name = "gridView204";
			// 
			// gridView205
			// 
			this.gridView205.Name = "gridView205";
			// 
			// gridView206
			// 
			this.gridView206.Name = "gridView206";
			// 
			// gridView207
			// 
			this.gridView207.Name = "gridView207";
			// 
			// gridView208
			// 
			this.gridView208.Name = "gridView208";
			// 
			// gridView209
			// 
			this.gridView209.Name = "gridView209";
			// 
			// gridView210
			// 
			this.gridView210.Name = "gridView210";
			// 
			// gridView211
			// 
			this.gridView211.Name = "gridView211";
			// 
			// gridView212
			// 
			this.gridView212.Name = "gridView212";
			// 
			// gridView213
			// 
			this.gridView213.Name = "gridView213";
			// 
			// gridView214
			// 
			this.gridView214.Name = "gridView214";
			// 
			// gridView215
			// 
			this.gridView215.Name = "gridView215";
			// 
			// gridView216
			// 
			this.gridView216.Name = "gridView216";
			// 
			// gridView217
			// 
			this.gridView217.Name = "gridView217";
			// 
			// gridView218
			// 
			this.gridView218.Name = "gridView218";
			// 
			// gridView219
			// 
			this.gridView219.Name = "gridView219";
			// 
			// gridView220
			// 
			this.gridView220.Name = "gridView220";
			// 
			// gridView221
			// 
			this.gridView221.Name = "gridView221";
			// 
			// gridView222
			// 
			this.gridView222.Name = "gridView222";
			// 
			// gridView223
			// 
			this.gridView223.Name = "gridView223";
			// 
			// gridView224
			// 
			this.gridView224.Name = "gridView224";
			// 
			// gridView225
			// 
			this.gridView225.Name = "gridView225";
			// 
			// gridView226
			// 
			this.gridView226.Name = "gridView226";
			// 
			// gridView227
			// 
			this.gridView227.Name = "gridView227";
			// 
			// gridView228
			// 
			this.gridView228.Name = "gridView228";
			// 
			// gridView229
			// 
			this.gridView229.Name = "gridView229";
			// 
			// gridView230
			// 
			this.gridView230.Name = "gridView230";
			// 
			// gridView231
			// 
			this.gridView231.Name = "gridView231";
			// 
			// gridView232
			// 
			this.gridView232.Name = "gridView232";
			// 
			// gridView233
			// 
			this.gridView233.Name = "gridView233";
			// 
			// gridView234
			// 
			this.gridView234.Name = "gridView234";
			// 
			// gridView235
			// 
			this.gridView235.Name = "gridView235";
			// 
			// gridView236
			// 
			this.gridView236.Name = "gridView236";
			// 
			// gridView237
			// 
			this.gridView237.Name = "gridView237";
			// 
			// gridView238
			// 
			this.gridView238.Name = "gridView238";
			// 
			// gridView239
			// 
			this.gridView239.Name = "gridView239";
			// 
			// gridView240
			// 
			this.gridView240.Name = "gridView240";
			// 
			// gridView241
			// 
			this.gridView241.Name = "gridView241";
			// 
			// gridView242
			// 
			this.gridView242.Name = "gridView242";
			// 
			// gridView243
			// 
			this.gridView243.Name = "gridView243";
			// 
			// gridView244
			// 
			this.gridView244.Name = "gridView244";
			// 
			// gridView245
			// 
			this.gridView245.Name = "gridView245";
			// 
			// gridView246
			// 
			this.gridView246.Name = "gridView246";
			// 
			// gridView247
			// 
			this.gridView247.Name = "gridView247";
			// 
			// gridView248
			// 
			this.gridView248.Name = "gridView248";
			// 
			// gridView249
			// 
			this.gridView249.Name = "gridView249";
			// 
			// gridView250
			// 
			this.gridView250.Name = "gridView250";
			// 
			// gridView251
			// 
			this.gridView251.Name = "gridView251";
			// 
			// gridView252
			// 
			this.gridView252.Name = "gridView252";
			// 
			// gridView253
			// 
			this.gridView253.Name = "gridView253";
			// 
			// gridView254
			// 
			this.gridView254.Name = "gridView254";
			// 
			// gridView255
			// 
			this.gridView255.Name = "gridView255";
			// 
			// gridView256
			// 
			this.gridView256.Name = "gridView256";
			// 
			// gridView257
			// 
			this.gridView257.Name = "gridView257";
			// 
			// gridView258
			// 
			this.gridView258.Name = "gridView258";
			// 
			// gridView259
			// 
			this.gridView259.Name = "gridView259";
			// 
			// gridView260
			// 
			this.gridView260.Name = "gridView260";
			// 
			// gridView261
			// 
			this.gridView261.Name = "gridView261";
			// 
			// gridView262
			// 
			this.gridView262.Name = "gridView262";
			// 
			// gridView263
			// 
			this.gridView263.Name = "gridView263";
			// 
			// gridView264
			// 
			this.gridView264.Name = "gridView264";
			// 
			// gridView265
			// 
			this.gridView265.Name = "gridView265";
			// 
			// gridView266
			// 
			this.gridView266.Name = "gridView266";
			// 
			// gridView267
			// 
			this.gridView267.Name = "gridView267";
			// 
			// gridView268
			// 
			this.gridView268.Name = "gridView268";
			// 
			// gridView269
			// 
			this.gridView269.Name = "gridView269";
			// 
			// gridView270
			// 
			this.gridView270.Name = "gridView270";
			// 
			// gridView271
			// 
			this.gridView271.Name = "gridView271";
			// 
			// gridView272
			// 
			this.gridView272.Name = "gridView272";
			// 
			// imgUpDown
			// 
			this.imgUpDown.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgUpDown.ImageStream")));
			this.imgUpDown.TransparentColor = System.Drawing.Color.Transparent;
			this.imgUpDown.Images.SetKeyName(0, "Down (2).png");
			this.imgUpDown.Images.SetKeyName(1, "Up (2).png");
			// 
			// frmAdvancedSearch
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelMain);
			this.Name = "frmAdvancedSearch";
			this.ShowInTaskbar = false;
			this.Activated += new System.EventHandler(this.frmAdvancedSearch_Activated);
			this.Deactivate += new System.EventHandler(this.frmAdvancedSearch_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAdvancedSearch_FormClosing);
			this.Load += new System.EventHandler(this.frmAdvancedSearch_Load);
			this.Resize += new System.EventHandler(this.frmAdvancedSearch_Resize);
			((System.ComponentModel.ISupportInitialize)(this.panelMain)).EndInit();
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
		}
	}
}
