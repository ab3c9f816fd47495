/*
 * Typed list of WallLine items on CollectionBase; GetAt casts back and throws on an out-of-range
 * index.
 */
using System;
using System.Collections;

namespace Charting2
{
	internal class WallLineCollection : CollectionBase
	{
		public int Add(WallLine anObject)
		{
			return List.Add(anObject);
		}

		public void Remove(WallLine anObject)
		{
			List.Remove(anObject);
		}

		public WallLine GetAt(int index)
		{
			return (WallLine)List[index];
		}

		public int IndexOf(WallLine value)
		{
			return List.IndexOf(value);
		}
	}
}
