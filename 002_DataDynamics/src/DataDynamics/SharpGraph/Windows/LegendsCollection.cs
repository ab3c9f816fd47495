namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// The Legend items of a chart, by index or by name.
	/// </summary>
	public class LegendsCollection : GraphItemCollection
	{
		public Legend this[int index]
		{
			get { return (Legend)List[index]; }
		}

		public Legend this[string name]
		{
			get { return (Legend)FindByName(name); }
		}

		public int Add(Legend item)
		{
			return AddItem(item);
		}

		public bool Contains(Legend item)
		{
			return List.Contains(item);
		}

		public int IndexOf(Legend item)
		{
			return List.IndexOf(item);
		}
	}
}
