/*
 * Generates tileable tangent-space normal maps from per-profile height functions and swaps them
 * into the `_BumpMap` slot of registered materials, driven by config toggles and strengths.
 * SurfaceDetail binds the config entries and hands SurfaceNormals.Register two lambdas that read
 * them. Register records the material's native bump map, scale and offset and applies at once.
 * Tick, when called, does work at most every quarter second: it re-applies entries whose toggle or
 * strength changed and drops entries whose material is gone. Generated textures are cached by
 * profile name, so materials with one profile share one texture.
 */
using BepInEx.Configuration;
using UnityEngine;

namespace OctoPack
{
    public static class SurfaceNormals
    {
        /// <summary>
        /// Cache of generated maps keyed by profile; Apply also searches its values to tell
        /// generated textures from a material's own map.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string,Texture2D> maps =
            new System.Collections.Generic.Dictionary<string,Texture2D>();
        /// <summary>
        /// Materials are held through weak references, and Tick removes an entry once its target is
        /// null or a destroyed Unity object.
        /// </summary>
        static readonly System.Collections.Generic.List<Entry> entries =
            new System.Collections.Generic.List<Entry>();
        static float nextTick;
        const double Tau = 2.0 * System.Math.PI;

        /// <summary>
        /// Null or destroyed materials and shaders without `_BumpMap` are ignored. A material
        /// already registered keeps its first profile and callbacks, found by a linear scan.
        /// </summary>
        public static void Register(Material material, string profile,
            System.Func<bool> enabled, System.Func<float> strength)
        {
            if (!material || !material.HasProperty("_BumpMap")) { return; }
            foreach (var entry in entries)
            {
                if (entry.Material.Target == material) { return; }
            }

            // Native state is captured before Apply touches the material, so disabling can put it
            // back.
            var record = new Entry {
                Material = new System.WeakReference(material), Profile = profile,
                Enabled = enabled, Strength = strength,
                Native = material.GetTexture("_BumpMap"),
                NativeScale = material.GetTextureScale("_BumpMap"),
                NativeOffset = material.GetTextureOffset("_BumpMap")
            };
            entries.Add(record);
            Apply(record);
        }

        static void Apply(Entry e)
        {
            var material = e.Material.Target as Material;
            if (!material) { return; }
            bool enabled = e.Enabled();
            // The clamp matches the 0 to 1.5 range declared for the strength config entries.
            float strength = Mathf.Clamp(e.Strength(), 0f, 1.5f);
            // Re-applies only when the toggle or the clamped strength changed, so the
            // quarter-second Tick does not rewrite material state every time; LastStrength starts
            // as NaN, but the Applied flag is what forces the first pass.
            if (e.Applied && enabled == e.LastEnabled &&
                Mathf.Abs(strength - e.LastStrength) < 0.00001f) { return; }
            e.Applied = true; e.LastEnabled = enabled; e.LastStrength = strength;

            // Turning off restores the native map, scale and offset captured at registration; a
            // generated map that came with a cloned material is not its own and is cleared.
            if (!enabled || strength <= 0f)
            {
                var own = e.Native && !maps.ContainsValue(e.Native as Texture2D);
                if (own) material.EnableKeyword("_NORMALMAP"); else material.DisableKeyword("_NORMALMAP");
                material.SetTexture("_BumpMap", own ? e.Native : null);
                material.SetTextureScale("_BumpMap", e.NativeScale);
                material.SetTextureOffset("_BumpMap", e.NativeOffset);
                return;
            }

            // "Native" uses the material's own map only when one exists. Without one it falls back
            // to the generated Stone map, with unit scale and zero offset so one tile spans UV 0
            // to 1.
            var native = e.Profile == "Native" && e.Native;
            material.SetTexture("_BumpMap", native ? e.Native : Get(e.Profile == "Native" ? "Stone" : e.Profile));
            material.SetTextureScale("_BumpMap", native ? e.NativeScale : Vector2.one);
            material.SetTextureOffset("_BumpMap", native ? e.NativeOffset : Vector2.zero);
            // Strength reaches the shader only through `_BumpScale`. Shaders without it still get
            // the map and keyword at full effect.
            if (material.HasProperty("_BumpScale")) { material.SetFloat("_BumpScale", strength); }
            material.EnableKeyword("_NORMALMAP");
        }

        internal static void Tick()
        {
            if (Time.realtimeSinceStartup < nextTick) { return; }
            nextTick = Time.realtimeSinceStartup + 0.25f;
            // Walking backwards lets RemoveAt drop an entry without skipping the next one.
            for (int i = entries.Count - 1; i >= 0; i--)
            {
                if (!(entries[i].Material.Target as Material)) { entries.RemoveAt(i); continue; }
                Apply(entries[i]);
            }
        }

        private sealed class Entry {
            internal System.WeakReference Material; internal string Profile;
            internal System.Func<bool> Enabled; internal System.Func<float> Strength;
            internal Texture Native;
            internal Vector2 NativeScale;
            internal Vector2 NativeOffset;
            internal bool Applied, LastEnabled; internal float LastStrength = float.NaN;
        }

        /// <summary>
        /// Every term uses whole-number multiples of Tau in u and v, so each height field repeats
        /// with period 1 and tiles under Repeat wrapping. Unknown profile names fall through to the
        /// last formula.
        /// </summary>
        internal static double Height(string profile, double u, double v)
        {
            double x = Tau * u, y = Tau * v;
            double noise = 0.35 * System.Math.Sin(13.0 * x + 7.0 * y + 0.8) +
                0.22 * System.Math.Sin(19.0 * x - 11.0 * y + 1.3) +
                0.13 * System.Math.Cos(31.0 * x + 23.0 * y + 0.3);
            if (profile == "Cloth") return Knit(u, v);
            if (profile == "Leather") return Leather(u, v);
            if (profile == "Metal") return 0.2 * System.Math.Sin(7.0 * x + 3.0 * y) * System.Math.Cos(4.0 * x - 8.0 * y) + 0.04 * noise;
            if (profile == "Wood") return 0.12 * System.Math.Sin(5.0 * x + 0.35 * System.Math.Sin(2.0 * y)) + 0.035 * System.Math.Sin(21.0 * x + System.Math.Sin(3.0 * y));
            if (profile == "Bone") return 0.045 * System.Math.Sin(9.0 * x + 0.3 * System.Math.Sin(3.0 * y)) + 0.035 * noise;
            if (profile == "Stone") return 0.1 * System.Math.Sin(6.0 * x + 5.0 * y) + 0.075 * System.Math.Cos(9.0 * x - 8.0 * y) + 0.05 * noise;
            return 0.16 * noise + 0.055 * System.Math.Sin(6.0 * x + System.Math.Sin(5.0 * y));
        }

        /// <summary>
        /// Non-negative modulo: Wrap(-1, 12) gives 11, where -1 % 12 would give -1.
        /// </summary>
        static int Wrap(int value, int period) { int r = value % period; return r < 0 ? r + period : r; }
        /// <summary>
        /// Integer hash of lattice coordinates and seed. Overflow wraps under unchecked, and
        /// dividing the final unsigned value by uint.MaxValue maps it into 0..1 inclusive.
        /// </summary>
        static double Random(int x, int y, int seed)
        {
            unchecked
            {
                int n = x * 374761393 + y * 668265263 + seed * 1442695041;
                n = (n ^ (int)((uint)n >> 13)) * 1274126177;
                return (uint)(n ^ (int)((uint)n >> 16)) / 4294967295.0;
            }
        }

        /// <summary>
        /// Value noise on a cells-by-cells lattice whose corners wrap, so it repeats over the unit
        /// square. The fraction is eased by 6t^5-15t^4+10t^3 (t=0.5 stays 0.5), and the bilinear
        /// blend is rescaled from 0..1 to -1..1.
        /// </summary>
        static double Noise(double u, double v, int cells, int seed)
        {
            double px = u * cells, py = v * cells;
            int xi = (int)System.Math.Floor(px), yi = (int)System.Math.Floor(py);
            double tx = px - xi, ty = py - yi;
            tx = tx * tx * tx * (tx * (tx * 6.0 - 15.0) + 10.0);
            ty = ty * ty * ty * (ty * (ty * 6.0 - 15.0) + 10.0);
            double a = Random(Wrap(xi, cells), Wrap(yi, cells), seed);
            double b = Random(Wrap(xi + 1, cells), Wrap(yi, cells), seed);
            double c = Random(Wrap(xi, cells), Wrap(yi + 1, cells), seed);
            double d = Random(Wrap(xi + 1, cells), Wrap(yi + 1, cells), seed);
            return ((a + (b - a) * tx) * (1.0 - ty) + (c + (d - c) * tx) * ty) * 2.0 - 1.0;
        }

        /// <summary>
        /// Leather grain is a cellular pattern on a sheared 37-cell grid. Its input is warped by
        /// low-frequency noise, and fine fibre noise is added on top. Shifting u or v by 1 moves sx
        /// and sy by whole multiples of 37, so the cell hash wraps and the pattern tiles.
        /// </summary>
        static double Leather(double u, double v)
        {
            double px = u + 0.055 * Noise(u, v, 4, 31), py = v + 0.055 * Noise(u, v, 4, 73);
            double sx = (px + py) * 37.0, sy = py * 37.0;
            int ix = (int)System.Math.Floor(sx), iy = (int)System.Math.Floor(sy);
            // 100 exceeds any squared distance to a seed in the 3x3 neighbourhood, which stays
            // under 8.
            double first = 100.0, second = 100.0;
            for (int oy = -1; oy <= 1; oy++) for (int ox = -1; ox <= 1; ox++)
            {
                int cx = ix + ox, cy = iy + oy;
                // Each seed sits between 0.08 and 0.92 within its cell, keeping seeds off the cell
                // borders.
                double seedX = cx + 0.08 + 0.84 * Random(Wrap(cx, 37), Wrap(cy, 37), 101);
                double seedY = cy + 0.08 + 0.84 * Random(Wrap(cx, 37), Wrap(cy, 37), 211);
                double dx = sx - seedX, dy = sy - seedY, d = dx * dx + dy * dy;
                if (d < first) { second = first; first = d; }
                else if (d < second) { second = d; }
            }
            // The gap between nearest and second-nearest seed distances is zero on a cell border,
            // which gives a groove. For example, distances 0.3 and 0.5 give 1-exp(-2.2), about
            // 0.89.
            double cell = 1.0 - System.Math.Exp(-System.Math.Max(0.0, System.Math.Sqrt(second) - System.Math.Sqrt(first)) * 11.0);
            double fiber = Noise(px, py, 7, 181), coarse = Noise(px, py, 43, 271);
            return 0.075 * cell + 0.035 * fiber + 0.018 * coarse;
        }

        /// <summary>
        /// The projection parameter t is clamped to 0..1, so points past either end measure to the
        /// nearer endpoint.
        /// </summary>
        static double SegmentDistance(double x, double y, double ax, double ay, double bx, double by)
        {
            double dx = bx - ax, dy = by - ay;
            double t = System.Math.Max(0.0, System.Math.Min(1.0, ((x - ax) * dx + (y - ay) * dy) / (dx * dx + dy * dy)));
            dx = x - ax - t * dx; dy = y - ay - t * dy;
            return System.Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Knit stitches lie on a 12x12 grid, each drawn as two mirrored legs of six segments.
        /// Every leg becomes a Gaussian ridge around its polyline. Taking the maximum over the 3x3
        /// neighbourhood lets overlapping stitches meet instead of stacking.
        /// </summary>
        static double Knit(double u, double v)
        {
            double x = (u + 0.009 * Noise(u, v, 4, 411)) * 12.0;
            double y = (v + 0.009 * Noise(u, v, 4, 719)) * 12.0;
            int xi = (int)System.Math.Floor(x), yi = (int)System.Math.Floor(y);
            double h = 0.0;
            for (int oy = -1; oy <= 1; oy++) for (int ox = -1; ox <= 1; ox++)
            {
                int cx = xi + ox, cy = yi + oy;
                // Per-cell horizontal jitter of up to ±0.05 of a cell.
                double shift = (Random(Wrap(cx, 12), Wrap(cy, 12), 397) - 0.5) * 0.1;
                double px = x - cx - 0.5 - shift, py = y - cy - 0.48;
                double width = 0.105 + 0.016 * Random(Wrap(cx, 12), Wrap(cy, 12), 653);
                for (int side = -1; side <= 1; side += 2)
                {
                    double d = 100.0;
                    for (int i = 0; i < 6; i++)
                    {
                        double t0 = i / 6.0, t1 = (i + 1) / 6.0;
                        // A leg runs from y -0.37 to 0.49 about the point (0.5, 0.48). It spreads
                        // from x 0.025 to 0.375 and bows outward by up to 0.07 at mid-length.
                        double x0 = side * (0.025 + 0.35 * t0 + 0.07 * System.Math.Sin(System.Math.PI * t0));
                        double x1 = side * (0.025 + 0.35 * t1 + 0.07 * System.Math.Sin(System.Math.PI * t1));
                        d = System.Math.Min(d, SegmentDistance(px, py, x0, -0.37 + 0.86 * t0, x1, -0.37 + 0.86 * t1));
                    }
                    // At a distance equal to the width, the ridge is exp(-1), about 0.37 of its
                    // peak.
                    double ridge = System.Math.Exp(-d * d / (width * width));
                    h = System.Math.Max(h, 0.16 * ridge);
                }
            }
            return h + 0.009 * Noise(u, v, 47, 911);
        }

        /// <summary>
        /// A cached map is reused unless Unity has destroyed it. Leather and Cloth get 256 texels
        /// for their finer detail, other profiles 128. Slopes come from central differences one
        /// texel apart, scaled by 0.8.
        /// </summary>
        static Texture2D Get(string profile)
        {
            Texture2D cached;
            if (maps.TryGetValue(profile, out cached) && cached) { return cached; }
            int size = profile == "Leather" || profile == "Cloth" ? 256 : 128;
            var pixels = new Color32[size * size];
            double step = 1.0 / size;
            // On OpenGL ES the normal is stored as plain RGB. Elsewhere X goes to alpha and Y to
            // green, with red and blue at 255.
            bool rgb = SystemInfo.graphicsDeviceType.ToString().StartsWith("OpenGLES", System.StringComparison.Ordinal);
            for (int y = 0; y < size; y++) for (int x = 0; x < size; x++)
            {
                double u = (x + 0.5) / size, v = (y + 0.5) / size;
                double dx = (Height(profile, u + step, v) - Height(profile, u - step, v)) * 0.8;
                double dy = (Height(profile, u, v + step) - Height(profile, u, v - step)) * 0.8;
                pixels[y * size + x] = EncodeTangentNormal(dx, dy, rgb);
            }

            // The last constructor argument marks the data linear, so no sRGB conversion alters
            // the encoded vectors. Apply(true, true) builds mipmaps and then drops the CPU-side
            // pixel copy.
            var result = new Texture2D(size, size, TextureFormat.RGBA32, true, true)
            {
                name = "OctoPack_Normal_" + profile,
                filterMode = FilterMode.Bilinear,
                wrapMode = TextureWrapMode.Repeat
            };
            result.SetPixels32(pixels);
            result.Apply(true, true);
            maps[profile] = result;
            return result;
        }

        /// <summary>
        /// The normal is (-dx, -dy, 1) divided by its length. A flat height (dx = dy = 0) encodes
        /// as 128, 128, 255.
        /// </summary>
        internal static Color32 EncodeTangentNormal(double dx, double dy, bool rgb)
        {
            double length = System.Math.Sqrt(1.0 + dx * dx + dy * dy);
            var normalX = Encode(-dx / length);
            var normalY = Encode(-dy / length);
            var normalZ = Encode(1.0 / length);
            return rgb ? new Color32(normalX, normalY, normalZ, 255) : new Color32(255, normalY, 255, normalX);
        }

        static byte Encode(double n)
        {
            // Maps -1..1 to 0..255. Math.Round sends 127.5 to the even value 128, and the clamp
            // keeps results inside a byte.
            return (byte)System.Math.Max(0, System.Math.Min(255, (int)System.Math.Round((n * 0.5 + 0.5) * 255.0)));
        }
    }

    internal static class SurfaceDetail
    {
        internal static ConfigEntry<bool> Pack, Roll, Keepsakes;
        internal static ConfigEntry<float> PackStrength, RollStrength, KeepsakeStrength;

        /// <summary>
        /// Each strength entry shares the 0 to 1.5 range that Apply also clamps to.
        /// </summary>
        internal static void Configure(ConfigFile config)
        {
            Pack = BakedDefaults.Bind(config, "SurfaceDetail", "PackBumpMaps", true,
                "Enable irregular leather/metal normal maps on the backpack. Albedo and the working Standard shader are preserved.");
            Roll = BakedDefaults.Bind(config, "SurfaceDetail", "BedrollBumpMaps", true,
                "Enable a soft knitted-cloth normal map on the bedroll.");
            Keepsakes = BakedDefaults.Bind(config, "SurfaceDetail", "KeepsakeBumpMaps", true,
                "Enable material-specific normal maps on opaque keepsakes. Glass, liquid and effects are untouched; supported native egg normals are retained.");
            var range = new AcceptableValueRange<float>(0f, 1.5f);
            PackStrength = BakedDefaults.Bind(config, "SurfaceDetail", "PackBumpStrength", 0.30f,
                new ConfigDescription("Leather/metal normal strength. Zero disables the effect. Applies after reload without re-equipping.", range));
            RollStrength = BakedDefaults.Bind(config, "SurfaceDetail", "BedrollBumpStrength", 0.24f,
                new ConfigDescription("Knitted-cloth normal strength.", range));
            KeepsakeStrength = BakedDefaults.Bind(config, "SurfaceDetail", "KeepsakeBumpStrength", 0.28f,
                new ConfigDescription("Opaque keepsake normal strength.", range));
        }

        /// <summary>
        /// The keepsake flag wins over roll, and with neither set the pack settings are used.
        /// Because the lambdas read Value on every call, Tick picks up config changes without
        /// registering again.
        /// </summary>
        internal static void Bind(Material material, string profile,
            bool roll = false, bool keepsake = false)
        {
            SurfaceNormals.Register(material, profile,
                () => keepsake ? Keepsakes.Value : roll ? Roll.Value : Pack.Value,
                () => keepsake ? KeepsakeStrength.Value : roll ? RollStrength.Value : PackStrength.Value);
        }
    }
}
