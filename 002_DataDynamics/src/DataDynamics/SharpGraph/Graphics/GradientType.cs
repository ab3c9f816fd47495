namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// Gradient type.
	/// </summary>
    public enum GradientType
	{
		Horizontal,
		Vertical,
		DiagonalUp,
		DiagonalDown,
		FromCenter,
		FromCorner
	}
}
