/*
 * Exposes a read-write IBorderDrawer, so the object that draws the border can be replaced.
 */
using DataDynamics.SharpGraph.Graphics;
namespace Charting
{
	internal interface IBorderOwner
	{
		IBorderDrawer Border
		{
			get;
			set;
		}
	}
}
