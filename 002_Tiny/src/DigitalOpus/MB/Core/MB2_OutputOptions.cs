namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Bake results into one of three forms:
    /// 1) Into a single new GameObject with a MeshRenderer + MeshFilter -- including multiple materials and submeshes.
    /// 2) Into the meshes of the existing objects, in place.
    /// 3) Into a prefab.
    /// </summary>
    public enum MB2_OutputOptions
    {
        /// <summary>
        /// Creates a single GameObject that is added to the scene. This is the classic use case for Mesh Baker.
        /// </summary>
        bakeIntoSceneObject,
        /// <summary>
        /// Updates the meshes of existing objects but does not create new meshes or materials. This is also an
        /// experimental feature.
        /// </summary>
        bakeMeshAssetsInPlace,
        /// <summary>
        /// Will bake the object into an existing prefab or a new prefab.
        /// </summary>
        bakeIntoPrefab
    }
}
