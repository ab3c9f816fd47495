namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A saved import template (a row of table ImportTemplates): the field mappings of one kind of
	/// item as FieldMappings.Serialize writes them.
	/// </summary>
	public class ImportTemplate
	{
		public int ImportTemplateId { get; set; }
		public string Name { get; set; }
		public TemplateTypes TemplateType { get; set; }
		public string TemplateXml { get; set; }
	}
}
