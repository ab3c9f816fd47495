using System.Collections;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// The series of a chart.
	/// </summary>
	public class SeriesCollection : GraphItemCollection
	{
		public Series this[int index]
		{
			get { return (Series)List[index]; }
		}

		public Series this[string name]
		{
			get { return (Series)FindByName(name); }
		}

		public int Add(Series series)
		{
			return AddItem(series);
		}

		public bool Contains(Series series)
		{
			return List.Contains(series);
		}

		public int IndexOf(Series series)
		{
			return List.IndexOf(series);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			CheckUniqueName();
		}

		/// <summary>
		/// A series changed its data: the chart is drawn again.
		/// </summary>
		internal void NotifySeriesChanged(Series series)
		{
			((IGraphItem)this).IsDirty = true;
		}

		/// <summary>
		/// Gives every series without a name, or with a name an earlier series has, a name of
		/// its own ("Series1", "Series2", ...).
		/// </summary>
		internal void CheckUniqueName()
		{
			Hashtable names = new Hashtable();
			foreach (Series series in List)
			{
				if (series.Name != null && series.Name.Length != 0 && !names.ContainsKey(series.Name))
				{
					names[series.Name] = series;
					continue;
				}
				int number = 1;
				while (names.ContainsKey("Series" + number))
					number++;
				series.Name = "Series" + number;
				names[series.Name] = series;
			}
		}

		/// <summary>
		/// Makes every bound series (or only those on the given axis) fetch its data again; a series
		/// of points keeps them.
		/// </summary>
		internal void ResetAllAxes(AxisBase axis)
		{
			foreach (Series series in List)
			{
				if (axis == null || series.AxisX == axis || series.AxisY == axis)
					series.MarkForRefresh(false);
			}
			((IGraphItem)this).IsDirty = true;
		}
	}
}
