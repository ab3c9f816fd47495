using DataDynamics.SharpGraph.Graphics;
using Charting;

namespace Charting2
{
	internal class WallLine : ChartElement
	{
		/// <summary>
		/// ¬ыдает или устанавливает ось, по которой отресовывать грануль
		/// </summary>
		public ChartAxis TargetAxis
		{
			get	{return targetAxis;}
			set	{targetAxis = value;}
		}

		/// <summary>
		/// ¬ыдает или устанавливает значение оси начала, где
		/// должна начаинатьс€ грануль
		/// </summary>
		public double StartValue
		{
			get	{return startValue;}
			set	{startValue = value;}
		}

		/// <summary>
		/// ¬ыдает или устанавливает значение оси конца, где
		/// должна закнчатьс€ грануль
		/// </summary>
		public double EndValue
		{
			get	{return endValue;}
			set	{endValue = value;}
		}

		/// <summary>
		/// ¬ыдает или устанавливает значение осей, где
		/// хотим рисовать грануль.
		/// 
		/// ≈сли ось начала(конца) имеет в своем составе другие оси,
		/// то gr рисуетс€ на всех этих подосаг
		/// </summary>
		public ChartAxisCollection ChildAxes
		{
			get	{return childAxes;}
			set	{childAxes = value;}
		}

		/// <summary>
		///  огда рисовать gr: после осей? до осей?
		/// </summary>
		public bool DrawsOnTop
		{
			get	{return drawsOnTop;}
			set	{drawsOnTop = value;}
		}


		private ChartAxis		targetAxis = null;
		private ChartAxisCollection		childAxes = new ChartAxisCollection();
		private double	startValue = 0;
		private double	endValue = 0;
		private bool	drawsOnTop = false;

		internal ChartAxis	innermostAxis = null;

		public WallLine()
		{
		}

		/// <summary>
		/// The innermost axis is cached here because drawGridLines in Wall uses it to match this
		/// band to a wall. Prepare must run before the wall draws.
		/// </summary>
		public override void Prepare(Device device)
		{
			base.Prepare(device);

			innermostAxis = null;
			if(targetAxis != null)
			{
				ChartAxis	axis = targetAxis;
				while(axis.PlacementAxis != null)
					axis = axis.PlacementAxis;

				innermostAxis = axis;
			}
			
			// The fill backdrop is inverted in Y to match the wall's plane orientation.
			if(Backdrop != null)
				Backdrop.Backdrop.IsInvertedY = true;
		}

		protected override void draw(Device device)
		{
			base.draw (device);
		}
	}
}
