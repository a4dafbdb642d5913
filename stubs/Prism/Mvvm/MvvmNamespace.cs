// Stand-in for Prism's Prism.Mvvm namespace (the outside library Prism is not served here). The
// code only imports the namespace; its BindableBase comes from EvmeVik.Revit.WPFStyles.Base, so this
// namespace holds no public type, and no name the code uses becomes ambiguous.
namespace Prism.Mvvm
{
    internal static class MvvmNamespace
    {
    }
}
