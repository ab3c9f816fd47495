using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The items related to an item (table ItemRelations), with the kind of relation.
	/// </summary>
	public class RelatedItemsControl : UserControl
	{
		private readonly ListView _listView = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };

		public RelatedItemsControl()
		{
			_listView.Columns.Add( "Relation", 140 );
			_listView.Columns.Add( "Item type", 100 );
			_listView.Columns.Add( "Item", 80 );
			Controls.Add( _listView );
		}

		public User CurrentUser { get; set; }
		public int RelatedItemProjectId { get; set; }

		/// <summary>
		/// Shows the relations of the item (id 0: none).
		/// </summary>
		public void RefreshItemsList( ItemIdHelper item, ItemTypes itemType )
		{
			_listView.Items.Clear();
			if( item.ItemId <= 0 ) return;
			using( DataSet ds = new ItemRelations().GetByItem( itemType, item.ItemId ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					_listView.Items.Add( new ListViewItem( new[] { row["RelationName"].ToString(), ( ( ItemTypes )( int )row["OtherItemType"] ).ToString(), row["OtherItemId"].ToString() } ) );
				}
			}
		}
	}
}
