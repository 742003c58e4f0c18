/*
 * Lets Lua scripts create and destroy cameras, characters, roles, models, effects and entities by
 * forwarding each call to an ICreatorAction taken from the dependency container on first use. The
 * component keeps no other state, and every method is a one-line pass-through. The create calls
 * that take a resource ID, guid, GameObject name or object ID also hand over the component's
 * Owner; the camera calls do not. Results come back as ulong IDs, which the destroy calls take
 * again.
 */
using ASE3dFramework;
using ASETool;
using AgentAttributeInCSharp;
using AgentSystem;
using Autofac;
using Autofac.Core.Resolving.Pipeline;
using QuariNex;
using UnityEngine;

namespace AgentSystemExtension
{
    public class AgentComponent_Creator : AgentComponentBase
    {
        /// <summary>
        /// Cache for the resolved action; it stays null until the action property is first read.
        /// </summary>
        [AgentAttriInProperty(isreplicate = true)]
        ICreatorAction _action;

        [AgentAttriInProperty(isreplicate = true)]
        ICreatorAction action
        {
            // Resolves on first read and reuses the result afterwards. If resolution returns null,
            // the next read tries again, so every public method depends on this getter succeeding.
            get
            {
                if (_action == null)
                {
                    _action = Autofac.DependencyInjection.Container.Resolve<ICreatorAction>();
                }

                return _action;
            }
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public ulong CreateCamera()
        {
            return action.CreateCamera();
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public void DestoryCamera(ulong cameraID)
        {
            action.DestoryCamera(cameraID);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public ulong GetCameraByName(string name)
        {
            return action.GetCameraByName(name);
        }

        /// <summary>
        /// The callback is passed through unchanged together with Owner, and the returned ID comes
        /// straight from the action.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public ulong CreateCharacterByResID(string resID, System.Action callback)
        {
            return action.CreateCharacterByResID(resID, callback, Owner);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public ulong CreateRoleByResID(string resID, System.Action callback)
        {
            return action.CreateRoleByResID(resID, callback, Owner);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public ulong CreateModelByResID(string resID, System.Action callback)
        {
            return action.CreateModelByResID(resID, callback, Owner);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public ulong CreateEffectByResID(string resID, System.Action callback)
        {
            return action.CreateEffectByResID(resID,callback,Owner);
        }
        
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public ulong CreateEntityByGuid(string guid)
        {
            return action.CreateEntityByGuid(guid, Owner);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public ulong CreateEntityByGameObjectName(string name)
        {
            return action.CreateEntityByGameObjectName(name, Owner);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public ulong CreateEntity(uint objectID)
        {
            return action.CreateEntity(objectID, Owner);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.EXPOSED, FuncNetPro = FUNCNETPRO.LOCAL)]
        public bool DestroyEntity(ulong entityID)
        {
            return action.DestroyEntity(entityID, Owner);
        }
    }
}
