/*
 * Typed CollectionBase that holds an axis's child axes, which ChartAxis fills on construction and
 * walks when preparing, measuring and drawing.
 */
using System.Collections;

namespace Charting2
{
	internal class ChartAxisCollection : CollectionBase
	{
		// Methods (4)
		public int Add(ChartAxis anObject) { return base.List.Add(anObject); }
		public void Remove(ChartAxis anObject) { base.List.Remove(anObject); }
		public ChartAxis Get(int index) { return (ChartAxis) base.List[index]; }
		public int IndexOf(ChartAxis value) { return base.List.IndexOf(value); }
	}
}
