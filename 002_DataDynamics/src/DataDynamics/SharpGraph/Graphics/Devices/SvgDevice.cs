using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Globalization;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Xml;
using DataDynamics.SharpGraph.Graphics.Shapes;

namespace DataDynamics.SharpGraph.Graphics.Devices
{
	/// <summary>
	/// SVG image generation device
	/// </summary>
	internal sealed class SvgDevice : Device2d
	{
		/// <summary>
		/// Numbers are written with four decimal places and a "." separator: 12.5f becomes
		/// "12.5000", whatever culture the process runs under.
		/// </summary>
		private const string FloatFormat="f4";
		private bool svgCreated = false;
		private bool scriptAdded = false;
		/// <summary>
		/// The "." decimal separator is set only when the root is created, so any number formatted
		/// before then follows the current culture.
		/// </summary>
		private NumberFormatInfo numberFormat= new NumberFormatInfo();
		private System.Resources.ResourceManager resourceManager= null;
		/// <summary>
		/// Maps each hatch Backdrop to the id of the pattern it already placed in defs, so a
		/// repeated hatch reuses one pattern element.
		/// </summary>
		private Hashtable hatchKeys= new Hashtable();
		/// <summary>
		/// Template for hatch styles
		/// </summary>
		private string hatchTemplate = null;

		/// <summary>
		/// The document that receives all output; the root svg element is appended to it only once,
		/// on the first plane set.
		/// </summary>
		private XmlDocument document = null;
		/// <summary>
		/// Element that receives newly drawn shapes; anti-alias and clip groups replace it and must
		/// restore it in reverse order.
		/// </summary>
		private XmlElement container = null;
		private XmlElement defs = null;

		/// <summary>
		/// Current element to which all new child elements are added.
		/// </summary>
		private XmlElement coneGroup= null;
		/// <summary>
		/// Graphics object for measure text.
		/// </summary>
		private System.Drawing.Graphics measureGraphics= null;
		/// <summary>
		/// Anti-alias mode of the current container; PushAAMode nests a new group only when the
		/// requested mode differs from this one.
		/// </summary>
		private AntiAliasMode antiAliasMode= AntiAliasMode.None;
		/// <summary>
		/// Each entry is either the false marker, meaning nothing was nested, or the previous mode,
		/// meaning a group was nested and must be left on pop.
		/// </summary>
		private Stack antiAliasStack= new Stack();
		/// <summary>
		/// True while a clip group is the container, so the next SetClip steps back out of it
		/// before nesting another.
		/// </summary>
		private bool clipApplied= false;

		/// <summary>
		/// Constructor for SvgDevice object. Only XmlDocument object need to be
		/// specified
		/// </summary>
		/// <param name="doc">XML document which will contain rendered image.</param>
		/// <param name="imagesOutputDir"></param>
		/// <param name="urlPrefix"></param>
		public SvgDevice(XmlDocument doc, string imagesOutputDir, string urlPrefix)
		{
			this.document = doc;
		}

		/// <summary>
		/// Adds the resize script to the definitions section
		/// </summary>
		private void AddResizeScript()
		{
            // The script goes into defs at most once per device.
            if (scriptAdded)
            {
                return;
            }

            XmlElement jScript= document.CreateElement("script");
			jScript.SetAttribute("type", "text/ecmascript");
			jScript.AppendChild(document.CreateCDataSection(LoadResourceString("boundResizeFunction")));
			this.defs.AppendChild(jScript);
			this.scriptAdded= true;
		}

		/// <summary>
		/// Loads resource file of SVG device.
		/// </summary>
		/// <param name="resourceName"></param>
		/// <returns></returns>
		private string LoadResourceString(string resourceName)
		{
			// The resource manager is created lazily and reused for every later lookup.
			if (resourceManager == null)
			{
				Assembly asm= Assembly.GetExecutingAssembly();
				string ns= this.GetType().Namespace;
				string resName= ns + ".SVG";
				// The resources live under the SharpGraph.Windows namespace even though this class
				// sits under SharpGraph, so the base name is rewritten to match.
				resName= resName.Replace("SharpGraph", "SharpGraph.Windows");
				resourceManager= new System.Resources.ResourceManager(resName, asm);
			}
			// Resources are read with the invariant culture so that script and hatch templates
			// never vary with the UI language.
			return resourceManager.GetString(resourceName, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Creates the SVG root element and its definitions section.
		/// </summary>
		private void CreateSvgRoot()
		{
            // The root can be created only once; repeated SetPlane calls reuse the same svg
            // element and defs.
            if (svgCreated)
            {
                return;
            }

            XmlElement svgElement= document.CreateElement("svg");
			this.document.AppendChild(svgElement);
			XmlAttribute attr= null;
			attr= document.CreateAttribute("width");
			attr.Value= "100%";
			svgElement.Attributes.Append(attr);
			attr= document.CreateAttribute("height");
			attr.Value= "100%";
			svgElement.Attributes.Append(attr);
			attr= document.CreateAttribute("viewBox");
			// The viewBox is the left and top edges followed by the width and height. For a region
			// at (10, 20) of size 100 by 50 this writes "10 20 100 50".
			attr.Value= this.OutputRegion.X + " " + this.OutputRegion.Y + " " + 
				this.OutputRegion.Width + " " + this.OutputRegion.Height;
			svgElement.Attributes.Append(attr);
			// These defaults give crisp edges and fast text; PushAAMode nests groups that override
			// them.
			svgElement.SetAttribute("shape-rendering", "crispEdges");
			svgElement.SetAttribute("text-rendering", "optimizeSpeed");
			svgElement.SetAttribute("stroke-miterlimit", "2");

			this.container= svgElement;
			this.defs= document.CreateElement("defs");
			this.container.AppendChild(this.defs);

			this.svgCreated= true;
			// From this point on every float this device formats uses "." as its decimal
			// separator.
			this.numberFormat.NumberDecimalSeparator= ".";
		}

		/// <summary>
		/// Returns color representation for SVG output
		/// </summary>
		/// <param name="c">Color to convert.</param>
		/// <returns>Returns a color representation for SVG output</returns>
		private string FormatColor(Color c)
		{
			// Alpha is left out of the colour and written separately as an opacity attribute.
			return "rgb(" + c.R + "," + c.G + "," + c.B + ")";
		}

		/// <summary>
		/// Calculates transformation to adjust point to polygon origin.
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		private string FormatTranslate(PointF p)
		{
			// Moves a fill's origin to the first polygon point, so gradients and pictures line up
			// with the shape rather than with the document origin.
			return "translate(" + p.X.ToString(FloatFormat, numberFormat) + " " +
				p.Y.ToString(FloatFormat, numberFormat) +")";
		}


		#region [ DrawPolygonSimple ]

		protected override void DrawPolygonSimple(Backdrop fillStyle, PointF[] polygon)
		{
			// Hatch patterns are positioned in user space, so pattern-filled polygons have their
			// points transformed here instead of carrying a transform attribute that would also
			// skew the hatch.
			if (fillStyle.GraphicsBackdropStyle == BackdropStyle.Pattern)
			{
				// The caller's array is copied so that its points are not changed in place.
				PointF[] transformedPolygon = (PointF[]) polygon.Clone();
				this.MTransform2.TransformPoints(transformedPolygon);
				this.FillPolygon(fillStyle, transformedPolygon);
				return;
			}
			XmlElement polygonElement = this.FillPolygon(fillStyle, polygon);

			XmlAttribute transformAttribute;
			transformAttribute = document.CreateAttribute("transform");
			// Other fills keep the raw points and carry the matrix, so the path and its fill
			// transform together.
			transformAttribute.Value = this.FormatMatrix(this.MTransform2);

			polygonElement.Attributes.Append(transformAttribute);
		}
		#endregion

		#region [ DrawPolygonUntransformedInternal ]

		protected override void DrawPolygonUntransformedInternal(Backdrop fillStyle, PointF[] polygon)
		{
			this.FillPolygon(fillStyle, polygon);
		}
		#endregion

		#region [ Helpers ]
		/// <summary>
		/// Returns transformation matrix as a value for the SVG
		/// transform attribute.
		/// </summary>
		/// <param name="m"></param>
		/// <returns></returns>
		private string FormatMatrix(Matrix m)
		{
			// Elements are the six affine values in the order SVG's matrix(a b c d e f) expects.
			return "matrix(" + 
				m.Elements[0].ToString(FloatFormat, this.numberFormat) + " " +
				m.Elements[1].ToString(FloatFormat, this.numberFormat) + " " +
				m.Elements[2].ToString(FloatFormat, this.numberFormat) + " " +
				m.Elements[3].ToString(FloatFormat, this.numberFormat) + " " +
				m.Elements[4].ToString(FloatFormat, numberFormat) + " " + 
				m.Elements[5].ToString(FloatFormat, numberFormat) + ")";
		}

		/// <summary>
		/// Creates SVG attributes to apply specified fill style of the
		/// specified polygon.
		/// </summary>
		/// <param name="fillStyle"></param>
		/// <param name="polygon"></param>
		/// <returns></returns>
		private XmlAttribute[] CreateFillAttributes(Backdrop fillStyle, PointF[] polygon)
		{
			return this.CreateFillAttributes(fillStyle, polygon, false);
		}

	
		/// <summary>
		/// Creates SVG attributes to apply specified fill style of the
		/// specified polygon.
		/// <param name="includeReverseTransform">Boolean value which indicates, should returned gradient transform
		/// contains additional transformation, which leads to reverting main path transformation (used for cone)</param>
		/// </summary>
		private XmlAttribute[] CreateFillAttributes(Backdrop fillStyle, PointF[] polygon, bool includeReverseTransform)
		{
			// Every branch adds at least a fill attribute; solid fills also add fill-opacity.
			ArrayList fillAttr= new ArrayList();

			XmlAttribute attr;
			// Solid brush
			if (fillStyle.GraphicsBackdropStyle == BackdropStyle.Solid)
			{
				attr= document.CreateAttribute("fill");
				attr.Value= this.FormatColor(fillStyle.GraphicsColor1);
				fillAttr.Add(attr);

				attr= document.CreateAttribute("fill-opacity");
				attr.Value= this.FormatAlpha(fillStyle.GraphicsColor1.A);
				fillAttr.Add(attr);
			}
				// If it is linear gradient - draw the line
			else if ((fillStyle.GraphicsBackdropStyle == BackdropStyle.Gradient) &&
				((fillStyle.Gradient == GradientType.Vertical) ||(fillStyle.Gradient == GradientType.Horizontal) ||
				(fillStyle.Gradient == GradientType.DiagonalUp) || (fillStyle.Gradient == GradientType.DiagonalDown)))
			{
				// еще один объект с описанием градиента
				XmlElement linearGradient= document.CreateElement("linearGradient");
				// Each gradient gets a fresh GUID-based id, so every call adds a new defs entry
				// and the same gradient is not shared between shapes.
				Guid gradientKey= Guid.NewGuid();
				attr= document.CreateAttribute("id");
				attr.Value= "lg" + gradientKey.ToString();
				linearGradient.Attributes.Append(attr);

				attr= document.CreateAttribute("gradientUnits");
				attr.Value= "userSpaceOnUse";
				linearGradient.Attributes.Append(attr);

				attr= document.CreateAttribute("x1");
				attr.Value= fillStyle.GraphicsLinearStartPoint.X.ToString(CultureInfo.InvariantCulture);
				linearGradient.Attributes.Append(attr);

				attr= document.CreateAttribute("y1");
				attr.Value= fillStyle.GraphicsLinearStartPoint.Y.ToString(CultureInfo.InvariantCulture);
				linearGradient.Attributes.Append(attr);

				attr= document.CreateAttribute("x2");
				attr.Value= fillStyle.GraphicsLinearEndPoint.X.ToString(CultureInfo.InvariantCulture);
				linearGradient.Attributes.Append(attr);

				attr= document.CreateAttribute("y2");
				attr.Value= fillStyle.GraphicsLinearEndPoint.Y.ToString(CultureInfo.InvariantCulture);
				linearGradient.Attributes.Append(attr);

				attr= document.CreateAttribute("gradientTransform");
				// Cone sides already carry MTransform2 on the path, so the gradient gets the
				// inverse of that matrix, leaving the gradient in untransformed coordinates while
				// the cone rotates.
				if (includeReverseTransform)
				{
					// if it is cone side, for gradients it is necessary to
					// remove transformation, that leads to rotation of all cone,
					// otherwise whole cone will be rotated for the same angle
					// as gradient
					Matrix backTransform = this.MTransform2.Clone();
					// Invert requires MTransform2 to be invertible; drawRadialSector passes this
					// flag only when IsInvertible was true.
					backTransform.Invert();
					attr.Value = this.FormatMatrix(backTransform);
				}
				else
				{
					// Gradient coordinates are taken relative to the first polygon point.
					attr.Value= this.FormatTranslate(polygon[0]);
				}
				linearGradient.Attributes.Append(attr);

				this.defs.AppendChild(linearGradient);

				// One stop per blend entry; Colors and Positions are indexed together, so they
				// must be the same length.
				for (int i= 0; i < fillStyle.GraphicsColorBlend.Colors.Length; i++)
				{
					XmlElement stop= document.CreateElement("stop");
					attr= document.CreateAttribute("offset");
					// Positions from 0 to 1 become whole percentages and are truncated, so 0.257
					// becomes "25%".
					attr.Value= ((int)(fillStyle.GraphicsColorBlend.Positions[i] * 100)).ToString(CultureInfo.InvariantCulture) + "%";
					stop.Attributes.Append(attr);
					attr= document.CreateAttribute("stop-color");
					attr.Value= this.FormatColor(fillStyle.GraphicsColorBlend.Colors[i]);
					stop.Attributes.Append(attr);
					attr= document.CreateAttribute("stop-opacity");
					attr.Value= this.FormatAlpha(fillStyle.GraphicsColorBlend.Colors[i].A);
					stop.Attributes.Append(attr);

					linearGradient.AppendChild(stop);
				}

				attr= document.CreateAttribute("fill");
				attr.Value= "url(#lg" + gradientKey.ToString() + ")";
				fillAttr.Add(attr);
			}
			// Если это радиальный градиент, то рисуем соответствующий
			else if ((fillStyle.GraphicsBackdropStyle == BackdropStyle.Gradient) &&
				((fillStyle.Gradient == GradientType.FromCenter) || (fillStyle.Gradient == GradientType.FromCorner)))
			{
				// объект с описанием градиентной заливки (нужна ссылка на неё 
				// для заливки)
				XmlElement radialGradient= this.document.CreateElement("radialGradient");
				Guid gradientKey= Guid.NewGuid();
				attr= this.document.CreateAttribute("id");
				attr.Value= "rg" + gradientKey.ToString();
				radialGradient.Attributes.Append(attr);
				attr= this.document.CreateAttribute("gradientUnits");
				attr.Value= "userSpaceOnUse";
				radialGradient.Attributes.Append(attr);
				attr = this.document.CreateAttribute("cx");
				attr.Value= fillStyle.GraphicsRadialCenter.X.ToString(CultureInfo.InvariantCulture);
				radialGradient.Attributes.Append(attr);
				attr= this.document.CreateAttribute("cy");
				attr.Value= fillStyle.GraphicsRadialCenter.Y.ToString(CultureInfo.InvariantCulture);
				radialGradient.Attributes.Append(attr);
				attr= this.document.CreateAttribute("r");
				attr.Value = fillStyle.GraphicsRadialRadius.ToString(CultureInfo.InvariantCulture);
				radialGradient.Attributes.Append(attr);
				attr= this.document.CreateAttribute("gradientTransform");
				// The radial centre is also taken relative to the first polygon point.
				attr.Value= this.FormatTranslate(polygon[0]);
				radialGradient.Attributes.Append(attr);

				this.defs.AppendChild(radialGradient);

				// A radial fill always has exactly two stops, GraphicsColor1 at the centre and
				// GraphicsColor2 at the rim; any colour blend is ignored.
				XmlElement stop;
				stop= document.CreateElement("stop");
				attr= document.CreateAttribute("offset");
				attr.Value= "0%";
				stop.Attributes.Append(attr);
				attr= document.CreateAttribute("stop-color");
				attr.Value= this.FormatColor(fillStyle.GraphicsColor1);
				stop.Attributes.Append(attr);
				attr= document.CreateAttribute("stop-opacity");
				attr.Value= this.FormatAlpha(fillStyle.GraphicsColor1.A);
				stop.Attributes.Append(attr);
				radialGradient.AppendChild(stop);

				stop= document.CreateElement("stop");
				attr= document.CreateAttribute("offset");
				attr.Value= "100%";
				stop.Attributes.Append(attr);
				attr= document.CreateAttribute("stop-color");
				attr.Value= this.FormatColor(fillStyle.GraphicsColor2);
				stop.Attributes.Append(attr);
				attr= document.CreateAttribute("stop-opacity");
				attr.Value= this.FormatAlpha(fillStyle.GraphicsColor2.A);
				stop.Attributes.Append(attr);
				radialGradient.AppendChild(stop);

				attr= this.document.CreateAttribute("fill");
				attr.Value = "url(#rg" + gradientKey.ToString() + ")";
				fillAttr.Add(attr);
			}
			// Если это изображение
			else if ((fillStyle.GraphicsBackdropStyle == BackdropStyle.Picture) &&
				((fillStyle.PictureAlignment == PicturePutStyle.Tiled) || (fillStyle.PictureAlignment == PicturePutStyle.Stretched)))
			{
				// Only tiled and stretched pictures become a pattern. FillPolygon draws the others
				// clipped to the polygon; sectors and cones have no such route and fall through to
				// no fill, as the GDI device leaves them.
				fillAttr.Add(this.CreatePictureFill(fillStyle, polygon));
			}
			// Если это штриховка
			else if (fillStyle.GraphicsBackdropStyle == BackdropStyle.Pattern)
			{
				attr= document.CreateAttribute("fill");
				attr.Value= "url(#" + this.GetHatchPatternId(fillStyle) + ")";
				fillAttr.Add(attr);
			}
			else
			{
				attr= document.CreateAttribute("fill");
				attr.Value= "none";
				fillAttr.Add(attr);
			}
			return (XmlAttribute[]) fillAttr.ToArray(typeof(XmlAttribute));

		}

		/// <summary>
		/// Processes image filled polygon case
		/// </summary>
		/// <param name="bi"></param>
		/// <param name="polygon"></param>
		/// <returns></returns>
		private XmlAttribute CreatePictureFill(Backdrop bi, PointF[] polygon)
		{
			// Only tiled or default pictures can be expressed as a repeating pattern; the others
			// are drawn clipped by FillPolygon.
			if ((bi.PictureAlignment != PicturePutStyle.Tiled) && (bi.PictureAlignment != PicturePutStyle.Stretched))
			{
				return null;
			}
			// тег, в котором описывается "штриховка" образцом (в нашем случае 
			// изображением)
			XmlElement pattern = document.CreateElement("pattern");
			Guid key= Guid.NewGuid();
			XmlAttribute attr = document.CreateAttribute("id");
			attr.Value = "ip" + key.ToString();
			pattern.Attributes.Append(attr);
			attr= document.CreateAttribute("patternContentUnits");
			attr.Value= "userSpaceOnUse";
			pattern.Attributes.Append(attr);
			attr= document.CreateAttribute("patternUnits");
			attr.Value= "userSpaceOnUse";
			pattern.Attributes.Append(attr);
			attr= document.CreateAttribute("width");
			// One tile is the sample size, so the image repeats every GraphicsSampleSizeX by
			// GraphicsSampleSizeY user units.
			attr.Value= bi.GraphicsSampleSizeX.ToString(CultureInfo.InvariantCulture);
			pattern.Attributes.Append(attr);
			attr= document.CreateAttribute("height");
			attr.Value= bi.GraphicsSampleSizeY.ToString(CultureInfo.InvariantCulture);
			pattern.Attributes.Append(attr);
			attr= document.CreateAttribute("patternTransform");
			// Tiling starts at the first polygon point, so tiles stay fixed to the shape.
			attr.Value= this.FormatTranslate(polygon[0]);
			pattern.Attributes.Append(attr);
			this.defs.AppendChild(pattern);

			// тег image - в нем хранится само интересующее нас изображение
			XmlElement image= document.CreateElement("image");

			attr= document.CreateAttribute("x");
			attr.Value= "0";
			image.Attributes.Append(attr);
			attr= document.CreateAttribute("y");
			attr.Value= "0";
			image.Attributes.Append(attr);
			attr= document.CreateAttribute("width");
			attr.Value= bi.GraphicsSampleSizeX.ToString(CultureInfo.InvariantCulture);
			image.Attributes.Append(attr);
			attr= document.CreateAttribute("height");
			attr.Value= bi.GraphicsSampleSizeY.ToString(CultureInfo.InvariantCulture);
			image.Attributes.Append(attr);
			// The href goes in the XLink namespace, which SVG 1.1 viewers require for image
			// references.
			attr= document.CreateAttribute("xlink", "href", "http://www.w3.org/1999/xlink");
			attr.Value= GetPictureDataUri(bi);
			image.Attributes.Append(attr);
			pattern.AppendChild(image);

			attr= document.CreateAttribute("fill");
			attr.Value= "url(#ip" + key.ToString() + ")";
			return attr;
		}

		/// <summary>
		/// Adds pattern description tag to the "defs" section, returns hatch name.
		/// </summary>
		/// <param name="bi"></param>
		/// <returns></returns>
		private string GetHatchPatternId(Backdrop bi)
		{
			string patName= bi.Pattern.ToString();
			// Lookup is by the Backdrop object as a Hashtable key, so equal styles share a pattern
			// only if Backdrop's equality says so.
			string key= (string) hatchKeys[bi];
			if (key != null)
			{
				return key;
			}

			if (this.hatchTemplate == null)
			{
				this.hatchTemplate= LoadResourceString("hatchStyles");
			}
			// The cached template is copied before the placeholders are replaced, so later hatches
			// with other colours still see the placeholders.
			string templateCopy= (string) this.hatchTemplate.Clone();
			templateCopy= templateCopy.Replace("%color1%", FormatColor(bi.GraphicsColor1));
			templateCopy= templateCopy.Replace("%color2%", FormatColor(bi.GraphicsColor2));

			XmlElement el= document.CreateElement("hatches");
			el.InnerXml= templateCopy;
			string hatchKey = "HatchStyle:" + patName;
			// The template holds one pattern per hatch style, each with the id "HatchStyle:"
			// followed by the enum name; a style with no such pattern throws.
			XmlElement patternElement= (XmlElement) el.SelectSingleNode("descendant::pattern[@id='" + hatchKey + "']");
			if (patternElement == null)
			{
				throw new NotImplementedException(bi.Pattern + " pattern style is not supported yet");
			}
			// Moving the pattern into defs takes it out of the temporary "hatches" element, which
			// is then discarded.
			defs.AppendChild(patternElement);

			key = Guid.NewGuid().ToString();
			// The template id is replaced with a GUID, so several colourings of the same hatch
			// style can live in one document.
			patternElement.Attributes["id"].Value = key;
			hatchKeys.Add(bi, key);

			return key;
		}

		/// <summary>
		/// Applies specified fill style to the curElement
		/// </summary>
		/// <param name="fillStyle"></param>
		/// <param name="curElement"></param>
		/// <param name="polygon"></param>
		private void ApplyFill(Backdrop fillStyle, XmlElement curElement, PointF [] polygon)
		{
			this.ApplyAttributes(this.CreateFillAttributes(fillStyle, polygon), curElement);
		}

		/// <summary>
		/// Applies fillAttributes
		/// </summary>
		/// <param name="fillAttributes"></param>
		/// <param name="curElement"></param>
		private void ApplyAttributes(XmlAttribute [] fillAttributes, XmlElement curElement)
		{
			foreach (XmlAttribute fillAttr in fillAttributes)
			{
				// Attributes are cloned because one XmlAttribute can belong to only one element;
				// cone fill attributes are applied to many paths.
				curElement.Attributes.Append((XmlAttribute) fillAttr.Clone());
			}
		}

		/// <summary>
		/// Fills the specified polygon according to specified fill style.
		/// </summary>
		/// <param name="fillStyle"></param>
		/// <param name="polygon"></param>
		private XmlElement FillPolygon(Backdrop fillStyle, PointF[] polygon)
		{
			// The path uses untransformed points; DrawPolygonSimple and the clip group add any
			// transform.
			XmlElement polygonElement= this.CreatePath(polygon, true);
			((XmlElement)this.container).AppendChild(polygonElement);

			// Every fill except a non-tiled picture becomes plain fill attributes on the path
			// itself.
			if ((fillStyle.GraphicsBackdropStyle != BackdropStyle.Picture) || 
				((fillStyle.GraphicsBackdropStyle == BackdropStyle.Picture) && 
				((fillStyle.PictureAlignment == PicturePutStyle.Tiled) || (fillStyle.PictureAlignment == PicturePutStyle.Stretched))))
			{
				// иначе у нас проство заливка полигона
				this.ApplyFill(fillStyle, polygonElement, polygon);
				return polygonElement;
			}
			// если надо вывести изображение, то обрезаем с помощью clip-path
			XmlElement imageData= this.document.CreateElement("g");
			// свойства трансформации
			XmlAttribute attr= this.document.CreateAttribute("transform");
			// The group carries the plane transform, so the image is placed in graph coordinates.
			attr.Value= this.FormatMatrix(this.MTransform2);
			imageData.Attributes.Append(attr);
			// закидываем ссылку на описание
			attr= this.document.CreateAttribute("clip-path");
			// The polygon path is moved from the container into the clip definition, so the
			// visible result is only the clipped image group that is returned.
			attr.Value= "url(#" + this.CreateClipPath(polygonElement) + ")";
			imageData.Attributes.Append(attr);

			((XmlElement)this.container).AppendChild(imageData);

			PointF loc = GetPolygonPoint(polygon, fillStyle);

			// само изображение
			XmlElement image= document.CreateElement("image");
			attr= document.CreateAttribute("x");
			attr.Value= loc.X.ToString(FloatFormat, this.numberFormat);
			image.Attributes.Append(attr);
			attr= document.CreateAttribute("y");
			// The y coordinate and height are negated and the image is then flipped with scale(1
			// -1), because graph coordinates point up while image rows run down.
			attr.Value= (-loc.Y).ToString(FloatFormat, this.numberFormat);
			image.Attributes.Append(attr);
			attr= document.CreateAttribute("width");
			attr.Value= fillStyle.GraphicsSampleSizeX.ToString(CultureInfo.InvariantCulture);
			image.Attributes.Append(attr);
			attr= document.CreateAttribute("height");
			// The height is written as a negative number here.
			attr.Value= (-fillStyle.GraphicsSampleSizeY).ToString(CultureInfo.InvariantCulture);
			image.Attributes.Append(attr);
			attr= document.CreateAttribute("transform");
			attr.Value= "translate(0 " + (-fillStyle.GraphicsSampleSizeY).ToString(CultureInfo.InvariantCulture) + ") scale(1 -1)";
			image.Attributes.Append(attr);

			// тут немного из-за того, что у нас библиотека использует политику
			// работы буферизованных изображений.
			attr= document.CreateAttribute("xlink", "href", "http://www.w3.org/1999/xlink");
			attr.Value= GetPictureDataUri(fillStyle);
			image.Attributes.Append(attr);
			imageData.AppendChild(image);
			return imageData;
		}

		/// <summary>
		/// A service function for creating a clip-path tag reference
		/// </summary>
		/// <param name="clipPath"></param>
		/// <returns></returns>
		private string CreateClipPath(XmlElement clipPath)
		{
			string key= Guid.NewGuid().ToString();
			XmlElement clip= document.CreateElement("clipPath");
			XmlAttribute attr= document.CreateAttribute("id");
			attr.Value= key;
			clip.Attributes.Append(attr);
			clip.AppendChild(clipPath);
			defs.AppendChild(clip);
			return key;
		}

		#endregion

		#region [ DrawPolyLine ]

		protected override void DrawPolyLineInternal(Line style, PointF[] polyLine, bool isClosed, bool centerLine)
		{
			if (style == null)
			{
				return;
			}
			// The points are copied before being transformed, so the caller's array is not
			// changed.
			PointF[] transformedPolyLine= (PointF[]) polyLine.Clone();
			this.MTransform2.TransformPoints(transformedPolyLine);
			this.DrawPolyLineUntransformed(style, transformedPolyLine, isClosed, centerLine);
		}
		/// <summary>
		/// Creates a path for the specified poly line
		/// </summary>
		/// <param name="polyLine"></param>
		/// <returns></returns>
		private XmlElement CreatePath(PointF[] polyLine, bool isClosed)
		{
			XmlElement lineElement= this.document.CreateElement("path");
			XmlAttribute attr= this.document.CreateAttribute("d");
			// A polyline needs at least one point; an empty array throws on index 0.
			string pathValue= "M " + polyLine[0].X.ToString(FloatFormat, this.numberFormat) + " " +
				polyLine[0].Y.ToString(FloatFormat, this.numberFormat);

			for (int i= 1;  i < polyLine.Length; ++i)
			{
				pathValue += " L " + polyLine[i].X.ToString(FloatFormat, this.numberFormat) + " " + 
					polyLine[i].Y.ToString(FloatFormat, this.numberFormat);
			}
			if (isClosed)
			{
				// "z" closes the path back to the first point, so closing points need not be
				// repeated.
				pathValue += " z";
			}
			attr.Value= pathValue;
			lineElement.Attributes.Append(attr);
			return lineElement;

		}

		#endregion
		#region [ DrawPolyLineUntransformedInternal ]

		protected override void DrawPolyLineUntransformedInternal(Line style, PointF[] polyLine, bool isClosed, bool centerLine)
		{
			this.DrawPolyLineElement(style, polyLine, isClosed, new Matrix(), centerLine);
		}
		#endregion

		/// <summary>
		/// Sets line style attributes
		/// </summary>
		/// <param name="style"></param>
		/// <param name="curElement"></param>
		private void ApplyLineStyle(Line style, XmlElement curElement)
		{
			XmlAttribute attr;
			// A null style explicitly turns the stroke off rather than inheriting one from an
			// enclosing group.
			if (style == null)
			{
				attr= this.document.CreateAttribute("stroke");
				attr.Value= "none";
				curElement.Attributes.Append(attr);
				return;
			}


			attr= this.document.CreateAttribute("stroke");
			attr.Value= FormatColor(style.Color);
			curElement.Attributes.Append(attr);

			attr= this.document.CreateAttribute("stroke-width");
			attr.Value= style.Weight.ToString(CultureInfo.InvariantCulture);
			curElement.Attributes.Append(attr);


			// Dash style
			System.Text.StringBuilder dashStrBld= new System.Text.StringBuilder();
			if (style.PenDashPattern != null)
			{
				// Every dash value is written with the invariant culture.
				dashStrBld.Append(style.PenDashPattern[0].ToString(CultureInfo.InvariantCulture));
				for (int i= 1; i < style.PenDashPattern.Length; ++i)
				{
					dashStrBld.Append(" ").Append(style.PenDashPattern[i].ToString(CultureInfo.InvariantCulture));
				}
				attr= this.document.CreateAttribute("stroke-dasharray");
				attr.Value= dashStrBld.ToString();
				curElement.Attributes.Append(attr);
			}
			attr= this.document.CreateAttribute("stroke-opacity");
			attr.Value= FormatAlpha(style.Color.A);
			curElement.Attributes.Append(attr);
		}

		/// <summary>
		/// Draws a poly line
		/// </summary>
		/// <param name="style"></param>
		/// <param name="polyLine"></param>
		/// <param name="isClosed"></param>
		/// <param name="transform"></param>
		/// <param name="centerLine"></param>
		private XmlElement DrawPolyLineElement(Line style, PointF []polyLine, bool isClosed, Matrix transform, bool centerLine)
		{
			// The polygon will be closed, but we should consider when it must have or not
			// CENTER_TRACE attributes
			XmlElement lineElement= this.CreatePath(polyLine, isClosed);

			// Transformation matrix
			if (!transform.IsIdentity)
			{
				lineElement.SetAttribute("transform", this.FormatMatrix(transform));
			}

			Line realStyle = null;
			// A closed centre line is drawn at double width and clipped to its own shape, so only
			// the inner half of the stroke shows.
			if (centerLine && isClosed != false)
			{
				// doubling a stroke width
				realStyle= new Line(style.Color, 2 * style.Weight, style.Style);
				XmlElement g= this.document.CreateElement("g");
				// add clip-path attribute
				g.SetAttribute("clip-path", "url(#" + this.CreateClipPath((XmlElement) lineElement.Clone()) + ")");
				//add path outgoing from the current
				this.container.AppendChild(g);
				g.AppendChild(lineElement);
			}
			else
			{
				// only change a style
				realStyle= style;
				//add path outgoing from the current
				this.container.AppendChild(lineElement);
			}
			// set style for the resulting image row
			this.ApplyLineStyle(realStyle, lineElement);

			// Полигон - не закрашен
			XmlAttribute attr= this.document.CreateAttribute("fill");
			attr.Value= "none";
			lineElement.Attributes.Append(attr);
			return lineElement;
		}

		/// <summary>
		/// Formats alpha value.
		/// </summary>
		/// <param name="a"></param>
		/// <returns></returns>
		private string FormatAlpha(byte a)
		{
			// Alpha from 0 to 255 becomes opacity from 0 to 1: 128 gives "0.5020".
			float af= a / 255f;
			return af.ToString(FloatFormat, numberFormat);
		}


		/// <summary>
		/// Sets graphical plane. Returns true if plane has been correctly
		/// set.
		/// </summary>
		/// <param name="origin"></param>
		/// <param name="oX"></param>
		/// <param name="oY"></param>
		/// <returns></returns>
		public override bool SetPlane(Point3d origin, Point3d oX, Point3d oY)
		{
			// The root is created after the base plane is set, whatever its result, because
			// CreateSvgRoot reads OutputRegion.
			bool ok= base.SetPlane(origin, oX, oY);
			this.CreateSvgRoot();
			return ok;
		}

		private string GetPictureDataUri(Backdrop bi)
		{
			// Every picture fill re-encodes the image as JPEG, so alpha is lost and identical
			// pictures are embedded once per use.
			string key = EncodeImage(bi.GraphicsPicture);
			return "data:image/jpeg;base64," + key;
		}

		private string EncodeImage(Image image)
		{
			MemoryStream stm= new MemoryStream();
			image.Save(stm, System.Drawing.Imaging.ImageFormat.Jpeg);
			stm.Seek(0, 0);
			System.Text.StringBuilder stringBuilder= new System.Text.StringBuilder();
			// XmlTextWriter is used only for its base64 output, written into a StringBuilder.
			XmlTextWriter writer = new XmlTextWriter(new StringWriter(stringBuilder));
			byte[] byteData = stm.ToArray();
			writer.WriteBase64(byteData, 0, byteData.Length);
			writer.Close();
			stm.Close();
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Measures text with textStyle and strValue.
		/// </summary>
		/// <param name="text"></param>
		/// <returns>The MeasureTextInfo structure, that represents the information measured text
		/// size and position</returns>
		public override MeasureTextInfo MeasureText(DataDynamics.SharpGraph.Graphics.Shapes.Text text)
		{
			// Нужно создать графический объект, на котором мерять текст.
			if (this.measureGraphics == null)
			{
				// A 1 by 1 bitmap is enough surface for measuring text; it is created once and
				// reused.
				this.measureGraphics= System.Drawing.Graphics.FromImage(new Bitmap(1, 1));
			}
			TextBounds r= TextRenderer.Render(this.measureGraphics, this.MTransform2, text.Style, text.AnchorPoint, text.TextValue, false);	
			return new MeasureTextInfo(Device.GetBoundingRectangle(r.Corners), r.Bounds);
		}

		/// <summary>
		/// Writes the text as an svg text element, placed and rotated as TextRenderer lays it out,
		/// over its box when the box has a fill or outline.
		/// </summary>
		protected override void DrawTextInternal(TextStyle textStyle, PointF anchorPoint, string text, Line boundStrokeStyle, Backdrop boundFillStyle)
		{
			if (this.measureGraphics == null)
			{
				this.measureGraphics= System.Drawing.Graphics.FromImage(new Bitmap(1, 1));
			}
			TextBounds r= TextRenderer.Render(this.measureGraphics, this.MTransform2, textStyle, anchorPoint, text, false);
			if (boundFillStyle != null)
				this.DrawPolygonUntransformed(boundFillStyle, r.Corners);
			if (boundStrokeStyle != null)
				this.DrawPolyLineUntransformed(boundStrokeStyle, r.Corners, true, true);
			if (text == null || text.Length == 0)
				return;
			XmlElement textElement= this.document.CreateElement("text");
			textElement.SetAttribute("x", r.Bounds.X.ToString(FloatFormat, numberFormat));
			// The baseline sits one ascent below the top of the box.
			float ascent= textStyle.Font.Size * textStyle.Font.FontFamily.GetCellAscent(textStyle.Font.Style) / textStyle.Font.FontFamily.GetEmHeight(textStyle.Font.Style);
			textElement.SetAttribute("y", (r.Bounds.Y + ascent).ToString(FloatFormat, numberFormat));
			textElement.SetAttribute("font-family", textStyle.Font.FontFamily.Name);
			textElement.SetAttribute("font-size", textStyle.Font.SizeInPoints.ToString(FloatFormat, numberFormat) + "pt");
			if (textStyle.Font.Bold)
				textElement.SetAttribute("font-weight", "bold");
			if (textStyle.Font.Italic)
				textElement.SetAttribute("font-style", "italic");
			textElement.SetAttribute("fill", this.FormatColor(textStyle.Color));
			if (textStyle.Angle != 0)
			{
				PointF[] anchor= new PointF[] { anchorPoint };
				this.MTransform2.TransformPoints(anchor);
				textElement.SetAttribute("transform", "rotate(" + textStyle.Angle.ToString(FloatFormat, numberFormat) + " " +
					anchor[0].X.ToString(FloatFormat, numberFormat) + " " + anchor[0].Y.ToString(FloatFormat, numberFormat) + ")");
			}
			textElement.AppendChild(this.document.CreateTextNode(text));
			this.container.AppendChild(textElement);
		}

		internal override void RegisteredDrawStart()
		{
		}

		internal override void RegisteredDrawEnd(IMouseHandler handler)
		{
		}

		internal override void RegisteredDrawEnd(IMouseHandler handler, DrawParams drawParams)
		{
		}

		#region [ DrawSectorInternal ]

		protected override void DrawSectorInternal(Line lineStyle, Backdrop fillStyle, PointF center, float innerRx, float innerRy, float outerRx, float outerRy, float startAngle, float sweepAngle)
		{
			XmlElement el = CreateSectorPath(center, innerRx, innerRy, outerRx, outerRy, startAngle, sweepAngle);
			this.ApplyLineStyle(lineStyle, el);

			this.ApplyFill(fillStyle, el, new PointF[1]{new PointF(0, 0)});

			XmlAttribute attr= document.CreateAttribute("transform");
			attr.Value= this.FormatMatrix(this.MTransform2);
			el.Attributes.Append(attr);

			this.container.AppendChild(el);
		}

		#endregion

		#region [ DrawSectorInternal helpers ]

		/// <summary>
		/// Creates a path element for the sector with specified parameters.
		/// Sector parameters are laid in Graph coordinates
		/// </summary>
		/// <param name="center">Sector center</param>
		/// <param name="innerRx">Sector inner x radius. Pass zero for filled sector</param>
		/// <param name="innerRy">Sector inner y radius. Pass zero for filled sector</param>
		/// <param name="outerRx">Sector outer x radius</param>
		/// <param name="outerRy">Sector outer y radius</param>
		/// <param name="startAngle">Sector start angle. Clockwise angle starts at the vertical north diametri</param>
		/// <param name="sweepAngle">Sector arc. Clockwise is positive</param>
		/// <returns>Path element for the sector</returns>
		private XmlElement CreateSectorPath(PointF center, float innerRx, float innerRy, float outerRx, float outerRy, float startAngle, float sweepAngle)
		{
			// Outer radii must be positive; GetEllipsePoint divides by an expression that a zero
			// radius can make zero.
			if (outerRx <= 0)
			{
				throw new ArgumentOutOfRangeException("outerRx");
			}
			if (outerRy <= 0)
			{
				throw new ArgumentOutOfRangeException("outerRy");
			}

			XmlElement path= document.CreateElement("path");
			XmlAttribute dAttr= document.CreateAttribute("d");
			string pathData;
			// deal with circle
			if ((startAngle == 0) && (sweepAngle == (float) Math.PI * 2))
			{
				// draw two arcs for the circle
				PointF arcPoint1= this.GetEllipsePoint(center, outerRx, outerRy, 0);
				PointF arcPoint2= this.GetEllipsePoint(center, outerRx, outerRy, (float) Math.PI);
				pathData= "M " + arcPoint1.X.ToString(FloatFormat, numberFormat) + " " + arcPoint1.Y.ToString(FloatFormat, numberFormat);
				pathData += " A " + outerRx.ToString(FloatFormat, numberFormat) + " " + outerRy.ToString(FloatFormat, numberFormat) + " 0 0 1 " +
					arcPoint2.X.ToString(FloatFormat, numberFormat) + " " + arcPoint2.Y.ToString(FloatFormat, numberFormat);
				pathData += " A " + outerRx.ToString(FloatFormat, numberFormat) + " " + outerRy.ToString(FloatFormat, numberFormat) + " 0 0 1 " +
					arcPoint1.X.ToString(FloatFormat, numberFormat) + " " + arcPoint1.Y.ToString(FloatFormat, numberFormat) + " z";
				// if inner radiouses are drawn, add them
				if ((innerRx > 0) && (innerRy > 0))
				{
					// set fill-rule attribute
					XmlAttribute fillRuleAttr= this.document.CreateAttribute("fill-rule");
					fillRuleAttr.Value= "evenodd";
					path.Attributes.Append(fillRuleAttr);

					//draw it here
					arcPoint1= this.GetEllipsePoint(center, innerRx, innerRy, 0);
					arcPoint2= this.GetEllipsePoint(center, innerRx, innerRy, (float) Math.PI);
					pathData += " M " + arcPoint1.X.ToString(FloatFormat, numberFormat) + " " + arcPoint1.Y.ToString(FloatFormat, numberFormat);
					pathData += " A " + innerRx.ToString(FloatFormat, numberFormat) + " " + innerRy.ToString(FloatFormat, numberFormat) + " 0 0 1 " +
						arcPoint2.X.ToString(FloatFormat, numberFormat) + " " + arcPoint2.Y.ToString(FloatFormat, numberFormat);
					pathData += " A " + innerRx.ToString(FloatFormat, numberFormat) + " " + innerRy.ToString(FloatFormat, numberFormat) + " 0 0 1 " +
					arcPoint1.X.ToString(FloatFormat, numberFormat) + " " + arcPoint1.Y.ToString(FloatFormat, numberFormat) + " z";
				}
			}
			else
			{
				// just draw a sector
				String farArcFlag;
				// The large-arc flag is 1 when the sweep is over PI. A sweep of 4 radians needs
				// "1"; 3 radians needs "0".
				if (sweepAngle > Math.PI)
				{
					farArcFlag= "1";
				}
				else
				{
					farArcFlag= "0";
				}
				PointF arcPoint1= this.GetEllipsePoint(center, outerRx, outerRy, startAngle);
				pathData= "M " + arcPoint1.X.ToString(FloatFormat, numberFormat) + " " + arcPoint1.Y.ToString(FloatFormat, numberFormat);
				PointF arcPoint2= this.GetEllipsePoint(center, outerRx, outerRy, startAngle + sweepAngle);
				// The sweep flag 1 traces the outer arc in the positive-angle direction.
				pathData += " A " + outerRx.ToString(FloatFormat, numberFormat) + " " + outerRy.ToString(FloatFormat, numberFormat) + " 0 " + farArcFlag + " 1 " +
					arcPoint2.X.ToString(FloatFormat, numberFormat) + " " + arcPoint2.Y.ToString(FloatFormat, numberFormat);
				if ((innerRx > 0) && (innerRy > 0))
				{
					// we will draw another sweep to create a hole. First connect outer and
					// inner arc
					arcPoint2= this.GetEllipsePoint(center, innerRx, innerRy, startAngle + sweepAngle);
					pathData += " L " + arcPoint2.X.ToString(FloatFormat, numberFormat) + " " + arcPoint2.Y.ToString(FloatFormat, numberFormat);

					// and draw an arc in an opposite directtion
					arcPoint1= this.GetEllipsePoint(center, innerRx, innerRy, startAngle);
					// The inner arc runs back with sweep flag 0, so outer and inner arcs together
					// outline a ring segment.
					pathData += " A " + innerRx.ToString(FloatFormat, numberFormat) + " " + innerRy.ToString(FloatFormat, numberFormat) + " 0 " + farArcFlag + " 0 " +
						arcPoint1.X.ToString(FloatFormat, numberFormat) + " " + arcPoint1.Y.ToString(FloatFormat, numberFormat);
				}
				else
				{
					// no hole: connect to the center
					pathData += " L " + center.X.ToString(FloatFormat, numberFormat) + " " + center.Y.ToString(FloatFormat, numberFormat);
				}
				//close the path - we've just formed a "pac" here:)
				pathData += " z";
			}
			dAttr.Value= pathData;
			path.Attributes.Append(dAttr);
			return path;
		}

		#endregion


		/// <summary>
		/// Calculates coordinates of arc drawn from the center to
		/// direction
		/// </summary>
		/// <param name="center">Center</param>
		/// <param name="rx">X-radius of drawn ellipse</param>
		/// <param name="ry">Y-radius of drawn ellipse</param>
		/// <param name="angle">Angle in radians.
		/// W=0, N=Pi/2, E=Pi, S=3*Pi/2</param>
		/// <returns>Coordinates of the point lies on the specified
		/// ellipse under the specified angle</returns>
		private PointF GetEllipsePoint(PointF center, float rx, float ry, float angle)
		{
			// This is a polar point on the ellipse: t is the ellipse radius in the given
			// direction. For rx=2, ry=1 at angle 0 it is 2; at PI/2 it is 1.
			double sina= Math.Sin(angle);
			double cosa= Math.Cos(angle);
			double t = Math.Sqrt(
				rx * rx * ry * ry / 
				(rx * rx * sina * sina + ry * ry * cosa * cosa)
				);
			return new PointF((float) (center.X + t * cosa), (float) (center.Y + t * sina));
		}

		#region [ DrawCone ]

		private void DrawConeLid(Cone cone, float height, float lidRatio, Matrix transform)
		{
			ConeData parts= (ConeData) cone.extraData;

			// draw lid.
			float outerRx= cone.OuterRX, outerRy= cone.OuterRY;
			if (lidRatio != 1)
			{
				// magnitude of lid, leaving the cone's own radii as they are
				outerRx*= lidRatio; outerRy*= lidRatio;
			}
			PointF origin= new PointF(0, 0);

			// Lids are drawn at the origin; the transform attribute added at the end places them.
			XmlElement lid= this.CreateSectorPath(origin, outerRx * cone.InnerRatio, outerRy * cone.InnerRatio,
				outerRx, outerRy, cone.StartAngle, cone.SweepAngle);

			// should we add lighting
			if (this.DirectionalLightRatio > 0)
			{
				PointF [] originGraph= new PointF[1];
				originGraph[0]= new PointF(0, 0);
				// calculate lighting.
				ILightCalculator lighting= new PolygonLightCalculator(originGraph, this.LastPlaneOrigin + new Point3d(0, height, 0),
					this.LastPlaneOx, this.LastPlaneOy, this.InfiniteLightSource, this.LightSource,
					this.NormalizedLightSource, this.DirectionalLightRatio);
				float l= lighting.GetLightValue(0);
			
				// Non-solid fills are lit with a separate shade colour drawn over a copy filled
				// with the cone's base attributes.
				Color fillColor= (cone.FillStyle.GraphicsBackdropStyle != BackdropStyle.Solid) ? Device2d.LightToShadeColor(l) :
					Device2d.ApplyLightToColor(cone.FillStyle.GraphicsColor1, l);
				Backdrop fillStyle= new Backdrop(fillColor);
				// if backdrop style is not solid, draw a one by one
				if (cone.FillStyle.GraphicsBackdropStyle != BackdropStyle.Solid)
				{
					// The unlit copy goes below the shaded lid so that the shade tints it.
					XmlElement lidSideForGrad= (XmlElement) lid.Clone();
					lidSideForGrad.SetAttribute("transform", this.FormatMatrix(transform));
					ApplyAttributes(parts.FillAttributes, lidSideForGrad);
					this.coneGroup.AppendChild(lidSideForGrad);
				}
				// draw a colorized side
				this.ApplyAttributes(CreateFillAttributes(fillStyle, new PointF[1]{new PointF(0, 0)}), lid);
				this.coneGroup.AppendChild(lid);
			}
			else
			{
				ApplyAttributes(parts.FillAttributes, lid);
				this.coneGroup.AppendChild(lid);
			}
			
			// The unlit copy under a shaded lid got the same transform when it was made.
			XmlAttribute transformAttr = document.CreateAttribute("transform");
			transformAttr.Value = this.FormatMatrix(transform);
			lid.Attributes.Append(transformAttr);
		}

		#endregion
		#region [ DrawRadialPlane ]

		protected override void DrawRadialPlane(double angle, Cone cone)
		{
			ConeData parts= (ConeData) cone.extraData;
			/*
			 * First calculate the portions of angle bound (in graph plane)
			 */
			//in graphical coordinates
			float xIn= (float) (cone.InnerRX * Math.Cos(angle));
			float yIn= (float) (cone.InnerRY * Math.Sin(angle));
			float xOut= (float) (cone.OuterRX * Math.Cos(angle));
			float yOut= (float) (cone.OuterRY * Math.Sin(angle));


			// create a path outgoing from the current
			XmlElement pathEl= this.document.CreateElement("path");
			XmlAttribute attr= this.document.CreateAttribute("d");

			// calculate the points
			PointF [] sidePlanePts= new PointF[2];
			sidePlanePts[0]= new PointF(xIn, yIn);
			sidePlanePts[1]= new PointF(xOut, yOut);
			this.MTransform2.TransformPoints(sidePlanePts);
			string pathValue= "M " + sidePlanePts[0].X.ToString(FloatFormat, numberFormat) + " " + sidePlanePts[0].Y.ToString(FloatFormat, numberFormat) +
				" L " + sidePlanePts[1].X.ToString(FloatFormat, numberFormat) + " " + sidePlanePts[1].Y.ToString(FloatFormat, numberFormat);

			PointF [] graphScreenPts= new PointF[3];
			// The top edge is the base edge scaled by TopRatio and drawn with the top transform; a
			// ratio of 0 ends at the apex.
			graphScreenPts[0]= new PointF(cone.TopRatio * xOut, cone.TopRatio * yOut);
			graphScreenPts[1]= new PointF(cone.TopRatio * xIn, cone.TopRatio * yIn);
			graphScreenPts[2]= new PointF(0, 0);
			parts.TopTransform.TransformPoints(graphScreenPts);

			if (cone.TopRatio > 0)
			{
				pathValue += " L " + graphScreenPts[0].X.ToString(FloatFormat, numberFormat) + " " + 
					graphScreenPts[0].Y.ToString(FloatFormat, numberFormat) +
					" L " + graphScreenPts[1].X.ToString(FloatFormat, numberFormat) + " " +
					graphScreenPts[1].Y.ToString(FloatFormat, numberFormat);
			}
			else
			{
				// connect to corner
				pathValue += " L " + graphScreenPts[2].X.ToString(FloatFormat, numberFormat) + " " +
					graphScreenPts[2].Y.ToString(FloatFormat, numberFormat);
			}

			pathValue += " z";
			attr.Value= pathValue;
			pathEl.Attributes.Append(attr);

			if (this.DirectionalLightRatio > 0)
			{
				// calculate lighting.
				PointF [] sidePlanePtsGraph= BuildConeOutline(
					xOut, yOut, 
					xIn, yIn,
					cone.TopRatio, cone.Height);
				/*
				 * Compute the normal to the side plane. This is corresponding to a 
				 * direction oposite to the inner radius direction
				 */
				Point3d normal= new Point3d(
					// first the projection of the (corner, center) direction
					xOut, 0, -yOut
					);
				// It is normalized for the light calculator; a zero-length outer point would
				// divide by zero.
				normal /= normal.Length;
				ILightCalculator lighting= new PolygonLightCalculator(sidePlanePtsGraph,
					new Point3d(cone.Center.X, cone.Center.Y, cone.BottomY),
					normal,
					new Point3d(0, 1, 0),
					this.InfiniteLightSource, this.LightSource,
					this.NormalizedLightSource, this.DirectionalLightRatio);
				float l= lighting.GetLightValue(0);
			
				// if the backdrop is not solid - create one for each plane
				Color fillColor= (cone.FillStyle.GraphicsBackdropStyle != BackdropStyle.Solid) ? Device2d.LightToShadeColor(l) :
					Device2d.ApplyLightToColor(cone.FillStyle.GraphicsColor1, l);
				Backdrop fillStyle= new Backdrop(fillColor);
				if (cone.FillStyle.GraphicsBackdropStyle != BackdropStyle.Solid)
				{
					XmlElement planeSideForGrad= (XmlElement) pathEl.Clone();
					ApplyAttributes(parts.FillAttributes, planeSideForGrad);
					this.coneGroup.AppendChild(planeSideForGrad);
				}

				// draw a colorized side
				this.ApplyAttributes(this.CreateFillAttributes(fillStyle, new PointF[1]{new PointF(0, 0)}), pathEl);
				this.coneGroup.AppendChild(pathEl);
			}
			else
			{
				ApplyAttributes(parts.FillAttributes, pathEl);
				this.coneGroup.AppendChild(pathEl);
			}
		}
		#endregion

		internal override void drawRadialSector(ConeSector rs, float rx, float ry)
		{
			ConeData parts= (ConeData) rs.cone.extraData;
			XmlElement pathEl= this.document.CreateElement("path");
			XmlAttribute attr= this.document.CreateAttribute("d");

			PointF origin= new PointF(0, 0);
			PointF []original= new PointF[1]{origin};
			this.MTransform2.TransformPoints(original);
			PointF []screenCoordOriginPt= new PointF[1]{origin};
			parts.TopTransform.TransformPoints(screenCoordOriginPt);

			float startAngle= (float) rs.MinAngle;
			float endAngle= (float) (rs.MinAngle + rs.Span);
			string pathValue;
			
			// The arc version needs the inverse of MTransform2; a singular transform falls back to
			// a straight-edged outline.
			bool isInvertible= this.MTransform2.IsInvertible;
			if (isInvertible)
			{
				// this transformation should bring the position back
				Matrix backToOrigin= new Matrix();
				// Offset between where the origin lands under the top transform and under the base
				// transform.
				backToOrigin.Translate(screenCoordOriginPt[0].X - original[0].X, screenCoordOriginPt[0].Y - original[0].Y);
				// calculate the reverting transform
				Matrix backFromMatrix= this.MTransform2.Clone();
				// Inverse, then offset, then forward transform: the top offset expressed in graph
				// coordinates, so the top arcs can share the path's transform.
				backFromMatrix.Invert();
				backFromMatrix.Multiply(backToOrigin);
				backFromMatrix.Multiply(this.MTransform2);
				// transform the origin so that the graph angles could be drawn
				PointF [] tmp= new PointF[1]{origin};
				backFromMatrix.TransformPoints(tmp);
				// this is the point the pie pieces angle are drawn from
				PointF rotUnitPt= tmp[0];
				PointF start= GetEllipsePoint(origin, rx, ry, startAngle);	// simple transform.
				pathValue= "M " + start.X.ToString(FloatFormat, numberFormat) + " " + start.Y.ToString(FloatFormat, numberFormat);
				PointF end= GetEllipsePoint(origin, rx, ry, endAngle);
				// The large-arc flag is always 0, so sector spans above PI render as the short
				// arc.
				pathValue += " A " + rx.ToString(FloatFormat, numberFormat) + " " + ry.ToString(FloatFormat, numberFormat) + " 0 0 1 " +
					end.X.ToString(FloatFormat, numberFormat) + " " + end.Y.ToString(FloatFormat, numberFormat);
				if (rs.cone.TopRatio > 0)
				{
					//calculate small arcs
					float innerRx= rx * rs.cone.TopRatio, innerRy= ry * rs.cone.TopRatio;
					
					end= GetEllipsePoint(rotUnitPt, innerRx, innerRy, endAngle);
					pathValue += " L " + end.X.ToString(FloatFormat, numberFormat) + " " + end.Y.ToString(FloatFormat, numberFormat);
					start= GetEllipsePoint(rotUnitPt, innerRx, innerRy, startAngle);
					// The top arc returns with sweep flag 0, opposite to the base arc, so the
					// outline closes.
					pathValue += " A " + innerRx.ToString(FloatFormat, numberFormat) + " " + innerRy.ToString(FloatFormat, numberFormat) + " 0 0 0 " +
						start.X.ToString(FloatFormat, numberFormat) + " " + start.Y.ToString(FloatFormat, numberFormat);
				}
				else
				{
					pathValue += " L " + rotUnitPt.X.ToString(FloatFormat, numberFormat) + " " + rotUnitPt.Y.ToString(FloatFormat, numberFormat);
				}
				// transform path
				XmlAttribute transformAttr = this.document.CreateAttribute("transform");
				transformAttr.Value = this.FormatMatrix(this.MTransform2);
				pathEl.Attributes.Append(transformAttr);
			}
			else
			{
				// calc points on ellipse
				PointF []ellipsePts= new PointF[2];
				ellipsePts[0]= GetEllipsePoint(origin, rx, ry, startAngle);
				ellipsePts[1]= GetEllipsePoint(origin, rx, ry, endAngle);
				// have to create a perimiter outgoing from the current
				this.MTransform2.TransformPoints(ellipsePts);
				pathValue= "M " + ellipsePts[0].X.ToString(FloatFormat, numberFormat) + " " + ellipsePts[0].Y.ToString(FloatFormat, numberFormat);
				pathValue+= " L " + ellipsePts[1].X.ToString(FloatFormat, numberFormat) + " " + ellipsePts[1].Y.ToString(FloatFormat, numberFormat);

				// calculate top ellipse points
				if (rs.cone.TopRatio > 0)
				{
					//calculate small arcs
					float innerRx= rx * rs.cone.TopRatio, innerRy= ry * rs.cone.TopRatio;
					ellipsePts= new PointF[2];
					ellipsePts[0]= GetEllipsePoint(origin, innerRx, innerRy, endAngle);
					ellipsePts[1]= GetEllipsePoint(origin, innerRx, innerRy, startAngle);
					parts.TopTransform.TransformPoints(ellipsePts);
					pathValue+= " L " + ellipsePts[0].X.ToString(FloatFormat, numberFormat) + " " + ellipsePts[0].Y.ToString(FloatFormat, numberFormat);
					pathValue+= " L " + ellipsePts[1].X.ToString(FloatFormat, numberFormat) + " " + ellipsePts[1].Y.ToString(FloatFormat, numberFormat);
				}
				else
				{
					// connect to screen center
					pathValue += " L " + screenCoordOriginPt[0].X.ToString(FloatFormat, numberFormat) + " " +
						screenCoordOriginPt[0].Y.ToString(FloatFormat, numberFormat);
				}
			}
			pathValue += " z";
			attr.Value= pathValue;
			pathEl.Attributes.Append(attr);

			if (this.DirectionalLightRatio > 0)
			{
				// calculate lighting.
				float [] lightList= null;
				
				// With TopRatio exactly 1, minZ stays 0.
				float minZ = 0, maxZ= 0;
				if (rs.cone.TopRatio != 1)
				{
					maxZ = (rx + ry) / 2.0f; // some approximation
					// Depth range for the light sampling. For rx=40, ry=20, TopRatio=0.5,
					// Height=10: maxZ=30 and minZ=0.5*30/10=1.5.
					minZ = (1 - rs.cone.TopRatio) * maxZ / rs.cone.Height;
				}
				bool existTopRatio = rs.cone.TopRatio < 1.0f;
				PointF [] graphScreenPts;
				lightList= CreateColorValues(rx, ry,
					origin, rs.cone.BottomY, rs,
					minZ, out graphScreenPts, existTopRatio);
				Color [] colors= new Color[lightList.Length];
				for (int j= 0; j < lightList.Length; ++j)
				{
					colors[j]= (rs.cone.FillStyle.GraphicsBackdropStyle != BackdropStyle.Solid) ? Device2d.LightToShadeColor(lightList[j]) :
						Device2d.ApplyLightToColor(rs.cone.FillStyle.GraphicsColor1, lightList[j]);
				}
		
				Backdrop sideFillStyle= null;
				// Sample points move to screen space so the gradient axis can be laid along the
				// screen direction from base to top.
				this.MTransform2.TransformPoints(graphScreenPts);
				// the colors has to be set up along the top/bottom to the middle direction.
				// Therefore the vector is computed between the two side point seen.
				Point2d delta= new Point2d(screenCoordOriginPt[0]) - new Point2d(original[0]);
				// Unit vector from the base origin to the top origin on screen; it is zero length,
				// and divides by zero, when the two coincide.
				delta= (1 / delta.Length) * delta;
				Point2d deltaOrtho= !delta;
				double[] lenList= new double[graphScreenPts.Length];
				for (int j= 0; j < graphScreenPts.Length; ++j)
				{
					lenList[j]= Device2d.ComputeIntersectionParameter(delta, deltaOrtho, new Point2d(graphScreenPts[j]));
				}
				Point2d beg= lenList[0] * deltaOrtho;
				Point2d end= lenList[graphScreenPts.Length - 1] * deltaOrtho;
				// Positions are rescaled over this span so the first colour sits at 0 and the last
				// at 1; equal first and last parameters make range zero.
				double range= lenList[graphScreenPts.Length - 1] - lenList[0];
				sideFillStyle= new Backdrop(GradientType.Vertical, colors[0],
					colors[colors.Length - 1]);
				sideFillStyle.FitToRectangle(new RectangleF((PointF) beg,
					new SizeF((float) (end.X - beg.X), (float) (end.Y - beg.Y))));
				ColorBlend blend= new ColorBlend(colors.Length);
				blend.Colors= colors;
				for (int j= 0; j < colors.Length; ++j)
				{
					// lenList and colors are indexed together, so css must return one light value
					// per sample point.
					blend.Positions[j]= (float) ((lenList[j] - lenList[0]) / range);
				}
				sideFillStyle.GraphicsColorBlend= blend;
	
				if (rs.cone.FillStyle.GraphicsBackdropStyle != BackdropStyle.Solid)
				{
					XmlElement pathElForGradient= (XmlElement) pathEl.Clone();
					ApplyAttributes(parts.FillAttributes, pathElForGradient);
					this.coneGroup.AppendChild(pathElForGradient);
				}
				// now the fill style for path is ready
				this.ApplyAttributes(this.CreateFillAttributes(sideFillStyle, new PointF[1]{origin}, isInvertible), pathEl);
				this.coneGroup.AppendChild(pathEl);
			}
			else
			{
				// nonilluminated object
				ApplyAttributes(parts.FillAttributes, pathEl);
				this.coneGroup.AppendChild(pathEl);
			}
		}

		#region [ DrawCurveInternal ]

		protected override void DrawCurveInternal(Line lineStyle, float tension, PointF[] pointData)
		{
			GraphicsPath gph= new GraphicsPath();
			gph.AddCurve(pointData, tension);
			// The curve is flattened into cubic Bézier control points and transformed before
			// output.
			gph.Transform(this.MTransform2);
			PointF [] points= gph.PathPoints;

			XmlElement pathEl= document.CreateElement("path");
			// присваиваем свойства
			ApplyLineStyle(lineStyle, pathEl);
			XmlAttribute attr= document.CreateAttribute("fill");
			attr.Value = "none";
			pathEl.Attributes.Append(attr);

			attr= document.CreateAttribute("d");
			// добавляем список команд/точек (начинаем с первого)
			string pathValue= "M " + points[0].X.ToString(FloatFormat, numberFormat) + " " + points[0].Y.ToString(FloatFormat, numberFormat);
			// PathPoints after AddCurve come as a start point followed by groups of three: two
			// control points and an end point, one cubic segment per group.
			for (int i= 3; i < points.Length; i+= 3)
			{
				pathValue+= " C " + 
					points[i - 2].X.ToString(FloatFormat, numberFormat) + " " + points[i - 2].Y.ToString(FloatFormat, numberFormat) + " " +
					points[i - 1].X.ToString(FloatFormat, numberFormat) + " " + points[i - 1].Y.ToString(FloatFormat, numberFormat) + " " +
					points[i].X.ToString(FloatFormat, numberFormat) + " " + points[i].Y.ToString(FloatFormat, numberFormat); 
			}

			attr.Value= pathValue;
			pathEl.Attributes.Append(attr);
			this.container.AppendChild(pathEl);

		}
		#endregion

		#region [ DrawPolygonLightMap ]

		protected override void DrawPolygonLightMap(PointF[] polygon, Color[] colors)
		{	
			// A light map is drawn with a single colour taken from all the colours, not as a true
			// gradient.
			Color fillColor= Device.GetPointCenterColor(colors);
			// these colors are RGBs
			Backdrop fillStyle= new Backdrop(fillColor);
			this.DrawPolygonSimple(fillStyle, polygon);
		}

		protected override void DrawPolygonLightMapUntransformed(PointF[] polygon, Color[] colors)
		{
			Color fillColor= Device.GetPointCenterColor(colors);
			// these colors are RGBs
			Backdrop fillStyle= new Backdrop(fillColor);
			this.DrawPolygonUntransformed(fillStyle, polygon);
		}
		#endregion

		#region [ PushAAMode / PopAAMode ]


		protected override void PushAAMode(AntiAliasMode mode)
		{
			// Pushing None or the current mode nests no group, so a false marker is pushed to keep
			// pushes and pops paired.
			if ((mode == AntiAliasMode.None) || (mode == this.antiAliasMode))
			{
				this.antiAliasStack.Push(false);
				return ;
			}
			// The previous mode is saved so the pop can restore it and step out of the group.
			this.antiAliasStack.Push(this.antiAliasMode);
			// create a level in a rendering tree for altering behavior
			XmlElement g= this.document.CreateElement("g");
			string shapeRendering = null, textRendering = null;
			switch (mode)
			{
				case AntiAliasMode.None:
					shapeRendering= "crispEdges";
					textRendering= "optimizeSpeed";
					break;
				case AntiAliasMode.Graphics:
					shapeRendering= "geometricPrecision";
					textRendering= "optimizeSpeed";
					break;
				case AntiAliasMode.Text:
					shapeRendering= "crispEdges";
					textRendering= "geometricPrecision";
					break;
				case AntiAliasMode.Both:
					shapeRendering= "geometricPrecision";
					textRendering= "geometricPrecision";
					break;
			}
			g.SetAttribute("shape-rendering", shapeRendering);
			g.SetAttribute("text-rendering", textRendering);
			this.container.AppendChild(g);
			// Later shapes go into this group until PopAAMode returns to its parent.
			this.container= g;
			this.antiAliasMode= mode;
		}

		protected override void PopAAMode()
		{
			object modeOrFlag= this.antiAliasStack.Pop();
			// The false marker means no group was nested for this level.
			if ((modeOrFlag is bool))
			{
				// do nothing
				return ;
			}
			this.antiAliasMode= (AntiAliasMode) modeOrFlag;
			// restore the parent of current
			this.container= (XmlElement) this.container.ParentNode;
		}

		#endregion
		#region [ PrepareCone ]

		protected override void PrepareCone(Cone cone)
		{
			ConeData parts= new ConeData();
			// Cone data is attached before the base call so that the base preparation and later
			// draws can use it.
			cone.extraData= parts;

			base.PrepareCone(cone);

			// when we get here the materials are defined. We have to create fill-styles here
			if (cone.FillStyle.GraphicsBackdropStyle == BackdropStyle.Gradient)
			{
				// Gradient cones fall back to a solid base colour: the centre colour for
				// FromCenter, otherwise the second colour.
				if  (cone.FillStyle.Gradient == GradientType.FromCenter)
				{
					parts.FillAttributes= CreateFillAttributes(new Backdrop(cone.FillStyle.GraphicsColor1), new PointF[1]{new PointF(0, 0)});
				}
				else
				{
					parts.FillAttributes= CreateFillAttributes(new Backdrop(cone.FillStyle.GraphicsColor2), new PointF[1]{new PointF(0, 0)});
				}
			}
			else
			{
				parts.FillAttributes= CreateFillAttributes(cone.FillStyle, new PointF[1]{new PointF(0, 0)});
			}
		}

		#endregion
		#region [ DrawConeBurrBottom ]

		protected override void DrawConeBottom(Cone cone)
		{
			if (this.NeedLids)
			{
				// The base lid uses MTransform2 at height 0 with no scaling.
				this.DrawConeLid(cone, 0, 1, this.MTransform2);
			}
		}

		#endregion
		#region [ DrawConeBurrTop ]

		protected override void DrawConeTop(Cone cone)
		{
			// A pointed cone, TopRatio 0, has no top lid.
			if ((cone.TopRatio > 0) && this.NeedLids)
			{
				// draw the lid. In fact, what's different is
				// the set up of the current back end transform
				ConeData parts= (ConeData) cone.extraData;
				// can't use the current transform, as the Bottom has to be drawn as well
				// now we have to use the special one
				this.DrawConeLid(cone, cone.Height, cone.TopRatio, parts.TopTransform);
			}
		}


		#endregion
		#region [ DrowConeBurrSetCone ]

		protected override bool SetCurrentCone(Cone cone)
		{
			if (base.SetCurrentCone(cone))
			{
				// Each cone gets its own group carrying the line style, so all its parts share one
				// stroke.
				this.coneGroup= document.CreateElement("g");
				this.ApplyLineStyle(cone.LineStyle, this.coneGroup);
				this.container.AppendChild(this.coneGroup);
				return true;
			}
			return false;
		}

		#endregion

		internal override void SetClip(RectangleF rect)
		{
			// Any previous clip group is left first, so clips replace one another rather than
			// nest.
			if (this.clipApplied)
			{
				this.container = (XmlElement) this.container.ParentNode;
				this.clipApplied = false;
			}

			// An empty rectangle just removes the clip.
			if (rect.Equals(RectangleF.Empty)) return ;

			XmlElement path = this.document.CreateElement("path");
			// The rectangle is traced as four corners, then "z" closes it.
			PointF[] pts = new PointF[4]{rect.Location, 
											new PointF(rect.X, rect.Y + rect.Height),
											new PointF(rect.X + rect.Width, rect.Y + rect.Height),
											new PointF(rect.X + rect.Width, rect.Y)};
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < 4; ++i)
			{
				if (i == 0)
				{
					sb.Append("M ");
				}
				else
				{
					sb.Append(" L ");
				}
				sb.Append(pts[i].X.ToString(FloatFormat, numberFormat)).Append(" ").Append(pts[i].Y.ToString(FloatFormat, numberFormat));
			}
			sb.Append(" z");
			path.SetAttribute("d", sb.ToString());
			// then  create a clip path.
			string defId = this.CreateClipPath(path);
			XmlElement clipGroup = this.document.CreateElement("g");
			clipGroup.SetAttribute("clip-path", string.Format("url(#{0})", defId));
			this.container.AppendChild(clipGroup);
			// Later shapes go into the clip group until the next SetClip call.
			this.container = clipGroup;
			this.clipApplied = true;
		}
		#region [ ConeData class ]

		internal class ConeData : Device2d.ConeDeviceData
		{
			/// <summary>
			/// this is a precalculated fill attribties for cone plane.
			/// </summary>
			public XmlAttribute [] FillAttributes;
		}

		#endregion
	}

}
