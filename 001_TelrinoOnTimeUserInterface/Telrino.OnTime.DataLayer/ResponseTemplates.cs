/*
 * Lists, reads, adds, updates and deletes the rows of ResponseTemplates, each call a separate
 * statement against the current connection string. The list holds only id and name; a template's
 * Text is read only when that one template is fetched by id.
 */
using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The response templates of the database (table ResponseTemplates).
	/// </summary>
	public class ResponseTemplates
	{
		public DataSet GetAllDataSet()
		{
			// Ties on Name are broken by id, so the order is the same on every read.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ResponseTemplateId, Name FROM ResponseTemplates ORDER BY Name, ResponseTemplateId" );
		}

		public ResponseTemplate GetByResponseTemplateId( int responseTemplateId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ResponseTemplateId, Name, Text FROM ResponseTemplates WHERE ResponseTemplateId = @id", new MySqlParameter( "@id", responseTemplateId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					// An id with no row gives null rather than an exception.
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				ResponseTemplate template = new ResponseTemplate();
				template.ResponseTemplateId = ( int )row["ResponseTemplateId"];
				template.Name = ( string )row["Name"];
				template.Text = ( string )row["Text"];
				return template;
			}
		}

		public int AddResponseTemplate( ResponseTemplate template )
		{
			// LAST_INSERT_ID is read in the same batch as the INSERT, so it is this template's new
			// id; the template keeps it too.
			template.ResponseTemplateId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO ResponseTemplates (Name, Text) VALUES (@name, @text); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@name", template.Name ), new MySqlParameter( "@text", template.Text ) ) );
			return template.ResponseTemplateId;
		}

		public void UpdateResponseTemplate( ResponseTemplate template )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE ResponseTemplates SET Name = @name, Text = @text WHERE ResponseTemplateId = @id",
				new MySqlParameter( "@name", template.Name ), new MySqlParameter( "@text", template.Text ), new MySqlParameter( "@id", template.ResponseTemplateId ) );
		}

		public void Delete( int responseTemplateId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM ResponseTemplates WHERE ResponseTemplateId = @id", new MySqlParameter( "@id", responseTemplateId ) );
		}
	}
}
