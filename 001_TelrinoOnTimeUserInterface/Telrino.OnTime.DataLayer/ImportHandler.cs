using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.Common.ExceptionManagement;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Reads a delimited text file into a table and writes its rows as new defects, features or
	/// tasks, each column taking its value as the field mappings say.
	/// </summary>
	public class ImportHandler
	{
		public event ImportUpdateEventHandler ImportUpdate;

		/// <summary>
		/// The lists a file value of a list column is looked up in by name; the users' FirstName
		/// holds the name the file gives (the caller puts the full name there).
		/// </summary>
		public DataSet Projects { get; set; }
		public DataSet Users { get; set; }
		public DataSet StatusTypes { get; set; }
		public DataSet PriorityTypes { get; set; }
		public DataSet SeverityTypes { get; set; }
		public DataSet CategoryTypes { get; set; }
		public DataSet UnitTypes { get; set; }

		/// <summary>
		/// The fields of the file, one row per record, every column text. A field may be put between
		/// surround characters (none when surround is empty); there it may hold the delimiter, line
		/// breaks and the surround character doubled. "\t" in the delimiter stands for a tab; with no
		/// delimiter each line is one field. Columns are named by the first record when it is a
		/// header, else Column1, Column2, ...; a record with more fields than columns adds columns.
		/// Empty lines are skipped.
		/// </summary>
		public static DataSet CSVtoDataSet( StreamReader reader, string delimit, string surround, bool hasHeader )
		{
			string text = reader.ReadToEnd();
			string delimiter = delimit.Replace( "\\t", "\t" );
			char quote = surround.Length == 0 ? '\0' : surround[0];
			List<List<string>> records = new List<List<string>>();
			List<string> record = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			bool fieldStarted = false;
			int i = 0;
			while( i < text.Length )
			{
				char c = text[i];
				if( quoted )
				{
					if( c == quote && i + 1 < text.Length && text[i + 1] == quote )
					{
						field.Append( quote );
						i += 2;
						continue;
					}
					if( c == quote )
					{
						quoted = false;
					}
					else
					{
						field.Append( c );
					}
					i++;
				}
				else if( quote != '\0' && c == quote && field.Length == 0 )
				{
					quoted = true;
					fieldStarted = true;
					i++;
				}
				else if( delimiter.Length > 0 && string.CompareOrdinal( text, i, delimiter, 0, delimiter.Length ) == 0 )
				{
					record.Add( field.ToString() );
					field.Length = 0;
					fieldStarted = true;
					i += delimiter.Length;
				}
				else if( c == '\r' || c == '\n' )
				{
					EndRecord( records, ref record, field, fieldStarted );
					fieldStarted = false;
					i += c == '\r' && i + 1 < text.Length && text[i + 1] == '\n' ? 2 : 1;
				}
				else
				{
					field.Append( c );
					fieldStarted = true;
					i++;
				}
			}
			EndRecord( records, ref record, field, fieldStarted );

			DataTable table = new DataTable( "Import" );
			int first = 0;
			if( hasHeader && records.Count > 0 )
			{
				foreach( string name in records[0] )
				{
					table.Columns.Add( name.Trim(), typeof( string ) );
				}
				first = 1;
			}
			for( int r = first; r < records.Count; r++ )
			{
				while( table.Columns.Count < records[r].Count )
				{
					table.Columns.Add( "Column" + ( table.Columns.Count + 1 ), typeof( string ) );
				}
				DataRow row = table.NewRow();
				for( int f = 0; f < table.Columns.Count; f++ )
				{
					row[f] = f < records[r].Count ? records[r][f] : string.Empty;
				}
				table.Rows.Add( row );
			}
			DataSet ds = new DataSet();
			ds.Tables.Add( table );
			return ds;
		}

		private static void EndRecord( List<List<string>> records, ref List<string> record, StringBuilder field, bool fieldStarted )
		{
			if( fieldStarted || record.Count > 0 )
			{
				record.Add( field.ToString() );
				records.Add( record );
			}
			record = new List<string>();
			field.Length = 0;
		}

		public bool ImportDefects( DataSet data, List<FieldMapping> mappings, bool reportProgress )
		{
			return Import( new Defects(), data, mappings, reportProgress );
		}

		public bool ImportFeatures( DataSet data, List<FieldMapping> mappings, bool reportProgress )
		{
			return Import( new Features(), data, mappings, reportProgress );
		}

		public bool ImportTasks( DataSet data, List<FieldMapping> mappings, bool reportProgress )
		{
			return Import( new Tasks(), data, mappings, reportProgress );
		}

		/// <summary>
		/// Writes each row of the file as a new row of the item table, on the first step of its
		/// project's workflow, raising ImportUpdate after each (when reportProgress). False when a
		/// row could not be written; the rows before it stay.
		/// </summary>
		private bool Import( OnTimeItems items, DataSet data, List<FieldMapping> mappings, bool reportProgress )
		{
			try
			{
				StringBuilder columns = new StringBuilder();
				StringBuilder names = new StringBuilder();
				for( int m = 0; m < mappings.Count; m++ )
				{
					columns.Append( ( m == 0 ? "" : ", " ) + mappings[m].DatabaseField );
					names.Append( ( m == 0 ? "@p" : ", @p" ) + m );
				}
				string sql = "INSERT INTO " + items.TableName + " (" + columns + ", WorkflowStepId) VALUES (" + names + ", @step)";
				int project = mappings.FindIndex( m => m.DatabaseField == "ProjectId" );
				DataRowCollection rows = data.Tables[0].Rows;
				for( int r = 0; r < rows.Count; r++ )
				{
					MySqlParameter[] parameters = new MySqlParameter[mappings.Count + 1];
					for( int m = 0; m < mappings.Count; m++ )
					{
						parameters[m] = new MySqlParameter( "@p" + m, GetValue( rows[r], mappings[m] ) );
					}
					parameters[mappings.Count] = new MySqlParameter( "@step", items.GetFirstWorkflowStepId( project < 0 ? 0 : Convert.ToInt32( parameters[project].Value ) ) );
					SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, sql, parameters );
					if( reportProgress && ImportUpdate != null )
					{
						ImportUpdate( this, new ImportUpdateEventArgs( r + 1, rows.Count ) );
					}
				}
				return true;
			}
			catch( Exception ex )
			{
				ExceptionManager.Publish( ex );
				return false;
			}
		}

		/// <summary>
		/// The value of a column for a row of the file: the file's field when it is mapped and not
		/// empty, else the default. A list column takes the id of the entry the file names (matched
		/// without regard to case); a name no entry has, like no value at all, gives the default
		/// entry (0 for none). A duration that is no number gives the default (0 for none).
		/// </summary>
		private object GetValue( DataRow row, FieldMapping mapping )
		{
			string fileValue = string.IsNullOrEmpty( mapping.FileField ) || !row.Table.Columns.Contains( mapping.FileField ) ? string.Empty : row[mapping.FileField].ToString().Trim();
			DataSet list = GetList( mapping.DatabaseField );
			if( list != null )
			{
				int defaultId;
				int.TryParse( mapping.DefaultValue, out defaultId );
				defaultId = Math.Max( defaultId, 0 );
				if( fileValue.Length == 0 )
				{
					return defaultId;
				}
				string idColumn = mapping.DatabaseField == "DurationUnitTypeId" || mapping.DatabaseField == "ActualUnitTypeId" ? "TimeUnitTypeId"
					: list == Users ? "UserId" : mapping.DatabaseField;
				string nameColumn = list == Users ? "FirstName" : "Name";
				foreach( DataRow entry in list.Tables[0].Rows )
				{
					if( string.Compare( entry[nameColumn].ToString().Trim(), fileValue, StringComparison.CurrentCultureIgnoreCase ) == 0 )
					{
						return Convert.ToInt32( entry[idColumn] );
					}
				}
				return defaultId;
			}
			string value = fileValue.Length == 0 ? mapping.DefaultValue ?? string.Empty : fileValue;
			if( mapping.DatabaseField == "EstimatedDuration" || mapping.DatabaseField == "ActualDuration" )
			{
				double duration;
				return double.TryParse( value, NumberStyles.Float, CultureInfo.CurrentCulture, out duration ) ? duration : 0;
			}
			return value;
		}

		private DataSet GetList( string databaseField )
		{
			switch( databaseField )
			{
				case "ProjectId":
					return Projects;
				case "AssignedToId":
				case "RequestedById":
				case "ReportedById":
					return Users;
				case "StatusTypeId":
					return StatusTypes;
				case "PriorityTypeId":
					return PriorityTypes;
				case "SeverityTypeId":
					return SeverityTypes;
				case "CategoryTypeId":
					return CategoryTypes;
				case "DurationUnitTypeId":
				case "ActualUnitTypeId":
					return UnitTypes;
				default:
					return null;
			}
		}
	}
}
