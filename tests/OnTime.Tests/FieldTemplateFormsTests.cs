/*
 * Drives the field template forms against a test database. Task templates are added, copied,
 * edited and deleted through the manage form, its buttons are checked to fit their tab pages, and
 * a nameless template must be refused. Stored template fields are read back with a query listing
 * each template's field labels in display order. That way the test checks the database, not just
 * the list view.
 */
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class FieldTemplateFormsTests
	{
		private static ManageFieldTemplatesForm Open()
		{
			ManageFieldTemplatesForm form = new ManageFieldTemplatesForm();
			// Set before Show so the form loads with the task templates, on the third tab as the
			// first test asserts.
			form.EditingFieldType = FieldRecordTypes.Task;
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Click( Form form, string button )
		{
			FormDriver.Field<Button>( form, button ).PerformClick();
		}

		/// <summary>
		/// Each row becomes its name and description joined by "|".
		/// </summary>
		private static string[] Texts( ListView list )
		{
			string[] texts = new string[list.Items.Count];
			for( int i = 0; i < texts.Length; i++ )
			{
				texts[i] = list.Items[i].Text + "|" + list.Items[i].SubItems[1].Text;
			}
			return texts;
		}

		private static string Details( TestDatabase db, string name )
		{
			// GROUP_CONCAT joins the labels of one template's fields with commas in DisplayOrder,
			// for example "Name,Status".
			return ( string )db.Query( "SELECT GROUP_CONCAT(f.FieldLabel ORDER BY f.DisplayOrder) FROM FieldTemplates t JOIN FieldTemplateDetails d ON d.FieldTemplateId = t.FieldTemplateId JOIN Fields f ON f.FieldId = d.FieldId WHERE t.Name = @name", new MySqlConnector.MySqlParameter( "@name", name ) ).Rows[0][0];
		}

		[Fact]
		public void ManagesFieldTemplatesThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( ManageFieldTemplatesForm form = Open() )
				{
					Assert.Equal( 2, FormDriver.Field<TabControl>( form, "fieldsTabControl" ).SelectedIndex );
					ListView templates = FormDriver.Field<ListView>( form, "taskTemplatesListView" );
					FormDriver.AnswerDialog<AddEditFieldTemplateForm>( f =>
					{
						FormDriver.Field<TextBox>( f, "nameTextBox" ).Text = "Support";
						FormDriver.Field<TextBox>( f, "descriptionTextBox" ).Text = "For support";
						CheckedListBox fields = FormDriver.Field<CheckedListBox>( f, "fieldsCheckedListBox" );
						Assert.Equal( "Name", fields.Items[0] );
						// Items 0 and 2 are checked; the copy's details below show them to be Name
						// and Status.
						fields.SetItemChecked( 0, true );
						fields.SetItemChecked( 2, true );
						Click( f, "okButton" );
					}, () => Click( form, "taskAddTemplateButton" ) );
					Assert.Equal( new[] { "Support|For support" }, Texts( templates ) );

					templates.Items[0].Selected = true;
					// The copy is named "Copy of" plus the original name, lists first by name and
					// keeps the same fields.
					Click( form, "taskCopyTemplateButton" );
					Assert.Equal( new[] { "Copy of Support|For support", "Support|For support" }, Texts( templates ) );
					Assert.Equal( "Name,Status", Details( db, "Copy of Support" ) );

					// Row 1 is now the original template. Its dialog shows fields 0 and 2 checked,
					// swaps Name for item 4 and renames the template.
					templates.Items[1].Selected = true;
					FormDriver.AnswerDialog<AddEditFieldTemplateForm>( f =>
					{
						CheckedListBox fields = FormDriver.Field<CheckedListBox>( f, "fieldsCheckedListBox" );
						Assert.Equal( new[] { 0, 2 }, new[] { fields.CheckedIndices[0], fields.CheckedIndices[1] } );
						fields.SetItemChecked( 0, false );
						fields.SetItemChecked( 4, true );
						FormDriver.Field<TextBox>( f, "nameTextBox" ).Text = "Support desk";
						Click( f, "okButton" );
					}, () => Click( form, "taskEditTemplateButton" ) );

					templates.Items[0].Selected = true;
					// Row 0, the copy, is deleted after one confirmation.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "taskDeleteTemplateButton" ) ) );
				}

				using( ManageFieldTemplatesForm form = Open() )
				{
					Assert.Equal( new[] { "Support desk|For support" }, Texts( FormDriver.Field<ListView>( form, "taskTemplatesListView" ) ) );
				}
				// The edited template now holds Status and Assigned to. With the copy gone, only
				// its two detail rows remain, so an edit replaces the old details rather than
				// adding to them.
				Assert.Equal( "Status,Assigned to", Details( db, "Support desk" ) );
				Assert.Equal( 2L, db.Query( "SELECT COUNT(*) FROM FieldTemplateDetails" ).Rows[0][0] );
			}
		}

		[Fact]
		public void ShowsEveryButtonOnItsPage()
		{
			using( TestDatabase db = new TestDatabase() )
			using( ManageFieldTemplatesForm form = Open() )
			{
				// Fails with the control's name and right edge when any control on any tab page
				// runs past the page's client width.
				foreach( TabPage page in FormDriver.Field<TabControl>( form, "fieldsTabControl" ).TabPages )
					foreach( Control control in page.Controls )
						Assert.True( control.Right <= page.ClientSize.Width, control.Name + " ends at " + control.Right + " on a page " + page.ClientSize.Width + " wide" );
			}
		}

		[Fact]
		public void RefusesATemplateWithoutAName()
		{
			using( TestDatabase db = new TestDatabase() )
			using( AddEditFieldTemplateForm form = new AddEditFieldTemplateForm { TemplateItemType = ItemTypes.Defect } )
			{
				form.Show();
				Application.DoEvents();
				// Pressing OK with an empty name shows one message box and stores nothing.
				Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Click( form, "okButton" ) ) );
				Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM FieldTemplates" ).Rows[0][0] );
			}
		}
	}
}
