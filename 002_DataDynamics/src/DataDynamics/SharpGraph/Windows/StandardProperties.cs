/*
 * Common read-write style properties: backdrop, border line, line, marker and tooltip.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Windows
{
	public interface StandardProperties
	{
		/// <summary>
		/// Browsable(false) hides the property from the property grid, and Hidden stops the
		/// designer from writing it into generated code. Every property here carries the same pair.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		DataDynamics.SharpGraph.Graphics.Backdrop Backdrop
		{
			get;
			set;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		DataDynamics.SharpGraph.Graphics.Line BorderLine
		{
			get;
			set;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		DataDynamics.SharpGraph.Graphics.Line Line
		{
			get;
			set;
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		Marker Marker
		{
			get;
			set;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		LabelInfo Tooltip
		{
			get;
			set;
		}
	}
}
