using System;
using System.Data;
using System.IO;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The files attached to items, e-mails and projects (table Attachments).
	/// </summary>
	public class Attachments
	{
		/// <summary>
		/// The attachments (AttachmentId, FileName) of an e-mail, or, for e-mail id 0, of an item.
		/// </summary>
		public DataSet GetAttachments( int emailMessageId, AttachmentSourceTypes sourceType, int sourceId )
		{
			return emailMessageId > 0 ?
				SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT AttachmentId, FileName FROM Attachments WHERE EmailMessageId = @id ORDER BY AttachmentId", new MySqlParameter( "@id", emailMessageId ) ) :
				SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT AttachmentId, FileName FROM Attachments WHERE EmailMessageId = 0 AND SourceType = @type AND SourceId = @id ORDER BY AttachmentId",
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

		/// <summary>
		/// Stores the file with its name (without the folder) and description; the new id.
		/// </summary>
		public int AddAttachment( AttachmentSourceTypes sourceType, int sourceId, string path, string description, int userId )
		{
			return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO Attachments (SourceType, SourceId, FileName, Description, FileData, CreatedById, CreatedDateTime) VALUES (@sourceType, @sourceId, @fileName, @description, @data, @userId, NOW()); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@sourceType", ( int )sourceType ),
				new MySqlParameter( "@sourceId", sourceId ),
				new MySqlParameter( "@fileName", Path.GetFileName( path ) ),
				new MySqlParameter( "@description", description ?? string.Empty ),
				new MySqlParameter( "@data", File.ReadAllBytes( path ) ),
				new MySqlParameter( "@userId", userId ) ) );
		}
	}
}
