namespace Telrino.Common.Utilities
{
	/// <summary>
	/// The products a field or setting belongs to.
	/// </summary>
	public enum ValidProducts
	{
		OnTime,
		Scrum,
		None,
		ASixDemoVersion
	}
}
