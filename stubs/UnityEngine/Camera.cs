// Stand-in for UnityEngine.Camera: a type the UI callbacks name; no camera is created (overlay canvases only).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
    }
}
