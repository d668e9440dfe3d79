/*
 * Replaces the current scene with the scene named by level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadExamples : MonoBehaviour
{
    public void LoadExample(string level)
    {
        SceneManager.LoadScene(level);
    }
}
