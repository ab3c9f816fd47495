using System;
using System.Data;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The details pane of a list: what an audit trail entry tells (item, change, by whom, when,
	/// and the changes themselves).
	/// </summary>
	public class HistoryControl : UserControl
	{
		private readonly TextBox _textBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };

		public HistoryControl()
		{
			Controls.Add( _textBox );
		}

		public void Clear()
		{
			_textBox.Clear();
		}

		public void ShowAuditTrailDetails( int auditTrailId )
		{
			DataRow row = new AuditTrails().GetByAuditTrailId( auditTrailId );
			if( row == null )
			{
				Clear();
				return;
			}
			_textBox.Text = row["ItemName"] + Environment.NewLine + Utils.GetEnumResourceString( Utils.GetResourceManager(), ( AuditTypes )( int )row["AuditType"] ) + ", " + row["ChangedBy"] + ", " + row["AuditDateTime"] +
				Environment.NewLine + Environment.NewLine + row["Details"];
		}
		/// <summary>
		/// The changes of the item (its audit trail entries), newest first.
		/// </summary>
		public void ShowItemHistory( Telrino.OnTime.DataLayer.Items.ItemTypes itemType, int itemId )
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			using( DataSet ds = new AuditTrails().GetByItem( itemType, itemId ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					text.AppendLine( Utils.GetEnumResourceString( Utils.GetResourceManager(), ( AuditTypes )( int )row["AuditType"] ) + ", " + row["ChangedBy"] + ", " + row["AuditDateTime"] );
					text.AppendLine( row["Details"].ToString() );
					text.AppendLine();
				}
			}
			_textBox.Text = text.ToString();
		}
	}
}
