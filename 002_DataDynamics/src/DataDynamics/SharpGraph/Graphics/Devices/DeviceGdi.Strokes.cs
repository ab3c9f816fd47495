using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DataDynamics.SharpGraph.Graphics.Shapes;

namespace DataDynamics.SharpGraph.Graphics.Devices {
  public sealed partial class DeviceGdi {
    /// <summary>
    /// Strokes points that are already in device coordinates. The stroked outline joins the
    /// hit-test region while an item is being registered.
    /// </summary>
    protected override void DrawPolyLineUntransformedInternal(Line style, PointF[] polyLine, bool isClosed, bool centerLine) {
      if (style == null || style.Weight <= 0 || style.Style == LineStyle.None || style.Color == Color.Transparent)
        return;
      using (Pen pen = this.GetPen(style, centerLine)) {
        if (isClosed)
          this.g.DrawPolygon(pen, polyLine);
        else
          this.g.DrawLines(pen, polyLine);
        if (this.currRegion == null)
          return;
        GraphicsPath graphicsPath = new GraphicsPath();
        if (isClosed)
          graphicsPath.AddPolygon(polyLine);
        else
          graphicsPath.AddLines(polyLine);
        // A thin line gets a few pixels of width so that it can be hit with the mouse.
        using (Pen hitPen = new Pen(Color.Black, Math.Max(pen.Width, 4f)))
          graphicsPath.Widen(hitPen);
        this.currRegion.Union(graphicsPath);
      }
    }

    /// <summary>
    /// Draws a lid of the cone in the current plane: the base (ratio 1) or the top (ratio
    /// TopRatio), a ring where the cone is hollow.
    /// </summary>
    private void DrawCone(Cone cone, float height, float lidRatio, bool isTop) {
      DeviceGdi.ConeRenderData info = (DeviceGdi.ConeRenderData) cone.extraData;
      float outerRx = cone.OuterRX * lidRatio;
      float outerRy = cone.OuterRY * lidRatio;
      if (outerRx <= 0f || outerRy <= 0f)
        return;
      GraphicsPath lid = this.GetSector(null, null, new PointF(0f, 0f), outerRx * cone.InnerRatio, outerRy * cone.InnerRatio, outerRx, outerRy, cone.StartAngle, cone.SweepAngle);
      Brush light = null;
      if (DirectionalLightRatio > 0f) {
        Device2d.ILightCalculator lightCalculator = new Device2d.PolygonLightCalculator(new PointF[] { new PointF(0f, 0f) }, LastPlaneOrigin + new Point3d(0f, height, 0f), LastPlaneOx, LastPlaneOy, InfiniteLightSource, LightSource, NormalizedLightSource, DirectionalLightRatio);
        float lightValue = lightCalculator.GetLightValue(0);
        SolidBrush solidBrush = info.FillBrush as SolidBrush;
        light = new SolidBrush(solidBrush != null ? Device2d.ApplyLightToColor(solidBrush.Color, lightValue) : Device2d.LightToShadeColor(lightValue));
        // A solid colour is replaced by the lit one; other fills are shaded on top.
        if (solidBrush == null && info.FillBrush != null)
          this.g.FillPath(info.FillBrush, lid);
        this.g.FillPath(light, lid);
        light.Dispose();
      } else if (info.FillBrush != null)
        this.g.FillPath(info.FillBrush, lid);
      if (info.StrokePen != null)
        this.g.DrawPath(info.StrokePen, lid);
      if (this.currRegion != null)
        this.currRegion.Union(lid);
    }
  }
}
