// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, Material, Texture and Sprite: drawing state only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material mat;
        bool ownMaterial;

        public bool enabled { get; set; } = true;

        // This renderer's own material: the shared one is copied on first use, as Unity does.
        public Material material
        {
            get
            {
                if (!ownMaterial) { mat = mat == null ? new Material() : mat.Clone(); ownMaterial = true; }
                return mat;
            }
        }

        public Material sharedMaterial
        {
            get { return mat; }
            set { mat = value; ownMaterial = false; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    /// <summary>
    /// Built with no arguments and no shader in this stub, while Unity's Material constructors take
    /// a shader or another material.
    /// </summary>
    public class Material : Object
    {
        internal Dictionary<string, object> properties = new Dictionary<string, object>();

        internal Material Clone()
        {
            Material m = new Material();
            m.name = name;
            m.properties = new Dictionary<string, object>(properties);
            return m;
        }

        internal T Get<T>(string property, T fallback)
        {
            return properties.TryGetValue(property, out object v) ? (T)v : fallback;
        }

        public Texture mainTexture
        {
            get { return Get<Texture>("_MainTex", null); }
            set { properties["_MainTex"] = value; }
        }

        public Vector2 mainTextureScale
        {
            get { return Get("_MainTex_ST", new Vector2(1f, 1f)); }
            set { properties["_MainTex_ST"] = value; }
        }

        public void SetFloat(string name, float value) { properties[name] = value; }

        public void SetTexture(string name, Texture value) { properties[name] = value; }
    }

    public class Texture : Object { }

    public class Sprite : Object { }
}
