/*
 * Shows an item inside this window by embedding the form that BaseAddEditItemForm.GetViewItemForm
 * builds for it, made read-only. Setting OnTimeItem changes the title and, once the handle exists,
 * rebuilds the embedded form; before that, OnLoad does it. The arrow buttons step through
 * VisibleItemIds, load the neighbouring item by id and assign it to OnTimeItem.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Shows an item read-only: its fields as the edit form of its kind lays them out, with
	/// Previous and Next through the items visible in the list.
	/// </summary>
	public class ViewItemForm : Form
	{
		private readonly Panel _itemPanel = new Panel { Name = "itemPanel", Dock = DockStyle.Fill };
		private readonly Button _previousButton = new Button { Text = "<", Dock = DockStyle.Left, Width = 40 };
		private readonly Button _nextButton = new Button { Text = ">", Dock = DockStyle.Right, Width = 40 };
		private OnTimeItem _item;
		private BaseAddEditItemForm _itemForm;

		public event EventHandler<VoteUpdatedEventArgs> ItemVoteUpdated;

		public ViewItemForm()
		{
			ClientSize = new System.Drawing.Size( 480, 400 );
			Panel panel = new Panel { Dock = DockStyle.Bottom, Height = 30 };
			panel.Controls.Add( _previousButton );
			panel.Controls.Add( _nextButton );
			Controls.Add( _itemPanel );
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
				// The value must not be null, because the title reads its type, id and name.
				Text = string.Format( "{0} {1}: {2}", GlobalSettings.Get().GetItemReplacementString( value.ItemType, false ), value.ItemId, value.Name );
				if( IsHandleCreated ) ShowItem();
			}
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			if( _item != null ) ShowItem();
		}

		/// <summary>
		/// The item's edit form, inside this one: its values shown, nothing to change or save.
		/// </summary>
		private void ShowItem()
		{
			// Each item gets a fresh form; the previous one is disposed first.
			if( _itemForm != null ) _itemForm.Dispose();
			_itemForm = BaseAddEditItemForm.GetViewItemForm( _item );
			// A form must stop being top-level before it can be placed inside another control.
			_itemForm.TopLevel = false;
			_itemForm.FormBorderStyle = FormBorderStyle.None;
			_itemForm.Dock = DockStyle.Fill;
			_itemPanel.Controls.Add( _itemForm );
			_itemForm.Show();
			SetReadOnly( _itemForm );
		}

		/// <summary>
		/// Walks the control tree: text boxes become read-only, buttons are hidden, and combo
		/// boxes, check boxes, date pickers and up-down boxes are disabled. Only other controls,
		/// such as panels, are searched for children.
		/// </summary>
		private static void SetReadOnly( Control control )
		{
			foreach( Control child in control.Controls )
			{
				if( child is TextBoxBase ) ( ( TextBoxBase )child ).ReadOnly = true;
				else if( child is Button ) child.Visible = false;
				else if( child is ComboBox || child is CheckBox || child is DateTimePicker || child is UpDownBase ) child.Enabled = false;
				else SetReadOnly( child );
			}
		}

		private void Move( int step )
		{
			if( VisibleItemIds == null || _item == null ) return;
			// An item missing from the list makes IndexOf return -1, so Next jumps to the first
			// visible item and Previous does nothing; at either end the step is ignored.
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
