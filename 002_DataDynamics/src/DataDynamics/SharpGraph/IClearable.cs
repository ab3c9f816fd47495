/*
 * Declares a single parameterless Clear method.
 */
namespace DataDynamics.SharpGraph
{
	internal interface IClearable
	{
		void Clear();
	}
}
