using System;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Tells the main tabs that an item was saved.
	/// </summary>
	public class ItemUpdatedEventArgs : EventArgs
	{
	}
}
