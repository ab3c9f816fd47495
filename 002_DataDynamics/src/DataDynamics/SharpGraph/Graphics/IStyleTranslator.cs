/*
 * Translates backdrop, line and text styles, optionally keeping colour; ResetMap resets its
 * mapping.
 */
namespace DataDynamics.SharpGraph.Graphics
{
	internal interface IStyleTranslator
	{
		Backdrop Translate(Backdrop bk, bool preserveColor);
		Line Translate(Line li, bool preserveColor);
		TextStyle Translate(TextStyle ts, bool preserveColor);
		void ResetMap();
	}
}
