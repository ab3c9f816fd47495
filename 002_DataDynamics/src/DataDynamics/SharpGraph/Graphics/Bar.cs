namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// Extent of the 3-D input region of a device.
	/// </summary>
	public class Bar
	{
		private int m_width;
		private int m_height;
		private int m_depth;

		public Bar(int width, int height, int depth)
		{
			m_width = width;
			m_height = height;
			m_depth = depth;
		}

		public int Width
		{
			get { return m_width; }
		}

		public int Height
		{
			get { return m_height; }
		}

		public int Depth
		{
			get { return m_depth; }
		}
	}
}
