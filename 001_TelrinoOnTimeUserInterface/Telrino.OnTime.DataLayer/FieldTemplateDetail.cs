namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// One field that a field template shows.
	/// </summary>
	public class FieldTemplateDetail
	{
		public int FieldTemplateDetailId { get; internal set; }
		public int FieldTemplateId { get; set; }
		public int FieldId { get; set; }
	}
}
