/*
 * Contract for toggling physics collision between two layers and undoing those changes later.
 */
using AgentSystem;

namespace ASE3dFramework
{
    public interface IUtilAction
    {
        void SetIgnoreLayerCollision(int layer1, int layer2,bool ignore);
        void RecoverLayerState();
    }
}
