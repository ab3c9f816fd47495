/*
 * Exposes read-only float width and height, plus a SizeF size.
 */
using System.Drawing;
namespace Charting2
{
	internal interface ISizeProvider
	{
		float Width
		{
			get;
		}
		float Height
		{
			get;
		}
		SizeF Size
		{
			get;
		}
	}
}
