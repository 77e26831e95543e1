// Stand-in for Unity's renderers and drawn assets: Renderer, SpriteRenderer, MeshRenderer, TextMesh,
// Sprite, Material. Nothing is drawn; the state is kept for the code and for EngineHost.Show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private static readonly List<string> s_layers = new List<string> { "Default" };

        private Material[] m_materials = { new Material { name = "Default" } };

        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }

        public string sortingLayerName
        {
            get { return s_layers[sortingLayerID]; }
            set
            {
                if (!s_layers.Contains(value))
                {
                    s_layers.Add(value);
                }
                sortingLayerID = s_layers.IndexOf(value);
            }
        }

        /// <summary>
        /// A copy of the array; as in Unity, reading gives this renderer its own material instances.
        /// </summary>
        public Material[] materials
        {
            get
            {
                Material[] copy = (Material[])m_materials.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    if (copy[i] != null && copy[i].m_owner != this)
                    {
                        copy[i] = (Material)Instantiate(copy[i]);
                        copy[i].m_owner = this;
                    }
                }
                m_materials = copy;
                return (Material[])copy.Clone();
            }
            set { m_materials = (Material[])value.Clone(); }
        }

        // A blank sprite or mesh is one unit square.
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        internal Renderer m_owner;
        public Color color { get; set; } = Color.white;
    }
}
