/*
 * Contract for creating and tearing down cameras and agent-bound entities; in CreatorAction each
 * creator returns a ulong id with 0 for failure, and the four ResID methods take a callback that
 * runs after the clone is attached.
 */
using AgentSystem;
using System;

namespace ASE3dFramework
{
    public interface ICreatorAction
    {
        ulong CreateCamera();
        void DestoryCamera(ulong cameraID);
        ulong GetCameraByName(string name);

        ulong CreateCharacterByResID(string resID,Action callback, Agent agent);
        ulong CreateRoleByResID(string resID, Action callback, Agent agent);
        ulong CreateModelByResID(string resID, Action callback, Agent agent);
        ulong CreateEffectByResID(string resID, Action callback, Agent agent);

        ulong CreateEntityByGuid(string guid, Agent agent);
        ulong CreateEntityByGameObjectName(string name, Agent agent);
        ulong CreateEntity(uint objectID, Agent agent);
        bool DestroyEntity(ulong entityID, Agent agent);

    }
}
