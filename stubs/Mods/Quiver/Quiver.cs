// Stand-in for the quiver add-on: a quiver item keeps its arrows in its custom data; its model shows the stored arrows, swaying with its motion.
using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using UnityEngine;

namespace OctoPack.Quiver
{
    [BepInPlugin("OctoPack_addon_Quiver", "OctoPack Quiver", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        public static Plugin Instance;
        public ConfigEntry<bool> Sway;

        public void Awake()
        {
            Instance = this;
            Sway = Config.Bind("Visuals", "ArrowSway", true, "Stored arrows sway with the quiver's motion.");
        }
    }

    public static class Items
    {
        public const string Key = "OctoPack.Quiver.Arrows.v1", SelectedKey = "OctoPack.Quiver.Selected.v1";
        public static readonly Dictionary<ItemDrop.ItemData, State> states = new Dictionary<ItemDrop.ItemData, State>();

        public sealed class State
        {
            public bool Valid;
            public Inventory Inventory = new Inventory("Quiver", null, 4, 1);
        }

        // The quiver's live arrows, read once from its custom data.
        public static State For(ItemDrop.ItemData item)
        {
            if (!item.m_customData.TryGetValue(Key, out string saved)) return null;
            if (states.TryGetValue(item, out State state)) return state;
            states[item] = state = new State();
            if (saved != "") state.Inventory.Load(new ZPackage(saved), true);
            state.Valid = true;
            return state;
        }

        public static bool Selected(ItemDrop.ItemData item) => item.m_customData.TryGetValue(SelectedKey, out string on) && on == "1";

        // Writes every quiver's live arrows back into its custom data.
        public static void Flush()
        {
            foreach (KeyValuePair<ItemDrop.ItemData, State> pair in states)
            {
                ZPackage package = new ZPackage();
                pair.Value.Inventory.Save(package);
                pair.Key.m_customData[Key] = package.GetBase64();
            }
        }
    }

    public static class Model
    {
        public static Transform Create(Transform parent)
        {
            Transform quiver = new GameObject("Quiver").transform;
            quiver.SetParent(parent, false);
            quiver.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Quiver" };
            quiver.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Quiver" };
            return quiver;
        }
    }

    public class StoredArrowVisuals : MonoBehaviour
    {
        public bool MotionEnabled = true;
        public Inventory inventory;
        public readonly List<Transform> arrows = new List<Transform>();
        public Vector3 last;

        // One arrow model per stored arrow, at most 12.
        public void BindInventory(Inventory inventory)
        {
            this.inventory = inventory;
            foreach (Transform arrow in arrows) Destroy(arrow.gameObject);
            arrows.Clear();
            foreach (ItemDrop.ItemData item in inventory.GetAllItems())
                for (int i = 0; i < item.m_stack && arrows.Count < 12; i++)
                {
                    Transform arrow = new GameObject("Arrow").transform;
                    arrow.SetParent(transform, false);
                    arrow.localPosition = new Vector3((arrows.Count % 4 - 1.5f) * 0.02f, 0.1f, (arrows.Count / 4 - 1f) * 0.02f);
                    arrow.gameObject.AddComponent<MeshRenderer>();
                    arrows.Add(arrow);
                }
            last = transform.position;
        }

        // The arrows lean against the quiver's velocity, by up to 20 degrees.
        public void LateUpdate()
        {
            Vector3 velocity = Time.deltaTime > 0f ? transform.InverseTransformVector(transform.position - last) / Time.deltaTime : Vector3.zero;
            last = transform.position;
            Quaternion lean = MotionEnabled ? Quaternion.Euler(Mathf.Clamp(-velocity.z * 10f, -20f, 20f), 0f, Mathf.Clamp(velocity.x * 10f, -20f, 20f)) : Quaternion.identity;
            foreach (Transform arrow in arrows) arrow.localRotation = lean;
        }
    }
}

namespace OctoArsenal
{
    public static class ApprovedFit
    {
        public sealed class Pose
        {
            public Vector3 Position, Rotation;
            public float Scale = 1f;
        }

        // The approved fit of an item on the pack, in the pack's frame.
        public static Pose For(string name) => name == "Quiver" ? new Pose { Position = new Vector3(0.16f, 0.05f, -0.08f), Rotation = new Vector3(0f, 0f, 12f) } : null;
    }
}
