namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A list of values for pick list fields; a child list (ParentPickListId not 0) offers
	/// values that each belong under a value of its parent list.
	/// </summary>
	public class PickList
	{
		public int PickListId { get; set; }
		public int ParentPickListId { get; set; }
		public string Name;
	}
}
