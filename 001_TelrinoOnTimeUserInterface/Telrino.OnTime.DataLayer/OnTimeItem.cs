using System.Collections.Generic;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// An item (a defect, feature, task or incident) of a project; a subitem names its parent item
	/// (ParentId, 0: none).
	/// </summary>
	public class OnTimeItem
	{
		public int ItemId { get; set; }
		public ItemTypes ItemType { get; internal set; }
		public int ProjectId { get; internal set; }
		public string Name { get; internal set; }
		public int ParentId { get; internal set; }
		public SubitemTypes SubitemType { get; internal set; }

		/// <summary>
		/// The number users know the item by.
		/// </summary>
		public virtual string ItemNumber
		{
			get { return ItemId.ToString(); }
		}

		/// <summary>
		/// The subitems of the item that the permissions reach (all of them when null).
		/// </summary>
		public List<OnTimeItem> GetSubItems( SecurityRolePermissions permissions )
		{
			return OnTimeItems.GetOnTimeItems( ItemType ).GetSubItems( ItemId, permissions );
		}
	}
}
