namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// Backdrop style of shapes.
	/// </summary>
    public enum BackdropStyle
	{
		/// <summary>
		/// Transparent backdrop drawing.
		/// </summary>
		Transparent,
		/// <summary>
		/// Solid backdrop of shape.
		/// </summary>
		Solid,
		/// <summary>
		/// Gradient backdrop of shape.
		/// </summary>
		Gradient,
		/// <summary>
		/// Pattern backdrop of shape.
		/// </summary>
        Pattern,
		/// <summary>
		/// Picture backdrop of shape.
		/// </summary>
		Picture
	}
}
