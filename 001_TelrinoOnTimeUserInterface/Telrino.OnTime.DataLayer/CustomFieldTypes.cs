namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The types of a custom field, stored in Fields.FieldType by the numbers of FieldTypes that
	/// the item lists and the bulk edit read them by (text 0, number 1, date 2, pick list 3,
	/// boolean 5); Yes/No takes the free number 6.
	/// </summary>
	public enum CustomFieldTypes
	{
		SingleLineText = 0,
		Boolean = 5,
		YesNo = 6,
		PickList = 3,
		Date = 2,
		Currency = 1
	}
}
