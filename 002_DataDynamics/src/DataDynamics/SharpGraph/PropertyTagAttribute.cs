using System;

namespace DataDynamics.SharpGraph
{
	/// <summary>
	/// Marks a field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	sealed class PropertyTagAttribute : Attribute
	{}
}
