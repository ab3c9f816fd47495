/*
 * Drives the defects and incidents tabs end to end against a test database. Each test seeds rows
 * with SQL, signs a user in through the app domain's "CurrentUser" data, hosts the control in a
 * form and reaches its private controls through FormDriver, then checks both the list view and the
 * tables. Helpers wait until the list catches up with the loaded data set, read a column's cells
 * sorted, select rows by name, and add items through the add/edit forms. Every test closes its
 * host form at the end.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.UserInterface;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class DefectsIncidentsControlTests
	{
		/// <summary>
		/// Seeds user 1 with role 1 and two root projects, 1 and 2, each with a path of its own id
		/// between bars. Tests append their own inserts and end the batch with SELECT 1.
		/// </summary>
		private const string Setup = "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'), (2, 0, 'App', '|2|');";

		/// <summary>
		/// The tab as the main window joins it: signed in, on the tab, with project 1 selected, the
		/// list loaded through the data layer the main window hands it.
		/// </summary>
		private static User SignIn( MainTabs tab )
		{
			User user = new Users().GetByUserId( 1, false );
			user.Settings.UserView.SelectedProjectId = 1;
			user.Settings.SelectedMainTab = tab;
			// Each test calls this (or sets the slot itself) before any control is hosted.
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			return user;
		}

		/// <summary>
		/// Docks the control in a 1000 by 800 form, shows it, asks for a first refresh and waits
		/// for the rows, then returns the same control so that calls can chain.
		/// </summary>
		private static T Host<T>( T control ) where T : BaseItemControl
		{
			Form host = new Form { Size = new System.Drawing.Size( 1000, 800 ) };
			control.Dock = DockStyle.Fill;
			host.Controls.Add( control );
			host.Show();
			control.RefreshItemListView( true, 0 );
			Wait( control );
			return control;
		}

		private static void Wait( BaseItemControl control )
		{
			// The loop ends once the data set exists and the list view holds at least as many
			// items as its first table has rows. With three rows loaded and two items shown, it
			// keeps pumping. After 10 seconds it gives up without failing, and the assertions that
			// follow report the gap.
			DateTime until = DateTime.Now.AddSeconds( 10 );
			do
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep( 20 );
			}
			while( ( control.ItemsDataSet == null || List( control ).Items.Count < control.ItemsDataSet.Tables[0].Rows.Count ) && DateTime.Now < until );
			// One more pump handles what the last load queued after the count was met.
			Application.DoEvents();
		}

		private static AxoListView List( BaseItemControl control )
		{
			// A defects control keeps its list in "defectsListView"; any other control is looked
			// up as "incidentsListView".
			return FormDriver.Field<AxoListView>( control, control is DefectsControl ? "defectsListView" : "incidentsListView" );
		}

		private static string[] Column( BaseItemControl control, string header )
		{
			// First throws if no header has this text, so a test fails on a missing column rather
			// than reading the wrong one.
			int column = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == header ).Index;
			// The cells are sorted, so expected arrays need not follow the list's display order.
			return List( control ).Items.Cast<ListViewItem>().Select( i => i.SubItems[column].Text ).OrderBy( n => n ).ToArray();
		}

		private static void Select( BaseItemControl control, string name )
		{
			int column = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == "Name" ).Index;
			// Every item is set, not only the match, so rows selected earlier are deselected; two
			// rows with the same name would both end up selected.
			foreach( ListViewItem item in List( control ).Items ) item.Selected = item.SubItems[column].Text == name;
			Application.DoEvents();
		}

		private static void Add<T>( BaseItemControl control, string name, Action<T> fill ) where T : BaseAddEditItemForm
		{
			control.AddItem();
			// Single requires exactly one open form of type T, so a form left open by an earlier
			// step fails the test here.
			T form = Application.OpenForms.OfType<T>().Single();
			FormDriver.Field<TextBox>( form, "nameTextBox" ).Text = name;
			fill( form );
			FormDriver.Field<Button>( form, "okButton" ).PerformClick();
			// Waiting lets the list reload with the new item before the caller reads it.
			Wait( control );
		}

		private static DefectsControl HostDefects( User user )
		{
			DefectsControl control = new DefectsControl();
			// The arguments are ignored: each refresh loads both the count and the project page
			// for the given user, so the project shown comes from that user's settings.
			control.RefreshItemsDataSetFunction = ( projectId, archived, inactive, subprojects ) =>
			{
				control.ItemsCountDataSet = new Defects().GetTotalItemsCount( PageIdType.Project, user );
				control.ItemsDataSet = new Defects().GetPage( PageIdType.Project, 0, 0, user, false );
			};
			return Host( control );
		}

		private static void ShowTab( DefectsControl control, string tabPage )
		{
			FormDriver.Field<AxoTabControl>( control, "defectsTabControl" ).SelectedTab = FormDriver.Field<TabPage>( control, tabPage );
			Application.DoEvents();
		}

		/// <summary>
		/// The Notes tab of a defect is edited in place (its Edit enabled by the kind's Notes field)
		/// and saved to the defect.
		/// </summary>
		[Fact]
		public void EditsADefectsNotesInPlace()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( Setup + "INSERT INTO Defects (ProjectId, Name, Notes) VALUES (1, 'Crash', 'Old'); SELECT 1" );
				DefectsControl control = HostDefects( SignIn( MainTabs.Defects ) );
				Select( control, "Crash" );
				ShowTab( control, "defectNotesTabPage" );
				Telrino.OnTimeWinControls.HtmlTextEditControl notes = FormDriver.Field<Telrino.OnTimeWinControls.HtmlTextEditControl>( control, "defectNotesHtmlTextEditControl" );
				ToolStripButton edit = FormDriver.Field<ToolStripButton>( notes, "_editButton" );
				// The button must be enabled before clicking it means anything, so its state is
				// checked first.
				Assert.True( edit.Enabled );
				edit.PerformClick();
				notes.Text = "Seen again on Friday";
				FormDriver.Field<ToolStripButton>( notes, "_saveButton" ).PerformClick();
				// Contains rather than Equal, so the check holds whatever the editor adds around
				// the text.
				Assert.Contains( "Seen again on Friday", ( string )db.Query( "SELECT Notes FROM Defects" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// A user picked on a defect's Notifications tab joins its list, once, and is on it when
		/// the tab is opened again; Remove takes the user off.
		/// </summary>
		[Fact]
		public void AddsAndRemovesUsersOnADefectsNotificationList()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( Setup + "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName, Email) VALUES (2, 1, 'Bob', 'Busy', 'bob@example.test'); INSERT INTO Defects (ProjectId, Name) VALUES (1, 'Crash'); SELECT 1" );
				User user = SignIn( MainTabs.Defects );
				DefectsControl control = HostDefects( user );
				Select( control, "Crash" );
				ShowTab( control, "defectNotificationListTabPage" );
				Control list = FormDriver.Field<Control>( control, "notificationListControl" );
				ComboBox users = FormDriver.Field<ComboBox>( list, "_userComboBox" );
				users.SelectedValue = 2;
				FormDriver.Field<Button>( list, "_addButton" ).PerformClick();
				// Add is clicked twice for the same user; the Single on the rows below shows that
				// the second click stored no duplicate. That row holds notification type 1, item
				// id 1 and user id 2.
				FormDriver.Field<Button>( list, "_addButton" ).PerformClick();
				Assert.Equal( new object[] { 1, 1, 2 }, db.Query( "SELECT NotificationType, ItemId, UserId FROM NotificationLists" ).Rows.Cast<System.Data.DataRow>().Single().ItemArray );
				control.FindForm().Close();

				// A fresh control reads the list from the database, so the recipient found there
				// was stored and not only kept in the first control.
				control = HostDefects( user );
				Select( control, "Crash" );
				ShowTab( control, "defectNotificationListTabPage" );
				list = FormDriver.Field<Control>( control, "notificationListControl" );
				ListView recipients = FormDriver.Field<ListView>( list, "_listView" );
				// The recipient's address is in the row's second cell.
				Assert.Equal( "bob@example.test", recipients.Items.Cast<ListViewItem>().Single().SubItems[1].Text );
				recipients.Items[0].Selected = true;
				FormDriver.Field<Button>( list, "_removeButton" ).PerformClick();
				Assert.Empty( recipients.Items );
				// COUNT(*) comes back as a long, hence 0L.
				Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM NotificationLists" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// View shows the defect's fields as the defect form lays them out (severity and notes
		/// too), read-only, with nothing to save.
		/// </summary>
		[Fact]
		public void ViewShowsTheDefectsFieldsReadOnly()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// The severity id is taken from the seeded SeverityTypes row named Major, so the
				// test does not depend on its number.
				db.Query( Setup + "INSERT INTO Defects (ProjectId, Name, SeverityTypeId, Notes) SELECT 1, 'Crash', SeverityTypeId, 'Seen twice' FROM SeverityTypes WHERE Name = 'Major'; SELECT 1" );
				DefectsControl control = HostDefects( SignIn( MainTabs.Defects ) );
				Select( control, "Crash" );
				control.ViewItem();
				ViewItemForm view = Application.OpenForms.OfType<ViewItemForm>().Single();
				Application.DoEvents();
				// The view form holds the defect form inside its "itemPanel" panel; false limits
				// Find to that form's direct children.
				AddEditDefectForm fields = view.Controls.Find( "itemPanel", false ).Single().Controls.OfType<AddEditDefectForm>().Single();
				TextBox name = FormDriver.Field<TextBox>( fields, "nameTextBox" );
				Assert.Equal( "Crash", name.Text );
				Assert.True( name.ReadOnly );
				Assert.Equal( "Web", FormDriver.Field<ComboBox>( fields, "projectComboBox" ).Text );
				ComboBox severity = FormDriver.Field<ComboBox>( fields, "severityComboBox" );
				Assert.Equal( "Major", severity.Text );
				Assert.False( severity.Enabled );
				Assert.Equal( "Seen twice", FormDriver.Field<TextBox>( fields, "notesTextBox" ).Text );
				Assert.False( FormDriver.Field<Button>( fields, "okButton" ).Visible );
				// Null shows that viewing registered no edit form for the defect.
				Assert.Null( BaseAddEditItemForm.GetSyncedItemForm( ItemTypes.Defect, control.CurrentDefect.ItemId ) );
				view.Close();
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// The defects context menu offers the assignee's address under "Send e-mail to" and sends
		/// the defect to it over SMTP.
		/// </summary>
		[Fact]
		public void ContextMenuSendsADefectByEmail()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( Setup + "UPDATE Users SET Email = 'ann@example.test'; INSERT INTO Defects (ProjectId, Name, AssignedToId) VALUES (1, 'Crash', 1); SELECT 1" );
				int port;
				// The sink listens on the port it hands back; the test later checks its result for
				// the defect's name.
				System.Threading.Tasks.Task<string> sink = NotificationFormsTests.SmtpSink( out port );
				NotificationSettings settings = new NotificationSettingsHandler().GetNotificationSettings();
				// Notifications are pointed at the local sink and saved before the control is
				// hosted, so the send uses them.
				settings.SmtpServer = "127.0.0.1";
				settings.SmtpPort = port;
				new NotificationSettingsHandler().UpdateNotificationSettings( settings );
				DefectsControl control = HostDefects( SignIn( MainTabs.Defects ) );
				Select( control, "Crash" );
				ToolStripMenuItem email = FormDriver.Field<ToolStripMenuItem>( control, "emailToolStripMenuItem" );
				ToolStripMenuItem assignee = FormDriver.Field<ToolStripMenuItem>( control, "emailAssignedToToolStripMenuItem" );
				Assert.Contains( email, List( control ).ContextMenuStrip.Items.Cast<ToolStripItem>() );
				Assert.True( assignee.Enabled );
				Assert.EndsWith( "ann@example.test", assignee.Text );
				// The seeded defect has no customer, and its customer item is expected to be
				// disabled.
				Assert.False( FormDriver.Field<ToolStripMenuItem>( control, "emailCustomerToolStripMenuItem" ).Enabled );
				assignee.PerformClick();
				SendEmailForm form = Application.OpenForms.OfType<SendEmailForm>().Single();
				Application.DoEvents();
				Assert.Equal( "ann@example.test", FormDriver.Field<TextBox>( form, "toTextBox" ).Text );
				FormDriver.Field<Button>( form, "sendButton" ).PerformClick();
				// Waits at most 10 seconds; a timeout makes Wait return false and fails the test
				// instead of hanging.
				Assert.True( sink.Wait( 10000 ) );
				Assert.Contains( "Crash", sink.Result );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// The defects tab lists the selected project's defects (not archived ones or another
		/// project's); a defect added through the defect form joins the list with its severity;
		/// copying a defect to a feature creates the feature, related to the defect by the default
		/// copy relation; deleting removes the defect.
		/// </summary>
		[Fact]
		public void ListsAddsCopiesAndDeletesDefects()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// Four defects: two active in project 1, one in project 2 and one archived in
				// project 1. Only the first two should be listed.
				db.Query( Setup + "INSERT INTO SeverityTypes (Name) VALUES ('Major');" +
					"INSERT INTO Defects (ProjectId, Name, Description, Archived) VALUES (1, 'Crash', 'On start', 0), (1, 'Typo', '', 0), (2, 'Other', '', 0), (1, 'Old', '', 1); SELECT 1" );
				User user = SignIn( MainTabs.Defects );
				DefectsControl control = new DefectsControl();
				control.RefreshItemsDataSetFunction = ( projectId, archived, inactive, subprojects ) =>
				{
					control.ItemsCountDataSet = new Defects().GetTotalItemsCount( PageIdType.Project, user );
					control.ItemsDataSet = new Defects().GetPage( PageIdType.Project, 0, 0, user, false );
				};
				Host( control );
				Assert.Equal( new[] { "Crash", "Typo" }, Column( control, "Name" ) );

				// Index 1 is expected to be the Major row inserted above; the Severity column
				// check depends on it.
				Add<AddEditDefectForm>( control, "Hang", form => FormDriver.Field<ComboBox>( form, "severityComboBox" ).SelectedIndex = 1 );
				Assert.Equal( new[] { "Crash", "Hang", "Typo" }, Column( control, "Name" ) );
				Assert.Contains( "Major", Column( control, "Severity" ) );
				// With no project chosen on the form, the new defect lands in project 1, the one
				// SignIn selects.
				Assert.Equal( 1, db.Query( "SELECT ProjectId FROM Defects WHERE Name = 'Hang'" ).Rows[0][0] );

				Feature copied = null;
				// The event hands the created feature to the test for the checks that follow.
				control.ItemCopiedToFeature += feature => copied = feature;
				Select( control, "Crash" );
				Assert.True( control.CopyDefectToFeature() );
				Assert.Equal( "Crash", copied.Name );
				Assert.Equal( "On start", db.Query( "SELECT Description FROM Features WHERE ProjectId = 1 AND Name = 'Crash'" ).Rows[0][0] );
				// Copying keeps the source: exactly one Crash defect remains.
				Assert.Equal( 1L, db.Query( "SELECT COUNT(*) FROM Defects WHERE Name = 'Crash'" ).Rows[0][0] );
				// A related row's cells joined by spaces give relation type, item type and item
				// id.
				Assert.Equal( new[] { "Copy Feature " + copied.ItemId }, Related( control, "Crash" ) );
				// The first two columns of the feature's first relation row are joined with a bar
				// and expected to read Copy and 0.
				Assert.Equal( "Copy|0", string.Join( "|", new ItemRelations().GetByItem( Telrino.OnTime.DataLayer.Items.ItemTypes.Feature, copied.ItemId ).Tables[0].Rows[0].ItemArray.Take( 2 ) ) );
				GlobalSettings.ResetCache();

				Select( control, "Typo" );
				// Deleting asks once for confirmation; answering Yes and counting one box shows
				// that no other message appeared.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => control.DeleteSelectedItem() ) );
				Wait( control );
				Assert.Equal( new[] { "Crash", "Hang" }, Column( control, "Name" ) );
				Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM Defects WHERE Name = 'Typo'" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// A defect's custom text and pick-list fields set on the defect form are stored, read back
		/// from the database, and listed in the columns chosen from the Columns menu.
		/// </summary>
		[Fact]
		public void StoresCustomFieldValuesFromTheDefectFormAndListsThem()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// A pick list with two values in display order supplies the choices for the second
				// custom field.
				db.Query( Setup + "INSERT INTO Defects (ProjectId, Name) VALUES (1, 'Typo'); INSERT INTO PickLists (PickListId, Name) VALUES (1, 'Browsers'); INSERT INTO PickListValues (PickListId, Value, DisplayOrder) VALUES (1, 'Firefox', 1), (1, 'Safari', 2); SELECT 1" );
				CustomFields customFields = new CustomFields();
				// The returned field id, prefixed with "Custom_", is both the control's name on
				// the form and the field name read back from the stored item.
				string build = "Custom_" + customFields.AddCustomField( new CustomField { RecordType = CustomRecordTypes.Defect, FieldLabel = "Build", StringSize = 20 } );
				string browser = "Custom_" + customFields.AddCustomField( new CustomField { RecordType = CustomRecordTypes.Defect, FieldLabel = "Browser", FieldType = CustomFieldTypes.PickList, PickListId = 1 } );
				GlobalSettings settings = GlobalSettings.Get();
				settings.UseVoting = true;
				settings.Save();
				User user = SignIn( MainTabs.Defects );
				DefectsControl control = new DefectsControl();
				control.RefreshItemsDataSetFunction = ( projectId, archived, inactive, subprojects ) =>
				{
					control.ItemsCountDataSet = new Defects().GetTotalItemsCount( PageIdType.Project, user );
					control.ItemsDataSet = new Defects().GetPage( PageIdType.Project, 0, 0, user, false );
				};
				Host( control );
				Add<AddEditDefectForm>( control, "Hang", form =>
				{
					// Find with true searches nested panels; Single requires exactly one control
					// with that name.
					form.Controls.Find( build, true ).Single().Text = "1.2.3";
					( ( ComboBox )form.Controls.Find( browser, true ).Single() ).SelectedItem = "Safari";
				} );
				// The defect is loaded again by its id, so the values checked come from the
				// database and not from the form.
				OnTimeItem stored = new Defects().GetByItemId( ( int )db.Query( "SELECT DefectId FROM Defects WHERE Name = 'Hang'" ).Rows[0][0] );
				Assert.Equal( new object[] { "1.2.3", "Safari" }, new[] { stored.GetValueByTableFieldName( build ), stored.GetValueByTableFieldName( browser ) } );

				ToolStripDropDownButton columns = FormDriver.Field<ToolStripDropDownButton>( control, "columnsToolStripDropDownButton" );
				foreach( string label in new[] { "Build", "Browser" } )
				{
					// Custom fields sit in the Columns menu's submenus; Single requires exactly
					// one item with the label across all of them.
					columns.DropDownItems.OfType<ToolStripMenuItem>().SelectMany( m => m.DropDownItems.OfType<ToolStripMenuItem>() ).Single( m => m.Text == label ).PerformClick();
					Wait( control );
				}
				// Typo has no custom values, so its empty cell sorts before the stored one.
				Assert.Equal( new[] { "", "1.2.3" }, Column( control, "Build" ) );
				Assert.Equal( new[] { "", "Safari" }, Column( control, "Browser" ) );
				// Each click opens the menu again (for the next column); it is closed before its
				// tab goes, as the user's next click would close it.
				columns.HideDropDown();
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// The incidents tab lists the selected project's incidents by their number (their id while
		/// they have none); one added through the incident form joins the list; moving one to the
		/// defects takes it off the list; deleting removes it.
		/// </summary>
		[Fact]
		public void ListsAddsMovesAndDeletesIncidentsByNumber()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// Incident 5 carries a number, 6 and 8 have an empty one, and 7 is in project 2.
				// The Number column falls back to the id, giving "6", "8" and "INC-7" once sorted.
				db.Query( Setup + "INSERT INTO Incidents (IncidentId, IncidentNumber, ProjectId, Name) VALUES (5, 'INC-7', 1, 'Outage'), (6, '', 1, 'Slow'), (7, '', 2, 'Elsewhere'), (8, '', 1, 'Leak'); SELECT 1" );
				User user = SignIn( MainTabs.Incidents );
				IncidentsControl control = new IncidentsControl();
				control.RefreshItemsDataSetFunction = ( projectId, archived, inactive, subprojects ) =>
				{
					control.ItemsCountDataSet = new Incidents().GetTotalItemsCount( PageIdType.Project, user );
					control.ItemsDataSet = new Incidents().GetPage( PageIdType.Project, 0, 0, user, false );
				};
				Host( control );
				Assert.Equal( new[] { "6", "8", "INC-7" }, Column( control, "Number" ) );

				Add<AddEditIncidentForm>( control, "Spam", form => FormDriver.Field<TextBox>( form, "incidentNumberTextBox" ).Text = "INC-9" );
				Assert.Equal( new[] { "Leak", "Outage", "Slow", "Spam" }, Column( control, "Name" ) );
				Assert.Equal( "INC-9", db.Query( "SELECT IncidentNumber FROM Incidents WHERE Name = 'Spam'" ).Rows[0][0] );

				Select( control, "Leak" );
				// After the copy, a refresh is asked for and awaited explicitly before the list is
				// checked.
				Assert.True( control.CopyIncidentToDefect( true ) );
				control.RefreshItemListView( true );
				Wait( control );
				Assert.Equal( 1L, db.Query( "SELECT COUNT(*) FROM Defects WHERE Name = 'Leak' AND ProjectId = 1" ).Rows[0][0] );
				// The moved incident leaves the list, while the defect table gains a Leak defect
				// in project 1.
				Assert.Equal( new[] { "Outage", "Slow", "Spam" }, Column( control, "Name" ) );

				Select( control, "Outage" );
				// Selecting by name also sets CurrentIncident, which the delete then acts on.
				Assert.Equal( "INC-7", control.CurrentIncident.IncidentNumber );
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => control.DeleteSelectedItem() ) );
				Wait( control );
				Assert.Equal( new[] { "Slow", "Spam" }, Column( control, "Name" ) );
				Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM Incidents WHERE IncidentId = 5" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// Picks the step in the tab's Workflow drop-down, as a click on it would.
		/// </summary>
		private static void MoveTo( DefectsControl control, string step )
		{
			ToolStripDropDownButton workflow = FormDriver.Field<ToolStripDropDownButton>( control, "workflowToolStripDropDownButton" );
			Assert.True( workflow.Enabled );
			// First takes the first menu item with the step's text.
			workflow.DropDownItems.OfType<ToolStripMenuItem>().First( m => m.Text == step ).PerformClick();
			Wait( control );
		}

		private static void ClickToolbar( DefectsControl control, string button )
		{
			// Calls the strip's protected OnItemClicked through reflection with the button as the
			// clicked item. This raises the strip's ItemClicked without the button's own Click, so
			// callers run PerformClick afterwards to get both, as Mono's mouse-up does.
			typeof( ToolStrip ).GetMethod( "OnItemClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance )
				.Invoke( FormDriver.Field<ToolStrip>( control, "defectsToolStrip" ), new object[] { new ToolStripItemClickedEventArgs( FormDriver.Field<ToolStripItem>( control, button ) ) } );
		}

		/// <summary>
		/// The toggle, clicked as Mono's mouse-up clicks it (the strip's ItemClicked, then the button's
		/// own Click), turns the filter chosen from the Filters menu off, on again and off again; the
		/// user's settings keep the state left.
		/// </summary>
		[Fact]
		public void TheFilterToggleTurnsTheChosenFilterOffAndOnAgain()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// One filter, id 1, type 0, owned by user 1, with a single condition: Name
				// contains "Crash". The column and operator ids are looked up from their tables
				// rather than fixed.
				db.Query( Setup + "INSERT INTO Defects (ProjectId, Name) VALUES (1, 'Crash'), (1, 'Typo'); INSERT INTO Filters (FilterId, FilterType, UserId, Name, Private) VALUES (1, 0, 1, 'Crashes', 0);" +
					"INSERT INTO FilterConditions (FilterId, ConditionOrder, FilterableColumnId, FilterOperatorId, FilterValue1) SELECT 1, 1, c.FilterableColumnId, o.FilterOperatorId, 'Crash' " +
					"FROM FilterableColumns c, FilterOperators o WHERE c.FilterType = 0 AND c.DatabaseField = 'Name' AND o.ColumnType = 0 AND o.Operator = 'contains'; SELECT 1" );
				User user = SignIn( MainTabs.Defects );
				DefectsControl control = HostDefects( user );
				FormDriver.ClickMenuItem( FormDriver.Field<ToolStripDropDownButton>( control, "filtersToolStripDropDownButton" ).DropDownItems.Cast<ToolStripItem>().Single( i => i.Text == "Crashes" ) );
				Wait( control );
				Assert.Equal( new[] { "Crash" }, Column( control, "Name" ) );
				ToolStripButton toggle = FormDriver.Field<ToolStripButton>( control, "toggleFilterToolStripButton" );
				// The filter starts on after being chosen. Each pass sends both clicks, so the
				// state goes off, on, off, and the listed names follow it.
				foreach( bool on in new[] { false, true, false } )
				{
					ClickToolbar( control, "toggleFilterToolStripButton" );
					toggle.PerformClick();
					Wait( control );
					Assert.Equal( on, toggle.Checked );
					Assert.Equal( on ? new[] { "Crash" } : new[] { "Crash", "Typo" }, Column( control, "Name" ) );
				}
				// The state left by the last pass, off, is written into the user's settings.
				control.SaveUserSettings();
				Assert.False( user.Settings.DefectsView.FilterEnabled );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// A project made with the project form follows the defects' default workflow: a new
		/// defect starts on its first step and moves New -> In progress -> Done through the
		/// Workflow drop-down; "Edit workflow" opens the defect's form on the steps it may take,
		/// and Cancel closes it.
		/// </summary>
		[Fact]
		public void MovesANewProjectsDefectThroughTheDefaultWorkflow()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// Only the user is seeded; the project is made through the project form so that it
				// gets the default workflow.
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); SELECT 1" );
				User user = SignIn( MainTabs.Defects );
				using( AddEditProjectForm projectForm = new AddEditProjectForm() )
				{
					projectForm.Show();
					FormDriver.Field<TextBox>( projectForm, "nameTextBox" ).Text = "Web";
					FormDriver.Field<Button>( projectForm, "okButton" ).PerformClick();
				}
				DefectsControl control = HostDefects( user );
				Add<AddEditDefectForm>( control, "Crash", form => { } );
				// Reads the step name of the first defect row through its WorkflowStepId.
				Func<object> step = () => db.Query( "SELECT s.StepName FROM Defects d JOIN WorkflowSteps s ON s.WorkflowStepId = d.WorkflowStepId" ).Rows[0][0];
				Assert.Equal( "New", step() );
				Select( control, "Crash" );
				MoveTo( control, "In progress" );
				Assert.Equal( "In progress", step() );
				// The audit row joins its source (2) and its details with a bar.
				Assert.Equal( "2|Workflow step changed from \"New\" to \"In progress\"", db.Query( "SELECT CONCAT(AuditSource, '|', Details) FROM AuditTrails WHERE AuditType = 1" ).Rows[0][0] );
				// The defect is selected again after each move, before the next menu action on it.
				Select( control, "Crash" );
				MoveTo( control, "Done" );
				Assert.Equal( "Done", step() );

				Select( control, "Crash" );
				ClickToolbar( control, "editWorkflowToolStripButton" );
				AddEditDefectForm form = Application.OpenForms.OfType<AddEditDefectForm>().Single();
				ComboBox steps = FormDriver.Field<ComboBox>( form, "workflowStepComboBox" );
				// In this mode the form lists the steps in order and keeps the name box disabled.
				Assert.Equal( new[] { "New", "In progress", "Done" }, steps.Items.Cast<WorkflowStep>().Select( s => s.StepName ) );
				Assert.Equal( "Done", steps.Text );
				Assert.False( FormDriver.Field<TextBox>( form, "nameTextBox" ).Enabled );
				// Index 1 is "In progress", which the database check after OK confirms.
				steps.SelectedIndex = 1;
				FormDriver.Field<Button>( form, "okButton" ).PerformClick();
				Assert.Equal( "In progress", step() );
				Wait( control );
				Select( control, "Crash" );
				ClickToolbar( control, "editWorkflowToolStripButton" );
				// Cancel must close the form, leaving no defect form open.
				FormDriver.Field<Button>( Application.OpenForms.OfType<AddEditDefectForm>().Single(), "cancelButton" ).PerformClick();
				Assert.Empty( Application.OpenForms.OfType<AddEditDefectForm>() );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// The bulk-edit menu of a new database offers the defects' due date; it opens the bulk
		/// edit form, which sets the date picked on every selected defect.
		/// </summary>
		[Fact]
		public void BulkEditMenuSetsTheDueDateOfTheSelectedDefects()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( Setup + "INSERT INTO Defects (ProjectId, Name) VALUES (1, 'Crash'), (1, 'Typo'), (1, 'Hang'); SELECT 1" );
				DefectsControl control = HostDefects( SignIn( MainTabs.Defects ) );
				int name = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == "Name" ).Index;
				// Every defect but Hang is selected, so the date should reach two of the three.
				foreach( ListViewItem item in List( control ).Items ) item.Selected = item.SubItems[name].Text != "Hang";
				Application.DoEvents();
				ToolStripItem dueDate = FormDriver.Field<ToolStripDropDownButton>( control, "multiEditToolStripDropDownButton" ).DropDownItems.Cast<ToolStripItem>().Single( i => i.Text == "Set Due date..." );
				// The handler works on the MultiEditForm that the menu click opens; one dialog is
				// expected. It sets the date, saves, then closes.
				Assert.Equal( 1, FormDriver.AnswerDialogs( "MultiEditForm", form =>
				{
					DateTimePicker picker = FormDriver.Field<DateTimePicker>( form, "dateTimePicker" );
					Assert.True( picker.Visible );
					picker.Value = new DateTime( 2027, 3, 1 );
					FormDriver.Field<Button>( form, "saveButton" ).PerformClick();
					FormDriver.Field<Button>( form, "closeButton" ).PerformClick();
				}, () => FormDriver.ClickMenuItem( dueDate ) ) );
				// Rows come back in id order: Crash and Typo carry the picked date, and Hang keeps
				// NULL.
				Assert.Equal( new object[] { new DateTime( 2027, 3, 1 ), new DateTime( 2027, 3, 1 ), DBNull.Value }, db.Query( "SELECT DueDate FROM Defects ORDER BY DefectId" ).Rows.Cast<System.Data.DataRow>().Select( r => r[0] ) );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// Bob's role may edit defects in App only: moving a defect of Web to App through the
		/// bulk-edit menu's project tree is refused, and the defect stays in Web.
		/// </summary>
		[Fact]
		public void BulkMoveRefusesADefectOfAProjectTheUserMayNotEdit()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// Role 2 is tied to project 2 only and given the view and modify features for
				// defects. User 2 has that role, and the only defect is in project 1.
				db.Query( Setup + "INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'App team'); INSERT INTO SecurityRoleProjects VALUES (2, 2);" +
					"INSERT INTO SecurityRoleFeatures SELECT 2, SecurityFeatureId FROM SecurityFeatures WHERE FeatureKey IN ('DefectsView', 'DefectsModify');" +
					"INSERT INTO Users (UserId, SecurityRoleId, FirstName) VALUES (2, 2, 'Bob'); INSERT INTO Defects (ProjectId, Name) VALUES (1, 'Crash'); SELECT 1" );
				User bob = new Users().GetByUserId( 2, false );
				bob.Settings.UserView.SelectedProjectId = 1;
				bob.Settings.SelectedMainTab = MainTabs.Defects;
				AppDomain.CurrentDomain.SetData( "CurrentUser", bob );
				DefectsControl control = HostDefects( bob );
				Select( control, "Crash" );
				// The project tree's private click handler is called directly with a menu item
				// whose Tag is the target project id, 2.
				System.Reflection.MethodInfo moveTo = typeof( BaseItemControl ).GetMethod( "projectToolStripTreeView_ItemClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance );
				// The move is refused with a single message box, answered OK.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => moveTo.Invoke( control, new object[] { null, new ToolStripItemClickedEventArgs( new ToolStripMenuItem { Tag = 2 } ) } ) ) );
				Assert.Equal( 1, db.Query( "SELECT ProjectId FROM Defects" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// A step set in the step form to ask for a work log entry, to require it and to update the
		/// time, asks for one when a defect moves into it: cancelling it and then the warning leaves
		/// the defect where it was; saving a work log moves it with the logged time as its actual work.
		/// </summary>
		[Fact]
		public void AStepThatRequiresAWorkLogAsksForOne()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// The defect starts at step 1.
				db.Query( Setup + "INSERT INTO Defects (ProjectId, Name, WorkflowStepId) VALUES (1, 'Crash', 1); SELECT 1" );
				// Step 2, the step the defect later moves into, is edited to prompt for a work log
				// entry, require it and update the time.
				using( AddEditWorkflowStepForm stepForm = new AddEditWorkflowStepForm { WorkflowStepToEditId = 2 } )
				{
					stepForm.Show();
					FormDriver.Field<CheckBox>( stepForm, "promptWorkLogEntryCheckBox" ).Checked = true;
					FormDriver.Field<CheckBox>( stepForm, "requireWorkLogEntryCheckBox" ).Checked = true;
					FormDriver.Field<CheckBox>( stepForm, "updateTimeEstimateCheckBox" ).Checked = true;
					FormDriver.Field<Button>( stepForm, "okButton" ).PerformClick();
				}
				DefectsControl control = HostDefects( SignIn( MainTabs.Defects ) );
				Select( control, "Crash" );
				// Nested answers: the work log form is cancelled, then the warning that follows is
				// cancelled too. Each is counted once, and the defect stays at step 1.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Cancel, () =>
					Assert.Equal( 1, FormDriver.AnswerDialogs( "AddEditWorkLogForm", f => f.DialogResult = DialogResult.Cancel, () => MoveTo( control, "In progress" ) ) ) ) );
				Assert.Equal( 1, db.Query( "SELECT WorkflowStepId FROM Defects" ).Rows[0][0] );

				Assert.Equal( 1, FormDriver.AnswerDialogs( "AddEditWorkLogForm", f =>
				{
					// A duration of 2 is logged, which shows up as the defect's actual duration of
					// 2.0 below.
					FormDriver.Field<NumericUpDown>( f, "_durationUpDown" ).Value = 2;
					FormDriver.Field<Button>( f, "_okButton" ).PerformClick();
				}, () => MoveTo( control, "In progress" ) ) );
				Assert.Equal( 2, db.Query( "SELECT WorkflowStepId FROM Defects" ).Rows[0][0] );
				Assert.Equal( 1L, db.Query( "SELECT COUNT(*) FROM WorkLogs WHERE ItemId = 1" ).Rows[0][0] );
				Assert.Equal( 2.0, db.Query( "SELECT ActualDuration FROM Defects" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// A view saved on the defects tab is a defects view: it comes back in the tab's Views menu
		/// and not in the features'.
		/// </summary>
		[Fact]
		public void AViewSavedOnDefectsComesBackInTheDefectsViewsMenu()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( Setup + "SELECT 1" );
				DefectsControl control = HostDefects( SignIn( MainTabs.Defects ) );
				ToolStripDropDownButton views = FormDriver.Field<ToolStripDropDownButton>( control, "viewsToolStripDropDownButton" );
				FormDriver.AnswerDialogs( "AddViewForm", form =>
				{
					FormDriver.Field<TextBox>( form, "_nameTextBox" ).Text = "Open bugs";
					FormDriver.Field<Button>( form, "_okButton" ).PerformClick();
				}, () => FormDriver.ClickMenuItem( FormDriver.Field<ToolStripMenuItem>( control, "saveViewToolStripMenuItem" ) ) );
				// The saved view is appended as the last entry in the tab's Views menu.
				Assert.Equal( "Open bugs", views.DropDownItems[views.DropDownItems.Count - 1].Text );
				// ItemType 0 is the value the defects tab stores for its views.
				Assert.Equal( 0, db.Query( "SELECT ItemType FROM Views WHERE Name = 'Open bugs'" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}

		private static string[] Related( DefectsControl control, string name )
		{
			Select( control, name );
			FormDriver.Field<TabControl>( control, "defectsTabControl" ).SelectedTab = FormDriver.Field<TabPage>( control, "defectRelatedItemsTabPage" );
			// Each related row is returned as its cells joined by spaces.
			return FormDriver.Field<ListView>( FormDriver.Field<RelatedItemsControl>( control, "relatedItemsControl" ), "_listView" ).Items.Cast<ListViewItem>()
				.Select( i => string.Join( " ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select( c => c.Text ) ) ).ToArray();
		}

		/// <summary>
		/// "Link" in the bulk-edit menu, as the menu's click runs it, relates the selected defect
		/// to the item given in the relate form; the relation shows on both defects' Related items
		/// tab.
		/// </summary>
		[Fact]
		public void LinkRelatesTheSelectedDefectToAnother()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( Setup + "INSERT INTO Defects (ProjectId, Name) VALUES (1, 'Crash'), (1, 'Hang'); SELECT 1" );
				DefectsControl control = HostDefects( SignIn( MainTabs.Defects ) );
				Select( control, "Crash" );
				Assert.Equal( 1, FormDriver.AnswerDialogs( "AddEditItemRelationForm", f =>
				{
					// Index 1 is expected to be the Duplicate relation type, as the Related checks
					// show.
					FormDriver.Field<ComboBox>( f, "_relationTypeComboBox" ).SelectedIndex = 1;
					FormDriver.Field<TextBox>( f, "_itemIdTextBox" ).Text = "2";
					FormDriver.Field<Button>( f, "_okButton" ).PerformClick();
				}, () => typeof( BaseItemControl ).GetMethod( "multiedit_Activate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic )
					.Invoke( control, new object[] { new ToolStripMenuItem { Tag = "Link" }, EventArgs.Empty } ) ) );
				// The link shows from both ends: each defect lists the other by id.
				Assert.Equal( new[] { "Duplicate Defect 2" }, Related( control, "Crash" ) );
				Assert.Equal( new[] { "Duplicate Defect 1" }, Related( control, "Hang" ) );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// Hiding the Severity column leaves every other column's cells under their own headers.
		/// </summary>
		[Fact]
		public void HidingSeverityLeavesTheOtherCellsInPlace()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// MAX picks the Major row just inserted, and the defect is assigned to user 1 so
				// that the Assigned To column has a value.
				db.Query( Setup + "INSERT INTO SeverityTypes (Name) VALUES ('Major'); INSERT INTO Defects (ProjectId, Name, SeverityTypeId, AssignedToId) SELECT 1, 'Crash', MAX(SeverityTypeId), 1 FROM SeverityTypes; SELECT 1" );
				DefectsControl control = HostDefects( SignIn( MainTabs.Defects ) );
				Assert.Equal( new[] { "Major" }, Column( control, "Severity" ) );
				ToolStripMenuItem severity = FormDriver.Field<ToolStripDropDownButton>( control, "columnsToolStripDropDownButton" ).DropDownItems.OfType<ToolStripMenuItem>()
					.SelectMany( m => m.DropDownItems.OfType<ToolStripMenuItem>() ).Single( i => i.Text == "Severity" );
				// Clicking the Severity item in the Columns submenus hides that column.
				FormDriver.ClickMenuItem( severity );
				Wait( control );
				Assert.DoesNotContain( "Severity", List( control ).Columns.Cast<ColumnHeader>().Select( c => c.Text ) );
				Assert.Equal( new[] { "Crash" }, Column( control, "Name" ) );
				// The remaining cells still sit under their own headers: name, assignee and
				// project each match what was seeded.
				Assert.Equal( new[] { "Ann Admin" }, Column( control, "Assigned To" ) );
				Assert.Equal( new[] { "Web" }, Column( control, "Project" ) );
				control.FindForm().Close();
			}
		}
	}
}
