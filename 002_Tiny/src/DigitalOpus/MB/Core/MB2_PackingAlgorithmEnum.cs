/*
 * Choice between Unity's built-in texture packing and Mesh Baker's own packer.
 */
namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Different algorithms to pack the textures. 
    /// </summary>
    public enum MB2_PackingAlgorithmEnum
    {
        UnitysPackTextures,
        MeshBakerTexturePacker
    }
}
