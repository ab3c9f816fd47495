/*
 * Exercises the list-types form, where the status, category and time-unit tabs share one list view
 * and one set of tool-strip buttons. The buttons act on whichever tab is selected. Tests answer
 * the input box or the time-unit dialog from callbacks, and they confirm or dismiss the message
 * boxes that follow. They then reopen the form to see what was saved. The last test calls the
 * category data layer directly to check that a move stays among the categories of one owner.
 */
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class ManageListTypesFormTests
	{
		private static ManageListTypesForm Open()
		{
			ManageListTypesForm form = new ManageListTypesForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Click( Form form, string button )
		{
			FormDriver.Field<ToolStripButton>( form, button ).PerformClick();
		}

		/// <summary>
		/// Switching tabs reloads the shared list view, and DoEvents lets that happen before the
		/// test reads the list.
		/// </summary>
		private static void ShowTab( Form form, string tab )
		{
			TabControl tabs = FormDriver.Field<TabControl>( form, "listTypesTabControl" );
			tabs.SelectedTab = FormDriver.Field<TabPage>( form, tab );
			Application.DoEvents();
		}

		/// <summary>
		/// Clears the selection first so only the given row is selected when a button acts on it.
		/// </summary>
		private static void Select( ListView list, int index )
		{
			list.SelectedItems.Clear();
			list.Items[index].Selected = true;
			Application.DoEvents();
		}

		/// <summary>
		/// Answers the input box with a name and, when given, the colour the user picks.
		/// </summary>
		internal static void AnswerInputBox( Form box, string text, Color? color )
		{
			FormDriver.Field<TextBox>( box, "valueTextBox" ).Text = text;
			if( color.HasValue )
			{
				// The colour goes through the box's Color property, found by reflection. When no
				// colour is given, the box keeps the value it already had.
				box.GetType().GetProperty( "Color" ).SetValue( box, color.Value );
			}
			FormDriver.Field<Button>( box, "okButton" ).PerformClick();
		}

		private static void AnswerTimeUnit( Form dialog, string name, string abbreviation, string minutes )
		{
			FormDriver.Field<TextBox>( dialog, "nameTextBox" ).Text = name;
			FormDriver.Field<TextBox>( dialog, "abbreviationTextBox" ).Text = abbreviation;
			FormDriver.Field<TextBox>( dialog, "conversionFactorTextBox" ).Text = minutes;
			FormDriver.Field<Button>( dialog, "saveButton" ).PerformClick();
		}

		[Fact]
		public void ManagesTheListsThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( ManageListTypesForm form = Open() )
				{
					ListView list = FormDriver.Field<ListView>( form, "listView" );
					Assert.Equal( "Status types", FormDriver.Field<TabPage>( form, "statusTabPage" ).Text );
					Assert.Equal( new[] { "Not Started", "In Progress", "Completed" }, ManageItemRelationTypesFormTests.Texts( list ) );

					Assert.Equal( 1, FormDriver.AnswerDialogs( "InputBoxForm", box => AnswerInputBox( box, "Blocked", Color.Red ), () => Click( form, "addToolStripButton" ) ) );
					Assert.Equal( "Blocked", list.Items[3].Text );
					Assert.True( list.Items[3].Selected );
					// Image 0 goes to the status that was given a colour. Statuses without a
					// colour show none (-1), as the reopened form checks.
					Assert.Equal( 0, list.Items[3].ImageIndex );
					// The edit acts on the row just added, which the add left selected. The move
					// then puts that row above Completed.
					FormDriver.AnswerDialogs( "InputBoxForm", box => AnswerInputBox( box, "On Hold", null ), () => Click( form, "editToolStripButton" ) );
					Click( form, "moveUpToolStripButton" );
					Assert.Equal( new[] { "Not Started", "In Progress", "On Hold", "Completed" }, ManageItemRelationTypesFormTests.Texts( list ) );
					Select( list, 0 );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteToolStripButton" ) ) );
					Assert.Equal( new[] { "In Progress", "On Hold", "Completed" }, ManageItemRelationTypesFormTests.Texts( list ) );

					ShowTab( form, "categoryTabPage" );
					FormDriver.AnswerDialogs( "InputBoxForm", box => AnswerInputBox( box, "Support", null ), () => Click( form, "addToolStripButton" ) );
					Assert.Equal( new[] { "General", "Support" }, ManageItemRelationTypesFormTests.Texts( list ) );

					ShowTab( form, "timeUnitTabPage" );
					// Row 1 is Hours with a factor of 60, so factors are in minutes; 2400 for a
					// week gives 40 hours.
					Assert.Equal( new[] { "Hours", "hr", "60" }, new[] { list.Items[1].Text, list.Items[1].SubItems[1].Text, list.Items[1].SubItems[2].Text } );
					FormDriver.AnswerDialogs( "AddEditTimeUnitForm", dialog => AnswerTimeUnit( dialog, "Weeks", "wk", "2400" ), () => Click( form, "addToolStripButton" ) );
					Assert.Equal( new[] { "Weeks", "wk", "2400" }, new[] { list.Items[3].Text, list.Items[3].SubItems[1].Text, list.Items[3].SubItems[2].Text } );
					// Only the name changes here; the reopened form confirms that the edit was
					// stored.
					FormDriver.AnswerDialogs( "AddEditTimeUnitForm", dialog => AnswerTimeUnit( dialog, "Work weeks", "wk", "2400" ), () => Click( form, "editToolStripButton" ) );
					Assert.Equal( "Work weeks", list.Items[3].Text );
				}

				using( ManageListTypesForm form = Open() )
				{
					ListView list = FormDriver.Field<ListView>( form, "listView" );
					Assert.Equal( new[] { "In Progress", "On Hold", "Completed" }, ManageItemRelationTypesFormTests.Texts( list ) );
					Assert.Equal( new[] { -1, 0, -1 }, new[] { list.Items[0].ImageIndex, list.Items[1].ImageIndex, list.Items[2].ImageIndex } );
					// Tag holds the status type id. The colours are compared by ARGB because
					// Color.Red, a named colour, does not equal a colour rebuilt from its value.
					Assert.Equal( Color.Red.ToArgb(), new StatusTypes().GetByStatusTypeId( ( int )list.Items[1].Tag ).DefaultColor.ToArgb() );
					ShowTab( form, "timeUnitTabPage" );
					Assert.Equal( "Work weeks", list.Items[3].Text );
				}
			}
		}

		[Fact]
		public void RefusesAnEmptyTimeUnitName()
		{
			using( TestDatabase db = new TestDatabase() )
			using( ManageListTypesForm form = Open() )
			{
				ShowTab( form, "timeUnitTabPage" );
				int boxes = 0;
				FormDriver.AnswerDialogs( "AddEditTimeUnitForm", dialog =>
				{
					// A single space counts as an empty name. After the refusal, cancel closes the
					// dialog so the add click returns.
					boxes = FormDriver.AnswerMessageBoxes( DialogResult.OK, () => AnswerTimeUnit( dialog, " ", "wk", "2400" ) );
					FormDriver.Field<Button>( dialog, "cancelButton" ).PerformClick();
				}, () => Click( form, "addToolStripButton" ) );
				Assert.Equal( 1, boxes );
				Assert.Equal( 3, FormDriver.Field<ListView>( form, "listView" ).Items.Count );
				// COUNT(*) comes back as a long, so the expected value is written 3L.
				Assert.Equal( 3L, db.Query( "SELECT COUNT(*) FROM TimeUnitTypes" ).Rows[0][0] );
			}
		}

		[Fact]
		public void RefusesToDeleteATimeUnitInUseOrTheLastOne()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// A table that gives durations in time units, as the item tables do.
				db.Query( "CREATE TABLE TestItems (RemainingUnitTypeId INT NOT NULL); INSERT INTO TestItems VALUES (2); SELECT 1" );
				using( ManageListTypesForm form = Open() )
				{
					ShowTab( form, "timeUnitTabPage" );
					ListView list = FormDriver.Field<ListView>( form, "listView" );
					int confirmed = 0;
					int refused = 0;
					// The indexes run against Minutes, Hours, Days. Hours at index 1 is refused as
					// in use, then Minutes at index 0 goes, then Days, which is now at index 1.
					// Finally Hours, alone at index 0, is refused as the last unit.
					foreach( int index in new[] { 1, 0, 1, 0 } )
					{
						Select( list, index );
						// The inner call answers the Yes confirmation that every delete shows, so
						// confirmed counts all four attempts. The outer call answers the OK box
						// shown only when a delete is refused.
						refused += FormDriver.AnswerMessageBoxes( DialogResult.OK, () => confirmed += FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteToolStripButton" ) ) );
					}
					// Hours is in use; Minutes and Days go; Hours is then the last one.
					Assert.Equal( new[] { 4, 2 }, new[] { confirmed, refused } );
					Assert.Equal( new[] { "Hours" }, ManageItemRelationTypesFormTests.Texts( list ) );
				}
			}
		}

		[Fact]
		public void CategoriesMoveAmongThoseOfTheirOwner()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				CategoryTypes categoryTypes = new CategoryTypes();
				int[] ids = new int[4];
				// Owners 0 and 7 alternate, so the categories of one owner are not next to each
				// other in display order.
				int[] owners = { 0, 7, 0, 7 };
				for( int i = 0; i < ids.Length; i++ )
				{
					CategoryType category = new CategoryType();
					category.Name = "C" + i;
					category.OwnerId = owners[i];
					// Asking for the next display order before each add makes the orders rise
					// across both owners.
					category.DisplayOrder = categoryTypes.GetNextDisplayOrder();
					ids[i] = categoryTypes.AddCategoryType( category );
				}
				// C2 is already last among owner 0, so MoveDown leaves it in place. MoveUp then
				// swaps it with C0, passing over C1 of owner 7. The move of id 1 leaves General at
				// the top.
				categoryTypes.MoveDown( ids[2], 0 );
				categoryTypes.MoveUp( ids[2], 0 );
				categoryTypes.MoveUp( 1, 0 );
				Assert.Equal( new[] { "General", "C2", "C0" }, ManageItemRelationTypesFormTests.Texts( categoryTypes.GetByOwnerId( 0 ) ) );
				Assert.Equal( new[] { "C1", "C3" }, ManageItemRelationTypesFormTests.Texts( categoryTypes.GetByOwnerId( 7 ) ) );
			}
		}
	}
}
