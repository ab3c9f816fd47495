/*
 * A sector shape with height, drawn by the device as a cone or a cut cone. The inner radii are not
 * stored here but derived from the outer radii and InnerRatio, so their setters throw. Drawing
 * hands the whole object to the device's DrawCone, and BottomY serves as its vertical position.
 */
using System;
using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics.Shapes
{
    public sealed class Cone : Sector
    {
        #region Fields

        private float m_height;
        private float m_bottomY;
        private float m_innerRatio;
        private float m_topRatio;

        internal object extraData = null;
        #endregion

        #region Constructors

        private Cone()
        {
        }

        /// <summary>
        /// Defaults describe a full, solid cone: 10 high, resting at 0, no hole (InnerRatio 0) and
        /// a top ratio of 1.
        /// </summary>
        public Cone( Backdrop fillStyle, DataDynamics.SharpGraph.Graphics.Line lineStyle) : base( fillStyle, lineStyle)
        {
            BottomY = 0;
            Height = 10f;
            InnerRatio = 0f;
            TopRatio = 1f;
        }

        #endregion

        #region Properties
        public float Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public float BottomY
        {
            get { return m_bottomY; }
            set { m_bottomY = value; }
        }

        public float InnerRatio
        {
            get { return m_innerRatio; }
            set { m_innerRatio = value; }
        }

        public float TopRatio
        {
            get { return m_topRatio; }
            set { m_topRatio = value; }
        }

        /// <summary>
        /// For example, OuterRX 10 with InnerRatio 0.25 gives an InnerRX of 2.5, and this value
        /// follows any later change to either input.
        /// </summary>
        public override float InnerRX
        {
            get { return OuterRX * InnerRatio; }
            set { throw new InvalidOperationException("Can't set InnerRx explicitly. Use OuterRx and InnerRatio instead."); }
        }

        public override float InnerRY
        {
            get { return OuterRY * InnerRatio; }
            set { throw new InvalidOperationException("Can't set InnerRy explicitly. Use OuterRy and InnerRatio instead."); }
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Draw goes straight to DrawInternal, which passes this object to the device so it can
        /// read height, ratios and angles itself.
        /// </summary>
        internal override void Draw(Device d)
        {
            DrawInternal(d);
        }

        protected override void DrawInternal( Device d)
        {
            d.DrawCone( this );
        }

        public override float GetVerticalPosition()
        {
            return BottomY;
        }
        #endregion
    }
}
