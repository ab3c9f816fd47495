/*
 * Tests the audit-trail list control and the date-range settings behind its filter. A host form
 * docks the loaded control, and a helper clicks a filter menu item and reads back the first five
 * cells of every list row. The main test seeds three audit rows that differ in item type, audit
 * type, source and age, then checks each filter and a custom range entered through the range
 * dialog. It also checks that the checked filters return after SaveUserSettings and a fresh read
 * of user 1. The second test calls SetBounds directly with a fixed day.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Xunit;

namespace OnTime.Tests
{
	public class AuditTrailsControlTests
	{
		/// <summary>
		/// Builds a 1000x800 form with the control docked in it, shows it and calls RefreshData.
		/// The form stays open, and each test closes it through FindForm.
		/// </summary>
		private static AuditTrailsControl Host()
		{
			Form host = new Form { Size = new System.Drawing.Size( 1000, 800 ) };
			AuditTrailsControl control = new AuditTrailsControl { Dock = DockStyle.Fill };
			host.Controls.Add( control );
			host.Show();
			control.RefreshData();
			Application.DoEvents();
			return control;
		}

		/// <summary>
		/// With null the list is only read; otherwise the named menu item is clicked first. Only
		/// the first five subitems are joined, so later columns are left out until an earlier one
		/// is hidden.
		/// </summary>
		private static string[] Rows( AuditTrailsControl control, string click )
		{
			if( click != null )
			{
				FormDriver.Field<ToolStripMenuItem>( control, click ).PerformClick();
			}
			return FormDriver.Field<ListView>( control, "auditTrailsListView" ).Items.Cast<ListViewItem>()
				.Select( i => string.Join( "|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take( 5 ).Select( s => s.Text ) ) ).ToArray();
		}

		/// <summary>
		/// Ann created a defect today, Bob changed a task by workflow 20 days ago and deleted a
		/// feature by e-mail yesterday. Ann filters the list, picks a custom range, and finds her
		/// choices again in a new control after her settings were saved and read back; a hidden
		/// column leaves the others their cells.
		/// </summary>
		[Fact]
		public void ListsFiltersAndRemembersAuditTrails()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				db.Query( "INSERT INTO Projects (ProjectId, Name) VALUES (1, 'Web'); INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'), (2, 1, 'Bob', 'Writer');" +
					"INSERT INTO AuditTrails (ItemType, ItemId, ItemName, ItemProjectId, AuditType, AuditSource, AuditDateTime, UserId) VALUES " +
					"(0, 1, 'Login fails', 1, 0, 0, @now, 1), (2, 4, 'Deploy', 1, 1, 2, @old, 2), (1, 7, 'Export', 1, 2, 5, @yesterday, 2); SELECT 1",
					new MySqlParameter( "@now", DateTime.Now ), new MySqlParameter( "@old", DateTime.Today.AddDays( -20 ) ), new MySqlParameter( "@yesterday", DateTime.Today.AddHours( -12 ) ) );
				// The user is loaded from the database, so the control starts from that user's
				// stored settings.
				AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, false ) );
				AuditTrailsControl control = Host();
				// With no filter all three rows show, expected here in the order defect, feature,
				// task.
				Assert.Equal( new[] { "Defects|Login fails|Created|Manual|Ann Admin", "Features|Export|Deleted|E-mail|Bob Writer", "Tasks|Deploy|Changed|Workflow|Bob Writer" }, Rows( control, null ) );
				Assert.Equal( new[] { "Defects|Login fails|Created|Manual|Ann Admin" }, Rows( control, "filterDateRangeTodayToolStripMenuItem" ) );
				// Last 10 days keeps today's row and yesterday's noon row, and drops the one from
				// 20 days ago.
				Assert.Equal( 2, Rows( control, "filterDateRangeLast10DaysToolStripMenuItem" ).Length );
				Assert.Equal( new[] { "Features|Export|Deleted|E-mail|Bob Writer" }, Rows( control, "filterAuditSourceEmailToolStripMenuItem" ) );
				// Resets the source filter so the item-type filter is tried alone. The date filter
				// stays at last 10 days, which is why the 20-day-old task is not found.
				Rows( control, "filterAuditSourceAllToolStripMenuItem" );
				Assert.Empty( Rows( control, "filterItemTypeTasksToolStripMenuItem" ) );
				// The custom item opens a range dialog. The handler sets a window from 25 to 15
				// days ago, which holds only the 20-day-old task, and closes it with OK.
				FormDriver.AnswerDialog<Telrino.WinControls.DateRangeForm>( f =>
				{
					f.UseFromDate = true;
					f.FromDate = DateTime.Today.AddDays( -25 );
					f.UseToDate = true;
					f.ToDate = DateTime.Today.AddDays( -15 );
					f.DialogResult = DialogResult.OK;
				}, () => Rows( control, "filterDateRangeCustomToolStripMenuItem" ) );
				Assert.Equal( new[] { "Tasks|Deploy|Changed|Workflow|Bob Writer" }, Rows( control, null ) );

				// Settings are saved, the form closed and the user read again from the database,
				// so the new control can only find the filters through what was stored.
				control.SaveUserSettings();
				control.FindForm().Close();
				AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, false ) );
				control = Host();
				Assert.True( FormDriver.Field<ToolStripMenuItem>( control, "filterDateRangeCustomToolStripMenuItem" ).Checked );
				Assert.True( FormDriver.Field<ToolStripMenuItem>( control, "filterItemTypeTasksToolStripMenuItem" ).Checked );
				Assert.Equal( new[] { "Tasks|Deploy|Changed|Workflow|Bob Writer" }, Rows( control, null ) );
				// Clicking the first entry of the columns drop-down removes the item-type cell, so
				// the date column moves into the five cells read.
				FormDriver.Field<ToolStripDropDownButton>( control, "columnsToolStripDropDownButton" ).DropDownItems[0].PerformClick();
				Assert.Equal( new[] { "Deploy|Changed|Workflow|Bob Writer|" + DateTime.Today.AddDays( -20 ).ToShortDateString() }, Rows( control, null ) );
				control.FindForm().Close();
			}
		}

		/// <summary>
		/// Relative ranges are bounded as of the day (weeks from Sunday, ending 1 ms before the
		/// next); All lifts the bounds; Custom keeps the chosen ones.
		/// </summary>
		[Fact]
		public void DateRangeBounds()
		{
			// A fixed Wednesday keeps the week arithmetic off the real clock. Last week runs from
			// the Sunday ten days earlier to 1 ms before the Sunday three days earlier.
			DateTime wednesday = new DateTime( 2026, 12, 16 );
			DateRangeSettings range = new DateRangeSettings { DateRange = DateRangeFilters.LastWeek };
			range.SetBounds( wednesday );
			Assert.Equal( new object[] { true, new DateTime( 2026, 12, 6 ), true, new DateTime( 2026, 12, 13 ).AddMilliseconds( -1 ) }, new object[] { range.UseFromDate, range.FromDate, range.UseToDate, range.ToDate } );
			range.DateRange = DateRangeFilters.Today;
			range.SetBounds( wednesday );
			// Today gives only a lower bound, at the start of the day.
			Assert.Equal( new object[] { true, wednesday, false }, new object[] { range.UseFromDate, range.FromDate, range.UseToDate } );
			range.DateRange = DateRangeFilters.Custom;
			// Custom does not recompute: the from date left by Today and the to flag set here both
			// survive SetBounds.
			range.UseToDate = true;
			range.SetBounds( wednesday );
			Assert.Equal( new object[] { true, wednesday, true }, new object[] { range.UseFromDate, range.FromDate, range.UseToDate } );
			range.DateRange = DateRangeFilters.All;
			range.SetBounds( wednesday );
			Assert.False( range.UseFromDate || range.UseToDate );
		}
	}
}
