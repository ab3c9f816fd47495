namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// An item known by its id and, for incidents, by the number it is shown by.
	/// </summary>
	public struct ItemIdHelper
	{
		public ItemIdHelper( int itemId ) : this( itemId, null )
		{
		}

		public ItemIdHelper( int itemId, string itemNumber ) : this()
		{
			ItemId = itemId;
			ItemNumber = itemNumber;
		}

		public int ItemId { get; private set; }
		public string ItemNumber { get; private set; }

		public override string ToString()
		{
			return string.IsNullOrEmpty( ItemNumber ) ? ItemId.ToString() : ItemNumber;
		}
	}
}
