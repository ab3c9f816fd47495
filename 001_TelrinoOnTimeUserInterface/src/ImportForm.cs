/*
 * A two-tab wizard dialog reads a delimited text file into a DataSet and maps its columns, along
 * with default values, onto the database fields of defects, features or tasks. It then hands the
 * data and the mappings to ImportHandler. On the first tab, any change to the path, delimiter,
 * surround character or header option reparses the whole file into _data and refreshes the preview
 * and the list of file columns. On the second tab, row i of fieldMapListView matches entry i of
 * _fields.Mappings: a click opens an editor control over a cell, and EndListEdit writes its value
 * back into both the row and the mapping. Lookup DataSets loaded once at Load feed the editor
 * combos and the handler, and templates save or restore the mappings together with the item type.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using System.Text;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.Common.Utilities;

namespace Telrino.OnTime.UserInterface
{
	public class ImportForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.TextBox filePathTextBox;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox delimitTextBox;
		private System.Windows.Forms.ListView previewListView;
		private System.Windows.Forms.CheckBox firstRowHeaderCheckBox;
		private System.Windows.Forms.TextBox surroundTextBox;
		private System.Windows.Forms.ColumnHeader columnField;
		private System.Windows.Forms.ColumnHeader columnDefault;
		private System.Windows.Forms.ColumnHeader columnFile;
		private System.Windows.Forms.TabControl importTabControl;
		private System.Windows.Forms.TextBox valueTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox fileFieldsComboBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.GroupBox importProgressGroupBox;
		private System.Windows.Forms.Label importProgressLabel;
		private System.Windows.Forms.ProgressBar importProgressBar;
		private System.Windows.Forms.RadioButton importDefectsRadioButton;
		private System.Windows.Forms.RadioButton importFeaturesRadioButton;
		private System.Windows.Forms.Label progressMessageLabel;
		private System.Windows.Forms.Button loadTemplateButton;
		private System.Windows.Forms.Button saveTemplateButton;
		private System.Windows.Forms.Button deleteTemplateButton;
		private System.Windows.Forms.TextBox templateNameTextBox;
		private Telrino.WinControls.DataComboBox valueComboBox;
		private Telrino.WinControls.DataComboBox templateComboBox;
		private Telrino.WinControls.AxoGroupBox previewGroupBox;
		private Telrino.WinControls.AxoGroupBox fileFormatGroupBox;
		private Telrino.WinControls.AxoGroupBox fileGroupBox;
		private Telrino.WinControls.AxoGroupBox templateGroupBox;
		private System.Windows.Forms.RadioButton importTasksRadioButton;
		private Telrino.WinControls.AxoListView fieldMapListView;
		private System.ComponentModel.Container components = null;

		private User _currentUser = null;
		/// <summary>
		/// Each flag is set only after a successful import of that type, is never reset, and is
		/// read by callers through the properties below.
		/// </summary>
		private bool _defectsImported = false;
		private bool _featuresImported = false;
		private bool _tasksImported = false;

		private System.Resources.ResourceManager _rm = null;

		/// <summary>
		/// Parsed file contents; null while the path is empty or after a parse error, which keeps
		/// the Import button disabled.
		/// </summary>
		private DataSet _data = null;
		/// <summary>
		/// Mappings for the selected item type; the list view rows are built from it in the same
		/// order, so a row index is also a mapping index.
		/// </summary>
		private FieldMappings _fields = null;
		/// <summary>
		/// Row whose cell editor is open; null means no edit is in progress, and EndListEdit then
		/// does nothing.
		/// </summary>
		private ListViewItem _editedItem = null;
		/// <summary>
		/// True when the open editor is on the Default Value column, false when it is on the File
		/// Field column.
		/// </summary>
		private bool _editingDefault = true;

		/// <summary>
		/// Loaded once by LoadDataSets; the editor combos and ImportHandler share these same
		/// instances.
		/// </summary>
		private DataSet _projects = null;
		private DataSet _users = null;
		private DataSet _statusTypes = null;
		private DataSet _priorityTypes = null;
		private DataSet _severityTypes = null;
		private DataSet _categoryTypes = null;
		private DataSet _unitTypes = null;

		public ImportForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_rm = Utils.GetResourceManager();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImportForm));
			this.importTabControl = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.previewGroupBox = new Telrino.WinControls.AxoGroupBox();
			this.previewListView = new System.Windows.Forms.ListView();
			this.fileFormatGroupBox = new Telrino.WinControls.AxoGroupBox();
			this.delimitTextBox = new System.Windows.Forms.TextBox();
			this.firstRowHeaderCheckBox = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.surroundTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.fileGroupBox = new Telrino.WinControls.AxoGroupBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.filePathTextBox = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.templateGroupBox = new Telrino.WinControls.AxoGroupBox();
			this.templateNameTextBox = new System.Windows.Forms.TextBox();
			this.loadTemplateButton = new System.Windows.Forms.Button();
			this.templateComboBox = new Telrino.WinControls.DataComboBox();
			this.saveTemplateButton = new System.Windows.Forms.Button();
			this.deleteTemplateButton = new System.Windows.Forms.Button();
			this.importDefectsRadioButton = new System.Windows.Forms.RadioButton();
			this.fileFieldsComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.valueComboBox = new Telrino.WinControls.DataComboBox();
			this.valueTextBox = new System.Windows.Forms.TextBox();
			this.fieldMapListView = new Telrino.WinControls.AxoListView();
			this.columnField = new System.Windows.Forms.ColumnHeader();
			this.columnDefault = new System.Windows.Forms.ColumnHeader();
			this.columnFile = new System.Windows.Forms.ColumnHeader();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.importFeaturesRadioButton = new System.Windows.Forms.RadioButton();
			this.importTasksRadioButton = new System.Windows.Forms.RadioButton();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.cancelButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.importProgressGroupBox = new System.Windows.Forms.GroupBox();
			this.progressMessageLabel = new System.Windows.Forms.Label();
			this.importProgressLabel = new System.Windows.Forms.Label();
			this.importProgressBar = new System.Windows.Forms.ProgressBar();
			this.importTabControl.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.previewGroupBox.SuspendLayout();
			this.fileFormatGroupBox.SuspendLayout();
			this.fileGroupBox.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.templateGroupBox.SuspendLayout();
			this.importProgressGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// importTabControl
			// 
			this.importTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.importTabControl.Controls.Add(this.tabPage1);
			this.importTabControl.Controls.Add(this.tabPage2);
			this.importTabControl.Location = new System.Drawing.Point(4, 4);
			this.importTabControl.Name = "importTabControl";
			this.importTabControl.SelectedIndex = 0;
			this.importTabControl.Size = new System.Drawing.Size(576, 352);
			this.importTabControl.TabIndex = 0;
			this.importTabControl.SelectedIndexChanged += new System.EventHandler(this.importTabControl_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(568, 326);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "res_import_Tab_SourceFile";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.previewGroupBox);
			this.groupBox1.Controls.Add(this.fileFormatGroupBox);
			this.groupBox1.Controls.Add(this.fileGroupBox);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(564, 322);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// previewGroupBox
			// 
			this.previewGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.previewGroupBox.Controls.Add(this.previewListView);
			this.previewGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.previewGroupBox.Location = new System.Drawing.Point(8, 160);
			this.previewGroupBox.Name = "previewGroupBox";
			this.previewGroupBox.Size = new System.Drawing.Size(548, 152);
			this.previewGroupBox.TabIndex = 2;
			this.previewGroupBox.TabStop = false;
			this.previewGroupBox.Text = "res_import_Preview";
			// 
			// previewListView
			// 
			this.previewListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.previewListView.FullRowSelect = true;
			this.previewListView.GridLines = true;
			this.previewListView.HideSelection = false;
			this.previewListView.Location = new System.Drawing.Point(8, 16);
			this.previewListView.Name = "previewListView";
			this.previewListView.Size = new System.Drawing.Size(532, 128);
			this.previewListView.TabIndex = 0;
			this.previewListView.View = System.Windows.Forms.View.Details;
			// 
			// fileFormatGroupBox
			// 
			this.fileFormatGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fileFormatGroupBox.Controls.Add(this.delimitTextBox);
			this.fileFormatGroupBox.Controls.Add(this.firstRowHeaderCheckBox);
			this.fileFormatGroupBox.Controls.Add(this.label1);
			this.fileFormatGroupBox.Controls.Add(this.label2);
			this.fileFormatGroupBox.Controls.Add(this.surroundTextBox);
			this.fileFormatGroupBox.Controls.Add(this.label7);
			this.fileFormatGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fileFormatGroupBox.Location = new System.Drawing.Point(8, 68);
			this.fileFormatGroupBox.Name = "fileFormatGroupBox";
			this.fileFormatGroupBox.Size = new System.Drawing.Size(548, 88);
			this.fileFormatGroupBox.TabIndex = 1;
			this.fileFormatGroupBox.TabStop = false;
			this.fileFormatGroupBox.Text = "res_import_FileFormat";
			// 
			// delimitTextBox
			// 
			this.delimitTextBox.Location = new System.Drawing.Point(184, 16);
			this.delimitTextBox.MaxLength = 5;
			this.delimitTextBox.Name = "delimitTextBox";
			this.delimitTextBox.Size = new System.Drawing.Size(32, 20);
			this.delimitTextBox.TabIndex = 2;
			this.delimitTextBox.Text = ",";
			this.delimitTextBox.TextChanged += new System.EventHandler(this.delimitTextBox_TextChanged);
			// 
			// firstRowHeaderCheckBox
			// 
			this.firstRowHeaderCheckBox.Checked = true;
			this.firstRowHeaderCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.firstRowHeaderCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.firstRowHeaderCheckBox.Location = new System.Drawing.Point(16, 60);
			this.firstRowHeaderCheckBox.Name = "firstRowHeaderCheckBox";
			this.firstRowHeaderCheckBox.Size = new System.Drawing.Size(524, 20);
			this.firstRowHeaderCheckBox.TabIndex = 5;
			this.firstRowHeaderCheckBox.Text = "res_import_FirstRow";
			this.firstRowHeaderCheckBox.CheckedChanged += new System.EventHandler(this.firstRowHeaderCheckBox_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(164, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "res_import_Delimitter";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(164, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "res_import_Surrounder";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// surroundTextBox
			// 
			this.surroundTextBox.Location = new System.Drawing.Point(184, 36);
			this.surroundTextBox.MaxLength = 1;
			this.surroundTextBox.Name = "surroundTextBox";
			this.surroundTextBox.Size = new System.Drawing.Size(32, 20);
			this.surroundTextBox.TabIndex = 3;
			this.surroundTextBox.Text = "\"";
			this.surroundTextBox.TextChanged += new System.EventHandler(this.surroundTextBox_TextChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(224, 20);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(316, 16);
			this.label7.TabIndex = 0;
			this.label7.Text = "res_import_TabInfo";
			// 
			// fileGroupBox
			// 
			this.fileGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fileGroupBox.Controls.Add(this.browseButton);
			this.fileGroupBox.Controls.Add(this.filePathTextBox);
			this.fileGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fileGroupBox.Location = new System.Drawing.Point(8, 16);
			this.fileGroupBox.Name = "fileGroupBox";
			this.fileGroupBox.Size = new System.Drawing.Size(548, 48);
			this.fileGroupBox.TabIndex = 0;
			this.fileGroupBox.TabStop = false;
			this.fileGroupBox.Text = "res_import_FileToImport";
			// 
			// browseButton
			// 
			this.browseButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.browseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.browseButton.Location = new System.Drawing.Point(456, 20);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(84, 20);
			this.browseButton.TabIndex = 1;
			this.browseButton.Text = "res_import_Browse";
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// filePathTextBox
			// 
			this.filePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.filePathTextBox.Location = new System.Drawing.Point(8, 20);
			this.filePathTextBox.Name = "filePathTextBox";
			this.filePathTextBox.Size = new System.Drawing.Size(444, 20);
			this.filePathTextBox.TabIndex = 0;
			this.filePathTextBox.Text = "";
			this.filePathTextBox.Leave += new System.EventHandler(this.filePathTextBox_Leave);
			// 
			// tabPage2
			// 
			this.tabPage2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tabPage2.Controls.Add(this.groupBox2);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(568, 326);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "res_import_Tab_FieldMapping";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.templateGroupBox);
			this.groupBox2.Controls.Add(this.importDefectsRadioButton);
			this.groupBox2.Controls.Add(this.fileFieldsComboBox);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.valueComboBox);
			this.groupBox2.Controls.Add(this.valueTextBox);
			this.groupBox2.Controls.Add(this.fieldMapListView);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.importFeaturesRadioButton);
			this.groupBox2.Controls.Add(this.importTasksRadioButton);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(564, 322);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// templateGroupBox
			// 
			this.templateGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.templateGroupBox.Controls.Add(this.templateNameTextBox);
			this.templateGroupBox.Controls.Add(this.loadTemplateButton);
			this.templateGroupBox.Controls.Add(this.templateComboBox);
			this.templateGroupBox.Controls.Add(this.saveTemplateButton);
			this.templateGroupBox.Controls.Add(this.deleteTemplateButton);
			this.templateGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.templateGroupBox.Location = new System.Drawing.Point(8, 16);
			this.templateGroupBox.Name = "templateGroupBox";
			this.templateGroupBox.Size = new System.Drawing.Size(548, 56);
			this.templateGroupBox.TabIndex = 6;
			this.templateGroupBox.TabStop = false;
			this.templateGroupBox.Text = "res_import_Template";
			// 
			// templateNameTextBox
			// 
			this.templateNameTextBox.Location = new System.Drawing.Point(336, 24);
			this.templateNameTextBox.MaxLength = 50;
			this.templateNameTextBox.Name = "templateNameTextBox";
			this.templateNameTextBox.Size = new System.Drawing.Size(148, 20);
			this.templateNameTextBox.TabIndex = 2;
			this.templateNameTextBox.Text = "";
			// 
			// loadTemplateButton
			// 
			this.loadTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.loadTemplateButton.Location = new System.Drawing.Point(216, 24);
			this.loadTemplateButton.Name = "loadTemplateButton";
			this.loadTemplateButton.Size = new System.Drawing.Size(56, 23);
			this.loadTemplateButton.TabIndex = 1;
			this.loadTemplateButton.Text = "res_import_Load";
			this.loadTemplateButton.Click += new System.EventHandler(this.loadTemplateButton_Click);
			// 
			// templateComboBox
			// 
			this.templateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.templateComboBox.Location = new System.Drawing.Point(8, 24);
			this.templateComboBox.Name = "templateComboBox";
			this.templateComboBox.Size = new System.Drawing.Size(204, 21);
			this.templateComboBox.TabIndex = 0;
			this.templateComboBox.SelectedIndexChanged += new System.EventHandler(this.templateComboBox_SelectedIndexChanged);
			// 
			// saveTemplateButton
			// 
			this.saveTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.saveTemplateButton.Location = new System.Drawing.Point(488, 24);
			this.saveTemplateButton.Name = "saveTemplateButton";
			this.saveTemplateButton.Size = new System.Drawing.Size(56, 23);
			this.saveTemplateButton.TabIndex = 1;
			this.saveTemplateButton.Text = "res_import_Save";
			this.saveTemplateButton.Click += new System.EventHandler(this.saveTemplateButton_Click);
			// 
			// deleteTemplateButton
			// 
			this.deleteTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteTemplateButton.Location = new System.Drawing.Point(276, 24);
			this.deleteTemplateButton.Name = "deleteTemplateButton";
			this.deleteTemplateButton.Size = new System.Drawing.Size(56, 23);
			this.deleteTemplateButton.TabIndex = 1;
			this.deleteTemplateButton.Text = "res_import_Delete";
			this.deleteTemplateButton.Click += new System.EventHandler(this.deleteTemplateButton_Click);
			// 
			// importDefectsRadioButton
			// 
			this.importDefectsRadioButton.Checked = true;
			this.importDefectsRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.importDefectsRadioButton.Location = new System.Drawing.Point(8, 80);
			this.importDefectsRadioButton.Name = "importDefectsRadioButton";
			this.importDefectsRadioButton.Size = new System.Drawing.Size(180, 24);
			this.importDefectsRadioButton.TabIndex = 5;
			this.importDefectsRadioButton.TabStop = true;
			this.importDefectsRadioButton.Text = "res_import_ImportDefects";
			this.importDefectsRadioButton.CheckedChanged += new System.EventHandler(this.importDefectsRadioButton_CheckedChanged);
			// 
			// fileFieldsComboBox
			// 
			this.fileFieldsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fileFieldsComboBox.Location = new System.Drawing.Point(360, 220);
			this.fileFieldsComboBox.Name = "fileFieldsComboBox";
			this.fileFieldsComboBox.Size = new System.Drawing.Size(176, 21);
			this.fileFieldsComboBox.TabIndex = 3;
			this.fileFieldsComboBox.Visible = false;
			this.fileFieldsComboBox.SelectedIndexChanged += new System.EventHandler(this.fileFieldsComboBox_SelectedIndexChanged);
			this.fileFieldsComboBox.Leave += new System.EventHandler(this.fileFieldsComboBox_Leave);
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.Location = new System.Drawing.Point(8, 108);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(180, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "res_import_Column_DatabaseField";
			// 
			// valueComboBox
			// 
			this.valueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.valueComboBox.Location = new System.Drawing.Point(184, 220);
			this.valueComboBox.Name = "valueComboBox";
			this.valueComboBox.Size = new System.Drawing.Size(176, 21);
			this.valueComboBox.TabIndex = 3;
			this.valueComboBox.Visible = false;
			this.valueComboBox.Leave += new System.EventHandler(this.valueComboBox_Leave);
			// 
			// valueTextBox
			// 
			this.valueTextBox.Location = new System.Drawing.Point(184, 256);
			this.valueTextBox.Name = "valueTextBox";
			this.valueTextBox.Size = new System.Drawing.Size(176, 20);
			this.valueTextBox.TabIndex = 2;
			this.valueTextBox.Text = "";
			this.valueTextBox.Visible = false;
			this.valueTextBox.Leave += new System.EventHandler(this.valueTextBox_Leave);
			// 
			// fieldMapListView
			// 
			this.fieldMapListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fieldMapListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.columnField,
																								this.columnDefault,
																								this.columnFile});
			this.fieldMapListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fieldMapListView.FullRowSelect = true;
			this.fieldMapListView.GridLines = true;
			this.fieldMapListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.fieldMapListView.Location = new System.Drawing.Point(8, 124);
			this.fieldMapListView.MultiSelect = false;
			this.fieldMapListView.Name = "fieldMapListView";
			this.fieldMapListView.Size = new System.Drawing.Size(548, 188);
			this.fieldMapListView.TabIndex = 0;
			this.fieldMapListView.View = System.Windows.Forms.View.Details;
			this.fieldMapListView.ListViewVScroll += new Telrino.WinControls.AxoListView.ListViewVScrollEventHandler(this.fieldMapListView_ListViewVScroll);
			this.fieldMapListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fieldMapListView_MouseUp);
			// 
			// columnField
			// 
			this.columnField.Text = "Database Field";
			this.columnField.Width = 175;
			// 
			// columnDefault
			// 
			this.columnDefault.Text = "Default Value";
			this.columnDefault.Width = 175;
			// 
			// columnFile
			// 
			this.columnFile.Text = "File Field";
			this.columnFile.Width = 175;
			// 
			// label4
			// 
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.Location = new System.Drawing.Point(188, 108);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(172, 16);
			this.label4.TabIndex = 4;
			this.label4.Text = "res_import_Column_DefaultValue";
			// 
			// label5
			// 
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label5.Location = new System.Drawing.Point(360, 108);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(176, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "res_import_Column_FileField";
			// 
			// label6
			// 
			this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label6.Location = new System.Drawing.Point(536, 108);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(20, 16);
			this.label6.TabIndex = 4;
			// 
			// importFeaturesRadioButton
			// 
			this.importFeaturesRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.importFeaturesRadioButton.Location = new System.Drawing.Point(192, 80);
			this.importFeaturesRadioButton.Name = "importFeaturesRadioButton";
			this.importFeaturesRadioButton.Size = new System.Drawing.Size(180, 24);
			this.importFeaturesRadioButton.TabIndex = 5;
			this.importFeaturesRadioButton.Text = "res_import_ImportFeatures";
			this.importFeaturesRadioButton.CheckedChanged += new System.EventHandler(this.importFeaturesRadioButton_CheckedChanged);
			// 
			// importTasksRadioButton
			// 
			this.importTasksRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.importTasksRadioButton.Location = new System.Drawing.Point(376, 80);
			this.importTasksRadioButton.Name = "importTasksRadioButton";
			this.importTasksRadioButton.Size = new System.Drawing.Size(180, 24);
			this.importTasksRadioButton.TabIndex = 5;
			this.importTasksRadioButton.Text = "res_import_ImportTasks";
			this.importTasksRadioButton.CheckedChanged += new System.EventHandler(this.importTasksRadioButton_CheckedChanged);
			// 
			// openFileDialog
			// 
			this.openFileDialog.Title = "res_import_OpenDialogTitle";
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(502, 364);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 8;
			this.cancelButton.Text = "res_import_Close";
			// 
			// nextButton
			// 
			this.nextButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.nextButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.nextButton.Location = new System.Drawing.Point(398, 364);
			this.nextButton.Name = "nextButton";
			this.nextButton.TabIndex = 6;
			this.nextButton.Text = "res_import_Next";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// backButton
			// 
			this.backButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.backButton.Enabled = false;
			this.backButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.backButton.Location = new System.Drawing.Point(318, 364);
			this.backButton.Name = "backButton";
			this.backButton.TabIndex = 7;
			this.backButton.Text = "res_import_Back";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// importProgressGroupBox
			// 
			this.importProgressGroupBox.Controls.Add(this.progressMessageLabel);
			this.importProgressGroupBox.Controls.Add(this.importProgressLabel);
			this.importProgressGroupBox.Controls.Add(this.importProgressBar);
			this.importProgressGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.importProgressGroupBox.Location = new System.Drawing.Point(16, 40);
			this.importProgressGroupBox.Name = "importProgressGroupBox";
			this.importProgressGroupBox.Size = new System.Drawing.Size(552, 88);
			this.importProgressGroupBox.TabIndex = 9;
			this.importProgressGroupBox.TabStop = false;
			this.importProgressGroupBox.Text = "res_import_Progress_Group";
			this.importProgressGroupBox.Visible = false;
			// 
			// progressMessageLabel
			// 
			this.progressMessageLabel.Location = new System.Drawing.Point(32, 64);
			this.progressMessageLabel.Name = "progressMessageLabel";
			this.progressMessageLabel.Size = new System.Drawing.Size(440, 16);
			this.progressMessageLabel.TabIndex = 3;
			// 
			// importProgressLabel
			// 
			this.importProgressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.importProgressLabel.Location = new System.Drawing.Point(488, 32);
			this.importProgressLabel.Name = "importProgressLabel";
			this.importProgressLabel.Size = new System.Drawing.Size(52, 23);
			this.importProgressLabel.TabIndex = 2;
			this.importProgressLabel.Text = "0%";
			this.importProgressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// importProgressBar
			// 
			this.importProgressBar.Location = new System.Drawing.Point(8, 32);
			this.importProgressBar.Name = "importProgressBar";
			this.importProgressBar.Size = new System.Drawing.Size(472, 23);
			this.importProgressBar.TabIndex = 1;
			// 
			// ImportForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(582, 395);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.importTabControl);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.importProgressGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "res_import_Title";
			this.Load += new System.EventHandler(this.ImportForm_Load);
			this.importTabControl.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.previewGroupBox.ResumeLayout(false);
			this.fileFormatGroupBox.ResumeLayout(false);
			this.fileGroupBox.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.templateGroupBox.ResumeLayout(false);
			this.importProgressGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public User CurrentUser
		{
			set { _currentUser = value; }
		}

		public ItemTypes ImportType
		{
			// Checking a radio button raises its CheckedChanged event, which reloads the mapping
			// list; any value other than Task or Feature selects defects.
			set
			{
				if (value == ItemTypes.Task)
				{
					importTasksRadioButton.Checked = true;
				}
				else if (value == ItemTypes.Feature)
				{
					importFeaturesRadioButton.Checked = true;
				}
				else
				{
					importDefectsRadioButton.Checked = true;
				}
			}
		}

		public bool DefectsImported
		{
			get { return _defectsImported; }
		}

		public bool FeaturesImported
		{
			get { return _featuresImported; }
		}
		public bool TasksImported
		{
			get { return _tasksImported; }
		}

		/// <summary>
		/// The form imports no incidents.
		/// </summary>
		public bool IncidentsImported
		{
			get { return false; }
		}

		#region Form Handlers

		/// <summary>
		/// LoadDataSets must run before the first cell click because the editor combos bind to its
		/// tables; RefreshMapFields then fills the list for whichever radio button is checked.
		/// </summary>
		private void ImportForm_Load(object sender, System.EventArgs e)
		{
			Localize();

			openFileDialog.Title = _rm.GetString("import_OpenDialogTitle");
			openFileDialog.DefaultExt = "csv";
			openFileDialog.Filter = _rm.GetString("import_OpenDialogFilter");
			openFileDialog.InitialDirectory = Application.ExecutablePath;

			// The root item has empty text, so the user can pick a blank default value.
			valueComboBox.RootItemText = "";
			valueComboBox.ShowRootItem = true;

			LoadTemplates(0);
			LoadDataSets();

			RefreshMapFields();
		}
		
		private void Localize()
		{
			OnTimeApplication.LocalizeControl(this);
		}

		private void LoadDataSets()
		{
			_projects = new Projects().GetAllDataSet();
			_users = new Users().GetAllDataSet();
			// Last names are appended into the FirstName column in place, so combos bound to
			// FirstName show full names, and the same altered table is later passed to
			// ImportHandler.Users.
			foreach(DataRow theRow in _users.Tables[0].Rows)
			{
				theRow["FirstName"] = theRow["FirstName"].ToString() + " " + theRow["LastName"].ToString();
			}
			_statusTypes = new StatusTypes().GetAllDataSet();
			_priorityTypes = new PriorityTypes().GetAllDataSet();
			_severityTypes = new SeverityTypes().GetAllDataSet();
			_categoryTypes = new CategoryTypes().GetAllDataSet();
			_unitTypes = new TimeUnitTypes().GetAllDataSet();
		}

		#endregion

		#region File Preview

		/// <summary>
		/// Columns are cleared as well as items because each parse can yield a different column
		/// set. If parsing fails, the preview stays empty and the file-field combo keeps only its
		/// blank entry.
		/// </summary>
		private void PreviewFile()
		{
			previewListView.Items.Clear();
			previewListView.Columns.Clear();

			_data = LoadCSVFile(filePathTextBox.Text, delimitTextBox.Text, surroundTextBox.Text, firstRowHeaderCheckBox.Checked);

			if(_data != null)
			{
				FillListViewFromDataSet(_data);
			}
			FillFileFields();
		}

		/// <summary>
		/// Rebuilt after every parse, so choices always match the columns of the current _data.
		/// </summary>
		private void FillFileFields()
		{
			fileFieldsComboBox.Items.Clear();

			// set the first item as blank to indicate no mapping
			fileFieldsComboBox.Items.Add("");

			if (_data == null)
			{
				return;
			}
			foreach(DataColumn col in _data.Tables[0].Columns)
			{
				fileFieldsComboBox.Items.Add(col.ColumnName);
			}
		}

		/// <summary>
		/// Refresh paints the form before a possibly slow fill. Only the preview is capped; _data
		/// keeps every row for the import.
		/// </summary>
		private void FillListViewFromDataSet(DataSet ds)
		{
			this.Refresh();
			if (ds != null && ds.Tables.Count > 0)
			{
				previewListView.BeginUpdate();
				foreach(DataColumn col in ds.Tables[0].Columns)
				{
					previewListView.Columns.Add(col.ColumnName, 75, HorizontalAlignment.Left);
				}

				int count = 0;
				string[] subItems = null;
				ListViewItem item;

				foreach(DataRow row in ds.Tables[0].Rows)
				{
					// The test comes before the increment, so rows 1 to 20 are added and the loop
					// stops on the 21st row.
					if (count >= 20) {break;}
					count++;

					subItems = new string[ds.Tables[0].Columns.Count];
					for(int i = 0; i < subItems.Length; i++)
					{
						subItems[i] = row[i].ToString();
					}
					item = new ListViewItem(subItems);
					previewListView.Items.Add(item);
				}
				previewListView.EndUpdate();
			}
		}


		#region Data Methods
		/// <summary>
		/// An empty path returns null without a message. The file is read with the system's default
		/// ANSI encoding. On any exception the reader is closed, the error is shown, and null is
		/// returned, so _data becomes null.
		/// </summary>
		private DataSet LoadCSVFile(string filePath, string delimit, string surround, bool hasHeader)
		{
			DataSet dsTemp = null;
			if (filePath != "")
			{
				System.IO.StreamReader fileReader = null;

				try
				{
					fileReader = new System.IO.StreamReader(filePath, System.Text.Encoding.Default);
					dsTemp = ImportHandler.CSVtoDataSet(fileReader, delimit, surround, hasHeader);
					// The reader is closed here on success and in the catch block on failure,
					// because there is no finally block.
					fileReader.Close();
				}
				catch (Exception ex)
				{
					if (fileReader != null)
					{
						fileReader.Close();
					}
					System.Windows.Forms.MessageBox.Show(_rm.GetString("import_Error_PreviewMessage") + Environment.NewLine + ex.Message, _rm.GetString("import_Error_Preview"));
				}
			}
			return dsTemp;
		}
		#endregion
		#endregion

		#region Source File Tab

		private void browseButton_Click(object sender, System.EventArgs e)
		{
			// The preview runs only when the dialog returns OK; a cancel leaves the path and the
			// data unchanged.
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				filePathTextBox.Text = openFileDialog.FileName;
				PreviewFile();
			}
		}


		private void filePathTextBox_Leave(object sender, System.EventArgs e)
		{
			// The file is reparsed even if the path did not change.
			PreviewFile();
		}

		private void delimitTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Runs on every keystroke, rereading and reparsing the whole file each time.
			PreviewFile();
		}

		private void surroundTextBox_TextChanged(object sender, System.EventArgs e)
		{
			PreviewFile();
		}

		private void firstRowHeaderCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			PreviewFile();
		}
		#endregion
		
		#region Field Mapping Tab

		/// <summary>
		/// Commits the open editor into both the list row and its FieldMapping. A text box default
		/// is stored as both value and display. A combo default shows the item text but stores the
		/// selected item's id as the value. A file field is stored only when an item is selected,
		/// and picking the blank first item stores an empty string, meaning no mapping. The editors
		/// are then hidden and reset.
		/// </summary>
		private void EndListEdit()
		{
			if (_editedItem != null)
			{
				// When an editor is not yet visible, nothing is committed. MouseUp relies on this,
				// because it presets the file combo's selection before making it visible.
				if (fileFieldsComboBox.Visible || valueComboBox.Visible || valueTextBox.Visible)
				{
					FieldMapping fm = (FieldMapping)_fields.Mappings[_editedItem.Index];
					if (fm != null)
					{
						if(_editingDefault)
						{
							if (valueTextBox.Visible)
							{
								_editedItem.SubItems[1].Text = valueTextBox.Text;
								fm.DefaultValue = valueTextBox.Text;
								fm.DefaultDisplay = fm.DefaultValue;
							}
							else
							{
								_editedItem.SubItems[1].Text = valueComboBox.Text;
								fm.DefaultDisplay = valueComboBox.Text;
								fm.DefaultValue = valueComboBox.GetSelectedItemValue().ToString();
							}
						}
						else if (fileFieldsComboBox.Items.Count > 0 && fileFieldsComboBox.SelectedItem != null)
						{
							fm.FileField = fileFieldsComboBox.SelectedItem.ToString();
							_editedItem.SubItems[2].Text = fm.FileField;
						}
					}
					// _editedItem is cleared before SelectedIndex is reset below. The reset raises
					// fileFieldsComboBox_SelectedIndexChanged, which calls this method again, and
					// the null check makes that second call return at once.
					_editedItem = null;
					valueComboBox.Visible = false;
					valueTextBox.Visible = false;
					fileFieldsComboBox.Visible = false;
					valueComboBox.Items.Clear();
					valueTextBox.Text = "";

					// The combo can be empty before any file has been previewed, because only
					// FillFileFields adds its blank entry.
					if (fileFieldsComboBox.Items.Count > 0)
					{
						this.fileFieldsComboBox.SelectedIndex = 0;
					}
				}
			}
		}

		/// <summary>
		/// Maps database field names to the case numbers of the switch below and picks the lookup
		/// table for the default-value editor; the table is rebuilt on every click.
		/// </summary>
		private void fieldMapListView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Hashtable _ht = new Hashtable(24);
			_ht.Add("ProjectId", 0);
			_ht.Add("AssignedToId", 1);
			_ht.Add("RequestedById", 2);
			_ht.Add("ReportedById", 3);
			_ht.Add("StatusTypeId", 4);
			_ht.Add("PriorityTypeId", 5);
			_ht.Add("SeverityTypeId", 6);
			_ht.Add("CategoryTypeId", 7);
			_ht.Add("DurationUnitTypeId", 8);
			_ht.Add("ActualUnitTypeId", 9);
			_ht.Add("", 10);

			// Any previous edit is committed before a new editor opens, so only one editor is ever
			// active.
			EndListEdit();
			ListViewItem item = fieldMapListView.GetItemAt(e.X, e.Y);
			// Clicks on the Database Field column are ignored, and only cells to the right of its
			// width open an editor.
			if (item != null && e.X > fieldMapListView.Columns[0].Width)
			{
				Rectangle rect = fieldMapListView.GetItemRect(item.Index);
				FieldMapping fm = (FieldMapping)_fields.Mappings[item.Index];
				if (fm != null)
				{
					this._editedItem = item;
					Control editControl;
					// With the designer widths of 175, X = 200 lies in the Default Value column
					// (175 < 200 ≤ 350), while X = 400 lies in the File Field column.
					if (e.X <= fieldMapListView.Columns[0].Width + fieldMapListView.Columns[1].Width)
					{
						_editingDefault = true;
						editControl = valueTextBox;
						// The null check is needed because a Hashtable lookup with a null key
						// throws. A null field or a name missing from the table gives a null key,
						// and the default branch then uses the text box.
						object fieldKey = fm.DatabaseField != null ? _ht[fm.DatabaseField] : null;
						switch(fieldKey)
						{
							case 0:
								BindComboBox(_projects.Tables[0],"Name","ProjectId");
								editControl = valueComboBox;
								// Preselects the entry whose text equals the current default
								// display; FindStringExact returns -1 when nothing matches, which
								// leaves the selection unchanged.
								int index = valueComboBox.FindStringExact(item.SubItems[1].Text);
								if (index >= 0)
								{
									valueComboBox.SelectedIndex = index;
								}
								break;

							case 1:
							case 2:
							case 3:
								// All three user fields share the users table, whose FirstName
								// column holds full names after LoadDataSets.
								BindComboBox(_users.Tables[0],"FirstName","UserId");
								editControl = valueComboBox;
								index = valueComboBox.FindStringExact(item.SubItems[1].Text);
								if (index >= 0)
								{
									valueComboBox.SelectedIndex = index;
								}
								break;

							case 4:
								BindComboBox(_statusTypes.Tables[0],"Name","StatusTypeId");
								editControl = valueComboBox;
								index = valueComboBox.FindStringExact(item.SubItems[1].Text);
								if (index >= 0)
								{
									valueComboBox.SelectedIndex = index;
								}
								break;

							case 5:
								BindComboBox(_priorityTypes.Tables[0],"Name","PriorityTypeId");
								editControl = valueComboBox;
								index = valueComboBox.FindStringExact(item.SubItems[1].Text);
								if (index >= 0)
								{
									valueComboBox.SelectedIndex = index;
								}
								break;
							case 6:
								BindComboBox(_severityTypes.Tables[0],"Name","SeverityTypeId");
								editControl = valueComboBox;
								index = valueComboBox.FindStringExact(item.SubItems[1].Text);
								if (index >= 0)
								{
									valueComboBox.SelectedIndex = index;
								}
								break;

							case 7:
								BindComboBox(_categoryTypes.Tables[0],"Name","CategoryTypeId");
								editControl = valueComboBox;
								index = valueComboBox.FindStringExact(item.SubItems[1].Text);
								if (index >= 0)
								{
									valueComboBox.SelectedIndex = index;
								}
								break;

							case 8:
							case 9:
								// Duration and actual units both pick from the time unit types.
								BindComboBox(_unitTypes.Tables[0],"Name","TimeUnitTypeId");
								editControl = valueComboBox;
								index = valueComboBox.FindStringExact(item.SubItems[1].Text);
								if (index >= 0)
								{
									valueComboBox.SelectedIndex = index;
								}
								break;

							case 10:
								// No table is bound here, so the combo offers only what remains in
								// it after EndListEdit cleared its items.
								editControl = valueComboBox;
								index = valueComboBox.FindStringExact(item.SubItems[1].Text);
								if (index >= 0)
								{
									valueComboBox.SelectedIndex = index;
								}
								break;
							default:
								// The text box is prefilled with the current default so the edit
								// starts from it.
								editControl.Text = item.SubItems[1].Text;
								break;
						}
						// The row rectangle is relative to the list view, so it gives the vertical
						// position of the editor inside the list.
						editControl.Top = rect.Top;
						editControl.Left = fieldMapListView.Columns[0].Width;
						editControl.Width = fieldMapListView.Columns[1].Width;
					}
					else
					{
						_editingDefault = false;
						editControl = fileFieldsComboBox;
						editControl.Top = rect.Top;
						editControl.Left = fieldMapListView.Columns[0].Width + fieldMapListView.Columns[1].Width;
						editControl.Width = fieldMapListView.Columns[2].Width;

						int index = fileFieldsComboBox.FindStringExact(item.SubItems[2].Text);
						if (index >= 0)
						{
							fileFieldsComboBox.SelectedIndex = index;
						}
					}

					// The editors and the list view share groupBox2 as their parent, so the list's
					// own position is added to turn list coordinates into container coordinates,
					// plus a 3-pixel horizontal nudge.
					editControl.Left += fieldMapListView.Left + 3;
					editControl.Top += fieldMapListView.Top;
					editControl.Visible = true;
					// Focus is required so that the editor's Leave event fires when the user moves
					// away, which commits the edit.
					editControl.Focus();
				}
			}
		}

		/// <summary>
		/// The editors sit at fixed coordinates and would not follow a scrolled row, so the edit is
		/// committed and closed on scroll.
		/// </summary>
		private void fieldMapListView_ListViewVScroll(object sender, System.EventArgs e)
		{
			EndListEdit();
			this.fieldMapListView.Refresh();
		}

		/// <summary>
		/// Clears the items and rebinds the shared value combo to a lookup table;
		/// RefreshDataComboBox repopulates it from the new source.
		/// </summary>
		private void BindComboBox(DataTable dt, String displayField, String valueField)
		{
			valueComboBox.Items.Clear();
			valueComboBox.DataTableSource = dt;
			valueComboBox.DataTextField = displayField;
			valueComboBox.DataIdField = valueField;
			valueComboBox.RefreshDataComboBox();
 		}

		private void valueComboBox_Leave(object sender, System.EventArgs e)
		{
			EndListEdit();
		}

		private void valueTextBox_Leave(object sender, System.EventArgs e)
		{
			EndListEdit();
		}

		private void fileFieldsComboBox_Leave(object sender, System.EventArgs e)
		{
			EndListEdit();
		}

		private void fileFieldsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Choosing a file column commits at once, without waiting for the combo to lose focus.
			EndListEdit();
		}

		/// <summary>
		/// Reuses the existing FieldMappings object and reloads it for the checked item type, which
		/// replaces any edited mappings. Switching radio buttons raises CheckedChanged on both the
		/// unchecked and the checked button, so this runs twice.
		/// </summary>
		private void RefreshMapFields()
		{
			if (_fields == null)
			{
				_fields = new FieldMappings();
			}

			if(importTasksRadioButton.Checked)
			{
				_fields.LoadTaskFieldMappings();
			}
			else if(importFeaturesRadioButton.Checked)
			{
				_fields.LoadFeatureFieldMappings();
			}
			else
			{
				_fields.LoadDefectFieldMappings();
			}
			ListFields();
		}

		/// <summary>
		/// Adds one row per mapping in collection order, keeping row indexes equal to mapping
		/// indexes.
		/// </summary>
		private void ListFields()
		{
			fieldMapListView.Items.Clear();
			ListViewItem item;
			foreach(FieldMapping field in _fields.Mappings)
			{
				item = new ListViewItem(field.DisplayField);
				item.SubItems.Add(field.DefaultDisplay);
				item.SubItems.Add(field.FileField);
				fieldMapListView.Items.Add(item);
			}
		}

		private void importDefectsRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			RefreshMapFields();
		}

		private void importFeaturesRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			RefreshMapFields();
		}
		private void importTasksRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			RefreshMapFields();
		}


		#endregion

		#region Navigation Buttons
		/// <summary>
		/// Next stays enabled on every tab but the last. On the last tab it is enabled only when a
		/// file has been parsed and mappings exist, and its text changes to Import. With two tabs,
		/// index 0 gives Back disabled and Next enabled.
		/// </summary>
		private void RefreshNextBackButtons()
		{
			backButton.Enabled = importTabControl.SelectedIndex > 0;

			// update the next button based on if this is the last tab
			if (importTabControl.SelectedIndex < (importTabControl.TabCount - 1) ||
				(_data != null && _fields != null))
			{
				nextButton.Enabled = true;
			}
			else
			{
				nextButton.Enabled = false;
			}

			if (importTabControl.SelectedIndex == (importTabControl.TabCount -1) )
			{
				nextButton.Text = _rm.GetString("import_Import");
			}
			else
			{
				nextButton.Text = _rm.GetString("import_Next");
			}
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			// On the last tab the user must confirm, and then Import runs synchronously on the UI
			// thread.
			if (importTabControl.SelectedIndex < (importTabControl.TabCount -1))
			{
				importTabControl.SelectedIndex++;
			}
			else
			{
				if(MessageBox.Show(_rm.GetString("import_Message_ConfirmImportMessage"),
					_rm.GetString("import_Message_ConfirmImport"),
					MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					Import();
				}
			}
			// Restores the button states after Import, which disables them while it runs.
			RefreshNextBackButtons();
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			if (importTabControl.SelectedIndex > 0)
			{
				importTabControl.SelectedIndex--;
			}
			RefreshNextBackButtons();
		}
		#endregion

		private void importTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RefreshNextBackButtons();
		}
		#region New Data Layer

		#region Import
		/// <summary>
		/// Passes the shared lookup tables to the handler, disables navigation and shows the
		/// progress box over the tabs. DoEvents lets that repaint before the blocking import
		/// starts. Only the flag for the imported item type is set, and only on success.
		/// </summary>
		private void Import()
		{
			ImportHandler importHandler = new ImportHandler();
			importHandler.ImportUpdate += new ImportUpdateEventHandler(ImportHandler_ImportUpdate);

			importHandler.Projects = _projects;
			importHandler.Users = _users;
			importHandler.StatusTypes = _statusTypes;
			importHandler.PriorityTypes = _priorityTypes;
			importHandler.SeverityTypes = _severityTypes;
			importHandler.CategoryTypes = _categoryTypes;
			importHandler.UnitTypes = _unitTypes;

			importProgressGroupBox.Visible = true;
			this.backButton.Enabled = false;
			this.nextButton.Enabled = false;
			this.importTabControl.Enabled= false;
			importProgressGroupBox.BringToFront();
			this.importProgressBar.Refresh();
			this.Cursor = Cursors.WaitCursor;
			Application.DoEvents();
			bool success;
			if(this.importDefectsRadioButton.Checked == true)
			{
				success = importHandler.ImportDefects(_data, _fields.Mappings, true);
				if (success)
				{
					_defectsImported = true;
				}
			}
			else if(this.importFeaturesRadioButton.Checked == true)
			{
				success = importHandler.ImportFeatures(_data, _fields.Mappings, true);
				if (success)
				{
					_featuresImported = true;
				}
			}
			else
			{
				success = importHandler.ImportTasks(_data, _fields.Mappings, true);
				if (success)
				{
					_tasksImported= true;
				}
			}
			if (success)
			{
				MessageBox.Show(_rm.GetString("import_Message_SuccessMessage"),_rm.GetString("import_Message_Success"));
			}
			else
			{
				MessageBox.Show(_rm.GetString("import_Error_Message"),_rm.GetString("import_Error"));
			}
			this.Cursor = Cursors.Default;
			this.importTabControl.Enabled = true;
			// Re-enables the buttons; Back becomes enabled because the last tab is still selected.
			RefreshNextBackButtons();
			importProgressGroupBox.Visible = false;
		}

		private void ImportHandler_ImportUpdate(object sender, ImportUpdateEventArgs e)
		{
			// The TotalRows guard avoids dividing by zero. For example, 25 of 200 rows gives
			// 0.125, which becomes 12 and shows "12%", since the int cast truncates.
			double percent = 0;
			if (e.TotalRows > 0)
			{
				percent = (double)e.ProcessedRows / (double)e.TotalRows;
			}

			this.importProgressBar.Value = (int)(percent * 100);
			this.importProgressLabel.Text = String.Format("{0:0}%",this.importProgressBar.Value);
			this.progressMessageLabel.Text = string.Format(_rm.GetString("import_Progress"), e.ProcessedRows, e.TotalRows);
			progressMessageLabel.Refresh();
			// DoEvents repaints the labels and the bar while the import still holds the UI thread.
			Application.DoEvents();
		}
		#endregion

		#region Templates
		/// <summary>
		/// The root item stands for a new template, and the DataTableSource is set only when the
		/// query returned a table. The item whose value equals select is then chosen.
		/// </summary>
		private void LoadTemplates(int select)
		{
			templateComboBox.Items.Clear();
			ImportTemplates t = new ImportTemplates();
			DataSet ds = t.GetAllDataSet();
			templateComboBox.RootItemText = _rm.GetString("import_NewTemplate");
			templateComboBox.ShowRootItem = true;
			templateComboBox.DataIdField = "ImportTemplateId";
			templateComboBox.DataTextField = "Name";
			if (ds != null && ds.Tables.Count > 0)
			{
				templateComboBox.DataTableSource = ds.Tables[0];
			}
			templateComboBox.RefreshDataComboBox();
			templateComboBox.SelectItemByValue(select);
		}
	
		private void LoadTemplate()
		{
			// Index 0 is the root new-template item, so only a saved template is loaded.
			if (templateComboBox.SelectedIndex > 0)
			{
				ImportTemplates tempCol = new ImportTemplates();
				ImportTemplate temp = tempCol.GetByImportTemplateId(templateComboBox.GetSelectedItemValue());
				FieldMappings fm = FieldMappings.DeSerialize(temp.TemplateXml);

				// Checking a radio button may raise CheckedChanged, which reloads the current
				// _fields and rebuilds the list. The template's mappings are assigned after that,
				// so the reload does not act on them. If the button was already checked, no event
				// fires.
				if (temp.TemplateType == TemplateTypes.Feature)
				{
					importFeaturesRadioButton.Checked = true;
				}
				else if (temp.TemplateType == TemplateTypes.Task)
				{
					importTasksRadioButton.Checked = true;
				}
				else
				{
					importDefectsRadioButton.Checked = true;
				}
				_fields = fm;
				ListFields();
			}
		}

		/// <summary>
		/// Updates the selected template or, when the root item is selected, adds a new one. It
		/// stores the name box text, the checked item type and the serialized current mappings,
		/// then reloads the combo and selects by the template's id.
		/// </summary>
		private void SaveTemplate()
		{
			ImportTemplates tempCol = new ImportTemplates();
			ImportTemplate temp;
			if (templateComboBox.SelectedIndex > 0)
			{
				temp = tempCol.GetByImportTemplateId(templateComboBox.GetSelectedItemValue());
			}
			else
			{
				temp = new ImportTemplate();
			}
			temp.Name = templateNameTextBox.Text;
			if (importTasksRadioButton.Checked)
			{
				temp.TemplateType = TemplateTypes.Task;
			}
			else if (importFeaturesRadioButton.Checked)
			{
				temp.TemplateType = TemplateTypes.Feature;
			}
			else
			{
				temp.TemplateType = TemplateTypes.Defect;
			}
			temp.TemplateXml = _fields.Serialize();
			if (templateComboBox.SelectedIndex > 0)
			{
				tempCol.UpdateImportTemplate(temp);
			}
			else
			{
				tempCol.AddImportTemplate(temp);
			}
			LoadTemplates(temp.ImportTemplateId);
		}

		private void DeleteTemplate()
		{
			// Only a saved template can be deleted; afterwards the combo is reloaded with 0 as the
			// value to select.
			if (templateComboBox.SelectedIndex > 0)
			{
				ImportTemplates tempCol = new ImportTemplates();
				tempCol.Delete(templateComboBox.GetSelectedItemValue());
				LoadTemplates(0);
			}
		}
		#endregion
		#endregion

		private void loadTemplateButton_Click(object sender, System.EventArgs e)
		{
			LoadTemplate();
		}

		private void saveTemplateButton_Click(object sender, System.EventArgs e)
		{
			SaveTemplate();
		}

		private void templateComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Load and Delete are disabled on the root item. The name box is filled with the
			// selected name, so Save updates that template under the same name unless the name is
			// edited.
			loadTemplateButton.Enabled = templateComboBox.SelectedIndex > 0;
			deleteTemplateButton.Enabled = templateComboBox.SelectedIndex > 0;
			if (templateComboBox.SelectedIndex > 0)
			{
				templateNameTextBox.Text = templateComboBox.Text;
			}
			else
			{
				templateNameTextBox.Text = "";
			}
		}

		private void deleteTemplateButton_Click(object sender, System.EventArgs e)
		{
			DeleteTemplate();
		}
	}
}
