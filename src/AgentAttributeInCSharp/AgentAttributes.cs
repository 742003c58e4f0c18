using System;

namespace AgentAttributeInCSharp
{
    public enum LUAACCESSTYPE
    {
        EXPOSED,
        SERVER_AND_CLIENT,
    }

    public enum FUNCNETPRO
    {
        LOCAL,
        NONE_NETPROTOCOL,
    }

    /// <summary>Marks a component method that AgentSystem hands to Lua.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AgentAttriInFunction : Attribute
    {
        public LUAACCESSTYPE LuaAccess;
        public FUNCNETPRO FuncNetPro;
    }

    /// <summary>Marks a component member as state of the agent.</summary>
    public class AgentAttriInProperty : Attribute
    {
        public bool isreplicate;
    }
}
