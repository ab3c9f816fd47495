/*
 * Checks the chart's drawing by painting a small chart into a 400 by 300 white bitmap and
 * measuring where pixels of the series colour land, then comparing the sizes and places of those
 * shapes with ratios of the given values. CreateChart builds the chart, Paint draws it through
 * DrawContent, and Extent and Halves find the boxes of matching pixels; most tests chain them in
 * that order. Other tests read the value axis after painting, lay out a legend panel directly, hit
 * test a chart shown on a form, and bind a data table with a formula.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataDynamics.SharpGraph.Windows;
using Xunit;
using Chart = DataDynamics.SharpGraph.Windows.SharpGraph;

namespace DataDynamics.SharpGraph.Tests
{
	// One series of the given type in one area, painted through the control into a bitmap. The
	// default palette gives the series (or the first slice) royal blue and the next slice orange.
	public class ChartRenderingTests
	{
		/// <summary>
		/// Each array in points becomes the Y values of one data point. XY types get the numbers 0,
		/// 1, ... as X values and other types get category names "P0", "P1", ...; the X axis type
		/// follows whether the chart type is categorical.
		/// </summary>
		private static Chart CreateChart(ChartType type, params double[][] points)
		{
			Chart chart = new Chart();
			ChartArea area = new ChartArea();
			chart.ChartAreas.Add(area);
			Series series = new Series();
			series.Type = type;
			series.ChartArea = area;
			series.AxisX = area.Axes[(int)StandardAxis.AxisX];
			series.AxisY = area.Axes[(int)StandardAxis.AxisY];
			series.AxisX.AxisType = series.ChartConfig.IsCategorical ? AxisType.Categorical : AxisType.Numerical;
			for (int i = 0; i < points.Length; i++)
				series.Points.Add(new DataPoint(series.ChartConfig.IsXY ? (object)(double)i : "P" + i, new DoubleArray(points[i]), false));
			chart.Series.Add(series);
			return chart;
		}

		private static Bitmap Paint(Chart chart)
		{
			Bitmap bitmap = new Bitmap(400, 300);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				chart.DrawContent(g, new Rectangle(0, 0, 400, 300));
			}
			return bitmap;
		}

		private static bool IsBlue(Color c)
		{
			// Blue must beat red by more than 80 and green by more than 60, so white, grey and
			// pale pixels blended with the white background don't match.
			return c.B > c.R + 80 && c.B > c.G + 60;
		}

		private static bool IsOrange(Color c)
		{
			return c.R > 200 && c.G > 120 && c.G < 200 && c.B < 80;
		}

		// The box of the pixels matching the test between columns x0 and x1.
		private static Rectangle Extent(Bitmap bitmap, Func<Color, bool> test, int x0, int x1)
		{
			// If no pixel matches, right stays -1 and the assert fails rather than returning a box
			// built from int.MaxValue.
			int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
			for (int x = x0; x < x1; x++)
				for (int y = 0; y < bitmap.Height; y++)
					if (test(bitmap.GetPixel(x, y)))
					{
						left = Math.Min(left, x);
						right = Math.Max(right, x);
						top = Math.Min(top, y);
						bottom = Math.Max(bottom, y);
					}
			Assert.True(right >= 0, "nothing drawn in the colour looked for");
			// Adding 1 to right and bottom makes the box include the last matching column and row:
			// one pixel at (5, 7) gives a 1 by 1 box.
			return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
		}

		// The blue drawing split in its left and right halves.
		private static Rectangle[] Halves(Bitmap bitmap)
		{
			Rectangle all = Extent(bitmap, IsBlue, 0, bitmap.Width);
			// The split is at the middle of the whole blue box; with two evenly spaced points each
			// half holds one point's shape. Blue from x 40 to 360 gives a middle of 40 + 320 / 2 =
			// 200.
			int middle = all.Left + all.Width / 2;
			return new Rectangle[] {Extent(bitmap, IsBlue, all.Left, middle), Extent(bitmap, IsBlue, middle, all.Right)};
		}

		[Fact]
		public void BarsRiseFromTheBaseToTheirValues()
		{
			Rectangle[] bars = Halves(Paint(CreateChart(ChartType.Bar2D, new double[] {2}, new double[] {8})));
			// Bottoms within a pixel mean both bars stand on the same base; values 2 and 8 give a
			// height ratio of 4, allowed from 3.8 to 4.2.
			Assert.InRange(bars[1].Bottom - bars[0].Bottom, -1, 1);
			Assert.InRange(bars[1].Height / (double)bars[0].Height, 3.8, 4.2);
		}

		[Fact]
		public void LinesJoinThePointValues()
		{
			Chart chart = CreateChart(ChartType.Line, new double[] {2}, new double[] {8});
			((DataDynamics.SharpGraph.Graphics.Line)chart.Series[0].Properties["Line"]).Weight = 3;
			Rectangle[] halves = Halves(Paint(chart));
			// From 2 to 5 in the left half, from 5 to 8 in the right one.
			Assert.InRange(halves[0].Top - halves[1].Bottom, -3, 3);
			Assert.InRange(halves[0].Height - halves[1].Height, -3, 3);
		}

		[Fact]
		public void AreasFillDownToTheBase()
		{
			Bitmap bitmap = Paint(CreateChart(ChartType.Area, new double[] {2}, new double[] {8}));
			Rectangle all = Extent(bitmap, IsBlue, 0, bitmap.Width);
			Rectangle[] halves = Halves(bitmap);
			// The axis runs from 0, so the left half reaches 5/8 of the height of the whole.
			Assert.InRange((all.Bottom - halves[0].Top) / (double)all.Height, 0.58, 0.67);
		}

		[Fact]
		public void DoughnutSlicesSweepTheirShares()
		{
			Bitmap bitmap = Paint(CreateChart(ChartType.Doughnut, new double[] {1}, new double[] {3}));
			Rectangle ring = Extent(bitmap, c => IsBlue(c) || IsOrange(c), 0, bitmap.Width);
			PointF center = new PointF(ring.Left + ring.Width / 2f, ring.Top + ring.Height / 2f);
			// The sample radius of 0.45 of the ring's width stays inside its outer edge, and 0.707
			// places the samples at 45 degrees up-right and down-left of the centre. Values 1 and
			// 3 give the first point a quarter of the ring.
			float r = ring.Width * 0.45f;
			// The first quarter runs from the right end anticlockwise, the rest is the second point.
			Assert.True(IsBlue(bitmap.GetPixel((int)(center.X + r * 0.707), (int)(center.Y - r * 0.707))));
			Assert.True(IsOrange(bitmap.GetPixel((int)(center.X - r * 0.707), (int)(center.Y + r * 0.707))));
		}

		[Fact]
		public void BubblesGrowWithTheirSize()
		{
			Rectangle[] bubbles = Halves(Paint(CreateChart(ChartType.Bubble, new double[] {2, 1}, new double[] {8, 4})));
			// The second Y value is the size: sizes 1 and 4 give a width ratio of 2, so width
			// grows with the square root of size. The bubble at 8 has its centre higher, that is
			// at a smaller y, than the bubble at 2.
			Assert.InRange(bubbles[1].Width / (double)bubbles[0].Width, 1.8, 2.2);
			Assert.True(bubbles[1].Top + bubbles[1].Height / 2 < bubbles[0].Top + bubbles[0].Height / 2);
		}

		[Fact]
		public void CandleBodiesSpanOpenToClose()
		{
			// High, low, open, close. The wick runs up the middle: the left edge is the body's.
			Bitmap bitmap = Paint(CreateChart(ChartType.Candle, new double[] {9, 1, 3, 7}, new double[] {9, 1, 2, 8}));
			// One pixel column at each half's left edge catches only the body. Bodies run from 3
			// to 7 and from 2 to 8, heights 4 and 6 for a ratio of 1.5, and both centre on 5.
			Rectangle[] bodies = Array.ConvertAll(Halves(bitmap), half => Extent(bitmap, IsBlue, half.Left, half.Left + 1));
			Assert.InRange(bodies[1].Height / (double)bodies[0].Height, 1.4, 1.6);
			Assert.InRange(bodies[0].Top + bodies[0].Height / 2 - bodies[1].Top - bodies[1].Height / 2, -2, 2);
		}

		[Fact]
		public void PriceMarksAndRibbonsShowInTheSeriesColour()
		{
			// The type name is the assert message, so a failure names the chart type that drew no
			// mark.
			foreach (ChartType type in new ChartType[] {ChartType.HiLo, ChartType.HiLoOpenClose, ChartType.Candle, ChartType.Line3D})
			{
				Chart chart = CreateChart(type, new double[] {9, 1, 3, 7}, new double[] {9, 1, 2, 8});
				chart.Legends.Add(new Legend());
				chart.Series[0].Legend = chart.Legends[0];
				Bitmap bitmap = Paint(chart);
				// The mark of the first point, wider than the grid line through its middle, and
				// the sample in the legend right of the plot.
				Assert.True(Extent(bitmap, IsBlue, 0, 180).Width >= 2, type.ToString());
				Assert.InRange(Extent(bitmap, IsBlue, 320, bitmap.Width).Width, 2, 20);
			}
		}

		[Fact]
		public void ValueAxisScalesToNiceStepsAroundTheData()
		{
			Chart chart = CreateChart(ChartType.Bar2D, new double[] {3}, new double[] {83});
			Paint(chart);
			Charting2.ChartAxis axis = chart.ChartAreas[0].Axes[(int)StandardAxis.AxisY].renderAxis;
			// Values 3 and 83 give an axis from 0 to 100 in steps of 20.
			Assert.Equal(new double[] {0, 100, 20}, new double[] {axis.MinimumValue, axis.MaximumValue, axis.MajorTicks.Interval});

			chart.Series[0].Points[0].YValues[0] = -30;
			chart.Series[0].Points[1].YValues[0] = 45;
			chart.RefreshData();
			Paint(chart);
			// The render axis is fetched again after the second Paint, which follows RefreshData
			// over the points changed in place; values -30 and 45 give -40 to 60 in steps of 20.
			axis = chart.ChartAreas[0].Axes[(int)StandardAxis.AxisY].renderAxis;
			Assert.Equal(new double[] {-40, 60, 20}, new double[] {axis.MinimumValue, axis.MaximumValue, axis.MajorTicks.Interval});
		}

		[Fact]
		public void LayoutKeepsEachItemsAlignmentWhenAnotherIsRemoved()
		{
			Charting2.ChartElement panel = new Charting2.ChartElement();
			panel.Container = new Charting2.LegendLayout(Charting2.LegendLayout.LegendOrientation.Vertical);
			Charting2.ChartElement first = new Charting2.ChartElement(), centred = new Charting2.ChartElement(), last = new Charting2.ChartElement();
			panel.Container.SetAlignment(first, Charting2.LegendLayout.LegendEdge.Start);
			panel.Container.SetAlignment(centred, Charting2.LegendLayout.LegendEdge.Center);
			panel.Container.SetAlignment(last, Charting2.LegendLayout.LegendEdge.End);
			// Removing the first item must leave the others where their own alignment puts them:
			// in the 100-wide panel a 10-wide centred item sits at (100 - 10) / 2 = 45 and the end
			// item at 100 - 10 = 90.
			panel.Container.Items.RemoveObject(first);
			using (Bitmap bitmap = new Bitmap(100, 100))
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
			{
				Graphics.Devices.DeviceGdi device = new Graphics.Devices.DeviceGdi(g);
				panel.Prepare(device);
				panel.SetBoundRect(device, new RectangleF(0, 0, 100, 100));
			}
			// Each item is 10 wide.
			Assert.Equal(45f, centred.LayoutRect.X);
			Assert.Equal(90f, last.LayoutRect.X);
		}

		[Fact]
		public void HitTestFindsThePointUnderThePointer()
		{
			Chart chart = CreateChart(ChartType.Bar2D, new double[] {2}, new double[] {8});
			Rectangle bar = Halves(Paint(chart))[1];
			using (Form form = new Form())
			{
				form.ClientSize = new Size(400, 300);
				chart.Dock = DockStyle.Fill;
				form.Controls.Add(chart);
				// The control is shown at the bitmap's size and events are pumped, so hit tests at
				// the pixel positions measured in the bitmap fall on the same drawing.
				form.Show();
				Application.DoEvents();
				chart.Refresh();
				HitTest hit = chart.HitTest(bar.Left + bar.Width / 2, bar.Top + bar.Height / 2);
				Assert.Same(chart.Series[0], hit.Item);
				Assert.Equal(1, hit.ItemCount);
				// A point right of the bar and above its top may hit nothing or another item, but
				// not the series.
				HitTest outside = chart.HitTest(bar.Right + 2, bar.Top - 5);
				Assert.True(outside == null || outside.Item != chart.Series[0]);

				GraphMouseEventArgs pressed = null;
				chart.Series[0].MouseDown += delegate(object sender, GraphMouseEventArgs e) { pressed = e; };
				// OnMouseDown is protected, so it is invoked by reflection to raise the series'
				// MouseDown without a real click.
				typeof(Chart).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(chart, new object[] {new MouseEventArgs(MouseButtons.Left, 1, bar.Left + bar.Width / 2, bar.Top + bar.Height / 2, 0)});
				Assert.Equal(1, pressed.ItemCount);
				// Half way up the bar of 8.
				Assert.InRange(pressed.UserY, 3.5, 4.5);
			}
		}

		[Fact]
		public void FormulaOfBoundColumnsGivesTheValues()
		{
			System.Data.DataTable table = new System.Data.DataTable();
			table.Columns.Add("Month", typeof(string));
			table.Columns.Add("Sales", typeof(double));
			table.Columns.Add("Cost", typeof(double));
			table.Rows.Add("Jan", 5.0, 3.0);
			table.Rows.Add("Feb", 12.0, 4.0);
			Chart chart = CreateChart(ChartType.Bar2D);
			chart.DataSource = table;
			chart.Series[0].ValueMemberX = "Month";
			// The Y member is a formula over columns: Sales - Cost gives 5 - 3 = 2 and 12 - 4 = 8,
			// the same values as the bar test, so the same height ratio follows.
			chart.Series[0].ValueMembersY = "Sales - Cost";
			Assert.Equal(new double[] {2, 8}, new double[] {chart.Series[0].Points[0].YValues[0], chart.Series[0].Points[1].YValues[0]});
			Rectangle[] bars = Halves(Paint(chart));
			Assert.InRange(bars[1].Height / (double)bars[0].Height, 3.8, 4.2);
		}
	}
}
