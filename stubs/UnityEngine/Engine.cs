/*
 * A plain stand-in for the Unity engine: the player loop. It keeps the scene's root objects,
 * wakes behaviours, runs Start and Update, coroutines and invokes, destroys objects at the end of
 * a frame and loads a pending scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal float due;
        }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static bool building;
        internal static bool initialized;
        internal static bool quit;
        internal static string pendingScene;
        internal static int frame;

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        private static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (GameObject child in go.children.ToList())
                foreach (GameObject g in Tree(child))
                    yield return g;
        }

        internal static IEnumerable<GameObject> AllActive() { return roots.ToList().SelectMany(Tree).Where(go => go.activeInHierarchy); }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null; t = t.BaseType)
                    found = t.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                methods[(type, name, parameters)] = found;
            }
            return found;
        }

        // Calls a method of the behaviour by name, with no argument or one; false if it has none.
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Method(mb.GetType(), name, 1);
            if (m != null)
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
            return m != null;
        }

        internal static bool Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name, 0);
            if (m != null)
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
            return m != null;
        }

        internal static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
        }

        // Awake runs once for each behaviour, when its object is first active outside a scene build.
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken && !mb.destroyed)
                    Awake(mb);
            foreach (GameObject child in go.children.ToList())
                Wake(child);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            // An asset such as a texture has nothing to release here; it only counts as null.
            if (!(obj is GameObject) && !(obj is Component))
            {
                obj.destroyed = true;
                return;
            }
            List<Component> dying;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.transform.Siblings.Remove(go);
                go.parentObject = null;
                dying = Tree(go).SelectMany(g => g.components).ToList();
            }
            else
            {
                dying = new List<Component> { (Component)obj };
                ((Component)obj).owner.components.Remove((Component)obj);
            }
            foreach (MonoBehaviour mb in dying.OfType<MonoBehaviour>())
                if (mb.awoken && !mb.destroyed)
                    Call(mb, "OnDestroy");
            foreach (Component c in dying)
                c.destroyed = true;
            if (go != null)
                foreach (GameObject g in Tree(go))
                    g.destroyed = true;
        }

        internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.transform.SetParent(parent);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(made);
                copies[c] = made;
            }
            foreach (GameObject child in source.children)
                Copy(child, copy.transform, copies);
            return copy;
        }

        // Copies the components' own fields; references into the copied hierarchy point at the copies.
        internal static void CopyFields(Dictionary<Object, Object> copies)
        {
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Members).Where(f => f.DeclaringType != typeof(MonoBehaviour)))
                    {
                        object value = f.GetValue(pair.Key);
                        if (value is Object o && copies.ContainsKey(o))
                            value = copies[o];
                        f.SetValue(pair.Value, value);
                    }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        // Runs the coroutine to its next yield; a nested IEnumerator runs inside it.
        private static void Step(Coroutine c)
        {
            while (c.stack.Count > 0 && !c.stopped && c.owner != null)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator inner)
                {
                    c.stack.Push(inner);
                    continue;
                }
                c.wait = top.Current is WaitForSeconds w ? Time.time + w.seconds : top.Current;
                c.frame = frame;
                return;
            }
            c.stopped = true;
        }

        private static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.wait is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (c.wait is float due)
                return Time.time >= due;
            if (c.wait is Coroutine other)
                return other.stopped;
            // A yielded WWW counts as ready at the next check, whereas Unity holds the coroutine
            // until the download is done.
            return c.wait is WWW || frame > c.frame;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
                if (!c.stopped && c.owner != null && Ready(c, endOfFrame))
                    Step(c);
            coroutines.RemoveAll(c => c.stopped || c.owner == null);
        }

        private static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.owner != null && !Call(i.owner, i.methodName))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.methodName + " couldn't be called.");
            }
        }

        internal static void Frame(float step)
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = AllActive().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (MonoBehaviour mb in live)
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    Call(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            RunCoroutines(true);
            foreach (Object o in destroyQueue.ToList())
                DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        // Replaces every object not kept by DontDestroyOnLoad with the named scene's objects.
        internal static void Load(string scene)
        {
            foreach (GameObject go in roots.ToList())
                if (!go.kept)
                    DestroyNow(go);
            SceneManager.activeScene = new Scene { name = scene };
            building = true;
            try
            {
                Host.Build(scene);
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in roots.ToList())
                Wake(go);
            SceneManager.Loaded();
            if (initialized)
                return;
            initialized = true;
            // Every method with the attribute runs once, after the first scene has loaded,
            // whatever load type it names. Unity runs those marked BeforeSceneLoad before the
            // first scene loads.
            foreach (MethodInfo m in Host.Game().GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                    m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal bool stopped;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
