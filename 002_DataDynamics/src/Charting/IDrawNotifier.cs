/*
 * Declares PreDraw and PostDraw events, both using the DrawEventHandler delegate.
 */
using DataDynamics.SharpGraph.Graphics;
namespace Charting
{
	internal interface IDrawNotifier
	{
		event DrawEventHandler PreDraw;
		event DrawEventHandler PostDraw;
	}
}
