// Stand-in for the Unity engine core (UnityEngine): objects, transforms and components without rendering.
// Placeholder objects (blank prefabs and scene objects) make any child looked up by name and any component asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Unity makes a destroyed object compare equal to null; this stub defines no such ==, so a
        /// destroyed object is seen only through this flag.
        /// </summary>
        public bool destroyed;

        public static void Destroy(Object obj)
        {
            // Given a component, this destroys its whole game object at once, whereas Unity
            // removes only that component and waits until the end of the frame.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go == null)
                return;
            go.transform.SetParent(null);
            GameObject.m_ltRoots.Remove(go);
            go.MarkDestroyed();
        }

        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> m_ltRoots = new List<GameObject>();
        private readonly List<Component> m_ltComponents = new List<Component>();
        private bool m_bActive = true;
        public string tag = "Untagged";
        /// <summary>A blank placeholder: child lookups by name and GetComponent create what they ask for.</summary>
        public bool isPlaceholder;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string strName)
        {
            name = strName;
            // Every object gets a RectTransform here; in Unity a plain new GameObject gets a
            // Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            m_ltComponents.Add(transform);
            m_ltRoots.Add(this);
        }

        public bool activeSelf { get { return m_bActive; } }
        public bool activeInHierarchy { get { return m_bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool bActive) { m_bActive = bActive; }

        public T GetComponent<T>()
        {
            foreach (Component c in m_ltComponents)
                if (c is T t)
                    return t;
            // Unity returns null for a missing component; here a placeholder adds one instead.
            if (isPlaceholder && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
                return (T)(object)AddComponent(typeof(T));
            return default(T);
        }

        public List<Component> GetComponents() { return m_ltComponents; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            m_ltComponents.Add(c);
            c.OnAdded();
            return c;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Transform child in transform.m_ltChildren.ToArray())
                child.gameObject.MarkDestroyed();
        }

        /// <summary>Makes a placeholder object (a blank prefab or scene object) of that name.</summary>
        public static GameObject CreatePlaceholder(string strName, Transform parent = null)
        {
            GameObject go = new GameObject(strName) { isPlaceholder = true };
            if (parent != null)
                go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>Finds an active object of the loaded scene by name; in a blank scene it is a placeholder made on first use.</summary>
        public static GameObject Find(string strName)
        {
            foreach (GameObject root in m_ltRoots.ToArray())
            {
                if (root.name == strName && root.activeInHierarchy)
                    return root;
                Transform t = Transform.Search(root.transform, strName, false);
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            // Unity returns null when no active object matches; here a new placeholder root is
            // made.
            return CreatePlaceholder(strName);
        }

        public static GameObject FindGameObjectWithTag(string strTag)
        {
            // Only root objects are checked, whether active or not, and a tag with no match gives
            // a placeholder, where Unity throws for a tag that is not defined.
            foreach (GameObject root in m_ltRoots)
                if (root.tag == strTag && !root.destroyed)
                    return root;
            GameObject go = CreatePlaceholder(strTag);
            go.tag = strTag;
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal virtual void OnAdded() { }
        public override string ToString() { return gameObject.name; }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_ltChildren = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 position
        {
            // Parent rotation and scale are ignored, unlike Unity: the world position is just the
            // sum of the local positions up the chain.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public IEnumerator GetEnumerator() { return m_ltChildren.ToArray().GetEnumerator(); }

        public void SetParent(Transform aParent) { SetParent(aParent, true); }

        public void SetParent(Transform aParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parent != null)
                parent.m_ltChildren.Remove(this);
            else
                GameObject.m_ltRoots.Remove(gameObject);
            parent = aParent;
            if (parent != null)
                parent.m_ltChildren.Add(this);
            else if (!gameObject.destroyed)
                GameObject.m_ltRoots.Add(gameObject);
            if (worldPositionStays)
                position = world;
        }

        public void SetAsLastSibling()
        {
            if (parent == null)
                return;
            parent.m_ltChildren.Remove(this);
            parent.m_ltChildren.Add(this);
        }

        /// <summary>Finds a child by name or path ("a/b"); on a placeholder a missing child is made as a placeholder.</summary>
        public Transform Find(string strPath)
        {
            Transform cur = this;
            foreach (string part in strPath.Split('/'))
            {
                Transform next = cur.m_ltChildren.Find(c => c.name == part);
                // Unity returns null for a missing child; only a placeholder makes one here.
                if (next == null && cur.gameObject.isPlaceholder)
                    next = GameObject.CreatePlaceholder(part, cur).transform;
                if (next == null)
                    return null;
                cur = next;
            }
            return cur;
        }

        /// <summary>Depth-first search of the descendants by name; on a placeholder root a missing child is made.</summary>
        public static Transform Search(Transform root, string strName, bool bCreate = true)
        {
            foreach (Transform child in root.m_ltChildren)
            {
                if (child.name == strName)
                    return child;
                Transform t = Search(child, strName, false);
                if (t != null)
                    return t;
            }
            if (bCreate && root.gameObject.isPlaceholder)
                return GameObject.CreatePlaceholder(strName, root).transform;
            return null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the coroutine; the hot-fix coroutines yield no frame waits, so it runs to its end at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity runs only up to the first yield and resumes on later frames; here every
            // yielded value is ignored.
            while (routine.MoveNext()) { }
            return new Coroutine();
        }
    }

    public class Coroutine { }
    public class AudioSource : Behaviour { public float volume = 1; }
    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }
    public class Sprite : Object { }

    public static class Time
    {
        /// <summary>Set by the host's frame loop.</summary>
        public static float deltaTime { get; set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public static class Random
    {
        private static readonly System.Random m_aRandom = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : m_aRandom.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)m_aRandom.NextDouble() * (max - min); }
    }

    /// <summary>Player preferences, kept in one small file beside the program.</summary>
    public static class PlayerPrefs
    {
        public static string FilePath = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");

        private static Dictionary<string, string> Load()
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            if (File.Exists(FilePath))
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int i = line.IndexOf('=');
                    if (i > 0)
                        map[line.Substring(0, i)] = line.Substring(i + 1);
                }
            return map;
        }

        public static string GetString(string key)
        {
            return Load().TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> map = Load();
            map[key] = value;
            File.WriteAllLines(FilePath, new List<string>(map.Keys).ConvertAll(k => k + "=" + map[k]));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene asked for; the host completes the load on its next frame.</summary>
        public static string pendingScene;
        public static string activeScene;
        public static void LoadScene(string strName) { pendingScene = strName; }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
