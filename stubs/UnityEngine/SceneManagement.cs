// Stand-in of the Unity engine: scene manager.
namespace UnityEngine.SceneManagement;

/// <summary>
/// Unlike Unity's Scene, holds only buildIndex, with no name, path or loaded state.
/// </summary>
public struct Scene
{
    public int buildIndex { get; internal set; }
}

public static class SceneManager
{
    public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
    public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
    public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeIndex }; }
}
