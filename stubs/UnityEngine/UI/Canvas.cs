// Stand-in for UnityEngine.Canvas: root canvases span the screen (overlay), refreshed once a frame by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        private static readonly List<Canvas> enabledCanvases = new List<Canvas>();

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    Canvas c = t.GetComponent<Canvas>();
                    if (c) root = c;
                }
                return root;
            }
        }

        private void OnEnable() { enabledCanvases.Add(this); FitScreen(); }
        private void OnDisable() { enabledCanvases.Remove(this); }

        private void FitScreen()
        {
            if (!(transform is RectTransform rt) || rootCanvas != this) return;
            Vector2 half = new Vector2(.5f, .5f), size = new Vector2(Screen.width, Screen.height);
            if (rt.anchorMin != Vector2.zero) rt.anchorMin = Vector2.zero;
            if (rt.anchorMax != Vector2.zero) rt.anchorMax = Vector2.zero;
            if (rt.pivot != half) rt.pivot = half;
            if (rt.sizeDelta != size) rt.sizeDelta = size;
            rt.localScale = Vector3.one; rt.localRotation = Quaternion.identity;
            rt.position = new Vector3(size.x * .5f, size.y * .5f, 0f);
        }

        public static void SendWillRenderCanvases()
        {
            foreach (Canvas canvas in enabledCanvases.ToArray()) if (canvas) canvas.FitScreen();
        }
    }
}
