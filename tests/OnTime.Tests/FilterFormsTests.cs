/*
 * Tests the filter management forms both as a user without features and as an administrator. It
 * covers whose filters are visible, copying another user's filter, and adding and editing filters
 * with their conditions. It also covers deletion, and how each kind of condition value is checked,
 * stored and read back. The signed-in user lives in AppDomain data under CurrentUser; each test
 * sets it through SignIn and clears it in finally, so later tests do not run as a leftover user.
 * Dialogs are answered by FormDriver while the click that opens them runs, and message boxes are
 * counted to prove that a refusal was shown.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class FilterFormsTests
	{
		private static T Open<T>( T form ) where T : Form
		{
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Click( Form form, string button )
		{
			// The control is looked up as object because some forms use tool strip buttons and
			// others plain buttons; anything else fails the cast.
			object control = FormDriver.Field<object>( form, button );
			if( control is ToolStripButton )
				( ( ToolStripButton )control ).PerformClick();
			else
				( ( Button )control ).PerformClick();
		}

		private static void Select( ListView list, int index )
		{
			// Clearing first leaves exactly one row selected, so the buttons reflect that row
			// alone.
			list.SelectedItems.Clear();
			list.Items[index].Selected = true;
			Application.DoEvents();
		}

		private static string[] Texts( ListView list, int column = 0 )
		{
			return list.Items.Cast<ListViewItem>().Select( i => i.SubItems[column].Text ).ToArray();
		}

		/// <summary>
		/// Ann (user 1) is an administrator, Bob (user 2) has a role of no features; Bob signs in.
		/// Ann has a shared filter and a private one.
		/// </summary>
		private static void AddUsersAndFilters( TestDatabase db )
		{
			// Filters 1 and 2 belong to user 1 and share a filter type, with the second private;
			// filter 3 has another type and appears only when that type is chosen.
			db.Query( "INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Staff'); INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'), (2, 2, 'Bob', 'Staff');" +
				"INSERT INTO Filters (FilterId, FilterType, UserId, Name, Private) VALUES (1, 0, 1, 'Shared', 0), (2, 0, 1, 'Hidden', 1), (3, 1, 1, 'Features only', 0); SELECT 1" );
			SignIn( 2 );
		}

		private static void SignIn( int userId )
		{
			// The user is reloaded from the database on every call, so permissions granted after
			// an earlier sign-in take effect.
			AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( userId, true ) );
		}

		private static int ColumnId( string resourceName )
		{
			return ( int )new FilterableColumns().GetByFilterType( FilterTypes.Defects ).Tables[0].Select( "ResourceName = '" + resourceName + "'" )[0]["FilterableColumnId"];
		}

		private static AddEditConditionForm OpenCondition( int filterId, int conditionId, string column )
		{
			// ConditionToEditId 0 adds a new condition; an existing id loads that condition for
			// editing.
			AddEditConditionForm form = new AddEditConditionForm { FilterId = filterId, FilterType = FilterTypes.Defects, ConditionToEditId = conditionId, ConditionOrder = 1 };
			Open( form );
			// A null column keeps the column the form loaded, as when editing.
			if( column != null )
			{
				ComboBox columns = FormDriver.Field<ComboBox>( form, "columnNameComboBox" );
				columns.SelectedIndex = columns.FindStringExact( column );
			}
			return form;
		}

		[Fact]
		public void ManagesTheUsersFiltersThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					AddUsersAndFilters( db );
					using( ManageFiltersForm form = Open( new ManageFiltersForm() ) )
					{
						ListView filters = FormDriver.Field<ListView>( form, "filtersListView" );
						// User 2 sees only the shared filter: the private one stays hidden, and
						// filter 3 has another type.
						Assert.Equal( new[] { "Shared" }, Texts( filters ) );
						Assert.Equal( new[] { "Ann Admin", "False" }, new[] { filters.Items[0].SubItems[1].Text, filters.Items[0].SubItems[2].Text } );
						// Another user's filter is copied, not changed.
						Select( filters, 0 );
						Assert.Equal( new[] { false, false, true }, new[] { "editToolStripButton", "deleteToolStripButton", "copyToolStripButton" }.Select( b => FormDriver.Field<ToolStripButton>( form, b ).Enabled ) );
						// The copy belongs to the signed-in user, who may then edit it.
						Click( form, "copyToolStripButton" );
						Assert.Equal( new[] { "Copy of Shared", "Shared" }, Texts( filters ) );
						Select( filters, 0 );
						Assert.True( FormDriver.Field<ToolStripButton>( form, "editToolStripButton" ).Enabled );

						FormDriver.AnswerDialog<AddEditFilterForm>( dialog =>
						{
							// No name, no filter: neither on save nor before a first condition.
							Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Click( dialog, "saveButton" ) ) );
							Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Click( dialog, "addConditionButton" ) ) );
							FormDriver.Field<TextBox>( dialog, "nameTextBox" ).Text = "Open work";
							FormDriver.Field<CheckBox>( dialog, "privateCheckBox" ).Checked = true;
							FormDriver.AnswerDialog<AddEditConditionForm>( condition =>
							{
								ComboBox columns = FormDriver.Field<ComboBox>( condition, "columnNameComboBox" );
								columns.SelectedIndex = columns.FindStringExact( "Status" );
								// The first available status is moved to the selected list; the
								// summary below shows it is Completed.
								FormDriver.Field<ListBox>( condition, "listAvailableItemsListBox" ).SelectedIndex = 0;
								Click( condition, "listSelectOneButton" );
								Click( condition, "saveButton" );
							}, () => Click( dialog, "addConditionButton" ) );
							Assert.Equal( new[] { "Status is one of Completed" }, Texts( FormDriver.Field<ListView>( dialog, "conditionsListView" ) ) );
							Click( dialog, "saveButton" );
						}, () => Click( form, "addToolStripButton" ) );
						// The list is in name order, and the new filter's private column reads
						// True.
						Assert.Equal( new[] { "Copy of Shared", "Open work", "Shared" }, Texts( filters ) );
						Assert.Equal( "True", filters.Items[1].SubItems[2].Text );
						Select( filters, 1 );
						// Selecting a filter shows its conditions as text in the details box.
						Assert.Equal( "Status is one of Completed", FormDriver.Field<TextBox>( form, "filterDetailsTextBox" ).Text );

						FormDriver.AnswerDialog<AddEditFilterForm>( dialog =>
						{
							FormDriver.Field<TextBox>( dialog, "nameTextBox" ).Text = "My open work";
							FormDriver.AnswerDialog<AddEditConditionForm>( condition =>
							{
								// The added condition joins with OR and tests Name with the third
								// text operator, which the summary shows as contains.
								FormDriver.Field<RadioButton>( condition, "orConditionRadioButton" ).Checked = true;
								FormDriver.Field<ComboBox>( condition, "columnNameComboBox" ).SelectedIndex = FormDriver.Field<ComboBox>( condition, "columnNameComboBox" ).FindStringExact( "Name" );
								FormDriver.Field<TextBox>( condition, "textValueTextBox" ).Text = "login";
								FormDriver.Field<ComboBox>( condition, "textOperatorsComboBox" ).SelectedIndex = 2;
								Click( condition, "saveButton" );
							}, () => Click( dialog, "addConditionButton" ) );
							Click( dialog, "saveButton" );
						}, () => Click( form, "editToolStripButton" ) );
						Select( filters, 1 );
						Assert.Equal( "Status is one of Completed OR Name contains \"login\"", FormDriver.Field<TextBox>( form, "filterDetailsTextBox" ).Text );

						Select( filters, 0 );
						// Row 0, the copy, is deleted after one confirmation. Changing
						// SelectedFilterType then reloads the list with the other type's filters.
						Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteToolStripButton" ) ) );
						Assert.Equal( new[] { "My open work", "Shared" }, Texts( filters ) );
						form.SelectedFilterType = FilterTypes.Features;
						Assert.Equal( new[] { "Features only" }, Texts( filters ) );
					}
					// The new filter is expected at id 5, after the three seeded filters and the
					// copy, holding both of its conditions.
					Assert.Equal( 2L, db.Query( "SELECT COUNT(*) FROM FilterConditions WHERE FilterId = 5" ).Rows[0][0] );

					// What the form stored reads back; Ann sees her own private filter but not Bob's.
					using( ManageFiltersForm form = Open( new ManageFiltersForm() ) )
					{
						ListView filters = FormDriver.Field<ListView>( form, "filtersListView" );
						Assert.Equal( new[] { "My open work", "Shared" }, Texts( filters ) );
						// The signed-in user sees his own private filter, listed with his name as
						// creator.
						Assert.Equal( "Bob Staff", filters.Items[0].SubItems[1].Text );
					}
					SignIn( 1 );
					using( ManageFiltersForm form = Open( new ManageFiltersForm() ) )
					{
						// The administrator sees her own private filter but not the other user's,
						// so her role does not open up other users' private filters.
						Assert.Equal( new[] { "Hidden", "Shared" }, Texts( FormDriver.Field<ListView>( form, "filtersListView" ) ) );
					}
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}

		[Fact]
		public void OnlyTheCreatorOrAManagerOfAllFiltersChangesAFilter()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					AddUsersAndFilters( db );
					// The administrator role has the feature whatever is stored for it.
					db.Query( "DELETE FROM SecurityRoleFeatures; SELECT 1" );
					Assert.True( new Users().GetByUserId( 1, false ).Permissions.HasFeatureAccess( SecuredFeatures.Misc_System_ManageAllUsersFilters ) );
					Assert.False( new Users().GetByUserId( 2, false ).Permissions.HasFeatureAccess( SecuredFeatures.Misc_System_ManageAllUsersFilters ) );
					// After the feature is granted to role 2 and user 2 signs in again, that user
					// may edit and delete the administrator's shared filter.
					db.Query( "INSERT INTO SecurityRoleFeatures (SecurityRoleId, SecurityFeatureId) SELECT 2, SecurityFeatureId FROM SecurityFeatures WHERE FeatureKey = 'Misc_System_ManageAllUsersFilters'; SELECT 1" );
					SignIn( 2 );
					using( ManageFiltersForm form = Open( new ManageFiltersForm() ) )
					{
						Select( FormDriver.Field<ListView>( form, "filtersListView" ), 0 );
						Assert.True( FormDriver.Field<ToolStripButton>( form, "editToolStripButton" ).Enabled && FormDriver.Field<ToolStripButton>( form, "deleteToolStripButton" ).Enabled );
					}
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}

		[Fact]
		public void ConditionFormStoresEachKindOfValueAndRefusesBadOnes()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					AddUsersAndFilters( db );
					db.Query( "INSERT INTO Projects (ProjectId, ParentId, Name) VALUES (1, 0, 'Alpha'), (2, 1, 'Alpha sub'), (3, 0, 'Beta'); SELECT 1" );
					// Alpha sub is a child of Alpha; the paths are built from the parent links
					// before the condition form loads its project tree.
					new Projects().UpdateProjectPaths();
					SignIn( 1 );
					using( AddEditConditionForm form = OpenCondition( 1, 0, "Number" ) )
					{
						ComboBox operators = FormDriver.Field<ComboBox>( form, "numericOperatorsComboBox" );
						operators.SelectedIndex = operators.FindStringExact( "is between" );
						Assert.True( FormDriver.Field<TextBox>( form, "numericValue2TextBox" ).Enabled );
						FormDriver.Field<TextBox>( form, "numericValue1TextBox" ).Text = "1";
						// A non-numeric second bound is refused with one message; once it is 5 the
						// condition saves.
						FormDriver.Field<TextBox>( form, "numericValue2TextBox" ).Text = "x";
						Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Click( form, "saveButton" ) ) );
						FormDriver.Field<TextBox>( form, "numericValue2TextBox" ).Text = "5";
						Click( form, "saveButton" );
					}
					FilterCondition stored = new FilterConditions().GetByFilterId( 1 ).Single();
					// Both bounds are stored as text.
					Assert.Equal( new[] { "1", "5" }, new[] { stored.FilterValue1, stored.FilterValue2 } );
					// Editing restores the column, the operator and the second bound.
					using( AddEditConditionForm form = OpenCondition( 1, stored.FilterConditionId, null ) )
					{
						Assert.Equal( "Number", FormDriver.Field<ComboBox>( form, "columnNameComboBox" ).Text );
						Assert.Equal( "is between", FormDriver.Field<ComboBox>( form, "numericOperatorsComboBox" ).Text );
						Assert.Equal( "5", FormDriver.Field<TextBox>( form, "numericValue2TextBox" ).Text );
						// A relative date needs a whole count above zero.
						FormDriver.Field<ComboBox>( form, "columnNameComboBox" ).SelectedIndex = FormDriver.Field<ComboBox>( form, "columnNameComboBox" ).FindStringExact( "Created" );
						FormDriver.Field<RadioButton>( form, "dateIsWithinLastRadioButton" ).Checked = true;
						ComboBox relative = FormDriver.Field<ComboBox>( form, "dateOperatorsNonRangeComboBox" );
						relative.SelectedIndex = relative.FindStringExact( "is within last" );
						FormDriver.Field<TextBox>( form, "dateIsWithinLastTextBox" ).Text = "0";
						Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Click( form, "saveButton" ) ) );
						FormDriver.Field<TextBox>( form, "dateIsWithinLastTextBox" ).Text = "3";
						// Unit index 1 is stored as weeks, as the display string shows. The same
						// condition is edited, so the filter still has just this one.
						FormDriver.Field<ComboBox>( form, "dateIsWithinLastComboBox" ).SelectedIndex = 1;
						Click( form, "saveButton" );
					}
					Assert.Equal( "Created is within last 3 weeks", new Filters().GetByFilterId( 1 ).GetDisplayString() );
					using( AddEditConditionForm form = OpenCondition( 1, 0, "Description" ) )
					{
						// A long text is never compared whole; a project comes with its subprojects.
						Assert.DoesNotContain( "equals", FormDriver.Field<ComboBox>( form, "textOperatorsComboBox" ).Items.Cast<DataRowView>().Select( r => r["DisplayText"] ) );
						FormDriver.Field<ComboBox>( form, "columnNameComboBox" ).SelectedIndex = FormDriver.Field<ComboBox>( form, "columnNameComboBox" ).FindStringExact( "Project" );
						TreeView projects = FormDriver.Field<TreeView>( form, "hierarchyTreeView" );
						// Checking a project checks its subproject too.
						projects.Nodes[0].Checked = true;
						Assert.True( projects.Nodes[0].Nodes[0].Checked );
						Click( form, "saveButton" );
					}
					stored = new FilterConditions().GetByFilterId( 1 ).Last();
					// Checked project ids are stored comma-separated; Beta, left unchecked, is not
					// included.
					Assert.Equal( "1,2", stored.FilterValue1 );
					using( AddEditConditionForm form = OpenCondition( 1, stored.FilterConditionId, null ) )
					{
						TreeView projects = FormDriver.Field<TreeView>( form, "hierarchyTreeView" );
						// Reopened, the tree shows Alpha and its subproject checked and Beta
						// unchecked.
						Assert.Equal( new[] { true, true, false }, new[] { projects.Nodes[0].Checked, projects.Nodes[0].Nodes[0].Checked, projects.Nodes[1].Checked } );
					}
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}
	}
}
