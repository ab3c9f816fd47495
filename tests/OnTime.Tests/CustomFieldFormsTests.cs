/*
 * Exercises the custom-field management form and its add/edit dialog against a test database.
 * Helpers open the management form on the Feature tab, answer the add/edit dialog when a button
 * opens it, and read the list as label|type pairs. The first test adds, reorders, renames and
 * deletes fields, then reopens the form and queries the Fields table to show the changes were
 * stored. The second checks that the dialog refuses bad input, one message box each time. The
 * third calls the data layer directly for display orders and for template rows when a field is
 * deleted.
 */
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class CustomFieldFormsTests
	{
		/// <summary>
		/// Selects the Feature tab before showing the form, since every helper below works on the
		/// Feature list and buttons.
		/// </summary>
		private static ManageCustomFieldsForm Open()
		{
			ManageCustomFieldsForm form = new ManageCustomFieldsForm();
			form.SelectedTab = CustomRecordTypes.Feature;
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Click( Form form, string button )
		{
			FormDriver.Field<Button>( form, button ).PerformClick();
		}

		private static void Select( ListView list, int index )
		{
			list.Items[index].Selected = true;
			Application.DoEvents();
		}

		/// <summary>
		/// Fills in the dialog that the add button opens: the label, the type by its numeric value,
		/// an optional size, and for Yes/No the second format entry, which is later read back as
		/// "Y/N". It then presses the dialog's OK.
		/// </summary>
		private static void AddField( ManageCustomFieldsForm form, string label, CustomFieldTypes type, string size )
		{
			FormDriver.AnswerDialog<AddEditCustomFieldForm>( f =>
			{
				FormDriver.Field<TextBox>( f, "fieldLabelTextBox" ).Text = label;
				FormDriver.Field<DataComboBox>( f, "fieldTypesComboBox" ).SelectItemByValue( ( int )type );
				if( size != null )
				{
					FormDriver.Field<TextBox>( f, "fieldSizeTextBox" ).Text = size;
				}
				if( type == CustomFieldTypes.YesNo )
				{
					FormDriver.Field<ComboBox>( f, "formatComboBox" ).SelectedIndex = 1;
				}
				Click( f, "okButton" );
			}, () => Click( form, "addNewFeatureFieldButton" ) );
		}

		/// <summary>
		/// Each row as its text and first subitem, the field type's display name.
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

		[Fact]
		public void ManagesCustomFieldsThroughTheForm()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( ManageCustomFieldsForm form = Open() )
				{
					ListView fields = FormDriver.Field<ListView>( form, "featureCustomFieldsListView" );
					AddField( form, "Browser", CustomFieldTypes.SingleLineText, "80" );
					AddField( form, "Approved", CustomFieldTypes.YesNo, null );
					AddField( form, "Due", CustomFieldTypes.Date, null );
					Assert.Equal( new[] { "Browser|Single line text", "Approved|Yes/No", "Due|Date" }, Texts( fields ) );

					// Moving the last field up swaps it with the one above, and the selection
					// follows it to index 1.
					Select( fields, 2 );
					Click( form, "moveUpFeatureFieldButton" );
					Assert.Equal( new[] { "Browser|Single line text", "Due|Date", "Approved|Yes/No" }, Texts( fields ) );
					Assert.True( fields.Items[1].Selected );

					// Index 2 is now the Yes/No field. Editing an existing field locks its type
					// and size and shows the stored format.
					Select( fields, 2 );
					FormDriver.AnswerDialog<AddEditCustomFieldForm>( f =>
					{
						Assert.False( FormDriver.Field<DataComboBox>( f, "fieldTypesComboBox" ).Enabled );
						Assert.False( FormDriver.Field<TextBox>( f, "fieldSizeTextBox" ).Enabled );
						Assert.Equal( "Y/N", FormDriver.Field<ComboBox>( f, "formatComboBox" ).SelectedValue );
						FormDriver.Field<TextBox>( f, "fieldLabelTextBox" ).Text = "Signed off";
						Click( f, "okButton" );
					}, () => Click( form, "editFeatureFieldButton" ) );

					// Index 1 is Due; deleting it asks once for confirmation, answered Yes.
					Select( fields, 1 );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => Click( form, "deleteFeatureFieldButton" ) ) );
				}

				using( ManageCustomFieldsForm form = Open() )
				{
					// A fresh form reads the stored fields, so the rename and the delete reached
					// the database; the Defect list stays empty.
					Assert.Equal( new[] { "Browser|Single line text", "Signed off|Yes/No" }, Texts( FormDriver.Field<ListView>( form, "featureCustomFieldsListView" ) ) );
					Assert.Empty( FormDriver.Field<ListView>( form, "defectCustomFieldsListView" ).Items );
				}
				DataTable rows = db.Query( "SELECT FieldLabel, StringSize, Format, RecordType FROM Fields WHERE IsCustomField = 1 ORDER BY DisplayOrder" );
				// Rows come back in display order. The size typed as 80 is kept, and the Yes/No
				// field is stored with size 8 although no size was typed.
				Assert.Equal( new object[] { "Browser", 80, "", 1 }, rows.Rows[0].ItemArray );
				Assert.Equal( new object[] { "Signed off", 8, "Y/N", 1 }, rows.Rows[1].ItemArray );
			}
		}

		[Fact]
		public void RefusesABlankLabelASizeOutOfRangeAndAPickListFieldWithoutAList()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// One pick list is seeded so the pick-list combo has a list to choose later.
				db.Query( "INSERT INTO PickLists (Name) VALUES ('Browsers'); SELECT 1" );
				using( AddEditCustomFieldForm form = new AddEditCustomFieldForm { RecordType = CustomRecordTypes.Task } )
				{
					form.Show();
					Application.DoEvents();
					TextBox size = FormDriver.Field<TextBox>( form, "fieldSizeTextBox" );
					// OK with a blank label is refused with exactly one message box.
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Click( form, "okButton" ) ) );
					FormDriver.Field<TextBox>( form, "fieldLabelTextBox" ).Text = "Browser";
					// With a label entered, sizes 4 and 401 and the text x are each refused with
					// one box.
					foreach( string wrong in new[] { "4", "401", "x" } )
					{
						size.Text = wrong;
						Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Click( form, "okButton" ) ) );
					}
					DataComboBox types = FormDriver.Field<DataComboBox>( form, "fieldTypesComboBox" );
					// Choosing the pick-list type fills the size with 50. OK is still refused
					// while no list is chosen, and the count shows nothing was written.
					types.SelectItemByValue( ( int )CustomFieldTypes.PickList );
					Assert.Equal( "50", size.Text );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Click( form, "okButton" ) ) );
					// MySQL returns COUNT(*) as a long, hence 0L.
					Assert.Equal( 0L, db.Query( "SELECT COUNT(*) FROM Fields WHERE IsCustomField = 1" ).Rows[0][0] );

					// Index 1 picks the seeded list. With multi-select on, OK now succeeds and
					// sets DialogResult.OK.
					FormDriver.Field<DataComboBox>( form, "pickListsComboBox" ).SelectedIndex = 1;
					FormDriver.Field<CheckBox>( form, "multiSelectCheckBox" ).Checked = true;
					Click( form, "okButton" );
					Assert.Equal( DialogResult.OK, form.DialogResult );
				}
				// The join shows the field is linked to the seeded list and stored with type value
				// 3, size 50, multi-select on and record type value 2, that of Task.
				Assert.Equal( new object[] { "Browser", 3, 50, true, 2 }, db.Query( "SELECT FieldLabel, FieldType, StringSize, MultiSelect, RecordType FROM Fields f JOIN PickLists p ON p.PickListId = f.PickListId WHERE IsCustomField = 1" ).Rows[0].ItemArray );
			}
		}

		[Fact]
		public void DeletingAFieldTakesItOutOfTemplatesAndOrdersCountPerRecordType()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// Display orders are counted per record type: after one defect field the next
				// defect order is 2, while tasks still start at 1.
				CustomFields customFields = new CustomFields();
				int fieldId = customFields.AddCustomField( new CustomField { RecordType = CustomRecordTypes.Defect, FieldLabel = "Browser", DisplayOrder = customFields.GetNextDisplayOrder( CustomRecordTypes.Defect ) } );
				Assert.Equal( 2, customFields.GetNextDisplayOrder( CustomRecordTypes.Defect ) );
				Assert.Equal( 1, customFields.GetNextDisplayOrder( CustomRecordTypes.Task ) );

				FieldTemplate template = new FieldTemplate { Name = "Support" };
				new FieldTemplates().AddFieldTemplate( template );
				// The template gets field 1 and the new custom field. Deleting the custom field
				// leaves only field 1 in the template and removes the field row itself.
				FieldTemplateDetails details = new FieldTemplateDetails();
				details.AddFieldTemplateDetail( new FieldTemplateDetail { FieldTemplateId = template.FieldTemplateId, FieldId = 1 } );
				details.AddFieldTemplateDetail( new FieldTemplateDetail { FieldTemplateId = template.FieldTemplateId, FieldId = fieldId } );
				customFields.Delete( fieldId );
				Assert.Equal( 1, ( ( FieldTemplateDetail )Assert.Single( template.CopyDetails() ) ).FieldId );
				Assert.Null( customFields.GetByCustomFieldId( fieldId ) );
			}
		}
	}
}
