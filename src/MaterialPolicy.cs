using System;

namespace OctoPack
{
    /// <summary>
    /// Treat ordinary opaque Standard/world shaders below the transparent queue
    /// as wear candidates; keep trees/vegetation and transparent render types out.
    /// </summary>
    public static class MaterialPolicy
    {
        public static bool IsSolid(string shader, int queue, string renderType)
        {
            // Queue 2500 and above is the transparent range, so those are refused whatever the
            // shader.
            if (string.IsNullOrEmpty(shader) || queue >= 2500) return false;
            if ((renderType ?? "").IndexOf("transparent", StringComparison.OrdinalIgnoreCase) >= 0)
                return false;
            // Only exact shader names match, ignoring case; variants and vegetation shaders are
            // refused.
            foreach (string allowed in new[] { "Custom/Piece", "Valheim/Piece",
                "Valheim/Standard", "Standard", "Standard (Specular setup)" })
                if (string.Equals(shader, allowed, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }
    }
}
