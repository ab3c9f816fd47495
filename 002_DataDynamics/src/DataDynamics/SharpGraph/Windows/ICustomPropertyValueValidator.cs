/*
 * Checks a candidate value and can supply some value that it accepts.
 */
namespace DataDynamics.SharpGraph.Windows
{
	public interface ICustomPropertyValueValidator
	{
		void Validate(object value);
		object GetAnyValidValue();
	}
}
