namespace OctoPack;

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The liquid inside the Bonemass bottle and the bone floating in it. The liquid is an owned mesh
/// filling LiquidCavity from its bottom up to the surface plane of LiquidMotion, which tilts
/// against the bottle's acceleration and the walking cadence. Cavity units map into the mount as
/// Pivot + AngleAxis(Angle, right) * (point * Scale).
/// </summary>
internal sealed class BonemassLiquid
{
    const int Segments = 20;
    const float Gravity = 9.81f;
    readonly LiquidMotion motion = new();
    readonly BonemassAsset asset;
    readonly List<Renderer> renderers;
    readonly Quaternion cavity;
    readonly GameObject liquidObject, boneObject;
    readonly Transform liquid, bone;
    readonly Mesh mesh;
    readonly Renderer liquidRenderer, boneRenderer;
    // Per vertex: its cavity x and z, whether it lies on the surface plane or on the bottom, and
    // the outward wall normal (zero for the caps).
    readonly float[] cavityX, cavityZ;
    readonly bool[] surface;
    readonly Vector3[] wallNormals, vertices, normals;
    readonly Vector3 boneCenter, boneCavity;
    readonly double boneRest;
    Vector3 lastVelocity;
    bool hasVelocity;
    double appliedX = double.NaN, appliedZ = double.NaN;

    internal BonemassLiquid(Transform mount, BonemassAsset asset, List<Renderer> renderers, int layer)
    {
        this.asset = asset;
        this.renderers = renderers;
        cavity = Quaternion.AngleAxis(asset.Angle, Vector3.right);
        var positions = new List<Vector3>();
        var uv = new List<Vector2>();
        var top = new List<bool>();
        for (int k = 0; k < Segments; k++)
        {
            double a0 = k * Math.PI * 2 / Segments, a1 = (k + 1) * Math.PI * 2 / Segments;
            var r0 = new Vector2((float)LiquidCavity.X(a0), (float)LiquidCavity.Z(a0));
            var r1 = new Vector2((float)LiquidCavity.X(a1), (float)LiquidCavity.Z(a1));
            // Clockwise seen from outside: the surface faces up, the bottom down, the walls out.
            Triangle(positions, uv, top, 1f, (Vector2.zero, true), (r1, true), (r0, true));
            Triangle(positions, uv, top, 0f, (Vector2.zero, false), (r0, false), (r1, false));
            Triangle(positions, uv, top, 2f / 3f, (r0, true), (r1, true), (r0, false));
            Triangle(positions, uv, top, 1f / 3f, (r1, true), (r1, false), (r0, false));
        }
        int count = positions.Count;
        cavityX = new float[count]; cavityZ = new float[count]; surface = top.ToArray();
        wallNormals = new Vector3[count]; vertices = new Vector3[count]; normals = new Vector3[count];
        var triangles = new int[count];
        var colours = new Color32[count];
        for (int i = 0; i < count; i++)
        {
            cavityX[i] = positions[i].x; cavityZ[i] = positions[i].z; triangles[i] = i;
            colours[i] = new Color32(255, 255, 255, 255);
        }
        // A wall triangle has both a surface and a bottom vertex; its vertices take the outward
        // normal of the ellipse at their own angle, so the side shades smoothly.
        for (int i = 0; i < count; i += 3)
        {
            bool wall = surface[i] != surface[i + 1] || surface[i] != surface[i + 2];
            for (int j = i; j < i + 3; j++)
                wallNormals[j] = wall ? new Vector3(cavityX[j] / (float)(LiquidCavity.RadiusX * LiquidCavity.RadiusX), 0f,
                    cavityZ[j] / (float)(LiquidCavity.RadiusZ * LiquidCavity.RadiusZ)).normalized : Vector3.zero;
        }
        mesh = new Mesh { name = "OctoPack_BonemassLiquid" };
        Shape();
        mesh.vertices = vertices; mesh.normals = normals; mesh.uv = uv.ToArray();
        mesh.colors32 = colours; mesh.triangles = triangles; mesh.RecalculateBounds();
        appliedX = motion.X; appliedZ = motion.Z;

        liquidObject = new GameObject("OctoPack_BonemassLiquid") { layer = layer };
        liquid = liquidObject.transform;
        liquid.SetParent(mount, false);
        liquidObject.AddComponent<MeshFilter>().sharedMesh = mesh;
        var lr = liquidObject.AddComponent<MeshRenderer>();
        lr.sharedMaterial = asset.LiquidMaterial;
        liquidRenderer = lr;
        renderers.Add(lr);

        boneObject = new GameObject("OctoPack_FloatingBone") { layer = layer };
        bone = boneObject.transform;
        bone.SetParent(liquid, false);
        boneObject.AddComponent<MeshFilter>().sharedMesh = asset.Bone;
        var br = boneObject.AddComponent<MeshRenderer>();
        br.sharedMaterial = asset.Material;
        boneRenderer = br;
        renderers.Add(br);
        // The bone turns about the middle of its own mesh and rides the surface height under
        // that middle.
        boneCenter = asset.Bone.bounds.center;
        boneCavity = Quaternion.Inverse(cavity) * (boneCenter - asset.Pivot) / asset.Scale;
        boneRest = motion.Height(boneCavity.x, boneCavity.z);
    }

    static void Triangle(List<Vector3> positions, List<Vector2> uv, List<bool> top, float fraction,
        (Vector2 p, bool top) a, (Vector2 p, bool top) b, (Vector2 p, bool top) c)
    {
        // One palette cell per triangle, picked at its centre, gives the banded voxel colouring.
        Vector2 centre = (a.p + b.p + c.p) / 3f;
        int index = LiquidCavity.Color(centre.x, centre.y, fraction);
        var cell = new Vector2((index % 32 + .5f) / 32f, (index / 32 + .5f) / 32f);
        foreach (var corner in new[] { a, b, c })
        {
            positions.Add(new Vector3(corner.p.x, 0f, corner.p.y));
            uv.Add(cell);
            top.Add(corner.top);
        }
    }

    Vector3 Local(double x, double y, double z)
        => asset.Pivot + cavity * (new Vector3((float)x, (float)y, (float)z) * asset.Scale);

    /// <summary>
    /// Lays the vertices on the current surface plane; the surface normal is (-X, 1, -Z) of the
    /// plane y = -55 + X x + Z z.
    /// </summary>
    void Shape()
    {
        Vector3 up = cavity * new Vector3((float)-motion.X, 1f, (float)-motion.Z).normalized;
        Vector3 down = cavity * Vector3.down;
        for (int i = 0; i < vertices.Length; i++)
        {
            double y = surface[i] ? motion.Height(cavityX[i], cavityZ[i]) : LiquidCavity.Bottom;
            vertices[i] = Local(cavityX[i], y, cavityZ[i]);
            normals[i] = wallNormals[i] != Vector3.zero ? cavity * wallNormals[i] : surface[i] ? up : down;
        }
    }

    void Apply()
    {
        if (motion.X == appliedX && motion.Z == appliedZ) return;
        appliedX = motion.X; appliedZ = motion.Z;
        Shape();
        mesh.vertices = vertices; mesh.normals = normals; mesh.RecalculateBounds();
        // The bone tilts with the surface about its own middle and follows the surface height.
        Quaternion tilt = cavity * Quaternion.FromToRotation(Vector3.up,
            new Vector3((float)-motion.X, 1f, (float)-motion.Z)) * Quaternion.Inverse(cavity);
        float rise = (float)(motion.Height(boneCavity.x, boneCavity.z) - boneRest) * asset.Scale;
        bone.localRotation = tilt;
        bone.localPosition = boneCenter + cavity * new Vector3(0f, rise, 0f) - tilt * boneCenter;
    }

    /// <summary>
    /// Steps the surface. velocity is the bottle's world velocity; speed (0..1), phase and sprint
    /// add the walking cadence. With slosh off the surface eases back flat and then stops.
    /// </summary>
    internal void Tick(Vector3 velocity, float dt, float speed, double phase, float sprint, bool slosh)
    {
        if (!liquid || dt <= 0) return;
        if (!slosh)
        {
            hasVelocity = false;
            if (motion.X == 0 && motion.Z == 0) return;
            motion.Step(0, 0, dt);
            // Both axes near level in the same frame: the surface is flat, so it is stopped there.
            if (Math.Abs(motion.X) < 1e-4 && Math.Abs(motion.Z) < 1e-4) motion.Reset();
            Apply();
            return;
        }
        if (!hasVelocity) { lastVelocity = velocity; hasVelocity = true; }
        Vector3 acceleration = (velocity - lastVelocity) / dt;
        lastVelocity = velocity;
        // The liquid lags behind the bottle: accelerating along +x raises it at -x, a slope of
        // a/g against the effective gravity.
        Vector3 a = Quaternion.Inverse(liquid.rotation * cavity) * acceleration;
        float g = Mathf.Max(2f, Gravity + a.y);
        double walk = Mathf.Clamp01(speed) * Math.Max(1f, sprint);
        double targetX = -a.x / g + walk * .045 * Math.Sin(phase * .5);
        double targetZ = -a.z / g + walk * .03 * Math.Sin(phase);
        motion.Step(targetX, targetZ, dt);
        Apply();
    }

    internal void Reset()
    {
        motion.Reset();
        hasVelocity = false;
        Apply();
    }

    /// <summary>
    /// Destroys only what was built here: the liquid object (the bone object is its child) and
    /// the liquid mesh. The bone mesh and the materials belong to the asset.
    /// </summary>
    internal void Dispose()
    {
        renderers.Remove(liquidRenderer);
        renderers.Remove(boneRenderer);
        if (liquidObject) UnityEngine.Object.Destroy(liquidObject);
        if (mesh) UnityEngine.Object.Destroy(mesh);
    }
}
