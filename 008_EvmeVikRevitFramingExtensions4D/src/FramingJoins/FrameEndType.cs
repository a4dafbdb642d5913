using System.ComponentModel;

namespace EvmeVik.Revit.FramingExtensions4D.FramingJoins
{
    /// <summary>
    /// How a frame ends at a wall join. The name counts the extra members the end gets: NY along
    /// the own wall, NX across it, NZ turned (flat) members, so _1Y1X0Z is one stud along and one
    /// across. _CustomJoin ends are laid out by a custom join configuration.
    /// </summary>
    public enum FrameEndType
    {
        [Description("No extra members")]
        _0Y0X0Z,
        [Description("1 stud along")]
        _1Y0X0Z,
        [Description("1 stud across")]
        _0Y1X0Z,
        [Description("1 stud along, 1 across")]
        _1Y1X0Z,
        [Description("2 studs along")]
        _2Y0X0Z,
        [Description("2 studs along, 1 across")]
        _2Y1X0Z,
        [Description("1 stud along, 1 flat")]
        _1Y0X1Z,
        [Description("Custom join")]
        _CustomJoin,
    }
}
