/*
 * Builds seven keepsake mounts on the pack frame and animates them each frame. The constructor
 * loads the shared assets into the plugin the first time they are needed. It then creates, seats
 * and dresses every mount, and sets up physics for indices 2 to 4. Tick refreshes visibility every
 * half second, re-seats any mount whose settings changed and turns ground movement into a walk
 * phase. It then poses each visible mount either through HangingCharm or through KeepsakeMotion,
 * and finally drives the liquid. Place depends on RearSurface to seat mounts on the pack's surface
 * meshes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace OctoPack
{
    // Keepsakes are a client-side presentation of already authenticated boss
    // trophies. They need no extra RPC and no saved container state.
    internal sealed class KeepsakeRig
    {
        /// <summary>
        /// Base positions in frame-local x and y, one per index; the configured offset is added on
        /// top of them.
        /// </summary>
        internal static readonly Vector2[] Spots =
        {
            new(-.026368f, .647651f), new(.002f, .501f), new(-.15283f, .283386f),
            new(.152512f, .095976f), new(.105531f, .384348f), new(.123f, .548f),
            new(-.052498f, .341525f)
        };
        /// <summary>
        /// Extra roll in degrees per index, added to the configured z angle except for index 0,
        /// whose rotation comes from the surface normal.
        /// </summary>
        private static readonly float[] Tilts = { 0f, 10f, -12f, 8f, -10f, 0f, -11f };
        private readonly Player player;
        private readonly Transform frame;
        private readonly Transform[] mounts = new Transform[7];
        /// <summary>
        /// Local rotation recorded by Place; every scripted pose and every reset is applied
        /// relative to it.
        /// </summary>
        private readonly Quaternion[] rests = new Quaternion[7];
        private readonly KeepsakeMotion[] motions = [new(), new(), new(), new(), new(), new(), new()];
        private readonly BonemassLiquid liquid;
        private readonly HangingCharm[] hangingPhysics = new HangingCharm[7];
        /// <summary>
        /// These hold the settings used at the last Place, and Tick compares them against the live
        /// config to decide when to re-seat a mount.
        /// </summary>
        private readonly Vector3[] lastOffsets = new Vector3[7];
        private readonly Vector3[] lastAngles = new Vector3[7];
        private readonly float[] lastSizes = new float[7];
        /// <summary>
        /// Static, so one cache of surface triangles serves every rig; it is rebuilt only when
        /// RearSurface receives a different list object.
        /// </summary>
        private readonly static List<SurfaceMesh> cachedSurface = [];
        private Vector3 lastPosition, lastForward;
        private double phase;
        private float nextCheck;
        /// <summary>
        /// Starts at -1, so the first visibility check applies unless the computed mask itself is
        /// -1.
        /// </summary>
        private int lastMask = -1;

        private sealed class SurfaceMesh
        {
            internal Vector3[] Vertices;
            internal int[] Triangles;
        }

        private static List<Mesh> cachedMeshes;

        internal KeepsakeRig(Player player, Transform frame, Transform parent,
            Transform bedroll, BackpackPlugin plugin,
            List<Renderer> renderers, int layer)
        {
            this.player = player;
            this.frame = frame;
            lastPosition = player.transform.position;
            lastForward = player.transform.forward;
            if (plugin.Keepsakes == null)
                plugin.Keepsakes = KeepsakeAsset.Load(plugin.Asset.Materials[0]);
            if (plugin.Bonemass == null)
                plugin.Bonemass = BonemassAsset.Load(plugin.Asset.Materials[0]);
            // The egg is built from keepsake mesh 3.
            plugin.Egg ??= new(plugin.Keepsakes.Meshes[3], plugin.Asset.Materials[0]);
            for (int index = 0; index < 7; index++)
            {
                GameObject mount = new("OctoPack_" + BossProgress.Prefabs[index] + "_Keepsake") { layer = layer };
                Transform t = mount.transform;
                // Mount 3 rides on the bedroll; every other mount rides on the given parent.
                t.SetParent(index == 3 ? bedroll : parent, false);
                mounts[index] = t;
                // Place runs before hangingPhysics for this index exists, so its null-conditional
                // Reset skips it on this first placement.
                Place(index, plugin);
                ApprovedKeepsakeModel approved = plugin.Keepsakes.Approved.Models[index];
                if (approved != null)
                    approved.Attach(t, renderers, layer);
                else
                {
                    // The fallback uses the bonemass body for index 2 and the egg shell for every
                    // other index.
                    mount.AddComponent<MeshFilter>().sharedMesh =
                        index == 2 ? plugin.Bonemass.Body : plugin.Egg.Shell;
                    MeshRenderer mr = mount.AddComponent<MeshRenderer>();
                    mr.sharedMaterial = index == 2 ? plugin.Bonemass.Material : plugin.Egg.Material;
                    renderers.Add(mr);
                }
                if (index == 3)
                {
                    GameObject cage = new("OctoPack_DragonEggCage") { layer = layer };
                    cage.transform.SetParent(t, false);
                    cage.AddComponent<MeshFilter>().sharedMesh = plugin.Egg.Frame;
                    MeshRenderer r = cage.AddComponent<MeshRenderer>();
                    r.sharedMaterial = plugin.Keepsakes.Material;
                    renderers.Add(r);
                }
                if (index == 2)
                {
                    GameObject glass = new("OctoPack_BonemassGlass") { layer = layer };
                    glass.transform.SetParent(t, false);
                    glass.AddComponent<MeshFilter>().sharedMesh = plugin.Bonemass.Glass;
                    MeshRenderer gr = glass.AddComponent<MeshRenderer>();
                    gr.sharedMaterial = plugin.Bonemass.GlassMaterial;
                    gr.reflectionProbeUsage = ReflectionProbeUsage.BlendProbes;
                    renderers.Add(gr);
                    liquid = new BonemassLiquid(t, plugin.Bonemass, renderers, layer);
                }
                if (index >= 2 && index <= 4)
                {
                    // The charm's clip samples come from the approved parts for index 4, the
                    // bonemass glass for index 2 and the egg shell for index 3.
                    List<Vector3> envelope = [];
                    if (index == 4)
                        foreach (ApprovedKeepsakePart part in approved.Parts)
                            envelope.AddRange(part.Mesh.vertices);
                    else
                        envelope.AddRange((index == 2 ? plugin.Bonemass.Glass : plugin.Egg.Shell).vertices);
                    hangingPhysics[index] = new HangingCharm(t, frame, bedroll, plugin,
                        index, envelope.ToArray());
                }
                // All mounts start hidden until Tick's mask turns them on.
                mount.SetActive(false);
            }
        }

        private void Place(int i, BackpackPlugin plugin)
        {
            Transform t = mounts[i];
            Vector3 offset = plugin.KeepsakeOffsets[i].Value;
            Vector3 angle = plugin.KeepsakeAngles[i].Value;
            float size = plugin.KeepsakeSizes[i].Value;
            t.localScale = Vector3.one * size;
            float u = Spots[i].x + offset.x;
            float v = Spots[i].y + offset.y;
            // Adds 12° of pitch for index 2 and 5° for index 4 on top of the configured angle.
            Quaternion rot = Quaternion.Euler(angle.x + (i == 0 ? 0f : i == 2 ? 12f : i == 4 ? 5f : 0f),
                angle.y, Tilts[i] + angle.z);
            if (i == 0)
            {
                // Takes central differences 0.02 each side of the spot to estimate the surface
                // slope. The mount then faces the resulting normal, and the configured angles are
                // applied after that.
                float du = (RearSurface(plugin.Asset.Meshes, u + .02f, v) -
                    RearSurface(plugin.Asset.Meshes, u - .02f, v)) / .04f;
                float dv = (RearSurface(plugin.Asset.Meshes, u, v + .02f) -
                    RearSurface(plugin.Asset.Meshes, u, v - .02f)) / .04f;
                Vector3 normal = new(-du, -dv, 1f);
                rot = Quaternion.LookRotation(normal.normalized, Vector3.up) *
                    Quaternion.Euler(angle);
            }
            // The starting depth is the surface under the spot, pulled in by 0.018 for hanging
            // mounts and by 0.009 for others.
            float surface = RearSurface(plugin.Asset.Meshes, u, v) -
                (i >= 2 && i <= 4 ? .018f : .009f);
            ApprovedKeepsakeModel approved = plugin.Keepsakes.Approved.Models[i];
            if (approved != null && i is < 2 or > 4)
            {
                foreach (Vector3 seatSample in approved.SeatPoints)
                {
                    Vector3 seated = rot * (seatSample * size);
                    // Each seat point, rotated and scaled, limits z to the surface under it minus
                    // its own z and 0.003; the smallest limit satisfies every seat point.
                    surface = Mathf.Min(surface,
                        RearSurface(plugin.Asset.Meshes, u + seated.x, v + seated.y)
                        - seated.z - .003f);
                }
            }
            if (i is >= 2 and <= 4)
            {
                List<Vector3> shell = [];
                if (i == 4)
                    foreach (ApprovedKeepsakePart part in approved.Parts)
                        shell.AddRange(part.Mesh.vertices);
                else
                    shell.AddRange((i == 2 ? plugin.Bonemass.Body
                        : plugin.Keepsakes.Meshes[i]).vertices);
                float top = float.NegativeInfinity;
                foreach (Vector3 vertex in shell) top = Mathf.Max(top, vertex.y);
                // For hanging mounts, the depth is recomputed only from vertices within 0.006 of
                // the highest one. If the top is at y 0.05, vertices with y of 0.044 or more are
                // used, each with a 0.0008 allowance.
                surface = float.PositiveInfinity;
                foreach (Vector3 sample in shell)
                {
                    if (sample.y < top - .006f) continue;
                    Vector3 oriented = rot * (sample * size);
                    surface = Mathf.Min(surface, RearSurface(plugin.Asset.Meshes,
                        u + oriented.x, v + oriented.y) - oriented.z + .0008f);
                }
            }
            // The configured z offset is applied after the surface fit, so it moves the mount off
            // the fitted depth.
            t.position = frame.TransformPoint(new Vector3(u, v, surface + offset.z));
            t.rotation = frame.rotation * rot;
            rests[i] = t.localRotation;
            lastOffsets[i] = offset; lastAngles[i] = angle; lastSizes[i] = size;
            // Clears any motion state so a re-seated mount does not carry its old swing.
            motions[i].Reset();
            hangingPhysics[i]?.Reset();
        }

        /// <summary>
        /// Returns the smallest z at which the vertical line through (x, y) meets a triangle of the
        /// leather, strap, flap or bedroll meshes, or -0.14 if none is hit.
        /// </summary>
        internal static float RearSurface(List<Mesh> meshes, float x, float y)
        {
            // Querying Mesh.vertices copies the whole mesh on every call.
            if (!ReferenceEquals(cachedMeshes, meshes))
            {
                cachedSurface.Clear();
                cachedMeshes = meshes;
                foreach (Mesh mesh in meshes)
                    if (mesh.name.IndexOf("Leather", StringComparison.OrdinalIgnoreCase) >= 0
                        || mesh.name.IndexOf("Strap", StringComparison.OrdinalIgnoreCase) >= 0
                        || mesh.name.IndexOf("Flap", StringComparison.OrdinalIgnoreCase) >= 0
                        || mesh.name.IndexOf("Bedroll", StringComparison.OrdinalIgnoreCase) >= 0)
                        cachedSurface.Add(new SurfaceMesh
                        {
                            Vertices = mesh.vertices,
                            Triangles = mesh.triangles
                        });
            }
            float best = float.PositiveInfinity;
            foreach (SurfaceMesh mesh in cachedSurface)
            {
                Vector3[] vertices = mesh.Vertices;
                int[] triangles = mesh.Triangles;
                for (int i = 0; i < triangles.Length; i += 3)
                {
                    Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]],
                        c = vertices[triangles[i + 2]];
                    // Computes barycentric weights in the xy plane, skipping triangles that are
                    // flat in that projection. For triangle (0,0,1), (1,0,2), (0,1,3) at (0.25,
                    // 0.25), the weights are 0.5, 0.25 and 0.25, giving z 1.75.
                    float d = (b.y - c.y) * (a.x - c.x) + (c.x - b.x) * (a.y - c.y);
                    if (Mathf.Abs(d) < 1e-9f) continue;
                    float aw = ((b.y - c.y) * (x - c.x) + (c.x - b.x) * (y - c.y)) / d;
                    float bw = ((c.y - a.y) * (x - c.x) + (a.x - c.x) * (y - c.y)) / d;
                    float cw = 1 - aw - bw;
                    if (aw < 0 || bw < 0 || cw < 0) continue;
                    best = Mathf.Min(best, aw * a.z + bw * b.z + cw * c.z);
                }
            }
            return float.IsPositiveInfinity(best) ? -.14f : best;
        }

        internal void Tick(BackpackPlugin plugin, float dt, float sprint, float sprintBlend)
        {
            // Visibility runs on real time every 0.5 s and toggles objects only when the mask
            // changes.
            if (Time.realtimeSinceStartup >= nextCheck)
            {
                nextCheck = Time.realtimeSinceStartup + .5f;
                int mask = plugin.BossKeepsakes.Value ? BossProgress.MaskFor(player) : 0;
                for (int i = 0; i < 7; i++)
                    if (!plugin.ShowKeepsake[i].Value) mask &= ~(1 << i);
                if (mask != lastMask)
                {
                    for (int i = 0; i < 7; i++)
                        mounts[i].gameObject.SetActive((mask & (1 << i)) != 0);
                    lastMask = mask;
                }
            }
            // Position and facing baselines update before the dt check, so a zero-dt frame still
            // consumes its movement.
            Vector3 movement = player.transform.position - lastPosition;
            lastPosition = player.transform.position;
            float facingRate = Vector3.SignedAngle(lastForward, player.transform.forward,
                player.transform.up);
            lastForward = player.transform.forward;
            if (dt <= 0) return;
            plugin.Bonemass.UpdateOpacity(plugin.GlassOpacity.Value, plugin.LiquidOpacity.Value);
            for (int i = 0; i < 7; i++)
                if (plugin.KeepsakeOffsets[i].Value != lastOffsets[i] ||
                    plugin.KeepsakeAngles[i].Value != lastAngles[i] ||
                    plugin.KeepsakeSizes[i].Value != lastSizes[i])
                    Place(i, plugin);
            // A frame longer than 0.25 s or a jump of more than 3 units snaps every mount back to
            // rest and zeroes the phase and the liquid.
            if (dt > .25f || movement.sqrMagnitude > 3f * 3f)
            {
                for (int i = 0; i < 7; i++)
                {
                    motions[i].Reset();
                    hangingPhysics[i]?.Reset();
                    mounts[i].localRotation = rests[i];
                }
                phase = 0;
                liquid.Reset();
                return;
            }
            // Intended distance/time owns the cadence.
            float flat = Vector3.ProjectOnPlane(movement, player.transform.up).magnitude;
            // While sprint-blended, the cadence uses distance as if travelled at 4.2 units/s at
            // most. At 8 units/s with blend 1, the factor is 0.525.
            float cadence = flat *
                Mathf.Lerp(1f, Mathf.Min(1f, 4.2f / Mathf.Max(flat / dt, .01f)), sprintBlend);
            // Advances 5 radians per unit of flat distance and wraps at 40π to keep the value
            // bounded.
            phase = (phase + cadence * 5f) % (Math.PI * 40);
            // Movement scales from 0 at 0.1 units/s to full at 3.1 units/s; 1.6 units/s gives 0.5.
            float moving = Mathf.Clamp01((flat / dt - .1f) / 3f);
            for (int i = 0; i < 7; i++)
            {
                bool hanging = i is >= 2 and <= 4;
                // With gravity charms on, mounts 2 to 4 are driven only by HangingCharm and skip
                // the scripted pose.
                if (hanging && plugin.GravityCharms.Value)
                {
                    hangingPhysics[i].Tick(dt, plugin.CharmSway.Value);
                    continue;
                }
                float sway = hanging ? plugin.HangingSway.Value : plugin.BroochSway.Value;
                float walking = hanging ? plugin.WalkingHangingSway.Value
                    : plugin.WalkingBroochSway.Value;
                // The turn rate is in degrees per second, and the sway setting is passed in the
                // sprinting slot.
                KeepsakePose p = motions[i].Step(phase, moving, facingRate / dt,
                    walking, sway, sprintBlend, plugin.CharmSway.Value, dt, i, hanging);
                mounts[i].localRotation = rests[i] *
                    Quaternion.AngleAxis((float)p.Roll, Vector3.forward) *
                    Quaternion.AngleAxis((float)p.Pitch, Vector3.right) *
                    Quaternion.AngleAxis((float)p.Yaw, Vector3.up);
            }
            float velocity = flat / dt;
            // The liquid's intensity factor is at least 1 and rises by up to 0.35 between 4 and 7
            // units/s; 5.5 units/s gives 1.175. Sloshing runs only while mount 2 is visible.
            liquid.Tick(movement / dt, dt, Mathf.Clamp01(velocity / 5f), phase,
                Mathf.Max(sprint, 1f + Mathf.Clamp01((velocity - 4f) / 3f) * .35f),
                plugin.LiquidSlosh.Value && mounts[2].gameObject.activeSelf);
        }

        internal void Dispose() { liquid.Dispose(); }
    }
}
