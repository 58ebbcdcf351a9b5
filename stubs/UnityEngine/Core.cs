// Stand-in for Unity's engine core (UnityEngine.Object, GameObject, Component, MonoBehaviour,
// Transform, coroutines) and a small player loop (Engine) that drives the scripts as Unity does.
// Own code written from the app's callers; only the members the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a && !b || (bool)a && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Destruction takes effect at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (o) Engine.destroyQueue.Add(o);
        }

        /// <summary>
        /// Unity's DontDestroyOnLoad accepts any object, assets included. In this stub, anything
        /// that is neither a GameObject nor a Component gives a NullReferenceException.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            (o as GameObject ?? (o as Component)?.gameObject).keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Only components are searched, so asking for GameObject gives an empty array, while Unity
        /// returns GameObjects. There is no active state here either, so nothing is skipped the way
        /// Unity skips inactive objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g).SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            Engine.Serialise(c);
            components.Add(c);
            if (c is MonoBehaviour m) Engine.Awaken(m);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => c).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only an exact name matches here. A name containing a slash is not walked as a hierarchy
        /// path, as Unity's Find does.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g && g.name == name);

        /// <summary>Calls the method on every script of this object; a missing receiver is no error.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().Where(c => c).ToList())
            {
                MethodInfo method = m.GetType().GetMethod(methodName, Engine.Any);
                // By default Unity's SendMessage reports an error when no script on the object has
                // the method. In this stub such scripts are simply skipped.
                if (method == null) continue;
                ParameterInfo[] p = method.GetParameters();
                object[] args = p.Length == 0 ? null : new[] { Engine.Convert(value, p[0].ParameterType) };
                Engine.Call(m, method, args);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal int guiDepth;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 world = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // Only the parent's position is added. Parent rotation and scale are not applied to
            // the world position as Unity applies them.
            get => _parent ? _parent.position + localPosition : localPosition;
            set => localPosition = _parent ? value - _parent.position : value;
        }

        /// <summary>
        /// The angles are summed per axis here, not composed as a rotation in local space as
        /// Unity's Rotate does.
        /// </summary>
        public void Rotate(float x, float y, float z) => localEulerAngles += new Vector3(x, y, z);
    }

    public class YieldInstruction { }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>
    /// A running coroutine: resumes after `yield return null` on the next frame, after
    /// WaitForSeconds in game time, after a WWW (any CustomYieldInstruction) is finished, and
    /// after a nested routine or coroutine has ended.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitingOn;
        int steppedFrame;

        internal bool Ready => waitingOn switch
        {
            WaitForSeconds w => Time.time >= w.until,
            CustomYieldInstruction c => !c.keepWaiting,
            Coroutine c => c.done,
            AsyncOperation a => a.isDone,
            _ => Time.frameCount > steppedFrame,
        };

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            while (stack.Count > 0)
            {
                IEnumerator e = stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { Engine.Error(owner, ex); done = true; return; }
                if (!moved) { stack.Pop(); continue; }
                waitingOn = e.Current;
                if (waitingOn is IEnumerator nested) { stack.Push(nested); continue; }
                if (waitingOn is WaitForSeconds w) w.until = Time.time + w.seconds;
                return;
            }
            done = true;
        }
    }

    /// <summary>One thing the last frame drew: a texture, a button or a text, with its screen rect.</summary>
    public sealed class Drawn
    {
        public string kind, name;
        public Rect rect;
        public float alpha;
        public override string ToString() => FormattableString.Invariant(
            $"{kind} \"{name}\" {rect.x:0.#},{rect.y:0.#},{rect.width:0.#},{rect.height:0.#} alpha {alpha:0.##}");
    }

    /// <summary>
    /// The player loop. Each frame: Start, Update, coroutines, then OnGUI of every live script,
    /// lowest GUI.depth first; then destructions and a requested scene load.
    /// </summary>
    public static class Engine
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static List<MonoBehaviour> sleeping;
        static AsyncOperation pendingLoad;
        static string pendingScene;

        /// <summary>Builds the named scene's objects, as the editor's scene file would.</summary>
        public static Action<string> BuildScene;
        public static Action<string> Log = Console.WriteLine;
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<Drawn> Drawn = new List<Drawn>();
        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }
        /// <summary>A tap waiting for the next GUI pass, at a GUI point (y down).</summary>
        internal static Vector2? tap;
        internal static bool escape;

        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            objects.Clear(); coroutines.Clear(); destroyQueue.Clear(); Errors.Clear(); Drawn.Clear();
            pendingScene = null; QuitRequested = false; tap = null; escape = false;
            Time.time = 0; Time.frameCount = 0;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.Where(g => !g.keep).ToList()) Kill(g);
            objects.RemoveAll(g => !g);
            SceneName = name;
            sleeping = new List<MonoBehaviour>();
            BuildScene(name);
            List<MonoBehaviour> woken = sleeping;
            sleeping = null;
            woken.ForEach(Awaken);
        }

        internal static void RequestLoad(string name, AsyncOperation op) { pendingScene = name; pendingLoad = op; }

        public static void Tap(Vector2 guiPoint) => tap = guiPoint;
        public static void PressEscape() => escape = true;

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            foreach (MonoBehaviour m in Scripts().Where(m => !m.started))
            {
                m.started = true;
                Call(m, "Start");
            }
            foreach (MonoBehaviour m in Scripts()) Call(m, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.owner || c.done) coroutines.Remove(c);
                else if (c.Ready) c.Step();
            Drawn.Clear();
            foreach (MonoBehaviour m in Scripts().OrderBy(m => m.guiDepth))
            {
                GUI.BeginScript(m.guiDepth);
                Call(m, "OnGUI");
                m.guiDepth = GUI.depth;
            }
            tap = null;
            escape = false;
            foreach (Object o in destroyQueue.ToList()) Kill(o);
            destroyQueue.Clear();
            objects.RemoveAll(g => !g);
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
                pendingLoad.isDone = true;
            }
        }

        /// <summary>Calls OnMouseDown on the scripts of the 3D object under a screen point (y up).</summary>
        public static void MouseDown(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            if (Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(screenPoint), out RaycastHit hit, float.MaxValue))
                foreach (MonoBehaviour m in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(m, "OnMouseDown");
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(g => g).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m).ToList();

        internal static void Awaken(MonoBehaviour m)
        {
            if (sleeping != null) { sleeping.Add(m); return; }
            Call(m, "Awake");
            Call(m, "OnEnable");
        }

        /// <summary>Public fields start as Unity's serialiser leaves them: "", empty arrays and lists, new GUIStyle.</summary>
        internal static void Serialise(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Private fields marked for serialisation and fields of custom serialisable
                // classes stay null in this stub, where Unity's serialiser fills them in. Fields
                // declared by classes in this stub's own assembly are skipped as well.
                if (f.GetValue(c) != null || f.DeclaringType.Assembly == typeof(Engine).Assembly) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t == typeof(GUIStyle) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        static void Kill(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in g.components.ToList()) Kill(c);
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is MonoBehaviour m)
            {
                Call(m, "OnDisable");
                Call(m, "OnDestroy");
            }
            o.destroyed = true;
            if (o is Component comp && !(o is Transform)) comp.gameObject.components.Remove(comp);
        }

        static readonly Dictionary<(Type, string), MethodInfo> magic = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(MonoBehaviour m, string name)
        {
            if (!magic.TryGetValue((m.GetType(), name), out MethodInfo method))
                magic[(m.GetType(), name)] = method = m.GetType().GetMethod(name, Any, null, Type.EmptyTypes, null);
            if (method != null) Call(m, method, null);
        }

        internal static void Call(Object target, MethodInfo method, object[] args)
        {
            try { method.Invoke(target, args); }
            catch (TargetInvocationException ex) { Error(target, ex.InnerException); }
        }

        internal static void Error(Object source, Exception ex)
        {
            string line = ex.GetType().Name + " in " + source?.GetType().Name + ": " + ex.Message;
            Errors.Add(line + "\n" + ex.StackTrace);
            Log(line);
        }

        /// <summary>Converts a message value to the receiver's parameter type; floats to int truncate.</summary>
        internal static object Convert(object value, Type to) =>
            value == null || to.IsInstanceOfType(value) ? value
            : to == typeof(int) ? (int)System.Convert.ToSingle(value)
            : System.Convert.ChangeType(value, to);
    }
}
