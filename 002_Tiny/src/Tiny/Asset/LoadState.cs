/*
 * Where SceneLoader is in loading a scene: before (showing the transition scene), while the target
 * loads, and after it has loaded.
 */
namespace Tiny.Asset
{
    public enum LoadState
    {
        beforeLoad,
        inLoading,
        afterLoad,
    }
}
