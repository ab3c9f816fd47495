/*
 * Edits an existing project when given a positive id, and otherwise builds a new one. The
 * constructor fills the parent list before loading the project's values, OnLoad then selects the
 * parent held in _parentId, and OK copies the controls back into a Project. A new project is added
 * first. Its assigned ProjectId is then used to create blank field-template settings and blank
 * workflow settings for four item types, and ProjectIdForEdit exposes it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.WinControls;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// Adds a project (with no field templates and workflows set for its items) or edits one: its
	/// name, parent, description, start and due dates and whether it is active.
	/// </summary>
	public class AddEditProjectForm : BaseForm
	{
		private readonly Label nameLabel = new Label { Location = new Point( 12, 15 ), AutoSize = true, Text = "res_addEditProjects_Name" };
		private readonly TextBox nameTextBox = new TextBox { Location = new Point( 110, 12 ), Width = 300 };
		private readonly Label parentLabel = new Label { Location = new Point( 12, 43 ), AutoSize = true, Text = "res_addEditProjects_Parent" };
		private readonly ComboBox parentComboBox = new ComboBox { Location = new Point( 110, 40 ), Width = 300, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly DateTimePicker startDatePicker = new DateTimePicker { Location = new Point( 110, 68 ), Width = 140, Format = DateTimePickerFormat.Short, ShowCheckBox = true };
		private readonly DateTimePicker dueDatePicker = new DateTimePicker { Location = new Point( 270, 68 ), Width = 140, Format = DateTimePickerFormat.Short, ShowCheckBox = true };
		private readonly Label datesLabel = new Label { Location = new Point( 12, 71 ), AutoSize = true, Text = "res_addEditProjects_Dates" };
		private readonly CheckBox activeCheckBox = new CheckBox { Location = new Point( 110, 96 ), AutoSize = true, Checked = true, Text = "res_addEditProjects_Active" };
		private readonly Label descriptionLabel = new Label { Location = new Point( 12, 124 ), AutoSize = true, Text = "res_addEditProjects_Description" };
		private readonly TextBox descriptionTextBox = new TextBox { Location = new Point( 110, 121 ), Size = new Size( 300, 80 ), Multiline = true, ScrollBars = ScrollBars.Vertical };
		private readonly Button okButton = new Button { Location = new Point( 254, 214 ), Text = "res_okButton" };
		private readonly Button cancelButton = new Button { Location = new Point( 335, 214 ), Text = "res_cancelButton", DialogResult = DialogResult.Cancel };
		/// <summary>
		/// One instance serves the lookup, the parent list and the save.
		/// </summary>
		private readonly Projects _projects = new Projects();
		/// <summary>
		/// Null in add mode; every add-or-edit branch keys on this.
		/// </summary>
		private readonly Project _project;
		private int _parentId;
		/// <summary>
		/// Stays 0 until OK has added a project.
		/// </summary>
		private int _newProjectId;

		public AddEditProjectForm() : this( 0 )
		{
		}

		public AddEditProjectForm( int projectId )
		{
			// An id of 0 or less means a new project, and no lookup is made.
			_project = projectId > 0 ? _projects.GetByProjectId( projectId ) : null;
			Text = _project == null ? "res_addEditProjects_AddTitle" : "res_addEditProjects_EditTitle";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size( 422, 249 );
			AcceptButton = okButton;
			CancelButton = cancelButton;
			okButton.Click += okButton_Click;
			Controls.AddRange( new Control[] { nameLabel, nameTextBox, parentLabel, parentComboBox, datesLabel, startDatePicker, dueDatePicker, activeCheckBox, descriptionLabel, descriptionTextBox, okButton, cancelButton } );
			// Fills the list before any parent is chosen, so the id set below has rows to be
			// matched against once the form loads.
			FillParents();
			if( _project != null )
			{
				nameTextBox.Text = _project.Name;
				descriptionTextBox.Text = _project.Description;
				SetDate( startDatePicker, _project.StartDate );
				SetDate( dueDatePicker, _project.DueDate );
				activeCheckBox.Checked = _project.IsActive;
				// Seeds the parent selection with the current parent; a caller setting
				// DefaultParentId afterwards overrides it.
				DefaultParentId = _project.ParentId;
			}
			else
			{
				SetDate( startDatePicker, DateTime.Today );
				// MinValidDate counts as no date, so the due date starts unticked while the start
				// date starts ticked at today.
				SetDate( dueDatePicker, OnTimeConstants.MinValidDate );
			}
		}

		/// <summary>
		/// The parent a new project is put under (0: top level).
		/// </summary>
		public int DefaultParentId
		{
			set { _parentId = value; }
		}

		/// <summary>
		/// The project edited, or the one added once the dialog closed with OK.
		/// </summary>
		public int ProjectIdForEdit
		{
			get { return _project != null ? _project.ProjectId : _newProjectId; }
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			// Applied on load rather than in the constructor, so a DefaultParentId set between
			// construction and showing still takes effect.
			parentComboBox.SelectedValue = _parentId;
		}

		private void FillParents()
		{
			DataTable parents = new DataTable();
			parents.Columns.Add( "ProjectId", typeof( int ) );
			parents.Columns.Add( "Name", typeof( string ) );
			// Row 0 stands for the top level and matches a ParentId of 0.
			parents.Rows.Add( 0, _rm.GetString( "allProjects" ) );
			using( DataSet ds = _projects.GetVisibleProjects( _currentUser.Permissions, true ) )
			{
				// Sorting by Path puts each subproject right after its parent, which the
				// indentation below relies on.
				foreach( DataRow row in ds.Tables[0].Select( "", "Path" ) )
				{
					// Subprojects are indented under their parents; the project and its own
					// subprojects cannot be its parent.
					string path = ( string )row["Path"];
					if( _project == null || !path.StartsWith( _project.Path ) )
					{
						// Two spaces of indent for each path piece beyond three: a Path that
						// splits into 3 pieces gets none, 4 pieces get two spaces, 5 pieces get
						// four. The indent goes into Name only; ProjectId is unchanged.
						parents.Rows.Add( row["ProjectId"], new string( ' ', 2 * ( path.Split( '|' ).Length - 3 ) ) + row["Name"] );
					}
				}
			}
			parentComboBox.DisplayMember = "Name";
			parentComboBox.ValueMember = "ProjectId";
			parentComboBox.DataSource = parents;
		}

		/// <summary>
		/// A date after MinValidDate ticks the picker and shows that date; anything else unticks it
		/// and parks the picker on today, so the picker never holds the sentinel value.
		/// </summary>
		private static void SetDate( DateTimePicker picker, DateTime date )
		{
			picker.Checked = date > OnTimeConstants.MinValidDate;
			picker.Value = picker.Checked ? date : DateTime.Today;
		}

		/// <summary>
		/// Reverses SetDate: an unticked picker gives MinValidDate back, a ticked one gives the day
		/// without its time.
		/// </summary>
		private static DateTime GetDate( DateTimePicker picker )
		{
			return picker.Checked ? picker.Value.Date : OnTimeConstants.MinValidDate;
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			// Only the name is required; a blank or spaces-only name keeps the dialog open.
			if( nameTextBox.Text.Trim().Length == 0 )
			{
				MessageBox.Show( _rm.GetString( "addEditProjects_Error_NameRequired" ), _rm.GetString( "addEditProjects_Error_InvalidData" ) );
				return;
			}
			// In edit mode the loaded project object itself is changed and saved.
			Project project = _project ?? new Project();
			project.Name = nameTextBox.Text.Trim();
			project.Description = descriptionTextBox.Text;
			// No selection is saved as top level (0).
			project.ParentId = parentComboBox.SelectedValue == null ? 0 : ( int )parentComboBox.SelectedValue;
			project.StartDate = GetDate( startDatePicker );
			project.DueDate = GetDate( dueDatePicker );
			project.IsActive = activeCheckBox.Checked;
			if( _project != null )
			{
				_projects.UpdateProject( project );
			}
			else
			{
				_projects.AddProject( project );
				ProjectFieldTemplateSettingsHandler templateSettingsHandler = new ProjectFieldTemplateSettingsHandler();
				ProjectWorkflowSettingsHandler workflowSettingsHandler = new ProjectWorkflowSettingsHandler();
				// Each of the four item types gets two blank field-template settings, one for
				// ValidProducts.OnTime and one for ValidProducts.Scrum, plus one blank workflow
				// setting. That makes eight template settings and four workflow settings per new
				// project.
				foreach( ItemTypes itemType in new[] { ItemTypes.Defect, ItemTypes.Feature, ItemTypes.Task, ItemTypes.Incident } )
				{
					templateSettingsHandler.AddProjectFieldTemplateSetting( Projects.CreateBlankFieldTemplateSettings( itemType, project.ProjectId, ValidProducts.OnTime ) );
					templateSettingsHandler.AddProjectFieldTemplateSetting( Projects.CreateBlankFieldTemplateSettings( itemType, project.ProjectId, ValidProducts.Scrum ) );
					workflowSettingsHandler.Save( Projects.CreateBlankWorkflowSettings( itemType, project.ProjectId ) );
				}
				// Reads the id that AddProject left on the project, which ProjectIdForEdit then
				// returns.
				_newProjectId = project.ProjectId;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
