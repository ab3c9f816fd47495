using System;
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The work logged on an item (table WorkLogs): who, when, how long and what, with the total.
	/// Users who may log work on the item add, edit (also by double-click) and delete entries
	/// through AddEditWorkLogForm; the item then takes the new total as its actual work, and the
	/// percent complete and remaining estimate given in the form.
	/// </summary>
	public class WorkLogControl : UserControl
	{
		private readonly ListView _listView = new ListView { Name = "workLogListView", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, HideSelection = false };
		private readonly ToolStrip _toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
		private readonly ToolStripButton _addButton = new ToolStripButton( "res_add" ) { Name = "addToolStripButton" };
		private readonly ToolStripButton _editButton = new ToolStripButton( "res_edit" ) { Name = "editToolStripButton" };
		private readonly ToolStripButton _deleteButton = new ToolStripButton( "res_delete" ) { Name = "deleteToolStripButton" };
		private OnTimeItem _item;

		public event EventHandler ActualWorkTotalUpdated;

		public WorkLogControl()
		{
			_listView.Columns.Add( "User", 140 );
			_listView.Columns.Add( "Date", 140 );
			_listView.Columns.Add( "Work", 80 );
			_listView.Columns.Add( "Description", 300 );
			_toolStrip.Items.AddRange( new ToolStripItem[] { _addButton, _editButton, _deleteButton } );
			Controls.Add( _listView );
			Controls.Add( _toolStrip );
			_addButton.Click += delegate { EditEntry( null ); };
			_editButton.Click += delegate { if( _listView.SelectedItems.Count == 1 ) EditEntry( ( DataRow )_listView.SelectedItems[0].Tag ); };
			_listView.DoubleClick += delegate { if( _editButton.Enabled && _listView.SelectedItems.Count == 1 ) EditEntry( ( DataRow )_listView.SelectedItems[0].Tag ); };
			_deleteButton.Click += delegate { DeleteEntries(); };
			_listView.SelectedIndexChanged += delegate { RefreshButtons(); };
			RefreshButtons();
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
			_item = item;
			_listView.Items.Clear();
			if( item != null )
			{
				using( DataSet ds = new WorkLogs().GetByItem( item.ItemType, item.ItemId ) )
				{
					foreach( DataRow row in ds.Tables[0].Rows )
					{
						_listView.Items.Add( new ListViewItem( new[] { row["UserName"].ToString(), row["WorkDateTime"].ToString(), TimeUnitTypes.FormatDuration( Convert.ToSingle( row["WorkDuration"] ), ( int )row["WorkDurationUnitTypeId"] ), row["Description"].ToString() } ) { Tag = row } );
					}
				}
			}
			RefreshButtons();
		}

		private void RefreshButtons()
		{
			User user = AppDomain.CurrentDomain.GetData( "CurrentUser" ) as User;
			_addButton.Enabled = _item != null && user != null && user.Permissions.HasProjectFeatureAccess( _item.ProjectId, UserSecurityCache.AddWorklogPermission( _item.ItemType ) );
			_editButton.Enabled = _addButton.Enabled && _listView.SelectedItems.Count == 1;
			_deleteButton.Enabled = _addButton.Enabled && _listView.SelectedItems.Count > 0;
		}

		/// <summary>
		/// Adds an entry for the current user (row null) or edits the entry of the row.
		/// </summary>
		private void EditEntry( DataRow row )
		{
			User user = AppDomain.CurrentDomain.GetData( "CurrentUser" ) as User;
			WorkLog workLog = new WorkLog { ItemType = _item.ItemType, ItemId = _item.ItemId, UserId = user.UserId, WorkDateTime = DateTime.Now };
			if( row != null )
			{
				workLog.WorkLogId = ( int )row["WorkLogId"];
				workLog.UserId = ( int )row["UserId"];
				workLog.WorkDateTime = ( DateTime )row["WorkDateTime"];
				workLog.WorkDuration = Convert.ToSingle( row["WorkDuration"] );
				workLog.WorkDurationUnitTypeId = ( int )row["WorkDurationUnitTypeId"];
				workLog.WorkLogTypeId = ( int )row["WorkLogTypeId"];
				workLog.Description = row["Description"].ToString();
			}
			using( AddEditWorkLogForm form = new AddEditWorkLogForm( workLog, _item.ProjectId ) )
			{
				if( form.ShowDialog( this ) != DialogResult.OK ) return;
				UpdateItem( form );
			}
		}

		private void DeleteEntries()
		{
			System.Resources.ResourceManager rm = Telrino.Common.Utilities.Utils.GetResourceManager();
			if( MessageBox.Show( this, rm.GetString( "workLog_ConfirmDeleteMessage" ), rm.GetString( "main_Message_ConfirmDelete" ), MessageBoxButtons.YesNo ) != DialogResult.Yes ) return;
			foreach( ListViewItem entry in _listView.SelectedItems )
			{
				new WorkLogs().Delete( ( int )( ( DataRow )entry.Tag )["WorkLogId"] );
			}
			UpdateItem( null );
		}

		/// <summary>
		/// After a change: the item takes the new total (and what the form set), stored at once with
		/// SaveOnUpdate, and the host is told.
		/// </summary>
		private void UpdateItem( AddEditWorkLogForm form )
		{
			OnTimeItem item = _item;
			float oldTotal = item.ActualDuration;
			int oldUnitTypeId = item.ActualUnitTypeId;
			RefreshWorkLog( item );
			item.UpdateActualTime();
			ActualWorkTotal = item.ActualDuration;
			ActualWorkUnitTypeId = item.ActualUnitTypeId;
			ActualWorkUpdated = oldTotal != ActualWorkTotal || oldUnitTypeId != ActualWorkUnitTypeId;
			PercentCompleteUpdated = form != null && form.UpdatePercentComplete;
			PercentComplete = PercentCompleteUpdated ? form.NewPercentComplete : null;
			if( PercentCompleteUpdated ) item.PercentComplete = PercentComplete.Value;
			RemainingEstimateUpdated = form != null && form.UpdateNewRemainingEstimate;
			RemainingEstimate = RemainingEstimateUpdated ? form.NewRemainingEstimate : Duration.Empty;
			if( RemainingEstimateUpdated )
			{
				item.RemainingDuration = RemainingEstimate.Time;
				item.RemainingUnitTypeId = RemainingEstimate.TimeUnitTypeId;
			}
			if( SaveOnUpdate ) OnTimeItems.GetOnTimeItems( item.ItemType ).UpdateItem( item, AuditSources.Manual, false );
			OnActualWorkTotalUpdated();
		}

		protected void OnActualWorkTotalUpdated()
		{
			if( ActualWorkTotalUpdated != null ) ActualWorkTotalUpdated( this, EventArgs.Empty );
		}
	}
}
