/*
 * Binds Unity objects to agents and returns the agent's id as the entity id, with 0 meaning
 * failure. An object can come from a guid lookup, a name search across the scene or a prefab
 * loaded from Resources and cloned. Clones are also registered with the agent manager under a
 * fresh guid before the agent takes them. The per-kind ResID methods differ only in the EVLGOType
 * they pass down.
 */
using Autofac;
using AgentSystem;
using UnityEngine;
using System;
using ASETool;


namespace ASE3dFramework
{
    /// <summary>
    /// Kind tag that each ResID entry point passes down to CreateByResourceID.
    /// </summary>
    public enum EVLGOType
    {
        CHARACTER,
        HDAVATAR,
        ROLE,
        MODEL,
        EFFECT,
    }

    [RegisterAttribute(Singleton = true)]
    class CreatorAction : ICreatorAction
    {
        public ulong CreateCamera()
        {
            return 0;
        }

        public ulong GetCameraByName(string name)
        {
            return 0;
        }

        public void DestoryCamera(ulong cameraID)
        {

        }

        public ulong CreateEntity(uint objectID, Agent agent)
        {
            return 0;
        }

        /// <summary>
        /// Succeeds only when AgentExtension.BindGameObjectByGuid reports a bind; a null agent
        /// returns 0 before any lookup.
        /// </summary>
        public ulong CreateEntityByGuid(string guid, Agent agent)
        {
            if (agent == null) return 0;
            if(AgentExtension.BindGameObjectByGuid(agent, guid))
            {
                return agent.id;
            }
            return 0;
        }

        public ulong CreateEntityByGameObjectName(string name, Agent agent)
        {
            if (agent == null) return 0;
            if (string.IsNullOrEmpty(name))
            {
                return 0;
            }
            // GameObject.Find only sees active objects in the loaded scenes, so an inactive or
            // misspelled object yields 0 and leaves agent.agentObj unchanged.
            var go = GameObject.Find(name);
            if (go != null)
            {
                agent.agentObj = go;
                return agent.id;
            }
            return 0;
        }

        /// <summary>
        /// Loads the prefab at resID from a Resources folder, clones it and registers the clone as
        /// an unbound object under a new random guid, so each successful call adds one manager
        /// entry; a failed load logs an error and returns null without registering anything.
        /// </summary>
        private GameObject CreateByResourceID(string resID, System.Action callback = null,EVLGOType type = EVLGOType.MODEL)
        {
            GameObject obj = UnityEngine.Resources.Load<GameObject>(resID);
            if (obj == null)
            {
                UnityEngine.Debug.LogError("CreateByResourceID:" + resID + " is error!");
                return null;
            }
            obj = GameObject.Instantiate(obj);
            Guid tempguid = Guid.NewGuid();
            AgentSystem.AgentSystem.singleton.manager.AddUnbindGameObject(tempguid.ToString(), obj);
            if (callback != null)
            {
                callback();
            }
            return obj;
        }

        /// <summary>
        /// Returns agent.id once the agent holds the clone, or 0 when the agent is null or the
        /// prefab fails to load; the agent is checked first, so no clone is made for a null agent.
        /// </summary>
        private ulong CreateEntityByResID(string resID,EVLGOType type,Action callback, Agent agent)
        {
            if (agent == null) return 0;
            // The callback runs once the agent holds the clone, so it can bind to it.
            var go = CreateByResourceID(resID, null,type);
            if (go != null)
            {
                agent.agentObj = go;
                if (callback != null)
                {
                    callback();
                }
                return agent.id;
            }
            return 0;
        }

        public ulong CreateCharacterByResID(string resID, System.Action callback, Agent agent)
        {
            return CreateEntityByResID(resID,  EVLGOType.CHARACTER, callback, agent);
        }

        public ulong CreateRoleByResID(string resID, System.Action callback, Agent agent)
        {
            return CreateEntityByResID(resID,  EVLGOType.ROLE, callback, agent);
        }

        public ulong CreateModelByResID(string resID, System.Action callback, Agent agent)
        {
            return CreateEntityByResID(resID,  EVLGOType.MODEL, callback, agent);
        }

        public ulong CreateEffectByResID(string resID, System.Action callback, Agent agent)
        {
            return CreateEntityByResID(resID, EVLGOType.EFFECT, callback, agent);
        }

        /// <summary>
        /// A null agent returns false; otherwise the agent is torn down and true is returned.
        /// </summary>
        public bool DestroyEntity(ulong entityID, Agent agent)
        {
            if (agent == null) return false;
            agent.DestroySelf();
            return true;
        }
    }
}
