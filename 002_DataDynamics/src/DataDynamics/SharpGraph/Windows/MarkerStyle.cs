namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Defines shape of marker.
	/// </summary>
	public enum MarkerStyle
	{
		/// <summary>
		/// No marker.
		/// </summary>
		None,
		/// <summary>
		/// Marker in form of point.
		/// </summary>
		Point,
		/// <summary>
		/// Marker in form of square.
		/// </summary>
		Square,
		/// <summary>
		/// Marker in form of circle.
		/// </summary>
		Circle,
		/// <summary>
		 /// Marker in form of triangle.
		 /// </summary>
		 Triangle,
		/// <summary>
		/// Marker in form of inversed triangle.
		/// </summary>
		InvTriangle,
		/// <summary>
		/// Marker in form of diamond.
		/// </summary>
		Diamond,
		/// <summary>
		/// Marker in form of pyramid.
		/// </summary>
		Pyramid,
		/// <summary>
		 /// Marker in form of cross.
		 /// </summary>
		Cross
	}
}
