// First-commit files import the namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig
// but use no type of it that could be identified (its items live in .Items, .Items.Views and
// .Items.Sheets); this keeps the namespace in the build. It holds no public type, so no name the
// code uses becomes ambiguous.
namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig
{
    internal static class AssembliesViewConfigNamespace
    {
    }
}
