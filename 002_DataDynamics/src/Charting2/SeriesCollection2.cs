using System;
using System.Collections;

namespace Charting2
{
	/// <summary>
	/// ѕредставл€ет список сери€ой данных.
	/// </summary>
	internal class SeriesCollection2 : CollectionBase
	{
		public SeriesCollection2() : this(null)
		{
		}

		public SeriesCollection2(ChartLayer parentLayer)
		{
			this.parentLayer = parentLayer;
		}

		/// <summary>
		/// «апихивает новую сери€ в конце списка.
		/// </summary>
		/// <param name="anObject">—ери€ дл€ добавлени€.</param>
		public int Add(Series2 anObject)
		{
			return List.Add(anObject);
		}

		/// <summary>
		/// ”дал€ет указанную сери€ из списка.
		/// </summary>
		/// <param name="anObject">—ери€ дл€ удалени€.</param>
		public void Remove(Series2 anObject)
		{
			List.Remove(anObject);
		}

		/// <summary>
		/// ¬ыдает серию."гето"
		/// </summary>
		public Series2 this[int index]
		{
			get {return (Series2)List[index];}
		}

		/// <summary>
		/// ¬ыдает индекс указанной серии.
		/// </summary>
		/// <param name="value">—ери€, чей индекс отыскиваетс€.</param>
		/// <returns>»ндекс найденой серии.</returns>
		public int IndexOf(Series2 value)
		{
			return List.IndexOf(value);
		}
		private ChartLayer parentLayer = null;


		#region Overriden methods
		protected override void OnInsertComplete(int index, Object value)
		{
			base.OnInsertComplete(index, value);

			Series2	series = value as Series2;
			if(parentLayer != null && series != null)
			{
				// A series belongs to only one layer at a time, so it is taken out of its previous
				// layer's collection before being moved over.
				if(series.ParentLayer != null && (Object)series.ParentLayer != (Object)parentLayer)
					series.ParentLayer.DataSets.Remove(series);

				series.ParentLayer = parentLayer;
			}
		}

		/// <summary>
		/// The layer link is cleared only when this collection has a parent layer, which matches
		/// the rule used on insert.
		/// </summary>
		protected override void OnRemoveComplete(int index, Object value)
		{
			base.OnRemoveComplete (index, value);

			Series2	series = value as Series2;
			if(parentLayer != null && series != null)
				series.ParentLayer = null;
		}

		/// <summary>
		/// CollectionBase.Clear does not call OnRemoveComplete for each item, so the
		/// back-references have to be cleared here, before the list is emptied.
		/// </summary>
		protected override void OnClear()
		{
			foreach(Series2 series in this)
				series.ParentLayer = null;

			base.OnClear();
		}
		#endregion
	}
}
