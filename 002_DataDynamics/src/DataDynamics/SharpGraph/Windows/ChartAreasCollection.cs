namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// The ChartArea items of a chart, by index or by name.
	/// </summary>
	public class ChartAreasCollection : GraphItemCollection
	{
		public ChartArea this[int index]
		{
			get { return (ChartArea)List[index]; }
		}

		public ChartArea this[string name]
		{
			get { return (ChartArea)FindByName(name); }
		}

		public int Add(ChartArea item)
		{
			return AddItem(item);
		}

		public bool Contains(ChartArea item)
		{
			return List.Contains(item);
		}

		public int IndexOf(ChartArea item)
		{
			return List.IndexOf(item);
		}
	}
}
