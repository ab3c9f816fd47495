using System;
using System.Drawing;
using System.Xml;
using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Devices;
using Xunit;
using Shapes = DataDynamics.SharpGraph.Graphics.Shapes;

namespace DataDynamics.SharpGraph.Tests
{
	public class SvgDeviceTests
	{
		// The root is written on the first plane set, which setting the input region makes, so
		// the output region goes first.
		private static SvgDevice CreateDevice(XmlDocument doc, Rectangle output)
		{
			SvgDevice device = new SvgDevice(doc, null, null);
			device.OutputRegion = output;
			device.InputRegion = new Bar(output.Width, output.Height, output.Width);
			return device;
		}

		private static float Number(XmlElement element, string name)
		{
			return float.Parse(element.GetAttribute(name), System.Globalization.CultureInfo.InvariantCulture);
		}

		[Fact]
		public void WritesTheViewBoxAndSectorFills()
		{
			XmlDocument doc = new XmlDocument();
			SvgDevice device = CreateDevice(doc, new Rectangle(10, 20, 100, 50));
			Assert.Equal("10 20 100 50", doc.DocumentElement.GetAttribute("viewBox"));

			// A centred picture has no pattern form: the sector is drawn unfilled.
			Shapes.Sector sector = new Shapes.Sector(new Backdrop(new Bitmap(4, 4), PicturePutStyle.Centered), null);
			sector.OuterRX = sector.OuterRY = 10;
			sector.SweepAngle = 1;
			device.Draw(sector);
			XmlElement path = (XmlElement)doc.GetElementsByTagName("path")[0];
			Assert.Equal("none", path.GetAttribute("fill"));
		}

		[Fact]
		public void DrawsLitConeSidesAndLids()
		{
			XmlDocument doc = new XmlDocument();
			SvgDevice device = CreateDevice(doc, new Rectangle(10, 20, 200, 200));
			device.Projection = ProjectionType.Orthogonal;
			device.RotationAngleX = 20;
			device.RotationAngleY = 30;
			device.DirectionalLightRatio = 0.5f;
			Shapes.Cone cone = new Shapes.Cone(new Backdrop(GradientType.FromCenter, Color.Red, Color.Blue), null);
			cone.Center = new PointF(100, 100);
			cone.OuterRX = cone.OuterRY = 40;
			cone.SweepAngle = (float)(Math.PI * 2);
			cone.Height = 50;
			cone.TopRatio = 0.5f;
			device.Draw(cone);

			// The light on the side runs across the cone, perpendicular to its axis on the screen,
			// and is centred on that axis.
			Device2d.ConeDeviceData data = (Device2d.ConeDeviceData)cone.extraData;
			PointF[] bottom = { PointF.Empty }, top = { PointF.Empty };
			data.BottomTransform.TransformPoints(bottom);
			data.TopTransform.TransformPoints(top);
			float dx = top[0].X - bottom[0].X, dy = top[0].Y - bottom[0].Y, length = (float)Math.Sqrt(dx * dx + dy * dy);
			XmlNodeList gradients = doc.GetElementsByTagName("linearGradient");
			Assert.NotEmpty(gradients);
			foreach (XmlElement gradient in gradients)
			{
				float x = Number(gradient, "x1"), y = (Number(gradient, "y1") + Number(gradient, "y2")) / 2;
				// The middle of the gradient lies on the line of the axis.
				Assert.InRange(((x - bottom[0].X) * dy - (y - bottom[0].Y) * dx) / length, -1.5, 1.5);
			}
			// Every side and lid has its outline; the lids, each an unlit copy under a shaded one,
			// are drawn in their planes.
			foreach (XmlElement path in doc.GetElementsByTagName("path"))
			{
				Assert.StartsWith("M ", path.GetAttribute("d"));
				if (path.GetAttribute("d").Contains(" A "))
					Assert.NotEqual("", path.GetAttribute("transform"));
			}
			// The top lid is half the base, and the cone keeps its own size.
			Assert.Contains("A 20.0000 20.0000", doc.OuterXml);
			Assert.Equal(40f, cone.OuterRX);
			Assert.Equal(40f, cone.OuterRY);
		}
	}
}
