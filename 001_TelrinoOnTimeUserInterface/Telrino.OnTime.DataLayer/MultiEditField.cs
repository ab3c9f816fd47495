namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A field items can be edited in bulk by: its name and the item columns it sets.
	/// </summary>
	public class MultiEditField
	{
		public string Name { get; private set; }
		public string[] TableFieldNames { get; private set; }

		public MultiEditField( string name, params string[] tableFieldNames )
		{
			Name = name;
			TableFieldNames = tableFieldNames;
		}
	}
}
