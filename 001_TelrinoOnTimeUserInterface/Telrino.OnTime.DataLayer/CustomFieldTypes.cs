namespace Telrino.OnTime.DataLayer
{
	public enum CustomFieldTypes
	{
		SingleLineText = 1,
		Boolean = 2,
		YesNo = 3,
		PickList = 4,
		Date = 5,
		Currency = 6
	}
}
