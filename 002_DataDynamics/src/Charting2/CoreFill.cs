namespace Charting2
{
	/// <summary>
	/// Root of the render-side objects that the public items produce (ToCoreObject).
	/// </summary>
	internal abstract class CoreFill
	{
	}
}
