using System.ComponentModel;

namespace EvmeVik.Revit.FramingExtensions4D.FramingJoins
{
    /// <summary>
    /// How a frame ends at a wall join. The name counts the extra members the end gets: NY along
    /// the own wall, NX across it, NZ turned (flat) members. _CustomJoin ends are laid out by a
    /// custom join configuration. Only the members the code names are kept.
    /// </summary>
    public enum FrameEndType
    {
        [Description("No extra members")]
        _0Y0X0Z,
        [Description("Custom join")]
        _CustomJoin,
    }
}
