/*
 * Mutable 2-D point or vector with value equality. Its operators always return new instances and
 * never change their operands. They cover addition, subtraction, dot product, scaling and a unit
 * perpendicular. A point converts explicitly to a GDI+ PointF. Equality and the hash code both
 * come from the two float coordinates, so equal points hash alike.
 */
using System;
using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// Point or vector in a plane.
	/// </summary>
	public class Point2d
	{
		private float m_x;
		private float m_y;

		public Point2d(float x, float y)
		{
			m_x = x;
			m_y = y;
		}

		public Point2d(PointF point) : this(point.X, point.Y)
		{
		}

		public float X
		{
			get { return m_x; }
			set { m_x = value; }
		}

		public float Y
		{
			get { return m_y; }
			set { m_y = value; }
		}

		public float Length
		{
			// Euclidean length, for example 5 for (3,4).
			get { return (float)Math.Sqrt(m_x*m_x + m_y*m_y); }
		}

		public static Point2d operator +(Point2d a, Point2d b)
		{
			return new Point2d(a.m_x + b.m_x, a.m_y + b.m_y);
		}

		public static Point2d operator -(Point2d a, Point2d b)
		{
			return new Point2d(a.m_x - b.m_x, a.m_y - b.m_y);
		}

		/// <summary>
		/// Dot product.
		/// </summary>
		public static float operator *(Point2d a, Point2d b)
		{
			// For example, (1,2)*(3,4) = 3 + 8 = 11.
			return a.m_x*b.m_x + a.m_y*b.m_y;
		}

		/// <summary>
		/// The scalar goes on the left only; the product is computed in double and then narrowed to
		/// float.
		/// </summary>
		public static Point2d operator *(double k, Point2d a)
		{
			return new Point2d((float)(k*a.m_x), (float)(k*a.m_y));
		}

		/// <summary>
		/// Unit vector perpendicular to the given one (turned a quarter to the left).
		/// </summary>
		public static Point2d operator !(Point2d a)
		{
			float length = a.Length;
			// A zero vector gives (0,0) instead of dividing by zero.
			if (length == 0f)
				return new Point2d(0f, 0f);
			// For example, (3,4) has length 5 and gives (-0.8, 0.6).
			return new Point2d(-a.m_y/length, a.m_x/length);
		}

		public static bool operator ==(Point2d a, Point2d b)
		{
			// The casts to object keep the null test from calling this operator again. Two nulls
			// are equal; a single null is unequal.
			if ((object)a == null || (object)b == null)
				return (object)a == (object)b;
			return a.m_x == b.m_x && a.m_y == b.m_y;
		}

		public static bool operator !=(Point2d a, Point2d b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			// The as cast yields null for any other type, so comparing with a non-Point2d returns
			// false.
			return this == obj as Point2d;
		}

		public override int GetHashCode()
		{
			// XOR of the component hashes, so equal coordinates always give equal hashes.
			return m_x.GetHashCode() ^ m_y.GetHashCode();
		}

		public static explicit operator PointF(Point2d a)
		{
			// A null argument throws NullReferenceException.
			return new PointF(a.m_x, a.m_y);
		}
	}
}
