/*
 * Lists the alerts of one item in a two-column details view, name and due time, and reloads them
 * from the data layer on each refresh.
 */
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Alerts;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The alerts set on an item (table Alerts): name and when it is due.
	/// </summary>
	public class AlertsControl : UserControl
	{
		private readonly ListView _listView = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };

		public AlertsControl()
		{
			_listView.Columns.Add( "Alert", 200 );
			_listView.Columns.Add( "Due", 140 );
			Controls.Add( _listView );
		}

		public void RefreshAlertsList( int itemId, AlertItemTypes alertItemType, ItemTypes itemType, User user, int projectId )
		{
			_listView.Items.Clear();
			// Ids of 0 or less leave the list empty without a query.
			if( itemId <= 0 ) return;
			using( DataSet ds = new ItemAlerts().GetByItem( alertItemType, itemId ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					// Both cells use ToString, so a database null shows as an empty cell.
					_listView.Items.Add( new ListViewItem( new[] { row["Name"].ToString(), row["DueDateTime"].ToString() } ) );
				}
			}
		}
	}
}
