/*
 * Draws chart primitives onto a GDI+ Graphics: polylines, polygons, text boxes, pie and ring
 * sectors, cone sides, cone cut planes, cone lids, curves and light-mapped polygons. Model-space
 * input is mapped through MTransform2, either by transforming points and paths or by setting
 * g.Transform inside a Save/Restore pair. GetPen and GetBrush turn Line and Backdrop styles into
 * GDI+ pens and brushes. Between RegisteredDrawStart and RegisteredDrawEnd, the polygon, text,
 * sector and cone methods union their device-space outlines into currRegion, and RegisteredDrawEnd
 * hands that region to the image map as a hit-test item. PrepareCone attaches a ConeRenderData to
 * each cone, and the cone side, plane and lid methods reuse its pen and brush.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using DataDynamics.SharpGraph;
using DataDynamics.SharpGraph.Graphics.Shapes;

namespace DataDynamics.SharpGraph.Graphics.Devices {
  public sealed partial class DeviceGdi : Device2d, IDisposable {
    private const int NumberOfPointsPerLine = 2;
    /// <summary>
    /// Converts the cone sector's MinAngle and Span from radians into the degree angles that
    /// GraphicsPath.AddArc takes.
    /// </summary>
    private const double toGradt = 57.29577951308232;
    /// <summary>
    /// Target surface supplied by the caller; Dispose leaves it alone.
    /// </summary>
    private System.Drawing.Graphics g;
    /// <summary>
    /// Backing field for AAMode, whose setter also pushes the mode onto g.
    /// </summary>
    private AntiAliasMode _AAMode;
    /// <summary>
    /// Non-null only after RegisteredDrawStart; while set, the drawing methods union their
    /// device-space outlines into it.
    /// </summary>
    private Region currRegion = null;
    /// <summary>
    /// When null, RegisteredDrawEnd records nothing.
    /// </summary>
    private ImageMapStore m_imageMap = null;
    /// <summary>
    /// Holds the modes saved by PushAAMode; a PopAAMode without a matching push makes Stack.Pop
    /// throw InvalidOperationException.
    /// </summary>
    private Stack AAModesStack = new Stack();

    /// <summary>
    /// Setting AAMode to None here overrides the smoothing and text hint the Graphics already had.
    /// </summary>
    public DeviceGdi(System.Drawing.Graphics g) {
      this.g = g;
      this.AAMode = AntiAliasMode.None;
    }

    /// <summary>
    /// Only a pending hit-test region is released; the Graphics stays with its owner.
    /// </summary>
    public void Dispose() {
      if (this.currRegion == null)
        return;
      this.currRegion.Dispose();
    }

    internal ImageMapStore ImageMap {
      get {
        return this.m_imageMap;
      }
      set {
        this.m_imageMap = value;
      }
    }

    /// <summary>
    /// Shorthand for a pen whose stroke is centered on the outline.
    /// </summary>
    private Pen GetPen(Line style) {
      return this.GetPen(style, true);
    }

    /// <summary>
    /// Width is Weight cast to float. A custom dash pattern wins over the solid default. With
    /// centerLine false the pen uses Inset alignment, which keeps the stroke inside a closed
    /// shape's outline. The caller owns the returned pen.
    /// </summary>
    private Pen GetPen(Line style, bool centerLine) {
      Pen pen = new Pen(style.Color, (float) style.Weight);
      if (style.PenDashPattern != null)
        pen.DashPattern = style.PenDashPattern;
      else
        pen.DashStyle = DashStyle.Solid;
      if (!centerLine)
        pen.Alignment = PenAlignment.Inset;
      return pen;
    }

    /// <summary>
    /// Maps a Backdrop to a brush. Pictures that are neither stretched nor tiled return null, which
    /// tells DrawPolygonUntransformedInternal to draw the image itself. firstPoint is used only to
    /// anchor picture textures. Unsupported styles throw NotImplementedException.
    /// </summary>
    private Brush GetBrush(Backdrop fillStyle, PointF firstPoint) {
      Brush brush;
      if (fillStyle.GraphicsBackdropStyle == BackdropStyle.Pattern) {
        brush = new HatchBrush(fillStyle.Pattern, fillStyle.GraphicsColor1, fillStyle.GraphicsColor2);
      } else if (fillStyle.GraphicsBackdropStyle == BackdropStyle.Solid || fillStyle.GraphicsBackdropStyle == BackdropStyle.Transparent) {
        brush = new SolidBrush(fillStyle.GraphicsColor1);
      } else if (fillStyle.GraphicsBackdropStyle == BackdropStyle.Gradient && (fillStyle.Gradient == GradientType.DiagonalDown || fillStyle.Gradient == GradientType.DiagonalUp || fillStyle.Gradient == GradientType.Horizontal || fillStyle.Gradient == GradientType.Vertical)) {
        // Linear gradients use the start and end points the Backdrop has precomputed, not the
        // shape's bounds.
        brush = new LinearGradientBrush(fillStyle.GraphicsLinearStartPoint, fillStyle.GraphicsLinearEndPoint, fillStyle.GraphicsColor1, fillStyle.GraphicsColor2);
      } else if (fillStyle.GraphicsBackdropStyle == BackdropStyle.Picture) {
        switch (fillStyle.PictureAlignment) {
          case PicturePutStyle.Stretched:
          case PicturePutStyle.Tiled:
            // Translating the sample matrix by firstPoint moves the texture origin to the shape's
            // first point; for example firstPoint (40, 25) shifts the tile grid 40 right and 25
            // down.
            Matrix clone = fillStyle.GraphicsSampleMatrix;
            brush = new TextureBrush(fillStyle.GraphicsPicture);
            clone.Translate(firstPoint.X, firstPoint.Y, MatrixOrder.Append);
            ((TextureBrush) brush).Transform = clone;
            break;
          default:
            brush = null;
            break;
        }
      } else {
        // Only FromCenter and FromCorner gradients get past this check; every other combination
        // throws.
        if (fillStyle.GraphicsBackdropStyle != BackdropStyle.Gradient || fillStyle.Gradient != GradientType.FromCenter && fillStyle.Gradient != GradientType.FromCorner)
          throw new NotImplementedException("Fill style is not supported");
        Color[] surroundColors = new Color[1] {
          fillStyle.GraphicsColor2
        };
        GraphicsPath graphicsPath = new GraphicsPath();
        // Clamps the radius to at least 1, so the ellipse never has zero size; a radius of 0 gives
        // a 2 by 2 ellipse around the center.
        int num1 = fillStyle.GraphicsRadialRadius <= 0 ? 1 : fillStyle.GraphicsRadialRadius;
        graphicsPath.AddEllipse(fillStyle.GraphicsRadialCenter.X - (float) num1, fillStyle.GraphicsRadialCenter.Y - (float) num1, (float) (2 * num1), (float) (2 * num1));
        // Color1 sits at the radial center and fades to Color2 at the ellipse rim.
        PathGradientBrush pathGradientBrush = new PathGradientBrush(graphicsPath);
        pathGradientBrush.CenterPoint = fillStyle.GraphicsRadialCenter;
        pathGradientBrush.CenterColor = fillStyle.GraphicsColor1;
        pathGradientBrush.SurroundColors = surroundColors;
        brush = pathGradientBrush;
      }
      return brush;
    }

    /// <summary>
    /// A null style draws nothing. The points are cloned so TransformPoints leaves the caller's
    /// array unchanged, then passed on already in device space.
    /// </summary>
    protected override void DrawPolyLineInternal(Line style, PointF[] polyLine, bool isClosed, bool centerLine) {
      if (style == null)
        return;
      PointF[] points = (PointF[]) polyLine.Clone();
      this.MTransform2.TransformPoints(points);
      this.DrawPolyLineUntransformedInternal(style, points, isClosed, centerLine);
    }

    /// <summary>
    /// A singular transform would flatten the shape to a line or point, so such transforms are
    /// skipped.
    /// </summary>
    private bool IsTransformedAllowed(Matrix m) {
      return m.IsInvertible;
    }

    /// <summary>
    /// Sets g.Transform instead of transforming points, so picture and gradient fills are mapped
    /// together with the geometry. The assignment replaces the current transform rather than
    /// composing with it, and the finally block restores the prior state even if drawing throws.
    /// </summary>
    protected override void DrawPolygonSimple(Backdrop fillStyle, PointF[] polygon) {
      if (!this.IsTransformedAllowed(this.MTransform2))
        return;
      GraphicsState gstate = this.g.Save();
      this.g.Transform = this.MTransform2;
      try {
        this.DrawPolygonUntransformed(fillStyle, polygon);
      } finally {
        this.g.Restore(gstate);
      }
    }

    /// <summary>
    /// polygon must have at least one point, because the brush is anchored at polygon[0]. The path
    /// is built only when it is needed, either for the hit region or to clip a picture.
    /// </summary>
    protected override void DrawPolygonUntransformedInternal(Backdrop fillStyle, PointF[] polygon) {
      GraphicsPath graphicsPath = (GraphicsPath) null;
      Brush brush = this.GetBrush(fillStyle, polygon[0]);
      if (this.currRegion != null || brush == null) {
        graphicsPath = new GraphicsPath();
        graphicsPath.AddPolygon(polygon);
      }
      // Picture fill without a brush: clip to the polygon and translate by GetPolygonPoint's
      // offset, composed before the current transform. The image is drawn at its sample size, then
      // the transform and clip are put back.
      if (brush == null) {
        Matrix matrix = new Matrix();
        Matrix transform = this.g.Transform.Clone();
        // Saved so the previous clip can be restored after the image is drawn.
        Region clip = this.g.Clip;
        PointF polygonPoint = GetPolygonPoint(polygon, fillStyle);
        matrix.Translate(polygonPoint.X, polygonPoint.Y, MatrixOrder.Prepend);
        matrix.Multiply(this.g.Transform, MatrixOrder.Append);
        this.g.SetClip(graphicsPath);
        this.g.Transform = matrix;
        this.g.DrawImage(fillStyle.GraphicsPicture, 0, 0, fillStyle.GraphicsSampleSizeX, fillStyle.GraphicsSampleSizeY);
        this.g.Transform = transform;
        this.g.Clip = clip;
      } else
        this.g.FillPolygon(brush, polygon);
      if (this.currRegion == null)
        return;
      // The path is in the current world space, so it is mapped by g.Transform first; this keeps
      // the hit region in device coordinates. When called through DrawPolygonSimple, that
      // transform is MTransform2.
      graphicsPath.Transform(this.g.Transform);
      this.currRegion.Union(graphicsPath);
    }

    protected override void DrawTextInternal(TextStyle textStyle, PointF anchorPoint, string text, Line boundStrokeStyle, Backdrop boundFillStyle) {
      PointF[] polygon = (PointF[]) null;
      // Only with a backdrop: a first Render with false, the same flag MeasureText uses, yields
      // the box corners so the fill can be drawn before the text.
      if (boundFillStyle != null) {
        polygon = TextRenderer.Render(this.g, this.MTransform2, textStyle, anchorPoint, text, false).Corners;
        this.DrawPolygonUntransformed(boundFillStyle, polygon);
      }
      // This call is made after the fill, and its corners, already in device space, serve for the
      // border and the hit region.
      polygon = TextRenderer.Render(this.g, this.MTransform2, textStyle, anchorPoint, text, true).Corners;
      if (boundStrokeStyle != null)
        this.DrawPolyLineUntransformedInternal(boundStrokeStyle, polygon, true, true);
      if (this.currRegion == null)
        return;
      GraphicsPath graphicsPath = new GraphicsPath();
      graphicsPath.AddPolygon(polygon);
      this.currRegion.Union(graphicsPath);
    }

    /// <summary>
    /// The rectangle is the axis-aligned box around the possibly rotated corners, paired with the
    /// renderer's own bounds.
    /// </summary>
    public override MeasureTextInfo MeasureText(Text text) {
      TextBounds measurementResult = TextRenderer.Render(this.g, this.MTransform2, text.Style, text.AnchorPoint, text.TextValue, false);
      return new MeasureTextInfo(Device.GetBoundingRectangle(measurementResult.Corners), measurementResult.Bounds);
    }

    /// <summary>
    /// Starts from an empty region so the later unions collect exactly this item's outlines.
    /// </summary>
    internal override void RegisteredDrawStart() {
      this.currRegion = new Region();
      this.currRegion.MakeEmpty();
    }

    internal override void RegisteredDrawEnd(IMouseHandler handler) {
      this.RegisteredDrawEnd(handler, (DrawParams) null);
    }

    /// <summary>
    /// Without a region or an image map it returns and leaves currRegion as it is.
    /// </summary>
    internal override void RegisteredDrawEnd(IMouseHandler handler, DrawParams drawParams) {
      if (this.currRegion == null || this.m_imageMap == null)
        return;
      HitTestResult regionItem = new HitTestResult();
      // The item gets its own clone; currRegion is then set to null, which ends collection.
      regionItem.Region = this.currRegion.Clone();
      regionItem.Handler = handler;
      regionItem.Bounds = this.currRegion.GetBounds(this.g);
      regionItem.DrawParams = drawParams;
      // Only when transform info is present does the item store the inverse of MTransform2, which
      // maps device points back to model space; a singular matrix stores null instead.
      if (drawParams != null && drawParams.TransformInfo != null) {
        Matrix clone = this.MTransform2.Clone();
        if (clone.IsInvertible)
          clone.Invert();
        else
          clone = (Matrix) null;
        regionItem.InverseMatrix = clone;
      }
      this.m_imageMap.AddItem(regionItem);
      this.currRegion = (Region) null;
    }

    /// <summary>
    /// GetSector returns the path in device space. A pen is made only for a visible line with
    /// positive weight and a non-transparent color. The fill is drawn before the outline, so the
    /// outline ends up on top.
    /// </summary>
    protected override void DrawSectorInternal(Line lineStyle, Backdrop fillStyle, PointF center, float innerRx, float innerRy, float outerRx, float outerRy, float startAngle, float sweepAngle) {
      GraphicsPath sector = this.GetSector(lineStyle, fillStyle, center, innerRx, innerRy, outerRx, outerRy, startAngle, sweepAngle);
      Pen pen = null;
      if (lineStyle != null && lineStyle.Weight > 0 && lineStyle.Color != Color.Transparent)
        pen = this.GetPen(lineStyle);
      Brush brush = null;
      if (fillStyle != null) {
        // Radial gradients get an ellipse brush sized to the outer radii rather than GetBrush's
        // radius field.
        if (fillStyle.GraphicsBackdropStyle == BackdropStyle.Gradient && (fillStyle.Gradient == GradientType.FromCenter || fillStyle.Gradient == GradientType.FromCorner))
          brush = this.CreateGradientCenterBrh(center, outerRx, outerRy, fillStyle);
        else {
          brush = this.GetBrush(fillStyle, new PointF(0.0f, 0.0f));
          LinearGradientBrush gradientBrush = brush as LinearGradientBrush;
          // Gradient endpoints are in model space, but the path is already in device space, so
          // MTransform2 is appended to the brush transform.
          if (gradientBrush != null) {
            Matrix transform = gradientBrush.Transform;
            transform.Multiply(this.MTransform2, MatrixOrder.Append);
            gradientBrush.Transform = transform;
          }
        }
      }
      if (brush != null)
        this.g.FillPath(brush, sector);
      if (pen != null)
        this.g.DrawPath(pen, sector);
      if (this.currRegion == null)
        return;
      this.currRegion.Union(sector);
    }

    /// <summary>
    /// Builds the ellipse around the model-space center with the outer radii, and its transform is
    /// MTransform2, so it lines up with the device-space sector path.
    /// </summary>
    private Brush CreateGradientCenterBrh(PointF center, float outerRx, float outerRy, Backdrop fillStyle) {
      Brush brush;
      GraphicsPath path = new GraphicsPath();
      path.AddEllipse(center.X - outerRx, center.Y - outerRy, 2f * outerRx, 2f * outerRy);
      PathGradientBrush pgb = new PathGradientBrush(path);
      pgb.CenterColor = fillStyle.GraphicsColor1;
      pgb.CenterPoint = center;
      pgb.SurroundColors = new[] { fillStyle.GraphicsColor2 };
      pgb.Transform = this.MTransform2;
      brush = pgb;
      return brush;
    }

    /// <summary>
    /// Angles arrive in radians and are converted to degrees; for example start 0 and sweep π/2
    /// become AddArc(…, 0, 90). Non-positive outer radii throw ArgumentOutOfRangeException.
    /// </summary>
    private GraphicsPath GetSector(Line lineStyle, Backdrop fillStyle, PointF center, float innerRx, float innerRy, float outerRx, float outerRy, float startAngle, float sweepAngle) {
      if ((double) outerRx <= 0.0)
        throw new ArgumentOutOfRangeException("outerRx");
      if ((double) outerRy <= 0.0)
        throw new ArgumentOutOfRangeException("outerRy");
      float num1 = (float) (180.0 * (double) startAngle / Math.PI);
      float num2 = (float) (180.0 * (double) sweepAngle / Math.PI);
      GraphicsPath graphicsPath = new GraphicsPath();
      // A full turn is matched only when start is exactly 0 and sweep equals the float value
      // nearest 2π. It becomes the outer ellipse, plus an inner ellipse under Alternate fill, so
      // the overlap is a hole; with inner 20 and outer 50 the ring is 30 wide.
      if ((double) startAngle == 0.0 && (double) sweepAngle == 6.2831854820251465) {
        if ((double) innerRx > 0.0 && (double) innerRy > 0.0) {
          GraphicsPath path = new GraphicsPath();
          path.AddEllipse(center.X - innerRx, center.Y - innerRy, 2f * innerRx, 2f * innerRy);
          graphicsPath.FillMode = FillMode.Alternate;
          graphicsPath.AddPath(path, true);
        }
        GraphicsPath path1 = new GraphicsPath();
        path1.AddEllipse(center.X - outerRx, center.Y - outerRy, 2f * outerRx, 2f * outerRy);
        graphicsPath.AddPath(path1, true);
      } else {
        GraphicsPath path = new GraphicsPath();
        // Partial sector: the inner arc runs forward, a line joins its end to the outer arc's end,
        // and the outer arc reversed returns to the start. This closes an annular wedge, or a pie
        // wedge from the center when there is no inner radius.
        path.AddArc(center.X - outerRx, center.Y - outerRy, 2f * outerRx, 2f * outerRy, num1, num2);
        if ((double) innerRx > 0.0 && (double) innerRy > 0.0) {
          GraphicsPath path1 = new GraphicsPath();
          path1.AddArc(center.X - innerRx, center.Y - innerRy, 2f * innerRx, 2f * innerRy, num1, num2);
          graphicsPath.AddPath(path1, true);
          graphicsPath.AddLine(graphicsPath.GetLastPoint(), path.GetLastPoint());
        } else
          graphicsPath.AddLine(center, path.GetLastPoint());
        path.Reverse();
        graphicsPath.AddPath(path, true);
        graphicsPath.CloseAllFigures();
      }
      // Returned in device space.
      graphicsPath.Transform(this.MTransform2);
      return graphicsPath;
    }

    /// <summary>
    /// Draws one side band of a cone between MinAngle and MinAngle + Span; a zero span draws
    /// nothing. pts[0] is the top center, the origin mapped by TopTransform.
    /// </summary>
    internal override void drawRadialSector(ConeSector rs, float rx, float ry) {
      if (rs.Span == 0)
        return;
      Cone originalCone = rs.cone;
      DeviceGdi.ConeRenderData info = (DeviceGdi.ConeRenderData) originalCone.extraData;
      PointF[] pts = new PointF[1] {
        new PointF(0.0f, 0.0f)
      };
      info.TopTransform.TransformPoints(pts);
      GraphicsPath graphicsPath1 = new GraphicsPath();
      // toGradt is degrees per radian.
      graphicsPath1.AddArc(0.0f - rx, 0.0f - ry, 2f * rx, 2f * ry, (float) (rs.MinAngle * toGradt), (float) (rs.Span * toGradt));
      GraphicsPath graphicsPath2 = (GraphicsPath) graphicsPath1.Clone();
      graphicsPath2.Transform(this.MTransform2);
      // A truncated cone appends the scaled top arc, reversed and mapped by TopTransform, to form
      // a band; a pointed cone closes with a line to the top center.
      if ((double) originalCone.TopRatio > 0.0) {
        float num1 = rx * originalCone.TopRatio;
        float num2 = ry * originalCone.TopRatio;
        GraphicsPath graphicsPath3 = new GraphicsPath();
        graphicsPath3.AddArc(-num1, -num2, 2f * num1, 2f * num2, (float) (rs.MinAngle * toGradt), (float) (rs.Span * toGradt));
        graphicsPath3.Reverse();
        graphicsPath3.Transform(info.TopTransform);
        graphicsPath2.AddPath(graphicsPath3, true);
      } else
        graphicsPath2.AddLine(graphicsPath2.GetLastPoint(), pts[0]);
      graphicsPath2.CloseAllFigures();
      if ((double) DirectionalLightRatio > 0.0) {
        PointF[] points1 = (PointF[]) null;
        float num1 = 0.0f;
        float num2 = 0.0f;
        // num1 is the radius lost per unit of height and num2 the mean radius; for a cylinder both
        // stay 0.
        if ((double) originalCone.TopRatio != 1.0) {
          num2 = (rx + ry) / 2f;
          num1 = (1f - originalCone.TopRatio) * num2 / originalCone.Height;
        }
        bool cone1 = (double) originalCone.TopRatio < 1.0;
        float[] values = CreateColorValues(rx, ry, originalCone.Center, originalCone.BottomY, rs, num1, out points1, cone1);
        Brush light = null;
        Color[] colors = new Color[values.Length];
        SolidBrush solidBrush = info.FillBrush as SolidBrush;
        for (int index = 0; index < values.Length; ++index)
          colors[index] = solidBrush != null ? Device2d.ApplyLightToColor(solidBrush.Color, values[index]) : Device2d.LightToShadeColor(values[index]);
        // Cylinder: each outline point is projected onto a direction built from the device-space
        // axis, and the gradient spans the first to last parameter. Positions are normalised, so
        // parameters 0, 5 and 20 become 0, 0.25 and 1.
        if ((double) originalCone.TopRatio == 1.0) {
          this.MTransform2.TransformPoints(points1);
          PointF[] pts1 = new PointF[1] {
            new PointF(0.0f, 0.0f)
          };
          this.MTransform2.TransformPoints(pts1);
          Point2d point2d = new Point2d(pts[0]) - new Point2d(pts1[0]);
          Point2d point2 = (double) (1f / point2d.Length) * point2d;
          Point2d perpendicularVector = !point2;
          double[] numArray = new double[points1.Length];
          for (int index = 0; index < points1.Length; ++index)
            numArray[index] = Device2d.ComputeIntersectionParameter(point2, perpendicularVector, new Point2d(points1[index]));
          Point2d point2d1 = numArray[0] * perpendicularVector;
          Point2d point2d2 = numArray[points1.Length - 1] * perpendicularVector;
          // Skipped when both ends coincide, since a linear gradient needs two distinct endpoints.
          if (point2d1 != point2d2) {
            double d = numArray[points1.Length - 1] - numArray[0];
            LinearGradientBrush gradientBrush = new LinearGradientBrush((PointF) point2d1, (PointF) point2d2, colors[0], colors[colors.Length - 1]);
            ColorBlend colorBlend = new ColorBlend(colors.Length);
            colorBlend.Colors = colors;
            for (int index = 0; index < colors.Length; ++index)
              colorBlend.Positions[index] = (float) ((numArray[index] - numArray[0]) / d);
            gradientBrush.InterpolationColors = colorBlend;
            light = gradientBrush;
          }
        } else {
          this.MTransform2.TransformPoints(points1);
          // Height still left to the apex. With mean radius 10, TopRatio 0.5 and Height 20, num1
          // is 0.25 and num3 is 20, so the apex sits at BottomY + 40.
          float num3 = num2 * originalCone.TopRatio / num1;
          Matrix matrix = BuildConeTransform(originalCone.Center, Device2d.ObserverRight, Device2d.ObserverForward, originalCone.BottomY + originalCone.Height + num3);
          PointF[] pts1 = new PointF[1] {
            new PointF(0.0f, 0.0f)
          };
          matrix.TransformPoints(pts1);
          GraphicsPath path = new GraphicsPath();
          path.AddLines(points1);
          path.AddLine(path.GetLastPoint(), pts1[0]);
          path.CloseAllFigures();
          // The gradient runs from each outline point's color to the projected apex, whose color
          // is derived from all of them.
          PathGradientBrush pathGradientBrush = new PathGradientBrush(path);
          pathGradientBrush.SurroundColors = colors;
          pathGradientBrush.CenterPoint = pts1[0];
          pathGradientBrush.CenterColor = Device.GetPointCenterColor(colors);
          Blend blend = new Blend(2);
          blend.Positions[0] = 0.0f;
          blend.Positions[1] = 1f;
          blend.Factors[0] = 1f;
          blend.Factors[1] = 1f;
          pathGradientBrush.Blend = blend;
          pathGradientBrush.WrapMode = WrapMode.TileFlipXY;
          light = pathGradientBrush;
        }
        // A non-solid fill such as a pattern is painted first and shaded on top; a solid brush is
        // skipped because its color is already in the light colors.
        if (solidBrush == null && info.FillBrush != null)
          this.g.FillPath(info.FillBrush, graphicsPath2);
        if (light != null)
          this.g.FillPath(light, graphicsPath2);
      } else if (info.FillBrush != null)
        this.g.FillPath(info.FillBrush, graphicsPath2);
      // The outline is stroked only when the span differs from a full turn by more than 1E-08.
      if (info.StrokePen != null && Math.Abs(rs.Span - 6.283185307179586) > 1E-08)
        this.g.DrawPath(info.StrokePen, graphicsPath2);
      if (this.currRegion != null)
        this.currRegion.Union(graphicsPath2);
    }

    /// <summary>
    /// Draws the flat cut face of a cone at angle. The bottom edge runs from the inner to the outer
    /// radius point; for example angle 0 gives (InnerRX, 0) and (OuterRX, 0). The top edge is
    /// scaled by TopRatio and listed in reverse so the path forms a quadrilateral; a pointed cone
    /// uses the apex instead.
    /// </summary>
    protected override void DrawRadialPlane(double angle, Cone cone) {
      DeviceGdi.ConeRenderData info = (DeviceGdi.ConeRenderData) cone.extraData;
      float num1 = (float) ((double) cone.OuterRX * Math.Cos(angle));
      float num2 = (float) ((double) cone.OuterRY * Math.Sin(angle));
      float num3 = (float) ((double) cone.InnerRX * Math.Cos(angle));
      float num4 = (float) ((double) cone.InnerRY * Math.Sin(angle));
      PointF[] points1 = new PointF[2] {
        new PointF(num3, num4),
        new PointF(num1, num2)
      };
      GraphicsPath graphicsPath1 = new GraphicsPath();
      graphicsPath1.AddLines(points1);
      graphicsPath1.Transform(this.MTransform2);
      if ((double) cone.TopRatio > 0.0) {
        points1 = new PointF[2] {
          new PointF(cone.TopRatio * num1, cone.TopRatio * num2),
          new PointF(cone.TopRatio * num3, cone.TopRatio * num4)
        };
      } else {
        points1 = new PointF[1] {
          new PointF(0.0f, 0.0f)
        };
      }
      GraphicsPath graphicsPath2 = new GraphicsPath();
      graphicsPath2.AddLines(points1);
      graphicsPath2.Transform(info.TopTransform);
      graphicsPath1.AddPath(graphicsPath2, true);
      graphicsPath1.CloseAllFigures();
      if ((double) DirectionalLightRatio > 0.0) {
        PointF[] points2 = BuildConeOutline(num1, num2, num3, num4, cone.TopRatio, cone.Height);
        // Unit vector built from the outer point, with its y placed in the z slot and negated.
        Point3d lightSource = new Point3d(num1, 0.0f, -num2);
        lightSource /= lightSource.Length;
        Point3d perpendicularVector = new Point3d(0.0f, 1f, 0.0f);
        Device2d.ILightCalculator lightCalculator = new Device2d.PolygonLightCalculator(points2, new Point3d(cone.Center.X, cone.Center.Y, cone.BottomY), lightSource, perpendicularVector, InfiniteLightSource, LightSource, NormalizedLightSource, DirectionalLightRatio);
        SolidBrush solidBrush = info.FillBrush as SolidBrush;
        Brush brush = null;
        // With an infinite light source the whole plane gets one color from vertex 0; otherwise
        // each outline vertex gets its own color in a path gradient.
        if (InfiniteLightSource) {
          float num8 = lightCalculator.GetLightValue(0);
          brush = new SolidBrush(solidBrush == null ? Device2d.LightToShadeColor(num8) : Device2d.ApplyLightToColor(solidBrush.Color, num8));
        } else {
          Color[] surroundColors = new Color[points2.Length];
          for (int index = 0; index < points2.Length; ++index) {
            float lightValue = lightCalculator.GetLightValue(index);
            surroundColors[index] = solidBrush == null ? Device2d.LightToShadeColor(lightValue) : Device2d.ApplyLightToColor(solidBrush.Color, lightValue);
          }
          brush = new PathGradientBrush(graphicsPath1)
          {
            CenterColor = Device.GetPointCenterColor(surroundColors),
            SurroundColors = surroundColors
          };
        }
        if (solidBrush == null && info.FillBrush != null)
          this.g.FillPath(info.FillBrush, graphicsPath1);
        this.g.FillPath(brush, graphicsPath1);
      } else if (info.FillBrush != null)
        this.g.FillPath(info.FillBrush, graphicsPath1);
      if (info.StrokePen != null)
        this.g.DrawPath(info.StrokePen, graphicsPath1);
      if (this.currRegion == null)
        return;
      this.currRegion.Union(graphicsPath1);
    }

    /// <summary>
    /// extraData is assigned before base.PrepareCone runs, so the base sees this instance. The pen
    /// uses Inset alignment. Gradient fills are replaced by a solid Color2 brush, and the lighting
    /// code shades on top of it.
    /// </summary>
    protected override void PrepareCone(Cone cone) {
      DeviceGdi.ConeRenderData drawingInfo = new DeviceGdi.ConeRenderData();
      cone.extraData = drawingInfo;
      base.PrepareCone(cone);
      if (cone.LineStyle != null && cone.LineStyle.Weight > 0 && cone.LineStyle.Color != Color.Transparent)
        drawingInfo.StrokePen = this.GetPen(cone.LineStyle, false);
      if (cone.FillStyle == null)
        return;
      if (cone.FillStyle.GraphicsBackdropStyle == BackdropStyle.Gradient)
        drawingInfo.FillBrush = this.GetBrush(new Backdrop(cone.FillStyle.GraphicsColor2), new PointF(0.0f, 0.0f));
      else
        drawingInfo.FillBrush = this.GetBrush(cone.FillStyle, new PointF(0.0f, 0.0f));
    }

    /// <summary>
    /// Lids are drawn only when NeedLids is set; the bottom sits at height 0 with full radius.
    /// </summary>
    protected override void DrawConeBottom(Cone cone) {
      if (!this.NeedLids)
        return;
      this.DrawCone(cone, 0.0f, 1f, false);
    }

    /// <summary>
    /// TopTransform becomes MTransform2 only inside the Push/PopState bracket. Pointed cones, with
    /// TopRatio 0, get no top lid.
    /// </summary>
    protected override void DrawConeTop(Cone cone) {
      DeviceGdi.ConeRenderData info = (DeviceGdi.ConeRenderData) cone.extraData;
      this.PushState();
      this.MTransform2 = info.TopTransform;
      if ((double) cone.TopRatio > 0.0 && this.NeedLids)
        this.DrawCone(cone, cone.Height, cone.TopRatio, true);
      this.PopState();
    }

    /// <summary>
    /// Cardinal spline through pointData with the given tension; it is stroked only and adds
    /// nothing to the hit region.
    /// </summary>
    protected override void DrawCurveInternal(Line lineStyle, float tension, PointF[] pointData) {
      GraphicsPath graphicsPath = new GraphicsPath();
      graphicsPath.AddCurve(pointData, tension);
      graphicsPath.Transform(this.MTransform2);
      Pen pen = this.GetPen(lineStyle);
      this.g.DrawPath(pen, graphicsPath);
    }

    /// <summary>
    /// Same Save/Restore pattern as DrawPolygonSimple, so the gradient is mapped with the polygon.
    /// </summary>
    protected override void DrawPolygonLightMap(PointF[] polygon, Color[] colors) {
      GraphicsState gstate = this.g.Save();
      this.g.Transform = this.MTransform2;
      try {
        this.DrawPolygonLightMapUntransformed(polygon, colors);
      } finally {
        this.g.Restore(gstate);
      }
    }

    /// <summary>
    /// Each vertex takes its entry in colors, and the center color is derived from all of them.
    /// GDI+ rejects more surround colors than points.
    /// </summary>
    protected override void DrawPolygonLightMapUntransformed(PointF[] polygon, Color[] colors) {
      PathGradientBrush pathGradientBrush = new PathGradientBrush(polygon);
      Color pointCenterColor = Device.GetPointCenterColor(colors);
      pathGradientBrush.CenterColor = pointCenterColor;
      pathGradientBrush.SurroundColors = colors;
      this.g.FillPolygon((Brush) pathGradientBrush, polygon);
    }

    protected override void PushAAMode(AntiAliasMode mode) {
      this.AAModesStack.Push((object) this.AAMode);
      this.AAMode = mode;
    }

    protected override void PopAAMode() {
      this.AAMode = (AntiAliasMode) this.AAModesStack.Pop();
    }

    /// <summary>
    /// Text changes only the text hint and Graphics only smoothing, so the other setting carries
    /// over; switching from Both to Text keeps AntiAlias smoothing.
    /// </summary>
    private AntiAliasMode AAMode {
      get {
        return this._AAMode;
      }
      set {
        this._AAMode = value;
        switch (value) {
          case AntiAliasMode.None:
            this.g.SmoothingMode = SmoothingMode.None;
            this.g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            break;
          case AntiAliasMode.Text:
            this.g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            break;
          case AntiAliasMode.Graphics:
            this.g.SmoothingMode = SmoothingMode.AntiAlias;
            break;
          case AntiAliasMode.Both:
            this.g.SmoothingMode = SmoothingMode.AntiAlias;
            this.g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            break;
        }
      }
    }

    /// <summary>
    /// An empty rectangle removes clipping; any other rectangle replaces the current clip.
    /// </summary>
    internal override void SetClip(RectangleF rect) {
      if (rect.Equals((object) RectangleF.Empty)) {
        this.g.ResetClip();
      } else {
        this.g.SetClip(rect);
      }
    }

    /// <summary>
    /// Per-cone pen and brush built by PrepareCone; a null pen means no outline, and a null brush
    /// means no base fill.
    /// </summary>
    internal class ConeRenderData : Device2d.ConeDeviceData {
      public Pen StrokePen = null;
      public Brush FillBrush = null;
    }
  }
}
