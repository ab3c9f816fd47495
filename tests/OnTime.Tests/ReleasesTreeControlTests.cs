/*
 * Exercises ReleasesTreeControl: the release tree's filters, sorting and search, the buttons that
 * add, edit, copy and delete releases, renaming in place and dropping items on a release. Host
 * seeds a three-level release chain plus the inactive root release Old, signs user 1 in under the
 * given role, shows the control with all projects' data and loads it, then returns its
 * DataTreeView. Nodes are found by their shown text, so text changed by the due-date view must be
 * matched as displayed. Helpers run DoEvents after each action so the tree is current before it is
 * read.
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
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class ReleasesTreeControlTests
	{
		/// <summary>
		/// Release Version 1 (type Release) > Beta (Milestone) > Sprint 1 (Iteration), and the
		/// inactive release Old; project Web; user 1 signs in with role 1 (administrators) or 2 (no rights).
		/// </summary>
		private static ReleasesTreeControl Host( TestDatabase db, int roleId, out DataTreeView tree )
		{
			// The role id is joined into the SQL, and role 2 gets no features. Sprint 1, id 4,
			// sits under Beta although it is listed last.
			db.Query( "INSERT INTO Projects (ProjectId, Name, Path) VALUES (1, 'Web', '|1|'); INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Guests');" +
				"INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, " + roleId + ", 'Ann', 'Admin');" +
				"INSERT INTO Releases (ReleaseId, ParentReleaseId, ReleaseTypeId, Name, StartDate, DueDate, IsActive) VALUES (1, 0, 1, 'Version 1', '2024-01-01', '2024-06-30', 1)," +
				"(2, 1, 2, 'Beta', '1900-01-01', '2024-03-01', 1), (3, 0, 1, 'Old', '1900-01-01', '1900-01-01', 0), (4, 2, 3, 'Sprint 1', '1900-01-01', '1900-01-01', 1); SELECT 1" );
			AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, false ) );
			Form host = new Form { Size = new Size( 400, 500 ) };
			// The control is given all projects' data before it is shown, and RefreshData then
			// loads the releases.
			ReleasesTreeControl control = new ReleasesTreeControl { Dock = DockStyle.Fill, ProjectsData = new Projects().GetAllDataSet() };
			host.Controls.Add( control );
			host.Show();
			control.RefreshData();
			Application.DoEvents();
			tree = FormDriver.Field<DataTreeView>( control, "releasesTree" );
			return control;
		}

		private static TreeNode Node( TreeView tree, string text )
		{
			Func<TreeNodeCollection, TreeNode> find = null;
			// find is declared null first so the lambda can call itself; it searches depth first
			// and returns null when no node has the text, which tests use to show a node is gone.
			find = nodes => nodes.Cast<TreeNode>().Select( n => n.Text == text ? n : find( n.Nodes ) ).FirstOrDefault( n => n != null );
			return find( tree.Nodes );
		}

		private static void Click( ReleasesTreeControl control, string item )
		{
			FormDriver.Field<ToolStripItem>( control, item ).PerformClick();
			Application.DoEvents();
		}

		private static void Select( TreeView tree, string text )
		{
			tree.SelectedNode = Node( tree, text );
			Application.DoEvents();
		}

		[Fact]
		public void ShowsFiltersSortsAndSearchesTheReleases()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				ReleasesTreeControl control = Host( db, 1, out DataTreeView tree );
				TreeNode root = tree.Nodes[0];
				Assert.Equal( "All releases", root.Text );
				// Old is inactive, so only Version 1 sits under the root at first.
				Assert.Equal( new[] { "Version 1" }, root.Nodes.Cast<TreeNode>().Select( n => n.Text ) );
				// Each release shows the icon of its type's level; the root the blank one after them.
				Assert.Equal( new[] { 0, 1, 2, 3 }, new[] { Node( tree, "Version 1" ), Node( tree, "Beta" ), Node( tree, "Sprint 1" ), root }.Select( n => n.ImageIndex ) );
				// The tooltip carries the due date in the current culture's short date format.
				Assert.Contains( new DateTime( 2024, 6, 30 ).ToString( "d" ), Node( tree, "Version 1" ).ToolTipText );

				// Showing inactive releases greys Old and saves the choice, as a fresh read of
				// user 1 shows.
				Click( control, "showInactiveReleasesMenuItem" );
				Assert.Equal( SystemColors.GrayText, Node( tree, "Old" ).ForeColor );
				Assert.True( new Users().GetByUserId( 1, false ).Settings.InactiveReleasesVisible );

				// The second entry of the first sort submenu is clicked directly; the root's
				// children then come in the order asserted.
				ToolStripMenuItem sortMenu = FormDriver.Field<ToolStripMenuItem>( control, "sortReleaseSprintsByToolStripMenuItem" );
				( ( ToolStripMenuItem )sortMenu.DropDownItems[0] ).DropDownItems[1].PerformClick();
				Assert.Equal( new[] { "Version 1", "Old" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select( n => n.Text ) );

				Click( control, "showDueDateToolStripMenuItem" );
				// Due dates show after the names of the releases that have one; renaming in place is then off.
				Assert.Equal( new[] { "Version 1 (" + new DateTime( 2024, 6, 30 ).ToString( "d" ) + ")", "Old" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select( n => n.Text ) );
				Assert.False( tree.LabelEdit );

				int changes = 0;
				// The search matches "sprint" regardless of case, selects Sprint 1, stores release
				// 4 as the user's selected release and raises SelectedReleaseChanged once.
				control.SelectedReleaseChanged += delegate { changes++; };
				FormDriver.Field<TextBox>( control, "tbSearch" ).Text = "sprint";
				Click( control, "tsbSearch" );
				Assert.Equal( "Sprint 1", tree.SelectedNode.Text );
				Assert.Equal( 4, ( ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" ) ).Settings.UserView.SelectedReleaseId );
				Assert.Equal( 1, changes );
			}
		}

		[Fact]
		public void AddsEditsRenamesCopiesAndDeletesReleases()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				ReleasesTreeControl control = Host( db, 1, out DataTreeView tree );
				Select( tree, "Beta" );
				FormDriver.AnswerDialog<AddEditReleaseForm>( f =>
				{
					// A release under a milestone is an iteration by default.
					Assert.Equal( "Iteration", FormDriver.Field<ComboBox>( f, "typeComboBox" ).Text );
					FormDriver.Field<TextBox>( f, "nameTextBox" ).Text = "Sprint 2";
					// Checking the first project node links the new release to project 1; the
					// saved row shows parent 2, type 3 and one ReleaseProjects row.
					FormDriver.Field<DataTreeView>( f, "projectsTreeView" ).Nodes[0].Checked = true;
					FormDriver.Field<Button>( f, "okButton" ).PerformClick();
				}, () => Click( control, "tsbAdd" ) );
				Assert.Equal( "Sprint 2", tree.SelectedNode.Text );
				Assert.Equal( "2|3|1", db.Query( "SELECT CONCAT(ParentReleaseId, '|', ReleaseTypeId, '|', (SELECT COUNT(*) FROM ReleaseProjects p WHERE p.ReleaseId = r.ReleaseId AND ProjectId = 1)) FROM Releases r WHERE Name = 'Sprint 2'" ).Rows[0][0] );

				// Edit reopens the form with that project checked; deactivating the release stores
				// IsActive 0 and removes its node, since inactive releases are hidden in this
				// test.
				FormDriver.AnswerDialog<AddEditReleaseForm>( f =>
				{
					Assert.True( FormDriver.Field<DataTreeView>( f, "projectsTreeView" ).Nodes[0].Checked );
					FormDriver.Field<TextBox>( f, "nameTextBox" ).Text = "Sprint 2b";
					FormDriver.Field<CheckBox>( f, "activeCheckBox" ).Checked = false;
					FormDriver.Field<Button>( f, "okButton" ).PerformClick();
				}, () => Click( control, "tsbEdit" ) );
				Assert.Null( Node( tree, "Sprint 2b" ) );
				Assert.Equal( 0, Convert.ToInt32( db.Query( "SELECT IsActive FROM Releases WHERE Name = 'Sprint 2b'" ).Rows[0][0] ) );

				Select( tree, "Version 1" );
				NodeLabelEditEventArgs rename = new NodeLabelEditEventArgs( tree.SelectedNode, "Version 1.0" );
				// OnAfterLabelEdit is protected, so it is called by reflection; the edit is not
				// cancelled and the new name is saved for release 1.
				typeof( TreeView ).GetMethod( "OnAfterLabelEdit", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( tree, new object[] { rename } );
				Assert.False( rename.CancelEdit );
				Assert.Equal( 1, Convert.ToInt32( db.Query( "SELECT COUNT(*) FROM Releases WHERE ReleaseId = 1 AND Name = 'Version 1.0'" ).Rows[0][0] ) );

				Select( tree, "Sprint 1" );
				// The copy of Sprint 1 is named "Copy of Sprint 1" and placed under the same
				// parent, Beta.
				Click( control, "tsbCopy" );
				Assert.Equal( "Beta", Node( tree, "Copy of Sprint 1" ).Parent.Text );

				// A release with sub-releases cannot be deleted; a leaf can, and its parent is selected.
				Select( tree, "Beta" );
				Assert.False( FormDriver.Field<ToolStripButton>( control, "tsbDelete" ).Enabled );
				Select( tree, "Copy of Sprint 1" );
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( control, "tsbDelete" ) ) );
				Assert.Null( Node( tree, "Copy of Sprint 1" ) );
				Assert.Equal( "Beta", tree.SelectedNode.Text );

				// The release types open from the tree, which reads them again after.
				Assert.Equal( 1, FormDriver.AnswerDialogs( "ManageReleaseTypesForm", f => f.Close(), () => Click( control, "tsbManageReleaseTypes" ) ) );
			}
		}

		[Fact]
		public void DeletingAReleaseWaitsForItsItemsToBeFree()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				ReleasesTreeControl control = Host( db, 1, out DataTreeView tree );
				// Defect 7 belongs to Sprint 1, release 4, and is locked by another session.
				db.Query( "INSERT INTO Defects (DefectId, Name, ReleaseId) VALUES (7, 'Crash', 4);" +
					"INSERT INTO Locks (LockType, ItemId, UserId, UserType, SessionId, TimeoutMinutes, Expires) VALUES (2, 7, 1, 0, 'other', 5, NOW() + INTERVAL 5 MINUTE); SELECT 1" );
				Select( tree, "Sprint 1" );
				// The delete is confirmed with Yes and then stopped with one OK message; the
				// release and the defect's link to it stay.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( control, "tsbDelete" ) ) ) );
				Assert.NotNull( Node( tree, "Sprint 1" ) );
				Assert.Equal( 4, Convert.ToInt32( db.Query( "SELECT ReleaseId FROM Defects" ).Rows[0][0] ) );

				db.Query( "DELETE FROM Locks; SELECT 1" );
				// Once the lock is gone the delete goes through, the defect's ReleaseId becomes 0
				// and no lock is left.
				FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( control, "tsbDelete" ) );
				Assert.Null( Node( tree, "Sprint 1" ) );
				Assert.Equal( 0, Convert.ToInt32( db.Query( "SELECT ReleaseId FROM Defects" ).Rows[0][0] ) );
				Assert.Equal( 0, Convert.ToInt32( db.Query( "SELECT COUNT(*) FROM Locks" ).Rows[0][0] ) );
			}
		}

		private static DragEventArgs Drag( TreeView tree, string target, int keyState, DragDropEffects effect, params int[] defectIds )
		{
			// The point is two pixels in from the node's left edge at half its height. The data is
			// stored under the dictionary type's full name, and the given effect is preset so a
			// drop can be tested without a drag over.
			Rectangle bounds = Node( tree, target ).Bounds;
			Point at = tree.PointToScreen( new Point( bounds.Left + 2, bounds.Top + bounds.Height / 2 ) );
			Dictionary<ItemTypes, int[]> items = new Dictionary<ItemTypes, int[]> { { ItemTypes.Defect, defectIds } };
			return new DragEventArgs( new DataObject( items.GetType().FullName, items ), keyState, at.X, at.Y, DragDropEffects.All, effect );
		}

		[Fact]
		public void DroppingItemsOnAReleaseMovesOrCopiesThem()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				ReleasesTreeControl control = Host( db, 1, out DataTreeView tree );
				// Both defects start with ReleaseId 0; Beta is selected, so dropping on it is
				// refused.
				db.Query( "INSERT INTO Defects (DefectId, ProjectId, Name) VALUES (1, 1, 'Crash'), (2, 1, 'Typo'); SELECT 1" );
				Select( tree, "Beta" );
				MethodInfo over = typeof( Control ).GetMethod( "OnDragOver", BindingFlags.Instance | BindingFlags.NonPublic );
				MethodInfo drop = typeof( Control ).GetMethod( "OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic );
				// Left button alone moves (Mono reports no button: 0), with Ctrl copies; the root, and moving to the selected release, are refused.
				DragEventArgs[] checks = { Drag( tree, "Sprint 1", 0, DragDropEffects.None, 1 ), Drag( tree, "Sprint 1", 9, DragDropEffects.None, 1 ), Drag( tree, "All releases", 1, DragDropEffects.None, 1 ), Drag( tree, "Beta", 1, DragDropEffects.None, 1 ) };
				foreach( DragEventArgs check in checks )
				{
					// OnDragOver and OnDragDrop are protected Control methods, called by
					// reflection on the tree so its handlers run as in a real drag.
					over.Invoke( tree, new object[] { check } );
				}
				Assert.Equal( "Move Copy None None", string.Join( " ", checks.Select( c => c.Effect ) ) );

				// Moving defect 1 to Sprint 1 sets its ReleaseId to 4; copying defect 2 to Beta
				// adds defect 3 in release 2 and leaves defect 2 as it was, with no lock left.
				drop.Invoke( tree, new object[] { Drag( tree, "Sprint 1", 1, DragDropEffects.Move, 1 ) } );
				drop.Invoke( tree, new object[] { Drag( tree, "Beta", 9, DragDropEffects.Copy, 2 ) } );
				Assert.Equal( new[] { "1 Crash 4", "2 Typo 0", "3 Typo 2" }, db.Query( "SELECT CONCAT(DefectId, ' ', Name, ' ', ReleaseId) FROM Defects ORDER BY DefectId" ).Rows.Cast<System.Data.DataRow>().Select( r => r[0] ) );
				Assert.Equal( 0, Convert.ToInt32( db.Query( "SELECT COUNT(*) FROM Locks" ).Rows[0][0] ) );
			}
		}

		[Fact]
		public void WithoutRightsTheReleasesCannotBeChanged()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				ReleasesTreeControl control = Host( db, 2, out DataTreeView tree );
				Select( tree, "Sprint 1" );
				// Under role 2 every change button is off for a selected release, and BeginEdit
				// does not put the node into editing.
				Assert.All( new[] { "tsbAdd", "tsbEdit", "tsbDelete", "tsbCopy", "tsbManageReleaseTypes" }, b => Assert.False( FormDriver.Field<ToolStripButton>( control, b ).Enabled ) );
				tree.SelectedNode.BeginEdit();
				Assert.False( tree.SelectedNode.IsEditing );
			}
		}
	}
}
