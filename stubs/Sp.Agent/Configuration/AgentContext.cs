// Stand-in for the licence agent's Sp.Agent.Configuration.AgentContext (the outside licence agent is
// not served here). The stand-in agent and its licence server always refuse: no licence is ever
// valid, and no key, setting, file or date changes that.
using System.Reflection;

namespace Sp.Agent.Configuration
{
    public class AgentContext : IAgentContext
    {
        /// <summary>
        /// The agent for a permutation; the owning assembly (null for one loaded from the global
        /// assembly cache) is where a real agent keeps its licence store: none is read here.
        /// </summary>
        public static IAgentContext For(string permutationShortId, Assembly owningAssemblyOrNull)
        {
            return new AgentContext();
        }

        public IProductContext ProductContextFor(string productName, string productVersion)
        {
            return new RefusedProductContext();
        }

        /// <summary>
        /// A product whose every licence check the licence server refuses.
        /// </summary>
        private class RefusedProductContext : IProductContext
        {
            public bool HasValidLicense()
            {
                return false;
            }
        }
    }
}
