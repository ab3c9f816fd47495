namespace DataDynamics.SharpGraph.Graphics.Shapes
{
	/// <summary>
	/// Something a device can draw.
	/// </summary>
	public abstract class Shape
	{
		/// <summary>
		/// Mouse handler of the item the shape belongs to; set, the device registers the shape's
		/// area for hit testing.
		/// </summary>
		internal IMouseHandler MouseHandler;
		internal DrawParams HitParams;

		protected abstract void DrawInternal(Device d);

		internal virtual void Draw(Device d)
		{
			if (MouseHandler == null)
			{
				DrawInternal(d);
				return;
			}
			d.RegisteredDrawStart();
			DrawInternal(d);
			d.RegisteredDrawEnd(MouseHandler, HitParams);
		}

		/// <summary>
		/// Height the shape stands at, used to order shapes drawn together.
		/// </summary>
		public virtual float GetVerticalPosition()
		{
			return 0f;
		}
	}
}
