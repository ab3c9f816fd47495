using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The views of item lists that the users saved (table Views).
	/// </summary>
	public class Views
	{
		/// <summary>
		/// The views of every item type that the user sees: the user's own and the ones that are
		/// not private, by name.
		/// </summary>
		public DataSet GetByUserId( int userId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ViewId, UserId, ItemType, Name, Private FROM Views WHERE UserId = @userId OR Private = 0 ORDER BY Name, ViewId",
				new MySqlParameter( "@userId", userId ) );
		}

		/// <summary>
		/// The view with the id, or null when there is none.
		/// </summary>
		public View GetByViewId( int viewId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ViewId, Name, ItemType, ViewXml FROM Views WHERE ViewId = @id", new MySqlParameter( "@id", viewId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 )
				{
					return null;
				}
				View view = new View();
				view.ViewId = ( int )ds.Tables[0].Rows[0]["ViewId"];
				view.Name = ( string )ds.Tables[0].Rows[0]["Name"];
				view.ItemType = ( Items.ItemTypes )( int )ds.Tables[0].Rows[0]["ItemType"];
				view.ViewXml = ds.Tables[0].Rows[0]["ViewXml"] as string;
				return view;
			}
		}

		/// <summary>
		/// Stores the view as it stands.
		/// </summary>
		public void UpdateView( View view )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Views SET Name = @name WHERE ViewId = @id",
				new MySqlParameter( "@name", view.Name ),
				new MySqlParameter( "@id", view.ViewId ) );
		}

		public void Delete( int viewId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM Views WHERE ViewId = @id", new MySqlParameter( "@id", viewId ) );
		}
		/// <summary>
		/// The kinds of views: the ones users save of their lists.
		/// </summary>
		public enum ViewSubType
		{
			UserView = 0
		}

		/// <summary>
		/// The views of the item kind's list that the user sees (ViewId, Name, Private), by name.
		/// </summary>
		public DataSet GetByUserIdAndViewType( int userId, Items.ItemTypes viewType, ViewSubType subType )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ViewId, UserId, ItemType, Name, Private FROM Views WHERE ItemType = @type AND (UserId = @userId OR Private = 0) ORDER BY Name, ViewId",
				new MySqlParameter( "@type", ( int )viewType ), new MySqlParameter( "@userId", userId ) );
		}
	}
}
