// A plain stand-in for Unity's scene loading and TextMeshPro text, not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        public static List<Action> scenes = new();
        static int active;

        public static Scene GetActiveScene() => new(active);

        /// <summary>
        /// Loads immediately, unlike Unity, which finishes loading in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Array.ForEach(Engine.objects.ToArray(), Engine.Kill);
            active = sceneBuildIndex;
            scenes[active]();
            Engine.Wake(Object.FindObjectsOfType<MonoBehaviour>());
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
