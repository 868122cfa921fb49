// Stand-in for UnityEngine.SceneManagement.SceneManager: the named scene is built at the end of the
// frame, through the builder that the host registered for that name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }
    }
}
