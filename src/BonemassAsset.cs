/*
 * Builds the bottle model's render data from an embedded binary resource. Load checks a fixed
 * header and version, then reads scale, angle and pivot. It turns a 32×32 RGBA palette into a
 * texture on a copy of the caller's material and reads three unindexed meshes in a fixed order,
 * rejecting any trailing bytes. It then creates separate transparent glass and liquid materials
 * and seeds their colours through UpdateOpacity, which later calls use to push new opacities while
 * skipping unchanged ones.
 */
using System.IO;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace OctoPack {
    internal sealed class BonemassAsset {
        internal Mesh Body, Glass, Bone;
        internal Material Material, GlassMaterial, LiquidMaterial;
        internal float Scale, Angle;
        internal Vector3 Pivot;
        /// <summary>
        /// Starting at -1 makes the first UpdateOpacity call, made at the end of Load, write both
        /// colours and prime the cache.
        /// </summary>
        float lastGlassOpacity = -1f, lastLiquidOpacity = -1f;
        internal static BonemassAsset Load(Material source) {
            var a = new BonemassAsset();
            using (var s = Assembly.GetExecutingAssembly().GetManifestResourceStream("OctoPack.Bonemass") ?? throw new FileNotFoundException("Missing Bonemass bottle"))
            using (var r = new BinaryReader(s)) {
                if (r.ReadInt32() != 0x424F4E45 || r.ReadInt32() != 2) throw new System.IO.InvalidDataException("Invalid bottle model");
                a.Scale = r.ReadSingle();
                a.Angle = r.ReadSingle();
                a.Pivot = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
                // Scale must lie in (0, 0.1]: 0.05 passes, while 0 or 0.2 aborts the load.
                if (a.Scale <= 0f || a.Scale > .1f) throw new System.IO.InvalidDataException("Invalid bottle scale");
                var palette = r.ReadBytes(32 * 32 * 4);
                // ReadBytes returns a shorter array at end of stream instead of throwing, so a
                // truncated palette of fewer than 4096 bytes is caught here.
                if (palette.Length != 32 * 32 * 4) throw new EndOfStreamException();
                var tex = new Texture2D(32, 32, TextureFormat.RGBA32, false);
                tex.name = "OctoPack_BottlePalette"; tex.filterMode = FilterMode.Point; tex.wrapMode = TextureWrapMode.Clamp;
                // Point filtering keeps each texel unblended with its neighbours. Apply(false,
                // true) builds no mipmaps and drops the CPU copy, so the texture cannot be read
                // back or edited afterwards.
                tex.LoadRawTextureData(palette); tex.Apply(false, true);
                a.Material = new Material(source) { name = "OctoPack_BottleLeatherBoneCork" };
                a.Material.SetTexture("_MainTex", tex);
                SurfaceDetail.Bind(a.Material, "Bone", false, true);
                a.Body = ReadMesh(r, "OctoPack_BottleLeatherCork");
                a.Glass = ReadMesh(r, "OctoPack_BottleGlass");
                a.Bone = ReadMesh(r, "OctoPack_FloatingBone");
                if (s.Position != s.Length) throw new System.IO.InvalidDataException("Unexpected bottle data");
            }
            // Shader.Find returns null for unknown names, so ?? walks the fallback list. The
            // liquid keeps this first match even when the loop below switches the glass to a
            // supported Standard variant, with the specular one preferred.
            var glassShader = Shader.Find("Standard") ?? Shader.Find("Standard (Specular setup)") ?? Shader.Find("Legacy Shaders/Transparent/Diffuse") ?? Shader.Find("Sprites/Default");
            var liquidShader = glassShader;
            if (!glassShader) throw new System.InvalidOperationException("No loaded transparent glass shader found");
            foreach (var requested in new[] {"Standard (Specular setup)", "Standard"}) {
                var shader = Shader.Find(requested); if (shader && shader.isSupported) { glassShader = shader; break; }
            }
            // Glass uses render queue 3000 and liquid 2990; the lower queue draws first, so the
            // liquid is drawn before the glass around it.
            a.GlassMaterial = Transparent(glassShader, new Color(.92f, .97f, .96f, BackpackPlugin.Instance.GlassOpacity.Value), 3000, null, "OctoPack_BottleGlass");
            a.LiquidMaterial = Transparent(liquidShader, new Color(1f, 1f, 1f, BackpackPlugin.Instance.LiquidOpacity.Value), 2990, a.Material.mainTexture, "OctoPack_GreenLiquid");
            BottleGlassSurface.Configure(a.GlassMaterial);
            a.UpdateOpacity(BackpackPlugin.Instance.GlassOpacity.Value, BackpackPlugin.Instance.LiquidOpacity.Value);
            BackpackPlugin.Instance.LogBottleShader(glassShader.name + "; liquid=" + liquidShader.name);
            return a;
        }
        internal void UpdateOpacity(float glass, float liquid) {
            if (glass != lastGlassOpacity) { GlassMaterial.SetColor("_Color", new Color(.92f, .97f, .96f, glass)); lastGlassOpacity = glass; }
            if (liquid != lastLiquidOpacity) { LiquidMaterial.SetColor("_Color", new Color(1f, 1f, 1f, liquid)); lastLiquidOpacity = liquid; }
        }
        static Material Transparent(Shader shader, Color tint, int queue, Texture texture, string name) {
            var m = new Material(shader) { name = name };
            m.SetColor("_Color", tint);
            if (texture) m.SetTexture("_MainTex", texture);
            // Each property is set only if the shader has it, so the same setup also runs on the
            // Legacy or Sprites fallbacks. ZWrite 0 keeps these surfaces out of the depth buffer
            // so they don't hide each other.
            if (m.HasProperty("_Mode")) m.SetFloat("_Mode", 2f);
            if (m.HasProperty("_SrcBlend")) m.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
            if (m.HasProperty("_DstBlend")) m.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            if (m.HasProperty("_ZWrite")) m.SetInt("_ZWrite", 0);
            if (m.HasProperty("_Glossiness")) m.SetFloat("_Glossiness", .88f);
            if (m.HasProperty("_Metallic")) m.SetFloat("_Metallic", 0f);
            m.DisableKeyword("_ALPHATEST_ON"); m.DisableKeyword("_ALPHAPREMULTIPLY_ON"); m.EnableKeyword("_ALPHABLEND_ON");
            m.SetOverrideTag("RenderType", "Transparent"); m.renderQueue = queue;
            return m;
        }
        static Mesh ReadMesh(BinaryReader r, string name) {
            int vCount = r.ReadInt32();
            // The mesh is a plain triangle list with three vertices per triangle, each vertex 32
            // bytes of position, normal and UV, capped at 120000 vertices.
            if (vCount < 3 || vCount > 120000 || vCount % 3 != 0) throw new System.IO.InvalidDataException("Invalid bottle vertices");
            var v = new Vector3[vCount]; var n = new Vector3[vCount]; var uv = new Vector2[vCount]; var color = new Color32[vCount]; var tri = new int[vCount];
            for (int i = 0; i < vCount; i++) {
                v[i] = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
                n[i] = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
                uv[i] = new Vector2(r.ReadSingle(), r.ReadSingle());
                color[i] = new Color32(255, 255, 255, 255); tri[i] = i;
            }
            var m = new Mesh { name = name };
            // 16-bit indices stop at 65535, so a 70000-vertex mesh switches to 32-bit indices;
            // this must happen before triangles is assigned.
            if (vCount > 65535) m.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
            m.vertices = v; m.normals = n; m.uv = uv; m.colors32 = color; m.triangles = tri; m.RecalculateTangents(); m.RecalculateBounds();
            return m;
        }
    }
}
