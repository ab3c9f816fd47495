/*
 * Typed list of StatisticalDataSource wrappers built on CollectionBase; Add returns the new index
 * and the indexer casts stored items back to the wrapper type.
 */
using System;
using System.Collections;

namespace Charting
{
	internal class DataSourceCollection : CollectionBase
	{
		public int Add(StatisticalDataSource anObject)
		{
			return List.Add(anObject);
		}

		public void Remove(StatisticalDataSource value)
		{
			List.Remove(value);
		}

		public StatisticalDataSource this[int index]
		{
			get {return (StatisticalDataSource)List[index];}
			set {List[index] = value;}
		}


		public int IndexOf(StatisticalDataSource value)
		{
			return List.IndexOf(value);
		}
	}
}
