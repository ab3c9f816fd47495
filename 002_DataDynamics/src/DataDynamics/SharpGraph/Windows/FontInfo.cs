using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using Charting2;
using DataDynamics.SharpGraph.Styling;

namespace DataDynamics.SharpGraph.Windows
{
	#region FontInfo

	/// <summary>
	/// Provides a font info properties.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(Converter))]
    [Editor(typeof(StyleEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public sealed class FontInfo : Item, ISerializable
	{
		#region Constructor

		private const string DEFAULT_FONT_NAME = "Arial";
		private const int DEFAULT_FONT_SIZE = 10;

		private Color m_color;
		private Font m_font;
		private float m_angle;
		internal TextStyleData cachedStyle;

        /// <summary>
        /// Overridden. See <see cref="Item.Clone"/>.
        /// </summary>
        public override object Clone()
        {
            FontInfo tmp = (FontInfo)base.Clone();
            // The font is cloned so the copy does not share the Font instance, and the cached
            // style is dropped so the copy builds its own.
            tmp.m_font = (Font)m_font.Clone();
            tmp.cachedStyle = null;
            tmp.m_fontInfoGen = 0;
            return tmp;
        }

        /// <summary>
        /// Called when deserializing this object.
        /// </summary>
        private FontInfo(SerializationInfo info, StreamingContext context)
		{
			m_fontInfoGen = 0;

			Color = (Color)info.GetValue("Color", typeof(Color));
			// Setters are used so a stored angle is normalized and a null font is replaced by the
			// default.
			Font = (Font)info.GetValue("Font", typeof(Font));
			Angle = (float)info.GetValue("Angle", typeof(float));
		}

        /// <summary>
		/// Initializes a new instance of the <see cref="FontInfo"/> class with the specified <see cref="Color"/>, <see cref="Font"/>, and angle.
		/// </summary>
		public FontInfo(Color color, Font font, float angle)
		{
			this.Color = color;

			this.Font = font;
			this.Angle = angle;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FontInfo"/> class with the specified <see cref="Color"/> and <see cref="Font"/>.
		/// </summary>
		public FontInfo(Color color, Font font) : this(color, font, 0) {}

		/// <summary>
		/// This member overrides <see cref="ISerializable.GetObjectData"/>.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Color", m_color);
			info.AddValue("Font", m_font);
			info.AddValue("Angle", m_angle);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

	    /// <summary>
		/// Initializes a new instance of the <see cref="FontInfo"/> class with default settings.
		/// </summary>
		public FontInfo() : this(Color.Black, new Font(DEFAULT_FONT_NAME, DEFAULT_FONT_SIZE)) {}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the font color.
		/// </summary>
		[DefaultValue(typeof(Color), "Black")]
        [RefreshProperties(RefreshProperties.All)]
        public Color Color
		{
			get { return m_color; }
			set
			{
				// Empty colors are ignored and the previous color is kept.
				if (value.IsEmpty || value.ToString().Length == 0)
					return;

				if (m_color != value)
				{
					m_color = value;
					NotifyOnAnyPropertyChange(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the angle of the text in degrees.
		/// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(0f)]
		public float Angle
		{
			get { return m_angle; }
			set
			{
                // IEEERemainder maps the angle into -180..180: 270 becomes -90 and 540 becomes
                // 180.
                float v = (float) Math.IEEERemainder(value, 360);
                if (m_angle != v)
                {
                    m_angle = v;
                    NotifyOnAnyPropertyChange(v);
                }
			}
		}

		/// <summary>
		/// Gets or sets the font.
		/// </summary>
		[XmlIgnore]
        [RefreshProperties(RefreshProperties.All)]
		public Font Font
		{
			get { return m_font; }
			set
			{
				Font font = value;
				// A null font becomes 10-point Arial, so Font never returns null after
				// construction.
				if (font == null) 
                    font = new Font(DEFAULT_FONT_NAME, 10);
				// Reference comparison: an equal but separate Font instance still replaces the old
				// one and notifies.
				if (m_font != font)
				{
					m_font = font;
					NotifyOnAnyPropertyChange(font);
				}
			}
		}

		#endregion

		#region Internal

		internal TextStyleData ResolveStyle(int generation)
		{
			// The cache is rebuilt when dirty, when missing, or when a non-zero generation differs
			// from the one it was built for; generation 0 never forces a rebuild.
			if (((IGraphItem)this).IsDirty || cachedStyle == null 
				|| (generation != 0 && generation != m_fontInfoGen))
			{
				cachedStyle = new TextStyleData();
                cachedStyle.TextColor = this.Color;
                cachedStyle.TextFont = this.Font;
				cachedStyle.Angle = this.Angle;
                ((IGraphItem)this).IsDirty = false;
                // Stores the requested generation so the next call with the same value reuses the
                // cache.
                m_fontInfoGen = generation;
			}
			return cachedStyle;
		}


	    /// <summary>
	    /// Determines whether the specified object instances are considered equal.
	    /// </summary>
	    /// <param name="obj">The <see cref="T:System.Object"></see> to compare with the current <see cref="T:System.Object"></see>.</param>
	    /// <returns>
	    /// true if the <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>; otherwise, false.
	    /// </returns>
	    public override bool Equals(object obj)
	    {
	        FontInfo that = obj as FontInfo;
	        if (that != null)
	        {
	            return (
                   this.Color.Equals(that.Color) &&
                   this.Font.Equals(that.Font) &&
                   this.Angle.Equals(that.Angle)
                );
	        }
	        else
	        {
                return base.Equals(obj);
            }
	    }

	    /// <summary>
	    /// Serves as a hash function for a particular type. 
	    /// </summary>
	    /// <returns>
	    /// A hash code for the current <see cref="T:System.Object"></see>.
	    /// </returns>
	    public override int GetHashCode()
	    {
	        // Uses the same three values as Equals, so equal instances hash alike.
	        return 
                this.Color.GetHashCode() ^     
                this.Font.GetHashCode() ^    
                this.Angle.GetHashCode()             
                ;
	    }

		#endregion

        private int m_fontInfoGen = 0;

		#region Converter

		/// <summary>
		/// <b>Designer support:</b> Converts the <see cref="FontInfo"/> type.
		/// </summary>
		public class Converter : TxExpandableObjectConverter
		{
			/// <summary>
			/// Determines whether this converter can convert an object of the given type to the type of this <see cref="TypeConverter"/>.
			/// </summary>
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
					return true;
				return base.CanConvertFrom(context, sourceType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if (value is string)
					return StyleManager.GetValue(typeof(FontInfo), (string)value);
				return base.ConvertFrom(context, culture, value);
			}

			/// <summary>
			/// Determines whether this converter can convert an object to the given destination type.
			/// </summary>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
					return true;
				return base.CanConvertTo(context, destinationType);
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
					throw new ArgumentNullException("destinationType");

				if (destinationType == typeof(string) && (value is FontInfo))
					return StyleManager.GetName(value);

				if (destinationType == typeof(InstanceDescriptor) && (value is FontInfo))
				{
					InstanceDescriptor ds = InstanceCloner.CreateInstanceDescriptor(value);
					// A null descriptor falls through to the base conversion.
					if (ds != null)
						return ds;
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion
	}

	#endregion
}
