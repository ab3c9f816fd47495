/*
 * Adds and removes users' favorites. Each favorite points at a source by type and id, and Project
 * is the only source type defined.
 */
using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class Favorites
	{
		/// <summary>
		/// Stored as its int value, Project being 0.
		/// </summary>
		public enum SourceTypes
		{
			Project = 0
		}

		public void AddFavorite( Favorite favorite )
		{
			// The INSERT and LAST_INSERT_ID share one batch, so the id read back is this row's,
			// and it is set on the favorite.
			object id = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO Favorites (UserId, SourceType, SourceId, CreatedDateTime, IncludeChildren) VALUES (@userId, @sourceType, @sourceId, @created, @includeChildren); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@userId", favorite.UserId ),
				new MySqlParameter( "@sourceType", ( int )favorite.SourceType ),
				new MySqlParameter( "@sourceId", favorite.SourceId ),
				new MySqlParameter( "@created", favorite.CreatedDateTime ),
				new MySqlParameter( "@includeChildren", favorite.IncludeChildren ) );
			favorite.FavoriteId = Convert.ToInt32( id );
		}

		public void Delete( int favoriteId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM Favorites WHERE FavoriteId = @id", new MySqlParameter( "@id", favoriteId ) );
		}
	}
}
