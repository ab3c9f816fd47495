using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The files attached to items and e-mails (table Attachments).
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
	}
}
