/*
 * A Windows Forms admin window with two tabs: one edits the defect, feature and task history XSLT
 * strings kept in GlobalSettings, the other starts a recalculation of all project paths. On load,
 * the form reads GlobalSettings and fills the three XSLT boxes. The save button re-reads the
 * settings, replaces just those three fields and saves. Two more buttons load the raw
 * GlobalSettingsXml column into a text box and escape its quotes for SQL.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.UserInterface
{
	public class AdminToolsForm : System.Windows.Forms.Form
	{
		#region Windows Form Designer Component Declarations
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage xmlEncoderTabPage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button saveGlobalSettingsButton;
		private System.Windows.Forms.TextBox defectXsltTextBox;
		private System.Windows.Forms.TextBox featureXsltTextBox;
		private System.Windows.Forms.TabPage projectsTabPage;
		private System.Windows.Forms.Button recalculatePathsButton;
		private System.Windows.Forms.Button getGlobalSettingsButton;
		private System.Windows.Forms.TextBox globalSettingsTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button sqlEncodeButton;
		private System.Windows.Forms.TextBox taskXsltTextBox;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Disposed in Dispose; it stays null unless something assigns it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		public AdminToolsForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose call, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.xmlEncoderTabPage = new System.Windows.Forms.TabPage();
			this.saveGlobalSettingsButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.defectXsltTextBox = new System.Windows.Forms.TextBox();
			this.featureXsltTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.getGlobalSettingsButton = new System.Windows.Forms.Button();
			this.globalSettingsTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.sqlEncodeButton = new System.Windows.Forms.Button();
			this.projectsTabPage = new System.Windows.Forms.TabPage();
			this.recalculatePathsButton = new System.Windows.Forms.Button();
			this.taskXsltTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tabControl1.SuspendLayout();
			this.xmlEncoderTabPage.SuspendLayout();
			this.projectsTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.xmlEncoderTabPage);
			this.tabControl1.Controls.Add(this.projectsTabPage);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(480, 494);
			this.tabControl1.TabIndex = 1;
			// 
			// xmlEncoderTabPage
			// 
			this.xmlEncoderTabPage.Controls.Add(this.taskXsltTextBox);
			this.xmlEncoderTabPage.Controls.Add(this.label4);
			this.xmlEncoderTabPage.Controls.Add(this.saveGlobalSettingsButton);
			this.xmlEncoderTabPage.Controls.Add(this.label1);
			this.xmlEncoderTabPage.Controls.Add(this.defectXsltTextBox);
			this.xmlEncoderTabPage.Controls.Add(this.featureXsltTextBox);
			this.xmlEncoderTabPage.Controls.Add(this.label2);
			this.xmlEncoderTabPage.Controls.Add(this.getGlobalSettingsButton);
			this.xmlEncoderTabPage.Controls.Add(this.globalSettingsTextBox);
			this.xmlEncoderTabPage.Controls.Add(this.label3);
			this.xmlEncoderTabPage.Controls.Add(this.sqlEncodeButton);
			this.xmlEncoderTabPage.Location = new System.Drawing.Point(4, 22);
			this.xmlEncoderTabPage.Name = "xmlEncoderTabPage";
			this.xmlEncoderTabPage.Size = new System.Drawing.Size(472, 468);
			this.xmlEncoderTabPage.TabIndex = 0;
			this.xmlEncoderTabPage.Text = "XML Encoder";
			// 
			// saveGlobalSettingsButton
			// 
			this.saveGlobalSettingsButton.Location = new System.Drawing.Point(96, 300);
			this.saveGlobalSettingsButton.Name = "saveGlobalSettingsButton";
			this.saveGlobalSettingsButton.Size = new System.Drawing.Size(136, 23);
			this.saveGlobalSettingsButton.TabIndex = 2;
			this.saveGlobalSettingsButton.Text = "Save Global Settings";
			this.saveGlobalSettingsButton.Click += new System.EventHandler(this.saveGlobalSettingsButton_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Defect XSLT";
			// 
			// defectXsltTextBox
			// 
			this.defectXsltTextBox.Location = new System.Drawing.Point(96, 8);
			this.defectXsltTextBox.Multiline = true;
			this.defectXsltTextBox.Name = "defectXsltTextBox";
			this.defectXsltTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.defectXsltTextBox.Size = new System.Drawing.Size(368, 88);
			this.defectXsltTextBox.TabIndex = 0;
			this.defectXsltTextBox.Text = "";
			// 
			// featureXsltTextBox
			// 
			this.featureXsltTextBox.Location = new System.Drawing.Point(96, 104);
			this.featureXsltTextBox.Multiline = true;
			this.featureXsltTextBox.Name = "featureXsltTextBox";
			this.featureXsltTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.featureXsltTextBox.Size = new System.Drawing.Size(368, 88);
			this.featureXsltTextBox.TabIndex = 0;
			this.featureXsltTextBox.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "Feature XSLT";
			// 
			// getGlobalSettingsButton
			// 
			this.getGlobalSettingsButton.Location = new System.Drawing.Point(96, 340);
			this.getGlobalSettingsButton.Name = "getGlobalSettingsButton";
			this.getGlobalSettingsButton.Size = new System.Drawing.Size(136, 23);
			this.getGlobalSettingsButton.TabIndex = 2;
			this.getGlobalSettingsButton.Text = "Get Global Settings";
			this.getGlobalSettingsButton.Click += new System.EventHandler(this.getGlobalSettingsButton_Click);
			// 
			// globalSettingsTextBox
			// 
			this.globalSettingsTextBox.Location = new System.Drawing.Point(96, 372);
			this.globalSettingsTextBox.Multiline = true;
			this.globalSettingsTextBox.Name = "globalSettingsTextBox";
			this.globalSettingsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.globalSettingsTextBox.Size = new System.Drawing.Size(368, 88);
			this.globalSettingsTextBox.TabIndex = 0;
			this.globalSettingsTextBox.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 372);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 23);
			this.label3.TabIndex = 1;
			this.label3.Text = "Global Settings";
			// 
			// sqlEncodeButton
			// 
			this.sqlEncodeButton.Location = new System.Drawing.Point(244, 340);
			this.sqlEncodeButton.Name = "sqlEncodeButton";
			this.sqlEncodeButton.Size = new System.Drawing.Size(136, 23);
			this.sqlEncodeButton.TabIndex = 2;
			this.sqlEncodeButton.Text = "SQL-Encode Settings";
			this.sqlEncodeButton.Click += new System.EventHandler(this.sqlEncodeButton_Click);
			// 
			// projectsTabPage
			// 
			this.projectsTabPage.Controls.Add(this.recalculatePathsButton);
			this.projectsTabPage.Location = new System.Drawing.Point(4, 22);
			this.projectsTabPage.Name = "projectsTabPage";
			this.projectsTabPage.Size = new System.Drawing.Size(472, 468);
			this.projectsTabPage.TabIndex = 1;
			this.projectsTabPage.Text = "Project Tools";
			// 
			// recalculatePathsButton
			// 
			this.recalculatePathsButton.Location = new System.Drawing.Point(16, 8);
			this.recalculatePathsButton.Name = "recalculatePathsButton";
			this.recalculatePathsButton.Size = new System.Drawing.Size(208, 23);
			this.recalculatePathsButton.TabIndex = 0;
			this.recalculatePathsButton.Text = "Recalculate All Project Paths";
			this.recalculatePathsButton.Click += new System.EventHandler(this.recalculatePathsButton_Click);
			// 
			// taskXsltTextBox
			// 
			this.taskXsltTextBox.Location = new System.Drawing.Point(96, 202);
			this.taskXsltTextBox.Multiline = true;
			this.taskXsltTextBox.Name = "taskXsltTextBox";
			this.taskXsltTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.taskXsltTextBox.Size = new System.Drawing.Size(368, 88);
			this.taskXsltTextBox.TabIndex = 3;
			this.taskXsltTextBox.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 202);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "Task XSLT";
			// 
			// AdminToolsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 494);
			this.Controls.Add(this.tabControl1);
			this.Name = "AdminToolsForm";
			this.Text = "AdminToolsForm";
			this.Load += new System.EventHandler(this.AdminToolsForm_Load);
			this.tabControl1.ResumeLayout(false);
			this.xmlEncoderTabPage.ResumeLayout(false);
			this.projectsTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void saveGlobalSettingsButton_Click(object sender, EventArgs e)
		{
			GlobalSettings settings = null;

			try
			{
				settings = GlobalSettings.Get();
			}
			catch(Exception error)
			{
				// If loading fails, nothing is saved, so the stored settings are kept.
				MessageBox.Show(error.Message);
				return;
			}

			// All other settings fields keep the values just loaded.
			settings.DefectHistoryXslt = defectXsltTextBox.Text;
			settings.FeatureHistoryXslt = featureXsltTextBox.Text;
			settings.TaskHistoryXslt = taskXsltTextBox.Text;
			
			// Save runs outside the try block, so a failure here is not caught by this handler.
			settings.Save();
		}

		private void AdminToolsForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				GlobalSettings settings = GlobalSettings.Get();
				defectXsltTextBox.Text = settings.DefectHistoryXslt;
				featureXsltTextBox.Text = settings.FeatureHistoryXslt;
				taskXsltTextBox.Text = settings.TaskHistoryXslt;
			}
			catch(Exception error)
			{
				MessageBox.Show(error.Message);
			}
		}


		private void recalculatePathsButton_Click(object sender, EventArgs e)
		{
			Projects projects = new Projects();
			projects.UpdateProjectPaths();
		}

		private void getGlobalSettingsButton_Click(object sender, EventArgs e)
		{
			// The raw XML is read with a plain-text query, bypassing the GlobalSettings class.
			DataSet results = Common.Data.SqlHelper.ExecuteDataset(DataTools.GetConnectionString(), CommandType.Text, "Select GlobalSettingsXml From GlobalSettings");
			// Only the first column of the first row is shown; an empty table shows nothing.
			globalSettingsTextBox.Text = results.Tables[0].Rows.Count == 0 ? string.Empty : results.Tables[0].Rows[0][0].ToString();
		}

		private void sqlEncodeButton_Click(object sender, EventArgs e)
		{
			// Each single quote is doubled, so a'b becomes a''b and can sit inside a SQL string
			// literal; clicking twice gives a''''b.
			globalSettingsTextBox.Text = globalSettingsTextBox.Text.Replace("'", "''");		
		}
	}
}
