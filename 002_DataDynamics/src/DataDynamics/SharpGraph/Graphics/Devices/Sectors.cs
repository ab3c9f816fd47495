/*
 * Defines the angle objects that BuildConeSectors sorts and matches, and the sector value it
 * produces. SectorAngle holds an angle, orders by it through IComparable, and caches that angle's
 * direction after a matrix transform. Its two subclasses differ only in the key: "f" or "a"
 * followed by a number, which together form the lookup strings. ConeSector pairs two such angles
 * with the cone and a reference angle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using DataDynamics.SharpGraph.Graphics.Shapes;

namespace DataDynamics.SharpGraph.Graphics.Devices
{
    abstract class SectorAngle : IComparable
    {
        double _Angle;
	    Point2d _Vector;
	    protected SectorAngle(){}
        protected SectorAngle(double angle)
	    {
            Angle = angle;
	    }

	    public double Angle
	    {
		    get{return _Angle;}
		    set{_Angle = value;}
	    }

	    private Matrix _matrix = null;
	    internal Point2d GetTransformedPoint(Matrix transform)
	    {
		    // Recomputes only when no matrix is cached or the given one is not Equal to it. The
		    // origin and the unit vector (cos, sin) are both transformed and subtracted, which
		    // removes the translation: angle 0 under scale 2 plus offset (5, 5) gives (2, 0).
		    if(_matrix == null || !_matrix.Equals(transform))
		    {
				PointF[] pts = new PointF[2] {new PointF(0, 0), new PointF((float)Math.Cos(_Angle), (float)Math.Sin(_Angle))};
				_matrix = transform;
				_matrix.TransformPoints(pts);
			    _Vector = new Point2d(pts[1].X - pts[0].X, pts[1].Y - pts[0].Y);

		    }
		    return _Vector;
	    }

	    public abstract string Key{get;}

	    public int CompareTo(object obj)
	    {
		    // Ascending by Angle, which is the order ArrayList.Sort produces; obj must be a
		    // non-null SectorAngle or the cast or member access throws.
		    return Angle.CompareTo(((SectorAngle)obj).Angle);
	    }
    }

    class FaceEdgeAngle : SectorAngle
    {
	    int _number;
	    private FaceEdgeAngle(){}
	    public FaceEdgeAngle(int number, double angle) : base(angle)
	    {
		    _number = number;
	    }

        public override string Key
	    {
		    get{return "f" + _number;}
	    }
    }


    class ArcEdgeAngle : SectorAngle
    {
	    int _number;
	    private ArcEdgeAngle(){}
	    public ArcEdgeAngle(int number, double angle) : base(angle)
	    {
		    _number = number;
	    }

        public override string Key
	    {
		    get{return "a" + _number;}
	    }
    }

    struct ConeSector
    {
        public SectorAngle startPoint, endPoint;
        public Cone cone;
        public SectorAngle coneStartPoint;

        public ConeSector(Cone cone, SectorAngle startPoint, SectorAngle endPoint, SectorAngle coneStartPoint)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.cone = cone;
            this.coneStartPoint = coneStartPoint;

        }

        public double Span
        {
            get
            {		
                // Independent of direction: a start of 5 and an end of 3 give Span 2 and MinAngle
                // 3.
                return Math.Abs(endPoint.Angle - startPoint.Angle);	
            }
        }

        public double MinAngle
        {
            get
            {		
                return Math.Min(startPoint.Angle, endPoint.Angle);
            }
        }
    }
}
