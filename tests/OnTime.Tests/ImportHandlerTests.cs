/*
 * Tests the importer's CSV reader and its row-by-row import into Tasks and Defects. Parse runs a
 * string through CSVtoDataSet and flattens the first table into a header line followed by one
 * bar-joined line per row. The second test builds a DataTable to stand for the file and maps its
 * columns onto the task field map. It then checks how list values are found by name or fall back
 * to their defaults, and how progress is raised.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Telrino.OnTime.DataLayer;
using Xunit;

namespace OnTime.Tests
{
	public class ImportHandlerTests
	{
		private static string[] Parse( string text, string delimit, string surround, bool hasHeader )
		{
			using( StreamReader reader = new StreamReader( new MemoryStream( Encoding.UTF8.GetBytes( text ) ) ) )
			{
				DataTable table = ImportHandler.CSVtoDataSet( reader, delimit, surround, hasHeader ).Tables[0];
				// The first line lists the column names, so generated names such as Column3 can be
				// asserted beside the values.
				return new[] { string.Join( "|", table.Columns.Cast<DataColumn>().Select( c => c.ColumnName ) ) }
					.Concat( table.Rows.Cast<DataRow>().Select( r => string.Join( "|", r.ItemArray ) ) ).ToArray();
			}
		}

		[Fact]
		public void CsvFieldsAreSplitAsQuotedAndRaggedRowsFilled()
		{
			// Quoting keeps the comma, the doubled quotes and the line break inside one field, and
			// the blank line yields no row. The three-field row adds Column3, and short rows are
			// filled with empty strings.
			Assert.Equal( new[] { "A|B|Column3", "x, y|say \"hi\"\nnext line|", "1||3", "|2|" },
				Parse( "A,B\r\n\"x, y\",\"say \"\"hi\"\"\nnext line\"\n\n1,,3\n,2\n", ",", "\"", true ) );
			// The two-character text \t stands for a tab. With no surround character the single
			// quotes stay part of the value, and without a header the columns are named Column1
			// and Column2.
			Assert.Equal( new[] { "Column1|Column2", "'a'|b;c" }, Parse( "'a'\tb;c", "\\t", "", false ) );
		}

		[Fact]
		public void ImportedListValuesAreFoundByNameElseTakeTheDefault()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// The user's first name holds the whole name, and the file's upper-case version
				// must still resolve to user 7.
				db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (7, 1, 'Ann Smith', 'Smith'); SELECT 1" );
				DataTable file = new DataTable();
				foreach( string column in new[] { "Task", "Unit", "Category", "Hours", "Who" } )
				{
					file.Columns.Add( column );
				}
				file.Rows.Add( "Write docs", "hours", "Unknown", "2.5", "ANN SMITH" );
				file.Rows.Add( "Review", "", "", "lots", "Nobody" );
				DataSet data = new DataSet();
				data.Tables.Add( file );
				FieldMappings fields = new FieldMappings();
				fields.LoadTaskFieldMappings();
				// Indexing by database field lets each mapping be set by name; ToDictionary would
				// throw if two mappings shared one.
				Dictionary<string, FieldMapping> byField = fields.Mappings.ToDictionary( m => m.DatabaseField );
				byField["Name"].FileField = "Task";
				byField["DurationUnitTypeId"].FileField = "Unit";
				// Unit falls back to 3 and category to 1 where the file's value is empty or
				// unknown; a status default of -1 finds no status.
				byField["DurationUnitTypeId"].DefaultValue = "3";
				byField["CategoryTypeId"].FileField = "Category";
				byField["CategoryTypeId"].DefaultValue = "1";
				byField["EstimatedDuration"].FileField = "Hours";
				byField["AssignedToId"].FileField = "Who";
				byField["StatusTypeId"].DefaultValue = "-1";
				ImportHandler handler = new ImportHandler { Projects = new Projects().GetAllDataSet(), Users = new Users().GetAllDataSet(), StatusTypes = new StatusTypes().GetAllDataSet(),
					PriorityTypes = new PriorityTypes().GetAllDataSet(), SeverityTypes = new SeverityTypes().GetAllDataSet(), CategoryTypes = new CategoryTypes().GetAllDataSet(), UnitTypes = new TimeUnitTypes().GetAllDataSet() };
				List<string> progress = new List<string>();
				// One event per imported row, recorded as processed over total.
				handler.ImportUpdate += ( sender, e ) => progress.Add( e.ProcessedRows + "/" + e.TotalRows );

				Assert.True( handler.ImportTasks( data, fields.Mappings, true ) );
				Assert.Equal( new[] { "1/2", "2/2" }, progress );
				// Both on step 7, the first step of the tasks' workflow.
				Assert.Equal( new[] { "Write docs|2|1|2.5|7|0|7", "Review|3|1|0|0|0|7" },
					db.Query( "SELECT Name, DurationUnitTypeId, CategoryTypeId, EstimatedDuration, AssignedToId, StatusTypeId, WorkflowStepId FROM Tasks ORDER BY TaskId" ).Rows.Cast<DataRow>().Select( r => string.Join( "|", r.ItemArray ) ).ToArray() );
				// A column the item table lacks: nothing is written and the import reports failure.
				Assert.False( handler.ImportDefects( data, fields.Mappings, false ) );
				// The failed defect import raised no progress events, so the count stays at the
				// two from the task import.
				Assert.Equal( 2, progress.Count );
			}
		}
	}
}
