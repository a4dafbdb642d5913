// Stand-in for the licence agent's Sp.Agent.AgentV2 namespace (the outside licence agent is not
// served here). The code only imports it, so it holds no public type.
namespace Sp.Agent.AgentV2
{
    internal static class AgentV2Namespace
    {
    }
}
