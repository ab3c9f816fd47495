/*
 * Edits the field-security settings of one security role across three item types: defects,
 * features and tasks. On load it localizes the form and fills three checked lists, one per record
 * type, with the editable fields from a single Fields dataset. It then loads the role named by
 * SecurityRoleId, or creates a new one when that id is not above zero. It ticks the role's saved
 * fields and enables each list only while its checkbox is ticked. OK writes the three flags, adds
 * or updates the role, deletes the role's field rows and writes one row for every checked item in
 * all three lists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;
using ProjectItemType = Telrino.OnTime.DataLayer.Items.ItemTypes;


namespace Telrino.OnTime.UserInterface
{
	public class SecuritySettingsAdvancedForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TabControl fieldSecurityTabControl;
		private System.Windows.Forms.TabPage defectFieldsTabPage;
		private System.Windows.Forms.TabPage featureFieldsTabPage;
		private System.Windows.Forms.TabPage taskFieldsTabPage;
		private System.Windows.Forms.CheckBox defectFieldsCheckBox;
		private Telrino.WinControls.DralelorCheckedListBox defectFieldsCheckedListBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private Telrino.WinControls.DralelorCheckedListBox taskFieldsCheckedListBox;
		private System.Windows.Forms.CheckBox taskFieldsCheckBox;
		private Telrino.WinControls.DralelorCheckedListBox featureFieldsCheckedListBox;
		private System.Windows.Forms.CheckBox featureFieldsCheckBox;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Role being edited, filled by InitializeControl. If the lookup by id returns null, the
		/// flags and lists stay at their designer defaults, and Save returns false, so OK leaves
		/// the dialog open.
		/// </summary>
		private SecurityRole _securityRole = null;
		/// <summary>
		/// Read only when the form loads, so the caller must set it before the form is shown. A
		/// value of zero or less means a new role is created.
		/// </summary>
		private int _securityRoleId = 0;
		
		public SecuritySettingsAdvancedForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SecuritySettingsAdvancedForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.fieldSecurityTabControl = new System.Windows.Forms.TabControl();
			this.defectFieldsTabPage = new System.Windows.Forms.TabPage();
			this.defectFieldsCheckedListBox = new Telrino.WinControls.DralelorCheckedListBox();
			this.defectFieldsCheckBox = new System.Windows.Forms.CheckBox();
			this.featureFieldsTabPage = new System.Windows.Forms.TabPage();
			this.featureFieldsCheckedListBox = new Telrino.WinControls.DralelorCheckedListBox();
			this.featureFieldsCheckBox = new System.Windows.Forms.CheckBox();
			this.taskFieldsTabPage = new System.Windows.Forms.TabPage();
			this.taskFieldsCheckedListBox = new Telrino.WinControls.DralelorCheckedListBox();
			this.taskFieldsCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.fieldSecurityTabControl.SuspendLayout();
			this.defectFieldsTabPage.SuspendLayout();
			this.featureFieldsTabPage.SuspendLayout();
			this.taskFieldsTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.fieldSecurityTabControl);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(4, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(304, 320);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "res_securitySettings_FieldSecurity";
			// 
			// fieldSecurityTabControl
			// 
			this.fieldSecurityTabControl.Controls.Add(this.defectFieldsTabPage);
			this.fieldSecurityTabControl.Controls.Add(this.featureFieldsTabPage);
			this.fieldSecurityTabControl.Controls.Add(this.taskFieldsTabPage);
			this.fieldSecurityTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fieldSecurityTabControl.Location = new System.Drawing.Point(3, 16);
			this.fieldSecurityTabControl.Name = "fieldSecurityTabControl";
			this.fieldSecurityTabControl.SelectedIndex = 0;
			this.fieldSecurityTabControl.Size = new System.Drawing.Size(298, 301);
			this.fieldSecurityTabControl.TabIndex = 0;
			// 
			// defectFieldsTabPage
			// 
			this.defectFieldsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.defectFieldsTabPage.Controls.Add(this.defectFieldsCheckedListBox);
			this.defectFieldsTabPage.Controls.Add(this.defectFieldsCheckBox);
			this.defectFieldsTabPage.Location = new System.Drawing.Point(4, 22);
			this.defectFieldsTabPage.Name = "defectFieldsTabPage";
			this.defectFieldsTabPage.Size = new System.Drawing.Size(290, 275);
			this.defectFieldsTabPage.TabIndex = 0;
			this.defectFieldsTabPage.Text = "res_securitySettings_Tab_DefectFields";
			// 
			// defectFieldsCheckedListBox
			// 
			this.defectFieldsCheckedListBox.CheckOnClick = true;
			this.defectFieldsCheckedListBox.Location = new System.Drawing.Point(8, 32);
			this.defectFieldsCheckedListBox.Name = "defectFieldsCheckedListBox";
			this.defectFieldsCheckedListBox.Size = new System.Drawing.Size(272, 229);
			this.defectFieldsCheckedListBox.TabIndex = 1;
			// 
			// defectFieldsCheckBox
			// 
			this.defectFieldsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.defectFieldsCheckBox.Location = new System.Drawing.Point(8, 8);
			this.defectFieldsCheckBox.Name = "defectFieldsCheckBox";
			this.defectFieldsCheckBox.Size = new System.Drawing.Size(276, 20);
			this.defectFieldsCheckBox.TabIndex = 0;
			this.defectFieldsCheckBox.Text = "res_securitySettings_EnableFieldSecurity";
			this.defectFieldsCheckBox.CheckedChanged += new System.EventHandler(this.defectFieldsCheckBox_CheckedChanged);
			// 
			// featureFieldsTabPage
			// 
			this.featureFieldsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.featureFieldsTabPage.Controls.Add(this.featureFieldsCheckedListBox);
			this.featureFieldsTabPage.Controls.Add(this.featureFieldsCheckBox);
			this.featureFieldsTabPage.Location = new System.Drawing.Point(4, 22);
			this.featureFieldsTabPage.Name = "featureFieldsTabPage";
			this.featureFieldsTabPage.Size = new System.Drawing.Size(290, 275);
			this.featureFieldsTabPage.TabIndex = 1;
			this.featureFieldsTabPage.Text = "res_securitySettings_Tab_FeatureFields";
			// 
			// featureFieldsCheckedListBox
			// 
			this.featureFieldsCheckedListBox.CheckOnClick = true;
			this.featureFieldsCheckedListBox.Location = new System.Drawing.Point(8, 32);
			this.featureFieldsCheckedListBox.Name = "featureFieldsCheckedListBox";
			this.featureFieldsCheckedListBox.Size = new System.Drawing.Size(272, 229);
			this.featureFieldsCheckedListBox.TabIndex = 3;
			// 
			// featureFieldsCheckBox
			// 
			this.featureFieldsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.featureFieldsCheckBox.Location = new System.Drawing.Point(8, 8);
			this.featureFieldsCheckBox.Name = "featureFieldsCheckBox";
			this.featureFieldsCheckBox.Size = new System.Drawing.Size(276, 20);
			this.featureFieldsCheckBox.TabIndex = 2;
			this.featureFieldsCheckBox.Text = "res_securitySettings_EnableFieldSecurity";
			this.featureFieldsCheckBox.CheckedChanged += new System.EventHandler(this.featureFieldsCheckBox_CheckedChanged);
			// 
			// taskFieldsTabPage
			// 
			this.taskFieldsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.taskFieldsTabPage.Controls.Add(this.taskFieldsCheckedListBox);
			this.taskFieldsTabPage.Controls.Add(this.taskFieldsCheckBox);
			this.taskFieldsTabPage.Location = new System.Drawing.Point(4, 22);
			this.taskFieldsTabPage.Name = "taskFieldsTabPage";
			this.taskFieldsTabPage.Size = new System.Drawing.Size(290, 275);
			this.taskFieldsTabPage.TabIndex = 2;
			this.taskFieldsTabPage.Text = "res_securitySettings_Tab_TaskFields";
			// 
			// taskFieldsCheckedListBox
			// 
			this.taskFieldsCheckedListBox.CheckOnClick = true;
			this.taskFieldsCheckedListBox.Location = new System.Drawing.Point(8, 32);
			this.taskFieldsCheckedListBox.Name = "taskFieldsCheckedListBox";
			this.taskFieldsCheckedListBox.Size = new System.Drawing.Size(272, 229);
			this.taskFieldsCheckedListBox.TabIndex = 3;
			// 
			// taskFieldsCheckBox
			// 
			this.taskFieldsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.taskFieldsCheckBox.Location = new System.Drawing.Point(8, 8);
			this.taskFieldsCheckBox.Name = "taskFieldsCheckBox";
			this.taskFieldsCheckBox.Size = new System.Drawing.Size(276, 20);
			this.taskFieldsCheckBox.TabIndex = 2;
			this.taskFieldsCheckBox.Text = "res_securitySettings_EnableFieldSecurity";
			this.taskFieldsCheckBox.CheckedChanged += new System.EventHandler(this.taskFieldsCheckBox_CheckedChanged);
			// 
			// okButton
			// 
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(75, 328);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "res_securitySettings_OkButton";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(163, 328);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "res_securitySettings_CancelButton";
			// 
			// SecuritySettingsAdvancedForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(312, 358);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SecuritySettingsAdvancedForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "res_securitySettingsAdvanced_Title";
			this.Load += new System.EventHandler(this.SecuritySettingsAdvancedForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.fieldSecurityTabControl.ResumeLayout(false);
			this.defectFieldsTabPage.ResumeLayout(false);
			this.featureFieldsTabPage.ResumeLayout(false);
			this.taskFieldsTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		#region Properties
		/// <summary>
		/// Write-only: the form never reports the id back. The caller supplies it and the form
		/// reads it once, during Load.
		/// </summary>
		public int SecurityRoleId
		{
			set {_securityRoleId = value;}
		}
		#endregion


		#region UI Events
		/// <summary>
		/// Order matters here. The lists must be bound by LoadFields before InitializeControl ticks
		/// saved fields, because CheckItem matches against the bound rows.
		/// </summary>
		private void SecuritySettingsAdvancedForm_Load(object sender, System.EventArgs e)
		{
			Localize();

			LoadFields();

			InitializeControl();

			RefreshControls();
		}
		#endregion


		#region Private Functions
		private void Localize()
		{
			OnTimeApplication.LocalizeControl(this);
		}

		private void LoadFields()
		{
			defectFieldsCheckedListBox.Items.Clear();
			using(DataSet dataSet = (new Fields()).GetAllDataSet())
			{
				if(dataSet != null)
				{
					DataView dataView;

					//-- Defects
					dataView = new DataView(dataSet.Tables[0],
																	"IsEditable = 1 And RecordType = " + ((int)ProjectItemType.Defect).ToString(),
																	"FieldLabel",
																	DataViewRowState.CurrentRows);
					defectFieldsCheckedListBox.DisplayMember = "FieldLabel";
					// FieldId as ValueMember is what lets CheckItem and Save read a row's id
					// through SelectedValue.
					defectFieldsCheckedListBox.ValueMember = "FieldId";
					defectFieldsCheckedListBox.DataSource = dataView;

					//-- Features
					dataView = new DataView(dataSet.Tables[0],
																	"IsEditable = 1 And RecordType = " + ((int)ProjectItemType.Feature).ToString(),
																	"FieldLabel",
																	DataViewRowState.CurrentRows);
					featureFieldsCheckedListBox.DisplayMember = "FieldLabel";
					featureFieldsCheckedListBox.ValueMember = "FieldId";
					featureFieldsCheckedListBox.DataSource = dataView;

					//-- Tasks
					dataView = new DataView(dataSet.Tables[0],
																	"IsEditable = 1 And RecordType = " + ((int)ProjectItemType.Task).ToString(),
																	"FieldLabel",
																	DataViewRowState.CurrentRows);
					taskFieldsCheckedListBox.DisplayMember = "FieldLabel";
					taskFieldsCheckedListBox.ValueMember = "FieldId";
					taskFieldsCheckedListBox.DataSource = dataView;
				}
			}
		}

		private void InitializeControl()
		{
			// Only a positive id is looked up; any other value gets a fresh SecurityRole.
			if(_securityRoleId > 0)
			{
				SecurityRoles securityRoles = new SecurityRoles();
				_securityRole = securityRoles.GetBySecurityRoleId(_securityRoleId);
			}
			else
			{
				_securityRole = new SecurityRole();
			}

			if(_securityRole != null)
			{
				defectFieldsCheckBox.Checked = _securityRole.UseDefectFields;
				featureFieldsCheckBox.Checked = _securityRole.UseFeatureFields;
				taskFieldsCheckBox.Checked = _securityRole.UseTaskFields;

				// Saved field rows are read only for a role that already has a positive id.
				if(_securityRole.SecurityRoleId > 0)
				{
					SecurityRoleFields securityRoleFields = new SecurityRoleFields();

					//-- Check fields
					using(DataSet dataSet = securityRoleFields.GetById(_securityRole.SecurityRoleId))
					{
						if(dataSet != null)
						{
							// Each saved FieldId is offered to all three lists. A list ticks it
							// only if one of its bound rows has that id, so each id lands in the
							// list for its own record type.
							foreach(DataRow dataRow in dataSet.Tables[0].Rows)
							{
								//-- Defects
								CheckItem(defectFieldsCheckedListBox, (int)dataRow["FieldId"]);

								//-- Features
								CheckItem(featureFieldsCheckedListBox, (int)dataRow["FieldId"]);

								//-- Tasks
								CheckItem(taskFieldsCheckedListBox, (int)dataRow["FieldId"]);
							}
						}
					}

					// CheckItem leaves the selection on whatever row it last visited, so each
					// non-empty list is moved back to its first row.
					if(defectFieldsCheckedListBox.Items.Count > 0)
						defectFieldsCheckedListBox.SelectedIndex = 0;

					if(featureFieldsCheckedListBox.Items.Count > 0)
						featureFieldsCheckedListBox.SelectedIndex = 0;

					if(taskFieldsCheckedListBox.Items.Count > 0)
						taskFieldsCheckedListBox.SelectedIndex = 0;
				}
			}

			RefreshControls();
		}

		/// <summary>
		/// Finds a row by id by selecting rows one at a time and reading SelectedValue, then ticks
		/// the first match. For example, with ids 4, 7, 9 and id 7, it selects index 0, then index
		/// 1, and ticks index 1. An empty list, or an id with no match, ticks nothing.
		/// </summary>
		private void CheckItem(CheckedListBox list, int id)
		{
			for(int i = 0; i < list.Items.Count; i++)
			{
				list.SelectedIndex = i;

				if((int)list.SelectedValue == id)
				{
					list.SetItemChecked(i, true);
					break;
				}
			}
		}

		/// <summary>
		/// A list is usable only while its enable checkbox is ticked. Its checked items are kept
		/// either way and are still saved.
		/// </summary>
		private void RefreshControls()
		{
			defectFieldsCheckedListBox.Enabled = defectFieldsCheckBox.Checked;
			featureFieldsCheckedListBox.Enabled = featureFieldsCheckBox.Checked;
			taskFieldsCheckedListBox.Enabled = taskFieldsCheckBox.Checked;
		}

		private bool Save()
		{
			if(_securityRole != null)
			{
				//-- Save the primary record
				_securityRole.UseDefectFields = defectFieldsCheckBox.Checked;
				_securityRole.UseFeatureFields = featureFieldsCheckBox.Checked;
				_securityRole.UseTaskFields = taskFieldsCheckBox.Checked;

				SecurityRoles securityRoles = new SecurityRoles();
				// The role is added or updated first, and the field rows below use
				// _securityRole.SecurityRoleId as it stands after that call.
				if(_securityRole.SecurityRoleId > 0)
				{
					securityRoles.UpdateSecurityRole(_securityRole);
				}
				else
				{
					securityRoles.AddSecurityRole(_securityRole);
				}

				//-- Delete prior entries
				SecurityRoleFields securityRoleFields = new SecurityRoleFields();
				// The role's field rows are replaced outright: the old rows are removed, then the
				// currently checked items are written back.
				securityRoleFields.Delete(_securityRole.SecurityRoleId);

				//-- Save the specified fields
				for(int i = 0; i < defectFieldsCheckedListBox.CheckedIndices.Count; i++)
				{
					// Selecting the checked row exposes its FieldId through SelectedValue. For
					// example, checked indices {0, 2} lead to two AddNewRoleField calls.
					defectFieldsCheckedListBox.SelectedIndex = defectFieldsCheckedListBox.CheckedIndices[i];
					securityRoleFields.AddNewRoleField(_securityRole.SecurityRoleId, (int)defectFieldsCheckedListBox.SelectedValue);
				}

				for(int i = 0; i < featureFieldsCheckedListBox.CheckedIndices.Count; i++)
				{
					featureFieldsCheckedListBox.SelectedIndex = featureFieldsCheckedListBox.CheckedIndices[i];
					securityRoleFields.AddNewRoleField(_securityRole.SecurityRoleId, (int)featureFieldsCheckedListBox.SelectedValue);
				}

				for(int i = 0; i < taskFieldsCheckedListBox.CheckedIndices.Count; i++)
				{
					taskFieldsCheckedListBox.SelectedIndex = taskFieldsCheckedListBox.CheckedIndices[i];
					securityRoleFields.AddNewRoleField(_securityRole.SecurityRoleId, (int)taskFieldsCheckedListBox.SelectedValue);
				}

				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion


		#region Events
		private void okButton_Click(object sender, System.EventArgs e)
		{
			// The dialog closes with OK only when Save returns true. Cancel closes through the
			// button's own DialogResult.
			if(Save())
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// All three checkbox handlers do the same thing: they re-sync every list's Enabled state
		/// with its checkbox.
		/// </summary>
		private void defectFieldsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			RefreshControls();
		}

		private void taskFieldsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			RefreshControls();
		}

		private void featureFieldsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			RefreshControls();
		}
		#endregion
	}
}
