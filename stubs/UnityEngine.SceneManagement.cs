// Stand-in for Unity's scene manager: one active scene, emptied and named when loaded.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            GameObject.all.Clear();
            active.name = sceneName;
        }
    }
}
