/*
 * Lays out chart elements along one direction inside a rectangle. SetAlignment registers each
 * element with a LabelPosition2 kept in a table keyed by the element. PrepareComponents then
 * prepares the visible elements and records the size they need, and Arrange gives each one its
 * bounds. Elements whose alignment uses placement are positioned on their own by placement and
 * margins. The others are stacked one after another, scaled down when the rectangle is too small,
 * and expanding ones share the room left over.
 */
using System;
using System.Collections;
using System.Drawing;

using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Shapes;

namespace Charting2
{
	///<summary>
	///	Represents the Layout system to display the Item. 分割表示、表示位置を特定する方式
	///</summary>
	internal class LegendLayout : ISizeProvider
	{
		///<summary>
		///	The type to the layout. 向きが関係するならこちらの列挙定数のほうがいいか
		///</summary>
		internal enum LegendOrientation
		{
			///<summary>
			///	Items are placed from left to right. 縦を決める場合のアライメント
			///</summary>
			Horizontal,
			///<summary>
			///	Items are stacked from top to bottom. 横を決める場合のアライメント
			///</summary>
			Vertical
		}

		///<summary>
		///	Alignment across the stacking direction.
		///</summary>
		internal enum LegendEdge
		{
			///<summary>
			///	左寄せか上寄せ
			///</summary>
			Start,
			///<summary>
			///	中央寄せ
			///</summary>
			Center,
			///<summary>
			///	右寄せか下寄せ
			///</summary>
			End,
			None
		}

		/// <summary>
		/// Set by PrepareComponents; exposed through Size2 and the ISizeProvider members.
		/// </summary>
		private SizeF actualSize;

		private ObjectCollection elements;

		private LegendOrientation layoutOrientation;

		private System.Collections.Hashtable alignments;

		/// <summary>
		/// Stays empty until PrepareComponents runs, so Arrange called earlier works from a zero
		/// minimum.
		/// </summary>
		private SizeF minSize = Size.Empty;

		///<summary>
		///	Constructor for the <see cref="LegendLayout"/> class.
		///</summary>
		public LegendLayout(LegendOrientation orientation) : base()
		{
			elements = new ObjectCollection();
			layoutOrientation = orientation;
			alignments = new System.Collections.Hashtable();
		}

		///<summary>
		///	Destructor for the <see cref="LegendLayout"/> class.
		///</summary>
		~LegendLayout()
		{
			elements.Clear();
			alignments.Clear();
		}

		///<summary>
		///	<see cref="ObjectCollection">List</see> of <see cref="CoreItem">displayable objects</see>.
		///</summary>
		public ObjectCollection Items
		{
			get
			{
				return elements;
			}
		}

		/// <summary>
		/// Adds the component on first use. An element's alignment is keyed by the element itself,
		/// so removing another element from Items leaves it attached to the right one.
		/// </summary>
		public void SetAlignment(ChartElement component, LabelPosition2 alignment)
		{
			int index = elements.IndexOfObject(component);
			if (index < 0)
			{
				index = elements.AddObject(component);
			}

			alignments[component] = alignment;
		}
	
		public void SetAlignment(ChartElement component, LegendEdge alignment)
		{
			SetAlignment(component, new LabelPosition2(alignment));
		}

		///<summary>
		///	並び方向軸に平行な方向の位置を整える
		///</summary>
		public void Arrange(Device device, RectangleF layoutRect)
		{
			SizeF size = MinSize;

			// A NaN minimum is reported as ChartException instead of being laid out.
			if (float.IsNaN(size.Width) || float.IsNaN(size.Height))
			{
				throw new ChartException("NaN value in min size");
			}

			float dispScaleX = 1.0f, dispScaleY = 1.0f;

			// Scaling applies only when the minimum exceeds the room by more than 3 units: 300
			// needed in 200 gives 200 / 301, about 0.66.
			if (size.Width > layoutRect.Width + 3f)
			{
				dispScaleX = layoutRect.Width / (size.Width + 1f);
			}
			if (size.Height > layoutRect.Height + 3f)
			{
				dispScaleY = layoutRect.Height / (size.Height + 1f);
			}

			float fixRate; float remainSize;

			// remainSize is the room left along the stacking direction after the scaled minimum,
			// and fixRate is the divisor used to share it.
			if (layoutOrientation == LegendOrientation.Vertical)
			{
				fixRate = PrimaryExtent;
				remainSize = layoutRect.Height - size.Height * dispScaleY;
			}
			else
			{
				fixRate = SecondaryExtent;
				remainSize = layoutRect.Width - size.Width * dispScaleX;
			}
			// rect2 is a zero-sized cursor at the layout's top-left that moves forward after each
			// stacked element.
			RectangleF rect2 = new RectangleF(layoutRect.Location, Size.Empty);

			foreach (CoreItem obj2 in elements)
			{
				if (obj2.Visible)
				{
					ChartElement component = obj2 as ChartElement;
					LabelPosition2 alignment = (LabelPosition2)alignments[obj2];

					// Placed elements ignore the cursor and the scaling and never move it.
					if (alignment.usesAlignment)
					{
						SizeF size2 = new SizeF();

						// An element that does not fit (with its margin, plus 3 units) is cut to
						// the room minus its margin. Each dimension is floored and kept at least
						// 2.
						size2.Width = Math.Max((float)Math.Floor((double)(component.DesiredSize.Width + alignment.MarginX > layoutRect.Width + 3f ? layoutRect.Width - alignment.MarginX : component.DesiredSize.Width)), 2);
						size2.Height = Math.Max((float)Math.Floor((double)(component.DesiredSize.Height + alignment.MarginY > layoutRect.Height + 3f ? layoutRect.Height - alignment.MarginY : component.DesiredSize.Height)), 2);

						RectangleF rect3 = new RectangleF(layoutRect.Location, size2);

						// Horizontal placement: the left kinds and Default are offset by MarginX,
						// and the right kinds end MarginX before the right edge. For example, room
						// 200, element 50 and margin 10 put it at x 140. Vertical placement below
						// works the same way.
						if (alignment.Placement == Rounding.Default || alignment.Placement == Rounding.MiddleLeft || alignment.Placement == Rounding.BottomLeft || alignment.Placement == Rounding.TopLeft)
						{
							rect3.Offset(alignment.MarginX, 0);
						}
						else if (alignment.Placement == Rounding.MiddleRight || alignment.Placement == Rounding.BottomRight || alignment.Placement == Rounding.TopRight)
						{
							rect3.Offset(layoutRect.Width - rect3.Width - alignment.MarginX, 0);
						}
						if (alignment.Placement == Rounding.Default || alignment.Placement == Rounding.TopCenter || alignment.Placement == Rounding.TopLeft || alignment.Placement == Rounding.TopRight)
						{
							rect3.Offset(0, alignment.MarginY);
						}
						else if (alignment.Placement == Rounding.BottomCenter || alignment.Placement == Rounding.BottomRight || alignment.Placement == Rounding.BottomLeft)
						{
							rect3.Offset(0, layoutRect.Height - rect3.Height - alignment.MarginY);
						}
						if (alignment.Placement == Rounding.MiddleLeft || alignment.Placement == Rounding.MiddleRight || alignment.Placement == Rounding.Center)
						{
							rect3.Offset(0, (layoutRect.Height - rect3.Height) / 2);
						}
						if (alignment.Placement == Rounding.TopCenter || alignment.Placement == Rounding.BottomCenter || alignment.Placement == Rounding.Center)
						{
							rect3.Offset((layoutRect.Width - rect3.Width) / 2, 0);
						}

						// Snapped to whole units: position floored, size rounded up.
						rect3.Location = new PointF((float)Math.Floor(rect3.Left), (float)Math.Floor(rect3.Top));
						rect3.Width = (float)Math.Ceiling(rect3.Width);
						rect3.Height = (float)Math.Ceiling(rect3.Height);

						component.SetBoundRect(device, rect3);
					}
					else
					{
						SizeF size3 = new SizeF(
							(float)Math.Floor(component.DesiredSize.Width * dispScaleX),
							(float)Math.Floor(component.DesiredSize.Height * dispScaleY));
						LegendEdge tp = alignment.Alignment;

						if (layoutOrientation == LegendOrientation.Vertical)
						{
							rect2.Height = size3.Height;
							rect2.X = layoutRect.X;

							// An expanding element gets floor(remainSize * expands / fixRate)
							// extra. remainSize and fixRate then both shrink by what it took, so
							// later expanding elements divide what is left.
							if (fixRate > 0f && component.ExpandsHeight > 0f)
							{
								float tmpFillHeight = (float)Math.Floor(remainSize * component.ExpandsHeight / fixRate);
								rect2.Height = rect2.Height + tmpFillHeight;
								remainSize = remainSize - tmpFillHeight;
								fixRate = fixRate - component.ExpandsHeight;
							}

							// Across the stack, an expanding element fills the whole width; others
							// are sized to fit and aligned by their edge, with Start keeping the
							// left position.
							if (component.ExpandsWidth > 0f)
							{
								rect2.Width = layoutRect.Width;	// stretch full width
							}
							else
							{
								rect2.Width = size3.Width;
								switch (tp)
								{
									case LegendLayout.LegendEdge.Center:
										rect2.X = rect2.X + (int)(layoutRect.Width - size3.Width) / 2;
										break;
									case LegendLayout.LegendEdge.End:
										rect2.X = rect2.X + (int)(layoutRect.Width - size3.Width);
										break;
								}
							}
						}
						else
						{
							rect2.Width = size3.Width;
							rect2.Y = layoutRect.Y;

							if (fixRate > 0f && component.ExpandsWidth > 0f)
							{
								float tmpFillWidth = (float)Math.Floor(remainSize * component.ExpandsWidth / fixRate);
								rect2.Width = rect2.Width + tmpFillWidth;
								remainSize = remainSize - tmpFillWidth;
								fixRate = fixRate - component.ExpandsWidth;
							}

							if (component.ExpandsHeight > 0f)
							{
								rect2.Height = layoutRect.Height; // stretch full height
							}
							else
							{
								rect2.Height = size3.Height;
								switch (tp)
								{
									case LegendLayout.LegendEdge.Center:
										rect2.Y = rect2.Y + (layoutRect.Height - size3.Height) / 2;
										break;
                                    case LegendLayout.LegendEdge.End:
										rect2.Y = rect2.Y + layoutRect.Height - size3.Height;
										break;
								}
							}
						}
						//	Label の borderSize と Brush=null 時の fillColor ゼロ幅が起こりえる
						rect2.Width = Math.Max(rect2.Width, 2);
						rect2.Height = Math.Max(rect2.Height, 2);

						component.SetBoundRect(device, rect2);

						// Moves the cursor past this element and resets its extent along the stack
						// for the next one.
						if (layoutOrientation == LegendOrientation.Vertical)
						{
							rect2.Y = rect2.Y + rect2.Height;
							rect2.Height = 0;
						}
						else
						{
							rect2.X = rect2.X + rect2.Width;
							rect2.Width = 0;
						}
					}
				}
			}
		}

		///<summary>
		///	実際の比率を適用したサイズ
		///</summary>
		public SizeF Size2
		{
			get
			{
				return actualSize;
			}
		}

		float ISizeProvider.Width { get { return actualSize.Width; } }
		float ISizeProvider.Height { get { return actualSize.Height; } }
		SizeF ISizeProvider.Size { get { return actualSize; } }

		/// <summary>
		/// Prepares the visible elements and sums their sizes along the stacking direction
		/// (the largest one across it) into Size2. Elements placed by alignment only widen it.
		/// </summary>
		public void PrepareComponents(Device device)
		{
			// along sums the stacked sizes, while across keeps the largest size in the other
			// direction.
			float along = 0, across = 0;
			foreach (CoreItem item in elements)
			{
				if (!item.Visible)
					continue;
				item.Prepare(device);
				SizeF size = item.DesiredSize;
				bool vertical = layoutOrientation == LegendOrientation.Vertical;
				float alongSize = vertical ? size.Height : size.Width;
				float acrossSize = vertical ? size.Width : size.Height;
				// Placed elements do not stack: they only raise along to their size plus margin,
				// and their across size includes the other margin.
				if (IsFixed(item))
				{
					LabelPosition2 alignment = (LabelPosition2)alignments[item];
					along = Math.Max(along, alongSize + (vertical ? alignment.MarginY : alignment.MarginX));
					acrossSize += vertical ? alignment.MarginX : alignment.MarginY;
				}
				else
				{
					along += alongSize;
				}
				across = Math.Max(across, acrossSize);
			}
			actualSize = layoutOrientation == LegendOrientation.Vertical ? new SizeF(across, along) : new SizeF(along, across);
			// What the items need at least; Arrange shares out the rest.
			minSize = actualSize;
		}

		public SizeF MinSize
		{
			get
			{
				return minSize;
			}
		}

		/// <summary>
		///	obj の Layout が固定サイズか
		/// </summary>
		internal bool IsFixed(CoreItem obj)
		{
            // マージンの影響を受けない
            int index = elements.IndexOfObject(obj);
            if (index < 0)
            {
                return false;
            }
            // An element not in this layout reports false, as if it were stacked.
            return ((LabelPosition2)alignments[obj]).usesAlignment;
		}

		/// <summary>
		/// Vertical: the sum of the widths of visible stacked elements. Horizontal: the smallest
		/// such width, or 100000 when there is none. Arrange uses it as the sharing divisor for
		/// vertical layouts.
		/// </summary>
		public float PrimaryExtent
		{
			get
			{
				float total = 0;

				if (layoutOrientation == LegendOrientation.Vertical)
				{
					foreach (CoreItem obj2 in elements)
					{
						if (obj2.Visible && !IsFixed(obj2))
						{
							ISizeProvider component = obj2 as ISizeProvider;
							total = total + component.Width;
						}
					}
				}
				else
				{
					total = 100000;

					foreach (CoreItem obj3 in elements)
					{
						if (obj3.Visible && !IsFixed(obj3))
						{
							ISizeProvider component = obj3 as ISizeProvider;

							total = Math.Min(total, component.Width);
						}
					}
				}
				return total;
			}
		}

		/// <summary>
		/// Mirror of PrimaryExtent that uses heights with the orientations swapped; Arrange uses it
		/// for horizontal layouts.
		/// </summary>
		public float SecondaryExtent
		{
			get
			{
				float total = 0;

				if (layoutOrientation == LegendOrientation.Horizontal)
				{
					foreach (CoreItem obj2 in elements)
					{
						if (obj2.Visible && !IsFixed(obj2))
						{
							ISizeProvider component = obj2 as ISizeProvider;
							total = total + component.Height;
						}
					}
				}
				else
				{
					total = 100000;

					foreach (CoreItem obj3 in elements)
					{
						if (obj3.Visible && !IsFixed(obj3))
						{
							ISizeProvider component = obj3 as ISizeProvider;
							total = Math.Min(total, component.Height);
						}
					}

				}
				return total;
			}
		}
	}
}
