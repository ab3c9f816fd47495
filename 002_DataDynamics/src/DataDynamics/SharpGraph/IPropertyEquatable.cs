/*
 * Declares EqualsByProperties, a boolean comparison against any object.
 */
namespace DataDynamics.SharpGraph
{
	internal interface IPropertyEquatable
	{
		bool EqualsByProperties(object obj);
	}
}
