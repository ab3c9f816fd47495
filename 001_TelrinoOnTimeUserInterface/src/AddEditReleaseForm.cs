/*
 * Adds or edits a release in one dialog: the constructor picks a default type for a new release,
 * fills the controls and ticks the release's projects in the project tree. Choosing a type reloads
 * the status list, and the OK button stays enabled only while there is a name and a type. On OK
 * the control values are copied back onto the same Release object, which is then added or updated
 * through Releases. An unticked date picker and the OnTimeConstants.MinValidDate sentinel stand
 * for each other in both directions, through SetDate and GetDate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Adds a release under a parent release (release null), or edits one: its name, type and
	/// status, start and due dates (unchecked: none), whether it is active, its description and
	/// projects. A new release is of the type one level below its parent's, when there is one.
	/// </summary>
	public sealed class AddEditReleaseForm : BaseForm
	{
		private TextBox nameTextBox;
		private ComboBox typeComboBox;
		private ComboBox statusComboBox;
		private DateTimePicker startDatePicker;
		private DateTimePicker dueDatePicker;
		private CheckBox activeCheckBox;
		private TextBox descriptionTextBox;
		private DataTreeView projectsTreeView;
		private Button okButton;

		private readonly Release _release;
		private readonly List<ReleaseType> _releaseTypes;
		/// <summary>
		/// Holds the status ids in the same order as the status combo's items, so the selected
		/// index in the combo is also the index of its id here.
		/// </summary>
		private readonly List<int> _statusIds = new List<int>();

		public AddEditReleaseForm(Release release, int parentReleaseId, ReleaseType parentType, List<ReleaseType> releaseTypes, DataSet releasesData, DataSet projectsData)
		{
			InitializeComponent();
			_releaseTypes = releaseTypes;
			_release = release ?? new Release { ParentReleaseId = parentReleaseId };
			if(release == null)
			{
				// Find returns the first type, in list order, whose Level is greater than the
				// parent's. For example, a parent at level 1 with types at levels 1, 2 and 3 gives
				// the level 2 type, but only if the list is ordered by level.
				ReleaseType below = parentType == null ? null : releaseTypes.Find(rt => rt.Level > parentType.Level);
				// Fallbacks when nothing deeper exists: the parent's own type, then the first type
				// in the list, then 0 when the list is empty.
				_release.ReleaseTypeId = below != null ? below.ReleaseTypeId : parentType != null ? parentType.ReleaseTypeId : releaseTypes.Count > 0 ? releaseTypes[0].ReleaseTypeId : 0;
				_release.ProjectIds = new List<int>();
			}
			else if(_release.ProjectIds == null)
			{
				// Loads the project ids before the loop below ticks them in the tree.
				_release.GetReleaseProjects();
			}

			nameTextBox.Text = _release.Name;
			foreach(ReleaseType releaseType in releaseTypes)
			{
				typeComboBox.Items.Add(releaseType.Name);
			}
			// Setting SelectedIndex fires typeComboBox_SelectedIndexChanged, which fills the
			// statuses. If the type is not in the list the index is -1, so the status list stays
			// empty and OK stays disabled.
			typeComboBox.SelectedIndex = releaseTypes.FindIndex(rt => rt.ReleaseTypeId == _release.ReleaseTypeId);
			SetDate(startDatePicker, _release.StartDate);
			SetDate(dueDatePicker, _release.DueDate);
			activeCheckBox.Checked = _release.IsActive;
			descriptionTextBox.Text = _release.Description;

			// When no project data is passed in, the projects visible to the current user are
			// loaded.
			projectsTreeView.DataTableSource = (projectsData ?? new Projects().GetVisibleProjects(_currentUser.Permissions, null, false, null)).Tables[0];
			projectsTreeView.RefreshDataTree();
			projectsTreeView.ExpandAll();
			foreach(int projectId in _release.ProjectIds)
			{
				projectsTreeView.CheckNodeByTag(projectId);
			}
			// Sets the starting state of OK; a new release has no name yet, so OK starts disabled.
			RefreshOkButton(this, EventArgs.Empty);
		}

		/// <summary>
		/// The release edited; once a new release is saved, its id.
		/// </summary>
		public int ReleaseId
		{
			get { return _release.ReleaseId; }
		}

		private static void SetDate(DateTimePicker picker, DateTime date)
		{
			// A date at or before MinValidDate means no date; in that case the picker is unticked
			// and its value is left as it was.
			picker.Checked = date > OnTimeConstants.MinValidDate;
			if(picker.Checked)
				picker.Value = date;
		}

		private static DateTime GetDate(DateTimePicker picker)
		{
			// Drops the time of day; an unticked picker gives back the same sentinel that SetDate
			// reads.
			return picker.Checked ? picker.Value.Date : OnTimeConstants.MinValidDate;
		}

		/// <summary>
		/// The statuses offered are those of the type chosen.
		/// </summary>
		private void typeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			statusComboBox.Items.Clear();
			_statusIds.Clear();
			if(typeComboBox.SelectedIndex < 0)
				return;
			using(DataSet statuses = new ReleaseStatusTypes().GetByReleaseTypeId(_releaseTypes[typeComboBox.SelectedIndex].ReleaseTypeId))
			{
				foreach(DataRow row in statuses.Tables[0].Rows)
				{
					statusComboBox.Items.Add(row["Name"]);
					_statusIds.Add((int)row["ReleaseStatusTypeId"]);
					// The first row is always selected, and the selection then moves to the row
					// that matches the release's status. If no row matches, the first status stays
					// selected.
					if((int)row["ReleaseStatusTypeId"] == _release.ReleaseStatusTypeId || statusComboBox.SelectedIndex < 0)
						statusComboBox.SelectedIndex = statusComboBox.Items.Count - 1;
				}
			}
		}

		private void RefreshOkButton(object sender, EventArgs e)
		{
			// A name made only of whitespace counts as empty.
			okButton.Enabled = nameTextBox.Text.Trim().Length > 0 && typeComboBox.SelectedIndex >= 0;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			_release.Name = nameTextBox.Text.Trim();
			_release.ReleaseTypeId = _releaseTypes[typeComboBox.SelectedIndex].ReleaseTypeId;
			// A type with no status rows saves status 0.
			_release.ReleaseStatusTypeId = statusComboBox.SelectedIndex < 0 ? 0 : _statusIds[statusComboBox.SelectedIndex];
			_release.StartDate = GetDate(startDatePicker);
			_release.DueDate = GetDate(dueDatePicker);
			_release.IsActive = activeCheckBox.Checked;
			_release.Description = descriptionTextBox.Text;
			// The tags come from the tree's ProjectId field, so each ticked node yields a project
			// id.
			_release.ProjectIds = projectsTreeView.GetCheckedTags().ConvertAll(tag => (int)tag);
			if(_release.ReleaseId == 0)
				new Releases().AddRelease(_release);
			else
				new Releases().UpdateRelease(_release);
			DialogResult = DialogResult.OK;
		}

		private ComboBox AddComboBox(string name, string label, int top)
		{
			Label fieldLabel = new Label();
			fieldLabel.Text = label;
			fieldLabel.SetBounds(12, top + 3, 110, 20);
			ComboBox comboBox = new ComboBox();
			comboBox.Name = name;
			// DropDownList allows only listed entries, which keeps the selected index valid for
			// _releaseTypes and _statusIds.
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.SetBounds(128, top, 244, 21);
			Controls.Add(fieldLabel);
			Controls.Add(comboBox);
			return comboBox;
		}

		private DateTimePicker AddDatePicker(string name, string label, int top)
		{
			Label fieldLabel = new Label();
			fieldLabel.Text = label;
			fieldLabel.SetBounds(12, top + 3, 110, 20);
			DateTimePicker picker = new DateTimePicker();
			picker.Name = name;
			picker.Format = DateTimePickerFormat.Short;
			picker.ShowCheckBox = true;
			picker.SetBounds(128, top, 140, 20);
			Controls.Add(fieldLabel);
			Controls.Add(picker);
			return picker;
		}

		private void InitializeComponent()
		{
			Text = "res_addEditRelease_Title";
			nameTextBox = AddEditCustomerForm.AddField(this, "nameTextBox", "res_addEditRelease_Name", 12);
			nameTextBox.TextChanged += RefreshOkButton;
			typeComboBox = AddComboBox("typeComboBox", "res_addEditRelease_Type", 38);
			typeComboBox.SelectedIndexChanged += typeComboBox_SelectedIndexChanged;
			typeComboBox.SelectedIndexChanged += RefreshOkButton;
			statusComboBox = AddComboBox("statusComboBox", "res_addEditRelease_Status", 64);
			startDatePicker = AddDatePicker("startDatePicker", "res_addEditRelease_StartDate", 90);
			dueDatePicker = AddDatePicker("dueDatePicker", "res_addEditRelease_DueDate", 116);
			activeCheckBox = new CheckBox();
			activeCheckBox.Name = "activeCheckBox";
			activeCheckBox.Text = "res_addEditRelease_Active";
			activeCheckBox.SetBounds(128, 142, 244, 20);
			descriptionTextBox = AddEditCustomerForm.AddField(this, "descriptionTextBox", "res_addEditRelease_Description", 168);
			descriptionTextBox.Multiline = true;
			descriptionTextBox.MaxLength = 0;
			descriptionTextBox.Height = 60;
			Label projectsLabel = new Label();
			projectsLabel.Text = "res_addEditRelease_Projects";
			projectsLabel.SetBounds(12, 237, 110, 20);
			projectsTreeView = new DataTreeView();
			projectsTreeView.Name = "projectsTreeView";
			projectsTreeView.CheckBoxes = true;
			projectsTreeView.DataParentField = "ParentId";
			projectsTreeView.DataTagField = "ProjectId";
			projectsTreeView.DataTextField = "Name";
			projectsTreeView.SetBounds(128, 234, 244, 120);
			Controls.AddRange(new Control[] { activeCheckBox, projectsLabel, projectsTreeView });
			okButton = AddEditCustomerForm.AddButtons(this, 366, okButton_Click);
		}
	}
}
