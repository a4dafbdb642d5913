/*
 * Internal string constants for vendor, name and version; being const, they are copied into each
 * caller when it is compiled.
 */
namespace Sp.Agent
{
    internal static class SpProduct
    {
        public const string Vendor = "PELRELIA";

        public const string Name = "TOOLS 4 BIM";

        public const string Version = "2022";
    }
}
