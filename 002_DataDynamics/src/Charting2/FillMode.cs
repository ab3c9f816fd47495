namespace Charting2
{
	internal enum FillMode
	{
		Solid,
		Hatch,
		Gradient,
		Texture
	}
}
