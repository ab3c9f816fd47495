/*
 * Returns the same placeholder for every point number; DefaultLabelProvider adds nothing.
 */
namespace Charting2 {
	internal class PointNameProvider:IPointNamer {

		public object GetPointName(int pointNo) {
			return "<empty>";
		}
	}

	internal class DefaultLabelProvider:PointStyleManager {}
}
