namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Texts given for the categories of an axis, in order.
	/// </summary>
	public class LabelsCollection : GraphItemCollection
	{
		public string this[int index]
		{
			get { return (string)List[index]; }
			set { List[index] = value; }
		}

		public int Add(string label)
		{
			return AddItem(label);
		}

		internal string[] GetLabels()
		{
			string[] labels = new string[Count];
			List.CopyTo(labels, 0);
			return labels;
		}
	}
}
