/*
 * Round-trips a chart through QuickSave and QuickLoad on a memory stream. It then checks by
 * identity (Assert.Same) that the loaded series points to the loaded area and to that area's Y
 * axis, and that its point keeps its X label and Y value.
 */
using System.IO;
using DataDynamics.SharpGraph.Windows;
using Xunit;

namespace DataDynamics.SharpGraph.Tests
{
	public class ChartXmlTests
	{
		[Fact]
		public void QuickLoadRestoresAreasSeriesReferencesAndPoints()
		{
			SharpGraph.Windows.SharpGraph chart = new SharpGraph.Windows.SharpGraph();
			ChartArea area = new ChartArea();
			area.Name = "Main";
			chart.ChartAreas.Add(area);
			Series series = new Series();
			series.Name = "Items";
			series.ChartArea = area;
			series.AxisY = area.Axes[(int)StandardAxis.AxisY];
			series.Points.Add(new DataPoint("Open", new DoubleArray(new double[] {7}), false));
			chart.Series.Add(series);

			MemoryStream stream = new MemoryStream();
			chart.QuickSave(new BinaryWriter(stream));
			// The stream is rewound so that QuickLoad reads from the start of what was written.
			stream.Position = 0;
			SharpGraph.Windows.SharpGraph loaded = new SharpGraph.Windows.SharpGraph();
			loaded.QuickLoad(new BinaryReader(stream));

			Series copy = loaded.Series["Items"];
			Assert.Same(loaded.ChartAreas["Main"], copy.ChartArea);
			Assert.Same(copy.ChartArea.Axes[(int)StandardAxis.AxisY], copy.AxisY);
			Assert.Equal("Open", copy.Points[0].XValue);
			Assert.Equal(7d, copy.Points[0].YValues[0]);
		}
	}
}
