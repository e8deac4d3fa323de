// Stand-in for Unity's player loop: the calls that the player and the device would make, for the example
// and the tests only. Each frame loads a pending scene, then sends Start and Update to active behaviours,
// then resumes the coroutines that are due.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static int frame;
        internal static bool fire1;

        // Runs frames for that much game time.
        public static void Step(float seconds)
        {
            for (int frames = (int)System.Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
            {
                Frame();
            }
        }

        // Presses "Fire1" for one frame.
        public static void Tap()
        {
            fire1 = true;
            Frame();
            fire1 = false;
        }

        // Clears the world, the build's settings, the device and the saved preferences.
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            frame = 0;
            SceneManager.Reset();
            PlayerPrefs.DeleteAll();
            EventSystem.current = null;
            Debug.isDebugBuild = false;
            Application.systemLanguage = SystemLanguage.English;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.openedURL = null;
            AndroidJavaObject.installedPackages.Clear();
        }

        private static void Frame()
        {
            SceneManager.LoadPending();
            frame++;
            var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && b.enabled))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }

            foreach (var behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy))
            {
                behaviour.Send("Update");
            }

            foreach (var coroutine in routines.ToList().Where(c => frame >= c.frame && Time.time >= c.wakeTime - 0.001f))
            {
                coroutine.Resume();
            }

            routines.RemoveAll(c => c.done);
        }

        internal static void StopInactive()
        {
            routines.ForEach(c => c.done |= !c.owner.gameObject.activeInHierarchy);
        }

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public bool done;
            public int frame;
            public float wakeTime;

            public void Resume()
            {
                if (!done && routine.MoveNext())
                {
                    frame = Host.frame + 1;
                    wakeTime = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
                }
                else
                {
                    done = true;
                }
            }
        }
    }
}
