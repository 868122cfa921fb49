// Stand-in for UnityEngine.Application: opening a URL prints it.
namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Debug.Log("Application: OpenURL " + url);
        }
    }
}
