/*
 * Drives the e-mail template and notification settings forms against a fresh test database,
 * checking what they show, what they store and what a second opening reads back. Each test creates
 * its own TestDatabase and, where a signed-in user is needed, stores one in the AppDomain
 * "CurrentUser" slot. Forms are shown through Open so their load handlers run, and their private
 * controls are reached by field name through FormDriver. SmtpSink listens on a free loopback port
 * so the test e-mail can be captured and inspected. The last two tests call the data layer
 * directly for template revert, format conversion, stored field lists, settings locks and a failed
 * send.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.UserInterface;
using Telrino.Plugins.Mail;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class NotificationFormsTests
	{
		/// <summary>
		/// Shows the form and pumps the message loop once so load handlers and pending layout run
		/// before the test reads any control; returns the same form so the call can sit inside a
		/// using.
		/// </summary>
		private static T Open<T>( T form ) where T : Form
		{
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Finds the button by its private field name and runs its Click handlers synchronously on
		/// the test thread.
		/// </summary>
		private static void Click( Form form, string button )
		{
			FormDriver.Field<Button>( form, button ).PerformClick();
		}

		/// <summary>
		/// Ann, an administrator with an address, signs in.
		/// </summary>
		private static void SignIn( TestDatabase db )
		{
			db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName, Email) VALUES (1, 1, 'Ann', 'Admin', 'ann@example.test'); SELECT 1" );
			// Stores the loaded user under the AppDomain key CurrentUser, where the code under
			// test reads the signed-in user; the tests call this before opening any form.
			AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, true ) );
		}

		/// <summary>
		/// Walks the tree one level per path element by node text, so Node(tree, "Alerts", "Users",
		/// "Tasks") takes the root Alerts, then its child Users, then Tasks. Single throws if a
		/// level has no match or more than one, which fails the test at that point. An empty path
		/// returns null.
		/// </summary>
		private static TreeNode Node( TreeView tree, params string[] path )
		{
			TreeNodeCollection nodes = tree.Nodes;
			TreeNode node = null;
			foreach( string text in path )
			{
				node = nodes.Cast<TreeNode>().Single( n => n.Text == text );
				nodes = node.Nodes;
			}
			return node;
		}

		/// <summary>
		/// A minimal SMTP server on 127.0.0.1 that takes one session and gives the message data it
		/// received.
		/// </summary>
		internal static Task<string> SmtpSink( out int port )
		{
			// Port 0 lets the operating system pick a free port, read back from LocalEndpoint
			// after Start and handed out before any client connects.
			TcpListener listener = new TcpListener( IPAddress.Loopback, 0 );
			listener.Start();
			port = ( ( IPEndPoint )listener.LocalEndpoint ).Port;
			// The session runs on a pool thread so the form can send from the test thread; the
			// task's result is the collected DATA text, headers included.
			return System.Threading.Tasks.Task.Run( () =>
			{
				// Accepts exactly one connection; a second client is never served.
				using( TcpClient client = listener.AcceptTcpClient() )
				{
					StreamReader reader = new StreamReader( client.GetStream() );
					// SMTP replies must end in CRLF and reach the client at once, hence NewLine
					// and AutoFlush.
					StreamWriter writer = new StreamWriter( client.GetStream() ) { AutoFlush = true, NewLine = "\r\n" };
					StringBuilder data = new StringBuilder();
					bool inData = false;
					writer.WriteLine( "220 sink" );
					// Runs until the client closes the stream or sends QUIT; commands other than
					// DATA and QUIT, such as EHLO, MAIL FROM or RCPT TO, all get 250.
					for( string line = reader.ReadLine(); line != null; line = reader.ReadLine() )
					{
						if( inData )
						{
							// A lone "." ends the message data and is answered with 250; every
							// line before it is kept as sent.
							inData = line != ".";
							if( inData )
								data.AppendLine( line );
							else
								writer.WriteLine( "250 OK" );
						}
						else if( line.StartsWith( "DATA", StringComparison.OrdinalIgnoreCase ) )
						{
							inData = true;
							writer.WriteLine( "354 Go on" );
						}
						else if( line.StartsWith( "QUIT", StringComparison.OrdinalIgnoreCase ) )
						{
							writer.WriteLine( "221 Bye" );
							break;
						}
						else
							writer.WriteLine( "250 OK" );
					}
					// Stops the listener after the session so the port is freed before the data is
					// returned.
					listener.Stop();
					return data.ToString();
				}
			} );
		}

		[Fact]
		public void EditsPreviewsAndSavesEmailTemplatesThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				SignIn( db );
				using( ManageEmailTemplatesForm form = Open( new ManageEmailTemplatesForm( ActivationKey.Deserialize() ) ) )
				{
					TreeView tree = FormDriver.Field<TreeView>( form, "optionsTreeView" );
					TextBox subject = FormDriver.Field<TextBox>( form, "emailSubjectTextBox" );
					CheckedListBox fields = FormDriver.Field<CheckedListBox>( form, "emailFieldsCheckedListBox" );
					// The Evaluation licence is no Viewer licence: templates can be edited.
					Assert.True( FormDriver.Field<GroupBox>( form, "editorGroupBox" ).Enabled );
					// Notifications and Alerts are the roots, Users and Portal users sit under
					// Notifications, and the item kinds sit under Users.
					Assert.Equal( new[] { "Notifications", "Alerts" }, tree.Nodes.Cast<TreeNode>().Select( n => n.Text ) );
					Assert.Equal( new[] { "Users", "Portal users" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select( n => n.Text ) );
					Assert.Equal( new[] { "Defects", "Features", "Tasks", "Incidents", "Wiki page" }, tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select( n => n.Text ) );
					Assert.Equal( new[] { "Due", "Past due" }, Node( tree, "Alerts", "Users", "Tasks" ).Nodes.Cast<TreeNode>().Select( n => n.Text ) );
					// On opening, Defects added is selected and its subject is already loaded.
					Assert.Same( Node( tree, "Notifications", "Users", "Defects", "Added" ), tree.SelectedNode );
					Assert.Equal( "Defects: added", subject.Text );
					Assert.Equal( new[] { "Name", "Description", "Status", "Priority", "Assigned to", "Release", "Project" }, fields.Items.Cast<object>().Select( f => f.ToString() ).Take( 7 ) );
					// Every listed field starts checked.
					Assert.Equal( fields.Items.Count, fields.CheckedItems.Count );

					// Subject, fields and body of "Defects added"; the preview shows them unsaved.
					subject.Text = "New: ";
					// Choosing index 0 and clicking add appends the token for Name to the subject,
					// giving "New: <<1:Name>>".
					FormDriver.Field<DataComboBox>( form, "subjectFieldsComboBox" ).SelectedIndex = 0;
					FormDriver.Field<Button>( form, "addSubjectFieldButton" ).PerformClick();
					Assert.Equal( "New: <<1:Name>>", subject.Text );
					// Description at index 1 is unchecked, then Priority at index 3 moves up above
					// Status. That gives Name, Description, Priority, Status, and the stored list
					// becomes 1,4,3,5 once the unchecked Description is dropped.
					fields.SetItemChecked( 1, false );
					fields.SelectedIndex = 3;
					Click( form, "moveFieldUpButton" );
					FormDriver.Field<AxoHTMLEdit>( form, "templateBodyHtmlEditor" ).HTML = "<p>Hello</p>";
					Click( form, "addChangesButton" );
					// The preview is modal: AnswerDialog runs the handler on it while the click
					// opens it, and Cancel closes it without saving.
					FormDriver.AnswerDialog<PreviewForm>( preview =>
					{
						Assert.Equal( "New: <<1:Name>>", FormDriver.Field<TextBox>( preview, "subjectTextBox" ).Text );
						// The preview shows the body without its HTML tags, after the
						// {CHANGEDETAILS} placeholder that the saved body also starts with.
						Assert.Equal( "{CHANGEDETAILS}Hello", FormDriver.Field<TextBox>( preview, "bodyTextBox" ).Text );
						preview.DialogResult = DialogResult.Cancel;
					}, () => Click( form, "previewButton" ) );

					// "Features edited" goes to plain text; its edits are kept while another is shown.
					tree.SelectedNode = Node( tree, "Notifications", "Users", "Features", "Edited" );
					DataComboBox format = FormDriver.Field<DataComboBox>( form, "formatComboBox" );
					// Switching to Text converts the body shown, and the template is stored with
					// message type 2, while Defects added keeps type 1.
					format.SelectItemByValue( ( int )MessageType.Text );
					Assert.Equal( "{ITEMDETAILS}" + Environment.NewLine + "{ITEMLINK}", FormDriver.Field<RichTextBox>( form, "templateBodyRichTextBox" ).Text );
					// Going back to Defects added shows the unsaved subject again, so edits
					// survive moving between templates.
					tree.SelectedNode = Node( tree, "Notifications", "Users", "Defects", "Added" );
					Assert.Equal( "New: <<1:Name>>", subject.Text );
					// A wiki page template shown next takes none of the defect template's fields.
					tree.SelectedNode = Node( tree, "Notifications", "Users", "Wiki page" ).Nodes[0];
					Assert.Empty( fields.Items );
					subject.Text += "!";
					Click( form, "saveButton" );
					// After saving, the wiki template whose subject now ends in "!" stores an
					// empty field list.
					Assert.Equal( "", db.Query( "SELECT EmailFields FROM EmailTemplates WHERE EmailSubject LIKE '%!'" ).Rows[0][0] );
				}
				DataTable stored = db.Query( "SELECT EmailSubject, EmailBody, MessageType, EmailFields FROM EmailTemplates WHERE EmailTemplateId IN (1, 5) ORDER BY EmailTemplateId" );
				// Release and Project field ids for record types 0 and 1, ordered so rows 0 and 1
				// belong to defects and rows 2 and 3 to features.
				DataTable added = db.Query( "SELECT FieldId FROM Fields WHERE TableFieldName IN ('ReleaseId', 'ProjectId') AND RecordType IN (0, 1) ORDER BY RecordType, FieldId" );
				// The fields the bulk edit added to each kind come after those, checked too.
				Func<int, string> bulkEdit = recordType => string.Concat( db.Query( "SELECT FieldId FROM Fields WHERE DisplayOrder > 6 AND RecordType = " + recordType + " ORDER BY FieldId" ).Rows.Cast<DataRow>().Select( r => "," + r[0] ) );
				// Template 1 holds the edited subject, the HTML body, type 1 and fields 1,4,3,5
				// (Name, Priority, Status, Assigned to), then Release, Project and the bulk-edit
				// fields.
				Assert.Equal( new object[] { "New: <<1:Name>>", "{CHANGEDETAILS}<p>Hello</p>", 1, "1,4,3,5," + added.Rows[0][0] + "," + added.Rows[1][0] + bulkEdit( 0 ) }, stored.Rows[0].ItemArray );
				// Features edited was never reordered, so its fields run 6 to 10 in order, and its
				// type is 2 after the switch to text.
				Assert.Equal( new object[] { "Features: edited", "{ITEMDETAILS}" + Environment.NewLine + "{ITEMLINK}", 2, "6,7,8,9,10," + added.Rows[2][0] + "," + added.Rows[3][0] + bulkEdit( 1 ) }, stored.Rows[1].ItemArray );

				// What was saved reads back: the chosen fields in order, the others after them.
				using( ManageEmailTemplatesForm form = Open( new ManageEmailTemplatesForm( ActivationKey.Deserialize() ) ) )
				{
					CheckedListBox fields = FormDriver.Field<CheckedListBox>( form, "emailFieldsCheckedListBox" );
					Assert.Equal( "New: <<1:Name>>", FormDriver.Field<TextBox>( form, "emailSubjectTextBox" ).Text );
					Assert.Equal( new[] { "Name", "Priority", "Status", "Assigned to", "Release", "Project" }, fields.Items.Cast<object>().Select( f => f.ToString() ).Take( 6 ) );
					Assert.Equal( "Description", fields.Items[fields.Items.Count - 1].ToString() );
					// CheckedIndices equals 0 to Count-2, so every item except the last,
					// Description, is checked.
					Assert.Equal( Enumerable.Range( 0, fields.Items.Count - 1 ), fields.CheckedIndices.Cast<int>() );
				}
			}
		}

		[Fact]
		public void EditsNotificationSettingsAndSendsATestEmailThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				SignIn( db );
				// Adds three recipient rows: user 1 and an address-only entry for item 0, plus an
				// address for item 7 that must not appear in the list below.
				db.Query( "INSERT INTO NotificationLists (NotificationType, ItemId, UserId, Email) VALUES (0, 0, 1, NULL), (0, 0, NULL, 'team@example.test'), (0, 7, NULL, 'other@example.test'); SELECT 1" );
				int port;
				// The sink starts before the form opens so its port can be typed into the screen.
				Task<string> sink = SmtpSink( out port );
				using( NotificationServicesForm form = Open( new NotificationServicesForm { ActivationKey = ActivationKey.Deserialize() } ) )
				{
					// Who is told of every change.
					ListView recipients = FormDriver.Field<ListView>( FormDriver.Field<Control>( form, "notificationListControl" ), "_listView" );
					// Each row is read as its text plus its second subitem; the address-only entry
					// has empty text, hence the leading space.
					Assert.Equal( new[] { " team@example.test", "Ann Admin ann@example.test" }, recipients.Items.Cast<ListViewItem>().Select( i => i.Text + " " + i.SubItems[1].Text ) );
					// The Evaluation licence is no Free licence: the e-mail queue is offered.
					Assert.True( FormDriver.Field<CheckBox>( form, "useEmailQueueCheckBox" ).Enabled );
					// Before the change the port shows the default 25.
					Assert.Equal( "25", FormDriver.Field<TextBox>( form, "portNumberTextBox" ).Text );
					FormDriver.Field<TextBox>( form, "smtpServerTextBox" ).Text = "127.0.0.1";
					FormDriver.Field<TextBox>( form, "portNumberTextBox" ).Text = port.ToString();
					FormDriver.Field<CheckBox>( form, "useEmailQueueCheckBox" ).Checked = true;
					FormDriver.Field<TextBox>( form, "emailQueueMaxAttemptsTextBox" ).Text = "7";
					FormDriver.Field<TextBox>( form, "baseURLTextBox" ).Text = "http://tracker.example.test/web";
					FormDriver.Field<RadioButton>( form, "windowsOntimeLinkRadioButton" ).Checked = true;
					FormDriver.Field<CheckBox>( form, "supressAllCheckBox" ).Checked = true;
					FormDriver.Field<ComboBox>( form, "messageEncodingComboBox" ).SelectedIndex = ( int )MessageEncoding.Unicode;

					// The test e-mail goes out with the values on the screen, to the signed-in user.
					Assert.Equal( "ann@example.test", FormDriver.Field<TextBox>( form, "emailAddressTextbox" ).Text );
					Click( form, "testSMTPButton" );
					// The message reaches the sink on the port typed above, so the send uses the
					// values on the screen rather than the stored settings.
					Click( form, "sendTestEmailButton" );
					// Waits up to ten seconds for the sink's session to end, so a missing mail
					// fails the test instead of hanging it.
					Assert.True( sink.Wait( 10000 ) );
					Assert.Contains( "Subject: Test message", sink.Result );
					Assert.Contains( "ann@example.test", sink.Result );
					Assert.EndsWith( "The message was sent.\r\n", FormDriver.Field<AxoPlainTextBox>( form, "mailAssemblyTestTextbox" ).Text );
					Click( form, "saveButton" );
					// Saving closes the form with DialogResult.OK.
					Assert.Equal( DialogResult.OK, form.DialogResult );
				}
				// No row is left in Locks once the form is closed.
				Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM Locks" ).Rows[0][0] );

				using( NotificationServicesForm form = Open( new NotificationServicesForm { ActivationKey = ActivationKey.Deserialize() } ) )
				{
					Assert.Equal( "127.0.0.1", FormDriver.Field<TextBox>( form, "smtpServerTextBox" ).Text );
					Assert.Equal( port.ToString(), FormDriver.Field<TextBox>( form, "portNumberTextBox" ).Text );
					Assert.True( FormDriver.Field<CheckBox>( form, "useEmailQueueCheckBox" ).Checked );
					Assert.Equal( "7", FormDriver.Field<TextBox>( form, "emailQueueMaxAttemptsTextBox" ).Text );
					// The base URL reads back with a trailing slash added.
					Assert.Equal( "http://tracker.example.test/web/", FormDriver.Field<TextBox>( form, "baseURLTextBox" ).Text );
					Assert.True( FormDriver.Field<RadioButton>( form, "windowsOntimeLinkRadioButton" ).Checked );
					Assert.True( FormDriver.Field<CheckBox>( form, "supressAllCheckBox" ).Checked );
					// The encoding combo's index matches the enum value it was set from.
					Assert.Equal( ( int )MessageEncoding.Unicode, FormDriver.Field<ComboBox>( form, "messageEncodingComboBox" ).SelectedIndex );
				}
			}
		}

		[Fact]
		public void TemplatesRevertToTheirStartingTextAndConvertTheirFormat()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				DataTable rows = new EmailTemplates().GetAllDataSet().Tables[0];
				// A new database holds 35 templates.
				Assert.Equal( 35, rows.Rows.Count );
				foreach( DataRow row in rows.Rows )
				{
					EmailTemplate template = EmailTemplate.EmailTemplateFromDataRow( row );
					// Overwrites both subject and body so that Revert must restore each of them.
					template.EmailSubject = template.EmailBody = "changed";
					// Revert rebuilds the text from the resources and global settings; the result
					// must equal the starting text stored in the row.
					template.Revert( Telrino.Common.Utilities.Utils.GetResourceManager(), GlobalSettings.Get() );
					Assert.Equal( new[] { row["EmailSubject"], row["EmailBody"] }, new object[] { template.EmailSubject, template.EmailBody } );
				}

				EmailTemplate text = new EmailTemplate { EmailBody = "a < b" + Environment.NewLine + "c", MessageType = MessageType.Text };
				// Text to HTML escapes "<" to "&lt;" and turns the newline into <br>; converting
				// back to text undoes both.
				text.UpdateFormat( MessageType.Html );
				Assert.Equal( "a &lt; b<br>c", text.EmailBody );
				text.UpdateFormat( MessageType.Text );
				Assert.Equal( "a < b" + Environment.NewLine + "c", text.EmailBody );

				// Stored fields keep their order; a field that is gone is dropped.
				System.Collections.Generic.List<NotificationEmailField> fields;
				// For defects, "3,99,1" keeps Status and then Name with display orders 1 and 2,
				// and drops id 99, which has no field.
				NotificationEmailFields.InitializeFields( "3,99,1", ItemTypes.Defect, out fields );
				Assert.Equal( new[] { "Status:1", "Name:2" }, fields.Select( f => f.FieldLabel + ":" + f.DisplayOrder ) );
			}
		}

		[Fact]
		public void SettingsAreLockedToOneSessionAndAFailedSendIsReported()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				SignIn( db );
				LockManager locks = new LockManager();
				NotificationSettingsHandler handler = new NotificationSettingsHandler();
				string lockedBy;
				// Session "other" takes the notification settings lock; the same session asking
				// again gets the same id, while this application's session gets 0 and the holder's
				// name.
				int lockId = locks.AcquireLock( 1, LockTypes.NotificationSettings, 1, UserTypes.Standard, "other", 5, true, out lockedBy );
				Assert.Equal( lockId, locks.AcquireLock( 1, LockTypes.NotificationSettings, 1, UserTypes.Standard, "other", 5, true, out lockedBy ) );
				Assert.Equal( 0, locks.AcquireLock( 1, LockTypes.NotificationSettings, 1, UserTypes.Standard, ApplicationCheck.LockSessionId, 5, true, out lockedBy ) );
				Assert.Equal( "Ann Admin", lockedBy );

				// The screen will not open while another session holds the settings.
				NotificationServicesForm form = new NotificationServicesForm { ActivationKey = ActivationKey.Deserialize() };
				// Opening the form while another session holds the lock shows one message box,
				// answered OK, and the form disposes itself.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Open( form ) ) );
				Assert.True( form.IsDisposed );

				// A save is refused once another save came after the settings were read.
				NotificationSettings read = handler.GetNotificationSettings();
				// Saving after the read moves LastUpdated on, so validating with the old timestamp
				// fails and validating with the fresh one succeeds.
				handler.UpdateNotificationSettings( handler.GetNotificationSettings() );
				int newLockId;
				Assert.False( locks.ValidateLock( lockId, 1, LockTypes.NotificationSettings, 1, UserTypes.Standard, "other", 5, read.LastUpdated, true, out newLockId, out lockedBy ) );
				Assert.True( locks.ValidateLock( lockId, 1, LockTypes.NotificationSettings, 1, UserTypes.Standard, "other", 5, handler.GetNotificationSettings().LastUpdated, true, out newLockId, out lockedBy ) );

				// A lock that was not refreshed in time is free again.
				db.Query( "UPDATE Locks SET Expires = NOW() - INTERVAL 1 MINUTE; SELECT 1" );
				Assert.NotEqual( 0, locks.AcquireLock( 1, LockTypes.NotificationSettings, 1, UserTypes.Standard, ApplicationCheck.LockSessionId, 5, true, out lockedBy ) );

				// Binds a free port and stops at once, so a connection to it is refused; SendEmail
				// reports that failure by returning false.
				TcpListener closed = new TcpListener( IPAddress.Loopback, 0 );
				closed.Start();
				int port = ( ( IPEndPoint )closed.LocalEndpoint ).Port;
				closed.Stop();
				IMailMessage message = Mail.CreateMessageInstance();
				message.EmailTo.Add( "ann@example.test" );
				message.EmailFrom = "tracker@example.test";
				Assert.False( new Mail { SmtpServer = "127.0.0.1", SmtpPort = port }.SendEmail( message ) );
			}
		}
	}
}
