namespace DataDynamics.SharpGraph
{
	/// <summary>
	/// Provides interface for managing the name of object which can be addresed by name.
	/// </summary>
	public interface INamedComponent
	{
		/// <summary>
		/// Gets or sets the Name property of object.
		/// </summary>
		string Name
		{
			get;set;
		}
	}
}
