using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DataDynamics.SharpGraph.Windows;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.Dashboard
{
	/// <summary>
	/// The charts of the dashboards: bars of item counts (Dashboards.GetItemCounts), a series per
	/// item type (named Defects, Features and Tasks, shown under this database's names for them)
	/// with a point per value counted.
	/// </summary>
	internal static class DashboardCharts
	{
		private static readonly string[] SeriesNames = { "Defects", "Features", "Tasks" };

		public static SharpGraph Create( string name, string title )
		{
			SharpGraph chart = new SharpGraph();
			chart.Name = name;
			chart.Dock = DockStyle.Fill;
			ChartArea area = new ChartArea();
			area.Axes[( int )StandardAxis.AxisX].AxisType = AxisType.Categorical;
			chart.ChartAreas.Add( area );
			chart.Legends.Add( new Legend() );
			if( title != null )
			{
				Title chartTitle = new Title();
				chartTitle.Text = title;
				chart.Titles.Add( chartTitle );
			}
			return chart;
		}

		public static void Fill( SharpGraph chart, DataTable counts, GlobalSettings gs )
		{
			// Every series gets a point for every value, 0 where its type has no items.
			Dictionary<string, double[]> values = new Dictionary<string, double[]>();
			List<string> names = new List<string>();
			foreach( DataRow row in counts.Rows )
			{
				string name = ( string )row["Name"];
				if( !values.ContainsKey( name ) )
				{
					values.Add( name, new double[SeriesNames.Length] );
					names.Add( name );
				}
				values[name][System.Convert.ToInt32( row["ItemType"] )] += System.Convert.ToDouble( row["ItemCount"] );
			}
			ChartArea area = chart.ChartAreas[0];
			chart.Series.Clear();
			for( int itemType = 0; itemType < SeriesNames.Length; itemType++ )
			{
				Series series = new Series();
				series.Name = SeriesNames[itemType];
				series.LegendText = gs.GetItemReplacementString( ( ItemTypes )itemType );
				series.Type = ChartType.ClusteredBar;
				series.ChartArea = area;
				series.AxisX = area.Axes[( int )StandardAxis.AxisX];
				series.AxisY = area.Axes[( int )StandardAxis.AxisY];
				series.Legend = chart.Legends[0];
				foreach( string name in names )
				{
					series.Points.Add( new DataPoint( name, new DoubleArray( new double[] { values[name][itemType] } ), false ) );
				}
				chart.Series.Add( series );
			}
			chart.RefreshData();
			chart.Invalidate();
		}
	}
}
