/*
 * Renders a chart scene onto a Device, or a framed error report in its place. DrawItems sets a
 * vertically flipped drawing plane, then prepares, lays out and draws the SceneBuilder's regions.
 * It overlays a centered watermark when Licensed is false, then walks the container tree to draw
 * series labels. Device must be assigned before any drawing call, because every drawing method
 * uses it directly.
 */
using System;
using DataDynamics.SharpGraph.Graphics;
using egt=DataDynamics.SharpGraph.Graphics.Shapes;
using System.Drawing;
using Charting2;

namespace Charting
{
	internal class ChartRenderer {
		private Device device=null;
		private SceneBuilder rootRegion;
		/// <summary>
		/// When false, DrawItems overlays the watermark text after the regions are drawn.
		/// </summary>
		private bool licensed = true;

		public bool Licensed {
			get { return licensed; }
			set { licensed = value; }
		}

		public ChartRenderer() {
			rootRegion = new SceneBuilder(this);
		}
		internal SceneBuilder Scene {
			get { return rootRegion; }
		}

		public Device Device {
			get { return device; }
			set { device = value; }
		}

		public void Draw(RectangleF chartRect) {
			DrawItems(chartRect,BorderWidth.All);
		}

		public void DrawItems(RectangleF chartRect, BorderWidth drawnItems)
		{
			// Returns without touching the device when no bit of BorderWidth.All is requested.
			if((drawnItems & BorderWidth.All) == 0) return;

			try {
				// Paired with PopState in the finally block, so the plane set below does not
				// outlast this call even if a region throws.
				device.PushState();
				// Puts the plane origin at Y equal to the rect height, with the Y axis reversed,
				// so plane coordinates run vertically flipped relative to the device.
				device.SetPlane(new Point3d(0,chartRect.Height,0), ChartAxis.XAxisVector, -ChartAxis.YAxisVector);

				if((drawnItems & BorderWidth.Regions)!=0) {
					//Draw regions
					rootRegion.Prepare       (device);
					// Bounds are assigned after Prepare and before Draw, so the regions are laid
					// out in this call's rectangle.
					rootRegion.SetBoundRect  (device,  chartRect);
					rootRegion.Draw (device);//draw item

					//Unlicensed copies get an evaluation notice in the middle of the chart
					if(!Licensed)
						DrawWatermark(device, chartRect);
				}

				if((drawnItems & BorderWidth.Others)!=0) {
					// Labels are drawn after the regions, on top of them; the search's true/false
					// result is not used here.
					DrawOthersRegion(rootRegion,device);
				}
			}
			finally {
				device.PopState();
			}
		}

		public void DrawError(Exception e, RectangleF chartRect)
		{
			// Unlike DrawItems, this sets the plane without PushState/PopState, so it stays in
			// effect after the call.
			device.SetPlane(new Point3d(0,chartRect.Height,0), ChartAxis.XAxisVector, -ChartAxis.YAxisVector);
			Line boundLine = new Line(Color.Red,2);
			Backdrop backdrop = new Backdrop(Color.White);
			TextStyle msgStyle1 = new TextStyle();
			msgStyle1.Font = new Font(FontFamily.GenericMonospace, 10);
			TextStyle msgStyle2 = new TextStyle();
			msgStyle2.Font = new Font(FontFamily.GenericMonospace, 8);
			TextStyle msgStyle3 = new TextStyle();
			msgStyle3.Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
			msgStyle1.MaxWidth=msgStyle2.MaxWidth=msgStyle3.MaxWidth=(int)chartRect.Width;
			// The frame is one unit narrower and shorter than the area, while the text widths
			// above were capped from the full width.
			chartRect.Width-=1;
			chartRect.Height-=1;
			// Any exception while measuring or drawing the report is swallowed, so this block
			// never throws.
			try {
				PointF pos = chartRect.Location;
				egt.Text text1 = new egt.Text(msgStyle3, pos, "Failed to draw the chart.\n\nThe reason is:");
				// Each block starts below the previous one by its measured height, with 20 extra
				// units after the message.
				pos.Y+=device.MeasureText(text1).Bounds.Height;
				egt.Text text2 = new egt.Text(msgStyle1, pos, e.Message);
				pos.Y+=device.MeasureText(text2).Bounds.Height + 20;
				egt.Text text3 = new egt.Text(msgStyle3, pos, "Stack Trace:");
				pos.Y+=device.MeasureText(text3).Bounds.Height;
				egt.Text text4 = new egt.Text(msgStyle2, pos, e.StackTrace);
				device.Draw(new egt.Shape[]{new egt.Rectangle(boundLine, backdrop, chartRect),text1,text2,text3,text4});
			}
			catch {}
		}

	
		/// <summary>
		/// Depth-first walk over nested containers: for each Chart3dView it asks every series layer
		/// to draw labels, stopping the whole walk at the first DrawLabel returning true; false
		/// when the region has no container.
		/// </summary>
		private bool DrawOthersRegion(ChartElement region, Device device) {
			if(region.Container == null) return false;
			foreach(CoreItem element in region.Container.Items) {
				if(element is Chart3dView) {
					foreach(ChartLayer stylePath in ((Chart3dView)element).Series) {
						if(stylePath.DrawLabel(device)) return true;
					}
				}
				else if(element is ChartElement) {
					if(DrawOthersRegion((ChartElement)element, device)) return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Outline effect: black text at the center offset by one unit left (cx-1,cy), right
		/// (cx+1,cy), up (cx,cy-1) and down (cx,cy+1), then white text at the exact center.
		/// </summary>
		private void DrawWatermark(Device device, RectangleF rectangle) {
			string strMsg1 = "SharpGraph for .NET. Evaluation copy\n© 2005 Data Dynamics, Ltd.  http://www.datadynamics.com";

			device.SetPlane(new Point3d(0,rectangle.Height,0), ChartAxis.XAxisVector, -ChartAxis.YAxisVector);

			TextStyle logoStyle = new TextStyle();
			logoStyle.Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
			logoStyle.Color = Color.Black;
			logoStyle.Anchor = TextAnchor.Center;
			logoStyle.Align = TextAlign.Center;
			logoStyle.MaxWidth = (int)rectangle.Width;
			logoStyle.MaxHeight = (int)rectangle.Height;
		
			try {

				System.Collections.ArrayList textList = new System.Collections.ArrayList();
				PointF pt = new PointF(rectangle.X+rectangle.Width/2,rectangle.Y+rectangle.Height/2);

				pt.X-=1; textList.Add(new egt.Text(logoStyle,pt,strMsg1));
				pt.X+=2; textList.Add(new egt.Text(logoStyle,pt,strMsg1));
				pt.X-=1; pt.Y-=1; textList.Add(new egt.Text(logoStyle,pt,strMsg1));
				pt.Y+=2; textList.Add(new egt.Text(logoStyle,pt,strMsg1));

				// Text anti-aliasing is switched on only for the watermark; failures inside are
				// swallowed, skipping the restore call.
				device.SetDefaultTextAntiAliasMode(AntiAliasMode.Text);
				device.Draw(textList);

				pt.Y-=1;
				logoStyle.Color = Color.White;
				device.Draw(new egt.Text(logoStyle, pt, strMsg1));

				device.RestoreDefaultTextAntiAliasMode(AntiAliasMode.None);
			}
			catch {}
		}
	}
}
