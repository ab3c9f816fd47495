namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// Hit-test context of a drawn item: its index within its owner and the mapper that turns
	/// device points back into user coordinates.
	/// </summary>
	internal class DrawParams
	{
		private int m_index;
		private IPointMapper m_transformInfo;

		internal DrawParams(int index, IPointMapper mapper)
		{
			m_index = index;
			m_transformInfo = mapper;
		}

		public int Index
		{
			get { return m_index; }
		}

		public IPointMapper TransformInfo
		{
			get { return m_transformInfo; }
		}
	}
}
