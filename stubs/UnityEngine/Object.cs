// Stand-in for the Unity engine (UnityEngine): objects, components and MonoBehaviour with its
// coroutines. Host (Host.cs) runs the messages and the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies a GameObject with its children and components (Host.Copy).</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Host.Copy(original as GameObject);
        }

        /// <summary>Components on active objects of the scene; assets are left out.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.roots.ToArray().SelectMany(root => Host.Tree(root.gameObject))
                .Where(component => component.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_activeSelf = true;

        /// <summary>A new object joins the scene, at its root.</summary>
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new RectTransform { gameObject = this });
            Host.roots.Add(transform);
        }

        /// <summary>Always a RectTransform: all these scripts are UI.</summary>
        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : Host.roots.Contains(transform)); }
        }

        public void SetActive(bool value)
        {
            m_activeSelf = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Host.Refresh(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Host.Tree(this).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awake, onEnabled, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs at once up to the first yield; Host resumes it in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine, null);
        }

        /// <summary>Finds the method by name, base classes and non-public ones included.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName), methodName);
        }

        /// <summary>Stops the coroutines started under that name.</summary>
        public void StopCoroutine(string methodName)
        {
            Host.Stop(coroutine => coroutine.owner == this && coroutine.name == methodName);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(CoInvoke(methodName, time));
        }

        private IEnumerator CoInvoke(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Host.Call(this, methodName);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal int frame;
        internal float resumeAt;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
