// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject and components),
// written for the game's scripts to run without Unity. Engine.cs runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Like the engine, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return !a && !b;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        internal Object Copy() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original)
        {
            GameObject go = original is Component c ? c.gameObject : original as GameObject;
            if (ReferenceEquals(go, null))
            {
                Object copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            return Instantiate(original, go.transform.position, go.transform.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = original is Component c ? c.gameObject : (GameObject)original;
            GameObject copy = go.Clone(position, rotation);
            return original is Component ? copy.components[go.components.IndexOf((Component)original)] : copy;
        }

        public static void Destroy(Object obj, float t = 0f) => Engine.Doom(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.Remove(obj);
        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).keep = true;

        public static Object FindObjectOfType(Type type) =>
            Engine.Components().FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene, keep;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            AddComponent<Transform>();
            if (inScene)
                Engine.objects.Add(this);
        }

        internal bool live => inScene && active && !destroyed;
        public bool activeSelf => active;
        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (live)
                Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            if (!value)
                components.ToList().ForEach(Engine.Sleep);
            active = value;
            if (value && live)
                components.ToList().ForEach(Engine.Wake);
        }

        /// <summary>Calls the named method, public or not, on each component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Inactive objects get the message too, while Unity sends none to them. A missing
            // receiver is logged with Debug.Log, while Unity logs an error.
            bool received = false;
            foreach (Component c in components.ToList())
                received |= Engine.Send(c, methodName, value);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only an exact name matches here, while Unity also takes a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.live && g.name == name);
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.live && g.tag == tag).ToArray();

        internal GameObject Clone(Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(name + "(Clone)", true) { tag = tag, active = active };
            copy.components.Clear();
            foreach (Component c in components)
            {
                // This memberwise copy keeps fields, including transform.parent, pointing at the
                // original's objects. Unity points references inside the object at the copy and
                // gives the clone no parent.
                Component part = (Component)c.Copy();
                part.gameObject = copy;
                part.awake = part.started = false;
                copy.components.Add(part);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.live)
                copy.components.ToList().ForEach(Engine.Wake);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awake, started;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                if (!value)
                    Engine.Sleep(this);
                on = value;
                if (value && gameObject.live)
                    Engine.Wake(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// The routine starts even on an inactive object and nothing is returned, while Unity logs
        /// an error for an inactive object and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        // The stand-in keeps no hierarchy of positions: a parent is only a link to another object.
        public Transform parent;

        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
