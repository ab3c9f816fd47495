using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The comments given on items (table Comments).
	/// </summary>
	public class Comments
	{
		/// <summary>
		/// Stores a new comment and gives it its id. sendNotifications: whether those who follow
		/// the item are told; nobody is told of comments yet.
		/// </summary>
		public void AddComment( Comment comment, bool sendNotifications )
		{
			comment.CommentId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO Comments (ItemType, ItemId, CommentType, Body, UserId, UserType, CreatedDateTime) VALUES (@itemType, @itemId, @commentType, @body, @userId, @userType, @created); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@itemType", ( int )comment.ItemType ),
				new MySqlParameter( "@itemId", comment.ItemId ),
				new MySqlParameter( "@commentType", ( int )comment.Type ),
				new MySqlParameter( "@body", comment.Body ?? string.Empty ),
				new MySqlParameter( "@userId", comment.UserId ),
				new MySqlParameter( "@userType", ( int )comment.UserType ),
				new MySqlParameter( "@created", comment.CreatedDateTime ) ) );
		}

		/// <summary>
		/// The comment with the id, or null when there is none.
		/// </summary>
		public Comment GetByCommentId( int commentId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT CommentId, ItemType, ItemId, CommentType, Body, UserId, UserType, CreatedDateTime FROM Comments WHERE CommentId = @id", new MySqlParameter( "@id", commentId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				Comment comment = new Comment();
				comment.CommentId = ( int )row["CommentId"];
				comment.ItemType = ( Comment.CommentItemType )( int )row["ItemType"];
				comment.ItemId = ( int )row["ItemId"];
				comment.Type = ( Comment.CommentType )( int )row["CommentType"];
				comment.Body = ( string )row["Body"];
				comment.UserId = ( int )row["UserId"];
				comment.UserType = ( UserTypes )( int )row["UserType"];
				comment.CreatedDateTime = ( DateTime )row["CreatedDateTime"];
				return comment;
			}
		}
		/// <summary>
		/// The comments of the item, oldest first, with the name of their user (UserName).
		/// </summary>
		public DataSet GetByItem( Comment.CommentItemType itemType, int itemId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT c.*, TRIM(CONCAT(IFNULL(u.FirstName, ''), ' ', IFNULL(u.LastName, ''))) AS UserName FROM Comments c LEFT JOIN Users u ON u.UserId = c.UserId WHERE c.ItemType = @itemType AND c.ItemId = @itemId ORDER BY c.CreatedDateTime, c.CommentId",
				new MySqlParameter( "@itemType", ( int )itemType ), new MySqlParameter( "@itemId", itemId ) );
		}
	}
}
