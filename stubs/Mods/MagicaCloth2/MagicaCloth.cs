// Stand-in for the cape cloth plug-in's cloth component: it holds the collider list the cloth collides with; no simulation.
using System.Collections.Generic;
using UnityEngine;

namespace MagicaCloth2
{
    public class MagicaCloth : MonoBehaviour
    {
        public ClothSerializeData serializeData = new ClothSerializeData();
        public ClothSerializeData SerializeData => serializeData;

        // Takes in collider changes made at run time; colliders destroyed since are dropped.
        public void SetParameterChange()
        {
            serializeData.colliderCollisionConstraint.colliderList.RemoveAll(c => !c);
        }
    }

    [System.Serializable]
    public class ClothSerializeData
    {
        public ColliderCollisionConstraint.SerializeData colliderCollisionConstraint = new ColliderCollisionConstraint.SerializeData();
    }

    public class ColliderCollisionConstraint
    {
        [System.Serializable]
        public class SerializeData
        {
            public List<ColliderComponent> colliderList = new List<ColliderComponent>();
        }
    }
}
