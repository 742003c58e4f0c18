using System.Collections.Generic;
using UnityEngine;

namespace AgentSystem
{
    /// <summary>
    /// AgentManager numbers agents from 1, since 0 means failure to every caller, and keeps scene
    /// objects that wait, under a guid, for an agent to take them.
    /// </summary>
    public class AgentManager
    {
        private ulong lastId;
        internal readonly Dictionary<ulong, Agent> agents = new Dictionary<ulong, Agent>();
        internal readonly Dictionary<string, GameObject> unbindGameObjects = new Dictionary<string, GameObject>();

        public Agent CreateAgent()
        {
            var agent = new Agent(++lastId);
            agents.Add(agent.id, agent);
            return agent;
        }

        /// <summary>Null when no agent has that id, or it was destroyed.</summary>
        public Agent GetAgentById(ulong id)
        {
            return agents.TryGetValue(id, out var agent) ? agent : null;
        }

        public void AddUnbindGameObject(string guid, GameObject go)
        {
            unbindGameObjects[guid] = go;
        }
    }

    public class Agent
    {
        public readonly ulong id;
        public GameObject agentObj;

        public Agent(ulong id)
        {
            this.id = id;
        }

        /// <summary>Destroys the agent's object, if any, and leaves the manager.</summary>
        public void DestroySelf()
        {
            if (agentObj != null)
            {
                GameObject.Destroy(agentObj);
            }
            AgentSystem.singleton.manager.agents.Remove(id);
        }
    }

    public static class AgentExtension
    {
        /// <summary>
        /// Makes the unbound object registered under guid the agent's object; false for an unknown
        /// guid.
        /// </summary>
        public static bool BindGameObjectByGuid(this Agent agent, string guid)
        {
            if (!AgentSystem.singleton.manager.unbindGameObjects.Remove(guid, out var go))
            {
                return false;
            }
            agent.agentObj = go;
            return true;
        }
    }
}
