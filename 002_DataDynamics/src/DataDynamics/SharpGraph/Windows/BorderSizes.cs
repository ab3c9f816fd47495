/*
 * Holds four float border widths, one per side and all zero unless set, and converts them into the
 * chart engine's Charting.Padding. CustomBorderDrawerAdapter calls ToNative on what a custom
 * drawer's MeasureBorder returns, so these values become the padding the chart uses for that
 * border.
 */
using System.Drawing.Design;

using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
    public sealed class BorderSizes
    {
        private float m_left = 0;
        private float m_right = 0;
        private float m_top = 0;
        private float m_bottom = 0;
        
        public BorderSizes()
        {}

        public BorderSizes(float left,float right, float top, float bottom)
        {
            m_left = left;
            m_right = right;
            m_top = top;
            m_bottom = bottom;
        }

        public float Left
        {
            get { return m_left; }
            set { m_left= value; }
        }

        public float Right
        {
            get { return m_right; }
            set { m_right= value; }
        }

        public float Top
        {
            get { return m_top; }
            set { m_top= value; }
        }

        public float Bottom
        {
            get { return m_bottom; }
            set { m_bottom= value; }
        }

        /// <summary>
        /// Builds a new Padding on each call and copies each side by name, so later edits to this
        /// object don't reach a Padding already returned.
        /// </summary>
        internal Charting.Padding ToNative()
        {
            Charting.Padding borderSize = new Charting.Padding();
            borderSize.Bottom = Bottom;
            borderSize.Left = Left;
            borderSize.Top = Top;
            borderSize.Right = Right;
            return borderSize;
        }
    }
}
