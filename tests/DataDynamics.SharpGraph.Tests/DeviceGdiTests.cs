using System;
using System.Drawing;
using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Devices;
using Xunit;
using Shapes = DataDynamics.SharpGraph.Graphics.Shapes;

namespace DataDynamics.SharpGraph.Tests
{
	public class DeviceGdiTests
	{
		// The device's plane has y growing upwards: plane point (x, y) lands on pixel (x, 200 - y)
		// of a 200 x 200 output.
		private static DeviceGdi CreateDevice(System.Drawing.Graphics g)
		{
			DeviceGdi device = new DeviceGdi(g);
			device.InputRegion = new Bar(200, 200, 100);
			device.OutputRegion = new Rectangle(0, 0, 200, 200);
			return device;
		}

		private sealed class Handler : IMouseHandler
		{
			public void OnMouseMove(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e) {}
			public void OnMouseDown(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e) {}
			public void OnMouseEnter(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e) {}
			public void OnMouseHover(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e) {}
			public void OnMouseLeave(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e) {}
			public void OnMouseUp(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e) {}
			public void OnMouseWheel(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e) {}
		}

		private static bool IsWhite(Color c)
		{
			return c.R > 240 && c.G > 240 && c.B > 240;
		}

		[Fact]
		public void DrawsLineGradientPolygonSectorMarkerAndText()
		{
			using (Bitmap bitmap = new Bitmap(200, 200))
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				DeviceGdi device = CreateDevice(g);

				device.Draw(new Shapes.Line(new Line(Color.Red, 3), new PointF(10, 190), new PointF(190, 190)));

				PointF[] square = { new PointF(10, 100), new PointF(90, 100), new PointF(90, 160), new PointF(10, 160) };
				Backdrop gradient = new Backdrop(GradientType.Horizontal, Color.Blue, Color.Lime);
				gradient.FitToRectangle(square);
				Shapes.PolyLine polygon = new Shapes.PolyLine(square);
				polygon.IsClosed = true;
				polygon.FillStyle = gradient;
				device.Draw(polygon);

				Shapes.Sector sector = new Shapes.Sector(new Backdrop(Color.Black), null);
				sector.Center = new PointF(150, 60);
				sector.OuterRX = sector.OuterRY = 30;
				sector.StartAngle = 0;
				sector.SweepAngle = (float)(Math.PI / 2);
				device.Draw(sector);

				// A point marker without a border is filled with its fill.
				Charting2.MarkerGlyph marker = new Charting2.MarkerGlyph(Charting2.Marker2.MarkerSymbol.FilledCircle, new PointF(150, 160), 20);
				marker.Fill = new Backdrop(Color.Red);
				device.Draw(marker);

				TextStyle style = new TextStyle();
				style.Font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
				style.Color = Color.Green;
				Shapes.Text text = new Shapes.Text(style, new PointF(10, 40), "WWW");
				device.Draw(text);
				RectangleF textBounds = device.MeasureText(text).Bounds;

				// The 3 pixel wide line covers pixel rows 9 to 11.
				Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(100, 9).ToArgb());
				Assert.True(IsWhite(bitmap.GetPixel(100, 20)));

				// The gradient goes from blue on the left to lime on the right, inside rows 40 to 100.
				Color left = bitmap.GetPixel(13, 70), right = bitmap.GetPixel(87, 70);
				Assert.True(left.B > 200 && left.G < 60, "left " + left);
				Assert.True(right.G > 200 && right.B < 60, "right " + right);
				Assert.True(IsWhite(bitmap.GetPixel(50, 30)));
				Assert.True(IsWhite(bitmap.GetPixel(95, 70)));

				// A quarter turn from angle 0 fills the quadrant right of and above the centre.
				Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(165, 125).ToArgb());
				Assert.True(IsWhite(bitmap.GetPixel(135, 125)));
				Assert.True(IsWhite(bitmap.GetPixel(165, 155)));
				Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(150, 40).ToArgb());
				Assert.True(IsWhite(bitmap.GetPixel(163, 53)));

				// The text is anchored at its top left corner, pixel (10, 160).
				Assert.Equal(10f, textBounds.X, 0);
				Assert.Equal(160f, textBounds.Y, 0);
				int green = 0;
				for (int x = (int)textBounds.Left; x < (int)textBounds.Right; x++)
					for (int y = (int)textBounds.Top; y < (int)textBounds.Bottom; y++)
					{
						Color c = bitmap.GetPixel(x, y);
						if (c.G > 100 && c.R < 80 && c.B < 80)
							green++;
					}
				Assert.True(green > 20, "green pixels: " + green);
				for (int x = 0; x < 200; x++)
					Assert.True(IsWhite(bitmap.GetPixel(x, (int)textBounds.Bottom + 3)));
			}
		}
	
		[Fact]
		public void PlaneStateColourMappingAndHitAreas()
		{
			using (Bitmap bitmap = new Bitmap(200, 200))
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				DeviceGdi device = CreateDevice(g);
				device.ImageMap = new ImageMapStore();
				Handler handler = new Handler();

				// A plane moved 100 up and 50 right holds the registered square; PopState puts
				// the original plane back for the second square.
				device.PushState();
				device.SetPlane(new Point3d(50, 100, 0), new Point3d(1, 0, 0), new Point3d(0, 1, 0));
				device.RegisteredDrawStart();
				device.Draw(new Shapes.Rectangle(null, new Backdrop(Color.Red), 0, 0, 20, 20));
				device.RegisteredDrawEnd(handler, new DrawParams(3, null));
				device.PopState();
				device.ColorMapper = new BlackWhiteColorMapper();
				device.Draw(new Shapes.Rectangle(null, new Backdrop(Color.Red), 0, 0, 20, 20));

				Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(60, 90).ToArgb());
				// Without PreserveColorInfo the mapper turns red into its grey level.
				Assert.Equal(Color.FromArgb(76, 76, 76).ToArgb(), bitmap.GetPixel(10, 190).ToArgb());

				HitTestResult hit = device.ImageMap.Find(60, 90);
				Assert.Same(handler, hit.Handler);
				Assert.Equal(3, hit.DrawParams.Index);
				Assert.Null(device.ImageMap.Find(10, 190));
			}
		}
	}
}
