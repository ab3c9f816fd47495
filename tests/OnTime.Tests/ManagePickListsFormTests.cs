/*
 * Checks the pick-list form, which shows lists as a tree with child lists nested under their
 * parents. A second tree shows the values of the selected list. A child list's values hang under
 * values of its parent list, and those parent values appear greyed and cannot be edited. One test
 * drives the form through input boxes and message boxes, then reopens it to check what was stored,
 * including cascading deletes. The other test calls the data layer to check which values a list
 * shows.
 */
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class ManagePickListsFormTests
	{
		private static ManagePickListsForm Open()
		{
			ManagePickListsForm form = new ManagePickListsForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Click( Form form, string button )
		{
			FormDriver.Field<Button>( form, button ).PerformClick();
		}

		/// <summary>
		/// Asserts that exactly one input box appeared, so a click that opens no dialog fails here.
		/// </summary>
		private static void Add( Form form, string button, string text )
		{
			Assert.Equal( 1, FormDriver.AnswerDialogs( "InputBoxForm", box => ManageListTypesFormTests.AnswerInputBox( box, text, null ), () => Click( form, button ) ) );
		}

		/// <summary>
		/// Depth-first search that checks each node before its children and returns the first
		/// match, or null if none is found.
		/// </summary>
		private static TreeNode Find( TreeNodeCollection nodes, string text )
		{
			foreach( TreeNode node in nodes )
			{
				TreeNode found = node.Text == text ? node : Find( node.Nodes, text );
				if( found != null )
				{
					return found;
				}
			}
			return null;
		}

		private static void Select( TreeView tree, string text )
		{
			// DoEvents lets the form refresh the value tree and the button states for the new
			// selection before the test reads them.
			tree.SelectedNode = Find( tree.Nodes, text );
			Application.DoEvents();
		}

		[Fact]
		public void ManagesPickListsAndTheirValuesThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( ManagePickListsForm form = Open() )
				{
					TreeView lists = FormDriver.Field<TreeView>( form, "pickListsTreeView" );
					TreeView values = FormDriver.Field<TreeView>( form, "pickListValuesTreeView" );
					Add( form, "addPickListButton", "Country" );
					Assert.Equal( "Country", lists.SelectedNode.Text );
					Add( form, "addPickListValueButton", "Spain" );
					Add( form, "addPickListValueButton", "France" );
					// The move acts on France, which stays selected after its add, so it goes
					// above Spain.
					Click( form, "moveUpPickListValueButton" );
					Assert.Equal( new[] { "France", "Spain" }, new[] { values.Nodes[0].Text, values.Nodes[1].Text } );

					Add( form, "addChildPickListButton", "City" );
					Assert.Equal( "City", lists.Nodes[0].Nodes[0].Text );
					// The values of the parent list show, greyed, and a value of the child list
					// needs one of them to hang under.
					Assert.Equal( Color.Gray, values.Nodes[0].ForeColor );
					Assert.False( FormDriver.Field<Button>( form, "addPickListValueButton" ).Enabled );
					Select( values, "Spain" );
					Assert.False( FormDriver.Field<Button>( form, "editPickListValueButton" ).Enabled );
					// With Spain selected, the new value hangs under Spain, so it lands at
					// values.Nodes[1].Nodes[0].
					Add( form, "addPickListValueButton", "Madrid" );
					Assert.Equal( "Madrid", values.Nodes[1].Nodes[0].Text );
					Assert.NotEqual( Color.Gray, values.Nodes[1].Nodes[0].ForeColor );
					FormDriver.AnswerDialogs( "InputBoxForm", box => ManageListTypesFormTests.AnswerInputBox( box, "Barcelona", null ), () => Click( form, "editPickListValueButton" ) );
					Assert.Equal( "Barcelona", values.Nodes[1].Nodes[0].Text );

					Add( form, "addPickListButton", "Colour" );
					Add( form, "addPickListValueButton", "Red" );
					// The delete acts on the value just added to the new list, which leaves that
					// list empty.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deletePickListValueButton" ) ) );
					Assert.Empty( values.Nodes );
				}

				using( ManagePickListsForm form = Open() )
				{
					TreeView lists = FormDriver.Field<TreeView>( form, "pickListsTreeView" );
					TreeView values = FormDriver.Field<TreeView>( form, "pickListValuesTreeView" );
					// Colour comes before Country even though it was added later, and City stays
					// nested under Country.
					Assert.Equal( new[] { "Colour", "Country", "City" }, new[] { lists.Nodes[0].Text, lists.Nodes[1].Text, lists.Nodes[1].Nodes[0].Text } );
					Select( lists, "City" );
					Assert.Equal( new[] { "France", "Spain", "Barcelona" }, new[] { values.Nodes[0].Text, values.Nodes[1].Text, values.Nodes[1].Nodes[0].Text } );

					// Deleting a list deletes its child lists and all their values.
					Select( lists, "Country" );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deletePickListButton" ) ) );
					// After the delete, the selection moves to the remaining list.
					Assert.Equal( "Colour", lists.SelectedNode.Text );
					Assert.Single( lists.Nodes );
					// No values remain: Country's and City's values went with Country, and
					// Colour's only value was deleted earlier.
					Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM PickListValues" ).Rows[0][0] );
				}
			}
		}

		[Fact]
		public void AListShowsTheValuesOfItsParentListsOnly()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				PickLists pickLists = new PickLists();
				PickListValues pickListValues = new PickListValues();
				// Each pass adds a list under the previous list and a value under the previous
				// value. Country, City and Street get ids 1, 2 and 3, as the later calls with 1
				// and 3 rely on.
				int parentId = 0;
				int valueId = 0;
				foreach( string name in new[] { "Country", "City", "Street" } )
				{
					PickList list = new PickList();
					list.Name = name;
					list.ParentPickListId = parentId;
					parentId = pickLists.AddPickList( list );
					PickListValue value = new PickListValue();
					value.Value = name + " value";
					value.PickListId = parentId;
					value.ParentPickListValueId = valueId;
					valueId = pickListValues.AddPickListValue( value );
				}
				PickList sibling = new PickList();
				sibling.Name = "Region";
				// Region is a second child of list 1, a sibling of City, so its value must not
				// show among Street's parent values.
				sibling.ParentPickListId = 1;
				PickListValue siblingValue = new PickListValue();
				siblingValue.Value = "Region value";
				siblingValue.PickListId = pickLists.AddPickList( sibling );
				pickListValues.AddPickListValue( siblingValue );

				// List 3 shows its own value after those of its parents, root first, and Region's
				// value is left out. List 1 has no parent, so it shows only its own value.
				Assert.Equal( new[] { "Country value", "City value", "Street value" }, ManageItemRelationTypesFormTests.Texts( pickListValues.GetByPickListIdWithParents( 3 ) ) );
				Assert.Equal( new[] { "Country value" }, ManageItemRelationTypesFormTests.Texts( pickListValues.GetByPickListIdWithParents( 1 ) ) );
			}
		}
	}
}
