using System;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class DefectsIncidentsControlTests
	{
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
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			return user;
		}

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
			DateTime until = DateTime.Now.AddSeconds( 10 );
			do
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep( 20 );
			}
			while( ( control.ItemsDataSet == null || List( control ).Items.Count < control.ItemsDataSet.Tables[0].Rows.Count ) && DateTime.Now < until );
			Application.DoEvents();
		}

		private static AxoListView List( BaseItemControl control )
		{
			return FormDriver.Field<AxoListView>( control, control is DefectsControl ? "defectsListView" : "incidentsListView" );
		}

		private static string[] Column( BaseItemControl control, string header )
		{
			int column = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == header ).Index;
			return List( control ).Items.Cast<ListViewItem>().Select( i => i.SubItems[column].Text ).OrderBy( n => n ).ToArray();
		}

		private static void Select( BaseItemControl control, string name )
		{
			int column = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == "Name" ).Index;
			foreach( ListViewItem item in List( control ).Items ) item.Selected = item.SubItems[column].Text == name;
			Application.DoEvents();
		}

		private static void Add<T>( BaseItemControl control, string name, Action<T> fill ) where T : BaseAddEditItemForm
		{
			control.AddItem();
			T form = Application.OpenForms.OfType<T>().Single();
			FormDriver.Field<TextBox>( form, "nameTextBox" ).Text = name;
			fill( form );
			FormDriver.Field<Button>( form, "okButton" ).PerformClick();
			Wait( control );
		}

		/// <summary>
		/// The defects tab lists the selected project's defects (not archived ones or another
		/// project's); a defect added through the defect form joins the list with its severity;
		/// copying a defect to a feature creates the feature; deleting removes the defect.
		/// </summary>
		[Fact]
		public void ListsAddsCopiesAndDeletesDefects()
		{
			using( TestDatabase db = new TestDatabase() )
			{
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

				Add<AddEditDefectForm>( control, "Hang", form => FormDriver.Field<ComboBox>( form, "severityComboBox" ).SelectedIndex = 1 );
				Assert.Equal( new[] { "Crash", "Hang", "Typo" }, Column( control, "Name" ) );
				Assert.Contains( "Major", Column( control, "Severity" ) );
				Assert.Equal( 1, db.Query( "SELECT ProjectId FROM Defects WHERE Name = 'Hang'" ).Rows[0][0] );

				Feature copied = null;
				control.ItemCopiedToFeature += feature => copied = feature;
				Select( control, "Crash" );
				Assert.True( control.CopyDefectToFeature() );
				Assert.Equal( "Crash", copied.Name );
				Assert.Equal( "On start", db.Query( "SELECT Description FROM Features WHERE ProjectId = 1 AND Name = 'Crash'" ).Rows[0][0] );
				Assert.Equal( 1L, db.Query( "SELECT COUNT(*) FROM Defects WHERE Name = 'Crash'" ).Rows[0][0] );

				Select( control, "Typo" );
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => control.DeleteSelectedItem() ) );
				Wait( control );
				Assert.Equal( new[] { "Crash", "Hang" }, Column( control, "Name" ) );
				Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM Defects WHERE Name = 'Typo'" ).Rows[0][0] );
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
				Assert.True( control.CopyIncidentToDefect( true ) );
				control.RefreshItemListView( true );
				Wait( control );
				Assert.Equal( 1L, db.Query( "SELECT COUNT(*) FROM Defects WHERE Name = 'Leak' AND ProjectId = 1" ).Rows[0][0] );
				Assert.Equal( new[] { "Outage", "Slow", "Spam" }, Column( control, "Name" ) );

				Select( control, "Outage" );
				Assert.Equal( "INC-7", control.CurrentIncident.IncidentNumber );
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => control.DeleteSelectedItem() ) );
				Wait( control );
				Assert.Equal( new[] { "Slow", "Spam" }, Column( control, "Name" ) );
				Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM Incidents WHERE IncidentId = 5" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}
			private static User ShowDefects( DefectsControl control )
		{
			User user = SignIn( MainTabs.Defects );
			control.RefreshItemsDataSetFunction = ( projectId, archived, inactive, subprojects ) =>
			{
				control.ItemsCountDataSet = new Defects().GetTotalItemsCount( PageIdType.Project, user );
				control.ItemsDataSet = new Defects().GetPage( PageIdType.Project, 0, 0, user, false );
			};
			Host( control );
			return user;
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
				DefectsControl control = new DefectsControl();
				ShowDefects( control );
				int name = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == "Name" ).Index;
				foreach( ListViewItem item in List( control ).Items ) item.Selected = item.SubItems[name].Text != "Hang";
				Application.DoEvents();
				ToolStripItem dueDate = FormDriver.Field<ToolStripDropDownButton>( control, "multiEditToolStripDropDownButton" ).DropDownItems.Cast<ToolStripItem>().Single( i => i.Text == "Generic limited: Due date" );
				Assert.Equal( 1, FormDriver.AnswerDialogs( "MultiEditForm", form =>
				{
					DateTimePicker picker = FormDriver.Field<DateTimePicker>( form, "dateTimePicker" );
					Assert.True( picker.Visible );
					picker.Value = new DateTime( 2027, 3, 1 );
					FormDriver.Field<Button>( form, "saveButton" ).PerformClick();
					FormDriver.Field<Button>( form, "closeButton" ).PerformClick();
				}, () => FormDriver.ClickMenuItem( dueDate ) ) );
				Assert.Equal( new object[] { new DateTime( 2027, 3, 1 ), new DateTime( 2027, 3, 1 ), DBNull.Value }, db.Query( "SELECT DueDate FROM Defects ORDER BY DefectId" ).Rows.Cast<System.Data.DataRow>().Select( r => r[0] ) );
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
				DefectsControl control = new DefectsControl();
				ShowDefects( control );
				ToolStripDropDownButton views = FormDriver.Field<ToolStripDropDownButton>( control, "viewsToolStripDropDownButton" );
				FormDriver.AnswerDialogs( "AddViewForm", form =>
				{
					FormDriver.Field<TextBox>( form, "_nameTextBox" ).Text = "Open bugs";
					FormDriver.Field<Button>( form, "_okButton" ).PerformClick();
				}, () => FormDriver.ClickMenuItem( FormDriver.Field<ToolStripMenuItem>( control, "saveViewToolStripMenuItem" ) ) );
				Assert.Equal( "Open bugs", views.DropDownItems[views.DropDownItems.Count - 1].Text );
				Assert.Equal( 0, db.Query( "SELECT ItemType FROM Views WHERE Name = 'Open bugs'" ).Rows[0][0] );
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
				db.Query( Setup + "INSERT INTO SeverityTypes (Name) VALUES ('Major'); INSERT INTO Defects (ProjectId, Name, SeverityTypeId, AssignedToId) SELECT 1, 'Crash', MAX(SeverityTypeId), 1 FROM SeverityTypes; SELECT 1" );
				DefectsControl control = new DefectsControl();
				ShowDefects( control );
				Assert.Equal( new[] { "Major" }, Column( control, "Severity" ) );
				ToolStripMenuItem severity = FormDriver.Field<ToolStripDropDownButton>( control, "columnsToolStripDropDownButton" ).DropDownItems.OfType<ToolStripMenuItem>()
					.SelectMany( m => m.DropDownItems.OfType<ToolStripMenuItem>() ).Single( i => i.Text == "Severity" );
				FormDriver.ClickMenuItem( severity );
				Wait( control );
				Assert.DoesNotContain( "Severity", List( control ).Columns.Cast<ColumnHeader>().Select( c => c.Text ) );
				Assert.Equal( new[] { "Crash" }, Column( control, "Name" ) );
				Assert.Equal( new[] { "Ann Admin" }, Column( control, "Assigned To" ) );
				Assert.Equal( new[] { "Web" }, Column( control, "Project" ) );
				control.FindForm().Close();
			}
		}
	}
}
