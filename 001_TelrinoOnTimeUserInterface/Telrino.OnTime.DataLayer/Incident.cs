namespace Telrino.OnTime.DataLayer
{
	public class Incident : OnTimeItem
	{
		/// <summary>
		/// The number of the incident: its id, as incidents are numbered in the order they come.
		/// </summary>
		public string IncidentNumber
		{
			get { return ItemId.ToString(); }
		}

		public override string ItemNumber
		{
			get { return IncidentNumber; }
		}
	}
}
