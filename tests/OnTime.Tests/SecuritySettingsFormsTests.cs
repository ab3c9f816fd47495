/*
 * Exercises the security roles form, its advanced field form and role project access against a
 * test database. Helpers open forms, click buttons by field name, answer the role-name input box,
 * and read a role's link table sorted by id so results compare as arrays. The tests seed four
 * projects in a tree, check the locked administrator role, then create, rename, copy and delete
 * roles. They check which rows land in the feature, project, report and field tables, and what a
 * reopened form shows.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class SecuritySettingsFormsTests
	{
		private static T Open<T>( T form ) where T : Form
		{
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Click( Form form, string button )
		{
			FormDriver.Field<Button>( form, button ).PerformClick();
		}

		private static void AnswerRoleName( Form form, string button, string name )
		{
			// Expects exactly one input box, filled with the name, to appear while the click runs.
			Assert.Equal( 1, FormDriver.AnswerDialogs( "InputBoxForm", box => ManageListTypesFormTests.AnswerInputBox( box, name, null ), () => Click( form, button ) ) );
		}

		private static int[] Checked( CheckedListBox list )
		{
			return list.CheckedIndices.Cast<int>().ToArray();
		}

		private static int[] Ids( TestDatabase db, string table, string column, int roleId )
		{
			// Table and column are joined into the SQL text while the role id is a parameter; each
			// value is cast to int, so the column must hold ints.
			return db.Query( "SELECT " + column + " FROM " + table + " WHERE SecurityRoleId = @id ORDER BY " + column, new MySqlParameter( "@id", roleId ) ).Rows.Cast<DataRow>().Select( r => ( int )r[0] ).ToArray();
		}

		private static void AddProjects( TestDatabase db )
		{
			db.Query( "INSERT INTO Projects (ProjectId, ParentId, Name) VALUES (1, 0, 'Alpha'), (2, 1, 'Alpha sub'), (3, 2, 'Alpha sub sub'), (4, 0, 'Beta'); SELECT 1" );
			// The insert gives no paths; UpdateProjectPaths fills them from ParentId.
			new Projects().UpdateProjectPaths();
		}

		[Fact]
		public void ManagesRolesAndWhatTheyAreGrantedThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				AddProjects( db );
				using( SecuritySettingsForm form = Open( new SecuritySettingsForm() ) )
				{
					ComboBox roles = FormDriver.Field<ComboBox>( form, "securityRoleComboBox" );
					CheckedListBox features = FormDriver.Field<CheckedListBox>( form, "roleFeaturesCheckedListBox" );
					CheckedListBox projectFeatures = FormDriver.Field<CheckedListBox>( form, "roleProjectFeaturesCheckedListBox" );
					CheckedListBox reports = FormDriver.Field<CheckedListBox>( form, "reportsCheckedListBox" );
					TreeView projects = FormDriver.Field<TreeView>( form, "projectsTreeView" );
					// The administrator role has everything, locked.
					Assert.Equal( "Administrators", roles.Text );
					// The administrator role shows 43 features, 43 project features and 4 reports
					// checked.
					Assert.Equal( new[] { 43, 43, 4 }, new[] { features.CheckedItems.Count, projectFeatures.CheckedItems.Count, reports.CheckedItems.Count } );
					Assert.True( projects.Nodes[0].Checked && projects.Nodes[0].Nodes[1].Checked );
					Assert.False( features.Enabled || projects.Enabled || FormDriver.Field<Button>( form, "deleteRoleButton" ).Enabled );
					Assert.Equal( 2, projects.ImageList.Images.Count );

					AnswerRoleName( form, "addNewRoleButton", "Developers" );
					Assert.Equal( new[] { "Administrators", "Developers" }, roles.Items.Cast<object>().Select( i => i.ToString() ) );
					Assert.Equal( "Developers", roles.Text );
					Assert.True( features.Enabled && projects.Enabled );
					Assert.Empty( Checked( features ) );
					Assert.Equal( "All projects", projects.Nodes[0].Text );
					Assert.False( projects.Nodes[0].Checked );
					features.SetItemChecked( 0, true );
					projectFeatures.SetItemChecked( 1, true );
					reports.SetItemChecked( 1, true );
					// Checking a project checks its subprojects; only the project is stored.
					TreeNode alpha = projects.Nodes[0].Nodes[0];
					// Checking Alpha also checks Alpha sub sub two levels down, yet only project 1
					// is stored for the role.
					alpha.Checked = true;
					Assert.True( alpha.Nodes[0].Nodes[0].Checked );
					Click( form, "saveButton" );
					// The rename runs after the save, on the stored role.
					AnswerRoleName( form, "editRoleButton", "Dev team" );
					Assert.Equal( "Dev team", roles.Text );

					FormDriver.AnswerDialog<SecuritySettingsAdvancedForm>( advanced =>
					{
						FormDriver.Field<CheckBox>( advanced, "taskFieldsCheckBox" ).Checked = true;
						FormDriver.Field<CheckedListBox>( advanced, "taskFieldsCheckedListBox" ).SetItemChecked( 0, true );
						Click( advanced, "okButton" );
					}, () => Click( form, "advancedButton" ) );
				}
				Assert.Equal( new[] { 1, 16 }, Ids( db, "SecurityRoleFeatures", "SecurityFeatureId", 2 ) );
				Assert.Equal( new[] { 1 }, Ids( db, "SecurityRoleProjects", "ProjectId", 2 ) );
				// The new database's reports by name: defect details, feature details, ...
				Assert.Equal( new[] { 2 }, Ids( db, "SecurityRoleReports", "ReportId", 2 ) );
				// The first task field by label: "Assigned to".
				Assert.Equal( new[] { ( int )db.Query( "SELECT FieldId FROM Fields WHERE RecordType = 2 ORDER BY FieldLabel LIMIT 1" ).Rows[0][0] }, Ids( db, "SecurityRoleFields", "FieldId", 2 ) );

				using( SecuritySettingsForm form = Open( new SecuritySettingsForm() ) )
				{
					ComboBox roles = FormDriver.Field<ComboBox>( form, "securityRoleComboBox" );
					CheckedListBox features = FormDriver.Field<CheckedListBox>( form, "roleFeaturesCheckedListBox" );
					TreeView projects = FormDriver.Field<TreeView>( form, "projectsTreeView" );
					roles.SelectedIndex = 1;
					Assert.Equal( new[] { 0 }, Checked( features ) );
					Assert.Equal( new[] { 1 }, Checked( FormDriver.Field<CheckedListBox>( form, "roleProjectFeaturesCheckedListBox" ) ) );
					Assert.Equal( new[] { 1 }, Checked( FormDriver.Field<CheckedListBox>( form, "reportsCheckedListBox" ) ) );
					// Reopened, Alpha and its subprojects show checked from the single stored
					// Alpha row; All projects and Beta do not.
					Assert.Equal( new[] { false, true, true, false }, new[] { projects.Nodes[0].Checked, projects.Nodes[0].Nodes[0].Checked, projects.Nodes[0].Nodes[0].Nodes[0].Checked, projects.Nodes[0].Nodes[1].Checked } );

					// The copy is stored at once as role 3 with the same project.
					Click( form, "copyRoleButton" );
					Assert.Equal( "Copy of Dev team", roles.Text );
					Assert.Equal( new[] { 1 }, Ids( db, "SecurityRoleProjects", "ProjectId", 3 ) );
					// A role that a user has is kept.
					db.Query( "INSERT INTO Users (SecurityRoleId) VALUES (3); SELECT 1" );
					// While a user holds role 3, deleting asks for confirmation, answered Yes,
					// then shows one OK message and keeps the role; each AnswerMessageBoxes call
					// expects one box.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Click( form, "deleteRoleButton" ) ) ) ) );
					Assert.Equal( 3, roles.Items.Count );
					db.Query( "DELETE FROM Users; SELECT 1" );
					// With no user holding the role, one confirmation deletes it together with its
					// feature rows.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteRoleButton" ) ) );
					Assert.Equal( new[] { "Administrators", "Dev team" }, roles.Items.Cast<object>().Select( i => i.ToString() ) );
					Assert.Empty( Ids( db, "SecurityRoleFeatures", "SecurityFeatureId", 3 ) );

					// Closing with unsaved changes offers to save them.
					roles.SelectedIndex = 1;
					features.SetItemChecked( 0, false );
					// Answering Yes on close saves the unchecked first feature, leaving only 16,
					// so 1 was that feature's id.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "closeButton" ) ) );
					Assert.Equal( new[] { 16 }, Ids( db, "SecurityRoleFeatures", "SecurityFeatureId", 2 ) );
				}
			}
		}

		[Fact]
		public void AdvancedFormRestrictsTheEditableFieldsOfARole()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				SecurityRole role = new SecurityRole();
				role.RoleName = "Testers";
				int roleId = new SecurityRoles().AddSecurityRole( role );
				using( SecuritySettingsAdvancedForm form = new SecuritySettingsAdvancedForm() )
				{
					form.SecurityRoleId = roleId;
					Open( form );
					CheckedListBox defectFields = FormDriver.Field<CheckedListBox>( form, "defectFieldsCheckedListBox" );
					// All 20 defect fields are listed, sorted by label.
					Assert.Equal( new[] { "Actual duration", "Assigned to", "Build number", "Build number of fix", "Customer contact", "Date fixed", "Date found", "Description", "Due date", "Estimated duration",
						"Name", "Notes", "Priority", "Project", "Release", "Remaining duration", "Reported by", "Severity", "Status", "Workflow step" }, defectFields.Items.Cast<DataRowView>().Select( r => r["FieldLabel"] ) );
					// A list can be changed only while its kind's fields are restricted.
					Assert.False( defectFields.Enabled );
					FormDriver.Field<CheckBox>( form, "defectFieldsCheckBox" ).Checked = true;
					Assert.True( defectFields.Enabled );
					// Index 10 is Name, which is stored as field 1.
					defectFields.SetItemChecked( 10, true );
					Click( form, "okButton" );
				}
				using( SecuritySettingsAdvancedForm form = new SecuritySettingsAdvancedForm() )
				{
					form.SecurityRoleId = roleId;
					Open( form );
					Assert.True( FormDriver.Field<CheckBox>( form, "defectFieldsCheckBox" ).Checked );
					Assert.False( FormDriver.Field<CheckBox>( form, "featureFieldsCheckBox" ).Checked );
					Assert.Equal( new[] { 10 }, Checked( FormDriver.Field<CheckedListBox>( form, "defectFieldsCheckedListBox" ) ) );
					Assert.Empty( Checked( FormDriver.Field<CheckedListBox>( form, "featureFieldsCheckedListBox" ) ) );
				}
				Assert.Equal( new[] { 1 }, Ids( db, "SecurityRoleFields", "FieldId", roleId ) );

				// Without a role id the form stores a new role with its ticked fields.
				using( SecuritySettingsAdvancedForm form = new SecuritySettingsAdvancedForm() )
				{
					// With no SecurityRoleId set, OK stores a new role that gets the ticked field.
					Open( form );
					FormDriver.Field<CheckedListBox>( form, "taskFieldsCheckedListBox" ).SetItemChecked( 0, true );
					Click( form, "okButton" );
				}
				int newRoleId = ( int )db.Query( "SELECT MAX(SecurityRoleId) FROM SecurityRoles" ).Rows[0][0];
				Assert.NotEqual( roleId, newRoleId );
				Assert.Single( Ids( db, "SecurityRoleFields", "FieldId", newRoleId ) );
				// Nothing is stored under role id 0.
				Assert.Empty( Ids( db, "SecurityRoleFields", "FieldId", 0 ) );
			}
		}

		[Fact]
		public void ProjectAccessComesWithSubprojectsAndWithAllProjects()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				AddProjects( db );
				SecurityRoles roles = new SecurityRoles();
				SecurityRole role = new SecurityRole();
				role.RoleName = "Sub";
				// The same SecurityRole object is added twice, giving two ids: one granted project
				// 2, Alpha sub, and one granted project 0.
				int sub = roles.AddSecurityRole( role );
				new SecurityRoleProjects().AddNewRoleProject( sub, 2 );
				int all = roles.AddSecurityRole( role );
				new SecurityRoleProjects().AddNewRoleProject( all, 0 );
				// The administrator role reaches every project with nothing stored.
				db.Query( "DELETE FROM SecurityRoleProjects WHERE SecurityRoleId = 1; SELECT 1" );
				int[] ids = { 0, 1, 2, 3, 4 };
				SecurityRolePermissions permissions = new SecurityRolePermissions( sub );
				// The role reaches project 2 and its subproject 3, but not its parent 1, Beta or
				// 0.
				Assert.Equal( new[] { false, false, true, true, false }, ids.Select( permissions.HasProjectAccess ) );
				permissions = new SecurityRolePermissions( all );
				// Project 0 grants every project.
				Assert.All( ids, id => Assert.True( permissions.HasProjectAccess( id ) ) );
				permissions = new SecurityRolePermissions( 1 );
				// The administrator role reaches every project even with its rows deleted.
				Assert.All( ids, id => Assert.True( permissions.HasProjectAccess( id ) ) );
			}
		}
	}
}
