/*
 * Bit values where Graph combines Regions and Others (3) and All adds HelpText (7).
 */
namespace Charting
{
	internal enum BorderWidth
	{
		Regions = 1,
		Others = 2,
		Graph = Regions | Others,
		HelpText = 4,
		All = Graph | HelpText
	}
}
