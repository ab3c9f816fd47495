using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics.Shapes
{
    /// <summary>
    /// An elliptical ring segment, given by a center, inner and outer radii on each axis, and a
    /// start and sweep angle, and drawn through the device's DrawSector. The inner radii are
    /// virtual so subclasses such as Cone can derive them, and DrawInternal reads every value
    /// through its property so those overrides take effect.
    /// </summary>
    public class Sector : Shape
    {
        #region Constructors

        /// <summary>
        /// Defaults: a solid disc with radius 10, centered at the origin, with a sweep of 2π as a
        /// float. The inner radii are written to their fields, not through the virtual properties,
        /// because Cone's overrides throw on set and Cone builds on this constructor.
        /// </summary>
        protected Sector()
        {
            Center = new PointF(0, 0);
            m_InnerRX = 0;
            m_InnerRY = 0;
            OuterRX = 10;
            OuterRY = 10;
            StartAngle = 0;
            SweepAngle = 6.2831855f;
        }

        public Sector(Backdrop fillStyle, DataDynamics.SharpGraph.Graphics.Line lineStyle) : this()
        {
            FillStyle = fillStyle;
            LineStyle = lineStyle;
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

        public PointF Center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        /// <summary>
        /// Subclasses may compute this value from other state and refuse a direct set.
        /// </summary>
        public virtual float InnerRX
        {
            get { return m_InnerRX; }
            set { m_InnerRX = value; }
        }

        public virtual float InnerRY
        {
            get { return m_InnerRY; }
            set { m_InnerRY = value; }
        }

        public float OuterRX
        {
            get { return m_OuterRX; }
            set { m_OuterRX = value; }
        }

        public float OuterRY
        {
            get { return m_OuterRY; }
            set { m_OuterRY = value; }
        }

        public float StartAngle
        {
            get { return m_StartAngle; }
            set { m_StartAngle = value; }
        }

        public float SweepAngle
        {
            get { return m_SweepAngle; }
            set { m_SweepAngle = value; }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Every geometric value goes through its property here, so a derived inner radius is the
        /// one the device receives.
        /// </summary>
        protected override void DrawInternal(Device d)
        {
            d.DrawSector(LineStyle, FillStyle, Center, InnerRX,
                InnerRY, OuterRX, OuterRY, StartAngle, SweepAngle, true);
        }

        #endregion

        #region Fields

        private Backdrop m_FillStyle;
        private DataDynamics.SharpGraph.Graphics.Line m_LineStyle;
        private PointF m_Center;
        private float m_InnerRX;
        private float m_InnerRY;
        private float m_OuterRX;
        private float m_OuterRY;
        private float m_StartAngle;
        private float m_SweepAngle;

        #endregion
    }
}
