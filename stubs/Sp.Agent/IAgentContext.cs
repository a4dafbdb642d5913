// Stand-in for the licence agent's Sp.Agent.IAgentContext (the outside licence agent is not served
// here). The stand-in agent and its licence server always refuse: no licence is ever valid.
namespace Sp.Agent
{
    /// <summary>
    /// The agent as configured for one calling assembly; it hands out the context of a product.
    /// </summary>
    public interface IAgentContext
    {
        IProductContext ProductContextFor(string productName, string productVersion);
    }
}
