/*
 * Implements a modal options dialog that loads the current user's settings into tabbed controls,
 * lets the user edit them, and writes them back into the same settings object. OnLoad pulls values
 * from the user object kept in the application domain and from the global settings, which decide
 * which item types get font rows, tree nodes and the category tab. Edits stay in the controls, in
 * working font fields and in a per-item-type cache of multi-edit field choices until the save
 * button copies everything into the settings and calls UpdateUser. Category edits, category
 * deletes and the splitter reset are stored at once, apart from save or cancel. Closing without
 * saving asks for confirmation when the dirty flag is set or the signature HTML differs from its
 * loaded value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;

using Telrino.Common.Utilities;
using Telrino.OnTime.Settings;
using Telrino.OnTime.DataLayer.Items;

using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Summary description for UserOptions.
	/// </summary>
	public class UserOptionsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// One row of the multi-edit field checklist. ToString returns DisplayName, which is the
		/// text shown. Name is the key passed to the hidden-field settings. IsChecked true means
		/// the field is shown, so it has no hidden entry.
		/// </summary>
		private sealed class MultiEditFieldEx
		{
			public string DisplayName;
			public string Name;
			public bool IsChecked;

			public MultiEditFieldEx(string displayName, string name, bool isChecked)
			{
				this.DisplayName = displayName;
				this.Name = name;
				this.IsChecked = isChecked;
			}

			public override string ToString()
			{
				return DisplayName;
			}
		}

		/// <summary>
		/// Pairs an integer Id with display text for the read-delay combo box. ToString returns
		/// Text, so the combo box shows the text, and okButton_Click reads Id back as the delay.
		/// </summary>
		private sealed class ComboBoxItem
		{
			public readonly int Id;
			public readonly string Text;

			/// <summary>
			/// Leaves Id at 0 and Text empty.
			/// </summary>
			public ComboBoxItem()
			{
				Text = string.Empty;
			}

			public ComboBoxItem(int id, string text)
			{
				Id = id;
				Text = text;
			}

			public override string ToString()
			{
				return Text;
			}
		}

		/// <summary>
		/// Raised only by resetSplitterPositionButton_Click, after the new heights have been saved,
		/// and only when a handler is attached.
		/// </summary>
		public delegate void SplitterSettingsResetDelegate();
		public event SplitterSettingsResetDelegate SplitterSettingsReset;

		#region Data Members

		/// <summary>
		/// Set by the change handlers and the font and splitter actions. IsDirty also compares the
		/// signature, and OnLoad clears this flag at its end.
		/// </summary>
		private bool _isDirty;
		/// <summary>
		/// Working copies of the five list fonts. OnLoad parses them from the appearance settings,
		/// the font buttons replace them, and only okButton_Click writes them back.
		/// </summary>
		private Font projectTreeFont;
		private Font defectListFont;
		private Font featureListFont;
		private Font taskListFont;
		private Font incidentListFont;
		/// <summary>
		/// Loaded in OnLoad; its main tab settings decide which font rows, tree nodes and category
		/// tab remain visible.
		/// </summary>
		private Telrino.OnTime.DataLayer.GlobalSettings _gs;
		/// <summary>
		/// Item type whose fields are shown in the checked list box right now; SaveMultiEditChanges
		/// writes the checks back into this type's cached list.
		/// </summary>
		private ItemTypes _currentItemType;

		/// <summary>
		/// Signature HTML as read back from the editor after loading, so IsDirty compares the
		/// editor with its own form of the text rather than with the raw setting.
		/// </summary>
		private string _originalSignature = string.Empty;
		/// <summary>
		/// Per-item-type field lists, built the first time a type is selected in the tree. Only
		/// types that were viewed have entries, so saving leaves the hidden fields of other types
		/// untouched.
		/// </summary>
		private Dictionary<ItemTypes, List<MultiEditFieldEx>> _multiEditFields = new Dictionary<ItemTypes, List<MultiEditFieldEx>>();

		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox showInactiveProjectsCheckBox;
		private System.Windows.Forms.Button changePasswordButton;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.FontDialog mainFontDialog;
		private System.Windows.Forms.Button changeProjectFontButton;
		private System.Windows.Forms.Label projectTreeFontLabel;
		private System.Windows.Forms.Button changeDefectFontButton;
		private System.Windows.Forms.Label defectListFontLabel;
		private System.Windows.Forms.Label defectFontLabel;
		private System.Windows.Forms.Button changeFeatureFontButton;
		private System.Windows.Forms.Label featureListFontLabel;
		private System.Windows.Forms.Label featureFontLabel;
		private System.Windows.Forms.Label taskListFontLabel;
		private System.Windows.Forms.Label taskFontLabel;
		private System.Windows.Forms.Button changeTaskFontButton;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.ListBox categoryListBox;
		private System.Windows.Forms.Button editCategoryButton;
		private System.Windows.Forms.Button deleteCategoryButton;
		private System.Windows.Forms.TabControl optionsTabControl;
		private System.Windows.Forms.TabPage personalSettingsTabPage;
		private System.Windows.Forms.TabPage categoryTypesTabPage;
		private System.Windows.Forms.TabPage appearanceTabPage;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox printHtmlDetailsCheckBox;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox saveSettingsCheckBox;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cultureComboBox;
		private System.Windows.Forms.CheckBox showSubprojectItemsCheckBox;
		private System.Windows.Forms.TabPage preferencesTabPage;
		private System.Windows.Forms.TabPage signatureTabPage;
		private System.Windows.Forms.GroupBox groupBox8;
		private Telrino.WinControls.AxoHTMLEdit axoHTMLEdit;
		private System.Windows.Forms.TabPage multiEditFieldsTabPage;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.CheckedListBox multiEditFieldsCheckedListBox;
		private System.Windows.Forms.TreeView multiEditFieldsTreeView;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.CheckBox showHistoryDescendingCheckBox;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.Label label3;
		private Telrino.WinControls.DataComboBox doubleClickActionComboBox;
		private System.Windows.Forms.Button resetSplitterPositionButton;
		private System.Windows.Forms.TableLayoutPanel fontsTableLayoutPanel;
		private System.Windows.Forms.Label incidentListFontLabel;
		private System.Windows.Forms.Label incidentFontLabel;
		private System.Windows.Forms.Button changeIncidentFontButton;
		private System.Windows.Forms.GroupBox releaseGroupBox;
		private System.Windows.Forms.CheckBox showInactiveReleasesCheckBox;
		private System.Windows.Forms.CheckBox showSubreleaseItemsCheckBox;
		private System.Windows.Forms.Panel buttonsPanel;
		private System.Windows.Forms.GroupBox groupBox13;
		private System.Windows.Forms.CheckBox showCommentsDescendingCheckBox;
		private System.Windows.Forms.GroupBox readEmailsGroupBox;
		private System.Windows.Forms.ComboBox markReadDelayComboBox;
		private System.Windows.Forms.RadioButton markReadDelayRadioButton;
		private System.Windows.Forms.RadioButton markReadInstantlyRadioButton;
		private System.Windows.Forms.CheckBox exportHtmlDetailsCheckBox;

		/// <summary>
		/// Fetched from Utils on each access rather than stored.
		/// </summary>
		private ResourceManager _rm
		{
			get { return Utils.GetResourceManager(); }
		}

		/// <summary>
		/// Read from the application domain slot "CurrentUser" on each access. The `as` cast gives
		/// null when the slot is empty or holds another type. All edits go into this object's
		/// Settings.
		/// </summary>
		private Telrino.OnTime.DataLayer.User _currentUser
		{
			get { return AppDomain.CurrentDomain.GetData("CurrentUser") as Telrino.OnTime.DataLayer.User; }
		}

		#endregion

		#region Windows Forms Designer generated code
		public UserOptionsForm()
		{
			// Builds the controls and wires their event handlers, so the handlers can fire as soon
			// as OnLoad assigns values.
			InitializeComponent();
			// The font buttons' 14 pixels leave no room for their caption under Mono: they fill
			// their 20-pixel rows.
			foreach (Button button in new[] { changeProjectFontButton, changeDefectFontButton, changeFeatureFontButton, changeTaskFontButton, changeIncidentFontButton })
			{
				// Top and bottom margins are dropped so the 20-pixel button fits its 20-pixel
				// table row.
				button.Margin = new Padding(3, 0, 3, 0);
				button.Height = 20;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container only when called from Dispose() and the
			// container exists.
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserOptionsForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.showInactiveProjectsCheckBox = new System.Windows.Forms.CheckBox();
            this.showSubprojectItemsCheckBox = new System.Windows.Forms.CheckBox();
            this.changePasswordButton = new System.Windows.Forms.Button();
            this.optionsTabControl = new System.Windows.Forms.TabControl();
            this.personalSettingsTabPage = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.saveSettingsCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.exportHtmlDetailsCheckBox = new System.Windows.Forms.CheckBox();
            this.printHtmlDetailsCheckBox = new System.Windows.Forms.CheckBox();
            this.resetSplitterPositionButton = new System.Windows.Forms.Button();
            this.releaseGroupBox = new System.Windows.Forms.GroupBox();
            this.showInactiveReleasesCheckBox = new System.Windows.Forms.CheckBox();
            this.showSubreleaseItemsCheckBox = new System.Windows.Forms.CheckBox();
            this.appearanceTabPage = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cultureComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.fontsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.projectTreeFontLabel = new System.Windows.Forms.Label();
            this.changeIncidentFontButton = new System.Windows.Forms.Button();
            this.incidentListFontLabel = new System.Windows.Forms.Label();
            this.changeFeatureFontButton = new System.Windows.Forms.Button();
            this.incidentFontLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.taskListFontLabel = new System.Windows.Forms.Label();
            this.changeTaskFontButton = new System.Windows.Forms.Button();
            this.featureListFontLabel = new System.Windows.Forms.Label();
            this.changeProjectFontButton = new System.Windows.Forms.Button();
            this.taskFontLabel = new System.Windows.Forms.Label();
            this.featureFontLabel = new System.Windows.Forms.Label();
            this.defectFontLabel = new System.Windows.Forms.Label();
            this.changeDefectFontButton = new System.Windows.Forms.Button();
            this.defectListFontLabel = new System.Windows.Forms.Label();
            this.categoryTypesTabPage = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.categoryListBox = new System.Windows.Forms.ListBox();
            this.editCategoryButton = new System.Windows.Forms.Button();
            this.deleteCategoryButton = new System.Windows.Forms.Button();
            this.preferencesTabPage = new System.Windows.Forms.TabPage();
            this.readEmailsGroupBox = new System.Windows.Forms.GroupBox();
            this.markReadDelayComboBox = new System.Windows.Forms.ComboBox();
            this.markReadDelayRadioButton = new System.Windows.Forms.RadioButton();
            this.markReadInstantlyRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.doubleClickActionComboBox = new Telrino.WinControls.DataComboBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.showCommentsDescendingCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.showHistoryDescendingCheckBox = new System.Windows.Forms.CheckBox();
            this.signatureTabPage = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.axoHTMLEdit = new Telrino.WinControls.AxoHTMLEdit();
            this.multiEditFieldsTabPage = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.multiEditFieldsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.multiEditFieldsTreeView = new System.Windows.Forms.TreeView();
            this.mainFontDialog = new System.Windows.Forms.FontDialog();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.groupBox3.SuspendLayout();
            this.optionsTabControl.SuspendLayout();
            this.personalSettingsTabPage.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.releaseGroupBox.SuspendLayout();
            this.appearanceTabPage.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.fontsTableLayoutPanel.SuspendLayout();
            this.categoryTypesTabPage.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.preferencesTabPage.SuspendLayout();
            this.readEmailsGroupBox.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.signatureTabPage.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.multiEditFieldsTabPage.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(261, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "res_userOptions_Button_Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Location = new System.Drawing.Point(179, 3);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "res_save";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.showInactiveProjectsCheckBox);
            this.groupBox3.Controls.Add(this.showSubprojectItemsCheckBox);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox3.Location = new System.Drawing.Point(2, 2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(499, 78);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "res_userOptions_ProjectSettingsGroup";
            // 
            // showInactiveProjectsCheckBox
            // 
            this.showInactiveProjectsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showInactiveProjectsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.showInactiveProjectsCheckBox.Location = new System.Drawing.Point(12, 20);
            this.showInactiveProjectsCheckBox.Name = "showInactiveProjectsCheckBox";
            this.showInactiveProjectsCheckBox.Size = new System.Drawing.Size(481, 24);
            this.showInactiveProjectsCheckBox.TabIndex = 0;
            this.showInactiveProjectsCheckBox.Text = "res_userOptions_ShowInactiveProjects";
            this.showInactiveProjectsCheckBox.CheckedChanged += new System.EventHandler(this.userSettings_Changed);
            // 
            // showSubprojectItemsCheckBox
            // 
            this.showSubprojectItemsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showSubprojectItemsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.showSubprojectItemsCheckBox.Location = new System.Drawing.Point(12, 48);
            this.showSubprojectItemsCheckBox.Name = "showSubprojectItemsCheckBox";
            this.showSubprojectItemsCheckBox.Size = new System.Drawing.Size(481, 24);
            this.showSubprojectItemsCheckBox.TabIndex = 1;
            this.showSubprojectItemsCheckBox.Text = "res_userOptions_ShowSubprojectItems";
            this.showSubprojectItemsCheckBox.CheckedChanged += new System.EventHandler(this.userSettings_Changed);
            // 
            // changePasswordButton
            // 
            this.changePasswordButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.changePasswordButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.changePasswordButton.Location = new System.Drawing.Point(14, 346);
            this.changePasswordButton.Name = "changePasswordButton";
            this.changePasswordButton.Size = new System.Drawing.Size(184, 23);
            this.changePasswordButton.TabIndex = 4;
            this.changePasswordButton.Text = "res_userOptions_Button_ChangePassword";
            this.changePasswordButton.Click += new System.EventHandler(this.changePasswordButton_Click);
            // 
            // optionsTabControl
            // 
            this.optionsTabControl.Controls.Add(this.personalSettingsTabPage);
            this.optionsTabControl.Controls.Add(this.appearanceTabPage);
            this.optionsTabControl.Controls.Add(this.categoryTypesTabPage);
            this.optionsTabControl.Controls.Add(this.preferencesTabPage);
            this.optionsTabControl.Controls.Add(this.signatureTabPage);
            this.optionsTabControl.Controls.Add(this.multiEditFieldsTabPage);
            this.optionsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsTabControl.Location = new System.Drawing.Point(0, 0);
            this.optionsTabControl.Name = "optionsTabControl";
            this.optionsTabControl.SelectedIndex = 0;
            this.optionsTabControl.Size = new System.Drawing.Size(515, 404);
            this.optionsTabControl.TabIndex = 0;
            // 
            // personalSettingsTabPage
            // 
            this.personalSettingsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.personalSettingsTabPage.Controls.Add(this.groupBox5);
            this.personalSettingsTabPage.Controls.Add(this.groupBox1);
            this.personalSettingsTabPage.Controls.Add(this.resetSplitterPositionButton);
            this.personalSettingsTabPage.Controls.Add(this.changePasswordButton);
            this.personalSettingsTabPage.Controls.Add(this.releaseGroupBox);
            this.personalSettingsTabPage.Controls.Add(this.groupBox3);
            this.personalSettingsTabPage.Location = new System.Drawing.Point(4, 22);
            this.personalSettingsTabPage.Name = "personalSettingsTabPage";
            this.personalSettingsTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.personalSettingsTabPage.Size = new System.Drawing.Size(507, 378);
            this.personalSettingsTabPage.TabIndex = 1;
            this.personalSettingsTabPage.Text = "res_userOptions_Tab_PersonalSettings";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.saveSettingsCheckBox);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox5.Location = new System.Drawing.Point(2, 238);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(499, 48);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "res_userOptions_SaveSearch_Group";
            // 
            // saveSettingsCheckBox
            // 
            this.saveSettingsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.saveSettingsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.saveSettingsCheckBox.Location = new System.Drawing.Point(12, 20);
            this.saveSettingsCheckBox.Name = "saveSettingsCheckBox";
            this.saveSettingsCheckBox.Size = new System.Drawing.Size(481, 24);
            this.saveSettingsCheckBox.TabIndex = 0;
            this.saveSettingsCheckBox.Text = "res_userOptions_SaveSearch";
            this.saveSettingsCheckBox.CheckedChanged += new System.EventHandler(this.userSettings_Changed);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.exportHtmlDetailsCheckBox);
            this.groupBox1.Controls.Add(this.printHtmlDetailsCheckBox);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(2, 158);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(499, 80);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "res_userOptions_ReportsSettingsGroup";
            // 
            // exportHtmlDetailsCheckBox
            // 
            this.exportHtmlDetailsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exportHtmlDetailsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.exportHtmlDetailsCheckBox.Location = new System.Drawing.Point(12, 50);
            this.exportHtmlDetailsCheckBox.Name = "exportHtmlDetailsCheckBox";
            this.exportHtmlDetailsCheckBox.Size = new System.Drawing.Size(481, 24);
            this.exportHtmlDetailsCheckBox.TabIndex = 0;
            this.exportHtmlDetailsCheckBox.Text = "res_userOptions_ExportHtmlDetails";
            this.exportHtmlDetailsCheckBox.CheckedChanged += new System.EventHandler(this.userSettings_Changed);
            // 
            // printHtmlDetailsCheckBox
            // 
            this.printHtmlDetailsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.printHtmlDetailsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.printHtmlDetailsCheckBox.Location = new System.Drawing.Point(12, 20);
            this.printHtmlDetailsCheckBox.Name = "printHtmlDetailsCheckBox";
            this.printHtmlDetailsCheckBox.Size = new System.Drawing.Size(481, 24);
            this.printHtmlDetailsCheckBox.TabIndex = 0;
            this.printHtmlDetailsCheckBox.Text = "res_userOptions_PrintHtmlDetails";
            this.printHtmlDetailsCheckBox.CheckedChanged += new System.EventHandler(this.userSettings_Changed);
            // 
            // resetSplitterPositionButton
            // 
            this.resetSplitterPositionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.resetSplitterPositionButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.resetSplitterPositionButton.Location = new System.Drawing.Point(313, 346);
            this.resetSplitterPositionButton.Name = "resetSplitterPositionButton";
            this.resetSplitterPositionButton.Size = new System.Drawing.Size(184, 23);
            this.resetSplitterPositionButton.TabIndex = 5;
            this.resetSplitterPositionButton.Text = "res_userOptions_Button_ResetSplitter";
            this.resetSplitterPositionButton.Click += new System.EventHandler(this.resetSplitterPositionButton_Click);
            // 
            // releaseGroupBox
            // 
            this.releaseGroupBox.Controls.Add(this.showInactiveReleasesCheckBox);
            this.releaseGroupBox.Controls.Add(this.showSubreleaseItemsCheckBox);
            this.releaseGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.releaseGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.releaseGroupBox.Location = new System.Drawing.Point(2, 80);
            this.releaseGroupBox.Name = "releaseGroupBox";
            this.releaseGroupBox.Size = new System.Drawing.Size(499, 78);
            this.releaseGroupBox.TabIndex = 1;
            this.releaseGroupBox.TabStop = false;
            this.releaseGroupBox.Text = "res_userOptions_ReleaseSettingsGroup";
            // 
            // showInactiveReleasesCheckBox
            // 
            this.showInactiveReleasesCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showInactiveReleasesCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.showInactiveReleasesCheckBox.Location = new System.Drawing.Point(12, 20);
            this.showInactiveReleasesCheckBox.Name = "showInactiveReleasesCheckBox";
            this.showInactiveReleasesCheckBox.Size = new System.Drawing.Size(481, 24);
            this.showInactiveReleasesCheckBox.TabIndex = 0;
            this.showInactiveReleasesCheckBox.Text = "res_userOptions_ShowInactiveReleases";
            // 
            // showSubreleaseItemsCheckBox
            // 
            this.showSubreleaseItemsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showSubreleaseItemsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.showSubreleaseItemsCheckBox.Location = new System.Drawing.Point(12, 48);
            this.showSubreleaseItemsCheckBox.Name = "showSubreleaseItemsCheckBox";
            this.showSubreleaseItemsCheckBox.Size = new System.Drawing.Size(481, 24);
            this.showSubreleaseItemsCheckBox.TabIndex = 1;
            this.showSubreleaseItemsCheckBox.Text = "res_userOptions_ShowSubreleaseItems";
            // 
            // appearanceTabPage
            // 
            this.appearanceTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.appearanceTabPage.Controls.Add(this.groupBox6);
            this.appearanceTabPage.Controls.Add(this.groupBox2);
            this.appearanceTabPage.Location = new System.Drawing.Point(4, 22);
            this.appearanceTabPage.Name = "appearanceTabPage";
            this.appearanceTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.appearanceTabPage.Size = new System.Drawing.Size(507, 378);
            this.appearanceTabPage.TabIndex = 2;
            this.appearanceTabPage.Text = "res_userOptions_Tab_Appearance";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cultureComboBox);
            this.groupBox6.Controls.Add(this.label1);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox6.Location = new System.Drawing.Point(2, 139);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(499, 233);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "res_userOptions_RegionalSettingsGroup";
            // 
            // cultureComboBox
            // 
            this.cultureComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cultureComboBox.Location = new System.Drawing.Point(8, 56);
            this.cultureComboBox.Name = "cultureComboBox";
            this.cultureComboBox.Size = new System.Drawing.Size(312, 21);
            this.cultureComboBox.Sorted = true;
            this.cultureComboBox.TabIndex = 1;
            this.cultureComboBox.SelectedIndexChanged += new System.EventHandler(this.userSettings_Changed);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(485, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "res_userOptions_SelectLanguage";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.fontsTableLayoutPanel);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(2, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(499, 137);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "res_userOptions_FontSelectionGroup";
            // 
            // fontsTableLayoutPanel
            // 
            this.fontsTableLayoutPanel.ColumnCount = 3;
            this.fontsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.fontsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.fontsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.fontsTableLayoutPanel.Controls.Add(this.projectTreeFontLabel, 1, 0);
            this.fontsTableLayoutPanel.Controls.Add(this.changeIncidentFontButton, 2, 4);
            this.fontsTableLayoutPanel.Controls.Add(this.incidentListFontLabel, 1, 4);
            this.fontsTableLayoutPanel.Controls.Add(this.changeFeatureFontButton, 2, 2);
            this.fontsTableLayoutPanel.Controls.Add(this.incidentFontLabel, 0, 4);
            this.fontsTableLayoutPanel.Controls.Add(this.label5, 0, 0);
            this.fontsTableLayoutPanel.Controls.Add(this.taskListFontLabel, 1, 3);
            this.fontsTableLayoutPanel.Controls.Add(this.changeTaskFontButton, 2, 3);
            this.fontsTableLayoutPanel.Controls.Add(this.featureListFontLabel, 1, 2);
            this.fontsTableLayoutPanel.Controls.Add(this.changeProjectFontButton, 2, 0);
            this.fontsTableLayoutPanel.Controls.Add(this.taskFontLabel, 0, 3);
            this.fontsTableLayoutPanel.Controls.Add(this.featureFontLabel, 0, 2);
            this.fontsTableLayoutPanel.Controls.Add(this.defectFontLabel, 0, 1);
            this.fontsTableLayoutPanel.Controls.Add(this.changeDefectFontButton, 2, 1);
            this.fontsTableLayoutPanel.Controls.Add(this.defectListFontLabel, 1, 1);
            this.fontsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fontsTableLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.fontsTableLayoutPanel.Name = "fontsTableLayoutPanel";
            this.fontsTableLayoutPanel.RowCount = 6;
            this.fontsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fontsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fontsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fontsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fontsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fontsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.fontsTableLayoutPanel.Size = new System.Drawing.Size(493, 118);
            this.fontsTableLayoutPanel.TabIndex = 0;
            // 
            // projectTreeFontLabel
            // 
            this.projectTreeFontLabel.BackColor = System.Drawing.SystemColors.Info;
            this.projectTreeFontLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.projectTreeFontLabel.Location = new System.Drawing.Point(203, 0);
            this.projectTreeFontLabel.Name = "projectTreeFontLabel";
            this.projectTreeFontLabel.Size = new System.Drawing.Size(140, 16);
            this.projectTreeFontLabel.TabIndex = 1;
            // 
            // changeIncidentFontButton
            // 
            this.changeIncidentFontButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.changeIncidentFontButton.Location = new System.Drawing.Point(353, 83);
            this.changeIncidentFontButton.Name = "changeIncidentFontButton";
            this.changeIncidentFontButton.Size = new System.Drawing.Size(24, 14);
            this.changeIncidentFontButton.TabIndex = 4;
            this.changeIncidentFontButton.Text = "...";
            this.changeIncidentFontButton.Click += new System.EventHandler(this.changeIncidentFontButton_Click);
            // 
            // incidentListFontLabel
            // 
            this.incidentListFontLabel.BackColor = System.Drawing.SystemColors.Info;
            this.incidentListFontLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.incidentListFontLabel.Location = new System.Drawing.Point(203, 80);
            this.incidentListFontLabel.Name = "incidentListFontLabel";
            this.incidentListFontLabel.Size = new System.Drawing.Size(140, 16);
            this.incidentListFontLabel.TabIndex = 7;
            // 
            // changeFeatureFontButton
            // 
            this.changeFeatureFontButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.changeFeatureFontButton.Location = new System.Drawing.Point(353, 43);
            this.changeFeatureFontButton.Name = "changeFeatureFontButton";
            this.changeFeatureFontButton.Size = new System.Drawing.Size(24, 14);
            this.changeFeatureFontButton.TabIndex = 2;
            this.changeFeatureFontButton.Text = "...";
            this.changeFeatureFontButton.Click += new System.EventHandler(this.changeFeatureFontButton_Click);
            // 
            // incidentFontLabel
            // 
            this.incidentFontLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.incidentFontLabel.Location = new System.Drawing.Point(53, 80);
            this.incidentFontLabel.Name = "incidentFontLabel";
            this.incidentFontLabel.Size = new System.Drawing.Size(144, 16);
            this.incidentFontLabel.TabIndex = 6;
            this.incidentFontLabel.Text = "res_userOptions_IncidentList";
            this.incidentFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(53, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 16);
            this.label5.TabIndex = 0;
            this.label5.Text = "res_userOptions_ProjectTree";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // taskListFontLabel
            // 
            this.taskListFontLabel.BackColor = System.Drawing.SystemColors.Info;
            this.taskListFontLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.taskListFontLabel.Location = new System.Drawing.Point(203, 60);
            this.taskListFontLabel.Name = "taskListFontLabel";
            this.taskListFontLabel.Size = new System.Drawing.Size(140, 16);
            this.taskListFontLabel.TabIndex = 7;
            // 
            // changeTaskFontButton
            // 
            this.changeTaskFontButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.changeTaskFontButton.Location = new System.Drawing.Point(353, 63);
            this.changeTaskFontButton.Name = "changeTaskFontButton";
            this.changeTaskFontButton.Size = new System.Drawing.Size(24, 14);
            this.changeTaskFontButton.TabIndex = 3;
            this.changeTaskFontButton.Text = "...";
            this.changeTaskFontButton.Click += new System.EventHandler(this.changeTaskFontButton_Click);
            // 
            // featureListFontLabel
            // 
            this.featureListFontLabel.BackColor = System.Drawing.SystemColors.Info;
            this.featureListFontLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.featureListFontLabel.Location = new System.Drawing.Point(203, 40);
            this.featureListFontLabel.Name = "featureListFontLabel";
            this.featureListFontLabel.Size = new System.Drawing.Size(140, 16);
            this.featureListFontLabel.TabIndex = 7;
            // 
            // changeProjectFontButton
            // 
            this.changeProjectFontButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.changeProjectFontButton.Location = new System.Drawing.Point(353, 3);
            this.changeProjectFontButton.Name = "changeProjectFontButton";
            this.changeProjectFontButton.Size = new System.Drawing.Size(24, 14);
            this.changeProjectFontButton.TabIndex = 0;
            this.changeProjectFontButton.Text = "...";
            this.changeProjectFontButton.Click += new System.EventHandler(this.changeProjectFontButton_Click);
            // 
            // taskFontLabel
            // 
            this.taskFontLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.taskFontLabel.Location = new System.Drawing.Point(53, 60);
            this.taskFontLabel.Name = "taskFontLabel";
            this.taskFontLabel.Size = new System.Drawing.Size(144, 16);
            this.taskFontLabel.TabIndex = 6;
            this.taskFontLabel.Text = "res_userOptions_TaskList";
            this.taskFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // featureFontLabel
            // 
            this.featureFontLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.featureFontLabel.Location = new System.Drawing.Point(53, 40);
            this.featureFontLabel.Name = "featureFontLabel";
            this.featureFontLabel.Size = new System.Drawing.Size(144, 16);
            this.featureFontLabel.TabIndex = 6;
            this.featureFontLabel.Text = "res_userOptions_FeatureList";
            this.featureFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // defectFontLabel
            // 
            this.defectFontLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.defectFontLabel.Location = new System.Drawing.Point(53, 20);
            this.defectFontLabel.Name = "defectFontLabel";
            this.defectFontLabel.Size = new System.Drawing.Size(144, 16);
            this.defectFontLabel.TabIndex = 3;
            this.defectFontLabel.Text = "res_userOptions_DefectList";
            this.defectFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // changeDefectFontButton
            // 
            this.changeDefectFontButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.changeDefectFontButton.Location = new System.Drawing.Point(353, 23);
            this.changeDefectFontButton.Name = "changeDefectFontButton";
            this.changeDefectFontButton.Size = new System.Drawing.Size(24, 14);
            this.changeDefectFontButton.TabIndex = 1;
            this.changeDefectFontButton.Text = "...";
            this.changeDefectFontButton.Click += new System.EventHandler(this.changeDefectFontButton_Click);
            // 
            // defectListFontLabel
            // 
            this.defectListFontLabel.BackColor = System.Drawing.SystemColors.Info;
            this.defectListFontLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.defectListFontLabel.Location = new System.Drawing.Point(203, 20);
            this.defectListFontLabel.Name = "defectListFontLabel";
            this.defectListFontLabel.Size = new System.Drawing.Size(140, 16);
            this.defectListFontLabel.TabIndex = 4;
            // 
            // categoryTypesTabPage
            // 
            this.categoryTypesTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.categoryTypesTabPage.Controls.Add(this.groupBox4);
            this.categoryTypesTabPage.Location = new System.Drawing.Point(4, 22);
            this.categoryTypesTabPage.Name = "categoryTypesTabPage";
            this.categoryTypesTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.categoryTypesTabPage.Size = new System.Drawing.Size(507, 378);
            this.categoryTypesTabPage.TabIndex = 3;
            this.categoryTypesTabPage.Text = "res_userOptions_Tab_CategoryTypes";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.categoryListBox);
            this.groupBox4.Controls.Add(this.editCategoryButton);
            this.groupBox4.Controls.Add(this.deleteCategoryButton);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox4.Location = new System.Drawing.Point(2, 2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(499, 370);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "res_userOptions_CategoryTypesGroup";
            // 
            // categoryListBox
            // 
            this.categoryListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.categoryListBox.Location = new System.Drawing.Point(8, 20);
            this.categoryListBox.Name = "categoryListBox";
            this.categoryListBox.Size = new System.Drawing.Size(407, 329);
            this.categoryListBox.TabIndex = 0;
            this.categoryListBox.SelectedIndexChanged += new System.EventHandler(this.categoryListBox_SelectedIndexChanged);
            // 
            // editCategoryButton
            // 
            this.editCategoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editCategoryButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.editCategoryButton.Location = new System.Drawing.Point(421, 20);
            this.editCategoryButton.Name = "editCategoryButton";
            this.editCategoryButton.Size = new System.Drawing.Size(72, 23);
            this.editCategoryButton.TabIndex = 1;
            this.editCategoryButton.Text = "res_userOptions_Button_Edit";
            this.editCategoryButton.Click += new System.EventHandler(this.editCategoryButton_Click);
            // 
            // deleteCategoryButton
            // 
            this.deleteCategoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteCategoryButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.deleteCategoryButton.Location = new System.Drawing.Point(421, 48);
            this.deleteCategoryButton.Name = "deleteCategoryButton";
            this.deleteCategoryButton.Size = new System.Drawing.Size(72, 23);
            this.deleteCategoryButton.TabIndex = 1;
            this.deleteCategoryButton.Text = "res_userOptions_Button_Delete";
            this.deleteCategoryButton.Click += new System.EventHandler(this.deleteCategoryButton_Click);
            // 
            // preferencesTabPage
            // 
            this.preferencesTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.preferencesTabPage.Controls.Add(this.readEmailsGroupBox);
            this.preferencesTabPage.Controls.Add(this.groupBox12);
            this.preferencesTabPage.Controls.Add(this.groupBox13);
            this.preferencesTabPage.Controls.Add(this.groupBox11);
            this.preferencesTabPage.Location = new System.Drawing.Point(4, 22);
            this.preferencesTabPage.Name = "preferencesTabPage";
            this.preferencesTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.preferencesTabPage.Size = new System.Drawing.Size(507, 378);
            this.preferencesTabPage.TabIndex = 4;
            this.preferencesTabPage.Text = "res_userOptions_Tab_Preferences";
            // 
            // readEmailsGroupBox
            // 
            this.readEmailsGroupBox.Controls.Add(this.markReadDelayComboBox);
            this.readEmailsGroupBox.Controls.Add(this.markReadDelayRadioButton);
            this.readEmailsGroupBox.Controls.Add(this.markReadInstantlyRadioButton);
            this.readEmailsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.readEmailsGroupBox.Location = new System.Drawing.Point(2, 173);
            this.readEmailsGroupBox.Name = "readEmailsGroupBox";
            this.readEmailsGroupBox.Size = new System.Drawing.Size(499, 97);
            this.readEmailsGroupBox.TabIndex = 6;
            this.readEmailsGroupBox.TabStop = false;
            this.readEmailsGroupBox.Text = "res_userOptions_ReadEmailsGroup";
            // 
            // markReadDelayComboBox
            // 
            this.markReadDelayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.markReadDelayComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.markReadDelayComboBox.FormattingEnabled = true;
            this.markReadDelayComboBox.Location = new System.Drawing.Point(54, 67);
            this.markReadDelayComboBox.Name = "markReadDelayComboBox";
            this.markReadDelayComboBox.Size = new System.Drawing.Size(79, 21);
            this.markReadDelayComboBox.TabIndex = 1;
            // 
            // markReadDelayRadioButton
            // 
            this.markReadDelayRadioButton.AutoSize = true;
            this.markReadDelayRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.markReadDelayRadioButton.Location = new System.Drawing.Point(15, 43);
            this.markReadDelayRadioButton.Name = "markReadDelayRadioButton";
            this.markReadDelayRadioButton.Size = new System.Drawing.Size(215, 18);
            this.markReadDelayRadioButton.TabIndex = 0;
            this.markReadDelayRadioButton.TabStop = true;
            this.markReadDelayRadioButton.Text = "res_userOptions_MarkEmailReadDelay";
            this.markReadDelayRadioButton.UseVisualStyleBackColor = true;
            this.markReadDelayRadioButton.CheckedChanged += new System.EventHandler(this.markReadDelayRadioButton_CheckedChanged);
            // 
            // markReadInstantlyRadioButton
            // 
            this.markReadInstantlyRadioButton.AutoSize = true;
            this.markReadInstantlyRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.markReadInstantlyRadioButton.Location = new System.Drawing.Point(15, 19);
            this.markReadInstantlyRadioButton.Name = "markReadInstantlyRadioButton";
            this.markReadInstantlyRadioButton.Size = new System.Drawing.Size(227, 18);
            this.markReadInstantlyRadioButton.TabIndex = 0;
            this.markReadInstantlyRadioButton.TabStop = true;
            this.markReadInstantlyRadioButton.Text = "res_userOptions_MarkEmailReadInstantly";
            this.markReadInstantlyRadioButton.UseVisualStyleBackColor = true;
            this.markReadInstantlyRadioButton.CheckedChanged += new System.EventHandler(this.markReadInstantlyRadioButton_CheckedChanged);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.label3);
            this.groupBox12.Controls.Add(this.doubleClickActionComboBox);
            this.groupBox12.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox12.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox12.Location = new System.Drawing.Point(2, 102);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(499, 71);
            this.groupBox12.TabIndex = 4;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "res_userOptions_DoubleClickGroup";
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(5, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(488, 18);
            this.label3.TabIndex = 3;
            this.label3.Text = "res_userOptions_DoubleClickAction";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // doubleClickActionComboBox
            // 
            this.doubleClickActionComboBox.DataTableSource = null;
            this.doubleClickActionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.doubleClickActionComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.doubleClickActionComboBox.FormattingEnabled = true;
            this.doubleClickActionComboBox.Location = new System.Drawing.Point(54, 41);
            this.doubleClickActionComboBox.Name = "doubleClickActionComboBox";
            this.doubleClickActionComboBox.Size = new System.Drawing.Size(152, 21);
            this.doubleClickActionComboBox.TabIndex = 2;
            this.doubleClickActionComboBox.SelectedIndexChanged += new System.EventHandler(this.userSettings_Changed);
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.showCommentsDescendingCheckBox);
            this.groupBox13.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox13.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox13.Location = new System.Drawing.Point(2, 52);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(499, 50);
            this.groupBox13.TabIndex = 5;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "res_userOptions_CommentsGroup";
            // 
            // showCommentsDescendingCheckBox
            // 
            this.showCommentsDescendingCheckBox.AutoSize = true;
            this.showCommentsDescendingCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.showCommentsDescendingCheckBox.Location = new System.Drawing.Point(15, 19);
            this.showCommentsDescendingCheckBox.Name = "showCommentsDescendingCheckBox";
            this.showCommentsDescendingCheckBox.Size = new System.Drawing.Size(246, 18);
            this.showCommentsDescendingCheckBox.TabIndex = 0;
            this.showCommentsDescendingCheckBox.Text = "res_userOptions_CommentsDescendingOrder";
            this.showCommentsDescendingCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.showHistoryDescendingCheckBox);
            this.groupBox11.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox11.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox11.Location = new System.Drawing.Point(2, 2);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(499, 50);
            this.groupBox11.TabIndex = 1;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "res_userOptions_HistoryGroup";
            // 
            // showHistoryDescendingCheckBox
            // 
            this.showHistoryDescendingCheckBox.AutoSize = true;
            this.showHistoryDescendingCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.showHistoryDescendingCheckBox.Location = new System.Drawing.Point(15, 19);
            this.showHistoryDescendingCheckBox.Name = "showHistoryDescendingCheckBox";
            this.showHistoryDescendingCheckBox.Size = new System.Drawing.Size(229, 18);
            this.showHistoryDescendingCheckBox.TabIndex = 0;
            this.showHistoryDescendingCheckBox.Text = "res_userOptions_HistoryDescendingOrder";
            this.showHistoryDescendingCheckBox.UseVisualStyleBackColor = true;
            this.showHistoryDescendingCheckBox.CheckedChanged += new System.EventHandler(this.userSettings_Changed);
            // 
            // signatureTabPage
            // 
            this.signatureTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.signatureTabPage.Controls.Add(this.groupBox8);
            this.signatureTabPage.Location = new System.Drawing.Point(4, 22);
            this.signatureTabPage.Name = "signatureTabPage";
            this.signatureTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.signatureTabPage.Size = new System.Drawing.Size(507, 378);
            this.signatureTabPage.TabIndex = 5;
            this.signatureTabPage.Text = "res_userOptions_Tab_EmailSignature";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.axoHTMLEdit);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox8.Location = new System.Drawing.Point(2, 2);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(499, 370);
            this.groupBox8.TabIndex = 0;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "res_userOptions_EmailSignature_Group";
            // 
            // axoHTMLEdit
            // 
            this.axoHTMLEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axoHTMLEdit.HTML = "<DIV>&nbsp;</DIV>";
            this.axoHTMLEdit.Location = new System.Drawing.Point(3, 16);
            this.axoHTMLEdit.Name = "axoHTMLEdit";
            this.axoHTMLEdit.ReadOnly = false;
            this.axoHTMLEdit.ShowEditHtmlButton = false;
            this.axoHTMLEdit.ShowImageLinks = false;
            this.axoHTMLEdit.ShowProjectLinks = false;
            this.axoHTMLEdit.Size = new System.Drawing.Size(493, 351);
            this.axoHTMLEdit.TabIndex = 0;
            // 
            // multiEditFieldsTabPage
            // 
            this.multiEditFieldsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.multiEditFieldsTabPage.Controls.Add(this.groupBox9);
            this.multiEditFieldsTabPage.Location = new System.Drawing.Point(4, 22);
            this.multiEditFieldsTabPage.Name = "multiEditFieldsTabPage";
            this.multiEditFieldsTabPage.Size = new System.Drawing.Size(507, 378);
            this.multiEditFieldsTabPage.TabIndex = 6;
            this.multiEditFieldsTabPage.Text = "res_userOptions_Tab_MultiEditFields";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.groupBox10);
            this.groupBox9.Controls.Add(this.multiEditFieldsTreeView);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox9.Location = new System.Drawing.Point(0, 0);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(503, 374);
            this.groupBox9.TabIndex = 0;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "res_userOptions_Tab_MultiEditFields";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.multiEditFieldsCheckedListBox);
            this.groupBox10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox10.Location = new System.Drawing.Point(124, 16);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(376, 355);
            this.groupBox10.TabIndex = 2;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "res_userOptions_Group_MultiEditFields";
            // 
            // multiEditFieldsCheckedListBox
            // 
            this.multiEditFieldsCheckedListBox.CheckOnClick = true;
            this.multiEditFieldsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multiEditFieldsCheckedListBox.FormattingEnabled = true;
            this.multiEditFieldsCheckedListBox.IntegralHeight = false;
            this.multiEditFieldsCheckedListBox.Location = new System.Drawing.Point(3, 16);
            this.multiEditFieldsCheckedListBox.Name = "multiEditFieldsCheckedListBox";
            this.multiEditFieldsCheckedListBox.Size = new System.Drawing.Size(370, 336);
            this.multiEditFieldsCheckedListBox.TabIndex = 1;
            this.multiEditFieldsCheckedListBox.SelectedIndexChanged += new System.EventHandler(this.userSettings_Changed);
            // 
            // multiEditFieldsTreeView
            // 
            this.multiEditFieldsTreeView.Dock = System.Windows.Forms.DockStyle.Left;
            this.multiEditFieldsTreeView.HideSelection = false;
            this.multiEditFieldsTreeView.Location = new System.Drawing.Point(3, 16);
            this.multiEditFieldsTreeView.Name = "multiEditFieldsTreeView";
            this.multiEditFieldsTreeView.Size = new System.Drawing.Size(121, 355);
            this.multiEditFieldsTreeView.TabIndex = 0;
            this.multiEditFieldsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.multiEditFieldsTreeView_AfterSelect);
            // 
            // mainFontDialog
            // 
            this.mainFontDialog.FontMustExist = true;
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.cancelButton);
            this.buttonsPanel.Controls.Add(this.okButton);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonsPanel.Location = new System.Drawing.Point(0, 404);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(515, 30);
            this.buttonsPanel.TabIndex = 3;
            // 
            // UserOptionsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(515, 434);
            this.Controls.Add(this.optionsTabControl);
            this.Controls.Add(this.buttonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserOptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "res_userOptions_Title";
            this.groupBox3.ResumeLayout(false);
            this.optionsTabControl.ResumeLayout(false);
            this.personalSettingsTabPage.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.releaseGroupBox.ResumeLayout(false);
            this.appearanceTabPage.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.fontsTableLayoutPanel.ResumeLayout(false);
            this.categoryTypesTabPage.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.preferencesTabPage.ResumeLayout(false);
            this.readEmailsGroupBox.ResumeLayout(false);
            this.readEmailsGroupBox.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.signatureTabPage.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.multiEditFieldsTabPage.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Methods

		/// <summary>
		/// Fills every tab from the user and global settings. Setting control values here raises
		/// the change handlers, which is why _isDirty is cleared at the very end.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
            Localize();
			
			_gs = Telrino.OnTime.DataLayer.GlobalSettings.Get();

			// -1 loads the categories without preselecting one.
			RefreshCategoryTypes(-1);

			showInactiveProjectsCheckBox.Checked = _currentUser.Settings.InactiveProjectsVisible;
			showSubprojectItemsCheckBox.Checked = _currentUser.Settings.SubprojectItemsVisible;
			showInactiveReleasesCheckBox.Checked = _currentUser.Settings.InactiveReleasesVisible;
			showSubreleaseItemsCheckBox.Checked = _currentUser.Settings.SubreleaseItemsVisible;
			printHtmlDetailsCheckBox.Checked = _currentUser.Settings.PrintHtmlDetails;
            exportHtmlDetailsCheckBox.Checked = _currentUser.Settings.ExportHtmlDetails;
			saveSettingsCheckBox.Checked = _currentUser.Settings.SaveSearchSettingsOnExit;

			// Without the feature, the release group is hidden, but its check boxes are still
			// loaded and later saved with the same values.
			if (!_currentUser.Permissions.HasFeatureAccess(DataLayer.SecuredFeatures.CodeRelease_Enhancement))
			{
				releaseGroupBox.Visible = false;
			}

			// Each hidden item type loses its three controls and gets a zero row height, which
			// collapses the row. RowStyles indexes match the table rows: 0 project, 1 defect, 2
			// feature, 3 task, 4 incident. The font is still loaded and saved.
			if (!_gs.MainTabSettings.ShowIncidentsTab)
			{
				fontsTableLayoutPanel.Controls.Remove(incidentFontLabel);
				fontsTableLayoutPanel.Controls.Remove(incidentListFontLabel);
				fontsTableLayoutPanel.Controls.Remove(changeIncidentFontButton);
				fontsTableLayoutPanel.RowStyles[4].Height = 0;
			}

			if (!_gs.MainTabSettings.ShowTasksTab)
			{
				fontsTableLayoutPanel.Controls.Remove(taskFontLabel);
				fontsTableLayoutPanel.Controls.Remove(taskListFontLabel);
				fontsTableLayoutPanel.Controls.Remove(changeTaskFontButton);
				fontsTableLayoutPanel.RowStyles[3].Height = 0;

				// Checked first because RefreshCategoryTypes may already have removed this page
				// when the user owns no categories.
				if (optionsTabControl.TabPages.Contains(categoryTypesTabPage))
				{
					optionsTabControl.TabPages.Remove(categoryTypesTabPage); 
				}
			}

			if (!_gs.MainTabSettings.ShowFeaturesTab)
			{
				fontsTableLayoutPanel.Controls.Remove(featureFontLabel);
				fontsTableLayoutPanel.Controls.Remove(featureListFontLabel);
				fontsTableLayoutPanel.Controls.Remove(changeFeatureFontButton);
				fontsTableLayoutPanel.RowStyles[2].Height = 0;
			}

			if (!_gs.MainTabSettings.ShowDefectsTab)
			{
				fontsTableLayoutPanel.Controls.Remove(defectFontLabel);
				fontsTableLayoutPanel.Controls.Remove(defectListFontLabel);
				fontsTableLayoutPanel.Controls.Remove(changeDefectFontButton);
				fontsTableLayoutPanel.RowStyles[1].Height = 0;
			}

			// All five fonts are parsed even for hidden rows, so the font labels and the save step
			// can use them.
			projectTreeFont = Utils.StringToFont(_currentUser.Settings.AppearanceSettings.ProjectTreeFont);
			defectListFont = Utils.StringToFont(_currentUser.Settings.AppearanceSettings.DefectListFont);
			featureListFont = Utils.StringToFont(_currentUser.Settings.AppearanceSettings.FeatureListFont);
			taskListFont = Utils.StringToFont(_currentUser.Settings.AppearanceSettings.TaskListFont);
			incidentListFont = Utils.StringToFont(_currentUser.Settings.AppearanceSettings.IncidentListFont);

			showHistoryDescendingCheckBox.Checked = _currentUser.Settings.ShowHistoryInDescendingOrder;
            showCommentsDescendingCheckBox.Checked = _currentUser.Settings.ShowCommentsInDescendingOrder;

			// Label shows the font name and its point size, for example "Tahoma, 8.25".
			projectTreeFontLabel.Text = projectTreeFont.Name + ", " + projectTreeFont.SizeInPoints.ToString();
			defectListFontLabel.Text = defectListFont.Name + ", " + defectListFont.SizeInPoints.ToString();
			featureListFontLabel.Text = featureListFont.Name + ", " + featureListFont.SizeInPoints.ToString();
			taskListFontLabel.Text = taskListFont.Name + ", " + taskListFont.SizeInPoints.ToString();
			incidentListFontLabel.Text = incidentListFont.Name + ", " + incidentListFont.SizeInPoints.ToString();

			axoHTMLEdit.HTML = _currentUser.Settings.EmailSignature;
			// Taken from the editor after assignment, not from the setting, so that any change the
			// editor makes on load does not count as an edit.
			_originalSignature = axoHTMLEdit.HTML;

			// Adds ten items with Id 1 to 10, so index = Id - 1. Item 1 uses the singular
			// resource, and the others format the plural resource with their number, for example
			// "… 3 …".
			for (int i = 1; i <= 10; i++)
			{
				string text = (i == 1 ? _rm.GetString("userOptions_MarkEmailReadDelayCombo_Single") : string.Format(_rm.GetString("userOptions_MarkEmailReadDelayCombo_Plural"), i));
				markReadDelayComboBox.Items.Add(new ComboBoxItem(i, text));
			}
            // When the stored type matches neither value, both radio buttons stay unchecked, and
            // okButton_Click then saves Instantly.
            markReadDelayRadioButton.Checked = (_currentUser.Settings.WindowSettings.ReadEmailSettings.ReadEmailType == Telrino.OnTime.Settings.ReadEmailTypes.DelayedAmount);
			markReadInstantlyRadioButton.Checked = (_currentUser.Settings.WindowSettings.ReadEmailSettings.ReadEmailType == Telrino.OnTime.Settings.ReadEmailTypes.Instantly);

			// A stored delay of 0 selects index 4, the item with Id 5. Otherwise a delay of 3
			// selects index 2, which is Id 3.
			if (_currentUser.Settings.WindowSettings.ReadEmailSettings.ReadEmailDelay == 0)
				markReadDelayComboBox.SelectedIndex = 4;
			else
				markReadDelayComboBox.SelectedIndex = _currentUser.Settings.WindowSettings.ReadEmailSettings.ReadEmailDelay - 1;

			LoadCultureInfo();
			LoadDoubleClickAction();

			// Windows-authenticated users cannot change a password here, so the button is
			// disabled.
			if (_currentUser.UseWindowsAuth)
			{
				changePasswordButton.Enabled = false;
			}

			// Adding the nodes and selecting the first one raises AfterSelect, which builds the
			// first field list.
			CreateTreeNodes();

			// Clears the flag set by the CheckedChanged and SelectedIndexChanged events that the
			// assignments above raised.
			_isDirty = false;
		}

		private void Localize()
		{
            OnTimeApplication.LocalizeControl(this);
        }

		/// <summary>
		/// Binds the user's category types whose OwnerId is not 0 to the list box. When there are
		/// none, the tab is removed and the method returns before any selection or button update. A
		/// selectedCategoryId of 0 or more is reselected after the binding.
		/// </summary>
		void RefreshCategoryTypes(int selectedCategoryId)
		{
            using (DataSet ds = new DataLayer.CategoryTypes().GetByOwnerId(_currentUser.UserId))
            {
                DataView dv = new DataView(ds.Tables[0], "OwnerId <> 0", "", DataViewRowState.CurrentRows);
                if (dv.Count == 0)
                {
                    optionsTabControl.TabPages.Remove(categoryTypesTabPage);
                    return;
                }

                // Display and value members are set before DataSource so the binding uses Name for
                // text and CategoryTypeId for SelectedValue.
                categoryListBox.DisplayMember = "Name";
                categoryListBox.ValueMember = "CategoryTypeId";
                categoryListBox.DataSource = dv;
            }
			if (selectedCategoryId >= 0)
				categoryListBox.SelectedValue = selectedCategoryId;

			RefreshCategoryButtons();
		}

		/// <summary>
		/// Edit and Delete are enabled only while a category is selected, since both read
		/// SelectedValue.
		/// </summary>
		void RefreshCategoryButtons()
		{
			editCategoryButton.Enabled = false;
			deleteCategoryButton.Enabled = false;
			if (categoryListBox.SelectedIndex >= 0)
			{
				editCategoryButton.Enabled = true;
				deleteCategoryButton.Enabled = true;
			}
		}

		/// <summary>
		/// Lists the default-culture entry and then each installed culture, and selects the user's
		/// stored culture when it is found. Items are CultureInfo objects, whose ToString gives the
		/// culture name that okButton_Click stores.
		/// </summary>
		void LoadCultureInfo()
		{
			cultureComboBox.Items.Clear();

			cultureComboBox.Items.Add(_rm.GetString("userOptions_DefaultCulture"));

			CultureInfo userCulture = null;
			CultureInfo[] installedCultures = Utils.GetInstalledLanguages(true, false /* only want cultures that OnTime is localized to */);
			if (installedCultures != null)
			{
				cultureComboBox.DisplayMember = "DisplayName";
				cultureComboBox.ValueMember = "Name";
				foreach (CultureInfo ci in installedCultures)
				{
					cultureComboBox.Items.Add(ci);
					if (ci.Name == _currentUser.Settings.CultureInfo)
					{
						userCulture = ci;
					}
				}
			}

			// An empty stored culture, or one that is not installed, selects index 0.
			if (userCulture == null || _currentUser.Settings.CultureInfo.Length == 0)
			{
				cultureComboBox.SelectedIndex = 0;
			}
			else
			{
				// IndexOf finds the same CultureInfo instance that was added in the loop.
				cultureComboBox.SelectedIndex = cultureComboBox.Items.IndexOf(userCulture);
			}
		}

		/// <summary>
		/// Fills the combo box from the DoubleClickAction enum and selects the item whose integer
		/// value equals the stored action.
		/// </summary>
		void LoadDoubleClickAction()
		{
			UIUtils.FillComboFromEnum(doubleClickActionComboBox, typeof(DoubleClickAction), _rm);
			doubleClickActionComboBox.SelectItemByValue((int)_currentUser.Settings.DoubleClickAction);
		}

		/// <summary>
		/// Adds one tree node per visible item type, in the order defect, feature, task, incident.
		/// The node text comes from a resource with the item-type replacement strings applied, and
		/// Tag holds the ItemTypes value that AfterSelect casts back.
		/// </summary>
		void CreateTreeNodes()
		{
            TreeNode tn;

			if (_gs.MainTabSettings.ShowDefectsTab)
			{
				var text = Telrino.Common.Utilities.Utils.GetResourceString(_rm, "userOptions_DefectMultiEditFields_Node", _gs.ItemTypeReplacementStrings);
				tn = new TreeNode(text); 
				
				tn.Tag = ItemTypes.Defect;
				multiEditFieldsTreeView.Nodes.Add(tn);
			}

			if (_gs.MainTabSettings.ShowFeaturesTab)
			{
				var text = Telrino.Common.Utilities.Utils.GetResourceString(_rm, "userOptions_FeatureMultiEditFields_Node", _gs.ItemTypeReplacementStrings);
				tn = new TreeNode(text); 
				
				tn.Tag = ItemTypes.Feature;
				multiEditFieldsTreeView.Nodes.Add(tn);
			}

			if (_gs.MainTabSettings.ShowTasksTab)
			{
				var text = Telrino.Common.Utilities.Utils.GetResourceString(_rm, "userOptions_TaskMultiEditFields_Node", _gs.ItemTypeReplacementStrings);
				tn = new TreeNode(text); 
				
				tn.Tag = ItemTypes.Task;
				multiEditFieldsTreeView.Nodes.Add(tn); 
			}

			if (_gs.MainTabSettings.ShowIncidentsTab)
			{
				var text = Telrino.Common.Utilities.Utils.GetResourceString(_rm, "userOptions_IncidentMultiEditFields_Node", _gs.ItemTypeReplacementStrings);
				tn = new TreeNode(text); 
				
				tn.Tag = ItemTypes.Incident;
				multiEditFieldsTreeView.Nodes.Add(tn);
			}

			// Selecting the node raises AfterSelect; with no visible types, the checklist stays
			// empty.
			if (multiEditFieldsTreeView.Nodes.Count > 0)
				multiEditFieldsTreeView.SelectedNode = multiEditFieldsTreeView.Nodes[0];
		}

		#endregion

		#region Events Overridden

		/// <summary>
		/// Asks for confirmation only when something changed and the dialog is not closing through
		/// save. Answering No cancels the close and skips base.OnClosing, so the Closing event is
		/// not raised.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (IsDirty() && DialogResult != DialogResult.OK && 
				MessageBox.Show(_rm.GetString("cancel_ConfirmMessage"), _rm.GetString("cancel_ConfirmHeader"), MessageBoxButtons.YesNo) == DialogResult.No)
			{
				e.Cancel = true;
			}
			else
				base.OnClosing(e);
		}

		/// <summary>
		/// Dirty when a handler set the flag or when the editor's HTML no longer equals the loaded
		/// signature.
		/// </summary>
		private bool IsDirty()
		{
			if (_isDirty)
				return true;

			return !_originalSignature.Equals(axoHTMLEdit.HTML);
		}

		#endregion

		#region Events

		/// <summary>
		/// Setting the result before Close means OnClosing still asks for confirmation if something
		/// changed.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Copies every control and working value into the user's settings, saves the multi-edit
		/// choices and stores the user. DialogResult is set to OK before Close so OnClosing does
		/// not ask for confirmation.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			_currentUser.Settings.InactiveProjectsVisible = showInactiveProjectsCheckBox.Checked;
			_currentUser.Settings.SubprojectItemsVisible = showSubprojectItemsCheckBox.Checked;
			_currentUser.Settings.InactiveReleasesVisible = showInactiveReleasesCheckBox.Checked;
			_currentUser.Settings.SubreleaseItemsVisible = showSubreleaseItemsCheckBox.Checked;
			_currentUser.Settings.PrintHtmlDetails = printHtmlDetailsCheckBox.Checked;
            _currentUser.Settings.ExportHtmlDetails = exportHtmlDetailsCheckBox.Checked;
			_currentUser.Settings.SaveSearchSettingsOnExit = saveSettingsCheckBox.Checked;

			_currentUser.Settings.AppearanceSettings.ProjectTreeFont = Utils.FontToString(projectTreeFont);
			_currentUser.Settings.AppearanceSettings.DefectListFont = Utils.FontToString(defectListFont);
			_currentUser.Settings.AppearanceSettings.FeatureListFont = Utils.FontToString(featureListFont);
			_currentUser.Settings.AppearanceSettings.TaskListFont = Utils.FontToString(taskListFont);
			_currentUser.Settings.AppearanceSettings.IncidentListFont = Utils.FontToString(incidentListFont);
			// GetSelectedItemValue returns the enum integer stored by FillComboFromEnum, which is
			// cast back here.
			_currentUser.Settings.DoubleClickAction = (DoubleClickAction)doubleClickActionComboBox.GetSelectedItemValue();

			_currentUser.Settings.ShowHistoryInDescendingOrder = showHistoryDescendingCheckBox.Checked;
            _currentUser.Settings.ShowCommentsInDescendingOrder = showCommentsDescendingCheckBox.Checked;
			
			_currentUser.Settings.EmailSignature = axoHTMLEdit.HTML;
			// A delayed type stores the selected item's Id (1 to 10); otherwise the delay is
			// stored as 0.
			if (markReadDelayRadioButton.Checked)
			{
				_currentUser.Settings.WindowSettings.ReadEmailSettings.ReadEmailType = Telrino.OnTime.Settings.ReadEmailTypes.DelayedAmount;
				_currentUser.Settings.WindowSettings.ReadEmailSettings.ReadEmailDelay = ((ComboBoxItem)markReadDelayComboBox.SelectedItem).Id;
			}
			else
			{
				_currentUser.Settings.WindowSettings.ReadEmailSettings.ReadEmailType = Telrino.OnTime.Settings.ReadEmailTypes.Instantly;
				_currentUser.Settings.WindowSettings.ReadEmailSettings.ReadEmailDelay = 0;
			}

			// Index 0 stores an empty string, meaning the default culture; any other item stores
			// its culture name.
			if (cultureComboBox.SelectedIndex > 0)
			{
				_currentUser.Settings.CultureInfo = cultureComboBox.SelectedItem.ToString();
			}
			else
			{
				_currentUser.Settings.CultureInfo = String.Empty;
			}

			// Writes the visible checklist into its cached list first, so SaveMultiEditFields
			// reads the current checks for the type on screen.
			SaveMultiEditChanges();
			SaveMultiEditFields(ItemTypes.Defect);
			SaveMultiEditFields(ItemTypes.Feature);
			SaveMultiEditFields(ItemTypes.Task);
			SaveMultiEditFields(ItemTypes.Incident);

			// Stores the updated user; everything above only changed the object in memory.
			new DataLayer.Users().UpdateUser(_currentUser);
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void changePasswordButton_Click(object sender, EventArgs e)
		{
			using (ChangePasswordForm cpForm = new ChangePasswordForm())
			{
				cpForm.ShowDialog(this);
			}
		}

		/// <summary>
		/// For a cached item type, checked fields lose their hidden entry and unchecked fields gain
		/// one. Types that were never viewed have no cache entry and are skipped.
		/// </summary>
		void SaveMultiEditFields(ItemTypes itemType)
		{
			List<MultiEditFieldEx> fields = null;
			if (_multiEditFields.TryGetValue(itemType, out fields))
			{
				foreach (MultiEditFieldEx mef in fields)
				{
					if (mef.IsChecked)
						_currentUser.Settings.RemoveHiddenMultiEditField(itemType, mef.Name);
					else
						_currentUser.Settings.SetHiddenMultiEditField(itemType, mef.Name);
				}
			}
		}

		/// <summary>
		/// Copies check states from the list box into the current type's cached list by index. This
		/// relies on the list box items matching that list one for one, as AfterSelect fills them.
		/// Returns when the current type has no cache entry.
		/// </summary>
		void SaveMultiEditChanges()
		{
			List<MultiEditFieldEx> fields = null;
			if (!_multiEditFields.TryGetValue(_currentItemType, out fields))
				return;

			for (int i = 0; i < multiEditFieldsCheckedListBox.Items.Count; i++)
			{
				if (multiEditFieldsCheckedListBox.CheckedIndices.Contains(i))
					fields[i].IsChecked = true;
				else
					fields[i].IsChecked = false;
			}
		}

		/// <summary>
		/// Saves the checks of the type being left, switches to the node's type, builds that type's
		/// field list on first visit, then fills the checklist from the cache.
		/// </summary>
		private void multiEditFieldsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// On the first selection the checklist is empty, so there is nothing to save.
			if (multiEditFieldsCheckedListBox.Items.Count != 0)
				SaveMultiEditChanges();

			_currentItemType = (ItemTypes)e.Node.Tag;
			
			List<MultiEditFieldEx> fields = null;
			if (!_multiEditFields.TryGetValue(_currentItemType, out fields))
			{
				fields = new List<MultiEditFieldEx>();
				using (DataSet fieldInfo = new DataLayer.Fields().GetByRecordType(DataLayer.Conversion.ToFieldRecordType(_currentItemType)))
				{
					// Walks the global multi-edit definitions for this type. The "CustomFields"
					// entry expands to one row per matching custom field, and every other entry
					// adds itself if the user has access.
					foreach (DataLayer.MultiEditField f in _gs.MultiEditFields[_currentItemType])
					{
						if (f.Name == "CustomFields")
						{
							if (fieldInfo != null && fieldInfo.Tables.Count > 0)
							{
								// Keeps custom fields that match the FieldType and IsMultiSelect
								// filter, sorted by label.
								DataRow[] customFieldRows = fieldInfo.Tables[0].Select("IsCustomField=1 AND ((FieldType=3 AND IsMultiSelect=0) OR FieldType IN (0,1,2,5))", "FieldLabel ASC");
								foreach (DataRow row in customFieldRows)
								{
									string fieldName = row["TableFieldName"].ToString();
									// Each custom field is checked on its own column name with an
									// empty field name.
									if (_currentUser.Permissions.HasMultiEditFieldAccess(_currentItemType, new[] { fieldName }, string.Empty, fieldInfo))
									{
										// A field starts checked when the user has no hidden entry
										// for it.
										bool isChecked = _currentUser.Settings.GetHiddenMultiEditField(_currentItemType, fieldName) == null;
										fields.Add(new MultiEditFieldEx(row["FieldLabel"].ToString(), fieldName, isChecked));
									}
								} 
							}
						}
						else if (_currentUser.Permissions.HasMultiEditFieldAccess(_currentItemType, f.TableFieldNames, f.Name, fieldInfo))
						{
							bool isChecked = _currentUser.Settings.GetHiddenMultiEditField(_currentItemType, f.Name) == null;
							string label = string.Empty;
							// A field backed by one column takes its label from the field table. A
							// label is found only when exactly one row matches, otherwise it stays
							// empty. A field backed by several columns, and Reschedule (one column for
							// defects), uses the resource "multiEdit_" + its name.
							if (f.TableFieldNames.Length == 1 && f.Name != "Reschedule")
							{
								DataRow[] rows = fieldInfo.Tables[0].Select(string.Format("TableFieldName='{0}'", f.TableFieldNames[0]));
								if (rows.Length == 1)
									label = rows[0]["FieldLabel"].ToString();
							}
							else
								label = _rm.GetString("multiEdit_" + f.Name);

							fields.Add(new MultiEditFieldEx(label, f.Name, isChecked));	
						}					
					}
				}

				// Cached so that later visits keep the user's unsaved checks instead of reloading
				// from settings.
				_multiEditFields[_currentItemType] = fields;
			}

			// Rebuilt in the same order as fields, which SaveMultiEditChanges relies on.
			multiEditFieldsCheckedListBox.Items.Clear();
			foreach (MultiEditFieldEx f in fields)
			{
				multiEditFieldsCheckedListBox.Items.Add(f.DisplayName, f.IsChecked);
			}
		}

		/// <summary>
		/// Seeds the dialog from the saved setting, not from the working font, so a second change
		/// in one session starts from the saved font. Only OK replaces the working font, updates
		/// its label and marks the form dirty.
		/// </summary>
		private void changeProjectFontButton_Click(object sender, System.EventArgs e)
		{
			mainFontDialog.Font = Utils.StringToFont(_currentUser.Settings.AppearanceSettings.ProjectTreeFont);

			if (mainFontDialog.ShowDialog() == DialogResult.OK)
			{
				projectTreeFont = mainFontDialog.Font;
				projectTreeFontLabel.Text = projectTreeFont.Name + ", " + projectTreeFont.SizeInPoints.ToString();
				_isDirty = true;
			}
		}

		/// <summary>
		/// Same steps as the project font, for the defect list font.
		/// </summary>
		private void changeDefectFontButton_Click(object sender, System.EventArgs e)
		{
			mainFontDialog.Font = Utils.StringToFont(_currentUser.Settings.AppearanceSettings.DefectListFont);

			if (mainFontDialog.ShowDialog() == DialogResult.OK)
			{
				defectListFont = mainFontDialog.Font;
				defectListFontLabel.Text = defectListFont.Name + ", " + defectListFont.SizeInPoints.ToString();
				_isDirty = true;
			}
		}

		/// <summary>
		/// Same steps as the project font, for the feature list font.
		/// </summary>
		private void changeFeatureFontButton_Click(object sender, System.EventArgs e)
		{
			mainFontDialog.Font = Utils.StringToFont(_currentUser.Settings.AppearanceSettings.FeatureListFont);

			if (mainFontDialog.ShowDialog() == DialogResult.OK)
			{
				featureListFont = mainFontDialog.Font;
				featureListFontLabel.Text = featureListFont.Name + ", " + featureListFont.SizeInPoints.ToString();
				_isDirty = true;
			}
		}

		/// <summary>
		/// Same steps as the project font, for the task list font.
		/// </summary>
		private void changeTaskFontButton_Click(object sender, System.EventArgs e)
		{
			mainFontDialog.Font = Utils.StringToFont(_currentUser.Settings.AppearanceSettings.TaskListFont);

			if (mainFontDialog.ShowDialog() == DialogResult.OK)
			{
				taskListFont = mainFontDialog.Font;
				taskListFontLabel.Text = taskListFont.Name + ", " + taskListFont.SizeInPoints.ToString();
				_isDirty = true;
			}
		}

		/// <summary>
		/// Same steps as the project font, for the incident list font.
		/// </summary>
		private void changeIncidentFontButton_Click(object sender, System.EventArgs e)
		{
			mainFontDialog.Font = Utils.StringToFont(_currentUser.Settings.AppearanceSettings.IncidentListFont);

			if (mainFontDialog.ShowDialog() == DialogResult.OK)
			{
				incidentListFont = mainFontDialog.Font;
				incidentListFontLabel.Text = incidentListFont.Name + ", " + incidentListFont.SizeInPoints.ToString();
				_isDirty = true;
			}
		}

		/// <summary>
		/// Loads the selected category and lets InputBox write the new name straight into
		/// categoryType.Name through the out argument. On OK it stores the category at once and
		/// rebinds with the same category selected.
		/// </summary>
		private void editCategoryButton_Click(object sender, EventArgs e)
		{
			DataLayer.CategoryTypes categoryTypes = new Telrino.OnTime.DataLayer.CategoryTypes();
			DataLayer.CategoryType categoryType = categoryTypes.GetByCategoryTypeId((int)categoryListBox.SelectedValue);

			if (UIUtils.InputBox(_rm.GetString("manageListTypes_EditCategory"),
				_rm.GetString("manageListTypes_EditCategory"),
				_rm.GetString("manageListTypes_EnterCategoryName"),
				categoryType.Name, out categoryType.Name, "res_ok_Button", "res_cancel_Button") == DialogResult.OK)
			{
				categoryTypes.UpdateCategoryType(categoryType);
				RefreshCategoryTypes(categoryType.CategoryTypeId);
			}
		}

		/// <summary>
		/// Confirms with the selected item's text, deletes the category at once and rebinds without
		/// a selection. When the last one is deleted, RefreshCategoryTypes removes the tab.
		/// </summary>
		private void deleteCategoryButton_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(
				string.Format(_rm.GetString("manageListTypes_ConfirmDelete_Category"), categoryListBox.Text),
				_rm.GetString("manageListTypes_ConfirmDelete"),
				MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				DataLayer.CategoryTypes categoryTypes = new Telrino.OnTime.DataLayer.CategoryTypes();
				categoryTypes.Delete((int)categoryListBox.SelectedValue);
				RefreshCategoryTypes(-1);
			}
		}

		private void categoryListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RefreshCategoryButtons();
		}

		/// <summary>
		/// After confirmation, sets seven pane heights of the main window to 500, stores the user
		/// at once and raises SplitterSettingsReset. It also marks the form dirty, so cancelling
		/// afterwards still asks for confirmation.
		/// </summary>
		private void resetSplitterPositionButton_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(_rm.GetString("userOptions_ResetSplitter_Message"), _rm.GetString("userOptions_ResetSplitter_Message_Header"), MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				_currentUser.Settings.WindowSettings.MainWindow.DefectsListViewHeight 	= 500;
				_currentUser.Settings.WindowSettings.MainWindow.FeaturesListViewHeight 	= 500;
				_currentUser.Settings.WindowSettings.MainWindow.TasksListViewHeight 		= 500;
				_currentUser.Settings.WindowSettings.MainWindow.IncidentsListViewHeight 	= 500;
				_currentUser.Settings.WindowSettings.MainWindow.ProjectWikiHeight = 500;
				_currentUser.Settings.WindowSettings.MainWindow.AuditTrailsListViewHeight = 500;
                _currentUser.Settings.WindowSettings.MainWindow.EmailsListViewHeight = 500;

				Telrino.OnTime.DataLayer.Users users = new Telrino.OnTime.DataLayer.Users();
				users.UpdateUser(_currentUser);

				// tell the main form to reset
				if (SplitterSettingsReset != null) SplitterSettingsReset();

				_isDirty = true;
			}
		}

		/// <summary>
		/// Shared by the check boxes and combo boxes wired in InitializeComponent; any change marks
		/// the form dirty.
		/// </summary>
		private void userSettings_Changed(object sender, EventArgs e)
		{
			_isDirty = true;
		}

		/// <summary>
		/// Both radio handlers apply the same rule, because checking either one fires both events:
		/// the delay box is enabled only while delayed marking is chosen.
		/// </summary>
		private void markReadInstantlyRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			markReadDelayComboBox.Enabled = markReadDelayRadioButton.Checked;
		}

		private void markReadDelayRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			markReadDelayComboBox.Enabled = markReadDelayRadioButton.Checked;
		}

		#endregion
    }
}
