using System;
using System.Data;
using System.Drawing;
using System.Text;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A list of types kept in one table: rows with an id column and a DisplayOrder that gives
	/// their order in the list. The list type classes share their reading, ordering and
	/// deleting here.
	/// </summary>
	public abstract class ListTypeTable
	{
		private readonly string _table;
		private readonly string _idColumn;
		private readonly string _columns;

		protected ListTypeTable( string table, string idColumn, string columns )
		{
			_table = table;
			_idColumn = idColumn;
			_columns = columns;
		}

		public DataSet GetAllDataSet()
		{
			return Select( string.Empty );
		}

		/// <summary>
		/// The rows that a WHERE clause (or an empty one) gives, in list order.
		/// </summary>
		protected DataSet Select( string where, params MySqlParameter[] parameters )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + _columns + " FROM " + _table + " " + where + " ORDER BY DisplayOrder, " + _idColumn, parameters );
		}

		protected DataRow GetRow( int id )
		{
			DataSet ds = Select( "WHERE " + _idColumn + " = @id", new MySqlParameter( "@id", id ) );
			return ds.Tables[0].Rows.Count == 0 ? null : ds.Tables[0].Rows[0];
		}

		/// <summary>
		/// The DisplayOrder that puts a new row after the last one.
		/// </summary>
		public int GetNextDisplayOrder()
		{
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COALESCE(MAX(DisplayOrder), 0) + 1 FROM " + _table ) );
		}

		/// <summary>
		/// Inserts a row with the values of the named columns, in their order; returns its id.
		/// </summary>
		protected int Insert( string columns, params object[] values )
		{
			StringBuilder names = new StringBuilder();
			for( int i = 0; i < values.Length; i++ )
			{
				names.Append( i == 0 ? "@p0" : ", @p" + i );
			}
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO " + _table + " (" + columns + ") VALUES (" + names + "); SELECT LAST_INSERT_ID();", ToParameters( values, null ) ) );
		}

		/// <summary>
		/// Writes the values of the named columns, in their order, to the row with the id.
		/// </summary>
		protected void Update( int id, string columns, params object[] values )
		{
			string[] names = columns.Split( ',' );
			StringBuilder assignments = new StringBuilder();
			for( int i = 0; i < names.Length; i++ )
			{
				assignments.Append( ( i == 0 ? "" : ", " ) + names[i].Trim() + " = @p" + i );
			}
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE " + _table + " SET " + assignments + " WHERE " + _idColumn + " = @id", ToParameters( values, id ) );
		}

		public void Delete( int id )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM " + _table + " WHERE " + _idColumn + " = @id", new MySqlParameter( "@id", id ) );
		}

		public void MoveUp( int id )
		{
			Move( id, -1, string.Empty );
		}

		public void MoveDown( int id )
		{
			Move( id, 1, string.Empty );
		}

		/// <summary>
		/// Swaps a row with its neighbour among the rows that the WHERE clause gives; the first
		/// one does not move up and the last one does not move down. The positions are written
		/// out again, so rows that shared a DisplayOrder get distinct ones.
		/// </summary>
		protected void Move( int id, int step, string where, params MySqlParameter[] parameters )
		{
			using( DataSet ds = Select( where, parameters ) )
			{
				DataRowCollection rows = ds.Tables[0].Rows;
				int index = 0;
				while( index < rows.Count && ( int )rows[index][_idColumn] != id )
				{
					index++;
				}
				int other = index + step;
				if( index == rows.Count || other < 0 || other >= rows.Count )
				{
					return;
				}
				for( int i = 0; i < rows.Count; i++ )
				{
					int position = i == index ? other : i == other ? index : i;
					SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE " + _table + " SET DisplayOrder = @displayOrder WHERE " + _idColumn + " = @id",
						new MySqlParameter( "@displayOrder", position + 1 ),
						new MySqlParameter( "@id", rows[i][_idColumn] ) );
				}
			}
		}

		/// <summary>
		/// The stored form of a colour: its ARGB value, or null for no colour.
		/// </summary>
		protected static object ToColorValue( Color color )
		{
			return color.IsEmpty ? null : ( object )color.ToArgb();
		}

		internal static Color ToColor( object value )
		{
			return value == DBNull.Value ? Color.Empty : Color.FromArgb( ( int )value );
		}

		private static MySqlParameter[] ToParameters( object[] values, int? id )
		{
			MySqlParameter[] parameters = new MySqlParameter[values.Length + ( id.HasValue ? 1 : 0 )];
			for( int i = 0; i < values.Length; i++ )
			{
				parameters[i] = new MySqlParameter( "@p" + i, values[i] );
			}
			if( id.HasValue )
			{
				parameters[values.Length] = new MySqlParameter( "@id", id.Value );
			}
			return parameters;
		}
	}
}
