/*
 * Base for frame elements that take room around content and report how a rectangle shrinks or
 * grows to make space for them.
 */
using System.Drawing;

using DataDynamics.SharpGraph.Graphics;

namespace Charting2
{
	internal abstract class InsettableElement : GraphElement
	{
		public abstract void RecalcBoundRect(ref RectangleF rect, bool bDeflate);

		/// <summary>
		/// Frames need no measuring pass; their space is computed only through RecalcBoundRect.
		/// </summary>
		public override void Prepare(Device device) {}
	}
}
