/*
 * Reads, adds, renames, deletes and reorders the statuses in table ReleaseStatusTypes, each call
 * making its own database call through SqlHelper. Reordering goes through Move: it looks up the
 * status to learn its release type, reads that type's statuses in display order, then rewrites
 * every SortOrder of that type as 1, 2, 3 and so on with the two neighbours swapped.
 */
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The statuses of each release type, kept in the order their SortOrder gives.
	/// </summary>
	public class ReleaseStatusTypes
	{
		public DataSet GetByReleaseTypeId( int releaseTypeId )
		{
			// The order is SortOrder with ties broken by id, so statuses that share a SortOrder
			// still come back in a fixed order; Move takes positions from this order.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReleaseStatusTypeId, ReleaseTypeId, Name, SortOrder FROM ReleaseStatusTypes WHERE ReleaseTypeId = @releaseTypeId ORDER BY SortOrder, ReleaseStatusTypeId", new MySqlParameter( "@releaseTypeId", releaseTypeId ) );
		}

		public ReleaseStatusType GetByReleaseStatusTypeId( int releaseStatusTypeId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReleaseStatusTypeId, ReleaseTypeId, Name FROM ReleaseStatusTypes WHERE ReleaseStatusTypeId = @id", new MySqlParameter( "@id", releaseStatusTypeId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					// Null when no status has the id; Move then does nothing.
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				ReleaseStatusType releaseStatusType = new ReleaseStatusType();
				releaseStatusType.ReleaseStatusTypeId = ( int )row["ReleaseStatusTypeId"];
				releaseStatusType.ReleaseTypeId = ( int )row["ReleaseTypeId"];
				releaseStatusType.Name = ( string )row["Name"];
				return releaseStatusType;
			}
		}

		/// <summary>
		/// Adds the status after the last one of its release type.
		/// </summary>
		public void AddReleaseStatusType( ReleaseStatusType releaseStatusType )
		{
			// The new SortOrder is one more than the highest of the type, or 1 when the type has
			// no statuses yet; for example, existing SortOrders 1, 2 and 5 give the new status 6.
			object id = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO ReleaseStatusTypes (ReleaseTypeId, Name, SortOrder) SELECT @releaseTypeId, @name, COALESCE(MAX(SortOrder), 0) + 1 FROM ReleaseStatusTypes WHERE ReleaseTypeId = @releaseTypeId; SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@releaseTypeId", releaseStatusType.ReleaseTypeId ),
				new MySqlParameter( "@name", releaseStatusType.Name ) );
			// The id LAST_INSERT_ID returns is written back to the caller's object.
			releaseStatusType.ReleaseStatusTypeId = System.Convert.ToInt32( id );
		}

		public void UpdateReleaseStatusType( ReleaseStatusType releaseStatusType )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE ReleaseStatusTypes SET Name = @name WHERE ReleaseStatusTypeId = @id",
				new MySqlParameter( "@name", releaseStatusType.Name ),
				new MySqlParameter( "@id", releaseStatusType.ReleaseStatusTypeId ) );
		}

		public void Delete( int releaseStatusTypeId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM ReleaseStatusTypes WHERE ReleaseStatusTypeId = @id", new MySqlParameter( "@id", releaseStatusTypeId ) );
		}

		public void MoveUp( int releaseStatusTypeId )
		{
			Move( releaseStatusTypeId, -1 );
		}

		public void MoveDown( int releaseStatusTypeId )
		{
			Move( releaseStatusTypeId, 1 );
		}

		/// <summary>
		/// Swaps a status with its neighbour in the list of its release type; the first one does
		/// not move up and the last one does not move down.
		/// </summary>
		private void Move( int releaseStatusTypeId, int step )
		{
			ReleaseStatusType moved = GetByReleaseStatusTypeId( releaseStatusTypeId );
			if( moved == null )
			{
				return;
			}
			using( DataSet ds = GetByReleaseTypeId( moved.ReleaseTypeId ) )
			{
				DataRowCollection rows = ds.Tables[0].Rows;
				int index = 0;
				// The status was read by its own release type, so this search stops at its
				// position in the sorted list.
				while( ( int )rows[index]["ReleaseStatusTypeId"] != releaseStatusTypeId )
				{
					index++;
				}
				int other = index + step;
				// The first status moving up gives -1, and the last one moving down gives Count.
				if( other < 0 || other >= rows.Count )
				{
					return;
				}
				// The positions are written out again, so rows that shared a SortOrder get
				// distinct ones.
				for( int i = 0; i < rows.Count; i++ )
				{
					// For example, with statuses A, B and C at positions 0, 1 and 2, moving C up
					// gives index 2 and other 1: A keeps SortOrder 1, C gets 2 and B gets 3.
					int position = i == index ? other : i == other ? index : i;
					SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE ReleaseStatusTypes SET SortOrder = @sortOrder WHERE ReleaseStatusTypeId = @id",
						new MySqlParameter( "@sortOrder", position + 1 ),
						new MySqlParameter( "@id", rows[i]["ReleaseStatusTypeId"] ) );
				}
			}
		}
	}
}
