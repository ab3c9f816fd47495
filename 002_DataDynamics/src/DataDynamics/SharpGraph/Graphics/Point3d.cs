/*
 * Mutable 3-D point or vector in the device's world. It has arithmetic operators, dot and cross
 * products, and length. Every operator builds a new instance, and Clone copies the three floats
 * into an independent point. Scaling takes the scalar on the right, unlike Point2d.
 */
using System;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// Point or vector in the 3-D world of the device.
	/// </summary>
	public class Point3d : ICloneable
	{
		private float m_x;
		private float m_y;
		private float m_z;

		public Point3d(float x, float y, float z)
		{
			m_x = x;
			m_y = y;
			m_z = z;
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

		public float Z
		{
			get { return m_z; }
			set { m_z = value; }
		}

		public float Length
		{
			// Euclidean length, for example 3 for (1,2,2).
			get { return (float)Math.Sqrt(m_x*m_x + m_y*m_y + m_z*m_z); }
		}

		public object Clone()
		{
			return new Point3d(m_x, m_y, m_z);
		}

		public static Point3d operator -(Point3d a)
		{
			// Unary minus flips every component.
			return new Point3d(-a.m_x, -a.m_y, -a.m_z);
		}

		public static Point3d operator +(Point3d a, Point3d b)
		{
			return new Point3d(a.m_x + b.m_x, a.m_y + b.m_y, a.m_z + b.m_z);
		}

		public static Point3d operator -(Point3d a, Point3d b)
		{
			return new Point3d(a.m_x - b.m_x, a.m_y - b.m_y, a.m_z - b.m_z);
		}

		public static Point3d operator *(Point3d a, float k)
		{
			return new Point3d(a.m_x*k, a.m_y*k, a.m_z*k);
		}

		public static Point3d operator /(Point3d a, float k)
		{
			// Division by zero follows float rules and yields infinities or NaN, never an
			// exception.
			return new Point3d(a.m_x/k, a.m_y/k, a.m_z/k);
		}

		/// <summary>
		/// Dot product.
		/// </summary>
		public static float operator *(Point3d a, Point3d b)
		{
			// For example, (1,2,3)*(4,5,6) = 4 + 10 + 18 = 32.
			return a.m_x*b.m_x + a.m_y*b.m_y + a.m_z*b.m_z;
		}

		/// <summary>
		/// Cross product.
		/// </summary>
		public static Point3d operator ^(Point3d a, Point3d b)
		{
			// The order matters, since a^b = -(b^a). For example, (1,0,0)^(0,1,0) gives (0,0,1).
			return new Point3d(a.m_y*b.m_z - a.m_z*b.m_y, a.m_z*b.m_x - a.m_x*b.m_z, a.m_x*b.m_y - a.m_y*b.m_x);
		}
	}
}
