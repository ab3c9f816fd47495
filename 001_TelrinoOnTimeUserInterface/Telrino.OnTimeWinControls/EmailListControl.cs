using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The e-mails sent from an item (table ItemEmails): to whom, subject, when.
	/// </summary>
	public class EmailListControl : UserControl
	{
		private readonly ListView _listView = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };

		public EmailListControl()
		{
			_listView.Columns.Add( "To", 160 );
			_listView.Columns.Add( "Subject", 240 );
			_listView.Columns.Add( "Sent", 140 );
			Controls.Add( _listView );
		}

		public User CurrentUser { get; set; }

		public void RefreshEmailList( int itemId, ItemTypes itemType, int projectId, User user )
		{
			_listView.Items.Clear();
			if( itemId <= 0 ) return;
			using( DataSet ds = new ItemEmails().GetByItem( itemType, itemId ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					_listView.Items.Add( new ListViewItem( new[] { row["EmailTo"].ToString(), row["Subject"].ToString(), row["SentDateTime"].ToString() } ) );
				}
			}
		}
	}
}
