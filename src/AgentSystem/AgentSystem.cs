using NLua;

namespace AgentSystem
{
    /// <summary>
    /// AgentSystem is what the engine starts: it holds the Lua state that scripts run in and the
    /// agent manager.
    /// </summary>
    public class AgentSystem
    {
        public static AgentSystem singleton;
        public Lua _lua;
        public AgentManager manager = new AgentManager();
    }
}
