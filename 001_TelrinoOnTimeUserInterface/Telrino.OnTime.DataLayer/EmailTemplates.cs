using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The e-mail templates of the database (table EmailTemplates), one per template type,
	/// recipient kind, item kind and event.
	/// </summary>
	public class EmailTemplates
	{
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT EmailTemplateId, EmailTemplateType, UserType, ItemType, EmailTemplateDetailType, EmailFrom, EmailSubject, EmailBody, MessageType, EmailFields FROM EmailTemplates ORDER BY EmailTemplateId" );
		}

		/// <summary>
		/// Stores what can be edited of a template: sender, subject, body, format and fields.
		/// </summary>
		public void Save( EmailTemplate template )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE EmailTemplates SET EmailFrom = @from, EmailSubject = @subject, EmailBody = @body, MessageType = @messageType, EmailFields = @fields WHERE EmailTemplateId = @id",
				new MySqlParameter( "@from", template.EmailFrom ),
				new MySqlParameter( "@subject", template.EmailSubject ),
				new MySqlParameter( "@body", template.EmailBody ),
				new MySqlParameter( "@messageType", ( int )template.MessageType ),
				new MySqlParameter( "@fields", template.GetEmailFieldIds() ),
				new MySqlParameter( "@id", template.EmailTemplateId ) );
		}
	}
}
