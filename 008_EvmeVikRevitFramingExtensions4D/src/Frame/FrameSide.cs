/*
 * Frame side choices carrying no captions; Undefined is 0 and is therefore the default value.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Frame
{
    public enum FrameSide
    {
        Undefined,
        Left,
        Right,
        Bottom,
        Center,
        Sided,
        Automatic,
        ExternalAutomatic,
        Distance,
        LeftAndRight,
        Top,
        AutomaticSideAndExternalHorizontalCenter,
    }
}
