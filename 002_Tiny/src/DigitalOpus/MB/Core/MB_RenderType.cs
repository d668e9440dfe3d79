/*
 * Renderer kinds a bake targets: plain mesh or skinned mesh.
 */
namespace DigitalOpus.MB.Core
{
    public enum MB_RenderType
    {
        meshRenderer, skinnedMeshRenderer
    }
}
