namespace Telrino.OnTime.DataLayer
{
	public class PickListValue
	{
		public int PickListValueId { get; set; }
		public int PickListId { get; set; }
		public int ParentPickListValueId { get; set; }
		public int DisplayOrder { get; set; }
		public string Value;
	}
}
