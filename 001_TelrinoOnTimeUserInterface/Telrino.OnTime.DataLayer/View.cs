namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A view of an item list saved by a user (a row of table Views), known by its name.
	/// </summary>
	public class View
	{
		public int ViewId { get; set; }
		public string Name { get; set; }
	}
}
