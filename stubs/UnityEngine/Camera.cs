// Stand-in for UnityEngine.Camera: a perspective camera that turns screen points into rays.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private const float fieldOfView = 60f;
        private const float nearClipPlane = 0.3f;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((2f * pos.x / Screen.width - 1f) * tan * aspect, (2f * pos.y / Screen.height - 1f) * tan, 1f);
            Vector3 direction = transform.rotation * local;
            return new Ray(transform.position + direction * nearClipPlane, direction);
        }
    }
}
