/*
 * Builds a chart legend. Prepare collects entries from each visible, labelled series whose layer
 * has ShowInLegend set, using that layer's renderer. It then appends one LegendItemView per custom
 * item and prepares every entry with the legend's TextFormat. Finally it calls createLayout to
 * spread the entries over column elements, and only then lets the base class prepare itself.
 */
using System;
using System.Collections;

using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Shapes;

namespace Charting2
{
/// <summary>
/// コンポーネントを組み合わせて LegendBox を作る
/// </summary>
    internal class Legend2 : ChartElement
    {
		/// <summary>
		/// Constructor for the <see cref="Legend2"/> class.
		/// </summary>
		public Legend2() : base()
		{
		}

		private SeriesAppearanceCollection customItems = null;

		private System.Collections.ArrayList legendItems = null;

		private SeriesCollection2 seriesList = null;

		private int columnCount = 1;

		private int maxItemsPerColumn = 0;

		private System.Boolean interleaved = false;

		public int Columns
		{
			get
			{
				return columnCount;
			}
			set
			{
				// Zero or negative values are stored as 0, which makes createLayout derive the
				// column count from ItemsPerColumn instead.
				columnCount = value > 0 ? value : 0;
			}
		}

		public int ItemsPerColumn
		{
			get
			{
				return maxItemsPerColumn;
			}
			set
			{
				// 0 means no per-column limit; with Columns also 0 the legend falls back to a
				// single column.
				maxItemsPerColumn = value > 0 ? value : 0;
			}
		}

		public SeriesAppearanceCollection CustomItems
		{
			get
			{
				return customItems;
			}
			set
			{
				customItems = value;
			}
		}

		///<remarks>
		///	SeriesView collection
		///</remarks>
		public SeriesCollection2 Series
		{
			get
			{
				if (seriesList == null)
					seriesList = new SeriesCollection2();

				return seriesList;
			}
		}

		public System.Boolean Interleaved
		{
			get
			{//	縦に並べる場合（デフォルト）	true: 横に並べる
				return interleaved;
			}
			set
			{
				interleaved = value;
			}
		}

		public override float ExpandsHeight
		{
			get
			{
				// An interleaved legend grows only across and a non-interleaved one only down.
				if (Interleaved) return 0;
				return 1;
			}
		}

		public override float ExpandsWidth
		{
			get
			{
				if (Interleaved) return 1;
				return 0;
			}
		}

		public override void Prepare(Device device)
		{
			if (legendItems != null)
			{
				legendItems.Clear();
			}
			else
			{
				// Created once and reused afterwards; clearing it first keeps a second Prepare
				// from adding the same entries twice.
				legendItems = new System.Collections.ArrayList(Series.Count);
			}

			foreach (Series2 sv in Series)
			{
				if (sv.IsVisible && sv.ParentLayer != null && sv.ParentLayer.ShowInLegend && sv.LabelVisible)
				{
					LegendEntry2[] items = sv.ParentLayer.Renderer.CreateLegendItems(sv);
					
					if (items != null)
					{
						foreach( LegendEntry2 aItem in items)
						{
							legendItems.Add(aItem);
						}
					}
				}
			}

			if (customItems != null)
			{
				foreach (SeriesAppearance li in customItems)
				{
					legendItems.Add(new LegendItemView(li));
				}
			}

			foreach (LegendEntry2 li in legendItems)
			{
				li.TextFormat = TextFormat;
				li.Prepare(device);
			}

			//  レイアウト
			createLayout();

			base.Prepare(device);
		}

		///<summary>
		///	レイアウト
		///</summary>
		private void createLayout()
		{
			// A fresh horizontal container replaces the previous one on every pass, so with no
			// entries the legend is left with an empty layout.
			Container = new LegendLayout(LegendLayout.LegendOrientation.Horizontal);

			if (legendItems.Count == 0) return;

			int rows = 0;
			// Column count is Columns when set. Otherwise it is enough columns to hold
			// ItemsPerColumn each: 7 entries at 3 per column gives ceil(7/3) = 3. With neither
			// set, there is one column.
			if (columnCount == 0)
			{
				if (maxItemsPerColumn == 0)
				{
					rows = 1;
				}
				else
				{
					rows = (int)Math.Ceiling((double)legendItems.Count / maxItemsPerColumn);
				}
			}
			else
			{
				rows = columnCount;
			}

			ChartElement[] columns = new ChartElement[rows];
			int i;

			for (i = 0; i < rows; i++)
			{
				ChartElement column = new ChartElement();
				column.Container = new LegendLayout(LegendLayout.LegendOrientation.Vertical);
				columns[i] = column;
				Container.SetAlignment(column, LegendLayout.LegendEdge.Start);
			}

			// Interleaved deals entries round-robin: with 3 columns, entries 0, 3 and 6 go to the
			// first column and 1 and 4 to the second.
			if (Interleaved)
			{
				int j = 0;

				foreach (LegendEntry2 li in legendItems)
				{
					columns[j].Container.SetAlignment(li, LegendLayout.LegendEdge.Start);
					if (++j >= rows) j = 0;
				}
			}
			else
			{
				// Otherwise columns are filled in order with ceil(count / columns) entries each: 5
				// entries over 3 columns puts 2, 2 and 1 in them.
				int j = 0, maxItemInaColumn = (int)Math.Ceiling((double)legendItems.Count / rows), j2 = 0;
	 
				foreach (LegendEntry2 li in legendItems)
				{
					columns[j2].Container.SetAlignment(li, LegendLayout.LegendEdge.Start);
					if (++j >= maxItemInaColumn)
					{
						j2++;
						j = 0;
					}
				}
			}
		}
    }
}
