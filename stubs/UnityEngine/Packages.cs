// Stand-in for Unity's UI, TextMeshPro, scene manager and event system, not them: the members
// that the scripts use.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Slider : Component
    {
        private float current;
        public float maxValue = 1;

        /// <summary>
        /// Kept between 0 and maxValue.
        /// </summary>
        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, 0, Math.Max(0, maxValue)); }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
        public UnityEngine.Color color = UnityEngine.Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Unloads the running scene at the end of the frame and records the index for the host.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneToLoad = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger
    {
    }
}
