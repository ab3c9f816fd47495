namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// An amount of time in a time unit (table TimeUnitTypes); Empty is no amount.
	/// </summary>
	public struct Duration
	{
		public static readonly Duration Empty = new Duration();

		public Duration( float time, int timeUnitTypeId ) : this()
		{
			Time = time;
			TimeUnitTypeId = timeUnitTypeId;
		}

		public float Time { get; private set; }
		public int TimeUnitTypeId { get; private set; }

		public static bool operator ==( Duration a, Duration b ) { return a.Time == b.Time && a.TimeUnitTypeId == b.TimeUnitTypeId; }
		public static bool operator !=( Duration a, Duration b ) { return !( a == b ); }
		public override bool Equals( object obj ) { return obj is Duration && this == ( Duration )obj; }
		public override int GetHashCode() { return Time.GetHashCode() ^ TimeUnitTypeId; }
	}
}
