namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// The WallRange items of a chart, by index or by name.
	/// </summary>
	public class WallRangesCollection : GraphItemCollection
	{
		public WallRange this[int index]
		{
			get { return (WallRange)List[index]; }
		}

		public WallRange this[string name]
		{
			get { return (WallRange)FindByName(name); }
		}

		public int Add(WallRange item)
		{
			return AddItem(item);
		}

		public bool Contains(WallRange item)
		{
			return List.Contains(item);
		}

		public int IndexOf(WallRange item)
		{
			return List.IndexOf(item);
		}
	}
}
