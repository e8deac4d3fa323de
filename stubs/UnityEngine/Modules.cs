// Stand-in for Unity's UI, scene management, analytics and event system modules: plain UI components,
// the build's scenes (loaded at the start of the next frame, as in Unity), printed analytics events, and
// the event system whose enabled flag lets clicks through.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The build's scene names by index, set by the host.
        public static List<string> scenesInBuild = new List<string>();
        public static event Action<Scene> sceneLoaded;
        private static int activeScene;
        private static int pendingScene = -1;

        public static int sceneCountInBuildSettings
        {
            get { return scenesInBuild.Count; }
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeScene };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pendingScene = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(scenesInBuild.IndexOf(sceneName));
        }

        internal static void LoadPending()
        {
            if (pendingScene < 0)
            {
                return;
            }

            activeScene = pendingScene;
            pendingScene = -1;
            Host.objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(o => o.Kill());
            sceneLoaded?.Invoke(GetActiveScene());
        }

        internal static void Reset()
        {
            scenesInBuild.Clear();
            sceneLoaded = null;
            activeScene = 0;
            pendingScene = -1;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("Analytics: " + customEventName + " " + string.Join(", ", eventData));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        private void Awake()
        {
            current = this;
        }
    }
}
