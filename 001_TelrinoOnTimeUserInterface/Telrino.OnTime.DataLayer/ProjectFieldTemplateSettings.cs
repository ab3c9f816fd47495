using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The field template (0: none) that items of one kind use in a project under a product.
	/// </summary>
	public class ProjectFieldTemplateSettings
	{
		public int ProjectId { get; set; }
		public ItemTypes ItemType { get; set; }
		public ValidProducts Product { get; set; }
		public int FieldTemplateId { get; set; }
	}
}
