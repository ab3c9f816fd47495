namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The item kinds whose workflow steps the step editor lists; the numbers are those of
	/// ItemTypes and the editor's tab indexes.
	/// </summary>
	public enum WorkflowStepTypes
	{
		Defect = 0,
		Feature = 1
	}
}
