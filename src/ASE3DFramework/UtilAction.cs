/*
 * Changes physics collision between pairs of layers and can undo those changes later. Each
 * SetIgnoreLayerCollision call snapshots the pair's current setting in a LayerState before
 * changing it and pushes the snapshot on a stack. RecoverLayerState pops all snapshots and
 * restores them in reverse order.
 */
using Autofac;
using AgentSystem;
using UnityEngine;
using ASETool;
using System.Collections.Generic;

namespace ASE3dFramework
{
    internal class LayerState
    {
        public int layer1;
        public int layer2;
        public bool originalIgnore;
        public LayerState(int layer1,int layer2)
        {
            this.layer1 = layer1;
            this.layer2 = layer2;
            this.originalIgnore = Physics.GetIgnoreLayerCollision(layer1, layer2);
        }

        public void SetIgnoreLayerCollision(bool ignore)
        {
            Physics.IgnoreLayerCollision(layer1, layer2, ignore);
        }

        public void RecoverChange()
        {
            Physics.IgnoreLayerCollision(layer1, layer2, originalIgnore);
        }
    }
    
    [RegisterAttribute(Singleton = true)]
    public class UtilAction : SRBaseBindEntity, IUtilAction
    {
        private Stack<LayerState> LayerList = new Stack<LayerState>();
        public void SetIgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            LayerState state = new LayerState(layer1, layer2);
            state.SetIgnoreLayerCollision(ignore);
            LayerList.Push(state);
        }

        public void RecoverLayerState()
        {
            bool recover = false;
            // Newest-first order matters when a pair was changed twice: if the pair starts false
            // and is set true and then false, the pops write true and then false, ending at the
            // first original value.
            while (LayerList.Count>0)
            {
                var state = LayerList.Pop();
                state.RecoverChange();
                recover = true;
            }
            if (recover)
            {
                Debug.Log("层忽略碰撞修改还原");
            }
        }
    }

}
