namespace Telrino.OnTime.DataLayer.Items
{
	/// <summary>
	/// What a double click on an item in a list does.
	/// </summary>
	public enum DoubleClickAction
	{
		EditItem = 0,
		ViewItem = 1
	}
}
