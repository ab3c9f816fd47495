/*
 * Supports design-time editing of Backdrop. Converter hides the property-grid entries that the
 * current Style does not use and puts the rest in a fixed order. It turns a Backdrop into its
 * StyleManager name, or a name back into a Backdrop, and builds an InstanceDescriptor through
 * InstanceCloner for designer code. GradientEditor and PatternEditor paint small preview swatches
 * for each GradientType or HatchStyle value in a drop-down. The previews always use white and
 * black, so each swatch differs from the others only in direction or hatch.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using System.Globalization;

using DataDynamics.SharpGraph.Styling;
using DataDynamics.SharpGraph;

namespace DataDynamics.SharpGraph.Graphics
{
	public partial class Backdrop
	{
		public class Converter : TxExpandableObjectConverter
		{
			public override PropertyDescriptorCollection GetProperties(
				ITypeDescriptorContext context,
				object value,
				Attribute[] attributes)
			{
				Backdrop backdrop = (Backdrop)value;

				// AntiAliasMode is removed for every style before the style-specific filtering
				// below, so it never shows for a Backdrop.
				PropertyDescriptorCollection forAArithmetic = InstanceCloner.FilterPropertyDescriptors(base.GetProperties(context, value, attributes), new string[]{"AntiAliasMode"});
				PropertyDescriptorCollection filteredProps = null;
				// Each case removes the properties its style does not use. For example, Solid
				// drops Gradient, Pattern, Color2, Picture and PictureAlignment, leaving Style,
				// Color and Alpha among the named ones. Transparent also drops Color and Alpha.
				switch(backdrop.Style)
				{
					case BackdropStyle.Gradient:
						filteredProps = InstanceCloner.FilterPropertyDescriptors(forAArithmetic, new string[]{"Pattern", "Picture", "PictureAlignment"});
						break;
					case BackdropStyle.Pattern:
						filteredProps = InstanceCloner.FilterPropertyDescriptors(forAArithmetic, new string[]{"Gradient", "Picture", "PictureAlignment"});
						break;
					case BackdropStyle.Picture:
						filteredProps = InstanceCloner.FilterPropertyDescriptors(forAArithmetic, new string[]{"Color", "Gradient", "Pattern", "Color2"});
						break;
					case BackdropStyle.Solid:
						filteredProps = InstanceCloner.FilterPropertyDescriptors(forAArithmetic, new string[]{"Gradient", "Pattern", "Color2", "Picture", "PictureAlignment"});
						break;
					case BackdropStyle.Transparent:
						filteredProps = InstanceCloner.FilterPropertyDescriptors(forAArithmetic, new string[]{"Color", "Gradient", "Pattern", "Color2", "Picture", "PictureAlignment", "Alpha"});
						break;
				}

				// A Style value that matches no case leaves filteredProps null, so only
				// AntiAliasMode is removed.
				if (filteredProps == null)
					filteredProps = forAArithmetic;

				// The listed names come first in this order, and any remaining properties follow
				// in the collection's default order. Names already filtered out are simply absent.
				return filteredProps.Sort(new string[]{"Style", "Color", "Gradient", "Pattern", "Color2", "Picture", "PictureAlignment"});
			}

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
			{
				if (sourceType == typeof(string)) 
				{
					return true; 
				}

				return base.CanConvertFrom(context, sourceType);
			}
      
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
			{
				// Strings are treated as style names looked up in StyleManager, not parsed as
				// colors or other values. This is the reverse of the string branch in ConvertTo.
				if ( value is string )
					return StyleManager.GetValue(typeof(Backdrop), (string)value);
				return base.ConvertFrom(context, culture, value);
			}
		
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
			{
				// InstanceDescriptor support lets designer serializers emit construction code for
				// a Backdrop value.
				if (destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string)) 
				{
					return true;
				}

				return base.CanConvertTo(context, destinationType);
			}
      
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
			{
				if (destinationType == null) 
				{
					throw new ArgumentNullException("destinationType");
				}

				if (destinationType == typeof(string) && value is Backdrop) 
				{
					return StyleManager.GetName(value);
				}

				// InstanceCloner may return null. In that case control falls through to the base
				// converter instead of returning null.
				if (destinationType == typeof(InstanceDescriptor) && value is Backdrop) 
				{
					InstanceDescriptor desc = InstanceCloner.CreateInstanceDescriptor(value);
					if (desc != null)
						return desc;
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		public class GradientEditor : Windows.Editors.DropDownEditor
		{
			#region Overrides

			/// <summary>
			/// value is the enum entry being previewed. The colors are fixed below, so only the
			/// gradient direction differs between swatches.
			/// </summary>
			protected override void PaintValueImpl(object value, object currentValue, System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
			{
				GradientType backgroundGradientType = (GradientType)value;
				GradientType currentGradientType = (GradientType)currentValue;
				System.Drawing.Brush brush = null;
			
				System.Drawing.Color gradColor = System.Drawing.Color.White;
				System.Drawing.Color gradColor2 = System.Drawing.Color.Black;

				switch(backgroundGradientType)
				{
					case GradientType.DiagonalDown:
						// Angles are in degrees. Horizontal uses 0 (left to right), Vertical uses
						// 90 (top to bottom), and DiagonalDown and DiagonalUp use 45 and 135.
						brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, gradColor, gradColor2, 45);
						break;
					case GradientType.DiagonalUp:
						brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, gradColor, gradColor2, 135);
						break;
					case GradientType.FromCenter:
					case GradientType.FromCorner:
						// diag is the length of the rectangle's diagonal. A circle of that
						// diameter centered on bounds passes through or around every corner, so
						// the radial gradient fills the whole swatch. For 16x12 bounds, diag is
						// 20, and the corners at (±8, ±6) from the center lie exactly on the
						// radius of 10.
						float diag = (float)Math.Sqrt(bounds.Width * bounds.Width + bounds.Height * bounds.Height);

						System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath();
						p.AddEllipse((bounds.Left + bounds.Right) / 2f - diag / 2, (bounds.Top + bounds.Bottom) / 2f - diag / 2,
							diag, diag);

						System.Drawing.Drawing2D.PathGradientBrush pb = new System.Drawing.Drawing2D.PathGradientBrush(p);
						pb.CenterPoint = new System.Drawing.PointF((bounds.Left + bounds.Right) / 2f, (bounds.Top + bounds.Bottom) / 2f);

						// FromCenter and FromCorner share the same circle and center and differ
						// only by swapping colors. FromCenter goes from a white center to a black
						// edge, and FromCorner goes from a black center to a white edge.
						if (backgroundGradientType == GradientType.FromCorner)
						{
							pb.CenterColor = gradColor2;
							pb.SurroundColors = new System.Drawing.Color[]{gradColor};
						}
						else
						{
							pb.CenterColor = gradColor;
							pb.SurroundColors = new System.Drawing.Color[]{gradColor2};
						}
					
						brush = pb;
						break;
					case GradientType.Horizontal:
						brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, gradColor, gradColor2, 0f);
						break;
					case GradientType.Vertical:
						brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, gradColor, gradColor2, 90);
						break;
				}

				g.FillRectangle(brush, bounds);
			}

			#endregion
		}

		public class PatternEditor : Windows.Editors.DropDownEditor
		{
			#region Overrides

			protected override void PaintValueImpl(object value, object currentValue, System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
			{
				System.Drawing.Drawing2D.HatchStyle backgroundPatternType = (System.Drawing.Drawing2D.HatchStyle)value;
				System.Drawing.Drawing2D.HatchStyle currentPatternType = (System.Drawing.Drawing2D.HatchStyle)currentValue;
				System.Drawing.Brush brush = null;
			
				System.Drawing.Color gradColor = System.Drawing.Color.White;
				System.Drawing.Color gradColor2 = System.Drawing.Color.Black;

				// The HatchBrush arguments are style, foreground, background, so the hatch lines
				// are black on white.
				brush = new System.Drawing.Drawing2D.HatchBrush(backgroundPatternType, gradColor2, gradColor);

				g.FillRectangle(brush, bounds);
			}

			#endregion
		}
	}
}
