// Stand-in for the Unity engine (UnityEngine): the player loop. Host is the stand-in's own, not
// Unity API: the example and the tests run frames, fill inspector fields and add prefab assets
// with it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FRAME_TIME = 0.02f;
        const float EPSILON = 1e-4f;
        const BindingFlags DECLARED = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly List<Func<bool>> tickers = new List<Func<bool>>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static int s_frame;

        /// <summary>One frame: Start, Update, coroutines and Invoke, then tweens.</summary>
        public static void Step(float deltaTime)
        {
            // Each frame sends only Start and Update, unlike Unity, which also sends FixedUpdate
            // and LateUpdate.
            s_frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Component[] live = roots.ToArray().SelectMany(root => Tree(root.gameObject)).ToArray();
            foreach (Component component in live)
            {
                if (component.onEnabled && !component.started)
                {
                    component.started = true;
                    Call(component, "Start");
                }
            }
            foreach (Component component in live)
            {
                if (component.onEnabled && component.started)
                    Call(component, "Update");
            }
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (!coroutine.done && coroutine.frame < s_frame && Time.time >= coroutine.resumeAt - EPSILON)
                    MoveNext(coroutine);
            }
            tickers.RemoveAll(ticker => !ticker());
        }

        public static void Run(float seconds)
        {
            for (float time = 0; time < seconds - EPSILON; time += FRAME_TIME)
                Step(FRAME_TIME);
        }

        /// <summary>The inspector: sets a field by name, private fields of base classes too.</summary>
        public static void Set(object target, string field, object value)
        {
            Fields(target.GetType()).First(info => info.Name == field).SetValue(target, value);
        }

        /// <summary>Makes the tree a prefab that Resources.Load finds: out of the scene, stored active.</summary>
        public static void AddAsset(string path, GameObject root)
        {
            roots.Remove(root.transform);
            root.m_activeSelf = true;
            assets[path] = root;
        }

        public static void NewScene()
        {
            roots.Clear();
            s_coroutines.Clear();
            tickers.Clear();
        }

        internal static IEnumerable<Component> Tree(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToArray())
                yield return component;
            foreach (Transform child in gameObject.transform.children.ToArray())
                foreach (Component component in Tree(child.gameObject))
                    yield return component;
        }

        /// <summary>Sends Awake and OnEnable to what became active, OnDisable to what did not stay.</summary>
        internal static void Refresh(GameObject gameObject)
        {
            foreach (Component component in Tree(gameObject).ToArray())
            {
                if (component.gameObject.activeInHierarchy)
                {
                    if (!component.awake)
                    {
                        component.awake = true;
                        Call(component, "Awake");
                    }
                    // Awake may have deactivated its own object.
                    if (component.gameObject.activeInHierarchy && !component.onEnabled)
                    {
                        component.onEnabled = true;
                        Call(component, "OnEnable");
                    }
                }
                else if (component.onEnabled)
                {
                    component.onEnabled = false;
                    Stop(coroutine => coroutine.owner == component);
                    Call(component, "OnDisable");
                }
            }
        }

        /// <summary>Calls the method of that name without parameters that the class or a base class declares.</summary>
        internal static object Call(Component target, string method)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                // A message returning IEnumerator, such as an IEnumerator Start, is called here
                // and its enumerator dropped, so its body never runs; Unity runs an IEnumerator
                // Start as a coroutine.
                MethodInfo info = type.GetMethod(method, DECLARED, null, Type.EmptyTypes, null);
                if (info != null)
                    return info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine, name = name };
            s_coroutines.Add(coroutine);
            MoveNext(coroutine);
            return coroutine;
        }

        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (Coroutine coroutine in s_coroutines.FindAll(match))
                coroutine.done = true;
            s_coroutines.RemoveAll(match);
        }

        static void MoveNext(Coroutine coroutine)
        {
            coroutine.frame = s_frame;
            if (!coroutine.routine.MoveNext())
            {
                coroutine.done = true;
                s_coroutines.Remove(coroutine);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds, a yielded Coroutine included, resumes in the
            // next frame, unlike Unity, which waits for a yielded Coroutine to finish.
            coroutine.resumeAt = wait != null ? Time.time + wait.seconds : 0;
        }

        /// <summary>
        /// Instantiate: copies every object and component of the tree, then their fields; a reference
        /// into the tree, in lists and arrays and serializable classes too, points at its copy.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Component[] components = Tree(original).ToArray();
            foreach (Component component in components)
            {
                if (!copies.ContainsKey(component.gameObject))
                    copies[component.gameObject] = s_memberwiseClone.Invoke(component.gameObject, null);
                copies[component] = s_memberwiseClone.Invoke(component, null);
            }
            foreach (KeyValuePair<object, object> pair in copies.ToArray())
                CopyFields(pair.Key, pair.Value, copies);
            foreach (Component component in components)
            {
                Component copy = (Component)copies[component];
                copy.awake = copy.onEnabled = copy.started = false;
            }
            GameObject root = (GameObject)copies[original];
            root.name += "(Clone)";
            root.transform.m_parent = null;
            roots.Add(root.transform);
            Refresh(root);
            return root;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> copies)
        {
            foreach (FieldInfo field in Fields(from.GetType()))
                field.SetValue(to, CopyValue(field.GetValue(from), copies));
        }

        static object CopyValue(object value, Dictionary<object, object> copies)
        {
            object copy;
            if (value == null || value is string || value is Delegate || value.GetType().IsValueType)
                return value;
            if (copies.TryGetValue(value, out copy))
                return copy;
            // All fields are copied, private and unserialized ones too, and an object whose class
            // lacks Serializable is shared with the original, unlike Unity's Instantiate, which
            // copies only serialized fields and leaves the rest to their initializers.
            if (value is Object || !(value is Array || value.GetType().IsDefined(typeof(SerializableAttribute), false)))
                return value;
            copies[value] = copy = s_memberwiseClone.Invoke(value, null);
            Array array = copy as Array;
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(CopyValue(array.GetValue(i), copies), i);
            }
            else
                CopyFields(value, copy, copies);
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null; type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(DECLARED))
                    yield return field;
        }
    }
}
