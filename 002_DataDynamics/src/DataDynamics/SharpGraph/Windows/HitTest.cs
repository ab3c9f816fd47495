/*
 * Read-only result pairing an Item with a count. It can only be built through the internal
 * constructor, because the parameterless one is private.
 */
namespace DataDynamics.SharpGraph.Windows
{
	public sealed class HitTest
	{
		private HitTest(){}
		
		internal HitTest(Item item, int itemCount)
		{
			m_item = item;
			m_itemCount = itemCount;
		}
		
		public Item Item
		{
			get {return m_item;}
		}
		
		public int ItemCount
		{
			get {return m_itemCount;}
		}
		
		private Item m_item;
		private int m_itemCount;
	}
}
