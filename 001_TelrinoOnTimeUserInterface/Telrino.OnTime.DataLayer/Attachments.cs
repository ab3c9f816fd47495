using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A file attached to an item, e-mail or wiki page (a row of table Attachments), with its bytes.
	/// </summary>
	public class Attachment
	{
		public int AttachmentId { get; set; }
		public AttachmentSourceTypes SourceType { get; set; }
		public int ItemId { get; set; }
		public string FileName { get; set; }
		public string Description { get; set; } = string.Empty;
		public byte[] FileData { get; set; }
		public int UserId { get; set; }
		public DateTime CreatedDateTime { get; set; }
	}

	/// <summary>
	/// The attachments (table Attachments).
	/// </summary>
	public class Attachments
	{
		private const string Columns = "AttachmentId, SourceType, ItemId, FileName, Description, OCTET_LENGTH(FileData) AS FileSize, UserId, CreatedDateTime";

		/// <summary>
		/// The attachments of the item, newest last, without their bytes (FileSize is their length).
		/// </summary>
		public DataSet GetByItem( AttachmentSourceTypes sourceType, int itemId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM Attachments WHERE SourceType = @type AND ItemId = @itemId ORDER BY AttachmentId",
				new MySqlParameter( "@type", ( int )sourceType ), new MySqlParameter( "@itemId", itemId ) );
		}

		public static int CountByItem( AttachmentSourceTypes sourceType, int itemId )
		{
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COUNT(*) FROM Attachments WHERE SourceType = @type AND ItemId = @itemId",
				new MySqlParameter( "@type", ( int )sourceType ), new MySqlParameter( "@itemId", itemId ) ) );
		}

		/// <summary>
		/// The attachment with its bytes, or null when there is none.
		/// </summary>
		public Attachment GetByAttachmentId( int attachmentId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT AttachmentId, SourceType, ItemId, FileName, Description, FileData, UserId, CreatedDateTime FROM Attachments WHERE AttachmentId = @id", new MySqlParameter( "@id", attachmentId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 ) return null;
				DataRow row = ds.Tables[0].Rows[0];
				return new Attachment { AttachmentId = attachmentId, SourceType = ( AttachmentSourceTypes )( int )row["SourceType"], ItemId = ( int )row["ItemId"], FileName = ( string )row["FileName"],
					Description = ( string )row["Description"], FileData = ( byte[] )row["FileData"], UserId = ( int )row["UserId"], CreatedDateTime = ( DateTime )row["CreatedDateTime"] };
			}
		}

		/// <summary>
		/// Stores a new attachment and gives it its id.
		/// </summary>
		public void AddAttachment( Attachment attachment )
		{
			attachment.CreatedDateTime = DateTime.Now;
			attachment.AttachmentId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO Attachments (SourceType, ItemId, FileName, Description, FileData, UserId, CreatedDateTime) VALUES (@type, @itemId, @name, @description, @data, @userId, @created); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@type", ( int )attachment.SourceType ), new MySqlParameter( "@itemId", attachment.ItemId ), new MySqlParameter( "@name", attachment.FileName ),
				new MySqlParameter( "@description", attachment.Description ?? string.Empty ), new MySqlParameter( "@data", attachment.FileData ), new MySqlParameter( "@userId", attachment.UserId ),
				new MySqlParameter( "@created", attachment.CreatedDateTime ) ) );
		}

		public void Delete( int attachmentId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM Attachments WHERE AttachmentId = @id", new MySqlParameter( "@id", attachmentId ) );
		}
	}
}
