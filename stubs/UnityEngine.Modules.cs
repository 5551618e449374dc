// Stand-in for Unity's scene manager and UI, part of the engine stand-in in UnityEngine.cs.

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int loaded;

        public static void LoadScene(int sceneBuildIndex)
        {
            // Only empties the lists, unlike Unity, which loads the scene's own objects.
            Object.scene.Clear();
            Object.waiting.Clear();
            loaded = sceneBuildIndex;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value = 1;
    }

    public class Text : Component
    {
        public string text = "0";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
