/*
 * Exercises the e-mail list control, hosted in a plain form as the main window would host it, over
 * three seeded messages. It checks listing, filters, search, sorting, grouping, column hiding,
 * read marking, replies over SMTP, deletion and role gating. Host stores the signed-in user in
 * AppDomain data under CurrentUser. It also wires RefreshEmailsDataSetFunction to load the count
 * and the page before RefreshData runs. The list is filled on the control's _listViewThread, so
 * every read goes through List, which pumps messages until that thread ends. Layout and read state
 * survive a restart only after SaveUserSettings and the Users updates that write them back.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Xunit;

namespace OnTime.Tests
{
	public class EmailsControlTests
	{
		/// <summary>
		/// Carl wrote about defect 1 (project Web) this morning with a log attached, Ann answered
		/// him, and a robot auto-replied to task 1 (project Mobile, at its first step) 20 days ago.
		/// </summary>
		private static TestDatabase Seed()
		{
			TestDatabase db = new TestDatabase();
			// The task takes its workflow step from a query on WorkflowSteps, so it relies on that
			// step existing in the schema. The messages are timed at 9:00 and 10:00 today and 20
			// days back, so the newest-first order and the Today range can both be checked.
			db.Query( "INSERT INTO Projects (ProjectId, Name, Path) VALUES (1, 'Web', '|1|'), (2, 'Mobile', '|2|');" +
				"INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName, Email) VALUES (1, 1, 'Ann', 'Admin', 'ann@example.test');" +
				"INSERT INTO Defects (DefectId, ProjectId, Name) VALUES (1, 1, 'Login fails');" +
				"INSERT INTO Tasks (TaskId, ProjectId, Name, WorkflowStepId) SELECT 1, 2, 'Deploy', WorkflowStepId FROM WorkflowSteps WHERE WorkflowId = 3 AND StepName = 'New';" +
				"INSERT INTO EmailMessages (ItemType, ItemId, IsIncomingMessage, IsAutoReply, PubliclyViewable, EmailFrom, EmailTo, Subject, Body, SentDate, HasAttachments) VALUES " +
				"(0, 1, 1, 0, 1, 'carl@customer.test', 'support@example.test; ann@example.test', 'Cannot log in', '<p>Help me</p>', @morning, 1)," +
				"(0, 1, 0, 0, 0, 'ann@example.test', 'carl@customer.test', 'RE: Cannot log in', 'Try again', @later, 0)," +
				"(2, 1, 1, 1, 0, 'robot@example.test', 'ann@example.test', 'Out of office', 'Away', @old, 0);" +
				"INSERT INTO Attachments (EmailMessageId, FileName, FileData) VALUES (1, 'log.txt', 'hello'); SELECT 1",
				new MySqlParameter( "@morning", DateTime.Today.AddHours( 9 ) ), new MySqlParameter( "@later", DateTime.Today.AddHours( 10 ) ), new MySqlParameter( "@old", DateTime.Today.AddDays( -20 ) ) );
			return db;
		}

		/// <summary>
		/// Hosts the control for the user as the main form does, which loads the e-mails of the
		/// projects tree's selection.
		/// </summary>
		private static EmailsControl Host( int userId )
		{
			// The user goes into AppDomain data under CurrentUser, where the control and the data
			// layer look for the signed-in user; hosting again replaces it.
			User user = new Users().GetByUserId( userId, false );
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			Form host = new Form { Size = new System.Drawing.Size( 1000, 800 ) };
			EmailsControl control = new EmailsControl { Dock = DockStyle.Fill };
			// Every refresh reloads both the total count and the page, so filter clicks show up in
			// the rows and in the status strip.
			control.RefreshEmailsDataSetFunction = () =>
			{
				control.EmailsCountDataSet = new EmailMessages().GetTotalEmailMessagesCount( PageIdType.Project, user );
				control.EmailsDataSet = new EmailMessages().GetPage( PageIdType.Project, 0, 0, user );
			};
			host.Controls.Add( control );
			host.Show();
			control.RefreshData();
			return control;
		}

		private static ListView List( EmailsControl control )
		{
			// The fill thread is read once. While it is alive the loop pumps messages so that
			// nothing it queues for the UI thread stays waiting, and the extra DoEvents flushes
			// what it posted last; a null thread skips the loop.
			for( Thread fill = FormDriver.Field<Thread>( control, "_listViewThread" ); fill != null && fill.IsAlive; )
			{
				Application.DoEvents();
			}
			Application.DoEvents();
			return FormDriver.Field<ListView>( control, "emailsListView" );
		}

		/// <summary>
		/// The first three cells (in/out, subject, from) of each row, after clicking the tool strip
		/// item named, if any.
		/// </summary>
		private static string[] Rows( EmailsControl control, string click = null )
		{
			if( click != null )
			{
				FormDriver.Field<ToolStripItem>( control, click ).PerformClick();
			}
			// Each row becomes its first three visible cells joined with "|", for example
			// "In|Cannot log in|" followed by the sender.
			return List( control ).Items.Cast<ListViewItem>().Select( i => string.Join( "|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take( 3 ).Select( s => s.Text ) ) ).ToArray();
		}

		private static void Select( EmailsControl control, int row )
		{
			// DoEvents lets the control's selection handlers run, which enable buttons, show the
			// preview and mark the message read.
			List( control ).Items[row].Selected = true;
			Application.DoEvents();
		}

		[Fact]
		public void ListsFiltersGroupsSortsAndMarksEmailsRead()
		{
			using( Seed() )
			{
				EmailsControl control = Host( 1 );
				// Newest first: the 10:00 outgoing reply, then the 9:00 incoming message, then the
				// 20-day-old auto-reply.
				string[] all = { "Out|RE: Cannot log in|ann@example.test", "In|Cannot log in|carl@customer.test", "In|Out of office|robot@example.test" };
				Assert.Equal( all, Rows( control ) );
				Assert.Equal( "Total e-mails: 3", FormDriver.Field<StatusStrip>( control, "emailsStatusStrip" ).Items[0].Text );
				// The two unread messages are bold, and the auto-reply starts plain.
				Assert.Equal( new[] { true, true, false }, List( control ).Items.Cast<ListViewItem>().Select( i => i.Font.Bold ) );

				// Under the default read setting, selecting a message marks it read at once, and
				// the preview shows its body and a link to its attachment.
				Select( control, 1 );
				Assert.False( List( control ).Items[1].Font.Bold );
				Telrino.WinControls.WebBrowserControl preview = FormDriver.Field<Telrino.WinControls.WebBrowserControl>( control, "emailPreviewWebBrowser" );
				Assert.Contains( "Help me", preview.DocumentText );
				Assert.Matches( "/attachments/\\d+\">log.txt</a>", preview.DocumentText );

				// Each filter menu item toggles its category: No under incoming hides the outgoing
				// reply, and clicking it again later brings it back. The Yes click leaves these
				// rows unchanged.
				Assert.Equal( all.Skip( 1 ), Rows( control, "incomingNoToolStripMenuItem" ) );
				Assert.Equal( all.Skip( 1 ), Rows( control, "incomingYesToolStripMenuItem" ) );
				// With outgoing already hidden, turning off tasks leaves only the defect message;
				// All then restores every item type.
				Assert.Equal( new[] { all[1] }, Rows( control, "itemTypeTasksToolStripMenuItem" ) );
				Rows( control, "itemTypeAllToolStripMenuItem" );
				// Hiding non-public messages leaves the only public one. The second click and the
				// incoming click then restore the earlier filters.
				Assert.Equal( new[] { all[1] }, Rows( control, "publiclyViewableNoToolStripMenuItem" ) );
				Rows( control, "publiclyViewableNoToolStripMenuItem" );
				Rows( control, "incomingNoToolStripMenuItem" );
				// Today keeps the two messages sent today and drops the 20-day-old one; All
				// restores it.
				Assert.Equal( new[] { all[0], all[1] }, Rows( control, "dateRangeTodayToolStripMenuItem" ) );
				Rows( control, "dateRangeAllToolStripMenuItem" );
				// Searching Subject for "office" matches only the auto-reply, and clearing the
				// search restores all three.
				FormDriver.Field<ToolStripTextBox>( control, "searchForToolStripTextBox" ).Text = "office";
				FormDriver.Field<ToolStripComboBox>( control, "searchInToolStripComboBox" ).SelectedItem = "Subject";
				Assert.Equal( new[] { all[2] }, Rows( control, "searchToolStripButton" ) );
				Assert.Equal( all, Rows( control, "clearSearchToolStripButton" ) );

				// ColumnClick is raised through the protected OnColumnClick, as a header click
				// would raise it; column 1 sorts by subject in ascending order.
				typeof( ListView ).GetMethod( "OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( List( control ), new object[] { new ColumnClickEventArgs( 1 ) } );
				Assert.Equal( new[] { all[1], all[2], all[0] }, Rows( control ) );
				ToolStripDropDownButton group = FormDriver.Field<ToolStripDropDownButton>( control, "groupToolStripDropDownButton" );
				group.DropDownItems.Cast<ToolStripItem>().First( i => i.Text == "From" ).PerformClick();
				// Group headers follow the subject-sorted row order, not alphabetical sender
				// order.
				Assert.Equal( new[] { "carl@customer.test", "robot@example.test", "ann@example.test" }, List( control ).Groups.Cast<ListViewGroup>().Select( g => g.Header ) );
				// The first item of the columns menu hides the in/out column, so the first three
				// cells become subject, sender and recipients.
				FormDriver.Field<ToolStripDropDownButton>( control, "columnsToolStripDropDownButton" ).DropDownItems[0].PerformClick();
				Assert.Equal( "Cannot log in|carl@customer.test|support@example.test; ann@example.test", Rows( control )[0] );

				// SaveUserSettings writes into the CurrentUser object. UpdateUserSettings and
				// UpdateReadMessages store layout and read state before the form is closed and
				// hosted again.
				control.SaveUserSettings();
				User ann = ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
				new Users().UpdateUserSettings( ann );
				new Users().UpdateReadMessages( ann );
				control.FindForm().Close();
				control = Host( 1 );
				// Sort, hidden column, grouping and read state all survive: the two messages read
				// so far are plain and only the reply stays bold.
				Assert.Equal( new[] { "Cannot log in|carl@customer.test|support@example.test; ann@example.test", "Out of office|robot@example.test|ann@example.test", "RE: Cannot log in|ann@example.test|carl@customer.test" }, Rows( control ) );
				Assert.Equal( new[] { false, false, true }, List( control ).Items.Cast<ListViewItem>().Select( i => i.Font.Bold ) );
				Assert.Equal( 3, List( control ).Groups.Count );

				// A date range chosen from the menu is kept for the next start.
				Assert.Equal( 2, Rows( control, "dateRangeTodayToolStripMenuItem" ).Length );
				control.SaveUserSettings();
				new Users().UpdateUserSettings( ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" ) );
				control.FindForm().Close();
				control = Host( 1 );
				// Two rows and a checked Today item show that the stored range was applied when
				// the control loaded.
				Assert.Equal( 2, Rows( control ).Length );
				Assert.True( FormDriver.Field<ToolStripMenuItem>( control, "dateRangeTodayToolStripMenuItem" ).Checked );
				control.FindForm().Close();
			}
		}

		[Fact]
		public void RepliesOverSmtpAndDeletes()
		{
			using( TestDatabase db = Seed() )
			{
				int port;
				// The port comes back from SmtpSink, and the task's result holds the text of the
				// mail it received, as the assertions below read it.
				System.Threading.Tasks.Task<string> sink = NotificationFormsTests.SmtpSink( out port );
				// The notification settings point at the local sink before hosting, so the reply
				// is sent there.
				NotificationSettings settings = new NotificationSettingsHandler().GetNotificationSettings();
				settings.SmtpServer = "127.0.0.1";
				settings.SmtpPort = port;
				new NotificationSettingsHandler().UpdateNotificationSettings( settings );
				EmailsControl control = Host( 1 );
				Select( control, 1 );
				// Reply all on the incoming message addresses its sender and the other recipients,
				// without the signed-in user's own address, and quotes the original body.
				FormDriver.Field<ToolStripButton>( control, "replyAllToolStripButton" ).PerformClick();
				// Single fails unless exactly one reply form is open.
				SendEmailForm reply = Application.OpenForms.OfType<SendEmailForm>().Single();
				Application.DoEvents();
				Assert.Equal( "carl@customer.test; support@example.test", FormDriver.Field<TextBox>( reply, "toTextBox" ).Text );
				Assert.Equal( "RE: Cannot log in", FormDriver.Field<TextBox>( reply, "subjectTextBox" ).Text );
				Assert.Contains( "Help me", FormDriver.Field<TextBox>( reply, "messageTextBox" ).Text );
				FormDriver.Field<Button>( reply, "sendButton" ).PerformClick();
				// Waits up to ten seconds for the sink to receive the mail.
				Assert.True( sink.Wait( 10000 ) );
				Assert.Contains( "Subject: RE: Cannot log in", sink.Result );
				// The sent reply is stored and listed as a fourth message.
				Assert.Equal( 4, Rows( control ).Length );
				// Filtering on UserId finds the new reply, since the seeded outgoing reply has no
				// UserId.
				Assert.Equal( "carl@customer.test; support@example.test", db.Query( "SELECT EmailTo FROM EmailMessages WHERE IsIncomingMessage = 0 AND ItemType = 0 AND UserId = 1" ).Rows[0][0] );

				Select( control, 0 );
				// Row 0 is deleted after one confirmation; both the list and the table drop back
				// to three messages.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.Field<ToolStripButton>( control, "deleteToolStripButton" ).PerformClick() ) );
				Assert.Equal( 3, Rows( control ).Length );
				Assert.Equal( 3L, db.Query( "SELECT COUNT(*) FROM EmailMessages" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// With a delay, a message is marked read only once it has stayed selected for the delay.
		/// </summary>
		[Fact]
		public void MarksReadAfterTheDelay()
		{
			using( Seed() )
			{
				User ann = new Users().GetByUserId( 1, false );
				// A delayed read with a one-second delay is stored before hosting, so the control
				// loads it.
				ann.Settings.WindowSettings.ReadEmailSettings.ReadEmailType = Telrino.OnTime.Settings.ReadEmailTypes.DelayedAmount;
				ann.Settings.WindowSettings.ReadEmailSettings.ReadEmailDelay = 1;
				new Users().UpdateUserSettings( ann );
				EmailsControl control = Host( 1 );
				// Row 0 is selected first and then row 1, before the delay runs out; row 1 is
				// still bold straight after its selection.
				Select( control, 0 );
				Select( control, 1 );
				Assert.True( List( control ).Items[1].Font.Bold );
				// Pumps messages for two seconds, twice the delay, so delayed work on the UI
				// thread can run.
				for( DateTime until = DateTime.Now.AddSeconds( 2 ); DateTime.Now < until; )
				{
					Application.DoEvents();
				}
				// Only row 1 turns plain: row 0 was left before its delay ran out, and row 2 was
				// never bold.
				Assert.Equal( new[] { true, false, false }, List( control ).Items.Cast<ListViewItem>().Select( i => i.Font.Bold ) );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// Bob's role sees task e-mails and tasks only: he gets no defect e-mails and may not reply,
		/// edit the task or change its step. Ann may edit the task in its workflow from the e-mail: its
		/// task form, with the name locked.
		/// </summary>
		[Fact]
		public void RolesGateEmailsAndTheirItems()
		{
			using( TestDatabase db = Seed() )
			{
				// Role 2 gets only the TasksEmails and TasksView features, and user 2 is given
				// that role.
				db.Query( "INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Viewers'); INSERT INTO SecurityRoleProjects VALUES (2, 0);" +
					"INSERT INTO SecurityRoleFeatures SELECT 2, SecurityFeatureId FROM SecurityFeatures WHERE FeatureKey IN ('TasksEmails', 'TasksView');" +
					"INSERT INTO Users (UserId, SecurityRoleId, FirstName) VALUES (2, 2, 'Bob'); SELECT 1" );
				EmailsControl control = Host( 2 );
				// User 2 sees only the task auto-reply and none of the defect messages.
				Assert.Equal( new[] { "In|Out of office|robot@example.test" }, Rows( control ) );
				Select( control, 0 );
				string[] buttons = { "replyToolStripButton", "deleteToolStripButton", "viewItemToolStripButton", "editItemToolStripButton", "editItemWorkflowToolStripButton" };
				// In button order (reply, delete, view item, edit item, edit in workflow), user 2
				// may only delete and view.
				Assert.Equal( new[] { false, true, true, false, false }, buttons.Select( b => FormDriver.Field<ToolStripButton>( control, b ).Enabled ) );
				control.FindForm().Close();

				control = Host( 1 );
				// For user 1, row 2 is the task auto-reply, and every button is enabled.
				Select( control, 2 );
				Assert.Equal( new[] { true, true, true, true, true }, buttons.Select( b => FormDriver.Field<ToolStripButton>( control, b ).Enabled ) );
				FormDriver.Field<ToolStripButton>( control, "editItemWorkflowToolStripButton" ).PerformClick();
				// Edit in workflow opens exactly one task form, whose name box is disabled.
				AddEditTaskForm edit = Application.OpenForms.OfType<AddEditTaskForm>().Single();
				Application.DoEvents();
				Assert.False( FormDriver.Field<TextBox>( edit, "nameTextBox" ).Enabled );
				edit.Close();
				control.FindForm().Close();
			}
		}
	}
}
