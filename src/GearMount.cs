/*
 * Hangs a carried item on a backpack and animates its sway. The constructor moves the item under a
 * new pivot. Place then measures the mesh and works out an orientation, slot and grip relative to
 * root. ApplyPlacement combines those base values with per-item configuration to set the pivot's
 * parent, its local pose and the rest state. Update runs each frame: it re-runs Place or
 * ApplyPlacement when buckler settings or the config revision change, then either holds the rest
 * pose or drives three damped springs from player motion. Dispose returns the item to its original
 * parent, and BackpackRowLayout separately remaps row indices when a base row moves.
 */
using UnityEngine;

namespace OctoPack
{
    /// <summary>Hangs one carried item on the worn backpack and animates its sway.</summary>
    internal sealed class GearMount
    {
        internal readonly Transform Item;
        /// <summary>
        /// Parent and local pose captured in the constructor, which Dispose restores when that
        /// parent still exists.
        /// </summary>
        private readonly Transform originalParent;
        private readonly Transform root;
        private readonly Transform player;
        private readonly Transform roll;
        private readonly CapeContact cape;
        private readonly Vector3 originalPosition;
        private readonly Vector3 originalScale;
        private readonly Quaternion originalRotation;
        private readonly Quaternion canonicalStowRotation;
        private readonly WeaponRevision revision;
        private readonly bool paired;
        private readonly MountKind kind;
        private readonly bool rightHand;
        private readonly bool bow;
        private readonly GearProfile profile;
        /// <summary>
        /// Rebuilt by every ApplyPlacement call from the current pivot and rest rotation, so it
        /// never holds a stale rest pose.
        /// </summary>
        private GearContact contact;
        private readonly BackpackPlugin plugin;
        private readonly GearPlacementConfig.Binding placement;
        private GearPlacementConfig.Pose configured;
        /// <summary>
        /// Root-relative results of Place: the mount point, the item's offset from the pivot (the
        /// negated grip), and the item's rotation. ApplyPlacement rebuilds the live pose from
        /// these.
        /// </summary>
        private Vector3 baseSlot;
        private Vector3 baseItemPosition;
        private Quaternion baseItemRotation;
        /// <summary>
        /// Buckler settings seen by the last Place; Update compares them with the live values to
        /// decide whether to place again.
        /// </summary>
        private Vector3 lastBucklerAngles;
        private Vector3 lastBucklerOffset;
        private Transform pivot;
        /// <summary>
        /// Rest pose captured by ApplyPlacement; HoldStill restores all four values, while Reset
        /// restores only the rotation.
        /// </summary>
        private Quaternion restRotation;
        private Quaternion restItemRotation;
        private Vector3 restMountPosition;
        private Vector3 restItemPosition;
        /// <summary>
        /// Player position and facing from the previous frame, used to derive movement and turn per
        /// step.
        /// </summary>
        private Vector3 lastPosition;
        private Vector3 lastForward;
        private Vector3 previousVelocity;
        /// <summary>
        /// Walk-cycle phase in radians, wrapped to [0, 4π) so that the half-rate swing and twist
        /// terms complete one cycle.
        /// </summary>
        private double phase;

        internal GearPlacementConfig.Binding EditorBinding => placement;
        internal Transform EditorPivot => pivot;
        internal Transform EditorRoot => root;

        /// <summary>
        /// -1 marks that no placement config has been read; ApplyPlacement copies
        /// plugin.GearPlacement.Revision here.
        /// </summary>
        private int configVersion = -1;
        /// <summary>
        /// NaN never compares equal, so for a buckler that has never been placed the first Update
        /// always triggers Place.
        /// </summary>
        private float lastBucklerAngle = float.NaN;
        private readonly DampedSpring swing = new DampedSpring();
        private readonly DampedSpring pitch = new DampedSpring();
        private readonly DampedSpring twist = new DampedSpring();

        internal GearMount(Transform item, Transform parent, Transform root, Transform player, MountKind kind, bool rightHand, bool bow, string prefabName, BackpackPlugin plugin, Transform roll, CapeContact cape, Quaternion canonicalStowRotation, WeaponRevision revision, bool paired = false, string itemKey = "")
        {
            this.revision = revision;
            this.paired = paired;
            // Placement binding and profile are both chosen from the same prefab name, item key
            // and bow flag, so config lookup and geometry rules refer to the same kind of
            // equipment.
            placement = plugin.GearPlacement.For(prefabName, itemKey, bow, kind, EquipmentProfile.Select(prefabName, itemKey, bow), paired, rightHand);
            this.roll = roll;
            this.cape = cape;
            this.canonicalStowRotation = canonicalStowRotation;
            Item = item;
            this.root = root;
            this.player = player;
            this.kind = kind;
            this.rightHand = rightHand;
            this.bow = bow;
            profile = EquipmentProfile.Select(prefabName, itemKey, bow);
            this.plugin = plugin;
            // Saved before reparenting so that Dispose can put the item back exactly as it was.
            originalParent = item.parent;
            originalPosition = item.localPosition;
            originalRotation = item.localRotation;
            originalScale = item.localScale;
            // The pivot starts under the given parent, aligned with root. Passing true to
            // SetParent keeps the item's world pose while it moves under the pivot.
            pivot = new GameObject("OctoPack_" + kind.ToString() + "_Sway").transform;
            pivot.SetParent(parent, false);
            pivot.rotation = root.rotation;
            Item.SetParent(pivot, true);
            lastPosition = player.position;
            lastForward = player.forward;
        }

        /// <summary>
        /// Builds an axis-aligned box in frame's local space that encloses every body renderer's
        /// mesh bounds. Each mesh contributes its 8 corners, each transformed into frame space.
        /// Skinned renderers use their shared mesh. Other renderers count only if they are a
        /// MeshRenderer with a MeshFilter that has a mesh; all others are skipped. Throws when
        /// nothing measurable is found, which aborts Place.
        /// </summary>
        private static Bounds MeshBounds(Transform item, Transform frame)
        {
            bool found = false;
            Vector3 min = Vector3.zero;
            Vector3 max = Vector3.zero;
            foreach (Renderer renderer in EquipmentGeometry.BodyRenderers(item))
            {
                Bounds meshBounds;
                SkinnedMeshRenderer skinned = renderer as SkinnedMeshRenderer;
                MeshFilter filter = renderer.GetComponent<MeshFilter>();
                if (skinned && skinned.sharedMesh)
                {
                    meshBounds = skinned.sharedMesh.bounds;
                }
                else
                {
                    if (!(renderer is MeshRenderer) || !filter || !filter.sharedMesh) continue;
                    meshBounds = filter.sharedMesh.bounds;
                }
                // The corners are transformed individually rather than transforming the box,
                // because a rotated box's extent in frame space depends on all of its corners.
                Matrix4x4 toFrame = RelativeMatrix(renderer.transform, frame);
                for (int ix = 0; ix < 2; ix++)
                {
                    for (int iy = 0; iy < 2; iy++)
                    {
                        for (int iz = 0; iz < 2; iz++)
                        {
                            Vector3 corner = new Vector3(
                                ix == 0 ? meshBounds.min.x : meshBounds.max.x,
                                iy == 0 ? meshBounds.min.y : meshBounds.max.y,
                                iz == 0 ? meshBounds.min.z : meshBounds.max.z);
                            Vector3 point = toFrame.MultiplyPoint3x4(corner);
                            if (!found)
                            {
                                min = max = point;
                                found = true;
                            }
                            else
                            {
                                min = Vector3.Min(min, point);
                                max = Vector3.Max(max, point);
                            }
                        }
                    }
                }
            }
            if (!found) throw new System.InvalidOperationException("Stowed equipment has no measurable mesh");
            return new Bounds((max + min) * 0.5f, max - min);
        }

        /// <summary>
        /// Multiplies local TRS matrices up the parent chain until frame is reached; when current
        /// is frame, it returns identity. If frame is not an ancestor, the walk runs out at a null
        /// parent, and the world matrices are combined instead.
        /// </summary>
        private static Matrix4x4 RelativeMatrix(Transform current, Transform frame)
        {
            Matrix4x4 matrix = Matrix4x4.identity;
            Transform node = current;
            for (; node && node != frame; node = node.parent)
            {
                matrix = Matrix4x4.TRS(node.localPosition, node.localRotation, node.localScale) * matrix;
            }
            if (node != frame) return frame.worldToLocalMatrix * current.localToWorldMatrix;
            return matrix;
        }

        /// <summary>
        /// Maps a bounds component index to a local axis: 0 to right (x), 1 to up (y), and any
        /// other value to forward (z).
        /// </summary>
        private static Vector3 Axis(int index)
        {
            switch (index)
            {
                case 1:
                    return Vector3.up;
                case 0:
                    return Vector3.right;
            }
            return Vector3.forward;
        }

        /// <summary>
        /// Computes the stowed pose from scratch. It measures the item in its own frame, orients it
        /// per mount kind and profile, picks a root-local slot and a grip offset, then stores
        /// root-relative base values and calls ApplyPlacement. The mesh must be measurable, or
        /// MeshBounds throws.
        /// </summary>
        internal void Place()
        {
            Bounds local = MeshBounds(Item, Item);
            Vector3 size = local.size;
            Item.position = root.position;
            Item.rotation = root.rotation * canonicalStowRotation;
            ShaftShape shaft = ShaftShape.Read(Item);
            // Indices of the largest and smallest bounds extents. Example: size (0.1, 1.2, 0.3)
            // gives longest 1 (y) and shortest 0 (x).
            int longest = size.x > size.y ? (size.x > size.z ? 0 : 2) : (size.y > size.z ? 1 : 2);
            int shortest = size.x < size.y ? (size.x < size.z ? 0 : 2) : (size.y < size.z ? 1 : 2);
            // Bucklers take as length whichever of y or z is not the shortest, even when z is
            // longer than y. Example: shortest x gives longest y; shortest y gives z.
            if (kind == MountKind.Buckler) longest = shortest == 1 ? 2 : 1;

            // Weapons turn their long axis onto root.up or -root.up, whichever is nearer. This
            // gives the smallest tilt and never swaps which end points up.
            if (kind == MountKind.Weapon)
            {
                Vector3 along = Item.TransformDirection(Axis(longest)).normalized;
                Vector3 up = root.up;
                Vector3 target = Vector3.Dot(along, up) < -0.001f ? -up : up;
                Item.rotation = Quaternion.FromToRotation(along, target) * Item.rotation;
            }
            else if (kind == MountKind.Buckler)
            {
                // Worked in root-local space, starting from the canonical stow rotation. The flat
                // face (shortest axis) is first flipped toward the back hemisphere, then turned
                // onto local left. The item is then rolled about that axis until its length points
                // up, turned rearward about up, and finally rotated by the configured Euler
                // angles.
                Quaternion stow = canonicalStowRotation;
                Vector3 face = stow * Axis(shortest);
                if (Vector3.Dot(face, Vector3.back) < -0.001f) face = -face;
                stow = Quaternion.FromToRotation(face, Vector3.left) * stow;
                Vector3 length = Vector3.ProjectOnPlane(stow * Axis(longest), Vector3.left).normalized;
                if (length.sqrMagnitude > 0.5f)
                {
                    if (Vector3.Dot(length, Vector3.up) < -0.001f) length = -length;
                    stow = Quaternion.AngleAxis(Vector3.SignedAngle(length, Vector3.up, Vector3.left), Vector3.left) * stow;
                }
                stow = Quaternion.AngleAxis(plugin.BucklerRearwardAngle.Value, Vector3.up) * stow;
                Item.rotation = root.rotation * (Quaternion.Euler(plugin.BucklerAngles.Value) * stow);
                // Records the settings used, so that Update re-places only when one of them
                // changes.
                lastBucklerAngle = plugin.BucklerRearwardAngle.Value;
                lastBucklerAngles = plugin.BucklerAngles.Value;
                lastBucklerOffset = plugin.BucklerOffset.Value;
            }
            else
            {
                // Shields lay their flat face onto -root.forward, again choosing the sign nearer
                // the current face, then roll about that direction so that the long axis points
                // up. A long axis nearly parallel to the face normal projects to zero, and the
                // roll is then skipped.
                Vector3 face = Item.TransformDirection(Axis(shortest)).normalized;
                Vector3 back = -root.forward;
                Vector3 up = root.up;
                if (Vector3.Dot(face, back) < -0.001f) face = -face;
                Item.rotation = Quaternion.FromToRotation(face, back) * Item.rotation;
                Vector3 length = Vector3.ProjectOnPlane(Item.TransformDirection(Axis(longest)), back).normalized;
                if (length.sqrMagnitude > 0.5f)
                {
                    if (Vector3.Dot(length, up) < -0.001f) length = -length;
                    Item.rotation = Quaternion.AngleAxis(Vector3.SignedAngle(length, up, back), back) * Item.rotation;
                }
            }

            if (kind == MountKind.Weapon)
            {
                // The width axis is the larger of the two axes that are not the longest. Example:
                // longest y with size x 0.3 and z 0.1 gives width 0 (x).
                int width = longest == 1 ? (size.x > size.z ? 0 : 2)
                    : longest == 0 ? (size.y > size.z ? 1 : 2)
                    : (size.x > size.y ? 0 : 1);
                Vector3 widthAxis = Item.TransformDirection(Axis(width)).normalized;
                // Sign of the bounds centre along the width axis in item space: which side of the
                // item origin most of the mesh lies on.
                float headSign = local.center[width] < 0f ? -1f : 1f;
                if (profile == GearProfile.Axe || profile == GearProfile.Hoe)
                {
                    // Axes and hoes are turned half a turn about the horizontal part of that width
                    // direction, which flips the item end for end. A vertical width direction
                    // projects to zero and is skipped.
                    Vector3 flipAxis = Vector3.ProjectOnPlane(widthAxis * headSign, root.up).normalized;
                    if (flipAxis.sqrMagnitude > 0.5f) Item.rotation = Quaternion.AngleAxis(180f, flipAxis) * Item.rotation;
                }
                if (profile == GearProfile.Sword) FaceWidth(width, root.forward, 1f);
                else if (profile == GearProfile.Axe) FaceWidth(width, -root.forward, headSign);
                else if (profile == GearProfile.Bow) FaceWidth(width, root.forward, headSign);
                // Fixed per-profile tilts, in degrees, about root.forward or root.right.
                if (profile == GearProfile.Sword) Item.rotation = Quaternion.AngleAxis(8f, root.forward) * Item.rotation;
                if (profile == GearProfile.TwoHandedHammer) Item.rotation = Quaternion.AngleAxis(16f, root.right) * Item.rotation;
                if (profile == GearProfile.Hoe) Item.rotation = Quaternion.AngleAxis(10f, root.right) * Item.rotation;
                if (profile == GearProfile.Hammer) Item.rotation = Quaternion.AngleAxis(6f, root.forward) * Item.rotation;
                if (profile == GearProfile.Atgeir || profile == GearProfile.Spear) Item.rotation = Quaternion.AngleAxis(-6f, root.right) * Item.rotation;
            }

            // For these profiles, a shaft found by ShaftShape overrides the earlier alignment. The
            // shaft is aimed upward along a root-local lean of (-0.06 or -0.15, 1, 0.015), with
            // the flatter x lean used for the atgeir.
            if ((profile == GearProfile.Atgeir || profile == GearProfile.Spear || profile == GearProfile.Axe || profile == GearProfile.Hoe) && shaft != null)
            {
                Vector3 shaftAxis = Item.TransformDirection(shaft.Axis).normalized;
                if (Vector3.Dot(shaftAxis, root.up) < -0.001f) shaftAxis = -shaftAxis;
                Vector3 lean = root.TransformDirection(new Vector3(profile == GearProfile.Atgeir ? -0.06f : -0.15f, 1f, 0.015f)).normalized;
                Item.rotation = Quaternion.FromToRotation(shaftAxis, lean) * Item.rotation;
            }

            float height = EquipmentProfile.Height(profile);
            if (profile == GearProfile.Atgeir) height = 0.58f;
            if (kind == MountKind.Shield && profile != GearProfile.TowerShield)
            {
                Item.rotation = Quaternion.AngleAxis(-12f, root.right) * Item.rotation;
            }

            Vector3 slot;
            if (kind == MountKind.Buckler)
            {
                // Slots are in root-local coordinates. x comes from plugin.Asset.SideSurface at
                // the slot's height and depth, and the per-kind offset setting is added. Left-hand
                // weapons shift x by +0.025 and z by -0.04.
                slot = new Vector3(plugin.Asset.SideSurface(0.52f, -0.07f, false), 0.52f, -0.07f) + plugin.BucklerOffset.Value;
            }
            else if (kind == MountKind.Shield)
            {
                slot = (profile == GearProfile.TowerShield ? new Vector3(0f, 0.48f, -0.195f) : new Vector3(-0.06f, 0.29f, -0.175f)) + plugin.ShieldOffset.Value;
            }
            else
            {
                slot = new Vector3(
                    plugin.Asset.SideSurface(height, -0.07f, true) + EquipmentProfile.Outset(profile) + (rightHand ? 0f : 0.025f),
                    height,
                    -0.07f + (rightHand ? 0f : -0.04f)) + plugin.WeaponOffset.Value;
            }
            if (kind == MountKind.Weapon && (profile == GearProfile.Axe || profile == GearProfile.Spear || profile == GearProfile.Atgeir))
            {
                slot.z += 0.04f;
            }
            if (profile == GearProfile.Sword && kind == MountKind.Weapon) slot.z += 0.055f;
            // Bows have no grip offset, so the item origin lands on the slot. Subtracting the
            // distance from the origin to the placed mesh's minimum x puts that mesh edge at
            // SideSurface + 0.002 - 0.065 + offset.x.
            if (profile == GearProfile.Bow && kind == MountKind.Weapon)
            {
                Bounds placed = MeshBounds(Item, root);
                float itemX = root.InverseTransformPoint(Item.position).x;
                slot.x = plugin.Asset.SideSurface(height, -0.07f, true) + 0.002f + itemX - placed.min.x - 0.065f + plugin.WeaponOffset.Value.x;
            }
            // With a shaft, x is recomputed from the smallest root-x among shaft points within
            // 0.16 of the item's height. That innermost point is placed at SideSurface + 0.002 +
            // offset.x. If no point is in range, the bounds-based value stays.
            if (profile == GearProfile.Bow && shaft != null)
            {
                float itemY = root.InverseTransformPoint(Item.position).y;
                float innermost = float.PositiveInfinity;
                foreach (Vector3 point in shaft.Points)
                {
                    Vector3 rootPoint = root.InverseTransformPoint(Item.TransformPoint(point));
                    if (Mathf.Abs(rootPoint.y - itemY) < 0.16f) innermost = Mathf.Min(innermost, rootPoint.x);
                }
                if (!float.IsPositiveInfinity(innermost))
                {
                    slot.x = plugin.Asset.SideSurface(height, -0.07f, true) + root.InverseTransformPoint(Item.position).x - innermost + 0.002f + plugin.WeaponOffset.Value.x;
                }
            }
            // ReviseOrientation runs before the grip is measured, so its rotation and slot changes
            // are already in effect for the grip vectors below.
            if (kind == MountKind.Weapon && revision.Active)
            {
                ReviseOrientation(shaft, local, longest, ref slot);
            }

            Vector3 mountPoint = root.TransformPoint(slot);
            Quaternion rotation = Item.rotation;
            // Grip is the world-space vector from the item origin to the point that is hung on the
            // mount point; the item is later positioned at mountPoint - grip.
            Vector3 grip = Vector3.zero;
            if (profile == GearProfile.Hoe || profile == GearProfile.Hammer || profile == GearProfile.Axe)
            {
                // 0.04 inside whichever end of the long axis points up. Example: bounds -0.2..0.8
                // with the axis pointing up gives along 0.76.
                float along = Vector3.Dot(Item.TransformDirection(Axis(longest)), root.up) >= 0f
                    ? local.max[longest] - 0.04f
                    : local.min[longest] + 0.04f;
                grip = Item.TransformVector(Axis(longest) * along);
            }
            if (profile == GearProfile.Atgeir)
            {
                // 68% of the length measured from the lower end; when the axis points down, the
                // same point is measured from max instead.
                float along = local.min[longest] + local.size[longest] * 0.68f;
                if (Vector3.Dot(Item.TransformDirection(Axis(longest)), root.up) < 0f)
                {
                    along = local.max[longest] - local.size[longest] * 0.68f;
                }
                grip = Item.TransformVector(Axis(longest) * along);
            }
            if (shaft != null && (profile == GearProfile.Axe || profile == GearProfile.Hoe || profile == GearProfile.Atgeir))
            {
                // When a shaft exists, ShaftShape.UpperPoint with fraction 0.68 (atgeir) or 0.96
                // replaces the bounds-based grip.
                grip = Item.TransformVector(shaft.UpperPoint(Item, root.up, profile == GearProfile.Atgeir ? 0.68f : 0.96f));
            }
            if (kind == MountKind.Weapon && revision.Active)
            {
                if (revision.Pick)
                {
                    // Pick grip is the middle of the shaft's extent along its axis, or the bounds
                    // centre when there is no shaft.
                    grip = Item.TransformVector(shaft != null ? shaft.Origin + shaft.Axis * ((shaft.Min + shaft.Max) * 0.5f) : local.center);
                }
                // For these flags, x is rebuilt from the shaft's thickness at the grip. Some flags
                // also change the grip first; the others keep the grip found above.
                if (revision.Mace || revision.Demolisher || revision.CloseSpear || revision.SideBow || revision.Arbalest || revision.Himmin || revision.ElementAtgeir || revision.BaseAtgeir || revision.SideTool || revision.Grapple || paired)
                {
                    if (revision.Mace || paired) grip = Item.TransformVector(shaft != null ? shaft.UpperPoint(Item, root.up, 0.82f) : local.center);
                    if (revision.SideTool) grip = Item.TransformVector(shaft != null ? shaft.UpperPoint(Item, root.up, 0.82f) : local.center);
                    if (revision.Grapple) grip = Item.TransformVector(shaft != null ? shaft.UpperPoint(Item, root.up, 0.55f) : local.center);
                    if (revision.Arbalest) grip = Item.TransformVector(local.center);
                    Vector3 gripInRoot = root.InverseTransformVector(grip);
                    float side = paired && !rightHand ? -1f : 1f;
                    float halfWidth = 0.012f;
                    if (shaft != null)
                    {
                        // Finds the shaft points nearest the grip along the axis (within 0.035 of
                        // the closest one). halfWidth is their largest root-x distance from the
                        // grip, with a floor of 0.012.
                        float gripAlong = Vector3.Dot(Item.InverseTransformVector(grip), shaft.Axis);
                        float nearest = float.PositiveInfinity;
                        foreach (Vector3 point in shaft.Points)
                        {
                            float distance = Mathf.Abs(Vector3.Dot(point, shaft.Axis) - gripAlong);
                            if (distance < nearest) nearest = distance;
                        }
                        foreach (Vector3 point in shaft.Points)
                        {
                            if (Mathf.Abs(Vector3.Dot(point, shaft.Axis) - gripAlong) <= nearest + 0.035f)
                            {
                                halfWidth = Mathf.Max(halfWidth, Mathf.Abs(root.InverseTransformVector(Item.TransformVector(point)).x - gripInRoot.x));
                            }
                        }
                    }
                    // x = SideSurface + side × (halfWidth capped at 0.065, plus 0.004) + offset.x.
                    // Example: halfWidth 0.03 on the right gives SideSurface + 0.034 + offset.x.
                    // Paired left-hand items mirror to the other side.
                    slot.x = plugin.Asset.SideSurface(slot.y, slot.z, side > 0f) + side * (Mathf.Min(halfWidth, 0.065f) + 0.004f) + plugin.WeaponOffset.Value.x;
                    mountPoint = root.TransformPoint(slot);
                }
            }
            // Place can run again from Update for bucklers after ApplyPlacement has rotated the
            // pivot, so the buckler's pivot is realigned with root before the world pose is
            // written.
            if (kind == MountKind.Buckler) pivot.rotation = root.rotation;
            pivot.position = mountPoint;
            Item.position = mountPoint - grip;
            Item.rotation = rotation;
            // Stored relative to root so that ApplyPlacement can rebuild the pose under roll or
            // its parent without measuring again.
            baseSlot = root.InverseTransformPoint(mountPoint);
            baseItemPosition = root.InverseTransformVector(-grip);
            baseItemRotation = Quaternion.Inverse(root.rotation) * rotation;
            ApplyPlacement();
        }

        /// <summary>
        /// Reads the current config and picks the parent: the bedroll when FollowBedroll resolves
        /// true (defaulting to true for pickaxes), otherwise the bedroll's parent. The matching
        /// BackpackAsset.BonePositions entry (2 or 1) is subtracted from the slot. The result
        /// becomes the rest pose, and the contact, springs and motion history start afresh, so the
        /// next Update sees no jump.
        /// </summary>
        private void ApplyPlacement()
        {
            configured = placement.Read();
            configVersion = plugin.GearPlacement.Revision;
            bool followRoll = GearSettingPolicy.Resolve(configured.FollowBedroll, profile == GearProfile.Pickaxe);
            Transform parent = followRoll ? roll : roll.parent;
            pivot.SetParent(parent, false);
            pivot.localPosition = baseSlot + configured.Offset + configured.SwayPivotOffset - BackpackAsset.BonePositions[followRoll ? 2 : 1];
            pivot.localRotation = Quaternion.Euler(configured.ItemAngles) * Quaternion.Euler(configured.WeaponAngles) * Quaternion.Euler(configured.GroupAngles);
            // SwayPivotOffset moves the pivot itself; the item's local position is then taken from
            // SwayPivot.Compensate with the base offset, the pivot rotation and that same offset.
            Item.localPosition = SwayPivot.Compensate(baseItemPosition, pivot.localRotation, configured.SwayPivotOffset);
            Item.localRotation = baseItemRotation;
            restRotation = pivot.localRotation;
            restMountPosition = pivot.localPosition;
            restItemPosition = Item.localPosition;
            restItemRotation = Item.localRotation;
            contact = new GearContact(Item, pivot, root, plugin.Asset.ContactEnvelope, plugin.Asset.RollEnvelope, roll, kind, restRotation, paired && !rightHand ? -1f : 1f, revision.Mace);
            swing.Reset();
            pitch.Reset();
            twist.Reset();
            previousVelocity = Vector3.zero;
            phase = 0d;
            lastPosition = player.position;
            lastForward = player.forward;
        }

        /// <summary>
        /// Per-item setting combined by GearSettingPolicy with the global PreventPackClipping
        /// option.
        /// </summary>
        private bool CollisionEnabled => GearSettingPolicy.Resolve(configured.PreventClipping, plugin.PreventPackClipping.Value);

        /// <summary>
        /// Default is fixed for pickaxes, and for bucklers when FixedBucklerMount is on; the
        /// per-item FixedMount setting is passed alongside.
        /// </summary>
        private bool Fixed => GearSettingPolicy.Resolve(configured.FixedMount,
            profile == GearProfile.Pickaxe || (kind == MountKind.Buckler && plugin.FixedBucklerMount.Value));

        /// <summary>
        /// Snaps the pivot and item back to the full rest pose and clears all motion history, so
        /// that sway restarts from rest when it is next enabled.
        /// </summary>
        private void HoldStill()
        {
            pivot.localPosition = restMountPosition;
            pivot.localRotation = restRotation;
            Item.localPosition = restItemPosition;
            Item.localRotation = restItemRotation;
            lastPosition = player.position;
            lastForward = player.forward;
            previousVelocity = Vector3.zero;
            swing.Reset();
            pitch.Reset();
            twist.Reset();
        }

        /// <summary>
        /// Extra orientation and slot rules for weapons with an active WeaponRevision. The shaft
        /// axis, or the longest bounds axis, is first signed to point up. Most flags then aim it
        /// along a lean: pick lies along root.right, and paired left-hand items mirror the x lean.
        /// The arbalest turns half a turn about up.
        /// </summary>
        private void ReviseOrientation(ShaftShape shape, Bounds local, int longest, ref Vector3 slot)
        {
            Vector3 localAxis = shape != null ? shape.Axis : Axis(longest);
            Vector3 worldAxis = Item.TransformDirection(localAxis).normalized;
            if (Vector3.Dot(worldAxis, root.up) < -0.001f)
            {
                localAxis = -localAxis;
                worldAxis = -worldAxis;
            }
            Vector3 lean = root.TransformDirection(new Vector3(paired && !rightHand ? 0.15f : -0.15f, 1f, 0.015f)).normalized;
            if (revision.Pick) lean = root.right;
            else if (revision.BaseAtgeir) lean = root.TransformDirection(new Vector3(-0.1f, 1f, -0.12f)).normalized;
            else if (revision.CloseSpear) lean = root.TransformDirection(new Vector3(-0.16f, 1f, 0.015f)).normalized;
            if (revision.Pick || revision.SideTool || revision.SideBow || revision.CloseSpear || revision.Grapple || revision.Himmin || revision.ElementAtgeir || revision.BaseAtgeir || revision.Demolisher || revision.Mace || paired)
            {
                Item.rotation = Quaternion.FromToRotation(worldAxis, lean) * Item.rotation;
            }
            if (revision.Arbalest)
            {
                Item.rotation = Quaternion.AngleAxis(180f, root.up) * Item.rotation;
            }
            // Finds the shaft point farthest from the axis and spins the item about its current
            // axis until that direction faces -root.forward (paired), root.forward (grapple) or
            // root.right. This is skipped when that offset is under sqrt(1e-5), about 3 mm, or
            // when there is no shaft.
            if (revision.ElementAtgeir || revision.Grapple || paired)
            {
                Vector3 currentAxis = Item.TransformDirection(localAxis).normalized;
                Vector3 widest = Vector3.zero;
                float widestSqr = -1f;
                if (shape != null)
                {
                    foreach (Vector3 point in shape.Points)
                    {
                        Vector3 offset = Vector3.ProjectOnPlane(point - shape.Origin, localAxis);
                        if (offset.sqrMagnitude > widestSqr)
                        {
                            widest = offset;
                            widestSqr = offset.sqrMagnitude;
                        }
                    }
                }
                if (widestSqr > 1e-05f)
                {
                    Vector3 from = Vector3.ProjectOnPlane(Item.TransformDirection(widest), currentAxis).normalized;
                    Vector3 to = Vector3.ProjectOnPlane(paired ? -root.forward : revision.Grapple ? root.forward : root.right, currentAxis).normalized;
                    Item.rotation = Quaternion.AngleAxis(Vector3.SignedAngle(from, to, currentAxis), currentAxis) * Item.rotation;
                }
            }
            // The pick replaces the whole slot, including x. The pick is not in Place's
            // shaft-width list, so this x is kept. Paired items set absolute y and z last,
            // overriding earlier y or z shifts.
            if (revision.Pick) slot = new Vector3(0f, 0.245f, -0.115f) + plugin.WeaponOffset.Value;
            if (revision.Knife) slot.z += 0.045f;
            if (revision.Mace) slot.y = 0.58f + plugin.WeaponOffset.Value.y;
            if (revision.Demolisher) slot.y += 0.03f;
            if (revision.Grapple)
            {
                slot.y = 0.69f + plugin.WeaponOffset.Value.y;
                slot.z += 0.025f;
            }
            if (revision.Himmin) slot.y += 0.12f;
            if (revision.ElementAtgeir) slot.y += 0.13f;
            if (revision.Arbalest)
            {
                slot.y += 0.13f;
                slot.z += 0.07f;
            }
            if (paired)
            {
                slot.y = 0.65f + plugin.WeaponOffset.Value.y;
                slot.z = -0.035f + plugin.WeaponOffset.Value.z;
            }
        }

        /// <summary>
        /// Spins the item about root.up until the horizontal part of the given axis (times sign)
        /// points along the horizontal part of desired. Normalising a near-vertical vector yields
        /// zero, which fails the 0.5 checks and skips the spin.
        /// </summary>
        private void FaceWidth(int axis, Vector3 desired, float sign = 1f)
        {
            Vector3 current = Vector3.ProjectOnPlane(Item.TransformDirection(Axis(axis)) * sign, root.up).normalized;
            Vector3 target = Vector3.ProjectOnPlane(desired, root.up).normalized;
            if (current.sqrMagnitude > 0.5f && target.sqrMagnitude > 0.5f)
            {
                Item.rotation = Quaternion.AngleAxis(Vector3.SignedAngle(current, target, root.up), root.up) * Item.rotation;
            }
        }

        /// <summary>
        /// Must run after Place. Buckler setting changes re-place first, then a config revision
        /// change re-applies placement. Fixed mounts and zero sway hold the rest pose. Otherwise
        /// player motion since the last call drives the springs.
        /// </summary>
        internal void Update(float dt, float sprintMultiplier)
        {
            if (!pivot || !player || dt <= 0f) return;
            if (kind == MountKind.Buckler &&
                (lastBucklerAngle != plugin.BucklerRearwardAngle.Value || lastBucklerAngles != plugin.BucklerAngles.Value || lastBucklerOffset != plugin.BucklerOffset.Value))
            {
                Place();
            }
            if (configVersion != plugin.GearPlacement.Revision) ApplyPlacement();
            if (Fixed)
            {
                HoldStill();
                return;
            }
            Vector3 moved = player.position - lastPosition;
            lastPosition = player.position;
            float turn = Vector3.SignedAngle(lastForward, player.forward, player.up);
            lastForward = player.forward;
            // A frame longer than 0.25 s or a move over 3 m (sqrMagnitude 9) is treated as a hitch
            // or teleport. Springs are reset rather than fed a huge velocity.
            if (dt > 0.25f || moved.sqrMagnitude > 9f)
            {
                Reset();
                return;
            }
            Vector3 velocity = Vector3.ProjectOnPlane(moved, player.up) / dt;
            Vector3 acceleration = (velocity - previousVelocity) / dt;
            previousVelocity = velocity;
            float speed = velocity.magnitude;
            // Fraction of the way from no sprint to the configured sprint multiplier. Example:
            // multiplier 1.5 with the setting at 2 gives 0.5.
            float sprintBlend = Mathf.Clamp01((sprintMultiplier - 1f) / Mathf.Max(0.001f, plugin.SprintMotionMultiplier.Value - 1f));
            // While sprinting, stride is scaled by min(1, 4.2/speed), so cadence stops rising
            // above 4.2 m/s. Example: at 8 m/s with full blend, 0.525 of the distance counts.
            float stride = moved.magnitude * Mathf.Lerp(1f, Mathf.Min(1f, 4.2f / Mathf.Max(speed, 0.01f)), sprintBlend);
            // The phase advances 2π per 1.4 m of stride. Swing and twist use phase/2, so they
            // complete one cycle per 2.8 m.
            phase = (phase + stride / 1.4 * 2d * System.Math.PI) % (4d * System.Math.PI);
            // 0 at 0.15 m/s or slower and 1 at 3.5 m/s or faster. Example: 1.825 m/s gives 0.5.
            float speedFactor = Mathf.Clamp01((speed - 0.15f) / 3.35f);
            float sway = kind == MountKind.Weapon ? plugin.WeaponSway.Value : kind == MountKind.Buckler ? plugin.BucklerSway.Value : plugin.ShieldSway.Value;
            if (revision.Mace) sway *= 1.6f;
            // A non-negative configured SwayDegrees replaces the per-kind value, and the mace
            // boost too. The multiplier and sprint factor are then applied.
            if (configured.SwayDegrees >= 0f) sway = configured.SwayDegrees;
            sway *= configured.SwayMultiplier * sprintMultiplier;
            if (sway <= 0f)
            {
                HoldStill();
                return;
            }
            // Side swing follows the half-rate gait with a ±0.6 rad phase offset per hand. It lags
            // turning by the turn rate times TurnLag and leans against sideways acceleration.
            float swingTarget = (float)(sway * 0.85 * speedFactor * System.Math.Sin(phase * 0.5 + (rightHand ? 0.6 : -0.6))) - turn / dt * plugin.TurnLag.Value;
            swingTarget -= Vector3.Dot(acceleration, player.right) * 0.04f;
            float pitchTarget = EquipmentLayout.ClampAngle((float)(sway * 0.3 * speedFactor * System.Math.Sin(phase + (rightHand ? 0.4 : -0.4))) - Vector3.Dot(acceleration, player.forward) * 0.035f, sway * 0.6f);
            float twistTarget = EquipmentLayout.ClampAngle((float)(sway * 0.12 * speedFactor * System.Math.Sin(phase * 0.5 + 1.2)) - turn / dt * 0.01f, sway * 0.25f);
            // The targets are computed first but discarded when sway is switched off. Reset
            // restores only the rest rotation, not the full rest pose.
            if (!plugin.Sway.Value)
            {
                Reset();
                return;
            }
            // Each spring steps toward its target with its own constant. The outputs are limited
            // again by EquipmentLayout.ClampAngle to sway and 0.6 × sway.
            float swingAngle = (float)swing.Step(EquipmentLayout.ClampAngle(swingTarget, sway), 4.5, dt);
            float pitchAngle = (float)pitch.Step(pitchTarget, 4d, dt);
            swingAngle = EquipmentLayout.ClampAngle(swingAngle, sway);
            pitchAngle = EquipmentLayout.ClampAngle(pitchAngle, sway * 0.6f);
            // The player axes are expressed in the pivot parent's space, because the result is
            // composed with restRotation, which is a local rotation.
            Vector3 forward = pivot.parent.InverseTransformDirection(player.forward).normalized;
            Vector3 right = pivot.parent.InverseTransformDirection(player.right).normalized;
            Vector3 up = pivot.parent.InverseTransformDirection(player.up).normalized;
            float twistAngle = (float)twist.Step(twistTarget, 3.5, dt);
            Quaternion rotation = Quaternion.AngleAxis(swingAngle, forward) * Quaternion.AngleAxis(pitchAngle, right) * Quaternion.AngleAxis(twistAngle, up) * restRotation;
            // With clipping prevention on, the rotation goes to GearContact.Apply instead of being
            // assigned here.
            if (CollisionEnabled && contact != null)
            {
                contact.Apply(rotation);
                return;
            }
            contact?.RestorePosition();
            pivot.localRotation = rotation;
        }

        /// <summary>
        /// Clears spring and gait state and returns the pivot to its rest rotation. The pivot
        /// position and item pose are left as they are.
        /// </summary>
        private void Reset()
        {
            contact?.RestorePosition();
            swing.Reset();
            pitch.Reset();
            twist.Reset();
            previousVelocity = Vector3.zero;
            phase = 0d;
            if (pivot) pivot.localRotation = restRotation;
        }

        /// <summary>
        /// Restores the item under its original parent with its saved local pose. If that parent no
        /// longer exists, the item is detached to the scene root keeping its world pose. The pivot
        /// is destroyed in both cases.
        /// </summary>
        internal void Dispose()
        {
            if (Item && originalParent)
            {
                Item.SetParent(originalParent, false);
                Item.localPosition = originalPosition;
                Item.localRotation = originalRotation;
                Item.localScale = originalScale;
            }
            else if (Item)
            {
                Item.SetParent(null, true);
            }
            if (pivot) Object.Destroy(pivot.gameObject);
        }
    }

    internal static class BackpackRowLayout
    {
        /// <summary>
        /// Rows at or above oldBase shift with the base. When the base moves down, rows in
        /// [newBase, oldBase) move to after the shifted block. Example: old 5, new 3, last occupied
        /// 7 gives rows 5..7 → 3..5 and rows 3, 4 → 6, 7. Other rows stay.
        /// </summary>
        internal static int MoveRow(int row, int oldBase, int newBase, int lastOccupied)
        {
            if (row >= oldBase) return row + newBase - oldBase;
            if (newBase < oldBase && row >= newBase)
            {
                return newBase + System.Math.Max(0, lastOccupied - oldBase + 1) + (row - newBase);
            }
            return row;
        }
    }
}
