// Stand-in for Unity's objects: Object, GameObject, its components, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null) return !Alive(b);
            if ((object)b == null) return !Alive(a);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object o) => Host.Destroy(o, false);
        public static void DestroyObject(Object o) => Host.Destroy(o, false);
        public static void DestroyImmediate(Object o) => Host.Destroy(o, true);
        /// <summary>
        /// This does nothing in this stub; in Unity it keeps the object alive when a new scene is
        /// loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Instantiate(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool isAsset;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.Created(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();
        public Animation animation => GetComponent<Animation>();
        public GUIText guiText => GetComponent<GUIText>();

        public bool active
        {
            get => activeSelf;
            set { activeSelf = value; Host.Refresh(this); }
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActiveRecursively(bool state)
        {
            foreach (GameObject g in Hierarchy()) g.activeSelf = state;
            Host.Refresh(this);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Host.InitFields(c);
            components.Add(c);
            Host.Refresh(this);
            return c;
        }

        public Component AddComponent(string className) => AddComponent(Host.FindType(className));
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c));
        public Component GetComponent(string className) => components.Find(c => c.GetType().Name == className);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component[] GetComponentsInChildren(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject g in Hierarchy())
                if (g.activeInHierarchy) found.AddRange(g.components.FindAll(c => type.IsInstanceOfType(c)));
            return found.ToArray();
        }

        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null);

        public void BroadcastMessage(string methodName, object parameter)
        {
            foreach (GameObject g in Hierarchy())
                if (g.activeInHierarchy && !g.destroyed)
                    foreach (Component c in g.components.ToArray()) Host.Send(c, methodName, parameter);
        }

        // This object and all below it, parents before their children.
        internal List<GameObject> Hierarchy()
        {
            List<GameObject> all = new List<GameObject> { this };
            for (int i = 0; i < all.Count; i++)
                foreach (Transform child in all[i].transform.children) all.Add(child.gameObject);
            return all;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;
        public Collider collider => gameObject.collider;
        public Animation animation => gameObject.animation;
        public GUIText guiText => gameObject.guiText;
        public string tag => gameObject.tag;

        public Component GetComponent(string className) => gameObject.GetComponent(className);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; Host.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool live;

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRot.eulerAngles;
            set => localRot = Quaternion.Euler(value);
        }

        /// <summary>
        /// World position and rotation are kept, as in Unity, but localScale is left alone, so the
        /// world scale changes under a scaled parent. Unity adjusts localScale to keep the world
        /// scale as well.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
                Host.Refresh(gameObject);
            }
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);
    }
}
