// Stand-in for the licence agent's Sp.Agent.IProductContext (the outside licence agent is not
// served here). The stand-in agent and its licence server always refuse: no licence is ever valid.
namespace Sp.Agent
{
    /// <summary>
    /// One product version as the licence agent sees it: the licence check of the tools asks it.
    /// </summary>
    public interface IProductContext
    {
        /// <summary>
        /// Whether a valid licence for this product is installed. The stand-in's licence server
        /// refuses every product, so this is always false.
        /// </summary>
        bool HasValidLicense();
    }
}
