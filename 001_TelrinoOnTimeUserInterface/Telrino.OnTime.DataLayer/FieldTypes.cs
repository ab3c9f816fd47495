namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The kinds of field in column FieldType of table Fields; a custom field's CustomFieldTypes
	/// number is the FieldTypes number of its kind (a Yes/No field: 6).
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
