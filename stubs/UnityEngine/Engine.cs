// Stand-in for the rest of the Unity engine that the scripts call: time, input, saved preferences, the log,
// the application and the Android device, plain components for sound and animation, and textures.
// What the device would show or do is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            // Every frame lasts a fixed 0.05 s in this stub, unlike Unity, where deltaTime is the
            // measured length of the last frame.
            get { return 0.05f; }
        }

        public static float time
        {
            get { return Host.frame * deltaTime; }
        }
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Fire1" && Host.fire1;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in this dictionary for the run. Unity's PlayerPrefs are written to the
        /// device's storage and survive restarts.
        /// </summary>
        private static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue = "")
        {
            return prefs.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild;

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum SystemLanguage
    {
        Arabic, Chinese, ChineseSimplified, ChineseTraditional, Czech, Dutch, English, French, German, Hungarian, Italian,
        Japanese, Korean, Polish, Portuguese, Russian, Spanish, Swedish, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public enum NetworkReachability
    {
        NotReachable, ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage;
        public static NetworkReachability internetReachability;
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Handheld
    {
        public static void StartActivityIndicator()
        {
            Console.WriteLine("Activity indicator on");
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        public string trigger;

        public void SetTrigger(string name)
        {
            trigger = name;
            Console.WriteLine("Animator " + gameObject.name + ": " + name);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    // The device's Java side: the activity's package manager knows the installed apps alone.
    public class AndroidJavaObject : System.IDisposable
    {
        public static List<string> installedPackages = new List<string>();

        // No Java reference is held here to release.
        public void Dispose()
        {
        }

        public T Call<T>(string methodName, params object[] args) where T : AndroidJavaObject, new()
        {
            // Only getLaunchIntentForPackage is checked, against installedPackages. Any other
            // method name just gives a new object, where Unity would call the Java method.
            return methodName == "getLaunchIntentForPackage" && !installedPackages.Contains((string)args[0]) ? null : new T();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T();
        }
    }
}
