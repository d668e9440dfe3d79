/*
 * Destinations for bake output. Implicit values run 0 to 3 in the order listed, so reordering
 * changes any stored value.
 */
namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Bake results info:
    /// 
    /// bakeIntoPrefab: bake meshes, materials, and textures into a folder containing prefab, updating the prefab object(s).
    /// bakeMeshsInPlace: bake meshes into an output folder, updating the original objects to use the new meshes
    /// bakeTextureAtlasesOnly: bake texture atlases only, storing in the output folder.
    /// bakeIntoSceneObject: bake objects in the scene to a single GO.
    /// </summary>
    public enum MB_OutputOptions
    {
        bakeIntoPrefab,
        bakeMeshsInPlace,
        bakeTextureAtlasesOnly,
        bakeIntoSceneObject
    }
}
