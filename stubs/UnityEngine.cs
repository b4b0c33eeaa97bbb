// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which can't run here: only the
// members that the plugin and the example call, with no rendering.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of every named engine object.</summary>
    public class Object
    {
        /// <summary>The object's name.</summary>
        public string name { get; set; }
    }

    /// <summary>An object in the scene, holding a transform and components.</summary>
    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();

        /// <summary>
        /// Creates the object with the given components. UI graphics get a RectTransform, as
        /// Unity gives them.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool isUi = Array.Exists(components, t => typeof(UI.Graphic).IsAssignableFrom(t));
            transform = isUi ? new RectTransform() : new Transform();
            transform.gameObject = this;
            _components.Add(transform);
            foreach (Type type in components)
                AddComponent(type);
        }

        /// <summary>The object's transform.</summary>
        public Transform transform { get; }

        /// <summary>The first component of type T, or null.</summary>
        public T GetComponent<T>() where T : Component
        {
            return (T)_components.Find(c => c is T);
        }

        /// <summary>Adds a component and, as Unity does, calls its Awake, public or not.</summary>
        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            _components.Add(component);
            componentType
                .GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, null);
            return component;
        }
    }

    /// <summary>Base of everything attached to a GameObject.</summary>
    public class Component : Object
    {
        /// <summary>The object this component is attached to.</summary>
        public GameObject gameObject { get; internal set; }

        /// <summary>The transform of the object this component is attached to.</summary>
        public Transform transform => gameObject.transform;
    }

    /// <summary>Base of scripts.</summary>
    public class MonoBehaviour : Component
    {
    }

    /// <summary>An object's place in the scene's hierarchy.</summary>
    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        /// <summary>Number of children.</summary>
        public int childCount => _children.Count;

        /// <summary>The child at the given index.</summary>
        public Transform GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>Moves this transform under a new parent, as its last child.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
        }
    }

    /// <summary>The rectangle of a UI element.</summary>
    public class RectTransform : Transform
    {
        /// <summary>Lower-left anchor, normalized to the parent.</summary>
        public Vector2 anchorMin { get; set; }

        /// <summary>Upper-right anchor, normalized to the parent.</summary>
        public Vector2 anchorMax { get; set; }

        /// <summary>Lower-left corner's offset from its anchor.</summary>
        public Vector2 offsetMin { get; set; }

        /// <summary>Upper-right corner's offset from its anchor.</summary>
        public Vector2 offsetMax { get; set; }

        /// <summary>Normalized point the rectangle turns around.</summary>
        public Vector2 pivot { get; set; }
    }

    /// <summary>A 2D vector.</summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>An RGBA colour, each channel 0 to 1.</summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    /// <summary>A font asset.</summary>
    public class Font : Object
    {
    }

    /// <summary>Loads assets.</summary>
    public static class Resources
    {
        /// <summary>A built-in asset, named after its path.</summary>
        public static T GetBuiltinResource<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    /// <summary>Maths helpers.</summary>
    public static class Mathf
    {
        /// <summary>Absolute value.</summary>
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    /// <summary>Where text sits in its box.</summary>
    public enum TextAnchor
    {
        MiddleRight
    }
}

namespace UnityEngine.UI
{
    /// <summary>Base of drawn UI elements.</summary>
    public class Graphic : MonoBehaviour
    {
        /// <summary>The element's colour.</summary>
        public Color color { get; set; }

        /// <summary>The element's RectTransform.</summary>
        public RectTransform rectTransform => (RectTransform)transform;
    }

    /// <summary>A UI image.</summary>
    public class Image : Graphic
    {
    }

    /// <summary>A UI text.</summary>
    public class Text : Graphic
    {
        /// <summary>The text shown.</summary>
        public string text { get; set; }

        /// <summary>The font used.</summary>
        public Font font { get; set; }

        /// <summary>Font size.</summary>
        public int fontSize { get; set; }

        /// <summary>Where the text sits in its box.</summary>
        public TextAnchor alignment { get; set; }
    }
}
