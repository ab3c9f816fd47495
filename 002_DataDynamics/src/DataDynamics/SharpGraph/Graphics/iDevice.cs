/*
 * Two plain data holders for the graphics layer. RenderState is a mutable set of public viewport,
 * camera, projection and lighting fields with defaults, copied through Clone. MeasureTextInfo
 * carries a text's bounds and its non-rotated bounds, fixed at construction.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DataDynamics.SharpGraph.Graphics
{
	internal class RenderState : ICloneable
	{
		#region ICloneable Members

		/// <summary>
		/// MemberwiseClone is shallow: value-type fields are copied, but fields of reference type
		/// are shared between the original and the copy.
		/// </summary>
		public RenderState Clone()
		{
			return (RenderState)this.MemberwiseClone();
		}

		object ICloneable.Clone()
		{
			return this.MemberwiseClone();
		}

		#endregion

		public Rectangle Viewport;

		public Bar CurrentBar;

		public Point3d Position, Target, Scale;

        public bool IsEnabled = false;
		public float RotationX = 0, RotationY = 0, RotationZ = 0;
        public float Zoom = 0;

		public ProjectionType Projection = ProjectionType.Identical;

		public bool ShowAxes = false;
		public float Depth = 0;
		public bool ShowBackdrop = true;

		public Point3d ViewPoint = new Point3d(0, 0, 1000);
		public Point3d ViewDirection = new Point3d(0, 0, 1);

		public bool IsDirty = false;
		public bool IsFlipped = false;

		public float DX = 0, DY = 0, LightRatio = 0;
		public bool InfiniteLight = true;
		public Point3d PlaneOrigin, PlaneOx, PlaneOy, LightSource;
        
	}

    public sealed class MeasureTextInfo
    {
        /// <summary>
        /// Private, so both rectangles must be supplied; no setters exist, so they cannot change
        /// afterwards.
        /// </summary>
        private MeasureTextInfo()
        {
        }

        public MeasureTextInfo(RectangleF bounds, RectangleF norRotatedBounds)
        {
            m_bounds = bounds;
            m_norRotatedBounds = norRotatedBounds;
        }

        public RectangleF Bounds
        {
            get 
            {
                return m_bounds;
            }
        }

        public RectangleF NorRotatedBounds
        {
            get 
            {
                return m_norRotatedBounds;
            }
        }

        RectangleF m_bounds;
        RectangleF m_norRotatedBounds;
    }
}
