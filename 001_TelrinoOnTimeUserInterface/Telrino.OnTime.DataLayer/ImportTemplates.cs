/*
 * Loads, stores and deletes saved import templates; each one has a name, a TemplateTypes value
 * stored as an int, and its body kept as XML text.
 */
using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The saved import templates (table ImportTemplates).
	/// </summary>
	public class ImportTemplates
	{
		public DataSet GetAllDataSet()
		{
			// The list leaves out TemplateXml, which only GetByImportTemplateId reads.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ImportTemplateId, Name, TemplateType FROM ImportTemplates ORDER BY Name, ImportTemplateId" );
		}

		/// <summary>
		/// The template with the id, or null when there is none.
		/// </summary>
		public ImportTemplate GetByImportTemplateId( int importTemplateId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ImportTemplateId, Name, TemplateType, TemplateXml FROM ImportTemplates WHERE ImportTemplateId = @id", new MySqlParameter( "@id", importTemplateId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				ImportTemplate template = new ImportTemplate();
				template.ImportTemplateId = ( int )row["ImportTemplateId"];
				template.Name = ( string )row["Name"];
				// The int column is cast to the enum as it stands.
				template.TemplateType = ( TemplateTypes )( int )row["TemplateType"];
				template.TemplateXml = ( string )row["TemplateXml"];
				return template;
			}
		}

		/// <summary>
		/// Stores a new template and gives it its id.
		/// </summary>
		public void AddImportTemplate( ImportTemplate template )
		{
			// The INSERT and LAST_INSERT_ID run in one batch, so the id read back is this row's.
			template.ImportTemplateId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO ImportTemplates (Name, TemplateType, TemplateXml) VALUES (@name, @type, @xml); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@name", template.Name ), new MySqlParameter( "@type", ( int )template.TemplateType ), new MySqlParameter( "@xml", template.TemplateXml ) ) );
		}

		public void UpdateImportTemplate( ImportTemplate template )
		{
			// Overwrites name, type and XML together; the id only selects the row.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE ImportTemplates SET Name = @name, TemplateType = @type, TemplateXml = @xml WHERE ImportTemplateId = @id",
				new MySqlParameter( "@name", template.Name ), new MySqlParameter( "@type", ( int )template.TemplateType ), new MySqlParameter( "@xml", template.TemplateXml ),
				new MySqlParameter( "@id", template.ImportTemplateId ) );
		}

		public void Delete( int importTemplateId )
		{
			// Removes only the template row.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM ImportTemplates WHERE ImportTemplateId = @id", new MySqlParameter( "@id", importTemplateId ) );
		}
	}
}
