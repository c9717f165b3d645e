// Stand-in for the Unity engine: the UnityEngine.SceneManagement namespace, which src imports but does not use (one scene only).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
