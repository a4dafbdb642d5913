using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// One page of settings in the framing configuration tree: its tag (the page kind), group,
    /// stud type and the caption shown for it.
    /// </summary>
    public interface IRuleParameterExtendedProvider
    {
        string TAG { get; set; }

        string DisplayName { get; set; }

        string GroupName { get; set; }

        StudType StudsType { get; set; }
    }
}
