/*
 * Drives the response-template form from an empty table. It adds templates through the add/edit
 * dialog, renames and changes the text of one, and deletes another. It then reopens the form to
 * see that the name and the multi-line text were stored. The list shows templates in name order,
 * and a newly added template is selected.
 */
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class ManageResponseTemplatesFormTests
	{
		private static ManageResponseTemplatesForm Open()
		{
			ManageResponseTemplatesForm form = new ManageResponseTemplatesForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Click( Form form, string button )
		{
			FormDriver.Field<ToolStripButton>( form, button ).PerformClick();
		}

		private static void Answer( Form dialog, string name, string text )
		{
			FormDriver.Field<TextBox>( dialog, "nameTextBox" ).Text = name;
			FormDriver.Field<TextBox>( dialog, "textTextBox" ).Text = text;
			FormDriver.Field<Button>( dialog, "saveButton" ).PerformClick();
		}

		[Fact]
		public void ManagesResponseTemplatesThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( ManageResponseTemplatesForm form = Open() )
				{
					ListView list = FormDriver.Field<ListView>( form, "listView" );
					Assert.Empty( list.Items );
					Assert.Equal( "Response templates", form.Text );

					// A template without a name is refused; the dialog stays open until it has one.
					int refused = 0;
					FormDriver.AnswerDialogs( "AddEditResponseTemplateForm", dialog =>
					{
						// The dialog is answered twice in one callback. The blank name is refused
						// with a box and the dialog stays open, so the second Answer saves and
						// closes it.
						refused = FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Answer( dialog, " ", "Thanks" ) );
						Answer( dialog, "Thanks", "Thank you for your report." );
					}, () => Click( form, "addToolStripButton" ) );
					Assert.Equal( 1, refused );
					FormDriver.AnswerDialogs( "AddEditResponseTemplateForm", dialog => Answer( dialog, "Closing", "Closed." ), () => Click( form, "addToolStripButton" ) );
					// Closing comes before Thanks although it was added later, because the list is
					// in name order.
					Assert.Equal( new[] { "Closing", "Thanks" }, ManageItemRelationTypesFormTests.Texts( list ) );
					Assert.True( list.Items[0].Selected );

					// The order of these steps leaves only Thanks selected, and DoEvents lets the
					// form register that before the edit click.
					list.Items[1].Selected = true;
					list.Items[0].Selected = false;
					Application.DoEvents();
					FormDriver.AnswerDialogs( "AddEditResponseTemplateForm", dialog =>
					{
						// The dialog opens loaded with the stored text of the selected template.
						Assert.Equal( "Thank you for your report.", FormDriver.Field<TextBox>( dialog, "textTextBox" ).Text );
						Answer( dialog, "Acknowledge", "Thank you,\r\nwe are looking into it." );
					}, () => Click( form, "editToolStripButton" ) );
					Assert.Equal( new[] { "Acknowledge", "Closing" }, ManageItemRelationTypesFormTests.Texts( list ) );

					list.Items[0].Selected = false;
					list.Items[1].Selected = true;
					Application.DoEvents();
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteToolStripButton" ) ) );
					Assert.Equal( new[] { "Acknowledge" }, ManageItemRelationTypesFormTests.Texts( list ) );
				}

				using( ManageResponseTemplatesForm form = Open() )
				{
					ListView list = FormDriver.Field<ListView>( form, "listView" );
					Assert.Equal( new[] { "Acknowledge" }, ManageItemRelationTypesFormTests.Texts( list ) );
					// Tag carries the template id. Reading the template back checks that the CR-LF
					// line break survived storage.
					Assert.Equal( "Thank you,\r\nwe are looking into it.", new ResponseTemplates().GetByResponseTemplateId( ( int )list.Items[0].Tag ).Text );
				}
			}
		}
	}
}
