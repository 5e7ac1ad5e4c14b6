// Stand-in for UnityEngine.RectTransform and RectTransformUtility: anchor/pivot/size layout maths inside the parent rect.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        private Vector2 m_AnchorMin = new Vector2(.5f, .5f);
        private Vector2 m_AnchorMax = new Vector2(.5f, .5f);
        private Vector2 m_Pivot = new Vector2(.5f, .5f);
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);

        public Vector2 anchorMin { get => m_AnchorMin; set => Keep(() => m_AnchorMin = value); }
        public Vector2 anchorMax { get => m_AnchorMax; set => Keep(() => m_AnchorMax = value); }
        public Vector2 pivot { get => m_Pivot; set => Keep(() => m_Pivot = value); }
        public Vector2 sizeDelta { get => m_SizeDelta; set => Keep(() => m_SizeDelta = value); }

        public Vector2 anchoredPosition
        {
            get { Vector3 p = localPosition; Vector2 r = Reference(); return new Vector2(p.x - r.x, p.y - r.y); }
            set { Vector2 r = Reference(); localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                Rect p = ParentRect();
                Vector2 size = new Vector2(p.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x, p.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot);
            set
            {
                Vector2 offset = value - offsetMin;
                Vector2 position = anchoredPosition + Vector2.Scale(offset, Vector2.one - m_Pivot);
                sizeDelta = m_SizeDelta - offset; anchoredPosition = position;
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot);
            set
            {
                Vector2 offset = value - offsetMax;
                Vector2 position = anchoredPosition + Vector2.Scale(offset, m_Pivot);
                sizeDelta = m_SizeDelta + offset; anchoredPosition = position;
            }
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }

        public override void SetParent(Transform parent, bool worldPositionStays)
        {
            Keep(() => base.SetParent(parent, worldPositionStays), !worldPositionStays);
        }

        private Rect ParentRect() { return parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f); }

        private Vector2 Reference()
        {
            Rect p = ParentRect();
            return new Vector2(p.xMin + p.width * (m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x),
                p.yMin + p.height * (m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y));
        }

        private void Keep(Action change, bool self = true)
        {
            var kept = new List<KeyValuePair<RectTransform, Vector2>>(); Collect(this, kept);
            change();
            foreach (var pair in kept) if (self || pair.Key != this) pair.Key.anchoredPosition = pair.Value;
        }

        private static void Collect(RectTransform r, List<KeyValuePair<RectTransform, Vector2>> kept)
        {
            kept.Add(new KeyValuePair<RectTransform, Vector2>(r, r.anchoredPosition));
            for (int i = 0; i < r.childCount; i++) if (r.GetChild(i) is RectTransform child) Collect(child, kept);
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Overlay canvas (no camera is ever made): the screen point is cast along +z onto the rect's plane.
            localPoint = Vector2.zero;
            Vector3 origin = new Vector3(screenPoint.x, screenPoint.y, 0f);
            Vector3 normal = rect.rotation * Vector3.back;
            if (Mathf.Abs(normal.z) < 1e-6f) return false;
            float distance = Vector3.Dot(rect.position - origin, normal) / normal.z;
            localPoint = rect.InverseTransformPoint(origin + Vector3.forward * distance);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 local) && rect.rect.Contains(local);
        }
    }
}
