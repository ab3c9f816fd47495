using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using DataDynamics.SharpGraph.Graphics.Shapes;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// Drawing surface of the chart. Keeps the 3-D view (input bar, output rectangle, rotation,
	/// projection, light), the current drawing plane, the colour mapping and the anti-aliasing
	/// stack, and hands each primitive to the hooks the concrete devices implement.
	/// </summary>
	public abstract class Device : IDrawer
	{
		private Bar m_inputRegion;
		private System.Drawing.Rectangle m_outputRegion;
		private float m_rotationX;
		private float m_rotationY;
		private float m_dx;
		private float m_dy;
		private ProjectionType m_projection = ProjectionType.Identical;
		private bool m_isLeftHandWorld;

		private float m_directionalLightRatio;
		private bool m_infiniteLightSource = true;
		private Point3d m_lightSource = new Point3d(0f, 0f, 1f);

		private Point3d m_planeOrigin = new Point3d(0f, 0f, 0f);
		private Point3d m_planeOx = new Point3d(1f, 0f, 0f);
		private Point3d m_planeOy = new Point3d(0f, 1f, 0f);

		private bool m_preserveColorInfo;
		private IStyleTranslator m_colorMapper;

		private Stack m_states = new Stack();
		private int m_groupDepth;

		protected Device()
		{
		}

		#region IDrawer

		public void Draw(Shape s)
		{
			if (s == null)
				return;
			// A single shape is a group of its own, so deferred shapes (cones) get painted too.
			BeginGroup();
			try
			{
				s.Draw(this);
			}
			finally
			{
				EndGroup();
			}
		}

		public void Draw(ICollection s)
		{
			if (s == null)
				return;
			BeginGroup();
			try
			{
				foreach (object obj in s)
				{
					Shape shape = obj as Shape;
					if (shape != null)
						shape.Draw(this);
				}
			}
			finally
			{
				EndGroup();
			}
		}

		public abstract MeasureTextInfo MeasureText(Text textShape);

		private void BeginGroup()
		{
			if (m_groupDepth++ == 0)
				BeforeGroupDraw();
		}

		private void EndGroup()
		{
			if (--m_groupDepth == 0)
				AfterGroupDraw();
		}

		protected virtual void BeforeGroupDraw()
		{
		}

		protected virtual void AfterGroupDraw()
		{
		}

		#endregion

		#region View settings

		public Bar InputRegion
		{
			get { return m_inputRegion; }
			set
			{
				m_inputRegion = value;
				Revalidate();
			}
		}

		public System.Drawing.Rectangle OutputRegion
		{
			get { return m_outputRegion; }
			set
			{
				m_outputRegion = value;
				Revalidate();
			}
		}

		/// <summary>
		/// Rotation about the X axis in degrees.
		/// </summary>
		public float RotationAngleX
		{
			get { return m_rotationX; }
			set
			{
				m_rotationX = value;
				Revalidate();
			}
		}

		/// <summary>
		/// Rotation about the Y axis in degrees.
		/// </summary>
		public float RotationAngleY
		{
			get { return m_rotationY; }
			set
			{
				m_rotationY = value;
				Revalidate();
			}
		}

		/// <summary>
		/// Horizontal shift per unit of depth of the orthogonal projection.
		/// </summary>
		public float DX
		{
			get { return m_dx; }
			set
			{
				m_dx = value;
				Revalidate();
			}
		}

		/// <summary>
		/// Vertical shift per unit of depth of the orthogonal projection.
		/// </summary>
		public float DY
		{
			get { return m_dy; }
			set
			{
				m_dy = value;
				Revalidate();
			}
		}

		public ProjectionType Projection
		{
			get { return m_projection; }
			set
			{
				m_projection = value;
				Revalidate();
			}
		}

		public bool IsLeftHandWorld
		{
			get { return m_isLeftHandWorld; }
			set { m_isLeftHandWorld = value; }
		}

		/// <summary>
		/// Rebuilds the device transform once the input region is known, then puts the current
		/// plane back on top of it.
		/// </summary>
		private void Revalidate()
		{
			if (m_inputRegion == null)
				return;
			OnRevalidate();
			SetPlane(m_planeOrigin, m_planeOx, m_planeOy);
		}

		protected virtual void OnRevalidate()
		{
		}

		#endregion

		#region Lighting

		/// <summary>
		/// Share of the directional light in the shading: 0 draws flat colours.
		/// </summary>
		public float DirectionalLightRatio
		{
			get { return m_directionalLightRatio; }
			set { m_directionalLightRatio = value; }
		}

		public bool InfiniteLightSource
		{
			get { return m_infiniteLightSource; }
			set { m_infiniteLightSource = value; }
		}

		/// <summary>
		/// Position of the light, or its direction when the source is infinite.
		/// </summary>
		public Point3d LightSource
		{
			get { return m_lightSource; }
			set { m_lightSource = value; }
		}

		public Point3d NormalizedLightSource
		{
			get
			{
				float length = m_lightSource.Length;
				return length == 0f ? new Point3d(0f, 0f, 0f) : m_lightSource/length;
			}
		}

		#endregion

		#region Colour mapping

		public bool PreserveColorInfo
		{
			get { return m_preserveColorInfo; }
			set { m_preserveColorInfo = value; }
		}

		internal IStyleTranslator ColorMapper
		{
			get { return m_colorMapper; }
			set
			{
				m_colorMapper = value;
				if (m_colorMapper != null)
					m_colorMapper.ResetMap();
			}
		}

		private Backdrop Map(Backdrop fillStyle)
		{
			return m_colorMapper == null || fillStyle == null ? fillStyle : m_colorMapper.Translate(fillStyle, m_preserveColorInfo);
		}

		private Line Map(Line lineStyle)
		{
			return m_colorMapper == null || lineStyle == null ? lineStyle : m_colorMapper.Translate(lineStyle, m_preserveColorInfo);
		}

		private TextStyle Map(TextStyle textStyle)
		{
			return m_colorMapper == null || textStyle == null ? textStyle : m_colorMapper.Translate(textStyle, m_preserveColorInfo);
		}

		#endregion

		#region State and plane

		internal virtual void PushState()
		{
			RenderState state = new RenderState();
			state.Viewport = m_outputRegion;
			state.CurrentBar = m_inputRegion;
			state.RotationX = m_rotationX;
			state.RotationY = m_rotationY;
			state.DX = m_dx;
			state.DY = m_dy;
			state.Projection = m_projection;
			state.IsFlipped = m_isLeftHandWorld;
			state.PlaneOrigin = m_planeOrigin;
			state.PlaneOx = m_planeOx;
			state.PlaneOy = m_planeOy;
			state.LightRatio = m_directionalLightRatio;
			state.InfiniteLight = m_infiniteLightSource;
			state.LightSource = m_lightSource;
			m_states.Push(state);
		}

		/// <summary>
		/// Restores the settings saved by the matching PushState; the derived device restores
		/// its own transforms.
		/// </summary>
		internal virtual void PopState()
		{
			RenderState state = (RenderState)m_states.Pop();
			m_outputRegion = state.Viewport;
			m_inputRegion = state.CurrentBar;
			m_rotationX = state.RotationX;
			m_rotationY = state.RotationY;
			m_dx = state.DX;
			m_dy = state.DY;
			m_projection = state.Projection;
			m_isLeftHandWorld = state.IsFlipped;
			m_planeOrigin = state.PlaneOrigin;
			m_planeOx = state.PlaneOx;
			m_planeOy = state.PlaneOy;
			m_directionalLightRatio = state.LightRatio;
			m_infiniteLightSource = state.InfiniteLight;
			m_lightSource = state.LightSource;
		}

		/// <summary>
		/// Makes the plane through origin spanned by oX and oY the one 2-D shapes are drawn in.
		/// Returns false when the plane cannot be drawn in (seen edge-on).
		/// </summary>
		public virtual bool SetPlane(Point3d origin, Point3d oX, Point3d oY)
		{
			m_planeOrigin = origin;
			m_planeOx = oX;
			m_planeOy = oY;
			return true;
		}

		public Point3d LastPlaneOrigin
		{
			get { return m_planeOrigin; }
		}

		public Point3d LastPlaneOx
		{
			get { return m_planeOx; }
		}

		public Point3d LastPlaneOy
		{
			get { return m_planeOy; }
		}

		/// <summary>
		/// Draws in the current state moved by a 2-D transform, until the matching PopTransform.
		/// </summary>
		internal void PushTransform(Matrix transform)
		{
			PushState();
			if (transform != null && !transform.IsIdentity)
				ApplyTransform(transform);
		}

		internal void PopTransform(Matrix transform)
		{
			PopState();
		}

		/// <summary>
		/// Prepends a 2-D transform to the current plane's mapping.
		/// </summary>
		internal virtual void ApplyTransform(Matrix transform)
		{
		}

		public bool IsPlaneOrientedToObserver(Point3d v1, Point3d v2)
		{
			return IsPlaneOrientedToObserverImpl(v1, v2);
		}

		protected abstract bool IsPlaneOrientedToObserverImpl(Point3d v1, Point3d v2);

		protected abstract bool IsVectorOrientedToObserverImpl(Point3d planeNormal);

		internal abstract void SetClip(RectangleF rect);

		#endregion

		#region Anti-aliasing

		public void SetDefaultTextAntiAliasMode(AntiAliasMode mode)
		{
			PushAAMode(mode);
		}

		public void RestoreDefaultTextAntiAliasMode(AntiAliasMode mode)
		{
			PopAAMode();
		}

		protected abstract void PushAAMode(AntiAliasMode mode);

		protected abstract void PopAAMode();

		#endregion

		#region Hit-test registration

		/// <summary>
		/// Starts collecting the area of the next item for the image map.
		/// </summary>
		internal abstract void RegisteredDrawStart();

		internal abstract void RegisteredDrawEnd(IMouseHandler handler);

		internal abstract void RegisteredDrawEnd(IMouseHandler handler, DrawParams drawParams);

		/// <summary>
		/// Ends an item that stands for several (e.g. legend rows); the count travels as the index.
		/// </summary>
		internal void RegisteredDrawItemsEnd(IMouseHandler handler, int itemCount)
		{
			RegisteredDrawEnd(handler, new DrawParams(itemCount, null));
		}

		#endregion

		#region Primitives

		public void DrawLine(Line lineStyle, PointF[] points, bool isClosed)
		{
			if (lineStyle == null || points == null || points.Length < 2)
				return;
			DrawPolyLineInternal(Map(lineStyle), points, isClosed, true);
		}

		public void DrawPolygon(Backdrop fillStyle, PointF[] points)
		{
			if (fillStyle == null || points == null || points.Length < 3)
				return;
			DrawPolygonInternal(Map(fillStyle), points);
		}

		public void Draw3dLine(Line lineStyle, Backdrop fillStyle, float thickness, float width, PointF[] points)
		{
			if (points == null || points.Length < 2)
				return;
			DrawLine3dInternal(Map(lineStyle), Map(fillStyle), thickness, width, points);
		}

		public void DrawCurve(Line lineStyle, float tension, PointF[] points)
		{
			if (lineStyle == null || points == null || points.Length < 2)
				return;
			DrawCurveInternal(Map(lineStyle), tension, points);
		}

		/// <summary>
		/// Elliptic sector or ring segment; angles in radians.
		/// </summary>
		public void DrawSector(Line lineStyle, Backdrop fillStyle, PointF center, float innerRx, float innerRy, float outerRx, float outerRy, float startAngle, float sweepAngle, bool transform)
		{
			if (lineStyle == null && fillStyle == null)
				return;
			DrawSectorInternal(Map(lineStyle), Map(fillStyle), center, innerRx, innerRy, outerRx, outerRy, startAngle, sweepAngle);
		}

		public void DrawCone(Cone cone)
		{
			if (cone == null)
				return;
			cone.FillStyle = Map(cone.FillStyle);
			cone.LineStyle = Map(cone.LineStyle);
			DrawConeInternal(cone);
		}

		internal void DrawText(TextStyle textStyle, PointF anchorPoint, string text, Line boundStrokeStyle, Backdrop boundFillStyle)
		{
			if (textStyle == null)
				return;
			DrawTextInternal(Map(textStyle), anchorPoint, text, Map(boundStrokeStyle), Map(boundFillStyle));
		}

		/// <summary>
		/// Fills a polygon given in device coordinates.
		/// </summary>
		internal void DrawPolygonUntransformed(Backdrop fillStyle, PointF[] points)
		{
			if (fillStyle == null || points == null || points.Length < 3)
				return;
			DrawPolygonUntransformedInternal(Map(fillStyle), points);
		}

		/// <summary>
		/// Strokes a polyline given in device coordinates.
		/// </summary>
		internal void DrawPolyLineUntransformed(Line lineStyle, PointF[] points, bool isClosed, bool centerLine)
		{
			if (lineStyle == null || points == null || points.Length < 2)
				return;
			DrawPolyLineUntransformedInternal(Map(lineStyle), points, isClosed, centerLine);
		}

		protected abstract void DrawPolyLineInternal(Line lineStyle, PointF[] polyLine, bool isClosed, bool centerLine);

		protected abstract void DrawPolyLineUntransformedInternal(Line lineStyle, PointF[] polyLine, bool isClosed, bool centerLine);

		protected abstract void DrawPolygonInternal(Backdrop fillStyle, PointF[] polygon);

		protected abstract void DrawPolygonUntransformedInternal(Backdrop fillStyle, PointF[] polygon);

		protected abstract void DrawLine3dInternal(Line lineStyle, Backdrop fillStyle, float thickness, float width, PointF[] pointData);

		protected abstract void DrawTextInternal(TextStyle textStyle, PointF anchorPoint, string text, Line boundStrokeStyle, Backdrop boundFillStyle);

		protected abstract void DrawSectorInternal(Line lineStyle, Backdrop fillStyle, PointF center, float innerRx, float innerRy, float outerRx, float outerRy, float startAngle, float sweepAngle);

		protected abstract void DrawCurveInternal(Line lineStyle, float tension, PointF[] pointData);

		protected abstract void DrawConeInternal(Cone cone);

		internal abstract PointF TransformPointToTopOfCone(Cone cone, PointF point);

		#endregion

		#region Helpers

		internal static RectangleF GetBoundingRectangle(PointF[] points)
		{
			if (points == null || points.Length == 0)
				return RectangleF.Empty;
			float left = points[0].X, right = points[0].X, top = points[0].Y, bottom = points[0].Y;
			foreach (PointF p in points)
			{
				left = Math.Min(left, p.X);
				right = Math.Max(right, p.X);
				top = Math.Min(top, p.Y);
				bottom = Math.Max(bottom, p.Y);
			}
			return RectangleF.FromLTRB(left, top, right, bottom);
		}

		/// <summary>
		/// Average of the colours, for the centre of a path gradient.
		/// </summary>
		internal static Color GetPointCenterColor(Color[] colors)
		{
			if (colors == null || colors.Length == 0)
				return Color.Empty;
			int a = 0, r = 0, g = 0, b = 0;
			foreach (Color c in colors)
			{
				a += c.A;
				r += c.R;
				g += c.G;
				b += c.B;
			}
			int n = colors.Length;
			return Color.FromArgb(a/n, r/n, g/n, b/n);
		}

		/// <summary>
		/// Where a picture that is neither stretched nor tiled is put inside the polygon's bounds.
		/// </summary>
		internal PointF GetPolygonPoint(PointF[] polygon, Backdrop fillStyle)
		{
			RectangleF bounds = GetBoundingRectangle(polygon);
			float w = fillStyle.GraphicsSampleSizeX;
			float h = fillStyle.GraphicsSampleSizeY;
			float centerX = bounds.X + (bounds.Width - w)/2f;
			float centerY = bounds.Y + (bounds.Height - h)/2f;
			switch (fillStyle.PictureAlignment)
			{
				case PicturePutStyle.Top:
					return new PointF(centerX, bounds.Top);
				case PicturePutStyle.Bottom:
					return new PointF(centerX, bounds.Bottom - h);
				case PicturePutStyle.Left:
					return new PointF(bounds.Left, centerY);
				case PicturePutStyle.Right:
					return new PointF(bounds.Right - w, centerY);
				case PicturePutStyle.Centered:
					return new PointF(centerX, centerY);
				default:
					return bounds.Location;
			}
		}

		#endregion
	}
}
