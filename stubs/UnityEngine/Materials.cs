// Stand-in for UnityEngine.Shader, Material, Texture and Texture2D: named shaders with their property lists, material properties and pixels held as data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32 = 4
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3
    }

    [Flags]
    public enum MaterialGlobalIlluminationFlags
    {
        None = 0,
        RealtimeEmissive = 1,
        BakedEmissive = 2,
        EmissiveIsBlack = 4,
        AnyEmissive = 3
    }

    public sealed class Shader : Object
    {
        private const string StandardProperties = "_Color _MainTex _Cutoff _Glossiness _GlossMapScale _SmoothnessTextureChannel _SpecularHighlights _GlossyReflections "
            + "_BumpScale _BumpMap _Parallax _ParallaxMap _OcclusionStrength _OcclusionMap _EmissionColor _EmissionMap _DetailMask _DetailAlbedoMap "
            + "_DetailNormalMapScale _DetailNormalMap _UVSec _Mode _SrcBlend _DstBlend _ZWrite";

        private static readonly Dictionary<string, string[]> BuiltIn = new Dictionary<string, string[]>
        {
            ["Standard"] = new[] { "2000", "Opaque", StandardProperties + " _Metallic _MetallicGlossMap" },
            ["Standard (Specular setup)"] = new[] { "2000", "Opaque", StandardProperties + " _SpecColor _SpecGlossMap" },
            ["Legacy Shaders/Transparent/Diffuse"] = new[] { "3000", "Transparent", "_Color _MainTex" },
            ["Sprites/Default"] = new[] { "3000", "Transparent", "_MainTex _Color _RendererColor _Flip PixelSnap _AlphaTex _EnableExternalAlpha" },
            ["UI/Default"] = new[] { "3000", "Transparent", "_MainTex _Color _StencilComp _Stencil _StencilOp _StencilWriteMask _StencilReadMask _ColorMask _UseUIAlphaClip" },
            ["Hidden/Internal-Colored"] = new[] { "2000", "", "_Color _SrcBlend _DstBlend _Cull _ZWrite _ZTest _ZBias" }
        };

        private static readonly Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();

        internal HashSet<string> properties = new HashSet<string>();
        internal int queue = 2000;
        internal string renderType = "";

        /// <summary>
        /// Always true in this stub, whereas Unity reports whether the shader can run on the
        /// current graphics hardware.
        /// </summary>
        public bool isSupported => true;

        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (loaded.TryGetValue(name, out Shader shader) && shader) return shader;
            // Only the six names in BuiltIn resolve, and any other name gives null; Unity finds
            // any shader that is in the build.
            if (!BuiltIn.TryGetValue(name, out string[] spec)) return null;
            shader = new Shader { name = name, queue = int.Parse(spec[0]), renderType = spec[1] };
            shader.properties.UnionWith(spec[2].Split(' '));
            loaded[name] = shader;
            return shader;
        }
    }

    public sealed class Material : Object
    {
        private Shader m_Shader;
        private int m_Queue = -1;
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector4> textureST = new Dictionary<string, Vector4>();
        private Dictionary<string, string> tags = new Dictionary<string, string>();
        private List<string> keywords = new List<string>();

        public Material(Shader shader)
        {
            m_Shader = shader;
            name = "";
        }

        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            name = source.name;
            CopyFrom(source);
        }

        public Shader shader
        {
            get => m_Shader;
            set => m_Shader = value;
        }

        public int renderQueue
        {
            get => m_Queue >= 0 ? m_Queue : m_Shader ? m_Shader.queue : 2000;
            set => m_Queue = value;
        }

        public MaterialGlobalIlluminationFlags globalIlluminationFlags { get; set; } = MaterialGlobalIlluminationFlags.EmissiveIsBlack;

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public string[] shaderKeywords
        {
            get => keywords.ToArray();
            set => keywords = new List<string>(value ?? new string[0]);
        }

        public bool HasProperty(string name) => m_Shader && m_Shader.properties.Contains(name);

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetInt(string name, int value) => floats[name] = value;
        public void SetColor(string name, Color value) => colors[name] = value;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;

        public void SetTextureScale(string name, Vector2 value)
        {
            Vector4 st = ST(name);
            textureST[name] = new Vector4(value.x, value.y, st.z, st.w);
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            Vector4 st = ST(name);
            textureST[name] = new Vector4(st.x, st.y, value.x, value.y);
        }

        public Vector2 GetTextureScale(string name) { Vector4 st = ST(name); return new Vector2(st.x, st.y); }
        public Vector2 GetTextureOffset(string name) { Vector4 st = ST(name); return new Vector2(st.z, st.w); }
        private Vector4 ST(string name) => textureST.TryGetValue(name, out Vector4 st) ? st : new Vector4(1f, 1f, 0f, 0f);

        public void EnableKeyword(string keyword)
        {
            if (!keywords.Contains(keyword)) keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword) => keywords.Remove(keyword);

        public void SetOverrideTag(string tag, string val)
        {
            if (string.IsNullOrEmpty(val)) tags.Remove(tag);
            else tags[tag] = val;
        }

        /// <summary>
        /// searchFallbacks is ignored, and of the shader's own tags only RenderType is known, taken
        /// from the BuiltIn entry; Unity reads every tag of the shader and, when asked, of its
        /// fallbacks.
        /// </summary>
        public string GetTag(string tag, bool searchFallbacks, string defaultValue)
        {
            if (tags.TryGetValue(tag, out string v)) return v;
            if (tag == "RenderType" && m_Shader && m_Shader.renderType.Length > 0) return m_Shader.renderType;
            return defaultValue;
        }

        private void CopyFrom(Material mat)
        {
            m_Queue = mat.m_Queue;
            floats = new Dictionary<string, float>(mat.floats);
            colors = new Dictionary<string, Color>(mat.colors);
            textures = new Dictionary<string, Texture>(mat.textures);
            textureST = new Dictionary<string, Vector4>(mat.textureST);
            tags = new Dictionary<string, string>(mat.tags);
            keywords = new List<string>(mat.keywords);
            globalIlluminationFlags = mat.globalIlluminationFlags;
        }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }

    public sealed class Texture2D : Texture
    {
        private Color[] pixels;
        private bool readable = true;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            base.width = width;
            base.height = height;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(1f, 1f, 1f, 1f);
        }

        private bool CheckReadable()
        {
            if (!readable) Debug.LogError("Texture '" + name + "' is not readable, the texture memory can not be accessed from scripts.");
            return readable;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (CheckReadable()) pixels[Wrap(y, height) * width + Wrap(x, width)] = color;
        }

        private int Wrap(int v, int size) => wrapMode == TextureWrapMode.Repeat ? ((v % size) + size) % size : Mathf.Clamp(v, 0, size - 1);

        public void SetPixels32(Color32[] colors)
        {
            if (CheckReadable()) Array.Copy(Array.ConvertAll(colors, c => (Color)c), pixels, Math.Min(colors.Length, pixels.Length));
        }

        public void LoadRawTextureData(byte[] data)
        {
            if (data.Length < pixels.Length * 4)
            {
                throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
            }
            for (int i = 0, o = 0; i < pixels.Length; i++, o += 4) pixels[i] = new Color32(data[o], data[o + 1], data[o + 2], data[o + 3]);
        }

        public void Apply() => Apply(true, false);

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
            // Only makeNoLongerReadable has an effect: pixels already live in the managed array,
            // so there is nothing to upload and updateMipmaps is ignored, whereas Unity copies the
            // pixel changes to the GPU here.
            if (makeNoLongerReadable) readable = false;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
