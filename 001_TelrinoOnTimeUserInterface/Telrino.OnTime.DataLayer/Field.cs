namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A field of a record type (a row of table Fields).
	/// </summary>
	public class Field
	{
		public int FieldId { get; set; }
		public string TableFieldName { get; set; }
		public FieldTypes FieldType { get; set; }
	}
}
