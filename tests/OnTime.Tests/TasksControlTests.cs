using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.UserInterface;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class TasksControlTests
	{
		/// <summary>
		/// The tasks tab as the main window joins it: signed in, on the tasks tab, with the project
		/// selected, the list loaded through the data layer the main window hands it.
		/// </summary>
		private static TasksControl Host( int projectId )
		{
			User user = new Users().GetByUserId( 1, false );
			user.Settings.UserView.SelectedProjectId = projectId;
			user.Settings.SelectedMainTab = MainTabs.Tasks;
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			Form host = new Form { Size = new System.Drawing.Size( 1000, 800 ) };
			TasksControl control = new TasksControl { Dock = DockStyle.Fill };
			control.RefreshItemsDataSetFunction = ( selectedProjectId, includeCompleted, includeArchived, includeInactive, includeSubprojects ) =>
			{
				control.ItemsCountDataSet = new Tasks().GetTotalItemsCount( PageIdType.Project, user );
				control.ItemsDataSet = new Tasks().GetPage( PageIdType.Project, 0, 0, user, false );
			};
			host.Controls.Add( control );
			host.Show();
			control.RefreshItemListView( true, 0 );
			Wait( control );
			return control;
		}

		private static void Wait( TasksControl control )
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

		private static AxoListView List( TasksControl control )
		{
			return FormDriver.Field<AxoListView>( control, "tasksListView" );
		}

		private static ListViewItem Row( TasksControl control, string name )
		{
			int column = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == "Name" ).Index;
			return List( control ).Items.Cast<ListViewItem>().SingleOrDefault( i => i.SubItems[column].Text == name );
		}

		private static string[] Names( TasksControl control )
		{
			int name = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == "Name" ).Index;
			return List( control ).Items.Cast<ListViewItem>().Select( i => i.SubItems[name].Text ).OrderBy( n => n ).ToArray();
		}

		private static void ClickToolbar( TasksControl control, string button )
		{
			typeof( ToolStrip ).GetMethod( "OnItemClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance )
				.Invoke( FormDriver.Field<ToolStrip>( control, "tasksToolStrip" ), new object[] { new ToolStripItemClickedEventArgs( FormDriver.Field<ToolStripItem>( control, button ) ) } );
			Wait( control );
		}

		private const string Seed = "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'), (2, 0, 'App', '|2|');";

		/// <summary>
		/// The list shows the open tasks of the selected project, not archived or completed ones or
		/// another project's; a task added through the task form joins the list with its notes;
		/// deleting removes it from the list and the table.
		/// </summary>
		[Fact]
		public void ListsAddsAndDeletesTasks()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( Seed + "INSERT INTO Tasks (ProjectId, Name) VALUES (1, 'Deploy'), (1, 'Review'), (2, 'Sync');" +
					"INSERT INTO Tasks (ProjectId, Name, Archived) VALUES (1, 'Old', 1); INSERT INTO Tasks (ProjectId, Name, IsCompleted) VALUES (1, 'Done', 1); SELECT 1" );
				TasksControl control = Host( 1 );
				Assert.Equal( new[] { "Deploy", "Review" }, Names( control ) );

				ClickToolbar( control, "newToolStripButton" );
				AddEditTaskForm form = Application.OpenForms.OfType<AddEditTaskForm>().Single();
				FormDriver.Field<TextBox>( form, "nameTextBox" ).Text = "Backup";
				FormDriver.Field<TextBox>( form, "notesTextBox" ).Text = "Nightly";
				FormDriver.Field<Button>( form, "okButton" ).PerformClick();
				Wait( control );
				Assert.Equal( new[] { "Backup", "Deploy", "Review" }, Names( control ) );
				Assert.Equal( "Nightly", db.Query( "SELECT Notes FROM Tasks WHERE Name = 'Backup' AND ProjectId = 1" ).Rows[0][0] );

				foreach( ListViewItem item in List( control ).Items ) item.Selected = item == Row( control, "Review" );
				Application.DoEvents();
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => control.DeleteSelectedItem() ) );
				Wait( control );
				Assert.Equal( new[] { "Backup", "Deploy" }, Names( control ) );
				Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM Tasks WHERE Name = 'Review'" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// Checking a task's box completes it (with the date; a double-click's check does not) and,
		/// while completed tasks are hidden, takes it off the list; showing completed tasks brings it
		/// back checked; unchecking it reopens it.
		/// </summary>
		[Fact]
		public void CompletesTasksAndShowsCompleted()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( Seed + "INSERT INTO Tasks (ProjectId, Name) VALUES (1, 'Deploy'), (1, 'Review'); SELECT 1" );
				TasksControl control = Host( 1 );
				Assert.True( List( control ).CheckBoxes );
				Assert.False( Row( control, "Deploy" ).Checked );

				// A double-click edits the task: the check Mono makes on its second press is taken back.
				Func<string, MethodInfo> mouse = name => typeof( AxoListView ).GetMethod( name, BindingFlags.NonPublic | BindingFlags.Instance );
				mouse( "OnMouseDown" ).Invoke( List( control ), new object[] { new MouseEventArgs( MouseButtons.Left, 2, 5, 5, 0 ) } );
				Row( control, "Deploy" ).Checked = true;
				mouse( "OnMouseUp" ).Invoke( List( control ), new object[] { new MouseEventArgs( MouseButtons.Left, 1, 5, 5, 0 ) } );
				Application.DoEvents();
				Assert.False( Row( control, "Deploy" ).Checked );
				Assert.Equal( false, db.Query( "SELECT IsCompleted FROM Tasks WHERE Name = 'Deploy'" ).Rows[0][0] );

				Row( control, "Deploy" ).Checked = true;
				Application.DoEvents();
				Assert.Equal( new[] { "Review" }, Names( control ) );
				Assert.Equal( true, db.Query( "SELECT IsCompleted FROM Tasks WHERE Name = 'Deploy'" ).Rows[0][0] );
				Assert.Equal( DateTime.Today, ( ( DateTime )db.Query( "SELECT CompletionDate FROM Tasks WHERE Name = 'Deploy'" ).Rows[0][0] ).Date );

				ClickToolbar( control, "filterCompletedToolStripButton" );
				Assert.Equal( new[] { "Deploy", "Review" }, Names( control ) );
				Assert.True( Row( control, "Deploy" ).Checked );
				Assert.True( ( ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" ) ).Settings.TasksShowCompleted );

				Row( control, "Deploy" ).Checked = false;
				Application.DoEvents();
				Assert.Equal( false, db.Query( "SELECT IsCompleted FROM Tasks WHERE Name = 'Deploy'" ).Rows[0][0] );
				Assert.Equal( new[] { "Deploy", "Review" }, Names( control ) );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// Work logged on a task's Work log tab is stored and becomes the task's actual work, in the
		/// unit of the entry (minutes counted into hours), in the table and the list; deleting an
		/// entry takes it off the total.
		/// </summary>
		[Fact]
		public void LoggedWorkBecomesTheTasksActualWork()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( Seed + "INSERT INTO Tasks (ProjectId, Name) VALUES (1, 'Deploy'); SELECT 1" );
				TasksControl control = Host( 1 );
				Row( control, "Deploy" ).Selected = true;
				Application.DoEvents();
				AxoTabControl tabs = FormDriver.Field<AxoTabControl>( control, "tasksTabControl" );
				tabs.SelectedTab = FormDriver.Field<TabPage>( control, "tasksWorkLogTabPage" );
				Application.DoEvents();
				Telrino.OnTimeWinControls.WorkLogControl workLog = FormDriver.Field<Telrino.OnTimeWinControls.WorkLogControl>( control, "workLogControl" );
				ToolStripButton add = FormDriver.Field<ToolStripButton>( workLog, "_addButton" );
				Action<decimal, string> log = ( duration, unit ) => FormDriver.AnswerDialog<AddEditWorkLogForm>( f =>
				{
					FormDriver.Field<NumericUpDown>( f, "_durationUpDown" ).Value = duration;
					ComboBox units = FormDriver.Field<ComboBox>( f, "_unitComboBox" );
					units.SelectedIndex = units.FindStringExact( unit );
					FormDriver.Field<Button>( f, "_okButton" ).PerformClick();
				}, () => add.PerformClick() );
				log( 2, "Hours" );
				Assert.Equal( new object[] { 1, 2.0, "Hours" }, db.Query( "SELECT w.UserId, w.WorkDuration, u.Name FROM WorkLogs w JOIN TimeUnitTypes u ON u.TimeUnitTypeId = w.WorkDurationUnitTypeId" ).Rows[0].ItemArray );
				Assert.Equal( new object[] { 2.0, "Hours" }, db.Query( "SELECT t.ActualDuration, u.Name FROM Tasks t JOIN TimeUnitTypes u ON u.TimeUnitTypeId = t.ActualUnitTypeId" ).Rows[0].ItemArray );
				int actual = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == "Actual" ).Index;
				Assert.Equal( "2 hr", Row( control, "Deploy" ).SubItems[actual].Text );

				log( 30, "Minutes" );
				Assert.Equal( 2.5, db.Query( "SELECT ActualDuration FROM Tasks" ).Rows[0][0] );
				ListView entries = FormDriver.Field<ListView>( workLog, "_listView" );
				entries.Items[0].Selected = true;
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.Field<ToolStripButton>( workLog, "_deleteButton" ).PerformClick() ) );
				Assert.Equal( 0.5, db.Query( "SELECT ActualDuration FROM Tasks" ).Rows[0][0] );
				Assert.Equal( "0.5 hr", Row( control, "Deploy" ).SubItems[actual].Text );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// The status bar totals the listed tasks' actual and remaining work, each counted from its
		/// own unit into hours, and the part of it done.
		/// </summary>
		[Fact]
		public void StatusBarTotalsTheTasksWork()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( Seed + "INSERT INTO Tasks (ProjectId, Name, ActualDuration, ActualUnitTypeId, RemainingDuration, RemainingUnitTypeId) VALUES " +
					"(1, 'Deploy', 2, 2, 6, 2), (1, 'Review', 30, 1, 90, 1), (2, 'Sync', 1, 3, 1, 3); SELECT 1" );
				TasksControl control = Host( 1 );
				Assert.StartsWith( "2 items, 2.5 hours done, 7.5 hours remaining, 25", FormDriver.Field<StatusBarPanel>( control, "tasksStatusBarPanel" ).Text );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// A task another session holds locked is not completed: the check is undone and the user
		/// told who holds it.
		/// </summary>
		[Fact]
		public void LockedTaskIsNotCompleted()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( Seed + "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (2, 1, 'Bob', 'Busy'); INSERT INTO Tasks (ProjectId, Name) VALUES (1, 'Deploy');" +
					"INSERT INTO Locks (LockType, ItemId, UserId, UserType, SessionId, TimeoutMinutes, Expires) SELECT 4, TaskId, 2, 0, 'other', 10, NOW() + INTERVAL 10 MINUTE FROM Tasks; SELECT 1" );
				TasksControl control = Host( 1 );
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Row( control, "Deploy" ).Checked = true ) );
				Assert.False( Row( control, "Deploy" ).Checked );
				Assert.Equal( false, db.Query( "SELECT IsCompleted FROM Tasks" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}
	}
}
