// Stand-in for the Unity engine, not the engine: game objects, components and the transform
// hierarchy (positions only: a parent's rotation and scale do not move its children).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Clones the object with copies of its components and children; the clone joins the running scene and is awoken.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // The clone becomes a root object that keeps only the copied object's local position,
            // whereas Unity places an unparented clone at its source's world position.
            GameObject clone = original.Clone(null);
            clone.name = original.name + "(Clone)";
            SceneRunner.Awake(clone.GetComponentsInChildren<Behaviour>());
            return clone;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return SceneRunner.Components<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name) : this(name, true) { }

        private GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = Add(new Transform());
            if (inScene)
            {
                SceneRunner.Add(this);
            }
        }

        /// <summary>Stand-in only: an object that is not part of the running scene, as a prefab asset is not.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, this stub does not call Awake on the new component, even when it is
            // added to an active object while the scene runs.
            return Add(new T());
        }

        private T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>This object's components and its descendants', depth first, skipping inactive objects.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return new T[0];
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name, true) { tag = tag, active = active };
            clone.transform.SetParent(parent);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.rotation = transform.rotation;
            foreach (Component component in components.Where(c => c != transform))
            {
                clone.Add(component.Copy());
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal virtual Component Copy()
        {
            // The stub's copy is shallow. List and array fields stay shared with the source, and
            // references into the copied hierarchy are not redirected, both unlike Unity's
            // Instantiate.
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;

        internal override Component Copy()
        {
            Behaviour copy = (Behaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }
}
