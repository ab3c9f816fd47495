using DataDynamics.SharpGraph.Graphics;

namespace Charting2
{
	/// <summary>
	/// Drawn part with its own anti-aliasing, bracketed by beginDraw and endDraw.
	/// </summary>
	internal abstract class PointLabelBase
	{
		protected AntiAliasMode txtAntialiasStyle = AntiAliasMode.Auto;
		private AntiAliasMode m_antiAliasMode = AntiAliasMode.Auto;
		private bool m_pushed;

		public AntiAliasMode AntiAliasMode
		{
			get { return m_antiAliasMode; }
			set
			{
				m_antiAliasMode = value;
				txtAntialiasStyle = value;
			}
		}

		/// <summary>
		/// Switches the device to this part's anti-aliasing; Auto keeps the device's.
		/// </summary>
		protected void beginDraw(Device device)
		{
			m_pushed = m_antiAliasMode != AntiAliasMode.Auto;
			if (m_pushed)
				device.SetDefaultTextAntiAliasMode(m_antiAliasMode);
		}

		protected void endDraw(Device device)
		{
			if (m_pushed)
				device.RestoreDefaultTextAntiAliasMode(m_antiAliasMode);
			m_pushed = false;
		}
	}
}
