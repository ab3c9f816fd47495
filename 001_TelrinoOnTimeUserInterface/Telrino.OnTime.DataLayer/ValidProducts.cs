namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The products a field or setting belongs to.
	/// </summary>
	public enum ValidProducts
	{
		OnTime
	}
}
