/*
 * Links fields to field templates: each detail row pairs one FieldTemplateId with one FieldId, and
 * the rows are read, added or removed per template.
 */
using System;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class FieldTemplateDetails
	{
		public DataSet GetByFieldTemplateId( int fieldTemplateId )
		{
			// Ordered by detail id, so the fields come back in the order their rows were given
			// ids.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT FieldTemplateDetailId, FieldTemplateId, FieldId FROM FieldTemplateDetails WHERE FieldTemplateId = @id ORDER BY FieldTemplateDetailId", new MySqlParameter( "@id", fieldTemplateId ) );
		}

		public void AddFieldTemplateDetail( FieldTemplateDetail detail )
		{
			// LAST_INSERT_ID in the same batch gives this row's id, which is written back onto the
			// detail.
			object id = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO FieldTemplateDetails (FieldTemplateId, FieldId) VALUES (@fieldTemplateId, @fieldId); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@fieldTemplateId", detail.FieldTemplateId ),
				new MySqlParameter( "@fieldId", detail.FieldId ) );
			detail.FieldTemplateDetailId = Convert.ToInt32( id );
		}

		public void DeleteByFieldTemplateId( int fieldTemplateId )
		{
			// Removes all of the template's field links at once.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM FieldTemplateDetails WHERE FieldTemplateId = @id", new MySqlParameter( "@id", fieldTemplateId ) );
		}
	}
}
