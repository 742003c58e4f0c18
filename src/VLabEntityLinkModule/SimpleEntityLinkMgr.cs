using System.Collections.Generic;
using UnityEngine;

namespace VLabEntityLinkModule
{
    /// <summary>
    /// SimpleEntityLinkMgr keeps links between two entities; a link joins them in either order.
    /// </summary>
    public class SimpleEntityLinkMgr<T>
    {
        private readonly HashSet<(T, T)> links = new HashSet<(T, T)>();

        /// <summary>False when the two are linked already.</summary>
        public bool AddEntityLink(T entity1, T entity2)
        {
            return !links.Contains((entity2, entity1)) && links.Add((entity1, entity2));
        }

        /// <summary>False when the two are not linked.</summary>
        public bool RemoveEntityLink(T entity1, T entity2)
        {
            return links.Remove((entity1, entity2)) || links.Remove((entity2, entity1));
        }
    }

    /// <summary>The lab's links between scene objects.</summary>
    public class VLabEntityLinkMgr : SimpleEntityLinkMgr<GameObject>
    {
        public static readonly VLabEntityLinkMgr instance = new VLabEntityLinkMgr();
    }
}
