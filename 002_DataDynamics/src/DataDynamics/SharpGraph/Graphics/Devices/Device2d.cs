/*
 * Projects 3D chart geometry onto a 2D output. OnRevalidate builds one 3D transform from rotation,
 * depth mirroring, projection, fit-to-output scaling and a y flip. SetPlane restricts that
 * transform to one 3D plane and turns it into a System.Drawing affine matrix, which the drawing
 * code then uses. Ribbons (3D lines with depth and optional thickness) are split into faces, caps
 * and per-segment quads, drawn in a fixed order and filled through FillPolygonLit with a light
 * calculator. Cones are queued between BeforeGroupDraw and AfterGroupDraw, then drawn as lids,
 * sorted wall sectors and lids again, bracketed by PushState/PopState.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using DataDynamics.SharpGraph.Graphics.Shapes;

using DrawingMatrix = System.Drawing.Drawing2D.Matrix;
using Matrix = DataDynamics.SharpGraph.Graphics.Matrix3d;

namespace DataDynamics.SharpGraph.Graphics.Devices
{
	/// <summary>
	/// Derived devices supply the primitive drawing routines through the abstract members. This
	/// class supplies the transforms, the lighting, the ribbon decomposition and the cone draw
	/// order.
	/// </summary>
	public abstract class Device2d : Device
	{
		/// <summary>
		/// Number of steps an arc of a cone sector is split into; CreateColorValues produces
		/// SectorResolution + 1 samples so both arc ends are included.
		/// </summary>
		protected const int SectorResolution = 10;
		/// <summary>
		/// World-space view direction, recomputed by OnRevalidate; stays (0, 0, 1) for the
		/// identical projection.
		/// </summary>
		private Point3d viewNormal;
		/// <summary>
		/// Full 3D-to-output matrix built by OnRevalidate. Plane matrices are multiplied by it on
		/// the left, so it is applied after the plane mapping.
		/// </summary>
		private Matrix transform;
		/// <summary>
		/// Affine map from the current plane's 2D coordinates to output coordinates. It is replaced
		/// by SetPlane, prepended to by ApplyTransform, and saved and restored with the state
		/// stack.
		/// </summary>
		private DrawingMatrix planeTransform;
		/// <summary>
		/// Rotation, z mirror and projection without the scaling or output placement; used only to
		/// test which way a plane faces the viewer.
		/// </summary>
		private Matrix orientationTransform;
		/// <summary>
		/// Set by SetCurrentCone to whether the cone base plane maps to an invertible 2D matrix; a
		/// plane seen edge-on gives a singular matrix.
		/// </summary>
		private bool needLids;
		protected abstract void DrawRadialPlane(double angle, Cone cone);
		internal abstract void drawRadialSector(ConeSector rs, float rx, float ry);
		protected abstract void DrawPolygonSimple(Backdrop fillStyle, PointF[] polygon);
		protected abstract void DrawPolygonLightMap(PointF[] polygon, Color[] colors);
		protected abstract void DrawPolygonLightMapUntransformed(PointF[] polygon, Color[] colors);
		protected abstract void DrawConeBottom(Cone cone);
		protected abstract void DrawConeTop(Cone cone);
		/// <summary>
		/// Holds two entries per PushState call (3D transform, then plane transform), popped in
		/// reverse order by PopState.
		/// </summary>
		private Stack stateStack = new Stack();
		/// <summary>
		/// Cones deferred by DrawConeInternal until AfterGroupDraw; emptied at the start of each
		/// group.
		/// </summary>
		private ArrayList cones = new ArrayList();
		/// <summary>
		/// Last cone whose base plane was set, so repeated sectors of the same cone skip SetPlane.
		/// </summary>
		private Cone currentCone = null;
		protected Device2d()
		{
		}
		/// <summary>
		/// Read-only view of the 3D transform; derived classes change it only through OnRevalidate
		/// or PopState.
		/// </summary>
		protected Matrix MTransform
		{
			get
			{
				return transform;
			}
		}
		/// <summary>
		/// Plane transform exposed so derived devices can read or replace it while drawing.
		/// </summary>
		protected DrawingMatrix MTransform2
		{
			get
			{
				return planeTransform;
			}
			set
			{
				planeTransform = value;
			}
		}
		internal DrawingMatrix GetPlaneTransform()
		{
			return MTransform2;
		}
		internal Point3d GetViewNormal()
		{
			return viewNormal;
		}
		/// <summary>
		/// Builds the 3D output transform and the view normal from the current rotation angles,
		/// projection, and input and output regions. It must run before SetPlane, because
		/// BuildPlaneTransform reads the result.
		/// </summary>
		protected override void OnRevalidate()
		{
			Matrix matrix, matrix2, matrix3, matrix4, matrix5, matrix6;
			float num, num2, num3, num4, num5;
			Matrix rotationXmatrix = Matrix.GetRotationXMatrix(RotationAngleX);
			Matrix rotationYmatrix = Matrix.GetRotationYMatrix(RotationAngleY);
			// Combined rotation, about X first and then about Y.
			matrix = rotationXmatrix*rotationYmatrix;
			viewNormal = new Point3d(0f, 0f, 1f);
			if (Projection != ProjectionType.Identical)
			{
				viewNormal = matrix*viewNormal;
				// After rotation the normal is sheared by DX and DY, the same offsets handed to
				// the orthogonal projection matrix below.
				viewNormal = new Point3d(viewNormal.X + DX*viewNormal.Z, viewNormal.Y + DY*viewNormal.Z, viewNormal.Z);
			}
			num = InputRegion.Width;
			num2 = InputRegion.Height;
			num3 = InputRegion.Depth;
			num4 = OutputRegion.Width;
			num5 = OutputRegion.Height;
			// Mirrors depth so z maps to depth - z; with depth 10, z = 2 becomes 8.
			matrix2 = Matrix.GetScalingMatrix(1f, 1f, -1f)*Matrix.GetTranslationMatrix(0f, 0f, num3);
			switch (Projection)
			{
				case ProjectionType.Identical:
					matrix3 = Matrix.IdenticalMatrix;
					break;
				case ProjectionType.Orthogonal:
					matrix3 = Matrix.GetOrtProjectionMatrix(DX, DY);
					break;
				// Any projection other than Identical or Orthogonal throws here, at revalidation
				// rather than at draw time.
				default:
					throw new NotImplementedException("This device supports only identical and orthogonal projections.");
			}
			float num6 = num/num2;
			float num7 = num4/num5;
			float num8;
			// Uniform scale that fits the input into the output while keeping its proportions,
			// centering along the slack axis. Example: input 200x100 (ratio 2), output 300x300
			// (ratio 1): scale = 300/200 = 1.5, scaled height 150, shifted down (300 - 150)/2 =
			// 75.
			if (num6 > num7)
			{
				num8 = num4/num;
				matrix4 = Matrix.GetTranslationMatrix(0f, (num5 - num2*num8)/2f, 0f);
			}
			else
			{
				num8 = num5/num2;
				matrix4 = Matrix.GetTranslationMatrix((num4 - num*num8)/2f, 0f, 0f);
			}
			matrix5 = Matrix.GetScalingMatrix(num8, num8, 1f);
			// Flips y and moves the origin to the bottom edge of the output region, so y = 0 maps
			// to OutputRegion.Y + height and larger y goes up on screen.
			matrix6 = Matrix.GetScalingMatrix(1f, -1f, 1f)*Matrix.GetTranslationMatrix(OutputRegion.X, OutputRegion.Y + num5, 0f);
			// Order: rotate, mirror depth, project, scale, center, flip into the output region.
			// Scaling comes before the centering shift because the shift is in output units.
			transform = matrix*matrix2*matrix3*matrix5*matrix4*matrix6;
			orientationTransform = matrix*Matrix.GetScalingMatrix(1f, 1f, -1f)*matrix3;
		}

		/// <summary>
		/// Stores the plane in the base device and rebuilds the 2D plane map. It returns false when
		/// the map is singular, i.e. the plane's axes project onto one line.
		/// </summary>
		public override bool SetPlane(Point3d origin, Point3d oX, Point3d oY)
		{
			base.SetPlane(origin, oX, oY);
			planeTransform = BuildPlaneTransform(origin, oX, oY);
			return MTransform2.IsInvertible;
		}
		/// <summary>
		/// Plane matrix rows are oX, oY, zero and origin, so a point (x, y, 0, 1) becomes origin +
		/// x*oX + y*oY before MTransform carries it to output. Only the x/y columns and translation
		/// are kept, so the output depth is dropped.
		/// </summary>
		protected DrawingMatrix BuildPlaneTransform(Point3d origin, Point3d oX, Point3d oY)
		{
			Matrix matrix = new Matrix(new float[]
				{
					oX.X, oX.Y, oX.Z, 0f,
					oY.X, oY.Y, oY.Z, 0f,
					0f, 0f, 0f, 0f,
					origin.X, origin.Y, origin.Z, 1f
				}
				);
			Matrix matrix2 = matrix*MTransform;
			return new DrawingMatrix(matrix2.M11, matrix2.M12, matrix2.M21, matrix2.M22, matrix2.M41,
			                     matrix2.M42);
		}
		/// <summary>
		/// Pops in reverse of PushState: the plane transform was pushed last. The orientation
		/// transform and view normal are not saved.
		/// </summary>
		internal override void PopState()
		{
			base.PopState();
			planeTransform = (DrawingMatrix)stateStack.Pop();
			transform = (Matrix)stateStack.Pop();
		}
		internal override void PushState()
		{
			base.PushState();
			stateStack.Push(MTransform);
			stateStack.Push(MTransform2);
		}
		/// <summary>
		/// Cone bases are horizontal planes: the 2D center's Y becomes world Z and the height
		/// becomes world Y. With ObserverRight/ObserverForward a base point (x, y) lands at
		/// (center.X + x, height, center.Y - y).
		/// </summary>
		internal DrawingMatrix BuildConeTransform(PointF center, Point3d oX, Point3d oY, float height)
		{
			Point3d origin = new Point3d(center.X, height, center.Y);
			return BuildPlaneTransform(origin, oX, oY);
		}
		/// <summary>
		/// Draws a polyline in the current plane as a ribbon pushed back along the plane normal by
		/// width, optionally thickened upward by thickness. The pieces are drawn in this order: the
		/// shifted face, the start cap, the segment quads, the unshifted face and the end cap. Each
		/// later piece covers the earlier ones.
		/// </summary>
		protected override void DrawLine3dInternal(Line lineStyle, Backdrop realFillStyle, float thickness, float width, PointF[] pointData)
		{
		    int num21;
		    Point2d point2d;
			Backdrop fillStyle = SimplifyFillStyle(realFillStyle);
			int pointCount = pointData.Length;
			Point3d lastPlaneOx = LastPlaneOx;
			Point3d lastPlaneOy = LastPlaneOy;
			Point3d lastPlaneOrigin = LastPlaneOrigin;
			// Depth offset: width units along the negative plane normal.
			Point3d position = (lastPlaneOx^lastPlaneOy)*-width;
			PointF[] array = new PointF[]
				{
					new PointF(0f, 0f)
				};
			MTransform2.TransformPoints(array);
			DrawingMatrix matrix3x = BuildPlaneTransform(lastPlaneOrigin + position, lastPlaneOx, lastPlaneOy);
			PointF[] array2 = new PointF[]
				{
					new PointF(0f, 0f)
				};
			matrix3x.TransformPoints(array2);
			// Screen displacement between the plane and its copy shifted by the depth offset.
			// Translating by it turns front-edge screen points into the shifted edge.
			Point2d vector2d = new Point2d(array2[0].X - array[0].X, array2[0].Y - array[0].Y);
			DrawingMatrix matrix = new DrawingMatrix();
			matrix.Translate(vector2d.X, vector2d.Y);
			PointF[] array3 = (PointF[])pointData.Clone();
			// array3 is the polyline on the plane in screen space; array4 is the same polyline
			// shifted by depth.
			MTransform2.TransformPoints(array3);
			PointF[] array4 = (PointF[])array3.Clone();
			matrix.TransformPoints(array4);
			PointF[] frontLine = null;
			PointF[] rearLine = null;
			PointF[] array5 = null;
			PointF[] array6 = null;
			PointF[] array7 = null;
			RibbonLightCalculator ribbonLightCalculator = null;
			if (thickness > 0f)
			{
				frontLine = new PointF[pointCount];
				Point2d point2d2 = new Point2d(pointData[1]) - new Point2d(pointData[0]);
				// Vertical offset whose perpendicular distance from the first segment equals
				// thickness. Example: segment (3, 4) of length 5, thickness 1: offset 5*1/3 ≈
				// 1.67.
				float num = point2d2.Length*thickness/point2d2.X;
				frontLine[0] = (PointF)(new Point2d(pointData[0]) + new Point2d(0f, num));
				for (int i = 1; i < pointCount - 1; i++)
				{
					Point2d point2d3 = new Point2d(pointData[i + 1]) - new Point2d(pointData[i]);
					Point2d vector2d2 = !point2d2;
					Point2d vector2d3 = !point2d3;
					Point2d vector2d4 = vector2d2 + vector2d3;
					float num2 = vector2d2*vector2d3;
					// Miter join at an interior point. When ! gives unit normals n1 and n2, the
					// offset is thickness along n1 + n2 scaled by 1/(1 + n1·n2). For a straight
					// run (n1 = n2) that is 1/2 of 2n, exactly thickness along n.
					float num3 = (float)(thickness/(vector2d4.Length*Math.Sqrt(0.5*(1.0 + (double)num2))));
					point2d = num3*vector2d4;
					frontLine[i] = (PointF)(new Point2d(pointData[i]) + point2d);
					point2d2 = point2d3;
				}
				num = point2d2.Length*thickness/point2d2.X;
				frontLine[pointCount - 1] = (PointF)(new Point2d(pointData[pointCount - 1]) + new Point2d(0f, num));
				// Reversed so that the base points followed by the top edge form one closed
				// outline. In the result, index pointCount - 1 - i holds the offset of base point
				// i.
				Array.Reverse(frontLine);
				array7 = new PointF[2*pointCount];
				Array.Copy(pointData, 0, array7, 0, pointCount);
				Array.Copy(frontLine, 0, array7, pointCount, pointCount);
				// Built from the untransformed outline so SetSegment can address lower points by
				// index and upper points by index + pointCount.
				ribbonLightCalculator = new RibbonLightCalculator(lastPlaneOrigin, lastPlaneOx, lastPlaneOy, position, array7, width, InfiniteLightSource,
																LightSource, NormalizedLightSource, DirectionalLightRatio);
				MTransform2.TransformPoints(frontLine);
				rearLine = (PointF[])frontLine.Clone();
				matrix.TransformPoints(rearLine);
				// array5 is the thick face on the plane; array6 is the same face shifted by depth.
				array5 = new PointF[2*pointCount];
				Array.Copy(array3, 0, array5, 0, pointCount);
				Array.Copy(frontLine, 0, array5, pointCount, pointCount);
				array6 = new PointF[2*pointCount];
				Array.Copy(array4, 0, array6, 0, pointCount);
				Array.Copy(rearLine, 0, array6, pointCount, pointCount);
				ILightCalculator lightCalculator = null;
				// Light calculators are created only for nonzero directional light, since
				// FillPolygonLit never consults them otherwise.
				if (DirectionalLightRatio != 0f)
				{
					lightCalculator = new PolygonLightCalculator(array7, lastPlaneOrigin + position, lastPlaneOx,
					                                                     lastPlaneOy, InfiniteLightSource, LightSource,
					                                                     NormalizedLightSource, DirectionalLightRatio);
				}
				if (fillStyle != null)
				{
					FillPolygonLit(fillStyle, array6, delegate(Backdrop _fillStyle, PointF[] polygon)
					                            {
					                                DrawPolygonUntransformed(_fillStyle, polygon);
					                            }, delegate(PointF[] polygon, Color[] colors)
					                                                                              	{
					                                                                              		DrawPolygonLightMapUntransformed
					                                                                              			(polygon, colors);
					                                                                              	}, lightCalculator);
				}
				if (lineStyle != null)
				{
					DrawPolyLineUntransformed(lineStyle, array6, true, false);
				}
				// Start cap: base and top corners of the first point, on the plane and shifted.
				PointF[] array8 = new PointF[4];
				array8[0] = array3[0];
				array8[1] = array4[0];
				array8[2] = rearLine[pointCount - 1];
				array8[3] = frontLine[pointCount - 1];
				if (width > 0f)
				{
					lightCalculator = null;
					if (DirectionalLightRatio != 0f)
					{
						// Cap height: the top of the first point minus its base. The cap is lit as
						// a width-by-height rectangle spanned by the depth direction and oY.
						float num4 = array7[2*pointCount - 1].Y - array7[0].Y;
						PointF[] points = new PointF[]
							{
								new PointF(0f, 0f),
								new PointF(width, 0f),
								new PointF(width, num4),
								new PointF(0f, num4)
							};
						lightCalculator = new PolygonLightCalculator(points, lastPlaneOrigin, position,
						                                                     lastPlaneOy, InfiniteLightSource, LightSource,
						                                                     NormalizedLightSource, DirectionalLightRatio);
					}
					if (fillStyle != null)
					{
						FillPolygonLit(fillStyle, array8, delegate(Backdrop _fillStyle, PointF[] polygon)
						                            	{
						                            		DrawPolygonUntransformed(_fillStyle, polygon);
						                            	}, delegate(PointF[] polygon, Color[] colors)
						                                                                              	{
						                                                                              		DrawPolygonLightMapUntransformed
						                                                                              			(polygon, colors);
						                                                                              	},
						         lightCalculator);
					}
				}
				if (lineStyle != null)
				{
					DrawPolyLineUntransformed(lineStyle, array8, true, false);
				}
			}
			else
			{
				ribbonLightCalculator = new RibbonLightCalculator(lastPlaneOrigin, lastPlaneOx, lastPlaneOy, position,
				                                                    pointData, width, InfiniteLightSource, LightSource,
				                                                    NormalizedLightSource, DirectionalLightRatio);
			}
			// Direction across the depth shift; the sign of each segment's product with it decides
			// whether the top or bottom quad of that segment is drawn first.
			Point2d vector2d5 = !vector2d;
			if (thickness == 0f)
			{
				// Flat ribbon: one quad per segment between the plane edge and its shifted copy.
				for (int j = 0; j < pointCount - 1; j++)
				{
					DrawRibbonSegment(false, ribbonLightCalculator, j, j + 1, array3, array4, fillStyle, lineStyle);
				}
			}
			else
			{
				// Splits the segments into runs that keep the same side relative to the depth
				// direction; num21 ends each run.
				for (int k = 0; k < pointCount - 1; k = num21)
				{
					Point2d point2d4 = new Point2d(array3[k + 1]) - new Point2d(array3[k]);
					bool flag = point2d4*vector2d5 > 0f;
					num21 = k + 1;
					while (num21 < pointCount - 1)
					{
						point2d4 = new Point2d(array3[num21 + 1]) - new Point2d(array3[num21]);
						bool flag2 = point2d4*vector2d5 > 0f;
						if (flag != flag2)
						{
							break;
						}
						num21++;
					}
					// For runs on one side the bottom quads are drawn before the top quads; for
					// the other side the top quads are drawn first. The second loop draws the
					// remaining quads of the run.
					for (int l = k; l < num21; l++)
					{
						if (flag)
						{
							DrawRibbonSegment(false, ribbonLightCalculator, l, l + 1, array3, array4, fillStyle, lineStyle);
						}
						else
						{
							// Upper quads index the reversed top edge: pointCount - l - 1 and
							// pointCount - l - 2 are the offsets of base points l and l + 1.
							DrawRibbonSegment(true, ribbonLightCalculator, pointCount - l - 1, pointCount - l - 2, frontLine,
							     rearLine, fillStyle, lineStyle);
						}
					}
					for (int m = k; m < num21; m++)
					{
						if (flag)
						{
							DrawRibbonSegment(true, ribbonLightCalculator, pointCount - m - 1, pointCount - m - 2, frontLine,
							     rearLine, fillStyle, lineStyle);
						}
						else
						{
							DrawRibbonSegment(false, ribbonLightCalculator, m, m + 1, array3, array4, fillStyle, lineStyle);
						}
					}
				}
			}
			if (thickness > 0f)
			{
				ILightCalculator lightCalculator = null;
				if (DirectionalLightRatio != 0f)
				{
					lightCalculator = new PolygonLightCalculator(array7, lastPlaneOrigin, lastPlaneOx, lastPlaneOy,
					                                                     InfiniteLightSource, LightSource,
					                                                     NormalizedLightSource, DirectionalLightRatio);
				}
				if (fillStyle != null)
				{
					FillPolygonLit(fillStyle, array5, delegate(Backdrop _fillStyle, PointF[] polygon)
					                            {
					                                DrawPolygonUntransformed(_fillStyle, polygon);
					                            }, delegate(PointF[] polygon, Color[] colors)
					                                                                              	{
					                                                                              		DrawPolygonLightMapUntransformed
					                                                                              			(polygon, colors);
					                                                                              	}, lightCalculator);
				}
				if (lineStyle != null)
				{
					DrawPolyLineUntransformed(lineStyle, array5, true, false);
				}
				// End cap, built from the last base point and the first entries of the reversed
				// top edges.
				PointF[] array9 = new PointF[4];
				array9[0] = array3[pointCount - 1];
				array9[1] = array4[pointCount - 1];
				array9[2] = rearLine[0];
				array9[3] = frontLine[0];
				if (width > 0f)
				{
					lightCalculator = null;
					if (DirectionalLightRatio != 0f)
					{
						float num5 = array7[pointCount].Y - array7[pointCount - 1].Y;
						PointF[] points2 = new PointF[]
							{
								new PointF(0f, 0f),
								new PointF(width, 0f),
								new PointF(width, num5),
								new PointF(0f, num5)
							};
						// This cap's lighting plane starts at the last point's x along oX; the
						// height comes from the top edge entry next to the last base point.
						lightCalculator = new PolygonLightCalculator(points2,
						                                                     lastPlaneOrigin + lastPlaneOx*pointData[pointCount - 1].X,
						                                                     position, lastPlaneOy, InfiniteLightSource,
						                                                     LightSource, NormalizedLightSource, DirectionalLightRatio);
					}
					if (fillStyle != null)
					{
						FillPolygonLit(fillStyle, array9, delegate(Backdrop _fillStyle, PointF[] polygon)
						                            	{
						                            		DrawPolygonUntransformed(_fillStyle, polygon);
						                            	}, delegate(PointF[] polygon, Color[] colors)
						                                                                              	{
						                                                                              		DrawPolygonLightMapUntransformed
						                                                                              			(polygon, colors);
						                                                                              	},
						         lightCalculator);
					}
				}
				if (lineStyle != null)
				{
					DrawPolyLineUntransformed(lineStyle, array9, true, false);
				}
			}
		}
		/// <summary>
		/// Callback types that let FillPolygonLit serve both drawers taking plane coordinates and
		/// drawers taking points already mapped to screen.
		/// </summary>
		private delegate void PolygonDrawer(Backdrop fillStyle, PointF[] polygon);

		private delegate void LightmapDrawer(PointF[] polygon, Color[] colors);
		/// <summary>
		/// Fills and outlines one quad between two edges at index and nextindex, in the order
		/// edge[index], shifted[index], shifted[next], edge[next]. The light calculator reads its
		/// vertices 0-3 in that same order.
		/// </summary>
		private void DrawRibbonSegment(bool isUpper, RibbonLightCalculator ribbonLightCalculator, int index, int nextindex, PointF[] frontLine, PointF[] rearLine, Backdrop fillStyle, Line lineStyle)
		{
			PointF[] array = new PointF[]
				{
					frontLine[index],
					rearLine[index],
					rearLine[nextindex],
					frontLine[nextindex]
				};
			if (fillStyle != null)
			{
				if (DirectionalLightRatio != 0f)
				{
					// Must precede the fill so the calculator's normal and endpoints match this
					// segment.
					ribbonLightCalculator.SetSegment(index, isUpper);
				}
				FillPolygonLit(fillStyle, array, delegate(Backdrop _fillStyle, PointF[] polygon)
				                           	{
				                           		DrawPolygonUntransformed(_fillStyle, polygon);
				                           	}, delegate(PointF[] polygon, Color[] colors)
				                                                                         	{
				                                                                         		DrawPolygonLightMapUntransformed(polygon,
				                                                                         		                                 colors);
				                                                                         	}, ribbonLightCalculator);
			}
			if (lineStyle != null)
			{
				DrawPolyLineUntransformed(lineStyle, array, true, false);
			}
		}
		/// <summary>
		/// Ribbons cannot carry gradients, so a gradient is replaced by a solid fill of its first
		/// color. A null style stays null, which skips filling.
		/// </summary>
		private static Backdrop SimplifyFillStyle(Backdrop fillStyle)
		{
			Backdrop result;
			if (fillStyle != null && fillStyle.GraphicsBackdropStyle == BackdropStyle.Gradient)
			{
				result = new Backdrop(fillStyle.GraphicsColor1);
			}
			else
			{
				result = fillStyle;
			}
			return result;
		}
		/// <summary>
		/// Light values along the side of a cone sector. points receives the arc of the sector
		/// in the base plane (SectorResolution steps); each value is the light on the side wall
		/// at that point, whose normal leans up by slope when the cone narrows to the top.
		/// </summary>
		internal float[] CreateColorValues(float rx, float ry, PointF center, float bottomY, ConeSector rs, float slope, out PointF[] points, bool hasTop)
		{
			// Example: MinAngle 0, Span π/2: i = 5 samples π/4, and i = 10 reaches the sector end.
			int count = SectorResolution + 1;
			points = new PointF[count];
			float[] values = new float[count];
			for (int i = 0; i < count; i++)
			{
				double angle = rs.MinAngle + rs.Span*i/SectorResolution;
				float cos = (float)Math.Cos(angle);
				float sin = (float)Math.Sin(angle);
				points[i] = new PointF(rx*cos, ry*sin);
				// The base plane maps (x, y) to (center.X + x, bottomY, center.Y - y).
				Point3d normal = new Point3d(cos, hasTop ? slope : 0f, -sin);
				normal /= normal.Length;
				Point3d direction;
				if (InfiniteLightSource)
				{
					direction = NormalizedLightSource;
				}
				else
				{
					// Point light: unit vector from the surface point on the base plane toward the
					// light.
					direction = LightSource + -new Point3d(center.X + points[i].X, bottomY, center.Y - points[i].Y);
					direction /= direction.Length;
				}
				values[i] = ComputeDirectionalLight(direction, normal, DirectionalLightRatio);
			}
			return values;
		}
		/// <summary>
		/// Prepends matrix to the plane transform: points pass through matrix first, then the
		/// existing plane mapping.
		/// </summary>
		internal override void ApplyTransform(DrawingMatrix matrix)
		{
			DrawingMatrix combined = matrix.Clone();
			combined.Multiply(planeTransform, MatrixOrder.Append);
			planeTransform = combined;
		}
		protected static float ComputeDirectionalLight(Point3d v, Point3d normal, float directionalLightRatio)
		{
			return ComputeDirectionalLightIgnoringSide(v, normal, directionalLightRatio, true);
		}
		/// <summary>
		/// Returns 1 + ratio*(n·v - 1). Ratio 0 gives 1, meaning no directional effect; ratio 0.5
		/// with n·v = 0.2 gives 0.6. A negative product is mirrored when ignoreInsideOut is set, so
		/// back faces light like front faces; otherwise it counts as 0.
		/// </summary>
		protected static float ComputeDirectionalLightIgnoringSide(Point3d v, Point3d normal, float directionalLightRatio, bool ignoreInsideOut)
		{
			float num = normal*v;
			if (num < 0f)
			{
				num = (ignoreInsideOut ? -num : 0f);
			}
			float result = 1f + directionalLightRatio*(num - 1f);
			return result;
		}
		/// <summary>
		/// Fills a polygon given in current-plane coordinates through
		/// DrawPolygonSimple/DrawPolygonLightMap. Transparent fills draw nothing at all.
		/// </summary>
		protected override void DrawPolygonInternal(Backdrop fillStyle, PointF[] polygon)
		{
			if (fillStyle.GraphicsBackdropStyle != BackdropStyle.Transparent)
			{
				ILightCalculator callbackCtx = null;
				if (DirectionalLightRatio != 0f)
				{
					callbackCtx = new PolygonLightCalculator(polygon, LastPlaneOrigin, LastPlaneOx, LastPlaneOy, InfiniteLightSource, LightSource, NormalizedLightSource,
															DirectionalLightRatio);
				}
				FillPolygonLit(fillStyle, polygon, delegate(Backdrop _fillStyle, PointF[] _polygon)
				                         	{
				                         		DrawPolygonSimple(_fillStyle, _polygon);
				                         	}, delegate(PointF[] polygon1, Color[] colors)
				                                                                              	{
				                                                                              		DrawPolygonLightMap(polygon1,
				                                                                              		                    colors);
				                                                                              	}, callbackCtx);
			}
		}
		/// <summary>
		/// Applies directional lighting to a fill. With nonzero DirectionalLightRatio,
		/// lightCalculator must be non-null and answer one value per polygon vertex.
		/// </summary>
		private void FillPolygonLit(Backdrop fillStyle, PointF[] polygon, Device2d.PolygonDrawer polygonDrawer, Device2d.LightmapDrawer lightmapDrawer, Device2d.ILightCalculator lightCalculator)
		{
			if (DirectionalLightRatio == 0f)
			{
				polygonDrawer(fillStyle, polygon);
			}
			else
			{
				// An infinite light has a fixed direction and a planar polygon has one normal, so
				// vertex 0's value serves the whole polygon.
				if (InfiniteLightSource)
				{
					float lightValue = lightCalculator.GetLightValue(0);
					if (fillStyle.GraphicsBackdropStyle == BackdropStyle.Solid)
					{
						Backdrop backdrop = (Backdrop)fillStyle.Clone();
						backdrop.GraphicsColor1 = ApplyLightToColor(backdrop.GraphicsColor1, lightValue);
						polygonDrawer(backdrop, polygon);
					}
					else
					{
						if (fillStyle.GraphicsBackdropStyle == BackdropStyle.Pattern)
						{
							Backdrop backdrop2 = (Backdrop)fillStyle.Clone();
							backdrop2.GraphicsColor1 = ApplyLightToColor(backdrop2.GraphicsColor1, lightValue);
							backdrop2.GraphicsColor2 = ApplyLightToColor(backdrop2.GraphicsColor2, lightValue);
							polygonDrawer(backdrop2, polygon);
						}
						else
						{
							// Fill styles other than solid or pattern are drawn unchanged, then
							// covered by translucent black whose opacity grows as light falls.
							polygonDrawer(fillStyle, polygon);
							Backdrop callbackCtx = new Backdrop(LightToShadeColor(lightValue));
							polygonDrawer(callbackCtx, polygon);
						}
					}
				}
				else
				{
					// A point light varies across the polygon, so each vertex gets its own value
					// and the derived device blends a color per vertex.
					float[] array = new float[polygon.Length];
					for (int i = 0; i < polygon.Length; i++)
					{
						array[i] = lightCalculator.GetLightValue(i);
					}
					Color[] array2 = new Color[array.Length];
					for (int j = 0; j < array.Length; j++)
					{
						if (fillStyle.GraphicsBackdropStyle != BackdropStyle.Solid)
						{
							array2[j] = LightToShadeColor(array[j]);
						}
						else
						{
							array2[j] = ApplyLightToColor(fillStyle.GraphicsColor1, array[j]);
						}
					}
					// Solid fills are replaced entirely by the lit vertex colors. Other fills are
					// drawn first and then shaded by the black overlay colors.
					if (fillStyle.GraphicsBackdropStyle != BackdropStyle.Solid)
					{
						polygonDrawer(fillStyle, polygon);
					}
					lightmapDrawer(polygon, array2);
				}
			}
		}
		/// <summary>
		/// Alpha = min(256*(1 - light), 255). Light 1 gives transparent black, 0.5 gives alpha 128,
		/// and 0 or NaN gives opaque black.
		/// </summary>
		protected static Color LightToShadeColor(float lightPower)
		{
			if (float.IsNaN(lightPower))
			{
				lightPower = 0f;
			}
			int a = Math.Min((int)(256f*(1f - lightPower)), 255);
			return Color.FromArgb(a, Color.Black);
		}
		/// <summary>
		/// Scales RGB and keeps alpha: (200, 100, 50) at light 0.6 becomes (120, 60, 30), truncated
		/// toward zero; NaN light gives black.
		/// </summary>
		protected static Color ApplyLightToColor(Color color, float light)
		{
			if (float.IsNaN(light))
			{
				light = 0f;
			}
			return Color.FromArgb(color.A, (int)(light*(float)color.R), (int)(light*(float)color.G),
			                      (int)(light*(float)color.B));
		}
		/// <summary>
		/// Radial profile of a cone wall: inner and outer radius lengths at the base, and at the
		/// given height either scaled by topRatio (a quad) or meeting at the axis (a triangle).
		/// Example: outer (3, 4) has radius 5, and topRatio 0.5 puts the top outer corner at 2.5.
		/// </summary>
		protected PointF[] BuildConeOutline(float outerX, float outerY, float innerX, float innerY, float topRatio, float height)
		{
			PointF[] result = null;
			float num = new Point2d(outerX, outerY).Length;
			float num2 = new Point2d(innerX, innerY).Length;
			if (topRatio > 0f)
			{
				result = new PointF[]
					{
						new PointF(num2, 0f),
						new PointF(num, 0f),
						new PointF(topRatio*num, height),
						new PointF(topRatio*num2, height)
					};
			}
			else
			{
				result = new PointF[]
					{
						new PointF(num2, 0f),
						new PointF(num, 0f),
						new PointF(0f, height)
					};
			}
			return result;
		}
		/// <summary>
		/// Returns t such that x - t*n lies on the line through the origin along v. Requires v.Y ≠
		/// 0 and n not parallel to v.
		/// </summary>
		protected static double ComputeIntersectionParameter(Point2d v, Point2d n, Point2d x)
		{
			return -(v.X/v.Y*x.Y - x.X)/(n.X - v.X/v.Y*n.Y);
		}
		/// <summary>
		/// Starts a new group with no deferred cones.
		/// </summary>
		protected override void BeforeGroupDraw()
		{
			base.BeforeGroupDraw();
			if (cones.Count != 0)
			{
				cones.Clear();
			}
		}
		/// <summary>
		/// Cones are only queued here; all drawing happens in AfterGroupDraw, so sectors of
		/// different cones can be sorted together.
		/// </summary>
		protected override void DrawConeInternal(Cone cone)
		{
			cones.Add(cone);
		}
		/// <summary>
		/// Draws the queued cones in back-to-front order. Lids on one side come first, chosen by
		/// whether the horizontal base plane faces the observer. The sectors of the first list
		/// follow: outer walls with their radial planes, then inner walls. Next, the second list
		/// draws inner walls, then radial planes with outer walls. The opposite lids come last.
		/// </summary>
		protected override void AfterGroupDraw()
		{
			if (cones.Count != 0)
			{
				foreach (object obj0 in cones)
				{
					Cone cone = (Cone)obj0;
					PrepareCone(cone);
				}
				// Saves the transforms, because every SetCurrentCone call below replaces the plane
				// transform.
				StartConeDraw();
				if (IsPlaneOrientedToObserver(Device2d.ObserverRight, Device2d.ObserverForward))
				{
					DrawConeBottoms();
				}
				else
				{
					DrawConeTops();
				}
				ArrayList arrayList = new ArrayList();
				ArrayList arrayList2 = new ArrayList();
				foreach (object obj1 in cones)
				{
					Cone cone2 = (Cone)obj1;
					// Each cone's ConeDeviceData must already have been filled by PrepareCone,
					// since the comparer reads TopTransform.
					ConeSectorBuilder.BuildConeSectors(cone2, this, arrayList2, arrayList);
				}
				arrayList.Sort(new RadialSectorComparer(true));
				arrayList2.Sort(new RadialSectorComparer(false));
				foreach (object obj in arrayList)
				{
					ConeSector t = (ConeSector)obj;
					SetCurrentCone(t.cone);
					// An exception from drawing a wall is swallowed, so the remaining sectors
					// still draw.
					try
					{
						drawRadialSector(t, t.cone.OuterRX, t.cone.OuterRY);
					}
					catch
					{
					}
					if (t.startPoint is ArcEdgeAngle)
					{
						DrawRadialPlane(t.startPoint.Angle, t.cone);
					}
					if (t.endPoint is ArcEdgeAngle)
					{
						DrawRadialPlane(t.endPoint.Angle, t.cone);
					}
					FinishCone(t.cone);
				}
				foreach (object obj2 in arrayList)
				{
					ConeSector j = (ConeSector)obj2;
					SetCurrentCone(j.cone);
					if (j.cone.InnerRatio > 0f)
					{
						drawRadialSector(j, j.cone.InnerRX, j.cone.InnerRY);
					}
					FinishCone(j.cone);
				}
				foreach (object obj3 in arrayList2)
				{
					ConeSector k = (ConeSector)obj3;
					SetCurrentCone(k.cone);
					if (k.cone.InnerRatio > 0f)
					{
						try
						{
							drawRadialSector(k, k.cone.InnerRX, k.cone.InnerRY);
						}
						catch
						{
						}
					}
					FinishCone(k.cone);
				}
				foreach (object obj4 in arrayList2)
				{
					ConeSector l = (ConeSector)obj4;
					SetCurrentCone(l.cone);
					if (l.startPoint is ArcEdgeAngle)
					{
						DrawRadialPlane(l.startPoint.Angle, l.cone);
					}
					if (l.endPoint is ArcEdgeAngle)
					{
						DrawRadialPlane(l.endPoint.Angle, l.cone);
					}
					try
					{
						drawRadialSector(l, l.cone.OuterRX, l.cone.OuterRY);
					}
					catch
					{
					}
					FinishCone(l.cone);
				}
				if (IsPlaneOrientedToObserver(Device2d.ObserverRight, Device2d.ObserverForward))
				{
					DrawConeTops();
				}
				else
				{
					DrawConeBottoms();
				}
				EndConeDraw();
				base.AfterGroupDraw();
			}
		}
		/// <summary>
		/// Draws every cone's top lid, skipping cones whose InnerRatio is 1 or more. A vertical
		/// gradient is swapped temporarily for its first color and restored after drawing.
		/// </summary>
		private void DrawConeTops()
		{
			foreach (object obj in cones)
			{
				Cone cone = (Cone)obj;
				if (cone.InnerRatio < 1f)
				{
					SetCurrentCone(cone);
					if (cone.FillStyle.GraphicsBackdropStyle == BackdropStyle.Gradient&&
						cone.FillStyle.Gradient == GradientType.Vertical)
					{
						Backdrop fillStyle = cone.FillStyle;
						cone.FillStyle = new Backdrop(fillStyle.GraphicsColor1);
						DrawConeTop(cone);
						cone.FillStyle = fillStyle;
					}
					else
					{
						DrawConeTop(cone);
					}
					FinishCone(cone);
				}
			}
		}
		/// <summary>
		/// Same as DrawConeTops for the bottom lid, using the gradient's second color.
		/// </summary>
		private void DrawConeBottoms()
		{
			foreach (object obj in cones)
			{
				Cone cone = (Cone)obj;
				if (cone.InnerRatio < 1f)
				{
					SetCurrentCone(cone);
					if (cone.FillStyle.GraphicsBackdropStyle == BackdropStyle.Gradient&&
						cone.FillStyle.Gradient == GradientType.Vertical)
					{
						Backdrop fillStyle = cone.FillStyle;
						cone.FillStyle = new Backdrop(fillStyle.GraphicsColor2);
						DrawConeBottom(cone);
						cone.FillStyle = fillStyle;
					}
					else
					{
						DrawConeBottom(cone);
					}
					FinishCone(cone);
				}
			}
		}
		/// <summary>
		/// Caches each cone's top and bottom plane transforms and base center in its
		/// ConeDeviceData. Gradients other than FromCenter and FromCorner are permanently replaced
		/// on the cone by a solid first color.
		/// </summary>
		protected virtual void PrepareCone(Cone cone)
		{
			DrawingMatrix matrix3x = BuildConeTransform(cone.Center, Device2d.ObserverRight, Device2d.ObserverForward, cone.BottomY + cone.Height);
			DrawingMatrix matrix3x2 = BuildConeTransform(cone.Center, Device2d.ObserverRight, Device2d.ObserverForward, cone.BottomY);
			Point3d origin = new Point3d(cone.Center.X, cone.BottomY, cone.Center.Y);
			Device2d.ConeDeviceData deviceData2d = (Device2d.ConeDeviceData)cone.extraData;
			deviceData2d.TopTransform = matrix3x;
			deviceData2d.BottomTransform = matrix3x2;
			deviceData2d.BaseCenter = origin;
			if (cone.FillStyle != null&&cone.FillStyle.GraphicsBackdropStyle == BackdropStyle.Gradient&&
				cone.FillStyle.Gradient != GradientType.FromCenter&&
				cone.FillStyle.Gradient != GradientType.FromCorner)
			{
				cone.FillStyle = new Backdrop(cone.FillStyle.GraphicsColor1);
			}
		}
		/// <summary>
		/// Reflects the most recent cone base plane set by SetCurrentCone.
		/// </summary>
		public bool NeedLids
		{
			get
			{
				return needLids;
			}
		}
		/// <summary>
		/// Returns true only when the cone changed and its base plane was applied. A cone with a
		/// mouse handler then opens a registered draw region, which FinishCone closes.
		/// </summary>
		protected virtual bool SetCurrentCone(Cone cone)
		{
			bool result;
			if (currentCone == cone)
			{
				result = false;
			}
			else
			{
				Device2d.ConeDeviceData deviceData2d = (Device2d.ConeDeviceData)cone.extraData;
				SetPlane(deviceData2d.BaseCenter, Device2d.ObserverRight, Device2d.ObserverForward);
				needLids = MTransform2.IsInvertible;
				if (cone.MouseHandler != null)
				{
					RegisteredDrawStart();
				}
				currentCone = cone;
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Maps a point from the cone's top plane to the output and back through the inverse of the
		/// current plane transform. The result is the point in current-plane coordinates that lands
		/// on the same screen spot.
		/// </summary>
		internal override PointF TransformPointToTopOfCone(Cone cone, PointF f)
		{
			Device2d.ConeDeviceData deviceData2d = cone.extraData as Device2d.ConeDeviceData;
			if (deviceData2d == null)
			{
				throw new InvalidOperationException("Can't find device data. Cone should be drawn using device prior to calling this method");
			}
			DrawingMatrix matrix3x = deviceData2d.TopTransform;
			DrawingMatrix matrix3x2 = MTransform2.Clone();
			matrix3x2.Invert();
			PointF[] points = new PointF[]
				{
					f
				};
			matrix3x.TransformPoints(points);
			matrix3x2.TransformPoints(points);
			return points[0];
		}
		protected void FinishCone(Cone cone)
		{
			if (cone.MouseHandler != null)
			{
				RegisteredDrawEnd(cone.MouseHandler, cone.HitParams);
			}
		}
		/// <summary>
		/// Paired with EndConeDraw, which restores the transforms saved here.
		/// </summary>
		protected virtual void StartConeDraw()
		{
			PushState();
		}
		protected virtual void EndConeDraw()
		{
			PopState();
		}
		/// <summary>
		/// Builds a vector perpendicular to the normal, (ny, -nx, 0), or (0, nz, -ny) when the
		/// normal lies on Z. The second vector is the normal crossed with it. Their cross product
		/// is the normal times the first vector's squared length, so the plane test matches the
		/// normal's facing.
		/// </summary>
		protected override bool IsVectorOrientedToObserverImpl(Point3d planeNormal)
		{
			Point3d vector3d;
			if (planeNormal.X != 0f || planeNormal.Y != 0f)
			{
				vector3d = new Point3d(planeNormal.Y, -planeNormal.X, 0f);
			}
			else
			{
				vector3d = new Point3d(0f, planeNormal.Z, -planeNormal.Y);
			}
			Point3d v = planeNormal^vector3d;
			return IsPlaneOrientedToObserverImpl(vector3d, v);
		}
		/// <summary>
		/// Projects both in-plane vectors with the orientation transform and checks the z of their
		/// cross product. A plane seen exactly edge-on (z = 0) counts as facing the observer.
		/// </summary>
		protected override bool IsPlaneOrientedToObserverImpl(Point3d v1, Point3d v2)
		{
			Point3d point3d = v1*orientationTransform;
			Point3d point3d2 = v2*orientationTransform;
			Point3d point3d3 = point3d^point3d2;
			return point3d3.Z >= 0f;
		}
		/// <summary>
		/// Basis of the horizontal base plane used for cones; ObserverForward maps plane y to world
		/// -Z.
		/// </summary>
		internal static readonly Point3d ObserverRight = new Point3d(1f, 0f, 0f);
		internal static readonly Point3d ObserverForward = new Point3d(0f, 0f, - 1f);

		/// <summary>
		/// Lights one ribbon quad at a time. SetSegment fixes the segment's normal and endpoints,
		/// and GetLightValue then answers for the quad's four vertices.
		/// </summary>
		private class RibbonLightCalculator : Device2d.ILightCalculator
		{
			private Point3d planeOrigin;
			private Point3d planeOx;
			private Point3d planeOy;
			private PointF[] ribbon;
			private bool infiniteLightSource;
			private Point3d lightSource;
			private Point3d normalizedLightSource;
			private float directionalLightRatio;
			/// <summary>
			/// Added to vertices 1 and 2 of each quad, which lie on the depth-shifted edge.
			/// </summary>
			private Point3d depthOffset;
			/// <summary>
			/// Number of lower points in the outline; upper points start at this index.
			/// </summary>
			private int halfLength;
			private Point3d normal;
			private Point2d nextPoint;
			private Point2d currentPoint;
			private RibbonLightCalculator()
			{
			}
			public RibbonLightCalculator(Point3d plainOrigin, Point3d plainOx, Point3d plainOy, Point3d depthOffset, PointF[] untransformedRibbon, float width, bool infiniteLightSource, Point3d lightSource, Point3d normalizedLightSource, float directionalLightRatio)
			{
				planeOrigin = plainOrigin;
				planeOx = plainOx;
				planeOy = plainOy;
				ribbon = untransformedRibbon;
				this.infiniteLightSource = infiniteLightSource;
				this.lightSource = lightSource;
				this.normalizedLightSource = normalizedLightSource;
				this.directionalLightRatio = directionalLightRatio;
				this.depthOffset = depthOffset;
				halfLength = untransformedRibbon.Length/2;
			}
			/// <summary>
			/// Upper segments are read backward because the top edge is stored reversed. Index i
			/// with isUpper reads ribbon[i + halfLength] and ribbon[i + halfLength - 1].
			/// </summary>
			public void SetSegment(int plainIndex, bool isUpper)
			{
				if (isUpper)
				{
					plainIndex += halfLength;
				}
				nextPoint = new Point2d(ribbon[plainIndex + (isUpper ? -1 : 1)]);
				currentPoint = new Point2d(ribbon[plainIndex]);
				Point2d segmentNormal = !(nextPoint - currentPoint);
				Point3d planeNormal = planeOx*segmentNormal.X + planeOy*segmentNormal.Y;
				normal = planeNormal/planeNormal.Length;
			}
			float Device2d.ILightCalculator.GetLightValue(int index)
			{
				Point3d direction;
				if (infiniteLightSource)
				{
					direction = normalizedLightSource;
				}
				else
				{
					// Vertices 0 and 1 use the segment start, 2 and 3 its end, matching
					// DrawRibbonSegment's quad order.
					Point2d point = index/2 == 0 ? currentPoint : nextPoint;
					Point3d position = planeOrigin + planeOx*point.X + planeOy*point.Y;
					if (index == 1 || index == 2)
					{
						position += depthOffset;
					}
					direction = lightSource + -position;
					direction /= direction.Length;
				}
				return Device2d.ComputeDirectionalLight(direction, normal, directionalLightRatio);
			}
		}

		/// <summary>
		/// Lights a planar polygon whose points are given in plane coordinates. The normal is
		/// constant, so only the light direction varies per vertex.
		/// </summary>
		internal class PolygonLightCalculator : Device2d.ILightCalculator
		{
			private Point3d planeOrigin;
			private Point3d planeOx;
			private Point3d planeOy;
			private Point3d normal;
			private bool infiniteLightSource;
			private Point3d lightSource;
			private Point3d normalizedLightSource;
			private float directionalLightRatio;
			private PointF[] points = null;
			private PolygonLightCalculator()
			{
			}
			public PolygonLightCalculator(PointF[] points, Point3d planeOrigin, Point3d planeOX, Point3d planeOY, bool infiniteLightSource, Point3d lightSource, Point3d normalizedLightSource, float directionalLightRatio)
			{
				this.points = points;
				this.planeOrigin = planeOrigin;
				planeOx = planeOX;
				planeOy = planeOY;
				this.infiniteLightSource = infiniteLightSource;
				this.lightSource = lightSource;
				this.normalizedLightSource = normalizedLightSource;
				this.directionalLightRatio = directionalLightRatio;
				normal = planeOX ^ planeOY;
				normal /= normal.Length;
			}
			float Device2d.ILightCalculator.GetLightValue(int index)
			{
				PointF point = points[index];
				Point3d direction;
				if (infiniteLightSource)
				{
					direction = normalizedLightSource;
				}
				else
				{
					direction = lightSource + -(planeOrigin + planeOx*point.X + planeOy*point.Y);
					direction /= direction.Length;
				}
				return Device2d.ComputeDirectionalLight(direction, normal, directionalLightRatio);
			}
		}
		/// <summary>
		/// Per-cone cache written by PrepareCone and read when sorting sectors and mapping points
		/// to the cone top.
		/// </summary>
		internal class ConeDeviceData
		{
			public DrawingMatrix TopTransform;
			public DrawingMatrix BottomTransform;
			public Point3d BaseCenter;
		}
		/// <summary>
		/// Orders cone sectors for painter's drawing by projecting sector end points onto the unit
		/// direction of the first sector's coneStartPoint in top-plane screen space. isBackward
		/// true keeps the natural order; false reverses it.
		/// </summary>
		internal class RadialSectorComparer : IComparer
		{
			private bool backward;
			private RadialSectorComparer()
			{
			}
			public RadialSectorComparer(bool isBackward)
			{
				backward = isBackward;
			}
			public int Compare(object x, object y)
			{
				if (x == y)
				{
					return 0;
				}
				int num;
				ConeSector sector = (ConeSector)x;
				ConeSector sector2 = (ConeSector)y;
				DrawingMatrix topTransform = ((Device2d.ConeDeviceData)sector.cone.extraData).TopTransform;
				DrawingMatrix topTransform2 = ((Device2d.ConeDeviceData)sector2.cone.extraData).TopTransform;
				Point2d point2d = sector.coneStartPoint.GetTransformedPoint(topTransform);
				point2d = (double)(1f/point2d.Length)*point2d;
				float num2 = point2d*sector.startPoint.GetTransformedPoint(topTransform);
				float num3 = point2d*sector.endPoint.GetTransformedPoint(topTransform);
				float num4 = point2d*sector2.startPoint.GetTransformedPoint(topTransform2);
				float num5 = point2d*sector2.endPoint.GetTransformedPoint(topTransform2);
				int num6 = Math.Sign(num2);
				int num7 = Math.Sign(num3);
				int num8 = Math.Sign(num4);
				int num9 = Math.Sign(num5);
				// A sector straddles the reference direction when its start and end project with
				// opposite signs, e.g. 0.5 and -0.3. Straddling sectors sort ahead of those that
				// do not.
				bool flag = num6*num7 == - 1;
				bool flag2 = num8*num9 == - 1;
				if (flag && !flag2)
				{
					num = - 1;
				}
				else
				{
					if (flag2 && !flag)
					{
						num = 1;
					}
					else
					{
						if (flag && flag2)
						{
							num = num2.CompareTo(num4);
						}
						else
						{
							// Starts on opposite sides: the one with a positive projection sorts
							// first.
							if (num6*num8 == - 1)
							{
								num = - num6;
							}
							else
							{
								float num10 = Math.Abs(num2) - Math.Abs(num4);
								// Same side: larger absolute start projection sorts later.
								// Differences within 0.001 fall back to comparing absolute end
								// projections.
								num = ((Math.Abs(num10) > 0.001) ? Math.Sign(num10) : Math.Abs((double)num3).CompareTo(Math.Abs((double)num5)));
							}
						}
					}
				}
				if (backward)
				{
					return num;
				}
				return - 1*num;
			}
		}
		/// <summary>
		/// Supplies a light factor for vertex index of the polygon being filled, as consumed by
		/// FillPolygonLit.
		/// </summary>
		internal interface ILightCalculator
		{
			float GetLightValue(int index);
		}

	}
}
