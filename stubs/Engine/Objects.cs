// Stand-in of the game engine, not the engine itself: scene objects, components and scripts,
// with only the members that the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>False for null and for an object that has been destroyed.</summary>
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        /// <summary>A game object leaves the scene at the end of the frame; a texture frees nothing.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) EngineHost.destroyQueue.Add(gameObject);
        }

        /// <summary>A copy of a game object with copies of its components' fields, in the running scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in source.components.Where(c => c is not Transform).ToArray())
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(clone, field.GetValue(component));
                clone.OnCopied();
                copy.Attach(clone);
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            EngineHost.Join(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            EngineHost.Added(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, SendMessageOptions options) => EngineHost.Send(this, methodName, null, false, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options) => EngineHost.Send(this, methodName, value, true, options);

        public static GameObject Find(string name) => EngineHost.Live().FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.Live().FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual void OnCopied() { }
    }

    /// <summary>World position is the parent's world position plus the local one: no rotation or scale in that sum.</summary>
    public class Transform : Component
    {
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles => localRotation.eulerAngles;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set { var world = position; parentTransform = value; position = world; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Resumes the routine at the end of the frame, once the frame's GUI is done.</summary>
    public class WaitForEndOfFrame { }

    public class Camera : Behaviour { }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; }
    }

    public class GUITexture : Behaviour
    {
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset { get; set; }
        public Texture texture { get; set; }

        /// <summary>True inside the inset, placed at the object's position as a fraction of the screen.</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            var box = new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            return box.Contains(screenPosition);
        }
    }
}
