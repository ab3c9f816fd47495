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
	}
}
