using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Shapes;

namespace Charting2
{
	/// <summary>
	/// Compound components .
	/// </summary>
	internal abstract class LegendEntry2 : ChartElement
	{
		/// <summary>
		/// Constructor for the <see cref="LegendEntry2"/> class.
		/// </summary>
		public LegendEntry2() : base()
		{
		}

		/// <summary>
		/// Entries never stretch; they keep their measured size.
		/// </summary>
		public override float ExpandsHeight
		{
			get { return 0;	}
		}

		public override float ExpandsWidth
		{
			get { return 0;	}
		}
	}
}
