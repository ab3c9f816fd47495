using System;

namespace Telrino.OnTime.DataLayer.Exceptions
{
	/// <summary>
	/// An item may not be moved to the workflow step asked for.
	/// </summary>
	public class WorkflowStepException : Exception
	{
		public WorkflowStepException( string message ) : base( message )
		{
		}
	}

	/// <summary>
	/// An incident may not be put at the escalation level asked for.
	/// </summary>
	public class EscalationLevelException : Exception
	{
		public EscalationLevelException( string message ) : base( message )
		{
		}
	}

	/// <summary>
	/// A value of the field lies outside the range it allows.
	/// </summary>
	public class FieldValueOutOfRangeException : Exception
	{
		public FieldValueOutOfRangeException( string fieldLabel, int minRangeValue, int maxRangeValue )
			: base( string.Format( "{0}: {1} - {2}", fieldLabel, minRangeValue, maxRangeValue ) )
		{
			FieldLabel = fieldLabel;
			MinRangeValue = minRangeValue;
			MaxRangeValue = maxRangeValue;
		}

		public string FieldLabel { get; private set; }
		public int MinRangeValue { get; private set; }
		public int MaxRangeValue { get; private set; }
	}
}
