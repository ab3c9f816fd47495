using System;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Bit flags that may be combined, for example ContextCustomize | ForceHitTesting = 5.
	/// </summary>
	[Flags]
	public enum UIOptions
	{
		/// <summary>
		/// No user interface options.
		/// </summary>
		None = 0x00,
		/// <summary>
		/// Context menu has Customize item.
		/// </summary>
		ContextCustomize = 0x01,
		/// <summary>
		/// Enables tooltips
		/// </summary>
		UseCustomTooltips = 0x02,
		/// <summary>
		/// Forces hit testing even graph DesignMode property is true.
		/// </summary>
		ForceHitTesting = 0x04
	}
}
