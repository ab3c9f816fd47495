/*
 * Drives the archive form against a test database. Rows are seeded with old and recent update
 * times, user settings with a selected project are put in the "CurrentUser" app-domain slot, and
 * the form is opened, filled in and confirmed. The tables are then read back to see which rows got
 * their Archived flag. A second pass checks that cancelling leaves rows as they were. The slot is
 * cleared in finally so later tests do not start with this user.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class ArchiveFormTests
	{
		/// <summary>
		/// Shows the form and lets pending window messages be handled before the test touches its
		/// controls.
		/// </summary>
		private static ArchiveForm Open()
		{
			ArchiveForm form = new ArchiveForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void ArchivesTheItemsOfTheSelectedProjectNotChangedSinceTheDate()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					// Project 1 with its subproject 2, and project 3 beside them.
					db.Query( "INSERT INTO Projects (ProjectId, ParentId, Name, Path) VALUES (1, 0, 'Web', '|1|'), (2, 1, 'Admin', '|1|2|'), (3, 0, 'Other', '|3|');" +
						"INSERT INTO Defects (ProjectId, Name, LastUpdatedDateTime) VALUES (2, 'Old in subproject', '2020-06-01'), (3, 'Old elsewhere', '2020-06-01');" +
						"INSERT INTO Defects (ProjectId, Name) VALUES (1, 'Recent');" +
						"INSERT INTO Features (ProjectId, Name, LastUpdatedDateTime) VALUES (1, 'Old feature', '2020-06-01');" +
						"INSERT INTO Tasks (ProjectId, Name, LastUpdatedDateTime) VALUES (1, 'Old task', '2020-06-01'); SELECT 1" );
					User user = new User();
					user.Settings.UserView.SelectedProjectId = 1;
					AppDomain.CurrentDomain.SetData( "CurrentUser", user );

					using( ArchiveForm form = Open() )
					{
						Assert.Equal( "Web", FormDriver.Field<Label>( form, "projectNameLabel" ).Text );
						FormDriver.Field<CheckBox>( form, "tasksCheckBox" ).Checked = false;
						FormDriver.Field<DateTimePicker>( form, "dateTimePicker" ).Value = new DateTime( 2021, 1, 1 );
						// AnswerMessageBoxes returns how many boxes it answered, and exactly one
						// is expected after Archive is clicked.
						Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.Field<Button>( form, "archiveButton" ).PerformClick() ) );
						Assert.Equal( DialogResult.OK, form.DialogResult );
					}
					// Each row reads as Name|Archived|date, ordered by date and then name. The old
					// defect of subproject 2 is archived with project 1, and project 3's is not.
					// The defect inserted without a date shows today's date, after the cutoff.
					// With the tasks box cleared, the old task stays unarchived.
					Assert.Equal( new[] { "Old elsewhere|False|2020-06-01", "Old in subproject|True|2020-06-01", "Recent|False|" + DateTime.Today.ToString( "yyyy-MM-dd" ) },
						Rows( db, "Defects" ) );
					Assert.Equal( new[] { "Old feature|True|2020-06-01" }, Rows( db, "Features" ) );
					Assert.Equal( new[] { "Old task|False|2020-06-01" }, Rows( db, "Tasks" ) );

					// Cancel archives nothing.
					using( ArchiveForm form = Open() )
					{
						FormDriver.Field<DateTimePicker>( form, "dateTimePicker" ).Value = new DateTime( 2021, 1, 1 );
						FormDriver.Field<Button>( form, "cancelButton" ).PerformClick();
						Application.DoEvents();
					}
					Assert.Equal( new[] { "Old task|False|2020-06-01" }, Rows( db, "Tasks" ) );
				}
				finally
				{
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
				}
			}
		}

		/// <summary>
		/// Reads one item table as Name|Archived|yyyy-MM-dd strings, ordered by update date and
		/// then name, so the expected arrays have a fixed order.
		/// </summary>
		private static string[] Rows( TestDatabase db, string table )
		{
			return db.Query( "SELECT Name, Archived, DATE_FORMAT(LastUpdatedDateTime, '%Y-%m-%d') FROM " + table + " ORDER BY LastUpdatedDateTime, Name" ).Rows.Cast<DataRow>().Select( r => string.Join( "|", r.ItemArray ) ).ToArray();
		}
	}
}
