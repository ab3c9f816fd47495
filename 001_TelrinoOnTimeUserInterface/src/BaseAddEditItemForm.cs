using System;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The base of the item editing forms; ItemUpdated tells the main tabs that an item was saved.
	/// </summary>
	public class BaseAddEditItemForm : Form
	{
		public static event EventHandler<ItemUpdatedEventArgs> ItemUpdated;

		/// <summary>
		/// The item edited; whether all its fields may be changed, or only its workflow step; the
		/// project and workflow step it starts with.
		/// </summary>
		public Telrino.OnTime.DataLayer.Items.ItemTypes ItemType { get; set; }
		public int ItemId { get; set; }
		public bool FullEdit { get; set; }
		public int DefaultProjectId { get; set; }
		public int DefaultWorkflowStepId { get; set; }

		/// <summary>
		/// The form open on the item, or null.
		/// </summary>
		public static BaseAddEditItemForm GetSyncedItemForm( Telrino.OnTime.DataLayer.Items.ItemTypes itemType, int itemId )
		{
			foreach( Form form in Application.OpenForms )
			{
				BaseAddEditItemForm itemForm = form as BaseAddEditItemForm;
				if( itemForm != null && itemForm.ItemType == itemType && itemForm.ItemId == itemId )
				{
					return itemForm;
				}
			}
			return null;
		}

		public static BaseAddEditItemForm GetEditItemForm( Telrino.OnTime.DataLayer.Items.ItemTypes itemType, int itemId )
		{
			return new ItemEditForm { ItemType = itemType, ItemId = itemId };
		}

		protected static void OnItemUpdated( object sender, ItemUpdatedEventArgs ea )
		{
			EventHandler<ItemUpdatedEventArgs> handler = ItemUpdated;
			if( handler != null )
			{
				handler( sender, ea );
			}
		}
	}
}
