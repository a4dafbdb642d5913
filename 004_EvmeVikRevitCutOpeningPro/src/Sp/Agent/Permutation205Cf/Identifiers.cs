/*
 * Holds one internal string constant, ShortCode, inside the Permutation205Cf namespace.
 */
namespace Sp.Agent.Permutation205Cf
{
    internal static class Identifiers
    {
        public const string ShortCode = "205cf";
    }
}
