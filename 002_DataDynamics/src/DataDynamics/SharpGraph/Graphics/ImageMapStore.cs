using System.Collections;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// The areas drawn by mouse-aware items, in drawing order.
	/// </summary>
	internal class ImageMapStore
	{
		private ArrayList m_items = new ArrayList();

		public void AddItem(HitTestResult item)
		{
			m_items.Add(item);
		}

		public void Clear()
		{
			foreach (HitTestResult item in m_items)
			{
				if (item.Region != null)
					item.Region.Dispose();
			}
			m_items.Clear();
		}

		/// <summary>
		/// The item drawn last (topmost) at the device point, or null.
		/// </summary>
		public HitTestResult Find(int x, int y)
		{
			for (int i = m_items.Count - 1; i >= 0; i--)
			{
				HitTestResult item = (HitTestResult)m_items[i];
				if (item.Region.IsVisible(x, y))
					return item;
			}
			return null;
		}
	}
}
