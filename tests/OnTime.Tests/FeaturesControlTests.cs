using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.UserInterface;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class FeaturesControlTests
	{
		/// <summary>
		/// The features tab as the main window joins it: signed in, on the features tab, with the
		/// project selected, the list loaded through the data layer the main window hands it.
		/// </summary>
		private static FeaturesControl Host( int projectId )
		{
			User user = new Users().GetByUserId( 1, false );
			user.Settings.UserView.SelectedProjectId = projectId;
			user.Settings.SelectedMainTab = MainTabs.Features;
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			Form host = new Form { Size = new System.Drawing.Size( 1000, 800 ) };
			FeaturesControl control = new FeaturesControl { Dock = DockStyle.Fill };
			control.RefreshItemsDataSetFunction = ( selectedProjectId, includeArchived, includeInactive, includeSubprojects ) =>
			{
				control.ItemsCountDataSet = new Features().GetTotalItemsCount( PageIdType.Project, user );
				control.ItemsDataSet = new Features().GetPage( PageIdType.Project, 0, 0, user, false );
			};
			host.Controls.Add( control );
			host.Show();
			control.RefreshItemListView( true, 0 );
			Wait( control );
			return control;
		}

		private static void Wait( FeaturesControl control )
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

		private static AxoListView List( FeaturesControl control )
		{
			return FormDriver.Field<AxoListView>( control, "featuresListView" );
		}

		private static string[] Names( FeaturesControl control )
		{
			int name = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == "Name" ).Index;
			return List( control ).Items.Cast<ListViewItem>().Select( i => i.SubItems[name].Text ).OrderBy( n => n ).ToArray();
		}

		/// <summary>
		/// Mono's PerformClick raises only the button's Click, not the tool bar's ItemClicked the
		/// tab handles its buttons by, so the tool bar is told of the click as a mouse click would.
		/// </summary>
		private static void ClickToolbar( FeaturesControl control, string button )
		{
			typeof( ToolStrip ).GetMethod( "OnItemClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance )
				.Invoke( FormDriver.Field<ToolStrip>( control, "featuresToolStrip" ), new object[] { new ToolStripItemClickedEventArgs( FormDriver.Field<ToolStripItem>( control, button ) ) } );
		}

		private static void Select( FeaturesControl control, string name )
		{
			int column = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == "Name" ).Index;
			foreach( ListViewItem item in List( control ).Items ) item.Selected = item.SubItems[column].Text == name;
			Application.DoEvents();
		}

		/// <summary>
		/// The list shows the features of the selected project, not archived ones or another
		/// project's; a feature added through the feature form joins the list, its description
		/// shows below; searching narrows the list; deleting removes it from the list and the table.
		/// </summary>
		[Fact]
		public void ListsAddsSearchesAndDeletesFeatures()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'), (2, 0, 'App', '|2|');" +
					"INSERT INTO Features (ProjectId, Name, Description) VALUES (1, 'Export', 'CSV export'), (1, 'Login', ''), (2, 'Sync', '');" +
					"INSERT INTO Features (ProjectId, Name, Archived) VALUES (1, 'Old', 1); SELECT 1" );
				FeaturesControl control = Host( 1 );
				Assert.Equal( new[] { "Export", "Login" }, Names( control ) );

				control.AddItem();
				AddEditFeatureForm form = Application.OpenForms.OfType<AddEditFeatureForm>().Single();
				FormDriver.Field<TextBox>( form, "nameTextBox" ).Text = "Import";
				FormDriver.Field<TextBox>( form, "descriptionTextBox" ).Text = "Reads CSV files";
				FormDriver.Field<Button>( form, "okButton" ).PerformClick();
				Wait( control );
				Assert.Equal( new[] { "Export", "Import", "Login" }, Names( control ) );
				Assert.Equal( 1, db.Query( "SELECT ProjectId FROM Features WHERE Name = 'Import'" ).Rows[0][0] );

				Select( control, "Import" );
				Assert.Equal( "Reads CSV files", FormDriver.Field<Telrino.OnTimeWinControls.HtmlTextEditControl>( control, "featureDescriptionHtmlTextEditControl" ).Text );

				FormDriver.Field<ToolStripComboBox>( control, "searchForToolStripComboBox" ).Text = "Log";
				ClickToolbar( control, "searchToolStripButton" );
				Wait( control );
				Assert.Equal( new[] { "Login" }, Names( control ) );

				Select( control, "Login" );
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => control.DeleteSelectedItem() ) );
				Wait( control );
				Assert.Empty( Names( control ) );
				Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM Features WHERE Name = 'Login'" ).Rows[0][0] );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// A feature renamed and given a status through its edit form has the changes, with the old
		/// and new values, on its History tab, after its creation; the audit trail holds both, from
		/// the user.
		/// </summary>
		[Fact]
		public void AnEditedFeaturesHistoryListsTheChange()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'); SELECT 1" );
				FeaturesControl control = Host( 1 );
				control.AddItem();
				AddEditFeatureForm form = Application.OpenForms.OfType<AddEditFeatureForm>().Single();
				FormDriver.Field<TextBox>( form, "nameTextBox" ).Text = "Export";
				FormDriver.Field<Button>( form, "okButton" ).PerformClick();
				Wait( control );

				Select( control, "Export" );
				ClickToolbar( control, "editToolStripButton" );
				form = Application.OpenForms.OfType<AddEditFeatureForm>().Single();
				FormDriver.Field<TextBox>( form, "nameTextBox" ).Text = "Export CSV";
				FormDriver.Field<ComboBox>( form, "statusComboBox" ).SelectedValue = 2;
				FormDriver.Field<Button>( form, "okButton" ).PerformClick();
				Wait( control );

				Select( control, "Export CSV" );
				FormDriver.Field<TabControl>( control, "featuresTabControl" ).SelectedTab = FormDriver.Field<TabPage>( control, "featureHistoryTabPage" );
				string history = FormDriver.Field<TextBox>( FormDriver.Field<Telrino.OnTimeWinControls.HistoryControl>( control, "featureHistoryControl" ), "_textBox" ).Text;
				Assert.Contains( "Name changed from \"Export\" to \"Export CSV\"", history );
				// Each field by its label, an id by the name it stands for.
				Assert.Contains( "Status changed from \"0\" to \"In Progress\"", history );
				Assert.True( history.IndexOf( "Changed" ) < history.IndexOf( "Created" ) );
				Assert.Equal( "0|0|1|1|0|1", string.Join( "|", db.Query( "SELECT AuditType, AuditSource, UserId FROM AuditTrails ORDER BY AuditTrailId" ).Rows.Cast<DataRow>().SelectMany( r => r.ItemArray ) ) );
				control.FindForm().Close();
			}
		}

		private static string Cell( FeaturesControl control, string header )
		{
			int column = List( control ).Columns.Cast<ColumnHeader>().First( c => c.Text == header ).Index;
			return List( control ).Items[0].SubItems[column].Text;
		}

		/// <summary>
		/// With voting on, a vote of 4 given from the bulk-edit menu joins another user's 2: the
		/// list shows their average and count; Created shows when the feature was created.
		/// </summary>
		[Fact]
		public void ListShowsTheVotesAndCreationTimeOfAFeature()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|');" +
					"INSERT INTO Features (FeatureId, ProjectId, Name, CreatedDateTime, LastUpdatedDateTime) VALUES (1, 1, 'Export', '2026-01-05 10:00:00', '2026-02-01 09:00:00');" +
					"INSERT INTO Votes (ItemType, ItemId, UserId, UserType, VoteNumber, VoteDate) VALUES (1, 1, 2, 0, 2, NOW()); SELECT 1" );
				GlobalSettings gs = GlobalSettings.Get();
				gs.UseVoting = true;
				gs.Save();
				FeaturesControl control = Host( 1 );
				Assert.Equal( new DateTime( 2026, 1, 5, 10, 0, 0 ).ToString(), Cell( control, "Created" ) );
				Select( control, "Export" );
				ToolStripMenuItem vote = FormDriver.Field<ToolStripDropDownButton>( control, "multiEditToolStripDropDownButton" ).DropDownItems.OfType<ToolStripMenuItem>().Single( i => i.Text == "Vote" );
				FormDriver.ClickMenuItem( vote.DropDownItems.Cast<ToolStripItem>().Single( i => i.Text == "4 stars" ) );
				Application.DoEvents();
				Wait( control );
				Assert.Equal( "3.0", Cell( control, "Vote Average" ) );
				Assert.Equal( "2", Cell( control, "Vote Count" ) );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// Copy item link asks for the base URL until it is set in the notification services; then
		/// it puts the feature's web link on the clipboard.
		/// </summary>
		[Fact]
		public void CopyItemLinkUsesTheBaseUrlOfTheNotificationServices()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|');" +
					"INSERT INTO Features (FeatureId, ProjectId, Name) VALUES (7, 1, 'Export'); SELECT 1" );
				FeaturesControl control = Host( 1 );
				Select( control, "Export" );
				ToolStripMenuItem copyLink = FormDriver.Field<ToolStripMenuItem>( control, "copyLinkToClipboardToolStripMenuItem" );
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.ClickMenuItem( copyLink ) ) );

				using( NotificationServicesForm form = new NotificationServicesForm { ActivationKey = ActivationKey.Deserialize() } )
				{
					form.Show();
					Application.DoEvents();
					FormDriver.Field<TextBox>( form, "baseURLTextBox" ).Text = "http://tracker.example.test/web";
					FormDriver.Field<Button>( form, "saveButton" ).PerformClick();
				}
				Clipboard.Clear();
				Assert.Equal( 0, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.ClickMenuItem( copyLink ) ) );
				Assert.Equal( "http://tracker.example.test/web/features/7", Clipboard.GetText() );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// Ctrl with the numpad's slash or C copies the selected features to the clipboard; Ctrl
		/// with another key, such as Ctrl+A, leaves the clipboard as it was.
		/// </summary>
		[Fact]
		public void OnlyTheCopyKeysCopyTheSelectedFeatures()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|');" +
					"INSERT INTO Features (FeatureId, ProjectId, Name) VALUES (7, 1, 'Export'); SELECT 1" );
				FeaturesControl control = Host( 1 );
				Select( control, "Export" );
				System.Reflection.MethodInfo keyUp = typeof( Control ).GetMethod( "OnKeyUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance );
				Clipboard.SetText( "kept" );
				keyUp.Invoke( List( control ), new object[] { new KeyEventArgs( Keys.Control | Keys.A ) } );
				Assert.Equal( "kept", Clipboard.GetText() );
				keyUp.Invoke( List( control ), new object[] { new KeyEventArgs( Keys.Control | Keys.C ) } );
				Assert.Contains( "Export", Clipboard.GetText() );
				control.FindForm().Close();
			}
		}
	}
}
