/*
 * Both kinds of state are read when the dialog runs: OnLoad takes the project id from the current
 * user's view settings, and the click handler reads the check boxes and the date. OnLoad also puts
 * that project's name on the label. The check box handler keeps Archive enabled only while at
 * least one kind is checked. The click handler asks Projects to archive each checked kind in turn
 * and adds up the counts it returns.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Archives the old items of the user's selected project and its subprojects (of all projects
	/// when none is selected): the defects, features and tasks checked that have not changed since
	/// the date are marked archived, and the lists hide them unless archived items are shown.
	/// Archive tells how many were marked and closes with OK; Cancel changes nothing.
	/// </summary>
	public sealed class ArchiveForm : BaseForm
	{
		private Label itemsLabel;
		private CheckBox defectsCheckBox;
		private CheckBox featuresCheckBox;
		private CheckBox tasksCheckBox;
		private Label projectLabel;
		private Label projectNameLabel;
		private Label dateLabel;
		private DateTimePicker dateTimePicker;
		private Button archiveButton;
		private Button cancelButton;

		private int _projectId;

		public ArchiveForm()
		{
			InitializeComponent();
			// The default cut-off date is one year before today.
			dateTimePicker.Value = DateTime.Today.AddYears(-1);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_projectId = _currentUser.Settings.UserView.SelectedProjectId;
			projectNameLabel.Text = _rm.GetString("archive_AllProjects");
			// An id of zero or less leaves the all-projects text in place.
			if(_projectId > 0)
			{
				DataRow[] rows = new Projects().GetAllDataSet().Tables[0].Select("ProjectId = " + _projectId);
				// If no project row has the id, the label keeps the all-projects text.
				if(rows.Length > 0)
					projectNameLabel.Text = rows[0]["Name"].ToString();
			}
		}

		private void itemCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			archiveButton.Enabled = defectsCheckBox.Checked || featuresCheckBox.Checked || tasksCheckBox.Checked;
		}

		private void archiveButton_Click(object sender, EventArgs e)
		{
			Projects projects = new Projects();
			int archived = 0;
			// Each box's Tag holds the ItemTypes value set in InitializeComponent. For example, 3
			// defects and 5 tasks with features unchecked give a total of 8 in the message.
			foreach(CheckBox checkBox in new[] { defectsCheckBox, featuresCheckBox, tasksCheckBox })
			{
				if(checkBox.Checked)
					archived += projects.ArchiveItems((ItemTypes)checkBox.Tag, _projectId, dateTimePicker.Value.Date);
			}
			MessageBox.Show(this, string.Format(_rm.GetString("archive_ItemsArchived"), archived), _rm.GetString("archive_Title"), MessageBoxButtons.OK);
			// Setting DialogResult closes the modal dialog with OK only after the message has been
			// dismissed.
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.itemsLabel = new Label();
			this.defectsCheckBox = new CheckBox();
			this.featuresCheckBox = new CheckBox();
			this.tasksCheckBox = new CheckBox();
			this.projectLabel = new Label();
			this.projectNameLabel = new Label();
			this.dateLabel = new Label();
			this.dateTimePicker = new DateTimePicker();
			this.archiveButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.itemsLabel.SetBounds(8, 11, 130, 18);
			this.itemsLabel.Text = "res_archive_Items";
			this.defectsCheckBox.SetBounds(144, 8, 160, 20);
			this.defectsCheckBox.Checked = true;
			this.defectsCheckBox.Name = "defectsCheckBox";
			this.defectsCheckBox.Tag = ItemTypes.Defect;
			this.defectsCheckBox.Text = "res_archive_Defects";
			this.defectsCheckBox.CheckedChanged += new EventHandler(this.itemCheckBox_CheckedChanged);
			this.featuresCheckBox.SetBounds(144, 30, 160, 20);
			this.featuresCheckBox.Checked = true;
			this.featuresCheckBox.Name = "featuresCheckBox";
			this.featuresCheckBox.Tag = ItemTypes.Feature;
			this.featuresCheckBox.Text = "res_archive_Features";
			this.featuresCheckBox.CheckedChanged += new EventHandler(this.itemCheckBox_CheckedChanged);
			this.tasksCheckBox.SetBounds(144, 52, 160, 20);
			this.tasksCheckBox.Checked = true;
			this.tasksCheckBox.Name = "tasksCheckBox";
			this.tasksCheckBox.Tag = ItemTypes.Task;
			this.tasksCheckBox.Text = "res_archive_Tasks";
			this.tasksCheckBox.CheckedChanged += new EventHandler(this.itemCheckBox_CheckedChanged);
			this.projectLabel.SetBounds(8, 83, 130, 18);
			this.projectLabel.Text = "res_archive_Project";
			this.projectNameLabel.SetBounds(144, 83, 200, 18);
			this.projectNameLabel.Name = "projectNameLabel";
			this.dateLabel.SetBounds(8, 109, 130, 18);
			this.dateLabel.Text = "res_archive_NotChangedSince";
			this.dateTimePicker.SetBounds(144, 106, 120, 20);
			this.dateTimePicker.Format = DateTimePickerFormat.Short;
			this.dateTimePicker.Name = "dateTimePicker";
			this.archiveButton.SetBounds(188, 142, 75, 23);
			this.archiveButton.Name = "archiveButton";
			this.archiveButton.Text = "res_archive_ArchiveButton";
			this.archiveButton.Click += new EventHandler(this.archiveButton_Click);
			this.cancelButton.SetBounds(269, 142, 75, 23);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "res_cancelButton";
			this.AcceptButton = this.archiveButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(352, 173);
			this.Controls.AddRange(new Control[] { this.itemsLabel, this.defectsCheckBox, this.featuresCheckBox, this.tasksCheckBox, this.projectLabel, this.projectNameLabel, this.dateLabel, this.dateTimePicker, this.archiveButton, this.cancelButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ArchiveForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_archive_Title";
			this.ResumeLayout(false);
		}
	}
}
