/*
 * Draws a rectangular backdrop as a solid box of six faces on the device's current plane. The
 * front face comes from Bounds in the plane's own units, moved Offset along the chart's Z axis,
 * and it is extruded Depth along the face's normal. Each face is drawn as one shared 1000×1000
 * Rectangle shape, mapped onto that face by resetting the device plane. Faces that point away from
 * the viewer are drawn first, and only when the fill can be seen through; faces that point toward
 * the viewer are drawn last. The device's state is pushed before the first SetPlane and popped in
 * a finally block, so the caller's plane survives even if drawing throws.
 */
using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics.Shapes
{
    internal sealed class BackdropBox : Shape
    {
        #region Constructors

        public BackdropBox(DataDynamics.SharpGraph.Graphics.Line lineStyle, Backdrop fillStyle, RectangleF bounds)
        {
            LineStyle = lineStyle;
            FillStyle = fillStyle;
            Bounds = bounds;
        }

        #endregion

        #region Properties

        public Backdrop FillStyle
        {
            get { return m_FillStyle; }
            set { m_FillStyle = value; }
        }

        public DataDynamics.SharpGraph.Graphics.Line LineStyle
        {
            get { return m_LineStyle; }
            set { m_LineStyle = value; }
        }

        public RectangleF Bounds
        {
            get { return m_Bounds; }
            set { m_Bounds = value; }
        }

        public float Depth
        {
            get { return m_depth; }
            set { m_depth = value; }
        }

        public float Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        #endregion

        #region Implementation

        #region PlaneFrame (class)
        /// <summary>
        /// One face of the box: a corner and the two edge vectors that span it, taken in the order
        /// the visibility test and SetPlane expect.
        /// </summary>
        private sealed class PlaneFrame
        {
            public readonly Point3d Origin;
            public readonly Point3d AxisX;
            public readonly Point3d AxisY;

            public PlaneFrame(Point3d origin, Point3d ox, Point3d oy)
            {
                Origin = origin;
                AxisX = ox;
                AxisY = oy;
            }
        }
        #endregion

        protected override void DrawInternal(Device device)
        {
            try
            {
                device.PushState();

                // Example: Bounds (10, 20, 30, 40) gives o = plane origin + 10·Ox + 20·Oy (plus
                // Offset along Z), ox = 30·Ox and oy = 40·Oy, so ox and oy are the full edges of
                // the front face.
                Point3d o = device.LastPlaneOrigin + 
                    device.LastPlaneOx * Bounds.X + 
                    device.LastPlaneOy * Bounds.Y +
                    Charting2.ChartAxis.ZAxisVector * m_offset;

                Point3d ox = device.LastPlaneOx * Bounds.Width;
                Point3d oy = device.LastPlaneOy * Bounds.Height;
                // The normal comes from the cross product of the two face edges, negated and then
                // scaled to exactly Depth. A zero-area Bounds gives a zero-length normal, so the
                // plane's own axes supply the direction instead.
                Point3d oz = -(ox ^ oy);
                if (oz.Length == 0)
                    oz = -(device.LastPlaneOx ^ device.LastPlaneOy);
                oz *= m_depth / oz.Length;

                // In a left-handed world the cross product points the other way, so the normal is
                // flipped to keep the extrusion on the same side.
                if (device.IsLeftHandWorld)
                {
                    oz = -oz;
                }

                // Faces 0 and 1 are the far and near faces along oy, faces 2 and 4 are the near
                // and far faces along oz, and faces 3 and 5 are the far and near faces along ox.
                // Opposite faces list their axes in opposite order or with a negated axis, so each
                // face's winding points outward for IsPlaneOrientedToObserver.
                PlaneFrame[] ar = new PlaneFrame[]
                                     {
                                         new PlaneFrame(o + oy, ox, oz),
                                         new PlaneFrame(o, oz, ox),
                                         new PlaneFrame(o, ox, oy),
                                         new PlaneFrame(o + ox, oz, oy),
                                         new PlaneFrame(o + ox + oz, -ox, oy),
                                         new PlaneFrame(o + oz, -oz, oy)
                                     };

                // Back faces only need drawing when they can show through the front. That happens
                // when the fill's alpha, or any color the style uses, is below 255, or when the
                // fill is any style not listed.
                bool needBackside = false;
                if (m_FillStyle != null && m_FillStyle.Style != BackdropStyle.Transparent)
                {
                    switch (m_FillStyle.Style)
                    {
                        case BackdropStyle.Solid:
                            needBackside = (m_FillStyle.Alpha < 255) || (m_FillStyle.Color.A < 255);
                            break;
                        case BackdropStyle.Pattern:
                        case BackdropStyle.Gradient:
                            needBackside = (m_FillStyle.Alpha < 255) || (m_FillStyle.Color.A < 255) || (m_FillStyle.Color2.A < 255);
                            break;
                        default:
                            needBackside = true;
                            break;
                    }
                }

                // The face shape is built once at 1000×1000, and the fill is fitted to that square
                // so patterns and gradients span each face. Dividing the plane axes by 1000 below
                // maps the square exactly onto a face.
                RectangleF r = new RectangleF(0, 0, 1000, 1000);
                Rectangle planeShape = new Rectangle(m_LineStyle, m_FillStyle, r);
                if (m_FillStyle != null)
                    m_FillStyle.FitToRectangle(r);

                // Back faces are drawn first, so the front faces painted afterward lie over them.
                // This pass runs only under orthogonal projection.
                if (needBackside && device.Projection == ProjectionType.Orthogonal)
                {
                    for (int i = 0; i < ar.Length; i++)
                    {
                        PlaneFrame plane = ar[i];
                        if (!device.IsPlaneOrientedToObserver(plane.AxisX, plane.AxisY))
                        {
                            device.SetPlane(plane.Origin, plane.AxisX / 1000, plane.AxisY / 1000);
                            SetPlaneFillStyle(planeShape, i);
                            device.Draw(planeShape);
                        }
                    }
                }

                for (int i = 0; i < ar.Length; i++)
                {
                    PlaneFrame plane = ar[i];
                    if (device.IsPlaneOrientedToObserver(plane.AxisX, plane.AxisY))
                    {
                        device.SetPlane(plane.Origin, plane.AxisX / 1000, plane.AxisY / 1000);
                        SetPlaneFillStyle(planeShape, i);
                        device.Draw(planeShape);
                    }
                }
            }
            finally
            {
                device.PopState();
            }

        }

        /// <summary>
        /// For gradient fills, this gives the two end faces along the gradient's direction a solid
        /// fill in the matching end color. Faces 0 and 1 serve a vertical gradient and faces 5 and
        /// 3 a horizontal one; every other face gets the gradient itself. Because each call sets
        /// the fill again, a solid end fill never carries over to the next face. Non-gradient fills
        /// are left as the constructor set them.
        /// </summary>
        void SetPlaneFillStyle(Rectangle planeShape, int planeIndex)
        {
            if( m_FillStyle != null && m_FillStyle.Style == BackdropStyle.Gradient)
            {
                if( (planeIndex == 0 && m_FillStyle.Gradient == GradientType.Vertical ) ||
                    (planeIndex == 5 && m_FillStyle.Gradient == GradientType.Horizontal ))
                {
                    planeShape.FillStyle = new Backdrop(m_FillStyle.Color, m_FillStyle.Alpha );
                }
                else if((planeIndex == 1 && m_FillStyle.Gradient == GradientType.Vertical ) ||
                        (planeIndex == 3 && m_FillStyle.Gradient == GradientType.Horizontal ))
                {
                    planeShape.FillStyle = new Backdrop(m_FillStyle.Color2, m_FillStyle.Alpha );
                }
                else
                {
                    planeShape.FillStyle = m_FillStyle;
                }
            }
        }

        private Backdrop m_FillStyle;
        private DataDynamics.SharpGraph.Graphics.Line m_LineStyle;
        private RectangleF m_Bounds;
        private float m_depth;
        /// <summary>
        /// Distance the front face is moved along the chart's Z axis before extrusion; it defaults
        /// to 0.
        /// </summary>
        float m_offset = 0;
        #endregion
    }
}
