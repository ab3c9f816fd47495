/*
 * Chart element that holds the ChartRenderer it was built with and exposes it as Engine; its
 * measuring is the ChartElement behaviour.
 */
using DataDynamics.SharpGraph.Graphics;

using Charting;

namespace Charting2
{
	internal class SceneBuilder : ChartElement
	{
		private ChartRenderer engine;

		public SceneBuilder(ChartRenderer engine)
		{
			this.engine = engine;
		}

		public ChartRenderer Engine
		{
			get
			{
				return engine;
			}
		}

		public override void Prepare(Device device)
		{
			// Only defers to ChartElement, which measures the element and its laid-out children.
			base.Prepare(device);
		}
	}
}
