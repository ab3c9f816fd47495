/*
 * Five anti-aliasing choices, Auto through Both, numbered zero to four.
 */
namespace DataDynamics.SharpGraph.Graphics
{
    public enum AntiAliasMode
    {
        Auto,
        None,
        Graphics,
        Text,
        Both
    }
}
