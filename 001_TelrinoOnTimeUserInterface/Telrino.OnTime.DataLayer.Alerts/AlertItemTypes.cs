namespace Telrino.OnTime.DataLayer.Alerts
{
	/// <summary>
	/// The kinds of items alerts are set on; the numbers are the item kinds' (ItemTypes).
	/// </summary>
	public enum AlertItemTypes
	{
		Defect = 0,
		Feature = 1,
		Task = 2,
		Incident = 3
	}
}
