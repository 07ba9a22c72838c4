// Stand-in for the Unity engine: objects, components and the scripts' base class.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only GameObjects can be cloned in this stub, and any other Object fails the cast.
            // Unity also accepts a Component, clones its GameObject and returns the copied
            // component.
            var source = (GameObject)original;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            foreach (var c in source.components.Where(c => !(c is Transform)))
                clone.Add(c.Clone());
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake();
            return clone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Destroying a component does nothing in this stub, whereas Unity removes it from its
            // GameObject.
            if (obj is GameObject g && g.inScene && !g.doomed)
            {
                g.doomed = true;
                Engine.doomed.Add(g);
            }
        }

        /// <summary>
        /// Unity also accepts a Component here and keeps its GameObject; this stub's cast fails for
        /// one.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene, doomed, kept;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = Add(new Transform());
            this.inScene = inScene;
            if (inScene)
                Engine.objects.Add(this);
        }

        internal bool live => inScene && active && !doomed;

        internal T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            if (inScene && c is MonoBehaviour)
                Engine.unawake.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => Add(new T());
        public Component GetComponent(System.Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();
        public GUIText guiText => GetComponent<GUIText>();

        /// <summary>
        /// Activating calls no OnEnable here, unlike Unity, which calls it on the enabled scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            if (!value)
                Disable();
            active = value;
        }

        /// <summary>OnDisable for the enabled scripts of a live object that is deactivated or goes.</summary>
        internal void Disable()
        {
            if (live)
                foreach (var c in components.OfType<MonoBehaviour>().Where(c => c.enabled))
                    Engine.Call(c, "OnDisable");
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.live && o.name == name);

        /// <summary>Calls the method on each script here, with the value where it takes one.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool answered = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                answered |= Engine.Call(c, methodName, value);
            if (!answered && options == SendMessageOptions.RequireReceiver)
                Engine.Error($"SendMessage {methodName} has no receiver on {name}");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;
        public Collider collider => gameObject.collider;
        public GUIText guiText => gameObject.guiText;

        public Component GetComponent(System.Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);

        /// <summary>A copy with all field values, for Instantiate.</summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>Turning a live script off calls its OnDisable.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                // Turning a script on calls no OnEnable in this stub; Unity calls it when the
                // object is active.
                if (isEnabled && !value && gameObject.live)
                    Engine.Call(this, "OnDisable");
                isEnabled = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.started = false;
            return c;
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.now + time, rate = repeatRate });

        /// <summary>Runs up to the first yield now; the rest follows in scaled time.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var timer = new Engine.Timer { owner = this, routine = routine };
            Engine.timers.Add(timer);
            Engine.Resume(timer);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal Quaternion rotation;

        public Vector3 localPosition { get => position; set => position = value; }
        public Vector3 eulerAngles { get => rotation.euler; set => rotation.euler = value; }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) => position += rotation.Rotate(new Vector3(x, y, z));
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;

        /// <summary>Mass 1: the force acts over one fixed step.</summary>
        public void AddForce(Vector3 force) => velocity += force * Engine.FixedStep;
    }

    /// <summary>A sphere; triggers when two of them start to overlap.</summary>
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();

        /// <summary>
        /// material and sharedMaterial are one object in this stub; Unity's material makes a
        /// per-renderer copy on first access.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }

        internal override Component Clone()
        {
            var c = (Renderer)base.Clone();
            c.material = new Material { color = material.color, mainTexture = material.mainTexture, offsets = new Dictionary<string, Vector2>(material.offsets) };
            return c;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        internal Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Vector2 GetTextureOffset(string propertyName) => offsets.GetValueOrDefault(propertyName);
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
    }

    /// <summary>No sound device here: playing does nothing.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioClip : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class GUIText : Behaviour
    {
        public string text;
    }
}
