namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A field that an administrator added to one kind of record, kept in table Fields with
	/// IsCustomField set.
	/// </summary>
	public class CustomField
	{
		public int CustomFieldId { get; set; }
		public CustomRecordTypes RecordType { get; set; }
		public string FieldLabel { get; set; }
		public CustomFieldTypes FieldType { get; set; } = CustomFieldTypes.SingleLineText;
		public int StringSize { get; set; }
		public string Format { get; set; } = string.Empty;
		public int PickListId { get; set; }
		public bool IsMultiSelect { get; set; }
		public int DisplayOrder { get; set; }
	}
}
