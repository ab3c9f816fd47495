using System.Collections;
using System.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A named set of the fields that items of one kind show (its details).
	/// </summary>
	public class FieldTemplate
	{
		public int FieldTemplateId { get; internal set; }
		public ItemTypes ItemType { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }

		public static FieldTemplate FromDataRow( DataRow row )
		{
			FieldTemplate fieldTemplate = new FieldTemplate();
			fieldTemplate.FieldTemplateId = ( int )row["FieldTemplateId"];
			fieldTemplate.ItemType = ( ItemTypes )( int )row["ItemType"];
			fieldTemplate.Name = ( string )row["Name"];
			fieldTemplate.Description = row["Description"] as string;
			return fieldTemplate;
		}

		/// <summary>
		/// An unsaved template with the same item type, name and description.
		/// </summary>
		public FieldTemplate Copy()
		{
			FieldTemplate copy = new FieldTemplate();
			copy.ItemType = ItemType;
			copy.Name = Name;
			copy.Description = Description;
			return copy;
		}

		/// <summary>
		/// Unsaved copies of the stored details of this template (FieldTemplateDetail items).
		/// </summary>
		public ArrayList CopyDetails()
		{
			ArrayList details = new ArrayList();
			using( DataSet ds = new FieldTemplateDetails().GetByFieldTemplateId( FieldTemplateId ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					FieldTemplateDetail detail = new FieldTemplateDetail();
					detail.FieldTemplateId = FieldTemplateId;
					detail.FieldId = ( int )row["FieldId"];
					details.Add( detail );
				}
			}
			return details;
		}
	}
}
