/*
 * Drives the relation-type management form end to end against a fresh test database. Each test
 * opens the form, finds its controls by field name through FormDriver, and clicks buttons. It
 * fills the add/edit dialog from a callback while that dialog is showing. It then checks the list,
 * the default-copy combo and the stored settings. Reopening the form after edits confirms that the
 * changes reached the database, not only the list view. The Texts helpers here are also used by
 * the other form tests in this folder.
 */
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class ManageItemRelationTypesFormTests
	{
		/// <summary>
		/// Calling DoEvents after Show lets the form's load handlers run and fill its controls
		/// before a test reads them.
		/// </summary>
		private static ManageItemRelationTypesForm Open()
		{
			ManageItemRelationTypesForm form = new ManageItemRelationTypesForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Click( Form form, string button )
		{
			FormDriver.Field<Button>( form, button ).PerformClick();
		}

		/// <summary>
		/// Fills all three text boxes before clicking save, so the save handler sees every value.
		/// It is called inside an AnswerDialogs callback, while the dialog is showing.
		/// </summary>
		private static void AnswerRelationType( Form dialog, string name, string parent, string child )
		{
			FormDriver.Field<TextBox>( dialog, "nameTextBox" ).Text = name;
			FormDriver.Field<TextBox>( dialog, "parentDescriptionTextBox" ).Text = parent;
			FormDriver.Field<TextBox>( dialog, "childDescriptionTextBox" ).Text = child;
			FormDriver.Field<Button>( dialog, "saveButton" ).PerformClick();
		}

		[Fact]
		public void ManagesRelationTypesAndTheDefaultCopyRelationThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( ManageItemRelationTypesForm form = Open() )
				{
					ListView list = FormDriver.Field<ListView>( form, "relationTypesListView" );
					DataComboBox combo = FormDriver.Field<DataComboBox>( form, "itemRelationTypesCombo" );
					Assert.Equal( new[] { "Related", "Duplicate", "Copy" }, Texts( list ) );
					Assert.Equal( new[] { "None", "Related", "Duplicate", "Copy" }, new[] { combo.Items[0].ToString(), combo.Items[1].ToString(), combo.Items[2].ToString(), combo.Items[3].ToString() } );
					// Index 3 is Copy, because the combo puts None at index 0 ahead of the three
					// relation types.
					Assert.Equal( 3, combo.SelectedIndex );

					combo.SelectedIndex = 0;
					// The cache is reset before each read so Get returns what the combo change
					// just stored, not an earlier cached value. Index 0 (None) stores 0 and index
					// 3 (Copy) stores 3.
					GlobalSettings.ResetCache();
					Assert.Equal( 0, GlobalSettings.Get().DefaultItemCopyRelationTypeId );
					combo.SelectedIndex = 3;
					GlobalSettings.ResetCache();
					Assert.Equal( 3, GlobalSettings.Get().DefaultItemCopyRelationTypeId );

					Assert.Equal( 1, FormDriver.AnswerDialogs( "AddEditItemRelationTypeForm", dialog => AnswerRelationType( dialog, "Blocks", "Blocks", "Blocked by" ), () => Click( form, "addRelationTypeButton" ) ) );
					Assert.Equal( new[] { "Blocks", "Blocks", "Blocked by" }, new[] { list.Items[3].Text, list.Items[3].SubItems[1].Text, list.Items[3].SubItems[2].Text } );

					// The new type sits at index 3, after Copy. One move up puts it at index 2,
					// and the assertion checks that the selection follows it, because the edit
					// button acts on the selection.
					list.Items[3].Selected = true;
					Application.DoEvents();
					Click( form, "moveRelationUpButton" );
					Assert.Equal( new[] { "Related", "Duplicate", "Blocks", "Copy" }, Texts( list ) );
					Assert.True( list.Items[2].Selected );
					FormDriver.AnswerDialogs( "AddEditItemRelationTypeForm", dialog => AnswerRelationType( dialog, "Blocker", "Blocks", "Blocked by" ), () => Click( form, "editRelationTypeButton" ) );
					Assert.Equal( "Blocker", list.Items[2].Text );

					// Clearing first matters, since the edited row is still selected; without it
					// three rows would be deleted. Both selected rows go after a single
					// confirmation.
					list.SelectedItems.Clear();
					list.Items[0].Selected = true;
					list.Items[1].Selected = true;
					Application.DoEvents();
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteRelationTypeButton" ) ) );
					Assert.Equal( new[] { "Blocker", "Copy" }, Texts( list ) );
				}

				// A second form instance reloads from the database, which checks that the order,
				// the deletions and the combo default were saved.
				using( ManageItemRelationTypesForm form = Open() )
				{
					Assert.Equal( new[] { "Blocker", "Copy" }, Texts( FormDriver.Field<ListView>( form, "relationTypesListView" ) ) );
					Assert.Equal( "Copy", FormDriver.Field<DataComboBox>( form, "itemRelationTypesCombo" ).Text );

					// After the deletions the orders have a gap; a new type still goes after the last.
					FormDriver.AnswerDialogs( "AddEditItemRelationTypeForm", dialog => AnswerRelationType( dialog, "Causes", "Causes", "Caused by" ), () => Click( form, "addRelationTypeButton" ) );
					Assert.Equal( new[] { "Blocker", "Copy", "Causes" }, Texts( FormDriver.Field<ListView>( form, "relationTypesListView" ) ) );
				}
			}
		}

		[Fact]
		public void RefusesAnEmptyRelationTypeName()
		{
			using( TestDatabase db = new TestDatabase() )
			using( ManageItemRelationTypesForm form = Open() )
			{
				// The box count is captured inside the dialog callback because the refusal box
				// appears while the add dialog is showing. Cancel then closes the dialog so
				// AnswerDialogs can return.
				int boxes = 0;
				FormDriver.AnswerDialogs( "AddEditItemRelationTypeForm", dialog =>
				{
					boxes = FormDriver.AnswerMessageBoxes( DialogResult.OK, () => AnswerRelationType( dialog, "", "Blocks", "Blocked by" ) );
					FormDriver.Field<Button>( dialog, "cancelButton" ).PerformClick();
				}, () => Click( form, "addRelationTypeButton" ) );
				Assert.Equal( 1, boxes );
				// Still three rows, because the refused empty name added nothing.
				Assert.Equal( 3, FormDriver.Field<ListView>( form, "relationTypesListView" ).Items.Count );
			}
		}

		/// <summary>
		/// Returns the first-column text of every row in display order.
		/// </summary>
		internal static string[] Texts( ListView list )
		{
			string[] texts = new string[list.Items.Count];
			for( int i = 0; i < texts.Length; i++ )
			{
				texts[i] = list.Items[i].Text;
			}
			return texts;
		}

		/// <summary>
		/// Reads the first table of the set, taking the Name column when it exists and otherwise
		/// Value. This lets one helper serve category rows and pick-list values alike.
		/// </summary>
		internal static string[] Texts( DataSet ds )
		{
			string[] texts = new string[ds.Tables[0].Rows.Count];
			for( int i = 0; i < texts.Length; i++ )
			{
				texts[i] = ( string )ds.Tables[0].Rows[i][ds.Tables[0].Columns.Contains( "Name" ) ? "Name" : "Value"];
			}
			return texts;
		}
	}
}
