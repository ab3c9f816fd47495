/*
 * Returns a name object for a point, looked up by its point number.
 */
namespace Charting2
{
	internal interface IPointNamer
	{
		object GetPointName(int pointNo);
	}
}
