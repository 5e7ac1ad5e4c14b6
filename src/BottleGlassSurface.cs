namespace OctoPack;

using UnityEngine;

/// <summary>
/// Finishes the bottle's glass as a clear, glossy surface. The render queue, blend and colour
/// alpha stay with BonemassAsset, which sets them and keeps the alpha current in UpdateOpacity.
/// </summary>
internal static class BottleGlassSurface
{
    internal static void Configure(Material glass)
    {
        if (!glass) return;
        // Clear glass has no emission; its look comes from reflections and a faint neutral
        // specular.
        if (glass.HasProperty("_Glossiness")) glass.SetFloat("_Glossiness", .94f);
        if (glass.HasProperty("_Smoothness")) glass.SetFloat("_Smoothness", .94f);
        if (glass.HasProperty("_GlossMapScale")) glass.SetFloat("_GlossMapScale", 1f);
        if (glass.HasProperty("_SmoothnessTextureChannel")) glass.SetFloat("_SmoothnessTextureChannel", 0f);
        if (glass.HasProperty("_SpecColor")) glass.SetColor("_SpecColor", new Color(.2f, .21f, .21f, 1f));
        if (glass.HasProperty("_EmissionColor")) glass.SetColor("_EmissionColor", Color.black);
        if (glass.HasProperty("_SpecularHighlights")) glass.SetFloat("_SpecularHighlights", 1f);
        if (glass.HasProperty("_GlossyReflections")) glass.SetFloat("_GlossyReflections", 1f);
        // Only front faces are drawn, so the far side of the glass is not blended over the
        // liquid a second time.
        if (glass.HasProperty("_Cull")) glass.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Back);
        foreach (string keyword in new[] { "_EMISSION", "_NORMALMAP", "_METALLICGLOSSMAP", "_SPECGLOSSMAP", "_SPECULARHIGHLIGHTS_OFF", "_GLOSSYREFLECTIONS_OFF" })
            glass.DisableKeyword(keyword);
    }
}
