namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The kinds of field in column FieldType of table Fields. Custom fields store the numbers of
	/// CustomFieldTypes (1 to 6); the kinds of the built-in fields come after them.
	/// </summary>
	public enum FieldTypes
	{
		BigText = 7,
		File = 8,
		Image = 9,
		Text = 0,
		Number = 1,
		Date = 2,
		Selection = 3,
		Hyperlink = 4,
		Boolean = 5
	}
}
