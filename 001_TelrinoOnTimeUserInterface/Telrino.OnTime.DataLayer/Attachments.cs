using System;
using System.Data;
using System.IO;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Files attached to projects and items (table Attachments), stored in the database.
	/// </summary>
	public class Attachments
	{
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
