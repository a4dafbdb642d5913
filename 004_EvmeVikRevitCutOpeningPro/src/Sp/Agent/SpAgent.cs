/*
 * Lazily builds one agent context for this assembly and, from it, one product context exposed
 * through Product. The first read of Product runs the product factory, which in turn forces the
 * nested configuration to build the agent context. Both use Lazy with its default thread-safe
 * mode, so each factory runs at most once even under concurrent first access.
 */
using Sp.Agent;
using Sp.Agent.Configuration;
using System;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace Sp.Agent
{
    internal static class SpAgent
    {
        private static IAgentContext AgentContext
        {
            get
            {
                return Configuration.AgentContext;
            }
        }

        private static readonly System.Lazy<IProductContext> _lazyProductContext = new System.Lazy<IProductContext>(GenerateProductContext);

        public static IProductContext Product
        {
            get
            {
                return _lazyProductContext.Value;
            }
        }

        /// <summary>
        /// Runs on the first read of Product and depends on TheAgentContext, so the agent context
        /// always exists before the product context is requested.
        /// </summary>
        private static IProductContext GenerateProductContext()
        {
            return TheAgentContext.CreateTools4Bim_2015ProductContext();
        }

        private static IAgentContext TheAgentContext
        {
            get
            {
                return Configuration.AgentContext;
            }
        }

        internal static class Configuration
        {
            private static IAgentContext GenerateAgentContext()
            {
                Assembly assembly = typeof(Sp.Agent.SpAgent).Assembly;
                // An assembly loaded from the global assembly cache is passed as null rather than
                // as itself.
                Assembly assemblyOrVoid = (!assembly.GlobalAssemblyCache ? assembly : null);
                return Sp.Agent.Configuration.AgentContext.For("YOUR_PERMUTATION_SHORT_ID", assemblyOrVoid);
            }

            private static readonly System.Lazy<IAgentContext> _lazyAgentContext = new System.Lazy<IAgentContext>(GenerateAgentContext);

            public static IAgentContext AgentContext
            {
                get
                {
                    return _lazyAgentContext.Value;
                }
            }
        }
    }
}
