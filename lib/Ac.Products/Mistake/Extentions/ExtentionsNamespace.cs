// First-commit files import the namespace Ac.Products.Mistake.Extentions but use no type of it that could be identified;
// this keeps the namespace in the build. It holds no public type, so no name the code uses becomes
// ambiguous.
namespace Ac.Products.Mistake.Extentions
{
    internal static class ExtentionsNamespace
    {
    }
}
