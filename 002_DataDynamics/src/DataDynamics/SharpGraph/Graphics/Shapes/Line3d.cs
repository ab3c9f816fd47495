/*
 * A line given visible width and thickness, drawn by the device's Draw3dLine from a fill, an
 * outline style and a point array. The points are set only through the constructor and handed to
 * the device unchanged.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DataDynamics.SharpGraph.Graphics.Shapes
{
    public sealed class Line3d : Shape
    {
        #region Constructors / Destructor/ Initializers
        /// <summary>
        /// All construction runs through here, so Thickness starts at 0 unless set later.
        /// </summary>
        private Line3d()
        {
            Thickness = 0;
        }

        public Line3d( Backdrop fillStyle, DataDynamics.SharpGraph.Graphics.Line lineStyle, float width, PointF[] pointData ) : this()
        {
            LineStyle = lineStyle;
            FillStyle = fillStyle;
            Width = width;
            m_pointData = pointData;
        }
        #endregion

        #region Methods

        #region Getters
        /// <summary>
        /// Returns the stored array itself, not a copy, so editing it changes what the next draw
        /// renders.
        /// </summary>
        public PointF[] GetPointData()
        {
            return m_pointData;
        }
        #endregion

        #endregion

        #region Properties
        public float Thickness
        {
            get { return m_thickness; }
            set { m_thickness = value; }
        }

        public float Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public DataDynamics.SharpGraph.Graphics.Line LineStyle
        {
            get { return m_lineStyle; }
            set { m_lineStyle = value; }
        }

        public Backdrop FillStyle
        {
            get { return m_fillStyle; }
            set { m_fillStyle = value; }
        }

        #endregion

        #region Implementation
        /// <summary>
        /// Arguments are passed in the order the device expects: outline, fill, thickness, width,
        /// then points.
        /// </summary>
        protected override void DrawInternal( Device d)
        {
            d.Draw3dLine( LineStyle, FillStyle, Thickness, Width, GetPointData() );
        }
        #endregion

        #region Fields

        private PointF[] m_pointData;
        private float m_thickness;
        private float m_width;
        private DataDynamics.SharpGraph.Graphics.Line m_lineStyle;
        private Backdrop m_fillStyle;
        #endregion
    }
}
