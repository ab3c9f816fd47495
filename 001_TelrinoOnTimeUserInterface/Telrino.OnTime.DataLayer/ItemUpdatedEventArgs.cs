using System;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Tells the main tabs that an item was saved.
	/// </summary>
	public class ItemUpdatedEventArgs : EventArgs
	{
		/// <summary>
		/// The kind of the item saved.
		/// </summary>
		public Telrino.OnTime.DataLayer.Items.ItemTypes ItemType { get; set; }
	}
}
