// Stands in for the Unity engine's scene loading; the host registers the scenes with Engine.AddScene.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
}

// A load happens at the frame's end.
public static class SceneManager
{
    public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
    public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
    public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
}
