// Stand-in for the cape cloth plug-in's collider components: shape and size held on the collider's transform.
using UnityEngine;

namespace MagicaCloth2
{
    public abstract class ColliderComponent : MonoBehaviour
    {
        protected Vector3 size;
    }

    public class MagicaCapsuleCollider : ColliderComponent
    {
        public enum Direction
        {
            X = 0,
            Y = 1,
            Z = 2,
        }

        public Direction direction = Direction.X;
        public bool alignedOnCenter = true;

        // Size is (start radius, end radius, length between the two end spheres).
        public void SetSize(float startRadius, float endRadius, float length)
        {
            size = new Vector3(startRadius, endRadius, length);
        }
    }
}
