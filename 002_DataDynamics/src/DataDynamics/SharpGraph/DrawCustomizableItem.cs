using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Windows;

namespace DataDynamics.SharpGraph
{
	/// <summary>
	/// Item with its own anti-aliasing and the PreDraw/PostDraw hooks of custom drawing.
	/// </summary>
	public abstract class DrawCustomizableItem : Item, ICustomDrawer
	{
		private AntiAliasMode m_antiAliasMode = AntiAliasMode.Auto;

		protected DrawCustomizableItem()
		{
		}

		protected DrawCustomizableItem(AntiAliasMode antiAliasMode)
		{
			m_antiAliasMode = antiAliasMode;
		}

		public AntiAliasMode AntiAliasMode
		{
			get { return m_antiAliasMode; }
			set
			{
				if (m_antiAliasMode != value)
				{
					m_antiAliasMode = value;
					NotifyOnAnyPropertyChange(value);
				}
			}
		}

		public event CustomDrawEventHandler PreDraw;

		public event CustomDrawEventHandler PostDraw;

		/// <summary>
		/// The events of the item are raised when its render-side object draws.
		/// </summary>
		internal void HookDrawEvents(Charting2.CoreFill core)
		{
			Charting.IDrawNotifier notifier = core as Charting.IDrawNotifier;
			if (notifier == null)
				return;
			notifier.PreDraw += delegate(object source, Device device)
			{
				if (PreDraw != null)
					PreDraw(this, new CustomDrawEventArgs(device));
			};
			notifier.PostDraw += delegate(object source, Device device)
			{
				if (PostDraw != null)
					PostDraw(this, new CustomDrawEventArgs(device));
			};
		}
	}
}
