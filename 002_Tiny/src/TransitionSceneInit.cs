/*
 * Runs when the transition scene awakes and unloads the bundles the asset manager has marked
 * deleted. It skips all cleanup when the scene being loaded is LoginScene.
 */
using Tiny;
using Tiny.Scenes;
using UnityEngine;

/// <summary>
/// 在进入loading场景后,只需要卸载贴图/UI/Effect等场景相关的资源即可.
/// </summary>
public class TransitionSceneInit : MonoBehaviour
{
    private void Awake()
    {
        SceneObject scene=Singleton<GameSceneManager>.Instance.CurrentLoadingScene;
        // Loading into LoginScene returns early, leaving every bundle in place.
        if (scene.Level == "LoginScene")
        {
            return;
        }
        var scenematerialObjArray = Resources.FindObjectsOfTypeAll<Material>();
        for (int i = 0; i < scenematerialObjArray.Length; i++)
        {
            scenematerialObjArray[i] = null;
        }

        var scenetextureObjArray = Resources.FindObjectsOfTypeAll<Texture>();
        for (int i = 0; i < scenetextureObjArray.Length; i++)
        {
            scenetextureObjArray[i] = null;
        }
       
        Singleton<Tiny.AB.AssetManager>.Instance.UnloadDeletedBundle();
        Debug.Log("TransitionSceneInit.Awake Clear assetbundle");
    }
}
