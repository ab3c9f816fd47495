/*
 * Shows field templates in three tabs, one each for defects, features and tasks, each with its own
 * list and Add, Edit, Delete and Copy buttons. The constructor suspends the tab pages' layout, and
 * the Load handler resumes it, localizes the form, fills all three lists from a single data set
 * and selects the tab for the editing type set beforehand. The per-tab button and list handlers
 * pass their list or item type to shared helpers. After a change the helpers reload all three
 * lists, and RefreshButtons keeps each tab's Edit, Delete and Copy buttons in step with that tab's
 * selection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.UserInterface
{
	public class ManageFieldTemplatesForm : Form
	{
		private TabControl fieldsTabControl;
		private TabPage defectFieldsTabPage;
		private TabPage featureFieldsTabPage;
		private Button cancelButton;
		private TabPage taskFieldsTabPage;
		private ListView defectTemplatesListView;
		private Button defectAddTemplateButton;
		private ColumnHeader defectTemplateNameColumnHeader;
		private ColumnHeader defectTemplateDescriptionColumnHeader;
		private Button defectEditTemplateButton;
		private Button defectDeleteTemplateButton;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private Button featureAddTemplateButton;
		private Button featureEditTemplateButton;
		private Button featureDeleteTemplateButton;
		private ListView featureTemplatesListView;
		private Button taskAddTemplateButton;
		private Button taskEditTemplateButton;
		private Button taskDeleteTemplateButton;
		private ListView taskTemplatesListView;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private Button taskCopyTemplateButton;
		private Button featureCopyTemplateButton;
		private Button defectCopyTemplateButton;

        /// <summary>
        /// Gives the confirm-delete strings and the copy-name format; it is assigned in the
        /// constructor after InitializeComponent.
        /// </summary>
        private ResourceManager _rm;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Picks the tab shown on load, and defaults to the defect tab.
		/// </summary>
		private FieldRecordTypes _editingFieldType = FieldRecordTypes.Defect;

		public ManageFieldTemplatesForm()
		{
	
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_rm = Utils.GetResourceManager();
			// The pages lay out their right-anchored buttons only after the form is scaled to its
			// font (Mono scales them after it has grown the pages, and they left the pages).
			foreach (TabPage page in fieldsTabControl.TabPages)
				page.SuspendLayout();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ManageFieldTemplatesForm));
            this.fieldsTabControl = new System.Windows.Forms.TabControl();
            this.defectFieldsTabPage = new System.Windows.Forms.TabPage();
            this.defectCopyTemplateButton = new System.Windows.Forms.Button();
            this.defectAddTemplateButton = new System.Windows.Forms.Button();
            this.defectEditTemplateButton = new System.Windows.Forms.Button();
            this.defectDeleteTemplateButton = new System.Windows.Forms.Button();
            this.defectTemplatesListView = new System.Windows.Forms.ListView();
            this.defectTemplateNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.defectTemplateDescriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.featureFieldsTabPage = new System.Windows.Forms.TabPage();
            this.featureCopyTemplateButton = new System.Windows.Forms.Button();
            this.featureAddTemplateButton = new System.Windows.Forms.Button();
            this.featureEditTemplateButton = new System.Windows.Forms.Button();
            this.featureDeleteTemplateButton = new System.Windows.Forms.Button();
            this.featureTemplatesListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.taskFieldsTabPage = new System.Windows.Forms.TabPage();
            this.taskAddTemplateButton = new System.Windows.Forms.Button();
            this.taskEditTemplateButton = new System.Windows.Forms.Button();
            this.taskDeleteTemplateButton = new System.Windows.Forms.Button();
            this.taskTemplatesListView = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.taskCopyTemplateButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fieldsTabControl.SuspendLayout();
            this.defectFieldsTabPage.SuspendLayout();
            this.featureFieldsTabPage.SuspendLayout();
            this.taskFieldsTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // fieldsTabControl
            // 
            this.fieldsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.fieldsTabControl.Controls.Add(this.defectFieldsTabPage);
            this.fieldsTabControl.Controls.Add(this.featureFieldsTabPage);
            this.fieldsTabControl.Controls.Add(this.taskFieldsTabPage);
            this.fieldsTabControl.Location = new System.Drawing.Point(4, 4);
            this.fieldsTabControl.Name = "fieldsTabControl";
            this.fieldsTabControl.SelectedIndex = 0;
            this.fieldsTabControl.Size = new System.Drawing.Size(496, 284);
            this.fieldsTabControl.TabIndex = 0;
            // 
            // defectFieldsTabPage
            // 
            this.defectFieldsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.defectFieldsTabPage.Controls.Add(this.defectCopyTemplateButton);
            this.defectFieldsTabPage.Controls.Add(this.defectAddTemplateButton);
            this.defectFieldsTabPage.Controls.Add(this.defectEditTemplateButton);
            this.defectFieldsTabPage.Controls.Add(this.defectDeleteTemplateButton);
            this.defectFieldsTabPage.Controls.Add(this.defectTemplatesListView);
            this.defectFieldsTabPage.Location = new System.Drawing.Point(4, 22);
            this.defectFieldsTabPage.Name = "defectFieldsTabPage";
            this.defectFieldsTabPage.Size = new System.Drawing.Size(488, 258);
            this.defectFieldsTabPage.TabIndex = 0;
            this.defectFieldsTabPage.Text = "res_manageFields_Tab_DefectFields";
            // 
            // defectCopyTemplateButton
            // 
            this.defectCopyTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.defectCopyTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.defectCopyTemplateButton.Location = new System.Drawing.Point(388, 96);
            this.defectCopyTemplateButton.Name = "defectCopyTemplateButton";
            this.defectCopyTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.defectCopyTemplateButton.TabIndex = 10;
            this.defectCopyTemplateButton.Text = "res_manageFields_Copy";
            this.defectCopyTemplateButton.Click += new System.EventHandler(this.defectCopyTemplateButton_Click);
            // 
            // defectAddTemplateButton
            // 
            this.defectAddTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.defectAddTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.defectAddTemplateButton.Location = new System.Drawing.Point(388, 12);
            this.defectAddTemplateButton.Name = "defectAddTemplateButton";
            this.defectAddTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.defectAddTemplateButton.TabIndex = 7;
            this.defectAddTemplateButton.Text = "res_manageFields_Add";
            this.defectAddTemplateButton.Click += new System.EventHandler(this.defectAddTemplateButton_Click);
            // 
            // defectEditTemplateButton
            // 
            this.defectEditTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.defectEditTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.defectEditTemplateButton.Location = new System.Drawing.Point(388, 40);
            this.defectEditTemplateButton.Name = "defectEditTemplateButton";
            this.defectEditTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.defectEditTemplateButton.TabIndex = 6;
            this.defectEditTemplateButton.Text = "res_manageFields_Edit";
            this.defectEditTemplateButton.Click += new System.EventHandler(this.defectEditTemplateButton_Click);
            // 
            // defectDeleteTemplateButton
            // 
            this.defectDeleteTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.defectDeleteTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.defectDeleteTemplateButton.Location = new System.Drawing.Point(388, 68);
            this.defectDeleteTemplateButton.Name = "defectDeleteTemplateButton";
            this.defectDeleteTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.defectDeleteTemplateButton.TabIndex = 5;
            this.defectDeleteTemplateButton.Text = "res_manageFields_Delete";
            this.defectDeleteTemplateButton.Click += new System.EventHandler(this.defectDeleteTemplateButton_Click);
            // 
            // defectTemplatesListView
            // 
            this.defectTemplatesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.defectTemplatesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.defectTemplateNameColumnHeader,
            this.defectTemplateDescriptionColumnHeader});
            this.defectTemplatesListView.FullRowSelect = true;
            this.defectTemplatesListView.GridLines = true;
            this.defectTemplatesListView.HideSelection = false;
            this.defectTemplatesListView.Location = new System.Drawing.Point(8, 12);
            this.defectTemplatesListView.MultiSelect = false;
            this.defectTemplatesListView.Name = "defectTemplatesListView";
            this.defectTemplatesListView.Size = new System.Drawing.Size(364, 232);
            this.defectTemplatesListView.TabIndex = 0;
            this.defectTemplatesListView.View = System.Windows.Forms.View.Details;
            this.defectTemplatesListView.DoubleClick += new System.EventHandler(this.defectTemplatesListView_DoubleClick);
            this.defectTemplatesListView.SelectedIndexChanged += new System.EventHandler(this.defectTemplatesListView_SelectedIndexChanged);
            // 
            // defectTemplateNameColumnHeader
            // 
            this.defectTemplateNameColumnHeader.Text = "res_manageFields_Column_Name";
            this.defectTemplateNameColumnHeader.Width = 151;
            // 
            // defectTemplateDescriptionColumnHeader
            // 
            this.defectTemplateDescriptionColumnHeader.Text = "res_manageFields_Column_Description";
            this.defectTemplateDescriptionColumnHeader.Width = 191;
            // 
            // featureFieldsTabPage
            // 
            this.featureFieldsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.featureFieldsTabPage.Controls.Add(this.featureCopyTemplateButton);
            this.featureFieldsTabPage.Controls.Add(this.featureAddTemplateButton);
            this.featureFieldsTabPage.Controls.Add(this.featureEditTemplateButton);
            this.featureFieldsTabPage.Controls.Add(this.featureDeleteTemplateButton);
            this.featureFieldsTabPage.Controls.Add(this.featureTemplatesListView);
            this.featureFieldsTabPage.Location = new System.Drawing.Point(4, 22);
            this.featureFieldsTabPage.Name = "featureFieldsTabPage";
            this.featureFieldsTabPage.Size = new System.Drawing.Size(488, 258);
            this.featureFieldsTabPage.TabIndex = 1;
            this.featureFieldsTabPage.Text = "res_manageFields_Tab_FeatureFields";
            // 
            // featureCopyTemplateButton
            // 
            this.featureCopyTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.featureCopyTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.featureCopyTemplateButton.Location = new System.Drawing.Point(388, 96);
            this.featureCopyTemplateButton.Name = "featureCopyTemplateButton";
            this.featureCopyTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.featureCopyTemplateButton.TabIndex = 12;
            this.featureCopyTemplateButton.Text = "res_manageFields_Copy";
            this.featureCopyTemplateButton.Click += new System.EventHandler(this.featureCopyTemplateButton_Click);
            // 
            // featureAddTemplateButton
            // 
            this.featureAddTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.featureAddTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.featureAddTemplateButton.Location = new System.Drawing.Point(388, 12);
            this.featureAddTemplateButton.Name = "featureAddTemplateButton";
            this.featureAddTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.featureAddTemplateButton.TabIndex = 11;
            this.featureAddTemplateButton.Text = "res_manageFields_Add";
            this.featureAddTemplateButton.Click += new System.EventHandler(this.featureAddTemplateButton_Click);
            // 
            // featureEditTemplateButton
            // 
            this.featureEditTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.featureEditTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.featureEditTemplateButton.Location = new System.Drawing.Point(388, 40);
            this.featureEditTemplateButton.Name = "featureEditTemplateButton";
            this.featureEditTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.featureEditTemplateButton.TabIndex = 10;
            this.featureEditTemplateButton.Text = "res_manageFields_Edit";
            this.featureEditTemplateButton.Click += new System.EventHandler(this.featureEditTemplateButton_Click);
            // 
            // featureDeleteTemplateButton
            // 
            this.featureDeleteTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.featureDeleteTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.featureDeleteTemplateButton.Location = new System.Drawing.Point(388, 68);
            this.featureDeleteTemplateButton.Name = "featureDeleteTemplateButton";
            this.featureDeleteTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.featureDeleteTemplateButton.TabIndex = 9;
            this.featureDeleteTemplateButton.Text = "res_manageFields_Delete";
            this.featureDeleteTemplateButton.Click += new System.EventHandler(this.featureDeleteTemplateButton_Click);
            // 
            // featureTemplatesListView
            // 
            this.featureTemplatesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.featureTemplatesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.featureTemplatesListView.FullRowSelect = true;
            this.featureTemplatesListView.GridLines = true;
            this.featureTemplatesListView.HideSelection = false;
            this.featureTemplatesListView.Location = new System.Drawing.Point(8, 12);
            this.featureTemplatesListView.MultiSelect = false;
            this.featureTemplatesListView.Name = "featureTemplatesListView";
            this.featureTemplatesListView.Size = new System.Drawing.Size(364, 232);
            this.featureTemplatesListView.TabIndex = 8;
            this.featureTemplatesListView.View = System.Windows.Forms.View.Details;
            this.featureTemplatesListView.DoubleClick += new System.EventHandler(this.featureTemplatesListView_DoubleClick);
            this.featureTemplatesListView.SelectedIndexChanged += new System.EventHandler(this.featureTemplatesListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "res_manageFields_Column_Name";
            this.columnHeader1.Width = 151;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "res_manageFields_Column_Description";
            this.columnHeader2.Width = 191;
            // 
            // taskFieldsTabPage
            // 
            this.taskFieldsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.taskFieldsTabPage.Controls.Add(this.taskAddTemplateButton);
            this.taskFieldsTabPage.Controls.Add(this.taskEditTemplateButton);
            this.taskFieldsTabPage.Controls.Add(this.taskDeleteTemplateButton);
            this.taskFieldsTabPage.Controls.Add(this.taskTemplatesListView);
            this.taskFieldsTabPage.Controls.Add(this.taskCopyTemplateButton);
            this.taskFieldsTabPage.Location = new System.Drawing.Point(4, 22);
            this.taskFieldsTabPage.Name = "taskFieldsTabPage";
            this.taskFieldsTabPage.Size = new System.Drawing.Size(488, 258);
            this.taskFieldsTabPage.TabIndex = 2;
            this.taskFieldsTabPage.Text = "res_manageFields_Tab_TaskFields";
            // 
            // taskAddTemplateButton
            // 
            this.taskAddTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.taskAddTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.taskAddTemplateButton.Location = new System.Drawing.Point(388, 12);
            this.taskAddTemplateButton.Name = "taskAddTemplateButton";
            this.taskAddTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.taskAddTemplateButton.TabIndex = 11;
            this.taskAddTemplateButton.Text = "res_manageFields_Add";
            this.taskAddTemplateButton.Click += new System.EventHandler(this.taskAddTemplateButton_Click);
            // 
            // taskEditTemplateButton
            // 
            this.taskEditTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.taskEditTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.taskEditTemplateButton.Location = new System.Drawing.Point(388, 40);
            this.taskEditTemplateButton.Name = "taskEditTemplateButton";
            this.taskEditTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.taskEditTemplateButton.TabIndex = 10;
            this.taskEditTemplateButton.Text = "res_manageFields_Edit";
            this.taskEditTemplateButton.Click += new System.EventHandler(this.taskEditTemplateButton_Click);
            // 
            // taskDeleteTemplateButton
            // 
            this.taskDeleteTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.taskDeleteTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.taskDeleteTemplateButton.Location = new System.Drawing.Point(388, 68);
            this.taskDeleteTemplateButton.Name = "taskDeleteTemplateButton";
            this.taskDeleteTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.taskDeleteTemplateButton.TabIndex = 9;
            this.taskDeleteTemplateButton.Text = "res_manageFields_Delete";
            this.taskDeleteTemplateButton.Click += new System.EventHandler(this.taskDeleteTemplateButton_Click);
            // 
            // taskTemplatesListView
            // 
            this.taskTemplatesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskTemplatesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.taskTemplatesListView.FullRowSelect = true;
            this.taskTemplatesListView.GridLines = true;
            this.taskTemplatesListView.HideSelection = false;
            this.taskTemplatesListView.Location = new System.Drawing.Point(8, 12);
            this.taskTemplatesListView.MultiSelect = false;
            this.taskTemplatesListView.Name = "taskTemplatesListView";
            this.taskTemplatesListView.Size = new System.Drawing.Size(364, 232);
            this.taskTemplatesListView.TabIndex = 8;
            this.taskTemplatesListView.View = System.Windows.Forms.View.Details;
            this.taskTemplatesListView.DoubleClick += new System.EventHandler(this.taskTemplatesListView_DoubleClick);
            this.taskTemplatesListView.SelectedIndexChanged += new System.EventHandler(this.taskTemplatesListView_SelectedIndexChanged);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "res_manageFields_Column_Name";
            this.columnHeader3.Width = 151;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "res_manageFields_Column_Description";
            this.columnHeader4.Width = 191;
            // 
            // taskCopyTemplateButton
            // 
            this.taskCopyTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.taskCopyTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.taskCopyTemplateButton.Location = new System.Drawing.Point(388, 96);
            this.taskCopyTemplateButton.Name = "taskCopyTemplateButton";
            this.taskCopyTemplateButton.Size = new System.Drawing.Size(84, 23);
            this.taskCopyTemplateButton.TabIndex = 9;
            this.taskCopyTemplateButton.Text = "res_manageFields_Copy";
            this.taskCopyTemplateButton.Click += new System.EventHandler(this.taskCopyTemplateButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(416, 296);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "res_manageFields_Close";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // ManageFieldTemplatesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(504, 326);
            this.Controls.Add(this.fieldsTabControl);
            this.Controls.Add(this.cancelButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "ManageFieldTemplatesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "res_manageFields_Title";
            this.Load += new System.EventHandler(this.ManageFieldTemplatesForm_Load);
            this.fieldsTabControl.ResumeLayout(false);
            this.defectFieldsTabPage.ResumeLayout(false);
            this.featureFieldsTabPage.ResumeLayout(false);
            this.taskFieldsTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

		/// <summary>
		/// Write-only, and read only in the Load handler, so it must be set before the form is
		/// shown to have any effect.
		/// </summary>
		public FieldRecordTypes EditingFieldType
		{
			set
			{
				_editingFieldType = value;
			}
		}

		private void ManageFieldTemplatesForm_Load(object sender, EventArgs e)
		{
			// Ends the SuspendLayout begun in the constructor; without it the pages would stay
			// suspended. Passing false leaves the layout to run later instead of forcing it now.
			foreach (TabPage page in fieldsTabControl.TabPages)
				page.ResumeLayout(false);
			Localize();
			LoadTemplates();
			// Feature gives index 1 and Task gives 2, and any other value, Defect included, gives
			// 0; the indexes follow the order in which the pages were added to the tab control.
			switch ( _editingFieldType )
			{
				case FieldRecordTypes.Feature:
					fieldsTabControl.SelectedIndex = 1;
					break;
				case FieldRecordTypes.Task:
					fieldsTabControl.SelectedIndex = 2;
					break;
				default:
					fieldsTabControl.SelectedIndex = 0;
					break;
			}

		}

		private void Localize()
		{
			OnTimeApplication.LocalizeControl(this);
		}

		/// <summary>
		/// Fetches every template once and splits the rows by item type into the three lists, each
		/// sorted by Name. Each item's Tag holds the FieldTemplateId as an int, which the edit,
		/// delete and copy helpers read back. If the data set is null, the lists keep their old
		/// contents.
		/// </summary>
		private void LoadTemplates()
		{
			FieldTemplates fieldTemplates = new FieldTemplates();
			DataSet dataSet = fieldTemplates.GetAllDataSet();
			if ( dataSet != null )
			{
				defectTemplatesListView.Items.Clear();
				// The row filter is "ItemType=" followed by the enum's integer value. CurrentRows
				// leaves out rows marked deleted in the data set.
				foreach( DataRowView currentRowView in new DataView(dataSet.Tables[0], "ItemType=" + ((int)ItemTypes.Defect).ToString(), "Name", DataViewRowState.CurrentRows ) )
				{
					ListViewItem newItem = new ListViewItem();
					newItem.Text = currentRowView["Name"].ToString();
					newItem.Tag = (int)currentRowView["FieldTemplateId"];
					// The second column shows the description; a DBNull value turns into an empty
					// string here.
					newItem.SubItems.Add( currentRowView["Description"].ToString() );
					defectTemplatesListView.Items.Add( newItem );
				}

				featureTemplatesListView.Items.Clear();
				foreach( DataRowView currentRowView in new DataView(dataSet.Tables[0], "ItemType=" + ((int)ItemTypes.Feature).ToString(), "Name", DataViewRowState.CurrentRows ) )
				{
					ListViewItem newItem = new ListViewItem();
					newItem.Text = currentRowView["Name"].ToString();
					newItem.Tag = (int)currentRowView["FieldTemplateId"];
					newItem.SubItems.Add( currentRowView["Description"].ToString() );
					featureTemplatesListView.Items.Add( newItem );
				}

				taskTemplatesListView.Items.Clear();
				foreach( DataRowView currentRowView in new DataView(dataSet.Tables[0], "ItemType=" + ((int)ItemTypes.Task).ToString(), "Name", DataViewRowState.CurrentRows ) )
				{
					ListViewItem newItem = new ListViewItem();
					newItem.Text = currentRowView["Name"].ToString();
					newItem.Tag = (int)currentRowView["FieldTemplateId"];
					newItem.SubItems.Add( currentRowView["Description"].ToString() );
					taskTemplatesListView.Items.Add( newItem );
				}
			}
			// Runs even when nothing was loaded, so the buttons always match the lists' current
			// selection.
			RefreshButtons();
		}

		/// <summary>
		/// Each tab is judged on its own. Its three buttons are enabled only when exactly one row
		/// is selected, which with MultiSelect off means any selection at all.
		/// </summary>
		private void RefreshButtons()
		{
			defectEditTemplateButton.Enabled = false;
            defectDeleteTemplateButton.Enabled = false;
            defectCopyTemplateButton.Enabled = false;
            if (defectTemplatesListView.SelectedItems.Count == 1)
            {
                defectEditTemplateButton.Enabled = true;
                defectDeleteTemplateButton.Enabled = true;
                defectCopyTemplateButton.Enabled = true;
            }

            featureEditTemplateButton.Enabled = false;
            featureDeleteTemplateButton.Enabled = false;
            featureCopyTemplateButton.Enabled = false;
			if( featureTemplatesListView.SelectedItems.Count == 1)
            {
                featureEditTemplateButton.Enabled = true;
                featureDeleteTemplateButton.Enabled = true;
                featureCopyTemplateButton.Enabled = true;
            }
			
            taskEditTemplateButton.Enabled = false;
            taskDeleteTemplateButton.Enabled = false;
            taskCopyTemplateButton.Enabled = false;
			if( taskTemplatesListView.SelectedItems.Count == 1)
            {
                taskEditTemplateButton.Enabled = true;
                taskDeleteTemplateButton.Enabled = true;
                taskCopyTemplateButton.Enabled = true;
            }
		}

		/// <summary>
		/// The dialog gets only the item type, so it creates a new template of that kind; the lists
		/// reload only when it returns OK.
		/// </summary>
		private void AddTemplate( ItemTypes itemType )
		{
			AddEditFieldTemplateForm addEditTemplateForm = new AddEditFieldTemplateForm();
			addEditTemplateForm.TemplateItemType = itemType;
			if( addEditTemplateForm.ShowDialog( this ) == DialogResult.OK )
			{
				LoadTemplates();
			}
		}

		/// <summary>
		/// Acts only on a single selected item that carries a Tag. Otherwise, for example after a
		/// double-click with nothing selected, it only brings the buttons back in line.
		/// </summary>
		private void EditTemplate( ListView list )
		{
			if( list.SelectedItems.Count == 1 && list.SelectedItems[0].Tag != null )
			{
				AddEditFieldTemplateForm addEditTemplateForm = new AddEditFieldTemplateForm();
				// Setting TemplateId rather than TemplateItemType makes the dialog open an
				// existing template.
				addEditTemplateForm.TemplateId = (int)list.SelectedItems[0].Tag;
				if( addEditTemplateForm.ShowDialog( this ) == DialogResult.OK )
				{
					LoadTemplates();
				}
			}
			else
			{
				RefreshButtons();
			}
		}

		private void DeleteTemplate( ListView list )
		{
			if( list.SelectedItems.Count == 1 && list.SelectedItems[0].Tag != null )
			{
				// Answering No leaves everything as it was.
				if ( MessageBox.Show( _rm.GetString("manageFields_Question_ConfirmDeleteMessage"), _rm.GetString("manageFields_Question_ConfirmDelete"), MessageBoxButtons.YesNo ) == DialogResult.Yes )
				{
					FieldTemplates fieldTemplates = new FieldTemplates();
					// Deletes by the id held in the Tag, then reloads so the removed row
					// disappears and the buttons reset.
					fieldTemplates.Delete( (int)list.SelectedItems[0].Tag );
					LoadTemplates();
				}
			}
			else
			{
				RefreshButtons();
			}
		}

		/// <summary>
		/// Duplicates the selected template's header and its detail rows under a new name, then
		/// reloads the lists.
		/// </summary>
		private void CopyTemplate( ListView list )
		{
			if( list.SelectedItems.Count == 1 && list.SelectedItems[0].Tag != null )
			{
				FieldTemplates fieldTemplates = new FieldTemplates();
				FieldTemplate fieldTemplate = fieldTemplates.GetByFieldTemplateId((int)list.SelectedItems[0].Tag);
				// If no template is found for the id, nothing is copied and the lists are left as
				// they are.
				if( fieldTemplate != null )
				{
					FieldTemplate newTemplate = fieldTemplate.Copy();
					ArrayList newTemplateDetails = fieldTemplate.CopyDetails();

					// The copy's name is the resource format string with the original name filled
					// into its first placeholder.
					newTemplate.Name = String.Format( _rm.GetString("manageFields_CopyName"), newTemplate.Name );

					// The header is added before the details because each detail is then pointed
					// at newTemplate.FieldTemplateId, which is read only after this call.
					fieldTemplates.AddFieldTemplate( newTemplate );
					FieldTemplateDetails fieldTemplateDetails = new FieldTemplateDetails();
					
					foreach( FieldTemplateDetail detail in newTemplateDetails )
					{
						// Re-points each copied detail at the new template, so the original
						// template's details are not changed.
						detail.FieldTemplateId = newTemplate.FieldTemplateId;
						fieldTemplateDetails.AddFieldTemplateDetail( detail );
					}
					LoadTemplates();
				}
			}
			else
			{
				RefreshButtons();
			}
		}

		/// <summary>
		/// This button also has DialogResult Cancel and is the form's CancelButton, so pressing
		/// Escape closes the form too.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// A selection change in any of the three lists recomputes the buttons on all three tabs.
		/// </summary>
		private void defectTemplatesListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshButtons();
		}

		/// <summary>
		/// A double-click takes the same guarded path as the Edit button.
		/// </summary>
		private void defectTemplatesListView_DoubleClick(object sender, EventArgs e)
		{
			EditTemplate( defectTemplatesListView );
		}

		private void defectAddTemplateButton_Click(object sender, EventArgs e)
		{
			AddTemplate( ItemTypes.Defect );
		}

		private void defectEditTemplateButton_Click(object sender, EventArgs e)
		{
			EditTemplate( defectTemplatesListView );
		}

		private void defectDeleteTemplateButton_Click(object sender, EventArgs e)
		{
			DeleteTemplate( defectTemplatesListView );
		}

		private void defectCopyTemplateButton_Click(object sender, EventArgs e)
		{
			CopyTemplate( defectTemplatesListView );
		}

		/// <summary>
		/// Does the same for the feature list as the defect handler does.
		/// </summary>
		private void featureTemplatesListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshButtons();
		}

		private void featureTemplatesListView_DoubleClick(object sender, EventArgs e)
		{
			EditTemplate( featureTemplatesListView );
		}

		private void featureAddTemplateButton_Click(object sender, EventArgs e)
		{
			AddTemplate( ItemTypes.Feature );
		}

		private void featureEditTemplateButton_Click(object sender, EventArgs e)
		{
			EditTemplate( featureTemplatesListView );		
		}

		private void featureDeleteTemplateButton_Click(object sender, EventArgs e)
		{
			DeleteTemplate( featureTemplatesListView );
		}

		private void featureCopyTemplateButton_Click(object sender, EventArgs e)
		{
			CopyTemplate( featureTemplatesListView );
		}

		/// <summary>
		/// Does the same for the task list as the defect handler does.
		/// </summary>
		private void taskTemplatesListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshButtons();
		}

		private void taskTemplatesListView_DoubleClick(object sender, EventArgs e)
		{
			EditTemplate( taskTemplatesListView );
		}

		private void taskAddTemplateButton_Click(object sender, EventArgs e)
		{
			AddTemplate( ItemTypes.Task );
		}

		private void taskEditTemplateButton_Click(object sender, EventArgs e)
		{
			EditTemplate( taskTemplatesListView );		
		}

		private void taskDeleteTemplateButton_Click(object sender, EventArgs e)
		{
			DeleteTemplate( taskTemplatesListView );
		}

		private void taskCopyTemplateButton_Click(object sender, EventArgs e)
		{
			CopyTemplate( taskTemplatesListView );
		}
	}
}
