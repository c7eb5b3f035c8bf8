// Plain stand-in for the rest of Unity's runtime that src/ calls: renderers, sound, the screen,
// scene loading, UI and pointer events, coroutine waits and inspector attributes.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// This only logs a line and plays no sound, unlike Unity's AudioSource.
        /// </summary>
        public void Play()
        {
            Engine.Log(name + " plays its sound");
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    /// <summary>
    /// The window. Changes take effect at the end of the frame, as in Unity.
    /// </summary>
    public static class Screen
    {
        // The monitor.
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
        static int newWidth;
        static int newHeight;
        static bool newFullScreen;
        static bool full;

        public static int width { get; private set; }

        public static int height { get; private set; }

        public static bool fullScreen
        {
            get => full;
            set => newFullScreen = value;
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            newWidth = width;
            newHeight = height;
            newFullScreen = fullscreen;
        }

        /// <summary>
        /// Each engine start resets the window to full screen at the fixed 1920x1080 held in
        /// currentResolution, which here never reflects a real monitor.
        /// </summary>
        internal static void Reset()
        {
            SetResolution(currentResolution.width, currentResolution.height, true);
            width = newWidth;
            height = newHeight;
            full = true;
        }

        internal static void Apply()
        {
            if (newWidth != width || newHeight != height || newFullScreen != fullScreen)
            {
                width = newWidth;
                height = newHeight;
                full = newFullScreen;
                Engine.Log("Screen " + width + "x" + height + (full ? " full screen" : " windowed"));
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // The scene loads at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
