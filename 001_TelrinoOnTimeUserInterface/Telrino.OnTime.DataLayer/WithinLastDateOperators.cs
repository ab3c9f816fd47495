using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The units of the relative date operators ("within last 3 days") (OperatorId,
	/// ResourceName), keyed by OperatorId.
	/// </summary>
	public static class WithinLastDateOperators
	{
		public static DataTable GetOperators()
		{
			return WithinDateOperators.OperatorTable( "filterCondition_", "days", "weeks", "months", "years" );
		}
	}
}
