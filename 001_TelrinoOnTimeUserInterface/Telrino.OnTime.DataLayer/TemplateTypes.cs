namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The kind of items an import template maps (column TemplateType of ImportTemplates).
	/// </summary>
	public enum TemplateTypes
	{
		Defect = 0,
		Feature = 1,
		Task = 2,
		IncidentsList = 3,
		Default = Defect,
		FeaturesList = Feature,
		TasksList = Task
	}
}
