/*
 * Wraps a border drawer as an insettable chart element. The drawer's measured border widths shrink
 * or grow a bounding rectangle, and drawing hands the element's current bound rectangle to the
 * same drawer.
 */
using DataDynamics.SharpGraph.Graphics;
using Charting2;

namespace Charting2
{
	/// <summary>
	/// Draws the outer border region of the chart through a border drawer
	/// </summary>
	internal class	BorderElement2	:	InsettableElement
	{	
		private	BorderElement2()	{}
		public	BorderElement2(Charting.IBorderDrawer	drawBorderHandler)
		{	
			m_drawBorderHandler	=	drawBorderHandler;
		}				
		private	Charting.IBorderDrawer m_drawBorderHandler	=	null;
		public	override	void	RecalcBoundRect(ref	System.Drawing.RectangleF	rect,	bool	bDeflate){		
			Charting.Padding metrics          = m_drawBorderHandler.MeasureBorder();
			// With bDeflate, a border of Left 2 and Right 3 moves a 100-wide rectangle right by 2
			// and leaves width 95. Without it, the same border moves it left by 2 and widens it to
			// 105.
			int sign                          = bDeflate ? 1 : -1;

			rect.Offset(metrics.Left*sign, metrics.Top*sign);
			rect.Width  -= (metrics.Left + metrics.Right)*sign;
			rect.Height -= (metrics.Top + metrics.Bottom)*sign;
		}
		protected	override	void	draw(DataDynamics.SharpGraph.Graphics.Device device){
			m_drawBorderHandler.DrawBorder(m_boundRect,device);
		}
	}
}
