using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.UserInterface;
using Telrino.WinControls;
using Xunit;

namespace OnTime.Tests
{
	public class MultiEditFormTests
	{
		/// <summary>
		/// The bulk edit as the features list opens it for the selected features: the status picked
		/// is saved on each feature free to lock, with a line per feature; a feature another
		/// session holds is reported as locked and left as it was.
		/// </summary>
		[Fact]
		public void SetsTheStatusOfTheSelectedFeaturesAndSkipsALockedOne()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|');" +
					"INSERT INTO Features (FeatureId, ProjectId, Name, StatusTypeId) VALUES (1, 1, 'Export', 1), (2, 1, 'Login', 1), (3, 1, 'Sync', 1);" +
					"INSERT INTO Locks (LockType, ItemId, UserId, UserType, SessionId, TimeoutMinutes, Expires) VALUES (3, 3, 2, 0, 'elsewhere', 5, NOW() + INTERVAL 5 MINUTE); SELECT 1" );
				AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, true ) );
				using( MultiEditForm form = new MultiEditForm( ItemTypes.Feature, new MultiEditField( "Status", "StatusTypeId" ), new List<int> { 1, 2, 3 } ) )
				{
					form.Show();
					Application.DoEvents();
					HierarchyComboBox values = FormDriver.Field<HierarchyComboBox>( form, "fieldValueComboBox" );
					Assert.Equal( new[] { "Blank", "Not Started", "In Progress", "Completed" }, values.Items.Cast<object>().Select( i => i.ToString() ) );
					values.SelectedIndex = 3;
					FormDriver.Field<Button>( form, "saveButton" ).PerformClick();
					string[] log = FormDriver.Field<AxoPlainTextBox>( form, "resultsTextBox" ).Text.Split( new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries );
					Assert.Equal( new[] { "Feature 1: updated.", "Feature 2: updated.", "Feature 3: failed: the item is being edited by another user." }, log );
					Assert.False( FormDriver.Field<Button>( form, "saveButton" ).Enabled );
				}
				Assert.Equal( new object[] { 3, 3, 1 }, db.Query( "SELECT StatusTypeId FROM Features ORDER BY FeatureId" ).Rows.Cast<System.Data.DataRow>().Select( r => r[0] ) );
				Assert.Equal( 1L, db.Query( "SELECT COUNT(*) FROM Locks" ).Rows[0][0] );
			}
		}

		/// <summary>
		/// The bulk edit of a custom number field (Edit ... of the list's bulk edit menu) stores the
		/// number typed on each selected defect, where the defects read it back.
		/// </summary>
		[Fact]
		public void SetsACustomNumberFieldOnTheSelectedDefects()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'); INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|');" +
					"INSERT INTO Defects (DefectId, ProjectId, Name) VALUES (1, 1, 'Crash'), (2, 1, 'Hang'), (3, 1, 'Typo'); SELECT 1" );
				AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, true ) );
				string cost = "Custom_" + new CustomFields().AddCustomField( new CustomField { RecordType = CustomRecordTypes.Defect, FieldLabel = "Cost", FieldType = CustomFieldTypes.Currency } );
				using( MultiEditForm form = new MultiEditForm( ItemTypes.Defect, cost, new List<int> { 1, 2 } ) )
				{
					form.Show();
					Application.DoEvents();
					FormDriver.Field<TextBox>( form, "fieldValueTextBox" ).Text = "12.5";
					FormDriver.Field<Button>( form, "saveButton" ).PerformClick();
					Assert.Equal( 2, FormDriver.Field<AxoPlainTextBox>( form, "resultsTextBox" ).Text.Split( '\n' ).Count( l => l.EndsWith( "updated." ) ) );
				}
				Assert.Equal( new object[] { "12.5", "12.5", "" }, new[] { 1, 2, 3 }.Select( id => new Defects().GetByItemId( id ).GetValueByTableFieldName( cost ) ) );
			}
		}
	}
}
