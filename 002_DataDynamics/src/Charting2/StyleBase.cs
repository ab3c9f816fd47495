/*
 * Holds the look of chart parts as plain style objects. StyleBase gives each style a name that is
 * never null, a visibility flag and a shallow copy; LineStyle adds a line and a fill, and its
 * subclasses add arrow, grid, wall and slice settings. Several setters clamp their input, and
 * SliceStyle ties its angle to the number of segments, so setting either one can change the angle.
 */
using System;
using DataDynamics.SharpGraph.Graphics;

namespace Charting2
{
	/// <summary>
	/// Base class for named styles.
	/// </summary>
	internal class StyleBase
	{
        #region Member Data

        private string name     = string.Empty;
        private bool   visible  = true;

        #endregion
        #region Public Properties

        public string Name
        {
            get { return name; }
            set
            {
                // A null name is stored as an empty string.
                if(value == null)
                    value = string.Empty;
                name = value;
            }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
        #endregion

        #region Public methods
        public virtual StyleBase Clone()
        {
            // MemberwiseClone copies field by field, so a clone shares its Line and CoreBackdrop
            // objects with the original.
            return MemberwiseClone() as StyleBase;
        }
        #endregion
	}
    internal class LineStyle : StyleBase
    {
        #region Member Data

        private Line primaryLine   = null;
        private CoreBackdrop fill  = null;

        #endregion
        #region Public Properties

        public Line PrimaryLine
        {
            get { return primaryLine; }
            set { primaryLine = value; }
        }

        public Line SecondaryLine
        {
            get { return primaryLine; }
            set { primaryLine = value; }
        }

        public CoreBackdrop Fill
        {
            get { return fill; }
            set { fill = value; }
        }
        #endregion

        #region Construction
        public LineStyle()
        {
        }

        /// <summary>
        /// Copies only the line and fill references, not Name or Visible; a null source leaves
        /// every field at its default.
        /// </summary>
        public LineStyle(LineStyle style)
        {
            if(style != null)
            {
                PrimaryLine = style.PrimaryLine;
                Fill = style.Fill;
            }
        }

        #endregion
    }
    internal class ArrowStyle : LineStyle
    {
        #region Member Data

        private CoreBackdrop arrow = null;
        private float arrowLength  = 1f;
        private float arrowWidth   = 10;

        #endregion
        #region Public Properties

        public CoreBackdrop Arrow
        {
            get { return arrow; }
            set { arrow = value; }
        }

        public float ArrowLength
        {
            get { return arrowLength; }
            // Negative arrow lengths and widths are stored as 0.
            set { arrowLength = Math.Max(0, value); }
        }

        public float ArrowWidth
        {
            get { return arrowWidth; }
            set { arrowWidth = Math.Max(0, value); }
        }
        #endregion
    }
    internal class GridStyle : LineStyle
    {
        #region Member Data

        private Line topLine            = null;
        private Line bottomLine         = null;
        private CoreBackdrop topFill    = null;
        private CoreBackdrop bottomFill = null;
        private float thickness;

        #endregion
        #region Public Properties

        public Line TopLine
        {
            get { return topLine; }
            set { topLine = value; }
        }

        public CoreBackdrop TopFill
        {
            get { return topFill; }
            set { topFill = value; }
        }

        public CoreBackdrop BottomFill
        {
            get { return bottomFill; }
            set { bottomFill = value; }
        }

        public Line BottomLine
        {
            get { return bottomLine; }
            set { bottomLine = value; }
        }

        public float Thickness
        {
            get { return thickness; }
            set { thickness = value; }
        }
        #endregion
    }
    internal class WallStyle : LineStyle
    {
        #region Member Data

        private Line outerLine     = null;
        private Line innerLine     = null;
        private Line baseLine      = null;
        private float depth        = 0;

        #endregion
        #region Public Properties

        public Line OuterLine
        {
            get { return outerLine; }
            set { outerLine = value; }
        }

        public Line InnerLine
        {
            get { return innerLine; }
            set { innerLine = value; }
        }

        public Line BaseLine
        {
            get { return baseLine; }
            set { baseLine = value; }
        }

        public float Depth
        {
            get { return depth; }
            set { depth = value; }
        }
        #endregion
    }
    internal class SliceStyle : LineStyle
    {
        #region Member Data

        /// <summary>
        /// Defaults give a triangle at full percentage, angle 0 and length 100; the setters hold
        /// the ranges noted beside each field.
        /// </summary>
        PointShape kind = PointShape.Polygon;                      
        private int   segments = 3;           // [ 3..20 ] items
        private int   percentage = 100;       // [ 0..100 ] %
        private float angle     = 0;          // [-180..180 ] grad
        private float length = 100;		      // [ 0..1000 ]

        #endregion
        #region Public Properties

        public PointShape Kind
        {
            get { return kind; }
            set
            {
                kind = value;
                // Choosing a cone also forces Percentage to 0.
                if(kind == PointShape.Cone)
                    Percentage = 0;
            }
        }

        public int Segments
        {
            get { return segments; }
            set
            {
                // Values outside 3 to 20 are pinned to the nearer limit before the angle is
                // checked again: an angle of 50 with 5 segments becomes 36.
                if (value > 20)
                    value = 20;
                else if (value < 3)
                    value = 3;

                segments = value;
                angle = ClampAngle(angle, value);
            }
        }

        public int Percentage
        {
            get { return percentage; }
            set
            {
                if (value > 100)
                    value = 100;
                else if (value < 0)
                    value = 0;

                percentage = value;
            }
        }

        public float Angle
        {
            get { return angle; }
            set { angle = ClampAngle(value, segments); }
        }

        public float Length
        {
            get { return length; }
            // Length is clamped into 0 to 1000.
            set { length = Math.Min(Math.Max(0, value), 1000); }
        }
        #endregion

        /// <summary>
        /// Keeps the angle times the vertex count within ±180: 100 degrees with 3 vertices gives
        /// 300, so the angle becomes 60; counts below 3 are treated as 3.
        /// </summary>
        private float ClampAngle(float angle, int vertNum)
        {
            vertNum = vertNum < 3 ? 3 : vertNum;

            if (angle * vertNum > 180)
                angle = 180f / vertNum;
            else if (angle * vertNum < -180)
                angle = -180f / vertNum;

            return angle;
        }
    }
}
