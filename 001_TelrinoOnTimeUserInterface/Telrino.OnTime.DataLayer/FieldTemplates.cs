/*
 * Manages field templates, each tied to a record kind stored as an int in the ItemType column.
 * Lists come back as DataSets sorted for display, while a single template is mapped into a
 * FieldTemplate object. Deleting a template also removes its detail rows, the field links that
 * FieldTemplateDetails manages.
 */
using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	public class FieldTemplates
	{
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldTemplateId, ItemType, Name, Description FROM FieldTemplates ORDER BY ItemType, Name" );
		}

		/// <summary>
		/// The templates of a record type (e.g. the project fields), by name.
		/// </summary>
		public DataSet GetByItemType( FieldRecordTypes recordType )
		{
			// The FieldRecordTypes value is compared with the ItemType column as an int, and
			// FieldTemplateId orders templates that share a name.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldTemplateId, ItemType, Name, Description FROM FieldTemplates WHERE ItemType = @itemType ORDER BY Name, FieldTemplateId", new MySqlParameter( "@itemType", ( int )recordType ) );
		}

		public FieldTemplate GetByFieldTemplateId( int fieldTemplateId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldTemplateId, ItemType, Name, Description FROM FieldTemplates WHERE FieldTemplateId = @id", new MySqlParameter( "@id", fieldTemplateId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				DataRow row = ds.Tables[0].Rows[0];
				FieldTemplate fieldTemplate = new FieldTemplate();
				fieldTemplate.FieldTemplateId = ( int )row["FieldTemplateId"];
				// The same ItemType column that GetByItemType matches with a FieldRecordTypes
				// value is read here as ItemTypes.
				fieldTemplate.ItemType = ( ItemTypes )( int )row["ItemType"];
				fieldTemplate.Name = ( string )row["Name"];
				// Description may be NULL, and "as string" turns that into null; Name is cast
				// directly, so it must hold a value.
				fieldTemplate.Description = row["Description"] as string;
				return fieldTemplate;
			}
		}

		public void AddFieldTemplate( FieldTemplate fieldTemplate )
		{
			object id = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO FieldTemplates (ItemType, Name, Description) VALUES (@itemType, @name, @description); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@itemType", ( int )fieldTemplate.ItemType ),
				new MySqlParameter( "@name", fieldTemplate.Name ),
				new MySqlParameter( "@description", fieldTemplate.Description ) );
			// LAST_INSERT_ID runs in the same batch as the INSERT, so the id written back onto the
			// template is this row's.
			fieldTemplate.FieldTemplateId = Convert.ToInt32( id );
		}

		public void UpdateFieldTemplate( FieldTemplate fieldTemplate )
		{
			// Only the name and description change; the record kind a template was created with
			// stays.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE FieldTemplates SET Name = @name, Description = @description WHERE FieldTemplateId = @id",
				new MySqlParameter( "@name", fieldTemplate.Name ),
				new MySqlParameter( "@description", fieldTemplate.Description ),
				new MySqlParameter( "@id", fieldTemplate.FieldTemplateId ) );
		}

		/// <summary>
		/// Deletes the template with its details.
		/// </summary>
		public void Delete( int fieldTemplateId )
		{
			// The details are deleted first, in the same batch, so none are left for a template
			// that no longer exists.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM FieldTemplateDetails WHERE FieldTemplateId = @id; DELETE FROM FieldTemplates WHERE FieldTemplateId = @id", new MySqlParameter( "@id", fieldTemplateId ) );
		}
	}
}
