namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// The Title items of a chart, by index or by name.
	/// </summary>
	public class TitlesCollection : GraphItemCollection
	{
		public Title this[int index]
		{
			get { return (Title)List[index]; }
		}

		public Title this[string name]
		{
			get { return (Title)FindByName(name); }
		}

		public int Add(Title item)
		{
			return AddItem(item);
		}

		public bool Contains(Title item)
		{
			return List.Contains(item);
		}

		public int IndexOf(Title item)
		{
			return List.IndexOf(item);
		}
	}
}
