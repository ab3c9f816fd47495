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
