/*
 * A plain stand-in for the Unity engine: the host part, which does the Unity player's work for the
 * start example and the tests, and which no script calls. Scenes are not written: each is a
 * builder that makes the objects a job looks up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static bool HasQuit { get { return Engine.quit; } }

        // Registers the builder of a scene; a scene with no builder loads empty.
        public static void AddScene(string name, Action build) { scenes[name] = build; }

        internal static void Build(string name)
        {
            if (scenes.TryGetValue(name, out Action build))
                build();
        }

        internal static Assembly Game() { return Assembly.Load(new AssemblyName("Assembly-CSharp")); }

        // Loads the first scene as the player starts; [RuntimeInitializeOnLoadMethod] methods run after it.
        public static void LoadFirstScene(string name) { Engine.Load(name); }

        public static void Frame() { Engine.Frame(FrameTime); }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.quit; i++)
                Frame();
        }

        // The mouse at a screen position, its button held or not, from the next frame on.
        public static void Mouse(Vector3 position, bool held)
        {
            Input.mousePosition = position;
            Input.down |= held && !Input.held;
            Input.up |= !held && Input.held;
            Input.held = held;
        }

        // The key goes up in the next frame.
        public static void Key(string name) { Input.keyUp = name; }

        public static void Click(GameObject target) { Pointer<IPointerClickHandler>(target, (h, e) => h.OnPointerClick(e)); }
        public static void PointerEnter(GameObject target) { Pointer<IPointerEnterHandler>(target, (h, e) => h.OnPointerEnter(e)); }
        public static void BeginDrag(GameObject target) { Pointer<IBeginDragHandler>(target, (h, e) => h.OnBeginDrag(e)); }
        public static void EndDrag(GameObject target) { Pointer<IEndDragHandler>(target, (h, e) => h.OnEndDrag(e)); }
        public static void Drop(GameObject target) { Pointer<IDropHandler>(target, (h, e) => h.OnDrop(e)); }

        public static void Drag(GameObject target, Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Pointer<IDragHandler>(target, (h, e) => h.OnDrag(e));
        }

        // As the EventSystem does: to the enabled handlers on an active object.
        private static void Pointer<T>(GameObject target, Action<T, PointerEventData> call)
        {
            if (!target.activeInHierarchy)
                return;
            PointerEventData data = new PointerEventData { position = Input.mousePosition };
            foreach (Component c in target.components.ToList())
                if (c is T handler && c is Behaviour b && b.enabled && !c.destroyed)
                    call(handler, data);
        }

        // A message such as OnMouseDown or OnTriggerEnter2D, to the enabled behaviours on an active object.
        public static void Message(GameObject target, string methodName, object value = null)
        {
            if (target.activeInHierarchy)
                target.Deliver(methodName, value, false, true);
        }

        // Quits and starts the program again: the prefs are written, every static starts afresh.
        public static void Restart()
        {
            PlayerPrefs.Save();
            ResetStatics();
        }

        // A fresh install: no scenes registered, no saved prefs, every static starts afresh.
        public static void Reset()
        {
            scenes.Clear();
            File.Delete(PlayerPrefs.FilePath);
            ResetStatics();
        }

        // Every object of the last run is destroyed before the statics start afresh.
        private static void ResetStatics()
        {
            foreach (GameObject go in Engine.roots.ToList())
                Engine.DestroyNow(go);
            List<Type> types = typeof(Host).Assembly.GetTypes().Concat(Game().GetTypes())
                .Where(t => t != typeof(Host) && t.DeclaringType != typeof(Host) && !t.ContainsGenericParameters).ToList();
            foreach (Type t in types)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            // Runs each static constructor's body again, as a new start of the program would.
            foreach (Type t in types)
                if (t.TypeInitializer != null)
                    unsafe
                    {
                        ((delegate* managed<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
                    }
        }
    }
}
