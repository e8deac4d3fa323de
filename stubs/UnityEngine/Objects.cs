// Stand-in for the Unity engine's object model: game objects, their hierarchy and components, and the
// Awake, Start and Update messages and coroutines that the engine sends to behaviours (see Host.cs).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroys a game object at once and ignores a component. Unity defers destruction to the
        /// end of the frame and removes a component that is passed to it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.Kill();
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>() where T : class
        {
            return GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
        }

        // Calls the engine message that the behaviour declares, private or not.
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine to its first yield; the host resumes it later.
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, where Unity's StartCoroutine returns a Coroutine handle that
            // StopCoroutine accepts.
            var coroutine = new Host.Coroutine { owner = this, routine = routine };
            Host.routines.Add(coroutine);
            coroutine.Resume();
        }

        public void StopAllCoroutines()
        {
            Host.routines.ForEach(c => c.done |= c.owner == this);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        private bool activeSelf = true;
        private bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Host.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Wake();
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return activeInHierarchy ? GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null) : null;
        }

        // Switching an object on wakes the components below it; switching it off stops their coroutines.
        public void SetActive(bool value)
        {
            // Sends no OnEnable or OnDisable, which Unity sends to the behaviours it switches on
            // or off.
            activeSelf = value;
            Wake();
            Host.StopInactive();
        }

        // Finds an active object by name, or by a "Parent/child" path.
        public static GameObject Find(string name)
        {
            return Host.objects.Find(o => o.activeInHierarchy && o.IsAt(name.Split('/')));
        }

        private bool IsAt(string[] path)
        {
            var at = transform;
            foreach (string part in path.Reverse())
            {
                if (at == null || at.gameObject.name != part)
                {
                    return false;
                }

                at = at.parent;
            }

            return true;
        }

        private void Wake()
        {
            foreach (var component in components.ToList())
            {
                if (activeInHierarchy && !component.awoken)
                {
                    component.awoken = true;
                    component.Send("Awake");
                }
            }

            transform.children.ToList().ForEach(c => c.gameObject.Wake());
        }

        internal void Kill()
        {
            destroyed = true;
            Host.objects.Remove(this);
            transform.children.ToList().ForEach(c => c.gameObject.Kill());
            Host.StopInactive();
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
