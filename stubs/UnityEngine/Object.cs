// A plain stand-in for the Unity engine: objects, components and the hierarchy that src/ calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string nameM;
        public virtual string name
        {
            get { return nameM; }
            set { nameM = value; }
        }

        /// <summary>
        /// Removes a GameObject and its children at the end of the frame in which t scaled seconds
        /// have passed; src/ destroys no single component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj is GameObject go) PlayerLoop.Destroy(go, t);
        }

        /// <summary>
        /// Clones a GameObject with its components and children under parent, named as Unity does.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var go = (GameObject)(Object)original;
            return (T)(Object)go.Clone(go.name + "(Clone)", parent);
        }

        /// <summary>
        /// The live components of type T in creation order; inactive ones only when asked.
        /// </summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Component
        {
            return PlayerLoop.objects.ToArray()
                .Where(go => includeInactive || go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal GameObject Clone(string name, Transform parent)
        {
            var copy = new GameObject(name) { active = active };
            copy.transform.position = transform.position;
            copy.transform.parent = parent;
            foreach (var component in components.Where(c => !(c is Transform)))
                copy.components.Add(component.CopyTo(copy));
            foreach (var child in transform.children)
                child.gameObject.Clone(child.name, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentM;
        public Vector3 position;

        public Transform parent
        {
            get { return parentM; }
            set
            {
                parentM?.children.Remove(this);
                parentM = value;
                parentM?.children.Add(this);
            }
        }

        /// <summary>
        /// The first direct child of that name, or null.
        /// </summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(child => child.name == name);
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once up to its first yield; the player loop resumes it later.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(this, routine);
        }
    }
}
