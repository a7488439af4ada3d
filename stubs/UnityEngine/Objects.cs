// Stand-in for the Unity engine: objects, components, game objects and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// No == operator is defined, so comparing a destroyed object with null gives false here,
    /// unlike Unity; only the bool conversion sees destruction.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool alive => !destroyed;

        /// <summary>False for null and for destroyed objects, as in Unity.</summary>
        public static implicit operator bool(Object target) => target != null && target.alive;

        /// <summary>
        /// Destruction takes effect at once here, so the object reads as false straight away,
        /// whereas Unity destroys it only after the current Update loop.
        /// </summary>
        public static void Destroy(Object target) => target.destroyed = true;

        /// <summary>A component keeps its whole object, and the object its children.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Component component = target as Component;
            (component != null ? component.gameObject : (GameObject)target).kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => !destroyed && gameObject.alive;

        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();
        public Camera camera => GetComponent<Camera>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public Light light => GetComponent<Light>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored: AddComponent doesn't add the required component, as Unity does.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public sealed class GameObject : Object
    {
        internal bool kept;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();

        internal override bool alive => !destroyed && (transform.parent == null || transform.parent.gameObject.alive);

        /// <summary>The newest living object of that name.</summary>
        public static GameObject Find(string name) => Engine.objects.FindLast(found => found.alive && found.name == name);

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>The new behaviour gets Awake and Start at the start of the next frame.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Unity runs Awake inside AddComponent itself; here it waits for the next frame.
            if (component is MonoBehaviour)
                Engine.born.Add(component as MonoBehaviour);
            return component;
        }
    }

    /// <summary>Position and rotation, each local to the parent; no scale.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        private Transform parentTransform;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform = value;
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    }
}
