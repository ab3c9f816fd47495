/*
 * Typed add, remove, get and index-of methods over CollectionBase's list for CoreItem objects;
 * GetObject casts the stored item back.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using DataDynamics.SharpGraph.Graphics;
namespace Charting2
{
	internal class ObjectCollection
		: CollectionBase
	{
		public	int	AddObject(CoreItem	anObject)
		{
			return base.List.Add(anObject);
		}

		public void	RemoveObject(CoreItem anObject)
		{
			 base.List.Remove(anObject) ;
		}

		public CoreItem GetObject(int index)
		{
			return (CoreItem)base.List[index];
		}

		public int IndexOfObject(CoreItem value)
		{
			return base.List.IndexOf(value);
		}
	}
}
