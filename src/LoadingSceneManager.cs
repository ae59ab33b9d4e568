using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives in the boot scene and loads the game scene once the game manager is ready.
/// </summary>
public class LoadingSceneManager : MonoBehaviour
{
    public const string GAME_SCENE_NAME = "VerticalWorld";

    private static LoadingSceneManager _instance;
    public static LoadingSceneManager Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Loads the game scene and waits until it is the active scene.
    /// </summary>
    public IEnumerator LoadRoutine()
    {
        SceneManager.LoadScene(GAME_SCENE_NAME);
        while (SceneManager.GetActiveScene().name != GAME_SCENE_NAME)
        {
            yield return null;
        }
    }
}
