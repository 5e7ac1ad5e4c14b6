/*
 * Turns a copy of a given material into an opaque, matte surface for a named item. Create clones
 * the source so the original stays unchanged. It forces opaque queue, blend and depth-write
 * settings, strips metallic, emission, normal and parallax maps along with their keywords, and
 * sets fixed gloss and metallic values.
 */
using BepInEx.Bootstrap;
using HarmonyLib;
using UnityEngine;

namespace OctoPack
{
internal static class PackSurface
    {
        internal static Material Create(Material source, string name)
        {
            Material material = new Material(source);
            material.name = "OctoPack_" + name;
            // Queue 2000 is Unity's geometry queue, where opaque objects draw.
            material.renderQueue = 2000;
            material.SetOverrideTag("RenderType", "Opaque");
            material.DisableKeyword("_ALPHABLEND_ON");
            material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
            material.DisableKeyword("_ALPHATEST_ON");
            // Each setting is guarded by HasProperty, so the same steps work on shaders that
            // expose only some of these properties.
            if (material.HasProperty("_Mode")) material.SetFloat("_Mode", 0f);
            if (material.HasProperty("_SrcBlend")) material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
            if (material.HasProperty("_DstBlend")) material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
            if (material.HasProperty("_ZWrite")) material.SetInt("_ZWrite", 1);
            foreach (string textureProperty in new[] { "_MetallicGlossMap", "_MetalGlossMap", "_MetalTex", "_EmissionMap", "_BumpMap", "_NormalMap", "_BumpTex" })
                if (material.HasProperty(textureProperty)) material.SetTexture(textureProperty, null);
            material.DisableKeyword("_VALUENOISEVERTEX_ON");
            material.DisableKeyword("_PARALLAXMAP");
            if (material.HasProperty("_ParallaxMap")) material.SetTexture("_ParallaxMap", null);
            material.DisableKeyword("_NORMALMAP");
            material.DisableKeyword("_METALLICGLOSSMAP");
            material.DisableKeyword("_EMISSION");
            if (material.HasProperty("_EmissionColor")) material.SetColor("_EmissionColor", Color.black);
            if (material.HasProperty("_Glossiness")) material.SetFloat("_Glossiness", 0.14f);
            // Only the name Iron gets a metallic value of 0.65; every other name gets 0.
            if (material.HasProperty("_Metallic")) material.SetFloat("_Metallic", (name == "Iron" ? 0.65f : 0f));
            return material;
        }
    }

}
