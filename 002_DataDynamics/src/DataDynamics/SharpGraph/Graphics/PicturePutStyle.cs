/*
 * Seven ways to place a picture, from Stretched (0) through Right (6).
 */
namespace DataDynamics.SharpGraph.Graphics
{
    public enum PicturePutStyle
    {
        Stretched,
        Tiled,
        Centered,
        Top,
        Left,
        Bottom,
        Right
    }
}
