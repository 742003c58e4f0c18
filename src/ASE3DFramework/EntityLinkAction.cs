/*
 * Resolves two entity ids to agents through the agent manager and forwards their agentObj values
 * to VLabEntityLinkMgr to add or remove a link between them. If either id resolves to no agent,
 * the call returns false without touching the link manager.
 */
using Autofac;
using ASETool;
using AgentSystem;
using UnityEngine;
using VLabEntityLinkModule;

namespace ASE3DFramework
{
    [RegisterAttribute(Singleton = false)]
    public class EntityLinkAction : SRBaseBindEntity, IEntityLinkAction
    {
        public bool AddEntityLink(ulong entity1, ulong entity2)
        {
            var agent1 = AgentSystem.AgentSystem.singleton.manager.GetAgentById(entity1);
            var agent2 = AgentSystem.AgentSystem.singleton.manager.GetAgentById(entity2);
            // Only the agents are null-checked; their agentObj values go to the link manager as
            // they are, and its result is returned unchanged.
            if (agent1 != null && agent2 != null)
            {
                return VLabEntityLinkMgr.instance.AddEntityLink(agent1.agentObj, agent2.agentObj);
            }
            return false;
        }
        public bool RemoveEntityLink(ulong entity1, ulong entity2)
        {
            var agent1 = AgentSystem.AgentSystem.singleton.manager.GetAgentById(entity1);
            var agent2 = AgentSystem.AgentSystem.singleton.manager.GetAgentById(entity2);
            if (agent1 != null && agent2 != null)
            {
                return VLabEntityLinkMgr.instance.RemoveEntityLink(agent1.agentObj, agent2.agentObj);
            }
            return false;
        }
    }
}
