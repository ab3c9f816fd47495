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
		public void WritesTheOutputRegionAsViewBox()
		{
			XmlDocument doc = new XmlDocument();
			CreateDevice(doc, new Rectangle(10, 20, 100, 50));
			Assert.Equal("10 20 100 50", doc.DocumentElement.GetAttribute("viewBox"));
		}
	}
}
