using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Shows an item read-only: its name, project, status and detail text, with Previous and Next
	/// through the items visible in the list.
	/// </summary>
	public class ViewItemForm : Form
	{
		private readonly TextBox _textBox = new TextBox { Name = "itemTextBox", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
		private readonly Button _previousButton = new Button { Text = "<", Dock = DockStyle.Left, Width = 40 };
		private readonly Button _nextButton = new Button { Text = ">", Dock = DockStyle.Right, Width = 40 };
		private OnTimeItem _item;

		public event EventHandler<VoteUpdatedEventArgs> ItemVoteUpdated;

		public ViewItemForm()
		{
			ClientSize = new System.Drawing.Size( 500, 360 );
			Panel panel = new Panel { Dock = DockStyle.Bottom, Height = 30 };
			panel.Controls.Add( _previousButton );
			panel.Controls.Add( _nextButton );
			Controls.Add( _textBox );
			Controls.Add( panel );
			_previousButton.Click += delegate { Move( -1 ); };
			_nextButton.Click += delegate { Move( 1 ); };
		}

		public ItemTypes ItemType { get; set; }
		public List<int> VisibleItemIds { get; set; }

		public OnTimeItem OnTimeItem
		{
			get { return _item; }
			set
			{
				_item = value;
				Text = string.Format( "{0} {1}: {2}", GlobalSettings.Get().GetItemReplacementString( value.ItemType, false ), value.ItemId, value.Name );
				_textBox.Text = value.Name + Environment.NewLine + Environment.NewLine + Telrino.Common.Utilities.TextHelper.ConvertHtmlToText( value.Description );
			}
		}

		private void Move( int step )
		{
			if( VisibleItemIds == null || _item == null ) return;
			int index = VisibleItemIds.IndexOf( _item.ItemId ) + step;
			if( index < 0 || index >= VisibleItemIds.Count ) return;
			OnTimeItem item = OnTimeItems.GetOnTimeItems( _item.ItemType ).GetByItemId( VisibleItemIds[index] );
			if( item != null ) OnTimeItem = item;
		}

		protected void OnItemVoteUpdated( VoteUpdatedEventArgs ea )
		{
			if( ItemVoteUpdated != null ) ItemVoteUpdated( this, ea );
		}
	}
}
