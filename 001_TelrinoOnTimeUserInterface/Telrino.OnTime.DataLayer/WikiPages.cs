using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The wiki pages of the projects (table WikiPages) and the versions they were stored in
	/// (table WikiPageHistory).
	/// </summary>
	public class WikiPages
	{
		/// <summary>
		/// Every version of the project's pages (those deleted too): one table keyed by
		/// WikiPageHistoryId, with the name of the user who stored it.
		/// </summary>
		public DataSet GetHistory( int projectId )
		{
			DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT h.WikiPageHistoryId, h.WikiPageId, h.Title, h.Body, h.AuditType, h.ChangeDateTime, h.CommentId, TRIM(CONCAT(COALESCE(u.FirstName, ''), ' ', COALESCE(u.LastName, ''))) AS UserName FROM WikiPageHistory h LEFT JOIN Users u ON u.UserId = h.UserId AND h.UserType = 0 WHERE h.ProjectId = @projectId",
				new MySqlParameter( "@projectId", projectId ) );
			ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["WikiPageHistoryId"] };
			return ds;
		}

		/// <summary>
		/// The page with the id, or null when there is none (it was deleted).
		/// </summary>
		public WikiPage GetWikiPageById( int wikiPageId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT * FROM WikiPages WHERE WikiPageId = @id", new MySqlParameter( "@id", wikiPageId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				WikiPage page = new WikiPage();
				page.WikiPageId = ( int )row["WikiPageId"];
				page.ProjectId = ( int )row["ProjectId"];
				page.Title = ( string )row["Title"];
				page.Body = ( string )row["Body"];
				page.PubliclyEditable = Convert.ToBoolean( row["PubliclyEditable"] );
				page.PubliclyViewable = Convert.ToBoolean( row["PubliclyViewable"] );
				page.CreatedById = ( int )row["CreatedById"];
				page.CreatedByType = ( UserTypes )( int )row["CreatedByType"];
				page.CreatedDateTime = ( DateTime )row["CreatedDateTime"];
				if( row["LastUpdatedById"] != DBNull.Value )
				{
					page.LastUpdatedById = ( int )row["LastUpdatedById"];
					page.LastUpdatedByType = ( UserTypes )( int )row["LastUpdatedByType"];
					page.LastUpdatedDateTime = ( DateTime )row["LastUpdatedDateTime"];
				}
				return page;
			}
		}

		/// <summary>
		/// Stores the page, as an update of the stored page (update) or as a new page, and
		/// records the version in its history with the comment given (null: none). attachments:
		/// files to attach to the page; the wiki history hands none.
		/// </summary>
		public void Save( WikiPage page, User user, object attachments, Comment comment, bool update )
		{
			string connectionString = DataTools.GetConnectionString();
			MySqlParameter[] parameters = new MySqlParameter[]
			{
				new MySqlParameter( "@id", page.WikiPageId ),
				new MySqlParameter( "@projectId", page.ProjectId ),
				new MySqlParameter( "@title", page.Title ),
				new MySqlParameter( "@body", page.Body ?? string.Empty ),
				new MySqlParameter( "@publiclyEditable", page.PubliclyEditable ),
				new MySqlParameter( "@publiclyViewable", page.PubliclyViewable ),
				new MySqlParameter( "@createdById", page.CreatedById ),
				new MySqlParameter( "@createdByType", ( int )page.CreatedByType ),
				new MySqlParameter( "@created", page.CreatedDateTime ),
				new MySqlParameter( "@updatedById", page.LastUpdatedById ),
				new MySqlParameter( "@updatedByType", ( int )page.LastUpdatedByType ),
				new MySqlParameter( "@updated", page.LastUpdatedDateTime ),
				new MySqlParameter( "@auditType", ( int )( update ? WikiPageHistoryType.PageUpdated : WikiPageHistoryType.PageAdded ) ),
				new MySqlParameter( "@userId", user.UserId ),
				new MySqlParameter( "@userType", ( int )( update ? page.LastUpdatedByType : page.CreatedByType ) ),
				new MySqlParameter( "@commentId", comment != null ? comment.CommentId : 0 )
			};
			if( update )
			{
				SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text,
					"UPDATE WikiPages SET Title = @title, Body = @body, PubliclyEditable = @publiclyEditable, PubliclyViewable = @publiclyViewable, LastUpdatedById = @updatedById, LastUpdatedByType = @updatedByType, LastUpdatedDateTime = @updated WHERE WikiPageId = @id",
					parameters );
			}
			else
			{
				page.WikiPageId = Convert.ToInt32( SqlHelper.ExecuteScalar( connectionString, CommandType.Text,
					"INSERT INTO WikiPages (ProjectId, Title, Body, PubliclyEditable, PubliclyViewable, CreatedById, CreatedByType, CreatedDateTime) VALUES (@projectId, @title, @body, @publiclyEditable, @publiclyViewable, @createdById, @createdByType, @created); SELECT LAST_INSERT_ID();",
					parameters ) );
				parameters[0].Value = page.WikiPageId;
			}
			SqlHelper.ExecuteNonQuery( connectionString, CommandType.Text,
				"INSERT INTO WikiPageHistory (WikiPageId, ProjectId, Title, Body, AuditType, UserId, UserType, ChangeDateTime, CommentId) VALUES (@id, @projectId, @title, @body, @auditType, @userId, @userType, NOW(6), @commentId)",
				parameters );
		}

		#region Projects tab

		/// <summary>
		/// The pages of the project (WikiPageId, Title), by title.
		/// </summary>
		public DataSet GetByProjectId( int projectId )
		{
			DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT WikiPageId, Title FROM WikiPages WHERE ProjectId = @projectId ORDER BY Title, WikiPageId",
				new MySqlParameter( "@projectId", projectId ) );
			ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["WikiPageId"] };
			return ds;
		}

		/// <summary>
		/// Deletes the page; its last version stays in the history as deleted by the user, so the
		/// history can bring it back.
		/// </summary>
		public void Delete( WikiPage page, User user )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO WikiPageHistory (WikiPageId, ProjectId, Title, Body, AuditType, UserId, UserType, ChangeDateTime) VALUES (@id, @projectId, @title, @body, @auditType, @userId, @userType, NOW(6));" +
				"DELETE FROM WikiPages WHERE WikiPageId = @id",
				new MySqlParameter( "@id", page.WikiPageId ),
				new MySqlParameter( "@projectId", page.ProjectId ),
				new MySqlParameter( "@title", page.Title ),
				new MySqlParameter( "@body", page.Body ?? string.Empty ),
				new MySqlParameter( "@auditType", ( int )WikiPageHistoryType.PageDeleted ),
				new MySqlParameter( "@userId", user.UserId ),
				new MySqlParameter( "@userType", ( object )( int )UserTypes.Standard ) );
		}

		#endregion
	}
}
