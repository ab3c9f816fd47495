namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Provides interface for accessing data.
	/// </summary>
    public interface DataProvider
	{
		/// <summary>
		/// Gets DataProvider data items count.
		/// </summary>
		int Count
		{
			get;
		}

		/// <summary>
		/// Gets i-th element of DataProvider.
		/// </summary>
		object this[int index]
		{
			get;
		}
	}
}
