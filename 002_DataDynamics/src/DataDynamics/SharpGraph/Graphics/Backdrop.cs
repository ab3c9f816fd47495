/*
 * Backdrop holds a fill description: style, two colors, gradient direction, hatch pattern,
 * picture, picture alignment and alpha. Property setters check enum values, skip assignments that
 * change nothing (Picture excepted), and call NotifyOnAnyPropertyChange, which sets isDirty. The
 * internal Graphics* getters call CalculateGraphicsProperties first. When isDirty is set, that
 * method runs FitToRectangle on a 1x1 rectangle, which fills the cached _graphics* fields.
 * ToCoreObject caches a Charting2.CoreBackdrop built from this instance and hands out clones of
 * it. Equals and GetHashCode look only at the fields that matter for the current Style.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using DataDynamics.SharpGraph.Styling;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// This represents background/fill style for graphic objects.
	/// </summary>
	[TypeConverter(typeof(Backdrop.Converter))]
	[Editor(typeof(StyleEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public partial class Backdrop
        : DrawCustomizableItem
        , IDisposable
	{
		#region Fields

		/// <summary>
		/// The field defaults are White for both colors, but every constructor passes explicit
		/// values through the properties, so these defaults are overwritten.
		/// </summary>
		Color backgroundColor = Color.White;
		Color backgroundColor2 = Color.White;
        private GradientType backgroundGradient = GradientType.Vertical;
        private HatchStyle backgroundPattern = HatchStyle.DottedGrid;
        private BackdropStyle backgroundStyle = BackdropStyle.Solid;
        private Image backgroundPicture = null;
        private PicturePutStyle backgroundPictureAlignment = PicturePutStyle.Stretched;
        /// <summary>
        /// An alpha of 255 means fully opaque. HasTransparency treats anything below 255 as
        /// transparent.
        /// </summary>
        private byte backgoundAlpha = 255;

        /// <summary>
        /// isDirty starts true, so the first read of any Graphics* property triggers a calculation.
        /// </summary>
        private bool isDirty = true;
        private bool _isInvertedY = false;
        /// <summary>
        /// These cached drawing values are read through the internal Graphics* properties. Each of
        /// those getters calls CalculateGraphicsProperties first.
        /// </summary>
        private BackdropStyle _graphicsBackdropStyle;
        private Color _graphicsColor1;
        private Color _graphicsColor2;
        private PointF _graphicsRadialCenter;
        private int _graphicsRadialRadius;
        private PointF _graphicsLinearStartPoint;
        private PointF _graphicsLinearEndPoint;
        private int _graphicsSampleSizeX;
        private int _graphicsSampleSizeY;
        private Matrix _graphicsSampleMatrix;
        private ColorBlend _graphicsColorBlend;
        private Image _graphicsPicture;

		/// <summary>
		/// writer is the last CoreBackdrop built by ToCoreObject. writerGeneration records the
		/// generation number it was built for.
		/// </summary>
		private Charting2.CoreBackdrop writer = null;
		private int writerGeneration = 0;

		#endregion

		#region Serialization

		/// <summary>
		/// Копирует все свойства из экземпляра источника backdrop безопасным образом
		/// </summary>
		/// <param name="backdrop"></param>
		public void CopyFrom(Backdrop backdrop)
		{
			// Only the eight setting fields are copied. The Picture reference is shared with the
			// source rather than cloned, and the cached _graphics* values are not copied.
			backgroundColor = backdrop.backgroundColor;
			backgroundColor2 = backdrop.backgroundColor2;
			backgroundGradient = backdrop.backgroundGradient;
			backgroundPattern = backdrop.backgroundPattern;
			backgroundStyle = backdrop.backgroundStyle;
			backgroundPicture = backdrop.backgroundPicture;
			backgroundPictureAlignment = backdrop.backgroundPictureAlignment;
			backgoundAlpha = backdrop.backgoundAlpha;

			// A single notification covers all copied fields and marks this instance dirty. The
			// source backdrop is passed as the new value.
			NotifyOnAnyPropertyChange(backdrop);
		}
		
		/// <summary>
		/// The same method reads when isLoading is true and writes otherwise, so the key strings
		/// must match between the two branches. Loading assigns fields directly, so the setters'
		/// enum checks and NotifyOnAnyPropertyChange do not run.
		/// </summary>
		public void Serialize(SerializationInfo info, bool isLoading)
		{
			if (isLoading)
			{
				backgroundColor = (Color) info.GetValue("Color", typeof(Color));
				backgroundColor2 = (Color) info.GetValue("Color2", typeof(Color));
				backgroundGradient = (GradientType) info.GetValue("GradientType", typeof(GradientType));
				backgroundPattern = (HatchStyle) info.GetValue("HatchStyle", typeof(HatchStyle));
				backgroundStyle = (BackdropStyle) info.GetValue("BackdropStyle", typeof(BackdropStyle));
				backgroundPicture = (Image)info.GetValue("Picture", typeof(Image));
				backgroundPictureAlignment = (PicturePutStyle) info.GetValue("PictureAlignment", typeof(PicturePutStyle));
				backgoundAlpha = (byte) info.GetValue("Alpha", typeof(byte));
			}
			else
			{//Запись значений свойств
				info.AddValue("Color", backgroundColor);
				info.AddValue("Color2", backgroundColor2);
				info.AddValue("GradientType", backgroundGradient);
				info.AddValue("HatchStyle", backgroundPattern);
				info.AddValue("BackdropStyle", backgroundStyle);
				info.AddValue("Picture", backgroundPicture);
                info.AddValue("PictureAlignment", backgroundPictureAlignment);
                info.AddValue("Alpha", backgoundAlpha);
			}
		}

		#endregion

		#region CTors/DTors

		/// <summary>
		/// Defaults are a Solid style, White Color, Black Color2, Vertical gradient, DottedGrid
		/// pattern, no picture, Stretched alignment and, through the chain, Alpha 255.
		/// </summary>
		public Backdrop()
			: this(BackdropStyle.Solid, Color.White, Color.Black, GradientType.Vertical,
			HatchStyle.DottedGrid, null, PicturePutStyle.Stretched)
		{
		}

        /// <summary>
        /// Same defaults as the parameterless constructor, but antiAliasMode travels down the chain
        /// to the base constructor.
        /// </summary>
        public Backdrop(AntiAliasMode antiAliasMode) : this(BackdropStyle.Solid, Color.White, Color.Black, GradientType.Vertical,
            HatchStyle.DottedGrid, null, PicturePutStyle.Stretched, antiAliasMode)
        {
        }
		
		/// <summary>
		/// Create simple opaque backdrop
		/// </summary>
		public Backdrop(Color color)
			:this()
		{
			// Style is already Solid from the chained constructor. Setting it again is a no-op
			// because the setter skips equal values.
			this.Style = BackdropStyle.Solid;
			this.Color = color;
		}

        public Backdrop(Color color, AntiAliasMode antiAliasMode)
            : this(antiAliasMode)
        {
            this.Style = BackdropStyle.Solid;
            this.Color = color;
        }

		/// <summary>
		/// Create simple transparent backdrop
		/// </summary>
		public Backdrop(Color color, Byte alpha)
			:this()
		{
			this.Style = BackdropStyle.Solid;
			this.Color = color;
            // Alpha goes through its property, so 0 gives a fully transparent fill and 255 an
            // opaque one.
            this.Alpha = alpha;
		}

        public Backdrop(Color color, Byte alpha, AntiAliasMode antiAliasMode)
            : this(antiAliasMode)
        {
            this.Style = BackdropStyle.Solid;
            this.Color = color;
            this.Alpha = alpha;
        }

        /// <summary>
		/// Create gradient backdrop
		/// </summary>
		public Backdrop(GradientType gradient, Color color, Color color2)
			:this()
		{
			this.Style = BackdropStyle.Gradient;
			this.Color = color;
			this.Color2 = color2;
			this.Gradient = gradient;
		}

        /// <summary>
        /// Create gradient backdrop
        /// </summary>
        public Backdrop(GradientType gradient, Color color, Color color2, AntiAliasMode antiAliasMode)
            : this(antiAliasMode)
        {
            this.Style = BackdropStyle.Gradient;
            this.Color = color;
            this.Color2 = color2;
            this.Gradient = gradient;
        }
		
		/// <summary>
		/// Create pattern backdrop
		/// </summary>
		public Backdrop(HatchStyle pattern, Color color, Color color2)
			:this()
		{
			this.Style = BackdropStyle.Pattern;
			this.Color = color;
			this.Color2 = color2;
			this.Pattern = pattern;
		}

        public Backdrop(HatchStyle pattern, Color color, Color color2, AntiAliasMode antiAliasMode)
            : this(antiAliasMode)
        {
            this.Style = BackdropStyle.Pattern;
            this.Color = color;
            this.Color2= color2;
            this.Pattern = pattern;
        }
		
		/// <summary>
		/// Create picture backdrop
		/// </summary>
		public Backdrop(Image picture, PicturePutStyle pictureAlignment)
			:this()
		{
			// Color and Color2 keep the chained defaults (White and Black) for picture backdrops.
			this.Style = BackdropStyle.Picture;
			this.Picture = picture;
			this.PictureAlignment = pictureAlignment;
		}

        public Backdrop(Image picture, PicturePutStyle pictureAlignment, AntiAliasMode antiAliasMode)
            : this(antiAliasMode)
        {
            this.Style = BackdropStyle.Picture;
            this.Picture = picture;
            this.PictureAlignment = pictureAlignment;
        }
		
		/// <summary>
		/// Create backdrop with all settings
		/// </summary>
		public Backdrop(BackdropStyle style, Color color, Color color2,
			GradientType gradient, HatchStyle pattern, 
			Image picture, PicturePutStyle pictureAlignment)
			:this(style, color, color2, gradient, pattern, picture, pictureAlignment, 255)
		{
		}

        public Backdrop(BackdropStyle style, Color color, Color color2,
            GradientType gradient, HatchStyle pattern,
            Image picture, PicturePutStyle pictureAlignment, AntiAliasMode antiAliasMode)
            : this(style, color, color2, gradient, pattern, picture, pictureAlignment, 255, antiAliasMode)
        {
        }

        /// <summary>
        /// Create backdrop with all settings
        /// </summary>
        public Backdrop(BackdropStyle style, Color color, Color color2,
			GradientType gradient, HatchStyle pattern, 
			Image picture, PicturePutStyle pictureAlignment, byte alpha)
		{
			// All values go through the property setters. An undefined enum value passed here
			// therefore throws InvalidEnumArgumentException during construction. This overload
			// uses the base class's parameterless constructor.
			this.Style = style;
			this.Color = color;
			this.Color2 = color2;
			this.Gradient = gradient;
			this.Pattern = pattern;
			this.Picture = picture;
			this.PictureAlignment = pictureAlignment;
            this.Alpha = alpha;
		}

        public Backdrop(BackdropStyle style, Color color, Color color2,
            GradientType gradient, HatchStyle pattern,
            Image picture, PicturePutStyle pictureAlignment, byte alpha, AntiAliasMode antiAliasMode)
            : base(antiAliasMode)
        {
            // Identical to the previous overload except that antiAliasMode is passed to the base
            // constructor.
            this.Style = style;
            this.Color = color;
            this.Color2 = color2;
            this.Gradient = gradient;
            this.Pattern = pattern;
            this.Picture = picture;
            this.PictureAlignment = pictureAlignment;
            this.Alpha = alpha;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets or gets background style
        /// </summary>
        [RefreshProperties(RefreshProperties.All), DefaultValue(typeof(BackdropStyle), "Solid")]
        public BackdropStyle Style
        {
            get { return backgroundStyle; }
            set
            {
                // Enum.IsDefined rejects integers cast to BackdropStyle that have no named member.
                if (!Enum.IsDefined(typeof(BackdropStyle), value))
                    throw new InvalidEnumArgumentException("Style", (int)value, typeof(BackdropStyle));

                // Only a real change notifies. RefreshProperties.All makes the property grid
                // re-query properties, so Converter.GetProperties filters again for the new style.
                if (backgroundStyle != value)
                {
                    backgroundStyle = value;

                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        ///  Sets or gets background color.
        /// </summary>
        [DefaultValue(typeof(Color), "White"), RefreshProperties(RefreshProperties.All)]
        public Color Color
        {
            get { return backgroundColor; }
            set
            {
                // Color.Empty, or a color whose text form is empty, is silently ignored and the
                // old color stays.
                if (value.IsEmpty || value.ToString().Length == 0)
                    return;

                // The comparison is by ARGB value only. Color.Red followed by Color.FromArgb(255,
                // 255, 0, 0) counts as no change, keeps the named Red, and does not notify.
                if (backgroundColor.ToArgb() != value.ToArgb())
                {
                    backgroundColor = value;

                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        ///  Sets or gets secondary background color for gradients
        /// </summary>
        [DefaultValue(typeof(Color), "Black"), RefreshProperties(RefreshProperties.All)]
        public Color Color2
        {
            get { return backgroundColor2; }
            set
            {
                if (value.IsEmpty || value.ToString().Length == 0)
                    return;

                // Unlike Color, this uses Color's != operator, which also compares name state. The
                // Color.Red versus FromArgb(255, 255, 0, 0) case does notify here.
                if (backgroundColor2 != value)
                {
                    backgroundColor2 = value;

                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        ///  Sets or gets background gradient type when gradient is selected
        /// </summary>
        [RefreshProperties(RefreshProperties.All), DefaultValue(typeof(GradientType), "Vertical")]
        [Editor(typeof(GradientEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GradientType Gradient
        {
            get { return backgroundGradient; }
            set
            {
                if (!Enum.IsDefined(typeof(GradientType), value))
                    throw new System.ComponentModel.InvalidEnumArgumentException("Gradient", (int)value, typeof(GradientType));

                if (backgroundGradient != value)
                {
                    backgroundGradient = value;

                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        ///  Sets or gets background hatch style when hatched is selected.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(PatternEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(typeof(HatchStyle), "DottedGrid")]
        public HatchStyle Pattern
        {
            get { return backgroundPattern; }
            set
            {
                if (!Enum.IsDefined(typeof(HatchStyle), value))
                    throw new System.ComponentModel.InvalidEnumArgumentException("Pattern", (int)value, typeof(HatchStyle));

                if (backgroundPattern != value)
                {
                    backgroundPattern = value;

                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        ///  Sets or gets backdrop picture
        /// </summary>		
        [RefreshProperties(RefreshProperties.All), XmlIgnore, DefaultValue(null)]
        public Image Picture
        {
            get
            {
                return backgroundPicture;
            }
            set
            {
                // There is no equality check: every assignment, including the same image or null,
                // stores the value and notifies.
                backgroundPicture = value;

                NotifyOnAnyPropertyChange(value);
            }
        }

        /// <summary>
        /// Sets or gets picture drawing style		
        /// </summary>
        [RefreshProperties(RefreshProperties.All), DefaultValue(typeof(PicturePutStyle), "Stretched")]
        public PicturePutStyle PictureAlignment
        {
            get { return backgroundPictureAlignment; }
            set
            {
                if (!Enum.IsDefined(typeof(PicturePutStyle), value))
                    throw new InvalidEnumArgumentException("PictureAlignment", (int)value, typeof(PicturePutStyle));

                if (backgroundPictureAlignment != value)
                {
                    backgroundPictureAlignment = value;

                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        ///  Sets or gets transparency of background
        /// </summary>
        [RefreshProperties(RefreshProperties.All), DefaultValue((byte)255)]
        public byte Alpha
        {
            get
            {
                return backgoundAlpha;
            }
            set
            {
                // No range check is needed because any byte from 0 to 255 is valid.
                if (backgoundAlpha != value)
                {
                    backgoundAlpha = value;

                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        /// Непосредственный доступ к используемым в Drawer цветам на градиентной заливке.
        /// </summary>
        internal ColorBlend GraphicsColorBlend
        {
            get
            {
                // Created on first read as a two-stop blend from GraphicsColor1 at position 0 to
                // GraphicsColor2 at position 1. Those reads trigger CalculateGraphicsProperties.
                // The blend is then kept until the setter replaces it.
                if (_graphicsColorBlend == null)
                {
                    _graphicsColorBlend = new ColorBlend(2);
                    _graphicsColorBlend.Colors = new Color[] { GraphicsColor1, GraphicsColor2 };
                    _graphicsColorBlend.Positions = new float[] { 0.0f, 1.0f };
                }
                return _graphicsColorBlend;
            }
            set
            {
                _graphicsColorBlend = value;
            }
        }

        internal Matrix GraphicsSampleMatrix
        {
            get
            {
                // Recalculates the cached values first when the settings have changed since the
                // last calculation.
                CalculateGraphicsProperties();
                return _graphicsSampleMatrix;
            }
        }

        internal PointF GraphicsLinearStartPoint
        {
            get
            {
                CalculateGraphicsProperties();
                return _graphicsLinearStartPoint;
            }
        }

        internal PointF GraphicsLinearEndPoint
        {
            get
            {
                CalculateGraphicsProperties();
                return _graphicsLinearEndPoint;
            }
        }

        internal PointF GraphicsRadialCenter
        {
            get
            {
                CalculateGraphicsProperties();
                return _graphicsRadialCenter;
            }
        }

        internal int GraphicsRadialRadius
        {
            get
            {
                CalculateGraphicsProperties();
                return _graphicsRadialRadius;
            }
        }

        internal bool IsInvertedY
        {
            get { return _isInvertedY; }
            set { _isInvertedY = value; }
        }

        internal BackdropStyle GraphicsBackdropStyle
        {
            get
            {
                CalculateGraphicsProperties();
                return _graphicsBackdropStyle;
            }
        }

        internal Color GraphicsColor1
        {
            get
            {
                CalculateGraphicsProperties();
                return _graphicsColor1;
            }
            set
            {
                // Stores directly into the cache without touching isDirty.
                _graphicsColor1 = value;
            }
        }

        internal Color GraphicsColor2
        {
            get
            {
                CalculateGraphicsProperties();
                return _graphicsColor2;
            }
            set
            {
                _graphicsColor2 = value;
            }
        }

        internal Int32 GraphicsSampleSizeX
        {
            get
            {
                CalculateGraphicsProperties();
                return _graphicsSampleSizeX;
            }
        }

        internal Int32 GraphicsSampleSizeY
        {
            get
            {
                CalculateGraphicsProperties();
                return _graphicsSampleSizeY;
            }
        }

        internal Image GraphicsPicture
        {
            get
            {
                CalculateGraphicsProperties();
                return _graphicsPicture;
            }
        }

        internal bool HasTransparency
        {
            get
            {
                // Checks run in order: a Transparent style or Alpha below 255, then a
                // style-specific color alpha, then a picture's pixel format. For example, a Solid
                // style with Color FromArgb(128, 0, 0, 255) returns true at the second check.
                if (Style == BackdropStyle.Transparent || Alpha < 255)
                    return true;
                if (Style == BackdropStyle.Solid && Color != Color.Empty && Color.A < 255)
                    return true;
                // Gradient and Pattern count as transparent if either color, when not empty, has
                // an alpha channel below 255.
                if ((Style == BackdropStyle.Gradient || Style == BackdropStyle.Pattern) &&
                    ((Color != Color.Empty && Color.A < 255) || (Color2 != Color.Empty && Color2.A < 255)))
                    return true;
                // Only pictures in the 32bppArgb, 16bppArgb1555 and 64bppArgb formats count. A
                // 24bpp picture makes this return false.
                if (Style == BackdropStyle.Picture && Picture != null && (Picture.PixelFormat == PixelFormat.Format32bppArgb ||
                    Picture.PixelFormat == PixelFormat.Format16bppArgb1555 || Picture.PixelFormat == PixelFormat.Format64bppArgb))
                    return true;
                return false;
            }
        }

        #endregion

        #region Methods

        internal override Charting2.CoreFill ToCoreObject(int generation)
        {
            // Rebuilds when the item is dirty, when nothing is cached yet, or when a nonzero
            // generation differs from the cached one. Generation 0 reuses any cached writer. A
            // writer built for generation 3 is reused for a request with 0, but rebuilt for a
            // request with 4.
            if (((IGraphItem)this).IsDirty || writer == null || (generation != 0 && generation != writerGeneration))
            {
                writer = new Charting2.CoreBackdrop(this);
                ((IGraphItem)this).IsDirty = false;
                writerGeneration = generation;
                SaveCoreInfo(writer);
            }
            // Callers get a clone rather than the cached instance, so the cache is reused across
            // calls.
            return (Charting2.CoreFill)writer.Clone();
        }

        public override bool Equals(object obj)
        {
            if (obj is Backdrop)
            {
                // Style must match first. Two Transparent backdrops are equal regardless of any
                // other field, including Alpha and anti-aliasing.
                bool result = this.Style.Equals(((Backdrop)obj).Style);

                if (result && this.backgroundStyle != BackdropStyle.Transparent)
                {
                    switch (this.backgroundStyle)
                    {
                        case BackdropStyle.Solid:
                            result = this.Color.Equals(((Backdrop)obj).Color);
                            break;
                        case BackdropStyle.Gradient:
                            result = this.Color.Equals(((Backdrop)obj).Color) && this.Color2.Equals(((Backdrop)obj).Color2)
                                && this.Gradient.Equals(((Backdrop)obj).Gradient);
                            break;
                        case BackdropStyle.Pattern:
                            result = this.Color.Equals(((Backdrop)obj).Color) && this.Color2.Equals(((Backdrop)obj).Color2)
                                && this.Pattern.Equals(((Backdrop)obj).Pattern);
                            break;
                        case BackdropStyle.Picture:
                            // Picture backdrops compare alignment, then require both pictures to
                            // be null or the Picture's own Equals to succeed. Colors are not
                            // compared.
                            result = this.PictureAlignment.Equals(((Backdrop)obj).PictureAlignment);
                            if (this.Picture == null)
                                result = result && (((Backdrop)obj).Picture == null);
                            else
                                result = result && (this.Picture.Equals(((Backdrop)obj).Picture));
                            break;
                    }
                    // For every non-Transparent style, Alpha and compareAA must agree as well.
                    result = result && this.Alpha.Equals(((Backdrop)obj).Alpha);
                    result = result && compareAA((Backdrop)obj);
                }

                return result;
            }
            else
                return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The hash starts from Style XOR Alpha. Each case then mixes in the same
            // style-specific fields that Equals compares.
            int hashCode = this.Style.GetHashCode() ^ this.Alpha.GetHashCode();

            switch (this.backgroundStyle)
            {
                case BackdropStyle.Solid:
                    hashCode = hashCode ^ Color.GetHashCode();
                    break;
                case BackdropStyle.Gradient:
                    hashCode = hashCode ^ Color.GetHashCode() ^ Color2.GetHashCode() ^ Gradient.GetHashCode();
                    break;
                case BackdropStyle.Pattern:
                    hashCode = hashCode ^ Color.GetHashCode() ^ Color2.GetHashCode() ^ Pattern.GetHashCode();
                    break;
                case BackdropStyle.Picture:
                    hashCode = hashCode ^ PictureAlignment.GetHashCode();
                    if (this.Picture != null)
                        hashCode = hashCode ^ Picture.GetHashCode();
                    break;
            }

            return hashCode;
        }

        //Значение флага isDirty определяет необходимость перестройки фактических данных о
        //цветах/позициях способов заливки
        protected override void NotifyOnAnyPropertyChange(object newValue)
        {
            // isDirty is set after the base notification, so the next Graphics* read recalculates.
            base.NotifyOnAnyPropertyChange(newValue);
            isDirty = true;
        }

        //При необходимости вычисляет размещение градиентов, размер образцов, цвета для образцов и т.д.
        private void CalculateGraphicsProperties()
        {
            if (!isDirty)
                return;

            // No real drawing area is known here, so the calculation runs against a 1x1 rectangle
            // at the origin.
            RectangleF fakeRect = new RectangleF(0, 0, 1, 1);

            FitToRectangle(fakeRect);
        }

        /// <summary>
        /// Вычисляет ряд свойств, необходимых для непосредственной отрисовки в пределах прямоугольника.
        /// </summary>
        /// <param name="rectangle">Прямоугольник области, в рамках которой требуется настроить параметры бэкдропа.</param>
        public void FitToRectangle(RectangleF rectangle)
        {
            // Corners go clockwise from top-left. A rectangle at (10, 20) with size 30x40 gives
            // (10,20), (40,20), (40,60), (10,60). They are passed to the PointF[] overload.
            PointF[] corners = new PointF[4] 
                {
                    new PointF(rectangle.Left, rectangle.Top), 
                    new PointF(rectangle.Right, rectangle.Top), 
                    new PointF(rectangle.Right, rectangle.Bottom), 
                    new PointF(rectangle.Left, rectangle.Bottom) 
                };
            FitToRectangle(corners);
        }


        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object  Clone()
        {
            // After the base copy, the picture, sample matrix and color blend are copied below.
            // Disposing or editing the clone's objects therefore leaves this instance's own
            // objects untouched.
            Backdrop newObj = (Backdrop)base.Clone();

            //ClonePicture
            if (this.backgroundPicture != null)
                newObj.backgroundPicture = (Image)this.backgroundPicture.Clone();

            if (this._graphicsSampleMatrix != null)
                newObj._graphicsSampleMatrix = this._graphicsSampleMatrix.Clone();

            if (this._graphicsColorBlend != null)
            {
                // A new ColorBlend of the same length is made, and its Colors and Positions arrays
                // are cloned. Sharing the arrays would let edits through one backdrop appear in
                // the other.
                newObj._graphicsColorBlend = new ColorBlend(this._graphicsColorBlend.Colors.Length);
                newObj._graphicsColorBlend.Colors = (Color[])this._graphicsColorBlend.Colors.Clone();
                newObj._graphicsColorBlend.Positions = (float[])this._graphicsColorBlend.Positions.Clone();
            }

			// The clone drops the cached core object, so its first ToCoreObject call builds its
			// own.
			newObj.writer = null;
			newObj.writerGeneration = 0;

			return newObj;	
		}

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Only the cached sample matrix is released. The Picture and the color blend are left
            // untouched.
            if (_graphicsSampleMatrix != null)
                _graphicsSampleMatrix.Dispose();
        }

        #endregion
    }
}
