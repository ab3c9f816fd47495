namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Where an item stands among subitems: on its own, the parent of subitems, or a subitem.
	/// </summary>
	public enum SubitemTypes
	{
		None = 0,
		Parent = 1,
		SubItem = 2
	}
}
