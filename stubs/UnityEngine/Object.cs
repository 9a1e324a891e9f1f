/*
 * A plain stand-in for the Unity engine: objects, components and the hierarchy, with Unity's null
 * rule, as far as the game's scripts use them. The life cycle lives in Engine.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object counts as null, as in Unity.
        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            bool building = Engine.building;
            Engine.building = true;
            GameObject copy = Engine.Copy(source, null, copies);
            Engine.building = building;
            Engine.CopyFields(copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return (T)copies[original];
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.AllActive().SelectMany(go => go.components).FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parentObject;
        internal bool kept;
        private bool isActive = true;
        /// <summary>
        /// Any string can be set here. In Unity, tag is a property that throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Each new object gets a RectTransform here, where Unity gives a new GameObject a
            // plain Transform, so casting any transform to RectTransform succeeds in this stub.
            Attach(new RectTransform());
            Engine.roots.Add(this);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return isActive; } }
        public bool activeInHierarchy { get { return isActive && (parentObject == null || parentObject.activeInHierarchy); } }
        public bool active { get { return activeSelf; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            isActive = value;
            // As in Unity, deactivating an object ends the coroutines running on it and below it.
            if (!value)
                foreach (Coroutine c in Engine.coroutines)
                    c.stopped |= c.owner != null && !c.owner.gameObject.activeInHierarchy;
            Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found && !c.destroyed)
                    return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (c is MonoBehaviour mb && !Engine.building && activeInHierarchy)
                Engine.Awake(mb);
            return c;
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Split('/', 2);
            foreach (GameObject go in Engine.AllActive())
            {
                if (go.name != path[0])
                    continue;
                if (path.Length == 1)
                    return go;
                Transform found = go.transform.Find(path[1]);
                if (found != null && found.gameObject.activeInHierarchy)
                    return found.gameObject;
            }
            return null;
        }

        /// <summary>
        /// A tag that matches no object gives null or an empty array here, even if the tag is not
        /// defined. Unity throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.AllActive().FirstOrDefault(go => go.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.AllActive().Where(go => go.tag == tag).ToArray(); }

        public void SendMessage(string methodName, SendMessageOptions options) { Deliver(methodName, null, options == SendMessageOptions.RequireReceiver, false); }

        // Calls the method on every behaviour of this object that has it, private ones too.
        internal void Deliver(string methodName, object value, bool requireReceiver, bool enabledOnly)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed || (enabledOnly && !mb.enabled))
                    continue;
                if (Engine.Call(mb, methodName, value) || Engine.Call(mb, methodName))
                    received = true;
            }
            if (!received && requireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it calls no OnEnable or OnDisable. Unity's enabled
        /// property calls them on an active object.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            System.Reflection.MethodInfo method = Engine.Method(GetType(), methodName, 0);
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(Coroutine routine) { routine.stopped = true; }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines)
                if (c.owner == this && c.methodName == methodName)
                    c.stopped = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
                if (c.owner == this)
                    c.stopped = true;
        }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, methodName = methodName, due = Time.time + time }); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        /// <summary>
        /// This is a plain field, so moving a parent leaves its children's positions as they were.
        /// In Unity, a child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return owner.parentObject == null ? null : owner.parentObject.transform; } set { SetParent(value); } }
        public Transform root { get { return parent == null ? this : parent.root; } }
        public int childCount { get { return owner.children.Count; } }

        internal List<GameObject> Siblings { get { return owner.parentObject == null ? Engine.roots : owner.parentObject.children; } }

        public void SetParent(Transform newParent)
        {
            Siblings.Remove(owner);
            owner.parentObject = newParent == null ? null : newParent.gameObject;
            Siblings.Add(owner);
        }

        public Transform GetChild(int index) { return owner.children[index].transform; }

        // Finds a child by name or "A/B" path, inactive children too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.owner.children.Select(c => c.transform).FirstOrDefault(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return owner.children.Select(c => c.transform).ToList().GetEnumerator(); }
        public int GetSiblingIndex() { return Siblings.IndexOf(owner); }

        public void SetAsLastSibling()
        {
            Siblings.Remove(owner);
            Siblings.Add(owner);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// This is a plain field that offsetMin and offsetMax never change. Unity's read-only rect
        /// is worked out from the anchors, offsets and pivot.
        /// </summary>
        public Rect rect = new Rect(0, 0, 100, 100);
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
