using System;
using System.Data;
using System.IO;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A file attached to an item or e-mail (a row of table Attachments), with its bytes.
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
	/// The files attached to items, e-mails and projects (table Attachments).
	/// </summary>
	public class Attachments
	{
		private const string Columns = "AttachmentId, SourceType, ItemId, FileName, Description, OCTET_LENGTH(FileData) AS FileSize, UserId, CreatedDateTime";

		/// <summary>
		/// The attachments of the item, newest last, without their bytes (FileSize is their length).
		/// </summary>
		public DataSet GetByItem( AttachmentSourceTypes sourceType, int itemId )
		{
			return GetAttachments( 0, sourceType, itemId );
		}

		/// <summary>
		/// The attachments of an e-mail, or, for e-mail id 0, of an item (as GetByItem).
		/// </summary>
		public DataSet GetAttachments( int emailMessageId, AttachmentSourceTypes sourceType, int sourceId )
		{
			return emailMessageId > 0 ?
				SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM Attachments WHERE EmailMessageId = @id ORDER BY AttachmentId", new MySqlParameter( "@id", emailMessageId ) ) :
				SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM Attachments WHERE EmailMessageId = 0 AND SourceType = @type AND ItemId = @id ORDER BY AttachmentId",
					new MySqlParameter( "@type", ( int )sourceType ), new MySqlParameter( "@id", sourceId ) );
		}

		/// <summary>
		/// The attachment's FileName and FileData, or null when there is none with the id.
		/// </summary>
		public DataRow GetAttachment( int attachmentId )
		{
			DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT AttachmentId, FileName, FileData FROM Attachments WHERE AttachmentId = @id", new MySqlParameter( "@id", attachmentId ) );
			return ds.Tables[0].Rows.Count == 0 ? null : ds.Tables[0].Rows[0];
		}

		public static int CountByItem( AttachmentSourceTypes sourceType, int itemId )
		{
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT COUNT(*) FROM Attachments WHERE SourceType = @type AND ItemId = @itemId",
				new MySqlParameter( "@type", ( int )sourceType ), new MySqlParameter( "@itemId", itemId ) ) );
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

		/// <summary>
		/// Stores the file with its name (without the folder) and description; the new id.
		/// </summary>
		public int AddAttachment( AttachmentSourceTypes sourceType, int sourceId, string path, string description, int userId )
		{
			Attachment attachment = new Attachment { SourceType = sourceType, ItemId = sourceId, FileName = Path.GetFileName( path ), Description = description ?? string.Empty, FileData = File.ReadAllBytes( path ), UserId = userId };
			AddAttachment( attachment );
			return attachment.AttachmentId;
		}
	}
}
