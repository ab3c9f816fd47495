/*
 * Exercises ProjectsTreeControl, the projects tree with its toolbar and context menu. SignIn seeds
 * Web with its subproject Shop, the inactive Payroll, one defect in Shop and the administrator
 * with Shop selected; Host shows the control and hands back its FavoritesTreeView. Items are
 * clicked through Click, which answers every question and message so confirm-then-report flows run
 * to the end, and tests then check the tree, the signed-in user's settings and the database. Drag
 * and drop calls the control's private handlers with DragEventArgs aimed at a node's screen
 * position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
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
	public class ProjectsTreeControlTests
	{
		/// <summary>
		/// Web > Shop (starting 2024-01-02, with a defect) and the inactive Payroll; the
		/// administrator has Shop selected.
		/// </summary>
		private static User SignIn( TestDatabase db )
		{
			// Shop alone has a start date that the tooltip and the start-date view show; Payroll
			// is inactive, so it stays hidden until inactive projects are shown.
			db.Query( "INSERT INTO Projects (ProjectId, ParentId, Name, Path, StartDate, IsActive) VALUES (1, 0, 'Web', '|1|', '1900-01-01', 1), (2, 1, 'Shop', '|1|2|', '2024-01-02', 1), (3, 0, 'Payroll', '|3|', '1900-01-01', 0);" +
				"INSERT INTO Defects (DefectId, ProjectId, Name) VALUES (1, 2, 'Cart'); INSERT INTO Users (UserId, SecurityRoleId, FirstName) VALUES (1, 1, 'Ann'); SELECT 1" );
			User user = new Users().GetByUserId( 1, false );
			// The returned object is the one placed in the "CurrentUser" slot, so tests read the
			// settings the control changes straight from it.
			user.Settings.UserView.SelectedProjectId = 2;
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			return user;
		}

		private static ProjectsTreeControl Host( out FavoritesTreeView tree )
		{
			Form host = new Form { Size = new Size( 400, 600 ) };
			ProjectsTreeControl control = new ProjectsTreeControl { Dock = DockStyle.Fill };
			host.Controls.Add( control );
			host.Show();
			Application.DoEvents();
			tree = FormDriver.Field<FavoritesTreeView>( control, "projectsTree" );
			return control;
		}

		private static TreeNode Node( FavoritesTreeView tree, int tag )
		{
			// The full tree is the last root: once a favorite exists a Favorites root comes first,
			// so searching the last root still finds every project; First throws when no node has
			// the tag.
			return Nodes( tree.Nodes[tree.Nodes.Count - 1] ).First( n => ( int )n.Tag == tag );
		}

		private static IEnumerable<TreeNode> Nodes( TreeNode node )
		{
			// Yields the node, then its descendants depth first.
			return new[] { node }.Concat( node.Nodes.Cast<TreeNode>().SelectMany( Nodes ) );
		}

		/// <summary>
		/// Clicks the item, answering Yes to every question and OK to every message.
		/// </summary>
		private static void Click( object control, string item )
		{
			Answer( () => FormDriver.Field<ToolStripItem>( control, item ).PerformClick() );
		}

		private static void Answer( Action action )
		{
			FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.AnswerMessageBoxes( DialogResult.Yes, action ) );
			Application.DoEvents();
		}

		private static string Scalar( TestDatabase db, string sql )
		{
			// Columns are joined with "|" and rows with ","; no rows gives an empty string.
			return string.Join( ",", db.Query( sql ).Rows.Cast<System.Data.DataRow>().Select( r => string.Join( "|", r.ItemArray ) ) );
		}

		[Fact]
		public void ShowsTheProjectsFindsThemAndShowsInactiveOnesAndDates()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				User user = SignIn( db );
				FavoritesTreeView tree;
				ProjectsTreeControl control = Host( out tree );
				Assert.True( control.Loaded );
				// Payroll is hidden at first; Shop, tag 2, is selected from the user's settings
				// and its tooltip carries its start date.
				Assert.Equal( new[] { "All projects", "Web", "Shop" }, Nodes( tree.Nodes[0] ).Select( n => n.Text ) );
				Assert.Equal( 2, ( int )tree.SelectedNode.Tag );
				Assert.Contains( "2024", tree.SelectedNode.ToolTipText );

				// The search "we" finds Web despite the case and makes project 1 the user's
				// selected project.
				FormDriver.Field<TextBox>( control, "tbSearch" ).Text = "we";
				Click( control, "tsbSearch" );
				Assert.Equal( 1, user.Settings.UserView.SelectedProjectId );

				// Showing inactive projects greys Payroll and saves the choice, as a fresh read of
				// user 1 shows.
				Click( control, "showInactiveProjectsMenuItem" );
				Assert.Equal( SystemColors.GrayText, Node( tree, 3 ).ForeColor );
				Assert.True( new Users().GetByUserId( 1, false ).Settings.InactiveProjectsVisible );

				// With start dates shown, Shop's name gains its date in the current culture's
				// short format while Web stays bare, and label editing is turned off.
				Click( control, "showStartDateToolStripMenuItem" );
				Assert.Equal( "Shop (" + new DateTime( 2024, 1, 2 ).ToString( "d" ) + ")", Node( tree, 2 ).Text );
				Assert.Equal( "Web", Node( tree, 1 ).Text );
				Assert.False( tree.LabelEdit );
			}
		}

		[Fact]
		public void MarksAndUnmarksFavorites()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				SignIn( db );
				FavoritesTreeView tree;
				ProjectsTreeControl control = Host( out tree );
				tree.SelectedNode = Node( tree, 1 );
				// Marking Web stores one Favorites row for source 1 with IncludeChildren set;
				// after a refresh the Favorites root lists Web and Shop, and the selection stays
				// on Web in the full tree rather than on its favorite copy.
				Click( control, "miFavorites" );
				Assert.Equal( "1|True", Scalar( db, "SELECT SourceId, IncludeChildren FROM Favorites" ) );
				Click( control, "tsbRefreshProjects" );
				Assert.Equal( new[] { "Favorites", "Web", "Shop" }, Nodes( tree.Nodes[0] ).Select( n => n.Text ) );
				Assert.True( tree.IsSelectedNodeFavorite() == false && ( int )tree.SelectedNode.Tag == 1 );

				// Marking again removes the favorite, leaving one root and an empty table.
				Click( control, "miFavorites" );
				Assert.Single( tree.Nodes );
				Assert.Equal( "", Scalar( db, "SELECT * FROM Favorites" ) );
			}
		}

		[Fact]
		public void AddsEditsQuickAddsAndRenamesProjects()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				User user = SignIn( db );
				FavoritesTreeView tree;
				ProjectsTreeControl control = Host( out tree );
				// With Shop selected, the new project, id 4, goes under Shop with four
				// ProjectWorkflowSettings rows and is selected.
				FormDriver.AnswerDialog<AddEditProjectForm>( f =>
				{
					FormDriver.Field<TextBox>( f, "nameTextBox" ).Text = "Mobile";
					FormDriver.Field<Button>( f, "okButton" ).PerformClick();
				}, () => Click( control, "tsbAddProject" ) );
				Assert.Equal( "4|2|Mobile|4", Scalar( db, "SELECT ProjectId, ParentId, Name, (SELECT COUNT(*) FROM ProjectWorkflowSettings WHERE ProjectId = 4) FROM Projects WHERE ProjectId = 4" ) );
				Assert.Equal( 4, ( int )tree.SelectedNode.Tag );

				FormDriver.AnswerDialog<AddEditProjectForm>( f =>
				{
					FormDriver.Field<TextBox>( f, "nameTextBox" ).Text = "Mobile app";
					FormDriver.Field<Button>( f, "okButton" ).PerformClick();
				}, () => Click( control, "tsbEditProject" ) );
				Assert.Equal( "Mobile app", Node( tree, 4 ).Text );

				// Quick add puts "New project", id 5, under the selected project 4 with eight
				// field template rows and makes it the user's selected project.
				Click( control, "tsbQuickAddProject" );
				Assert.Equal( "5|4|New project|8", Scalar( db, "SELECT ProjectId, ParentId, Name, (SELECT COUNT(*) FROM ProjectFieldTemplateSettings WHERE ProjectId = 5) FROM Projects WHERE ProjectId = 5" ) );
				Assert.Equal( 5, user.Settings.UserView.SelectedProjectId );
				// Any edit in progress is ended and discarded; OnAfterLabelEdit is protected, so
				// it is called by reflection with "Beta" and the rename is saved as if typed.
				tree.SelectedNode.EndEdit( true );
				typeof( TreeView ).GetMethod( "OnAfterLabelEdit", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( tree, new object[] { new NodeLabelEditEventArgs( tree.SelectedNode, "Beta" ) } );
				Assert.Equal( "Beta", Scalar( db, "SELECT Name FROM Projects WHERE ProjectId = 5" ) );
			}
		}

		[Fact]
		public void DeletesAProjectOnlyWhenNoOtherSessionHoldsItsItems()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				User user = SignIn( db );
				FavoritesTreeView tree;
				ProjectsTreeControl control = Host( out tree );
				// A lock on item 1 held by another session stops the delete, so Shop remains.
				db.Query( "INSERT INTO Locks (LockType, ItemId, UserId, UserType, SessionId, TimeoutMinutes, Expires) VALUES (2, 1, 9, 0, 'other', 5, NOW() + INTERVAL 5 MINUTE); SELECT 1" );
				Click( control, "deleteProjectMenuItem" );
				Assert.Equal( "2", Scalar( db, "SELECT ProjectId FROM Projects WHERE ProjectId = 2" ) );

				db.Query( "DELETE FROM Locks; SELECT 1" );
				// Once the lock is gone the delete removes Shop and its defect, leaving projects 1
				// and 3, and Web becomes the selected project.
				Click( control, "deleteProjectMenuItem" );
				Assert.Equal( "1,3|0", Scalar( db, "SELECT GROUP_CONCAT(ProjectId ORDER BY ProjectId), (SELECT COUNT(*) FROM Defects) FROM Projects" ) );
				Assert.Equal( 1, user.Settings.UserView.SelectedProjectId );
				// Web has no subprojects left; plain delete is refused only for a parent.
				Assert.True( FormDriver.Field<ToolStripMenuItem>( control, "deleteProjectMenuItem" ).Enabled );
			}
		}

		[Fact]
		public void DeletesAProjectWithItsSubprojectsAndItems()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				SignIn( db );
				FavoritesTreeView tree;
				ProjectsTreeControl control = Host( out tree );
				tree.SelectedNode = Node( tree, 1 );
				// Plain delete is off for Web because it has a subproject; deleting with contents
				// removes Web, Shop and the defect, leaving Payroll.
				Assert.False( FormDriver.Field<ToolStripMenuItem>( control, "deleteProjectMenuItem" ).Enabled );
				Click( control, "deleteProjectAndContentsMenuItem" );
				Assert.Equal( "3|0", Scalar( db, "SELECT GROUP_CONCAT(ProjectId), (SELECT COUNT(*) FROM Defects) FROM Projects" ) );
			}
		}

		[Fact]
		public void CopiesAndDetailCopiesProjects()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				SignIn( db );
				FavoritesTreeView tree;
				ProjectsTreeControl control = Host( out tree );
				// A plain copy of the selected Shop becomes project 4 under Web, without defects.
				Click( control, "copyProjectMenuItem" );
				Assert.Equal( "4|1|Shop|0", Scalar( db, "SELECT ProjectId, ParentId, Name, (SELECT COUNT(*) FROM Defects WHERE ProjectId = 4) FROM Projects WHERE ProjectId = 4" ) );

				tree.SelectedNode = Node( tree, 1 );
				// The detailed copy of Web takes both subprojects, Shop and its copy 4, so 5 is
				// "Web 2" at the root and 6 and 7 are Shops under it; only the original Shop had a
				// defect, so "Cart" is copied once.
				FormDriver.AnswerDialog<DetailedCopyOptionsForm>( f =>
				{
					FormDriver.Field<TextBox>( f, "nameTextBox" ).Text = "Web 2";
					FormDriver.Field<CheckBox>( f, "subprojectsCheckBox" ).Checked = true;
					FormDriver.Field<CheckBox>( f, "defectsCheckBox" ).Checked = true;
					FormDriver.Field<Button>( f, "okButton" ).PerformClick();
				}, () => Click( control, "copyProjectDetailedMenuItem" ) );
				Assert.Equal( "Web 2|0,Shop|5,Shop|5", Scalar( db, "SELECT Name, ParentId FROM Projects WHERE ProjectId > 4 ORDER BY ProjectId" ) );
				Assert.Equal( "Cart", Scalar( db, "SELECT Name FROM Defects WHERE ProjectId IN (6, 7)" ) );
			}
		}

		private static void Drop( ProjectsTreeControl control, FavoritesTreeView tree, object data, int target )
		{
			// The point is two pixels inside the target node's top-left corner, in screen
			// coordinates as drag events use.
			Point at = tree.PointToScreen( Node( tree, target ).Bounds.Location + new Size( 2, 2 ) );
			// Mono's drag events report no button or key (KeyState 0); a drop comes only where the drag over allowed one.
			DragEventArgs args = new DragEventArgs( new DataObject( data ), 0, at.X, at.Y, DragDropEffects.All, DragDropEffects.None );
			// The private handlers are found by name; the drop runs only when the drag over set an
			// effect other than None, and through Answer so any question and message are answered.
			typeof( ProjectsTreeControl ).GetMethod( "projectsTree_DragOver", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( control, new object[] { tree, args } );
			MethodInfo drop = typeof( ProjectsTreeControl ).GetMethod( "projectsTree_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic );
			if( args.Effect != DragDropEffects.None ) Answer( () => drop.Invoke( control, new object[] { tree, args } ) );
		}

		[Fact]
		public void MovesProjectsAndItemsDroppedOnAProject()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				User user = SignIn( db );
				// The setting is changed on the signed-in user object before hosting, so Payroll
				// appears and its node can be found.
				user.Settings.InactiveProjectsVisible = true;
				// Defect 2 is a subitem of defect 1.
				db.Query( "INSERT INTO Defects (DefectId, ProjectId, Name, ParentId) VALUES (2, 2, 'Sub', 1); SELECT 1" );
				FavoritesTreeView tree;
				ProjectsTreeControl control = Host( out tree );
				// Web cannot go below its own subproject; Payroll goes below Web.
				Drop( control, tree, new Projects().GetByProjectId( 1 ), 2 );
				// Dropping Web on Shop was refused; Payroll, once selected and dropped on Web,
				// moves under it with its path rebuilt to "|1|3|".
				tree.SelectedNode = Node( tree, 3 );
				Drop( control, tree, new Projects().GetByProjectId( 3 ), 1 );
				Assert.Equal( "1|0,2|1,3|1", Scalar( db, "SELECT ProjectId, ParentId FROM Projects ORDER BY ProjectId" ) );
				Assert.Equal( "|1|3|", new Projects().GetByProjectId( 3 ).Path );

				// The parent defect takes its subitem along once the move is confirmed.
				tree.SelectedNode = Node( tree, 2 );
				// Both defects are dropped on Payroll and both end up in project 3.
				Drop( control, tree, new Dictionary<ItemTypes, int[]> { { ItemTypes.Defect, new[] { 1, 2 } } }, 3 );
				Assert.Equal( "3,3", Scalar( db, "SELECT ProjectId FROM Defects ORDER BY DefectId" ) );
			}
		}

		[Fact]
		public void SavesTheProjectFieldLayoutAndReportsScmChanges()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				SignIn( db );
				FavoritesTreeView tree;
				ProjectsTreeControl control = Host( out tree );
				// Checking the first and third fields saves a field template for item type 4 with
				// Name and StartDate, in display order.
				FormDriver.AnswerDialog<FieldTemplateLayoutForm>( f =>
				{
					CheckedListBox fields = FormDriver.Field<CheckedListBox>( f, "fieldsListBox" );
					fields.SetItemChecked( 0, true );
					fields.SetItemChecked( 2, true );
					FormDriver.Field<Button>( f, "okButton" ).PerformClick();
				}, () => Click( control, "tsbManageFieldLayout" ) );
				Assert.Equal( "4|Name,4|StartDate", Scalar( db, "SELECT t.ItemType, f.TableFieldName FROM FieldTemplates t JOIN FieldTemplateDetails d ON d.FieldTemplateId = t.FieldTemplateId JOIN Fields f ON f.FieldId = d.FieldId ORDER BY f.DisplayOrder" ) );

				bool changed = false;
				control.ScmSettingsChanged += delegate { changed = true; };
				// The source control dialog opens for the selected project, Shop; closing it with
				// OK raises ScmSettingsChanged.
				FormDriver.AnswerDialog<ManageSourceControlForm>( f =>
				{
					Assert.Equal( "Shop", f.ProjectName );
					f.DialogResult = DialogResult.OK;
				}, () => Click( control, "miManageScm" ) );
				Assert.True( changed );
			}
		}
	}
}
