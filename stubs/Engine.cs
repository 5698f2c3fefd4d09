// Stand-in for the Unity engine: objects, components, behaviours and the frame loop that the host drives.
// Only what the scripts use; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Clones the whole hierarchy; references inside it point into the copy.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = original.Clone(null, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c), n;
                        var a = v as Object[];
                        if (v != null && map.TryGetValue(v, out n))
                        {
                            f.SetValue(c, n);
                        }
                        else if (a != null && a.Any(e => e != null && map.ContainsKey(e)))
                        {
                            var b = (Object[])a.Clone();
                            for (int i = 0; i < b.Length; i++) if (b[i] != null && map.ContainsKey(b[i])) b[i] = (Object)map[b[i]];
                            f.SetValue(c, b);
                        }
                    }
                }
            }
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0)
        {
            Engine.destroys.Add(new KeyValuePair<GameObject, float>(obj, t));
        }
    }

    public class GameObject : Object
    {
        public string name;
        public int layer;
        public bool activeSelf = true;
        internal bool inScene;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            inScene = true;
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// In this stub only the flag changes; Unity also calls OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // The active object of that name in the scene, or null.
        public static GameObject Find(string name)
        {
            // The name must match whole here; Unity also reads a name with slashes as a path
            // through the hierarchy.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        // Calls the method of that name, private or inherited, on each behaviour that has it.
        public void SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                found |= Engine.Call(b, methodName, value);
            }
            if (!found) Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
        }

        internal GameObject Clone(Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(name) { layer = layer, activeSelf = activeSelf };
            map[this] = g;
            map[transform] = g.transform;
            g.transform.localPosition = transform.localPosition;
            g.transform.localEulerAngles = transform.localEulerAngles;
            g.transform.SetParent(parent);
            foreach (var c in components.Where(c => !(c is Transform)))
            {
                var k = c.Copy();
                k.gameObject = g;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var child in transform.children) child.gameObject.Clone(g.transform, map);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this);
            parent = p;
            if (p != null) p.children.Add(this);
        }

        public Vector3 position
        {
            // Only the parent's y angle turns the offset, and there is no scale; Unity's position
            // uses the parents' full rotation and their scale.
            get { return parent == null ? localPosition : parent.position + Vector3.TurnY(localPosition, parent.eulerAngles.y); }
            set { localPosition = parent == null ? value : Vector3.TurnY(value - parent.position, -parent.eulerAngles.y); }
        }

        public Vector3 eulerAngles
        {
            get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }

        // Moves in local space: at y 180, Vector3.left moves right.
        public void Translate(Vector3 v)
        {
            position = position + Vector3.TurnY(v, eulerAngles.y);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.started = false;
            c.invokes = new List<KeyValuePair<string, float>>();
            return c;
        }

        public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, float>(methodName, time)); }

        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Key == methodName); }

        internal void RunInvokes()
        {
            foreach (var name in Engine.Due(ref invokes)) Engine.Call(this, name, null);
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// This stub gives the first camera on any object, active or not, with no tag check;
        /// Unity's Camera.main is the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.objects.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode? down;
        public static bool GetKeyDown(KeyCode key) { return down == key; }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static bool quit;

        public static void LoadLevel(int index) { Engine.next = index; }

        public static void LoadLevel(string name) { Engine.next = Array.FindIndex(Engine.scenes, s => s.Key == name); }

        /// <summary>
        /// In this stub the address is only printed, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }

        public static void Quit()
        {
            // In this stub only the flag that ends the host's input loop is set; Unity closes the
            // player.
            quit = true;
            Console.WriteLine("quit");
        }
    }

    // The host's side: it registers the build list of scenes and drives the frames.
    public static class Engine
    {
        public static KeyValuePair<string, Action>[] scenes;
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
        internal static int? next;
        static List<Action> later = new List<Action>();

        // Runs the action at the start of the next frame, as a call from the Java side arrives.
        public static void Later(Action action) { later.Add(action); }

        // The key is down during the next frame only.
        public static void Press(KeyCode key) { Input.down = key; }

        // Takes the object and its children out of the scene: a prefab is only there once cloned, a destroyed object no more.
        public static GameObject Prefab(GameObject g)
        {
            g.inScene = false;
            objects.Remove(g);
            foreach (var c in g.transform.children) Prefab(c.gameObject);
            return g;
        }

        public static void Frame(float dt)
        {
            // In this stub smoothDeltaTime is the frame's scaled time as it is; Unity smooths it
            // over recent frames.
            Time.deltaTime = Time.smoothDeltaTime = dt * Time.timeScale;
            var calls = later;
            later = new List<Action>();
            foreach (var a in calls) a();
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (var b in Live<MonoBehaviour>().Where(b => b.started)) Call(b, "Update", null);
            foreach (var b in Live<MonoBehaviour>()) b.RunInvokes();
            foreach (var g in Due(ref destroys)) Prefab(g);
            foreach (var a in Live<Animator>()) a.Advance(Time.deltaTime);
            LeanTween.Advance(Time.deltaTime);
            Input.down = null;
            if (next != null) Load(next.Value);
        }

        // Counts the timers down by the frame's scaled time and takes out those that are due.
        internal static List<T> Due<T>(ref List<KeyValuePair<T, float>> timers)
        {
            timers = timers.Select(d => new KeyValuePair<T, float>(d.Key, d.Value - Time.deltaTime)).ToList();
            var due = timers.Where(d => d.Value <= 0).Select(d => d.Key).ToList();
            timers.RemoveAll(d => d.Value <= 0);
            return due;
        }

        static void Load(int index)
        {
            next = null;
            if (index < 0 || index >= scenes.Length)
            {
                Console.WriteLine("no scene " + index);
                return;
            }
            foreach (var g in objects) g.inScene = false;
            objects.Clear();
            destroys.Clear();
            LeanTween.tweens.Clear();
            Application.loadedLevel = index;
            Console.WriteLine("scene " + scenes[index].Key);
            scenes[index].Value();
        }

        // The components of that kind on active objects, each checked again when its turn comes.
        static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (var c in objects.SelectMany(g => g.components.OfType<T>()).ToList())
            {
                if (c.gameObject.inScene && c.gameObject.activeInHierarchy) yield return c;
            }
        }

        // Finds a message method by name, private or declared by a base class, as Unity does.
        internal static bool Call(object target, string name, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m == null) continue;
                var ps = m.GetParameters();
                m.Invoke(target, ps.Length == 0 ? null : new[] { value == null ? ps[0].DefaultValue : Convert.ChangeType(value, ps[0].ParameterType) });
                return true;
            }
            return false;
        }
    }
}
