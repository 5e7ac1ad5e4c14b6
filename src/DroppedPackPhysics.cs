/*
 * Turns a dropped pack's ItemDrop into a free rigid body with its own colliders. Ensure adds the
 * component once. Initialize disables the drop's existing solid colliders, builds a child holding
 * a box and a capsule, and points ItemDrop, ZSyncTransform and Floating at the body or box through
 * reflection. Fit rescales those shapes whenever the stored world scale or the stored contact
 * profile changes, and rebuilds attachment colliders from that profile, which arrives through an
 * RPC that only the owning peer stores. Release gives the pack its velocity and suspends
 * collisions with the wearer until Update restores them, and OnDestroy runs Cleanup to undo the
 * collider, buoyancy and ignore changes.
 */
using System;
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace OctoPack
{
    /// <summary>
    /// Gives a dropped pack its own solid shape: a box for the bag and a
    /// capsule for the bedroll, sized to the pack's world scale, plus any
    /// stored attachment contacts. After release the shapes briefly ignore
    /// the former wearer's colliders and then restore those contacts.
    /// </summary>
    internal sealed class DroppedPackPhysics : MonoBehaviour
    {
        /// <summary>
        /// Custom-data key for the pack's world scale, stored as an invariant-culture round-trip
        /// float string.
        /// </summary>
        internal const string ScaleKey = "OctoPack.WorldScale.v1";
        /// <summary>
        /// RPC name that every copy registers in Initialize and that RequestContacts invokes.
        /// </summary>
        private const string ContactRpc = "OctoPack.AttachContacts.v1";
        /// <summary>
        /// Looked up once for all instances; the null-conditional calls below skip the swap if the
        /// field is not found.
        /// </summary>
        private static readonly System.Reflection.FieldInfo FloatingColliderField = AccessTools.Field(typeof(Floating), "m_collider");
        private ItemDrop item;
        private Rigidbody body;
        private Transform shapes;
        private BoxCollider bag;
        private CapsuleCollider bedroll;
        private PhysicsMaterial surface;
        private Floating floating;
        private Collider floatingCollider;
        /// <summary>
        /// Profile text last passed to FitAttachments, so Fit rebuilds attachment colliders only
        /// when the stored profile text changes.
        /// </summary>
        private string contacts;
        /// <summary>
        /// Solid colliders that Initialize disabled and that Cleanup enables again.
        /// </summary>
        private readonly List<Collider> hidden = new List<Collider>();
        private readonly List<Collider> attachments = new List<Collider>();
        /// <summary>
        /// Solid colliders of the last releasing wearer, so attachment colliders rebuilt during the
        /// grace window can ignore them too.
        /// </summary>
        private readonly List<Collider> wearerContacts = new List<Collider>();
        /// <summary>
        /// Only the pairs this component itself set to ignored, so a restore never re-enables a
        /// pair that was ignored beforehand.
        /// </summary>
        private readonly List<Ignored> ignored = new List<Ignored>();
        /// <summary>
        /// Deadline in realtimeSinceStartup, so it does not depend on Time.timeScale; it defaults
        /// to zero, so no window is open before the first release.
        /// </summary>
        private float restoreAt;
        /// <summary>
        /// Last local scale factor applied to the shapes; a zero vector never equals a real factor,
        /// whose components are all positive, so the next Fit always applies.
        /// </summary>
        private Vector3 fittedScale;
        /// <summary>
        /// Accepts the stored value only when it parses and lies within 0.5 to 1.5, otherwise it
        /// returns the current VisualScale; a stored "1.2" gives 1.2, while "2", "NaN" or a missing
        /// key give VisualScale.
        /// </summary>
        internal static float WorldScale(ItemDrop.ItemData item)
        {
            if (item != null && item.m_customData.TryGetValue(ScaleKey, out var stored) && float.TryParse(stored, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var scale) && !float.IsNaN(scale) && scale >= 0.5f && scale <= 1.5f)
                return scale;
            return BackpackPlugin.VisualScale;
        }
        /// <summary>
        /// The "R" format round-trips the float, and any earlier stamp is overwritten.
        /// </summary>
        internal static void Stamp(ItemDrop.ItemData item)
        {
            if (item != null) item.m_customData[ScaleKey] = BackpackPlugin.VisualScale.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Returns null for anything that is not a pack. The first call adds and initializes the
        /// component, and later calls only refit it. If Initialize throws, Cleanup re-enables
        /// whatever colliders it had already hidden, and the component is destroyed before the
        /// exception is rethrown.
        /// </summary>
        internal static DroppedPackPhysics Ensure(ItemDrop drop)
        {
            if (!drop || !PackItems.Is(drop.m_itemData)) return null;
            var current = drop.GetComponent<DroppedPackPhysics>();
            if (!current)
            {
                current = drop.gameObject.AddComponent<DroppedPackPhysics>();
                try { current.Initialize(drop); }
                catch { current.Cleanup(); UnityEngine.Object.Destroy(current); throw; }
            }
            else current.Fit();
            return current;
        }
        private void Initialize(ItemDrop drop)
        {
            item = drop;
            body = drop.GetComponent<Rigidbody>();
            // Drops without a Rigidbody get one here, so the rest of the method can configure it.
            if (!body) body = drop.gameObject.AddComponent<Rigidbody>();
            // Inactive children are included, but only enabled non-trigger colliders are hidden,
            // so trigger colliders keep working.
            foreach (var collider in drop.GetComponentsInChildren<Collider>(true))
                if (collider.enabled && !collider.isTrigger)
                {
                    hidden.Add(collider);
                    collider.enabled = false;
                }
            // One material is shared by the bag, the bedroll and every attachment collider, and
            // Cleanup destroys it.
            surface = new PhysicsMaterial("OctoPack_PackContact")
            {
                dynamicFriction = 0.55f,
                staticFriction = 0.65f,
                bounciness = 0f,
                frictionCombine = PhysicsMaterialCombine.Average,
                bounceCombine = PhysicsMaterialCombine.Minimum
            };
            // The shapes live on their own child so Fit can scale them without touching the drop's
            // transform; copying the layer keeps the drop's collision rules.
            var root = new GameObject("OctoPack_PhysicalShape");
            shapes = root.transform;
            root.layer = drop.gameObject.layer;
            shapes.SetParent(drop.transform, false);
            bag = root.AddComponent<BoxCollider>();
            bag.isTrigger = false;
            bag.sharedMaterial = surface;
            bag.contactOffset = 0.0025f;
            bedroll = root.AddComponent<CapsuleCollider>();
            // Direction 0 lays the bedroll capsule along the child's local X axis.
            bedroll.direction = 0;
            bedroll.isTrigger = false;
            bedroll.sharedMaterial = surface;
            bedroll.contactOffset = 0.0025f;
            body.isKinematic = false;
            body.useGravity = true;
            body.constraints = RigidbodyConstraints.None;
            body.mass = 6f;
            body.linearDamping = 0.08f;
            body.angularDamping = 0.35f;
            body.maxAngularVelocity = 7f;
            body.maxDepenetrationVelocity = 2f;
            body.sleepThreshold = 0.015f;
            body.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
            body.interpolation = RigidbodyInterpolation.Interpolate;
            // Forces the following Fit to apply sizes even when the scale and profile compare
            // equal.
            fittedScale = Vector3.zero;
            Fit();
            // ItemDrop and ZSyncTransform are pointed at this body so their own code moves the
            // same rigidbody; a field that is not found is skipped.
            AccessTools.Field(typeof(ItemDrop), "m_body")?.SetValue(drop, body);
            var sync = drop.GetComponent<ZSyncTransform>();
            if (sync)
            {
                AccessTools.Field(typeof(ZSyncTransform), "m_body")?.SetValue(sync, body);
                AccessTools.Field(typeof(ZSyncTransform), "m_useGravity")?.SetValue(sync, true);
                AccessTools.Field(typeof(ZSyncTransform), "m_isKinematicBody")?.SetValue(sync, false);
                sync.m_syncPosition = true;
                sync.m_syncRotation = true;
                sync.m_syncBodyVelocity = true;
            }
            floating = drop.GetComponent<Floating>();
            // Floating is pointed at the bag box so buoyancy reads the visible shape instead of
            // the disabled original collider, which Cleanup gives back.
            if (floating) { floatingCollider = FloatingColliderField?.GetValue(floating) as Collider; FloatingColliderField?.SetValue(floating, bag); }
            var view = drop.GetComponent<ZNetView>();
            // Every copy registers the handler, and the handler itself acts only on the owner.
            if (view) view.Register<string, string>(ContactRpc, RPCContacts);
            if (view && view.IsValid() && !view.IsOwner())
                // A non-owner copy does not fall on its own; it follows the
                // owner's synced body.
                body.useGravity = false;
            else
                body.WakeUp();
        }
        /// <summary>
        /// Checks the profile and pose locally before sending anything, then finds the component on
        /// the root or one of its parents and invokes the RPC through that drop's ZNetView.
        /// </summary>
        internal static void RequestContacts(Transform root, string profile, string pose)
        {
            if (!root || !PortableContactProfile.TryDecode(profile, out _) || !ValidPose(pose)) return;
            var physics = root.GetComponentInParent<DroppedPackPhysics>();
            if (!physics) return;
            var view = physics.GetComponent<ZNetView>();
            if (view && view.IsValid()) view.InvokeRPC(ContactRpc, profile, pose);
        }
        private static bool ValidPose(string pose)
        {
            return PortableContactProfile.ValidPose(pose);
        }
        /// <summary>
        /// Stores the pair only on the owner and only when both parts decode; the new profile then
        /// reaches Fit, and SaveNative persists the item.
        /// </summary>
        private void RPCContacts(long sender, string profile, string pose)
        {
            var view = item ? item.GetComponent<ZNetView>() : null;
            if (!view || !view.IsValid() || !view.IsOwner() || view.GetZDO() == null) return;
            // Only the owner stores contacts, and an already stored valid
            // profile and pose are never overwritten by a later request.
            if (item.m_itemData.m_customData.TryGetValue(PortableContactProfile.DataKey, out var current) && PortableContactProfile.TryDecode(current, out _) && item.m_itemData.m_customData.TryGetValue(PortableContactProfile.PoseKey, out var currentPose) && ValidPose(currentPose)) return;
            if (!PortableContactProfile.TryDecode(profile, out _) || !ValidPose(pose)) return;
            item.m_itemData.m_customData[PortableContactProfile.DataKey] = profile;
            item.m_itemData.m_customData[PortableContactProfile.PoseKey] = pose;
            // Fit sees the new profile text and rebuilds the attachment colliders.
            Fit();
            DroppedPack.SaveNative(item);
        }
        /// <summary>
        /// Divides the stored scale by the drop's lossy scale on each axis; with scale 1.2 and
        /// lossy 0.8 the factor is 1.5, and 0.8 × 1.5 puts the shapes at world scale 1.2. The
        /// 0.0001 floor avoids dividing by zero, and the method returns early when neither the
        /// factor nor the profile text has changed.
        /// </summary>
        private void Fit()
        {
            if (!item || !body || !bag || !bedroll) return;
            var scale = WorldScale(item.m_itemData);
            var lossy = item.transform.lossyScale;
            // Compensate the current parent chain so the shapes end up at
            // exactly the stored world scale.
            var factor = new Vector3(scale / Mathf.Max(0.0001f, Mathf.Abs(lossy.x)), scale / Mathf.Max(0.0001f, Mathf.Abs(lossy.y)), scale / Mathf.Max(0.0001f, Mathf.Abs(lossy.z)));
            item.m_itemData.m_customData.TryGetValue(PortableContactProfile.DataKey, out var profile);
            if (factor == fittedScale && contacts == profile) return;
            fittedScale = factor;
            // Attachment colliders are children of the shapes, so they take on the same factor set
            // on the next line.
            if (contacts != profile) { contacts = profile; FitAttachments(profile); }
            shapes.localScale = factor;
            // Sizes are fixed at 1.0 scale and reach world size through the shapes' local scale.
            bag.center = new Vector3(-0.0024f, 0.4519f, -0.0405f);
            bag.size = new Vector3(0.4381f, 0.4878f, 0.3235f);
            bedroll.center = new Vector3(0.0001f, 0.1241f, 0.001f);
            bedroll.height = 0.4942f;
            bedroll.radius = 0.0886f;
            // The authored constant is at 1.0 scale, so scale it with the pack.
            body.centerOfMass = new Vector3(0, 0.405f, -0.04f) * scale;
            // Recomputes the inertia from the resized colliders and the new centre of mass.
            body.ResetInertiaTensor();
            var view = item.GetComponent<ZNetView>();
            // Only the owner wakes the body, since other copies follow the synced transform.
            if (view && view.IsOwner()) body.WakeUp();
        }
        /// <summary>
        /// Destroys the previous attachment colliders and builds one per decoded shape; a profile
        /// that is missing or does not decode leaves none.
        /// </summary>
        private void FitAttachments(string profile)
        {
            foreach (var old in attachments)
                if (old) { old.enabled = false; old.gameObject.SetActive(false); UnityEngine.Object.Destroy(old.gameObject); }
            attachments.Clear();
            if (!PortableContactProfile.TryDecode(profile, out var decoded)) return;
            foreach (var shape in decoded)
            {
                var go = new GameObject("OctoPack_AttachmentContact");
                go.layer = gameObject.layer;
                go.transform.SetParent(shapes, false);
                Collider collider;
                if (shape.Kind == PortableContactKind.Box)
                {
                    go.transform.localPosition = shape.Center;
                    go.transform.localRotation = Quaternion.Euler(shape.Angles);
                    var box = go.AddComponent<BoxCollider>();
                    box.size = shape.Size;
                    collider = box;
                }
                else
                {
                    // Start (0,0,0), End (0,0.4,0) and radius 0.05 give a capsule centred at
                    // (0,0.2,0) with height 0.5, since capsule height includes both end caps; a
                    // segment shorter than 0.001 keeps the identity rotation.
                    var delta = shape.End - shape.Start;
                    go.transform.localPosition = (shape.Start + shape.End) * 0.5f;
                    go.transform.localRotation = delta.sqrMagnitude > 0.000001f ? Quaternion.FromToRotation(Vector3.up, delta) : Quaternion.identity;
                    var capsule = go.AddComponent<CapsuleCollider>();
                    capsule.direction = 1;
                    capsule.radius = shape.Radius;
                    capsule.height = delta.magnitude + 2f * shape.Radius;
                    collider = capsule;
                }
                collider.isTrigger = false;
                collider.sharedMaterial = surface;
                collider.contactOffset = 0.0025f;
                attachments.Add(collider);
                // Colliders rebuilt while the grace window is open also ignore the wearer's
                // colliders.
                if (Time.realtimeSinceStartup < restoreAt)
                    foreach (var wearer in wearerContacts)
                        if (wearer) Ignore(collider, wearer);
            }
        }
        /// <summary>
        /// Sets the inherited velocity and clears spin. With a wearer, it first restores pairs left
        /// from any earlier release, then makes the bag, the bedroll and the attachments ignore
        /// each active solid collider of the wearer for 0.75 seconds of real time.
        /// </summary>
        internal void Release(Player wearer, Vector3 inheritedVelocity)
        {
            if (!body) return;
            body.linearVelocity = inheritedVelocity;
            body.angularVelocity = Vector3.zero;
            body.WakeUp();
            if (!wearer) return;
            RestoreContacts();
            foreach (var localCollider in wearer.GetComponentsInChildren<Collider>(true))
            {
                if (!localCollider || !localCollider.enabled || localCollider.isTrigger || !localCollider.gameObject.activeInHierarchy) continue;
                wearerContacts.Add(localCollider);
                Ignore(bag, localCollider);
                Ignore(bedroll, localCollider);
                foreach (var attached in attachments) Ignore(attached, localCollider);
            }
            restoreAt = Time.realtimeSinceStartup + 0.75f;
        }
        /// <summary>
        /// Pairs that are already ignored are not recorded, so a restore leaves them ignored; a
        /// collider is never paired with itself.
        /// </summary>
        private void Ignore(Collider own, Collider other)
        {
            // Never let a transition lose independent pre-existing state.
            if (!own || own == other || Physics.GetIgnoreCollision(own, other)) return;
            Physics.IgnoreCollision(own, other, true);
            ignored.Add(new Ignored { Pack = own, Wearer = other });
        }
        /// <summary>
        /// Re-enables only recorded pairs whose colliders both still exist, and clears
        /// wearerContacts so later rebuilds stop ignoring the old wearer.
        /// </summary>
        private void RestoreContacts()
        {
            foreach (var pair in ignored)
                if (pair.Pack && pair.Wearer) Physics.IgnoreCollision(pair.Pack, pair.Wearer, false);
            ignored.Clear();
            wearerContacts.Clear();
        }
        /// <summary>
        /// Does nothing until a release has recorded pairs and its deadline has passed.
        /// </summary>
        private void Update()
        {
            if (ignored.Count > 0 && Time.realtimeSinceStartup >= restoreAt) RestoreContacts();
        }
        /// <summary>
        /// Restores the ignore pairs before the pack colliders are destroyed, then gives back the
        /// hidden colliders and Floating's original collider, and destroys the shapes child and the
        /// material.
        /// </summary>
        private void Cleanup()
        {
            RestoreContacts();
            foreach (var collider in attachments)
                if (collider) { collider.enabled = false; collider.gameObject.SetActive(false); UnityEngine.Object.Destroy(collider.gameObject); }
            attachments.Clear();
            if (bag) { bag.enabled = false; UnityEngine.Object.Destroy(bag); }
            if (bedroll) { bedroll.enabled = false; UnityEngine.Object.Destroy(bedroll); }
            foreach (var collider in hidden) if (collider) collider.enabled = true;
            hidden.Clear();
            if (floating) FloatingColliderField?.SetValue(floating, floatingCollider);
            if (shapes) { shapes.gameObject.SetActive(false); UnityEngine.Object.Destroy(shapes.gameObject); shapes = null; }
            if (surface) UnityEngine.Object.Destroy(surface);
        }
        private void OnDestroy()
        {
            // Removing this component is the restore/demotion boundary.
            Cleanup();
        }
        /// <summary>
        /// One pack collider and one wearer collider whose collision this component switched off.
        /// </summary>
        private struct Ignored { internal Collider Pack; internal Collider Wearer; }
    }
}
