namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// The AxisBase items of a chart, by index or by name.
	/// </summary>
	public class AxesCollection : GraphItemCollection
	{
		public AxesCollection()
		{
		}

		public AxesCollection(bool attachItems) : base(attachItems)
		{
		}

		public AxisBase this[int index]
		{
			get { return (AxisBase)List[index]; }
		}

		public AxisBase this[string name]
		{
			get { return (AxisBase)FindByName(name); }
		}

		public int Add(AxisBase item)
		{
			return AddItem(item);
		}

		public bool Contains(AxisBase item)
		{
			return List.Contains(item);
		}

		public int IndexOf(AxisBase item)
		{
			return List.IndexOf(item);
		}
	}
}
