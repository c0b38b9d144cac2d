// Stand-in for Unity's scene manager (see UnityEngine.cs): the host builds each scene that is loaded.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static string activeSceneName { get; private set; }
    // set by the host: builds the scene of that name
    public static Action<string> sceneLoaded;

    /// <summary>
    /// Loads at once, unlike Unity, which finishes loading only at the end of the frame.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        GameObject.all.Clear();
        activeSceneName = sceneName;
        sceneLoaded?.Invoke(sceneName);
    }
}
