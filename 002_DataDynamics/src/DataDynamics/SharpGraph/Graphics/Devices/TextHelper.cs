/*
 * Lays out one piece of text around an anchor point, optionally draws it, and reports the box it
 * occupies. Render measures the string under a StringFormat built from the TextStyle, maps the
 * anchor through the supplied matrix, and places the measured box so the anchor lands on the spot
 * the style's Anchor names. It then rotates the box's corners about that anchor. When drawing is
 * requested, it rotates the Graphics transform to match for the duration of the draw. The result
 * is a TextBounds that pairs the rotated corners with the unrotated rectangle, so callers can use
 * the same call for measuring alone.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DataDynamics.SharpGraph.Graphics.Devices
{
    /// <summary>
    /// Result of TextRenderer.Render: the four corners after any rotation, plus the axis-aligned
    /// rectangle the text was laid out in before rotation.
    /// </summary>
    internal  class TextBounds
    {
        TextBounds()
        {
        }

        /// <summary>
        /// Stores both arguments as given; the corner array is held by reference, not copied.
        /// </summary>
        public TextBounds( PointF[] boundPoints, RectangleF nonRotatedBounds )
        {
            m_BoundPoints = boundPoints;
            m_Bounds = nonRotatedBounds;
        }

        public PointF[] Corners { get { return m_BoundPoints; } }
        public RectangleF Bounds { get { return m_Bounds; } }

        private PointF[] m_BoundPoints;
        private RectangleF m_Bounds;
    }

    internal class TextRenderer
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated; its only member is
        /// static.
        /// </summary>
        TextRenderer()
        {
        }

        /// <summary>
        /// Returns the text's bounds in the coordinates produced by MTransform2. When
        /// performTextOutput is false nothing is drawn, so the call acts as a pure measurement.
        /// </summary>
        public static TextBounds Render( System.Drawing.Graphics g, Matrix MTransform2, TextStyle textStyle, PointF anchorPoint, string text, bool performTextOutput )
        {
            StringFormat format = new StringFormat();
            StringFormatFlags formatFlags = 0;

            // An Align value not listed here leaves the StringFormat's default Near alignment.
            switch( textStyle.Align )
            {
                case TextAlign.Center:
                    format.Alignment = StringAlignment.Center;
                    break;
                case TextAlign.Left:
                    format.Alignment = StringAlignment.Near;
                    break;
                case TextAlign.Right:
                    format.Alignment = StringAlignment.Far;
                    break;
            }

            if( textStyle.IsVertical )
            {
                formatFlags |= StringFormatFlags.DirectionVertical;
            }

            // With neither a width nor a height limit the text stays on one line; a MaxWidth of 0
            // makes MeasureString treat the width as unbounded. A single line is not clipped to its
            // measured box, which some renderers draw a little wider than they measure.
            if( textStyle.MaxWidth == 0 && textStyle.MaxHeight == 0 )
            {
                formatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            }

            format.FormatFlags = formatFlags;

            // MaxWidth is the layout width, so a non-zero value wraps the text to that width and
            // the returned size reflects the wrapped lines.
            SizeF szf = g.MeasureString( text, textStyle.Font, textStyle.MaxWidth, format );

            // For example, with a measured height of 48 and a MaxHeight of 30, the box becomes 30
            // tall and DrawString clips the text to it.
            if( textStyle.MaxHeight != 0 )
                szf.Height = Math.Min( szf.Height, textStyle.MaxHeight );

            float actualTextRightEdgeX;
            float actualTextBottomEdgeY;

            // The two values are the anchor's offset from the box's top-left corner. For example,
            // BottomMiddle with a 60×20 box and an anchor mapped to (100, 50) gives offsets (30,
            // 20), so the box starts at (70, 30).
            switch( textStyle.Anchor )
            {
                case TextAnchor.TopLeft:
                    actualTextRightEdgeX = 0;
                    actualTextBottomEdgeY = 0;
                    break;
                case TextAnchor.TopMiddle:
                    actualTextRightEdgeX = szf.Width / 2;
                    actualTextBottomEdgeY = 0;
                    break;
                case TextAnchor.TopRight:
                    actualTextRightEdgeX = szf.Width;
                    actualTextBottomEdgeY = 0;
                    break;
                case TextAnchor.MiddleLeft:
                    actualTextRightEdgeX = 0;
                    actualTextBottomEdgeY = szf.Height / 2;
                    break;
                case TextAnchor.Center:
                    actualTextRightEdgeX = szf.Width / 2;
                    actualTextBottomEdgeY = szf.Height / 2;
                    break;
                case TextAnchor.MiddleRight:
                    actualTextRightEdgeX = szf.Width;
                    actualTextBottomEdgeY = szf.Height / 2;
                    break;
                case TextAnchor.BottomLeft:
                    actualTextRightEdgeX = 0;
                    actualTextBottomEdgeY = szf.Height;
                    break;
                case TextAnchor.BottomMiddle:
                    actualTextRightEdgeX = szf.Width / 2;
                    actualTextBottomEdgeY = szf.Height;
                    break;
                case TextAnchor.BottomRight:
                    actualTextRightEdgeX = szf.Width;
                    actualTextBottomEdgeY = szf.Height;
                    break;
                default:
                    actualTextRightEdgeX = 0;
                    actualTextBottomEdgeY = 0;
                    break;
            }

            // Only the anchor goes through MTransform2; the measured size is used unchanged, so
            // the box stays in the measuring units around the transformed point.
            PointF[] p2 = new PointF[] { new PointF( anchorPoint.X, anchorPoint.Y ) };
            MTransform2.TransformPoints( p2 );
            PointF actualPageCoord = p2[ 0 ];

            PointF upLeft = new PointF( actualPageCoord.X - actualTextRightEdgeX, actualPageCoord.Y - actualTextBottomEdgeY );

            // This is the actual bounds for this piece of text.
            RectangleF textBounds = new RectangleF( upLeft, szf );

            // Corner order is top-left, bottom-left, bottom-right, top-right, with y growing
            // downward, which traces the rectangle's outline in sequence.
            PointF[] boundPoints = new PointF[ 4 ];

            boundPoints[ 0 ].X = textBounds.X;
            boundPoints[ 0 ].Y = textBounds.Y;

            boundPoints[ 1 ].X = textBounds.X;
            boundPoints[ 1 ].Y = textBounds.Y + textBounds.Height;

            boundPoints[ 2 ].X = textBounds.X + textBounds.Width;
            boundPoints[ 2 ].Y = textBounds.Y + textBounds.Height;

            boundPoints[ 3 ].X = textBounds.X + textBounds.Width;
            boundPoints[ 3 ].Y = textBounds.Y;

            Matrix rotateMatrix = new Matrix();

            // Rotation is about the transformed anchor, so the anchor stays fixed while the rest
            // of the box turns around it. With Angle 0 the matrix stays identity and the corners
            // are left unrotated.
            if( textStyle.Angle != 0 )
            {
                rotateMatrix.RotateAt( textStyle.Angle, actualPageCoord );
                rotateMatrix.TransformPoints( boundPoints );
            }

            if( performTextOutput )
            {
                Matrix orinTr = null;

                if( textStyle.Angle != 0 )
                {
                    // The original transform is kept so it can be restored after drawing. The
                    // combined matrix prepends the rotation (Matrix.Multiply's default order),
                    // which rotates the text about the anchor before the existing transform
                    // applies.
                    orinTr = g.Transform;

                    g.Transform.RotateAt( textStyle.Angle, actualPageCoord );
                    Matrix combined = orinTr.Clone();
                    combined.Multiply( rotateMatrix );
                    g.Transform = combined;
                }

                // Empty text or a zero-area box skips the draw, while the computed bounds are
                // still returned.
                if( text != null && text.Length > 0 && textBounds.Height * textBounds.Width > 0 )
                {
                    g.DrawString( text, textStyle.Font, new SolidBrush( textStyle.Color ), textBounds, format );
                }

                if( textStyle.Angle != 0 )
                {
                    // Restoring here keeps the rotation from leaking into later drawing on the
                    // same Graphics.
                    g.Transform = orinTr;
                }
            }

            return new TextBounds( boundPoints, textBounds );
        }
    }
}
