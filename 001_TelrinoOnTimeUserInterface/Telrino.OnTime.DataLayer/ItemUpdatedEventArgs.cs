using System;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Tells the main tabs that an item was saved: its kind, and its id before (0: a new item)
	/// and after the save.
	/// </summary>
	public class ItemUpdatedEventArgs : EventArgs
	{
		public ItemUpdatedEventArgs()
		{
		}

		public ItemUpdatedEventArgs( ItemTypes itemType, int oldId, int newId )
		{
			ItemType = itemType;
			OldId = oldId;
			NewId = newId;
		}

		public ItemTypes ItemType { get; set; }
		public int OldId { get; private set; }
		public int NewId { get; private set; }
	}
}
