// First-commit files import the namespace MessageBoxExV01 but use no type of it that could be identified;
// this keeps the namespace in the build. It holds no public type, so no name the code uses becomes
// ambiguous.
namespace MessageBoxExV01
{
    internal static class MessageBoxExV01Namespace
    {
    }
}
