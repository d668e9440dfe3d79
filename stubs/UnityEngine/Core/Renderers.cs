// Stands in for Unity's renderers: they keep their state and draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] mats = new Material[0];
        private bool on = true, instanced;
        public bool enabled { get => on; set => on = value; }
        /// <summary>
        /// Visibility here is only enabled and active in the hierarchy; Unity reports whether any
        /// camera sees the renderer.
        /// </summary>
        public bool isVisible => on && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// The bounds are a box at the world position sized by lossyScale, not the drawn mesh or
        /// sprite extent as in Unity.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { mats = new[] { value }; instanced = false; } }
        // like Unity, the first read of material gives this renderer its own copy
        public Material material
        {
            get
            {
                if (mats.Length == 0 || mats[0] == null) mats = new[] { new Material((Shader)null) };
                else if (!instanced) mats[0] = Object.Instantiate(mats[0]);
                instanced = true;
                return mats[0];
            }
            set { mats = new[] { value }; instanced = true; }
        }
        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }
}
