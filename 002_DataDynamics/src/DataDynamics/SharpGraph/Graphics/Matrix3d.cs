using System;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// 4x4 transform of the 3-D world, for row vectors: a point p maps to p * M, so in a product
	/// A * B the transform A applies first.
	/// </summary>
	public sealed class Matrix3d
	{
		private readonly float[] m;

		/// <summary>
		/// The sixteen elements row by row.
		/// </summary>
		public Matrix3d(float[] elements)
		{
			if (elements == null || elements.Length != 16)
				throw new ArgumentException("A 4x4 matrix needs 16 elements.", "elements");
			m = (float[])elements.Clone();
		}

		public float M11 { get { return m[0]; } }
		public float M12 { get { return m[1]; } }
		public float M21 { get { return m[4]; } }
		public float M22 { get { return m[5]; } }
		public float M41 { get { return m[12]; } }
		public float M42 { get { return m[13]; } }

		public static Matrix3d IdenticalMatrix
		{
			get { return GetScalingMatrix(1f, 1f, 1f); }
		}

		/// <summary>
		/// Rotation about the X axis; the angle is in degrees.
		/// </summary>
		public static Matrix3d GetRotationXMatrix(float angle)
		{
			double a = angle*Math.PI/180.0;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			return new Matrix3d(new float[] {1, 0, 0, 0, 0, c, s, 0, 0, -s, c, 0, 0, 0, 0, 1});
		}

		/// <summary>
		/// Rotation about the Y axis; the angle is in degrees.
		/// </summary>
		public static Matrix3d GetRotationYMatrix(float angle)
		{
			double a = angle*Math.PI/180.0;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			return new Matrix3d(new float[] {c, 0, -s, 0, 0, 1, 0, 0, s, 0, c, 0, 0, 0, 0, 1});
		}

		public static Matrix3d GetScalingMatrix(float sx, float sy, float sz)
		{
			return new Matrix3d(new float[] {sx, 0, 0, 0, 0, sy, 0, 0, 0, 0, sz, 0, 0, 0, 0, 1});
		}

		public static Matrix3d GetTranslationMatrix(float dx, float dy, float dz)
		{
			return new Matrix3d(new float[] {1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, dx, dy, dz, 1});
		}

		/// <summary>
		/// Oblique parallel projection: every unit of depth shifts a point by dx and dy.
		/// </summary>
		public static Matrix3d GetOrtProjectionMatrix(float dx, float dy)
		{
			return new Matrix3d(new float[] {1, 0, 0, 0, 0, 1, 0, 0, dx, dy, 1, 0, 0, 0, 0, 1});
		}

		public static Matrix3d operator *(Matrix3d a, Matrix3d b)
		{
			float[] r = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
				{
					float sum = 0f;
					for (int k = 0; k < 4; k++)
						sum += a.m[i*4 + k]*b.m[k*4 + j];
					r[i*4 + j] = sum;
				}
			return new Matrix3d(r);
		}

		/// <summary>
		/// Row vector times matrix: the transform of the point.
		/// </summary>
		public static Point3d operator *(Point3d p, Matrix3d a)
		{
			float[] m = a.m;
			float x = p.X*m[0] + p.Y*m[4] + p.Z*m[8] + m[12];
			float y = p.X*m[1] + p.Y*m[5] + p.Z*m[9] + m[13];
			float z = p.X*m[2] + p.Y*m[6] + p.Z*m[10] + m[14];
			float w = p.X*m[3] + p.Y*m[7] + p.Z*m[11] + m[15];
			if (w != 0f && w != 1f)
				return new Point3d(x/w, y/w, z/w);
			return new Point3d(x, y, z);
		}

		/// <summary>
		/// Matrix times column vector, i.e. the point under the transposed matrix; for a rotation
		/// this is the inverse rotation.
		/// </summary>
		public static Point3d operator *(Matrix3d a, Point3d p)
		{
			float[] m = a.m;
			float x = m[0]*p.X + m[1]*p.Y + m[2]*p.Z + m[3];
			float y = m[4]*p.X + m[5]*p.Y + m[6]*p.Z + m[7];
			float z = m[8]*p.X + m[9]*p.Y + m[10]*p.Z + m[11];
			return new Point3d(x, y, z);
		}
	}
}
