/*
 * Lets Lua bind this component to an entity ID and add or remove links between pairs of entity
 * IDs. Each call goes to an IEntityLinkAction fetched through GetAction on first use and then
 * cached, and every bool result is passed back unchanged.
 */
using ASE3DFramework;
using ASE3dFramework;
using ASETool;
using AgentAttributeInCSharp;
using AgentSystem;
using Autofac;
using UnityEngine;

namespace AgentSystemExtension
{
    public class AgentComponent_EntityLink : AgentComponentBase
    {
        private IEntityLinkAction _action;

        private IEntityLinkAction action
        {
            // GetAction runs only while the cache is null, so a null result is retried on the next
            // call.
            get
            {
                if (_action == null)
                {
                    _action = this.GetAction<IEntityLinkAction>();
                }

                return _action;
            }
        }
        
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public bool Bind(ulong entityID)
        {
            return action.Bind(entityID);
        }
        
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public bool AddEntityLink(ulong entity1, ulong entity2)
        {
            return action.AddEntityLink(entity1,entity2);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public bool RemoveEntityLink(ulong entity1, ulong entity2)
        {
            return action.RemoveEntityLink(entity1, entity2);
        }
    }
}
