using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The features that roles are granted: global ones, and project ones that apply within the
	/// projects a role may see.
	/// </summary>
	public class SecurityFeatures
	{
		/// <summary>
		/// The project features, or the global ones, with HasAccess telling whether the role is
		/// granted each.
		/// </summary>
		public DataSet GetAllWithRoleAccessInfo( int securityRoleId, bool projectFeatures )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT f.SecurityFeatureId, f.FeatureName, EXISTS (SELECT * FROM SecurityRoleFeatures rf WHERE rf.SecurityRoleId = @roleId AND rf.SecurityFeatureId = f.SecurityFeatureId) AS HasAccess FROM SecurityFeatures f WHERE f.IsProjectFeature = @projectFeatures ORDER BY f.SecurityFeatureId",
				new MySqlParameter( "@roleId", securityRoleId ),
				new MySqlParameter( "@projectFeatures", projectFeatures ) );
		}
	}
}
