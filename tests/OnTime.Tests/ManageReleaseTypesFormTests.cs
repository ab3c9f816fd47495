/*
 * Tests the release-types form, which lists release types with their icons and, for the selected
 * type, its release statuses. Both lists are renamed in place through label edits and changed with
 * tool-strip buttons. Each change is written to the database as it happens, which the reopened
 * form and direct queries confirm. The last test calls the data layer's moves directly.
 */
using System.Data;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class ManageReleaseTypesFormTests
	{
		private static ManageReleaseTypesForm Open()
		{
			ManageReleaseTypesForm form = new ManageReleaseTypesForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Select( ListView list, int index )
		{
			list.Items[index].Selected = true;
			Application.DoEvents();
		}

		[Fact]
		public void ManagesReleaseTypesAndTheirStatusesThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// Clearing type 1's icon gives one type with no image, so the test can check the
				// -1 index and how the other icon indexes shift.
				db.Query( "UPDATE ReleaseTypes SET Icon = NULL WHERE ReleaseTypeId = 1; SELECT 1" );
				using( ManageReleaseTypesForm form = Open() )
				{
					ListView types = FormDriver.Field<ListView>( form, "releaseTypesListView" );
					ListView statuses = FormDriver.Field<ListView>( form, "releaseStatusTypesListView" );
					Assert.Equal( new[] { "Release", "Milestone", "Iteration" }, new[] { types.Items[0].Text, types.Items[1].Text, types.Items[2].Text } );
					// The type without an icon has no image; the others index the icons in order.
					Assert.Equal( new[] { -1, 0, 1 }, new[] { types.Items[0].ImageIndex, types.Items[1].ImageIndex, types.Items[2].ImageIndex } );

					Select( types, 0 );
					ToolStripMenuItem builtIn = FormDriver.Field<ToolStripMenuItem>( form, "builtInIconsToolStripMenuItem" );
					// The menu holds one item per built-in icon. Clicking the first one gives the
					// type its icon, and it becomes image 0.
					Assert.Equal( ReleaseTypes.GetBuiltinReleaseIcons().Count, builtIn.DropDownItems.Count );
					builtIn.DropDownItems[0].PerformClick();
					Assert.Equal( 0, types.Items[0].ImageIndex );

					Select( types, 0 );
					// The rename goes through the label-edit event, and the status list still
					// shows the selected type's statuses.
					FormDriver.EndLabelEdit( types, 0, "Major release" );
					Assert.Equal( new[] { "Planned", "In Progress", "Released" }, Texts( statuses ) );

					// Add appends an unnamed row at index 3, which the label edit that follows
					// names.
					FormDriver.Field<ToolStripButton>( form, "addButton" ).PerformClick();
					FormDriver.EndLabelEdit( statuses, 3, "Archived" );
					Assert.Equal( new[] { "Planned", "In Progress", "Released", "Archived" }, Texts( statuses ) );

					Select( statuses, 0 );
					FormDriver.EndLabelEdit( statuses, 0, "Proposed" );
					// Moving Archived up from last swaps it with Released, and the moved row stays
					// selected.
					Select( statuses, 3 );
					FormDriver.Field<ToolStripButton>( form, "upButton" ).PerformClick();
					Assert.Equal( new[] { "Proposed", "In Progress", "Archived", "Released" }, Texts( statuses ) );
					Assert.True( statuses.Items[2].Selected );

					Select( statuses, 1 );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => FormDriver.Field<ToolStripButton>( form, "deleteButton" ).PerformClick() ) );
					Assert.Equal( new[] { "Proposed", "Archived", "Released" }, Texts( statuses ) );
				}

				using( ManageReleaseTypesForm form = Open() )
				{
					ListView types = FormDriver.Field<ListView>( form, "releaseTypesListView" );
					Assert.Equal( "Major release", types.Items[0].Text );
					// All three types now have icons, so the image indexes follow list order.
					Assert.Equal( new[] { 0, 1, 2 }, new[] { types.Items[0].ImageIndex, types.Items[1].ImageIndex, types.Items[2].ImageIndex } );
					Select( types, 0 );
					Assert.Equal( new[] { "Proposed", "Archived", "Released" }, Texts( FormDriver.Field<ListView>( form, "releaseStatusTypesListView" ) ) );
				}
			}
		}

		[Fact]
		public void RefusesAnEmptyNameAndDropsAnUnnamedNewStatus()
		{
			using( TestDatabase db = new TestDatabase() )
			using( ManageReleaseTypesForm form = Open() )
			{
				ListView types = FormDriver.Field<ListView>( form, "releaseTypesListView" );
				ListView statuses = FormDriver.Field<ListView>( form, "releaseStatusTypesListView" );
				Select( types, 1 );
				LabelEditEventArgs edit = null;
				// An empty name shows one box and sets CancelEdit, and the stored name is
				// unchanged.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => edit = FormDriver.EndLabelEdit( types, 1, "" ) ) );
				Assert.True( edit.CancelEdit );
				Assert.Equal( "Milestone", db.Query( "SELECT Name FROM ReleaseTypes WHERE ReleaseTypeId = 2" ).Rows[0][0] );

				FormDriver.Field<ToolStripButton>( form, "addButton" ).PerformClick();
				Assert.Equal( 4, statuses.Items.Count );
				// Ending the edit with null text drops the unnamed new row, and nothing is stored
				// for it.
				FormDriver.EndLabelEdit( statuses, 3, null );
				Assert.Equal( 3, statuses.Items.Count );
				// Type 2 still has only its three stored statuses.
				Assert.Equal( 3L, db.Query( "SELECT COUNT(*) FROM ReleaseStatusTypes WHERE ReleaseTypeId = @id", new MySqlParameter( "@id", 2 ) ).Rows[0][0] );
			}
		}

		[Fact]
		public void MovingKeepsTheFirstAndLastStatusInPlace()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				ReleaseStatusTypes statusTypes = new ReleaseStatusTypes();
				// The rows are read once, so rows[0] is Planned in both calls that use it. The
				// first status cannot move up and the last cannot move down, so only the final
				// MoveDown swaps anything: Planned and In Progress trade places.
				DataRowCollection rows = statusTypes.GetByReleaseTypeId( 3 ).Tables[0].Rows;
				statusTypes.MoveUp( ( int )rows[0]["ReleaseStatusTypeId"] );
				statusTypes.MoveDown( ( int )rows[2]["ReleaseStatusTypeId"] );
				statusTypes.MoveDown( ( int )rows[0]["ReleaseStatusTypeId"] );
				DataRowCollection after = statusTypes.GetByReleaseTypeId( 3 ).Tables[0].Rows;
				Assert.Equal( new[] { "In Progress", "Planned", "Complete" }, new[] { after[0]["Name"], after[1]["Name"], after[2]["Name"] } );
			}
		}

		private static string[] Texts( ListView list )
		{
			string[] texts = new string[list.Items.Count];
			for( int i = 0; i < texts.Length; i++ )
			{
				texts[i] = list.Items[i].Text;
			}
			return texts;
		}
	}
}
