using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class ProjectFieldTemplateSettingsHandler
	{
		/// <summary>
		/// Stores the setting, replacing the one the project had for the item kind and product.
		/// </summary>
		public void AddProjectFieldTemplateSetting( ProjectFieldTemplateSettings settings )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "REPLACE INTO ProjectFieldTemplateSettings (ProjectId, ItemType, Product, FieldTemplateId) VALUES (@projectId, @itemType, @product, @templateId)",
				new MySqlParameter( "@projectId", settings.ProjectId ),
				new MySqlParameter( "@itemType", ( int )settings.ItemType ),
				new MySqlParameter( "@product", ( int )settings.Product ),
				new MySqlParameter( "@templateId", settings.FieldTemplateId ) );
		}
	}
}
