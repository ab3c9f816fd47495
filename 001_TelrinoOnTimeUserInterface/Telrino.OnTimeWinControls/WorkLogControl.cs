using System;
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The work logged on an item (table WorkLogs): who, when, how long and what, with the total.
	/// </summary>
	public class WorkLogControl : UserControl
	{
		private readonly ListView _listView = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };

		public event EventHandler ActualWorkTotalUpdated;

		public WorkLogControl()
		{
			_listView.Columns.Add( "User", 140 );
			_listView.Columns.Add( "Date", 140 );
			_listView.Columns.Add( "Work", 80 );
			_listView.Columns.Add( "Description", 300 );
			Controls.Add( _listView );
		}

		/// <summary>
		/// Whether changes are stored at once; the totals after a change, and which of them changed.
		/// </summary>
		public bool SaveOnUpdate { get; set; }
		public float ActualWorkTotal { get; private set; }
		public int ActualWorkUnitTypeId { get; private set; }
		public bool ActualWorkUpdated { get; private set; }
		public byte? PercentComplete { get; private set; }
		public bool PercentCompleteUpdated { get; private set; }
		public Duration RemainingEstimate { get; private set; }
		public bool RemainingEstimateUpdated { get; private set; }

		/// <summary>
		/// Shows the work logged on the item (null: none).
		/// </summary>
		public void RefreshWorkLog( OnTimeItem item )
		{
			_listView.Items.Clear();
			ActualWorkTotal = 0;
			if( item == null ) return;
			using( DataSet ds = new WorkLogs().GetByItem( item.ItemType, item.ItemId ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					_listView.Items.Add( new ListViewItem( new[] { row["UserName"].ToString(), row["WorkDateTime"].ToString(), TimeUnitTypes.FormatDuration( Convert.ToSingle( row["WorkDuration"] ), ( int )row["WorkDurationUnitTypeId"] ), row["Description"].ToString() } ) );
					ActualWorkTotal += Convert.ToSingle( row["WorkDuration"] );
					ActualWorkUnitTypeId = ( int )row["WorkDurationUnitTypeId"];
				}
			}
		}

		protected void OnActualWorkTotalUpdated()
		{
			if( ActualWorkTotalUpdated != null ) ActualWorkTotalUpdated( this, EventArgs.Empty );
		}
	}
}
