using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly
{
    /// <summary>
    /// Lets assembly updates commit over warnings (e.g. members joined or moved by the type change)
    /// the way framing transactions do: warnings are dismissed, errors are left to Revit.
    /// </summary>
    public class AssemblyFailuresPreprocessor : FramingFailuresPreprocessor
    {
    }
}
