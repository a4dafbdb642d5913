/*
 * Adds an extension that asks an agent context for the product context of one fixed product name
 * and version string.
 */
using Sp.Agent;
using Sp.Agent.Configuration;
using System.Security.Cryptography.X509Certificates;

namespace Sp.Agent
{
    internal static class SpAgentTools4Bim_2015Extensions
    {
        public static IProductContext CreateTools4Bim_2015ProductContext(this IAgentContext that)
        {
            return that.ProductContextFor(
                ("TOOLS 4 BIM"),
                ("2022")
            );
        }
    }
}
