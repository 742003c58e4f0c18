using UnityEngine;

namespace ASETool
{
    public interface ISRBindEntity
    {
        bool Bind(ulong entityID);
    }

    /// <summary>
    /// SRBaseBindEntity is an action that works on one agent's object, GO, once bound to it.
    /// </summary>
    public class SRBaseBindEntity : ISRBindEntity
    {
        public GameObject GO;

        /// <summary>False, and GO unchanged, when the id has no agent or the agent no object.</summary>
        public bool Bind(ulong entityID)
        {
            var agent = AgentSystem.AgentSystem.singleton.manager.GetAgentById(entityID);
            if (agent == null || agent.agentObj == null)
            {
                return false;
            }
            GO = agent.agentObj;
            return true;
        }
    }
}
