namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A canned reply (a row of table ResponseTemplates): its name and the text it inserts.
	/// </summary>
	public class ResponseTemplate
	{
		public int ResponseTemplateId { get; set; }
		public string Name { get; set; }
		public string Text { get; set; }
	}
}
